/*
 * Spawns a burst of particles at one point, each with a random direction, and advances them on
 * each Update along a path that slows to rest at the end of its life while fading and growing.
 * Expired particles are dropped, and once none remain the explosion asks its parent ParticleEngine
 * to remove it. Draw temporarily switches the caller's sprite batch to additive blending and then
 * restarts it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace NorviVia.Particles
{
    public class Explosion
    {

        ParticleEngine parent;

        static Random random = new Random();

        List<ExplosionParticleData> particleList = new List<ExplosionParticleData>();

        Texture2D texture;

        public Explosion(Vector2 position, int numberOfParticles, float size, float maxAge,
            Texture2D explosionTexture, ParticleEngine parent)
        {
            this.parent = parent;

            texture = explosionTexture;

            for (int x = 0; x < numberOfParticles; x++)
                AddExplosionParticle(position, size, maxAge);
        }

        public void Update()
        {
            // Iterating backwards keeps RemoveAt from skipping the element after a removed one.
            for (int i = particleList.Count - 1; i >= 0; i--)
            {
                ExplosionParticleData currentParticle = particleList[i];

                currentParticle.FrameCounter++;

                float currentAge = currentParticle.FrameCounter;

                // Age is counted in Update calls. With MaxAge 60, a particle is still drawn after
                // its 60th Update and removed on its 61st.
                if (currentAge > currentParticle.MaxAge)
                {
                    particleList.RemoveAt(i);
                    continue;
                }

                float relAge = currentAge / currentParticle.MaxAge;

                // Position is origin + Direction·t + ½·Acceleration·t² with t = relAge. Because
                // Acceleration is −Direction, velocity reaches zero at t = 1 and the particle ends
                // at half of Direction from the origin. Example: radius 10 gives Direction length
                // 20 and a final distance of 10.
                currentParticle.Position = (0.5f * currentParticle.Accelaration *
                    relAge * relAge) + currentParticle.Direction * relAge + 
                    currentParticle.OrginalPosition;

                float invAge = 1f - relAge;

                // All four channels fade together from 1 to 0, so the particle goes from white to
                // fully transparent over its life.
                currentParticle.ModColor = new Color(new Vector4(invAge, invAge, invAge, invAge));

                Vector2 positionFromCenter = currentParticle.Position - currentParticle.OrginalPosition;
                float distance = positionFromCenter.Length();

                // Size grows with distance travelled. Example: a distance of 10 gives (50 + 10) /
                // 200 = 0.3, and at the origin it gives 0.25.
                currentParticle.Scaling = (50f + distance) / 200f;

                particleList[i] = currentParticle;

            }

            if (particleList.Count == 0)
                parent.RemoveExplosion(this);
        }


        public void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
        {
            // The caller must already be inside Begin/End. The batch is ended, restarted with
            // additive blending, and finally restarted with default Begin settings.
            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);

            for (int i = 0; i < particleList.Count; i++)
            {
                ExplosionParticleData currentParticle = particleList[i];

                // The loop index doubles as a fixed rotation in radians, giving each particle a
                // different angle. (256, 256) is the pivot in texture pixels, and position and
                // scale are both multiplied by scale before offset is subtracted.
                spriteBatch.Draw(texture, currentParticle.Position * scale - offset, null,
                    currentParticle.ModColor, i, new Vector2(256f, 256f), currentParticle.Scaling * scale,
                    SpriteEffects.None, 1f);
            }

            spriteBatch.End();
            spriteBatch.Begin();
        }
        private void AddExplosionParticle(Vector2 position, float size, float maxAge)
        {
            ExplosionParticleData explosionPart = new ExplosionParticleData();
            explosionPart.OrginalPosition = position;
            explosionPart.Position = position;

            explosionPart.FrameCounter = 0f;
            explosionPart.MaxAge = maxAge;
            explosionPart.Scaling = 0.25f;
            explosionPart.ModColor = Color.White;

            // Radius is uniform in [0, size) and the angle is a whole number of degrees from 0 to
            // 359.
            float radius = (float)random.NextDouble() * size;
            Vector2 direction = new Vector2(radius, 0f);
            float angle = MathHelper.ToRadians((float)random.Next(360));
            direction = Vector2.Transform(direction, Matrix.CreateRotationZ(angle));

            explosionPart.Direction = direction * 2f;
            explosionPart.Accelaration = -explosionPart.Direction;

            particleList.Add(explosionPart);
        }

    }
}
