/*
 * A one-shot super weapon that, on its first Update, hits every rock for 8 points with a small
 * explosion, then removes itself.
 */
using System.Collections.Generic;
using NorviVia.Particles;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace BlastaRock.Weapons
{
	//The Eliminator does not keep popping itself
	public class Eliminator : SuperWeapon
	{
		public Eliminator(BlastaRock.Players.Player owner, ParticleEngine particleEngine, WeaponManager parentWeaponManager)
			: base(owner, particleEngine, parentWeaponManager)
		{
		}

		public override void Update(RockManager rockManager)
		{
			for (int i = 0; i < rockManager.Rocks.Count; i++)
			{
				rockManager.Rocks[i].HitPoints -= 8;
				particleEngine.NewExplosion(rockManager.Rocks[i].Position, 2, 20f, 60f, false);
				// Score and award 4 are applied once per rock, so with no rocks neither happens.
				owner.IncrementScore();
				owner.Awards[4].Award();
			}

			parentWeaponManager.Remove(this);
		}

		public override void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
		{
		}
	}
}
