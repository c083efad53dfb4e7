/*
 * Base for screens that load content, update from an InputManager and draw with a SpriteBatch.
 * Each screen reports events back through a CallbackAction given at construction. The class also
 * provides fixed layout rectangles for a 1280x720 screen: the full screen, two-way and four-way
 * splits, and title-safe areas.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using NorviVia.Input;
using NorviVia.Core;

namespace NorviVia.Core
{
    /// <summary>
    /// Screen class to draw and update
    /// </summary>
    public abstract class GameScreen : IScreen
    {
        /// <summary>
        /// Subclasses call this with a string message; for example, PresentsScreen sends "Skip" and
        /// "PresentsComplete".
        /// </summary>
        protected CallbackAction callbackAction;
        public abstract void LoadContent(Game parent);
        public abstract void Update(InputManager input);
        public abstract void Draw(SpriteBatch spriteBatch);

        public static Rectangle FullScreenRectangle { get { return new Rectangle(0, 0, 1280, 720); } }
        public static Rectangle TwoWaySplitScreenRectangleLeft { get { return new Rectangle(0, 0, 640, 720); } }
        public static Rectangle TwoWaySplitScreenRectangleRight { get { return new Rectangle(640, 0, 640, 720); } }
        public static Rectangle TwoWaySplitScreenRectangleTop { get { return new Rectangle(0, 0, 1280, 360); } }
        public static Rectangle TwoWaySplitScreenRectangleBottom { get { return new Rectangle(0, 360, 1280, 360); } }
        public static Rectangle FourWaySplitScreenRectangleTopLeft { get { return new Rectangle(0, 0, 640, 360); } }
        public static Rectangle FourWaySplitScreenRectangleTopRight { get { return new Rectangle(640, 0, 640, 360); } }
        public static Rectangle FourWaySplitScreenRectangleBottomLeft { get { return new Rectangle(0, 360, 640, 360); } }
        public static Rectangle FourWaySplitScreenRectangleBottomRight { get { return new Rectangle(640, 360, 640, 360); } }
        /// <summary>
        /// The title-safe areas are inset by 10% on each side: 128 is a tenth of 1280 and 72 a
        /// tenth of 720, which leaves 1024x576.
        /// </summary>
        public static Rectangle TitleSafeRectangle { get { return new Rectangle(128, 72, 1024, 576); } }
        public static Rectangle TitleSafeRectangleSplitLeft { get { return new Rectangle(128, 72, 512, 576); } }
        /// <summary>
        /// The two halves of the title-safe area meet at x 640, the screen's vertical midline.
        /// </summary>
        public static Rectangle TitleSafeRectangleSplitRight { get { return new Rectangle(640, 72, 512, 576); } }
        /// <summary>
        /// This is derived from the full-screen size: (320, 180, 640, 360), half the width and half
        /// the height, centered.
        /// </summary>
        public static Rectangle QuarterScreenRectangleCenter { get { return new Rectangle(FullScreenRectangle.Width / 4, FullScreenRectangle.Height / 4, FullScreenRectangle.Width / 2, FullScreenRectangle.Height / 2); } }

        public GameScreen(CallbackAction callbackAction)
        {
            this.callbackAction = callbackAction;
        }
    }
}
