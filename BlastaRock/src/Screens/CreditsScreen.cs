/*
 * Shows the credits as a paged list over a full-screen background, built once in the constructor
 * from heading lines in Tomato and entry lines in LawnGreen. Each update first advances the list,
 * then controller 0 either leaves through the callback on B or pages down or up. LoadContent does
 * nothing because everything is loaded in the constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorviVia.Core;
using NorviVia.Input;
using NorviVia.Menus;
using NorviVia.Text;

namespace BlastaRock.Screens
{
    public class CreditsScreen : GameScreen
    {
        PagedDisplayMenu credits;
        Texture2D background;

        public CreditsScreen(Game parent, CallbackAction callback)
            : base(callback)
        {
            SpriteFont menuFont = parent.Content.Load<SpriteFont>("MenuFont");

            background = parent.Content.Load<Texture2D>("BackGround1");

            credits = new PagedDisplayMenu(parent);
            credits.AddMenuItem(FadeableBox.Parse("Design & Programming:",
                menuFont, Color.Tomato));
            credits.AddMenuItem(FadeableBox.Parse("Alex Carter", menuFont,
                Color.LawnGreen));
            // Empty lines act as spacers between credit sections.
            credits.AddMenuItem(FadeableBox.Parse("", menuFont, Color.LawnGreen));
            credits.AddMenuItem(FadeableBox.Parse("Music:",
                menuFont, Color.Tomato));
            credits.AddMenuItem(FadeableBox.Parse("Under license from " +
                "Morgan Ellis", menuFont, Color.LawnGreen));
            credits.AddMenuItem(FadeableBox.Parse("(www.incompetech.com)",
                menuFont, Color.LawnGreen));
            credits.AddMenuItem(FadeableBox.Parse("", menuFont, Color.LawnGreen));
            credits.AddMenuItem(FadeableBox.Parse("Sound Effects:",
                menuFont, Color.Tomato));
            credits.AddMenuItem(FadeableBox.Parse("Under license from SoundRangers",
                menuFont, Color.LawnGreen));
            credits.AddMenuItem(FadeableBox.Parse("(www.soundrangers.com)",
                menuFont, Color.LawnGreen));
            credits.AddMenuItem(FadeableBox.Parse("Voice Acting & Recording:",
                menuFont, Color.Tomato));
            credits.AddMenuItem(FadeableBox.Parse("Sam Rivers", menuFont,
                Color.LawnGreen));
        }

        public override void LoadContent(Game parent)
        {
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The background is drawn first so the credit lines appear over it.
            spriteBatch.Draw(background, FullScreenRectangle, Color.White);
            credits.Draw(spriteBatch);
        }

        public override void Update(InputManager input)
        {
            // The list's own update runs every frame, whatever the input.
            credits.Update();
            // The if/else chain handles at most one input per frame, and B takes precedence over
            // the directions.
            if (input.PlayerControllers[0].IsPressed(
                    Buttons.B))
                callbackAction();
            else if (input.PlayerControllers[0].IsDirection(
                Direction.Down))
                credits.Next(false);
            else if (input.PlayerControllers[0].IsDirection(
                Direction.Up))
                credits.Previous(false);
        }
    }
}
