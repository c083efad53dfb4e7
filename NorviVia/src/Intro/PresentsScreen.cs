/*
 * Intro screen that fades in a two-font "P" + "RESENTS" caption by character, then switches the
 * fade style to All and fades it out. When the fade-out finishes it reports "PresentsComplete"
 * through the callback, and it reports "Skip" whenever input.AnyPlayerStartOrA() is true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;

using NorviVia.Input;
using NorviVia.Text;
using NorviVia.Core;

namespace NorviVia.Intro
{
    class PresentsScreen : GameScreen
    {
        private FadeableBox presentsText;
        private SpriteFont presentsFont;
        private SpriteFont presentsFontSmall;

        public PresentsScreen(CallbackAction callBack)
            : base(callBack)
        {
        }

        /// <summary>
        /// This must run before Update or Draw, because presentsText is created only here. The
        /// larger font in lime supplies the first letter and the smaller font in white supplies the
        /// rest.
        /// </summary>
        public override void LoadContent(Game parent)
        {
            presentsFont = parent.Content.Load<SpriteFont>("Intro\\PresentsFont");
            presentsFontSmall = parent.Content.Load<SpriteFont>("Intro\\PresentsFontSmall");
            presentsText = new FadeableBox(FullScreenRectangle, parent.GraphicsDevice, FadeStyle.ByCharacter);
            presentsText.Append(new FadingStringPositionColor("P", presentsFont, Color.Lime, 0, true));
            presentsText.Append(new FadingStringPositionColor("RESENTS", presentsFontSmall, Color.White, 0, true));
            presentsText.Center();
        }

        public override void Update(InputManager input)
        {
            // Skipping does not return early, so the fade logic below still runs on the same
            // frame.
            if (input.AnyPlayerStartOrA())
            {
                callbackAction("Skip");
            }

            if (!presentsText.IsFadeInComplete)
            {
                presentsText.FadeIn();
            }
            else
            {
                // Fade-in uses ByCharacter and fade-out uses All. The style check below relies on
                // this switch, so completion is reported only during the fade-out phase.
                presentsText.FadeStyle = FadeStyle.All;
                presentsText.FadeOut();
            }

            if (presentsText.IsFadeOutComplete && presentsText.FadeStyle == FadeStyle.All)
            {
                callbackAction("PresentsComplete");
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            presentsText.Draw(spriteBatch);
        }
    }
}
