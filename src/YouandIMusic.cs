/*
 * Steps the youandi chart like the other songs. It requests the you_and_i track only on the tick
 * where timer reaches 100, and it briefly drops the tempo partway through.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace StarMusic
{
	class YouandIMusic : BaseMusic
	{
		public YouandIMusic(CharacterControl characterControl, InputState input, Sound sound, Score score, ScoreMagniCounter scoremagnicounter)
			: base(characterControl, input, sound, score, scoremagnicounter, 6000)
		{
			speed = 4.0f;
			tempo = 115;
			Load("youandi.dat");
			DatCreate("youandi");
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
                // Chart entries with keys below 100 are handed to Add before the track is
                // requested.
                if (timer == 100)
                {
                    sound.PlayBGM("you_and_i");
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

        private void tempochange()
        {
            // Tempo is 1 for ticks 3270 through 3284, then 115 again from 3285.
            if (timer == 3270)
            {
                tempo = 1;
            }
            if (timer == 3285)
            {
                tempo = 115;
            }
        }

	}
}
