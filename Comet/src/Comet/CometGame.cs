using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Comet.Screens;
using Comet.Core;



namespace Comet
{
    #region Game Enums

    #endregion

    #region Struct: CometGame


    /// <summary>
    /// This is the main type for your game
    /// "And there is so little remaining to be discovered: for although many be tempted to think they know our galaxy's farthest reaches, at the Vortex we have explored so little beyond our mining colonies. Space is so vast that we have hardly scratched that darkest canvas, that brightest see of shadows, that wide open realm of nightmares. Yet somewhere, heretofore untraveled, they wait for us, and no-one knows more of that than I."
    /// -Judrez, Leader of the Vortex Colony
    /// 
    /// THOUGHTS ON CODING: "...the principle was everywhere the same: The value of the average was determined not by weight, but by the number of units going to make it up"
    /// -F.W. Taussig, "Principles of Economics"
    /// </summary>
    public class CometGame : Microsoft.Xna.Framework.Game
    {
        #region Enums

        /// <summary>
        /// These are used for Game Options.
        /// </summary>
        public enum GameDifficulty
        {
            Easy,
            Normal,
            Hard,
        };


        /// <summary>
        /// These codes determine what should be happening.
        /// </summary>
        public enum GameMasterState
        {
            StartUp,
            Running,
            Save,
            Load,
        };


        #endregion


        #region Constants

        //The target framerate of the game in frames per second.
        private const int TargetFrameRate = 60;
        //The width (in pixels) of the back buffer, i.e. the width of the visible region
        private const int BackBufferWidth = 1280;
        //The height (in pixels) of the back buffer, i.e. the height of the visible region
        private const int BackBufferHeight = 720;




        #endregion


        #region Structs

        [Serializable]
        public struct HighScore
        {
            public string GamerName;
            public string GameMode;
            public float Score;
            public int TimeInSeconds;
        }

        [Serializable]
        public struct OptionsFile
        {
            public bool ShowLabels;
            public CometGame.GameDifficulty GameDifficulty;
            public int MusicVolume;
            public int EffectsVolume;
            public bool ShowControlReminder;
        }

        /// <summary>
        /// This is my implementation of achievements.
        /// </summary>
        [Serializable]
        public struct ServiceRecord
        {
            public string GamerName;
            public int GamesPlayed;
            public float TotalTime;
            public float BlueComets;
            public float RedComets;
            public float GreenComets;
            public float YellowComets;
            public float TotalPoints;
            public float TotalTimeAddedOn;
            public float VorticesCaught;
            public int HighestMultiplier;
            public int HighestLevel;
            public float MineDeaths;
            public float CrashDeaths;
            public float MegaBonuses;
            public int LongestColorStreak;
            //Rank Titling
            public bool Invincible;
            public bool ExcellentDriver;
            public bool KeepieUppie;
            //Nice Jobs
            public bool NotMine;
            public bool CometCatcher;
            //Ribbons
            public bool CCFirstClass;
            public bool CCMaster;
            public bool CCExtra;
            public bool FavoriteColor;
            public bool EqualOpp;
            //Clendations
            public bool Inconceivable;
            public bool DeepFreeze;
            public bool OwwwHot;
            public bool Yella;
            public bool PrimaryColors;
            public bool HGWells;
            //Golden Cards
            public bool TakeABreak;
            public bool Streaker;
            //Other Awards
            public bool ThirdGrade;
            public bool Underachiever;

        }

        #endregion


        #region Fields
        //The XNA is used to draw graphics to the visible area
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;

        //For sound playback
        private AudioManager audioManager;
        private DiskHelper diskHelper;

        private ActionScreen actionScreen;
        private MissionReportScreen missionReportScreen;
        private PauseScreen pauseScreen;
        private MenuScreen menuScreen;
        private LeaderboardScreen leaderboardScreen;
        private HelpScreen helpScreen;
        private IntroScreen introScreen;
        private SalesPitchScreen salesPitchScreen;
        private CreditsScreen creditsScreen;
        private GameScreen activeScreen;

        private GamePadState oldGamePadState;
        private Texture2D fadeTexture;

        public static GameMasterState theGameState;

        //THE GAME PROPER
        private ActionScreen.GameMode theGameMode = ActionScreen.GameMode.TimeAttack;
        private static Random random = new Random();

        public static OptionsFile CurrentOptions;
        public static List<HighScore> HighScoreList;
        public static ServiceRecord CurrentServiceRecord;

