/*
 * Wraps a texture with an integer screen rectangle and a tint so it can be drawn, placed and
 * moved. The rectangle is sized once from a requested height, keeping the texture's aspect ratio,
 * and Draw stretches the texture into it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using NorviVia.Core;

namespace NorviVia.Text
{
    public class DrawableTexture2D : IDrawableRGS, IPositionable
    {
        protected Texture2D texture;
        protected Rectangle position;
        protected Color color;

        public Color Color { get { return color; } set { color = value; } }
        /// <summary>
        /// The setter truncates to whole pixels, so a Position of (10.7, 3.2) is stored as (10, 3).
        /// </summary>
        public Vector2 Position { get { return new Vector2(position.X, position.Y); } set { position.X = (int)value.X; position.Y = (int)value.Y; } }
        public float Height { get { return position.Height; } }
        public float Width { get { return position.Width; } }

        /// <summary>
        /// Width and Height are floats here, so an odd size gives a half-pixel center; for example,
        /// x 10 with width 5 gives 12.5.
        /// </summary>
        public Vector2 PositionCenter { get { return new Vector2 (position.X + Width/2, position.Y + Height/2); } }

        /// <summary>
        /// With no height given, the texture's own height is used, so it draws at its native size.
        /// </summary>
        public DrawableTexture2D(Texture2D texture)
            :this(texture, new Vector2(0), texture.Height, Color.White)
        {
        }
        public DrawableTexture2D(Texture2D texture, Vector2 position)
            : this(texture, position, texture.Height, Color.White)
        {
        }
        public DrawableTexture2D(Texture2D texture, Vector2 position, float height)
            : this(texture, position, height, Color.White)
        {
        }
        public DrawableTexture2D(Texture2D texture, Vector2 position, float height, Color color)
        {
            this.texture = texture;
            // The width is scaled by the same factor as the height: a 200x100 texture at height 50
            // gives a factor of 0.5 and a width of 100.
            float scaleFactor = height / texture.Height;
            float width = texture.Width * scaleFactor;
            this.position = new Rectangle((int)position.X, (int)position.Y, (int)width, (int)height);
            this.color = color;
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, color);
        }
        /// <summary>
        /// Each component is truncated before it is added, so a move smaller than one pixel, such
        /// as 0.9, changes nothing.
        /// </summary>
        public void Move(Vector2 amount)
        {
            position.X += (int)amount.X;
            position.Y += (int)amount.Y;
        }
    }
}
