/*
 * Stores one pulse particle as a mutable value-type record: lifetime counters, a position with a
 * velocity, and a scale and tint for drawing.
 */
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
    /// A struct to contain the data needed for a pulse.
    /// </summary>
    internal struct PulseParticleData {
        /// <summary>
        /// Internal, so only this assembly can create these records.
        /// </summary>
        public float FrameCounter;
        public float MaxAge;
        public Vector2 Position;
        public float Scaling;
        public Color ModColor;
        public Vector2 Velocity;
    }
}
