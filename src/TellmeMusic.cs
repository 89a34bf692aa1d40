/*
 * Plays one song chart. Once startwait exceeds 40 the timer counts up, the "tell_me" BGM starts at
 * timer 60, and each frame every MusicScore keyed to the current timer is passed to Add. A short
 * tempo change at timer 2830 is applied after the notes.
 */
using System.Collections.Generic;

namespace StarMusic
{
    class TellmeMusic : BaseMusic
    {
        public TellmeMusic(CharacterControl characterControl, InputState input, Sound sound,
            Score score, ScoreMagniCounter scoremagnicounter)
            : base(characterControl, input, sound, score, scoremagnicounter, 6060)
        {
            speed = 4f;
            tempo = 125;

            this.Load("tellme.dat");
            this.DatCreate("tellme");
        }

        public override void Update()
        {
            if (startwait > 40)
            {
                startflag = true;
                timer++;
                if (timer == 60)
                {
                    sound.PlayBGM("tell_me");
                }
            }
            else
            {
                startwait++;
            }

            // Every entry is scanned each frame. Because timer only rises, each key matches in
            // exactly one frame.
            foreach (KeyValuePair<int, MusicScore> pair in this.musicscores)
            {
                if (timer == pair.Key)
                {
                    this.Add(pair.Value);
                }
            }

            tempochange();
        }

        private void tempochange()
        {
            // Tempo is 1 for timers 2830–2844 and returns to 125 at 2845.
            if (timer == 2830)
            {
                tempo = 1;
            }

            if (timer == 2845)
            {
                tempo = 125;
            }
        }
    }
}
