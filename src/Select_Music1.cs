/*
 * Menu entry with selectnum 1. Its y is 320 minus 100 per step of selecthead, so selecthead 1 puts
 * it at 220.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
    class Select_Music1 : SelectBase
    {
        public Select_Music1()
            : base("you_and_i_name")
        {
            position = new Vector2(260, 320);
            selectnum = 1;
        }

        public override void Update()
        {
            Move();
            position.Y = 320 - 100 * selecthead;
        }

    }
}
