/*
 * Title menu with three items. A random star spawns every 51 frames to animate the background.
 * Held up and down moves a wrapping cursor with a repeat delay, and the highlighted item's alpha
 * pulses between about 0.4 and 1. Confirming item 0 or 2 starts a fade-out, after which item 0
 * ends the scene and item 2 calls ShutDown.GameEnd. Item 1 ends the scene at once. Next looks up
 * selecthead to choose the following scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
    class Title2:IScene
    {
        InputState input;
        Sound sound;
        ShutDown shutdown;
        Random rand;
        SceneFade scenefade;
        Score score;
        ScoreMagniCounter scoremagnicounter;
        CharacterControl characterControl;
        BackGround background;
        /// <summary>
        /// Only keys 0 and 1 exist. Next indexes it with selectnumber % 2.
        /// </summary>
        Dictionary<int, Scene> selecthead;
        /// <summary>
        /// One opacity per menu item, keys 0 to 2. Only the selected entry is animated.
        /// </summary>
        Dictionary<int, float> selectalpha;
        bool isEnd;
        bool selectflag;
        bool alphaflag;
        int starspawncount;
        int selectnumber;
        /// <summary>
        /// Frames since the last cursor move or confirmation. A cursor move needs it above 8.
        /// </summary>
        int selectwait;
        int headmax;

        public Title2(InputState input,Sound sound,SceneFade scenefade,Score score,ScoreMagniCounter scoremagnicounter,ShutDown shutdown)
        {
            this.input = input;
            this.sound = sound;
            this.shutdown = shutdown;
            this.scenefade = scenefade;
            this.score = score;
            this.scoremagnicounter = scoremagnicounter;
        }

        public void Initialize()
        {

            sound.SoundVolume(0.03f);
            sound.VolumeSE("desicion_se",0.08f);
            sound.VolumeSE("scoredelete", 0.08f);
            sound.VolumeSE("select_se", 0.08f);

            selecthead = new Dictionary<int, Scene>();
            selecthead.Add(0, Scene.Explain);
            selecthead.Add(1, Scene.Option);

            selectalpha = new Dictionary<int, float>();
            // Enumerable.Range(0,3) yields 0, 1 and 2, one alpha per item, all starting fully
            // opaque.
            foreach (int i in Enumerable.Range(0,3))
            {
                selectalpha.Add(i, 1.0f);
            }

            characterControl = new CharacterControl();
            characterControl.Initialize();
            
            background = new BackGround();

            rand = new Random();
            starspawncount = 0;
            selectnumber = 0;
            headmax = 3;
            alphaflag = false;
            selectflag = true;
            isEnd = false;
        }

        public void Update()
        {
            // PlayBGM is requested on every Update.
            sound.PlayBGM("title_bgm");

            starspawncount++;
            if (starspawncount > 50)
            {
                // Start and end points are random on screen. Random.Next excludes its upper bound,
                // so the speed is an integer from 5 to 13, and the star is worth 0 points.
                Vector2 startposition = new Vector2(rand.Next(0, Screen.Width), rand.Next(0, Screen.Height));
                Vector2 endposition = new Vector2(rand.Next(0, Screen.Width), rand.Next(0, Screen.Height));
                characterControl.Add(new StarObject(startposition, endposition, 0, rand.Next(5, 14), input,score,scoremagnicounter,characterControl,sound));
                starspawncount = 0;
            }
            characterControl.Update();

            // CircleKey reports held keys, so the wait sets the repeat rate. Holding down moves
            // the cursor once every 9 frames, because the move resets selectwait to 0 and the
            // increment below brings it to 9 by the ninth frame after.
            if(selectwait > 8)
            {
                if(!scenefade.FadeTimeCheck())
                {
                    if (input.CircleKey("down"))
                    {
                        selectwait = 0;
                        // The item being left goes back to full opacity so only the new one
                        // pulses.
                        selectalpha[selectnumber] = 1.0f;
                        // Wraps forward with headmax 3, so 2 becomes 0.
                        selectnumber = (selectnumber + 1) % headmax;
                        sound.PlayInstanceSE("select_se",false);

                    }
                    else if (input.CircleKey("up"))
                    {
                        selectwait = 0;
                        selectalpha[selectnumber] = 1.0f;
                        // Adding headmax - 1 steps back one without going negative, so 0 becomes
                        // (0 + 2) % 3 = 2.
                        selectnumber = (selectnumber + (headmax - 1)) % headmax;
                        sound.PlayInstanceSE("select_se", false);
                    }
                }
            }
            // Once a choice is confirmed, selectflag is false and selectwait stops growing, so the
            // cursor can no longer move.
            if (selectflag)
            {
                selectwait++;
            }


            // The pulse falls by 0.015 per frame until alpha is at or below 0.4, then rises until
            // it is at or above 1. That is roughly 40 frames each way.
            if (alphaflag && selectalpha[selectnumber] >= 1)
            {
                alphaflag = false;
            }
            else if (!alphaflag && selectalpha[selectnumber] <= 0.4f)
            {
                alphaflag = true;
            }

            if(alphaflag)
            {
                selectalpha[selectnumber] += 0.015f;

            }else if(!alphaflag)
            {
                selectalpha[selectnumber] -= 0.015f;
            }

            //項目決定
            if(input.IsKeyDown(Keys.Space) || input.IsKeyDown(Keys.Z) ||input.IsKeyDown(Keys.Enter))
            {
                // Accepted once, because selectflag is cleared below and blocks any repeat.
                if (!scenefade.FadeTimeCheck() && selectflag)
                {
                    // Items 0 and 2 fade out before acting. Item 1 sets isEnd immediately.
                    if (selectnumber% headmax == 0)
                    {
                        scenefade.Fadeout();

                    }
                    else if(selectnumber % headmax == 1)
                        {
                        isEnd = true;
                    }
                    else if(selectnumber % headmax == 2)
                    {
                        scenefade.Fadeout();
                    }
                    sound.PlayInstanceSE("desicion_se",true);
                    selectwait = 0;
                    selectflag = false;
                }
            }

            // After the fade-out, item 0 ends the scene and item 2 calls GameEnd. Item 1 never
            // started a fade.
            if (scenefade.FadeoutComplate() && !scenefade.FadeTimeCheck())
            {
                if (selectnumber % headmax == 0)
                {
                    isEnd = true;
                }
                if(selectnumber % headmax == 2)
                {
                    shutdown.GameEnd();
                }
            }
        }

        public void Draw(Renderer renderer)
        {
            background.Draw(renderer);
            characterControl.ActionDraw(renderer);
            renderer.DrawTexture("title_logo",new Vector2(176.0f,148.0f), 1.0f);
            // The cursor y is 320 plus 100 per item, 20 pixels below the item logos at 300, 400
            // and 500.
            renderer.DrawTexture("selectcursor", new Vector2(200.0f, 320+(selectnumber % headmax) * 100.0f), 1.0f);
            renderer.DrawTexture("gamestart_logo", new Vector2(240.0f, 300.0f), selectalpha[0]);
            renderer.DrawTexture("option_logo", new Vector2(240.0f, 400.0f), selectalpha[1]);
            renderer.DrawTexture("shutdown_logo",new Vector2(240.0f, 500.0f), selectalpha[2]);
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
            return Scene.Title2;
        }

        public Scene Next()
        {
                // selectnumber % 2 maps items 0 and 2 to key 0, which is Explain, and item 1 to
                // Option. Title is returned only if no key matches.
                foreach (var dic in selecthead)
                {
                    if(dic.Key == selectnumber % 2)
                    {
                    return dic.Value;
                    }
                }
            return Scene.Title;
        }
    }
}
