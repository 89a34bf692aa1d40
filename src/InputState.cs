/*
 * Takes one keyboard snapshot per Update and derives three views from it. IsKeyDown reports
 * edge-triggered presses, Velocity gives a normalised arrow-key direction, and CircleKey reports
 * whether each of four directions is held, by arrow key or numpad 2/4/6/8. Update has to run once
 * per frame before any queries, because IsKeyDown compares this frame's snapshot with the previous
 * one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;


namespace StarMusic
{
    class InputState
    {
        KeyboardState currentKey;
        KeyboardState previousKey;
        Vector2 velocity = Vector2.Zero;

        /// <summary>
        /// Only "down", "up", "left" and "right" exist, so CircleKey with any other tag throws
        /// KeyNotFoundException.
        /// </summary>
        Dictionary<string, bool> keys = new Dictionary<string, bool>();

        public InputState()
        {
            keys["down"] = false;
            keys["up"] = false;
            keys["left"] = false;
            keys["right"] = false;
        }

        public bool IsKeyDown(Keys key)
        {
            bool now = currentKey.IsKeyDown(key);
            bool pre = previousKey.IsKeyDown(key);

            // True only on the first frame a key goes down. Holding the key reports false
            // afterwards.
            return now && !pre;
        }

        public Vector2 Velocity()
        {
            return velocity;
        }
        public bool CircleKey(string tag)
        {
            return keys[tag];
        }
        private void UpdateKey(KeyboardState keyState)
        {
            // Shifted before overwriting so the last frame's snapshot survives for edge detection.
            previousKey = currentKey;
            currentKey = keyState;
        }

        private void UpdateVelocity(KeyboardState keyState)
        {
            velocity = Vector2.Zero;

            // Later checks win, so Right and Left together give X = -1, and Down and Up together
            // give Y = -1.
            if (keyState.IsKeyDown(Keys.Right))
            {
                velocity.X = 1;
            }
            if (keyState.IsKeyDown(Keys.Left))
            {
                velocity.X = -1;
            }
            if (keyState.IsKeyDown(Keys.Down))
            {
                velocity.Y = 1;
            }
            if (keyState.IsKeyDown(Keys.Up))
            {
                velocity.Y = -1;
            }
            // Normalising keeps diagonals at unit length, so (1,1) becomes about (0.707,0.707).
            // The zero check avoids normalising a zero vector into NaN.
            if (velocity.Length() != 0)
            {
                velocity.Normalize();
            }
        }

        private void UpdateCircleKey(KeyboardState keyState)
        {
            if (keyState.IsKeyDown(Keys.Down) || keyState.IsKeyDown(Keys.NumPad2))
            {
                keys["down"] = true;
            }
            else
            {
                keys["down"] = false;
            }
            if (keyState.IsKeyDown(Keys.Up) || keyState.IsKeyDown(Keys.NumPad8))
            {
                keys["up"] = true;
            }
            else
            {
                keys["up"] = false;
            }
            if (keyState.IsKeyDown(Keys.Left) || keyState.IsKeyDown(Keys.NumPad4))
            {
                keys["left"] = true;
            }
            else
            {
                keys["left"] = false;
            }
            if (keyState.IsKeyDown(Keys.Right) || keyState.IsKeyDown(Keys.NumPad6))
            {
                keys["right"] = true;
            }
            else
            {
                keys["right"] = false;
            }
        }

        public void Update()
        {
            KeyboardState keyState = Keyboard.GetState();
            UpdateKey(keyState);

            UpdateVelocity(keyState);

            UpdateCircleKey(keyState);
        }
    }
}
