/*
 * Holds an on/off flag that the scenes toggle with X, and when the flag is on it draws four faint
 * key-hint images near the timing points.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
    class KeySupportSymbol
    {
        private bool drawflag;

        public KeySupportSymbol()
        {
        }
        public void DrawChange(bool flag)
        {
            drawflag = flag;
        }
        public bool GetFlag()
        {
            return drawflag;
        }
        public void Draw(Renderer renderer)
        {
            if (drawflag == true)
            {
                // Alpha 0.3 keeps the hints faint. Each hint sits a few pixels from a timing
                // point, for example (325, 265) next to the one at (335, 273).
                renderer.DrawActionTexture("keysupport_left", new Vector2(325, 265), 0, 0, 26, 22, 0.3f);
                renderer.DrawActionTexture("keysupport_right", new Vector2(435, 265), 0, 0, 26, 22, 0.3f);
                renderer.DrawActionTexture("keysupport_bottom", new Vector2(387, 344), 0, 0, 22, 26, 0.3f);
                renderer.DrawActionTexture("keysupport_tri", new Vector2(384, 298), 0, 0, 26, 26, 0.3f);
            }
        }
    }
}
