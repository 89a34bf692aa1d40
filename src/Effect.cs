/*
 * A short-lived animated sprite that loses 0.03 alpha per update and marks itself vanished once
 * its animation reaches the last frame.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
    class Effect : Character
    {
        private Character character;

        private int endtime;

        private int heightmax;
        public Effect(string name, Vector2 position, int width, int height, ICharacterMediator mediator, Character character, int motionmax = 3, int changetime = 4, float alpha = 1, int endtime = -1, int heightmax = 1)
            : base(name, position, 60, mediator)
        {
            this.motionmax = motionmax;
            this.motionchangetime = changetime;
            this.alpha = alpha;
            this.endtime = endtime;
            this.character = character;

            this.heightmax = heightmax;
            this.width = width;
            this.height = height;
            
            widthnumber = 0;
            heightnumber = 0;
        }
        public override void Update()
        {
            Motion();
            // From the default alpha of 1, this reaches zero after about 34 updates.
            alpha -= 0.03f;
            if (widthnumber == motionmax - 1)
            {
                // With the default changetime of 4 this is motioncount % 3. The value of
                // changetime must be above 1, because a value of 1 divides by zero.
                if (motioncount % (motionchangetime - 1) == 0)
                {
                    isVanish = true;
                }
            }
        }
        public override void Hit(Character character)
        {
        }
    }
}
