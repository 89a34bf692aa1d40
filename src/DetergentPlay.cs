/*
 * Runs the play scene for one song. Initialize resets the shared score and combo counter, builds
 * three input circles and four timing points, and starts a fade-in. Each Update advances the
 * characters, the song chart and the background stars. Ending the song or pressing Escape starts a
 * fade-out, and the scene reports itself ended once that fade-out has finished. Next then hands
 * over to the result scene.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
    class DetergentPlay : IScene
    {
        private InputState input;
        private Sound sound;
        private SceneFade scenefade;
        private CharacterControl characterControl;
        private BackGround background;

        private BackStar backstar;

        private DetergentMusic detergentmusic;

        private Score score;
        private ScoreMagniCounter scoremagnicounter;

        private ExampleSymbol examplesymbol;
        private KeySupportSymbol keysupportsymbol;

        private bool isEnd;
        public DetergentPlay(InputState input, Sound sound, SceneFade scenefade, Score score, ScoreMagniCounter scoremagnicounter, ExampleSymbol examplesymbol, KeySupportSymbol keysupportsymbol)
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
            characterControl = new CharacterControl();
            characterControl.Initialize();
            characterControl.Add(new CyanCircle(input, characterControl));
            characterControl.Add(new MagentaCircle(input, characterControl));
            characterControl.Add(new YellowCircle(input, characterControl));
            // ExampleSymbol draws its markers at these same four positions, so the two lists must
            // move together.
            characterControl.Add(new TimingPoint(new Vector2(335, 273), characterControl));
            characterControl.Add(new TimingPoint(new Vector2(445, 273), characterControl));
            characterControl.Add(new TimingPoint(new Vector2(395, 355), characterControl));
            characterControl.Add(new TimingPoint(new Vector2(395, 305), characterControl));
            background = new BackGround();
            backstar = new BackStar();
            // Looping is switched off so the song plays once; Next switches it back on for the
            // other scenes.
            sound.SetBGMLoopPlay(false);
            detergentmusic = new DetergentMusic(characterControl, input, sound, score, scoremagnicounter);
            scenefade.Fadein();
            isEnd = false;
        }
        public void Update()
        {
            // Characters freeze while a fade runs, but the chart keeps advancing.
            if (scenefade.FadeTimeCheck() == false)
            {
                characterControl.Update();
            }
            detergentmusic.Update();
            // Background stars only move once the chart reports that its lead-in is over.
            if (detergentmusic.StartFlag())
            {
                backstar.Update(detergentmusic.Timer(), detergentmusic.Tempo());
            }
            // C toggles the timing-point markers and X the key hints, and both are ignored during
            // a fade. The symbol objects are passed in rather than built here, so their setting
            // outlives this scene.
            if (input.IsKeyDown(Keys.C))
            {
                if (scenefade.FadeTimeCheck() == false)
                {
                    if (examplesymbol.GetFlag())
                    {
                        examplesymbol.DrawChange(false);
                    }
                    else if (examplesymbol.GetFlag() == false)
                    {
                        examplesymbol.DrawChange(true);
                    }
                }
            }
            if (input.IsKeyDown(Keys.X))
            {
                if (scenefade.FadeTimeCheck() == false)
                {
                    if (keysupportsymbol.GetFlag())
                    {
                        keysupportsymbol.DrawChange(false);
                    }
                    else if (keysupportsymbol.GetFlag() == false)
                    {
                        keysupportsymbol.DrawChange(true);
                    }
                }
            }
            // Escape is read straight from the keyboard rather than through input. Once the
            // fade-out is running, the fade check stops this from firing again, so the high score
            // is recorded once, and only when the song ends on its own.
            if (detergentmusic.EndFlag() || Keyboard.GetState().IsKeyDown(Keys.Escape))
            {
                if (scenefade.FadeTimeCheck() == false)
                {
                    if (detergentmusic.EndFlag())
                    {
                        score.HighScoreSet();
                    }
                    scenefade.Fadeout();
                }
            }
            // Both checks are needed: the fade-out flag can still be set by an earlier scene, but
            // FadeTimeCheck stays true during the fade-in that Initialize started.
            if (scenefade.FadeoutComplate() && scenefade.FadeTimeCheck() == false)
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
            renderer.DrawActionTexture("comboscore", new Vector2(20, 10), 0, 0, 125, 40, 1);
            scoremagnicounter.ComboOnlyDraw(renderer, new Vector2(160, 10));
            renderer.DrawActionTexture("comboscore", new Vector2(240, 10), 0, 1, 125, 40, 1);
            score.Draw(renderer, new Vector2(380, 10));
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
            return Scene.DetergentPlay;
        }
        public Scene Next()
        {
            // Stops the song and restores BGM looping before the result scene starts.
            sound.StopBGM();
            sound.SetBGMLoopPlay(true);
            return Scene.Result;
        }
    }
}
