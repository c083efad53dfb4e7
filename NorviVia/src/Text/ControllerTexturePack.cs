/*
 * Loads the controller button images from content into static fields, so any code can read them
 * once one instance has been built. The fields stay null before that, and building another
 * instance loads every image again and overwrites each field.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorviVia.Text
{
    /// <summary>
    /// Utility class that is used to load all the controller images.
    /// </summary>
    public class ControllerTexturePack
    {
        /// <summary>
        /// Static fields shared by every caller; only the constructor assigns them, though being
        /// public, anything can replace them.
        /// </summary>
        public static Texture2D ButtonA;
        public static Texture2D ButtonB;
        public static Texture2D ButtonX;
        public static Texture2D ButtonY;

        public static Texture2D ButtonBack;
        public static Texture2D ButtonDPad;

        public static Texture2D ButtonLeftShoulder;
        public static Texture2D ButtonRightShoulder;

        public static Texture2D ButtonLeftThumbstick;
        public static Texture2D ButtonRightThumbstick;

        public static Texture2D ButtonStart;

        public static Texture2D ButtonLeftTrigger;
        public static Texture2D ButtonRightTrigger;

        public static Texture2D ButtonLeftThumbstickWithY;
        public static Texture2D ButtonLeftThumbstickWithUp;
        public static Texture2D ButtonLeftThumbstickWithDown;

        /// <summary>
        /// The images load in the order written, so if ContentManager.Load throws on one asset, the
        /// fields before it are already set and the ones after keep their earlier values.
        /// </summary>
        public ControllerTexturePack(ContentManager contentManager)
        {
            ButtonA = contentManager.Load<Texture2D>(@"Text\Controllers\xBoxControllerButtonA");
            ButtonB = contentManager.Load<Texture2D>(@"Text\Controllers\xBoxControllerButtonB");
            ButtonX = contentManager.Load<Texture2D>(@"Text\Controllers\xBoxControllerButtonX");
            ButtonY = contentManager.Load<Texture2D>(@"Text\Controllers\xBoxControllerButtonY");

            ButtonBack = contentManager.Load<Texture2D>(@"Text\Controllers\xBoxControllerBack");
            ButtonDPad = contentManager.Load<Texture2D>(@"Text\Controllers\xBoxControllerDPad");

            ButtonLeftShoulder = contentManager.Load<Texture2D>(@"Text\Controllers\xBoxControllerLeftShoulder");
            ButtonRightShoulder = contentManager.Load<Texture2D>(@"Text\Controllers\xBoxControllerRightShoulder");

            ButtonLeftThumbstick = contentManager.Load<Texture2D>(@"Text\Controllers\xBoxControllerLeftThumbstick");
            ButtonRightThumbstick = contentManager.Load<Texture2D>(@"Text\Controllers\xBoxControllerRightThumbstick");

            ButtonStart = contentManager.Load<Texture2D>(@"Text\Controllers\xBoxControllerStart");

            ButtonLeftTrigger = contentManager.Load<Texture2D>(@"Text\Controllers\xBoxControllerLeftTrigger");
            ButtonRightTrigger = contentManager.Load<Texture2D>(@"Text\Controllers\xBoxControllerRightTrigger");

            // The doubled backslashes here give the same kind of path as the verbatim @ strings
            // above, and all of these assets sit under Text\Controllers.
            ButtonLeftThumbstickWithUp = contentManager.Load<Texture2D>("Text\\Controllers\\xBoxControllerLeftThumbstickWithUp");
            ButtonLeftThumbstickWithDown = contentManager.Load<Texture2D>("Text\\Controllers\\xBoxControllerLeftThumbstickWithDown");
            ButtonLeftThumbstickWithY = contentManager.Load<Texture2D>("Text\\Controllers\\xBoxControllerLeftThumbstickWithY");

        }
    }
}
