/*
 * Base for sprites that collide as circles. position is the centre, and radius both offsets the
 * draw point and sizes the hit test. widthnumber and heightnumber pick a column and row of a
 * sprite sheet for ActionDraw, and Motion steps the column for looping animation. Subclasses
 * supply Update and Hit and set isVanish, which IsVanish reports.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
    abstract class Character
    {
        protected string name;
        protected float radius;
        protected float alpha;
        protected Vector2 position;
        protected int widthnumber;
        protected int heightnumber;
        protected int width;
        protected int height;
        protected int grade;
        protected int motioncount;
        protected int motionmax ;
        /// <summary>
        /// Frames per animation step. It must stay above zero, or the modulo in Motion divides by
        /// zero.
        /// </summary>
        protected int motionchangetime = 1;

        protected bool isVanish;

        protected ICharacterMediator mediator;
        
        public Character(string name, Vector2 position, float radius, ICharacterMediator mediator)
        {
            this.name = name;
            this.position = position;
            this.radius = radius;
            this.mediator = mediator;
            motioncount = 0;
        }
        public void Motion()
        {
            // With motionchangetime 1, motionmax 4 and widthnumber starting at 0, four calls leave
            // widthnumber at 1, 2, 3 and then 0, cycling through motionmax columns. If widthnumber
            // ever skips past motionmax, it is never reset.
            if(motioncount % motionchangetime == 0)
            {
                widthnumber++;
            }
            if (widthnumber == motionmax)
            {
                widthnumber = 0;
                motioncount = 0;
            }
            else
            {
                motioncount++;
            }
        
        }
        public void Draw(Renderer renderer)
        {
            // Subtracting radius turns the centre into the texture's top-left corner.
            renderer.DrawTexture(name, position - new Vector2(radius, radius), 1.0f);
        }

        public void ActionDraw(Renderer renderer)
        {
            renderer.DrawActionTexture(name,
                position - new Vector2(radius, radius),
                widthnumber,
                heightnumber,
                width,
                height,
                alpha);
        }
        public abstract void Update();

        public abstract void Hit(Character character);

        public bool IsVanish()
        {
            return isVanish;
        }
        public int GetGrade()
        {
            return grade;
        }
        public bool Collision(Character character)//当たり判定をする
        {
            // Two circles hit when the distance between their centres is at most the sum of their
            // radii, so circles that just touch count as a hit.
            if (Vector2.Distance(position, character.position) <= radius + character.radius)
            {
                return true;
            }
            return false;
        }
    }
}
