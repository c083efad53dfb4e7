/*
 * Stores one ring particle as a mutable struct which, unlike the internal explosion and pulse
 * structs, is public.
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
    public struct RingParticleData {
        public float FrameCounter;
        public float MaxAge;
        public Vector2 Position;
        public float Scaling;
        public Color ModColor;
        /// <summary>
        /// Displacement and Angle are the fields that the pulse data does not have.
        /// </summary>
        public Vector2 Displacement;
        public float Angle;
    }
}
