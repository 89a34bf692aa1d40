/*
 * Describes entries in the song-select list. selecthead is the highlighted index; SelectAdd and
 * SelectSub wrap it within 0 to 8. An entry slides 10 pixels per frame toward x 200 when it
 * matches the head, and back toward x 260 otherwise. Select_Music8 is entry 8, and its Y moves
 * with the head so the list scrolls 100 pixels per step.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
    abstract class SelectBase
    {
        protected Vector2 position;
        protected float width, height;
        protected string name;
        protected int selecthead, selectnum, selectmax;

        public abstract void Update();

        public SelectBase(string name)
        {
            this.name = name;
            width = 320;
            height = 80;
            // selectnum is not set here, so it stays 0 unless a subclass assigns it.
            selecthead = 0;
            selectmax = 9;
        }

        /// <summary>
        /// 位置による動き
        /// </summary>
        public void Move()
        {
            if (selectnum == selecthead)
            {
                // The clamp stops the slide exactly at 200, even when a step of 10 would pass it.
                if (position.X > 200f)
                {
                    position.X -= 10f;
                }
                else
                {
                    position.X = 200;
                }
            }
            else
            {
                if (position.X < 260)
                {
                    position.X += 10f;
                }
                else
                {
                    position.X = 260;
                }
            }
        }

        /// <summary>
        /// 移動させて選択したかどうか
        /// </summary>
        /// <returns></returns>
        public int Decision()
        {
            // selecthead is already kept below selectmax, so the modulo leaves it unchanged. The
            // result is this entry's index when it is highlighted, otherwise -1.
            if (selecthead % selectmax == selectnum)
            {
                return selectnum;
            }
            return -1;
        }

        /// <summary>
        /// 次の選択肢にする
        /// </summary>
        public void SelectAdd()
        {
            selecthead = (selecthead + 1) % selectmax;
        }

        /// <summary>
        /// 前の選択肢にする
        /// </summary>
        public void SelectSub()
        {
            // Adding selectmax before subtracting keeps the value non-negative: from 0 it gives (0
            // + 9 − 1) % 9 = 8.
            selecthead = (selecthead + selectmax - 1) % selectmax;
        }

        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="renderer"></param>
        public void Draw(Renderer renderer)
        {
            // position is the centre, so half of 320×80 is subtracted to get the top-left corner.
            renderer.DrawTexture(name, position - new Vector2(width / 2, height / 2), 1f);
        }
    }

    class Select_Music8 : SelectBase
    {
        public Select_Music8()
            : base("detergent_name")
        {
            position = new Vector2(260, 1020);
            selectnum = 8;
        }

        public override void Update()
        {
            this.Move();
            // With head 0 the entry sits at y 1020; with head 8 it moves up to y 220.
            position.Y = 1020 - (100 * selecthead);
        }
    }
}
