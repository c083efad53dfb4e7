/*
 * Draws a texture whose transparency lives in the alpha of its color, moved one fixed step toward
 * fully opaque or fully clear on each FadeIn, FadeOut or Flicker call. The direction flag and the
 * alpha together decide when a fade counts as complete. Flicker uses those checks to bounce alpha
 * between 0 and 255.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Core;

namespace NorviVia.Text
{
    public class FadingTexture2D : DrawableTexture2D, IFadeable
    {
        bool isFadeIn;
        /// <summary>
        /// The base step per call: Normal moves alpha by 5, Fast by 10, and Slow by 2 after integer
        /// halving.
        /// </summary>
        byte fadeAmount = 5;

        public bool IsFadeInComplete
        {
            get
            {
                // This only reports incomplete while fading in, so it is true whenever the
                // direction is out, whatever the alpha.
                if (isFadeIn && color.A != 255) return false;
                return true;
            }
        }
        public bool IsFadeOutComplete
        {
            get
            {
                if (!isFadeIn && color.A != 0) return false;
                return true;
            }
        }

        /// <summary>
        /// If the fader should fade in or out
        /// </summary>
        public bool IsFadeIn
        {
            get { return isFadeIn; }
            set { isFadeIn = value; }
        }

        /// <summary>
        /// The shorter constructors chain to the last one, defaulting to the origin, the texture's
        /// height, White, alpha 255 and fading out.
        /// </summary>
        public FadingTexture2D(Texture2D texture)
            : this(texture, new Vector2(), texture.Height, Color.White) { }

        public FadingTexture2D(Texture2D texture, byte initialAlpha, bool initialFadeState)
            : this(texture, new Vector2(), texture.Height, Color.White, initialAlpha, initialFadeState) { }

        public FadingTexture2D(Texture2D texture, float height, byte initialAlpha, bool initialFadeState)
            : this(texture, new Vector2(), height, Color.White, initialAlpha, initialFadeState) { }

        public FadingTexture2D(Texture2D texture, Vector2 position)
            : this(texture, position, texture.Height, Color.White) { }

        public FadingTexture2D(Texture2D texture, Vector2 position, byte initialAlpha, bool initialFadeState)
            : this(texture, position, texture.Height, Color.White, initialAlpha, initialFadeState) { }

        public FadingTexture2D(Texture2D texture, Vector2 position, float height)
            : this(texture, position, height, Color.White) { }

        public FadingTexture2D(Texture2D texture, Vector2 position, float height, byte initialAlpha, bool initialFadeState)
            : this(texture, position, height, Color.White, initialAlpha, initialFadeState) { }

        public FadingTexture2D(Texture2D texture, Vector2 position, float height, Color color)
            : this(texture, position, height, color, 255, false) { }

        public FadingTexture2D(Texture2D texture, Vector2 position, float height, Color color, byte initialAlpha, bool initialFadeState)
            : base(texture, position, height, color)
        {
            // Replaces any alpha in the passed color with initialAlpha.
            this.color.A = initialAlpha;
            isFadeIn = initialFadeState;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            Color newColor = this.color;
            // Multiplying a Color by a float scales all four channels, alpha included, by A / 255;
            // with A at 128 each channel is roughly halved.
            spriteBatch.Draw(this.texture, this.position, newColor * (this.color.A / 255f));
        }

        public void FadeIn()
        {
            isFadeIn = true;
            UpdateFade(FadeSpeed.Normal);
        }

        public void FadeIn(FadeSpeed speed)
        {
            isFadeIn = true;
            UpdateFade(speed);
        }

        public void FadeOut()
        {
            FadeOut(FadeSpeed.Normal);
        }

        public void FadeOut(FadeSpeed speed)
        {
            isFadeIn = false;
            UpdateFade(speed);
        }

        public void Flicker()
        {
            // Trace: fading in from 100, the first test fades in to 105, then the second test,
            // seeing direction in, fades in again to 110. At 255 the first test switches to fading
            // out. Each call therefore moves alpha two steps and reverses at 0 and 255.
            if (!IsFadeInComplete) FadeIn();
            else FadeOut();

            if (!IsFadeOutComplete) FadeOut();
            else FadeIn();
        }

        private void UpdateFade(FadeSpeed speed)
        {
            byte amount = fadeAmount;
            if (speed == FadeSpeed.Fast) amount *= 2;
            if (speed == FadeSpeed.Slow) amount /= 2;

            if (isFadeIn)
            {
                // The sum is computed as an int, so 250 + 5 hits the cap and becomes 255 instead
                // of wrapping the byte.
                if (this.color.A + amount < 255) this.color.A += amount;
                else this.color.A = 255;
            }
            else
            {
                // Likewise, 3 - 5 goes negative as an int and clamps to 0.
                if (this.color.A - amount > 0) this.color.A -= amount;
                else this.color.A = 0;
            }
        }
    }
}
