/*
 * Bundles a set of XNA colors to disallow with one equipment value for each of the yellow, red,
 * green and blue slots.
 */
using Microsoft.Xna.Framework;
using BlastaRock.Players;
using BlastaRock.Screens;
using BlastaRock.Weapons;
namespace BlastaRock.Data
{
    public struct LevelInformation
    {
        public Color[] DisallowedColors;
        public YellowEquipment YellowSlot;
        public RedEquipment RedSlot;
        public GreenEquipment GreenSlot;
        public BlueEquipment BlueSlot;
    }
}
