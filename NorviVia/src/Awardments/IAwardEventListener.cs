#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace NorviVia.Awardments {
    /// <summary>
    /// An Awardment Listener interface for allow other objects know that an awardment was gained.
    /// </summary>
    public interface IAwardEventListener {
        /// <summary>
        /// Implementers receive the gained award as a string, not as an Awardment.
        /// </summary>
        void AwardGained(string award);
    }
}
