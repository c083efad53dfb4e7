/*
 * Lays out drawable items in a rectangle as a list of lines, wrapping an item onto a new line when
 * it would reach the box width and opening a new line after each LineBreak. Horizontal alignment
 * is held per line, while vertical alignment is applied here by restacking line positions.
 * Appends, inserts and rectangle changes end in ReJustify, which also switches scissor clipping on
 * when content is taller than the box. A width change rebuilds the layout through ReWrap, which
 * re-appends every item. The constructor, Clear and ReWrap always leave at least one line, which
 * the Rectangle setter and LastLine rely on.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Core;
using NorviVia.Text.SpecialCharacters;

namespace NorviVia.Text
{
    public class Box<T> where T : IDrawableRGS
    {
        protected Rectangle box;
        protected List<Line<T>> lines;

        HorizontalJustify hJState;
        /// <summary>
        /// The getter reads the lines, not the field: it returns Mixed as soon as any line differs
        /// from the first. So centering one line of a Left box through CenterLines reports Mixed
        /// while hJState stays Left. Setting the property pushes the value to every line.
        /// </summary>
        public HorizontalJustify HorizontalJState
        {
            get
            {
                if (lines.Count > 0)
                {
                    HorizontalJustify state = lines[0].JState;
                    for (int i = 0; i < lines.Count; i++)
                        if (lines[i].JState != state) state = HorizontalJustify.Mixed;
                    return state;
                }
                else return hJState;
            }
            set
            {
                if (value == HorizontalJustify.Mixed) throw new InvalidOperationException("JState Mixed cannot be explicity set");
                else hJState = value;

                if (value == HorizontalJustify.Center) CenterH();
                else if (value == HorizontalJustify.Left) LeftJustify();
                else if (value == HorizontalJustify.Right) RightJustify();
            }
        }

        /// <summary>
        /// None means no vertical alignment; scrolling sets it so ReJustify leaves scrolled lines
        /// where they are.
        /// </summary>
        VerticalJustify vJState;
        public VerticalJustify VerticalJState
        {
            get { return vJState; }
            set
            {
                if (value == VerticalJustify.None) throw new InvalidOperationException("JState None cannot be explicity set");
                else vJState = value;

                // Only None is rejected, so every value other than Center and Top falls through to
                // BottomJustify.
                if (value == VerticalJustify.Center) CenterV();
                else if (value == VerticalJustify.Top) TopJustify();
                else BottomJustify();
            }
        }

        public List<Line<T>> Lines { get { return lines; } }
        public int LineCount { get { return lines.Count; } }
        public int WordCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < lines.Count; i++)
                    count += lines[i].WordCount;
                return count;
            }
        }

        public Line<T> LastLine { get { return lines[lines.Count - 1]; } }
        public Word<T> LastWord { get { return LastLine.LastWord; } }

        public float Height
        {
            get
            {
                float height = 0;
                for (int i = 0; i < lines.Count; i++)
                    height += lines[i].Height;
                return height;
            }
        }
        public float MaxLineWidth
        {
            get
            {
                float maxWidth = 0;
                for (int i = 0; i < lines.Count; i++)
                    if (lines[i].Width > maxWidth) maxWidth = lines[i].Width;
                return maxWidth;
            }
        }
        /// <summary>
        /// The setter keeps the edge matching the alignment fixed. For a box at X 100 and width 200
        /// set to 150, Right moves X to 150, keeping the right edge at 300. Center moves X to 125,
        /// keeping the middle at 200.
        /// </summary>
        public int BoxWidth
        {
            get { return box.Width; }
            set
            {
                int distRightToWord;
                // This uses the stored field rather than the derived getter, so it anchors on the
                // last value set even if single lines were changed.
                if (hJState == HorizontalJustify.Right)
                {
                    distRightToWord = this.box.Width - value;
                    Rectangle = new Rectangle(box.X + distRightToWord, box.Y, value, box.Height);
                }
                else if (hJState == HorizontalJustify.Center)
                {
                    distRightToWord = this.box.Width - value;
                    Rectangle = new Rectangle(box.X + distRightToWord / 2, box.Y, value, box.Height);
                }
                else Rectangle = new Rectangle(box.X, box.Y, value, box.Height);
            }
        }
        /// <summary>
        /// Boundaries of the Box
        /// </summary>
        public Rectangle Rectangle
        {
            get { return box; }
            set
            {
                // Only a width change re-wraps; a pure move keeps the existing line breaks.
                bool reWrap = (value.Width != box.Width);

                box = value;
                // Nothing is repositioned while the first line has no words. Otherwise lines are
                // stacked from the box's top-left, and ReJustify then applies the vertical
                // alignment.
                if (lines[0].WordCount > 0)
                {
                    for (int i = 0; i < lines.Count; i++)
                        if (lines[i].WordCount > 0) lines[i].Position = new Vector2(box.X, box.Y + LineRelativeY(i));

                    if (reWrap) ReWrap();
                    ReJustify();
                }
            }
        }
        /// <summary>
        /// X, Y coordinates of the first word
        /// </summary>
        public Vector2 Position
        {
            get { return new Vector2(box.X, box.Y); }
            // Coordinates are truncated to int, so fractional parts are dropped.
            set { Rectangle = new Rectangle((int)value.X, (int)value.Y, box.Width, box.Height); }
        }

        GraphicsDevice device;
        bool useScissorRectangle;

        RasterizerState scissorRasterizer;

        public Box(Rectangle rectangle, GraphicsDevice device)
        {
            this.device = device;

            lines = new List<Line<T>>();

            // Starts with one empty line so appends always have a target.
            lines.Add(new Line<T>(this));
            box = rectangle;

            // Built once and reused by Draw whenever content overflows the box.
            scissorRasterizer = new RasterizerState();
            scissorRasterizer.ScissorTestEnable = true;
        }

        public void Append(T data)
        {
            // Appends to the current last line, so wrapping continues from wherever the previous
            // item ended.
            Append(data, (lines.Count - 1));
        }

        public void Append(T[] data)
        {
            // lines.Count - 1 is re-read for each item, so after a wrap the following items go to
            // the newly added line.
            for (int i = 0; i < data.Length; i++)
                Append(data[i], (lines.Count - 1));
        }

        public void Append(T[] data, int lineNumber)
        {
            // The line number stays fixed for every item, unlike the overload above.
            for (int i = 0; i < data.Length; i++)
                Append(data[i], lineNumber);
        }

        public void Append(T data, int lineNumber)
        {
            if (lineNumber < lines.Count && lineNumber >= 0)
            {
                // An exact type test. A LineBreak stays on the line it ends, and a new line
                // follows with hJState, or the Line default when hJState is Mixed.
                if (data.GetType() == typeof(LineBreak))
                {
                    lines[lineNumber].Append(data);
                    if (hJState != HorizontalJustify.Mixed) InsertAfter(lineNumber, new Line<T>(this, hJState));
                    else InsertAfter(lineNumber);
                }
                else
                {
                    if (lines[lineNumber].Width + data.Width < box.Width) lines[lineNumber].Append(data);
                    else
                    {
                        // The new line copies the alignment of the line it splits from.
                        InsertAfter(lineNumber, new Line<T>(this, lines[lineNumber].JState));
                        lines[lineNumber + 1].Append(data);
                    }
                }
            }
            else throw new ArgumentOutOfRangeException("Invalid line number");

            // Runs after every append, so vertical alignment and the clipping flag follow each
            // added item.
            ReJustify();
        }

        public void Center()
        {
            HorizontalJState = HorizontalJustify.Center;
            VerticalJState = VerticalJustify.Center;
        }

        /// <exception cref="System.ArgumentOutOfRangeException">Invalid line number</exception>
        public void CenterLines(List<int> linesToCenter)
        {
            for (int i = 0; i < linesToCenter.Count; i++)
            {
                // Indices are checked one at a time, so lines before an invalid index are already
                // centered when it throws; hJState is not changed.
                if (linesToCenter[i] < 0 || linesToCenter[i] > lines.Count - 1) throw new ArgumentOutOfRangeException("Invalid line number");
                lines[linesToCenter[i]].JState = HorizontalJustify.Center;
            }
        }

        public void Clear()
        {
            // Drops all lines and clipping but keeps the rectangle and the vertical alignment.
            lines = new List<Line<T>>();
            lines.Add(new Line<T>(this));
            useScissorRectangle = false;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (useScissorRectangle)
            {
                // Clipping needs its own rasterizer state, so the caller's batch is ended and
                // restarted. The caller must have begun it, and afterwards it is begun again with
                // default settings, not the caller's.
                spriteBatch.End();
                device.ScissorRectangle = box;
                spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, scissorRasterizer);
            }
            for (int i = 0; i < lines.Count; i++) lines[i].Draw(spriteBatch);
            if (useScissorRectangle)
            {
                spriteBatch.End();
                spriteBatch.Begin();
            }
        }

        public List<T> GetDataAsList()
        {
            List<T> toReturn = new List<T>();
            for (int i = 0; i < lines.Count; i++)
                toReturn.AddRange(lines[i].GetDataAsList());
            return toReturn;
        }

        public void InsertAfter(int index) { InsertAfter(index, new Line<T>(this)); }
        public void InsertAfter(int index, Line<T> newLine)
        {
            lines.Insert(index + 1, newLine);
            ReJustify();
        }

        public void Move(Vector2 moveAmount)
        {
            Rectangle = new Rectangle((int)(box.X + moveAmount.X), (int)(box.Y + moveAmount.Y), box.Width, box.Height);
        }

        /// <exception cref="System.InvalidOperationException">First line in Box</exception>
        public Line<T> PreviousTo(Line<T> line)
        {
            int index = lines.IndexOf(line);
            // IndexOf gives -1 for a line not in this box, which also reaches the exception.
            if (index > 0) return lines[index - 1];
            else throw new InvalidOperationException("First line specified");
        }

        public void ScrollUp() { ScrollUp(1, false); }
        public void ScrollUp(int amount) { ScrollUp(amount, false); }
        public void ScrollUp(int amount, bool ignoreBoundary)
        {
            if (WordCount > 0)
            {
                // Scrolls only while the first word of the first non-empty line is above the box
                // top, meaning content is hidden above. WordCount > 0 guarantees Find returns a
                // line, and adding to Y moves the text down.
                if (ignoreBoundary || lines.Find(line => line.WordCount > 0).Words[0].Position.Y < box.Y)
                {
                    // Clearing the vertical alignment stops later ReJustify calls from snapping
                    // the text back.
                    vJState = VerticalJustify.None;
                    for (int i = 0; i < lines.Count; i++)
                        if (lines[i].WordCount > 0) lines[i].Position = new Vector2(lines[i].Position.X, lines[i].Position.Y + amount);
                }
            }
        }
        public void ScrollDown() { ScrollDown(1, false); }
        public void ScrollDown(int amount) { ScrollDown(amount, false); }
        public void ScrollDown(int amount, bool ignoreBoundary)
        {
            if (WordCount > 0)
            {
                // Moves text up only while the last line's bottom would still be below the box
                // bottom after the move.
                if (ignoreBoundary || LastLine.Position.Y + LastLine.Height - amount > box.Y + box.Height)
                {
                    vJState = VerticalJustify.None;
                    for (int i = 0; i < lines.Count; i++)
                        if (lines[i].WordCount > 0) lines[i].Position = new Vector2(lines[i].Position.X, lines[i].Position.Y - amount);
                }
            }
        }

        public void SetRGB(Color color)
        {
            for (int i = 0; i < lines.Count; i++)
                lines[i].SetRGB(color);
        }

        public override string ToString()
        {
            string toReturn = "";

            for (int i = 0; i < lines.Count; i++)
                toReturn += lines[i].ToString();
            return toReturn;
        }

        public void TrimExcess()
        {
            // Shrinks the box to its content, rounding by adding 0.5 and truncating, so a widest
            // line of 120.6 gives width 121. It writes the field directly, so no re-wrap,
            // re-justify or clipping update follows.
            if (lines[0].Words.Count > 0)
            {
                box.X = (int)LeftMostXPosition();
                box.Y = (int)lines[0].Position.Y;
                box.Width = (int)(MaxLineWidth + 0.5f);
                box.Height = (int)(Height + 0.5f);
            }
            else throw new InvalidOperationException("No content");
        }

        private void BottomJustify()
        {
            // This goes negative when content overflows, pushing the first line above the box top.
            // A box 100 high with 60 of lines shifts each line down 40. Empty lines keep their
            // position but their heights still count in LineRelativeY.
            float extraHeight = (box.Height - Height);
            for (int i = 0; i < lines.Count; i++)
                if (lines[i].WordCount > 0) lines[i].Position = new Vector2(lines[i].Position.X, box.Y + LineRelativeY(i) + extraHeight);
        }

        private void CenterH()
        {
            for (int i = 0; i < lines.Count; i++)
                lines[i].JState = HorizontalJustify.Center;
        }

        private void CenterV()
        {
            // This is half the spare height: a box 100 high with 60 of lines offsets each line by
            // 20.
            float extraHeight = (box.Height - Height) / 2;
            for (int i = 0; i < lines.Count; i++)
                if (lines[i].WordCount > 0) lines[i].Position = new Vector2(lines[i].Position.X, box.Y + LineRelativeY(i) + extraHeight);
        }

        private void LeftJustify()
        {
            for (int i = 0; i < lines.Count; i++)
                lines[i].JState = HorizontalJustify.Left;
        }

        private float LeftMostXPosition()
        {
            // Empty lines take part too, with whatever position they hold.
            float leftMostXPos = lines[0].Position.X;
            for (int i = 1; i < lines.Count; i++)
                if (lines[i].Position.X < leftMostXPos) leftMostXPos = lines[i].Position.X;
            return leftMostXPos;
        }

        private void ReJustify()
        {
            // None, set by scrolling, leaves positions untouched.
            if (vJState == VerticalJustify.Center) CenterV();
            else if (vJState == VerticalJustify.Bottom) BottomJustify();
            else if (vJState == VerticalJustify.Top) TopJustify();

            // Clipping is on only while the stacked lines are taller than the box.
            useScissorRectangle = (Height > box.Height);
        }

        private void ReWrap()
        {
            // Consecutive lines sharing an alignment merge into one run, so lines Left, Left,
            // Center give two runs. Each run is re-appended from a fresh line, so its items
            // re-wrap against the new width.
            List<List<T>> allData = new List<List<T>>();
            List<HorizontalJustify> jStates = new List<HorizontalJustify>();

            allData.Add(new List<T>());
            if (lines.Count > 0)
            {
                allData[0].AddRange(lines[0].GetDataAsList());
                jStates.Add(lines[0].JState);

                if (lines.Count > 1)
                {
                    for (int i = 1; i < lines.Count; i++)
                    {
                        if (lines[i - 1].JState != lines[i].JState)
                        {
                            allData.Add(new List<T>());
                            jStates.Add(lines[i].JState);
                        }
                        allData[allData.Count - 1].AddRange(lines[i].GetDataAsList());
                    }
                }
            }

            // The list is replaced before re-appending, and Append spreads each run over as many
            // lines as the width needs.
            lines = new List<Line<T>>();
            for (int i = 0; i < allData.Count; i++)
            {
                lines.Add(new Line<T>(this, jStates[i]));
                for (int k = 0; k < allData[i].Count; k++)
                    Append(allData[i][k]);
            }

            useScissorRectangle = (Height > box.Height);
        }

        private void RightJustify()
        {
            for (int i = 0; i < lines.Count; i++)
                lines[i].JState = HorizontalJustify.Right;
        }

        private void TopJustify()
        {
            for (int i = 0; i < lines.Count; i++)
                if (lines[i].WordCount > 0) lines[i].Position = new Vector2(lines[i].Position.X, box.Y + LineRelativeY(i));
        }

        private float LineRelativeY(int lineNumber)
        {
            float relativeYPos = 0;
            // Throws for an index outside the list.
            if (lineNumber < 0 || lineNumber > lines.Count - 1) throw new ArgumentOutOfRangeException("Invalid Line Number");

            for (int i = 0; i < lineNumber; i++)
                relativeYPos += lines[i].Height;
            return relativeYPos;
        }
    }
}
