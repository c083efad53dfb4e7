using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Core;
using NorviVia.Text.SpecialCharacters;

namespace NorviVia.Text
{
    /// <summary>
    /// Represents a line of a box containing IDrawableRGS objects. These objects are often meant to be text.
    /// </summary>
    /// <typeparam name="T">A datatype that implements IDrawableRGS</typeparam>
    public class Line<T> where T : IDrawableRGS
    {
        /// <summary>
        /// The words are kept in left-to-right order; UpdatePositions places each one directly
        /// after the previous.
        /// </summary>
        private List<Word<T>> words;
        private HorizontalJustify jState;
        private Box<T> owner;

        /// <summary>
        /// Gets or sets the justification of the line
        /// </summary>
        public HorizontalJustify JState
        {
            get
            {
                return jState;
            }
            set
            {
                // Mixed describes a box whose lines differ, so it is not a valid value for a
                // single line.
                if (value == HorizontalJustify.Mixed)
                {
                    throw new InvalidOperationException("JState Mixed cannot be explicity set");
                }

                jState = value;
                if (value == HorizontalJustify.Left)
                {
                    LeftJustify();
                }
                else if (value == HorizontalJustify.Right)
                {
                    RightJustify();
                }
                else
                {
                    Center();
                }
            }
        }

        /// <summary>
        /// Gets the list of words of which this line is composed
        /// </summary>
        public List<Word<T>> Words
        {
            get
            {
                return words;
            }
        }

        public Word<T> LastWord
        {
            get
            {
                if (words.Count > 0)
                {
                    return words[words.Count - 1];
                }
                else
                {
                    throw new InvalidOperationException("Line is Empty");
                }
            }
        }

        public Word<T> LastNonBreakWord
        {
            get
            {
                if (words.Count > 0)
                {
                    // A line that ends in a break has the break as its last word; the word before
                    // it, or on the previous line when the break stands alone, is the last one
                    // with text.
                    if (words[words.Count - 1].Item.GetType() == typeof(LineBreak))
                        if (words.Count > 1)
                        {
                            return words[words.Count - 2];
                        }
                        else
                        {
                            return owner.PreviousTo(this).LastNonBreakWord;
                        }
                    else
                    {
                        return words[words.Count - 1];
                    }
                }
                else
                {
                    throw new InvalidOperationException("Line is Empty");
                }

            }
        }

        /// <summary>
        /// Gets the number of words that fall on this line.
        /// </summary>
        public int WordCount
        {
            get
            {
                return words.Count;
            }
        }

        /// <summary>
        /// Gets the width of the line.
        /// </summary>
        public float Width
        {
            get
            {
                float w = 0;
                for (int i = 0; i < words.Count; i++)
                {
                    w += words[i].Width;
                }
                return w;
            }
        }

        /// <summary>
        /// Gets the height of the tallest word in the line.
        /// </summary>
        public float Height
        {
            get
            {
                float h = 0;
                for (int i = 0; i < words.Count; i++)
                {
                    if (words[i].Height > h)
                    {
                        h = words[i].Height;
                    }
                }
                return h;
            }
        }

        /// <summary>
        /// Gets or sets the upper left corner of the line.
        /// </summary>
        public Vector2 Position
        {
            get
            {
                if (WordCount == 0)
                {
                    throw new InvalidOperationException("This line is empty");
                }
                return words[0].Position;
            }
            set
            {
                // Setting the position of an empty line does nothing.
                if (WordCount > 0)
                {
                    UpdatePositions(value);
                    // The new Y is kept, but centred and right-justified lines work out their X
                    // again from the box, so only left-justified lines keep the given X.
                    if (jState == HorizontalJustify.Center)
                    {
                        Center();
                    }
                    else if (jState == HorizontalJustify.Right)
                    {
                        RightJustify();
                    }
                }
            }
        }

