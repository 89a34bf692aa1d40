/*
 * Drives the options screen: a four-item menu for BGM level, effect level, clearing high scores
 * and returning to the title, drawn over decorative stars. Each Update spawns stars, moves the
 * cursor or changes a level, runs the delete dialog when it is open, blinks the selected item and
 * writes the levels to OptionSave. Menu input is gated by selectwait, which every accepted move
 * resets, so a held key acts at most once every nine frames. Levels are read from OptionSave in
 * the constructor, and SoundVolumeSet clamps them to 0 to 5 after each change.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
    class Option : IScene
    {
        private InputState       input;
        private Sound           sound;
        private System.Random    rand;

        private SceneFade     scenefade;

        private CharacterControl    characterControl;

        private BackGround          background;

        private Score                   score;
        private ScoreMagniCounter       scoremagnicounter;
        private OptionSave              optionsave;

        /// <summary>
        /// Opacity for each of the four menu entries, indexed by selectnumber; only the selected
        /// entry blinks.
        /// </summary>
        private Dictionary<int,float> selectalpha;

        private bool                 isEnd;
        private bool          scoredeleteflag;
        private bool                alphaflag;
        /// <summary>
        /// Frames since the last star spawn; a new star appears once this passes 50.
        /// </summary>
        private int               starspawncount;
        private int                 selectnumber;    
        private int           deleteselectnumber;
        private int                  selectwait;
        /// <summary>
        /// Number of menu items; every menu index is taken modulo this value.
        /// </summary>
        private int                  selecthead;
        /// <summary>
        /// Levels for BGM and effects, mirrored into OptionSave every frame.
        /// </summary>
        private int                  bgmvolumenum;
        private int                   sevolumenum;

        public Option(InputState input , Sound sound , SceneFade scenefade , Score score ,
                       ScoreMagniCounter scoremagnicounter, OptionSave optionsave)
        {
            this.input                               =          input;
            this.sound                               =          sound;
            this.scenefade                           =        scenefade;
            this.score                               =          score;
            this.scoremagnicounter                   =       scoremagnicounter;
            this.optionsave                          =          optionsave;
            this.bgmvolumenum                        = optionsave.BGMNumberGet();
            this.sevolumenum                         =  optionsave.SENumberGet();
        }

        public void Initialize()
        {
            // Base BGM volume; SoundVolumeSet reapplies it after every level change.
            sound.SoundVolume(0.03f);
            characterControl = new CharacterControl();
            characterControl.Initialize();
            this.selectalpha = new Dictionary<int, float>();
            // One opacity entry for each menu item, indices 0 to 3, matching selecthead.
            foreach(int f in Enumerable.Range(0,4))
            {
                selectalpha.Add(f,1.0f);
            }
            background = new BackGround();
            this.rand                                 = new System.Random();
            this.starspawncount                      =                      0;
            this.selectnumber                        =                      0;
            this.deleteselectnumber                  =                      0;
            this.selecthead                          =                      4;

            this.scoredeleteflag                     =                  false;
            this.isEnd                               =                  false;
        }

        public void Update()
        {
            sound.PlayBGM("title_bgm");
            starspawncount += 1;
            if( starspawncount > 50 )
            {
                // Each star flies from startposition toward endposition at speed 5 to 13, since
                // Next excludes its upper bound, with addscore 0. No circles exist on this screen,
                // so the stars are never graded or scored.
                Vector2 startposition = new Vector2( this.rand.Next( 0 , Screen.Width) , this.rand.Next( 0 , Screen.Height ) );
                Vector2 endposition = new Vector2( this.rand.Next( 0 , Screen.Width) , this.rand.Next( 0 , Screen.Height ) );
                characterControl.Add(new StarObject(startposition , endposition , 0 , rand.Next(5,14) , this.input , this.score , this.scoremagnicounter , this.characterControl , this.sound));
                starspawncount = 0;
            }
            characterControl.Update();
            // Navigation is ignored for eight frames after each move, during a fade and while the
            // delete dialog is open. The empty branch only stops the else-if chain below.
            if( selectwait <= 8 || scenefade.FadeTimeCheck() == true || scoredeleteflag == true )
            {

            }

            else if(input.CircleKey("down") && scenefade.FadeTimeCheck() == false)
            {
               selectwait = 0;
               selectalpha[selectnumber] = 1.0f;
               // Down wraps forward, e.g. 3 becomes (3+1)%4 = 0. The old item's opacity is reset
               // to 1 so it does not stay dimmed.
               selectnumber = ( selectnumber + 1 ) % selecthead;
               sound.PlayInstanceSE("select_se",false);
            }

            else if(input.CircleKey("up") && scenefade.FadeTimeCheck() == false)
            {
               selectwait = 0;
               selectalpha[selectnumber] = 1.0f;
               // Adding selecthead-1 steps back without going negative: 0 becomes (0+3)%4 = 3.
               selectnumber = ( selectnumber + (selecthead-1) ) % selecthead;   
               sound.PlayInstanceSE("select_se",false);  
            }
            
            else if(input.CircleKey("left") && scenefade.FadeTimeCheck() == false)
            {
               selectwait = 0;
               // Left lowers the BGM level on item 0 or the effect level on item 1; items 2 and 3
               // ignore it.
               if(selectnumber % selecthead == 0){bgmvolumenum -= 1;}
               else if(selectnumber % selecthead == 1){sevolumenum -= 1;}
               // The click plays only if the new level is still within 0 to 5, so pushing past a
               // limit is silent. For example, left at level 0 gives -1 with no sound, and
               // SoundVolumeSet clamps it back to 0.
               if( bgmvolumenum >= 0 && bgmvolumenum <= 5 && selectnumber % selecthead == 0 )
               {
                   sound.PlayInstanceSE("select_se" , false);
               }
               if( sevolumenum >= 0 && sevolumenum <= 5 && selectnumber % selecthead == 1 )
               {
                   sound.PlayInstanceSE("select_se" , false);
               }

               SoundVolumeSet();   
               
            }

            else if(input.CircleKey("right") && scenefade.FadeTimeCheck() == false)
            {
               selectwait = 0;
               // Right mirrors the left branch: at level 5 it gives 6, plays no click, and is
               // clamped back to 5.
               if(selectnumber % selecthead == 0){bgmvolumenum += 1;}
               else if(selectnumber % selecthead == 1){sevolumenum += 1;}
               if( bgmvolumenum >= 0 && bgmvolumenum <= 5 && selectnumber % selecthead == 0 )
               {
                   sound.PlayInstanceSE("select_se" , false);
               }
               if( sevolumenum >= 0 && sevolumenum <= 5 && selectnumber % selecthead == 1 )
               {
                   sound.PlayInstanceSE("select_se" , false);
               }
               SoundVolumeSet();
            }//選択

            if(scoredeleteflag == true)
            {
                // Runs before the confirm check below, so a press that closes the dialog is
                // already handled when that check sees scoredeleteflag false.
                ScoreDelete();
            }//リセットの確認画面

            // Increments every frame, including while the dialog is open, which gives ScoreDelete
            // its own eight-frame gate.
            selectwait += 1;

            if( scoredeleteflag == false )
            {
               // The selected item's opacity bounces between 0.4 and 1.0 in steps of 0.015, about
               // 40 frames each way, and pauses while the dialog is shown.
               if( alphaflag == true && selectalpha[selectnumber] >= 1.0f )
               {
                  alphaflag = false;
               } 

               else if( alphaflag == false && selectalpha[selectnumber] <= 0.4f )
               {
                  alphaflag = true;
               }         

               if( alphaflag == true )
               {
                   selectalpha[selectnumber] += 0.015f;
               }

               else if( alphaflag == false )
               {
                   selectalpha[selectnumber] -= 0.015f;
               }
            }//点滅

            // Written every frame, so OptionSave always holds the current levels.
            optionsave.Set(bgmvolumenum , sevolumenum);

            // Confirm acts on item 3, which ends the scene toward Title2, and on item 2, which
            // opens the delete dialog with No preselected. Items 0 and 1 ignore it, and the dialog
            // handles its own presses.
            if((input.IsKeyDown(Keys.Space) == true || input.IsKeyDown(Keys.Z) == true || input.IsKeyDown(Keys.Enter) == true) )
            {
               if( scoredeleteflag == false )
               {
                   if(selectnumber % selecthead == 3)
                   {
                       isEnd = true;
                       selectalpha[selectnumber] = 1.0f;
                       sound.PlayInstanceSE("desicion_se" , true);
                   }
                   if(selectnumber % selecthead == 2)
                   {
                       scoredeleteflag = true;
                       deleteselectnumber = 0;
                       selectwait = 0;
                       selectalpha[selectnumber] = 1.0f;
                       sound.PlayInstanceSE("desicion_se" , true);
                   }

               }
                   
            }//決定
                
        }
        
        /// <summary>
        /// Clamps both levels to 0 to 5 and passes them to Sound. It then reapplies the fixed base
        /// volumes for the BGM and the three effects this screen uses.
        /// </summary>
        private void SoundVolumeSet()
        {
            if(bgmvolumenum < 0){bgmvolumenum=0;}
            if(bgmvolumenum > 5){bgmvolumenum=5;}
            if(sevolumenum < 0){sevolumenum=0;}
            if(sevolumenum > 5){sevolumenum=5;}
            
            sound.SoundVolumeNum(bgmvolumenum);
            sound.SEVolumeNum(sevolumenum);
            sound.SoundVolume(0.03f);
            sound.VolumeSE("desicion_se",0.08f);
            sound.VolumeSE("select_se",0.08f);
            sound.VolumeSE("scoredelete",0.08f);
            
        }

        /// <summary>
        /// Two-choice dialog: left and right both flip between 0 (No, preselected) and 1 (Yes),
        /// gated by selectwait like the main menu.
        /// </summary>
        private void ScoreDelete()
        {   
           if( selectwait > 8 )
           {      
               if(input.CircleKey("left"))
               {
                  selectwait = 0;
                  deleteselectnumber = ( deleteselectnumber + 1 ) % 2;
                  sound.PlayInstanceSE("select_se",false);
               }

               else if(input.CircleKey("right"))
               {
                  selectwait = 0;
                  deleteselectnumber = ( deleteselectnumber + 1 ) % 2;
                  sound.PlayInstanceSE("select_se",false);
               }                
           }         
           // Either choice closes the dialog and moves the cursor to item 0, so the same press
           // cannot reach item 2's branch in Update and reopen the dialog. Only Yes calls
           // score.HighScoreVanish.
           if(input.IsKeyDown(Keys.Space) == true || input.IsKeyDown(Keys.Z) == true || input.IsKeyDown(Keys.Enter) == true )
           {
               if(deleteselectnumber % 2 == 0)
               {
                  //なしを決定
                  sound.PlayInstanceSE("desicion_se",false);
               }
               else if(deleteselectnumber % 2 == 1)
               {
                  //ありを決定
                  score.HighScoreVanish();
                  sound.PlayInstanceSE("scoredelete",false);
               }
               selectwait = 0;
               selectnumber = 0;
               scoredeleteflag = false;
           }           
        }

        public void Draw(Renderer renderer)
        {
            background.Draw(renderer);
            characterControl.ActionDraw(renderer);
            renderer.DrawTexture("title_logo" ,       new Vector2(176.0f,108.0f),1.0f);
            renderer.DrawTexture("option_logo",       new Vector2(240.0f,210.0f),1.0f);
            // The cursor sits 80 px lower for each item; item 2 puts it at y 460.
            renderer.DrawTexture("selectcursor",      new Vector2(80.0f,300.0f+(selectnumber % selecthead)* 80.0f),1.0f);
            renderer.DrawTexture("bgm_logo",          new Vector2(140.0f,290.0f) , selectalpha[0]);
            renderer.DrawTexture("se_logo",           new Vector2(140.0f,370.0f) , selectalpha[1]);
            renderer.DrawTexture("backtotitle_option_logo",new Vector2(140.0f,530.0f) , selectalpha[3]);
            renderer.DrawTexture("scoredelete_logo",  new Vector2(140.0f,445.0f) , selectalpha[2]);
            // Five empty gauge slots, 50 px apart from x 300, are drawn first, and filled slots
            // then cover as many of them as the level. For example, BGM level 3 fills x 300, 350
            // and 400.
            foreach(int i in Enumerable.Range(0,5))
            {
                 renderer.DrawTexture("option_gauge_none",new Vector2(300.0f+i*50.0f,290.0f) , 1.0f);
                 renderer.DrawTexture("option_gauge_none",new Vector2(300.0f+i*50.0f,370.0f) , 1.0f);
            }//バー表示
            foreach(int i in Enumerable.Range(0,bgmvolumenum))
            {
                 renderer.DrawTexture("option_gauge_normal",new Vector2(300.0f+i*50.0f,290.0f) , 1.0f);
            }//BGM音量変更
            foreach(int i in Enumerable.Range(0,sevolumenum))
            {
                 renderer.DrawTexture("option_gauge_normal",new Vector2(300.0f+i*50.0f,370.0f) , 1.0f);
            }//SE音量変更

            if(scoredeleteflag == true)
            {
                renderer.DrawTexture("scoredelete_caution", new Vector2(190.0f,200.0f) , 1.0f);
                renderer.DrawTexture("scoredelete_no"     , new Vector2(260.0f,340.0f) , 1.0f);
                renderer.DrawTexture("scoredelete_yes"    , new Vector2(450.0f,340.0f) , 1.0f);
                // The cursor marks No when deleteselectnumber is even and Yes when it is odd.
                if(deleteselectnumber % 2 == 0)
                {
                    renderer.DrawTexture("scoredelete_no_cursor" , new Vector2(255.0f ,338.0f) , 1.0f);
                }
                if(deleteselectnumber % 2 == 1)
                {
                    renderer.DrawTexture("scoredelete_yes_cursor", new Vector2(445.0f ,338.0f) , 1.0f);
                }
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
            return Scene.Option;
        }

        public Scene Next()
        {
            return Scene.Title2;
        }
    }
}
