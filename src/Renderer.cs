/*
 * Keeps textures by name, loaded as PNG files from the content root, and draws them through one
 * SpriteBatch: whole, as one cell of a grid sheet, or as a row of digit cells. Draw calls belong
 * between Begin and End, and Unload disposes every loaded texture and empties the table.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace StarMusic
{
    class Renderer
    {
        private ContentManager content;
        private GraphicsDevice graphicsDevice;
        private SpriteBatch spriteBatch;
        private Dictionary<string, Texture2D> textures;

        public Renderer(ContentManager content, GraphicsDevice graphicsDevice)
        {
            this.content = content;
            this.graphicsDevice = graphicsDevice;
            spriteBatch = new SpriteBatch(graphicsDevice);
            textures = new Dictionary<string, Texture2D>();
        }

        public void LoadTexture(string name)
        {
            // The path is the name plus .png under the content root; loading the same name again
            // overwrites its entry.
            textures[name] = Texture2D.FromFile(graphicsDevice, Path.Combine(content.RootDirectory, name + ".png"));
        }

        public void Unload()
        {
            foreach (Texture2D texture in textures.Values)
            {
                texture.Dispose();
            }
            textures.Clear();
        }

        public void Begin()
        {
            spriteBatch.Begin();
        }

        public void End()
        {
            spriteBatch.End();
        }

        public void DrawTexture(string name, Vector2 position, float alpha)
        {
            // Multiplying white by alpha scales every channel, so 0.5 draws the texture at half
            // strength and 0 draws nothing visible.
            spriteBatch.Draw(textures[name], position, Color.White * alpha);
        }

        public void DrawActionTexture(string name, Vector2 position, int widthnumber, int heightnumber, int width, int height, float alpha)
        {
            // Picks the cell at column widthnumber and row heightnumber of a sheet cut into equal
            // cells: 2 and 1 with 64 by 64 cells gives the rectangle at 128, 64.
            Rectangle rect = new Rectangle(widthnumber * width, heightnumber * height, width, height);
            spriteBatch.Draw(textures[name], position, rect, Color.White * alpha);
        }

        /// <summary>
        /// 数字の描画(一桁20pxで全桁を左から描く)
        /// </summary>
        public void DrawNumber(string name, Vector2 position, int number)
        {
            Texture2D texture = textures[name];
            foreach (char digit in number.ToString())
            {
                // A digit's cell starts at its value times 20: for 305 the cells at x 60, 0 and
                // 100 are drawn at X, X+20 and X+40.
                Rectangle rect = new Rectangle((digit - '0') * 20, 0, 20, texture.Height);
                spriteBatch.Draw(texture, position, rect, Color.White);
                position.X += 20;
            }
        }
    }
}
