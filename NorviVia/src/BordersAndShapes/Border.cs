/*
 * Builds the eight rectangles of a rectangular frame (four edge strips and four square corners)
 * from a top-left point, a size and a border width, and draws them with a SpriteBatch. Border
 * holds only the geometry and the colour. Its MoveTo shifts every piece and both dimension
 * rectangles by the same offset. FullBorder draws the pieces with whole textures from
 * BorderTexturePack, and ThinBorder overrides Draw to use the pulse textures with fixed source
 * regions. Draw reads the current rectangles, so a MoveTo between frames shows on the next Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorviVia.BordersAndShapes
{
    public class Border
    {
        /// <summary>
        /// Indexes 0 to 3 are the left, right, top and bottom edges, which stop short of the
        /// corners; 4 to 7 are the top-left, top-right, bottom-left and bottom-right corner
        /// squares. Both Draw methods rely on this order.
        /// </summary>
        protected Rectangle[] borders;
        
        private Rectangle outerDimensions;
        private Rectangle innerDimensions;
        
        public Rectangle OuterDimensions { get { return outerDimensions; } }
        public Rectangle InnerDimensions { get { return innerDimensions; } }

        /// <summary>
        /// Reads the left edge's width, which the constructor sets to borderWidth.
        /// </summary>
        public int BorderWidth
        {
            get
            {
                return borders[0].Width;
            }
        }

        protected Color color;

        /// <summary>
        /// Height comes before width in the parameters. Example: topLeft (10, 20), height 100,
        /// width 200 and border 5 give left edge (10, 25, 5, 90), top edge (15, 20, 190, 5),
        /// top-right corner (205, 20, 5, 5) and inner area (15, 25, 190, 90). A border wider than
        /// half the box gives negative edge lengths.
        /// </summary>
        public Border(Vector2 topLeft, int boxHeight, int boxWidth, int borderWidth, Color color)
        {
            borders = new Rectangle[8]; 
            borders[0] = new Rectangle((int)topLeft.X, (int)topLeft.Y + borderWidth, borderWidth, boxHeight - borderWidth * 2);
            borders[1] = new Rectangle((int)topLeft.X + boxWidth - borderWidth, (int)topLeft.Y + borderWidth, borderWidth, boxHeight - borderWidth * 2);
            borders[2] = new Rectangle((int)topLeft.X + borderWidth, (int)topLeft.Y, boxWidth - borderWidth * 2, borderWidth);
            borders[3] = new Rectangle((int)topLeft.X + borderWidth, (int)topLeft.Y + boxHeight - borderWidth, boxWidth - borderWidth * 2, borderWidth);
            borders[4] = new Rectangle((int)topLeft.X, (int)topLeft.Y, borderWidth, borderWidth);
            borders[5] = new Rectangle((int)topLeft.X + boxWidth - borderWidth, (int)topLeft.Y, borderWidth, borderWidth);
            borders[6] = new Rectangle((int)topLeft.X, (int)topLeft.Y + boxHeight - borderWidth, borderWidth, borderWidth);
            borders[7] = new Rectangle((int)topLeft.X + boxWidth - borderWidth, (int)topLeft.Y + boxHeight - borderWidth, borderWidth, borderWidth);

            // Outer is the whole box; inner is the area left inside the frame.
            outerDimensions = new Rectangle((int)topLeft.X, (int)topLeft.Y, boxWidth, boxHeight);
            innerDimensions = new Rectangle((int)topLeft.X + borderWidth, (int)topLeft.Y + borderWidth, boxWidth - borderWidth * 2, boxHeight - borderWidth * 2);
   
            this.color = color; 
        }

        public void MoveTo(Point point)
        {
            // The offset is taken from the outer top-left, so the frame keeps its shape: moving a
            // frame at (10, 20) to (50, 50) shifts every rectangle by (40, 30).
            Point translation = new Point(point.X - outerDimensions.X, point.Y - outerDimensions.Y); 

            for (int i = 0; i < borders.Length; i++)
            {
                borders[i].X += translation.X;
                borders[i].Y += translation.Y; 
            }

            outerDimensions.X += translation.X;
            outerDimensions.Y += translation.Y;

            innerDimensions.X += translation.X;
            innerDimensions.Y += translation.Y; 
        }
    }

    public class FullBorder : Border
    {

        protected Texture2D vertical;
        protected Texture2D horizontal;
        protected Texture2D cornerLeftDown;

        public FullBorder(Vector2 topLeft, int boxHeight, int boxWidth, int borderWidth, Color color)
            :base(topLeft, boxHeight, boxWidth, borderWidth, color)
        { }

        /// <summary>
        /// The rectangle's height and width are passed in the base constructor's height-then-width
        /// order.
        /// </summary>
        public FullBorder(Rectangle outerDimensions, int borderWidth, Color color)
            :this(new Vector2(outerDimensions.X, outerDimensions.Y), outerDimensions.Height, outerDimensions.Width, borderWidth, color)
        {}

        /// <summary>
        /// The corner texture is drawn unflipped at the top right, and the other three corners
        /// mirror it; flipping both ways at the bottom left turns it half round.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            //left 
            spriteBatch.Draw(BorderTexturePack.BorderVertical, borders[0], color);
            //right 
            spriteBatch.Draw(BorderTexturePack.BorderVertical, borders[1], color);
            //top
            spriteBatch.Draw(BorderTexturePack.BorderHorizontal, borders[2], color);
            //bottom
            spriteBatch.Draw(BorderTexturePack.BorderHorizontal, borders[3], color);
            //top left
            spriteBatch.Draw(BorderTexturePack.BorderCornerLeftDown, borders[4], null, color, 0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0);
            //top right
            spriteBatch.Draw(BorderTexturePack.BorderCornerLeftDown, borders[5], color);
            //bottom left
            spriteBatch.Draw(BorderTexturePack.BorderCornerLeftDown, borders[6], null, color, 0f, Vector2.Zero, SpriteEffects.FlipVertically ^ SpriteEffects.FlipHorizontally, 0);
            //bottom right
            spriteBatch.Draw(BorderTexturePack.BorderCornerLeftDown, borders[7], null, color, 0f, Vector2.Zero, SpriteEffects.FlipVertically, 0);
        }


    }

    public class ThinBorder : FullBorder
    {
        public ThinBorder(Vector2 topLeft, int boxHeight, int boxWidth, int borderWidth, Color color)
            :base(topLeft, boxHeight, boxWidth, borderWidth, color)
        { }

        /// <summary>
        /// Only the top-left 15 by 50, 50 by 15 or 15 by 15 region of each pulse texture is
        /// stretched into each piece. The right and bottom edges are flipped, so opposite edges are
        /// mirror images of each other.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            //left
            spriteBatch.Draw(BorderTexturePack.PulseBorderVertical, borders[0], new Rectangle(0, 0, 15, 50), color);
            //right
            spriteBatch.Draw(BorderTexturePack.PulseBorderVertical, borders[1], new Rectangle(0, 0, 15, 50), color, 0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0);
            //top
            spriteBatch.Draw(BorderTexturePack.PulseBorderHorizontal, borders[2], new Rectangle(0, 0, 50, 15), color);
            //bottom
            spriteBatch.Draw(BorderTexturePack.PulseBorderHorizontal, borders[3], new Rectangle(0, 0, 50, 15), color, 0f, Vector2.Zero, SpriteEffects.FlipVertically, 0);
            //top left
            spriteBatch.Draw(BorderTexturePack.PulseBorderCornerLeftDown, borders[4], new Rectangle(0, 0, 15, 15), color, 0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0);
            //top right
            spriteBatch.Draw(BorderTexturePack.PulseBorderCornerLeftDown, borders[5], new Rectangle(0, 0, 15, 15), color);
            //bottom left
            spriteBatch.Draw(BorderTexturePack.PulseBorderCornerLeftDown, borders[6], new Rectangle(0, 0, 15, 15), color, 0f, Vector2.Zero, SpriteEffects.FlipVertically ^ SpriteEffects.FlipHorizontally, 0);
            //bottom right
            spriteBatch.Draw(BorderTexturePack.PulseBorderCornerLeftDown, borders[7], new Rectangle(0, 0, 15, 15), color, 0f, Vector2.Zero, SpriteEffects.FlipVertically, 0);
        }
    }
}
