/*
 * Base for song charts. Load reads a chart file from Content into musicscores, where each key is
 * the timer frame on which that note spawns. Subclasses advance timer in Update and pass each
 * entry whose key equals the current frame to Add, which turns it into a StarObject inside the
 * shared CharacterControl using the subclass's speed. DatCreate writes the dictionary back out in
 * the same format, but only when the .dat file is absent. The play scene polls StartFlag, Timer,
 * Tempo and EndFlag to drive its background and decide when to leave.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.IO;

namespace StarMusic
{
    abstract class BaseMusic
    {
        protected int timer;
        protected int tempo;
        protected int endtime;
        protected int startwait;
        protected float radius;
        protected float speed;

        protected CharacterControl characterControl;
        protected InputState input;
        protected Score score;

        protected ScoreMagniCounter scoremagnicounter;

        protected Sound sound;

        /// <summary>
        /// Spawn frame to note. A Dictionary allows one note per frame, and Dictionary.Add throws
        /// if a chart repeats a frame.
        /// </summary>
        protected Dictionary<int, MusicScore> musicscores;

        protected bool startflag;

        public BaseMusic(CharacterControl characterControl, InputState input, Sound sound, Score score, ScoreMagniCounter scoremagnicounter, int endtime)
        {
            this.characterControl = characterControl;
            this.input = input;
            this.sound = sound;
            this.score = score;
            this.scoremagnicounter = scoremagnicounter;
            this.endtime = endtime;
            musicscores = new Dictionary<int, MusicScore>();
            timer = 0;
            startwait = 0;
            startflag = false;
            radius = 15.0f;
        }

        public abstract void Update();

        public void Load(string filename)
        {
            // The path is relative to the working directory, and FileMode.Open throws if the chart
            // file is missing.
            var stream = new FileStream("Content/" + filename, FileMode.Open);
            var streamreader = new StreamReader(stream);
            string line;
            while ((line = streamreader.ReadLine()) != null)

            {
                System.Console.WriteLine(line);

                MusicScoreCreate(line);


            }
            stream.Close();
        }

        private void MusicScoreCreate(string line)
        {
            var numbers = new List<int>();
            // Empty entries are dropped, so ", " and runs of spaces split cleanly. For example,
            // "120, 100,50, 400,300, 10" gives key 120, start (100,50), end (400,300) and score
            // 10. A blank line or a non-integer token throws.
            var nums = line.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var num in nums)
            {
                numbers.Add(int.Parse(num));
            }
            musicscores.Add(numbers[0], new MusicScore(new Vector2(numbers[1], numbers[2]), new Vector2(numbers[3], numbers[4]), numbers[5]));
        }

        /// <summary>
        /// Writes the same six comma-separated fields that MusicScoreCreate reads, so the output
        /// can be loaded back. An existing file is left untouched.
        /// </summary>
        public void DatCreate(string filename)
        {
            //ファイルが無かったら作る
            if (!File.Exists("Content/" + filename + ".dat"))
            {
                var  stream = new FileStream("Content/" + filename + ".dat", FileMode.Create);
                var streamwriter = new StreamWriter(stream);
                foreach (KeyValuePair<int, MusicScore> kv in musicscores)
                {
                    streamwriter.WriteLine("{0},{1},{2},{3},{4},{5}", kv.Key, kv.Value.startposition.X, kv.Value.startposition.Y, kv.Value.endposition.X, kv.Value.endposition.Y, kv.Value.addscore);
                }
                streamwriter.Close();
                streamwriter.Dispose();
            }
        }

        public bool EndFlag()
        {
            // Exact equality, so this is true only on the frame where timer equals endtime, and
            // the caller has to poll it every frame.
            if (timer == endtime)
            {
                return true;
            }
            return false;
        }

        public void Add(MusicScore musicscore)
        {
            // The star gets the scene's input, score, combo counter, sound and characterControl,
            // plus the speed set by the subclass.
            characterControl.Add(new StarObject(musicscore.startposition, musicscore.endposition, musicscore.addscore, speed, input, score, scoremagnicounter, characterControl, sound));
        }
        public bool StartFlag()
        {
            return startflag;
        }

        public int Timer()
        {
            return timer;
        }
        public int Tempo()
        {
            return tempo;
        }
    }
}
