#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using NorviVia.Input;
using NorviVia.Text;
#endregion

namespace NorviVia.Core {
    /// <summary>
    /// A screen to show a message that must be responded to.
    /// </summary>
    public class MessageScreen : GameScreen2 {
        protected Texture2D plainWhite;                 // An opaque image to use in the background.
        protected int playerID;                         // Which player this screen is for.
        protected Game parent;                          // The game this is a screen of.
        private FadeableBox textBox;                    // The message to display.

        /// <summary>
        /// A simple constructor.
        /// </summary>
        /// <param name="parent">The game that owns this screen.</param>
        /// <param name="callbacks">The callbacks to handle button presses on the screen.</param>
        public MessageScreen(Game parent, Dictionary<Buttons, ActionAndArguments> callbacks)
            : this(parent, callbacks, 4) {
        }

        /// <summary>
        /// A simpler constructor that assumes a generic markup string.
        /// </summary>
        /// <param name="parent">The game that owns this screen.</param>
        /// <param name="callbacks">The callbacks to handle button presses on the screen.</param>
        /// <param name="markUpStringMessage">The marked up message to display.</param>
        public MessageScreen(Game parent, Dictionary<Buttons, ActionAndArguments> callbacks, string markUpStringMessage)
            : this(parent, callbacks, markUpStringMessage, parent.Content.Load<SpriteFont>(@"Fonts\Andy20")) {
        }

        /// <summary>
        /// A simplified constructor for general use.
        /// </summary>
        /// <param name="parent">The game that owns this screen.</param>
        /// <param name="callbacks">The callbacks to handle button presses on the screen.</param>
        /// <param name="markUpStringMessage">The marked up message to display.</param>
        /// <param name="spriteFont">The font to display the message with.</param>
        public MessageScreen(Game parent, Dictionary<Buttons, ActionAndArguments> callbacks, string markUpStringMessage, SpriteFont spriteFont)
            : this(parent, callbacks, markUpStringMessage, spriteFont, 4) {
        }

        /// <summary>
        /// The overall constructor for general use.
        /// </summary>
        /// <param name="parent">The game that owns this screen.</param>
        /// <param name="callbacks">The callbacks to handle button presses on the screen.</param>
        /// <param name="playerID">Which player this screen is for.</param>
        public MessageScreen(Game parent, Dictionary<Buttons, ActionAndArguments> callbacks, int playerID)
            : this(parent, callbacks, "", parent.Content.Load<SpriteFont>(@"Fonts\Andy20"), playerID) {
        }

        /// <summary>
        /// The overall constructor for general use.
        /// </summary>
        /// <param name="parent">The game that owns this screen.</param>
        /// <param name="callbacks">The callbacks to handle button presses on the screen.</param>
        /// <param name="markUpStringMessage">The marked up message to display.</param>
        /// <param name="playerID">Which player this screen is for.</param>
        public MessageScreen(Game parent, Dictionary<Buttons, ActionAndArguments> callbacks, string markUpStringMessage, int playerID)
            : this(parent, callbacks, markUpStringMessage, parent.Content.Load<SpriteFont>(@"Fonts\Andy20"), playerID) {
        }

        /// <summary>
        /// The overall constructor for general use.
        /// </summary>
        /// <param name="parent">The game that owns this screen.</param>
        /// <param name="callbacks">The callbacks to handle button presses on the screen.</param>
        /// <param name="markUpStringMessage">The marked up message to display.</param>
        /// <param name="spriteFont">The font to display the message with.</param>
        /// <param name="playerID">Which player this screen is for.</param>
        public MessageScreen(Game parent, Dictionary<Buttons, ActionAndArguments> callbacks, string markUpStringMessage, SpriteFont spriteFont, int playerID)
            : base(callbacks) {
            this.parent = parent;
            this.playerID = playerID;
            // A single white pixel, stretched and tinted when drawn, gives a solid background for
            // any rectangle without loading an image. Each screen instance creates its own.
            plainWhite = new Texture2D(parent.GraphicsDevice, 1, 1);
            plainWhite.SetData(new[] { Color.White });
            // An empty message, as in the constructor taking only a player ID, leaves textBox
            // null, so only the background is drawn.
            if (markUpStringMessage != "")
                textBox = new FadeableBox(QuarterScreenRectangleCenter, parent.GraphicsDevice, FadeableBox.Parse(markUpStringMessage, spriteFont), HorizontalJustify.Center, VerticalJustify.Center);
        }

        /// <summary>
        /// Loads content for the game.
        /// </summary>
        /// <param name="parent">The game that owns this screen.</param>
        public override void LoadContent(Game parent) { }

        /// <summary>
        /// Draws the game.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch to draw with.</param>
        public override void Draw(SpriteBatch spriteBatch) {
            // Multiplying by .25f scales every channel, alpha included, so the white drops to
            // about a quarter of full strength.
            spriteBatch.Draw(plainWhite, QuarterScreenRectangleCenter, Color.White * .25f);
            // Null when the screen was built with an empty message.
            if (textBox != null)
                textBox.Draw(spriteBatch);
        }

        /// <summary>
        /// Updates the menu.
        /// </summary>
        /// <param name="input">The current input manager, from which to get the input.</param>
        public override void Update(InputManager input) {
            // Player IDs 0 to 3 answer to one controller. Any higher value, 4 by default, lets all
            // four controllers respond.
            if (playerID > 3) {
                for (int i = 0; i < 4; ++i) {
                    // Unset controller slots are skipped.
                    if (input.PlayerControllers[i] != null) {
                        Buttons[] buttonsPressed = input.PlayerControllers[i].AllPressedButtons;
                        // Buttons without an entry in callbackActions are ignored.
                        foreach (Buttons buttonPressed in buttonsPressed) {
                            // Every pressed button that has a callback fires in the same frame.
                            // The same button pressed on two controllers fires its callback twice.
                            if (callbackActions.ContainsKey(buttonPressed))
                                callbackActions[buttonPressed].Action(callbackActions[buttonPressed].Arguments);
                        }
                    }
                }
            } else {
                // Only this player's controller is read, so presses on other controllers are
                // ignored.
                Buttons[] buttonsPressed = input.PlayerControllers[playerID].AllPressedButtons;
                foreach (Buttons buttonPressed in buttonsPressed) {
                    if (callbackActions.ContainsKey(buttonPressed))
                        callbackActions[buttonPressed].Action(callbackActions[buttonPressed].Arguments);
                }
            }
        }
    }
}
