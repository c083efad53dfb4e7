using System.IO;
using System.Linq;
using BlastaRock.Players;
using BlastaRock.Screens;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using NorviVia.Core;
using NorviVia.Storage;
using Xunit;

namespace BlastaRock.Tests
{
    /// <summary>One test a job of the game, driven through the controller stand-in.</summary>
    public class GameTests
    {
        [Fact]
        public void Job01_IntroThenPresentsThenTheExplodingTitle()
        {
            using (var h = new Harness())
            {
                object intro = Harness.Field<object>(h.Game, "intro");
                Assert.Equal("IntroScreen", Harness.Field<GameScreen>(intro, "currentScreen").GetType().Name);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
                // Runs one frame at a time until the intro leaves IntroScreen, for at most 3000
                // frames, so an intro that never ends fails at the next assert instead of hanging
                // the run.
                for (int i = 0; i < 3000 && Harness.Field<GameScreen>(intro, "currentScreen").GetType().Name == "IntroScreen"; i++) h.Frames(1);
                Assert.Equal("PresentsScreen", Harness.Field<GameScreen>(intro, "currentScreen").GetType().Name);
                h.Press(Buttons.A);
                var title = Assert.IsType<TitleScreen>(Harness.Field<GameScreen>(intro, "currentScreen"));
                // After 300 frames every letter of the title must have exploded, which is checked
                // through the characterExplosions array.
                h.Frames(300);
                Assert.All(Harness.Field<bool[]>(title, "characterExplosions"), Assert.True);
            }
        }

        [Fact]
        public void Job02_JoiningLoadsTheSavedPlayerOfThatGamertag()
        {
            // A new temporary folder is set as XNA_STORAGE_ROOT before any StorageManager is made,
            // so the save written here lands where the harness, given the same folder, will look.
            string folder = Directory.CreateTempSubdirectory("blastarock").FullName;
            System.Environment.SetEnvironmentVariable("XNA_STORAGE_ROOT", folder);
            var save = new SaveData();
            save.KnownPlayers.Add(new PlayerSaveData { GamerTag = "Player 1", Rank = Rank.Captain, LifeTimeScore = 1234 });
            // A second known player with another tag and rank, so a test that loaded the wrong
            // entry would see Major instead of Captain.
            save.KnownPlayers.Add(new PlayerSaveData { GamerTag = "Someone Else", Rank = Rank.Major });
            var storage = new StorageManager<SaveData>("BlastaRock");
            storage.SaveData(save);
            using (var h = new Harness(folder))
            {
                h.ToMainMenu();
                h.Frames(5);
                Assert.Equal(Rank.Captain, h.Player(0).Rank);
                Assert.Equal(1234, h.Player(0).LifeTimeScore);
                // Calling DataLoaded a second time must not reset the rank the joining player
                // already got.
                h.ScreenManager.DataLoaded();
                Assert.Equal(Rank.Captain, h.Player(0).Rank);
            }
        }

