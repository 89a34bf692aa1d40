/*
 * Runs the title screen. It plays the title BGM, blinks the press-key prompt, drifts random stars
 * and ends on Space, Z or Enter, handing over to Scene.Title2. The constructor creates and loads
 * the high-score file once, before play scenes such as KojosenPlay call HighScoreSet. Initialize
 * rebuilds the star list, counters and fade-in each time the scene is entered.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
    class Title : IScene
    {
        private InputState input;
        private Sound sound;

        private Random rand;
        private SceneFade scenefade;
        private Score score;
        private ScoreMagniCounter scoremagnicounter;
        private CharacterControl characterControl;
        private BackGround background;

        private bool isEnd;
        private int alphacount, starspawncount;
        private float alpha;

        public Title(InputState input, Sound sound, SceneFade scenefade,
            Score score, ScoreMagniCounter scoremagnicounter)
        {
            this.input = input;
            this.sound = sound;
            this.scenefade = scenefade;

            this.score = score;
            this.scoremagnicounter = scoremagnicounter;
            score.FileCreate();
            score.FileLoad();
        }

        public void Initialize()
        {
            sound.SoundVolume(0.03f);

            characterControl = new CharacterControl();
            characterControl.Initialize();
            background = new BackGround();
            rand = new Random();
            // Starting at 0 with alpha 1 means the prompt is visible for the first 60 frames.
            alphacount = 0;
            starspawncount = 0;
            alpha = 1f;

            scenefade.Fadein();
            isEnd = false;
        }

        public void Update()
        {
            sound.PlayBGM("title_bgm");

            alphacount++;
            // The 120 test comes first because every multiple of 120 is also a multiple of 60. The
            // prompt therefore shows for frames 0–59 of each 120-frame cycle and hides for 60–119.
            if (alphacount % 120 == 0)
            {
                alpha = 1f;
            }
            else if (alphacount % 60 == 0)
            {
                alpha = 0f;
            }

            starspawncount++;
            // The counter must exceed 50, so a star is added every 51 frames. Both points are
            // random spots on the 800×600 screen, and the fourth argument ranges from 5 to 13.
            if (starspawncount > 50)
            {
                Vector2 startposition = new Vector2(rand.Next(0, Screen.Width), rand.Next(0, Screen.Height));
                Vector2 endposition = new Vector2(rand.Next(0, Screen.Width), rand.Next(0, Screen.Height));
                characterControl.Add(new StarObject(startposition, endposition, 0, rand.Next(5, 14),
                                            input, score, scoremagnicounter, 
                                            characterControl, sound));
                starspawncount = 0;
            }

            // Stars are updated after any new one is added, so a new star gets its first update in
            // the frame it appears.
            characterControl.Update();

            // Any of the three keys sets isEnd, which stays true until Initialize clears it.
            if (input.IsKeyDown(Keys.Space) || input.IsKeyDown(Keys.Z)
                || input.IsKeyDown(Keys.Enter))
            {
                isEnd = true;
            }
        }

        public void Draw(Renderer renderer)
        {
            background.Draw(renderer);
            characterControl.ActionDraw(renderer);

            renderer.DrawTexture("title_logo", new Vector2(176f, 148f), 1f);
            renderer.DrawTexture("pressspacekey", new Vector2(200f, 430f), alpha);
        }

        public void Shutdown()
        { }

        public bool IsEnd()
        {
            return isEnd;
        }

        public Scene GetScene()
        {
            return Scene.Title;
        }

        public Scene Next()
        {
            return Scene.Title2;
        }
    }
}
