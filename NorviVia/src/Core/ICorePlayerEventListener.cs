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
    /// A core player interface which requires objects implementing it to act on the events.
    /// </summary>
    public interface ICorePlayerEventListener {
        /// <summary>
        /// Only the player is passed, so listeners read the rank from player.Rank.
        /// </summary>
        void RankUp(IPlayer player);
    }
}
