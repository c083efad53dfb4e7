/*
 * Owns two player slots, each indexed by its controller, along with each slot's ship texture and a
 * per-pixel colour array built by Collisions.TextureTo2DArray and exposed through PlayerTexColors.
 * A player is created into a slot either from save data or straight from that controller's gamer,
 * and each creation tells every registered listener the slot number. Update and Draw forward only
 * to slots that hold a player.
 */
using System.Collections.Generic;
using BlastaRock.Data;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Input;
using NorviVia.Core;

namespace BlastaRock.Players
{
    public class PlayerManager
    {
        private Player[] players;
        public Player[] Players { get { return players; } }

        private Texture2D[] playerShipTextures;
        private Color[][,] playerTexColors;
        public Color[][,] PlayerTexColors { get { return playerTexColors; } }

        private Game1 parentGame;

        /// <summary>
        /// Used as a set: each listener is both key and value, so it is stored once.
        /// </summary>
        private Dictionary<INewPlayerEventListener, INewPlayerEventListener> newPlayerEventListeners;

        public PlayerManager(Game1 parentGame)
        {
            newPlayerEventListeners = new Dictionary<INewPlayerEventListener, INewPlayerEventListener>();
            this.parentGame = parentGame;
            playerShipTextures = new Texture2D[2];
            playerShipTextures[0] = parentGame.Content.Load<Texture2D>("SpaceShip1");
            playerShipTextures[1] = parentGame.Content.Load<Texture2D>("SpaceShip2");
            
            playerTexColors = new Color[2][,];
            playerTexColors[0] = Collisions.TextureTo2DArray(playerShipTextures[0]);
            playerTexColors[1] = Collisions.TextureTo2DArray(playerShipTextures[1]);
            
            players = new Player[2];
        }

        public void AddEventListener(INewPlayerEventListener listener)
        {
            // Registering a listener twice is ignored, so it hears about each new player once.
            if (!newPlayerEventListeners.ContainsKey(listener))
            {
                newPlayerEventListeners.Add(listener, listener);
            }
        }

        /// <summary>
        /// playerID must be 0 or 1 to index the two-element arrays, and any player already in that
        /// slot is replaced. Listeners run after the slot is filled, so they can read
        /// Players[playerID].
        /// </summary>
        public void NewPlayerFromSave(PlayerSaveData data, int playerID) 
        {
            players[playerID] = new Player(parentGame.Input.PlayerControllers[playerID].Gamer,
                parentGame, playerShipTextures[playerID], data, playerID);
            foreach (INewPlayerEventListener listener in newPlayerEventListeners.Values)
            {
                listener.NewPlayer(playerID);
            }
        }
        /// <summary>
        /// Works like NewPlayerFromSave but builds the player without save data.
        /// </summary>
        public void NewPlayerFromGamer(int playerID)
        {
            players[playerID] = new Player(parentGame.Input.PlayerControllers[playerID].Gamer,
                parentGame, playerShipTextures[playerID], playerID);
            foreach (INewPlayerEventListener listener in newPlayerEventListeners.Values)
            {
                listener.NewPlayer(playerID);
            }
        }

        public void Update(Rectangle boundary, Game1 parent)
        {
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null)
                {
                    players[i].Update(boundary);
                }
            }
        }
        public void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
        {
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null)
                {
                    players[i].Draw(spriteBatch, offset, scale);
                }
            }
        }
    }
}
