/*
 * Abstract base for laser weapons that records the direction, strength and owning WeaponManager.
 * It copies the owner's position at construction as the start point, so later owner movement does
 * not change it.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using NorviVia.Input;
using NorviVia.Particles;
using NorviVia.Core;
using BlastaRock.Players;

namespace BlastaRock.Weapons
{
    abstract public class Laser : Weapon
    {
      protected int strength;
      protected Vector2 startPosition;
      protected Vector2 direction;

      protected WeaponManager parentWeaponManager;
      public Laser(Vector2 direction, int strength, Player owner, WeaponManager parent) : base(owner)
      {
          startPosition = owner.Position;

          this.direction = direction;
          this.strength = strength;

          parentWeaponManager = parent;
      }
    }
}
