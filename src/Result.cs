/*
 * Shows the finished song's results. Initialize starts a fade-in, and Draw renders the labels, the
 * combo counter, the score, any new-record notice and a blinking prompt. Confirming with Space, Z
 * or Enter fades out once. When the fade-out completes the scene ends, and Next stops the BGM,
 * clears the new-record state and returns to song select.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using System.Linq;

namespace StarMusic
{
    class Result : IScene
    {
        private InputState input;
        private Sound sound;
        private SceneFade scenefade;

        private Score score;
        private ScoreMagniCounter scoremagnicounter;

        private BackGround background;

        private bool isEnd;

        private bool selectflag;

        private int alphacount;
        private float alpha;

        private Dictionary<string, bool> completes;

        public Result(InputState input, Sound sound, Score score, SceneFade scenefade, ScoreMagniCounter scoremagnicounter)
        {
            this.input = input;
            this.score = score;
            this.sound = sound;
            this.scenefade = scenefade;
            this.scoremagnicounter = scoremagnicounter;
            background = new BackGround();
        }
        public void Initialize()
        {
            completes = new Dictionary<string, bool>();
            completes.Add("none", false);
            completes.Add("safe", false);
            completes.Add("nice", false);
            completes.Add("fine", false);

            alphacount = 0;
            alpha = 1;
            selectflag = false;
            scenefade.Fadein();
            isEnd = false;
        }
        public void Update()
        {
            alphacount++;
            // The 120 check must come first, because every multiple of 120 is also a multiple of
            // 60. In this order the prompt is visible for frames 1 to 59, hidden for 60 to 119 and
            // visible again for 120 to 179.
            if (alphacount % 120 == 0)
            {
                alpha = 1;
            }
            else if (alphacount % 60 == 0)
            {
                alpha = 0;
            }

            if (input.IsKeyDown(Keys.Space)||input.IsKeyDown(Keys.Z)||input.IsKeyDown(Keys.Enter))
            {
                if (selectflag == false)
                {
                    if (scenefade.FadeTimeCheck() == false)
                    {
                        scenefade.Fadeout();
                        // selectflag makes the confirm sound and the fade-out happen only once.
                        selectflag = true;
                        sound.PlayInstanceSE("desicion_se", false);
                    }
                }
            }
            if (scenefade.FadeoutComplate() && scenefade.FadeTimeCheck() == false)
            {
                isEnd = true;
            }
        }
        public void Draw(Renderer renderer)
        {
            sound.PlayBGM("result");
            background.Draw(renderer);

            renderer.DrawTexture("result_logo", new Vector2(300, 100), 1);

            // Draws four label rows from sprite rows 0 to 3 at y 200, 250, 300 and 350, then two
            // rows from comboscore rows 0 and 1 at y 400 and 450. The counter and score are drawn
            // beside them at x 300.
            foreach (int i in Enumerable.Range(0, 4))
            {
                renderer.DrawActionTexture("scorenumber", new Vector2(150, 200 + i * 50), 0, i, 100, 40, 1f);
            }
            foreach (int i in Enumerable.Range(0, 2))
            {
                renderer.DrawActionTexture("comboscore", new Vector2(150, 400 + i * 50), 0, i, 125, 40, 1f);
            }
            scoremagnicounter.Draw(renderer, new Vector2(300, 205));
            score.Draw(renderer, new Vector2(300, 455));
            score.NewRecordDraw(renderer);
            renderer.DrawTexture("pressspacekey", new Vector2(200, 530), alpha);

        }
        public void Shutdown()
        {
        }
        public bool IsEnd()
        {
            return isEnd;
        }
        public Scene GetScene()
        {
            return Scene.Result;
        }
        public Scene Next()
        {
            sound.StopBGM();
            score.NewRecordDelete();
            return Scene.MusicSelect;
        }

    }
}