        [Fact]
        public void Job03_MainMenuMovesAndPicks()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                // The full main menu in order, index 0 to 6; the indexes used with Pick in the
                // other tests follow from this list.
                Assert.Equal(new[] { "ShowCampaignMenu", "ShowEquipmentMenu", "ShowScores", "ShowAwardments", "ShowHelp", "ShowCredits", "BeginExit" }, h.MenuActions());
                h.Pick(0);
                Assert.Contains("LaunchCampaignGame", h.MenuActions());
            }
        }

        [Fact]
        public void Job04_TrialNoticeShowsOverTheMainMenuAndNeverSells()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                Assert.IsType<Menu>(h.Top);
                h.Pick(4);
                h.Press(Buttons.B);
                Assert.IsType<TrialError>(h.Top);
                h.Press(Buttons.A);
                Assert.IsType<TrialError>(h.Top);
                Assert.True(Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode);
                h.Press(Buttons.B);
                Assert.IsType<Menu>(h.Top);
                Assert.Single(h.Screens);
            }
        }

        [Fact]
        public void Job05_CampaignMenuOffersResumeOnlyWithASavedCampaignAndTogglesAdvice()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                h.Pick(0);
                // With no saved campaign the campaign menu has these four entries and no
                // LoadCampaignGame.
                Assert.Equal(new[] { "LaunchCampaignGame", "LaunchTutorial", "ChangeTutorialAdvice", "ShowMainMenu" }, h.MenuActions());
                // One pick of ChangeTutorialAdvice leaves the advice off.
                h.Pick(2);
                Assert.False(Harness.Field<bool>(h.ScreenManager, "tutorialAdvice"));
                h.Pick(3);
                Assert.IsType<Menu>(h.Top);
                Assert.Single(h.Screens);
                // The changed CampaignData is written back into the player's private campaignData
                // field before the menu is opened again.
                CampaignData campaign = h.Player(0).CampaignData;
                campaign.HasCampaignGame = true;
                Harness.SetField(h.Player(0), "campaignData", campaign);
                h.Pick(0);
                Assert.Contains("LoadCampaignGame", h.MenuActions());
            }
        }

        [Fact]
        public void Job19_ExitGameSavesEverythingThenCloses()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                // A rank is given before exit so the test can see it reach the save file.
                h.Player(0).AwardRank(Rank.Sargeant);
                h.Frames(2);
                // Removes every screen but the last one in the list before picking exit.
                h.Screens.RemoveRange(0, h.Screens.Count - 1);
                h.Pick(6);
                var storage = new StorageManager<SaveData>("BlastaRock");
                // A separate StorageManager reads the saved file back, with three Update calls
                // before its Data is read.
                for (int i = 0; i < 3; i++) storage.Update();
                Assert.Equal(Rank.Sargeant, storage.Data.KnownPlayers.Single(p => p.GamerTag == "Player 1").Rank);
            }
        }
    
        [Fact]
        public void Job10_SurvivalSetupEquipsByRankAndStartsWhenBothAreReady()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                // The rank is set before the setup screen opens, as the equipment offered goes by
                // rank.
                h.Player(0).AwardRank(Rank.Sargeant);
                h.Pick(1);
                var setup = Assert.IsType<EquipmentMenu>(h.Top);
                // With Sargeant, A on the first slot gives the Timed Mine, and the readout at
                // index 0 shows its name.
                h.Press(Buttons.A);
                Assert.Equal(YellowEquipment.TimedMine, h.Player(0).YellowSlot);
                var readout = Harness.Field<PlayerEquipmentReadout[]>(setup, "readouts")[0];
                Assert.Equal("Timed Mine", readout.YellowEquipment.Lines[0].ToString().Trim());
                // Two nudges right and then A on the red slot leave it at RedEquipment.None.
                h.Nudge(new Microsoft.Xna.Framework.Vector2(1, 0));
                h.Nudge(new Microsoft.Xna.Framework.Vector2(1, 0));
                h.Press(Buttons.A);
                Assert.Equal(RedEquipment.None, h.Player(0).RedSlot);
                // A on the second pad brings player two in, so Player(1) is no longer null.
                h.Press(Buttons.A, 1);
                Assert.NotNull(h.Player(1));
                // Start readies player one, B takes it back and Start readies again; the setup
                // stays on top while player two is not ready.
                h.Press(Buttons.Start);
                h.Press(Buttons.B);
                h.Press(Buttons.Start);
                Assert.IsType<EquipmentMenu>(h.Top);
                // Only once the second pad presses Start as well does Survival begin.
                h.Press(Buttons.Start, 1);
                Assert.IsType<Survival>(h.Top);
            }
        }

        [Fact]
        public void Job11_SurvivalSpawnsRocksEndsWhenAllAreOutAndRecordsBothBoards()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                h.Pick(1);
                h.Press(Buttons.Start);
                var game = Assert.IsType<Survival>(h.Top);
                // Survival starts the player with ten lives.
                Assert.Equal(10, h.Player(0).Lives);
                int rocks = h.Game.Rocks.RockCount;
                // After 200 frames there must be more rocks than at the start.
                h.Frames(200);
                Assert.True(h.Game.Rocks.RockCount > rocks);
                h.Player(0).IncrementScore(50);
                // Lives below zero end the game within two frames, which is read from the private
                // gameOver flag.
                h.Player(0).Lives = -1;
                h.Frames(2);
                Assert.True(Harness.Field<bool>(game, "gameOver"));
                // Board 0 keeps the 50 points scored; board 1 must hold a value above zero for the
                // same player.
                Assert.Equal(50, h.Game.Scores.ScoreBoards[0]["Player 1"].ScoreValue);
                Assert.True(h.Game.Scores.ScoreBoards[1]["Player 1"].ScoreValue > 0);
                // Closing the game-over screen in a trial shows the trial notice over the main
                // menu, and the save is written as BlastaRock inside the BlastaRock container
                // folder under the save folder.
                h.Press(Buttons.A);
                Assert.IsType<TrialError>(h.Top);
                Assert.IsType<Menu>(h.Screens[0]);
                Assert.True(File.Exists(Path.Combine(h.SaveFolder, "BlastaRock", "BlastaRock")));
            }
        }

        [Fact]
        public void Job12_PlayMovesFiresAndBreaksRocks()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                h.Pick(1);
                h.Press(Buttons.Start);
                Player player = h.Player(0);
                var start = player.Position;
                // Holding the left stick right for ten frames moves the player right; the stick is
                // then put back to rest so later frames add no movement.
                h.Pads.SetStick(0, false, new Microsoft.Xna.Framework.Vector2(1, 0));
                h.Frames(10);
                h.Pads.SetStick(0, false, Microsoft.Xna.Framework.Vector2.Zero);
                Assert.True(player.Position.X > start.X);
                // Clears the field and puts one still rock 200 units right of the player, so only
                // firing right can score.
                h.Game.Rocks.Clear();
                h.Game.Rocks.NewRock(null, player.Position + new Microsoft.Xna.Framework.Vector2(200, 0), Microsoft.Xna.Framework.Vector2.Zero);
                h.Pads.SetStick(0, true, new Microsoft.Xna.Framework.Vector2(1, 0));
                // Holds the right stick right for up to 300 frames, stopping as soon as the score
                // rises.
                for (int i = 0; i < 300 && player.Score == 0; i++) h.Frames(1);
                h.Pads.SetStick(0, true, Microsoft.Xna.Framework.Vector2.Zero);
                Assert.True(player.Score > 0);
            }
        }

        [Fact]
        public void Job13_PauseResumesShowsHelpAndExits()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                h.Pick(1);
                h.Press(Buttons.Start);
                Assert.IsType<Survival>(h.Top);
                // Start during play opens the pause menu with these three entries.
                h.Press(Buttons.Start);
                Assert.Equal(new[] { "Unpause", "ShowHelp", "ShowMainMenu" }, h.MenuActions());
                h.Pick(1);
                Assert.IsType<HelpScreen>(h.Top);
                h.Press(Buttons.B);
                Assert.IsType<Menu>(h.Top);
                // After Pick(-1) from the pause menu the game is on top again.
                h.Pick(-1);
                Assert.IsType<Survival>(h.Top);
                // Leaving a paused game for the main menu in a trial leaves two screens: the menu
                // at the bottom and the trial notice on top.
                h.Press(Buttons.Start);
                h.Pick(2);
                Assert.IsType<Menu>(h.Screens[0]);
                Assert.Equal(2, h.Screens.Count);
                Assert.IsType<TrialError>(h.Top);
            }
        }
    
        /// <summary>
        /// Counts the private voiceQueue through IList, as its element type is not used here.
        /// </summary>
        static int VoicesQueued(GameScreen game) { return Harness.Field<System.Collections.IList>(game, "voiceQueue").Count; }

        [Fact]
        public void Job06_TutorialSpeaksWithAdviceOnlyAndEndsWhenTheRocksAreGone()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                h.Pick(0);
                h.Pick(1);
                var tutorial = Assert.IsType<Tutorial>(h.Top);
                // The tutorial starts with ten rocks and, with advice on, one line of speech
                // queued.
                Assert.Equal(10, h.Game.Rocks.RockCount);
                Assert.Equal(1, VoicesQueued(tutorial));
                // A dismisses the queued speech; three frames later the queue is empty.
                h.Press(Buttons.A);
                h.Frames(3);
                Assert.Equal(0, VoicesQueued(tutorial));
                // Taking damage with advice on queues one more line.
                h.Player(0).DealDamage(1);
                Assert.Equal(1, VoicesQueued(tutorial));
                h.Press(Buttons.A);
                // Lives below zero in the tutorial are put back to ten instead of ending it.
                h.Player(0).Lives = -1;
                h.Frames(3);
                Assert.Equal(10, h.Player(0).Lives);
                h.Game.Rocks.Clear();
                // Presses A up to 100 times, each press dismissing speech, until gameOver is set
                // with the rocks gone.
                for (int i = 0; i < 100 && !Harness.Field<bool>(tutorial, "gameOver"); i++) h.Press(Buttons.A);
                Assert.True(Harness.Field<bool>(tutorial, "gameOver"));

                // Back to the main menu, then the campaign menu: Pick(2) turns advice off and
                // Pick(1) starts the tutorial again, which must now queue no speech at start or on
                // damage.
                h.MainMenu();
                h.Pick(0);
                h.Pick(2);
                h.Pick(1);
                tutorial = Assert.IsType<Tutorial>(h.Top);
                Assert.Equal(0, VoicesQueued(tutorial));
                h.Player(0).DealDamage(1);
                Assert.Equal(0, VoicesQueued(tutorial));
            }
        }

        [Fact]
        public void Job07_CampaignAdvancesStagesSavesAtEachStartAndStopsTheTrialAfterLevelOne()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                h.Pick(0);
                h.Pick(0);
                var campaign = Assert.IsType<CampaignGame>(h.Top);
                // A new campaign begins at stage 0.
                Assert.Equal(0, Harness.Field<int>(campaign, "stage"));
                int lives = h.Player(0).Lives;
                h.Game.Rocks.Clear();
                // Clearing the rocks moves to stage 1 within three frames and adds one life.
                h.Frames(3);
                Assert.Equal(1, Harness.Field<int>(campaign, "stage"));
                Assert.Equal(lives + 1, h.Player(0).Lives);
                // A starts the next stage, which spawns rocks and saves the campaign with
                // HasCampaignGame set and stage 1.
                h.Press(Buttons.A);
                Assert.True(h.Game.Rocks.RockCount > 0);
                var storage = new StorageManager<SaveData>("BlastaRock");
                for (int i = 0; i < 3; i++) storage.Update();
                var saved = storage.Data.KnownPlayers.Single().CampaignData;
                Assert.True(saved.HasCampaignGame);
                Assert.Equal(1, saved.Stage);

                // Setting stage to 3 and clearing the rocks moves the campaign to level 1, gives
                // Sargeant and, in a trial, puts the trial notice among the screens.
                Harness.SetField(campaign, "stage", 3);
                h.Game.Rocks.Clear();
                h.Frames(3);
                Assert.Equal(1, Harness.Field<int>(campaign, "level"));
                Assert.Equal(Rank.Sargeant, h.Player(0).Rank);
                Assert.Contains(h.Screens, s => s is TrialError);
            }
        }

        [Fact]
        public void Job08_NewCampaignOverASaveAsksAndDoesWhatThePickedButtonSays()
        {
            // ShowBox is static, so it is saved here and put back in finally for the tests that
            // follow.
            var showBox = Microsoft.Xna.Framework.GamerServices.Guide.ShowBox;
            try
            {
                using (var h = new Harness())
                {
                    h.ToMainMenu();
                    CampaignData data = h.Player(0).CampaignData;
                    data.HasCampaignGame = true;
                    data.Level = 2;
                    Harness.SetField(h.Player(0), "campaignData", data);
                    // One round for each answer: buttons 2 and null leave the player on the
                    // campaign menu, button 1 starts at the saved level 2 and button 0 starts anew
                    // at level 0.
                    foreach (int? button in new int?[] { 2, null, 1, 0 })
                    {
                        string asked = null;
                        // The lambda records the title it was asked with and returns this round's
                        // button; each foreach round has its own button variable, so the lambda
                        // sees the current one.
                        Microsoft.Xna.Framework.GamerServices.Guide.ShowBox = (title, text, buttons, focus) => { asked = title; return button; };
                        h.MainMenu();
                        h.Pick(0);
                        h.Pick(0);
                        // Twenty frames give the box's thread time to end and a later frame time
                        // to run its callback before the result is checked.
                        h.Frames(20);
                        Assert.Equal("Overwrite Save Game?", asked);
                        if (button == 2 || button == null) Assert.Contains("LaunchCampaignGame", h.MenuActions());
                        else Assert.Equal(button == 1 ? 2 : 0, Harness.Field<int>(Assert.IsType<CampaignGame>(h.Top), "level"));
                    }
                }
            }
            finally { Microsoft.Xna.Framework.GamerServices.Guide.ShowBox = showBox; }
        }

        [Fact]
        public void Job09_ACampaignLeftByClosingTheWindowResumesAtItsStage()
        {
            string folder;
            using (var h = new Harness())
            {
                folder = h.SaveFolder;
                h.ToMainMenu();
                h.Pick(0);
                h.Pick(0);
                h.Game.Rocks.Clear();
                h.Frames(3);
                h.Press(Buttons.A);
                h.Frames(3);
            }
            // A second harness on the first one's save folder must find the campaign the first
            // left at stage 1 without choosing exit.
            using (var h = new Harness(folder))
            {
                h.ToMainMenu();
                h.Pick(0);
                Assert.Contains("LoadCampaignGame", h.MenuActions());
                h.Pick(2);
                var campaign = Assert.IsType<CampaignGame>(h.Top);
                Assert.Equal(0, Harness.Field<int>(campaign, "level"));
                Assert.Equal(1, Harness.Field<int>(campaign, "stage"));
                // The resumed campaign has level 0, stage 1 and the 11 lives it was saved with.
                Assert.Equal(11, h.Player(0).Lives);
            }
        }

        [Fact]
        public void Job14_RankUpShowsThePromotionUntilClosed()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                h.Pick(1);
                h.Press(Buttons.Start);
                // Steps through each Rank value from Corporal to LieutenantColonel in numeric
                // order.
                for (Rank rank = Rank.Corporal; rank <= Rank.LieutenantColonel; rank++)
                {
                    h.Player(0).AwardRank(rank);
                    var promotion = Assert.IsType<RankUpScreen>(h.Top);
                    // Puts a space before each capital that follows a small letter, so
                    // LieutenantColonel is expected as "Lieutenant Colonel".
                    string name = System.Text.RegularExpressions.Regex.Replace(rank.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
                    Assert.Equal(name, Harness.Field<NorviVia.Text.FadeableBox>(promotion, "rank").Lines[0].ToString().Trim());
                    // A closes the promotion and play is back on top.
                    h.Press(Buttons.A);
                    Assert.IsType<Survival>(h.Top);
                }
            }
        }

        [Fact]
        public void Job15_AnAwardShowsItsNameAndTheListMarksIt()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                // Giving award 3 queues one entry in the screen manager's awardmentQueue.
                h.Player(0).Awards[3].Award();
                object screens = h.ScreenManager;
                var queue = Harness.Field<System.Collections.IList>(screens, "awardmentQueue");
                Assert.Single(queue);
                h.Pick(3);
                Assert.IsType<NorviVia.Awardments.AwardmentScreen>(h.Top);
                // After 300 frames the queued award has been shown and the queue is empty.
                h.Frames(300);
                Assert.Empty(queue);
                h.Press(Buttons.B);
                Assert.IsType<Menu>(h.Screens[0]);
            }
        }
    
        [Fact]
        public void Job16_ScoreBoardsKeepTheBestScoreAndPageWithTheShoulders()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                // Scores 50, resets, scores 30 and adds both to board 0, which must keep the
                // better 50.
                h.Player(0).IncrementScore(50);
                h.Game.Scores.AddScore(0, h.Player(0));
                h.Player(0).Reset();
                h.Player(0).IncrementScore(30);
                h.Game.Scores.AddScore(0, h.Player(0));
                Assert.Equal(50, h.Game.Scores.ScoreBoards[0]["Player 1"].ScoreValue);
                h.Pick(2);
                var screen = Assert.IsType<NorviVia.ScoreBoards.ScoreBoardScreen>(h.Top);
                // RightShoulder moves from board 0 to 1; two LeftShoulders then go 1 to 0 and on
                // to 3, wrapping to the last board.
                h.Press(Buttons.RightShoulder);
                Assert.Equal(1, Harness.Field<int>(h.Game.Scores, "currentBoard"));
                h.Press(Buttons.LeftShoulder);
                h.Press(Buttons.LeftShoulder);
                Assert.Equal(3, Harness.Field<int>(h.Game.Scores, "currentBoard"));
                // X flips the screen's isLocal flag, whichever value it started with.
                bool local = Harness.Field<bool>(screen, "isLocal");
                h.Press(Buttons.X);
                Assert.NotEqual(local, Harness.Field<bool>(screen, "isLocal"));
                h.Press(Buttons.B);
                Assert.IsType<Menu>(h.Screens[0]);
            }
        }

        [Fact]
        public void Job17And18_HelpAndCreditsShowAndGoBack()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                h.Pick(4);
                Assert.IsType<HelpScreen>(h.Top);
                h.Press(Buttons.B);
                // B from help in a trial leaves the trial notice on top, so the main menu is
                // reached again before credits.
                h.MainMenu();
                h.Pick(5);
                var credits = Assert.IsType<CreditsScreen>(h.Top);
                // Nudging the stick down turns the credits to page 1.
                h.Nudge(new Microsoft.Xna.Framework.Vector2(0, -1));
                Assert.Equal(1, Harness.Field<NorviVia.Menus.PagedDisplayMenu>(credits, "credits").CurrentPage);
                h.Press(Buttons.B);
                Assert.IsType<Menu>(h.Screens[0]);
            }
        }

        [Fact]
        public void Job20_ALostControllerAsksToReconnectUntilAPadTakesTheSlot()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                // With pad 0 gone, controllerDisconnected holds 0, the index of the lost
                // controller.
                h.Pads.Detach(0);
                h.Frames(3);
                Assert.Equal(0, Harness.Field<int>(h.Game, "controllerDisconnected"));
                h.Pads.Attach(0);
                h.Frames(2);
                // After the pad is back, Start on it clears the prompt, setting the field to -1.
                h.Press(Buttons.Start);
                h.Frames(2);
                Assert.Equal(-1, Harness.Field<int>(h.Game, "controllerDisconnected"));
                Assert.True(h.Game.Input.PlayerControllers[0].IsConnected);
            }
        }

        [Fact]
        public void Job21_MenusAndGamesPlayTheirTracks()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                // The main menu plays "Breakdown" and starting Survival switches to "Space Fighter
                // Loop".
                Assert.Equal("Breakdown", Harness.Field<string>(h.Game.Music, "currentTrack"));
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
                h.Pick(1);
                h.Press(Buttons.Start);
                Assert.Equal("Space Fighter Loop", Harness.Field<string>(h.Game.Music, "currentTrack"));
            }
        }

        [Fact]
        public void Job22_BoughtGamesShareScoresThroughASessionAndTrialsMakeNone()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                var other = new NorviVia.ScoreBoards.ScoreBoardManager(h.Game, h.Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("MenuFont"),
                    new[] { "A", "B", "C", "D" }, null, new System.Collections.Generic.List<int>(), new System.Collections.Generic.List<int>(), "BlastaRock", null);
                other.AddBulkData(new System.Collections.Generic.List<NorviVia.ScoreBoards.Score> { new NorviVia.ScoreBoards.Score { GamerTag = "Far Away", ScoreValue = 70, SharingEnabled = true } });
                h.Player(0).IncrementScore(50);
                h.Game.Scores.AddScore(0, h.Player(0));
                h.Frames(3);
                other.Update(h.Game.Input);
                // In a trial no session is made, even after frames on both sides.
                Assert.Null(Harness.Field<NorviVia.ScoreBoards.ConnectionManager>(h.Game.Scores, "connectionManager").CurrentNetworkSession);
                try
                {
                    // Once the game counts as bought, three frames on both managers are enough to
                    // swap scores both ways.
                    Microsoft.Xna.Framework.GamerServices.Guide.IsBoughtForTest = true;
                    for (int i = 0; i < 3; i++)
                    {
                        h.Frames(1);
                        other.Update(h.Game.Input);
                    }
                    Assert.Equal(70, h.Game.Scores.ScoreBoards[0]["Far Away"].ScoreValue);
                    Assert.Equal(50, other.ScoreBoards[0]["Player 1"].ScoreValue);
                }
                finally
                {
                    // Puts the trial back and disposes both sessions; a disposed session whose
                    // machines are all gone is dropped from the process-wide list, so a later
                    // search does not find it.
                    Microsoft.Xna.Framework.GamerServices.Guide.IsBoughtForTest = false;
                    Harness.Field<NorviVia.ScoreBoards.ConnectionManager>(h.Game.Scores, "connectionManager").CurrentNetworkSession?.Dispose();
                    Harness.Field<NorviVia.ScoreBoards.ConnectionManager>(other, "connectionManager").CurrentNetworkSession?.Dispose();
                }
            }
        }

        [Fact]
        public void Job23_MessageScreenRunsThePressedButtonsActionAndBordersDraw()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                string[] got = null;
                // Only B has an action, which stores its arguments in got.
                var actions = new System.Collections.Generic.Dictionary<Buttons, ActionAndArguments>
                {
                    { Buttons.B, new ActionAndArguments { Action = args => got = args, Arguments = new[] { "Back" } } },
                };
                var message = new MessageScreen(h.Game, actions, "Really?", 0);
                // B is held for one frame so the game's input sees it when the message screen is
                // updated by hand, then let go.
                h.Pads.SetButton(0, Buttons.B, true);
                h.Frames(1);
                message.Update(h.Game.Input);
                h.Pads.SetButton(0, Buttons.B, false);
                Assert.Equal(new[] { "Back" }, got);

                new NorviVia.BordersAndShapes.BorderTexturePack(h.Game.Content);
                var target = new Microsoft.Xna.Framework.Graphics.RenderTarget2D(h.Game.GraphicsDevice, 64, 64);
                h.Game.GraphicsDevice.SetRenderTarget(target);
                h.Game.GraphicsDevice.Clear(Microsoft.Xna.Framework.Color.Black);
                var batch = new Microsoft.Xna.Framework.Graphics.SpriteBatch(h.Game.GraphicsDevice);
                batch.Begin();
                // An 8-wide red border on a 64 by 64 target cleared to black: pixels[32] is column
                // 32 of the top row, inside the border, and pixels[32 * 64 + 32] is the centre,
                // left black.
                new NorviVia.BordersAndShapes.FullBorder(new Microsoft.Xna.Framework.Rectangle(0, 0, 64, 64), 8, Microsoft.Xna.Framework.Color.Red).Draw(batch);
                batch.End();
                h.Game.GraphicsDevice.SetRenderTarget(null);
                var pixels = new Microsoft.Xna.Framework.Color[64 * 64];
                target.GetData(pixels);
                Assert.Equal(Microsoft.Xna.Framework.Color.Red, pixels[32]);
                Assert.Equal(Microsoft.Xna.Framework.Color.Black, pixels[32 * 64 + 32]);

                // With these values the bar's fill rectangle has width 0 and its color is the
                // second color given, red.
                var bar = new NorviVia.BordersAndShapes.ProgressBar(h.Game.GraphicsDevice, new Microsoft.Xna.Framework.Rectangle(0, 0, 100, 10), 20, 10, 10,
                    NorviVia.BordersAndShapes.Orientation.Horizontal, Microsoft.Xna.Framework.Color.Lime, Microsoft.Xna.Framework.Color.Red);
                Assert.Equal(0, Harness.Field<Microsoft.Xna.Framework.Rectangle>(bar, "drawRectangle").Width);
                Assert.Equal(Microsoft.Xna.Framework.Color.Red, Harness.Field<Microsoft.Xna.Framework.Color>(bar, "color"));
            }
        }
    }
}