        /// <summary>
        /// Gets whether the line has a line break
        /// </summary>
        public bool HasLineFeed
        {
            get
            {
                for (int i = 0; i < words.Count; i++)
                {
                    if (words[i].Item is LineBreak)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Instantiates a new Line from a Box Owner using the owner's justification state. This method should never be called by the developer.
        /// </summary>
        /// <param name="owner"></param>
        public Line(Box<T> owner) : this(owner, owner.HorizontalJState)
        {
        }

        public Line(Box<T> owner, HorizontalJustify jState)
        {
            this.owner = owner;
            words = new List<Word<T>>();
            // A line cannot be Mixed, so a Mixed owner gives its lines left justification.
            if (jState == HorizontalJustify.Mixed)
            {
                this.jState = HorizontalJustify.Left;
            }
            else
            {
                this.jState = jState;
            }
        }

        /// <summary>
        /// Appends an item to the end of the line.
        /// </summary>
        /// <param name="item"></param>
        public void Append(T item)
        {
            // The item is rejected when the line's width plus the new item would be wider than the
            // box, so the caller has to start a new line.
            if (Width + item.Width > owner.Rectangle.Width)
            {
                throw new InvalidOperationException("Item will not fit on this line");
            }


            if (words.Count > 0)
            {
                item.Position = new Vector2(LastWord.Position.X + LastWord.Width, Position.Y);
            }
            else
            {
                // The first word sits below the box's current content, using the owner's Height as
                // the Y offset.
                item.Position = new Vector2(owner.Rectangle.X, owner.Rectangle.Y + owner.Height);
            }

            words.Add(new Word<T>(item));

            if (jState == HorizontalJustify.Center)
            {
                Center();
            }
            else if (jState == HorizontalJustify.Right)
            {
                RightJustify();
            }
            else if (jState == HorizontalJustify.Left)
            {
                LeftJustify();
            }
        }

        /// <summary>
        /// Draws the line with the given spritebatch
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < words.Count; i++)
            {
                words[i].Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Returns all the items within the line as a List.
        /// </summary>
        /// <returns></returns>
        public List<T> GetDataAsList()
        {
            List<T> line = new List<T>();
            for (int i = 0; i < words.Count; i++)
            {
                line.Add(words[i].Item);
            }

            return line;
        }

        /// <summary>
        /// Sets the color of the line.
        /// </summary>
        /// <param name="color"></param>
        public void SetRGB(Color color)
        {
            for (int i = 0; i < words.Count; i++)
            {
                words[i].SetRGB(color);
            }
        }

        /// <summary>
        /// Returns a string representation of this line.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string s = "";
            for (int i = 0; i < words.Count; i++)
            {
                s += words[i].ToString();
            }

            return s;
        }

        private void Center()
        {
            if (words.Count > 0)
            {
                // For example, a 100-wide line in a 300-wide box starts 100 in from the box's left
                // edge.
                float X = (owner.Rectangle.Width - Width) / 2f;

                UpdatePositions(new Vector2(owner.Rectangle.X + X, Position.Y));

            }
        }

        private void RightJustify()
        {
            if (words.Count > 0)
            {
                float X = owner.Rectangle.Width - Width;

                UpdatePositions(new Vector2(owner.Rectangle.X + X, Position.Y));
            }
        }

        private void LeftJustify()
        {
            if (words.Count > 0)
            {
                UpdatePositions(new Vector2(owner.Rectangle.X, Position.Y));
            }
        }

        /// <summary>
        /// Updates the position of the items within the Line based on the Line.Position given
        /// </summary>
        /// <param name="value"></param>
        private void UpdatePositions(Vector2 value)
        {
            if (words.Count > 0)
            {
                words[0].Position = value;

                for (int i = 1; i < words.Count; i++)
                {
                    words[i].Position = new Vector2(words[i - 1].Position.X + words[i - 1].Width, value.Y);
                }
            }
        }
    }
}
