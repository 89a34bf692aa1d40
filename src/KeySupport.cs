/*
 * An invisible character whose texture name is keysupport_ plus the given direction; its Update
 * and Hit do nothing.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
	class KeySupport : Character
	{
		public KeySupport(Vector2 position, string direction, ICharacterMediator mediator)
			: base("keysupport_" + direction, position, 5f, mediator)
		{
			alpha = 0;
		}

        public override void Update()
        {
        }

        public override void Hit(Character character)
        {

        }
	}
}
