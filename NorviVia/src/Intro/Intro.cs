/*
 * Runs the opening sequence. The constructor starts looping music, loads all three screens and
 * shows the intro screen; after that, Update and Draw go to whichever screen is current. The intro
 * and presents screens receive NextScreen as their callback and switch screens through it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

using NorviVia.Core;
using NorviVia.Input;

namespace NorviVia.Intro
{
    public class Intro
    {
        private IntroScreen introScreen;

        private PresentsScreen presentsScreen;

        private GameScreen currentScreen;

        private Song introMusic;

        private GameScreen titleScreen;

        public Intro(Game parent, GameScreen titleScreen)
        {
            introMusic = parent.Content.Load<Song>("Intro\\Slow Ticking Clock");
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Volume = 1f;
            MediaPlayer.Play(introMusic);

            introScreen = new IntroScreen(NextScreen);
            presentsScreen = new PresentsScreen(NextScreen);

            // Must be set before LoadContent, which also loads the title screen.
            this.titleScreen = titleScreen;

            LoadContent(parent);

            currentScreen = introScreen;
        }

        public void LoadContent(Game parent)
        {
            introScreen.LoadContent(parent);
            presentsScreen.LoadContent(parent);
            titleScreen.LoadContent(parent);
        }

        public void Update(InputManager input)
        {
            currentScreen.Update(input);
        }
        
        public void Draw(SpriteBatch spriteBatch)
        {
            currentScreen.Draw(spriteBatch);
        }

        private void NextScreen(string[] args)
        {
            // Only "IntroComplete" leads to the presents screen, and any other first argument
            // moves on to the title screen. The args array needs at least one element.
            if (args[0] == "IntroComplete")
            {
                currentScreen = presentsScreen;
            }
            else
            {
                currentScreen = titleScreen;
            }
        }
    }
}
