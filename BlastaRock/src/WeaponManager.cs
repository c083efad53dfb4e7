/*
 * Manages the game's projectiles and deployable weapons. It creates bullets, mines, lasers and
 * super weapons from equipment values, and moves, culls, updates and draws them each frame.
 * Bullet-to-rock hits are found in two phases: a rectangle test queues Collision entries, then
 * per-pixel tests drain that queue until a per-call time budget runs out, leaving the rest for
 * later calls. Mines call back into DetonateMine, which damages rocks and players in a square
 * around the mine and then removes it. Shields are built and returned to the caller rather than
 * kept in weaponsInPlay.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Core;
using NorviVia.Particles;
using NorviVia.Input;
using BlastaRock.Weapons;
using BlastaRock.Players;
using System.Diagnostics;
#endregion

namespace BlastaRock
{
    public class WeaponManager
    {
        public const float BulletVelocity = 10;
        public static int BulletMaxFireRate = 15; // * 1/60 fire rate is once every 4x the number. 15 is 4 times a sec

        /// <summary>
        /// The number of Stopwatch ticks the per-pixel loop in CheckBulletToRock may spend before
        /// it stops for that call.
        /// </summary>
        private long bulletCollisionBudget = Stopwatch.Frequency / 60 / 2; //1/2 ms

        Vector2 bulletOrigin;
		/// <summary>
		/// The bullet texture's width, used as the side of each bullet's square collision rectangle
		/// and to centre that rectangle on the position.
		/// </summary>
		int bulletSize;
        private ParticleEngine particleEngine;
        List<Bullet> bulletsInPlay;
        Texture2D bulletTexture;
        private SoundEffect bulletFX;
        /// <summary>
        /// Per-pixel colours of the bullet texture, handed to Collisions.TexturesCollide.
        /// </summary>
        private Color[,] bulletTexColors;
        /// <summary>
        /// Indexed by Bullet.PlayerID, so only IDs 0 and 1 are valid.
        /// </summary>
        private Color[] playerColors;
        private RockManager rockManager;
        private PlayerManager playerManager;
        private InputManager input;
        private List<Weapon> weaponsInPlay;
     	private Texture2D mineTexture;
        private SoundEffect laserFX;
		private SoundEffect shieldFX;

        /// <summary>
        /// Broad-phase hits waiting for a pixel test; entries can carry over between calls when the
        /// time budget runs out.
        /// </summary>
        private List<Collision> collisions;

        public WeaponManager(ContentManager content, ParticleEngine particleEngine, RockManager rockManager, PlayerManager playerManager, InputManager input)
		{
			// The bullet texture must load first, because the origin, size and colour array below
			// are all derived from it.
			this.bulletTexture = content.Load<Texture2D>("Bullet");
			this.bulletOrigin = new Vector2(bulletTexture.Width / 2, bulletTexture.Height / 2);
			this.bulletSize = bulletTexture.Width;
            this.bulletTexColors = Collisions.TextureTo2DArray(bulletTexture);
			this.playerColors = new Color[2];
			this.playerColors[0] = Color.Red;
			this.playerColors[1] = Color.Blue;
            this.bulletsInPlay = new List<Bullet>();
            this.mineTexture = content.Load<Texture2D>("mine");
			this.bulletFX = content.Load<SoundEffect>("SpaceBullet");
			this.particleEngine = particleEngine;
			this.rockManager = rockManager;
			this.weaponsInPlay = new List<Weapon>();
			this.playerManager = playerManager;
			this.laserFX = content.Load<SoundEffect>("Laser");
			this.shieldFX = content.Load<SoundEffect>("Shield");
            this.input = input;

            this.collisions = new List<Collision>();
        }

        /// <summary>
        /// Fresh lists also throw away any queued collisions, so no stale hit is resolved after a
        /// reset.
        /// </summary>
        public void Clear()
        {
            this.bulletsInPlay = new List<Bullet>();
            this.weaponsInPlay = new List<Weapon>();
            this.collisions = new List<Collision>();
        }

		public void NewBullet(Vector2 position, Vector2 direction, int playerID)
		{
			// Only the heading of direction is kept; its length has no effect on the bullet.
			direction.Normalize();

			bulletsInPlay.Add(new Bullet(position, direction, playerID, bulletSize));
			bulletFX.Play(0.25f, 0.0f, 0.0f);
        }

        /// <summary>
        /// An equipment value that matches none of the three branches creates nothing.
        /// </summary>
        public void NewMine(YellowEquipment weapon, Player owner)
        {
            if (weapon == YellowEquipment.TimedMine)
            {
                NewTimedMine(owner);
            }

            else if (weapon == YellowEquipment.ProxMine)
            {
                NewProxMine(owner);
            }

            else if (weapon == YellowEquipment.HomingMine)
            {
                NewHomingMine(owner);
            }
        }

		public void NewLaser(RedEquipment weapon, Vector2 position, Vector2 direction, Player owner)
        {   
            if (weapon == RedEquipment.BeamLaser1)
            {
                NewBeamLaser1(direction, owner);
            }

            else if (weapon == RedEquipment.BeamLaser2)
            {
                NewBeamLaser2(direction, owner);
            }

            else if (weapon == RedEquipment.PulseLaser1)
            {
                NewPulseLaser1(direction, owner);
            }

            else if (weapon == RedEquipment.PulseLaser2)
            {
                NewPulseLaser2(direction, owner);
            }
        }

        public void NewSuperWeapon(GreenEquipment weapon, Player owner)
        {
            if (weapon == GreenEquipment.Devastator)
            {
                NewDevastator(owner);
            }

            else if (weapon == GreenEquipment.Eliminator)
            {
                NewEliminator(owner);
            }
        }

        /// <summary>
        /// The caller owns the returned shield. An unmatched equipment value returns null, so
        /// callers must handle that case.
        /// </summary>
        public Shield NewShield(BlueEquipment weapon, Player owner)
        {
            if (weapon == BlueEquipment.Shield1)
            {
                return NewShield1(owner);
            }

            else if (weapon == BlueEquipment.Shield2)
            {
                return NewShield2(owner);
            }

            else if (weapon == BlueEquipment.Shield3)
            {
                return NewShield3(owner);
            }

            else if (weapon == BlueEquipment.Shield4)
            {
                return NewShield4(owner);
            }

            else
            {
                return null;
            }
        }

        /// <summary>
        /// Removes the first matching entry, and does nothing if the weapon is not in the list.
        /// </summary>
        public void Remove(Weapon weapon)
        {
            weaponsInPlay.Remove(weapon);            
        }

        public Shield NewSpawnShield(Player owner)
        {
            // Uses -1 as the first Shield argument, where the equipment shields below use 2 to 8.
            Shield s = new Shield(-1, particleEngine, Color.CornflowerBlue, owner);
            shieldFX.Play();
            return s;
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
        {
			for (int i = 0; i < bulletsInPlay.Count; i++)
			{
                // Bullets are drawn at Position * scale - offset, rotated about the texture centre
                // and tinted with the shooter's colour.
                spriteBatch.Draw(bulletTexture,
                bulletsInPlay[i].Position * scale - offset,
                    null,
                    playerColors[bulletsInPlay[i].PlayerID],
                    bulletsInPlay[i].Rotation,
                    bulletOrigin,
                    scale,
                    SpriteEffects.None,
                    1);
			}            

            for (int count = 0; count < weaponsInPlay.Count; count++)
            {
                weaponsInPlay[count].Draw(spriteBatch, offset, scale);
            }
        }        

        public void Update(Rectangle boundaryRectangle)
        {
			for (int i = 0; i < bulletsInPlay.Count; i++)
			{
				Bullet temp = bulletsInPlay[i];
				// Each bullet moves by its Velocity, and its collision square is recentred on the
				// new position.
				temp.Position += temp.Velocity;
				temp.CollisionRectangle.X = (int)temp.Position.X - bulletSize / 2;
				temp.CollisionRectangle.Y = (int)temp.Position.Y - bulletSize / 2;
				bulletsInPlay[i] = temp;
			}

			for (int i = 0; i < bulletsInPlay.Count; i++)
			{
				if (bulletsInPlay[i].HasCollided)
				{
					// The i-- keeps the index on the element that shifted into slot i, so no
					// bullet is skipped.
					bulletsInPlay.Remove(bulletsInPlay[i--]);
				}
			}

			for (int i = 0; i < bulletsInPlay.Count; i++)
			{
				// A bullet is removed only when its rectangle is fully outside the boundary; one
				// that straddles the edge stays.
				if (!boundaryRectangle.Contains(bulletsInPlay[i].CollisionRectangle))
				{
					if (!boundaryRectangle.Intersects(bulletsInPlay[i].CollisionRectangle))
					{
						bulletsInPlay.Remove(bulletsInPlay[i--]);
					}
				}
			}

            for (int i = 0; i < weaponsInPlay.Count; i++)
            {
                weaponsInPlay[i].Update(rockManager);
            }
        }

		/// <summary>
		/// Returns true if at least one bullet hit a rock during this call. Hits still in the queue
		/// from earlier calls are resolved here too.
		/// </summary>
		public bool CheckBulletToRock(Rectangle visibleScreenArea)
		{
			bool successfulHit = false;

            for (int i = 0; i < bulletsInPlay.Count; ++i)
            {
                Bullet bullet = bulletsInPlay[i];

                if (!bullet.HasCollided)
                {
                    for (int r = 0; r < rockManager.Rocks.Count; ++r)
                    {
                        // Broad phase: every overlapping pair of a not-yet-collided bullet and a
                        // rock queues a Collision, so one bullet can queue several rocks. The
                        // transforms are captured now, so entries processed on a later call use
                        // these positions.
                        if (rockManager.Rocks[r].CollisionRectangle.Intersects(bullet.CollisionRectangle)
                         || rockManager.Rocks[r].CollisionRectangle.Contains(bullet.CollisionRectangle))
                        {
                            collisions.Add(new Collision(rockManager.Rocks[r],
                                                         bullet, 
                                                         rockManager.Rocks[r].GetTranformMatrix(),
                                                         GetBulletTransformMatrix(bullet)));
                        }
                    }             
               }

                bulletsInPlay[i] = bullet;
            }

           long lastRockCheckTicks = Stopwatch.GetTimestamp();

           for (int i = 0; i < collisions.Count; ++i)
           {
               Collision collision = collisions[i];

               // A bullet scores only its first pixel hit, and rocks already at zero or fewer hit
               // points are ignored.
               if (!collision.Bullet.HasCollided && collisions[i].Rock.HitPoints > 0)
               {
                   if (Collisions.TexturesCollide(rockManager.RockTexureColors[collision.Rock.RoidTexture],
                                                 collision.RockMatrix,
                                                 bulletTexColors,
                                                 collision.BulletMatrix))
                   {
                       // A hit costs the rock 1 hit point, marks the bullet for removal on the
                       // next Update, and gives the shooter one score increment.
                       collisions[i].Rock.HitPoints -= 1;
                       collision.Bullet.HasCollided = true;
                       particleEngine.NewExplosion(collision.Rock.Position, 2, 20f, 15f);
                       playerManager.Players[collision.Bullet.PlayerID].IncrementScore();
                       successfulHit = true;
                   }
               }

               collisions[i] = collision;
               // Every examined entry leaves the queue whether it hit or not; the i-- keeps the
               // loop on the entry that moved into slot i.
               collisions.RemoveAt(i--);

               // The budget is checked after each entry, so at least one entry is always
               // processed. When the budget is exceeded, the remaining entries wait for the next
               // call.
               if (Stopwatch.GetTimestamp() - lastRockCheckTicks > bulletCollisionBudget)
               {
                   break;
               }
           }
		
		return successfulHit;}

        public void DetonateMine(Mine mine)
        {
            // A 400 by 400 square centred on the mine, reaching 200 pixels each way.
            Rectangle per = new Rectangle((int)mine.Position.X - 200, (int)mine.Position.Y - 200, 400, 400);

            particleEngine.NewExplosion(mine.Position, 25, 400f, 300f);

            for (int rock = 0; rock < this.rockManager.Rocks.Count; rock++)
            {
                // Only rocks whose whole rectangle lies inside the square are hit. Each loses 3
                // hit points and earns the owner one score increment.
                if (per.Contains(this.rockManager.Rocks[rock].CollisionRectangle))
                {
                    this.rockManager.Rocks[rock].HitPoints -= 3;

                    // The exact-type check means only a TimedMine grants award 5, and only when it
                    // leaves the rock's hit points below zero.
                    if (this.rockManager.Rocks[rock].HitPoints < 0 && mine.GetType() == typeof(TimedMine))
                    {
                        mine.Owner.Awards[5].Award();
                    }
                    mine.Owner.IncrementScore();
                }
            }
            for (int player = 0; player < this.playerManager.Players.Length; player++)
            {
                if (this.playerManager.Players[player] != null)
                {
                    if (per.Contains(this.playerManager.Players[player].CollisionRectangle))
                    {
                        // Controllers are indexed by the same slot number as players, so a player
                        // caught in the blast gets the vibration on their own pad.
                        input.PlayerControllers[player].Vibrate(1.0f);
                        this.playerManager.Players[player].DealDamage(3);
                    }
                }
            }

            // The mine is removed only after all damage is dealt.
            this.Remove(mine);
        }

        private void NewTimedMine(Player owner)
        {
            weaponsInPlay.Add(new TimedMine(mineTexture, owner, DetonateMine));
        }

        private void NewProxMine(Player owner)
        {
            weaponsInPlay.Add(new ProxMine(mineTexture, owner, DetonateMine));
        }

        private void NewHomingMine(Player owner)
        {
            weaponsInPlay.Add(new HomingMine(mineTexture, owner, DetonateMine));
        }

        private void NewBeamLaser1(Vector2 direction, Player owner)
        {
            // The level 1 lasers pass 4 with HotPink; the level 2 lasers pass 8 with Aqua.
            weaponsInPlay.Add(new BeamLaser(4, particleEngine, direction, Color.HotPink, owner, this));
            laserFX.Play();
        }

        private void NewBeamLaser2(Vector2 direction, Player owner)
        {
            weaponsInPlay.Add(new BeamLaser(8, particleEngine, direction, Color.Aqua, owner, this));
            laserFX.Play();
        }

        private void NewPulseLaser1(Vector2 direction, Player owner)
        {
            weaponsInPlay.Add(new PulseLaser(4, particleEngine, direction, Color.HotPink, owner, this));
            laserFX.Play();
        }

        private void NewPulseLaser2(Vector2 direction, Player owner)
        {
            weaponsInPlay.Add(new PulseLaser(8, particleEngine, direction, Color.Aqua, owner, this));
            laserFX.Play();
        }

        private void NewEliminator(Player owner)
        {
            weaponsInPlay.Add(new Eliminator(owner, particleEngine, this));
            // The Eliminator plays the particle engine's shared explosion sound; the Devastator
            // plays none here.
            ParticleEngine.explosionSoundEffect.Play();
        }

        private void NewDevastator(Player owner)
        {
            weaponsInPlay.Add(new Devastator(owner, particleEngine, this));            
        }

        private Shield NewShield1(Player owner)
        {
            // The four shields differ only in their first argument (2, 4, 6 or 8) and their
            // colour.
            Shield s = new Shield(2, particleEngine, Color.GreenYellow, owner);
            shieldFX.Play();
            return s;
        }

        private Shield NewShield2(Player owner)
        {
            Shield s = new Shield(4, particleEngine, Color.MediumPurple, owner);
            shieldFX.Play();
            return s;
        }

        private Shield NewShield3(Player owner)
        {
            Shield s = new Shield(6, particleEngine, Color.Orange, owner);
            shieldFX.Play();
            return s;
        }

        private Shield NewShield4(Player owner)
        {
            Shield s = new Shield(8, particleEngine, Color.Red, owner);
            shieldFX.Play();
            return s;
        }

        private Matrix GetBulletTransformMatrix(Bullet bullet)
        {
            // Width is used for both axes, matching bulletSize, so the bullet is treated as
            // square.
            Vector3 bulletOrigin = new Vector3(-bulletTexture.Width / 2f, -bulletTexture.Width / 2f, 0); //Offset to center
            Vector3 bulletPosition = new Vector3(bullet.Position.X,bullet.Position.Y, 0);
            // Centre on the origin, rotate, then move to Position. This matches how Draw places
            // the sprite at scale 1, so the pixel test lines up with what is drawn.
            Matrix bulletTrasform = Matrix.CreateTranslation(bulletOrigin) *
                                    Matrix.CreateRotationZ(bullet.Rotation) *
                                    Matrix.CreateTranslation(bulletPosition); //Adjust to final destination
            return bulletTrasform;
        }
    }
}
