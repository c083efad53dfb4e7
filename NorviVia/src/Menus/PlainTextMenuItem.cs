using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using NorviVia.Core;

namespace NorviVia.Menus
{
    /// <summary>
    /// Legacy: Formatted and ahndles text responses like FlatTextMenuItem but does not store multiple states
    /// nor does it handle any kind of graphics like FlatMenuItem.
    /// </summary>
    public class PlainTextMenuItem : MenuItem
    {
        //constructors
        public PlainTextMenuItem(IFadeable[] text, GraphicsDevice device,
            bool immediateSelectionPossible, MenuItemAction action) :
            base(text, device, immediateSelectionPossible, action) { }

        /// <summary>
        /// Same as above, passing args through to MenuItem.
        /// </summary>
        public PlainTextMenuItem(IFadeable[] text, GraphicsDevice device,
            bool immediateSelectionPossible, MenuItemAction action, string[]args) :
            base(text, device, immediateSelectionPossible, action, args) { }

        /// <summary>
        /// Draws this instance
        /// </summary>
        /// <param name="spritebatch">To draw with</param>
        public override void Draw(SpriteBatch spritebatch)
        {
            // Adds no drawing of its own beyond MenuItem's.
            base.Draw(spritebatch);
        }
    }
}
