/*
 * Keeps one ScoreBoard per title and connects them to the network session and to the screen that
 * displays them. The constructor builds the boards, each Update call runs the ConnectionManager,
 * and while a live session exists it exchanges global scores with other players. The Screen
 * property creates the display screen and remembers it, so that ScoreBoardScreenCallback can
 * switch the board shown on that screen and pass Exit on to the caller's callback. The position of
 * a board in the array is its index everywhere: in the timed and reversed lists, in network
 * packets, in AddScore and in the bulk-load arrays.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Net;
using NorviVia.Core;
using NorviVia.Text;
using NorviVia.Text.SpecialCharacters;
using NorviVia.Input;
using NorviVia.Menus;

namespace NorviVia.ScoreBoards
{
    public class ScoreBoardManager
    {
        ScoreBoard[] scoreBoards;
        List<int> timedScoreBoardIndices;
        ConnectionManager connectionManager;
        ScoreBoardScreen scoreBoardScreen;

        SpriteFont spriteFont;
        string[] scoreBoardTitles;
        Texture2D backGround;
        string gameTitle;
        int currentBoard;

        bool isLocal;

        Game parentGame;
        CallbackAction callbackAction;

        /// <summary>
        /// Instantiate the Manager with a game.
        /// </summary>
        /// <param name="game"></param>
        public ScoreBoardManager(Game parent, SpriteFont spriteFont, string[] scoreBoardTitles, Texture2D scoreBoardBackground, List<int> timedScoreBoardIndices, List<int> reversedScoreBoardIndices, string gameTitle, CallbackAction backToMenu)
        {
            // Constructing KeyBoardTexturePack loads its textures into static fields, so that work
            // is what matters here, not the local variable.
            ControllerTexturePack cTexPack = new ControllerTexturePack(parent.Content);
            KeyBoardTexturePack keyBoardTexPack = new KeyBoardTexturePack(parent.Content);

            this.gameTitle = gameTitle;
            parentGame = parent;
            this.spriteFont = spriteFont;
            this.scoreBoardTitles = scoreBoardTitles;
            backGround = scoreBoardBackground;
            this.timedScoreBoardIndices = timedScoreBoardIndices;
            callbackAction = backToMenu;
            // There is one board per title. For example, with three titles, timed indices {1} and
            // reversed indices {2}, board 0 is plain, board 1 is timed and board 2 is reversed.
            scoreBoards = new ScoreBoard[scoreBoardTitles.Length];
            for (int i = 0; i < scoreBoards.Length; i++)
            {
                bool isTimed = timedScoreBoardIndices.Contains(i);
                bool isReverse = reversedScoreBoardIndices.Contains(i);
                scoreBoards[i] = new ScoreBoard(scoreBoardTitles[i], isTimed,isReverse);
            }
            connectionManager = new ConnectionManager();
            currentBoard = 0;
            // The first screen therefore opens on board 0 showing global scores.
            isLocal = false;
        }



        /// <summary>
        /// Shares high scores with nearby players.
        /// </summary>
        public void ShareScores()
        {
            // This needs a non-null session with at least one local gamer. Update checks that the
            // session is non-null and not disposed before it calls this method.
            LocalNetworkGamer gamer = connectionManager.CurrentNetworkSession.LocalGamers[0];

            if (connectionManager.CurrentNetworkSession.RemoteGamers.Count > 0)
            {
                for (int i = 0; i < scoreBoards.Length; i++)
                {
                    foreach (Score score in scoreBoards[i].GlobalScores)
                    {
                        // Each packet is built with its board index i so that the receiver can
                        // route the score.
                        gamer.SendData(score.GetNetworkPacket(i), SendDataOptions.None);
                    }
                }
            }

            PacketReader reader = new PacketReader();
            NetworkGamer sender;

            while (gamer.IsDataAvailable)
            {
                gamer.ReceiveData(reader, out sender);

                // Packets from local senders are skipped, so a machine never adds its own
                // broadcasts to its boards.
                if (!sender.IsLocal)
                {
                    // The first Int32 of a packet is the board index. A packet with an index
                    // outside the array is skipped and its score is not read.
                    int boardIndex = reader.ReadInt32();
                    if (boardIndex >= 0 && boardIndex < scoreBoards.Length)
                    {
                        scoreBoards[boardIndex].AddScore(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Update the ScoreBoardManager
        /// </summary>
        public void Update(InputManager input)
        {
            if (connectionManager != null)
            {
                // Finds or creates the session when there is none, and keeps it running.
                connectionManager.Update(input);
                if (connectionManager.CurrentNetworkSession != null)
                {
                    if (!connectionManager.CurrentNetworkSession.IsDisposed)
                    {
                        ShareScores();
                    }
                }
            }
        }

        public Dictionary<string, Score>[] ScoreBoards
        {
            get
            {
                // A new array is built on every read, but its elements are whatever each board's
                // Scores property returns.
                Dictionary<string, Score>[] scores = new Dictionary<string, Score>[scoreBoards.Length];
                for (int i = 0; i < scores.Length; i++)
                {
                    scores[i] = scoreBoards[i].Scores;
                }
                return scores;
            }
        }

        public void ScoreBoardScreenCallback(string[] args)
        {
            if (args.Length > 0)
            {
                if (args[0] == "NextBoard")
                {
                    // The index wraps around: with three boards, NextBoard from index 2 goes to 0,
                    // and PreviousBoard from index 0 goes to 2.
                    if (currentBoard < scoreBoards.Length - 1)
                    {
                        currentBoard++;
                    }
                    else
                    {
                        currentBoard = 0;
                    }
                    // This relies on the Screen property having been read first, because
                    // scoreBoardScreen is assigned only there.
                    scoreBoardScreen.ScoreBoard = scoreBoards[currentBoard];

                }
                else if (args[0] == "PreviousBoard")
                {
                    if (currentBoard > 0)
                    {
                        currentBoard--;
                    }
                    else
                    {
                        currentBoard = scoreBoards.Length - 1;
                    }
                    scoreBoardScreen.ScoreBoard = scoreBoards[currentBoard];
                }
                else if (args[0] == "Exit")
                {
                    callbackAction(new string[0]);
                }

            }
        }

        public ScoreBoardScreen Screen
        {
            get
            {
                // Each read creates a new screen and replaces the remembered one, so the callback
                // only steers the most recently created screen.
                scoreBoardScreen = new ScoreBoardScreen(parentGame, spriteFont, backGround, scoreBoards[currentBoard], isLocal, ScoreBoardScreenCallback);
                return scoreBoardScreen;
            }
        }

        public void AddScore(int scoreBoardIndex, IPlayer player)
        {
            if (scoreBoardIndex < 0 || scoreBoardIndex >= scoreBoards.Length)
            {
                // Out-of-range indices are rejected here before the array access.
                throw new IndexOutOfRangeException("Invalid Scoreboard");
            }
            scoreBoards[scoreBoardIndex].AddScore(player);
        }

        public void AddBulkData(Dictionary<string, Score>[] scores)
        {
            // Entry i fills board i. A shorter array leaves the later boards unchanged, and a
            // longer one throws when i reaches scoreBoards.Length.
            for (int i = 0; i < scores.Length; i++)
            {
                scoreBoards[i].AddBulkData(scores[i]);

            }
        }

        public void AddBulkData(params List<Score>[] scores)
        {
            for (int i = 0; i < scores.Length; i++)
            {
                scoreBoards[i].AddBulkData(scores[i]);

            }
        }


    }
}
