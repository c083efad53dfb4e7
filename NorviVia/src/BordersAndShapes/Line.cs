/*
 * Builds a straight line as a list of width-by-width square rectangles placed along the segment,
 * then draws each square with a shared one-pixel white texture tinted with the line's color. Only
 * the GraphicsDevice constructor creates that texture, so it must run before any Line is drawn.
 * The Point and angle overloads convert their input and chain to the Vector2 start-finish
 * constructor.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorviVia.BordersAndShapes
{
    public class Line
    {
        /// <summary>
        /// This texture is shared by all lines and is replaced each time the GraphicsDevice
        /// constructor runs.
        /// </summary>
        private static Texture2D plainPointTexture;
        private List<Rectangle> points = new List<Rectangle>();

        private LineStyle style;
        private Color color;
        private int width;

        public Line(GraphicsDevice device)
        {
            plainPointTexture = new Texture2D(device, 1, 1);
            plainPointTexture.SetData<Color>(new Color[] { Color.White });
        }

        public Line(Vector2 start, Vector2 finish, int width, LineStyle style, Color color)
        {
            this.style = style;
            this.color = color;
            this.width = width;
            Vector2 lineTraveller = finish - start;
            // The length is truncated to whole pixels, and the square count is dist / width in
            // integer division. A width of zero throws DivideByZeroException, and a line shorter
            // than one width gets no squares.
            int dist = (int)lineTraveller.Length();
            lineTraveller.Normalize();
            if (style == LineStyle.Solid)
            {
                // Squares sit edge to edge: with dist 100 and width 4, 25 squares start at offsets
                // 0, 4, ..., 96 along the direction.
                for (int i = 0; i < dist / width; i++)
                {
                    Vector2 point = start + lineTraveller * i * width;
                    points.Add(new Rectangle((int)point.X, (int)point.Y, width, width));
                }
            }
            else if (style == LineStyle.Dotted)
            {
                // Stepping by 3 keeps every third slot: out of 25 slots, squares go at slots 0, 3,
                // ..., 24, which is 9 squares with two-square gaps between them.
                for (int i = 0; i < dist / width; i+=3)
                {
                    Vector2 point = start + lineTraveller * i * width;
                    points.Add(new Rectangle((int)point.X, (int)point.Y, width, width));
                }
            }
        }

        public Line(Point start, Point finish, int width, LineStyle style, Color color)
            :this(new Vector2(start.X, start.Y), new Vector2(finish.X, finish.Y), width, style, color)
        {
        }

        /// <summary>
        /// The end point is UnitY transformed by the negated rotation matrix. At angle 0 this gives
        /// (0, -1), so a length of 50 from (100, 100) ends at (100, 50), pointing up the screen.
        /// </summary>
        public Line(Vector2 start, float angle, float length, int width, LineStyle style, Color color)
            : this(start, Vector2.Transform(Vector2.UnitY, -Matrix.CreateRotationZ(angle)) * length + start, width, style, color)
        {
        }
        public Line(Point start, float angle, float length, int width, LineStyle style, Color color)
            : this(new Vector2(start.X, start.Y), angle, length, width, style, color)
        {
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < points.Count; i++)
            {
                spriteBatch.Draw(plainPointTexture, points[i],
                    null, color, 0, new Vector2(.25f, .25f),
                    SpriteEffects.None, 0);
            }
        }
    }
}
