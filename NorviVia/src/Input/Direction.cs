/*
 * Names eight input directions: the four straight directions first, then the four diagonals.
 */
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
    /// An enum containing the directions one may go.
    /// </summary>
    public enum Direction {
        /// <summary>
        /// Up through Right take values 0 to 3 and the diagonals take 4 to 7, so a test such as
        /// value &gt; Right picks out the diagonals.
        /// </summary>
        Up,
        Down,
        Left,
        Right,
        UpLeft,
        UpRight,
        DownLeft,
        DownRight
    }
}
