/*
 * Fires a pulse that starts a particle effect, then moves a 75-by-75 collision box by a fixed
 * velocity on each Update. It damages each rock it touches once, with damage falling in quarters
 * as it ages, and it asks its weapon manager to remove it after 180 updates.
 */
using NorviVia.Core;
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Particles;
using BlastaRock.Rocks;
using BlastaRock.Players;

namespace BlastaRock.Weapons
{
    public class PulseLaser : Laser
    {
        private int lifeTimeCount;
        private int maxAge;

        private int startStrength;

        private Rectangle collisionRectangle;

        private Vector2 position;
        private Vector2 velocity;

        /// <summary>
        /// Rocks this pulse has already damaged, so each rock is hit at most once.
        /// </summary>
        private List<Rock> rocksHit;

        public PulseLaser(int strength, ParticleEngine particleEngine, Vector2 direction, Color color, Player owner, WeaponManager parentWeaponManager)
            : base(direction, strength, owner, parentWeaponManager)
        {
            this.rocksHit = new List<Rock>();

            this.maxAge = 180;
            this.lifeTimeCount = 0;
            this.startStrength = strength;


            this.collisionRectangle = new Rectangle((int)(this.startPosition.X - 37), (int)(this.startPosition.Y - 37), 75, 75);
            this.position = this.startPosition;

            // About 16.1 units per Update, which comes to about 2900 units over the 180-update
            // lifetime.
            float speed = 16.11111f;

            this.velocity = direction * speed;

            particleEngine.NewParticlePulse(this.startPosition, direction, 3000f, 150f, 180f, 100, color);
        }

        public override void Update(RockManager rockManager)
        {
            lifeTimeCount++;

            // Strength steps down by quarters of the lifetime using integer division. E.g. with
            // strength 10: 7 after update 45, 5 after update 90, and 2 after update 135.
            if (lifeTimeCount > maxAge / 4) this.strength = this.startStrength * 3 / 4;
            if (lifeTimeCount > maxAge / 2) this.strength = this.startStrength / 2;
            if (lifeTimeCount > maxAge * 3 / 4) this.strength = this.startStrength / 4;

            // Remove is called after update 180, but this call still moves the box and tests for
            // hits.
            if (lifeTimeCount > maxAge) parentWeaponManager.Remove(this);

            position += velocity;
            // The box is re-centred on the position, so the fraction of each step is kept.
            collisionRectangle.X = (int)(position.X - 37);
            collisionRectangle.Y = (int)(position.Y - 37);


            for (int i = 0; i < rockManager.Rocks.Count; i++)
            {
                if (!rocksHit.Contains(rockManager.Rocks[i]))
                {
                    // A rock counts as hit if the box holds it or overlaps it.
                    if (this.collisionRectangle.Contains(rockManager.Rocks[i].CollisionRectangle) | this.collisionRectangle.Intersects(rockManager.Rocks[i].CollisionRectangle))
                    {
                        this.rocksHit.Add(rockManager.Rocks[i]);
                        rockManager.Rocks[i].HitPoints -= this.strength;
                        this.owner.IncrementScore();
                        // Award 6 needs hit points below zero; a rock left at exactly zero gives
                        // no award.
                        if (rockManager.Rocks[i].HitPoints < 0)
                        {
                            this.owner.Awards[6].Award();
                        }
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
        {

        }
    }
}
