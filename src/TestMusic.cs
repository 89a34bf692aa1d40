/*
 * Chart for the test song. It waits 41 updates like the other charts, but starts the BGM only
 * once, when timer reaches 70, and EndFlag fires at frame 4960.
 */
using System.Collections.Generic;

namespace StarMusic
{
    class TestMusic : BaseMusic
    {
        public TestMusic(CharacterControl characterControl, InputState input, Sound sound, Score score, ScoreMagniCounter scoremagnicounter) : base(characterControl, input, sound, score, scoremagnicounter, 4960)
         {
            speed = 5.0f;
            tempo = 100;
         Load("test.dat");
         DatCreate("test");
         }

         public override void Update()
         {
            if (startwait > 40)
            {
                startflag = true;

                timer++;
                // BGM starts at timer 70, so chart entries keyed below 70 spawn before the music
                // begins.
                if (timer == 70)
                {
                    sound.PlayBGM("testmusic");
                }

            }
            else
            {
                startwait++;
            }

            foreach (KeyValuePair<int, MusicScore> kv in musicscores)
            {
                if (timer == kv.Key)
                {
                    Add(kv.Value);
                }
            }
        tempochange();
         }

        //テンポ調整
        void tempochange()
        {
            // Tempo is 1 for frames 2920 through 2934 and returns to 100 at 2935.
            if (timer == 2920)
            {
                tempo = 1;
            }
            if (timer == 2935)
            {
                tempo = 100;
            }
        }
    }
}
