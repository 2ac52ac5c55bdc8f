/*
 * Runs the game's main play screen. It loads backgrounds and overlays, then builds the ship, the
 * entity managers, the particle managers, the spawn points and the HUD as child components. It
 * steps through a state machine: control reminder, sepia countdown, play, game over and mission
 * report. StartNewGame resets the components and picks the first state. Each Update dispatches on
 * TheGameState; during play it reads the gamepad, spawns objects, resolves collisions and turns
 * them into score calls, floating ScoreBlip text, sounds, particles and rumble. A mine strike or
 * ground crash sets deathPause, which freezes play until the ship is Dead; ResetFromDeath then
 * rebuilds the field while ScoreKeeper keeps its totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Comet.Core;
using Comet.Managers;
using Comet.Entities;

namespace Comet.Screens
{
    public class ActionScreen : GameScreen
    {
        #region Constants

        public const float GRAVITY = 1.5f;

        #endregion Constants

        #region Fields

        // Static layer data - one runs horizontally at 0% the speed and one runs vertically at 100% speed.
        // also one fixed in the middle.
        private Layer[] layers;

        // Overlay images
        private Texture2D fadeLayer;
        private Texture2D endControlOverlay;
        private Texture2D startControlOverlay;
        private Texture2D controlReminder;
        private Texture2D sepiaStartMessage;
        private Texture2D sepiaFadeLayer;
        private Texture2D[] grainLayers;
        /// <summary>
        /// Milliseconds left before the film-grain overlay moves to its next frame during the
        /// Starting countdown; it is refilled to 50 each time it runs out.
        /// </summary>
        private float grainFrameTimer = 50.0f;
        /// <summary>
        /// Index into grainLayers; it cycles 0 to 3, matching the four grain textures loaded in the
        /// constructor.
        /// </summary>
        private int grainFrame = 0;
        /// <summary>
        /// Alpha of the sepia fade layer in the Starting state, re-rolled between .3 and .6 on
        /// every grain frame change, which gives the overlay its flicker.
        /// </summary>
        private float fadeAlpha = .5f;
        /// <summary>
        /// Milliseconds the Starting state lasts before play begins on its own; StartNewGame sets
        /// it back to 3500.
        /// </summary>
        private float countdownTimer = 3500.0f;
        /// <summary>
        /// Remembers the StartNewGame flag so ResetFromDeath can turn comet labels back on after
        /// reinitialising the comet manager.
        /// </summary>
        private bool showLabels = false;
        /// <summary>
        /// Level index seen on the previous Playing frame. When ScoreKeeper's index moves past it,
        /// Update shows a level-up blip, and UpdateLevelInfo then copies the new index back in, so
        /// the blip appears once per level.
        /// </summary>
        private int currentLevel = 0;
        /// <summary>
        /// Local copy of ScoreKeeper.MegabonusActive, used to spot the moment it turns on so the
        /// blip, sound and counter fire only on that transition.
        /// </summary>
        private bool megabonusActive = false;

        private ContentManager content;

        public ContentManager Content 
        {
            get { return content; }
        }

        // Side Components.
        public ScoreKeeper scoreKeeper;

        public PlayerShip playerShip;

        protected CometManager cometManager;
        protected MineManager mineManager;
        protected VortexManager vortexManager;
        protected BonusManager bonusManager;
        /// <summary>
        /// Every ScoreBlip created here is kept in this list as well as in Components, so Draw can
        /// paint them in the alpha-blended pass; it is cleared on Initialize and StartNewGame.
        /// </summary>
        protected List<ScoreBlip> blipList;
        public HudButtons hudButtons;
        protected Star star1;
        protected Star star2;
        protected Star star3;

        public ExplosionParticleManager explosionParticleManager;
        public SmokeParticleManager smokeParticleManager;
        public CometExpParticleManager cometExpParticleManager;
        public CometTrailParticleManager cometTrailParticleManager;
        public ExplosionTrailParticleManager explosionTrailParticleManager;
        protected VortexParticleManager vortexParticleManager;
        public BonusParticleManager bonusParticleManager;

        protected SpawnPoint cometSpawn;
        protected SpawnPoint mineSpawnLeft;
        protected SpawnPoint mineSpawnRight;

        // Gamepad
        private GamePadState oldGamePadState;

        //Rumble
        public SimpleRumblePad rumblePad;

        // Game States.
        public enum GameState
        { ControlReminder, Starting, Playing, GameOver, MissionReport }

        /// <summary>
        /// Intended flow is ControlReminder (optional), Starting, Playing, GameOver and then
        /// MissionReport. Update has no MissionReport branch, so it does no work once that state is
        /// set.
        /// </summary>
        public GameState TheGameState = GameState.Starting;

        public enum GameMode
        { Survival, TimeAttack, Countdown, Casual }

        /// <summary>
        /// Decides what losing the ship and touching a vortex mean: lives in Survival, points in
        /// Casual, and seconds in TimeAttack and Countdown.
        /// </summary>
        public GameMode TheGameMode = GameMode.Survival;

        // Death methods and variables.

        protected bool deathPause = false;

        // GameOver texture
        protected Texture2D gameOverTexture;
        protected Texture2D gameStartTexture;

        // Level stuff.
        public float CometSpeedMultiplier;
        public float MineSpeedMultiplier;
        public float MineSpawnRate;
        public float CometSpawnRate;
        /// <summary>
        /// When false, CheckForSpawns skips both mine spawn points entirely.
        /// </summary>
        public bool MineFlag;
        
        #endregion Fields

        #region Constructors

        public ActionScreen(Game game, IServiceProvider serviceProvider)
            : base(game)
        {
            // All textures for this screen come from this manager rooted at "Content", so asset
            // paths below are relative to that folder.
            content = new ContentManager(serviceProvider, "Content");

            // Create our layers and specify the content paths
            layers = new Layer[3];
            // Three background layers drawn in index order, so the deep-space layer sits behind
            // the Milky Way layer and the planet surface ends up in front.
            layers[0] = new Layer(game, Content, "Graphics/Backgrounds/MainGameScreenDeepSpaceLayer", false);
            layers[1] = new Layer(game, Content, "Graphics/Backgrounds/MainGameScreenMilkyWayLayer", true);
            layers[2] = new Layer(game, Content, "Graphics/Backgrounds/MainGameScreenPlanetSurface2", false);

            fadeLayer = Content.Load<Texture2D>("Graphics/Backgrounds/Fade_Layer");
            endControlOverlay = Content.Load<Texture2D>("Graphics/Overlays/Control_Line_Game_Over");
            startControlOverlay = Content.Load<Texture2D>("Graphics/Overlays/Control_Line_Start_Game");

            controlReminder = Content.Load<Texture2D>("Graphics/Backgrounds/Control Reminder");

            sepiaStartMessage = Content.Load<Texture2D>("Graphics/Overlays/Sepia_Tone_Game_Start");
            sepiaFadeLayer = Content.Load<Texture2D>("Graphics/Backgrounds/Sepia_Fade_Layer");

            grainLayers = new Texture2D[4];

            // Loads GrainLayer0 through GrainLayer3; the count must stay in step with the wrap of
            // grainFrame at 3 in Update.
            for (int i = 0; i < 4; i++)
            {
                grainLayers[i] = content.Load<Texture2D>("Graphics/Backgrounds/GrainLayer" + i);
            }



            // Gameover texture
            gameOverTexture = Content.Load<Texture2D>("Graphics/Overlays/MainGameScreenOverlaysGameOver");
            gameStartTexture = Content.Load<Texture2D>("Graphics/Overlays/MainGameScreenOverlaysIncoming");

            // Create our side component(s).
            scoreKeeper = new ScoreKeeper(game, this);
            Components.Add(scoreKeeper);

            playerShip = new PlayerShip(game, this);
            Components.Add(playerShip);

            cometManager = new CometManager(game, this);
            Components.Add(cometManager);

            mineManager = new MineManager(game, this);
            Components.Add(mineManager);

            vortexManager = new VortexManager(game, this);
            Components.Add(vortexManager);

            bonusManager = new BonusManager(game, this);
            Components.Add(bonusManager);

            blipList = new List<ScoreBlip>();

            // Three fixed star positions in screen pixels; Draw paints them explicitly in the
            // additive pass.
            star1 = new Star(game, this, new Vector2(1000f, 407f));
            star2 = new Star(game, this, new Vector2(443f, 200f));
            star3 = new Star(game, this, new Vector2(554f, 345f));
            Components.Add(star1);
            Components.Add(star2);
            Components.Add(star3);

            explosionParticleManager = new ExplosionParticleManager(game, 7, this);
            Components.Add(explosionParticleManager);

            smokeParticleManager = new SmokeParticleManager(game, 7, this);
            Components.Add(smokeParticleManager);

            cometExpParticleManager = new CometExpParticleManager(game, 5, this);
            Components.Add(cometExpParticleManager);

            cometTrailParticleManager = new CometTrailParticleManager(game, 25, this);
            Components.Add(cometTrailParticleManager);

            explosionTrailParticleManager = new ExplosionTrailParticleManager(game, 7, this);
            Components.Add(explosionTrailParticleManager);

            vortexParticleManager = new VortexParticleManager(game, 5, this);
            Components.Add(vortexParticleManager);

            bonusParticleManager = new BonusParticleManager(game, 2, this);
            Components.Add(bonusParticleManager);

            // Spawn Points

            cometSpawn = new SpawnPoint(game, this, new Vector2(0, 0), SpawnPoint.SpawnFacing.South, SpawnPoint.SpawnObjectTypes.Comet);
            Components.Add(cometSpawn);

            mineSpawnLeft = new SpawnPoint(game, this, new Vector2(0, 0), SpawnPoint.SpawnFacing.East, SpawnPoint.SpawnObjectTypes.Mine);
            Components.Add(mineSpawnLeft);

            mineSpawnRight = new SpawnPoint(game, this, new Vector2(0, 0), SpawnPoint.SpawnFacing.West, SpawnPoint.SpawnObjectTypes.Mine);
            Components.Add(mineSpawnRight);

            rumblePad = new SimpleRumblePad(game);
            Components.Add(rumblePad);

            hudButtons = new HudButtons(game, this);
            Components.Add(hudButtons);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Runs base initialisation first, then resets every child component and background layer,
        /// clears leftover blips and positions the spawn points from the current viewport.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            foreach (GameComponent component in Components)
                component.Initialize();

            for (int i = 0; i < layers.Count(); i++)
                layers[i].Initialize();

            blipList.Clear();

            // Comets enter from the horizontal centre of the screen; only X is set, so Y keeps
            // whatever the spawn point holds.
            cometSpawn.Location.X = GraphicsDevice.Viewport.Width * .5f;

            mineSpawnLeft.Location.X = 0;
            // Mines enter from the left and right screen edges at half the viewport height. On a
            // 1280x720 viewport that gives (0, 360) and (1280, 360).
            mineSpawnLeft.Location.Y = GraphicsDevice.Viewport.Height * .5f;

            mineSpawnRight.Location.X = GraphicsDevice.Viewport.Width;
            mineSpawnRight.Location.Y = GraphicsDevice.Viewport.Height * .5f;
        }

        // Start a New Game.
        public void StartNewGame(bool showLabels, GameMode gameMode)
        {
            TheGameMode = gameMode;

            // Reset MegaBonus Flag.
            megabonusActive = false;

            // reset all the components.
            foreach(GameComponent component in Components)
                component.Initialize();

            // but clear the blip list.
            blipList.Clear();

            if (CometGame.CurrentOptions.GameDifficulty == CometGame.GameDifficulty.Hard)
            {
                // Hard difficulty starts at level index 5. This must happen before UpdateLevelInfo
                // so the speed and spawn values of that level are the ones copied.
                scoreKeeper.Levels.SetLevel(5);
            }

            // Also stores the starting level in currentLevel, so the first Playing frame does not
            // show a level-up blip for it.
            UpdateLevelInfo();
            // Labels are only switched on here, never off.
            if (showLabels == true)
                cometManager.ShowLabels = true;

            if (gameMode == GameMode.Countdown)
            {
                // In Countdown mode the run begins with the level's TimeAddedOn as its length.
                scoreKeeper.SetGameLength(scoreKeeper.Levels.TimeAddedOn);
            }
            
            this.showLabels = showLabels;

            // When the control reminder is shown, the incoming horn is deferred until the player
            // presses Start in HandleInput.
            if (CometGame.CurrentOptions.ShowControlReminder == true)
            {
                TheGameState = GameState.ControlReminder;
            }
            else
            {
                TheGameState = GameState.Starting;

                audioManager.StopCurrentLoop();
                audioManager.PlayIncomingHorn();
            }

            // Restores the 3.5-second countdown and clears any pause left over from a death in the
            // previous run.
            countdownTimer = 3500.0f;
            deathPause = false;
        }

        /// <summary>
        /// Copies the current level's tuning from ScoreKeeper into this screen's public fields and
        /// refreshes the three spawn points' rates. Because it runs every Playing frame, a level
        /// change takes effect on the next frame.
        /// </summary>
        private void UpdateLevelInfo()
        {
            CometSpeedMultiplier = scoreKeeper.Levels.CometSpeedMultiplier;
            MineSpeedMultiplier = scoreKeeper.Levels.MineSpeedMultiplier;
            MineSpawnRate = scoreKeeper.Levels.MineSpawnRate;
            CometSpawnRate = scoreKeeper.Levels.CometSpawnRate;
            MineFlag = scoreKeeper.Levels.MineFlag;

            currentLevel = scoreKeeper.Levels.CurrentLevelIndex;

            cometSpawn.UpdateSpawnRates();
            mineSpawnLeft.UpdateSpawnRates();
            mineSpawnRight.UpdateSpawnRates();
        }
        
        /// <summary>
        /// Dispatches on TheGameState. Only the Playing branch calls base.Update, so child
        /// components advance only during play, including during the death pause. The countdown and
        /// game-over states update just their own timers and input.
        /// </summary>
        public override void Update(GameTime gameTime)
        {


            switch (TheGameState)
            {
                case GameState.ControlReminder:
                    HandleInput();
                    break;

                case GameState.Starting:
                    // The grain frame advances every 50 ms and wraps after 3, so frames run 0, 1,
                    // 2, 3, 0, and each change also rolls a new fade alpha.
                    if (grainFrameTimer <= 0)
                    {
                        grainFrame++;
                        fadeAlpha = CometGame.RandomBetween(.3f, .6f);
                        if (grainFrame > 3) grainFrame = 0;
                        grainFrameTimer = 50f;
                    }
                    // The timer is tested before this frame's time is taken off, so play starts on
                    // the first frame after it has reached zero. Pressing Start in HandleInput can
                    // end the countdown earlier.
                    if (countdownTimer <= 0)
                    {
                        TheGameState = GameState.Playing;
                        audioManager.StopCurrentLoop();
                        audioManager.PlayAmbientLoop();
                        
                    }
                    grainFrameTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    countdownTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    HandleInput();
                    break;

                case GameState.Playing:
                    if (!deathPause)
                    {
                        // level up
                        if (currentLevel < scoreKeeper.Levels.CurrentLevelIndex)
                        {
                            ScoreBlip levelBlip = new ScoreBlip(Game, this, CometGame.CometFadedCoolTextColor, new Vector2(540f, 300f),
                                "LEVEL UP!", ScoreBlip.BlipSize.Large);
                            blipList.Add(levelBlip);
                            Components.Add(levelBlip);
                        }

                        // Acts only on changes in ScoreKeeper's mega bonus flag: off to on shows
                        // the blip, plays the sound and counts it; on to off simply rearms the
                        // check.
                        if (megabonusActive == false && scoreKeeper.MegabonusActive == true)
                        {
                            megabonusActive = true;
                            scoreKeeper.MegaBonusCount++;
                            ScoreBlip mmBlip = new ScoreBlip(Game, this, CometGame.CometFadedCoolTextColor, new Vector2(540f, 500f),
                                "MEGA BONUS\n      ACTIVE!", ScoreBlip.BlipSize.Large);
                            blipList.Add(mmBlip);
                            Components.Add(mmBlip);
                            audioManager.PlaySound(AudioManager.CometSoundEffects.MegaBonus);
                        }
                        else if (megabonusActive == true && scoreKeeper.MegabonusActive == false)
                        {
                            megabonusActive = false;
                        }

                        // Update Level
                        UpdateLevelInfo();

                        // CheckForInput
                        HandleInput();

                        // SpawnSomeStuff.
                        CheckForSpawns(gameTime);

                        // CheckCollisions
                        HandleCollisions(gameTime);
                        // The game-over check follows collisions, so a death or timer expiry that
                        // ScoreKeeper reports this frame ends the run straight away. The loop
                        // music and rumble are stopped.
                        if (scoreKeeper.IsGameOver())
                        {
                            audioManager.StopCurrentLoop();
                            audioManager.PlaySound(AudioManager.CometSoundEffects.GameOver);
                            TheGameState = GameState.GameOver;
                            rumblePad.Stop(CometGame.controllingPlayer);
                        }
                    }
                    else
                    {
                        // During the death pause, the field is rebuilt only after the ship
                        // finishes exploding and reports Dead.
                        if (playerShip.TheShipState == PlayerShip.ShipState.Dead)
                            ResetFromDeath(CometGame.controllingPlayer);
                    }
                    base.Update(gameTime);
                    break;

                case GameState.GameOver:
                    rumblePad.Stop(CometGame.controllingPlayer);
                    HandleInput();
                    break;
            }
        }

        

        /// <summary>
        /// Reads the controlling player's gamepad and acts on it for the current state. The
        /// previous state is stored at the end, so Start is handled on release: pressed last frame
        /// and released now.
        /// </summary>
        private void HandleInput()
        {
            GamePadState newGamePadState = GamePad.GetState(CometGame.controllingPlayer);

            switch (TheGameState)
            {
                case GameState.ControlReminder:
                    // Start released on the reminder moves to the countdown and plays the horn
                    // that StartNewGame skipped when the reminder was on.
                    if (oldGamePadState.Buttons.Start == ButtonState.Pressed && newGamePadState.Buttons.Start == ButtonState.Released)
                    {
                        TheGameState = GameState.Starting;
                        audioManager.StopCurrentLoop();
                        audioManager.PlayIncomingHorn();
                    }
                    break;
                
                case GameState.Starting:

                    // Start skips the rest of the countdown and switches to the ambient loop, the
                    // same as the timer expiring in Update.
                    if (oldGamePadState.Buttons.Start == ButtonState.Pressed && newGamePadState.Buttons.Start == ButtonState.Released)
                    {
                        TheGameState = GameState.Playing;
                        audioManager.StopCurrentLoop();
                        audioManager.PlayAmbientLoop();
                    }
                    break;

                case GameState.Playing:
                    // Some target changes
                    if (playerShip.TheShipState != PlayerShip.ShipState.Dead || playerShip.TheShipState != PlayerShip.ShipState.Exploding)
                    {
                        // The face buttons pick the nearest comet of one colour, and only when no
                        // comet is targeted. The checks run A, Y, B, X, so if several are held the
                        // first one to find a comet wins. A colour with no comet on screen leaves
                        // the ship as it is.
                        if (newGamePadState.Buttons.A == ButtonState.Pressed)
                        {
                            if (playerShip.TargetComet == null)
                            {
                                playerShip.TargetComet = cometManager.FindNearestComet(playerShip.Position, Color.Lime);
                                if (playerShip.TargetComet != null)
                                {
                                    playerShip.TheShipState = PlayerShip.ShipState.Chasing;
                                    hudButtons.TheHudButtonState = HudButtons.HUDButtonState.A;
                                }
                            }
                        }
                        if (newGamePadState.Buttons.Y == ButtonState.Pressed)
                        {
                            if (playerShip.TargetComet == null)
                            {
                                playerShip.TargetComet = cometManager.FindNearestComet(playerShip.Position, Color.Yellow);
                                if (playerShip.TargetComet != null)
                                {
                                    playerShip.TheShipState = PlayerShip.ShipState.Chasing;
                                    hudButtons.TheHudButtonState = HudButtons.HUDButtonState.Y;
                                }
                            }
                        }
                        if (newGamePadState.Buttons.B == ButtonState.Pressed)
                        {
                            if (playerShip.TargetComet == null)
                            {
                                playerShip.TargetComet = cometManager.FindNearestComet(playerShip.Position, Color.Red);
                                if (playerShip.TargetComet != null)
                                {
                                    playerShip.TheShipState = PlayerShip.ShipState.Chasing;
                                    hudButtons.TheHudButtonState = HudButtons.HUDButtonState.B;
                                }
                            }
                        }
                        if (newGamePadState.Buttons.X == ButtonState.Pressed)
                        {
                            if (playerShip.TargetComet == null)
                            {
                                playerShip.TargetComet = cometManager.FindNearestComet(playerShip.Position, Color.Aqua);
                                if (playerShip.TargetComet != null)
                                {
                                    playerShip.TheShipState = PlayerShip.ShipState.Chasing;
                                    hudButtons.TheHudButtonState = HudButtons.HUDButtonState.X;
                                }
                            }
                        }

                        // Holding the right trigger past .3 drops any target and brakes. It runs
                        // after the face buttons, so in the same frame it overrides a target just
                        // chosen.
                        if (newGamePadState.Triggers.Right > .3f)
                        {
                            playerShip.TargetComet = null;
                            playerShip.TheShipState = PlayerShip.ShipState.Braking;
                            hudButtons.TheHudButtonState = HudButtons.HUDButtonState.Off;
                        }

                        // Handle two play modes.
                        if (Math.Abs(newGamePadState.ThumbSticks.Left.X) > .1 || Math.Abs(newGamePadState.ThumbSticks.Left.Y) > .1)
                        {
                            // directional control
                            if (playerShip.TheShipState == PlayerShip.ShipState.Drifting || playerShip.TheShipState == PlayerShip.ShipState.Braking)
                            {
                                playerShip.MoveSideways(newGamePadState.ThumbSticks.Left.X);
                            }

                            // curve control
                            if (playerShip.TheShipState == PlayerShip.ShipState.Chasing)
                            {
                                playerShip.BendCurve(new Vector2(newGamePadState.ThumbSticks.Left.X, newGamePadState.ThumbSticks.Left.Y));
                            }

                        }
                    }

                    break;

                case GameState.GameOver:

                    // From game over, releasing Start moves to MissionReport.
                    if (oldGamePadState.Buttons.Start == ButtonState.Pressed && newGamePadState.Buttons.Start == ButtonState.Released)
                    {
                        TheGameState = GameState.MissionReport;
                    }


                    break;
            }

            oldGamePadState = newGamePadState;
        }

        /// <summary>
        /// Asks each spawn point whether its timer has come up. SpawnObject returns a Vector3 whose
        /// X and Y are the position and whose Z is passed to the manager as the speed.
        /// </summary>
        private void CheckForSpawns(GameTime gameTime)
        {
            if (cometSpawn.TimeForSpawn(gameTime) == true)
            {
                Vector3 spawnPos = cometSpawn.SpawnObject();
                // Create a new comet at the proper location with the proper speed.
                cometManager.AddNewComet(new Vector2(spawnPos.X, spawnPos.Y), spawnPos.Z);
            }

            if (MineFlag == true)
            {
                if (mineSpawnLeft.TimeForSpawn(gameTime) == true)
                {
                    Vector3 spawnPos = mineSpawnLeft.SpawnObject();
                    // Create a new mine at the proper location with the proper speed.
                    mineManager.AddNewMine(new Vector2(spawnPos.X, spawnPos.Y), spawnPos.Z);
                }

                if (mineSpawnRight.TimeForSpawn(gameTime) == true)
                {
                    Vector3 spawnPos = mineSpawnRight.SpawnObject();
                    // Create a new mine at the proper location with the proper speed.
                    mineManager.AddNewMine(new Vector2(spawnPos.X, spawnPos.Y), spawnPos.Z);
                }
            }

            // A non-zero result from ScoreKeeper means a bonus zone should be launched with that
            // value. It appears at the top edge at a random X between 20% and 80% of the width,
            // for example 256 to 1024 on a 1280-wide screen.
            int bonusVortexScore = scoreKeeper.LaunchBonusZone();
            if (bonusVortexScore != 0)
            {
                bonusManager.AddNewBonus(new Vector2(CometGame.RandomBetween(0f + (float)GraphicsDevice.Viewport.Width * .2f, (float)GraphicsDevice.Viewport.Width * .8f),
                    0f), bonusVortexScore);
            }
        }

        /// <summary>
        /// Resolves every collision for one Playing frame, in order: ship and comet (scoring), ship
        /// and mine, ship and ground, mine and comet, comet and comet (vortex), mine and mine, ship
        /// and vortex, and ship and bonus zone.
        /// </summary>
        private void HandleCollisions(GameTime gameTime)
        {
            // The comet manager returns at most one comet hit by the ship's bounds per call, so
            // one catch is scored per frame.
            ColoredComet newCometExp = null;
            // Check for collisions with comets.
            newCometExp = cometManager.CheckForCollisions(playerShip.ShipBounds);
            int points = 0;
            string strPoints = "";
            if (newCometExp != null)
            {
                points = scoreKeeper.HitComet(gameTime, newCometExp);
                // "#,0" groups thousands, so 1250 points shows as "+ 1,250".
                strPoints = String.Format("+ {0}", points.ToString("#,0"));
                ScoreBlip scoreBlip = new ScoreBlip(Game, this, newCometExp.Color , newCometExp.Position, strPoints, ScoreBlip.BlipSize.Small);
                Components.Add(scoreBlip);
                blipList.Add(scoreBlip);
                if (scoreKeeper.ColorStreak > 0)
                {
                    // ColorStreak counts extra catches in a row, so the text adds one: a
                    // ColorStreak of 2 shows "3 STREAK". The second blip sits 30 pixels below the
                    // points.
                    strPoints = (scoreKeeper.ColorStreak + 1).ToString() + " STREAK";
                    ScoreBlip scoreBlipStreak = new ScoreBlip(Game, this, newCometExp.Color, new Vector2(newCometExp.Position.X, newCometExp.Position.Y + 30), strPoints, ScoreBlip.BlipSize.Small);
                    Components.Add(scoreBlipStreak);
                    blipList.Add(scoreBlipStreak);
                }
                int bonusPoints = scoreKeeper.LaunchPatternBonus();
                if (bonusPoints > 0)
                {
                    strPoints = "PATTERN BONUS!\n " + String.Format("+ {0}", bonusPoints.ToString("#,0"));
                    ScoreBlip bonusBlip = new ScoreBlip(Game, this, CometGame.CometFadedCoolTextColor, new Vector2(540, 200),
                        strPoints, ScoreBlip.BlipSize.Large);
                    Components.Add(bonusBlip);
                    blipList.Add(bonusBlip);
                    audioManager.PlaySound(AudioManager.CometSoundEffects.BonusVocal);
                    // Four bursts are spread 0, 33, 66 and 100 pixels to the right and 210 pixels
                    // below the score keeper's position.
                    cometExpParticleManager.AddParticles(new Vector2(scoreKeeper.position.X, scoreKeeper.position.Y + 210));
                    cometExpParticleManager.AddParticles(new Vector2(scoreKeeper.position.X + 33, scoreKeeper.position.Y + 210));
                    cometExpParticleManager.AddParticles(new Vector2(scoreKeeper.position.X + 66, scoreKeeper.position.Y + 210));
                    cometExpParticleManager.AddParticles(new Vector2(scoreKeeper.position.X + 100, scoreKeeper.position.Y + 210));
                    // The vortex value is twice the pattern bonus count, kept between 2 and the
                    // level maximum. A count of 3 gives 6, or 4 if MaxBonusMultiplier is 4; a
                    // count of 0 still gives 2.
                    int bonusVortexScore = (int)MathHelper.Clamp(2 * scoreKeeper.patternBonusCount, 2, scoreKeeper.Levels.MaxBonusMultiplier);
                    bonusManager.AddNewBonus(new Vector2(CometGame.RandomBetween(0f + (float)GraphicsDevice.Viewport.Width * .2f, (float)GraphicsDevice.Viewport.Width * .8f),
                        0f), bonusVortexScore);
                }

                // The catch sound takes the current streak, which ScoreKeeper has just updated
                // through HitComet.
                audioManager.PlayCometCatch(scoreKeeper.ColorStreak);

                // detagret
                if (playerShip.TargetComet == newCometExp)
                {
                    playerShip.TargetComet = null;
                    playerShip.TheShipState = PlayerShip.ShipState.Drifting;
                    hudButtons.TheHudButtonState = HudButtons.HUDButtonState.Off;
                }

                newCometExp.ExplodeComet();
                cometExpParticleManager.AddColoredParticles(newCometExp.Head, newCometExp.Color);
                // The ship's glow takes the colour of the last comet caught.
                playerShip.GlowColor = newCometExp.Color;
            }

            // ship mine collisions
            Mine mineExp;
            mineExp = mineManager.CheckForCollisions(playerShip.ShipBounds);
            if (mineExp != null)
            {
                mineExp.ExplodeMine();
                explosionParticleManager.AddParticles(mineExp.Position);
                explosionTrailParticleManager.AddParticles(mineExp.Position);
                smokeParticleManager.AddParticles(mineExp.Position);
                audioManager.PlaySound(AudioManager.CometSoundEffects.Explosion);
                // The mine is passed along so ScoreKeeper can account for what killed the ship.
                HandlePlayerDeath(mineExp);
            }

            // handle shipCrashing into surface.
            if (ShipCrashed() == true)
            {
                audioManager.PlaySound(AudioManager.CometSoundEffects.Explosion);
                HandlePlayerDeath(null);
            }

            // Mine comet collisions.
            List<Mine> mineList = mineManager.GetMineList();
            newCometExp = null;

            // Each live mine is tested against the comets, and any hit destroys both. The rumble
            // puts the stronger strength on the side of the mine: (.6, .3) or (.4, .1) when it is
            // left of the ship, the mirror when it is right, with the higher pair used within 100
            // units.
            for (int i = 0; i < mineList.Count(); i++)
            {
                newCometExp = cometManager.CheckForCollisions(mineList[i].MineBounds);
                if (newCometExp != null)
                {
                    // Check the mine position to create the gamepad vibrations.
                    if (mineList[i].Position.X < playerShip.Position.X)
                    {
                        // mine is to the left - vibrate the bottom of the gamepad, right

                        // if within 100 units, really vibrate the pad.
                        if (Vector2.Distance(mineList[i].Position, playerShip.Position) < 100)
                        {
                            rumblePad.RumblePad(CometGame.controllingPlayer, 500, .6f, .3f);
                        }
                        else
                        {
                            rumblePad.RumblePad(CometGame.controllingPlayer, 500, .4f, .1f);
                        }
                    }
                    else
                    {
                        // right
                        if (Vector2.Distance(mineList[i].Position, playerShip.Position) < 100)
                        {
                            rumblePad.RumblePad(CometGame.controllingPlayer, 500, .3f, .6f);
                        }
                        else
                        {
                            rumblePad.RumblePad(CometGame.controllingPlayer, 500, .1f, .4f);
                        }
                    }
                    newCometExp.ExplodeComet();
                    cometExpParticleManager.AddColoredParticles(newCometExp.Head, newCometExp.Color);
                    mineList[i].ExplodeMine();
                    explosionParticleManager.AddParticles(mineList[i].Position);
                    explosionTrailParticleManager.AddParticles(mineList[i].Position);
                    smokeParticleManager.AddParticles(mineList[i].Position);
                    audioManager.PlaySound(AudioManager.CometSoundEffects.Explosion);
                }
            }

            // Check for vortex spawn
            Vector2 vortexSpawnPoint = cometManager.CheckForCometCollisions();
            Vector2 noPoint = new Vector2(-1, -1);
            if (vortexSpawnPoint != noPoint)
            {
                vortexManager.AddNewVortex(vortexSpawnPoint);
                vortexParticleManager.AddParticles(vortexSpawnPoint);
                audioManager.PlaySound(AudioManager.CometSoundEffects.TimeVortexVocal);
                audioManager.PlaySound(AudioManager.CometSoundEffects.TimeVortexChime);
            }

            // Check for mine collisions.
            Vector2 minePoint = mineManager.CheckForMineCollisions();
            // The same (-1, -1) value marks no mine-on-mine collision. A hit point gets the same
            // side-weighted rumble rule as the mine and comet case, plus an explosion at that
            // point.
            if (minePoint != noPoint)
            {
                // Check the mine position to create the gamepad vibrations.
                if (minePoint.X < playerShip.Position.X)
                {
                    // mine is to the left - vibrate the bottom of the gamepad, right

                    // if within 100 units, really vibrate the pad.
                    if (Vector2.Distance(minePoint, playerShip.Position) < 100)
                    {
                        rumblePad.RumblePad(CometGame.controllingPlayer, 500, .6f, .3f);
                    }
                    else
                    {
                        rumblePad.RumblePad(CometGame.controllingPlayer, 500, .4f, .1f);
                    }
                }
                else
                {
                    // right
                    if (Vector2.Distance(minePoint, playerShip.Position) < 100)
                    {
                        rumblePad.RumblePad(CometGame.controllingPlayer, 500, .3f, .6f);
                    }
                    else
                    {
                        rumblePad.RumblePad(CometGame.controllingPlayer, 500, .1f, .4f);
                    }
                }
                explosionParticleManager.AddParticles(minePoint);
                explosionTrailParticleManager.AddParticles(minePoint);
                smokeParticleManager.AddParticles(minePoint);
                audioManager.PlaySound(AudioManager.CometSoundEffects.Explosion);
            }

            // ship vortex collisions
            Vortex vort;
            vort = vortexManager.CheckForCollisions(playerShip.ShipBounds);
            if (vort != null)
            {
                // HitVortex returns an amount whose meaning depends on the mode: points in Casual,
                // nothing shown in Survival, and seconds in TimeAttack and Countdown.
                points = scoreKeeper.HitVortex();

                // different message depending on game state.
                switch (TheGameMode)
                {
                    case GameMode.Casual:
                        strPoints = String.Format("VORTEX BONUS!\n" + String.Format("+ {0}", points.ToString("#,0")));
                        
                        break;
                        
                    case GameMode.Survival:
                        strPoints = "EXTRA LIFE!";
                        audioManager.PlaySound(AudioManager.CometSoundEffects.ExtraLife);
                        break;

                    default:
                        strPoints = "TIME BONUS!\n" + points.ToString() + " SECONDS";
                        audioManager.PlaySound(AudioManager.CometSoundEffects.ExtraTime);
                        break;
                }
                ScoreBlip scoreBlip = new ScoreBlip(Game, this, CometGame.CometCoolTextColor, vort.Position, strPoints,
                    ScoreBlip.BlipSize.Small);
                Components.Add(scoreBlip);
                blipList.Add(scoreBlip);
                // Disabling the vortex stops it being collected again.
                vort.Enabled = false;
            }

            BonusZone bonus;
            // ship bonus zone collision code.
            bonus = bonusManager.CheckForCollisions(playerShip.ShipBounds);
            if (bonus != null)
            {
                // Collecting a zone hands its multiplier to ScoreKeeper and disables the zone so
                // it cannot be hit again.
                scoreKeeper.HitBonusZone(bonus.Multiplier);
                strPoints = "MULTIPLIER\nx" + bonus.Multiplier.ToString();
                ScoreBlip scoreBlip = new ScoreBlip(Game, this, CometGame.CometCoolTextColor, bonus.Position, strPoints,
                    ScoreBlip.BlipSize.Small);
                Components.Add(scoreBlip);
                blipList.Add(scoreBlip);
                cometExpParticleManager.AddColoredParticles(bonus.Position, Color.White);
                bonus.Enabled = false;
                audioManager.PlaySound(AudioManager.CometSoundEffects.MultiplierVocal);
            }
        }

        /// <summary>
        /// Explodes the ship with particles and a 750-length strong rumble, lets ScoreKeeper apply
        /// the penalty, and shows a mode-specific message: a lost life in Survival, minus 10
        /// seconds in TimeAttack and Countdown, nothing in Casual. It then clears the mega bonus
        /// copy and starts the death pause.
        /// </summary>
        public void HandlePlayerDeath(Mine m)
        {
            playerShip.ExplodeShip();
            explosionParticleManager.AddParticles(playerShip.Position);
            explosionTrailParticleManager.AddParticles(playerShip.Position);
            smokeParticleManager.AddParticles(playerShip.Position);
            
            rumblePad.RumblePad(CometGame.controllingPlayer, 750, .7f, .7f);
            

            scoreKeeper.HandlePlayerDeath(m);
            hudButtons.TheHudButtonState = HudButtons.HUDButtonState.Off;
            if (TheGameMode == GameMode.Survival)
            {
                ScoreBlip nextLifeBlip = new ScoreBlip(Game, this, CometGame.CometFadedCoolTextColor, new Vector2(540f, 300f),
                    "LIFE\nLOST", ScoreBlip.BlipSize.Large);
                blipList.Add(nextLifeBlip);
                Components.Add(nextLifeBlip);
            }
            else
            {
                if (TheGameMode != GameMode.Casual)
                {
                    ScoreBlip nextLifeBlip = new ScoreBlip(Game, this, CometGame.CometFadedCoolTextColor, new Vector2(540f, 300f),
                        "      -10\nSECONDS", ScoreBlip.BlipSize.Large);
                    blipList.Add(nextLifeBlip);
                    Components.Add(nextLifeBlip);
                }
            }
            // Clearing the local mega bonus flag means the next activation after the respawn shows
            // its blip and counts again.
            megabonusActive = false;
            deathPause = true;
        }

        /// <summary>
        /// Ends the death pause by reinitialising the entity managers, spawn points, ship and
        /// layers. ScoreKeeper, the particle managers, the stars and the blips are left alone, so
        /// score, lives and running effects carry over.
        /// </summary>
        public void ResetFromDeath(PlayerIndex thePlayer)
        {
            

            deathPause = false;

            mineManager.Initialize();
            cometManager.Initialize();
            bonusManager.Initialize();
            vortexManager.Initialize();
            playerShip.Initialize();
            cometSpawn.Initialize();
            mineSpawnRight.Initialize();
            mineSpawnLeft.Initialize();
            // Sets comet labels again after the comet manager has been reinitialised, if the run
            // asked for them.
            if (showLabels == true)
                cometManager.ShowLabels = true;

            for (int i = 0; i < layers.Count(); i++)
                layers[i].Initialize();

            // Stops any rumble still running from the death.
            rumblePad.Stop(CometGame.controllingPlayer);
        }

        private bool ShipCrashed()
        {
            if (playerShip.ShipBounds.Bottom > GroundLevel())
                return true;
            else
                return false;
        }

        #endregion Methods 

        #region Draw Methods

        /// <summary>
        /// Paints in layered passes. Background layers use the ship position, stars and particles
        /// use additive blending, then blips, entities, HUD and score are drawn normally, and last
        /// comes the full-screen overlay for the current state.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // static layers
            spriteBatch.Begin();

            // Each layer receives the ship position, so layers can shift with the player's
            // movement.
            for (int i = 0; i < layers.Count(); i++)
                layers[i].Draw(spriteBatch, playerShip.Position);

            spriteBatch.End();
            // additively drawn layers
            spriteBatch.Begin(SpriteBlendMode.Additive);

            star1.Draw(gameTime, spriteBatch);
            star2.Draw(gameTime, spriteBatch);
            star3.Draw(gameTime, spriteBatch);
            cometExpParticleManager.Draw(gameTime, spriteBatch);
            vortexParticleManager.Draw(gameTime, spriteBatch);
            smokeParticleManager.Draw(gameTime, spriteBatch);
            explosionParticleManager.Draw(gameTime, spriteBatch);
            cometTrailParticleManager.Draw(gameTime, spriteBatch);
            bonusParticleManager.Draw(gameTime, spriteBatch);
            explosionTrailParticleManager.Draw(gameTime, spriteBatch);

            spriteBatch.End();
            // Blips and entities are drawn alpha-blended, after the particles, so they sit on top
            // of the glow effects.
            spriteBatch.Begin();
            // Draw blips.
            foreach (ScoreBlip blip in blipList)
                blip.Draw(gameTime, spriteBatch);

            // Draw comets
            vortexManager.Draw(gameTime, spriteBatch);
            cometManager.Draw(gameTime, spriteBatch);
            mineManager.Draw(gameTime, spriteBatch);
            bonusManager.Draw(gameTime, spriteBatch);
            playerShip.Draw(gameTime, spriteBatch);
            // Game over darkens the field with the fade layer and shows its control line. Starting
            // shows the start control line instead of the HUD buttons, and every other state shows
            // the HUD buttons.
            if (TheGameState == GameState.GameOver)
            {
                spriteBatch.Draw(fadeLayer, Vector2.Zero, Color.White);
                spriteBatch.Draw(endControlOverlay, Vector2.Zero, Color.White);
            }
            else
            {
                if (TheGameState == GameState.Starting)
                {
                    spriteBatch.Draw(startControlOverlay, Vector2.Zero, Color.White);
                }
                else
                    hudButtons.Draw(gameTime, spriteBatch);
            }

            // The score is drawn after the fade layer so it stays readable at game over.
            scoreKeeper.Draw(gameTime, spriteBatch);
                
            spriteBatch.End();

            switch (TheGameState)
            {
                case GameState.GameOver:
                    spriteBatch.Begin();
                    // Draw the gameover overlay.
                    spriteBatch.Draw(gameOverTexture, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;

                case GameState.Playing:
                    
                    break;

                case GameState.ControlReminder:
                    spriteBatch.Begin();
                    // The control reminder covers the whole frame above the field.
                    spriteBatch.Draw(controlReminder, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;

                case GameState.Starting:
                    spriteBatch.Begin();
                    // The countdown look is built in three passes: the sepia message, then the
                    // current grain frame added at 40% alpha, then the sepia fade at the
                    // flickering fadeAlpha.
                    spriteBatch.Draw(sepiaStartMessage, Vector2.Zero, Color.White);

                    spriteBatch.End();

                    spriteBatch.Begin(SpriteBlendMode.Additive);
                    spriteBatch.Draw(grainLayers[grainFrame], Vector2.Zero, new Color(Color.White, .4f));

                    spriteBatch.End();

                    spriteBatch.Begin();

                    spriteBatch.Draw(sepiaFadeLayer, Vector2.Zero, new Color(Color.White,fadeAlpha));

                    spriteBatch.End();
                    break;
            }
        }

        #endregion Draw Methods

        #region Misc

        #region Accessors

        /// <summary>
        /// Fixed ground height as a screen y coordinate; ShipCrashed compares the ship's lower edge
        /// against it.
        /// </summary>
        public float GroundLevel()
        {
            return 620;
        }

        #endregion Accessors
        #endregion Misc
    }
}
