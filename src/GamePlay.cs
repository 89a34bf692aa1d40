/*
 * Runs a song-play scene driven by TestMusic. Initialize resets the shared score and combo
 * counter, builds the three player circles and four invisible timing points, turns off BGM looping
 * and starts a fade-in. Each Update moves the characters, steps the chart, animates the background
 * stars once the song has started and toggles the overlays. When the chart ends or Escape is
 * pressed it fades out, and Next restores looping before going to Result.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
	class GamePlay : IScene
	{
		InputState input;

		Sound sound;

		SceneFade scenefade;

		CharacterControl characterControl;

		BackGround background;

		BackStar backstar;

		TestMusic testmusic;

		Score score;

		ScoreMagniCounter scoremagnicounter;

		ExampleSymbol examplesymbol;

		KeySupportSymbol keysupportsymbol;

		bool isEnd;

		public GamePlay(InputState input, Sound sound, SceneFade scenefade, Score score, ScoreMagniCounter scoremagnicounter, ExampleSymbol examplesymbol, KeySupportSymbol keysupportsymbol)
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
			// A new CharacterControl is made on each Initialize, so characters from an earlier
			// play do not carry over.
			characterControl = new CharacterControl();
			characterControl.Initialize();
			characterControl.Add(new CyanCircle(input, characterControl));
			characterControl.Add(new MagentaCircle(input, characterControl));
			characterControl.Add(new YellowCircle(input, characterControl));
			// Four hidden targets at fixed screen points, added after the circles.
			characterControl.Add(new TimingPoint(new Vector2(335, 273), characterControl));
			characterControl.Add(new TimingPoint(new Vector2(445, 273), characterControl));
			characterControl.Add(new TimingPoint(new Vector2(395, 355), characterControl));
			characterControl.Add(new TimingPoint(new Vector2(395, 305), characterControl));
			background = new BackGround();
			backstar = new BackStar();
			sound.SetBGMLoopPlay(false);
			testmusic = new TestMusic(characterControl, input, sound, score, scoremagnicounter);
			scenefade.Fadein();
			isEnd = false;
		}

		public void Update()
		{
			// Characters freeze while any fade runs, but the music below keeps stepping.
			if (scenefade.FadeTimeCheck() == false)
			{
				characterControl.Update();
			}
			
			testmusic.Update();
			if (testmusic.StartFlag())
			{
				// The stars get the chart's timer and tempo, so a tempo change in the music also
				// reaches them.
				backstar.Update(testmusic.Timer(), testmusic.Tempo());
			}

			if (input.IsKeyDown(Keys.C) && scenefade.FadeTimeCheck() == false)
			{
				if (examplesymbol.GetFlag() == true)
				{
					examplesymbol.DrawChange(false);
				}
				else if (examplesymbol.GetFlag() == false)
				{
					examplesymbol.DrawChange(true);
				}
			}
			if(input.IsKeyDown(Keys.X) && scenefade.FadeTimeCheck() == false)
			{
				if (keysupportsymbol.GetFlag() == true)
				{
					keysupportsymbol.DrawChange(false);
				}
				else if (keysupportsymbol.GetFlag() == false)
				{
					keysupportsymbol.DrawChange(true);
				}
			}
			if (testmusic.EndFlag() || Keyboard.GetState().IsKeyDown(Keys.Escape))
			{
				if (scenefade.FadeTimeCheck() == false)
				{
					// Only a finished chart records a high score; leaving with Escape skips it.
					// The FadeTimeCheck guard keeps this block from restarting the fade-out on
					// every frame.
					if (testmusic.EndFlag() == true)
					{
						score.HighScoreSet();
					}
					scenefade.Fadeout();
				}
			}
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
			// The HUD runs along y=10: a comboscore cell, the combo count at x=160, another
			// comboscore cell at x=240, then the score at x=380.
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
			return Scene.GamePlay;
		}

		public Scene Next()
		{
			sound.StopBGM();
			sound.SetBGMLoopPlay(true);
			return Scene.Result; 
		}
	}
}
