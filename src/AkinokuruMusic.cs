/*
 * Drives one song chart. After a 40-frame lead-in it counts frames and starts the song's BGM on
 * the first counted frame. Each frame it adds every chart entry whose key equals the current frame
 * count, then applies a timed tempo change.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

namespace StarMusic
{
    class AkinokuruMusic : BaseMusic
    {
        public AkinokuruMusic(CharacterControl characterControl, InputState input, Sound sound,Score score,ScoreMagniCounter scoremagnicounter)
            : base(characterControl, input, sound, score,scoremagnicounter, 4950)
        {
            speed = 3.8f;
            tempo = 130;
            startwait = 0;
            Load("akinokuruoto.dat");
            DatCreate("akinokuruoto");
        }

        public override void Update()
        {
            if (startwait >= 40)
            {
                startflag = true;
                timer++;
                if (timer == 1)
                {
                    sound.PlayBGM("akinokuruoto");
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
        /// Between frame 1720 and frame 1735 tempo drops to 1, then returns to the 130 set in the
        /// constructor.
        /// </summary>
        private void tempochange()
        {
            if (timer == 1720)
            {
                tempo = 1;
            }
            if (timer == 1735)
            {
                tempo = 130;
            }
        }
    }
}
