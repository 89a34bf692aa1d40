/*
 * Holds an on/off flag that the scenes toggle, and when the flag is on it draws small target
 * markers at the four timing-point positions.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
    class ExampleSymbol
    {
        private bool drawflag;

        public ExampleSymbol()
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
                // Subtracting 5 from each point gives top-left corners (335, 273), (445, 273),
                // (395, 355) and (395, 305), the positions DetergentPlay gives its timing points.
                renderer.DrawActionTexture("target", new Vector2(340, 278) - new Vector2(5, 5), 0, 0, 5, 5, 1f);
                renderer.DrawActionTexture("target", new Vector2(450, 278) - new Vector2(5, 5), 0, 0, 5, 5, 1f);
                renderer.DrawActionTexture("target", new Vector2(400, 360) - new Vector2(5, 5), 0, 0, 5, 5, 1f);
                renderer.DrawActionTexture("target", new Vector2(400, 310) - new Vector2(5, 5), 0, 0, 5, 5, 1f);
            }
        }
    }
}
