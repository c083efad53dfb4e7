using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using NorviVia.Core;
using NorviVia.Text;
using NorviVia.Text.SpecialCharacters;

namespace NorviVia.Menus
{
    /// <summary>
    /// Represents an item within a menu
    /// </summary>
    public class MenuItem
    {
        /// <summary>
        /// A direct reference to the action this item is supposed to perform
        /// </summary>
        public MenuItemAction Action;

        #region Fields
        /// <summary>
        /// The box that displays the item's text; it is always centred across its rectangle.
        /// </summary>
        protected FadeableBox name;
        protected bool isSelectable;

        protected string[] args;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Gets the FadeableBox that represents this menu item
        /// </summary>
        public FadeableBox Name
        {
            get { return name; }
        }

        /// <summary>
        /// Get a string array representing the callback arguments
        /// </summary>
        public string[] Arguments
        {
            get { return args; }
        }

        /// <summary>
        /// Gets or set whether this item is selectable.
        /// </summary>
        public bool IsSelectable
        {
            get { return isSelectable; }
            set { isSelectable = value; }
        } 
        #endregion Properties

        /// <summary>
        /// Instantiates a new MenuItem from the fadeable items that represent the name of the item.
        /// </summary>
        /// <param name="name">The fadeable items that make up the text of the item to display.</param>
        public MenuItem(IFadeable[] name, GraphicsDevice device, MenuItemAction action)
            : this(name, device, new Rectangle(0,0,GameScreen.FullScreenRectangle.Width,(int)(name[0].Height + .5f)), true, action, new string[0])
        {

        }

        /// <summary>
        /// Overloads without a rectangle use the full screen width and the height of the first
        /// fadeable, rounded to the nearest pixel, so the name array must not be empty.
        /// </summary>
        public MenuItem(IFadeable[] name, GraphicsDevice device, MenuItemAction action, string[] args)
            : this(name, device, new Rectangle(0, 0, GameScreen.FullScreenRectangle.Width, (int)(name[0].Height + .5f)), true, action, args)
        {

        }

        /// <summary>
        /// Instantiates a new MenuItem from the fadeable items that represent the name of the item.
        /// </summary>
        /// <param name="name">The fadeable items that make up the text of the item to display.</param>
        public MenuItem(IFadeable[] name, GraphicsDevice device, Rectangle box, MenuItemAction action)
            : this(name, device, box, true, action, new string[0])
        {

        }

        public MenuItem(IFadeable[] name, GraphicsDevice device, Rectangle box, MenuItemAction action, string[] args)
            : this(name, device, box, true, action, args)
        {

        }

        /// <summary>
        /// Instantiates a new MenuItem from the fadeable items that represent the name of the item.
        /// </summary>
        /// <param name="name">The fadeable items that make up the text of the item to display.</param>
        public MenuItem(IFadeable[] name, GraphicsDevice device, bool isImmediatelySelectable, MenuItemAction action)
            : this(name, device, new Rectangle(0, 0, GameScreen.FullScreenRectangle.Width, (int)(name[0].Height + .5f)), isImmediatelySelectable, action, new string[0])
        {

        }

        public MenuItem(IFadeable[] name, GraphicsDevice device, bool isImmediatelySelectable, MenuItemAction action, string[] args)
            : this(name, device, new Rectangle(0, 0, GameScreen.FullScreenRectangle.Width, (int)(name[0].Height + .5f)), isImmediatelySelectable, action, args)
        {

        }

        /// <summary>
        /// Instantiates a new MenuItem from the fadeable items that represent the name of the item.
        /// </summary>
        /// <param name="name">The fadeable items that make up the text of the item to display.</param>
        public MenuItem(IFadeable[] name, GraphicsDevice device, Rectangle box, bool isImmediatelySelectable, MenuItemAction action, string[] args)
        {
            // The name box is built and centred before it is stored, so Draw always has a laid-out
            // box.
            this.name = new FadeableBox(box, device);
            this.name.Append(name);
            this.name.HorizontalJState = HorizontalJustify.Center;
            
            this.isSelectable = isImmediatelySelectable;
            
            this.Action = action;
           
            // The args array is stored as given and returned as is by Arguments, so changes made
            // by the caller can be seen through it.
            this.args = args;
        }

        #region Methods
        /// <summary>
        /// Draws this menu item
        /// </summary>
        /// <param name="spriteBatch"></param>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            name.Draw(spriteBatch);
        }
        #endregion Methods
    }
}
