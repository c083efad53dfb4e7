/*
 * Groups the state of one explosion particle as a value type, so copies held in arrays or lists
 * are independent and a changed copy must be written back.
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
    /// A struct to contain the data needed for an explosion particle.
    /// </summary>
    internal struct ExplosionParticleData {
        public float FrameCounter;
        public float MaxAge;
        /// <summary>
        /// Kept apart from Position, so the start point is not lost when Position changes.
        /// </summary>
        public Vector2 OrginalPosition;
        public Vector2 Accelaration;
        public Vector2 Direction;
        public Vector2 Position;
        public float Scaling;
        public Color ModColor;
    }
}
