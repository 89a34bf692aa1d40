/*
 * Steps the kojosen chart. After startwait passes 40, timer rises on each call and the kojosen
 * track is requested on each call, and chart entries keyed to the current tick go to Add.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace StarMusic
{
    class KojosenMusic : BaseMusic
    {
        public KojosenMusic(CharacterControl characterControl, InputState input, Sound sound, Score score, ScoreMagniCounter scoremagnicounter)
            : base(characterControl, input, sound, score, scoremagnicounter, 4760)
        {
            speed = 4.5f;
            tempo = 100;
            Load("kojosen.dat");
            DatCreate("kojosen");
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        public override void Update()
        {
            if (startwait > 40)
            {
                startflag = true;
                timer++;
                sound.PlayBGM("kojosen");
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
        /// Left empty, so this chart keeps the tempo of 100 set in the constructor for the whole
        /// song.
        /// </summary>
        private void tempochange()
        {

        }
    }
}
