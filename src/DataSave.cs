/*
 * Keeps one best score per song in memory, keyed from 1, and mirrors the table to a text file with
 * one number per line. FileCreate writes a zeroed file if none exists. Load reads that file line
 * by line into the table, Set raises a song's best and rewrites the file, and Draw renders one
 * song's best. Set raises a new-record flag that stays up until NewRecordEnd clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace StarMusic
{
    class DataSave
    {
        private Dictionary<int, int> highscore;
        /// <summary>
        /// Number of songs, and so the number of zero lines written by FileCreate and Vanish.
        /// </summary>
        private int musicnumbermax;

        private bool newrecordflag;

        public DataSave()
        {
            highscore = new Dictionary<int, int>();
            musicnumbermax = 8;
            newrecordflag = false;
        }
        public void Set(int score , int musicnumber)
        {
            // Load must already have filled an entry for musicnumber. A lower or equal score keeps
            // the old best, but the file is still rewritten.
            if (highscore[musicnumber] < score)
            {
                // A song's first nonzero score is stored without raising the new-record flag; only
                // beating an earlier nonzero best raises it.
                if (highscore[musicnumber] != 0)
                {
                    newrecordflag = true;
                }
                highscore[musicnumber] = score;
            }
            Save();
        }
        public void NewRecordEnd()
        {
            newrecordflag = false;
        }
        public bool GetNewRecord()
        {
            return newrecordflag;
        }
        public void FileCreate()
        {
            if (File.Exists("Content/highscore.dat") == false)
            {
                var stream = new FileStream("Content/highscore.dat", FileMode.Create);
                var sw = new StreamWriter(stream);
                foreach (int i in Enumerable.Range(1, musicnumbermax))
                {
                    sw.WriteLine("{0}", 0);

                }
                sw.Close();
                sw.Dispose();
            }
        }
        public void Load()
        {
            var stream = new FileStream("Content/highscore.dat", FileMode.Open);
            var sr = new StreamReader(stream);
            string line;
            // Line n of the file becomes the entry for song n, starting at 1.
            int i = 1;
            while ((line = sr.ReadLine()) != null)
            {
                Console.WriteLine(line);
                HighScoreCreate(line, i);
                i++;
            }
            stream.Close();
        }
        private void HighScoreCreate(string line,int number)
        {
            int ret = 0;
            // Splits on commas and spaces and keeps only the last token, so a blank line leaves 0
            // and a non-numeric token makes int.Parse throw.
            string[] words = line.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var word in words)
            {
                ret = int.Parse(word);
            }
            highscore.Add(number, ret);
        }
        public void Save()
        {
            var stream = new FileStream("Content/highscore.dat", FileMode.Create);
            var sw = new StreamWriter(stream);
            foreach (KeyValuePair<int, int> keyvalue in highscore)
            {
                sw.WriteLine("{0}",keyvalue.Value);
            }
            sw.Close();
            sw.Dispose();
        }
        public void Vanish()
        {
            var stream = new FileStream("Content/highscore.dat", FileMode.Create);
            var sw = new StreamWriter(stream);
            foreach (int i in Enumerable.Range(1, musicnumbermax))
            {
                sw.WriteLine("{0}", 0);

            }
            // Only the in-memory table is emptied here, so Load has to run again before Set can
            // find an entry.
            highscore.Clear();
            sw.Close();
            sw.Dispose();
        }
        public void Draw(Renderer renderer, Vector2 position,int musicnumber)
        {
            float erasenumber=0;
            foreach (KeyValuePair<int, int> keyvalue in highscore)
            {
                if (keyvalue.Key == musicnumber)
                {
                    // Each power of ten from 100000 down is drawn, and every zero quotient moves
                    // later draws 20 pixels right; 450 has three zero quotients, so its remaining
                    // draws land at offset 60.
                    for (int k = 100000; k >= 1; k /= 10)
                    {
                        renderer.DrawNumber("number", position + new Vector2(erasenumber, 0), keyvalue.Value / k);
                        if (keyvalue.Value / k == 0)
                        {
                            erasenumber += 20;
                        }
                    }
                }
            }
        }
    }
}
