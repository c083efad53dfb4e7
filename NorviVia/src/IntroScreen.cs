/*
 * Plays a title splash that loads a logo background and two fonts, then builds three stacked text
 * rows, each a large lime initial followed by smaller white letters. Update fades the rows in one
 * at a time, then fades all three out together, and reports progress through the base class's
 * callback. The callback gets "Skip" whenever any player presses Start or A, and "IntroComplete"
 * once the last row has faded out. LoadContent must run before Update or Draw, because both index
 * into the row array it creates.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

using NorviVia.Core;
using NorviVia.Menus;
using NorviVia.Input;
using NorviVia.Text;

namespace NorviVia
{
    class IntroScreen : GameScreen
    {
        private Texture2D logoTexture;
        private SpriteFont splashFont, splashFontSmall;

        /// <summary>
        /// Three rows whose index sets both their vertical order and the order they fade in.
        /// </summary>
        FadeableBox[] logoText;

        public IntroScreen(CallbackAction callback) : base(callback) { }

        public override void LoadContent(Game parent)
        {
            logoTexture = parent.Content.Load<Texture2D>("Intro\\LogoMainBackGround");
            splashFont = parent.Content.Load<SpriteFont>("Intro\\SplashFont");
            splashFontSmall = parent.Content.Load<SpriteFont>("Intro\\SplashFontSmall");

            logoText = new FadeableBox[3];

            // Every part is built with alpha 0 and fade-in set to true, so rows start invisible
            // and are ready to fade in.
            logoText[0] = new FadeableBox
                (
                    new Rectangle(700, 400, 1280, 200), 
                    parent.GraphicsDevice, 
                    FadeStyle.ByCharacter
                );

            logoText[0].Append(
                new FadingStringPositionColor
                (
                    "B", 
                    splashFont, 
                    Color.Lime, 
                    0,
                    true
                ));
            logoText[0].Append(
                new FadingStringPositionColor
                (
                    "RIGHT", 
                    splashFontSmall, 
                    Color.White, 
                    0, 
                    true
                ));

            logoText[0].TrimExcess();
            
            // Row 1 sits directly under row 0. For example, its Y is 400 plus row 0's height.
            logoText[1] = new FadeableBox
                (
                    new Rectangle
                        (
                            logoText[0].Rectangle.X,
                            logoText[0].Rectangle.Y + (int)logoText[0].Height,
                            1280,
                            200
                        ),
                    parent.GraphicsDevice,
                    FadeStyle.ByCharacter
                );

            logoText[1].Append(
                new FadingStringPositionColor
                (
                    "P",
                    splashFont,
                    Color.Lime,
                    0,
                    true
                ));
            logoText[1].Append(
                new FadingStringPositionColor
                (
                    "IXEL",
                    splashFontSmall,
                    Color.White,
                    0,
                    true
                ));

            logoText[1].TrimExcess();
            
            // Row 2 is offset from row 1's Y by row 0's height rather than row 1's, so the even
            // spacing depends on rows 0 and 1 having the same height.
            logoText[2] = new FadeableBox
                (
                    new Rectangle
                        (
                            logoText[0].Rectangle.X,
                            logoText[1].Rectangle.Y + (int)logoText[0].Height,
                            1280,
                            200
                        ),
                    parent.GraphicsDevice,
                    FadeStyle.ByCharacter
                );

            logoText[2].Append(
                new FadingStringPositionColor
                (
                    "W",
                    splashFont,
                    Color.Lime,
                    0,
                    true
                ));
            logoText[2].Append(
                new FadingStringPositionColor
                (
                    "ORKS",
                    splashFontSmall,
                    Color.White,
                    0,
                    true
                ));

            logoText[2].TrimExcess();
        }

        public override void Update(InputManager input)
        {
            if (input.AnyPlayerStartOrA())
            {
                // Update does not return after this, so the fade logic below still runs in the
                // same call.
                callbackAction("Skip");
            }

            // Only the first row that has not finished fading in advances each frame, so a row
            // starts only after the one above it is fully shown.
            if (!logoText[0].IsFadeInComplete)
            {
                logoText[0].FadeIn();
            }
            else if (!logoText[1].IsFadeInComplete)
            {
                logoText[1].FadeIn();
            }
            else if (!logoText[2].IsFadeInComplete)
            {
                logoText[2].FadeIn();
            }
            else
            {
                for (int i = 0; i < logoText.Length; i++)
                {
                    // Switching to FadeStyle.All makes each row fade as a whole rather than by
                    // character. It is reassigned on every frame of the fade-out phase.
                    logoText[i].FadeStyle = FadeStyle.All;
                    logoText[i].FadeOut();
                }
            }

            // FadeStyle becomes All only in the fade-out branch above, so this check keeps
            // "IntroComplete" from firing before fade-out has begun.
            if (logoText[2].IsFadeOutComplete && logoText[2].FadeStyle == FadeStyle.All)
            {
                callbackAction("IntroComplete");
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The logo is stretched to the title-safe area and drawn first, so the text rows
            // appear on top of it.
            spriteBatch.Draw(logoTexture, TitleSafeRectangle, Color.White);

            for (int i = 0; i < logoText.Length; i++)
            {
                logoText[i].Draw(spriteBatch);
            }
        }
    }
}
