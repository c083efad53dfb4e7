#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using NorviVia.Awardments;

#endregion

namespace NorviVia.Core {
    /// <summary>
    ///  An interface containing information about a player.
    /// </summary>
    public interface IPlayer : IGamer {
        /// <summary>
        /// AwardmentScreen shows one menu item per element of this array, in this order.
        /// </summary>
        Awardment[] Awards { get; }         // This player's awards.
        int Score { get; }                  // This player's score.
        Rank Rank { get; }                  // This player's rank.
        int TimeScore { get; }              // This player's time score.
    }
}
