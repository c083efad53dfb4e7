/*
 * Declares two parameterless callbacks an implementer receives for new and ended games.
 */
namespace BlastaRock.Events
{
    public interface IGameEventListener
    {
        void NewGame();
        void EndGame();
    }
}
