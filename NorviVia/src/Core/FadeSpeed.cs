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
    /// Determines the speed of a fade.
    /// </summary>
    public enum FadeSpeed {
        /// <summary>
        /// Fast is zero, so an unset FadeSpeed field means a fast fade, not Normal.
        /// </summary>
        Fast,               // A fast fade.
        Normal,             // A normal fade.
        Slow                // A slow fade.
    }
}
