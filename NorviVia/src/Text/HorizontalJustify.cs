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
    /// Enum detailing the horizontal justifications of a line or word.
    /// </summary>
    public enum HorizontalJustify {
        /// <summary>
        /// Left is zero and so the default. MessageScreen centers its text box with Center.
        /// </summary>
        Left,
        Right,
        Center,
        Mixed
    }
}
