/*
 * Counts how many results fell into each of four ratings and tracks the current and best combo.
 * Initialize zeroes everything before a song. Add takes a rating from 0 to 3. The Draw methods
 * show all counts plus the best combo, or only the running combo.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace StarMusic
{
    class ScoreMagniCounter
    {
        private int combo, maxcombo;
        /// <summary>
        /// Keys "none", "safe", "nice" and "fine" match ratings 0, 1, 2 and 3 in Add.
        /// </summary>
        private Dictionary<string, int> scoremagnis;

        public ScoreMagniCounter()
        {
            scoremagnis = new Dictionary<string, int>();
            scoremagnis.Add("none", 0);
            scoremagnis.Add("safe", 0);
            scoremagnis.Add("nice", 0);
            scoremagnis.Add("fine", 0);
        }

        public void Initialize()
        {
            scoremagnis["none"] = 0;
            scoremagnis["safe"] = 0;
            scoremagnis["nice"] = 0;
            scoremagnis["fine"] = 0;
            combo = 0;
            maxcombo = 0;
        }

        /// <summary>
        /// カウントをプラスする
        /// </summary>
        /// <param name="grade"></param>
        public void Add(int grade)
        {
            // A value outside 0–3 changes no count but still extends the combo, since only 0
            // resets it.
            if (grade == 0)
            {
                scoremagnis["none"] += 1;
            }
            else if (grade == 1)
            {
                scoremagnis["safe"] += 1;
            }
            else if (grade == 2)
            {
                scoremagnis["nice"] += 1;
            }
            else if (grade == 3)
            {
                scoremagnis["fine"] += 1;
            }

            if (grade == 0)
            {
                combo = 0;
            }
            else
            {
                combo++;

                // maxcombo only ever rises and is cleared only by Initialize.
                if (maxcombo < combo)
                {
                    maxcombo = combo;
                }
            }
        }

        /// <summary>
        /// 現在のコンボ数を送る
        /// </summary>
        /// <returns></returns>
        public int GetCombo()
        {
            return combo;
        }

        /// <summary>
        /// タグを指定して評価の数を送る
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public int GetScoreMagni(string tag)
        {
            // An unknown tag returns 0 instead of throwing.
            foreach (KeyValuePair<string, int> pair in scoremagnis)
            {
                if (tag == pair.Key)
                {
                    return pair.Value;
                }
            }
            return 0;
        }

        public void Draw(Renderer renderer, Vector2 position)
        {
            float i = 0f;
            // The four counts are drawn one row each, 50 pixels apart, and the best combo goes on
            // the row below them.
            foreach (KeyValuePair<string, int> pair in scoremagnis)
            {
                renderer.DrawNumber("number", position, pair.Value);
                position.Y += 50;
            }

            // Divides by 100, 10 and 1, and the x offset grows by 20 for each quotient that is 0.
            // For 42 the hundreds quotient is 0, so the offset becomes 20 and the later calls use
            // x + 20. For 0, all three quotients are 0, giving offsets 0, 20 and 40.
            for (int a = 100; a >= 1; a /= 10)
            {
                renderer.DrawNumber("number", position + new Vector2(i, 0f), maxcombo / a);
                if (maxcombo / a == 0)
                {
                    i += 20f;
                }
            }
        }

        public void ComboOnlyDraw(Renderer renderer, Vector2 position)
        {
            float i = 0f;

            // Same layout rule as the best-combo row, applied to the running combo.
            for (int a = 100; a >= 1; a /= 10)
            {
                renderer.DrawNumber("number", position + new Vector2(i, 0f), combo / a);
                if (combo / a == 0)
                {
                    i += 20f;
                }
            }
        }
    }
}
