using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using System.Collections.Generic;
using System.Linq;

namespace NorviVia.Particles
{
    /// <summary>
    /// Owns the live explosions, streams, rings and pulses, and updates and draws them in that
    /// fixed order. Each effect gets a reference to this engine so it can be removed later through
    /// the matching Remove method.
    /// </summary>
    public class ParticleEngine
    {
        /// <summary>
        /// The textures and sound are static, so every engine shares them. Constructing another
        /// engine reloads them and overwrites the values for all existing instances.
        /// </summary>
        private static Texture2D explosionTexture;
        private static Texture2D particleTexture;

        /// <summary>
        /// This is public and static so other code can play the same explosion sound. It stays null
        /// until the first engine is constructed.
        /// </summary>
        public static SoundEffect explosionSoundEffect;

        private List<Explosion> activeExplosions = new List<Explosion>();
        private List<ParticleStream> activeParticleStreams = new List<ParticleStream>();
        private List<ParticleRing> activeParticleRings = new List<ParticleRing>();
        private List<ParticlePulse> activeParticlePulses = new List<ParticlePulse>();
        public ParticleEngine(ContentManager content)
        {
            explosionTexture = content.Load<Texture2D>("Particles\\explosion");
            particleTexture = content.Load<Texture2D>("Particles\\flamealpha");
            explosionSoundEffect = content.Load<SoundEffect>("Particles\\ExplosionSFX");
        }
        /// <summary>
        /// Resets all the effects
        /// </summary>
        public void Clear() 
        {
            // This swaps in new lists instead of emptying the old ones. Effects that still hold
            // this engine will later call Remove on lists that no longer contain them; List.Remove
            // just returns false in that case.
            activeExplosions = new List<Explosion>();
            activeParticleStreams = new List<ParticleStream>();
            activeParticleRings = new List<ParticleRing>();
            activeParticlePulses = new List<ParticlePulse>();
        }
        /// <summary>
        /// Draws all the active explosions, particle streams, particle rings and particle pulses
        /// </summary>
        /// <param name="spriteBatch">Spritebatch to use (Must have begun)</param>
        public void Draw(SpriteBatch spriteBatch) 
        {
            Draw(spriteBatch, Vector2.Zero, 1);
        }

        /// <summary>
        /// Draws all the active explosions, particle streams, particle rings and particle pulses
        /// </summary>
        /// <param name="spriteBatch">Spritebatch to use (Must have begun)</param>
        /// <param name="offset">The offset of all particles</param>
        /// <param name="scale">The scale of all particles</param>
        public void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
        {
            // Each list draws as a group, so every explosion sits beneath all streams, streams
            // beneath rings, and rings beneath pulses within the same sprite batch.
            if (activeExplosions.Count > 0)
            {
                // The loop re-reads Count on every pass, so an effect added to this list during
                // the loop is also drawn this frame.
                for (int x = 0; x < activeExplosions.Count; x++) { activeExplosions[x].Draw(spriteBatch, offset, scale); }
            }

            if (activeParticleStreams.Count > 0)
            {
                for (int x = 0; x < activeParticleStreams.Count; x++) { activeParticleStreams[x].Draw(spriteBatch, offset, scale); }
            }

            if (activeParticleRings.Count > 0)
            {
                for (int x = 0; x < activeParticleRings.Count; x++) { activeParticleRings[x].Draw(spriteBatch, offset, scale); }
            }

            if (activeParticlePulses.Count > 0)
            {
                for (int x = 0; x < activeParticlePulses.Count; x++) { activeParticlePulses[x].Draw(spriteBatch, offset, scale); }
            }
        }
        /// <summary>
        /// Creates a new Explosion
        /// </summary>
        /// <param name="position">The position of the Explosion</param>
        /// <param name="numberOfParticles">Number of particles in the explosion</param>
        /// <param name="size">The size of the Explosion</param>
        /// <param name="maxAge">Maximum age of the Explosion</param>
        public Explosion NewExplosion(Vector2 position, int numberOfParticles, float size, float maxAge)
        {
            return NewExplosion(position, numberOfParticles, size, maxAge, true);
        }

        /// <summary>
        /// Creates a new Explosion
        /// </summary>
        /// <param name="position">The position of the Explosion</param>
        /// <param name="numberOfParticles">Number of particles in the explosion</param>
        /// <param name="size">The size of the Explosion</param>
        /// <param name="maxAge">Maximum age of the Explosion</param>
        /// <param name="playSoundEffect">Play the sound effect?</param>
        public Explosion NewExplosion(Vector2 position, int numberOfParticles, float size, float maxAge, bool playSoundEffect)
        {
            // The effect is registered with the engine before the sound plays. If Play throws, the
            // explosion is already active.
            Explosion explosion = new Explosion(position, numberOfParticles, size, maxAge, explosionTexture, this);

            activeExplosions.Add(explosion);

            if (playSoundEffect)
            {
                // This throws if no engine has loaded the sound yet, which cannot happen here
                // because this instance's constructor loaded it.
                explosionSoundEffect.Play();
            }

            return explosion;
        }
        /// <summary>
        /// Creates a new particle Stream
        /// </summary>
        /// <param name="position">Starting position</param>
        /// <param name="direction">Direction to move in</param>
        /// <param name="length">Length of the Stream</param>
        /// <param name="maxAge">Max age of the particles</param>
        /// <param name="numberOfParticles">Number of particles in the Stream</param>
        /// <param name="color">Color of the emitter</param>
        public ParticleStream NewParticleStream(Vector2 position, Vector2 direction, float length, float maxAge, int numberOfParticles, Color color)
        {
            ParticleStream stream = new ParticleStream(position, direction, length, maxAge, numberOfParticles, particleTexture, color, this);
            activeParticleStreams.Add(stream);
            return stream;
        }

