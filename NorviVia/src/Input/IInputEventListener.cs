#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace NorviVia.Input {
    /// <summary>
    /// An interface that determines what the object it is implemented by needs to do to be listening for input.
    /// </summary>
    public interface IInputEventListener {
        /// <summary>
        /// Both take a controller index rather than a player object. A signed-in player has its own
        /// method.
        /// </summary>
        void NewPlayer(int controller);
        void NewSignedInPlayer(int controller);
    }
}
