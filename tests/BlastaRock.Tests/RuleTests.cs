/*
 * Drives the game's rules through Harness and checks the numbers they produce. Most tests open one
 * Harness in a using block, which points XNA_STORAGE_ROOT at a temp folder, builds Game1 and runs
 * its first frame. They then either press pads and run frames to reach a screen, or call the
 * managers directly, reading and writing private fields by name through Harness.Field and
 * SetField. The score board and storage tests build their objects without a game. Since fields are
 * found by name, renaming a field in the game breaks these tests at run time, not at compile time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BlastaRock.Players;
using BlastaRock.Rocks;
using BlastaRock.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using NorviVia.Core;
using NorviVia.ScoreBoards;
using Xunit;

namespace BlastaRock.Tests
{
    /// <summary>The rules, branches and error paths that the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void EveryAssetTheCodeLoadsLoadsAndTheCrystalDraws()
        {
            // Walks up from the test output folder until it reaches the folder holding
            // BlastaRock.sln, so that both source trees can be scanned from there.
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "BlastaRock.sln"))) root = Path.GetDirectoryName(root);
            var assets = ContentGen.AssetNames.Collect(new[] { Path.Combine(root, "BlastaRock", "src"), Path.Combine(root, "NorviVia", "src") });
            // Each entry pairs a type's short name with an asset name. Requiring more than 100
            // entries stops the loop below from passing on an empty scan.
            Assert.True(assets.Count > 100);
            using (var h = new Harness())
            {
                // ContentManager.Load is generic, so it is closed over the type whose Name matches
                // the entry. Single throws if an entry names none of these six types, so every
                // scanned asset must load as one of them.
                MethodInfo load = typeof(Microsoft.Xna.Framework.Content.ContentManager).GetMethod("Load");
                Type[] types = { typeof(Microsoft.Xna.Framework.Graphics.Texture2D), typeof(Microsoft.Xna.Framework.Graphics.SpriteFont), typeof(Microsoft.Xna.Framework.Graphics.Effect),
                    typeof(Microsoft.Xna.Framework.Graphics.Model), typeof(Microsoft.Xna.Framework.Audio.SoundEffect), typeof(Microsoft.Xna.Framework.Media.Song) };
                foreach (var (type, name) in assets)
                {
                    Assert.NotNull(load.MakeGenericMethod(types.Single(t => t.Name == type)).Invoke(h.Game.Content, new object[] { name }));
                }
                // Picks the second main menu item and presses Start to get a game running, so that
                // AllRocks has a rock to split.
                h.ToMainMenu();
                h.Pick(1);
                h.Press(Buttons.Start);
                Rock rock = h.Game.Rocks.AllRocks[0];
                // A null second argument is passed, as in the other split tests. After three
                // frames of update and draw, exactly one crystal must exist.
                h.Game.Rocks.SplitRock(rock, null);
                h.Frames(3);
                Assert.Single(Harness.Field<List<Crystal>>(h.Game.Rocks, "crystals"));
            }
        }

        [Fact]
        public void RocksSplitIntoFourHalvesDownToAQuarterAndAlwaysDropACrystal()
        {
            using (var h = new Harness())
            {
                RockManager rocks = h.Game.Rocks;
                // Clears the field, then adds one rock. NewRock only puts it in AllRocks, so it is
                // also added to Rocks by hand before splitting.
                rocks.Clear();
                rocks.NewRock(null, new Vector2(500, 500), Vector2.Zero);
                Rock rock = rocks.AllRocks.Single();
                rocks.Rocks.Add(rock);
                rocks.SplitRock(rock, null);
                // A full rock splits into four rocks of scale 0.5, and the parent is removed: 1
                // becomes 4.
                Assert.Equal(4, rocks.Rocks.Count);
                Assert.All(rocks.Rocks, r => Assert.Equal(0.5f, r.Scale));
                Rock half = rocks.Rocks[0];
                half.Scale = 0.25f;
                // A quarter-scale rock is removed without children, so 4 drops to 3. Both splits
                // dropped a crystal, which gives 2.
                rocks.SplitRock(half, null);
                Assert.Equal(3, rocks.Rocks.Count);
                Assert.Equal(2, Harness.Field<List<Crystal>>(rocks, "crystals").Count);
            }
        }

        [Fact]
        public void EveryQueuedBulletHitCountsAndPulsesHitWhereTheyAre()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                RockManager rocks = h.Game.Rocks;
                rocks.Clear();
                // The two rocks sit 1000 units apart, so each bullet can only hit the rock it
                // starts on. Rocks is filled from a ToList copy of AllRocks.
                rocks.NewRock(null, new Vector2(500, 500), Vector2.Zero);
                rocks.NewRock(null, new Vector2(1500, 500), Vector2.Zero);
                rocks.Rocks.AddRange(rocks.AllRocks.ToList());
                foreach (Rock rock in rocks.Rocks) h.Game.Weapons.NewBullet(rock.Position, Vector2.UnitX, 0);
                // A single collision pass must count both queued hits, leaving each rock at 5 hit
                // points.
                h.Game.Weapons.CheckBulletToRock(GameScreen.FullScreenRectangle);
                Assert.All(rocks.Rocks, r => Assert.Equal(5, r.HitPoints));

                h.Game.Weapons.NewLaser(RedEquipment.PulseLaser1, h.Player(0).Position, Vector2.Normalize(new Vector2(1, 1)), h.Player(0));
                // After 60 updates of the diagonal pulse, its collision rectangle's centre must
                // still lie within 2 units of its position, so the hit box travels with the shot.
                for (int i = 0; i < 60; i++) h.Game.Weapons.Update(new Rectangle(0, 0, 2560, 1440));
                object pulse = Harness.Field<System.Collections.IList>(h.Game.Weapons, "weaponsInPlay")[0];
                Vector2 position = Harness.Field<Vector2>(pulse, "position");
                Point center = Harness.Field<Rectangle>(pulse, "collisionRectangle").Center;
                Assert.InRange(Vector2.Distance(position, new Vector2(center.X, center.Y)), 0, 2);
            }
        }

        [Fact]
        public void TheTwoPlayerCameraFitsBothPlayersAndShrinksItsViewAgain()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                h.Pick(1);
                // Pad 1 joins with [A], then both pads press Start, which should leave a Survival
                // screen on top.
                h.Press(Buttons.A, 1);
                h.Press(Buttons.Start);
                h.Press(Buttons.Start, 1);
                var game = Assert.IsType<Survival>(h.Top);
                h.Player(0).Position = new Vector2(1000, 700);
                // Puts the players 1024 units apart. Their midpoint X is 1512, and a scale of 0.75
                // maps that to 1134, so screenScreenOffset-free centring needs an offset of 622 to
                // put the midpoint at 512 on screen.
                h.Player(1).Position = new Vector2(2024, 700);
                h.Frames(1);
                float scale = Harness.Field<float>(game, "screenScale");
                Vector2 middle = (h.Player(0).Position + h.Player(1).Position) / 2;
                Assert.Equal(0.75f, scale, 2);
                Assert.Equal(512f, middle.X * scale - Harness.Field<Vector2>(game, "screenOffset").X, 0);
                // 1280 / 0.75 is about 1706.7, and the visible width is 1706.
                Assert.Equal(1706, Harness.Field<Rectangle>(game, "visibleScreenArea").Width);
                // Once the players are only 50 apart, the view returns to an unscaled 1280 by 720.
                h.Player(1).Position = new Vector2(1050, 700);
                h.Frames(1);
                Assert.Equal(new Point(1280, 720), Harness.Field<Rectangle>(game, "visibleScreenArea").Size);
            }
        }

        [Fact]
        public void CrystalsChargeASlotEveryEighthAndWhiteOnesTurnOnRapidFire()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                Player player = h.Player(0);
                // Eight red increments make one charge and reset red power to 0.
                for (int i = 0; i < 8; i++) player.IncrementPower(Slot.Red);
                Assert.Equal(1, player.Charges[(int)Slot.Red]);
                Assert.Equal(0, player.Power[(int)Slot.Red]);
                for (int i = 0; i < 8; i++) player.IncrementPower(Slot.White);
                // RapidFire is read after an Update that follows the eight white increments.
                player.Update(GameScreen.FullScreenRectangle);
                Assert.True(player.RapidFire);
                // A blue crystal placed right on the ship is picked up by the next crystal check,
                // adding one to blue power.
                Harness.Field<List<Crystal>>(h.Game.Rocks, "crystals").Add(new Crystal(player.Position, Color.Blue, null));
                h.Game.Rocks.CheckPlayerToCrystal(h.Game.Players);
                Assert.Equal(1, player.Power[(int)Slot.Blue]);
            }
        }

        [Fact]
        public void DamageKillsAtZeroHealthThenTheShipRespawnsShieldedWithALifeLess()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                Player player = h.Player(0);
                // The returned value here is 10. Health goes from 10 to 6.
                Assert.Equal(10, player.DealDamage(4));
                Assert.Equal(6, player.Health);
                // Damage above the remaining health stops health at 0 rather than going below it.
                player.DealDamage(20);
                Assert.Equal(0, player.Health);
                // The ship only dies on its next Update, and that costs a life, leaving 9.
                player.Update(GameScreen.FullScreenRectangle);
                Assert.False(player.IsAlive);
                Assert.Equal(9, player.Lives);
                // After 101 more updates the ship is back with 10 health and a shield of strength
                // -1. While that shield is up, 5 damage returns 0 and leaves health alone.
                for (int i = 0; i < 101; i++) player.Update(GameScreen.FullScreenRectangle);
                Assert.True(player.IsAlive);
                Assert.Equal(10, player.Health);
                Assert.Equal(-1, player.Shield.Strength);
                Assert.Equal(0, player.DealDamage(5));
                Assert.Equal(10, player.Health);
                // With no lives left and no shield, a killing blow followed by 102 updates leaves
                // the ship dead for good.
                player.Lives = 0;
                player.RemoveShield();
                player.DealDamage(10);
                for (int i = 0; i < 102; i++) player.Update(GameScreen.FullScreenRectangle);
                Assert.False(player.IsAlive);
            }
        }

        [Fact]
        public void TheEquipmentMenuLocksItemsAboveTheRankAndDropsSavedOnes()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                Player player = h.Player(0);
                player.YellowSlot = YellowEquipment.HomingMine;
                player.RedSlot = RedEquipment.PulseLaser1;
                player.GreenSlot = GreenEquipment.Devastator;
                // The slots are filled before the rank is awarded and the menu opened. Opening the
                // menu has to clear the yellow and green slots and keep the red one.
                player.AwardRank(Rank.SargeantMajor);
                h.Pick(1);
                var menu = Harness.Field<NorviVia.Menus.BoxMenu[]>(h.Top, "craftEquipmentMenus")[0];
                var columns = Harness.Field<List<List<NorviVia.Menus.BoxMenuItem>>>(menu, "items");
                // These are the first player's menu columns: column 0 unlocks two of its three
                // items, and column 2 unlocks one of its four.
                Assert.Equal(new[] { true, true, false }, columns[0].Select(i => i.IsSelectable));
                Assert.Equal(new[] { true, false, false, false }, columns[2].Select(i => i.IsSelectable));
                Assert.Equal(YellowEquipment.None, player.YellowSlot);
                Assert.Equal(RedEquipment.PulseLaser1, player.RedSlot);
                Assert.Equal(GreenEquipment.None, player.GreenSlot);
            }
        }

        [Fact]
        public void TheCampaignAwardsRanksPerLevelAndCompletesAfterLevelThreeStageThree()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                // Choosing the first item twice should open a CampaignGame.
                h.Pick(0);
                h.Pick(0);
                var campaign = Assert.IsType<CampaignGame>(h.Top);
                Harness.SetField(campaign, "level", 1);
                Harness.SetField(campaign, "stage", 3);
                // Ending stage 3 of level 1 awards Sargeant Major and moves on to the next level.
                campaign.EndGame();
                Assert.Equal(Rank.SargeantMajor, h.Player(0).Rank);
                Harness.SetField(campaign, "stage", 3);
                // A second end from stage 3 awards Captain and leaves the level at 3.
                campaign.EndGame();
                Assert.Equal(Rank.Captain, h.Player(0).Rank);
                Assert.Equal(3, Harness.Field<int>(campaign, "level"));
                Harness.SetField(campaign, "stage", 2);
                // At level 3, with stage set to 2, one EndGame finishes the campaign, awards Major
                // and marks award 1 as achieved.
                campaign.EndGame();
                Assert.True(Harness.Field<bool>(campaign, "campaignComplete"));
                Assert.Equal(Rank.Major, h.Player(0).Rank);
                Assert.True(h.Player(0).Awards[1].IsAcheived);
            }
        }

        [Fact]
        public void ScoreBoardsKeepOneEntryPerGamertagInOrderAndReadBackPackets()
        {
            var board = new ScoreBoard("Test");
            // The packet is written with 2 as its leading integer, which the reader takes off
            // before AddScore reads the score.
            var writer = new Score { GamerTag = "Cat", ScoreValue = 40, SharingEnabled = true }.GetNetworkPacket(2);
            var received = new Dictionary<string, Score>
            {
                { "Bob", new Score { GamerTag = "Bob", ScoreValue = 50, DisplayInLocal = true } },
                { "Amy", new Score { GamerTag = "Amy", ScoreValue = 40, DisplayInLocal = true } },
            };
            board.AddBulkData(received);
            // Bob arrives again with 10, but the board keeps his single entry at 50.
            board.AddBulkData(new List<Score> { new Score { GamerTag = "Bob", ScoreValue = 10, DisplayInLocal = true } });
            var reader = new PacketReader();
            reader.Fill(writer.TakeData());
            Assert.Equal(2, reader.ReadInt32());
            board.AddScore(reader);
            // Cat arrives last and ties Amy at 40, so she ranks after Amy.
            Assert.Equal(new[] { "Bob", "Amy", "Cat" }, board.GlobalScores.Select(s => s.GamerTag));
            Assert.Equal(new[] { 50, 40, 40 }, board.GlobalScores.Select(s => s.ScoreValue));
            // Cat never set DisplayInLocal, so she stays off the local list.
            Assert.DoesNotContain(board.LocalScores, s => s.GamerTag == "Cat");
            // A score with only a gamertag set, asked for packet 0, throws.
            Assert.Throws<InvalidOperationException>(() => new Score { GamerTag = "Dan" }.GetNetworkPacket(0));
        }

        [Fact]
        public void SavesKeepOneRecordPerGamertagAndEarlierPlayers()
        {
            using (var h = new Harness())
            {
                h.ToMainMenu();
                var save = new SaveData();
                save.KnownPlayers.Add(new PlayerSaveData { GamerTag = "Someone Else", Rank = Rank.Major });
                // The first save adds the current player next to the existing record. The second
                // save, after the rank change, must update that player's record rather than add
                // another one, while the other record is kept.
                save.PrepareSave(h.Game.Players, h.Game.Scores);
                h.Player(0).AwardRank(Rank.Corporal);
                save.PrepareSave(h.Game.Players, h.Game.Scores);
                Assert.Equal(2, save.KnownPlayers.Count);
                Assert.Equal(Rank.Corporal, save.KnownPlayers.Single(p => p.GamerTag == "Player 1").Rank);
            }
        }

        [Fact]
        public void ControllersTakeTheFirstFreeSlotOnceEach()
        {
            using (var h = new Harness())
            {
                // This InputManager is separate from the game's own and reads the pads that
                // Harness sets.
                var input = new NorviVia.Input.InputManager();
                h.Pads.SetButton(1, Buttons.A, true);
                h.Frames(1);
                // Pad 1 holding [A] takes slot 0 as PlayerIndex.Two. The second call, with the
                // same button still held, must not give that pad another slot.
                input.GetActiveController();
                Assert.Equal(PlayerIndex.Two, input.PlayerControllers[0].PlayerIndex);
                input.GetActiveController();
                Assert.Null(input.PlayerControllers[1]);
                h.Pads.SetButton(0, Buttons.Start, true);
                h.Frames(1);
                input.GetActiveController();
                Assert.Equal(PlayerIndex.One, input.PlayerControllers[1].PlayerIndex);
                // Pad 0's Start takes the next slot, slot 1, and the count becomes 2.
                Assert.Equal(2, input.ActiveControllers);
                // Overwriting slots 1 and 2 frees PlayerIndex.One, so the next call places it in
                // slot 3, the first empty one.
                input.PlayerControllers[1] = new NorviVia.Input.GamePadButtons(PlayerIndex.Three);
                input.PlayerControllers[2] = new NorviVia.Input.GamePadButtons(PlayerIndex.Four);
                input.GetActiveController();
                Assert.Equal(PlayerIndex.One, input.PlayerControllers[3].PlayerIndex);
                // With all four slots full, one more call throws IndexOutOfRangeException.
                Assert.Throws<IndexOutOfRangeException>(() => input.GetActiveController());
            }
        }

        [Fact]
        public void MenusCountEveryPageAndStopAtTheLastItemWithoutLooping()
        {
            using (var h = new Harness())
            {
                var font = h.Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("MenuFont");
                var menu = new NorviVia.Menus.PlainTextMenu(Color.Red, h.Game);
                for (int i = 0; i < 21; i++) menu.AddMenuItem(NorviVia.Text.FadeableBox.Parse("Item " + i, font), null);
                // Twenty-one items make 3 pages.
                Assert.Equal(3, menu.Pages);
                // Calling Next 25 times on 21 items stops on item 20 and does not wrap back to the
                // start.
                for (int i = 0; i < 25; i++) menu.Next(false);
                Assert.Same(Harness.Field<System.Collections.IList>(menu, "items")[20], menu.Current);
            }
        }

        [Fact]
        public void SplitTextStepsAlongEachCharacterAndBoxesScrollOnlyPastTheirContent()
        {
            using (var h = new Harness())
            {
                var font = h.Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("MenuFont");
                // Each split character is placed at the start X plus the widths of the characters
                // before it: 10 + w(a) + w(b) for the third. Both string types are checked.
                IDrawableRGS[] fading = new NorviVia.Text.FadingStringPositionColor("abc", font, Color.White, new Vector2(10, 0)).Split();
                IDrawableRGS[] plain = new NorviVia.Text.StringPositionColor("abc", font, Color.White, new Vector2(10, 0)).Split();
                foreach (IDrawableRGS[] characters in new[] { fading, plain })
                    Assert.Equal(10 + characters[0].Width + characters[1].Width, characters[2].Position.X);

                var secondLineOnly = new NorviVia.Text.FadeableBox(new Rectangle(0, 0, 400, 200), h.Game.GraphicsDevice);
                secondLineOnly.InsertAfter(0);
                secondLineOnly.Append(NorviVia.Text.FadeableBox.Parse("Second", font), 1);
                secondLineOnly.ScrollUp();
                var centred = new NorviVia.Text.FadeableBox(new Rectangle(0, 0, 400, 200), h.Game.GraphicsDevice);
                centred.Append(NorviVia.Text.FadeableBox.Parse("Short", font));
                centred.VerticalJState = NorviVia.Text.VerticalJustify.Center;
                // Scrolling a box whose one short line fits inside it must leave its vertical
                // justification set to Center.
                centred.ScrollDown();
                Assert.Equal(NorviVia.Text.VerticalJustify.Center, centred.VerticalJState);
            }
        }

        [Fact]
        public void StorageLoadsAfterALoadThatCouldNotStart()
        {
            string folder = Directory.CreateTempSubdirectory("blastarock").FullName;
            Environment.SetEnvironmentVariable("XNA_STORAGE_ROOT", folder);
            var storage = new NorviVia.Storage.StorageManager<SaveData>("BlastaRock");
            // One Update starts a load in the temp folder. The folder is then deleted, and three
            // more updates must still end with the storage loaded.
            storage.Update();
            Directory.Delete(folder, true);
            for (int i = 0; i < 3; i++) storage.Update();
            Assert.True(storage.IsLoaded);
        }

        [Fact]
        public void SkippingTheIntroGoesStraightToTheTitle()
        {
            using (var h = new Harness())
            {
                // A single [A] press during the intro, held two frames and released for two, must
                // bring the intro to its title screen.
                h.Press(Buttons.A);
                Assert.IsType<TitleScreen>(Harness.Field<GameScreen>(Harness.Field<object>(h.Game, "intro"), "currentScreen"));
            }
        }
    }
}
