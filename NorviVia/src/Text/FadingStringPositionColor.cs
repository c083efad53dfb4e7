using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Core;

namespace NorviVia.Text
{
    /// <summary>
    /// Fadeable,  Position, and Color
    /// </summary>
    public class FadingStringPositionColor : StringPositionColor, IFadeable, ISplittable<IFadeable>
    {
        /// <summary>
        /// Determines if the Text should be fading in. If false, the
        /// Text fades out, or stays fully transparent.
        /// </summary>
        private bool isFadeIn;

        /// <summary>
        /// Returns whether the fade was <c>FadeIn</c> and complete, or not
        /// <c>FadeOut</c>.
        /// </summary>
        public bool IsFadeInComplete
        {
            get
            {
                // Reports true whenever the fade direction is out, so this only means "finished
                // fading in" while isFadeIn is set.
                if (!isFadeIn || color.A == 255)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns whether the fade was <c>FadeOut</c> and complete, or not
        /// <c>FadeIn</c>.
        /// </summary>
        public bool IsFadeOutComplete
        {
            get
            {
                // Likewise true for the whole of a fade in; a caller has to check the direction as
                // well, as IntroScreen does with FadeStyle.
                if (isFadeIn || color.A == 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Get whether to fade in or not (another way to call <c>FadeIn</c> and <c>FadeOut</c>)
        /// </summary>
        public bool IsFadeIn
        {
            get { return isFadeIn; }
            set { isFadeIn = value; }
        }

        /// <summary>Constructs a <c>Text</c> class copy.
        /// Useful for constructing <c>StringPositionColor</c>s from <c>FormattedString</c>.
        /// </summary>
        /// <param name="fString">The <c>FormattedString</c> to construct from.</param>
        /// <remarks><c>isFadeIn</c> is set to <c>false</c>, and <c>color.A</c> to its starting value <c>0</c></remarks>
        [System.Obsolete("Use string, SpriteFont, Color")]
        public FadingStringPositionColor(FormattedString fString) : this(fString, default(Vector2)) { }

        /// <summary>Constructs a <c>Text</c> class copy.
        /// Useful for constructing <c>StringPositionColor</c>s from <c>FormattedString</c>.
        /// </summary>
        /// <param name="fString">The <c>FormattedString</c> to construct from.</param>
        /// <param name="initialAlpha">The initial <c>A</c> part of the base <c>Color</c>.</param>
        /// <param name="initialFadeState">The initial state of <see cref="isFadeIn"/></param>
        [System.Obsolete("Use string, SpriteFont, Color, byte, bool")]
        public FadingStringPositionColor(FormattedString fString, byte initialAlpha, bool initialFadeState)
            : this(fString, default(Vector2), initialAlpha, initialFadeState) { }

        /// <summary>Constructs a <c>Text</c> class copy.
        /// Useful for constructing <c>StringPositionColor</c>s from <c>FormattedString</c>.
        /// </summary>
        /// <param name="fString">The <c>FormattedString</c> to construct from.</param>
        /// <param name="baseTextPosition">The position to draw the text at.</param>
        [System.Obsolete("Use string, SpriteFont, Color, Vector2")]
        public FadingStringPositionColor(FormattedString fString, Vector2 baseTextPosition)
            : this(fString, baseTextPosition, 255, false) { }

        /// <summary>Constructs a <c>Text</c> class copy.
        /// Useful for constructing <c>StringPositionColor</c>s from <c>FormattedString</c>.
        /// </summary>
        /// <param name="fString">The <c>FormattedString</c> to construct from.</param>
        /// <param name="baseTextPosition">The position to draw the text at.</param>
        /// <param name="initialAlpha">The initial <c>A</c> part of the base <c>Color</c>.</param>
        /// <param name="initialFadeState">The initial state of <see cref="isFadeIn"/></param>
        [System.Obsolete("Use string, SpriteFont, Color, Vector2, byte, bool")]
        public FadingStringPositionColor(FormattedString fString, Vector2 baseTextPosition, byte initialAlpha, bool initialFadeState)
            : this(fString.Text, fString.SpriteFont, fString.Color, baseTextPosition, initialAlpha, initialFadeState) { }

        /// <summary>Constructs an instance of the <c>StringFade</c> class.</summary>
        /// <param name="text"><c>string</c> value.</param>
        /// <param name="spriteFont">Specific set of <c>Char</c>s with a specific font. <see cref="SpriteFont"/></param>
        public FadingStringPositionColor(string text, SpriteFont spriteFont)
            : this(text, spriteFont, Color.White, default(Vector2), 255, false) { }

        /// <summary>Constructs an instance of the <c>StringFade</c> class.</summary>
        /// <param name="text"><c>string</c> value.</param>
        /// <param name="spriteFont">Specific set of <c>Char</c>s with a specific font. <see cref="SpriteFont"/></param>
        /// <param name="color">Base <c>Color</c> of the text. <see cref="Color"/></param>
        public FadingStringPositionColor(string text, SpriteFont spriteFont, Color color)
            : this(text, spriteFont, color, default(Vector2), 255, false) { }

        /// <summary>Constructs an instance of the <c>StringFade</c> class.</summary>
        /// <param name="text"><c>string</c> value.</param>
        /// <param name="spriteFont">Specific set of <c>Char</c>s with a specific font. <see cref="SpriteFont"/></param>
        /// <param name="color">Base <c>Color</c> of the text. <see cref="Color"/></param>
        /// <param name="initialAlpha">The initial <c>A</c> part of the base <c>Color</c>.</param>
        /// <param name="initialFadeState">The initial state of <see cref="isFadeIn"/></param>
        public FadingStringPositionColor(string text, SpriteFont spriteFont, Color color, byte initialAlpha, bool initialFadeState)
            : this(text, spriteFont, color, default(Vector2), initialAlpha, initialFadeState) { }

        /// <summary>Constructs an instance of the <c>StringFade</c> class.</summary>
        /// <param name="text"><c>string</c> value.</param>
        /// <param name="spriteFont">Specific set of <c>Char</c>s with a specific font. <see cref="SpriteFont"/></param>
        /// <param name="color">Base <c>Color</c> of the text. <see cref="Color"/></param>
        /// <param name="baseTextPosition">The position to draw the text at.</param>
        public FadingStringPositionColor(string text, SpriteFont spriteFont, Color color, Vector2 baseTextPosition)
            : this(text, spriteFont, color, baseTextPosition, 255, false) { }

        /// <summary>The default amount to fade <c>A</c> by.</summary>
        private byte fadeAmount = 5;

        /// <summary>Constructs an instance of the <c>StringFade</c> class.</summary>
        /// <param name="text"><c>string</c> value.</param>
        /// <param name="spriteFont">Specific set of <c>Char</c>s with a specific font. <see cref="SpriteFont"/></param>
        /// <param name="color">Base <c>Color</c> of the text. <see cref="Color"/></param>
        /// <param name="baseTextPosition">The position to draw the text at.</param>
        /// <param name="initialAlpha">The initial <c>A</c> part of the base <c>Color</c>.</param>
        /// <param name="initialFadeState">The initial state of <see cref="isFadeIn"/></param>
        public FadingStringPositionColor(string text, SpriteFont spriteFont, Color color, Vector2 baseTextPosition, byte initialAlpha, bool initialFadeState)
            : base(text, spriteFont, new Color(color.R, color.G, color.B, initialAlpha), baseTextPosition)
        {
            // The starting alpha comes in through the colour passed to base; the RGB values are
            // kept and A is replaced.
            this.isFadeIn = initialFadeState;
        }

        /// <see cref="IDrawableRGS.Draw"/>
        public override void Draw(SpriteBatch spriteBatch)
        {
            Color colorTemp = this.color;
            // Scales the whole colour by alpha, including RGB, so text fades toward black as well
            // as toward transparent.
            spriteBatch.DrawString(spriteFont, text, position, colorTemp * ((float)this.color.A / 255.0f));
        }

        /// <summary>Sets <see cref="isFadeIn"/> to <c>true</c>.</summary>
        public void FadeIn()
        {
            isFadeIn = true;
            UpdateFade(FadeSpeed.Normal);
        }

        /// <see cref="IFadeable.FadeIn(FadeSpeed)"/>
        public void FadeIn(FadeSpeed speed)
        {
            isFadeIn = true;
            UpdateFade(speed);
        }

        /// <summary>Sets <see cref="isFadeIn"/> to <c>false</c>.</summary>
        public void FadeOut()
        {
            FadeOut(FadeSpeed.Normal);
        }

        /// <see cref="IFadeable.FadeOut(FadeSpeed)"/>
        public void FadeOut(FadeSpeed speed)
        {
            isFadeIn = false;
            UpdateFade(speed);
        }

        /// <see cref="IFadeable.Flicker()"/>
        public void Flicker()
        {
            // The first block steps the fade toward the unfinished end, or reverses it; the second
            // block can then reverse it again on the same call, so one call may move alpha twice.
            if (!IsFadeInComplete)
            {
                FadeIn();
            }
            else
            {
                FadeOut();
            }

            if (!IsFadeOutComplete)
            {
                FadeOut();
            }
            else
            {
                FadeIn();
            }
        }

        /// <see cref="ISplittable{T}.Split"/>
        public IFadeable[] Split()
        {
            // Creates one element per character, each positioned just after the width of the one
            // before; an empty text gives an empty array.
            FadingStringPositionColor[] chars = new FadingStringPositionColor[this.text.Length];

            if (chars.Length > 0)
            {
                // Each character copies the current alpha and fade direction, so a split mid-fade
                // continues from the same point.
                chars[0] = new FadingStringPositionColor(
                   this.text[0].ToString()
                   , this.spriteFont
                   , this.color, this.position
                   , this.color.A
                   , this.isFadeIn);

                for (int i = 1; i < chars.Length; i++)
                {
                    chars[i] = new FadingStringPositionColor(
                       this.text[i].ToString()
                       , this.spriteFont
                       , this.color
                       , new Vector2(chars[i - 1].Position.X + chars[i - 1].Width, position.Y)
                       , this.color.A
                       , this.isFadeIn);
                }
            }
            return chars;
        }

        /// <summary>
        /// Updates fade alpha.
        /// </summary>
        private void UpdateFade(FadeSpeed speed)
        {
            byte tempFadeAmount = this.fadeAmount;
            if (speed == FadeSpeed.Fast)
            {
                // With the default of 5, Fast steps by 10 per call; byte arithmetic wraps past
                // 255, so fadeAmount must stay at 127 or below.
                tempFadeAmount *= 2;
            }
            if (speed == FadeSpeed.Slow)
            {
                // Slow uses integer division, so 5 becomes 2; a fadeAmount of 1 would give 0, and
                // the fade would never complete.
                tempFadeAmount /= 2;
            }

            if (isFadeIn)
            {
                // Compared as int, so a sum at or above 255 is clamped to 255 instead of wrapping
                // the byte.
                if (color.A + tempFadeAmount < 255)
                    color.A += tempFadeAmount;
                else
                {
                    color.A = 255;
                }
            }
            else
            {
                // Clamps at 0 so the byte never underflows; alpha 3 minus 5 becomes 0.
                if (color.A - tempFadeAmount > 0)
                    color.A -= tempFadeAmount;
                else
                {
                    color.A = 0;
                }
            }
        }
    }
}
