/*
 * Loads nine keyboard key textures from the content folder into static fields. Constructing the
 * class once makes them readable without an instance. Each later construction loads them again and
 * overwrites the previous references.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;

namespace NorviVia.Text
{
    public class KeyBoardTexturePack
    {
        public static Texture2D F1;
        public static Texture2D F2;
        public static Texture2D F3;
        public static Texture2D F4;
        public static Texture2D F5;
        public static Texture2D F6;
        public static Texture2D F7;
        public static Texture2D F8;
        public static Texture2D SpaceBar;

        public KeyBoardTexturePack(ContentManager contentManager)
        {
            F1 = contentManager.Load<Texture2D>(@"Text\KeyBoard\F1");
            F2 = contentManager.Load<Texture2D>(@"Text\KeyBoard\F2");
            F3 = contentManager.Load<Texture2D>(@"Text\KeyBoard\F3");
            F4 = contentManager.Load<Texture2D>(@"Text\KeyBoard\F4");
            F5 = contentManager.Load<Texture2D>(@"Text\KeyBoard\F5");
            F6 = contentManager.Load<Texture2D>(@"Text\KeyBoard\F6");
            F7 = contentManager.Load<Texture2D>(@"Text\KeyBoard\F7");
            F8 = contentManager.Load<Texture2D>(@"Text\KeyBoard\F8");
            // The texture is loaded from the asset named "Space" but stored in the field SpaceBar.
            SpaceBar = contentManager.Load<Texture2D>(@"Text\KeyBoard\Space");
        }


    }
}
