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
    /// Enums that determins the fade style of an object.
    /// </summary>
    public enum FadeStyle {
        /// <summary>
        /// All is zero, so an unset FadeStyle field fades the whole thing at once.
        /// </summary>
        All,               // Fade the whole thing.
        ByLine,            // Fade line by line.
        ByWord,            // Fade word by word.
        ByCharacter        // Fade character by character.
    }
}
