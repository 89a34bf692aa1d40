/*
 * Play scene for one song. Initialize resets score and combo, builds a fresh CharacterControl with
 * three coloured circles and four TimingPoint markers, and creates the SamuraiMoonMusic chart that
 * spawns stars into it. Each Update advances the chart and moves background stars once the chart
 * has started. C and X toggle two help overlays, and a fade-out starts when the song ends or
 * Escape is held. IsEnd turns true once that fade has finished, and Next stops the BGM and hands
 * over to Result.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
    class SamuraiMoonPlay : IScene
    {
        /// <summary>
        /// These shared objects come in through the constructor and live across runs. Initialize
        /// resets score and the combo counter instead of replacing them.
        /// </summary>
        InputState input;
        Sound sound;
        SceneFade scenefade;
        CharacterControl characterControl;
        BackGround background;
        BackStar backstar;
        SamuraiMoonMusic samuraimoonmusic;
        Score score;
        ScoreMagniCounter scoremagnicounter;
        ExampleSymbol examplesymbol;
        KeySupportSymbol keysupportsymbol;
        bool isEnd;

        public SamuraiMoonPlay(InputState input, Sound sound, SceneFade scenefade, Score score,ScoreMagniCounter scoremagnicounter, ExampleSymbol examplesymbol, KeySupportSymbol keysupportsymbol)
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
            score.Initialize();
            scoremagnicounter.Initialize();

            // A new CharacterControl on each Initialize, so this scene carries no stars over from
            // an earlier run.
            characterControl = new CharacterControl();

            characterControl.Initialize();

            characterControl.Add(new CyanCircle(input, characterControl));
            characterControl.Add(new MagentaCircle(input, characterControl));
            characterControl.Add(new YellowCircle(input, characterControl));

            // Four TimingPoint markers at fixed screen coordinates, the same layout the other play
            // scenes use.
            characterControl.Add(new TimingPoint(new Vector2(335.0f, 273.0f), characterControl));
            characterControl.Add(new TimingPoint(new Vector2(445.0f, 273.0f), characterControl));
            characterControl.Add(new TimingPoint(new Vector2(395.0f, 355.0f), characterControl));
            characterControl.Add(new TimingPoint(new Vector2(395.0f, 305.0f), characterControl));

            
            background = new BackGround();
            backstar = new BackStar();

            // Looping is off for the song, and Next switches it back on before leaving.
            sound.SetBGMLoopPlay(false);
            samuraimoonmusic = new SamuraiMoonMusic(characterControl, input, sound, score, scoremagnicounter);
            scenefade.Fadein();
            isEnd = false;
        }

        public void Update()
        {
            // Characters freeze while FadeTimeCheck is true, but the chart below still updates, so
            // its timer keeps advancing during a fade.
            if (!scenefade.FadeTimeCheck())
            {
                characterControl.Update();
            }
            samuraimoonmusic.Update();

            // Background stars stay still until the chart reports it has started, then follow its
            // Timer and Tempo.
            if (samuraimoonmusic.StartFlag())
            {
                backstar.Update(samuraimoonmusic.Timer(), samuraimoonmusic.Tempo());
            }

            //見本表示
            if (input.IsKeyDown(Keys.C) && !scenefade.FadeTimeCheck())
            {
                // Each fresh C press flips the example overlay's flag. Presses made while a fade
                // is running are ignored.
                if (examplesymbol.GetFlag())
                {
                    examplesymbol.DrawChange(false);

                }
                else if (!examplesymbol.GetFlag())
                {
                    examplesymbol.DrawChange(true);
                }
            }

            if (input.IsKeyDown(Keys.X) && !scenefade.FadeTimeCheck())
            {
                if (keysupportsymbol.GetFlag())
                {
                    keysupportsymbol.DrawChange(false);

                }
                else if (!keysupportsymbol.GetFlag())
                {
                    keysupportsymbol.DrawChange(true);
                }
            }

            // Escape is read directly from the keyboard, so holding it counts, unlike the
            // edge-triggered C and X. Only a finished song records a high score; leaving with
            // Escape does not.
            if (samuraimoonmusic.EndFlag() || Keyboard.GetState().IsKeyDown(Keys.Escape))
            {
                // Skipped while FadeTimeCheck is true, so Fadeout is not requested again while a
                // fade is running.
                if (!scenefade.FadeTimeCheck())
                {
                    if (samuraimoonmusic.EndFlag())
                    {
                        score.HighScoreSet();
                    }
                    scenefade.Fadeout();
                }
            }

            // isEnd needs both a completed fade-out and FadeTimeCheck being false.
            if (scenefade.FadeoutComplate())
            {
                if (!scenefade.FadeTimeCheck())
                    isEnd = true;
            }

        }

        public void Draw(Renderer renderer)
        {

            background.Draw(renderer);
            backstar.Draw(renderer);
            // Drawn back to front: background, stars, characters, the two overlays, then the HUD
            // on top.
            characterControl.ActionDraw(renderer);
            keysupportsymbol.Draw(renderer);

            examplesymbol.Draw(renderer);

            // Rows 0 and 1 of the comboscore sheet, each cell 125 by 40, sit just left of the
            // combo count at x 160 and the score at x 380.
            renderer.DrawActionTexture("comboscore", new Vector2(20.0f, 10.0f), 0, 0, 125, 40, 1.0f);
            scoremagnicounter.ComboOnlyDraw(renderer, new Vector2(160.0f, 10.0f));
            renderer.DrawActionTexture("comboscore", new Vector2(240.0f, 10.0f), 0, 1, 125, 40, 1.0f);
            score.Draw(renderer, new Vector2(380.0f, 10.0f));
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
            return Scene.SamuraiMoonPlay;
        }

        /// <summary>
        /// Stops the song and restores BGM looping, which Initialize disabled, before moving to
        /// Result.
        /// </summary>
        public Scene Next()
        {
            sound.StopBGM();
            sound.SetBGMLoopPlay(true);
            return Scene.Result;
        }
    }
}
