/*
 * Keeps the best score per gamer tag, merged from network packets, players or bulk collections,
 * and flags when the stored set changes. GlobalScores and LocalScores build a new filtered list on
 * each read, and isReversed flips their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Net;
using NorviVia.Core;

namespace NorviVia.ScoreBoards
{
    public class ScoreBoard
    {
        /// <summary>
        /// One entry per gamer tag; AddScore keeps whichever score sorts first under
        /// Score.CompareTo.
        /// </summary>
        private Dictionary<string,Score> knownGamerTags;
        private bool unSavedChanges;
        private bool isTimed;
        private bool isReversed;
        private string title;

        public Dictionary<string,Score> Scores { get { return knownGamerTags; } }

        /// <summary>
        /// Includes scores shown locally or shared, sorted with Score.CompareTo, then reversed when
        /// the board was built reversed.
        /// </summary>
        public List<Score> GlobalScores
        {
            get
            {
                List<Score> scores = new List<Score>();
                foreach (Score score in knownGamerTags.Values)
                {
                    if(score.DisplayInLocal || score.SharingEnabled)
                        scores.Add(score);
                    scores.Sort();
                }

                if (isReversed) { scores.Reverse(); }

                return scores;
            }
        }

        /// <summary>
        /// Only scores flagged DisplayInLocal, in dictionary enumeration order with no sort,
        /// reversed when isReversed is set.
        /// </summary>
        public List<Score> LocalScores
        {
            get
            {
                List<Score> scores = new List<Score>();
                foreach (Score score in knownGamerTags.Values)
                {
                    if (score.DisplayInLocal)
                        scores.Add(score);
                }

                if (isReversed) { scores.Reverse(); }

                return scores;
            }
        }

        public string Title { get { return title; } }

        public bool IsTimed { get { return isTimed; } }

        public bool UnSavedChanges { get { return unSavedChanges; } }

        /// <summary>
        /// The chained constructors default isTimed and isReversed to false.
        /// </summary>
        public ScoreBoard(string title): 
            this(title, false)
        {}

        public ScoreBoard(string title, bool isTimed) : 
            this(title, isTimed, false)
        {}

        public ScoreBoard(string title, bool isTimed, bool isReversed)
        {
            this.title = title;
            this.isTimed = isTimed;
            this.isReversed = isReversed;
            knownGamerTags = new Dictionary<string, Score>();
            unSavedChanges = false;
        }

        public void AddScore(PacketReader networkPacket)
        {
            AddScore(new Score(networkPacket));
        }

        public void AddScore(IPlayer player)
        {
            // The board's isTimed setting is handed to each Score built from a player.
            AddScore(new Score(player, isTimed));
        }

        /// <summary>
        /// Each entry goes through the same per-tag merge, so the dictionary keys are ignored and
        /// each score's own GamerTag decides where it lands.
        /// </summary>
        public void AddBulkData(Dictionary<string, Score> scores)
        {
            foreach (Score score in scores.Values)
            {
                AddScore(score);
            }
        }
        public void AddBulkData(List<Score> scores)
        {
            for (int n = 0; n < scores.Count; n++)
            {
                AddScore(scores[n]);
            }
        }

        /// <summary>
        /// Scores without a gamer tag are dropped. An existing entry is replaced only when the new
        /// score sorts strictly before it (a higher score), so ties keep the older entry.
        /// </summary>
        private void AddScore(Score score)
        {
            if (score.GamerTag != null)
            {
                Score prev;
                if (knownGamerTags.TryGetValue(score.GamerTag, out prev))
                {
                    if (score.CompareTo(prev) < 0)
                    {
                        knownGamerTags[score.GamerTag] = score;
                        // Set only when the stored set actually changes; an equal or worse score
                        // leaves the flag untouched.
                        unSavedChanges = true;
                    }
                }
                else
                {
                    knownGamerTags.Add(score.GamerTag, score);
                    unSavedChanges = true;
                }
            }
        }
    }
}
