/*
 * Declares a two-value enum telling whether something runs vertically or horizontally.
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
    /// Vertical has value zero, so default(Orientation) and any unassigned field of this type read
    /// as Vertical.
    /// </summary>
    public enum Orientation {
        Vertical,
        Horizontal
    }
}
