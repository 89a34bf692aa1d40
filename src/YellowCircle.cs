/*
 * Stationary yellow ring centred at (470, 350) with radius 100. Its sprite switches to column 1
 * while right or down is held and back to column 0 otherwise, and it ignores collisions.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
    class YellowCircle : Character
   
    {
        InputState input;

        public YellowCircle(InputState input,ICharacterMediator mediator) : base("yellow_circle",new Vector2(470.0f,350.0f), 100.0f, mediator)
        {
            this.input = input;
            widthnumber = 0;
            heightnumber = 0;
            // 200 by 200 is twice the radius, so the radius offset in ActionDraw lines the cell up
            // exactly with the centre.
            width = 200;
            height = 200;
            alpha = 1.0f;
            
        }

        public override void Update()
        {
           if(input.CircleKey("right") || input.CircleKey("down"))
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
