/*
 * Holds the running score of one play and wraps a DataSave that keeps per-song high scores.
 * Initialize zeroes the score before a play, and Add accumulates points. MusicNumberSet stores the
 * song number that HighScoreSet later hands to DataSave along with the score. File, clear and
 * new-record calls are passed straight through to DataSave.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
    class Score
    {
        private DataSave datasave;
        /// <summary>
        /// musicnumber is 0 until MusicNumberSet sets it, and it is kept across Initialize calls.
        /// </summary>
        private int score, musicnumber;

        public Score()
        {
            datasave = new DataSave();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            score = 0;
        }

        /// <summary>
        /// 数値を足し合わせる
        /// </summary>
        /// <param name="num"></param>
        public void Add(int num)
        {
            score += num;
        }

        /// <summary>
        /// スコアを送る
        /// </summary>
        /// <returns></returns>
        public int GetScore()
        {
            return score;
        }

        /// <summary>
        /// 楽曲番号のセット
        /// </summary>
        /// <param name="number"></param>
        public void MusicNumberSet(int number)
        {
            this.musicnumber = number;
        }

        /// <summary>
        /// ハイスコアファイルの作成
        /// </summary>
        public void FileCreate()
        {
            datasave.FileCreate();
        }

        /// <summary>
        /// ハイスコアのセット
        /// </summary>
        public void HighScoreSet()
        {
            // Passes the current score and the stored song number; whether it becomes a new record
            // is left to DataSave.
            datasave.Set(score, musicnumber);
        }

        /// <summary>
        /// ハイスコアのロード
        /// </summary>
        public void FileLoad()
        {
            datasave.Load();
        }

        /// <summary>
        /// ハイスコアのセーブ
        /// </summary>
        public void FileSave()
        {
            datasave.Save();
        }

        /// <summary>
        /// 全ハイスコアを初期化する
        /// </summary>
        public void HighScoreVanish()
        {
            // Load follows Vanish so the high-score table is read again after being cleared.
            datasave.Vanish();
            datasave.Load();
        }

        /// <summary>
        /// ハイスコア取得の判定描画を消す
        /// </summary>
        public void NewRecordDelete()
        {
            datasave.NewRecordEnd();
        }

        /// <summary>
        /// 現在のスコアの描画
        /// </summary>
        /// <param name="renderer"></param>
        /// <param name="position"></param>
        public void Draw(Renderer renderer, Vector2 position)
        {
            float i = 0f;
            // Walks six place values from 100000 down to 1, and the x offset grows by 20 for each
            // zero quotient. For 1234, the 100000 and 10000 quotients are 0, so the later calls
            // use x + 40.
            for (int a = 100000; a >= 1; a /= 10)
            {
                renderer.DrawNumber("number", position + new Vector2(i, 0f), score / a);
                if (score / a == 0)
                {
                    i += 20f;
                }
            }
        }

        /// <summary>
        /// ハイスコア取得の判定描画
        /// </summary>
        /// <param name="renderer"></param>
        public void NewRecordDraw(Renderer renderer)
        {
            // The logo appears only while DataSave reports a new record. NewRecordDelete turns it
            // off.
            if (datasave.GetNewRecord())
            {
                renderer.DrawTexture("newrecord_logo", new Vector2(390f, 380f), 1f);
            }
        }

        /// <summary>
        /// ハイスコアの描画
        /// </summary>
        /// <param name="renderer"></param>
        /// <param name="position"></param>
        public void HighScoreDraw(Renderer renderer, Vector2 position, int musicnumber)
        { 
            // The logo position is fixed. Only the numbers use the position argument, and the
            // musicnumber parameter, not the stored field, chooses which song's high score is
            // drawn.
            renderer.DrawTexture("highscore_logo", new Vector2(480f, 360f), 1f);
            datasave.Draw(renderer, position, musicnumber);
        }
    }

}
