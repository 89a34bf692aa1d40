/*
 * Shows the how-to-play screen: two pictures and a blinking prompt. On a confirm key it plays a
 * sound and fades out, and once the fade finishes it reports itself ended so Next can send the
 * game to music selection.
 */
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
	class Explain : IScene
	{
		InputState input;

		Sound sound;

		SceneFade scenefade;

		BackGround background;

		bool isEnd;

		bool selectflag;

		int alphacount;

        float alpha;

		public Explain(InputState input, Sound sound, SceneFade scenefade)
		{
			this.input = input;
			this.sound = sound;
			this.scenefade = scenefade;
		}

		public void Initialize()
		{
			background = new BackGround();

			alphacount = 0;
            alpha = 0.7f;
			selectflag = false;

			scenefade.Fadein();
			isEnd = false;
		}

		public void Update()
		{
			sound.PlayBGM("title_bgm");

			//カウント数と点滅処理
			alphacount++;
			// alpha drops to 0 at each odd multiple of 60 and returns to 0.7 at each multiple of
			// 120, so the prompt shows for 60 updates, hides for 60 and repeats.
			if (alphacount % 120 == 0)
			{
				alpha = 0.7f;
			}
			else if (alphacount % 60 == 0)
			{
				alpha = 0;
			}

			if (input.IsKeyDown(Keys.Space) || input.IsKeyDown(Keys.Z) || input.IsKeyDown(Keys.Enter))
			{
				// selectflag lets a confirm count only once, and no fade may be running, so a
				// press during a fade does nothing.
				if (selectflag == false && scenefade.FadeTimeCheck() == false)
				{
					sound.PlayInstanceSE("desicion_se", true);
					selectflag = true;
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
			renderer.DrawTexture("explain_picture_left", new Microsoft.Xna.Framework.Vector2(0, 0), 1);
			renderer.DrawTexture("explain_picture_right", new Microsoft.Xna.Framework.Vector2(400, 0), 1);
			renderer.DrawTexture("pressspacekey", new Microsoft.Xna.Framework.Vector2(200, 465), alpha);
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
			return Scene.Explain;
		}

		public Scene Next()
		{
			sound.StopBGM();
			return Scene.MusicSelect;
		}
	}
}
