/*
 * Shows a purchase prompt over a screenshot: a title, a price block and a feature list, each a
 * FadeableBox assembled in the constructor from several parsed pieces. Each frame, Update checks
 * three things in priority order: controller 0's A press, whether the game is still a trial, and
 * controller 0's B press. Only the first that applies acts. A opens the marketplace or a sign-in
 * prompt, leaving trial mode closes the screen with no arguments, and B closes it with
 * "Dismissed".
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Core;
using NorviVia.Text;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using NorviVia.Input;

namespace BlastaRock.Screens
{
    public class TrialError : GameScreen
    {
        Texture2D backGround;
        SpriteFont menuFont;
        SpriteFont splashFont;
        SpriteFont splashFontSmall;
        SpriteFont titleFont;

        FadeableBox title;
        FadeableBox price;
        FadeableBox features;

        public TrialError(Game1 parent, CallbackAction callback)
            : base(callback)
        {
            backGround = parent.Content.Load<Texture2D>("ScreenShot");
            titleFont = parent.Content.Load<SpriteFont>("TitleFont");
            splashFont = parent.Content.Load<SpriteFont>(@"Intro\SplashFont");
            splashFontSmall = parent.Content.Load<SpriteFont>(@"Intro\SplashFontSmall");
            menuFont = parent.Content.Load<SpriteFont>("MenuFont");

            title = new FadeableBox(new Rectangle(0, TitleSafeRectangle.Y, FullScreenRectangle.Width, 300), parent.GraphicsDevice);
            title.Append(FadeableBox.Parse("BLASTAROCK!", titleFont));
            title.HorizontalJState = NorviVia.Text.HorizontalJustify.Center;

            // The price is three parts stacked by their embedded line breaks, each in its own
            // font, with the amount in lime.
            price = new FadeableBox(new Rectangle(180, 320, 500, 350), parent.GraphicsDevice);
            price.Append(FadeableBox.Parse("Just \n", splashFont));
            price.Append(FadeableBox.Parse("  80 \n", titleFont, Color.Lime));
            price.Append(FadeableBox.Parse("    MSP", splashFontSmall));

            // Sits right of the price box with the same top and height. Every feature line ends
            // with a line break except the last.
            features = new FadeableBox(new Rectangle(700, 320, 500, 350), parent.GraphicsDevice);
            features.Append(FadeableBox.Parse("[A] Buy Now For: \n", splashFont, Color.Lime));
            features.Append(FadeableBox.Parse("    - 15 Levels of blasting action! \n", menuFont));
            features.Append(FadeableBox.Parse("    - 13 Unlockable Weapons! \n", menuFont));
            features.Append(FadeableBox.Parse("    - 7 Unlockable Ranks! \n", menuFont));
            features.Append(FadeableBox.Parse("    - RGS Awardments! \n", menuFont));
            features.Append(FadeableBox.Parse("    - Online Scoreboards!", menuFont));

        }

        public override void LoadContent(Game parent)
        {
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(backGround, FullScreenRectangle, Color.White);

            title.Draw(spriteBatch);
            price.Draw(spriteBatch);
            features.Draw(spriteBatch);
        }

        public override void Update(NorviVia.Input.InputManager input)
        {
            // A takes precedence this frame, so the trial check and B are not looked at.
            if (input.PlayerControllers[0].IsPressed(Buttons.A))
            {
                // A from a player who is not signed in does nothing.
                if (input.PlayerControllers[0].SignedIn) // Only relevant if player is 1
                {
                    // A Live sign-in plus purchase privilege opens the marketplace for that
                    // controller. Otherwise the sign-in guide is shown with one pane and
                    // online-only set to false.
                    if (input.PlayerControllers[0].Gamer.IsSignedInToLive && input.PlayerControllers[0].Gamer.Privileges.AllowPurchaseContent)
                    {
                        try
                        {
                            // Skipped while the Guide is already visible. Any exception from the
                            // Guide call is swallowed, leaving the screen unchanged.
                            if (!Guide.IsVisible)
                            {
                                Guide.ShowMarketplace(input.PlayerControllers[0].PlayerIndex);
                            }
                        }
                        catch
                        {

                        }
                    }
                    else
                    {
                        try
                        {
                            if (!Guide.IsVisible)
                            {
                                Guide.ShowSignIn(1, false);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            else if(!Guide.IsTrialMode)
            {
                // Reached when A is not pressed and the game is no longer in trial mode, so after
                // a purchase the screen closes on a later frame.
                callbackAction();
            }
            else if(input.PlayerControllers[0].IsPressed(Buttons.B))
            {
                // B dismisses only while still in trial mode, and "Dismissed" lets the caller tell
                // this apart from the plain close.
                callbackAction("Dismissed");
            }
        }
    }
}
