/*
 * Shows a static controls guide made of a background, a controller picture and seven text labels,
 * each label a FadeableBox built once in the constructor at a fixed screen position. Update
 * watches only player one's B button and then calls the callback with no arguments, so whoever
 * created the screen decides where to go next. Draw layers the background first, then the
 * controller, then the labels on top.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Input;
using NorviVia.Text;
using NorviVia.Core;

namespace BlastaRock.Screens
{
    public class HelpScreen : GameScreen
    {
        private Texture2D controller;
        /// <summary>
        /// A 512x512 square at (384,104). The label rectangles below are hand-placed relative to
        /// it, so moving this picture means moving every label too.
        /// </summary>
        private Rectangle controllerRectangle;
        private FadeableBox y;
        private FadeableBox a;
        private FadeableBox b;
        private FadeableBox x;
        private FadeableBox lStick;
        private FadeableBox rStick;
        private FadeableBox start;
        private Texture2D backGround;

        public HelpScreen(Game parent, SpriteFont spriteFont, CallbackAction callback)
            : base(callback)
        {
            controller = parent.Content.Load<Texture2D>(@"con_top_persp1");
            backGround = parent.Content.Load<Texture2D>(@"background1");
            controllerRectangle = new Rectangle(384, 104, 512, 512);

            // Each label gets its own 400x200 box, anchored by its top-left corner near the
            // pictured button. The size is the same for all seven labels; only the position
            // differs.
            y = new FadeableBox(new Rectangle(820,290,400,200),parent.GraphicsDevice);
            y.Append(FadeableBox.Parse("Mine", spriteFont));

            a = new FadeableBox(new Rectangle(800, 375, 400, 200), parent.GraphicsDevice);
            a.Append(FadeableBox.Parse("Super Weapon", spriteFont));

            b = new FadeableBox(new Rectangle(840, 340, 400, 200), parent.GraphicsDevice);
            b.Append(FadeableBox.Parse("laser", spriteFont));

            x = new FadeableBox(new Rectangle(750, 340, 400, 200), parent.GraphicsDevice);
            x.Append(FadeableBox.Parse("Shield", spriteFont));

            lStick = new FadeableBox(new Rectangle(425, 360, 400, 200), parent.GraphicsDevice);
            lStick.Append(FadeableBox.Parse("Move", spriteFont));

            rStick = new FadeableBox(new Rectangle(700, 450, 400, 200), parent.GraphicsDevice);
            rStick.Append(FadeableBox.Parse("Fire", spriteFont));

            start = new FadeableBox(new Rectangle(680, 350, 400, 200), parent.GraphicsDevice);
            start.Append(FadeableBox.Parse("Pause", spriteFont));
        }

        public override void LoadContent(Game parent)
        {
        }

        public override void Update(InputManager inputManager)
        {
            // Only controller 0 is read, so other players cannot close this screen.
            if(inputManager.PlayerControllers[0].IsPressed(Microsoft.Xna.Framework.Input.Buttons.B))
            {
                callbackAction();
            }
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(backGround, FullScreenRectangle, Color.White);
            spriteBatch.Draw(controller, controllerRectangle, Color.White);
            y.Draw(spriteBatch);
            a.Draw(spriteBatch);
            b.Draw(spriteBatch);
            x.Draw(spriteBatch);
            lStick.Draw(spriteBatch);
            rStick.Draw(spriteBatch);
            start.Draw(spriteBatch);
        }
    }
}
