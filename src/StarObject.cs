/*
 * Moves one star in a straight line and turns the coloured circles it touches into a graded hit.
 * Each frame the owning CharacterControl calls Update, then calls Hit for every character the star
 * collides with. Hit only records which circles were touched while their keys were held, and
 * Update acts on those records in the next frame. Once two or three circles stay recorded for four
 * frames, the star stops and Check grades it, adds score and spawns a popup and an effect. A star
 * that touches a TimingPoint without being graded fades out instead, and leaving the screen also
 * ends it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace StarMusic
{
    class StarObject : Character
    {
        private InputState       input;
        private Score            score;
        private ScoreMagniCounter scoremagnicounter;
        private Sound            sound;

        /// <summary>
        /// Cyan, magenta and yellow record circles touched while a matching key was held. Tri
        /// records that all three keys were pressed on a triple. Hit becomes true once Check has
        /// graded the star, and after that CheckPass clears nothing.
        /// </summary>
        private Dictionary<string,bool> circlehits = new Dictionary<string,bool>();
        private Dictionary<string,bool> demohits = new Dictionary<string,bool>();

        /// <summary>
        /// Counts frames while at least one circle flag survives CheckPass. Grading happens when it
        /// reads 4, and the star is removed once it passes 15.
        /// </summary>
        private int           vanishtime;
        private int              addscore;
        private int             hitcount;
        private float              speed;  
        private Vector2       direction;


        /// <summary>
        /// Set once a TimingPoint is touched and never cleared; it starts the fade-out countdown in
        /// Update for stars that were never graded.
        /// </summary>
        private bool             hitflag;
        /// <summary>
        /// True once the star has been reported to scoremagnicounter with a popup, so neither the
        /// grading path nor the fade path can report it a second time.
        /// </summary>
        private bool        scoremagniflag;

        public StarObject
        (
            Vector2 startposition , Vector2 endposition ,
            int addscore , float speed , InputState input , Score score , ScoreMagniCounter scoremagnicounter , ICharacterMediator mediator , Sound sound
            
        ) : base("starobject" , startposition , 15.0f , mediator)
        {
           //各種宣言
           this.sound                   =         sound;
           this.widthnumber             =             0;
           this.heightnumber            =             0;
           this.width                   =            30;
           this.height                  =            30;  
           this.alpha                   =          1.0f;
           this.motionmax               =             3;
           this.motionchangetime        =             5;
           this.vanishtime              =             0;
           this.grade                   =             0;
           this.hitcount                =             0;
           this.hitflag                 =         false;
           this.scoremagniflag          =         false;

           this.input                   =         input;
           this.score                   =         score;
           this.scoremagnicounter       =    scoremagnicounter;
           this.speed                   =         speed;
           this.addscore                =      addscore;
           // Unit vector pointing from endposition back to startposition. Update subtracts it, so
           // the star travels toward endposition at speed pixels per frame. Example: start (0,0)
           // and end (100,0) give (-1,0), and with speed 5 each frame adds 5 to X.
           this.direction               =new Vector2
                                            (
                                                (startposition.X-endposition.X)/Vector2.Distance(startposition,endposition),
                                                (startposition.Y-endposition.Y)/Vector2.Distance(startposition,endposition)
                                            );

           // Every key must exist before Update or Hit index the dictionaries, or the lookups
           // would throw KeyNotFoundException.
           this.CircleInitialize();
       }

       private void CircleInitialize()
       {
           circlehits["cyan"]      = false;
           circlehits["magenta"]   = false;
           circlehits["yellow"]    = false;
           circlehits["tri"]       = false;
           circlehits["hit"]       = false;
           demohits["cyan"]      = false;
           demohits["magenta"]   = false;
           demohits["yellow"]    = false;
           demohits["tri"]       = false;
       }



       public override void Update()
       {
           // CheckPass runs before anything reads the flags. A single circle recorded by last
           // frame's Hit is therefore cleared here and never stops the star or advances
           // vanishtime.
           CheckPass();

           // Hit runs after Update in CharacterControl, so a pair recorded in frame N stops the
           // star in N+1. Vanishtime reaches 4 at the end of N+4, and grading happens at the start
           // of N+5. Scoremagniflag makes this a one-time step.
           if( vanishtime == 4 && scoremagniflag == false )
           {
               Check();
               mediator.AddCharacter( new ScoreMagni( this.position , grade , this.mediator));
               scoremagnicounter.Add(grade);
               scoremagniflag = true;
               
           }

           // After Check the flags stay set, because hit is true and CheckPass no longer resets
           // them, so the count keeps rising toward the removal threshold.
           if( circlehits["cyan"] == true || circlehits["magenta"] == true || circlehits["yellow"] == true )
           {
               vanishtime += 1;
           }           

           // Vanishtime passes 15 eleven frames after grading, and only then is the star removed.
           // It is already invisible at that point because Check set alpha to 0.
           if( circlehits["hit"] == true && vanishtime > 15 && isVanish == false )
           {
               isVanish = true;
           }

           // Moves the star only while no circle flag has survived CheckPass and the grading count
           // has not been reached.
           if( circlehits["cyan"]==false && circlehits["magenta"]==false && circlehits["yellow"]==false && vanishtime < 4 )
           {
               position.X  -= direction.X * speed;
               position.Y  -= direction.Y * speed;
           }

           // Fade path for a star that touched a TimingPoint but was never graded. Hitcount rises
           // every frame whether or not contact continues. After 10 frames alpha drops by 0.05 per
           // frame, so it reaches zero about 20 frames later.
           if( hitflag == true && isVanish == false && scoremagniflag == false )
           {
              hitcount += 1;
              if( hitcount > 10 )
              {
                alpha -= 0.05f;
              }

              if( alpha <= 0.0f )
              {
                  // Check has not run on this path, so the star has not been graded here and grade
                  // still holds the 0 set in the constructor.
                  mediator.AddCharacter(new ScoreMagni(this.position , grade , this.mediator));
                  scoremagnicounter.Add(grade);
                  isVanish = true;
                  scoremagniflag = true;
              }
           }

           Motion();

           // Bounds assume an 800x600 playfield with a margin of twice radius. A star that leaves
           // without having vanished adds grade to the counter but gets no popup and no score.
           if( position.X < -radius*2.0f || position.X > Screen.Width+radius*2.0f || position.Y < -radius*2.0f || position.Y > Screen.Height+radius*2.0f )
           {
               if( isVanish == false )
               {
                 scoremagnicounter.Add(grade);
                 isVanish = true;
               }
           }
       }

       public override void Hit(Character character)
       {

           // Down marks magenta or yellow, Left marks cyan or magenta, and Right marks cyan or
           // yellow. Each circle is shared by two keys, and flags are only ever set here, never
           // cleared.
           if( input.IsKeyDown(Keys.Down) == true || input.IsKeyDown(Keys.NumPad2) == true )
           {
               if( character is MagentaCircle && circlehits["magenta"] == false )
               {
                  circlehits["magenta"] = true;
               }

               if( character is YellowCircle && circlehits["yellow"] == false )
               {
                  circlehits["yellow"] = true;
               }

           }

           if( input.IsKeyDown(Keys.Left) == true || input.IsKeyDown(Keys.NumPad4) == true )
           {
               if( character is CyanCircle && circlehits["cyan"] == false )
               {
                  circlehits["cyan"] = true;
               }

               if( character is MagentaCircle && circlehits["magenta"] == false )
               {
                  circlehits["magenta"] = true;
               }
           }

           if( input.IsKeyDown(Keys.Right) == true || input.IsKeyDown(Keys.NumPad6) == true )
           {
               if( character is CyanCircle && circlehits["cyan"] == false )
               {
                  circlehits["cyan"] = true;
               }

               if( character is YellowCircle && circlehits["yellow"] == false )
               {
                  circlehits["yellow"] = true;
               }
           }

           // Tri needs all three circles already recorded and all three circle keys reported by
           // InputState at the same time; Check turns it into the top grade.
           if( circlehits["cyan"] == true && circlehits["magenta"] == true && circlehits["yellow"] == true
              && input.CircleKey("down") == true && input.CircleKey("left") == true && input.CircleKey("right") == true )
           {
                  circlehits["tri"] = true;
           }

           // TimingPoint contact needs no key; it only starts the fade path in Update.
           if( character is TimingPoint )
           {
               hitflag = true;
           }
       }

       private void Check()
       {
                 // Sets grade, which later multiplies addscore; the branch
                 // comments name 0 cool, 1 great, 2 good and 3 perfect. A triple gets 3 only if
                 // the star stopped within 15 px of (400,310) with tri set; otherwise it gets 1.
                 if( circlehits["cyan"]==true && circlehits["magenta"]==true && circlehits["yellow"]==true && circlehits["hit"]==false )
                 {

                    if(Vector2.Distance(position,new Vector2(400.0f , 300.0f+10.0f)) > 15.0f)
                    {
                       grade = 1; //great
                    }
                    else if( circlehits["tri"] == true )
                    {
                        grade = 3; //parfect
                    }
                    else
                    {
                       grade = 1; //great
                    }
                    circlehits["hit"] = true;
                 }

                 else if( circlehits["magenta"]==true && circlehits["yellow"]==true && circlehits["hit"]==false )
                 {

                    // Magenta plus yellow is the Down pair. Holding Left or Right as well drops it
                    // to 0, a stop more than 15 px from (400,360) gives 1, and a closer stop gives
                    // 2.
                    if( input.CircleKey("left")==true || input.CircleKey("right")==true )
                    {
                       grade = 0; //cool
                    }
                    else if(Vector2.Distance(position,new Vector2(400.0f , 300.0f+60.0f)) > 15.0f)
                    {
                       grade = 1; //great
                    }
                    else
                    {
                       grade = 2; //good
                    }

                    circlehits["hit"] = true;
                 }


                 else if( circlehits["cyan"]==true && circlehits["magenta"]==true && circlehits["hit"]==false )
                 {

                    // Cyan plus magenta is the Left pair. It is graded the same way against
                    // (340,278), and holding Down or Right as well drops it to 0.
                    if( input.CircleKey("down")==true || input.CircleKey("right")==true )
                    {
                       grade = 0; //cool
                    }
                    else if(Vector2.Distance(position,new Vector2(340.0f , 300.0f - 22.0f)) > 15.0f)
                    {
                       grade = 1; //great
                    }
                    else
                    {
                       grade = 2; //good
                    }
                    circlehits["hit"] = true;
                 }


                 else if( circlehits["cyan"]==true && circlehits["yellow"]==true && circlehits["hit"]==false )
                 {

                    // Cyan plus yellow is the Right pair. It is graded against (450,278), and
                    // holding Down or Left as well drops it to 0.
                    if( input.CircleKey("down")==true || input.CircleKey("left")==true )
                    {
                       grade = 0; //cool
                    }
                    else if(Vector2.Distance(position,new Vector2(450.0f , 300.0f - 22.0f)) > 15.0f)
                    {
                       grade = 1; //great
                    }
                    else
                    {
                       grade = 2; //good
                    }
                    circlehits["hit"] = true;
                 }

                 
                 else if( circlehits["hit"]==false )
                 {
                     // Fallback when no pair is recorded: the star is marked graded with grade
                     // 0, so it scores nothing.
                     circlehits["hit"] = true;
                     grade = 0;
                 }

                 

                 // Runs whichever branch was taken. The star is hidden and replaced by a
                 // stareffect centred on it; width/2 and height/2 are integer halves of 30, giving
                 // an offset of (15,15).
                 this.widthnumber = 0;

                 alpha = 0.0f;
                 mediator.AddCharacter(new Effect("stareffect" , position + new Vector2(width/2,height/2)  , 120 , 120
                                                  , this.mediator , this , 3 , 5 , 1.0f , -1 , 1) );
                 // Score is grade times addscore. With addscore 100, a perfect adds 300, a good
                 // 200, a great 100 and a cool 0.
                 score.Add(grade * addscore);

       }

       private void CheckPass()
       {

           // Keeps the flags when at least two of cyan, magenta and yellow are set. Otherwise,
           // until Check has set hit, it clears all three and vanishtime, so a lone circle contact
           // is forgotten every frame.
           if( ((circlehits["cyan"]==true && circlehits["magenta"]==true && circlehits["yellow"]==false)
                   || (circlehits["cyan"]==true && circlehits["magenta"]==false && circlehits["yellow"]==true)
                   || (circlehits["cyan"]==false && circlehits["magenta"]==true && circlehits["yellow"]==true)
                ) 
              || (circlehits["cyan"]==true && circlehits["magenta"]==true && circlehits["yellow"]==true)
             )
           {

           }

           else if(   circlehits["hit"]==false )
           {
              circlehits["cyan"] = false;
              circlehits["magenta"] = false;
              circlehits["yellow"] = false;
              vanishtime = 0;
           }
       }

       private void Demo()
       {
           if( circlehits["tri"] == false && Vector2.Distance(position , new Vector2(400.0f , 300.0f+10.0f)) <= 10.0f )
           {
               circlehits["tri"] = true;
               circlehits["cyan"] = true;
               circlehits["yellow"] = true;
               circlehits["magenta"] = true;
           }


           if( demohits["cyan"] == true && circlehits["cyan"] == false )
           {
                if(Vector2.Distance(position , new Vector2(450.0f , 300.0f - 22.0f)) <= 10.0f
                      || Vector2.Distance(position , new Vector2(340.0f , 300.0f - 22.0f)) <= 10.0f)
                   {
                       circlehits["cyan"] = true;
                   }
           }

           if( demohits["yellow"] == true && circlehits["yellow"] == false )
           {
                if(Vector2.Distance(position , new Vector2(400.0f , 300.0f+60.0f)) <= 10.0f
                      || Vector2.Distance(position , new Vector2(450.0f , 300.0f - 22.0f)) <= 10.0f)
                   {
                       circlehits["yellow"] = true;
                   }
           }

           if( demohits["magenta"] == true && circlehits["magenta"] == false )
           {
                if(Vector2.Distance(position , new Vector2(400.0f , 300.0f+60.0f)) <= 10.0f
                      || Vector2.Distance(position , new Vector2(340.0f , 300.0f - 22.0f)) <= 10.0f)
                   {
                       circlehits["magenta"] = true;
                   }
           }
       }
    }
}
