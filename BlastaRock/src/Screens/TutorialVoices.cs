/*
 * Assigns six tutorial voice cues fixed integer values from zero to five.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlastaRock.Screens
{
    public enum TutorialVoices
    {
        Introduction = 0,
        PlayerCollision = 1,
        PlayerDead = 2,
        Crystal = 3,
        RapidFire = 4,
        Outro = 5,
    }
}
