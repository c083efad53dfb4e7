using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using NorviVia.Text;
using NorviVia.Core;

namespace NorviVia.Text
{
    /// <summary>
    /// Class to hold all text data required for drawing
    /// </summary>
    public class StringPositionColor : FormattedString, IDrawableRGS, IPositionable, ISplittable<IDrawableRGS>
    {
        /// <summary>
        /// Position of the string
        /// </summary>
        protected Vector2 position;

        /// <summary>
        /// Returns or sets the position (eg in screen space)
        /// </summary>
        public Vector2 Position { get { return position; } set { position = value; } }

        /// <summary>
        /// The center point (true center) of the string
        /// </summary>
        public Vector2 PositionCenter { get { return new Vector2(position.X + Width / 2, position.Y + Height / 2); } }

        /// <summary>
        /// Create a new formatted string
        /// </summary>
        /// <param name="text">Base text</param>
        /// <param name="spriteFont">Font</param>
        [System.Obsolete("Use string, Spritefont, Color")]
        public StringPositionColor(FormattedString fString)
            : this(fString, Vector2.Zero)
        {
        }

        /// <summary>
        /// Create a new formatted string
        /// </summary>
        /// <param name="text">Base text</param>
        /// <param name="spriteFont">Font</param>
        /// <param name="color">Color</param>
        /// <param name="baseTextPosition">Start Position</param>
        [System.Obsolete("Use string, spritefont, Color, Vector2")]
        public StringPositionColor(FormattedString fString, Vector2 baseTextPosition)
            : this(fString.Text, fString.SpriteFont, fString.Color, baseTextPosition)
        {
        }

        /// <summary>
        /// Create a new formatted string
        /// </summary>
        /// <param name="text">Base text</param>
        /// <param name="spriteFont">Font</param>
        /// <param name="color">Color</param>
        /// <param name="baseTextPosition">Start Position</param>
        public StringPositionColor(string text, SpriteFont spriteFont, Color color)
            : this(text, spriteFont, color, Vector2.Zero)
        {
        }
        /// <summary>
        /// Create a new formatted string
        /// </summary>
        /// <param name="text">Base text</param>
        /// <param name="spriteFont">Font</param>
        /// <param name="color">Color</param>
        /// <param name="baseTextPosition">Start Position</param>
        public StringPositionColor(string text, SpriteFont spriteFont, Color color, Vector2 baseTextPosition)
            : base(text, spriteFont, color)
        {
            position = baseTextPosition;
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // The colour is rebuilt as opaque and then multiplied by the original alpha, which
            // produces premultiplied alpha for SpriteBatch's default blending.
            Color drawColor = new Color(color.R, color.G, color.B);

            // "[LF]" is a marker word that is never drawn, and the same check is used to spot a
            // line break.
            if (this.Text != "[LF]")
                spriteBatch.DrawString(spriteFont, text, position, drawColor * ((float)color.A / 255));
        }
        public void Move(Vector2 amount)
        {
            position += amount;
        }
        public FormattedString ToFormattedString()
        {
            return new FormattedString(text, spriteFont, color);
        }
        /// <summary>
        /// Splits into one drawable per character, each placed right after the width of the one
        /// before it, so the run lines up the same way the whole string does.
        /// </summary>
        public IDrawableRGS[] Split()
        {
            StringPositionColor[] data = new StringPositionColor[text.Length];
            // Empty text returns an empty array.
            if (data.Length > 0)
            {
                data[0] = new StringPositionColor(text[0].ToString(), spriteFont, color, position);
                for (int i = 1; i < data.Length; i++)
                {
                    // This uses the measured width of each previous glyph on its own, so kerning
                    // between pairs of letters is lost.
                    data[i] = new StringPositionColor(text[i].ToString(), spriteFont, color, new Vector2(data[i-1].Position.X + data[i-1].Width, position.Y));
                }
            }
            return data;
        }
    }
}
