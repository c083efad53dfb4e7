using System;
using System.Text;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using NorviVia.Core;

namespace NorviVia.Text
{
    /// <summary>
    /// Class to hold all text data required for drawing
    /// </summary>
    public class FormattedString : ISplittable<FormattedString>
    {
        /// <summary>
        /// Text you want to display
        /// </summary>
        protected StringBuilder text;

        /// <summary>
        /// SPriteFont associated with this string
        /// </summary>
        protected SpriteFont spriteFont;

        /// <summary>
        /// Color TO CHANGE the string to rather than the font's native color
        /// </summary>
        protected Color color;

        /// <summary>
        /// String you want to display
        /// </summary>
        public string Text { get { return this.ToString(); } set { text = new StringBuilder(value); } }
        /// <summary>
        /// Width, Height and Size measure the current text with the font on every call, so repeated
        /// use in a loop costs a measurement each time.
        /// </summary>
        public SpriteFont SpriteFont { get { return spriteFont; } }
        public float Width { get { return Measure().X; } }
        public float Height { get { return Measure().Y; } }
        public Color Color { get { return color; } set { color = value; } }
        public Vector2 Size { get { return Measure(); } }


        /// <summary>
        /// Create a new formatted string
        /// </summary>
        /// <param name="text">Base text</param>
        /// <param name="spriteFont">Font</param>
        public FormattedString(string text, SpriteFont spriteFont)
            : this(text, spriteFont, Color.White)
        {
        }

        /// <summary>
        /// Create a new formatted string
        /// </summary>
        /// <param name="text">Base text</param>
        /// <param name="spriteFont">Font</param>
        /// <param name="color">Color</param>
        public FormattedString(string text, SpriteFont spriteFont, Color color)
            : this(new StringBuilder(text), spriteFont, color)
        {
        }

        /// <summary>
        /// Create a new formatted string
        /// </summary>
        /// <param name="text">Base text as a StringBuilder object</param>
        /// <param name="spriteFont">Font to use</param>
        /// <param name="color">Color</param>
        public FormattedString(StringBuilder text, SpriteFont spriteFont, Color color)
        {
            // The builder is kept by reference, so a caller that edits its StringBuilder
            // afterwards changes this string too.
            this.text = text;
            this.spriteFont = spriteFont;
            this.color = color;
        }

        public void AppendSpace()
        {
            text.Append(" ");
        }
        /// <summary>
        /// Break this string into an array of strings based on spaces
        /// </summary>
        /// <returns>An array of formatted strings</returns>
        public virtual FormattedString[] Split()
        {
            // Consecutive spaces produce empty entries, because string.Split keeps them.
            return this.Split(new char[] { ' ' });
        }

        /// <summary>
        /// Split this formatted string based on an array of characters
        /// </summary>
        /// <param name="separator">Set of chars that the string should be split on</param>
        /// <returns>Array of split formattedstrings</returns>
        public virtual FormattedString[] Split(params char[] separator)
        {
            List<FormattedString> data = new List<FormattedString>();
            // Each piece keeps this string's font and colour.
            string[] stringToFormat = text.ToString().Split(separator);
            for (int i = 0; i < stringToFormat.Length; i++)
            {
                data.Add(new FormattedString(stringToFormat[i], spriteFont, color));
            }
            return data.ToArray();
        }

        public override string ToString()
        {
            return text.ToString();
        }

        private Vector2 Measure()
        {
            // MeasureString accepts a StringBuilder directly, which avoids converting to a string
            // first.
            return spriteFont.MeasureString(text);
        }

        /// <summary>
        /// Create an array of formatted strings
        /// </summary>
        /// <param name="data">Base data string</param>
        /// <param name="spriteFont">Font</param>
        /// <param name="color">Color</param>
        /// <returns>Array of formatted strings</returns>
        public static FormattedString[] GetFormattedStringArray(string data, SpriteFont spriteFont, Color color)
        {
            List<FormattedString> strArray = new List<FormattedString>();

            string[] stringToFormat = data.Split(' ');
            for (int i = 0; i < stringToFormat.Length; i++)
            {
                strArray.Add(new FormattedString(stringToFormat[i], spriteFont, color));
            }
            return strArray.ToArray();
        }
    }
}
