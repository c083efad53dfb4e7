/*
 * Loads the grayscale border and pulse-border pieces from the Borders content folder into static
 * Texture2D fields, so the textures can be reached anywhere without a reference to a pack.
 * Building a pack assigns all eleven fields in order, and building another one reloads and
 * overwrites them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NorviVia.BordersAndShapes
{
    public class BorderTexturePack
    {
        /// <summary>
        /// These are static and shared by every instance, and they stay null until a
        /// BorderTexturePack has been constructed.
        /// </summary>
        public static Texture2D BorderVertical;
        public static Texture2D BorderHorizontal;
        public static Texture2D BorderTDown;
        public static Texture2D BorderTLeft;
        public static Texture2D BorderCross;
        public static Texture2D BorderCornerLeftDown;
        public static Texture2D PulseBorderVertical;
        public static Texture2D PulseBorderHorizontal;
        public static Texture2D PulseBorderCornerLeftDown;
        public static Texture2D BorderIBarHorizontal;
        public static Texture2D BorderIBarVertical;

        /// <summary>
        /// Asset names are relative to the ContentManager's root directory. If an asset is missing,
        /// Load throws ContentLoadException: the fields loaded before it keep their new textures
        /// and the later fields are left as they were.
        /// </summary>
        public BorderTexturePack(ContentManager content)
        {
            BorderVertical = content.Load<Texture2D>("Borders\\BorderGrayScaleVertical");
            BorderHorizontal = content.Load<Texture2D>("Borders\\BorderGrayScaleHorizontal");
            BorderTDown = content.Load<Texture2D>("Borders\\BorderGrayScaleTDown");
            BorderTLeft = content.Load<Texture2D>("Borders\\BorderGrayScaleTLeft");
            BorderCross = content.Load<Texture2D>("Borders\\BorderGrayScaleCross");
            BorderCornerLeftDown = content.Load<Texture2D>("Borders\\BorderGrayScaleCornerLeftDown");
            PulseBorderVertical = content.Load<Texture2D>("Borders\\PulseBorderGrayScaleVertical");
            PulseBorderHorizontal = content.Load<Texture2D>("Borders\\PulseBorderGrayScaleHorizontal");
            PulseBorderCornerLeftDown = content.Load<Texture2D>("Borders\\PulseBorderGrayScaleCornerLeftDown");
            BorderIBarHorizontal = content.Load<Texture2D>("Borders\\BorderGrayScaleIBarHorizontal");
            BorderIBarVertical = content.Load<Texture2D>("Borders\\BorderGrayScaleIBarVertical");
        }
    }
}
