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
                for (int i = 0; i < 3000 && Harness.Field<GameScreen>(intro, "currentScreen").GetType().Name == "IntroScreen"; i++) h.Frames(1);
                Assert.Equal("PresentsScreen", Harness.Field<GameScreen>(intro, "currentScreen").GetType().Name);
                h.Press(Buttons.A);
                var title = Assert.IsType<TitleScreen>(Harness.Field<GameScreen>(intro, "currentScreen"));
                h.Frames(300);
                Assert.All(Harness.Field<bool[]>(title, "characterExplosions"), Assert.True);
            }
        }

        [Fact]
        public void Job02_JoiningLoadsTheSavedPlayerOfThatGamertag()
        {
            string folder = Directory.CreateTempSubdirectory("blastarock").FullName;
            System.Environment.SetEnvironmentVariable("XNA_STORAGE_ROOT", folder);
            var save = new SaveData();
            save.KnownPlayers.Add(new PlayerSaveData { GamerTag = "Player 1", Rank = Rank.Captain, LifeTimeScore = 1234 });
            var storage = new StorageManager<SaveData>("BlastaRock");
            storage.SaveData(save);
            using (var h = new Harness(folder))
            {
                h.ToMainMenu();
                h.Frames(5);
                Assert.Equal(Rank.Captain, h.Player(0).Rank);
                Assert.Equal(1234, h.Player(0).LifeTimeScore);
            }
        }

        [Fact]
        public void Job03_MainMenuMovesAndPicks()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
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
                Assert.Equal(new[] { "LaunchCampaignGame", "LaunchTutorial", "ChangeTutorialAdvice", "ShowMainMenu" }, h.MenuActions());
                h.Pick(2);
                Assert.False(Harness.Field<bool>(Harness.Field<object>(h.Game, "screenManager"), "tutorialAdvice"));
                h.Pick(3);
                Assert.IsType<Menu>(h.Top);
                Assert.Single(h.Screens);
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
                h.Player(0).AwardRank(Rank.Sargeant);
                h.Frames(2);
                h.Screens.RemoveRange(0, h.Screens.Count - 1);
                h.Pick(6);
                var storage = new StorageManager<SaveData>("BlastaRock");
                for (int i = 0; i < 3; i++) storage.Update();
                Assert.Equal(Rank.Sargeant, storage.Data.KnownPlayers.Single(p => p.GamerTag == "Player 1").Rank);
            }
        }
    }
}
