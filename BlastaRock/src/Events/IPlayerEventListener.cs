/*
 * Declares four parameterless callbacks an implementer receives for player events.
 */
namespace BlastaRock.Events
{
    public interface IPlayerEventListener
    {
        void RapidFire();
        void PlayerDead();
        void PlayerCollision();
        void CrystalCollected();
    }
}
