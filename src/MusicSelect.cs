/*
 * Runs the song-select menu. Nine menu entries, index 0 for returning to the title and 1 to 8 for
 * songs, move together on up and down presses. Each entry's Decision value is looked up in four
 * tables keyed the same way, which pick the preview BGM, the explanation and level images, and the
 * scene that Next returns. Update also spawns drifting background stars. Confirming starts a
 * fade-out and stores the chosen number in the shared score, and the scene ends when that fade-out
 * completes.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
    class MusicSelect : IScene
    {
        private InputState input;
        private Random rand;
        private Sound sound;
        private SceneFade scenefade;


        private Score score;
        private ScoreMagniCounter scoremagnicounter;

        private ExampleSymbol examplesymbol;
        private KeySupportSymbol keysupportsymbol;

        private CharacterControl characterControl;
        /// <summary>
        /// Every entry receives each up or down press, so the entries shift as one column.
        /// </summary>
        private List<SelectBase> selectbases;
        /// <summary>
        /// musicplayer, explains, levels and samples share keys 0 to 8. Each key must match the
        /// selectnum of that song's menu entry; for example, Select_Music1 uses 1, which maps to
        /// YouandIPlay.
        /// </summary>
        private Dictionary<int, Scene> musicplayer;
        private Dictionary<int, string> explains;
        private Dictionary<int, string> levels;
        private Dictionary<int, string> samples;

        private BackGround background;

        private bool isEnd;

        /// <summary>
        /// Set once a choice is confirmed. It blocks a second confirm and the C and X toggles until
        /// Initialize clears it.
        /// </summary>
        private bool selectflag;

        /// <summary>
        /// Counted frames since the last move or confirm; a new move needs more than 8.
        /// </summary>
        private int selectwait;

        /// <summary>
        /// Counted frames since the last move; the preview only plays once this passes 10.
        /// </summary>
        private int samplelagtime;

        private int starspawncount;

        public MusicSelect(InputState input, Sound sound, SceneFade scenefade, Score score, ScoreMagniCounter scoremagnicounter, ExampleSymbol examplesymbol, KeySupportSymbol keysupportsymbol)
        {
            this.input = input;
            this.sound = sound;
            this.scenefade = scenefade;
            this.score = score;
            this.scoremagnicounter = scoremagnicounter;
            this.examplesymbol = examplesymbol;
            this.keysupportsymbol = keysupportsymbol;

            background = new BackGround();

            // The menu entries and tables are built once here, so whatever state the entries hold
            // survives later visits; Initialize only resets counters, stars and flags.
            SelectMenuSet();
        }
        private void SelectMenuSet()
        {
            selectbases = new List<SelectBase>();
            selectbases.Add(new Select_Title());
            selectbases.Add(new Select_Music1());
            selectbases.Add(new Select_Music2());
            selectbases.Add(new Select_Music3());
            selectbases.Add(new Select_Music4());
            selectbases.Add(new Select_Music5());
            selectbases.Add(new Select_Music6());
            selectbases.Add(new Select_Music7());
            selectbases.Add(new Select_Music8());

            musicplayer = new Dictionary<int, Scene>();
            musicplayer.Add(0, Scene.Title);
            musicplayer.Add(1, Scene.YouandIPlay);
            musicplayer.Add(2, Scene.SamuraiMoonPlay);
            musicplayer.Add(3, Scene.AkinokuruPlay);
            musicplayer.Add(4, Scene.TellmePlay);
            musicplayer.Add(5, Scene.KojosenPlay);
            musicplayer.Add(6, Scene.GamePlay);
            musicplayer.Add(7, Scene.StrangeChipPlay);
            musicplayer.Add(8, Scene.DetergentPlay);

            explains = new Dictionary<int, string>();
            explains.Add(0, "backtotitle_explain");
            explains.Add(1, "you_and_i_explain");
            explains.Add(2, "samurai_moon_explain");
            explains.Add(3, "akinokuruoto_explain");
            explains.Add(4, "tell_me_explain");
            explains.Add(5, "kojosen_explain");
            explains.Add(6, "inner_city_sakura_explain");
            explains.Add(7, "strange_chip_explain");
            explains.Add(8, "detergent_explain");

            levels = new Dictionary<int, string>();
            levels.Add(0, "backtotitle_level");
            levels.Add(1, "you_and_i_level");
            levels.Add(2, "samurai_moon_level");
            levels.Add(3, "akinokuruoto_level");
            levels.Add(4, "tell_me_level");
            levels.Add(5, "kojosen_level");
            levels.Add(6, "inner_city_sakura_level");
            levels.Add(7, "strange_chip_level");
            levels.Add(8, "detergent_level");

            samples = new Dictionary<int, string>();
            samples.Add(0, "musicselect_bgm");
            samples.Add(1, "sample_you_and_i");
            samples.Add(2, "sample_samurai_moon");
            samples.Add(3, "sample_akinokuruoto");
            samples.Add(4, "sample_tell_me");
            samples.Add(5, "sample_kojosen");
            samples.Add(6, "sample_inner_city_sakura_");
            samples.Add(7, "sample_strange_chip");
            samples.Add(8, "sample_detergent");
        }
        public void Initialize()
        {
            sound.SoundVolume(0.08f);
            characterControl = new CharacterControl();
            characterControl.Initialize();
            rand = new Random();

            // selectwait is not reset here. It was set to 0 when the previous choice was
            // confirmed, so the first move after returning waits 9 counted frames.
            samplelagtime = 0;
            starspawncount = 0;
            scenefade.Fadein();
            selectflag = false;
            isEnd = false;
        }
        public void Update()
        {
            // Moves are rate-limited: after a move selectwait restarts at 0 and must climb past 8,
            // so the cursor steps at most once every 9 counted frames.
            if (selectwait > 8)
            {
                if (scenefade.FadeTimeCheck() == false)
                {
                    if (input.CircleKey("down"))
                    {
                        foreach (SelectBase selectbase in selectbases)
                        {
                            selectbase.SelectAdd();
                        }
                        selectwait = 0;
                        samplelagtime = 0;
                        sound.PlayInstanceSE("select_se", false);
                        // Stopping the preview and zeroing samplelagtime lets BGMChange start the
                        // new entry's sample once samplelagtime passes 10, about 10 frames after
                        // the move.
                        sound.StopBGM();
                    }
                    else if (input.CircleKey("up"))
                    {
                        foreach (SelectBase selectbase in selectbases)
                        {
                            selectbase.SelectSub();
                        }
                        selectwait = 0;
                        samplelagtime = 0;
                        sound.PlayInstanceSE("select_se", false);
                        sound.StopBGM();
                    }
                }
            }
            // Both counters stop while a fade runs, so the waits only count frames with no fade.
            if (scenefade.FadeTimeCheck() == false)
            {
                selectwait++;
                samplelagtime++;
            }

            foreach (SelectBase selectbase in selectbases)
            {
                selectbase.Update();
            }
            BGMChange();

            starspawncount++;
            // The counter passes 100 on its 101st update, so a star appears every 101 frames,
            // starting and ending at random points inside the 800 by 600 screen.
            if (starspawncount > 100)
            {
                Vector2 startposition = new Vector2(rand.Next(0, Screen.Width), rand.Next(0, Screen.Height));
                Vector2 endposition = new Vector2(rand.Next(0, Screen.Width), rand.Next(0, Screen.Height));
                characterControl.Add(new StarObject(startposition, endposition, 0, rand.Next(5, 14), input, score, scoremagnicounter, characterControl,sound));
                starspawncount = 0;
            }
            characterControl.Update();

            // Space, Z or Enter confirms; unlike moving, confirming needs no selectwait delay.
            if (input.IsKeyDown(Keys.Space) || input.IsKeyDown(Keys.Z)||input.IsKeyDown(Keys.Enter))
            {
                if (selectflag == false)
                {
                    if (scenefade.FadeTimeCheck() == false)
                    {
                        scenefade.Fadeout();
                        selectwait = 0;
                        selectflag = true;
                        // The score only stores a Decision value that is found among the explains
                        // keys 0 to 8.
                        foreach (SelectBase selectbase in selectbases)
                        {
                            foreach (KeyValuePair<int, string> explain in explains)
                            {
                                if (selectbase.Decision() == explain.Key)
                                {
                                    score.MusicNumberSet(selectbase.Decision());
                                }
                            }
                        }
                        sound.PlayInstanceSE("desicion_se", true);
                    }
                }
            }
            // A stale fade-out flag from an earlier scene can't end this scene early, because
            // FadeTimeCheck stays true during the fade-in that Initialize started.
            if (scenefade.FadeoutComplate() && scenefade.FadeTimeCheck() == false)
            {
                isEnd = true;
            }
            // The symbol objects are passed in rather than built here, so the chosen setting
            // persists after this scene ends.
            if (input.IsKeyDown(Keys.C) && selectflag == false)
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
            if (input.IsKeyDown(Keys.X) && selectflag == false)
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
        }
        /// <summary>
        /// For each entry, plays the sample keyed by its Decision value once samplelagtime passes
        /// 10; key 0 plays the select screen's own BGM.
        /// </summary>
        private void BGMChange()
        {
            foreach (SelectBase selectbase in selectbases)
            {
                foreach (KeyValuePair<int, string> sample in samples)
                {
                    if (selectbase.Decision() == sample.Key && samplelagtime>10)
                    {
                        sound.PlayBGM(sample.Value);
                    }
                }
            }
        }
        public void Draw(Renderer renderer)
        {
            background.Draw(renderer);
            
            characterControl.ActionDraw(renderer);

            renderer.DrawTexture("select_frame", new Vector2(10, 170), 1);
            renderer.DrawTexture("explain_frame", new Vector2(450, 125), 1);
            foreach (SelectBase selectbase in selectbases)
            {
                selectbase.Draw(renderer);
                // Decision 0 is the return-to-title entry, so the level panel and high score are
                // only drawn for songs 1 to 8.
                if (selectbase.Decision() > 0)
                {
                    renderer.DrawTexture("level_background", new Vector2(480, 300), 1);
                    score.HighScoreDraw(renderer, new Vector2(540, 420), selectbase.Decision());
                }
                foreach (KeyValuePair<int, string> explain in explains)
                {
                    if (selectbase.Decision() == explain.Key)
                    {
                        renderer.DrawTexture(explain.Value, new Vector2(450, 150), 1);
                    }
                }
                foreach (KeyValuePair<int, string> level in levels)
                {
                    if (selectbase.Decision() == level.Key)
                    {
                        renderer.DrawTexture(level.Value, new Vector2(530, 310), 1);
                    }
                }
            }
            renderer.DrawTexture("musicselect_logo", new Vector2(200, 40), 1);
            renderer.DrawTexture("select_under_list", new Vector2(0, 520), 1);
            renderer.DrawTexture("timingpoint_logo", new Vector2(400, 565), 1);
            renderer.DrawTexture("keysupport_logo", new Vector2(30, 565), 1);
            // The bottom bar shows whether each toggle is on; the two images for the example
            // toggle sit at different x positions.
            if (examplesymbol.GetFlag())
            {
                renderer.DrawTexture("target_draw", new Vector2(694, 523), 1);
            }
            else if (examplesymbol.GetFlag() == false)
            {
                renderer.DrawTexture("target_notdraw", new Vector2(680, 523), 1);
            }
            if (keysupportsymbol.GetFlag())
            {
                renderer.DrawTexture("target_draw", new Vector2(30, 523), 1);
            }
            else if (keysupportsymbol.GetFlag() == false)
            {
                renderer.DrawTexture("target_notdraw", new Vector2(30, 523), 1);
            }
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
            return Scene.MusicSelect;
        }
        public Scene Next()
        {
            sound.StopBGM();
            // Returns the scene for the first entry whose Decision matches a musicplayer key; if
            // no entry matches, the title scene is the fallback.
            foreach (SelectBase selectbase in selectbases)
            {
                foreach (KeyValuePair<int, Scene> play in musicplayer)
                {
                    if (play.Key == selectbase.Decision())
                    {
                        return play.Value;
                    }
                }
            }
            return Scene.Title;
        }
    }
}
