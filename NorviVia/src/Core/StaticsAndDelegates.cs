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
    /// BooleanAction is nested here, so callers must name it as StaticsAndDelegates.BooleanAction.
    /// </summary>
    public static class StaticsAndDelegates {
        /// <summary>
        /// A delegate for defining some actions with boolean results.
        /// </summary>
        /// <returns>The result of the action.</returns>
        public delegate bool BooleanAction();
    }
}
