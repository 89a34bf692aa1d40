/*
 * Grade popup that rises and disappears. grade selects a row of the score number sheet, and Update
 * lifts it half a pixel per frame until timer passes 30, so isVanish is set on the 31st update.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
    class ScoreMagni : Character
    {
        int timer;

        public ScoreMagni(Vector2 position,int grade,ICharacterMediator mediator):base("scorenumber",position,30.0f,mediator)
        {
            timer = 0;
            widthnumber = 0;
            heightnumber = grade;
            width = 100;
            height = 40;
            alpha = 0.7f;
        }

        public override void Update()
        {
            position.Y -= 0.5f;
            timer++;
            if(timer > 30)
            {
                isVanish = true;
            }
        }

        /// <summary>
        /// Empty, so the popup never reacts to collisions.
        /// </summary>
        public override void Hit(Character character)
        {
        }
    }
}
