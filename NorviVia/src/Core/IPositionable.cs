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
    /// An interface to provide and receive information about position.
    /// </summary>
    public interface IPositionable {
        /// <summary>
        /// Only Position can be set. PositionCenter is read-only, and Move shifts by an offset.
        /// </summary>
        Vector2 Position { get; set; }
        Vector2 PositionCenter { get; }

        void Move(Vector2 amount);
    }
}
