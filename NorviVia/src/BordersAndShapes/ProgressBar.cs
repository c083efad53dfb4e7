/*
 * Draws one tinted rectangle whose length shows where the current value sits between min and max,
 * and whose color blends from the min color to the max color. Setting Current checks the value,
 * then recomputes both the rectangle and the color. Draw uses these with a one-pixel white texture
 * that each bar creates for itself.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorviVia.BordersAndShapes
{
    public class ProgressBar
    {
        /// <summary>
        /// drawRectangle starts as a copy of the container, and only its Width or Height is changed
        /// afterwards. The bar therefore stays anchored at the container's top-left, and a vertical
        /// bar fills from the top down.
        /// </summary>
        private Rectangle container;
        private Rectangle drawRectangle;
        private Texture2D plainWhite;

        private Color color;

        private float maxValue;
        private float minValue;
        private float currentValue;

        private Orientation orientation;
        private Color maxColor; //colors for a 100% value
        private Color minColor; //colors for a 0% value

        public float Max
        {
            get { return maxValue; }
        }

        public float Min
        {
            get { return minValue; }
        }

        public float Current
        {
            get { return currentValue; }
            // A value outside [min, max] throws and leaves the bar unchanged. The constructor does
            // not apply this check to its current argument.
            set
            {
                if (value >= minValue && value <= maxValue)
                {
                    currentValue = value;
                    setRectangleAndColor();
                }
                else
                    throw new InvalidOperationException("Current value must be between min and max (inclusive)");
            }

        }

        /// <summary>
        /// The argument order is max, then min. These shorter overloads start the bar at max, so it
        /// is full, with Lime as the max color and Red as the min color.
        /// </summary>
        public ProgressBar(GraphicsDevice device, Rectangle container, float max, float min)
            :this(device, container, max, min, max, Orientation.Horizontal, Color.Lime, Color.Red)
        {
        }

        public ProgressBar(GraphicsDevice device, Rectangle container, float max, float min, Orientation orientation)
            : this(device, container, max, min, max, orientation, Color.Lime, Color.Red)
        {
        }

        public ProgressBar(GraphicsDevice device, Rectangle container, float max, float min, float current, Orientation orientation, Color maxColor, Color minColor)
        {
            plainWhite = new Texture2D(device, 1, 1);
            plainWhite.SetData<Color>(new Color[] { Color.White });
            
            this.container = container;
            drawRectangle = container;

            maxValue = max;
            minValue = min;
            currentValue = current;

            this.orientation = orientation;
            this.maxColor = maxColor;
            this.minColor = minColor;

            setRectangleAndColor();
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(plainWhite, drawRectangle, color);
        }
        private void setRectangleAndColor()
        {
            // The fraction runs from min to max, so with min 0 and max 200, a current of 50 gives
            // 0.25 and a quarter-width bar, and a current at min gives an empty bar.
            float val = (currentValue - minValue) / (maxValue - minValue);
           
            if (orientation == Orientation.Horizontal)
                drawRectangle.Width = (int)(container.Width * val);
            else
                drawRectangle.Height = (int)(container.Height * val);
            // Blends the two colors linearly by the fraction. With Lime and Red at 0.25, a quarter
            // of the green and three quarters of the red combine to roughly (191, 64, 0). The
            // three-argument Color constructor makes the result fully opaque.
            Color x = maxColor * val;
            Color y = minColor * (1 - val);
            color = new Color(x.R + y.R, x.G + y.G, x.B + y.B);
        }
    }
}