        //Some stuff for the fonts
        public static SpriteFont CometLargeBlipFont;
        public static SpriteFont CometSmallBlipFont;
        public static Color CometTextColor = new Color(Convert.ToByte(239), Convert.ToByte(202), Convert.ToByte(133));
        public static Color CometFootnoteColor = new Color(Convert.ToByte(243), Convert.ToByte(158), Convert.ToByte(42), Convert.ToByte(204));
        public static Color CometTextGlowColor = new Color(Convert.ToByte(243), Convert.ToByte(158), Convert.ToByte(42), Convert.ToByte(64));
        public static Color CometAltTextColor = new Color(Convert.ToByte(243), Convert.ToByte(158), Convert.ToByte(42));
        public static Color CometCoolTextColor = new Color(Convert.ToByte(49), Convert.ToByte(164), Convert.ToByte(223));
        public static Color CometFadedCoolTextColor = new Color(Convert.ToByte(155), Convert.ToByte(182), Convert.ToByte(243));

        //Player stuff
        public static PlayerIndex controllingPlayer = PlayerIndex.One;
        public static string GamerName = "Player One";
        public static bool CurrentGamerSignedIn = false;
        public static bool ControllingPlayerSelected = false;
        public static bool SaveBypass = false;

        //かわいいフォント
        private SpriteFont outputFont;
        #endregion


        #region Initialization
        /// <summary>
        /// The constructor is used to initialize the game options and components.
        /// </summary>
        public CometGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = BackBufferWidth;
            graphics.PreferredBackBufferHeight = BackBufferHeight;
            Content.RootDirectory = "Content";
            // 166666 ticks is 16.6666 ms, so the fixed step gives about 60 updates a second,
            // matching TargetFrameRate.
            this.TargetElapsedTime = TimeSpan.FromTicks(166666);

