/*
 * Draws the "playbackground" texture at the screen's top-left corner with alpha 0.6.
 */
using Microsoft;
using Microsoft.Xna.Framework;

namespace StarMusic
{
    class BackGround
    {
        public BackGround()
        {
        }
        public void Draw(Renderer renderer)
        {
            renderer.DrawTexture("playbackground",new Vector2(0.0f,0.0f),0.6f);
        }
    }
}
