using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Text;
using NorviVia.Core;
using NorviVia.Input;
using Microsoft.Xna.Framework.Input;
using NorviVia.Text.SpecialCharacters;

namespace NorviVia.Menus
{
    /// <summary>
    /// Represents a Menu
    /// </summary>
    public class Menu<T>
    {
        /// <summary>
        /// The items within the menu
        /// </summary>
        protected List<T> items; 

        /// <summary>
        /// Kept so that derived menus can reach the graphics device and content.
        /// </summary>
        protected Game parentGame;

        /// <summary>
        /// Gets the GraphicsDevice of the parentGame
        /// </summary>
        public GraphicsDevice GraphicsDevice
        {
            get { return parentGame.GraphicsDevice; }
        }

        /// <summary>
        /// Instantiates a new Menu.
        /// </summary>
        /// <param name="parentGame"></param>
        public Menu(Game parentGame)
        {
            items = new List<T>();
            this.parentGame = parentGame;
        }

        /// <summary>
        /// Adds a new Item to the Menu
        /// </summary>
        /// <param name="item"></param>
        protected void AddItem(T item)
        {
            // Items are kept in the order they are added; duplicates are allowed.
            items.Add(item);
        }
    }
}
