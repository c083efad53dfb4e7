/*
 * Fires an instant beam. The constructor starts a particle stream for the visual. The first Update
 * tests a ray from the start position along the direction against every rock, damages each rock it
 * crosses, then removes the laser from its weapon manager. Draw is empty because the particles
 * carry the look.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using BlastaRock.Players;
using NorviVia.Particles;
using NorviVia.Core;

namespace BlastaRock.Weapons
{
    public class BeamLaser : Laser
    {
        public BeamLaser(int strength, ParticleEngine particleEngine, Vector2 direction, Color color, Player owner, WeaponManager parentWeaponManager)
            : base(direction, strength, owner, parentWeaponManager)
        {
            particleEngine.NewParticleStream(startPosition, direction, 3000, 120, 200, color);
        }

        public override void Update(RockManager rockManager)
        {
            // A ray at z 0 turns the 2D start point and direction into a test against each rock's
            // rectangle.
            Ray ray = new Ray(new Vector3(startPosition, 0), new Vector3(direction, 0));

            for (int i = 0; i < rockManager.Rocks.Count; i++)
            {
                if (Collisions.Intersects(rockManager.Rocks[i].CollisionRectangle, ray) != null)
                {
                    rockManager.Rocks[i].HitPoints -= strength;
                    // Score rises once per rock crossed, so a beam through three rocks adds three
                    // increments.
                    owner.IncrementScore();
                    if(rockManager.Rocks[i].HitPoints < 0)
                        owner.Awards[6].Award();
                }
            }
            parentWeaponManager.Remove(this);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
        {
        }
    }
}
