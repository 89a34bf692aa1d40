/*
 * Cyan judgement circle centred at (400, 230) with 200×200 frames. It shows frame column 1 while
 * CircleKey reports "left" or "right", and column 0 otherwise. A hit has no effect.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
    class CyanCircle : Character
    {
        private InputState input;

        public CyanCircle(InputState input, ICharacterMediator mediator)
            : base("cyan_circle", new Vector2(400f, 230f), 100f, mediator)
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
            if (input.CircleKey("left") || input.CircleKey("right"))
            {
                widthnumber = 1;
            }
            else
            {
                widthnumber = 0;
            }
        }

        public override void Hit(Character character)
        { }
    }
}
