/*
 * Delegate type taking one Mine, for handlers invoked on detonation.
 */
namespace BlastaRock.Weapons
{
    public delegate void DetonationCallBack(Mine mine);
}
