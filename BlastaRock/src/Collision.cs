#region Using Statements

using BlastaRock.Rocks;
using BlastaRock.Weapons;
using BlastaRock.Players;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;



using NorviVia.Input;

#endregion

namespace BlastaRock
{
	/// <summary>
	/// Helper class for holding a collision between a bullet and a rock.
	/// Allows for collisions types other than true, per-pixel collision detection.
	/// </summary>
	struct Collision
	{
		public Rock Rock;
		public Bullet Bullet;
		public Matrix BulletMatrix;
		public Matrix RockMatrix;

		/// <summary>
		/// The argument order puts the rock matrix before the bullet matrix, which is the reverse
		/// of the field order, so keep call sites matching.
		/// </summary>
		public Collision(Rock rock, Bullet bullet, Matrix rockMatrix, Matrix bulletMatrix)
		{
			Rock = rock;
			Bullet = bullet;
			this.BulletMatrix = bulletMatrix;
			this.RockMatrix = rockMatrix;
		}
	}
}
