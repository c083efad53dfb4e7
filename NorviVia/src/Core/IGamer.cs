/*
 * Lets any object expose the SignedInGamer profile it belongs to; IPlayer builds on this
 * interface.
 */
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
    public interface IGamer {
        SignedInGamer Gamer { get; }
    }
}
