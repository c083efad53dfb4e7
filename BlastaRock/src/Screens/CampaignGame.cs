/*
 * Runs the single-player campaign as a run of stages. Each stage loads its level's colours and
 * weapon slots, its rock layout, intro voice-over, start position and background, then saves
 * through the callback and plays until no rocks remain. On game over, pressing A either starts the
 * next stage or, after the last one, returns to the main menu with a save. EndGame advances the
 * stage, adds lives and awards ranks, then writes level, stage and time into player 0's campaign
 * data. A progress bar tracks the rocks' hit points, and arrows point at the last ten rocks.
 */
using System;
using System.Collections.Generic;
using BlastaRock.Events;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using NorviVia.Input;
using NorviVia.Text;
using NorviVia.BordersAndShapes;
using NorviVia.Core;

namespace BlastaRock.Screens
{
    /// <summary>
    /// Progress runs through levels 0 to 3 with stages 0 to 3 each, and ends after level 3 stage 2.
    /// </summary>
    public class CampaignGame : VoicedGame, IGameEventListener
    {

        int level;
        int stage;
        VoiceOver finalOutro;
        VoiceOver stageOutro;
        VoiceOver stageIntro;

        bool campaignComplete;
        FadeableBox campaignCompleteMessage;

        Texture2D arrowTexture;

        ProgressBar progressBar;

        /// <summary>
        /// When load is true, level, stage and timer are restored from player 0's saved campaign
        /// before the first stage is built; when it is false, play starts at level 0 stage 0.
        /// </summary>
        public CampaignGame(Game1 parent, CallbackAction callback, bool load) : base(parent, false, callback, 1)
        {
            
            this.gameEventListeners.Add(this,this);
            SpriteFont font = parent.Content.Load<SpriteFont>("MenuFont");
            finalOutro = new VoiceOver(parent.Content.Load<SoundEffect>(@"Voice\CampaignFinalOutro").CreateInstance(), FadeableBox.Parse("Congratulations, Captain, on your successful completion of your assignments. \n I have no further missions for you, but if you would like a further challenge, \n I suggest survival mode.", font));
            campaignComplete = false;

            campaignCompleteMessage = new FadeableBox(GameScreen.FullScreenRectangle, parent.GraphicsDevice);
            campaignCompleteMessage.Append(FadeableBox.Parse("Campaign Complete. Press [A] to continue", font));

            if (load)
            {
                this.level = parent.Players.Players[0].CampaignData.Level;
                this.stage = parent.Players.Players[0].CampaignData.Stage;
                this.timer = parent.Players.Players[0].CampaignData.Time;
                parent.Players.Players[0].LoadFromCampaignData();
            }
            else
            {
                this.level = 0;
                this.stage = 0;
            }
            // The first stage is built here, and building it also triggers a save.
            NewStage();

            this.subTitleBox = new SubtitleBox(new Rectangle(0, 600, 1280, 120), parent.GraphicsDevice);
            this.gameOverBox = new FadeableBox(GameScreen.TitleSafeRectangle, parent.GraphicsDevice);
            this.gameOverBox.Append(FadeableBox.Parse("Stage Complete. Press [A] to continue.", font));
            this.gameOverBox.Center();
            isGameOverInputOveride = true;

            arrowTexture = parent.Content.Load<Texture2D>("GrayScaleArrowUp");
        }

        public void LoadContent()
        {

        }

        private void NewStage()
        {
            // Weapons left over from the previous stage are cleared first.
            parent.Weapons.Clear();
            BlastaRock.Data.LevelInformation levelData = BlastaRock.Data.Level.GetLevelInformation(this.level);

            this.disallowedColors = levelData.DisallowedColors;
            parent.Players.Players[0].YellowSlot = levelData.YellowSlot;
            parent.Players.Players[0].BlueSlot = levelData.BlueSlot;
            parent.Players.Players[0].RedSlot = levelData.RedSlot;
            parent.Players.Players[0].GreenSlot = levelData.GreenSlot;

            stageOutro = BlastaRock.Data.Stage.GetStageOutro(this.parent);
            stageIntro = BlastaRock.Data.Stage.GetStageIntro(this.parent, this.level, this.stage);
            parent.Players.Players[0].Position = BlastaRock.Data.Stage.PlayerStartLocation(this.level, this.stage);

            // The stage data sets the charges and is given the player's current count.
            parent.Players.Players[0].Charges = BlastaRock.Data.Stage.GetCharges(this.level, this.stage, parent.Players.Players[0].Charges);

            this.backGroundTexture = BlastaRock.Data.Stage.GetBackgroundTexture(this.level, this.stage, parent.Content);

            BlastaRock.Data.Stage.SetRockPositions(this.level, this.stage, this.rockManager, levelData);

            voiceQueue.Add(this.stageIntro);

            // The "Save: true" callback runs each time a stage starts, so a saved game always resumes at
            // the start of a stage.
            this.callbackAction("Save: true");
            this.gameOver = false;
            this.parent.Players.Players[0].HUD.UpdateAll(this.parent.Players.Players[0]);

            // Max is the rocks' total hit points at stage start; the bar starts at 0, and Update
            // sets Current.
            progressBar = new ProgressBar(parent.GraphicsDevice, new Rectangle(GameScreen.TitleSafeRectangle.X + GameScreen.TitleSafeRectangle.Width / 2 - 75, GameScreen.TitleSafeRectangle.Y + 30, 150, 20), parent.Rocks.TotalHitPoints, 0);
                
        }

