/*
 * Steps one song's chart. After a short start delay it counts ticks, requests the detergent track
 * and hands each chart entry to Add on the tick that matches its key, with a brief tempo dip
 * partway through.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace StarMusic
{
    class DetergentMusic : BaseMusic
    {
        public DetergentMusic(CharacterControl characterControl, InputState input, Sound sound, Score score, ScoreMagniCounter scoremagnicounter)
            : base(characterControl, input, sound, score, scoremagnicounter, 6340)
        {
            speed = 5.0f;
            tempo = 100;
            Load("detergent.dat");
            DatCreate("detergent");
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        public override void Update()
        {
            // Nothing advances until startwait has gone past 40. From then on, timer rises by one
            // and PlayBGM is requested on every call.
            if (startwait > 40)
            {
                startflag = true;
                timer++;
                sound.PlayBGM("detergent");
                
            }
            else
            {
                startwait++;
            }
            foreach (KeyValuePair<int, MusicScore> musicscore in musicscores)
            {

                if (timer == musicscore.Key)
                {
                    Add(musicscore.Value);
                }
            }
            tempochange();
        }

        private void tempochange()
        {
            // Tempo is 1 for ticks 3450 through 3464 and returns to 100 at 3465, a dip of 15
            // ticks.
            if (timer == 3450)
            {
                tempo = 1;
            }
            if (timer == 3465)
            {
                tempo = 100;
            }
        }
    }
}
