/*
 * Draws an eight-piece border whose pieces animate through a 15-frame texture strip, moving one
 * frame every two Update calls. Update only counts, and Draw derives the frame from that count, so
 * the pulse advances only as often as Update runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorviVia.BordersAndShapes
{
    public class PulseBorder : FullBorder
    {
        /// <summary>
        /// Number of Update calls so far; Draw halves it and wraps it modulo 15 to pick the frame.
        /// </summary>
        int frameCount;

        public PulseBorder(Rectangle outerBounds, int borderWidth, Color color) : 
            this(new Vector2(outerBounds.X, outerBounds.Y), outerBounds.Height, outerBounds.Width, borderWidth, color)
        {
        }

        public PulseBorder(Vector2 topLeft, int boxHeight, int boxWidth, int borderWidth, Color color) :
            base(topLeft, boxHeight, boxWidth, borderWidth, color)
        {
            frameCount = 0;
        }

        public void Update()
        {
            frameCount++;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frame index is frameCount / 2 % 15, offset by 15 pixels per frame: frameCount 7
            // gives 3, so x = 45, and frameCount 30 wraps back to 0. Vertical strips step along X,
            // horizontal ones along Y.
            spriteBatch.Draw(BorderTexturePack.PulseBorderVertical, borders[0],
                new Rectangle(15 * (frameCount / 2 % 15), 0, 15, 50), color);
            // The opposite edge reuses the same strip mirrored, so one texture serves both sides.
            spriteBatch.Draw(BorderTexturePack.PulseBorderVertical, borders[1], 
                new Rectangle(15 * (frameCount / 2 % 15), 0, 15, 50), color, 0, Vector2.Zero, SpriteEffects.FlipHorizontally, 0);

            spriteBatch.Draw(BorderTexturePack.PulseBorderHorizontal, borders[2], 
                new Rectangle(0, 15 * (frameCount / 2 % 15), 50, 15), color);
            spriteBatch.Draw(BorderTexturePack.PulseBorderHorizontal, borders[3], 
                new Rectangle(0, 15 * (frameCount / 2 % 15), 50, 15), color, 0, Vector2.Zero, SpriteEffects.FlipVertically, 0);

            // All four corners draw one texture, oriented by the four combinations of horizontal
            // and vertical flips.
            spriteBatch.Draw(BorderTexturePack.PulseBorderCornerLeftDown, borders[4], 
                new Rectangle(0, 15 * (frameCount / 2 % 15), 15, 15), color, 0, Vector2.Zero, SpriteEffects.FlipHorizontally, 0);
            spriteBatch.Draw(BorderTexturePack.PulseBorderCornerLeftDown, borders[5], 
                new Rectangle(0, 15 * (frameCount / 2 % 15), 15, 15), color);
            spriteBatch.Draw(BorderTexturePack.PulseBorderCornerLeftDown, borders[6], 
                new Rectangle(0, 15 * (frameCount / 2 % 15), 15, 15), color, 0, Vector2.Zero, SpriteEffects.FlipHorizontally | SpriteEffects.FlipVertically, 0);
            spriteBatch.Draw(BorderTexturePack.PulseBorderCornerLeftDown, borders[7], 
                new Rectangle(0, 15 * (frameCount / 2 % 15), 15, 15), color, 0, Vector2.Zero, SpriteEffects.FlipVertically, 0);
        }
    }
}
