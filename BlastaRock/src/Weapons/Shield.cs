/*
 * Keeps a player's shield for a fixed number of updates, with a particle ring shown around it.
 * After more than 300 updates, Update asks the owner to remove it. The owner must call MoveTo to
 * keep the ring on the player.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using NorviVia.Particles;
using NorviVia.Core;
using BlastaRock.Players;
namespace BlastaRock.Weapons
{
    public class Shield
    {
        private int strength;
        public int Strength
        {
            get { return strength; }
        }

        private int activeTime;

        private Player owner;
        private ParticleRing particleRing;
        
        public Shield(int strength, ParticleEngine particleEngine, Color color, Player owner)
        {
            this.strength = strength;
            
            particleRing = particleEngine.NewParticleRing(owner.Position, 45f, 300f, color, 50);
            activeTime = 0;
            this.owner = owner;
        }

        public void MoveTo(Vector2 newCenterPos)
        {
            particleRing.MoveTo(newCenterPos);
        }
        public void Update()
        {
            // Once activeTime exceeds 300, RemoveShield is called on every update until the owner
            // stops updating this shield.
            if (activeTime > 300)
            {
                owner.RemoveShield();
            }
            else
            {
                activeTime++;
            }
        }

    }
}
