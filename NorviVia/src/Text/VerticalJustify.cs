#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
#endregion

namespace NorviVia.Text {
    /// <summary>
    /// Enum detailing the vertical justifications of a line or word.
    /// </summary>
    public enum VerticalJustify {
        /// <summary>
        /// Top is zero and the default. None is a separate value, so code must handle it besides
        /// Top, Bottom and Center.
        /// </summary>
        Top,
        Bottom,
        Center,
        None
    }
}
