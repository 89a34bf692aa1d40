/*
 * Drives single game objects directly, without the menus: stars graded against timing points, the
 * high score and option files, SceneManager with a logging IScene, the Sound class, the song list
 * entries and the first frame of each chart. Each test gets its own GameHarness, so files start as
 * the harness leaves them, and private state is read through GameHarness.Private.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace StarMusic.Tests
{
    /// <summary>
    /// The rules that the jobs rest on: grading, high scores, options, scene changes, sound and
    /// the song list.
    /// </summary>
    public class RuleTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder and game.
        /// </summary>
        private GameHarness game = new GameHarness();

        public void Dispose()
        {
            game.Dispose();
        }

        /// <summary>
        /// Adds one star worth 100 from start to end at speed 1, holds the keys for 20 input and
        /// control frames, then releases them and reads input once more so the next call begins
        /// with keys up. The score gained divided by 100 is the grade: 200 points give 2.
        /// </summary>
        private int Grade(CharacterControl characterControl, Vector2 start, Vector2 end, params Keys[] keys)
        {
            int before = game.Score.GetScore();
            characterControl.Add(new StarObject(start, end, 100, 1f, game.Input, game.Score, game.Counter, characterControl, game.Sound));
            GameHarness.Press(keys);
            foreach (int i in Enumerable.Range(0, 20))
            {
                game.Input.Update();
                characterControl.Update();
            }
            GameHarness.Press();
            game.Input.Update();
            return (game.Score.GetScore() - before) / 100;
        }

        [Fact]
        public void StarsAreGradedByPointAndKeysAndCounted()
        {
            CharacterControl characterControl = new CharacterControl();
            characterControl.Initialize();
            characterControl.Add(new CyanCircle(game.Input, characterControl));
            characterControl.Add(new MagentaCircle(game.Input, characterControl));
            characterControl.Add(new YellowCircle(game.Input, characterControl));
            characterControl.Add(new TimingPoint(new Vector2(335, 273), characterControl));
            characterControl.Add(new TimingPoint(new Vector2(395, 305), characterControl));
            game.Score.Initialize();
            game.Counter.Initialize();

            // Left on a star starting at 330, next to the timing point at 335, grades 2; the same
            // key on a star from 300 grades 1.
            Assert.Equal(2, Grade(characterControl, new Vector2(330, 278), new Vector2(340, 278), Keys.Left));
            Assert.Equal(1, Grade(characterControl, new Vector2(300, 278), new Vector2(340, 278), Keys.Left));
            // The star by the point at (395, 305) takes Down, Left and Right together and grades
            // 3; three hits in a row make combo 3.
            Assert.Equal(3, Grade(characterControl, new Vector2(400, 305), new Vector2(400, 310), Keys.Down, Keys.Left, Keys.Right));
            Assert.Equal(3, game.Counter.GetCombo());
            // One extra key makes the same Left star grade 0 and resets the combo; 200 + 100 + 300
            // + 0 gives 600.
            Assert.Equal(0, Grade(characterControl, new Vector2(330, 278), new Vector2(340, 278), Keys.Left, Keys.Right));
            Assert.Equal(0, game.Counter.GetCombo());
            Assert.Equal(600, game.Score.GetScore());

            // A speed-4 star left without keys for 60 frames adds no score.
            characterControl.Add(new StarObject(new Vector2(300, 278), new Vector2(340, 278), 100, 4f, game.Input, game.Score, game.Counter, characterControl, game.Sound));
            foreach (int i in Enumerable.Range(0, 60))
            {
                characterControl.Update();
            }
            Assert.Equal(600, game.Score.GetScore());
            // Counts by label: none is 2, for the wrong-key star and the untouched one, and each
            // other label is 1; the best combo of 3 outlives the reset.
            Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { "none", "safe", "nice", "fine" }.Select(game.Counter.GetScoreMagni));
            Assert.Equal(3, GameHarness.Private(game.Counter, "maxcombo"));
        }

        [Fact]
        public void HighScoresKeepTheBestAndMarkOnlyBeatenRecords()
        {
            DataSave datasave = (DataSave)GameHarness.Private(game.Score, "datasave");
            // The harness leaves eight zero records, one line per song.
            Assert.Equal(Enumerable.Repeat("0", 8), GameHarness.HighScores());

            // Song numbers start at 1, so song 3 writes line index 2.
            game.Score.MusicNumberSet(3);
            game.Score.Add(500);
            game.Score.HighScoreSet();
            Assert.Equal("500", GameHarness.HighScores()[2]);
            // Beating a record of 0 writes the score but does not raise the new-record mark.
            Assert.False(datasave.GetNewRecord());

            // Initialize sets the running score back to 0, so 200 stays under the kept 500.
            game.Score.Initialize();
            game.Score.Add(200);
            game.Score.HighScoreSet();
            Assert.Equal("500", GameHarness.HighScores()[2]);
            Assert.False(datasave.GetNewRecord());

            // Without Initialize the 400 adds to the 200, and 600 beats 500, which raises the
            // mark.
            game.Score.Add(400);
            game.Score.HighScoreSet();
            Assert.Equal("600", GameHarness.HighScores()[2]);
            Assert.True(datasave.GetNewRecord());

            game.Score.HighScoreVanish();
            Assert.Equal(Enumerable.Repeat("0", 8), GameHarness.HighScores());
            // With every record zeroed, a score of 0 for song 3 changes nothing.
            datasave.Set(0, 3);
            Assert.Equal(Enumerable.Repeat("0", 8), GameHarness.HighScores());

            // A file with Windows line endings is longer than the one that replaces it.
            File.WriteAllText("Content/highscore.dat", string.Concat(Enumerable.Repeat("0\r\n", 8)));
            // A fresh Score loads the longer file; the full-array assert below catches any tail of
            // it left after the rewrite.
            Score score = new Score();
            score.FileLoad();
            score.MusicNumberSet(3);
            score.Add(500);
            score.HighScoreSet();
            Assert.Equal(new[] { "0", "0", "500", "0", "0", "0", "0", "0" }, GameHarness.HighScores());
        }

        [Fact]
        public void OptionsAreWrittenAndReadBack()
        {
            // Both levels start at 3 in the harness's option file; Set writes the BGM level, then
            // the SE level.
            Assert.Equal(new[] { "3", "3" }, File.ReadAllLines("Content/option.dat"));
            game.OptionSave.Set(5, 0);
            Assert.Equal(new[] { "5", "0" }, File.ReadAllLines("Content/option.dat"));
            OptionSave optionsave = new OptionSave();
            optionsave.Load();
            Assert.Equal(5, optionsave.BGMNumberGet());
            Assert.Equal(0, optionsave.SENumberGet());
        }

        /// <summary>
        /// An IScene that logs each Initialize, Update and Shutdown by name into a shared list; End
        /// sets what IsEnd reports and Following what Next returns.
        /// </summary>
        class LoggedScene : IScene
        {
            public List<string> Log;
            public bool End;
            public Scene Name, Following;

            public void Initialize() { Log.Add(Name + " initialize"); }
            public void Update() { Log.Add(Name + " update"); }
            public void Draw(Renderer renderer) { }
            public void Shutdown() { Log.Add(Name + " shutdown"); }
            public bool IsEnd() { return End; }
            public Scene GetScene() { return Name; }
            public Scene Next() { return Following; }
        }

        [Fact]
        public void SceneManagerChangesToNextWhenASceneEnds()
        {
            List<string> log = new List<string>();
            LoggedScene title = new LoggedScene { Log = log, Name = Scene.Title, Following = Scene.Result };
            SceneManager scenes = new SceneManager();
            scenes.Add(Scene.Title, title);
            scenes.Add(Scene.Result, new LoggedScene { Log = log, Name = Scene.Result });
            // With no scene entered yet, this Update logs nothing; the log starts at Change.
            scenes.Update();
            scenes.Change(Scene.Title);
            scenes.Update();
            title.End = true;
            // On the update where the scene reports its end it is still updated, then shut down
            // and the next scene initialized, without Result being updated in the same call.
            scenes.Update();
            Assert.Equal(Scene.Result, scenes.GetScene());
            Assert.Equal(new[] { "Title initialize", "Title update", "Title update", "Title shutdown", "Result initialize" }, log);
        }

        [Fact]
        public void SoundKeepsOneMusicAtItsLevelAndHoldsBackWaitingEffects()
        {
            Sound sound = game.Sound;
            // Level 4 times base 0.05 gives 0.2; the loop flag set before PlayBGM is read when the
            // instance is made.
            sound.SoundVolumeNum(4);
            sound.SetBGMLoopPlay(false);
            sound.PlayBGM("title_bgm");
            SoundEffectInstance title = (SoundEffectInstance)GameHarness.Private(sound, "bgm");
            Assert.False(title.IsLooped);
            sound.SoundVolume(0.05f);
            Assert.Equal(0.2f, title.Volume, 0.0001f);
            // Asking again for the music already playing keeps the very same instance.
            sound.PlayBGM("title_bgm");
            Assert.Same(title, GameHarness.Private(sound, "bgm"));

            sound.SetBGMLoopPlay(true);
            sound.PlayBGM("result");
            SoundEffectInstance result = (SoundEffectInstance)GameHarness.Private(sound, "bgm");
            Assert.NotSame(title, result);
            Assert.True(result.IsLooped);
            // StopBGM clears the name, so asking for the same music again starts a fresh instance.
            sound.StopBGM();
            Assert.Equal(SoundState.Stopped, result.State);
            sound.PlayBGM("result");
            Assert.Equal(SoundState.Playing, ((SoundEffectInstance)GameHarness.Private(sound, "bgm")).State);

            SoundEffectInstance select = ((Dictionary<string, SoundEffectInstance>)GameHarness.Private(sound, "seinstances"))["select_se"];
            sound.PlayInstanceSE("select_se", false);
            // The first call starts select_se; the second, with wait while it plays, only queues
            // it, and SEWaiter leaves it queued while it still plays.
            sound.PlayInstanceSE("select_se", true);
            sound.SEWaiter();
            Assert.Single((List<string>)GameHarness.Private(sound, "sewaits"));
            // Polls every 20 ms, up to two seconds in all, until the effect stops.
            for (int i = 0; i < 100 && select.State == SoundState.Playing; i++)
            {
                Thread.Sleep(20);
            }
            // Once the effect has stopped, SEWaiter starts it and takes it off the queue.
            sound.SEWaiter();
            Assert.Equal(SoundState.Playing, select.State);
            Assert.Empty((List<string>)GameHarness.Private(sound, "sewaits"));
        }

        [Fact]
        public void SongEntriesSlideToTheCursorAndScrollAStepAtATime()
        {
            SelectBase first = new Select_Music1();
            SelectBase title = new Select_Title();
            SelectBase last = new Select_Music8();
            // Each entry gets one step: forward for entry 1 and the title entry, back for entry 8;
            // the asserts check the positions after seven updates.
            first.SelectAdd();
            title.SelectAdd();
            last.SelectSub();
            foreach (int i in Enumerable.Range(0, 7))
            {
                first.Update();
                title.Update();
                last.Update();
            }
            Assert.Equal(new Vector2(200, 220), GameHarness.Private(first, "position"));
            Assert.Equal(new Vector2(260, 120), GameHarness.Private(title, "position"));
            Assert.Equal(new Vector2(200, 220), GameHarness.Private(last, "position"));
            // Decision gives the song number, 1 or 8, and -1 for the title entry.
            Assert.Equal(1, first.Decision());
            Assert.Equal(-1, title.Decision());
            Assert.Equal(8, last.Decision());
        }

        [Fact]
        public void EachShippedChartSendsItsFirstStarAtItsFirstFrame()
        {
            // Keys are chart file names without .dat, each mapped to the music type that plays
            // that chart.
            var charts = new Dictionary<string, Func<CharacterControl, BaseMusic>>
            {
                ["youandi"] = c => new YouandIMusic(c, game.Input, game.Sound, game.Score, game.Counter),
                ["samurai_moon"] = c => new SamuraiMoonMusic(c, game.Input, game.Sound, game.Score, game.Counter),
                ["akinokuruoto"] = c => new AkinokuruMusic(c, game.Input, game.Sound, game.Score, game.Counter),
                ["tellme"] = c => new TellmeMusic(c, game.Input, game.Sound, game.Score, game.Counter),
                ["kojosen"] = c => new KojosenMusic(c, game.Input, game.Sound, game.Score, game.Counter),
                ["test"] = c => new TestMusic(c, game.Input, game.Sound, game.Score, game.Counter),
                ["strange_chip"] = c => new StrangeChipMusic(c, game.Input, game.Sound, game.Score, game.Counter),
                ["detergent"] = c => new DetergentMusic(c, game.Input, game.Sound, game.Score, game.Counter),
            };
            foreach (var chart in charts)
            {
                // The first field of the chart's first line is the timer value at which its first
                // star appears.
                int first = int.Parse(File.ReadLines("Content/" + chart.Key + ".dat").First().Split(',')[0]);
                CharacterControl characterControl = new CharacterControl();
                characterControl.Initialize();
                BaseMusic music = chart.Value(characterControl);
                var characters = (LinkedList<Character>)GameHarness.Private(characterControl, "characters");
                // Until the timer reaches that value no star may exist; once it does, there must
                // be exactly one.
                while (music.Timer() < first)
                {
                    Assert.Empty(characters);
                    music.Update();
                }
                Assert.Single(characters);
            }
        }
    }
}
