#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace NorviVia.Menus {
    /// <summary>
    /// A delegate that represents the action of a menu item.
    /// </summary>
    /// <param name="args">The arguments for the action.</param>
    public delegate void MenuItemAction(string[] args);
}
