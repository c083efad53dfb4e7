using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Core;

namespace NorviVia.Menus
{
    /// <summary>
    /// Menu item that has a box around it
    /// </summary>
    public class BoxMenuItem : MenuItem
    {
        /// <summary>
        /// The Texture to be drawn as the box around the menu item
        /// </summary>
        private Texture2D texture;

        /// <summary>
        /// The Texture to be drawn as the box around the menu item
        /// </summary>
        public Texture2D Texture
        {
            get { return texture; }
        }

        /// <summary>
        /// Creates a BoxMenuItem
        /// </summary>
        /// <param name="name">Name of the MenuItem</param>
        /// <param name="device">GraphicsDevice</param>
        /// <param name="texturePosition">Position of the MenuItem</param>
        /// <param name="texture">Texture to be drawn as the box around the MenuItem</param>
        /// <param name="IsSelectable">Can the MenuItem be selected</param>
        /// <param name="action">Action to be executed when the MenuItem is selected</param>
        /// <param name="args">Arguments to be executed with the action</param>
        public BoxMenuItem(IFadeable[] name, GraphicsDevice device, Rectangle texturePosition, Texture2D texture, bool IsSelectable, MenuItemAction action, string[] args)
            : base(name, device, texturePosition, IsSelectable, action, args)
        {
            // The name is centered at construction, before the texture is stored; the base
            // constructor must have set this.name.
            this.name.Center();
            this.texture = texture;
        }
    }
}
