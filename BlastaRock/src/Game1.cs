/*
 * Hosts the game loop. LoadContent builds the shared managers in dependency order. Update and Draw
 * send each frame either to the intro or, once KillIntro clears it, to the score boards, screens
 * and storage. Other code reaches the managers through the read-only properties. Update catches
 * InvalidOperationException for a disconnected controller: the exception message carries the
 * player index, which picks one of two reconnect messages that Draw lays over the current screen
 * for that frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorviVia.Input;
using NorviVia.Particles;
using NorviVia.Text;
using NorviVia.Awardments;
using NorviVia.Intro;
using NorviVia.Storage;
using NorviVia.Audio;
using NorviVia.ScoreBoards;
using BlastaRock.Weapons;
using BlastaRock.Players;
using BlastaRock.Rocks;

namespace BlastaRock
{
    public class Game1 : Game
    {
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        
        private Intro intro;
        public ParticleEngine Particles
        {
            get {return particleEngine; }
        }
        private ParticleEngine particleEngine;

        public PlayerManager Players
        {
            get { return playerManager; }
        }
        public InputManager Input
        {
            get { return input; }
        }

        private ScreenManager screenManager;
        private InputManager input;

        
        private PlayerManager playerManager;
        public RockManager Rocks
        {
            get { return rockManager; }
        }
        private RockManager rockManager;
        public WeaponManager Weapons
        {
            get { return weaponManager; }
        }
        private WeaponManager weaponManager;

        public ScoreBoardManager Scores
        {
            get { return scoreBoardManager; }
        }
        private ScoreBoardManager scoreBoardManager;

        public AwardmentManager Awards
        {
            get { return awardmentManager; }
        }
        private AwardmentManager awardmentManager;

        public StorageManager<SaveData> Storage
        {
            get { return storageManager; }
        }
        private StorageManager<SaveData> storageManager;

        public MusicManager Music
        {
            get { return musicManager; }
        }

        private MusicManager musicManager;

        /// <summary>
        /// Index of the player whose reconnect message is shown, or -1 for none. Only the catch
        /// block in Update sets it to anything else, so it differs from -1 only after a frame in
        /// which that exception was caught.
        /// </summary>
        private int controllerDisconnected = -1;

        /// <summary>
        /// One box per player: index 0 for player one and 1 for player two, matching the index
        /// parsed in Update.
        /// </summary>
        private FadeableBox[] controllerDisconnectMessages;
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Added before base.Initialize so that call initializes it along with the other
            // components.
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
            

            Guide.SimulateTrialMode = true;
            
            //Screen size
            graphics.PreferredBackBufferWidth = 1280;
            //16:9 Ratio
            graphics.PreferredBackBufferHeight = 720;
            graphics.ApplyChanges();

            // Both packs are built only for what their constructors do with the content manager;
            // the instances are not kept.
            new ControllerTexturePack(Content);
            new KeyBoardTexturePack(Content);

            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Order matters here. screenManager must exist before the score board, awardment
            // manager and intro are built, because their callbacks bind to its methods and binding
            // a delegate to a null instance throws. weaponManager takes the particle engine, rock
            // manager, player manager and input, so those come first.
            musicManager = new MusicManager(this);
            input = new InputManager();
            storageManager = new StorageManager<SaveData>("BlastaRock");
                
            particleEngine = new ParticleEngine(Content);
            
            screenManager = new ScreenManager(this);
            rockManager = new RockManager(Content);
            playerManager = new PlayerManager(this);
            weaponManager = new WeaponManager(Content, particleEngine, rockManager, playerManager, input);


            scoreBoardManager = new ScoreBoardManager(this, Content.Load<SpriteFont>("MenuFont"),
                new string[] {
                                  "Survival Mode - Score",
                                  "Survival Mode - Timed",
                                  "Campaign Mode - Score",
                                  "Campaign Mode - Timed"
                          },
                Content.Load<Texture2D>("BackGround1"),
                new List<int>() { 1, 3 },
                new List<int>(),
                "BlastaRock",
                new NorviVia.Core.CallbackAction(screenManager.ShowMenu));


            // Names, descriptions and integer values are three parallel arrays of nine entries
            // each, matched by index, so adding an award means adding to all three at the same
            // position.
            awardmentManager = new AwardmentManager(new string[] { "Combat Trained", "Campaign Complete", "Congratulations Colonel",
                 "Devastated", "Eliminated", "Perfectly Timed", "BB Gun at a Freight Train", "Built To Ram", "Master At Arms" },
                new string[] { "Prove Your Skills to the DSMC", "Complete the single player campaign", "Acheive the rank of Lieutenant Colonel",
                 "Destroy a rock using a devastator", "Charge and fire an eliminator", "Destroy a rock using a timed mine", 
                 "Destroy a rock with a laser", "Use a shield to destroy a rock and survive the impact", "Destroy a rock with every weapon type" },
                new int[]{10, 30, 35, 15, 15, 15, 15, 15, 50},
                Content.Load<SpriteFont>("MenuFont"),
              this, new NorviVia.Core.CallbackAction(screenManager.ShowMenu));

            awardmentManager.AddEventListener(screenManager);
            // The intro runs the title screen, whose callback is screenManager.Launch. Update
            // keeps sending frames to the intro until KillIntro sets it to null.
            intro = new Intro(this, new Screens.TitleScreen(particleEngine, new NorviVia.Core.CallbackAction(screenManager.Launch)));


            spriteBatch = new SpriteBatch(GraphicsDevice);


            


            //Load Content here
            controllerDisconnectMessages = new FadeableBox[2];

            controllerDisconnectMessages[0] = new FadeableBox(NorviVia.Core.GameScreen.TitleSafeRectangle, GraphicsDevice);
            controllerDisconnectMessages[0].Center();
            controllerDisconnectMessages[0].Append(FadeableBox.Parse("Reconnect Player One Controller. \n Press [START] or [A] to continue.", Content.Load<SpriteFont>("MenuFont")));


            controllerDisconnectMessages[1] = new FadeableBox(NorviVia.Core.GameScreen.TitleSafeRectangle, GraphicsDevice);
            controllerDisconnectMessages[1].Center();
            controllerDisconnectMessages[1].Append(FadeableBox.Parse("Reconnect Player Two Controller. \n Press [START] or [A] to continue.", Content.Load<SpriteFont>("MenuFont")));


        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            try
            {
                // Input is read first so every update this frame sees the same controller state.
                // If this call throws, the reset below is skipped, but the catch sets the index
                // anyway.
                input.Update();
                // Cleared every frame, so the reconnect message disappears on the first frame that
                // runs without the exception.
                controllerDisconnected = -1;
                // While the intro exists nothing else updates, so score boards, screens and
                // storage stay idle until KillIntro.
                if (intro != null)
                {
                    intro.Update(input);
                }
                else
                {
                    scoreBoardManager.Update(input);
                    screenManager.Update(input);
                    storageManager.Update();
                }
                
            }
            catch (InvalidOperationException e)
            {
                // The message must be the player index as digits, 0 or 1, to fit
                // controllerDisconnectMessages. Flicker runs on every frame the exception repeats,
                // and GetActiveController is handed the same index.
                controllerDisconnected = int.Parse(e.Message);
                controllerDisconnectMessages[controllerDisconnected].Flicker();
                input.GetActiveController(controllerDisconnected);
                
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin();
            // Same routing as Update: the intro alone, or the screen manager.
            if (intro != null)
            {
                intro.Draw(spriteBatch);
            }
            else
            {
                screenManager.Draw(spriteBatch);
            }
            // Drawn last inside the batch so the reconnect message sits over the screen.
            if (controllerDisconnected != -1)
            {
                controllerDisconnectMessages[controllerDisconnected].Draw(spriteBatch);
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Ends the intro; from the next Update on, frames go to the score boards, screens and
        /// storage instead.
        /// </summary>
        public void KillIntro()
        {
            intro = null;
        }
    }
}
