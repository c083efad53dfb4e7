/*
 * Maps a level number to a LevelInformation listing the colors that level disallows and the
 * equipment in its yellow, blue, red and green slots. Levels 0 to 3 each have a fixed set built
 * fresh on every call, and any other number gets an object with none of these fields set.
 */
using Microsoft.Xna.Framework;

using BlastaRock.Data;
using BlastaRock.Screens;

namespace BlastaRock.Data
{
    public static class Level
    {
        //<Summary>
        // Used to return information about a level. Much of this may become deprecated.
        //</Summary>
        public static LevelInformation GetLevelInformation(int level)
        {
            // A new instance and new color arrays are made on each call, so changing one result
            // does not affect later calls.
            LevelInformation levelInformation = new LevelInformation();

            // Level 0 disallows all four colors, and each later level drops the last color from
            // the list: level 1 keeps Green, Red and Blue, level 2 keeps Green and Red, and level
            // 3 keeps only Green.
            if (level == 0)
            {
                levelInformation.DisallowedColors = new Color[]{ 
                    Color.Green,
                    Color.Red,
                    Color.Blue,
                    Color.Yellow
                };
                levelInformation.YellowSlot = YellowEquipment.TimedMine;
                levelInformation.BlueSlot = BlueEquipment.Shield1;
                levelInformation.RedSlot = RedEquipment.PulseLaser1;
                levelInformation.GreenSlot = GreenEquipment.Devastator;
            }
            else if (level == 1)
            {
                levelInformation.DisallowedColors = new Color[]{ 
                    Color.Green,
                    Color.Red,
                    Color.Blue
                };
                levelInformation.YellowSlot = YellowEquipment.ProxMine;
                levelInformation.BlueSlot = BlueEquipment.Shield2;
                levelInformation.RedSlot = RedEquipment.BeamLaser1;
                levelInformation.GreenSlot = GreenEquipment.Devastator;
            }
            else if (level == 2)
            {
                levelInformation.DisallowedColors = new Color[]{ 
                    Color.Green,
                    Color.Red,
                };
                levelInformation.YellowSlot = YellowEquipment.HomingMine;
                levelInformation.BlueSlot = BlueEquipment.Shield3;
                levelInformation.RedSlot = RedEquipment.PulseLaser2;
                levelInformation.GreenSlot = GreenEquipment.Devastator;
            }
            else if (level == 3)
            {
                levelInformation.DisallowedColors = new Color[]{ 
                    Color.Green,
                };
                levelInformation.YellowSlot = YellowEquipment.HomingMine;
                levelInformation.BlueSlot = BlueEquipment.Shield4;
                levelInformation.RedSlot = RedEquipment.BeamLaser2;
                // Level 3 is the only level whose green slot is not Devastator.
                levelInformation.GreenSlot = GreenEquipment.Eliminator;
            }

            // A negative level or one above 3 reaches here with the untouched default instance.
            return levelInformation;
        }
    }
}
