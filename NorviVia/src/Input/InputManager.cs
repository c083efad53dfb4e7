using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace NorviVia.Input
{
    /// <summary>
    /// Object that manages the players' controllers.
    /// </summary>
    public class InputManager
    {
        /// <summary>
        /// Four slots; slot number is the player number, which need not match the controller's
        /// PlayerIndex.
        /// </summary>
        public GamePadButtons[] PlayerControllers;

        private List<IInputEventListener> eventListeners;

        /// <summary>
        /// Slot numbers of players who had no gamer signed in when they joined.
        /// </summary>
        private List<int> controllersAwaitingSignIn;

        #region Properties

        //Returns active controllers
        public int ActiveControllers
        {
            get
            {
                int ret = 0;

                // Counts filled slots, not connected controllers.
                for (int i = 0; i < PlayerControllers.Length; i++)
                {
                    if (PlayerControllers[i] != null)
                        ret++;
                }

                return ret;
            }
        }

        #endregion

        public InputManager()
        {
            PlayerControllers = new GamePadButtons[4];
            eventListeners = new List<IInputEventListener>();
            controllersAwaitingSignIn = new List<int>();
        }

        public void AddEventListener(IInputEventListener listener)
        {
            if (!eventListeners.Contains(listener))
                eventListeners.Add(listener);
        }

        //Checks to see if any player has pressed A
        public bool AnyPlayerStartOrA()
        {
            bool ret = false;

            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                // Raw state, not an edge; any controller counts, joined or not.
                GamePadState tempGamePadState = GamePad.GetState(index);

                //if A is pressed
                if (tempGamePadState.Buttons.A == ButtonState.Pressed ||
                    tempGamePadState.Buttons.Start == ButtonState.Pressed)
                    ret = true;
            }

            return ret;
        }

        //Gets active controllers
        public void GetActiveController()
        {
            // Each controller index may fill the first empty slot, so one call can seat several
            // players; a pad already seated is skipped. Throws when called with all four slots
            // full, so call only while ActiveControllers is below 4.
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                GamePadState tempGamePadState = GamePad.GetState(index);

                if (PlayerControllers[0] == null)
                {
                    //if A is pressed
                    if (tempGamePadState.Buttons.A == ButtonState.Pressed ||
                        tempGamePadState.Buttons.Start == ButtonState.Pressed)
                    {
                        // Listeners get NewPlayer before NewSignedInPlayer for the same slot.
                        PlayerControllers[0] = new GamePadButtons(index);

                        //dispatch new player
                        foreach(IInputEventListener e in eventListeners)
                            e.NewPlayer(0);

                        //if they're sugned in
                        if (PlayerControllers[0].IsSignedIn)
                        {
                            //dispatch new signed in
                            foreach(IInputEventListener e in eventListeners)
                                e.NewSignedInPlayer(0);
                        }

                        else //player is not signed in
                            //add player to list awaiting sign in status change
                            controllersAwaitingSignIn.Add(0);
                    }
                }

                else if (PlayerControllers[1] == null)
                {
                    //if it's not already used
                    if (index != PlayerControllers[0].PlayerIndex)
                    {
                        //if A is pressed
                        if (tempGamePadState.Buttons.A == ButtonState.Pressed ||
                            tempGamePadState.Buttons.Start == ButtonState.Pressed)
                        {
                            PlayerControllers[1] = new GamePadButtons(index);

                            //dispatch new player
                            foreach(IInputEventListener e in eventListeners)
                                e.NewPlayer(1);

                            //if they're sugned in
                            if (PlayerControllers[1].IsSignedIn)
                                {
                                    //dispatch new signed in
                                    foreach (IInputEventListener e in eventListeners)
                                        e.NewSignedInPlayer(1);
                                }

                            else //player is not signed in
                                //add player to list awaiting sign in status change
                                controllersAwaitingSignIn.Add(1);
                        }
                    }
                }

                else if (PlayerControllers[2] == null)
                {
                    //if it's not already used
                    if (index != PlayerControllers[0].PlayerIndex &&
                        index != PlayerControllers[1].PlayerIndex)
                    {
                        //if A is pressed
                        if (tempGamePadState.Buttons.A == ButtonState.Pressed ||
                            tempGamePadState.Buttons.Start == ButtonState.Pressed)
                        {
                            PlayerControllers[2] = new GamePadButtons(index);

                            //dispatch new player
                            foreach(IInputEventListener e in eventListeners)
                                e.NewPlayer(2);

                            //if they're sugned in
                            if (PlayerControllers[2].IsSignedIn)
                            {
                                //dispatch new signed in
                                foreach (IInputEventListener e in eventListeners)
                                    e.NewSignedInPlayer(2);
                            }

                            else //player is not signed in
                                //add player to list awaiting sign in status change
                                controllersAwaitingSignIn.Add(2);
                        }
                    }
                }

                else if (PlayerControllers[3] == null)
                {
                    //if it's not already used
                    if (index != PlayerControllers[0].PlayerIndex &&
                        index != PlayerControllers[1].PlayerIndex &&
                        index != PlayerControllers[2].PlayerIndex)
                    {
                        //if A is pressed
                        if (tempGamePadState.Buttons.A == ButtonState.Pressed ||
                            tempGamePadState.Buttons.Start == ButtonState.Pressed)
                        {
                            PlayerControllers[3] = new GamePadButtons(index);

                            //dispatch new player
                            foreach(IInputEventListener e in eventListeners)
                                e.NewPlayer(3);

                            //if they're sugned in
                            if (PlayerControllers[3].IsSignedIn)
                            {
                                //dispatch new signed in
                                foreach (IInputEventListener e in eventListeners)
                                    e.NewSignedInPlayer(3);
                            }

                            else //player is not signed in
                                //add player to list awaiting sign in status change
                                controllersAwaitingSignIn.Add(3);
                        }
                    }
                }

                else if (index == PlayerIndex.One)
                    throw new IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// Moves an existing player to another pressing controller; throws for a slot outside 0..3
        /// or an empty slot, skips controllers used by other slots, and the last pressing index
        /// wins.
        /// </summary>
        public void GetActiveController(int player)
        {
            if (player < 0 || player > 3)
                throw new IndexOutOfRangeException();


            List<PlayerIndex> UsedIndexes = new List<PlayerIndex>();

            for (int i = 0; i < 4; i++)
            {
                if (PlayerControllers[i] != null && player != i)
                    UsedIndexes.Add(PlayerControllers[i].PlayerIndex);
            }

            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                GamePadState tempGamePadState = GamePad.GetState(index);

                if (PlayerControllers[player] != null)
                {
                    if (UsedIndexes.Contains(index) == false)
                    {
                        //if A is pressed
                        if (tempGamePadState.Buttons.A == ButtonState.Pressed ||
                            tempGamePadState.Buttons.Start == ButtonState.Pressed)
                        {
                            PlayerControllers[player] = new GamePadButtons(index);
                        }
                    }
                }

                else
                    throw new NullReferenceException();
            }
        }

        /// <summary>
        /// Updates the state of the player controllers.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < PlayerControllers.Length; i++)
            {
                if (PlayerControllers[i] != null)
                {
                    // The SignedIn getter may open the sign-in guide; unsigned players are not
                    // updated, and a signed-in but disconnected controller throws with its slot
                    // number as the message.
                    if (PlayerControllers[i].SignedIn == true)
                    {
                        if (PlayerControllers[i].IsConnected == true)
                            PlayerControllers[i].Update();
                        else
                            throw new InvalidOperationException(i.ToString());
                    }
                }
            }

            // Rechecks players waiting on sign-in and announces each one that has now signed in.
            for (int i = 0; i < controllersAwaitingSignIn.Count; i++)
            {
                //if this controller index is now signed in
                if (PlayerControllers[controllersAwaitingSignIn[i]].IsSignedIn)
            {
                    //dispatch change
            foreach(IInputEventListener e in eventListeners)
                e.NewSignedInPlayer(controllersAwaitingSignIn[i]);

            //remove it from the list
                controllersAwaitingSignIn.RemoveAt(i--);
            }
            }
        }
    }
}
