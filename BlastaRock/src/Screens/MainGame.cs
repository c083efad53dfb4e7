/*
 * Runs one play session using the rock, weapon, particle and player managers held by Game1, which
 * it resets first. Each Update reads input, advances every manager, checks collisions, moves the
 * camera and counts time. The camera is screenOffset plus screenScale: it follows one player at
 * full size, and for two players it pans to their midpoint and zooms out to as little as half
 * size. Draw hands the same offset and scale to every manager. Play advances only while rocks
 * remain, and after GameOver an A press leaves with a Menu callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorviVia.Core;
using NorviVia.Particles;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using BlastaRock.Events;
using BlastaRock.Players;
using NorviVia.Text;
using NorviVia.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace BlastaRock.Screens
{
    public class MainGame : GameScreen
    {
        #region Fields
        ParticleEngine particleEngine;
        protected RockManager rockManager;
        WeaponManager weaponManager;
        PlayerManager playerManager;
        protected Texture2D backGroundTexture;

        protected Vector2 screenOffset;
        /// <summary>
        /// Zoom factor kept in [0.5,1]. At 1 the world is drawn at normal size; at 0.5 the view
        /// shows twice the width and height.
        /// </summary>
        float screenScale;

        protected Color[] disallowedColors;

        protected int timer = 0;
        TimeSpan displayTimer;
        FadeableBox timeDisplay;
        SpriteFont timerFont;

        /// <summary>
        /// The world area the player can currently see, used to limit bullet-to-rock checks. It is
        /// reset and repositioned every gameplay frame.
        /// </summary>
        Rectangle visibleScreenArea = FullScreenRectangle;
        Rectangle boundaryRectangle = new Rectangle(0, 0, 2560, 1440);
        /// <summary>
        /// Players are held 128 pixels in from the left and right edges and 72 from the top and
        /// bottom of the field (2560-256=2304, 1440-144=1296).
        /// </summary>
        Rectangle playerBoundary = new Rectangle(128, 72, 2304, 1296);

        protected Game1 parent;

        protected bool gameOver;        // keeps track of game state
        protected FadeableBox gameOverBox;

        /// <summary>
        /// Used as a set: each listener is both key and value, so a listener added twice is stored
        /// once and told of the end once.
        /// </summary>
        protected Dictionary<IGameEventListener, IGameEventListener> gameEventListeners;

        /// <summary>
        /// When true, Update skips both the game-over A press and the flicker of the game-over box.
        /// </summary>
        protected bool isGameOverInputOveride;
        #endregion

        #region Constructors
        public MainGame(Game1 parent, CallbackAction callback) :
            this(parent, true, callback, 1) { }

        public MainGame(Game1 parent, CallbackAction callback, int numberOfPlayers) :
            this(parent, false, callback, numberOfPlayers) { }

        public MainGame(Game1 parent, bool tutorialAdvice, CallbackAction callback, int numberOfPlayers)
            : base(callback)
        {
            gameEventListeners = new Dictionary<IGameEventListener, IGameEventListener>();

            parent.Storage.IsCheckingDevice = false;

            playerManager = parent.Players;
            particleEngine = parent.Particles;
            rockManager = parent.Rocks;
            weaponManager = parent.Weapons;

            this.parent = parent;

            // Only the first numberOfPlayers slots are reset, and they start 250 pixels apart on
            // y=250; for example, two players start at (250,250) and (500,250).
            for (int i = 0; i < numberOfPlayers; i++)
            {
                playerManager.Players[i].Reset();
                playerManager.Players[i].Position = new Vector2(i * 250 + 250, 250);
            }

            // The managers belong to Game1 and outlive this screen, so leftovers from a previous
            // game are cleared here.
            rockManager.Clear();
            weaponManager.Clear();
            particleEngine.Clear();

            backGroundTexture = parent.Content.Load<Texture2D>(@"BackGrounds\lemon_lime_0");
            parent.Music.ChangeTrack("Space Fighter Loop");
            screenOffset = new Vector2(0.0f);
            screenScale = 1f;

            #region Timer Features
            timerFont = parent.Content.Load<SpriteFont>("MenuFont");
            // The clock starts at zero. The box first shows the raw text "0" until the first
            // gameplay Update replaces it with an h:m:s string.
            timer = 0;
            displayTimer = new TimeSpan(timer);

            timeDisplay = new FadeableBox(
                new Rectangle(0, TitleSafeRectangle.Y, FullScreenRectangle.Width, 50),
                parent.GraphicsDevice);

            timeDisplay.Append(FadeableBox.Parse(timer.ToString(), timerFont));
            timeDisplay.HorizontalJState = HorizontalJustify.Center;
            #endregion

            gameOverBox = new FadeableBox(TitleSafeRectangle, parent.GraphicsDevice);

            gameOverBox.Append(FadeableBox.Parse("Game Over. Press [A] to return to main menu.", timerFont));
            gameOverBox.Center();

            GC.Collect();
        }
        #endregion

        /// <summary>
        /// Duplicates are ignored, and listeners hear only EndGame, raised once by GameOver.
        /// </summary>
        public void AddGameEventListener(IGameEventListener listener)
        {
            if (!gameEventListeners.ContainsKey(listener))
            {
                gameEventListeners.Add(listener, listener);
            }
        }

        void ProcessInput(InputManager input)
        {
            for (int i = 0; i < playerManager.Players.Length; i++)
            {
                if (playerManager.Players[i] != null)
                {
                    // Start from any present player requests Pause, and that player's movement and
                    // firing are skipped for this frame.
                    if (input.PlayerControllers[i].IsPressed(Buttons.Start))
                    {
                        callbackAction("Pause");
                    }
                    else
                    {
                        if (playerManager.Players[i].IsAlive)
                        {
                            Vector2 stickVector = input.PlayerControllers[i].LeftThumbstickValue;
                            stickVector.Y = -stickVector.Y; // reverse vertical cause math is weird or something

                            // These ifs take out any slight finger slips.
                            if (stickVector.X < .1f && stickVector.X > -.1f) stickVector.X = 0;
                            if (stickVector.Y < .1f && stickVector.Y > -.1f) stickVector.Y = 0;

                            // Stick values of up to 1 per axis, scaled by 5, give a step of at
                            // most 5 per axis per frame. playerBoundary is passed as the limit.
                            playerManager.Players[i].Move(stickVector * 5, playerBoundary);

                            Vector2 faceVector = input.PlayerControllers[i].RightThumbstickValue;

                            // The right stick must be pushed past half its travel to aim and fire.
                            // Face receives the raw vector, while FireMain gets Y flipped, as the
                            // left stick was.
                            if (faceVector.Length() > .5f)
                            {
                                playerManager.Players[i].Face(faceVector);
                                playerManager.Players[i].FireMain(new Vector2(faceVector.X, -faceVector.Y));
                            }

                            // The face buttons map to weapon slots: Y to Yellow, B to Red, A to
                            // Green, X to Blue. These are independent ifs, so several slots can
                            // fire in the same frame.
                            if (input.PlayerControllers[i].IsPressed(Buttons.Y))
                            {
                                playerManager.Players[i].Fire(Slot.Yellow);
                            }
                            if (input.PlayerControllers[i].IsPressed(Buttons.B))
                            {
                                playerManager.Players[i].Fire(Slot.Red);
                            }
                            if (input.PlayerControllers[i].IsPressed(Buttons.A))
                            {
                                playerManager.Players[i].Fire(Slot.Green);
                            }
                            if (input.PlayerControllers[i].IsPressed(Buttons.X))
                            {
                                playerManager.Players[i].Fire(Slot.Blue);
                            }
                        }
                    }
                }
            }
        }

        void CheckForCollisions(InputManager input)
        {
            // Still holds the view computed last frame, because collisions run before this frame's
            // camera update.
            weaponManager.CheckBulletToRock(visibleScreenArea);
            rockManager.CheckPlayerToCrystal(playerManager);
            rockManager.CheckPlayerToRock(playerManager, input);
        }

        #region Overridden Game State Methods
        public override void LoadContent(Game parent)
        {
        }

        public override void Update(InputManager input)
        {
            // With no rocks left the world freezes: no input, movement, collisions, camera or
            // timer changes. The game-over handling below still runs.
            if (rockManager.RockCount > 0)
            {
                ProcessInput(input);

                rockManager.Update(boundaryRectangle, disallowedColors);
                weaponManager.Update(boundaryRectangle);
                particleEngine.Update();
                playerManager.Update(playerBoundary, parent);

                CheckForCollisions(input);

                Vector2 tempVector;
                // Full screen unless the zoomed-out view below widens it for this frame.
                visibleScreenArea = FullScreenRectangle;

                // Single player: X is clamped to 1920 and then shifted by 640, so it ends in
                // 0..1280. For example, X=2000 gives 1280 (view 1280-2560) and X=300 gives 0. Y
                // works the same way with 1080 and 360.
                if (playerManager.Players[1] == null)
                {
                    screenScale = 1;
                    tempVector = playerManager.Players[0].Position;
                    if (tempVector.X > 1920)
                    {
                        tempVector.X = 1920;
                    }
                    if (tempVector.X > (640))
                    {
                        tempVector.X -= 640;
                    }
                    else
                    {
                        tempVector.X = 0;
                    }

                    if (tempVector.Y > (1080))
                    {
                        tempVector.Y = 1080;
                    }
                    if (tempVector.Y > (360))
                    {
                        tempVector.Y -= 360;
                    }
                    else
                    {
                        tempVector.Y = 0;
                    }

                }
                else
                {
                    float distanceX, distanceY;   // Keeps track of the distance between players in their respective dimensions

                    distanceX = Math.Abs(playerManager.Players[0].Position.X - playerManager.Players[1].Position.X);
                    distanceY = Math.Abs(playerManager.Players[0].Position.Y - playerManager.Players[1].Position.Y);

                    // Normal zoom needs both gaps under 768 and 432, which is 60% of a 1280x720
                    // view.
                    if (distanceX < 768 && distanceY < 432) // Screen at normal zoom
                    {
                        tempVector = RGSMath.MidPoint(playerManager.Players[0].Position, playerManager.Players[1].Position);

                        // Centring here uses 512/288, not half the screen (640/360), so the
                        // midpoint sits left of and above screen centre; the clamps 1792/1008
                        // keep the 1280x720 view inside the 2560x1440 field.
                        if (tempVector.X > 1792) tempVector.X = 1792;   // Dont pan off edge of screen
                        if (tempVector.X > 512) tempVector.X -= 512; else tempVector.X = 0;

                        if (tempVector.Y > 1008) tempVector.Y = 1008;   // Dont pan off edge of screen
                        if (tempVector.Y > 288) tempVector.Y -= 288; else tempVector.Y = 0;

                        screenOffset = tempVector;
                        screenScale = 1;
                    }
                    else
                    {
                        float scaleX, scaleY;

                        // Each axis gets the scale that would shrink its gap to 768 or 432 pixels,
                        // and the smaller scale wins. For example, gaps of 1536 and 300 give 0.5
                        // and 1.44, so the scale is 0.5. A gap of 0 gives infinity, which never
                        // wins here because the other gap is at least its threshold.
                        scaleX = 768f / distanceX;
                        scaleY = 432f / distanceY;

                        if (scaleX < scaleY)
                        {
                            screenScale = scaleX;
                        }
                        else
                        {
                            screenScale = scaleY;
                        }

                        // The view never zooms in past normal size or out past half size.
                        if (screenScale > 1) screenScale = 1;
                        if (screenScale < .5) screenScale = .5f;

                        float inverseScale = 1 / screenScale;

                        // Midpoint is scaled into screen space, and the same screen-space 512/288
                        // as at normal zoom is subtracted.
                        tempVector = RGSMath.MidPoint(playerManager.Players[0].Position, playerManager.Players[1].Position) * screenScale;

                        if (tempVector.X > 512) tempVector.X -= 512; else tempVector.X = 0;
                        if (tempVector.Y > 288) tempVector.Y -= 288; else tempVector.Y = 0;

                        screenOffset = tempVector;

                        // The visible area grows by 1/scale; for example, at scale 0.5 a 1280x720
                        // screen covers 2560x1440.
                        visibleScreenArea.Height = (int)(FullScreenRectangle.Height * inverseScale);
                        visibleScreenArea.Width = (int)(FullScreenRectangle.Width * inverseScale);
                    }
                }

                screenOffset = tempVector;

                visibleScreenArea.X = (int)screenOffset.X;
                visibleScreenArea.Y = (int)screenOffset.Y;

                if (!gameOver)
                {
                    // The clock runs only until GameOver. timer counts frames, and dividing by 60
                    // gives seconds at 60 updates per second: timer 150 gives 2.5, which truncates
                    // to 2 and displays as 00:00:02.
                    timer++;

                    float ticks = timer / 60f;

                    // Parse time into seconds
                    displayTimer = new TimeSpan(0, 0, (int)ticks);

                    timeDisplay.Clear();
                    timeDisplay.Append(FadeableBox.Parse(displayTimer.ToString(), timerFont));
                }
            }

            if (!isGameOverInputOveride)
            {
                if (gameOver)
                {
                    if (input.PlayerControllers[0].IsPressed(Buttons.A) || (input.PlayerControllers[1] != null && input.PlayerControllers[1].IsPressed(Buttons.A)))
                    {
                        if (Guide.IsTrialMode)
                        {
                            callbackAction("Menu", "Save: true", "Trial");
                        }
                        else
                        {
                            callbackAction("Menu", "Save: true");
                        }
                    }
                    gameOverBox.Flicker();
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The background is drawn at the negated offset, scaled by 2.5 times the zoom, at
            // layer depth 1. The managers then draw weapons, players, rocks and particles, all
            // with the same offset and scale, while the text boxes stay fixed on screen.
            spriteBatch.Draw(backGroundTexture, -screenOffset, null, Color.White, 0.0f, new Vector2(0.0f, 0.0f), 2.5f * screenScale, SpriteEffects.None, 1.0f);
            weaponManager.Draw(spriteBatch, screenOffset, screenScale);
            playerManager.Draw(spriteBatch, screenOffset, screenScale);
            rockManager.Draw(spriteBatch, screenOffset, screenScale);
            particleEngine.Draw(spriteBatch, screenOffset, screenScale);

            timeDisplay.Draw(spriteBatch);

            if (gameOver)
            {
                gameOverBox.Draw(spriteBatch);
            }
        }

        #endregion

        protected void GameOver()
        {
            // The gameOver guard means ranks and EndGame notifications happen once per session,
            // even if this is called repeatedly.
            if (!gameOver)
            {
                // Award players ranks for highest score
                if (parent.Players.Players[0].LifeTimeScore >= 20000)
                {
                    parent.Players.Players[0].AwardRank(Rank.Captain);
                }
                else if (parent.Players.Players[0].LifeTimeScore >= 10000)
                {
                    parent.Players.Players[0].AwardRank(Rank.Lieutenant);
                }

                gameOver = true;
                foreach (IGameEventListener listener in gameEventListeners.Values)
                {
                    listener.EndGame();
                }
            }
        }
    }
}
