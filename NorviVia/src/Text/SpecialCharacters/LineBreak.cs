using NorviVia.Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorviVia.Text.SpecialCharacters
{
    /// <summary>
    /// Represents a line break.
    /// </summary>
    public sealed class LineBreak : IFadeable
    {
        private float height;
        private bool isFadeIn;

        /// <summary>
        /// Does Nothing
        /// </summary>
        public Vector2 Position
        {
            // Position, Color and PositionCenter are fixed values; only Height carries meaning, so
            // a line break takes vertical space but no width.
            get { return default(Vector2); }
            set { }
        }

        /// <summary>
        /// Does Nothing.
        /// </summary>
        public Color Color
        {
            get { return Color.Transparent; }
            set { }
        }

        /// <summary>
        /// Returns <c>0</c> to prevent being used.
        /// </summary>
        public float Width
        {
            get { return 0f; }
        }

        /// <summary>
        /// Returns the height of a line.
        /// </summary>
        public float Height
        {
            get { return height; }
        }

        /// <summary>
        /// Returns whether the last fade was fade in
        /// </summary>
        public bool IsFadeInComplete
        {
            // The fade flags simply mirror isFadeIn with no alpha to step, so a fade completes the
            // moment it is requested and waiting on a line break never stalls.
            get { return isFadeIn; }
        }

        /// <summary>
        /// Returns whether the last fade was a fade out
        /// </summary>
        public bool IsFadeOutComplete
        {
            get { return !isFadeIn; }
        }

        /// <summary>
        /// Get or Sets whether to fade in
        /// </summary>
        public bool IsFadeIn
        {
            get { return isFadeIn; }
            set { isFadeIn = value; }
        }

        /// <summary>
        /// Returns the center position of the <c>LineBreak</c>.
        /// </summary>
        public Vector2 PositionCenter
        {
            get { return default(Vector2); }
        }

        /// <summary>
        /// Creates an instance of <c>LineBreak</c> with the given height.
        /// </summary>
        public LineBreak(float height)
        {
            this.height = height;
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            
        }

        /// <summary>
        /// Sets <c>IsFadeIn</c> to <c>true</c>.
        /// </summary>
        public void FadeIn()
        {
            isFadeIn = true;
        }

        /// <summary>
        /// Sets <c>IsFadeIn</c> to <c>true</c>.
        /// </summary>
        public void FadeIn(FadeSpeed speed)
        {
            // The speed is ignored because there is nothing to animate.
            isFadeIn = true;
        }

        /// <summary>
        /// Sets <c>IsFadeIn</c> to <c>false</c>.
        /// </summary>
        public void FadeOut()
        {
            isFadeIn = false;
        }

        /// <summary>
        /// Sets <c>IsFadeIn</c> to <c>false</c>.
        /// </summary>
        public void FadeOut(FadeSpeed speed)
        {
            isFadeIn = false;
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void Flicker()
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void Move(Vector2 amount)
        {
        }
    }
}
