/*
 * Play scene for the Kojosen chart. Initialize resets score and combo, fills a fresh
 * CharacterControl with the three coloured circles and four timing points, and creates the
 * KojosenMusic chart sharing that control. Each Update moves characters only outside a fade, steps
 * the chart, pulses the background stars to the chart's timer and tempo, and lets C and X toggle
 * two overlays. When the chart ends or Escape is pressed, a fade-out starts. Only a finished chart
 * saves the high score, and the scene ends once the fade-out has completed, moving to Result.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
    class KojosenPlay : IScene
    {
        private InputState input;
        private Sound sound;
        private SceneFade scenefade;

        private CharacterControl characterControl;
        private BackGround background;
        private BackStar backstar;

        private KojosenMusic kojosen;

        private Score score;
        private ScoreMagniCounter scoremagnicounter;
        private ExampleSymbol examplesymbol;
        private KeySupportSymbol keysupportsymbol;

        private bool isEnd;

        public KojosenPlay(InputState input, Sound sound, SceneFade scenefade,
            Score score, ScoreMagniCounter scoremagnicounter,
            ExampleSymbol examplesymbol, KeySupportSymbol keysupportsymbol)
        {
            this.input = input;
            this.sound = sound;
            this.score = score;
            this.scenefade = scenefade;
            this.scoremagnicounter = scoremagnicounter;
            this.examplesymbol = examplesymbol;
            this.keysupportsymbol = keysupportsymbol;
        }

        public void Initialize()
        {
            // Score and counter are shared objects, so they are zeroed here before the song rather
            // than when created.
            score.Initialize();
            scoremagnicounter.Initialize();

            characterControl = new CharacterControl();
            characterControl.Initialize();
            characterControl.Add(new CyanCircle(input, characterControl));
            characterControl.Add(new MagentaCircle(input, characterControl));
            characterControl.Add(new YellowCircle(input, characterControl));

            characterControl.Add(new TimingPoint(new Vector2(335, 273), characterControl));
            characterControl.Add(new TimingPoint(new Vector2(445, 273), characterControl));
            characterControl.Add(new TimingPoint(new Vector2(395, 355), characterControl));
            characterControl.Add(new TimingPoint(new Vector2(395, 305), characterControl));

            background = new BackGround();
            backstar = new BackStar();

            // Looping is switched off for the song and switched back on in Next, so scenes after
            // this one get looping BGM again.
            sound.SetBGMLoopPlay(false);
            // The chart gets the same CharacterControl, score and counter, so anything it adds is
            // updated and drawn with the circles.
            kojosen = new KojosenMusic(characterControl, input, sound, score, scoremagnicounter);

            scenefade.Fadein();
            isEnd = false;
        }

        public void Update()
        {
            //フェード中は動かない
            if (!scenefade.FadeTimeCheck())
            {
                characterControl.Update();
            }

            // The chart is stepped even during a fade; only character updates pause.
            kojosen.Update();

            // Stars wait for StartFlag, so their beat pulses start together with the chart's
            // timer.
            if (kojosen.StartFlag())
            {
                backstar.Update(kojosen.Timer(), kojosen.Tempo());
            }

            if (input.IsKeyDown(Keys.C))
            {
                if (!scenefade.FadeTimeCheck())
                {
                    // The else-if is the exact complement, so each C press flips the overlay. No
                    // toggle happens during a fade.
                    if (examplesymbol.GetFlag())
                    {
                        examplesymbol.DrawChange(false);
                    }
                    else if(!examplesymbol.GetFlag())
                    {
                        examplesymbol.DrawChange(true);
                    }
                }
            }

            if (input.IsKeyDown(Keys.X))
            {
                if (!scenefade.FadeTimeCheck())
                {
                    if (keysupportsymbol.GetFlag())
                    {
                        keysupportsymbol.DrawChange(false);
                    }
                    else if(!keysupportsymbol.GetFlag())
                    {
                        keysupportsymbol.DrawChange(true);
                    }
                }
            }

            // Escape is read straight from Keyboard.GetState. The fade check means Fadeout is
            // requested only while no fade is running.
            if (kojosen.EndFlag() || Keyboard.GetState().IsKeyDown(Keys.Escape))
            {
                if (!scenefade.FadeTimeCheck())
                {
                    // HighScoreSet runs only when the chart ended, so leaving with Escape records
                    // nothing.
                    if (kojosen.EndFlag())
                    {
                        score.HighScoreSet();
                    }

                    scenefade.Fadeout();
                }
            }

            // Both conditions are needed, so the scene ends only after the fade-out has fully
            // finished.
            if (scenefade.FadeoutComplate() && !scenefade.FadeTimeCheck())
            {
                isEnd = true;
            }
        }

        public void Draw(Renderer renderer)
        {
            background.Draw(renderer);
            backstar.Draw(renderer);
            characterControl.ActionDraw(renderer);
            keysupportsymbol.Draw(renderer);
            examplesymbol.Draw(renderer);

            renderer.DrawActionTexture("comboscore", new Vector2(20f, 10f), 0, 0, 125, 40, 1f);
            // The running combo is drawn at x 160 and the total score at x 380, each to the right
            // of its comboscore frame.
            scoremagnicounter.ComboOnlyDraw(renderer, new Vector2(160f, 10f));

            renderer.DrawActionTexture("comboscore", new Vector2(240f, 10f), 0, 1, 125, 40, 1f);
            score.Draw(renderer, new Vector2(380f, 10f));
        }

        public void Shutdown()
        { }

        public bool IsEnd()
        {
            return isEnd;
        }

        public Scene GetScene()
        {
            return Scene.KojosenPlay;
        }

        public Scene Next()
        {
            // Stops the song and restores looping before handing over to Result.
            sound.StopBGM();
            sound.SetBGMLoopPlay(true);
            return Scene.Result;
        }
    }
}
