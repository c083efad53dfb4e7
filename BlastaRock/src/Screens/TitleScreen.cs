/*
 * Shows the title screen. The word "BLASTAROCK!" fades in letter by letter, and an explosion fires
 * at each letter once the letter before it has finished fading. After 30 updates a "press start"
 * prompt flickers. While player one has no controller the screen keeps asking the input manager
 * for one, and once a controller exists it invokes the callback. LoadContent must run before
 * Update or Draw, because it creates the title, the prompt, the background and the per-letter
 * flags.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Core;
using NorviVia.Input;
using NorviVia.Text;
using NorviVia.Particles;

namespace BlastaRock.Screens
{
    public class TitleScreen : GameScreen
    {
        private FadeableBox title;
        private ParticleEngine particleEngine;
        /// <summary>
        /// One flag per character of the title's first word; the title is a single word, so this
        /// covers every letter, including the exclamation mark.
        /// </summary>
        private bool[] characterExplosions;
        private bool startFade;
        private int delay;
        private FadeableBox connectController;
        private Texture2D background;

        public TitleScreen(ParticleEngine particleEngine, CallbackAction callback ) : base(callback)
        {
            this.particleEngine = particleEngine;
            this.delay = 0;
        }

        public override void LoadContent(Microsoft.Xna.Framework.Game parent)
        {
            SpriteFont tempFont = parent.Content.Load<SpriteFont>("TitleFont");
            this.title = new FadeableBox(GameScreen.FullScreenRectangle,
                parent.GraphicsDevice,
                FadeStyle.ByCharacter);
            this.title.Append(FadeableBox.Parse("BLASTAROCK!", tempFont, Color.OrangeRed));
            this.title.Center();

            // The array length is taken from the parsed text, so changing the title string resizes
            // it automatically.
            this.characterExplosions = new bool[this.title.Lines[0].Words[0].Characters.Length];
            for (int i = 0; i < characterExplosions.Length; ++i) characterExplosions[i] = false;

            startFade = false;

            this.connectController = new FadeableBox(TwoWaySplitScreenRectangleBottom,
                parent.GraphicsDevice);
            this.connectController.Append(FadeableBox.Parse("Press [START] or [A] to begin...", parent.Content.Load<SpriteFont>("Intro\\SplashFontSmall")));
            this.connectController.Center();
            this.background = parent.Content.Load <Texture2D>("BackGround0");            
        }

        public override void Update(NorviVia.Input.InputManager input)
        {
            this.particleEngine.Update();
            this.delay++;

            if (this.startFade)
            {
                this.title.FadeIn();
            }

            // On the first update, letter 0 explodes and the by-character fade-in starts; later
            // updates take the else branch.
            if (!this.characterExplosions[0])
            {
                characterExplosions[0] = true;
                this.particleEngine.NewExplosion(this.title.Lines[0].Words[0].Characters[0].PositionCenter,
                    20, 300f, 100f);
                startFade = true;                
            }

            else
            {
                // Letter i explodes only once letter i-1 reports its fade-in complete, so the
                // explosions chain left to right at the pace of the fade. Each flag stops a letter
                // from exploding twice.
                for (int i = 1; i < characterExplosions.Length; ++i)
                {
                    if (!characterExplosions[i] && title.Lines[0].Words[0].Characters[i - 1].IsFadeInComplete)
                    {
                        this.particleEngine.NewExplosion(this.title.Lines[0].Words[0].Characters[i].PositionCenter,
                            20, 300f, 100f);
                        characterExplosions[i] = true;
                    }
                }
            }

            // From the 31st update onward, both the prompt and the controller check are active;
            // Draw uses the same threshold to show the prompt.
            if (this.delay > 30)
            {
                this.connectController.Flicker();
                // Until player one's controller slot is filled, the input manager is polled for an
                // active controller; once it is filled, the callback is invoked on each such
                // update.
                if (input.PlayerControllers[0] == null)
                    input.GetActiveController();

                else
                    this.callbackAction();
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(background, GameScreen.FullScreenRectangle, Color.White);
            title.Draw(spriteBatch);
            if(this.delay > 30) this.connectController.Draw(spriteBatch);
            particleEngine.Draw(spriteBatch, new Vector2(0,0), 1.0f);          
        }
    }
}
