/*
 * Builds and draws one player's heads-up display. Along the top of the title-safe area sit five
 * tinted power icons with charge counts. Below them are a stack of gamer tag, score, rapid-fire
 * and main power-up labels, a lives count and a vertical health bar. The constructor lays
 * everything out once against the left or right edge of the safe area, and the Update methods
 * later rewrite only the text or bar value from the Player passed in. Draw uses the Player to pick
 * each icon's frame and to decide whether the two status labels show.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using NorviVia.Core;
using NorviVia.Text;
using NorviVia.BordersAndShapes;

namespace BlastaRock.Players
{
    /// <summary>
    /// This class is used to create a persistent player display that can be added to every screen
    /// instead of re-recreating each for each screen.
    /// </summary>
    public class PlayerDisplay
    {
        /// <summary>
        /// The sheet is treated as nine equal-width frames side by side, and Draw selects one by
        /// index.
        /// </summary>
        Texture2D spriteSheet;

        /// <summary>
        /// Screen areas of the five power icons, in the same order as player.Power and
        /// player.Charges; chargeBoxes reuse these rectangles so each count sits over its icon.
        /// </summary>
        Rectangle[] powerRectangles;
        FadeableBox[] chargeBoxes;
        FadeableBox lives;

        FadeableBox gamerTag;
        FadeableBox rapidFire;
        FadeableBox mainUp;
        FadeableBox score;

        SpriteFont spriteFont;

        ProgressBar healthBar;

        /// <summary>
        /// Side length of each square icon, also used as the unit for offsets of the gamer tag,
        /// lives box and health bar.
        /// </summary>
        int powerBoxWidth = 40;

        public PlayerDisplay(Game1 parent, Player player) :
            this(parent, player, false) { }

        /// <summary>
        /// Right justification mirrors the whole layout against the safe area's right edge.
        /// player.Charges must hold at least five entries, since the loops read indices 0 to 4.
        /// </summary>
        public PlayerDisplay(Game1 parent, Player player, bool rightJustify)
        {
            spriteSheet = parent.Content.Load<Texture2D>("EightCornerSpriteSheet");

            spriteFont = parent.Content.Load<SpriteFont>("MenuFont");

            powerRectangles = new Rectangle[5];
            chargeBoxes = new FadeableBox[5];
            if (rightJustify)
            {
                // Icon i sits i widths in from the right edge: with a right edge of 1200, icon 0
                // spans 1160 to 1200 and icon 4 spans 1000 to 1040.
                for (int i = powerRectangles.Length - 1; i >= 0; i--)
                {
                    powerRectangles[i] = new Rectangle(
                        GameScreen.TitleSafeRectangle.Right -
                        powerBoxWidth - (i * powerBoxWidth),
                        GameScreen.TitleSafeRectangle.Y,
                        powerBoxWidth,
                        powerBoxWidth);
                    chargeBoxes[i] = new FadeableBox(powerRectangles[i], parent.GraphicsDevice);
                    chargeBoxes[i].HorizontalJState = HorizontalJustify.Right;
                    chargeBoxes[i].Append(FadeableBox.Parse(player.Charges[i].ToString(), spriteFont));
                }
            }
            else
            {
                // Icon i starts at X plus 40 times i, so icon 0 touches the left edge.
                for (int i = 0; i < powerRectangles.Length; i++)
                {
                    powerRectangles[i] = new Rectangle(
                        GameScreen.TitleSafeRectangle.X + (i * powerBoxWidth),
                        GameScreen.TitleSafeRectangle.Y,
                        powerBoxWidth,
                        powerBoxWidth);
                    chargeBoxes[i] = new FadeableBox(powerRectangles[i], parent.GraphicsDevice);
                    chargeBoxes[i].HorizontalJState = HorizontalJustify.Right;
                    chargeBoxes[i].Append(FadeableBox.Parse(player.Charges[i].ToString(), spriteFont));
                }
            }

            // The gamer tag is 250 by 50, one icon row below the top and two icon widths in from
            // the edge; on the right its right edge lands at Right minus 80.
            if (rightJustify)
            {
                gamerTag = new FadeableBox(new Rectangle(
                    GameScreen.TitleSafeRectangle.Right - powerBoxWidth * 2 - 250,
                    GameScreen.TitleSafeRectangle.Y + powerBoxWidth,
                    250,
                    50), parent.GraphicsDevice);
                gamerTag.HorizontalJState = HorizontalJustify.Left;
            }
            else
            {
                gamerTag = new FadeableBox(new Rectangle(
                    GameScreen.TitleSafeRectangle.X + powerBoxWidth * 2,
                    GameScreen.TitleSafeRectangle.Y + powerBoxWidth,
                    250,
                    50), parent.GraphicsDevice);
            }
            gamerTag.Append(FadeableBox.Parse(player.Gamer.Gamertag, spriteFont));
            gamerTag.TrimExcess();

            // Score, rapid-fire and main power-up each copy the box above, widen to 300 and move
            // down by that box's height, so each step depends on the previous box's final
            // position.
            score = new FadeableBox(gamerTag.Rectangle, parent.GraphicsDevice);
            if (rightJustify)
                score.HorizontalJState = HorizontalJustify.Left;
            score.BoxWidth = 300;
            score.Move(new Vector2(0, gamerTag.Height));
            // Starts at 0 whatever player.Score holds; the real value appears only after
            // UpdateScore or UpdateAll.
            score.Append(FadeableBox.Parse("0", spriteFont));

            rapidFire = new FadeableBox(score.Rectangle, parent.GraphicsDevice);
            if (rightJustify)
                rapidFire.HorizontalJState = HorizontalJustify.Left;
            rapidFire.BoxWidth = 300;
            rapidFire.Move(new Vector2(0, score.Height));
            rapidFire.Append(FadeableBox.Parse("RAPID FIRE!", spriteFont));
            rapidFire.TrimExcess();

            mainUp = new FadeableBox(rapidFire.Rectangle, parent.GraphicsDevice);
            if (rightJustify)
                mainUp.HorizontalJState = HorizontalJustify.Left;
            mainUp.BoxWidth = 300;
            mainUp.Move(new Vector2(0, rapidFire.Height));
            mainUp.Append(FadeableBox.Parse("MAIN POWER UP!", spriteFont));
            mainUp.TrimExcess();

            // Lives sits directly below the main power-up label, two icons wide at the same edge,
            // so its Y needs the stack above built first.
            if (rightJustify)
            {
                lives = new FadeableBox(new Rectangle(
                    GameScreen.TitleSafeRectangle.Right - powerBoxWidth * 2,
                    (int)(mainUp.Position.Y + mainUp.Height),
                    powerBoxWidth * 2,
                    powerBoxWidth), parent.GraphicsDevice);
            }
            else
            {
                lives = new FadeableBox(new Rectangle(
                    GameScreen.TitleSafeRectangle.X,
                    (int)(mainUp.Position.Y + mainUp.Height),
                    powerBoxWidth * 2,
                    powerBoxWidth), parent.GraphicsDevice);
            }
            lives.Append(FadeableBox.Parse(player.Lives.ToString(), spriteFont));
            lives.HorizontalJState = HorizontalJustify.Right;

            // The bar fills the outer 40 pixel column from the gamer tag's top down to the lives
            // box's top; it is not set from player.Health until UpdateHealth runs.
            if (rightJustify)
            {
                healthBar = new ProgressBar(parent.GraphicsDevice, new Rectangle(
                    GameScreen.TitleSafeRectangle.Right - powerBoxWidth,
                    (int)gamerTag.Position.Y,
                    powerBoxWidth,
                    (int)(lives.Position.Y - gamerTag.Position.Y)), 10, 0, Orientation.Vertical);
            }
            else
            {
                healthBar = new ProgressBar(parent.GraphicsDevice, new Rectangle(
                    GameScreen.TitleSafeRectangle.X,
                    (int)gamerTag.Position.Y,
                    powerBoxWidth,
                    (int)(lives.Position.Y - gamerTag.Position.Y)), 10, 0, Orientation.Vertical);
            }
        }

        /// <summary>
        /// chargeIndex must be 0 to 4 and valid for player.Charges; the box text is cleared and
        /// replaced with the current count.
        /// </summary>
        public void UpdateCharges(Player player, int chargeIndex)
        {
            chargeBoxes[chargeIndex].Clear();
            chargeBoxes[chargeIndex].Append(FadeableBox.Parse(player.Charges[chargeIndex].ToString()
                , spriteFont));
        }

        public void UpdateLives(Player player)
        {
            lives.Clear();
            lives.Append(FadeableBox.Parse(player.Lives.ToString(), spriteFont));
        }

        public void UpdateScore(Player player)
        {
            score.Clear();
            score.Append(FadeableBox.Parse(player.Score.ToString(), spriteFont));
        }

        public void UpdateHealth(Player player)
        {
            healthBar.Current = player.Health;
        }

        /// <summary>
        /// player.Charges may hold no more than five entries, since each index is looked up in the
        /// five chargeBoxes.
        /// </summary>
        public void UpdateAll(Player player)
        {
            for (int i = 0; i < player.Charges.Length; ++i)
            {
                UpdateCharges(player, i);
            }

            UpdateLives(player);

            UpdateHealth(player);

            UpdateScore(player);
        }

        /// <summary>
        /// Slot tints are fixed by index: white, yellow, blue, red, green for 0 to 4.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Player player)
        {
            // Each icon draws the frame chosen by player.Power[i] in the slot tint, then frame 8
            // over it at half opacity. Power values must be 0 to 8 to stay on the sheet. For a 900
            // wide sheet, frames are 100 wide, so Power[0] = 3 reads source x 300 and the overlay
            // reads x 800.
            spriteBatch.Draw(spriteSheet, powerRectangles[0],
                new Rectangle(player.Power[0] * spriteSheet.Width / 9,
                    0, (spriteSheet.Width / 9), spriteSheet.Height), Color.White);

            spriteBatch.Draw(spriteSheet, powerRectangles[0],
                new Rectangle(8 * spriteSheet.Width / 9,
                    0, (spriteSheet.Width / 9), spriteSheet.Height), Color.White * .5f);

            spriteBatch.Draw(spriteSheet, powerRectangles[1],
                new Rectangle(player.Power[1] * spriteSheet.Width / 9,
                    0, (spriteSheet.Width / 9), spriteSheet.Height), Color.Yellow);

            spriteBatch.Draw(spriteSheet, powerRectangles[1],
                new Rectangle(8 * spriteSheet.Width / 9,
                    0, (spriteSheet.Width / 9), spriteSheet.Height), Color.Yellow * .5f);

            spriteBatch.Draw(spriteSheet, powerRectangles[2],
                new Rectangle(player.Power[2] * spriteSheet.Width / 9,
                    0, (spriteSheet.Width / 9), spriteSheet.Height), Color.Blue);

            spriteBatch.Draw(spriteSheet, powerRectangles[2],
                new Rectangle(8 * spriteSheet.Width / 9,
                    0, (spriteSheet.Width / 9), spriteSheet.Height), Color.Blue * .5f);

            spriteBatch.Draw(spriteSheet, powerRectangles[3],
                new Rectangle(player.Power[3] * spriteSheet.Width / 9,
                    0, (spriteSheet.Width / 9), spriteSheet.Height), Color.Red);

            spriteBatch.Draw(spriteSheet, powerRectangles[3],
                new Rectangle(8 * spriteSheet.Width / 9,
                    0, (spriteSheet.Width / 9), spriteSheet.Height), Color.Red * .5f);

            spriteBatch.Draw(spriteSheet, powerRectangles[4],
                new Rectangle(player.Power[4] * spriteSheet.Width / 9,
                    0, (spriteSheet.Width / 9), spriteSheet.Height), Color.Green);

            spriteBatch.Draw(spriteSheet, powerRectangles[4],
                new Rectangle(8 * spriteSheet.Width / 9,
                    0, (spriteSheet.Width / 9), spriteSheet.Height), Color.Green * .5f);

            // Counts are drawn for slots 1 to 4 only; slot 0 shows just its icon.
            for (int i = 1; i < chargeBoxes.Length; ++i)
            {
                chargeBoxes[i].Draw(spriteBatch);
            }

            gamerTag.Draw(spriteBatch);
            // These labels appear only while the matching player flag is set, and their space
            // stays reserved otherwise.
            if (player.RapidFire)
                rapidFire.Draw(spriteBatch);
            if (player.MainUp)
                mainUp.Draw(spriteBatch);
            lives.Draw(spriteBatch);
            score.Draw(spriteBatch);

            healthBar.Draw(spriteBatch);
        }
    }
}
