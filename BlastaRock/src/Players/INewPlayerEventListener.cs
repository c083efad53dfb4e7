/*
 * Declares a single callback that receives the integer ID of a new player.
 */
namespace BlastaRock.Players
{
    public interface INewPlayerEventListener
    {
        void NewPlayer(int pID);
    }
}
