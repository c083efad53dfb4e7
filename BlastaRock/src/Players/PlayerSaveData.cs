/*
 * Holds one player's persisted record: rank, nine award flags, gamer tag, lifetime score and
 * campaign progress. SaveData matches these records by GamerTag.
 */
using NorviVia.Core;

namespace BlastaRock.Players
{
    public struct PlayerSaveData
    {
        public Rank Rank;
        public bool Awards0;
        public bool Awards1;
        public bool Awards2;
        public bool Awards3;
        public bool Awards4;
        public bool Awards5;
        public bool Awards6;
        public bool Awards7;
        public bool Awards8;
        public string GamerTag;
        public int LifeTimeScore;
        public CampaignData CampaignData;
    }
}
