using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Core;

namespace NorviVia.Particles
{
    /// <summary>
    /// Emits particles from a point towards a direction, limited by a given length.
    /// </summary>
    public class ParticleStream
    {
        /// <summary>
        /// List of particles currently being used
        /// </summary>
        private List<StreamParticleData> particleList = new List<StreamParticleData>();

        /// <summary>
        /// The Texture used for rendering the particles</summary>
        private Texture2D texture;

        /// <summary>
        /// Reference back to the parent ParticleEngine
        /// </summary>
        private ParticleEngine parent;

        /// <summary>
        /// Color used to render the emitter
        /// </summary>
        private Color color;

        /// <summary>
        /// Random number generator
        /// </summary>
        private Random random;

        /// <summary>
        /// Construct ParticleStream.
        /// </summary>
        /// <param name="position">Position to emit the stream from</param>
        /// <param name="direction">Direction to emit the stream towards</param>
        /// <param name="length">Length of the stream</param>
        /// <param name="maxAge">Time the particles are alive</param>
        /// <param name="numberOfParticles">Number of particles to create in the emitter</param>
        /// <param name="particleTexture">The Texture2D used for particle visualization</param>
        /// <param name="color">The Color to apply during rendering</param>
        /// <param name="parent">Reference back to the parent ParticleEngine</param>
        public ParticleStream(Vector2 position, Vector2 direction, float length, float maxAge, int numberOfParticles, Texture2D particleTexture, Color color, ParticleEngine parent)
        {
            this.parent = parent;
            this.texture = particleTexture;
            this.color = color;
            this.random = new Random();

            for (int i = 0; i < numberOfParticles; i++)
                AddStreamParticle(position, direction, length, maxAge);
        }

        /// <summary>
        /// Update the stream and all the particles
        /// </summary>
        public void Update()
        {
            // Iterates backwards so RemoveAt does not shift particles that have not been visited
            // yet.
            for (int i = particleList.Count - 1; i >= 0; i--)
            {
                // StreamParticleData is copied out and written back at the end; if it is a struct,
                // changes without the write-back would be lost.
                StreamParticleData data = particleList[i];
                data.FrameCounter++;
                float fc = data.FrameCounter;
                if (fc > data.MaxAge)
                    particleList.RemoveAt(i);
                else
                {
                    // Calculate the age modifier and age-limited color
                    float modifier = fc / data.MaxAge;
                    // Colour and size shrink linearly with age; at frame 30 of a MaxAge of 60,
                    // invMod is 0.5, giving half-alpha colour and 0.05 scale.
                    float invMod = 1 - modifier;
                    data.ModColor = new Color(new Vector4(invMod, invMod, invMod, invMod) * color.ToVector4());

                    // Calculate the age-limited scaling;
                    data.Scaling = invMod * 0.1f;

                    particleList[i] = data;
                }
            }
            // The stream removes itself once every particle has expired, and no particles are ever
            // added after construction; zero particles means removal on the first Update.
            if (particleList.Count == 0)
                parent.RemoveParticleStream(this);
        }

        /// <summary>
        /// Draw the stream and all the particles
        /// </summary>
        /// <param name="spriteBatch">SpriteBatch used for drawing</param>
        /// <param name="offset">Offset from (0,0))</param>
        /// <param name="scale">Scale to apply to all particles</param>
        public void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
        {
            // suspend the current spritebatch
            spriteBatch.End();
            // restart it so that we can be sure to use the proper BlendMode
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
            for (int i = 0; i < particleList.Count; i++)
            {
                StreamParticleData data = particleList[i];
                spriteBatch.Draw(texture,
                                 data.Position * scale - offset,
                                 null,
                                 data.ModColor * (data.ModColor.A / 255f),
                                 data.Rotation,
                                 new Vector2(250f, 250f),// the image is 500x500
                                 data.Scaling * scale,
                                 SpriteEffects.None,
                                 1f);
            }
            // we are done with our extra blending and can return back to our previous state
            spriteBatch.End();
            // Begin is restarted with default settings, so any sort mode, blend state or transform
            // the caller had set before Draw is lost.
            spriteBatch.Begin();
        }

        /// <summary>
        /// Initialize StreamParticleData
        /// </summary>
        /// <param name="position">Position of the emitter</param>
        /// <param name="direction">Direction to emit in</param>
        /// <param name="length">Maximum length of the stream</param>
        /// <param name="maxAge">Maximum time particles live</param>
        private void AddStreamParticle(Vector2 position, Vector2 direction, float length, float maxAge)
        {
            StreamParticleData data = new StreamParticleData();
            data.FrameCounter = 0;
            data.MaxAge = maxAge;
            data.Scaling = 0.1f;
            data.ModColor = color;

            // emit the particles at a random distance from the stream start 
            float randomizedLength = (float)random.NextDouble() * length;
            Vector2 particlePosition = new Vector2();
            // Each particle is placed at a random point along the direction, between 0 and length;
            // the direction is not normalised, so its magnitude scales the reach.
            particlePosition = position + direction * randomizedLength;
            data.Position = particlePosition;

            // start the particle spinning at a random rotation
            float randRotation = (float)random.NextDouble() * MathHelper.TwoPi;
            data.Rotation = randRotation;

            particleList.Add(data);
        }
    }
}
