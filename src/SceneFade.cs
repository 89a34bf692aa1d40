/*
 * Controls a full-screen overlay whose alpha moves toward 0 for a fade-in or toward 1 for a
 * fade-out. It moves by 0.02 per update call, so each fade takes about 50 calls. Fadein and
 * Fadeout only start a fade, and FadeinUpdate and FadeoutUpdate must be called each frame to move
 * it. Each completion flag stays set until the opposite fade finishes.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
    class SceneFade
    {
        private float alpha;
        private bool fadeinflag;
        private bool fadeoutflag;
        private bool fadeincompflag;
        private bool fadeoutcompflag;

        public SceneFade()
        {
            alpha = 0;
            fadeinflag = false;
            fadeoutflag = false;
            // Starts as if a fade-in had finished, with a clear overlay.
            fadeincompflag = true;
            fadeoutcompflag = false;
        }
        public void Fadein()
        {
            fadeinflag = true;
            fadeoutflag = false;
        }
        public void Fadeout()
        {
            fadeinflag = false;
            fadeoutflag = true;
        }
        public void FadeinUpdate()
        {
            if(fadeinflag)
            {
                alpha -= 0.02f;
            }
            if(fadeinflag && alpha<= 0)
            {
                fadeinflag = false;

                fadeincompflag = true;
                fadeoutcompflag = false;

                // Clamped so that float steps of 0.02 can't leave the overlay slightly past fully
                // clear.
                alpha = 0;
            }
        }
        public void FadeoutUpdate()
        {
            if (fadeoutflag)
            {
                alpha += 0.02f;
            }
            if (fadeoutflag && alpha >= 1)
            {
                fadeoutflag = false;

                fadeincompflag = false;
                fadeoutcompflag = true;

                alpha = 1;
            }
        }
        public bool FadeinComplate()
        {
            if (fadeincompflag)
            {
                return true;
            }
            return false;
        }
        public bool FadeoutComplate()
        {
            if (fadeoutcompflag)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True while either fade is running; the scenes use this to ignore input and to avoid
        /// ending during a fade.
        /// </summary>
        public bool FadeTimeCheck()
        {
            if (fadeinflag || fadeoutflag)
            {
                return true;
            }
            return false;
        }
        public void Draw(Renderer renderer)
        {
            renderer.DrawTexture("fadescreen", new Vector2(0, 0), alpha);
        }
    }
}
