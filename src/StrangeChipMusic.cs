/*
 * Chart for the strange_chip song. After 41 waiting updates the timer counts frames, PlayBGM is
 * requested on every counting frame, and each entry whose key equals the current frame spawns a
 * star. EndFlag fires at frame 5200.
 */
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace StarMusic
{
    class StrangeChipMusic : BaseMusic
    {
        public StrangeChipMusic(CharacterControl characterControl, InputState input, Sound sound, Score score,ScoreMagniCounter scoremagnicounter) : base(characterControl, input, sound, score,scoremagnicounter, 5200)
        {
            speed = 4.7f;
            tempo = 76;
            startwait = 0;
            Load("strange_chip.dat");
            DatCreate("strange_chip");
        }
        //スタート位置
        public override void Update()
        {
            if (startwait > 40)
            {
                startflag = true;

                timer++;
                sound.PlayBGM("strange_chip");

            }
            else
            {
                startwait++;
            }

            // Scans every entry each frame. Because timer only rises after the wait, each key
            // above zero matches on exactly one frame.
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
            // Tempo is 1 for frames 2580 through 2599 and returns to 76 at 2600. The play scene
            // passes it to the background stars.
            if (timer ==2580)
            {
                tempo = 1;
            }
            if (timer == 2600)
            {
                tempo = 76;
            }
        }
    }
}
