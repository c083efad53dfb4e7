#region Using Statements
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using NorviVia.Input;
#endregion

namespace NorviVia.Core {
    /// <summary>
    /// An interface that standardizes some functions of a game screen.
    /// </summary>
    public interface IScreen {
        /// <summary>
        /// A method to load the content of the screen.
        /// </summary>
        /// <param name="parent">The game that owns this screen.</param>
        void LoadContent(Game parent);

        /// <summary>
        /// A method that updates the screen from the input.
        /// </summary>
        /// <param name="input">The current input manager, from which to get the input.</param>
        void Update(InputManager input);

        /// <summary>
        /// A method to draw to the screen.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch to draw with.</param>
        void Draw(SpriteBatch spriteBatch);
    }
}
