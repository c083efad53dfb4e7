/*
 * Base for weapons: each keeps the player it belongs to, and subclasses supply per-frame updating
 * against the rock manager and drawing.
 */
using BlastaRock.Players;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlastaRock.Weapons
{   
    public abstract class Weapon
    {
        protected Player owner;

        public abstract void Update(RockManager rockmanager);

        public abstract void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale);

        /// <summary>
        /// Subclasses pass their player here so the protected owner field is set before their own
        /// setup runs.
        /// </summary>
        public Weapon(Player owner)
        {
            this.owner = owner;
        }
    }
}