            this.Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);
            SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
        }

        void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            // Only a sign-out on the controlling player's pad returns the game to the intro. Other
            // pads can sign in or out without effect.
            if (e.Gamer.PlayerIndex == controllingPlayer)
            {
                Restart();
            }
        }
        void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            // A sign-in restarts only after a player has been chosen and the game is Running while
            // that player is recorded as not signed in, so the new profile's files get loaded.
            if (theGameState == GameMasterState.Running)
            {
                if (e.Gamer.PlayerIndex == controllingPlayer && !CurrentGamerSignedIn && ControllingPlayerSelected)
                {
                    Restart();
                }
            }
        }


        /// <summary>
        /// Called after the Game and GraphicsDevice are created, but before LoadContent.
        /// Reference page contains code for calling graphics resource APIs to use the graphics device.
        /// 
        /// This method is also used for all external initialization processes (such as the storage container) and to clear
        /// the default values set for the Game object.
        /// </summary>
        protected override void Initialize()
        {
            audioManager = new AudioManager(this);
            audioManager.Initialize();
            Components.Add(audioManager);
            Services.AddService(typeof(AudioManager), audioManager);

            // base.Initialize is called before the screens' Initialize calls below. The screen
            // fields are only assigned in LoadContent, which base.Initialize runs.
            base.Initialize();

            //Set the default gamer options
            CurrentOptions = default(OptionsFile);
            CurrentOptions.ShowLabels = false;
            CurrentOptions.GameDifficulty = GameDifficulty.Normal;
            CurrentOptions.MusicVolume = 10;
            CurrentOptions.EffectsVolume = 10;
             CurrentOptions.ShowControlReminder = true;

            diskHelper = new DiskHelper(this);

            //Initialize the game components
            actionScreen.Initialize();
            menuScreen.Initialize();
            pauseScreen.Initialize();
            missionReportScreen.Initialize();
            leaderboardScreen.Initialize();
            helpScreen.Initialize();
            introScreen.Initialize();
            salesPitchScreen.Initialize();
            creditsScreen.Initialize();


            theGameState = GameMasterState.StartUp;
            
        }


        #endregion


        #region Content
        /// <summary>
        /// Loading all game assets.  Content managers will load and cache everything in a single call, so you don't have to store any additional data in your game.
        /// </summary>
        protected override void LoadContent()
        {

            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            outputFont = Content.Load<SpriteFont>("Fonts/MenuFont");
            fadeTexture = Content.Load<Texture2D>("Graphics/Backgrounds/Fade_Layer");
            CometLargeBlipFont = this.Content.Load<SpriteFont>("Fonts/LargeBlipFont");
            CometSmallBlipFont = this.Content.Load<SpriteFont>("Fonts/SmallTextFont");
            introScreen = new IntroScreen(this, Services);
            Components.Add(introScreen);
            actionScreen = new ActionScreen(this, Services);
            Components.Add(actionScreen);
            missionReportScreen = new MissionReportScreen(this, Services, actionScreen.scoreKeeper);
            Components.Add(missionReportScreen);
            pauseScreen = new PauseScreen(this, Services, actionScreen.scoreKeeper, actionScreen.hudButtons);
            Components.Add(pauseScreen);
            menuScreen = new MenuScreen(this, Services);
            Components.Add(menuScreen);
            leaderboardScreen = new LeaderboardScreen(this, Services);
            Components.Add(leaderboardScreen);
            helpScreen = new HelpScreen(this, Services);
            Components.Add(helpScreen);
            salesPitchScreen = new SalesPitchScreen(this, Services);
            Components.Add(salesPitchScreen);
            creditsScreen = new CreditsScreen(this, Services);
            Components.Add(creditsScreen);
            
            activeScreen = introScreen;
            introScreen.Show();
            audioManager.PlayOrchestralHit();
        }




        #endregion


        #region Screen Handling

        public void ApplyOptions()
        {
            menuScreen.ShowLabels = CurrentOptions.ShowLabels;
            menuScreen.GameDifficulty = CurrentOptions.GameDifficulty;
            menuScreen.MusicVolume = CurrentOptions.MusicVolume;
            menuScreen.EffectsVolume = CurrentOptions.EffectsVolume;
            menuScreen.ShowControlReminder = CurrentOptions.ShowControlReminder;
            audioManager.SetMusicVolume(CurrentOptions.MusicVolume);
            audioManager.SetEffectsVolume(CurrentOptions.EffectsVolume);
        }

        private void StartUp()
        {
            // The name is taken from the gamertag when the controlling pad has a signed-in
            // profile. Otherwise a "Player" label with the pad index is used, and a warning box is
            // shown.
            if(SignedInGamer.SignedInGamers[controllingPlayer] != null)
            {
                GamerName = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[controllingPlayer].Gamertag.ToString();
                CurrentGamerSignedIn = true;
            }else{
                try
                {
                    string signedOutMessage = "You are not required to sign in to play Comet!, but your options and personal stats will not be saved.";
                    Guide.BeginShowMessageBox("Player Not Signed In", signedOutMessage, new[] { "OK" }, 0, MessageBoxIcon.Warning, null, null);
                }
                catch (GuideAlreadyVisibleException)
                {

                }

                GamerName = "Player " + controllingPlayer;
                
                CurrentGamerSignedIn = false;
            }
            
            
            diskHelper.SetPlayerToPrompt(controllingPlayer);
            // Temporary scores and records are always generated first, so that trial or
            // failed-load play still has lists to work with.
            diskHelper.GenerateTempHighScores();
            diskHelper.GenerateTempServiceRecord();
            // Full version and signed in: load scores, options and record. Full version and signed
            // out: load high scores only. Trial mode loads nothing and goes straight to Running.
            if(!Guide.IsTrialMode && CurrentGamerSignedIn){
                diskHelper.RequestLoadHighScoresFile();
                diskHelper.RequestLoadOptionsFile();
                diskHelper.RequestLoadRecordFile();
            }else{
                if (!Guide.IsTrialMode && !CurrentGamerSignedIn)
                {
                    diskHelper.RequestLoadHighScoresFile();
                }
                else
                {
                    theGameState = GameMasterState.Running;
                }
            }
        }

        private void Restart()
        {
            // This returns to StartUp so that only intro input is handled until a new controlling
            // player presses Start.
            theGameState = GameMasterState.StartUp;
            CurrentGamerSignedIn = false;
            controllingPlayer = PlayerIndex.One;
            ControllingPlayerSelected = false;
            SaveBypass = false;
            // Storage devices are reset so the next player is prompted again. The prompt is
            // pointed back at pad One until a new Start press picks a player.
            diskHelper.ResetDevices();
            diskHelper.SetPlayerToPrompt(PlayerIndex.One);
            audioManager.StopCurrentLoop();
            ShowScreen(introScreen);
            audioManager.PlayOrchestralHit();
            
        }
        
        /// <summary>
        /// This updates the game, not individual screens.
        /// </summary>
        /// <param name="gameTime"></param>

        protected override void Update(GameTime gameTime)
        {
            switch (theGameState)
            {
                case GameMasterState.StartUp:
                    // Allows the game to perform any initialization it needs to before starting to run.
                    HandleScreenInput();
                    base.Update(gameTime);
                    break;
                case GameMasterState.Running:
                    // While Running, nothing updates if the controlling pad is disconnected or no
                    // player has been chosen. Components are frozen until the pad reconnects.
                    if (GamePad.GetState(controllingPlayer).IsConnected && ControllingPlayerSelected)
                    {
                        // Allows the game to run logic such as updating the world, checking for collisions, gathering input, and playing audio
                        HandleScreenInput();
                        base.Update(gameTime);
                    }
                    else
                    {
                        //We need to pause the game until a controller is connected.
                    }
                    break;
                case GameMasterState.Load:
                    // While saving or loading, screen input is not handled. Only disk operations
                    // and components advance.
                    diskHelper.HandleDiskOperations(gameTime);
                    base.Update(gameTime);
                    break;
                case GameMasterState.Save:
                    diskHelper.HandleDiskOperations(gameTime);
                    base.Update(gameTime);
                    break;
            }
            
            
        }


        /// <summary>
        /// This allows us to handle input for packaged sections.
        /// </summary>
        /// 

        public void HandleScreenInput()
        {
            //If the current screen is the action screen...
            if (activeScreen == actionScreen)
            {
                HandleActionScreenInput();
            }
            if (activeScreen == pauseScreen)
            {
                HandlePauseScreenInput();
            }
            if (activeScreen == menuScreen)
            {
                HandleMenuScreenInput();
            }
            if (activeScreen == missionReportScreen)
            {
                HandleMissionReportScreenInput();
            }
            if (activeScreen == leaderboardScreen)
            {
                HandleLeaderboardScreenInput();
            }
            if (activeScreen == helpScreen)
            {
                HandleHelpScreenInput();
            }
            if (activeScreen == introScreen)
            {
                HandleIntroScreenInput();
            }
            if (activeScreen == salesPitchScreen)
            {
                HandleSalesPitchScreenInput();
            }
            if (activeScreen == creditsScreen)
            {
                HandleCreditsScreenInput();
            }
        }

        /// <summary>
        /// This is just used to properly check for a button pressed. 
        /// It handles the button edge detection for the A button.
        /// </summary>
        /// <returns></returns>
        private bool CheckContinue()
        {
            // A press counts on release, when the previous state was Pressed and the current one
            // is Released, not on the down edge.
            bool Output = false;
            GamePadState newGamePadState = GamePad.GetState(controllingPlayer);

            if (oldGamePadState.Buttons.A == ButtonState.Pressed && newGamePadState.Buttons.A == ButtonState.Released)
            {
                Output = true;
            }

            // This overwrites the shared previous state, so a second CheckContinue call in the
            // same frame compares against the new state and cannot see that release again.
            oldGamePadState = newGamePadState;

            return (Output);
        }

        /// <summary>
        /// This is the handler for the Intro Screen Input.
        /// </summary>
        private void HandleIntroScreenInput()
        {
            GamePadState gamePadState;
            bool ControllingPlayerFound = false;

            // The first pad, counting up from One, that holds Start becomes the controlling
            // player, so if two players press Start on the same frame the lower index wins.
            for (PlayerIndex PI = PlayerIndex.One; PI <= PlayerIndex.Four; ++PI)
            {
                gamePadState = GamePad.GetState(PI);

                if (gamePadState.Buttons.Start == ButtonState.Pressed)
                {
                    ControllingPlayerFound = true;
                    controllingPlayer = PI;
                    ControllingPlayerSelected = true;
                    break;
                }
            }
            if (ControllingPlayerFound)
            {
                // StartUp runs before the menu is shown, so GamerName and the load requests exist
                // when the menu appears.
                StartUp();
                ShowScreen(menuScreen);
                audioManager.StopCurrentLoop();
                audioManager.PlayOrchestralLoop();
            }

        }

        /// <summary>
        /// This is the handler for the Credits Screen Input.
        /// </summary>
        private void HandleCreditsScreenInput()
        {
            GamePadState newGamePadState = GamePad.GetState(controllingPlayer);

            //When "B" is pressed, we show the Menu Screen.
            if (oldGamePadState.Buttons.B == ButtonState.Pressed && newGamePadState.Buttons.B == ButtonState.Released)
            {
                audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                ShowScreen(menuScreen);
            }

            oldGamePadState = newGamePadState;
        }

        /// <summary>
        /// This is the handler for the Sales Pitch Screen Input.
        /// </summary>
        private void HandleSalesPitchScreenInput()
        {
            GamePadState newGamePadState = GamePad.GetState(controllingPlayer);

            //When "A" is pressed, we either exit or show the Menu Screen.
            if (oldGamePadState.Buttons.A == ButtonState.Pressed && newGamePadState.Buttons.A == ButtonState.Released)
            {
                if (salesPitchScreen.exitRequested)
                {
                    audioManager.StopCurrentLoop();
                    this.Exit();
                }
                else
                {
                    ShowScreen(menuScreen);
                    audioManager.StopCurrentLoop();
                    audioManager.PlayOrchestralLoop();
                }
            }

            if (oldGamePadState.Buttons.X == ButtonState.Pressed && newGamePadState.Buttons.X == ButtonState.Released)
            {
                
                // The marketplace opens only for a signed-in LIVE profile in trial mode. Any other
                // case shows the message box instead.
                if (Guide.IsTrialMode && CurrentGamerSignedIn && Gamer.SignedInGamers[controllingPlayer].IsSignedInToLive)
                {
                    try
                    {
                        Guide.ShowMarketplace(controllingPlayer);
                        audioManager.StopCurrentLoop();
                        audioManager.PlayOrchestralLoop();
                        ShowScreen(menuScreen);
                        // StartUp is run again after the marketplace, so if the game was bought,
                        // the files skipped in trial mode are requested.
                        StartUp();
                    }
                    catch(GuideAlreadyVisibleException exception)
                    {

                    }
                }
                else
                {
                    string errorMessage;
                    errorMessage = "You must be logged in to a LIVE-enabled profile to purchase the game.";
                    try
                    {
                        Guide.BeginShowMessageBox("Unable to Open Marketplace", errorMessage, new[] { "OK" }, 0, MessageBoxIcon.Warning, null, null);
                    }
                    catch (GuideAlreadyVisibleException exception)
                    {

                    }
                }
            }

            oldGamePadState = newGamePadState;
        }

        /// <summary>
        /// This is the handler for the Pause Screen Input.
        /// </summary>
        private void HandlePauseScreenInput()
        {
            
            GamePadState newGamePadState = GamePad.GetState(controllingPlayer);

            //When "B" is pressed, we switch back to the Action Screen.
            if (oldGamePadState.Buttons.B == ButtonState.Pressed && newGamePadState.Buttons.B == ButtonState.Released)
            {
                ShowScreen(actionScreen);
            }

            //When "A" is pressed, we act on the selected menu entry.
            if (CheckContinue())
            {
                switch (pauseScreen.SelectedMenuIndex)
                {
                    case 0:
                        //If we resume the game, we switch back to the Action Screen.
                        ShowScreen(actionScreen);
                        break;
                    case 1:
                        //If we restart the game, we start a new round of the current gamemode.
                        ShowScreen(actionScreen);
                        actionScreen.StartNewGame(CurrentOptions.ShowLabels, theGameMode);
                        break;
                    case 2:
                        //If we quit the game, we go to the Menu Screen.
                        ShowScreen(menuScreen);
                        audioManager.StopCurrentLoop();
                        audioManager.PlayOrchestralLoop();
                        break;
                }
            }

            oldGamePadState = newGamePadState;
        }

        /// <summary>
        /// This is the handler for the Help Screen Input.
        /// </summary>
        private void HandleHelpScreenInput()
        {
            GamePadState newGamePadState = GamePad.GetState(controllingPlayer);
            bool button_B = false;

            //When "B" is pressed, we go back to the Menu Screen.
            if (oldGamePadState.Buttons.B == ButtonState.Pressed && newGamePadState.Buttons.B == ButtonState.Released)
            {
                audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                ShowScreen(menuScreen);
            }

            // Despite its name, button_B holds the shoulder-button release here. Right takes
            // priority over left in the same frame.
            button_B = ((oldGamePadState.Buttons.RightShoulder == ButtonState.Pressed && newGamePadState.Buttons.RightShoulder == ButtonState.Released));

            if (button_B)
            {
                audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                // Help pages are kept within 1 to 6.
                if (helpScreen.helpPage < 6)
                {
                    helpScreen.helpPage += 1;
                }
            }
            else
            {
                button_B = ((oldGamePadState.Buttons.LeftShoulder == ButtonState.Pressed && newGamePadState.Buttons.LeftShoulder == ButtonState.Released));
                if (button_B)
                {
                    audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                    if (helpScreen.helpPage > 1)
                    {
                        helpScreen.helpPage -= 1;
                    }
                }

            }
            oldGamePadState = newGamePadState;
        }

        /// <summary>
        /// This is the handler for the Action Screen Input.
        /// </summary>
        private void HandleActionScreenInput()
        {
            //When the game is done...
            if (actionScreen.TheGameState == ActionScreen.GameState.MissionReport)
            {
                // Casual games produce no results or high scores. Only the other modes are scored
                // and saved.
                if(theGameMode != ActionScreen.GameMode.Casual)
                {
                    missionReportScreen.CalculateResults(theGameMode);
                    missionReportScreen.UpdateHighScores(theGameMode);

                    // Saves are skipped in trial mode or when SaveBypass is set. The record file
                    // needs a signed-in profile, and high scores do not.
                    if (!Guide.IsTrialMode && !SaveBypass)
                    {
                        //we need to save our high scores if it's not a casual game...
                        diskHelper.RequestSaveHighScoresFile();
                        if (CurrentGamerSignedIn)
                        {
                            //...and our service record for a new high score.
                            diskHelper.RequestSaveRecordFile();
                        }
                    }
                }

                //We always show the mission report at the end of an action game, because it's cute.
                ShowScreen(missionReportScreen);
                
            }

            //When the game is live...
            else if (actionScreen.TheGameState == ActionScreen.GameState.Playing)
            {
                //Check to see if we should go to the Pause Screen.
                GamePadState newGamePadState = GamePad.GetState(controllingPlayer);
                bool p;
                p = (newGamePadState.Buttons.Start == ButtonState.Pressed);
                // An open guide also pauses the game, so play does not continue behind the
                // overlay.
                p |= (Guide.IsVisible);
                if (p)
                {
                    // Rumble is stopped before pausing so the pad does not keep vibrating on the
                    // pause screen.
                    actionScreen.rumblePad.Stop(controllingPlayer);
                    ShowScreen(pauseScreen);
                    audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                }
                oldGamePadState = newGamePadState;
            }
        }

        /// <summary>
        /// This is the handler for the Menu Screen Input.
        /// </summary>
        private void HandleMenuScreenInput()
        {
            GamePadState newGamePadState = GamePad.GetState(controllingPlayer);
            bool button_B = false, button_X = false;
            button_B = (oldGamePadState.Buttons.B == ButtonState.Pressed && newGamePadState.Buttons.B == ButtonState.Released);
            button_X = (oldGamePadState.Buttons.X == ButtonState.Pressed && newGamePadState.Buttons.X == ButtonState.Released);

            String stateString;

            if (button_X)
            {
                if (Guide.IsTrialMode && CurrentGamerSignedIn && Gamer.SignedInGamers[controllingPlayer].IsSignedInToLive)
                {
                    try
                    {
                        Guide.ShowMarketplace(controllingPlayer);
                    }
                    catch (GuideAlreadyVisibleException exception)
                    {

                    }
                }
                else
                {
                    stateString = "You must be logged in to a LIVE-enabled profile to purchase the game.";
                    try
                    {
                        Guide.BeginShowMessageBox("Unable to Open Marketplace", stateString, new[] { "OK" }, 0, MessageBoxIcon.Warning, null, null);
                    }
                    catch (GuideAlreadyVisibleException exception)
                    {

                    }
                }
            }
            
            if (button_B)
            {
                // Indexes 6 to 10 are option entries. Backing out of them commits the menu's
                // values to CurrentOptions, saves them when allowed, and applies them.
                if (menuScreen.SelectedMenuIndex > 5 && menuScreen.SelectedMenuIndex < 11)
                {
                    CurrentOptions.MusicVolume = menuScreen.MusicVolume;
                    CurrentOptions.EffectsVolume = menuScreen.EffectsVolume;
                    CurrentOptions.ShowLabels = menuScreen.ShowLabels;
                    CurrentOptions.GameDifficulty = menuScreen.GameDifficulty;
                    CurrentOptions.ShowControlReminder = menuScreen.ShowControlReminder;
                    if (!Guide.IsTrialMode && CurrentGamerSignedIn && !SaveBypass)
                    {
                        diskHelper.RequestSaveOptionsFile();
                    }

                    ApplyOptions();
                }
                audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                ShowScreen(menuScreen);
            }

            //When "A" is pressed...
            if (CheckContinue())
            {
                //If it's selecting from the mainmenu, we open a new submenu...
                switch (menuScreen.SelectedMenuIndex)
                {
                    case 0:
                        //We want to show the Play Screen.
                        audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                        menuScreen.ShowPlayMenu();
                        break;
                    case 1:
                        //We want to show the Options Screen.
                        audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                        menuScreen.ShowOptions();
                        break;
                    case 2:
                        //We want to show the Help Screen.
                        audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                        ShowScreen(helpScreen);
                        break;
                    case 3:
                        //We want to show the Leaderboard Screen.
                        audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                        leaderboardScreen.CalculateServiceRecord();
                        ShowScreen(leaderboardScreen);
                        break;
                    case 4:
                        //We want to show the Credits Screen.
                        audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                        ShowScreen(creditsScreen);
                        break;
                    case 5:
                        //We want to confirm that we want to exit.
                        audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                        menuScreen.ShowExitMenu();
                        break;
                    // A press on an option entry does nothing here, and B or entry 11 commits the
                    // change.
                    case 6:
                        break;
                    case 7:
                        break;
                    case 8:
                        break;
                    case 9:
                        break;
                    case 10:
                        break;
                    case 11:
                        //This is an option that isn't part of a group, we're going back to the menu after containing all the options.
                        CurrentOptions.MusicVolume = menuScreen.MusicVolume;
                        CurrentOptions.EffectsVolume = menuScreen.EffectsVolume;
                        CurrentOptions.ShowLabels = menuScreen.ShowLabels;
                        CurrentOptions.GameDifficulty = menuScreen.GameDifficulty;
                        CurrentOptions.ShowControlReminder = menuScreen.ShowControlReminder;
                        ApplyOptions();
                        // Entry 11 applies the options before saving, the opposite order from the
                        // B path. The result is the same because neither step reads the other's
                        // output.
                        if (!Guide.IsTrialMode && CurrentGamerSignedIn && !SaveBypass)
                        {
                            diskHelper.RequestSaveOptionsFile();
                            
                        }
                       
                        menuScreen.Show();
                        break;
                    case 12:
                        //We want to start a Time Attack game.
                        audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                        ShowScreen(actionScreen);
                        actionScreen.StartNewGame(CurrentOptions.ShowLabels, ActionScreen.GameMode.TimeAttack);
                        theGameMode = ActionScreen.GameMode.TimeAttack;
                        break;
                    case 13:
                        //We want to start a Countdown game.
                        audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                        ShowScreen(actionScreen);
                        actionScreen.StartNewGame(CurrentOptions.ShowLabels, ActionScreen.GameMode.Countdown);
                        theGameMode = ActionScreen.GameMode.Countdown;
                        break;
                    case 14:
                        //We want to start a Survival game.
                        audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                        ShowScreen(actionScreen);
                        actionScreen.StartNewGame(CurrentOptions.ShowLabels, ActionScreen.GameMode.Survival);
                        theGameMode = ActionScreen.GameMode.Survival;
                        break;
                    case 15:
                        //We want to start a Casual game.
                        audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                        ShowScreen(actionScreen);
                        actionScreen.StartNewGame(CurrentOptions.ShowLabels, ActionScreen.GameMode.Casual);
                        theGameMode = ActionScreen.GameMode.Casual;
                        break;
                    case 16:
                        //This is an option that isn't part of a group, we're going back to the main menu.
                        audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                        menuScreen.Show();
                        break;
                    case 17:
                        audioManager.StopCurrentLoop();
                        // Exiting from the trial first shows the sales pitch with exitRequested
                        // set. A on that screen then ends the game.
                        if(Guide.IsTrialMode)
                        {
                            salesPitchScreen.exitRequested = true;
                            audioManager.StopCurrentLoop();
                            audioManager.PlaySalesPitch();
                            ShowScreen(salesPitchScreen);
                        }else{
                            this.Exit();    
                        }
                        
                        break;
                    case 18:
                        //This is an option that isn't part of a group, we're going back to "Play".
                        audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                        menuScreen.Show();
                        break;
                }
            }


            oldGamePadState = newGamePadState;
        }

        /// <summary>
        /// This is the handler for the Mission Report Screen Input.
        /// </summary>
        private void HandleMissionReportScreenInput()
        {
            GamePadState newGamePadState = GamePad.GetState(controllingPlayer);
            bool button_START = false;

            button_START = (oldGamePadState.Buttons.Start == ButtonState.Pressed && newGamePadState.Buttons.Start == ButtonState.Released);
            if (Guide.IsTrialMode)
            {
                // Start is tested first, and with short-circuiting CheckContinue is not called
                // when Start was released, so the previous state is not refreshed in that call.
                if(button_START || CheckContinue())
                {
                    //When "Start" or "A" is pressed, we show the Sales Pitch Screen.
                    salesPitchScreen.exitRequested = false;
                    ShowScreen(salesPitchScreen);
                    audioManager.StopCurrentLoop();
                    audioManager.PlaySalesPitch();
                }
            }else{
                if (button_START)
                {
                    //When "Start" is pressed, we go back to the Menu Screen.
                    audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                    ShowScreen(menuScreen);
                    audioManager.StopCurrentLoop();
                    audioManager.PlayOrchestralLoop();
                }
                // Outside trial mode, CheckContinue is called after the Start check and before
                // oldGamePadState is set again below.
                if (CheckContinue())
                {
                
                    //When "A" is pressed, we start a new round of the current gamemode.
                    audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                    ShowScreen(actionScreen);
                    actionScreen.StartNewGame(CurrentOptions.ShowLabels, theGameMode);
                }
            }
            oldGamePadState = newGamePadState;

            
        }

        /// <summary>
        /// This is the handler for the Leaderboard Screen Input.
        /// </summary>
        private void HandleLeaderboardScreenInput()
        {
            GamePadState glam = GamePad.GetState(controllingPlayer);
            bool button_B = (oldGamePadState.Buttons.B == ButtonState.Pressed && glam.Buttons.B == ButtonState.Released);
            bool button_RightShoulder = (oldGamePadState.Buttons.RightShoulder == ButtonState.Pressed && glam.Buttons.RightShoulder == ButtonState.Released);
            bool button_LeftShoulder = (oldGamePadState.Buttons.LeftShoulder == ButtonState.Pressed && glam.Buttons.LeftShoulder == ButtonState.Released);

            if (button_B)
            {
                //When "B" is pressed, we show the menu if we are in the highscores.
                //With the new mode, we can get back to this screen with other buttons.
                audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);
                // Leaving with B resets the view to HighScores, so the leaderboard opens on the
                // high scores next time.
                leaderboardScreen.TheLeaderboardMode = LeaderboardScreen.LeaderboardMode.HighScores;
                ShowScreen(menuScreen);
            }

            if (button_RightShoulder)
            {
                //When right shoulder is pressed, we show the achievements.
                audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);

                // Right shoulder steps the mode up and stops at Awards. Left shoulder steps down
                // and stops at HighScores. This relies on the enum values being ordered between
                // those two.
                if (leaderboardScreen.TheLeaderboardMode != LeaderboardScreen.LeaderboardMode.Awards)
                {
                    leaderboardScreen.TheLeaderboardMode++;
                }
            }
            else
            {
                if (button_LeftShoulder)
                {
                    //When left shoulder is pressed, we go back towards the high scores.
                    audioManager.PlaySound(AudioManager.CometSoundEffects.MenuBlip);

                    if (leaderboardScreen.TheLeaderboardMode != LeaderboardScreen.LeaderboardMode.HighScores)
                    {
                        leaderboardScreen.TheLeaderboardMode--;
                    }
                }
            }

            
            oldGamePadState = glam;
        }


        #endregion


        #region Draw


        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            
            // The active screen is drawn first so that the save or load overlay below lands on top
            // of it.
            activeScreen.Draw(gameTime, spriteBatch);

            if (theGameState == GameMasterState.Save)
            {
                String Output = "Saving... Do Not Turn Off Your Console";
                spriteBatch.Begin();
                spriteBatch.Draw(fadeTexture, Vector2.Zero, Color.White);
                // 640 is half of BackBufferWidth (1280), so the text is centred across the screen
                // at a height of 350.
                spriteBatch.DrawString(outputFont, Output, new Vector2(640 - (outputFont.MeasureString(Output).X / 2), 350), CometTextColor);
                spriteBatch.End();
            }
            else
            {
                if (theGameState == GameMasterState.Load)
                {
                    String Output = "Loading... Do Not Turn Off Your Console";
                    spriteBatch.Begin();
                    spriteBatch.Draw(fadeTexture, Vector2.Zero, Color.White);
                    spriteBatch.DrawString(outputFont, Output, new Vector2(640 - (outputFont.MeasureString(Output).X / 2), 350), CometTextColor);
                    spriteBatch.End();
                }
            }
            
        }


        #endregion


        #region Useful Methods

        /// <summary>
        /// This is used to make the game code more reusable and to turn off drawing on all non-active screens.
        /// </summary>
        /// <param name="screen"></param>
        private void ShowScreen(GameScreen screen)
        {
            // Taking the current pad state here means a button still held when the screen changes
            // reads as already pressed on the new screen, so its release there is not treated as a
            // fresh press.
            oldGamePadState = GamePad.GetState(controllingPlayer);
            activeScreen.Hide();
            activeScreen = screen;
            screen.Show();
            

        }

        /// <summary>
        /// Returns a random value from Min to Max.  The cast to float is because random choice isn't easy in XNA.
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static float RandomBetween(float min, float max)
        {
            // NextDouble is in [0, 1), so the result lies in [min, max). For example, min 2 and
            // max 5 with a draw of 0.5 gives 3.5.
            return min + (float)random.NextDouble() * (max - min);
        }

        /// 
        /// Returns a Vector2 based on an angle in radians.
        /// 
        public static Vector2 VectorFromAngle(float a)
        {
            // The angle is measured clockwise from straight up in screen space, where Y grows
            // downward. At 0 this gives (0, -1); at Pi/2 it gives (1, 0).
            return new Vector2((float)Math.Sin(a), -(float)Math.Cos(a));
        }

        public static float AngleFromAxis(Vector2 axis, Vector2 vector)
        {
            // The difference of two Atan2 results lies in (-2Pi, 2Pi), and the checks below fold
            // it into [-Pi, Pi]. For example, 3Pi/2 becomes -Pi/2.
            float angle = AbsoluteAngle(vector) - AbsoluteAngle(axis);

            if (angle > MathHelper.Pi)
                return angle - MathHelper.TwoPi;
            else if (angle < -MathHelper.Pi)
                return angle + MathHelper.TwoPi;
            else
                return angle;
        }

        public static float AbsoluteAngle(Vector2 a)
        {
            // Atan2 takes Y first and returns a value in [-Pi, Pi], measured from the positive X
            // axis.
            return (float)Math.Atan2(a.Y, a.X);
        }


        #endregion

    }
    #endregion

}
