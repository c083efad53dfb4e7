/*
 * Routes the game's screen flow. It keeps a stack of screens, updates only the top one and draws
 * all of them from bottom to top, so overlays such as the pause menu, help, rank-up and the trial
 * notice draw over a frozen game. Menu items and game screens call back into its methods with
 * string arrays; each method either replaces the stack with a new list or pushes or pops one
 * screen. It also answers storage, input, award and player events: loaded saves are matched to
 * signed-in gamers by gamertag, awards queue as banners, and exiting waits for a save to finish.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using NorviVia.Input;
using NorviVia.Storage;
using NorviVia.ScoreBoards;
using NorviVia.Menus;
using NorviVia.Core;
using NorviVia.Awardments;
using NorviVia.Text;
using BlastaRock.Screens;

namespace BlastaRock
{
   /// <summary>
   /// Registers itself with storage and input in the constructor. It registers with a player's
   /// events only when a survival, tutorial or campaign game is launched.
   /// </summary>
   public class ScreenManager : IStorageEventListener, IInputEventListener, IAwardEventListener, ICorePlayerEventListener
    {
      //Class major objects
       Game1 parentGame;
       /// <summary>
       /// Screen stack where the last entry is the only one updated. Methods that assign a new list
       /// drop every screen, while methods that Add push an overlay that HideHelp, HideRankUp,
       /// HideTrialError or Unpause pop again.
       /// </summary>
       List<GameScreen> activeScreens;

       SpriteFont menuFont;

       /// <summary>
       /// Handed to each new Tutorial and flipped by the campaign menu item; it starts on.
       /// </summary>
       bool tutorialAdvice = true;
       /// <summary>
       /// Set only by BeginExit, and DataSaved quits the game only while it is true, so saves made
       /// during play do not end the game.
       /// </summary>
       bool isExiting;

       /// <summary>
       /// Award banners waiting to show; only the first is drawn, and Update drops it after its
       /// display time.
       /// </summary>
       List<FadeableBox> awardmentQueue;
       /// <summary>
       /// Counts Update calls while a banner is showing, and is reset to 0 each time one is
       /// removed.
       /// </summary>
       int awardTime;
       SpriteFont awardFont;

       /// <summary>
       /// Handle from the overwrite prompt, read again inside the prompt's completion callback to
       /// get the chosen button.
       /// </summary>
       IAsyncResult messageBoxResult;
           

       //Constructor
       public ScreenManager(Game1 parent)
       {
           this.parentGame = parent;
           menuFont = parentGame.Content.Load<SpriteFont>("MenuFont");
           this.parentGame.Storage.AddEventListener(this);
           this.parentGame.Input.AddEventListener(this);
           this.awardmentQueue = new List<FadeableBox>();
           this.awardFont = parentGame.Content.Load<SpriteFont>("MenuFont");
       }

       //Awardment methods
       public void AwardGained(string award)
       {
           // The banner spans the title-safe width and the bottom 100 pixels of that area, with
           // its text centred.
           FadeableBox nAward = new FadeableBox(new Rectangle(GameScreen.TitleSafeRectangle.Left, GameScreen.TitleSafeRectangle.Bottom - 100, GameScreen.TitleSafeRectangle.Width, 100), parentGame.GraphicsDevice);
           nAward.HorizontalJState = HorizontalJustify.Center;
           nAward.Append(FadeableBox.Parse(award, awardFont));
           // Queued rather than shown at once, so awards gained together appear one after another.
           awardmentQueue.Add(nAward);
       }

       //Input methods
       public void ButtonPressed(Buttons button, int controller)
       {
       }

       public void ButtonReleased(Buttons button, int controller)
       {
       }

       public void ThumbSticksMoved(Vector2 leftThumbStick, Vector2 rightThumbStick, int controller)
       {

       }

       public void TriggersMoved(float leftTrigger, float rightTrigger, int controller)
       {

       }

       //CorePlayer methods
       public void NewSignedInPlayer(int controller)
       {
           // Does nothing while save data is still loading; DataLoaded makes players for the
           // controllers that have a gamer when it runs.
           if (this.parentGame.Storage.IsLoaded)
           {
               if(parentGame.Input.PlayerControllers[controller].IsSignedIn)
               {
                    SaveData data = this.parentGame.Storage.Data;
                    // Null data and an empty known-players list both lead to a fresh player built
                    // from the gamer profile.
                    if (data != null)
                    {
                        if (data.KnownPlayers.Count != 0)
                        {
                            // The matching saved player is loaded and the search stops; a fresh
                            // player is made only when no saved player matches.
                            for (int i = 0; i < data.KnownPlayers.Count; i++)
                            {
                                if (data.KnownPlayers[i].GamerTag == parentGame.Input.PlayerControllers[controller].Gamer.Gamertag)
                                {
                                    this.parentGame.Players.NewPlayerFromSave(data.KnownPlayers[i], controller);
                                    break;
                                }
                                else if (i == data.KnownPlayers.Count - 1)
                                {
                                    this.parentGame.Players.NewPlayerFromGamer(controller);
                                }
                            }
                        }
                        else
                        {
                            this.parentGame.Players.NewPlayerFromGamer(controller);
                        }
                    }
                    else
                    {
                        this.parentGame.Players.NewPlayerFromGamer(controller);
                    }
               }
           }
       }

       public void NewPlayer(int controller)
       {
       }

       public void RankUp( IPlayer player )
       {
           // Pushed over the current screen and popped by HideRankUp; activeScreens must already
           // exist, so Launch has to have run.
           activeScreens.Add(new RankUpScreen(player, parentGame, this.HideRankUp));
       }

       //Storage methods
       public void DataSaved()
       {
           // Only the save started by BeginExit ends the game; saves requested through
           // GameCallback also land here but do not exit.
           if (isExiting)
           {
               parentGame.Exit();
           }
       }

       public void DataLoaded()
       {
           // Runs the same gamertag match as NewSignedInPlayer, but for every controller that has
           // a gamer at this point.
           SaveData data = this.parentGame.Storage.Data;
           if (data != null)
           {
               if (data.KnownPlayers.Count != 0)
               {
                   for (int i = 0; i < parentGame.Input.PlayerControllers.Length; i++)
                   {
                       if (parentGame.Input.PlayerControllers[i] != null)
                       {
                           if (parentGame.Input.PlayerControllers[i].Gamer != null)
                           {
                               // Stops at the first match; reaching the last entry without one
                               // makes a new player. E.g. saved tags A and B with gamer C: j=0
                               // misses, j=1 misses and is last, so C gets a fresh player.
                               for (int j = 0; j < data.KnownPlayers.Count; j++)
                               {
                                   if (data.KnownPlayers[j].GamerTag == parentGame.Input.PlayerControllers[i].Gamer.Gamertag)
                                   {
                                       this.parentGame.Players.NewPlayerFromSave(data.KnownPlayers[j], i);
                                       break;
                                   }
                                   else if (j == data.KnownPlayers.Count - 1)
                                   {
                                       this.parentGame.Players.NewPlayerFromGamer(i);
                                   }
                               }
                           }
                       }
                   }
                   // Scoreboards are restored only when the save holds at least one known player.
                   this.parentGame.Scores.AddBulkData(data.ScoreBoard0, data.ScoreBoard1, data.ScoreBoard2, data.ScoreBoard3);
               }
               else
               {
                   // With no known players, every controller that has a gamer gets a fresh player
                   // and no scoreboards are loaded.
                   for (int i = 0; i < parentGame.Input.PlayerControllers.Length; i++)
                   {
                       if (parentGame.Input.PlayerControllers[i] != null)
                       {
                           if (parentGame.Input.PlayerControllers[i].Gamer != null)
                           {
                               this.parentGame.Players.NewPlayerFromGamer(i);
                           }
                       }
                   }
               }
           }
           else
           {
               // Without any save data, players are made the same way as for an empty save.
               for (int i = 0; i < parentGame.Input.PlayerControllers.Length; i++)
               {
                   if (parentGame.Input.PlayerControllers[i] != null)
                   {
                       if (parentGame.Input.PlayerControllers[i].Gamer != null)
                       {
                           this.parentGame.Players.NewPlayerFromGamer(i);
                       }
                   }
               }
           }
       }

       public void DeviceFound()
       {

       }

       public void DeviceLost()
       {

       }

       //Launch game
       public void Launch(string[] args)
       {  
           this.parentGame.KillIntro();
           // The stack is first created here, and Draw and Update read it, so Launch must run
           // before them.
           activeScreens = new List<GameScreen>();
           // The NoTrial argument keeps ShowMainMenu from pushing the trial notice on first
           // launch.
           this.ShowMainMenu(new string[] { "NoTrial"});
       }

       //Activate upon selection of survival game
       public void LaunchSurvival(string[] args)
       {
           // Player 0 must exist; player 1 is hooked up only when present, so rank-ups from either
           // player reach RankUp.
           parentGame.Players.Players[0].AddCorePlayerEventListener(this);
           if (parentGame.Players.Players[1] != null)
           {
               parentGame.Players.Players[1].AddCorePlayerEventListener(this);
           }

           Survival game = new Survival(this.parentGame, this.GameCallback);
           // Replaces every screen, including the equipment menu that led here, with the survival
           // game.
           this.activeScreens = new List<GameScreen>();
           this.activeScreens.Add(game);
       }

       //Activates tutorial game
       public void LaunchTutorial(string[] args)
       {
           parentGame.Players.Players[0].AddCorePlayerEventListener(this);
           // The advice setting is fixed for this game; toggling it later affects only the next
           // tutorial.
           Tutorial game = new Tutorial(this.parentGame, this.tutorialAdvice , this.GameCallback);
           this.activeScreens = new List<GameScreen>();
           this.activeScreens.Add(game);
       }

       //Launches campaign game
       public void LaunchCampaignGame(string[] args)
       {
           // Nothing happens until storage has loaded, because the saved-campaign check reads
           // player 0's loaded data.
           if (this.parentGame.Storage.IsLoaded)
           {
               parentGame.Players.Players[0].AddCorePlayerEventListener(this);
               if (parentGame.Players.Players[0].CampaignData.HasCampaignGame)
               {
                   // Three-button prompt whose focus starts on index 2, Cancel. The callback runs
                   // later, and its result picks the next screen: 0 starts a new campaign (load
                   // false), 1 resumes the saved one, and 2 or a dismissed box returns to the
                   // campaign menu.
                   this.messageBoxResult = Guide.BeginShowMessageBox("Overwrite Save Game?" , "A Saved Game has been detected for this gamer\n If you continue, this game will be overwritten", new List<string>() { "Continue (Overwrite Existing Save)", "Load Game", "Cancel" }, 2, MessageBoxIcon.Warning, callback =>
                       {
                           int? result = Guide.EndShowMessageBox(messageBoxResult);
                           if (result.HasValue)
                           {
                               int value = result.Value;
                               if (value == 0)
                               {
                                   this.activeScreens = new List<GameScreen>();
                                   this.activeScreens.Add(new CampaignGame(parentGame, GameCallback, false));
                               }
                               else if (value == 1)
                               {
                                   this.LoadCampaignGame(new string[0]);
                               }
                               else
                               {
                                   this.ShowCampaignMenu(new string[0]);
                               }
                           }
                           else
                           {
                               this.ShowCampaignMenu( new string[0] );
                           }

                       }, null);

               }
               else
               {
                   // There is no saved campaign, so a new one starts without asking.
                   this.activeScreens = new List<GameScreen>();
                    this.activeScreens.Add(new CampaignGame(parentGame, GameCallback, false));
               }
           }
       }

       public void LoadCampaignGame(string[] args)
       {
           this.activeScreens = new List<GameScreen>();
           // Passing true makes CampaignGame restore level, stage and time from player 0's
           // campaign data.
           this.activeScreens.Add(new CampaignGame(parentGame, GameCallback, true));
       }

       //Saves all data, then exits once saving completes
       public void BeginExit(string[] args)
       {
           // Set before saving so that DataSaved, which fires when the save completes, calls Exit.
           this.isExiting = true;
           SaveData data = new SaveData();
           // Takes the same snapshot of players and scores that GameCallback writes on "Save:
           // true".
           data.PrepareSave(this.parentGame.Players, this.parentGame.Scores);
           this.parentGame.Storage.SaveData(data);
       }

       //Changes the state of the tutorial advice bool
       public void ChangeTutorialAdvice(string[] args)
       {
            // The campaign menu is rebuilt so its label shows the new On or Off state.
            this.tutorialAdvice = !this.tutorialAdvice;
            this.ShowCampaignMenu(new string[0]);
       }

       //XNA methods
       public void Draw(SpriteBatch spriteBatch)
       {
           // Drawn from bottom to top, so the newest overlay lands over the screens beneath it.
           for (int i = 0; i < activeScreens.Count; i++)
           {
               activeScreens[i].Draw(spriteBatch);
           }

           // The banner is drawn after all screens, so it stays on top of them.
           if (awardmentQueue.Count > 0)
           {
               awardmentQueue[0].Draw(spriteBatch);
           }
       }

       public void Update(InputManager input)
       {
           if (activeScreens.Count > 0)
           {
               // Only the top screen gets input and time; a game beneath a pause menu or other
               // overlay stays frozen.
               activeScreens[activeScreens.Count - 1].Update(input);
           }

           if (awardmentQueue.Count > 0)
           {
               this.awardTime++;
               // The banner is removed on the 301st Update after it appears, and the next one in
               // the queue starts again from 0.
               if (awardTime > 300)
               {
                   awardmentQueue.RemoveAt(0);
                   awardTime = 0;
               }
           }
       }

       //Screens before game launch
       //Campaign game menu
       public void ShowCampaignMenu(string[] args)
       {

           Menu menu = new Menu(Color.White, Color.Tomato, this.parentGame);

           menu.LoadContent(this.parentGame);
           menu.AddItem(FadeableBox.Parse("New Campaign", menuFont), LaunchCampaignGame);
           menu.AddItem(FadeableBox.Parse("Play Tutorial", menuFont), LaunchTutorial);
           // Resume Campaign appears only when storage is loaded and player 0 has a saved
           // campaign.
           if (this.parentGame.Storage.IsLoaded)
           {
               if (parentGame.Players.Players[0].CampaignData.HasCampaignGame)
               {
                   menu.AddItem(FadeableBox.Parse("Resume Campaign", menuFont), this.LoadCampaignGame);
               }
           }

           if (tutorialAdvice)
           {
               menu.AddItem(FadeableBox.Parse("Tutorial Advice: On ", menuFont), this.ChangeTutorialAdvice);
           }
           else
           {
               menu.AddItem(FadeableBox.Parse("Tutorial Advice: Off ", this.menuFont), this.ChangeTutorialAdvice);
           }

           // NoTrial keeps the return to the main menu from raising the trial notice again.
           menu.AddItem(FadeableBox.Parse("Back To Main Menu", menuFont), this.ShowMainMenu, "NoTrial");

           // Replaces the whole stack, so the previous menu is discarded rather than kept
           // underneath.
           this.activeScreens = new List<GameScreen>();

           this.activeScreens.Add(menu);

       }

       //Main menu
       public void ShowMenu(string[] args)
       {
           this.ShowMainMenu(args);
       }

       //Callbacks
       private void GameCallback(string[] args)
       {
           // Tokens are checked in a fixed order, and several can fire from one call. E.g.
           // CampaignGame sends Menu and "Save: true", which shows the main menu and then saves.
           // An empty array does nothing.
           if (args.Length > 0)
           {
               List<string> convertedArgs = new List<string>(args);

               if (convertedArgs.Contains("Pause"))
               {
                   // Pause pushes the options menu over the game instead of replacing it, so
                   // Resume can pop back to the game.
                   this.ShowOptionsMenu(new string[0]);
               }

               if (convertedArgs.Contains("Menu"))
               {
                   this.ShowMainMenu(new string[0]);
               }

               if (convertedArgs.Contains("Save: true"))
               {
                   // Saves without setting isExiting, so DataSaved does not quit.
                   SaveData data = new SaveData();
                   data.PrepareSave(this.parentGame.Players, this.parentGame.Scores);
                   this.parentGame.Storage.SaveData(data);
               }

               if (convertedArgs.Contains("Trial"))
               {
                   this.ShowTrialError();
               }

               // Game starts survival, which replaces the whole stack.
               if (convertedArgs.Contains("Game"))
               {
                   this.LaunchSurvival(new string[0]);
               }
           }
       }

       private void ShowTrialError()
       {
           // Pushed on top; HideTrialError then either pops it or rebuilds the main menu.
           this.activeScreens.Add(new TrialError(parentGame, this.HideTrialError));
       }

       private void HideHelp(string[] args)
       {
           // Pops the in-game help that ShowHelp pushed.
           activeScreens.RemoveAt(activeScreens.Count - 1);
       }

       private void HideRankUp(string[] args)
       {
           activeScreens.RemoveAt(activeScreens.Count - 1);
       }

       private void HideTrialError(string[] args)
       {
           // Any argument sends the player to a fresh main menu with NoTrial, so the notice does
           // not reappear; no argument just pops the notice.
           if (args.Length > 0)
           {
               this.ShowMainMenu(new string[] { "NoTrial" });
           }
           else
           {
               this.activeScreens.RemoveAt(activeScreens.Count - 1);
           }
       }

       private void ShowAwardments(string[] args)
       {
           // Shows the awards of player 0 only, pushed as an overlay.
           this.activeScreens.Add(parentGame.Awards.ShowAwards(parentGame.Players.Players[0]));
       }

       public void ShowCredits(string[] args)
       {
           // Closing the credits calls ShowMainMenu.
           CreditsScreen credits = new CreditsScreen(parentGame, this.ShowMainMenu);
           this.activeScreens = new List<GameScreen>();
           this.activeScreens.Add(credits);
       }

       private void ShowEquipmentMenu(string[] args)
       {
           // Pushed over the main menu; its result comes back through GameCallback, where Game
           // launches survival.
           this.activeScreens.Add(new EquipmentMenu(parentGame, this.GameCallback));
       }

       public void ShowHelp(string[] args)
       {
           // In-Game pushes help over the pause menu, and HideHelp pops it. No arguments replaces
           // the stack and closes to the main menu. Any other argument does nothing.
           if (args.Length > 0)
           {
               if (args[0] == "In-Game")
               {
                   HelpScreen help = new HelpScreen(parentGame, this.menuFont, this.HideHelp);
                   this.activeScreens.Add(help);
               }
           }
           else
           {
               HelpScreen help = new HelpScreen(parentGame, this.menuFont, this.ShowMainMenu);
               this.activeScreens = new List<GameScreen>();
               this.activeScreens.Add(help);
           }
       }

       //Main Menu
       private void ShowMainMenu(string[] args)
       {
           this.parentGame.Storage.IsCheckingDevice = true;
           Menu menu = new Menu(Color.White, Color.Tomato, this.parentGame);
           menu.LoadContent(this.parentGame);
           menu.AddItem(FadeableBox.Parse("Play Campaign", menuFont), this.ShowCampaignMenu);
           menu.AddItem(FadeableBox.Parse("Play Survival Game" , menuFont), this.ShowEquipmentMenu);
           menu.AddItem(FadeableBox.Parse("View Scoreboards" , this.menuFont), this.ShowScores);
           menu.AddItem(FadeableBox.Parse("View Awardments" , this.menuFont), this.ShowAwardments);
           menu.AddItem(FadeableBox.Parse("Help & Controls" , this.menuFont), this.ShowHelp);
           menu.AddItem(FadeableBox.Parse("Credits" , this.menuFont), this.ShowCredits);
           menu.AddItem(FadeableBox.Parse("Exit Game" , this.menuFont), this.BeginExit);

           // The main menu always starts a fresh stack, which also drops any game that sat beneath
           // the options menu.
           this.activeScreens = new List<GameScreen>();
           this.activeScreens.Add(menu);
           // In trial mode the notice is pushed over the menu unless an argument is passed;
           // callers pass NoTrial to skip it.
           if (Guide.IsTrialMode)
           {
               if (args.Length > 0)
               {

               }
               else
               {
                   this.ShowTrialError();
               }
           }
           
       }

       //Options Menu
       private void ShowOptionsMenu(string[] args)
       {
           // Built new on each pause and pushed over the game screen, which stays frozen beneath
           // it.
           Menu menu = new Menu(Color.White, Color.Tomato, this.parentGame);

           menu.LoadContent(this.parentGame);
           menu.AddItem(FadeableBox.Parse("Resume Game", this.menuFont), this.Unpause);
           // In-Game makes help an overlay that returns here instead of to the main menu.
           menu.AddItem(FadeableBox.Parse("Help & Controls", this.menuFont), this.ShowHelp, "In-Game");
           // Exit Game goes to the main menu, which drops the paused game.
           menu.AddItem(FadeableBox.Parse("Exit Game" , menuFont), this.ShowMainMenu);

           this.activeScreens.Add(menu);
       }

       private void ShowScores(string[] args)
       {
           // The scoreboard supplies its own screen object, which is pushed as an overlay.
           this.activeScreens.Add(parentGame.Scores.Screen);
       }

       private void Unpause(string[] args)
       {
           // Pops the options menu so the game beneath updates again, then switches the music
           // track.
           this.activeScreens.RemoveAt(this.activeScreens.Count - 1);
           parentGame.Music.ChangeTrack("Space Fighter Loop");
       }
   }
}
