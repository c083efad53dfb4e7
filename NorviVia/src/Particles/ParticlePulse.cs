using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorviVia.Particles
{
    /// <summary>
    /// A short burst of particles spread along a direction that fade and shrink over their
    /// lifetime, then the pulse removes itself from its engine.
    /// </summary>
    public class ParticlePulse
    {
        private Texture2D texture;
        private ParticleEngine parent;
        private Color color;
        private Random random;
        private List<PulseParticleData> particleList = new List<PulseParticleData>();

        public ParticlePulse(Vector2 position, Vector2 direction, float streamLength, float maxAge,
            int numberOfParticles, Texture2D particleTexture, Color color, ParticleEngine parent, float pulseLength)
        {
            this.parent = parent;
            texture = particleTexture;
            this.color = color;

            random = new Random();

            for (int i = 0; i < numberOfParticles; i++)
                AddPulseParticle(position, direction, streamLength, pulseLength, maxAge);
        }

        public void Update()
        {
            // Loop this list backwards so that removing particles doesn't disturb the iteration.
            for (int index = particleList.Count - 1; index >= 0; index--)
            {
                // Just copy this struct for code clarity.
                // Structs are always value copied, so we shouldn't treat it like a class.
                PulseParticleData particle = particleList[index];
                // Age is counted in Update calls, so MaxAge is a number of frames.
                particle.FrameCounter += 1f;
                float particleAge = particle.FrameCounter;
                // If we've past the particle lifetime, remove it then update the next one in.
                if (particleAge > particle.MaxAge)
                {
                    particleList.RemoveAt(index);
                    continue;
                }

                // Otherwise, calculate the "time" or progress that this particle has gone through
                // so that we can use it with lerps.
                float timeAlive = particleAge / particle.MaxAge;
                float inverseTime = 1f - timeAlive;

                // Colour and alpha both fade linearly: at half of MaxAge the particle is drawn at
                // half the base colour.
                particle.ModColor =
                    new Color(new Vector4(inverseTime, inverseTime, inverseTime, inverseTime) * color.ToVector4());

                particle.Scaling = inverseTime*0.1f;

                // And finally, set the struct that we changed back into the list.
                particle.Position += particle.Velocity;
                // The particle is a struct, so the changes count only once the copy is written
                // back.
                particleList[index] = particle;
            }
            // The pulse removes itself from the engine once every particle has expired, including
            // when it was made with zero particles.
            if (particleList.Count == 0)
                parent.RemoveParticlePulse(this);
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
        {
            // The caller's batch is ended and restarted with additive blending, then restarted
            // with default settings, so any settings the caller used are not kept afterwards.
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
            for (int index = 0; index < particleList.Count; index++)
            {
                PulseParticleData particle = particleList[index];

                Color color = particle.ModColor;

                spriteBatch.Draw(texture, particle.Position * scale - offset, null,
                                 particle.ModColor * (color.A / 255f), 0.0f,
                                 new Vector2(250, 250), particle.Scaling * scale, SpriteEffects.None, 1f);
            }
            spriteBatch.End();
            spriteBatch.Begin();

        }

        private void AddPulseParticle(Vector2 position, Vector2 direction, float streamLength, float pulseLength, float maxAge)
        {
            PulseParticleData data = new PulseParticleData();

            data.FrameCounter = 0f;
            data.MaxAge = maxAge;
            data.Scaling = 0.1f;
            data.ModColor = color;

            // Place the particle at a random step along the pulse.
            float step = (float)random.NextDouble() * pulseLength;
            Vector2 tempPos = new Vector2();
            tempPos = position + direction * step;
            data.Position = tempPos;

            // The velocity covers the stream length over the particle's lifetime.
            Vector2 tempVelocity = new Vector2();

            // With a streamLength of 100 and a maxAge of 50, the particle moves 2 units per frame
            // along the direction.
            float speed = streamLength / maxAge;
            tempVelocity = direction * speed;
            data.Velocity = tempVelocity;

            // Finally add this "particle" to our running collection.
            particleList.Add(data);
        }
    }
}
