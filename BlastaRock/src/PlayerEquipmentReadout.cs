/*
 * Builds the fixed text layout of an equipment loadout panel. The left column at x=800 holds a
 * heading and four slot labels. The right column at x=940 holds four value boxes that start out
 * reading "None". Every row is placed relative to StartYPos, so one argument moves the whole panel
 * up or down.
 */
using System.Linq;
using NorviVia.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlastaRock
{
    struct PlayerEquipmentReadout
    {
        public FadeableBox[] Titles;
        public FadeableBox YellowEquipment;
        public FadeableBox BlueEquipment;
        public FadeableBox RedEquipment;
        public FadeableBox GreenEquipment;

        public PlayerEquipmentReadout(int StartYPos, SpriteFont spriteFont, GraphicsDevice device)
        {
            // Index 0 is the heading and indexes 1 to 4 are the slot labels, in the same row order
            // as the Yellow, Blue, Red and Green value fields below.
            this.Titles = new FadeableBox[5];
            Titles[0] = new FadeableBox(new Rectangle(800, StartYPos, 285, 35), device);
            Titles[0].Append(FadeableBox.Parse("CURRENT LOADOUT", spriteFont));
            // Slot rows sit 60, 90, 120 and 150 pixels below StartYPos. They are 30 apart but each
            // box is 35 tall, so neighbouring rows overlap by 5 pixels.
            Titles[1] = new FadeableBox(new Rectangle(800, StartYPos + 60, 140, 35), device);
            Titles[1].Append(FadeableBox.Parse("Yellow Slot:", spriteFont));
            Titles[2] = new FadeableBox(new Rectangle(800, StartYPos + 90, 140, 35), device);
            Titles[2].Append(FadeableBox.Parse("Blue Slot:", spriteFont));
            Titles[3] = new FadeableBox(new Rectangle(800, StartYPos + 120, 140, 35), device);
            Titles[3].Append(FadeableBox.Parse("Red Slot:", spriteFont));
            Titles[4] = new FadeableBox(new Rectangle(800, StartYPos + 150, 140, 35), device);
            Titles[4].Append(FadeableBox.Parse("Green Slot:", spriteFont));

            // The value column starts at x=940, which is 800 plus the 140-pixel label width, so
            // each value sits directly right of its label on the same row offset.
            this.YellowEquipment = new FadeableBox(new Rectangle(940, StartYPos + 60, 245, 35), device);
            this.YellowEquipment.Append(FadeableBox.Parse("None", spriteFont));
            this.BlueEquipment = new FadeableBox(new Rectangle(940, StartYPos + 90, 245, 35), device);
            this.BlueEquipment.Append(FadeableBox.Parse("None", spriteFont));
            this.RedEquipment = new FadeableBox(new Rectangle(940, StartYPos + 120, 245, 35), device);
            this.RedEquipment.Append(FadeableBox.Parse("None", spriteFont));
            this.GreenEquipment = new FadeableBox(new Rectangle(940, StartYPos + 150, 245, 35), device);
            this.GreenEquipment.Append(FadeableBox.Parse("None", spriteFont));
        }
    }
}
