/*
 * Mines take the owner's position when built, draw their texture scaled and offset, and on
 * Detonate pass themselves to the callback given at construction. ProxMine arms by counting
 * updates, then detonates when a rock's collision rectangle touches a 100 by 100 square centred on
 * the mine. HomingMine runs that same check, then steps one unit toward the nearest rock on each
 * update.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using BlastaRock.Players;
using Microsoft.Xna.Framework.Graphics;

namespace BlastaRock.Weapons
{
    public abstract class Mine : Weapon
    {
        protected Vector2 position;
        public Vector2 Position { get { return position; } }

        Texture2D texture;
        public Player Owner { get { return this.owner; } }

        DetonationCallBack callBack;

        public Mine(Texture2D texture, Player owner, DetonationCallBack callBack) : base(owner)
        {
            // Vector2 is a struct, so the position is copied once and the mine stays put while the
            // owner moves on.
            position = owner.Position;
            this.texture = texture;
            this.callBack = callBack;
        }

        public void Detonate()
        {
            callBack(this);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
        {
            spriteBatch.Draw(texture, position * scale - offset,
                null, Color.White ,0, Vector2.Zero, scale, SpriteEffects.None, 1);
        }
    }
    public class ProxMine : Mine
    {
        int armCount;

        public ProxMine(Texture2D texture, Player owner, DetonationCallBack callback) : base(texture, owner, callback)
        {
            armCount = 0;
        }

        public override void Update(RockManager rockManager)
        {
            // armCount starts at 0 and only the else branch raises it, so the first 61 updates arm
            // the mine and checking begins on the 62nd.
            if (armCount > 60)
            {
                // The square reaches 50 in each direction from the mine's position, and a rock
                // counts if its rectangle lies inside the square or overlaps it.
                Rectangle proximity = new Rectangle((int)position.X - 50, (int)position.Y - 50, 100, 100);
                for (int i = 0; i < rockManager.Rocks.Count; i++)
                {
                    if (proximity.Contains(rockManager.Rocks[i].CollisionRectangle) ||
                        proximity.Intersects(rockManager.Rocks[i].CollisionRectangle))
                    {
                        Detonate();
                    }
                }
            }
            else
            {
                armCount++;
            }
        }
    }
    public class HomingMine : ProxMine
    {
        public HomingMine(Texture2D texture, Player owner, DetonationCallBack callback) : base(texture, owner, callback) { }

        public override void Update(RockManager rockManager)
        {
            base.Update(rockManager);
            // Starts at a far-off point so nearer rocks replace it; with no rocks, the mine heads
            // toward (10000, 10000).
            Vector2 closest = new Vector2(10000, 10000);
            for (int i = 0; i < rockManager.Rocks.Count; i++)
            {
                if ((rockManager.Rocks[i].Position - this.position).LengthSquared() <
                    (closest - this.position).LengthSquared())
                {
                    closest = rockManager.Rocks[i].Position;
                }
            }

            Vector2 move = closest - this.position;
            // Normalising makes each step one unit long whatever the distance, and the step also
            // happens while the mine is still arming.
            move.Normalize();
            this.position += move;
        }
    }
}
