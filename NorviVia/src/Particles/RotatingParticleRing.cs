/*
 * Places a ring's particles on a circle around a centre and turns them by a fixed angle each
 * Update until Dispose is called. After that, each particle stops turning, drifts downward at
 * random and fades in colour and size over its remaining age. A particle is removed once its frame
 * counter passes its maximum age. When no particles remain, the ring marks itself disposed and
 * asks its ParticleEngine to remove it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorviVia.Particles
{
    public class RotatingParticleRing : ParticleRing
    {
        private Vector2 center;

        /// <summary>
        /// Radius of the circle, taken from the size argument.
        /// </summary>
        private float particleDistance;
        /// <summary>
        /// Radians added to each particle's angle per Update; 0.05 unless given.
        /// </summary>
        private float rotationSpeed;

        bool isDisposing;
        bool isDisposed;

        public Color Color
        {
            set
            {
                for (int i = 0; i < particleList.Count; i++)
                {
                    // Each element is read, changed and written back to the list.
                    RingParticleData temp = particleList[i];
                    temp.ModColor = value;
                    particleList[i] = temp;  
                }        
            }
        }

        public Color[] Colors 
        { 
            set
            {
                int j = 0; 
                for (int i = 0; i < particleList.Count; i++)
                {
                    // Colours repeat in order, so three colours over five particles give the
                    // first, second, third, first and second. An empty array throws on the first
                    // particle.
                    if (j >= value.Length)
                    {
                        j = 0; 
                    }

                    RingParticleData temp = particleList[i];
                    temp.ModColor = value[j++];
                    particleList[i] = temp;
                }
            }
        }

        public bool IsDisposed
        {
            get
            {
                return isDisposed; 
            }
        }

        public RotatingParticleRing(Vector2 position, float size, float maxAge, Color color, int numberOfParticles, ParticleEngine parent, Texture2D particleTexture, float particleSize)
            : this(position, size, maxAge, color, numberOfParticles, parent, particleTexture, particleSize, 0.05f)
        { }

        public RotatingParticleRing(Vector2 position, float size, float maxAge, Color color, int numberOfParticles, ParticleEngine parent, Texture2D particleTexture, float particleSize, float rotationSpeed)
            :base(position, size, maxAge, color, numberOfParticles, parent, particleTexture, particleSize)
        {
            center = position;
            particleDistance = size;
            this.rotationSpeed = rotationSpeed;

           

            isDisposing = false; 
        }

        public override void MoveTo(Vector2 newCenterPos)
        {
            base.MoveTo(newCenterPos);
            center = newCenterPos; 
        }

        public override void Update()
        {
            // Walking backward keeps RemoveAt from skipping a particle.
            for (int i = particleList.Count - 1; i >= 0; i--)
            {
                RingParticleData temp = particleList[i];
                if(!isDisposing)
                {
                    temp.Angle += rotationSpeed;

                    Vector2 posDisplacement = new Vector2(particleDistance, 0);
                    // Rotates the point (radius, 0) about the origin by the particle's angle; the
                    // next lines offset it by the centre.
                    posDisplacement = Vector2.Transform(posDisplacement, Matrix.CreateRotationZ(temp.Angle));
                    temp.Displacement = posDisplacement;
                    temp.Position = center + posDisplacement;

                    particleList[i] = temp;
                }
                else
                {
                    temp.FrameCounter++;

                    float frameCounter = temp.FrameCounter;

                    if (frameCounter > temp.MaxAge)
                    {
                        particleList.RemoveAt(i);
                    }
                    else
                    {
                        temp.Position.Y += (float)(random.NextDouble() * 2);

                        // Example: MaxAge 60 at frame 15 gives 0.25 elapsed and 0.75 left, so
                        // colour and scale are three quarters of full.
                        float percentage = frameCounter / temp.MaxAge;
                        float percentage2 = 1 - percentage;

                        temp.ModColor = new Color(new Vector4(percentage2, percentage2, percentage2, percentage2) * color.ToVector4());

                        temp.Scaling = percentage2 * particleScale;

                        particleList[i] = temp;
                    }
                }
            }

            // A ring built with no particles is removed on its first Update, even without Dispose.
            if (particleList.Count == 0)
            {
                isDisposed = true;
                parent.RemoveParticleRing(this); 
            }
        }

        public void Dispose()
        {
            // Only sets a flag; the particles fade out over the following Updates.
            isDisposing = true;
        }
    }
}
