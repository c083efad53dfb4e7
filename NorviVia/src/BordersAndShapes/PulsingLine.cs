/*
 * Draws a vertical line with a square marker as wide as the line, which moves one pixel per Update
 * between the line's top and bottom and reverses at each end.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using NorviVia.Core;

namespace NorviVia.BordersAndShapes
{
    public class PulsingLine 
    {
        private Rectangle lineRectangle;
        /// <summary>
        /// Top of the marker; it starts at the line's top.
        /// </summary>
        private int y;

        private bool down; 

        public PulsingLine(Rectangle position)
        {
            lineRectangle = position;

            y = position.Y; 
        }

        public void Update()
        {
            if (down)
            {
                y++;

                // Subtracting the width keeps the marker's bottom on the line. For a line at Y 50
                // with height 200 and width 10, the marker turns at 240.
                if (y >= lineRectangle.Y + lineRectangle.Height - lineRectangle.Width)
                {
                    down = false; 
                }
            }
            else
            {
                y--;

                if (y <= lineRectangle.Y)
                {
                    down = true; 
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(BorderTexturePack.BorderVertical, lineRectangle, Color.HotPink);
            spriteBatch.Draw(BorderTexturePack.BorderCross, new Rectangle(lineRectangle.X, y, lineRectangle.Width, lineRectangle.Width), Color.HotPink); 
        }
    }
}
