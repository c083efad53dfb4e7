#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace NorviVia.Core {
    /// <summary>
    /// An interface giving information which is displayable.
    /// </summary>
    public interface IDrawableRGS : IPositionable {
        /// <summary>
        /// Size is read-only here. Callers can change only Color and, through IPositionable,
        /// Position.
        /// </summary>
        float Height { get; }
        float Width { get; }
        Color Color { get; set; }

        /// <summary>
        /// A method to draw to the screen.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch to draw with.</param>
        void Draw(SpriteBatch spriteBatch);
    }
}