        public void NewGame()
        {
           
        }

        public void EndGame()
        {
            // Any position before level 3 stage 2 advances one stage. E.g. level 0 stage 3: stage
            // becomes 4 and wraps to 0, level becomes 1, two lives are added in all, and Sargeant
            // is awarded.
            if (this.level < 3 || this.stage < 2)
            {
                voiceQueue.Add(this.stageOutro);
                this.stage++;
                parent.Players.Players[0].Lives += 1;
                if (this.stage > 3)
                {
                    this.stage = 0;
                    this.level++;
                    parent.Players.Players[0].Lives += 1;
                    // Ranks follow the level just reached. In trial mode, finishing level 0 sends
                    // Trial, which pushes the trial notice.
                    if (this.level == 1)
                    {
                        parent.Players.Players[0].AwardRank(Rank.Sargeant);

                        if (Guide.IsTrialMode)
                        {
                            this.callbackAction("Trial");
                        }
                    }
                    if (this.level == 2)
                    {
                        parent.Players.Players[0].AwardRank(Rank.SargeantMajor);
                    }
                    if (this.level == 3)
                    {
                        parent.Players.Players[0].AwardRank(Rank.Captain);
                    }
                }

            }
            else
            {
                // Level 3 stage 2 completes the campaign with the final voice-over, award 1 and
                // the Major rank.
                if ((this.level == 3 && this.stage == 2))
                {
                    voiceQueue.Add(this.finalOutro);
                    this.campaignComplete = true;
                    parent.Players.Players[0].Awards[1].Award();
                    parent.Players.Players[0].AwardRank(Rank.Major);
                }
            }
            // Stores the advanced position, so a resumed game starts at the next stage.
            parent.Players.Players[0].FillCampaignData(this.level, this.stage, this.timer);
        }

        public override void Update(InputManager input)
        {
           
                base.Update(input);

                if( this.rockManager.RockCount == 0 )
                {
                    this.GameOver();
                }

                if (this.gameOver)
                {
                    if (this.campaignComplete)
                    {
                        if (input.PlayerControllers[0].IsPressed(Buttons.A))
                        {
                            // Returns to the main menu and saves the finished campaign.
                            this.callbackAction("Menu", "Save: true");
                        }

                        campaignCompleteMessage.Flicker();
                    }
                    else
                    {
                        if (input.PlayerControllers[0].IsPressed(Buttons.A))
                        {
                            // NewStage clears gameOver, so one A press starts exactly one new
                            // stage.
                            this.NewStage();
                        }

                        this.gameOverBox.Flicker();
                    }
                }

                int currentHitPoints = rockManager.TotalHitPoints;
                // The value is clamped to the bar's Max; e.g. with Max 500 and 520 hit points, the
                // bar shows 500.
                if (currentHitPoints > progressBar.Max)
                {
                    currentHitPoints = (int)progressBar.Max;
                }

                progressBar.Current = currentHitPoints;
            }

        public override void Draw(SpriteBatch spriteBatch)
    {
            base.Draw(spriteBatch);
            progressBar.Draw(spriteBatch);

            // Arrows appear only once ten or fewer rocks remain.
            if (rockManager.RockCount <= 10)
            {
                List<Rocks.Rock> rocks = rockManager.AllRocks;
                for (int i = 0; i < rocks.Count; i++)
                {
                    // Each arrow sits 100 units from the player in the direction of its rock.
                    Vector2 direction = rocks[i].Position - parent.Players.Players[0].Position;
                    direction.Normalize();
 
                    Vector2 position = parent.Players.Players[0].Position + direction * 100;

                    // Y is negated before the angle is computed. The arrow is then drawn in screen
                    // space by subtracting screenOffset and rotates about its own centre.
                    direction.Y = -direction.Y;

                    float angle = RGSMath.TurnToFace(direction);
                    spriteBatch.Draw(
                            arrowTexture,
                            position - screenOffset,
                            null,
                            Color.Red,
                            angle,
                            new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2),
                            1,
                            SpriteEffects.None,
                            1
                       );
                }
            }
    }
    }
}
