/*
 * A player circle at (330,350) drawn from 200 by 200 cells of magenta_circle. It shows cell 1
 * while the left or down circle key is held and cell 0 otherwise, and it has no hit response.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
	class MagentaCircle : Character
	{
		InputState input;

		public MagentaCircle(InputState input, ICharacterMediator mediator)
            : base("magenta_circle", new Vector2(330, 350), 100f, mediator)
		{
			this.input = input;
			widthnumber = 0;
			heightnumber = 0;
			width = 200;
			height = 200;
			alpha = 1;
		}

        public override void Update()
        {
			if (input.CircleKey("left") || input.CircleKey("down"))
			{
				widthnumber = 1;
			}
			else
			{
				widthnumber = 0;
			}
        }

        public override void Hit(Character character)
        {

        }
	}
}
