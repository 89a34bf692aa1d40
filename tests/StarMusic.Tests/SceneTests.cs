/*
 * Walks each menu and play scene through the joined scenes with key taps, as a player would, and
 * checks the scene reached, the flags set and the files written. Tests step nine frames before
 * their first tap so the menu's input wait has passed, and use Fade wherever a change only lands
 * after a fade.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace StarMusic.Tests
{
    /// <summary>
    /// One test for each job of the game, through its scenes as Game1 joins them.
    /// </summary>
    public class SceneTests : IDisposable
    {
        private GameHarness game = new GameHarness();

        public void Dispose()
        {
            game.Dispose();
        }

        /// <summary>
        /// Sixty frames: enough for the fades these scenes start to finish, where Tap's eleven
        /// frames are not.
        /// </summary>
        private void Fade()
        {
            game.Frame(60);
        }

        [Fact]
        public void TitleConfirmGoesToTheTitleMenu()
        {
            game.Frame(5);
            Assert.Equal(Scene.Title, game.Scenes.GetScene());
            // Space on the title changes scene within the tap, with no fade.
            game.Tap(Keys.Space);
            Assert.Equal(Scene.Title2, game.Scenes.GetScene());
        }

        [Fact]
        public void TitleMenuMovesWrapsAndOpensEachItem()
        {
            game.Scenes.Change(Scene.Title2);
            game.Frame(9);
            // Down, then Space, opens the options at once; there, Up and Space return to the menu
            // the same way.
            game.Tap(Keys.Down);
            game.Tap(Keys.Space);
            Assert.Equal(Scene.Option, game.Scenes.GetScene());

            game.Tap(Keys.Up);
            game.Tap(Keys.Space);
            Assert.Equal(Scene.Title2, game.Scenes.GetScene());
            // The first menu item goes through a fade: the scene stays Title2 until the fade ends,
            // then becomes Explain.
            game.Tap(Keys.Space);
            Assert.Equal(Scene.Title2, game.Scenes.GetScene());
            Fade();
            Assert.Equal(Scene.Explain, game.Scenes.GetScene());

            Fade();
            game.Scenes.Change(Scene.Title2);
            game.Frame(9);
            // Up from the first item wraps to the last, which ends the game only after its fade.
            game.Tap(Keys.Up);
            game.Tap(Keys.Space);
            Assert.False(game.Shutdown.GetGameEnd());
            Fade();
            Assert.True(game.Shutdown.GetGameEnd());
        }

        [Fact]
        public void ExplanationConfirmFadesToTheSongSelect()
        {
            game.Scenes.Change(Scene.Explain);
            Fade();
            // The first Fade lets the scene's opening frames pass; Enter then waits on a fade of
            // its own.
            game.Tap(Keys.Enter);
            Assert.Equal(Scene.Explain, game.Scenes.GetScene());
            Fade();
            Assert.Equal(Scene.MusicSelect, game.Scenes.GetScene());
        }

        [Fact]
        public void OptionsChangeLevelsAndClearHighScores()
        {
            // Song 2's record is 700 before the options open, at line index 1.
            game.Score.MusicNumberSet(2);
            game.Score.Add(700);
            game.Score.HighScoreSet();
            // A file with Windows line endings is longer than the one that replaces it.
            System.IO.File.WriteAllText("Content/option.dat", "3\r\n3\r\n");
            game.Scenes.Change(Scene.Option);
            game.Frame(9);

            // Three Rights take the BGM level from 3 to its top of 5; four Lefts take the SE level
            // from 3 to its bottom of 0.
            game.Tap(Keys.Right);
            game.Tap(Keys.Right);
            game.Tap(Keys.Right);
            game.Tap(Keys.Down);
            foreach (int i in Enumerable.Range(0, 4))
            {
                game.Tap(Keys.Left);
            }
            Assert.Equal(new[] { "5", "0" }, System.IO.File.ReadAllLines("Content/option.dat"));

            game.Tap(Keys.Down);
            // Two Spaces on this item leave the records as they were.
            game.Tap(Keys.Space);
            game.Tap(Keys.Space);
            Assert.Equal("700", GameHarness.HighScores()[1]);

            game.Tap(Keys.Down);
            game.Tap(Keys.Down);
            // Z, Left, Z on this item is the sequence that zeroes every record.
            game.Tap(Keys.Z);
            game.Tap(Keys.Left);
            game.Tap(Keys.Z);
            Assert.Equal(Enumerable.Repeat("0", 8), GameHarness.HighScores());

            game.Tap(Keys.Up);
            game.Tap(Keys.Space);
            Assert.Equal(Scene.Title2, game.Scenes.GetScene());
        }

        [Fact]
        public void SongSelectMovesWrapsAndStartsTheChosenEntry()
        {
            game.Scenes.Change(Scene.MusicSelect);
            game.Frame(9);
            // C and X each turn on one of the two symbol flags.
            game.Tap(Keys.C);
            game.Tap(Keys.X);
            Assert.True(game.ExampleSymbol.GetFlag());
            Assert.True(game.KeySupportSymbol.GetFlag());

            // Up from the title entry wraps to entry 8, whose record is at line index 7.
            game.Tap(Keys.Up);
            game.Tap(Keys.Space);
            Fade();
            Assert.Equal(Scene.DetergentPlay, game.Scenes.GetScene());
            // The started play scene has set Score's song to 8, so the record lands at index 7.
            game.Score.Add(50);
            game.Score.HighScoreSet();
            Assert.Equal("50", GameHarness.HighScores()[7]);

            // One Down from the entry started last: wraps to the title, then the songs in order.
            foreach (Scene entry in new[] { Scene.Title, Scene.YouandIPlay, Scene.SamuraiMoonPlay, Scene.AkinokuruPlay })
            {
                // The select scene keeps its cursor on the entry started last when entered again.
                game.Scenes.Change(Scene.MusicSelect);
                Fade();
                game.Tap(Keys.Down);
                game.Tap(Keys.Space);
                Fade();
                Assert.Equal(entry, game.Scenes.GetScene());
            }
        }

        /// <summary>
        /// Taps Left every other frame, as a player mashing one key, for up to count frames or
        /// until the play scene has ended.
        /// </summary>
        private void Mash(int count)
        {
            for (int i = 0; i < count && game.Scenes.GetScene() == Scene.KojosenPlay; i++)
            {
                GameHarness.Press(i % 2 == 0 ? new[] { Keys.Left } : new Keys[0]);
                game.Frame();
            }
        }

        [Fact]
        public void PlayingASongSavesItsScoreOnlyWhenTheChartEnds()
        {
            game.Scenes.Change(Scene.MusicSelect);
            game.Frame(9);
            // Five Downs from the title entry reach entry 5, whose record is at line index 4.
            foreach (int i in Enumerable.Range(0, 5))
            {
                game.Tap(Keys.Down);
            }
            game.Tap(Keys.Space);
            Fade();
            Assert.Equal(Scene.KojosenPlay, game.Scenes.GetScene());
            Mash(500);
            Assert.True(game.Score.GetScore() > 0);
            // Quitting with Escape reaches Result but saves no record.
            game.Tap(Keys.Escape);
            Fade();
            Assert.Equal(Scene.Result, game.Scenes.GetScene());
            Assert.Equal("0", GameHarness.HighScores()[4]);

            game.Scenes.Change(Scene.KojosenPlay);
            // Entered directly this time; the mashing stops once the chart finishes and Result
            // begins.
            Mash(6000);
            Assert.Equal(Scene.Result, game.Scenes.GetScene());
            Assert.True(game.Score.GetScore() > 0);
            Assert.Equal(game.Score.GetScore().ToString(), GameHarness.HighScores()[4]);
        }

        [Fact]
        public void ResultConfirmReturnsToTheSongSelectAndClearsTheNewRecordMark()
        {
            DataSave datasave = (DataSave)GameHarness.Private(game.Score, "datasave");
            // The second score beats the first, nonzero one, which raises the new-record mark.
            datasave.Set(100, 1);
            datasave.Set(200, 1);
            Assert.True(datasave.GetNewRecord());
            game.Scenes.Change(Scene.Result);
            Fade();
            // Leaving the result screen with Space clears the mark.
            game.Tap(Keys.Space);
            Fade();
            Assert.Equal(Scene.MusicSelect, game.Scenes.GetScene());
            Assert.False(datasave.GetNewRecord());
        }
    }
}
