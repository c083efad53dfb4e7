/*
 * Maps the five slot colors to explicit integer values zero through four.
 */
namespace BlastaRock.Players
{
    public enum Slot : int
    {
        White = 0,
        Yellow = 1,
        Blue = 2,
        Red = 3,
        Green = 4,
    }
}
