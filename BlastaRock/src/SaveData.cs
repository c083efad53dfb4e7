/*
 * Gathers persistent data for XML serialization: a list of known player records and four score
 * board lists. PrepareSave merges the player manager's current players into the known list,
 * matching them by gamer tag. It then replaces each score board list with a fresh copy of the
 * matching board's values.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using NorviVia.ScoreBoards;
using BlastaRock.Players;
using BlastaRock.Weapons;
using Microsoft.Xna.Framework.GamerServices;

namespace BlastaRock
{
    /// <summary>
    /// this class holds all the persistant data like all know players
    /// and the score boards.
    /// </summary>
    public class SaveData
    {
        private List<PlayerSaveData> knownPlayers = null;
        private List<Score> scoreBoard0 = null;
        private List<Score> scoreBoard1 = null;
        private List<Score> scoreBoard2 = null;
        private List<Score> scoreBoard3 = null;

        public List<PlayerSaveData> KnownPlayers { get => knownPlayers; }
        public List<Score> ScoreBoard0 { get => scoreBoard0; }
        public List<Score> ScoreBoard1 { get => scoreBoard1; }
        public List<Score> ScoreBoard2 { get => scoreBoard2; }
        public List<Score> ScoreBoard3 { get => scoreBoard3; }
        /// <summary>
        /// Constuctor.
        /// </summary>
        public SaveData()
        {
            // All five lists start empty, so the properties return non-null lists even before
            // PrepareSave runs.
            knownPlayers = new List<PlayerSaveData>();
            scoreBoard0 = new List<Score>();
            scoreBoard1 = new List<Score>();
            scoreBoard2 = new List<Score>();
            scoreBoard3 = new List<Score>();
        }
        /// <summary>
        /// This function collects all of the data to save into a class for serialization.
        /// </summary>
        /// <param name="playerManager">the player manager</param>
        /// <param name="scoreBoardManager">the score board manager</param>
        public void PrepareSave(PlayerManager playerManager, ScoreBoardManager scoreBoardManager)
        {
            for (int i = 0; i < playerManager.Players.Length; i++)
            {
                // Empty player slots are skipped, and each occupied one needs a non-null Gamer for
                // the tag lookup.
                if (playerManager.Players[i] != null)
                {
                    bool isKnown = false;
                    // The scan does not stop at the first match, so every entry with the same tag
                    // is overwritten; for example, if two entries share a tag, both receive the
                    // new data.
                    for (int j = 0; j < knownPlayers.Count; j++)
                    {
                        if (knownPlayers[j].GamerTag == playerManager.Players[i].Gamer.Gamertag)
                        {
                            isKnown = true;
                            // PlayerSaveData is a struct, so the list entry is replaced as a whole
                            // value rather than edited in place.
                            knownPlayers[j] = playerManager.Players[i].SaveData;
                        }
                    }
                    if (!isKnown)
                    {
                        knownPlayers.Add(playerManager.Players[i].SaveData);
                    }
                }
            }
            //store the score boards values.
            scoreBoard0 = new List<Score>(scoreBoardManager.ScoreBoards[0].Values);
            scoreBoard1 = new List<Score>(scoreBoardManager.ScoreBoards[1].Values);
            scoreBoard2 = new List<Score>(scoreBoardManager.ScoreBoards[2].Values);
            scoreBoard3 = new List<Score>(scoreBoardManager.ScoreBoards[3].Values);
        }

    }
}
