/*
 * Menu entry with selectnum 2, starting 100 pixels below selectnum 1. Its y is 420 minus 100 per
 * selecthead step, so selecthead 2 gives 220.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
    class Select_Music2 : SelectBase
    {
        public Select_Music2()
            : base("samurai_moon_name")
        {
            position = new Vector2(260, 420);
            selectnum = 2;
        }

        public override void Update()
        {
            Move();
            position.Y = 420 - 100 * selecthead;
        }

    }
}
