using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Core;

namespace NorviVia.Text
{
    /// <summary>
    /// Represents a word, composed of character, allows for lots of tweaking of
    /// the individual characters
    /// </summary>
    /// <typeparam name="T">Type of character</typeparam>
    public class Word<T> where T : IDrawableRGS
    {
        /// <summary>
        /// Characters that make up the word
        /// </summary> 
        private T[] characters;

        /// <summary>
        /// The word itself - if T doesn't implement ISplittable this will simply be
        /// an array of 1 Chracter
        /// </summary>
        private T word;

        /// <summary>
        /// Height of the Word
        /// </summary>
        public float Height
        {
            get
            {
                // The height of a word is taken from its first character only, so mixed fonts
                // inside a word are not accounted for.
                if (characters.Length > 0)
                    return characters[0].Height;
                else
                    return 0;
            }
        }

        /// <summary>
        /// The position of the Word in teh world - this sets the first characters position,
        /// the rest are offset accordingly
        /// </summary>
        public Vector2 Position
        {
            get
            {
                // An empty word has no position; reading it throws, but setting it does nothing.
                if (characters.Length > 0)
                    return characters[0].Position;
                else
                    throw new InvalidOperationException("No word");
            }
            set
            {
                UpdatePositions(value);
            }
        }

        /// <summary>
        /// The true width of the word
        /// </summary>
        public float Width
        {
            get 
            {
                float width = 0;
                for (int i = 0; i < characters.Length; i++)
                {
                    width += characters[i].Width;
                }
                return width; 
            }
        }

        /// <summary>
        /// The word
        /// </summary>
        public T Item
        {
            get { return word; }
        }

        /// <summary>
        /// The characters making up the word
        /// </summary>
        public T[] Characters
        {
            get { return characters; }
        }

        /// <summary>
        /// The last character in the word
        /// </summary>
        public T LastCharacter
        {
            // Throws IndexOutOfRangeException on a word with no characters.
            get { return characters[characters.Length - 1]; }
        }

        /// <summary>
        /// Creates the word, splitting it into each character
        /// </summary>
        /// <param name="word">The word to split</param>
        public Word(T word)
        {
            // A splittable word is broken into separate character objects; any other value becomes
            // a single-element array holding the word itself.
            if (word is ISplittable<T>)
            {
                ISplittable<T> sp = (ISplittable<T>)word;
                characters = sp.Split();
            }
            else
            {
                characters = new T[1];
                characters[0] = word;
            }

            this.word = word;
        }

        /// <summary>
        /// Draws all of the Word's characters
        /// </summary>
        /// <param name="spriteBatch">SpriteBatch to draw with</param>
        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < characters.Length; i++)
            {
                characters[i].Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Sets the color of all the characters in the word.  The alpha of the given
        /// color is ignored; to preserve fading(if the character implements IFadeable)
        /// </summary>
        /// <param name="color">The color to change each character to</param>
        /// <remarks>This can be expensive with a lot of characters, try and call this
        /// at change time, if possible.</remarks>
        public void SetRGB(Color color)
        {
            for (int i = 0; i < characters.Length; i++)
            {
                // Keeps each character's own alpha so a fade in progress is not reset; the word
                // gets the alpha left over from the last character.
                color.A = characters[i].Color.A;
                characters[i].Color = color;
            }

            word.Color = color;
        }

        /// <summary>
        /// The word drawn
        /// </summary>
        public override string ToString()
        {
            return word.ToString();
        }

        /// <summary>
        /// This updates all the character positions to flow from one to the next.  This is called
        /// when we change the overall position of the word.  This lets us append characters
        /// to a word, and move the word around to the right different positions.
        /// </summary>
        /// <param name="value">The position of the first character</param>
        private void UpdatePositions(Vector2 value)
        {
            if (characters.Length > 0)
            {
                characters[0].Position = value;
                for (int i = 1; i < characters.Length; i++)
                {
                    // Characters are laid out left to right from the first one's right edge; all
                    // share the new Y, with no line wrapping.
                    characters[i].Position = new Vector2(characters[i - 1].Position.X + characters[i - 1].Width, value.Y);
                }
            }
        }
    }
}
