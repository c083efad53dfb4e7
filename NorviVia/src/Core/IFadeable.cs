/*
 * Extends drawable, positionable objects with a fade contract: start a fade in or out, optionally
 * at a FadeSpeed, flicker, and check whether each fade has finished.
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
    /// An interface giving information about objects that can fade.
    /// </summary>
    public interface IFadeable : IDrawableRGS {
        /// <summary>
        /// No event reports a finished fade, so callers must poll these flags.
        /// </summary>
        bool IsFadeInComplete { get; }
        bool IsFadeOutComplete { get; }
        bool IsFadeIn { get; set;}

        void FadeIn();
        void FadeIn(FadeSpeed speed);
        void FadeOut();
        void FadeOut(FadeSpeed speed);
        void Flicker();
    }
}
