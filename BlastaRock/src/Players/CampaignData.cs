/*
 * Holds a snapshot of an in-progress campaign: its position, score, weapon state, timers, lives
 * and health. As a struct, its Power and Charges arrays are null until assigned.
 */
using BlastaRock.Weapons;

namespace BlastaRock.Players
{
    public struct CampaignData
    {
        public bool HasCampaignGame;
        public int Level;
        public int Stage;
        public int Time;
        public int Score;
        public int[] Power;
        public int[] Charges;
        public bool RapidFire;
        public int RapidTimer;
        public bool MainUp;
        public int MainTimer;
        public int Lives;
        public int Health;
        public int TimeSinceMain;
        public bool IsAlive;
        public int RespawnTimer;
    }
}
