/*
 * Wraps one controller index and keeps this frame's and the previous frame's GamePadState, so
 * IsPressed can report only the frame a button goes down and IsHeld a button that stays down.
 * Update must run once per frame: it shifts the current state into the previous one, reads a new
 * one, and counts down a frame-based vibration timer. IsDirection maps eight directions onto the
 * D-pad and left stick buttons through those two checks. The sign-in properties look up the
 * signed-in gamer list by this index, and SignedIn may open the sign-in guide as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;

// XNA Framework
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;


namespace NorviVia.Input
{
    /// <summary>
    /// Object that represents the inputs of a player's controller
    /// Stores the 360 controller state
    /// </summary>
    public class GamePadButtons
    {

        //360 input devices
        private GamePadState gamePadState;

        /// <summary>
        /// Holds the state from before the last Update; comparing it with gamePadState is what
        /// separates a new press from a held button.
        /// </summary>
        private GamePadState previousGamePadState;

        //controller index that will be used with a gamepad
        private PlayerIndex playerIndex;

        //control capabilitites
        private GamePadCapabilities capabilities;

        #region Properties

        //The gamer tag of the user
        public SignedInGamer Gamer
        {
            get
            {
                // SignedIn and IsSignedIn treat a null entry here as nobody signed in on this
                // index, so this can return null and callers should check IsSignedIn first.
                return Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[playerIndex];
            }
        }

        //If the user has signed in
        public bool SignedIn
        {
            get
            {
                // Unlike IsSignedIn, this getter has a side effect: when nobody is signed in and
                // the guide is closed, it asks the guide to show a one-pane sign-in and still
                // returns false. InputManager.Update reads it every frame, so the request repeats
                // until someone signs in.
                bool ret = false;

                //if the user tag is null
                if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[playerIndex] == null)
                {
                    //and if the xbox guide is not visible
                    if (!(Guide.IsVisible))
                    {
                        // Any exception from ShowSignIn is swallowed; the result stays false and
                        // the next read simply tries again.
                        try
                        {
                            //ask the play if they want to sign in
                            Guide.ShowSignIn(1, false);
                        }
                        catch
                        {
                            //the guide is already visible
                        }

                    }
                }
                else
                    ret = true;

                return ret;
            }
        }

        //If the user is signed in
        public bool IsSignedIn
        {
            get
            {
                // Side-effect-free check of the same entry SignedIn reads; use this when the
                // sign-in guide must not be opened.
                return (!(Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[playerIndex] == null));
            }
        }

        //The value of the left thumb stick
        public Vector2 LeftThumbstickValue
        {
            get
            {
                return gamePadState.ThumbSticks.Left;
            }
        }

        //The value of the right thumb stick
        public Vector2 RightThumbstickValue
        {
            get
            {
                return gamePadState.ThumbSticks.Right;
            }
        }

        //The value of the left trigger
        public float LeftTriggerValue
        {
            get
            {
                return gamePadState.Triggers.Left;
            }
        }

        //The value of the right trigger
        public float RightTriggerValue
        {
            get
            {
                return gamePadState.Triggers.Right;
            }
        }

        //if the controller is connected
        public bool IsConnected
        {
            get
            {
                // Reflects the state read at the last Update or in the constructor, not a live
                // poll of the device.
                return (gamePadState.IsConnected);
            }
        }

        //the player controller index
        public PlayerIndex PlayerIndex
        {
            get
            {
                return playerIndex;
            }
        }

        /// <summary>
        /// Built from IsPressed, so it lists only buttons that went down this frame, never ones
        /// held since an earlier frame, in the fixed order of the checks below.
        /// </summary>
        public Buttons[] AllPressedButtons
        {
            get
            {
                List<Buttons> pressedButtons = new List<Buttons>();

                if (IsPressed(Buttons.A))
                    pressedButtons.Add(Buttons.A);
                if (IsPressed(Buttons.B))
                    pressedButtons.Add(Buttons.B);
                if (IsPressed(Buttons.Back))
                    pressedButtons.Add(Buttons.Back);
                if (IsPressed(Buttons.DPadDown))
                    pressedButtons.Add(Buttons.DPadDown);
                if (IsPressed(Buttons.DPadLeft))
                    pressedButtons.Add(Buttons.DPadLeft);
                if (IsPressed(Buttons.DPadRight))
                    pressedButtons.Add(Buttons.DPadRight);
                if (IsPressed(Buttons.DPadUp))
                    pressedButtons.Add(Buttons.DPadUp);
                if (IsPressed(Buttons.LeftShoulder))
                    pressedButtons.Add(Buttons.LeftShoulder);

                if (IsPressed(Buttons.LeftStick))
                    pressedButtons.Add(Buttons.LeftStick);
                if (IsPressed(Buttons.LeftThumbstickDown))
                    pressedButtons.Add(Buttons.LeftThumbstickDown);
                if (IsPressed(Buttons.LeftThumbstickLeft))
                    pressedButtons.Add(Buttons.LeftThumbstickLeft);
                if (IsPressed(Buttons.LeftThumbstickRight))
                    pressedButtons.Add(Buttons.LeftThumbstickRight);
                if (IsPressed(Buttons.LeftThumbstickUp))
                    pressedButtons.Add(Buttons.LeftThumbstickUp);
                if (IsPressed(Buttons.LeftTrigger))
                    pressedButtons.Add(Buttons.LeftTrigger);
                if (IsPressed(Buttons.RightShoulder))
                    pressedButtons.Add(Buttons.RightShoulder);

                if (IsPressed(Buttons.RightStick))
                    pressedButtons.Add(Buttons.RightStick);
                if (IsPressed(Buttons.RightThumbstickDown))
                    pressedButtons.Add(Buttons.RightThumbstickDown);
                if (IsPressed(Buttons.RightThumbstickLeft))
                    pressedButtons.Add(Buttons.RightThumbstickLeft);
                if (IsPressed(Buttons.RightThumbstickRight))
                    pressedButtons.Add(Buttons.RightThumbstickRight);
                if (IsPressed(Buttons.RightThumbstickUp))
                    pressedButtons.Add(Buttons.RightThumbstickUp);
                if (IsPressed(Buttons.RightTrigger))
                    pressedButtons.Add(Buttons.RightTrigger);

                if (IsPressed(Buttons.Start))
                    pressedButtons.Add(Buttons.Start);
                if (IsPressed(Buttons.X))
                    pressedButtons.Add(Buttons.X);
                if (IsPressed(Buttons.Y))
                    pressedButtons.Add(Buttons.Y);

                return pressedButtons.ToArray();
            }
        }

        #endregion

        /// <summary>
        /// Creates a new GamePadButtons instance
        /// </summary>
        /// <param name="playerIndex">PlayerIndex to assosciate newly created controller with</param>
        public GamePadButtons(PlayerIndex playerIndex)
        {
            // Both states are read from the device, so before the first Update a button reads as
            // pressed only if it changed between the two reads.
            this.playerIndex = playerIndex;

            //Save the current state of the 360 controller
            gamePadState = GamePad.GetState(this.playerIndex);
            previousGamePadState = GamePad.GetState(this.playerIndex);
            // Capabilities are read once here; the vibration methods consult this cached copy and
            // never re-query the device.
            capabilities = GamePad.GetCapabilities(playerIndex);
        }

        /// <summary>
        /// Updates the state of the controllers
        /// </summary>
        public void Update()
        {

            // The copy must come before the new read: done the other way round, both states would
            // be equal and IsPressed would never be true.
            previousGamePadState = gamePadState;
            //Update 360 controller states
            gamePadState = GamePad.GetState(playerIndex);


            // While the timer is positive both motors run at full strength; once it reaches zero
            // both are set to 0 on every Update. This also means a VibrateLeft or VibrateRight
            // call lasts only until the next Update overwrites it. Example: Vibrate(0.5f) gives 30
            // frames of rumble.
            if (vibrateTimer > 0)
            {
                Vibrate();
                vibrateTimer--;
            }
            else
                GamePad.SetVibration(playerIndex, 0f, 0f);
        }

        /// <summary>
        /// Determines whether a button is pressed
        /// </summary>
        /// <param name="button">Button to check</param>
        /// <returns>Whether the button is pressed</returns>
        public bool IsPressed(Buttons button)
        {
            // True only on the transition frame. Example: A down in frames 1, 2 and 3 gives true
            // in frame 1 and false in frames 2 and 3.
            if (gamePadState.IsButtonDown(button) && previousGamePadState.IsButtonUp(button))
                return true;

            return false;
        }

        public bool IsHeld(Buttons button)
        {
            // Mirrors IsPressed: false on the first frame of a press, true from the second frame
            // onward while the button stays down.
            if (gamePadState.IsButtonDown(button) && previousGamePadState.IsButtonDown(button))
                return true;

            return false;
        }

        /// <summary>
        /// Check if a player has pressed a specified direction 
        /// </summary>
        /// <param name="direction">Direction being checked</param>
        public bool IsDirection(Direction direction)
        {
            // The one-argument form checks for a new press, not a held direction.
            return IsDirection(direction, false);
        }

        /// <summary>
        /// Check if a player has pressed a specified direction 
        /// </summary>
        /// <param name="direction">Direction being checked</param>
        /// <param name="isHeld">Check if a direction is held</param>
        public bool IsDirection(Direction direction, bool isHeld)
        {
            // Each direction accepts either the D-pad or the left stick, and diagonals need both
            // of their axes. A value not matched by the earlier checks falls through to the last
            // return, which tests up together with right.
            if (isHeld)
            {
                if (direction == Direction.Down)
                    return (IsHeld(Buttons.DPadDown) || IsHeld(Buttons.LeftThumbstickDown));
                if (direction == Direction.DownLeft)
                    return ((IsHeld(Buttons.DPadDown) || IsHeld(Buttons.LeftThumbstickDown)) &&
                        (IsHeld(Buttons.DPadLeft) || IsHeld(Buttons.LeftThumbstickLeft)));
                if (direction == Direction.DownRight)
                    return ((IsHeld(Buttons.DPadDown) || IsHeld(Buttons.LeftThumbstickDown)) &&
                        (IsHeld(Buttons.DPadRight) || IsHeld(Buttons.LeftThumbstickRight)));
                if (direction == Direction.Left)
                    return (IsHeld(Buttons.DPadLeft) || IsHeld(Buttons.LeftThumbstickLeft));
                if (direction == Direction.Right)
                    return (IsHeld(Buttons.DPadRight) || IsHeld(Buttons.LeftThumbstickRight));
                if (direction == Direction.Up)
                    return (IsHeld(Buttons.DPadUp) || IsHeld(Buttons.LeftThumbstickUp));
                if (direction == Direction.UpLeft)
                    return ((IsHeld(Buttons.DPadUp) || IsHeld(Buttons.LeftThumbstickUp)) &&
                        (IsHeld(Buttons.DPadLeft) || IsHeld(Buttons.LeftThumbstickLeft)));
                else
                    return ((IsHeld(Buttons.DPadUp) || IsHeld(Buttons.LeftThumbstickUp)) &&
                        (IsHeld(Buttons.DPadRight) || IsHeld(Buttons.LeftThumbstickRight)));
            }

            else
            {
                // In this press branch a diagonal needs both axes to go down on the same frame.
                // Rolling from Down into DownLeft over two frames fails, because Down was already
                // pressed on the earlier frame.
                if (direction == Direction.Down)
                    return (IsPressed(Buttons.DPadDown) || IsPressed(Buttons.LeftThumbstickDown));
                if (direction == Direction.DownLeft)
                    return ((IsPressed(Buttons.DPadDown) || IsPressed(Buttons.LeftThumbstickDown)) &&
                        (IsPressed(Buttons.DPadLeft) || IsPressed(Buttons.LeftThumbstickLeft)));
                if (direction == Direction.DownRight)
                    return ((IsPressed(Buttons.DPadDown) || IsPressed(Buttons.LeftThumbstickDown)) &&
                        (IsPressed(Buttons.DPadRight) || IsPressed(Buttons.LeftThumbstickRight)));
                if (direction == Direction.Left)
                    return (IsPressed(Buttons.DPadLeft) || IsPressed(Buttons.LeftThumbstickLeft));
                if (direction == Direction.Right)
                    return (IsPressed(Buttons.DPadRight) || IsPressed(Buttons.LeftThumbstickRight));
                if (direction == Direction.Up)
                    return (IsPressed(Buttons.DPadUp) || IsPressed(Buttons.LeftThumbstickUp));
                if (direction == Direction.UpLeft)
                    return ((IsPressed(Buttons.DPadUp) || IsPressed(Buttons.LeftThumbstickUp)) &&
                        (IsPressed(Buttons.DPadLeft) || IsPressed(Buttons.LeftThumbstickLeft)));
                else
                    return ((IsPressed(Buttons.DPadUp) || IsPressed(Buttons.LeftThumbstickUp)) &&
                        (IsPressed(Buttons.DPadRight) || IsPressed(Buttons.LeftThumbstickRight)));
            }
        }

        //Used to vibrate the controller at a given intensity
        public void VibrateLeft(float intensity)
        {
            // Zeroes the right motor at the same time. Does nothing when the cached capabilities
            // lack a left motor.
            if (capabilities.HasLeftVibrationMotor == true)
                GamePad.SetVibration(playerIndex, intensity, 0f);

        }

        /// <summary>
        /// Zeroes the left motor at the same time; like VibrateLeft, its effect is replaced at the
        /// next Update.
        /// </summary>
        public void VibrateRight(float intensity)
        {
            if (capabilities.HasRightVibrationMotor == true)
                GamePad.SetVibration(playerIndex, 0f, intensity);
        }

        /// <summary>
        /// Runs only when both motors are reported present; otherwise the timer still counts down
        /// with no rumble.
        /// </summary>
        private void Vibrate()
        {
            if (capabilities.HasLeftVibrationMotor == true && capabilities.HasRightVibrationMotor == true)
                GamePad.SetVibration(playerIndex, 1f, 1f);
        }

        /// <summary>
        /// Remaining frames of full rumble, decremented once per Update.
        /// </summary>
        int vibrateTimer = 0; //number of frames of vibration

        public void Vibrate(float seconds)
        {
            // The cast truncates: 1.5 seconds gives 90 frames and 0.01 seconds gives 0. A negative
            // value leaves the timer at or below zero, which Update treats as no vibration.
            vibrateTimer = (int)(seconds * 60f); //60f = frames of xna updates per sec
        }

    }
}
