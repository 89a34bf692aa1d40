/*
 * Builds a fresh game for each test. A temporary folder with copies of the shipped .dat charts
 * becomes the working folder, sound is loaded from the shipped Content folder itself, and every
 * scene is made over one shared set of input, fade, score and sound objects before Title is
 * entered. Frame steps these objects in one fixed order, Press and Tap drive the keyboard, and
 * Dispose restores the working folder and releases the keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Xunit;

// The tests share the working folder and the keyboard, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StarMusic.Tests
{
    /// <summary>
    /// The objects that Game1.Initialize joins, in a temporary working folder that holds the
    /// shipped charts, stepped as Game1.Update steps them. Keys are set in MonoGame's own list,
    /// so InputState and Keyboard.GetState read them as real key states.
    /// </summary>
    class GameHarness : IDisposable
    {
        /// <summary>
        /// The Content folder beside the test binaries; the harness reads from it and copies charts
        /// out of it.
        /// </summary>
        public static readonly string Shipped = Path.Combine(AppContext.BaseDirectory, "Content");
        /// <summary>
        /// MonoGame's non-public static Keyboard.SetKeys, which takes a List&lt;Keys&gt; of the
        /// keys to report as down.
        /// </summary>
        static readonly MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static);

        public InputState Input = new InputState();
        public SceneFade Fade = new SceneFade();
        public ShutDown Shutdown = new ShutDown();
        public ExampleSymbol ExampleSymbol = new ExampleSymbol();
        public KeySupportSymbol KeySupportSymbol = new KeySupportSymbol();
        public ScoreMagniCounter Counter = new ScoreMagniCounter();
        public SceneManager Scenes = new SceneManager();
        public Sound Sound;
        public Score Score;
        public OptionSave OptionSave;
        private string folder, previous;

        public GameHarness()
        {
            previous = Directory.GetCurrentDirectory();
            folder = Directory.CreateTempSubdirectory("starmusic").FullName;
            Directory.CreateDirectory(Path.Combine(folder, "Content"));
            // Every shipped .dat is copied, so game code that reads Content/ by a relative path
            // finds the charts in the temporary copy.
            foreach (string chart in Directory.GetFiles(Shipped, "*.dat"))
            {
                File.Copy(chart, Path.Combine(folder, "Content", Path.GetFileName(chart)));
            }
            // Set before Score and OptionSave are made, so the Content/ files that the tests read
            // back are those in the temporary folder.
            Directory.SetCurrentDirectory(folder);
            // An empty list releases any key an earlier test left down.
            Press();

            // Sound reads WAV files straight from the shipped folder, so only charts need copying;
            // each WAV is loaded as music under its bare file name.
            Sound = new Sound(new ContentManager(new GameServiceContainer(), Shipped));
            foreach (string wav in Directory.GetFiles(Shipped, "*.wav"))
            {
                Sound.LoadBGM(Path.GetFileNameWithoutExtension(wav));
            }
            // Only these three effects get instances, all with looping off.
            foreach (string se in new[] { "scoredelete", "desicion_se", "select_se" })
            {
                Sound.LoadSE(se);
                Sound.CreateInstance(se, false);
            }
            Score = new Score();
            OptionSave = new OptionSave();
            OptionSave.FileCreate();
            OptionSave.Load();
            // The saved levels reach Sound before any scene that shares it is made.
            Sound.SoundVolumeNum(OptionSave.BGMNumberGet());
            Sound.SEVolumeNum(OptionSave.SENumberGet());

            Scenes.Add(Scene.Title, new Title(Input, Sound, Fade, Score, Counter));
            Scenes.Add(Scene.Title2, new Title2(Input, Sound, Fade, Score, Counter, Shutdown));
            Scenes.Add(Scene.Option, new Option(Input, Sound, Fade, Score, Counter, OptionSave));
            Scenes.Add(Scene.Explain, new Explain(Input, Sound, Fade));
            Scenes.Add(Scene.MusicSelect, new MusicSelect(Input, Sound, Fade, Score, Counter, ExampleSymbol, KeySupportSymbol));
            Scenes.Add(Scene.GamePlay, new GamePlay(Input, Sound, Fade, Score, Counter, ExampleSymbol, KeySupportSymbol));
            Scenes.Add(Scene.TellmePlay, new TellmePlay(Input, Sound, Fade, Score, Counter, ExampleSymbol, KeySupportSymbol));
            Scenes.Add(Scene.DetergentPlay, new DetergentPlay(Input, Sound, Fade, Score, Counter, ExampleSymbol, KeySupportSymbol));
            Scenes.Add(Scene.YouandIPlay, new YouandIPlay(Input, Sound, Fade, Score, Counter, ExampleSymbol, KeySupportSymbol));
            Scenes.Add(Scene.KojosenPlay, new KojosenPlay(Input, Sound, Fade, Score, Counter, ExampleSymbol, KeySupportSymbol));
            Scenes.Add(Scene.StrangeChipPlay, new StrangeChipPlay(Input, Sound, Fade, Score, Counter, ExampleSymbol, KeySupportSymbol));
            Scenes.Add(Scene.AkinokuruPlay, new AkinokuruPlay(Input, Sound, Fade, Score, Counter, ExampleSymbol, KeySupportSymbol));
            Scenes.Add(Scene.SamuraiMoonPlay, new SamuraiMoonPlay(Input, Sound, Fade, Score, Counter, ExampleSymbol, KeySupportSymbol));
            Scenes.Add(Scene.Result, new Result(Input, Sound, Score, Fade, Counter));
            // Title is entered last, once every scene it could hand over to has been added.
            Scenes.Change(Scene.Title);
        }

        public static void Press(params Keys[] keys)
        {
            setKeys.Invoke(null, new object[] { new List<Keys>(keys) });
        }

        public static object Private(object owner, string name)
        {
            // Reads a non-public instance field by name through reflection; if the runtime type
            // does not expose that field, GetField returns null and the call throws.
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static string[] HighScores()
        {
            // A relative path, so this reads the copy in the temporary working folder, one line
            // per song.
            return File.ReadAllLines("Content/highscore.dat");
        }

        public void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                // Input is read first so fades, queued effects and the current scene all see this
                // frame's keys.
                Input.Update();
                Fade.FadeinUpdate();
                Fade.FadeoutUpdate();
                Sound.SEWaiter();
                Scenes.Update();
            }
        }

        /// <summary>
        /// One frame with the keys down, then ten with them up: past the menus' eight-frame wait
        /// and not long enough for a fade.
        /// </summary>
        public void Tap(params Keys[] keys)
        {
            Press(keys);
            Frame();
            Press();
            Frame(10);
        }

        public void Dispose()
        {
            // The working folder is restored before the temporary one is deleted, so the delete
            // never targets the current directory.
            Sound.Unload();
            Press();
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(folder, true);
        }
    }
}
