/*
 * Runs an endless survival round on top of MainGame. It picks one of 21 backgrounds at random,
 * seeds ten rocks and gives each present player ten lives. It then spawns a new rock whenever a
 * frame counter passes an interval that grows with the number of rocks already on screen. When
 * player one's lives, and player two's if that player exists, fall below zero, it records scores
 * and sets gameOver.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Core;

namespace BlastaRock.Screens
{
    public class Survival : MainGame
    {
        private string[] backGroundTextures;
        private int timeSinceLastSpawn;
        private int currentSpawnTime;
        /// <summary>
        /// The spawn interval is this value multiplied by the current rock count, measured in
        /// Update calls.
        /// </summary>
        private int baseSpawnTime = 12;

        public Survival(Game1 parent, CallbackAction callback)
            : base(parent, false,  callback, parent.Input.ActiveControllers)
        {
            // LoadContent has to run first, because it fills backGroundTextures, which the random
            // index below is drawn from; rand.Next(21) yields 0 to 20.
            this.LoadContent(parent);
            Random rand = new Random();
            this.backGroundTexture = LoadBackGroundTexture(rand.Next(this.backGroundTextures.Length));
            this.disallowedColors = null;
            for (int i = 0; i < 10; i++)
            {
                this.rockManager.NewRock(this.disallowedColors);                
            }
            // Player one is assumed to exist; player two is optional and is only touched when
            // non-null.
            parent.Players.Players[0].Lives = 10;
            if (parent.Players.Players[1] != null)
            {
                parent.Players.Players[1].Lives = 10;
            }
        }

        private Texture2D LoadBackGroundTexture(int index)
        {
            return this.parent.Content.Load<Texture2D>(this.backGroundTextures[index]);
        }

        public override void LoadContent(Microsoft.Xna.Framework.Game parent)
        {
            this.backGroundTextures = new string[21];
            this.backGroundTextures[0] = @"BackGrounds\easter_0";
            this.backGroundTextures[1] = @"BackGrounds\easter_180";
            this.backGroundTextures[2] = @"BackGrounds\easter_270";
            this.backGroundTextures[3] = @"BackGrounds\easter_90";
            this.backGroundTextures[4] = @"BackGrounds\easter_bottom";
            this.backGroundTextures[5] = @"BackGrounds\easter_top";
            this.backGroundTextures[6] = @"BackGrounds\ice_field_0";
            this.backGroundTextures[7] = @"BackGrounds\ice_field_180";
            this.backGroundTextures[8] = @"BackGrounds\ice_field_270";
            this.backGroundTextures[9] = @"BackGrounds\ice_field_90";
            this.backGroundTextures[10] = @"BackGrounds\ice_field_bottom";
            this.backGroundTextures[11] = @"BackGrounds\ice_field_top";
            this.backGroundTextures[12] = @"BackGrounds\lemon_lime_0";
            this.backGroundTextures[13] = @"BackGrounds\lemon_lime_270";
            this.backGroundTextures[14] = @"BackGrounds\lemon_lime_bottom";
            this.backGroundTextures[15] = @"BackGrounds\solar_bloom_0";
            this.backGroundTextures[16] = @"BackGrounds\solar_bloom_180";
            this.backGroundTextures[17] = @"BackGrounds\solar_bloom_270";
            this.backGroundTextures[18] = @"BackGrounds\solar_bloom_90";
            this.backGroundTextures[19] = @"BackGrounds\solar_bloom_bottom";
            this.backGroundTextures[20] = @"BackGrounds\solar_bloom_top";
        }

        public override void Update(NorviVia.Input.InputManager input)
        {
            base.Update(input);
            // Counts Update calls since the last timed spawn.
            this.timeSinceLastSpawn++;
            // Refills an empty field before RockCount is used as a divisor below.
            if (this.rockManager.RockCount == 0)
            {
                this.rockManager.NewRock();
            }
            // baseSpawnTime / (1 / count) equals baseSpawnTime * count, truncated to int. For
            // example, 1 rock gives 12 updates and 10 rocks give 120, so spawning slows as rocks
            // pile up.
            this.currentSpawnTime = (int)(this.baseSpawnTime / (1.0f / this.rockManager.RockCount));            
            // The test is strict, so with an interval of 12 the rock appears on the 13th update
            // after the counter was reset.
            if (this.timeSinceLastSpawn > this.currentSpawnTime)
            {
                this.rockManager.NewRock();
                this.timeSinceLastSpawn = 0;
            }
            // Lives must drop below zero, so a player with exactly 0 lives is still in play.
            if (this.parent.Players.Players[0].Lives < 0)
            {
                if (this.parent.Players.Players[1] == null || this.parent.Players.Players[1].Lives < 0)
                {
                    // Each player is scored twice: once with index 0, then with index 1 after
                    // TimeScore has been set from timer, so the second call sees the elapsed time.
                    this.parent.Scores.AddScore(0, this.parent.Players.Players[0]);
                    this.parent.Players.Players[0].TimeScore = this.timer;
                    this.parent.Scores.AddScore(1, this.parent.Players.Players[0]);
                    if (this.parent.Players.Players[1] != null)
                    {
                        this.parent.Scores.AddScore(0, this.parent.Players.Players[1]);
                        this.parent.Players.Players[1].TimeScore = this.timer;
                        this.parent.Scores.AddScore(1, this.parent.Players.Players[1]);
                    }              
                    this.gameOver = true;
                }
            }
        }

        /// <summary>
        /// Draws nothing beyond what MainGame draws.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
    }
}
