/*
 * Abstract base for weapons that also need the particle engine and a parent weapon manager; it
 * keeps both for subclasses and passes the owner to Weapon.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using NorviVia.Particles;
using BlastaRock.Players;


namespace BlastaRock.Weapons
{
    public abstract class SuperWeapon : Weapon
    {
        protected ParticleEngine particleEngine;



        protected WeaponManager parentWeaponManager;
        public SuperWeapon(Player owner, ParticleEngine particleEngine, WeaponManager parent)
            : base(owner)
        {
            this.particleEngine = particleEngine;
            
            parentWeaponManager = parent;
        }


    }
}
