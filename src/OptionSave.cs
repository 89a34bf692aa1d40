/*
 * Keeps two integer options, BGM at key 0 and SE at key 1, in a dictionary that mirrors
 * Content/option.dat, one number per line. FileCreate writes a default file only when none exists.
 * Load must run once before the getters. Set replaces both values and rewrites the file at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace StarMusic
{
    class OptionSave
    {
        /// <summary>
        /// Maps a zero-based line index in the file to the number parsed from that line.
        /// </summary>
        private Dictionary<int, int> number;

        public OptionSave()
        {
            this.number = new Dictionary<int, int>();
        }

        /// <summary>
        /// オプションファイルの作成
        /// </summary>
        public void FileCreate()
        {
            if (!File.Exists("Content/option.dat"))
            {
                FileStream filestream = new FileStream("Content/option.dat", FileMode.Create);
                StreamWriter streamwriter = new StreamWriter(filestream);

                // Writes two lines, each holding 3, so a later Load fills both keys 0 and 1.
                foreach (int i in Enumerable.Range(1, 2))
                {
                    streamwriter.WriteLine("{0}", 3);
                }
                streamwriter.Close();
                streamwriter.Dispose();
            }
        }

        /// <summary>
        /// オプション情報のセット
        /// </summary>
        /// <param name="bgmnum"></param>
        /// <param name="senum"></param>
        public void Set(int bgmnum, int senum)
        {
            // The indexer adds or replaces, so Set works whether or not Load has run before.
            number[0] = bgmnum;
            number[1] = senum;
            this.Save();
        }

        /// <summary>
        /// オプションのロード
        /// </summary>
        public void Load()
        {
            FileStream filestream = new FileStream("Content/option.dat", FileMode.Open);
            StreamReader streamreader = new StreamReader(filestream);

            string line;
            // c counts lines from 0 and becomes the dictionary key for that line's value.
            int c = 0;
            while ((line = streamreader.ReadLine()) != null)
            {
                Console.WriteLine(line);
                NumCreate(line, c);
                c++;
            }
            filestream.Close();
        }

        /// <summary>
        /// 数値の作成
        /// </summary>
        /// <param name="line"></param>
        /// <param name="number"></param>
        private void NumCreate(string line, int number)
        {
            int num = 0;

            // Splits on commas and spaces and keeps only the last token, so "2, 5" stores 5 and a
            // blank line stores 0.
            string[] arr = line.Split(new Char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string a in arr)
                num = int.Parse(a);

            // Add throws on an existing key, so a second Load on the same instance fails at its
            // first line.
            this.number.Add(number, num);
        }

        /// <summary>
        /// オプションのセーブ
        /// </summary>
        public void Save()
        {
            FileStream filestream = new FileStream("Content/option.dat", FileMode.Create);
            StreamWriter streamwriter = new StreamWriter(filestream);

            foreach (KeyValuePair<int, int> pair in number)
            {
                streamwriter.WriteLine("{0}", pair.Value);
            }
            streamwriter.Close();
            streamwriter.Dispose();
        }

        /// <summary>
        /// BGMの数値を送る
        /// </summary>
        /// <returns></returns>
        public int BGMNumberGet()
        {
            // Throws KeyNotFoundException if neither Load nor Set has filled key 0.
            return number[0];
        }

        /// <summary>
        /// SEの数値を送る
        /// </summary>
        /// <returns></returns>
        public int SENumberGet()
        {
            return number[1];
        }
    }
}
