/*
 * Hosts the game loop. Initialize builds one instance of each shared service, applies saved
 * volumes and registers every scene before switching to the title. LoadContent loads textures and
 * sounds by asset name. Each Update handles the quit and full-screen keys, then refreshes input,
 * fades and sound before the active scene runs. Draw renders the scene and then the fade overlay.
 * The same Score, ScoreMagniCounter, SceneFade and Sound objects go to each scene that takes them,
 * so values a play scene leaves in them are what Result sees.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace StarMusic
{
	public class Game1 : Game
	{
		/// <summary>
		/// Sets the back buffer to Screen.Width by Screen.Height and later toggles full screen on
		/// F12.
		/// </summary>
		private GraphicsDeviceManager graphicsDeviceManager;

		private Renderer renderer;

		private InputState input;

		private Sound sound;

		private ShutDown shutdown;

		private Score score;

		private ScoreMagniCounter scoremagnicounter;

		private SceneFade scenefade;

		private ExampleSymbol examplesymbol;

		private KeySupportSymbol keysupportsymbol;

		/// <summary>
		/// Holds the saved options; it is read once in Initialize and also passed to the Option
		/// scene.
		/// </summary>
		private OptionSave optionsave;

		private SceneManager sceneManager;

		/// <summary>
		/// Latches while F12 is held so that one press toggles full screen once rather than on
		/// every frame.
		/// </summary>
		bool fullscreenflag;

		/// <summary>
		/// Only the back buffer size and the content root are set here; everything else waits for
		/// Initialize.
		/// </summary>
		public Game1()
		{
			graphicsDeviceManager = new GraphicsDeviceManager(this);
			graphicsDeviceManager.PreferredBackBufferWidth = Screen.Width;
			graphicsDeviceManager.PreferredBackBufferHeight = Screen.Height;
			Content.RootDirectory = "Content";
		}

		protected override void Initialize()
		{
			renderer = new Renderer(Content, GraphicsDevice);
			input = new InputState();
			sound = new Sound(Content);
			shutdown = new ShutDown();
			score = new Score();
			scoremagnicounter = new ScoreMagniCounter();
			scenefade = new SceneFade();
			examplesymbol = new ExampleSymbol();
			keysupportsymbol = new KeySupportSymbol();
			optionsave = new OptionSave();
			// Load follows FileCreate so that reading has a file to read on a first run.
			optionsave.FileCreate(); //初回時のファイル作成
			optionsave.Load(); //データ読み込み
			// Saved BGM and SE levels go into Sound before any scene plays audio.
			sound.SoundVolumeNum(optionsave.BGMNumberGet()); //オプションの内容を反映
			sound.SEVolumeNum(optionsave.SENumberGet()); //オプションの内容を反映
			sceneManager = new SceneManager();
			// Each scene gets the shared objects it takes; the play scenes and Result share score
			// and scoremagnicounter, so totals a play scene leaves there are visible to Result.
			sceneManager.Add(Scene.Title, new Title(input, sound, scenefade, score, scoremagnicounter));
			sceneManager.Add(Scene.Title2, new Title2(input, sound, scenefade, score, scoremagnicounter, shutdown));
			sceneManager.Add(Scene.Option, new Option(input, sound, scenefade, score, scoremagnicounter, optionsave));
			sceneManager.Add(Scene.Explain, new Explain(input, sound, scenefade));
			sceneManager.Add(Scene.MusicSelect, new MusicSelect(input, sound, scenefade, score, scoremagnicounter, examplesymbol, keysupportsymbol));
			sceneManager.Add(Scene.GamePlay, new GamePlay(input, sound, scenefade, score, scoremagnicounter, examplesymbol, keysupportsymbol));
			sceneManager.Add(Scene.TellmePlay, new TellmePlay(input, sound, scenefade, score, scoremagnicounter, examplesymbol, keysupportsymbol));
			sceneManager.Add(Scene.DetergentPlay, new DetergentPlay(input, sound, scenefade, score, scoremagnicounter, examplesymbol, keysupportsymbol));
			sceneManager.Add(Scene.YouandIPlay, new YouandIPlay(input, sound, scenefade, score, scoremagnicounter, examplesymbol, keysupportsymbol));
			sceneManager.Add(Scene.KojosenPlay, new KojosenPlay(input, sound, scenefade, score, scoremagnicounter, examplesymbol, keysupportsymbol));
			sceneManager.Add(Scene.StrangeChipPlay, new StrangeChipPlay(input, sound, scenefade, score, scoremagnicounter, examplesymbol, keysupportsymbol));
			sceneManager.Add(Scene.AkinokuruPlay, new AkinokuruPlay(input, sound, scenefade, score, scoremagnicounter, examplesymbol, keysupportsymbol));
			sceneManager.Add(Scene.SamuraiMoonPlay, new SamuraiMoonPlay(input, sound, scenefade, score, scoremagnicounter, examplesymbol, keysupportsymbol));
			sceneManager.Add(Scene.Result, new Result(input, sound, score, scenefade, scoremagnicounter));
			// The title becomes the first scene, chosen only after all scenes are registered.
			sceneManager.Change(Scene.Title);
			fullscreenflag = false;
			
			Window.Title = "Star Scamper";
            base.Initialize();
		}

		protected override void LoadContent()
		{
			//Texture
			renderer.LoadTexture("akinokuruoto_explain");
			// Textures are loaded by asset name from Content, and scenes later draw them by the
			// same names, such as explain_picture_left or comboscore.
			renderer.LoadTexture("akinokuruoto_level");
			renderer.LoadTexture("akinokuruoto_name");
			renderer.LoadTexture("backtotitle");
			renderer.LoadTexture("backtotitle_explain");
			renderer.LoadTexture("backtotitle_level");
			renderer.LoadTexture("backtotitle_option_logo");
			renderer.LoadTexture("bgm_logo");
			renderer.LoadTexture("comboscore");
			renderer.LoadTexture("cyan_circle");
			renderer.LoadTexture("detergent_name");
			renderer.LoadTexture("detergent_explain");
			renderer.LoadTexture("detergent_level");
			renderer.LoadTexture("explain_frame");
			renderer.LoadTexture("explain_picture_left");
			renderer.LoadTexture("explain_picture_right");
			renderer.LoadTexture("fadescreen");
			renderer.LoadTexture("gamestart_logo");
			renderer.LoadTexture("highscore_logo");
			renderer.LoadTexture("inner_city_sakura_explain");
			renderer.LoadTexture("inner_city_sakura_level");
			renderer.LoadTexture("inner_city_sakura_name");
			renderer.LoadTexture("keysupport_bottom");
			renderer.LoadTexture("keysupport_left");
			renderer.LoadTexture("keysupport_logo");
			renderer.LoadTexture("keysupport_right");
			renderer.LoadTexture("keysupport_tri");
			renderer.LoadTexture("kojosen_explain");
			renderer.LoadTexture("kojosen_name");
			renderer.LoadTexture("kojosen_level");
			renderer.LoadTexture("level_background");
			renderer.LoadTexture("magenta_circle");
			renderer.LoadTexture("musicselect_logo");
			renderer.LoadTexture("newrecord_logo");
			renderer.LoadTexture("nowmaking");
			renderer.LoadTexture("number");
			renderer.LoadTexture("option_gauge_none");
			renderer.LoadTexture("option_gauge_normal");
			renderer.LoadTexture("option_logo");
			renderer.LoadTexture("playbackground");
			renderer.LoadTexture("pressspacekey");
			renderer.LoadTexture("result_logo");
			renderer.LoadTexture("scoredelete_caution");
			renderer.LoadTexture("scoredelete_logo");
			renderer.LoadTexture("scoredelete_no");
			renderer.LoadTexture("scoredelete_no_cursor");
			renderer.LoadTexture("scoredelete_yes");
			renderer.LoadTexture("scoredelete_yes_cursor");
			renderer.LoadTexture("scorenumber");
			renderer.LoadTexture("se_logo");
			renderer.LoadTexture("select_frame");
			renderer.LoadTexture("select_under_list");
			renderer.LoadTexture("selectcursor");
			renderer.LoadTexture("shutdown_logo");
			renderer.LoadTexture("samurai_moon_name");
			renderer.LoadTexture("samurai_moon_level");
			renderer.LoadTexture("samurai_moon_explain");
			renderer.LoadTexture("starmob");
			renderer.LoadTexture("stareffect");
			renderer.LoadTexture("starobject");
			renderer.LoadTexture("strange_chip_name");
			renderer.LoadTexture("strange_chip_level");
			renderer.LoadTexture("strange_chip_explain");
			renderer.LoadTexture("target");
			renderer.LoadTexture("target_draw");
			renderer.LoadTexture("target_notdraw");
			renderer.LoadTexture("tell_me_level");
			renderer.LoadTexture("tell_me_name");
			renderer.LoadTexture("tell_me_explain");
			renderer.LoadTexture("timingpoint_logo");
			renderer.LoadTexture("title_logo");
			renderer.LoadTexture("yellow_circle");
			renderer.LoadTexture("you_and_i_level");
			renderer.LoadTexture("you_and_i_explain");
			renderer.LoadTexture("you_and_i_name");
			renderer.LoadTexture("human");

			//Sound
			sound.LoadBGM("akinokuruoto");
			// Tracks go through LoadBGM and short effects through LoadSE; the sample_ tracks are
			// separate assets from the full songs.
			sound.LoadSE("clash");
			sound.LoadSE("desicion_se");
			sound.LoadBGM("detergent");
			sound.LoadBGM("kojosen");
			sound.LoadBGM("musicselect_bgm");
			sound.LoadBGM("result");
			sound.LoadBGM("sample_akinokuruoto");
			sound.LoadBGM("sample_detergent");
			sound.LoadBGM("sample_inner_city_sakura_");
			sound.LoadBGM("sample_kojosen");
			sound.LoadBGM("sample_samurai_moon");
			sound.LoadBGM("sample_strange_chip");
			sound.LoadBGM("sample_tell_me");
			sound.LoadBGM("sample_you_and_i");
			sound.LoadBGM("samurai_moon");
			sound.LoadSE("scoredelete");
			sound.LoadSE("select_se");
			sound.LoadBGM("strange_chip");
			sound.LoadBGM("tell_me");
			sound.LoadBGM("testmusic");
			sound.LoadBGM("title_bgm");
			sound.LoadBGM("you_and_i");
			// Instances are made only for these three effects, after their LoadSE calls; Explain
			// plays desicion_se through PlayInstanceSE.
			sound.CreateInstance("scoredelete", false);
			sound.CreateInstance("desicion_se", false);
			sound.CreateInstance("select_se", false);
		}

		protected override void UnloadContent()
		{
			// Releases what Renderer and Sound loaded.
			renderer.Unload();
			sound.Unload();
		}

		protected override void Update(GameTime gameTime)
		{
			// Escape quits only from the two title scenes and only when no fade is running; in
			// GamePlay, for example, Escape ends the song instead.
			if (sceneManager.GetScene() == Scene.Title || sceneManager.GetScene() == Scene.Title2)
			{
				if (Keyboard.GetState().IsKeyDown(Keys.Escape) && !scenefade.FadeTimeCheck())
				{
					this.Exit();
				}
			}
			// A shutdown request is likewise held off until any fade has finished.
			if (shutdown.GetGameEnd() && !scenefade.FadeTimeCheck())
			{
				this.Exit();
			}
			// The first frame F12 is down toggles full screen and sets the latch. The latch clears
			// only once F12 is seen up, so holding the key toggles once.
			if (Keyboard.GetState().IsKeyDown(Keys.F12) && !fullscreenflag)
			{
				graphicsDeviceManager.ToggleFullScreen();
				fullscreenflag = true;
			}
			else if (Keyboard.GetState().IsKeyUp(Keys.F12) && fullscreenflag == true)
			{
				fullscreenflag = false;
			}
			// Input and fades advance before the scene update, so the scene sees this frame's keys
			// and fade state.
			input.Update();
			scenefade.FadeinUpdate();
			scenefade.FadeoutUpdate();
			sound.SEWaiter();
			sceneManager.Update();
            base.Update(gameTime);
		}

		protected override void Draw(GameTime gameTime)
		{
			// The fade is drawn after the scene within the same Begin/End pair, so it covers the
			// scene.
			GraphicsDevice.Clear(Color.Black);
			renderer.Begin();
			sceneManager.Draw(renderer);
			scenefade.Draw(renderer);
			renderer.End();
            base.Draw(gameTime);
		}

	}
}
