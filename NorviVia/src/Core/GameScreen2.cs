/*
 * Base class for screens. Subclasses supply LoadContent, Update and Draw, and get a dictionary
 * from controller buttons to callbacks plus a set of fixed layout rectangles. Every rectangle
 * assumes a 1280 by 720 screen and is built from constants, not from the graphics device, so it
 * stays the same at any real resolution. Each getter returns a new Rectangle on every read.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using NorviVia.Input;

namespace NorviVia.Core
{
    public abstract class GameScreen2 : IScreen
    {
        /// <summary>
        /// Holds the dictionary passed to the constructor, not a copy, so later changes made by the
        /// caller are seen here.
        /// </summary>
        protected Dictionary<Buttons, ActionAndArguments> callbackActions;

        public abstract void LoadContent(Game parent);

        public abstract void Update(InputManager input);

        public abstract void Draw(SpriteBatch spriteBatch);

        // full screen
        public static Rectangle FullScreenRectangle
        {
            get
            {
                return new Rectangle(0, 0, 1280, 720);
            }
        }

        // split screen vertically
        public static Rectangle TwoWaySplitScreenRectangleLeft
        {
            get
            {
                return new Rectangle(0, 0, 640, 720);
            }
        }

        public static Rectangle TwoWaySplitScreenRectangleRight
        {
            get
            {
                return new Rectangle(640, 0, 640, 720);
            }
        }

        // split screen horizontally
        public static Rectangle TwoWaySplitScreenRectangleTop
        {
            get
            {
                return new Rectangle(0, 0, 1280, 360);
            }
        }

        public static Rectangle TwoWaySplitScreenRectangleBottom
        {
            get
            {
                return new Rectangle(0, 360, 1280, 360);
            }
        }

        // split screen four ways
        public static Rectangle FourWaySplitScreenRectangleTopLeft
        {
            get
            {
                return new Rectangle(0, 0, 640, 360);
            }
        }

        public static Rectangle FourWaySplitScreenRectangleTopRight
        {
            get
            {
                return new Rectangle(640, 0, 640, 360);
            }
        }

        public static Rectangle FourWaySplitScreenRectangleBottomLeft
        {
            get
            {
                return new Rectangle(0, 360, 640, 360);
            }
        }

        public static Rectangle FourWaySplitScreenRectangleBottomRight
        {
            get
            {
                return new Rectangle(640, 360, 640, 360);
            }
        }

        // title safe area (no corners on tv)
        public static Rectangle TitleSafeRectangle
        {
            get
            {
                // The title-safe area is inset by ten percent on each side: 1280 times 0.1 is 128
                // and 720 times 0.1 is 72, leaving 1024 by 576.
                return new Rectangle(128, 72, 1024, 576);
            }
        }

        // corners of the split screen's title safe areas
        public static Rectangle TitleSafeRectangleSplitLeft
        {
            get
            {
                // Each half runs from the outer title-safe edge to the centre line at x 640, with
                // no inset at the split. The left half covers 128 to 640 and the right half 640 to
                // 1152.
                return new Rectangle(128, 72, 512, 576);
            }
        }

        public static Rectangle TitleSafeRectangleSplitRight
        {
            get
            {
                return new Rectangle(640, 72, 512, 576);
            }
        }

        public static Rectangle QuarterScreenRectangleCenter
        {
            get
            {
                // Half the screen's width and height, centred, which works out to (320, 180, 640,
                // 360).
                return new Rectangle(
                    FullScreenRectangle.Width  / 4,
                    FullScreenRectangle.Height / 4,
                    FullScreenRectangle.Width  / 2,
                    FullScreenRectangle.Height / 2);
            }
        }

        public GameScreen2(Dictionary<Buttons, ActionAndArguments> callbackActions)
        {
            this.callbackActions = callbackActions;
        }
    }
}