        public ParticlePulse NewParticlePulse(Vector2 position, Vector2 direction, float streamLength, float pulseLength, float maxAge, int numberOfParticles, Color color)
        {
            // The pulse constructor takes streamLength as the stream length and pulseLength as its
            // final argument, so the argument order differs from this method's parameter order.
            ParticlePulse pulse = new ParticlePulse(position, direction, streamLength, maxAge, numberOfParticles, particleTexture, color, this, pulseLength);
            activeParticlePulses.Add(pulse);
            return pulse;
        }
        /// <summary>
        /// Create a new Ring of particles that doesn't move
        /// </summary>
        /// <param name="position">Position of the center of the ring</param>
        /// <param name="size">Maximum size of the ring</param>
        /// <param name="maxAge">Max age of the particle</param>
        /// <param name="color">Color of the particles</param>
        /// <param name="numberOfparticles">Number of particles in the ring</param>
        public ParticleRing NewParticleRing(Vector2 position, float size, float maxAge, Color color, int numberOfparticles)
        {
            // The default particle size comes from integer division of the texture width. For
            // example, a 64-pixel-wide texture gives 64 / 10 = 6, not 6.4.
            return NewParticleRing(position, size, maxAge, color, numberOfparticles, particleTexture.Width / 10);
        }

        /// <summary>
        /// Create a new Ring of particles that doesn't move
        /// </summary>
        /// <param name="position">Position of the center of the ring</param>
        /// <param name="size">Maximum size of the ring</param>
        /// <param name="maxAge">Max age of the particle</param>
        /// <param name="color">Color of the particles</param>
        /// <param name="numberOfparticles">Number of particles in the ring</param>
        /// <param name="particleSize">Starting size of the particles</param>
        public ParticleRing NewParticleRing(Vector2 position, float size, float maxAge, Color color, int numberOfparticles, float particleSize)
        {
            ParticleRing particleRing = new ParticleRing(position, size, maxAge, color, numberOfparticles, this, particleTexture, particleSize);
            activeParticleRings.Add(particleRing);
            return particleRing;
        }
        /// <summary>
        /// Create a new Ring of particles that doesn't move and rotates
        /// </summary>
        /// <param name="position">Position of the center of the ring</param>
        /// <param name="size">Maximum size of the ring</param>
        /// <param name="maxAge">Max age of the particle</param>
        /// <param name="color">Color of the particles</param>
        /// <param name="numberOfparticles">Number of particles in the ring</param>
        /// <param name="particleSize">Starting size of the particles</param>
        public RotatingParticleRing NewRotatingParticleRing(Vector2 position, float size, float maxAge, Color color, int numberOfparticles, float particleSize) 
        {
                    // The default rotation speed is 0.05 per update, in whatever unit
                    // RotatingParticleRing applies it.
                    return NewRotatingParticleRing(position, size, maxAge, color, numberOfparticles, particleSize, 0.05f);
        }
        /// <summary>
        /// Create a new Ring of particles that doesn't move and rotates
        /// </summary>
        /// <param name="position">Position of the center of the ring</param>
        /// <param name="size">Maximum size of the ring</param>
        /// <param name="maxAge">Max age of the particle</param>
        /// <param name="color">Color of the particles</param>
        /// <param name="numberOfparticles">Number of particles in the ring</param>
        /// <param name="particleSize">Starting size of the particles</param>
        /// <param name="rotationSpeed">Rotation speed of the ring</param>
        public RotatingParticleRing NewRotatingParticleRing(Vector2 position, float size, float maxAge, Color color, int numberOfparticles, float particleSize, float rotationSpeed)
        {
            RotatingParticleRing particleRing = new RotatingParticleRing(position, size, maxAge, color, numberOfparticles, this, particleTexture, particleSize, rotationSpeed);
            // Rotating rings go into the plain ring list, so they are updated, drawn and removed
            // through the ring methods, together with non-rotating rings.
            activeParticleRings.Add(particleRing);
            return particleRing;
        }
        /// <summary>
        /// Updates all the effects
        /// </summary>
        public void Update()
        {
            // Each list is walked backwards, so an effect that removes itself during its update
            // does not make the next one miss its update.
            if (activeExplosions.Count > 0)
            {
                for (int x = activeExplosions.Count - 1; x >= 0; x--) { activeExplosions[x].Update(); }
            }

            if (activeParticleStreams.Count > 0)
            {
                for (int x = activeParticleStreams.Count - 1; x >= 0; x--) { activeParticleStreams[x].Update(); }
            }

            if (activeParticleRings.Count > 0)
            {
                for (int x = activeParticleRings.Count - 1; x >= 0; x--) { activeParticleRings[x].Update(); }
            }

            if (activeParticlePulses.Count > 0)
            {
                for (int x = activeParticlePulses.Count - 1; x >= 0; x--) { activeParticlePulses[x].Update(); }
            }
        }
        /// <summary>
        /// Removes an Explosion from the Engine
        /// </summary>
        public void RemoveExplosion(Explosion explosion) { activeExplosions.Remove(explosion); }
        /// <summary>
        /// Removes a ParticlePulse from the Engine
        /// </summary>
        public void RemoveParticlePulse(ParticlePulse particlePulse) { activeParticlePulses.Remove(particlePulse); }
        /// <summary>
        /// Removes a ParticleRing from the Engine
        /// </summary>
        public void RemoveParticleRing(ParticleRing particleRing) { activeParticleRings.Remove(particleRing); }
        /// <summary>
        /// Removes a ParticleStream from the Engine
        /// </summary>
        public void RemoveParticleStream(ParticleStream particleStream) { activeParticleStreams.Remove(particleStream); }
    }
}
