/*
 * Draws a background star field paced by the song. Every tempo × 3 frames a star is added at a
 * random spot kept fully inside the 800×600 screen. During the first 16 frames of each beat, the
 * shared animation column steps every third frame, then drops back to 0.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace StarMusic
{
    class BackStar
    {
        private Random rand;
        private List<Vector2> positions;
        private int width, height;
        private int widthnumber, heightnumber;

        public BackStar()
        {
            positions = new List<Vector2>();
            rand = new Random();

            width = 31;
            height = 31;
            widthnumber = 0;
            heightnumber = 0;
        }

        public void Update(int timer, int tempo)
        {
            // With tempo 125, stars appear at timers 0, 375 and 750. They are never removed, and a
            // tempo of 0 would throw DivideByZeroException.
            if (timer % (tempo * 3) == 0)
            {
                positions.Add(new Vector2(rand.Next(0, Screen.Width - width), rand.Next(0, Screen.Height - height)));
            }

            if (timer % tempo <= 15)
            {
                if (timer % 3 == 0)
                {
                    widthnumber++;
                }
            }
            else
            {
                widthnumber = 0;
            }
        }

        public void Draw(Renderer renderer)
        {
            foreach (Vector2 position in positions)
            {
                renderer.DrawActionTexture("starmob", position, widthnumber, heightnumber, width, height, 1f);
            }
        }
    }
}
