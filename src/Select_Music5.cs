/*
 * A song entry with slot number 5; after Move(), Update sets Y to 720 - 100 × selecthead, e.g. 220
 * when selecthead is 5.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
    class Select_Music5 : SelectBase
    {
        public Select_Music5()
            :base("kojosen_name")
        {
            position  = new Vector2(260.0f, 720.0f);
            selectnum = 5;
        }

        public override void Update()
        {
            Move();
            position.Y = 720-100*(selecthead); 
        }
    }
}
