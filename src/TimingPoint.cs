/*
 * An invisible character with the target texture, placed at a given point; it neither updates nor
 * reacts to hits.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
	class TimingPoint : Character
	{
		public TimingPoint(Vector2 position, ICharacterMediator mediator)
            : base("target", position, 5f, mediator)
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
