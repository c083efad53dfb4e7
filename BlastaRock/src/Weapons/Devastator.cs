/*
 * A super weapon that goes off on its first Update, at the owner's position taken when it was
 * created. It shows an explosion and damages the rocks lying wholly inside a 512x512 square
 * centred there. Then it removes itself from the weapon manager, so it acts once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlastaRock.Weapons;
using BlastaRock.Players;
using NorviVia.Particles;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using NorviVia.Text;


using Microsoft.Xna.Framework.Input;

namespace BlastaRock.Weapons
{
	public class Devastator : SuperWeapon
	{
		Vector2 position;
		public Devastator(Player owner, ParticleEngine particleEngine, WeaponManager parentWeaponManager)
			: base(owner, particleEngine, parentWeaponManager)
		{
			// Taken once, so later ship movement does not shift the blast.
			position = owner.Position;
		}
		//512x512 Box around the detonation point
		public override void Update(RockManager rockManager)
		{
			particleEngine.NewExplosion(position, 25, 550f, 300f);


			// For a position of (1000, 600), this square spans (744, 344) to (1256, 856). Contains
			// needs the whole rock rectangle inside it, so rocks that only overlap the square are
			// left untouched.
			Rectangle area = new Rectangle((int)position.X - 256, (int)position.Y - 256, 512, 512);
			for (int i = 0; i < rockManager.Rocks.Count; ++i)
			{
				if (area.Contains(rockManager.Rocks[i].CollisionRectangle))
				{
					rockManager.Rocks[i].HitPoints -= 8;
					owner.IncrementScore();
					// A rock on 7 hit points drops to -1 and earns the award; a rock on 8 reaches
					// 0 and does not.
					if (rockManager.Rocks[i].HitPoints < 0) owner.Awards[3].Award();
				}
			}
			parentWeaponManager.Remove(this);
		}

		public override void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
		{
		}
	}
}
