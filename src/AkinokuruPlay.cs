/*
 * Runs one play session for a song. It builds the circles and timing points that StarObject
 * collides with, lets AkinokuruMusic drive the song, and draws the playfield with combo and score
 * readouts. Initialize must run before Update or Draw, because it creates every per-run object.
 * The characters and the hint toggles respond only while scenefade.FadeTimeCheck() is false, but
 * the music object updates every frame. The song's end or Escape starts a fade-out; once it
 * completes, IsEnd reports true, and Next stops the music and moves to Result.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
    class AkinokuruPlay : IScene
    {
        private InputState input;
        private Sound sound;
        private SceneFade scenefade;
        private CharacterControl characterControl;
        private BackGround background;
        private BackStar backstar;
        private AkinokuruMusic akinokuruotomusic;
        private Score score;
        private ScoreMagniCounter scoremagnicounter;
        /// <summary>
        /// Both symbols come from outside, so Initialize does not reset their on/off state between
        /// runs.
        /// </summary>
        private ExampleSymbol examplesymbol;
        private KeySupportSymbol keysupportsymbol;

        private bool isEnd;

        public AkinokuruPlay(InputState input , Sound sound , SceneFade scenefade 
                               , Score score , ScoreMagniCounter scoremagnicounter , ExampleSymbol examplesymbol , KeySupportSymbol keysupportsymbol)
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
            // Score and combo counter are shared objects, so they are cleared at the start of
            // every run.
            score.Initialize();
            scoremagnicounter.Initialize();
            characterControl = new CharacterControl();
            characterControl.Initialize();
            characterControl.Add(new CyanCircle(input , this.characterControl));
            characterControl.Add(new MagentaCircle(input , this.characterControl));
            characterControl.Add(new YellowCircle(input , this.characterControl));
            // Four fixed TimingPoints; a StarObject that touches any of them without being graded
            // starts fading out.
            characterControl.Add(new TimingPoint(new Vector2(335.0f , 273.0f) , this.characterControl));
            characterControl.Add(new TimingPoint(new Vector2(445.0f , 273.0f) , this.characterControl)); 
            characterControl.Add(new TimingPoint(new Vector2(395.0f , 355.0f) , this.characterControl));
            characterControl.Add(new TimingPoint(new Vector2(395.0f , 305.0f) , this.characterControl));
            background = new BackGround();
            backstar = new BackStar();
            // Looping is switched off for the song and switched back on in Next.
            sound.SetBGMLoopPlay(false);
            akinokuruotomusic = new AkinokuruMusic(characterControl , input , sound , score , scoremagnicounter);
            scenefade.Fadein();
            isEnd = false;      
            
        }

        public void Update()
        {   if( scenefade.FadeTimeCheck() == false )
           {
               // Characters, and with them all collisions and scoring, are frozen while
               // FadeTimeCheck is true.
               characterControl.Update();
           }
            akinokuruotomusic.Update();
            if( akinokuruotomusic.StartFlag() )
            {
                backstar.Update(akinokuruotomusic.Timer() , akinokuruotomusic.Tempo());
            }

            // C toggles the example overlay and X the key-support overlay; how often a held key
            // toggles depends on InputState.IsKeyDown.
            if( input.IsKeyDown(Keys.C) && scenefade.FadeTimeCheck() == false )
            {
                if(examplesymbol.GetFlag() == true)
                {
                    examplesymbol.DrawChange(false);
                }
                else if(examplesymbol.GetFlag() == false)
                {
                    examplesymbol.DrawChange(true);
                }
            }

            if( input.IsKeyDown(Keys.X) && scenefade.FadeTimeCheck() == false )
            {
                if(keysupportsymbol.GetFlag() == true)
                {
                    keysupportsymbol.DrawChange(false);
                }
                else if(keysupportsymbol.GetFlag() == false)
                {
                    keysupportsymbol.DrawChange(true);
                }
            }


            // Escape is read straight from Keyboard, not from InputState. High scores are stored
            // only when the song really ended, so quitting with Escape keeps the old record.
            // Fadeout is requested only while no fade is running.
            if( akinokuruotomusic.EndFlag() == true || Keyboard.GetState().IsKeyDown(Keys.Escape) )
            {
               if( scenefade.FadeTimeCheck() == false )
               {
                   if( akinokuruotomusic.EndFlag() == true )
                   {
                       score.HighScoreSet();
                   }
                   scenefade.Fadeout();
               }
            }

            // IsEnd becomes true only after the fade-out is reported complete and no fade is
            // running, so SceneManager switches scenes after the screen has faded.
            if( scenefade.FadeoutComplate() == true && scenefade.FadeTimeCheck() == false )
            {
                isEnd = true;
            }
        }

        public void Draw(Renderer renderer)
        {
           // Draw order sets the layering: backgrounds, then characters, then the two overlays,
           // then the combo and score readouts on top.
           background.Draw(renderer);
           backstar.Draw(renderer);
           characterControl.ActionDraw(renderer);
           keysupportsymbol.Draw(renderer);
           examplesymbol.Draw(renderer);
           renderer.DrawActionTexture("comboscore" ,               new Vector2(20.0f,10.0f)      ,   0 , 0, 125 , 40,  1.0f);
           scoremagnicounter.ComboOnlyDraw(renderer , new Vector2(160.0f , 10.0f));
           renderer.DrawActionTexture("comboscore" ,               new Vector2(240.0f,10.0f)         ,   0 , 1, 125 , 40,  1.0f);
           score.Draw(renderer , new Vector2(380.0f , 10.0f));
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
            return Scene.AkinokuruPlay;
        }

        public Scene Next()
        {
           // Restores the BGM looping that Initialize switched off before handing over to Result.
           sound.StopBGM();
           sound.SetBGMLoopPlay(true);
           return Scene.Result;
        }
    }
}
