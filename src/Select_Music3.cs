/*
 * A song entry with slot number 3; after Move(), Update sets Y to 520 - 100 × selecthead, e.g. 220
 * when selecthead is 3.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
    class Select_Music3 : SelectBase
    {

        public Select_Music3()
            :base("akinokuruoto_name")
        {
            position  = new Vector2(260.0f, 520.0f);
            selectnum = 3;
        }

        public override void Update()
        {
            Move();
            position.Y = 520-100*(selecthead); 
        }
    }
}
