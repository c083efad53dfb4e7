/*
 * Holds one scoreboard entry: a gamertag, a score, and flags for network sharing and local
 * display. An entry is built from a player, using either its Score or its TimeScore, or read back
 * from a network packet. CompareTo sorts the highest score first and orders ties by gamertag.
 * GetNetworkPacket writes the board index, gamertag and score in that order, while the packet
 * constructor reads only the gamertag and score, so the index must already have been read.
 */
using NorviVia.Core;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework;
using System;
using Microsoft.Xna.Framework.GamerServices;

namespace NorviVia.ScoreBoards
{
    public class Score : IComparable<Score>
    {
        #region Fields

        private string gamerTag;
        private int score;
        private bool share;
        private bool displayLocal;
        #endregion
        #region Init

        public Score()
        {
        }

        public Score(IPlayer player) 
            : this(player, false)
        {
        }

        /// <summary>
        /// Sharing follows the gamer's AllowTradeContent privilege, and useTime picks TimeScore
        /// instead of Score.
        /// </summary>
        public Score(IPlayer player, bool useTime)
        {
            gamerTag = player.Gamer.Gamertag;
            displayLocal = true;
            share = player.Gamer.Privileges.AllowTradeContent;

            if (useTime) 
            {
                score = player.TimeScore;
            }
            else
            {
                score = player.Score;
            }
        }


        /// <summary>
        /// Entries received this way are marked as shareable and are not shown locally.
        /// </summary>
        public Score(PacketReader networkPacket)
        {
            gamerTag = networkPacket.ReadString();
            score = networkPacket.ReadInt32();
            share = true;
            displayLocal = false;
        }

        #endregion
        #region Properties

        public string GamerTag
        {
            get { return gamerTag; }
            set { gamerTag = value; }
        }

        public bool DisplayInLocal
        {
            get { return displayLocal; }
            set { displayLocal = value; }
        }

        public bool SharingEnabled
        {
            get { return share; }
            set { share = value; }
        }

        public int ScoreValue
        {
            get { return score; }
            set { score = value; }
        }
        #endregion
        #region Functions

        /// <summary>
        /// The score comparison is negated so higher scores sort first; 500 against 300 gives -1.
        /// </summary>
        public int CompareTo(Score rhs)
        {
            if (score != rhs.score)
            {
                return (score.CompareTo(rhs.score) * -1);
            }

            return gamerTag.CompareTo(rhs.gamerTag);
        }


        public PacketWriter GetNetworkPacket(int scoreBoardIndex)
        {
            PacketWriter packet = new PacketWriter();

            // Throws when sharing is off, so only shareable entries are written.
            if (!share)
            {
                throw new InvalidOperationException("This score cannot be shared over the network.");
            }

            packet.Write(scoreBoardIndex);
            packet.Write(gamerTag);
            packet.Write(score);

            return packet;
        }

        #endregion
    }
}
