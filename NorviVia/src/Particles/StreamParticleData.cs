#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using NorviVia.Core;
#endregion

namespace NorviVia.Particles {
    /// <summary>
    /// A struct to contain the data needed for a stream particle.
    /// </summary>
    internal struct StreamParticleData {
        /// <summary>
        /// Internal like the explosion and pulse data. It has a Rotation but no velocity, so only
        /// its updater moves Position.
        /// </summary>
        public float FrameCounter;
        public float MaxAge;
        public Vector2 Position;
        public float Rotation;
        public float Scaling;
        public Color ModColor;
    }
}
