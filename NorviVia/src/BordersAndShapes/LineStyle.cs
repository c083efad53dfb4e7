/*
 * Declares a two-value enum that chooses between a solid and a dotted line.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using NorviVia.Core;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using NorviVia.Text;
#endregion

namespace NorviVia.BordersAndShapes {
    /// <summary>
    /// Solid is member zero, so default(LineStyle) and any unset field of this type read as Solid.
    /// </summary>
    public enum LineStyle {
        Solid,
        Dotted
    }
}
