using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using NorviVia.BordersAndShapes;
using NorviVia.Core;

namespace NorviVia.Particles
{
    /// <summary>
    /// A particle ring is a series of particles presented in a round style
    /// </summary>
    public class ParticleRing
    {
        /// <summary>
        /// Texture used by particles
        /// </summary>
        private Texture2D texture;

        /// <summary>
        /// ParticleEngine associated with this engine
        /// </summary>
        protected ParticleEngine parent;
        protected Color color;
        protected Random random;
        protected float particleScale;
        protected List<RingParticleData> particleList = new List<RingParticleData>();

        /// <summary>
        /// The default particle size is a tenth of the texture's width, which gives a scale of 0.1.
        /// </summary>
        public ParticleRing(Vector2 position, float size, float maxAge, Color color, int numberOfParticles, ParticleEngine parent, Texture2D particleTexture)
            : this(position, size, maxAge, color, numberOfParticles, parent, particleTexture, particleTexture.Width/10)
        {
        }

        /// <summary>
        /// Create a particle ring
        /// </summary>
        /// <param name="position">Center of the effect</param>
        /// <param name="size">Size of the ring</param>
        /// <param name="maxAge">Maximum age of the rings in frames (60FPS)</param>
        /// <param name="color">Color of the particles</param>
        /// <param name="numberOfParticles">Number of particles in the ring</param>
        /// <param name="parent">Related particle engine</param>
        /// <param name="particleTexture">Texture to use for particles (usually plain white circle)</param>
        /// <param name="particleSize">Size of particle in pixels</param>
        public ParticleRing(Vector2 position, float size, float maxAge, Color color, int numberOfParticles, ParticleEngine parent, Texture2D particleTexture, float particleSize)
        {
            this.parent = parent;
            this.color = color;
            this.texture = particleTexture;
            // Each ring seeds its own Random from the clock, so rings created in the same tick can
            // get identical angles.
            this.random = new Random();
            // The scale is pixels divided by texture width, so a 500px texture at 50px gives 0.1.
            this.particleScale = particleSize / particleTexture.Width;

            for (int i = 0; i < numberOfParticles; i++)
                AddRingParticle(position, size, maxAge, particleScale);
        }

        /// <summary>
        /// Move the center of the particle to a new location
        /// </summary>
        /// <param name="newCenterPos">New position of center</param>
        public virtual void MoveTo(Vector2 newCenterPos)
        {
            for (int i = 0; i < particleList.Count; i++)
            {
                RingParticleData p = particleList[i];
                // The displacement is kept, so moving the ring keeps every particle's offset from
                // the centre.
                p.Position = newCenterPos + particleList[i].Displacement;
                particleList[i] = p;
            }
        }

        /// <summary>
        /// Update the particle ring
        /// </summary>
        public virtual void Update()
        {
            // The list is walked backwards so that RemoveAt does not skip the next particle.
            for (int i = particleList.Count - 1; i >= 0; i--)
            {
                RingParticleData p = particleList[i];
                p.FrameCounter+=1f;

                float counter = p.FrameCounter;

                if (counter > p.MaxAge)
                {
                    particleList.RemoveAt(i);
                }
                else
                {
                    float stage = counter / p.MaxAge;
                    // g falls linearly from 1 to 0 over the particle's life, fading both the
                    // colour (alpha included) and the size.
                    float g = 1 - stage;
                    
                    p.ModColor = new Color(new Vector4(g, g, g, g) * color.ToVector4());
                    p.Scaling = g * particleScale;

                    particleList[i] = p;
                }
            }
            if (particleList.Count == 0)
            {
                // The ring removes itself once its last particle has expired, so it must not be
                // updated again afterwards.
                parent.RemoveParticleRing(this);
            }
        }

        /// <summary>
        /// Draw the particle ring
        /// </summary>
        /// <param name="spriteBatch">SpriteBatch to draw with</param>
        /// <param name="offset">Offset (normally position of camera)</param>
        /// <param name="scale">Scale of the camera (1 = no scale)</param>
        public void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
        { 
            // This ends the caller's batch so the particles can use additive blending, then
            // restarts it with default settings, so any custom Begin state the caller had set is
            // lost.
            spriteBatch.End(); 
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive); 

            for (int i = 0; i < particleList.Count; i++)
            {
                RingParticleData p = particleList[i];
                Color c = p.ModColor;
                // The origin is fixed at 250,250, which centres the sprite only for a 500px
                // texture.
                spriteBatch.Draw(texture, (p.Position) * scale - offset, null, p.ModColor * ((float)c.A / 255), 0.0f,new Vector2(250f, 250f), p.Scaling * scale, SpriteEffects.None, 1.0f);
            }

            spriteBatch.End(); 
            spriteBatch.Begin(); 
        }

        private void AddRingParticle(Vector2 position, float size, float maxAge)
        {
            this.AddRingParticle(position, size, maxAge, 0.1f);
        }
        private void AddRingParticle(Vector2 position, float size, float maxAge, float scale)
        {
            RingParticleData p = new RingParticleData();

            p.FrameCounter = 0;
            p.MaxAge = maxAge;
            p.Scaling = scale;
            p.ModColor = color;

            float radius = size; //radius
            Vector2 springVector = new Vector2(radius, 0f);

            // Angles come in whole degrees between 0 and 359.
            float random_angle = MathHelper.ToRadians((float)random.Next(360));
            
            p.Angle = random_angle;
            
            springVector = Vector2.Transform(springVector, Matrix.CreateRotationZ(random_angle));

            p.Displacement = springVector;
            
            p.Position = position + springVector;

            particleList.Add(p);
        }
    }
}
