/*
 * Runs the pre-game loadout screen where up to two players each pick one item per equipment slot
 * (yellow mines, blue shields, red lasers, green bombs) from a four-row BoxMenu whose items are
 * added in one of two forms depending on the player's rank. The constructor builds every menu,
 * prompt and readout, and registers the screen with the player manager so that NewPlayer can fill
 * in a player who joins later. Choosing a menu item calls AssignWeapon with a player ID, slot
 * colour and index as strings. AssignWeapon writes the chosen enum into the player's slot and
 * rewrites that slot's readout text, so the player objects and the readouts are the state the
 * methods share. Each Update runs ProcessInput, which moves cursors, toggles ready flags and,
 * through the ScreenManager callback, returns to the menu or starts the game once the connected
 * players are ready; Draw then renders the top and bottom halves of the split screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using NorviVia.Menus;
using NorviVia.Input;
using NorviVia.Text;
using NorviVia.Core;
using BlastaRock.Players;

namespace BlastaRock.Screens
{
    /// <summary>
    /// A screen for the Players to choose their equipment.
    /// </summary>
    public class EquipmentMenu : GameScreen, INewPlayerEventListener
    {

        /// <summary>
        /// All of the equipment menus
        /// </summary>
        BoxMenu[] craftEquipmentMenus;

        /// <summary>
        /// Determines if the players are ready to start
        /// </summary>
        Boolean[] ready;

        /// <summary>
        /// The pressed a to proceed box
        /// </summary>
        FadeableBox[] connectController;

        /// <summary>
        /// The press a when ready boxes
        /// </summary>
        FadeableBox[] readyText;

        /// <summary>
        /// The background texture
        /// </summary>
        Texture2D backGroundTexture;

        /// <summary>
        /// The readout of all of the players
        /// </summary>
        PlayerEquipmentReadout[] readouts;

        /// <summary>
        /// The font for the "Press A to Join" and such
        /// </summary>
        SpriteFont controllerFont;

        /// <summary>
        /// The general SpriteFont for the menu
        /// </summary>
        SpriteFont menuFont;

        /// <summary>
        /// The Game1
        /// </summary>
        Game1 parentGame;

        /// <summary>
        /// All of the Gamer Tags for the Players
        /// </summary>
        FadeableBox[] gamerTags;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentGame">The parent</param>
        /// <param name="callback">The ScreenManager's Callback</param>
        public EquipmentMenu(Game1 parentGame, CallbackAction callback)
            : base(callback)
        {
            parentGame.Storage.IsCheckingDevice = false;
            // Registering as a listener lets the player manager call NewPlayer on this screen for
            // a player who joins while it is open.
            parentGame.Players.AddEventListener(this);
            this.parentGame = parentGame;
            //Try to load up the Background
            backGroundTexture = parentGame.Content.Load<Texture2D>("BackGround1");
            // menuFont has to be loaded before InitializePlayerMenu and InitializePlayerReadouts
            // run below, because both parse their labels with it.
            menuFont = parentGame.Content.Load<SpriteFont>("MenuFont");
            //The Player Menus
            craftEquipmentMenus = new BoxMenu[2];
            // The two menus sit at y 80 and y 380 and are each 200 high, so they end at 280 and
            // 580, which is where the ready prompts are placed.
            craftEquipmentMenus[0] = new BoxMenu(new Rectangle(135, 80, 650, 200), parentGame, Color.DarkGreen);
            craftEquipmentMenus[1] = new BoxMenu(new Rectangle(135, 380, 650, 200), parentGame, Color.DarkGreen);
            for (int i = 0; i < craftEquipmentMenus.Length; i++)
            {
                // Four horizontal lines per menu, indexed 0 to 3, one per slot:
                // InitializePlayerMenu puts mines on 0, shields on 1, lasers on 2 and bombs on 3.
                for (int j = 0; j < 4; j++)
                {
                    craftEquipmentMenus[i].AddHorizontal();
                }
            }
            for (int i = 0; i < craftEquipmentMenus.Length; i++)
            {
                // Only players present at this point get menu items; a menu for an empty player
                // slot stays empty until NewPlayer fills it.
                InitializePlayerMenu(i);
            }
            //The Texts
            controllerFont = parentGame.Content.Load<SpriteFont>("Intro\\SplashFontSmall");
            // One join prompt per half of the split screen; Draw shows the bottom one only while
            // the second controller slot is empty.
            connectController = new FadeableBox[2];
            connectController[0] = new FadeableBox(TwoWaySplitScreenRectangleTop, parentGame.GraphicsDevice);
            connectController[1] = new FadeableBox(TwoWaySplitScreenRectangleBottom, parentGame.GraphicsDevice);
            for (int i = 0; i < connectController.Length; i++)
            {
                // The player number is one-based, so i = 1 produces "Player 2".
                connectController[i].Append(
                            FadeableBox.Parse(
                            "Player " + (i+1).ToString() + "\n"
                            + " Press [START] or [A] to join game...",
                            controllerFont));
                connectController[i].Center();
            }
            readyText = new FadeableBox[2];
            // Full-width prompts directly under each menu, at y 280 and y 580, left-justified
            // below.
            readyText[0] = new FadeableBox(
                            new Rectangle(0, 280, 1280, 60),
                            parentGame.GraphicsDevice);
            readyText[1] = new FadeableBox(
                            new Rectangle(0, 580, 1280, 60),
                            parentGame.GraphicsDevice);
            for (int i = 0; i < readyText.Length; i++)
            {
                readyText[i].Append(
                                FadeableBox.Parse(
                                "Press [START] when ready",
                                menuFont));
                readyText[i].HorizontalJState = HorizontalJustify.Left;
            }

            // Both flags start false; only Start in ProcessInput sets them, and B clears them
            // again.
            ready = new Boolean[2];

            // The array must exist before InitializePlayerReadouts, because AssignWeapon writes
            // into readouts[pID]; entries for players who are absent now stay null until NewPlayer
            // creates them.
            readouts = new PlayerEquipmentReadout[2];
            InitializePlayerReadouts(menuFont);
            gamerTags = new FadeableBox[2];
            // Player 0's tag sits at the top of the title-safe area, player 1's at the top of the
            // bottom split-screen half.
            gamerTags[0] = new FadeableBox(
                            new Rectangle(0, TitleSafeRectangle.Top, 1280, 100),
                            parentGame.GraphicsDevice);
            gamerTags[1] = new FadeableBox(
                            new Rectangle(0, TwoWaySplitScreenRectangleBottom.Top, 1280, 100),
                            parentGame.GraphicsDevice);
            for (int i = 0; i < gamerTags.Length; i++)
            {
                gamerTags[i].HorizontalJState = HorizontalJustify.Left;
                // A player who joins after this constructor gets the gamer tag in NewPlayer.
                if (parentGame.Players.Players[i] != null)
                {
                    gamerTags[i].Append(
                            FadeableBox.Parse(
                                parentGame.Players.Players[i].Gamer.Gamertag,
                                menuFont));
                }

            }

        }

        /// <summary>
        /// Initializes the BoxMenu for a player
        /// </summary>
        /// <param name="pID">the player to teh menu for</param>
        private void InitializePlayerMenu(Int32 pID)
        {
            // The four icon textures are loaded on every call, including the later call from
            // NewPlayer, and each line uses a single icon for all of its items.
            Texture2D lasers = parentGame.Content.Load<Texture2D>("laserTex");
            Texture2D mines = parentGame.Content.Load<Texture2D>("mineTex");
            Texture2D power = parentGame.Content.Load<Texture2D>("PowerWeapon");
            Texture2D shield = parentGame.Content.Load<Texture2D>("shieldTex");
            // With no player in this slot, nothing is added and the menu has no items.
            if (parentGame.Players.Players[pID] != null)
            {
                // Each item is added in one of two forms: with an extra true argument when the
                // player's Rank reaches that item's threshold, and without it otherwise. The three
                // trailing strings (player ID, slot colour, index) are what AssignWeapon receives
                // when the item is chosen. For example, a player ranked at least SargeantMajor but
                // below Lieutenant gets the true form for Timed and Prox Mines but not for Homing
                // Mines.
                if (parentGame.Players.Players[pID].Rank >= Rank.Sargeant) //Timed Mine
                {
                    craftEquipmentMenus[pID].AddMenuItem(0, FadeableBox.Parse("Timed Mines", menuFont), mines, AssignWeapon, true, pID.ToString(), "Yellow", "1");
                }
                else
                {
                    craftEquipmentMenus[pID].AddMenuItem(0, FadeableBox.Parse("Timed Mines", menuFont), mines, AssignWeapon, pID.ToString(), "Yellow", "1");
                }
                if (parentGame.Players.Players[pID].Rank >= Rank.SargeantMajor) //Proximity Mine
                {
                    craftEquipmentMenus[pID].AddMenuItem(0, FadeableBox.Parse("Prox Mines", menuFont), mines, AssignWeapon, true, pID.ToString(), "Yellow", "2");
                }
                else
                {
                    craftEquipmentMenus[pID].AddMenuItem(0, FadeableBox.Parse("Prox Mines", menuFont), mines, AssignWeapon, pID.ToString(), "Yellow", "2");
                }
                if (parentGame.Players.Players[pID].Rank >= Rank.Lieutenant) //Homing Mine
                {
                    craftEquipmentMenus[pID].AddMenuItem(0, FadeableBox.Parse("Homing Mines", menuFont), mines, AssignWeapon, true, pID.ToString(), "Yellow", "3");
                }
                else
                {
                    craftEquipmentMenus[pID].AddMenuItem(0, FadeableBox.Parse("Homing Mines", menuFont), mines, AssignWeapon, pID.ToString(), "Yellow", "3");
                }
                if (parentGame.Players.Players[pID].Rank >= Rank.Sargeant) //Shield 1
                {
                    craftEquipmentMenus[pID].AddMenuItem(1, FadeableBox.Parse("Shield Mk I", menuFont), shield, AssignWeapon, true, pID.ToString(), "Blue", "1");
                }
                else
                {
                    craftEquipmentMenus[pID].AddMenuItem(1, FadeableBox.Parse("Shield Mk I", menuFont), shield, AssignWeapon, pID.ToString(), "Blue", "1");
                }
                if (parentGame.Players.Players[pID].Rank >= Rank.SargeantMajor) //Shield 2
                {
                    craftEquipmentMenus[pID].AddMenuItem(1, FadeableBox.Parse("Shield Mk II", menuFont), shield, AssignWeapon, true, pID.ToString(), "Blue", "2");
                }
                else
                {
                    craftEquipmentMenus[pID].AddMenuItem(1, FadeableBox.Parse("Shield Mk II", menuFont), shield, AssignWeapon, pID.ToString(), "Blue", "2");
                }
                if (parentGame.Players.Players[pID].Rank >= Rank.Lieutenant) //Shield 3
                {
                    craftEquipmentMenus[pID].AddMenuItem(1, FadeableBox.Parse("Shield Mk III", menuFont), shield, AssignWeapon, true, pID.ToString(), "Blue", "3");
                }
                else
                {
                    craftEquipmentMenus[pID].AddMenuItem(1, FadeableBox.Parse("Shield Mk III", menuFont), shield, AssignWeapon, pID.ToString(), "Blue", "3");
                }
                if (parentGame.Players.Players[pID].Rank >= Rank.Captain) //Shield 4
                {
                    craftEquipmentMenus[pID].AddMenuItem(1, FadeableBox.Parse("Shield Mk IV", menuFont), shield, AssignWeapon, true, pID.ToString(), "Blue", "4");
                }
                else
                {
                    craftEquipmentMenus[pID].AddMenuItem(1, FadeableBox.Parse("Shield Mk IV", menuFont), shield, AssignWeapon, pID.ToString(), "Blue", "4");
                }
                if (parentGame.Players.Players[pID].Rank >= Rank.SargeantMajor) //Pulse lasers 1
                {
                    craftEquipmentMenus[pID].AddMenuItem(2, FadeableBox.Parse("Pulse Laser Mk I", menuFont), lasers, AssignWeapon, true, pID.ToString(), "Red", "1");
                }
                else
                {
                    craftEquipmentMenus[pID].AddMenuItem(2, FadeableBox.Parse("Pulse Laser Mk I", menuFont), lasers, AssignWeapon, pID.ToString(), "Red", "1");
                }
                if (parentGame.Players.Players[pID].Rank >= Rank.Lieutenant) //Beam Laser Mk 1
                {
                    craftEquipmentMenus[pID].AddMenuItem(2, FadeableBox.Parse("Beam Laser Mk I", menuFont), lasers, AssignWeapon, true, pID.ToString(), "Red", "2");
                }
                else
                {
                    craftEquipmentMenus[pID].AddMenuItem(2, FadeableBox.Parse("Beam Laser Mk I", menuFont), lasers, AssignWeapon, pID.ToString(), "Red", "2");
                }
                if (parentGame.Players.Players[pID].Rank >= Rank.Captain) //Pulse laser 2
                {
                    craftEquipmentMenus[pID].AddMenuItem(2, FadeableBox.Parse("Pulse Laser Mk II", menuFont), lasers, AssignWeapon, true, pID.ToString(), "Red", "3");
                }
                else
                {
                    craftEquipmentMenus[pID].AddMenuItem(2, FadeableBox.Parse("Pulse Laser Mk II", menuFont), lasers, AssignWeapon, pID.ToString(), "Red", "3");
                }
                if (parentGame.Players.Players[pID].Rank >= Rank.Major) //Beam Laser Mk 2
                {
                    craftEquipmentMenus[pID].AddMenuItem(2, FadeableBox.Parse("Beam Laser Mk II", menuFont), lasers, AssignWeapon, true, pID.ToString(), "Red", "4");
                }
                else
                {
                    craftEquipmentMenus[pID].AddMenuItem(2, FadeableBox.Parse("Beam Laser Mk II", menuFont), lasers, AssignWeapon, pID.ToString(), "Red", "4");
                }
                if (parentGame.Players.Players[pID].Rank >= Rank.Captain) //Devastator
                {
                    craftEquipmentMenus[pID].AddMenuItem(3, FadeableBox.Parse("Devastator Bomb", menuFont), power, AssignWeapon, true, pID.ToString(), "Green", "1");
                }
                else
                {
                    craftEquipmentMenus[pID].AddMenuItem(3, FadeableBox.Parse("Devastator Bomb", menuFont), power, AssignWeapon, pID.ToString(), "Green", "1");
                }
                if (parentGame.Players.Players[pID].Rank >= Rank.LieutenantColonel) //Eliminator
                {
                    craftEquipmentMenus[pID].AddMenuItem(3, FadeableBox.Parse("Eliminator Bomb", menuFont), power, AssignWeapon, true, pID.ToString(), "Green", "2");
                }
                else
                {
                    craftEquipmentMenus[pID].AddMenuItem(3, FadeableBox.Parse("Eliminator Bomb", menuFont), power, AssignWeapon, pID.ToString(), "Green", "2");
                }
                
                
            }
        }

        /// <summary>
        /// Initializes the PlayerEquipmentReadout for a player
        /// </summary>
        /// <param name="spriteFont">the SpriteFont to use</param>
        /// <param name="pID">The playerID of the player</param>
        private void InitializePlayerReadout(SpriteFont spriteFont,Int32 pID)
        {
            // For an absent player, readouts[pID] is left as it was, which is null on the
            // constructor's pass.
            if (parentGame.Players.Players[pID] != null)
            {
                // The first constructor argument is 80 for player 0 and 365 for any other ID.
                if (pID == 0)
                {
                    readouts[pID] = new PlayerEquipmentReadout(80, spriteFont, parentGame.GraphicsDevice);
                }
                else
                {
                    readouts[pID] = new PlayerEquipmentReadout(365, spriteFont, parentGame.GraphicsDevice);
                }
                // Each saved slot is checked against the rank it needs, and anything the player
                // may not use is reset to None rather than stepped down to a lower item. For
                // example, a HomingMine with a rank below Lieutenant becomes None, not ProxMine.
                Int32 yellow = (Int32)parentGame.Players.Players[pID].YellowSlot;
                //Boots the weapon down to the highest the player is rank to
                if( (yellow == (Int32)YellowEquipment.HomingMine && parentGame.Players.Players[pID].Rank < Rank.Lieutenant) ||
                    (yellow == (Int32)YellowEquipment.ProxMine && parentGame.Players.Players[pID].Rank < Rank.SargeantMajor) ||
                    (yellow == (Int32)YellowEquipment.TimedMine && parentGame.Players.Players[pID].Rank < Rank.Sargeant))
                {
                    yellow = (Int32)YellowEquipment.None;
                }
                // These shield rank limits match the ones InitializePlayerMenu uses, so a saved
                // shield is kept exactly when its menu item is added with the true argument;
                // change both places together.
                Int32 blue = (Int32)parentGame.Players.Players[pID].BlueSlot;
                //Boots the weapon down to the highest the player is rank to
                if ((blue == (Int32)BlueEquipment.Shield4 && parentGame.Players.Players[pID].Rank < Rank.Captain) ||
                    (blue == (Int32)BlueEquipment.Shield3 && parentGame.Players.Players[pID].Rank < Rank.Lieutenant) ||
                    (blue == (Int32)BlueEquipment.Shield2 && parentGame.Players.Players[pID].Rank < Rank.SargeantMajor) ||
                    (blue == (Int32)BlueEquipment.Shield1 && parentGame.Players.Players[pID].Rank < Rank.Sargeant))
                {
                    blue = (Int32)BlueEquipment.None;
                }
                // For example, a saved BeamLaser2 with a Rank below Major, or a PulseLaser1 below
                // SargeantMajor, becomes None.
                Int32 red = (Int32)parentGame.Players.Players[pID].RedSlot;
                //Boots the weapon down to the highest the player is rank to
                if ((red == (Int32)RedEquipment.BeamLaser2 && parentGame.Players.Players[pID].Rank < Rank.Major) ||
                    (red == (Int32)RedEquipment.PulseLaser2 && parentGame.Players.Players[pID].Rank < Rank.Captain) ||
                    (red == (Int32)RedEquipment.BeamLaser1 && parentGame.Players.Players[pID].Rank < Rank.Lieutenant) ||
                    (red == (Int32)RedEquipment.PulseLaser1 && parentGame.Players.Players[pID].Rank < Rank.SargeantMajor))
                {
                    red = (Int32)RedEquipment.None;
                }
                // The green slot has only two rank-limited items, so a saved Devastator held below
                // Captain becomes None.
                Int32 green = (Int32)parentGame.Players.Players[pID].GreenSlot;
                //Boots the weapon down to the highest the player is rank to
                if ((green == (Int32)GreenEquipment.Eliminator && parentGame.Players.Players[pID].Rank < Rank.LieutenantColonel) ||
                    (green == (Int32)GreenEquipment.Devastator && parentGame.Players.Players[pID].Rank < Rank.Captain))
                {
                    green = (Int32)GreenEquipment.None;
                }
                //Assignes all of the weapons
                AssignWeapon(new String[] { pID.ToString(), "Yellow", yellow.ToString() });
                // Passing each slot through AssignWeapon does two jobs: it writes the checked
                // value back into the player's slot, replacing an out-of-rank saved item with
                // None, and it fills that slot's readout text. Both depend on readouts[pID] having
                // been created above.
                AssignWeapon(new String[] { pID.ToString(), "Blue", blue.ToString() });
                AssignWeapon(new String[] { pID.ToString(), "Red", red.ToString() });
                AssignWeapon(new String[] { pID.ToString(), "Green", green.ToString() });
            }
        }
        /// <summary>
        /// Initializes all of the PlayerEquipmentReadouts
        /// </summary>
        /// <param name="spriteFont">the SpriteFont to use</param>
        private void InitializePlayerReadouts(SpriteFont spriteFont)
        {
            // Runs for both player IDs; an ID with no player simply leaves its readout unset.
            for (int i = 0; i < readouts.Length; i++)
            {
                InitializePlayerReadout(spriteFont,i);
            }
        }

        /// <summary>
        /// Assigns the Weapon based on the passed in index
        /// </summary>
        /// <param name="args">the player ID, the slot colour and the equipment index</param>
        private void AssignWeapon(String[] args)
        {
            // The three strings are parsed in order as player ID, slot colour and index; a
            // non-numeric ID or index makes Int32.Parse throw. The ID must point at an existing
            // player and readout, since both are dereferenced below.
            Int32 pID = Int32.Parse(args[0]);
            // The colour is compared by exact, case-sensitive equality, so any other string
            // matches no branch and the method changes nothing.
            String what = args[1];
            Int32 index = Int32.Parse(args[2]);
            // Trace for {"1", "Blue", "2"}: pID = 1 and index = 2, so player 1's BlueSlot becomes
            // (BlueEquipment)2 and the readout shows the label of whichever BlueEquipment member
            // equals 2.
            if (what == "Yellow")
            {
                // Clearing first makes a new choice replace the previous label instead of adding
                // to it.
                readouts[pID].YellowEquipment.Clear();
                // The slot is stored before any label is chosen, so an index that matches no
                // listed member is still saved, while the readout is left empty.
                parentGame.Players.Players[pID].YellowSlot = (YellowEquipment)index;
                if (index == (Int32)YellowEquipment.None)
                {
                    readouts[pID].YellowEquipment.Append(FadeableBox.Parse("None", menuFont));
                }
                else if (index == (Int32)YellowEquipment.TimedMine)
                {
                    readouts[pID].YellowEquipment.Append(FadeableBox.Parse("Timed Mine", menuFont));
                }
                else if (index == (Int32)YellowEquipment.ProxMine)
                {
                    readouts[pID].YellowEquipment.Append(FadeableBox.Parse("Proximity Mine", menuFont));
                }
                else if (index == (Int32)YellowEquipment.HomingMine)
                {
                    readouts[pID].YellowEquipment.Append(FadeableBox.Parse("Homing Mine", menuFont));
                }
            }
            else if (what == "Blue")
            {
                // Same pattern as Yellow: clear the readout, store the enum, then append the label
                // for the matching member.
                readouts[pID].BlueEquipment.Clear();
                parentGame.Players.Players[pID].BlueSlot = (BlueEquipment)index;
                if (index == (Int32)BlueEquipment.None)
                {
                    readouts[pID].BlueEquipment.Append(FadeableBox.Parse("None", menuFont));
                }
                else if (index == (Int32)BlueEquipment.Shield1)
                {
                    readouts[pID].BlueEquipment.Append(FadeableBox.Parse("Shield Mk I", menuFont));
                }
                else if (index == (Int32)BlueEquipment.Shield2)
                {
                    readouts[pID].BlueEquipment.Append(FadeableBox.Parse("Shield Mk II", menuFont));
                }
                else if (index == (Int32)BlueEquipment.Shield3)
                {
                    readouts[pID].BlueEquipment.Append(FadeableBox.Parse("Shield Mk III", menuFont));
                }
                else if (index == (Int32)BlueEquipment.Shield4)
                {
                    readouts[pID].BlueEquipment.Append(FadeableBox.Parse("Shield Mk IV", menuFont));
                }
            }
            else if (what == "Red")
            {
                // The red labels are checked by enum member, not by menu position, so the
                // pulse/beam alternation on the menu line only holds as long as the menu indexes
                // match these members.
                readouts[pID].RedEquipment.Clear();
                parentGame.Players.Players[pID].RedSlot = (RedEquipment)index;
                if (index == (Int32)RedEquipment.None)
                {
                    readouts[pID].RedEquipment.Append(FadeableBox.Parse("None", menuFont));
                }
                else if (index == (Int32)RedEquipment.PulseLaser1)
                {
                    readouts[pID].RedEquipment.Append(FadeableBox.Parse("Pulse Laser Mk I", menuFont));
                }
                else if (index == (Int32)RedEquipment.BeamLaser1)
                {
                    readouts[pID].RedEquipment.Append(FadeableBox.Parse("Beam Laser Mk I", menuFont));
                }
                else if (index == (Int32)RedEquipment.PulseLaser2)
                {
                    readouts[pID].RedEquipment.Append(FadeableBox.Parse("Pulse Laser Mk II", menuFont));
                }
                else if (index == (Int32)RedEquipment.BeamLaser2)
                {
                    readouts[pID].RedEquipment.Append(FadeableBox.Parse("Beam Laser Mk II", menuFont));
                }
            }
            else if (what == "Green")
            {
                // Green has only None and two bombs; any other index stores the value and leaves
                // the readout empty.
                readouts[pID].GreenEquipment.Clear();
                parentGame.Players.Players[pID].GreenSlot = (GreenEquipment)index;
                if (index == (Int32)GreenEquipment.None)
                {
                    readouts[pID].GreenEquipment.Append(FadeableBox.Parse("None", menuFont));
                }
                else if (index == (Int32)GreenEquipment.Devastator)
                {
                    readouts[pID].GreenEquipment.Append(FadeableBox.Parse("Devastator Bomb", menuFont));
                }
                else if (index == (Int32)GreenEquipment.Eliminator)
                {
                    readouts[pID].GreenEquipment.Append(FadeableBox.Parse("Eliminator Bomb", menuFont));
                }
            }

        }

        /// <summary>
        /// Gets a new player from an event from the PlayerManager
        /// </summary>
        /// <param name="pID">the pID of the new player</param>
        public void NewPlayer(int pID)
        {
            // The readout is built first because it creates readouts[pID], which the later
            // AssignWeapon calls inside it write into. Like the lines below, it assumes
            // Players[pID] is non-null, since its Gamer is dereferenced.
            InitializePlayerReadout(menuFont, pID);
            // Clearing replaces any earlier tag rather than placing a second name beside it.
            gamerTags[pID].Clear();
            gamerTags[pID].Append(FadeableBox.Parse(parentGame.Players.Players[pID].Gamer.Gamertag, menuFont));
            // The menu items for this ID were skipped in the constructor because the player was
            // absent, so they are added here.
            InitializePlayerMenu(pID);
        }
        
        /// <summary>
        /// Processes player input
        /// </summary>
        /// <param name="input">The players' InputManager</param>
        private void ProcessInput(InputManager input)
        {
            // While the second controller slot is empty, GetActiveController is called on every
            // update.
            if (input.PlayerControllers[1] == null)
            {
                input.GetActiveController();
            }
            // i indexes the two-element ready, readyText and craftEquipmentMenus arrays, so this
            // relies on PlayerControllers having at most two entries.
            for (int i = 0; i < input.PlayerControllers.Length; i++)
            {
                if (input.PlayerControllers[i] != null)
                {
                        // The else-if chain handles at most one action per controller per update,
                        // in priority order: Start, then Left, Right, Up, Down, then A, then B.
                        if (input.PlayerControllers[i].IsPressed(Buttons.Start))
                        {
                            // Being ready does not skip the branches below, so in later updates
                            // that controller can still move its cursor and pick items.
                            ready[i] = true;
                            readyText[i].Clear();
                            readyText[i].Append(FadeableBox.Parse(
                                " [B] Not Ready",
                                menuFont));
                        }
                        else if (input.PlayerControllers[i].IsDirection(Direction.Left))
                        {
                            craftEquipmentMenus[i].PreviousX();
                        }
                        else if (input.PlayerControllers[i].IsDirection(Direction.Right))
                        {
                            craftEquipmentMenus[i].NextX();
                        }
                        else if (input.PlayerControllers[i].IsDirection(Direction.Up))
                        {
                            craftEquipmentMenus[i].PreviousY();
                        }
                        else if (input.PlayerControllers[i].IsDirection(Direction.Down))
                        {
                            craftEquipmentMenus[i].NextY();
                        }
                        else if (input.PlayerControllers[i].IsPressed(Buttons.A))
                        {
                            //If it is selectable, perform the action
                            if (craftEquipmentMenus[i].Current.IsSelectable)
                            {
                                // The items from InitializePlayerMenu register AssignWeapon as
                                // their action, so this normally stores the highlighted item in
                                // the player's slot and updates the readout.
                                craftEquipmentMenus[i].Current.Action(craftEquipmentMenus[i].Current.Arguments);
                            }
                        }
                        //B, used for cancelling ready or going back to the menu
                        else if (input.PlayerControllers[i].IsPressed(Buttons.B))
                        {
                            // B works in two steps: while ready it only cancels the ready state,
                            // and when not ready it leaves this screen.
                            if (ready[i])
                            {
                                ready[i] = false;
                                readyText[i].Clear();
                                readyText[i].Append(FadeableBox.Parse(
                                    "Press [START] when ready",
                                    menuFont));
                            }
                            else
                            {
                                // Sends "Menu" to the ScreenManager callback to leave this screen.
                                callbackAction(new String[] { "Menu" });
                            }
                        }
                }
            }
            // Checked after every controller has been handled. Example: a single player whose
            // second controller slot is empty presses Start, so ready[0] is true and
            // PlayerControllers[1] is null, and "Game" is sent. With two controllers, both flags
            // must be true.
            if (ready[0] && (ready[1] || input.PlayerControllers[1] == null))
            {
                callbackAction(new String[] { "Game" });
            }
        }


        //We dont need to load anything so this can be empty.
        public override void LoadContent(Game parent)
        {
        }

        /// <summary>
        /// Draws
        /// </summary>
        /// <param name="spriteBatch">Our Sprite Batch</param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The background is drawn first so the menus and text that follow appear over it.
            spriteBatch.Draw(backGroundTexture, FullScreenRectangle, Color.White);
            craftEquipmentMenus[0].Draw(spriteBatch);
            // The bottom menu is hidden until a second player exists, even though its box was
            // created in the constructor.
            if (parentGame.Players.Players[1] != null)
            {
                craftEquipmentMenus[1].Draw(spriteBatch);
            }
            for (int i = 0; i < gamerTags.Length; i++)
            {
                gamerTags[i].Draw(spriteBatch);
            }
            for(int i = 0; i < readyText.Length;i++)
            {
                readyText[i].Draw(spriteBatch);
            }
            // With no second controller, the bottom half shows the flickering join prompt.
            // Otherwise player 2's ready prompt is drawn again while that player is not ready.
            if (parentGame.Input.PlayerControllers[1] == null)
            {
                connectController[1].Flicker();
                connectController[1].Draw(spriteBatch);
            }
            else
            {
                if (!ready[1])
                {
                    readyText[1].Draw(spriteBatch);
                }
            }
            for (int i = 0; i < readouts.Length; i++)
            {
                // A readout is drawn only when its Titles collection is set; the titles come
                // first, then the four slot labels.
                if (readouts[i].Titles != null)
                {
                    foreach (FadeableBox box in readouts[i].Titles)
                    {
                        box.Draw(spriteBatch);
                    }
                    readouts[i].BlueEquipment.Draw(spriteBatch);
                    readouts[i].RedEquipment.Draw(spriteBatch);
                    readouts[i].GreenEquipment.Draw(spriteBatch);
                    readouts[i].YellowEquipment.Draw(spriteBatch);
                }
            }
        }

        /// <summary>
        /// Updtaes the game logic
        /// </summary>
        /// <param name="input">our InptuManager</param>
        public override void Update(InputManager input)
        {
            // Input is handled before the menus update, so a cursor move made this frame is
            // already applied when each menu runs Update.
            ProcessInput(input);
            for (int i = 0; i < craftEquipmentMenus.Length; i++)
            {
                    // Both menus are updated each frame, whether or not the second player has
                    // joined.
                    craftEquipmentMenus[i].Update();
            }
        }
    }
}
