/*
 * A song entry with slot number 4; after Move(), Update sets Y to 620 - 100 × selecthead, e.g. 220
 * when selecthead is 4.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
    class Select_Music4 : SelectBase
    {
        public Select_Music4()
            :base("tell_me_name")
        {
            position  = new Vector2(260.0f, 620.0f);
            selectnum = 4;
        }

        public override void Update()
        {
            Move();
            position.Y = 620-100*(selecthead); 
        }
    }
}
