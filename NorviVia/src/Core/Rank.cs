/*
 * Lists eight ranks, from Private to LieutenantColonel, which IPlayer reports through its Rank
 * property.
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
    /// <summary>
    /// Values follow declaration order, 0 through 7, so default(Rank) is Private.
    /// </summary>
    public enum Rank {
        Private,
        Corporal,
        Sargeant,
        SargeantMajor,
        Lieutenant,
        Captain,
        Major,
        LieutenantColonel
    }
}
