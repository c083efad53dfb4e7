using Microsoft.Xna.Framework;
using NorviVia.Core;

namespace BlastaRock.Weapons
{
	/// <summary>
	/// Class for holding a bullet and the data about the bullet in question.
	/// </summary>
	class Bullet
	{
		#region Fields

		public Vector2 Position;
		public int PlayerID;
		public Vector2 Velocity;
		public float Rotation;
		public Rectangle CollisionRectangle;
		public bool HasCollided;
		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Bullet"/> class.
		/// </summary>
		/// <param name="position">Position.</param>
		/// <param name="direction">Direction.</param>
		public Bullet(Vector2 position, Vector2 direction, int PlayerID, int size)
		{
			this.Position = position;
			this.PlayerID = PlayerID;
			this.Velocity = direction * WeaponManager.BulletVelocity;

			this.Rotation = RGSMath.TurnToFace(new Vector2(direction.X, -direction.Y));
			int x = (int)(position.X - (size / 2f));
			int y = (int)(position.Y  - (size / 2f));
			this.CollisionRectangle = new Rectangle(x, y, size, size);
			HasCollided = false;
		}
		#endregion
	}
}
