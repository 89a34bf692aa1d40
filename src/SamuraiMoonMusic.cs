/*
 * Drives a song chart with tempo 125 and speed 4.4. After a 40-frame lead-in it counts frames and
 * starts the song's BGM on frame 1. Each frame it adds every chart entry whose key equals the
 * current frame count.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

namespace StarMusic
{
    class SamuraiMoonMusic : BaseMusic
    {
        public SamuraiMoonMusic(CharacterControl characterControl, InputState input, Sound sound, Score score, ScoreMagniCounter scoremagnicounter)
            : base(characterControl, input, sound, score, scoremagnicounter, 5260)
        {
            speed = 4.4f;
            tempo = 125;
            startwait = 0;
            Load("samurai_moon.dat");
            DatCreate("samurai_moon");
        }

        public override void Update()
        {
            if (startwait >= 40)
            {
                startflag = true;
                timer++;
                if (timer == 1)
                {
                    sound.PlayBGM("samurai_moon");
                }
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

        /// <summary>
        /// Has no steps, so unlike AkinokuruMusic this class makes no timed tempo changes.
        /// </summary>
        private void tempochange()
        {

        }
    }
}
