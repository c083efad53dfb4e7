using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace NorviVia.Input
{
    /// <summary>
    /// Object that represents the inputs of a player's keyboard and mouse.
    /// </summary>
    public class KeyBoardMouse
    {
        // frames states for the keyboard
        private KeyboardState keyboardState;
        private MouseState mouseState;

        // previous frame state for the keyboard
        private KeyboardState previousKeyboardState;
        private MouseState previousMouseState;

        /// <summary>
        /// Creates a new NorviVia.Input.KeyBoardMouse instance
        /// </summary>
        public KeyBoardMouse()
        {

            // initialize keyboard and mouse states
            keyboardState = Keyboard.GetState();
            // Previous states stay at their defaults until the first Update, so a key held before
            // then reads as newly pressed.
            mouseState = Mouse.GetState();
        }

        /// <summary>
        /// Updates the state of the keyboard and mouse.
        /// </summary>
        public void Update()
        {
            // save the current device states
            previousKeyboardState = keyboardState;
            // Shift before reading, so each check compares this frame with the last.
            previousMouseState = mouseState;

            // update the new device state
            keyboardState = Keyboard.GetState();
            mouseState = Mouse.GetState();
        }

        /// <summary>
        /// Determines whether a key is pressed on the keyboard
        /// </summary>
        /// <param name="key">Key to check.</param>
        /// <returns>Whether the key is pressed.</returns>
        public bool IsKeyPressed(Keys key)
        {
            if (keyboardState.IsKeyDown(key) && previousKeyboardState.IsKeyUp(key))
                return true;

            return false;
        }

        public bool AnyKeyPressed()
        {
            // A level check: true while any key is down, not only on a new press; a lone Keys.None
            // entry counts as no key.
            if (keyboardState.GetPressedKeys().Length == 0 ||
                (keyboardState.GetPressedKeys().Length == 1 && keyboardState.GetPressedKeys()[0] == Keys.None))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Returns the current cursor position
        /// </summary>
        /// <returns></returns>
        public Point mouseCursorPosition()
        {
            // Coordinates as reported by Mouse.GetState, with no clamping.
            return new Point(mouseState.X, mouseState.Y);
        }

        /// <summary>
        /// Determines whether the left mouse button has been clicked
        /// </summary>
        /// <returns></returns>
        public bool IsLeftClick()
        {
            if (mouseState.LeftButton == ButtonState.Pressed &&
                    previousMouseState.LeftButton == ButtonState.Released)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Determines whether the mouse is scrolling up
        /// </summary>
        /// <returns></returns>
        public bool IsScrollUp()
        {
            // ScrollWheelValue is cumulative, so direction comes from comparing two frames.
            if (mouseState.ScrollWheelValue > previousMouseState.ScrollWheelValue)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Determines whether the mouse is scrolling down
        /// </summary>
        /// <returns></returns>
        public bool IsScrollDown()
        {
            if (mouseState.ScrollWheelValue < previousMouseState.ScrollWheelValue)
                return true;
            else
                return false;
        }
    }
}
