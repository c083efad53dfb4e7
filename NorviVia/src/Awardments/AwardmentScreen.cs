#region Using Statements
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using NorviVia.Core;
using NorviVia.Input;
using NorviVia.Menus;
#endregion

namespace NorviVia.Awardments {
    /// <summary>
    /// A screen to display the awardments and their details.
    /// </summary>
    public class AwardmentScreen : GameScreen {
        private PagedDisplayMenu awardmentDisplay;                      // The menu that contains the various awards.

        /// <summary>
        ///  The constructor which builds the awardment screen out of a player's profile.
        /// </summary>
        /// <param name="player">The player's profile.</param>
        /// <param name="spriteFont">The normal font for the display.</param>
        /// <param name="parent">The game this screen represents.</param>
        /// <param name="callback">A callback to handle events from the screen.</param>
        public AwardmentScreen(IPlayer player, SpriteFont spriteFont, Game parent, CallbackAction callback)
            : base(callback) {
            awardmentDisplay = new PagedDisplayMenu(parent);
            // One menu item per award, in array order. An empty award array gives an empty menu.
            for (int i = 0; i < player.Awards.Length; ++i)
                awardmentDisplay.AddMenuItem(player.Awards[i].GetDisplay(spriteFont));
        }


        /// <summary>
        /// Loads content for this screen.
        /// </summary>
        /// <param name="parent">The game it resides in.</param>
        public override void LoadContent(Game parent) { }

        /// <summary>
        /// Draws this screen.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch to draw with.</param>
        public override void Draw(SpriteBatch spriteBatch) {
            awardmentDisplay.Draw(spriteBatch);
        }

        /// <summary>
        /// Updates the menu.
        /// </summary>
        /// <param name="input">The current input manager, from which to get the input.</param>
        public override void Update(InputManager input) {
            // The display updates every frame before input is read, whether or not a button was
            // pressed.
            awardmentDisplay.Update();
            // Only controller 0 is read, and at most one action runs per frame. B wins over Down,
            // and Down wins over Up. The callback gets an empty array, not null.
            if (input.PlayerControllers[0].IsPressed(Buttons.B))
                callbackAction(new string[0]);
            else if (input.PlayerControllers[0].IsDirection(Direction.Down))
                awardmentDisplay.Next(false);
            else if (input.PlayerControllers[0].IsDirection(Direction.Up))
                awardmentDisplay.Previous(false);
        }
    }
}
