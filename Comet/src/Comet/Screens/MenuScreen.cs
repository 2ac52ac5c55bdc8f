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
using Comet.Core;
using Comet.Entities;

namespace Comet.Screens
{
    /// <summary>
    /// This class manages the main menu along with its play, options and exit menus,
    /// from which the player can start a game and adjust gameplay and audio settings.
    /// </summary>
    public class MenuScreen : GameScreen
    {
        /// <summary>
        /// These are the main menu user interface components.
        /// </summary>
        protected TextMenuComponent mainMenu;
        protected TextMenuComponent playMenu;
        protected TextMenuComponent exitMenu;
        protected OptionsMenuComponent optionsMenu;

        #region TEXTURES, CONTENT, & FONT DECLARATIONS

        /// <summary>
        /// Textures and content managers needed for this class.
        /// </summary>
        private Texture2D backTexture;
        private Texture2D frontTexture;
        private Texture2D titleOverlay;
        private Texture2D fadeTexture;
        private Texture2D controlOverlay;
        private Texture2D trialControlOverlay;
        public new ContentManager content;
        /// <summary>
        /// These fonts are used for the different menu items.
        /// </summary>
        private SpriteFont menuFont;
        private SpriteFont menuItalic;
        private SpriteFont footnoteFont;

        /// <summary>
        /// This is the position to draw the footnote text at.
        /// </summary>
        private Vector2 footnotePosition;

        /// <summary>
        /// These are the strings to be used for the footnote.
        /// </summary>
        private string footnoteText;

        #endregion

        #region BACKGROUND COMET DATA

        /// <summary>
        /// A reference to the game class.
        /// </summary>
        private CometGame game;

        /// <summary>
        /// This is a reference to the hawker shown on the menu screen.
        /// </summary>
        private Hawker hawker;

        /// <summary>
        /// This list holds any comets that drift past behind the main menu screen.
        /// </summary>
        private List<BackgroundComet> cometList;

        /// <summary>
        /// This is the amount of time to wait before spawning a new background comet.
        /// </summary>
        private float cometSpawnTime = 0;

        /// <summary>
        /// This variable holds the amount of milliseconds since the last comet spawned.
        /// </summary>
        private float cometCounter = 0;

        /// <summary>
        /// These are the bounding constants for comet spawn times (in milliseconds).
        /// </summary>
        private const float cometSpawnMin = 1000;
        private const float cometSpawnMax = 2500;

        #endregion

        /// <summary>
        /// The constructor for the MenuScreen class.
        /// </summary>
        /// <param name="game">A reference to the game object.</param>
        /// <param name="serviceProvider">A reference to the service provider.</param>
        public MenuScreen(Game game, IServiceProvider serviceProvider) :
            base(game)
        {
            // This cast throws if the game is not a CometGame.
            this.game = (CometGame)game;
            content = new ContentManager(serviceProvider, "Content");

            // Load the textures we need to draw.
            backTexture = content.Load<Texture2D>("Graphics/Backgrounds/TitleScreenBackground");
            frontTexture = content.Load<Texture2D>("Graphics/Backgrounds/TitleScreenForeground");
            fadeTexture = content.Load<Texture2D>("Graphics/Backgrounds/Fade_Layer");
            controlOverlay = content.Load<Texture2D>("Graphics/Overlays/Control_Line_Main_Menu");
            trialControlOverlay = content.Load<Texture2D>("Graphics/Overlays/Control_Line_Main_Menu_Trial");
            titleOverlay = content.Load<Texture2D>("Graphics/Overlays/TitleScreenType");

            // Load the menu fonts.
            menuFont = content.Load<SpriteFont>("Fonts/MenuFont");
            menuItalic = content.Load<SpriteFont>("Fonts/MenuItalic");
            footnoteFont = content.Load<SpriteFont>("Fonts/FootnoteFont");

            // Create the main menu text strings.
            string[] menuStrings =
                {   "PLAY!",
                    "OPTIONS!",
                    "HELP!",
                    "HEROES!",
                    "CREDITS!",
                    "QUIT!", };

            // Create the main menu from these values.
            mainMenu = new TextMenuComponent(game, menuFont, menuItalic);
            mainMenu.SetMenuItems(menuStrings);
            // The play and options menus reuse this position, so moving it moves them too.
            mainMenu.Position = new Vector2(130, 370);
            Components.Add(mainMenu);

            // Next, create the play menu from its values.
            string[] menuStrings2 =
            {
                "TIME ATTACK",
                "COUNTDOWN",
                "SURVIVAL",
                "CASUAL",
                "BACK TO MENU",
            };
            playMenu = new TextMenuComponent(game, menuFont, menuItalic);
            playMenu.SetMenuItems(menuStrings2);
            playMenu.Position = mainMenu.Position;
            Components.Add(playMenu);

            // Next, the options menu.
            string[] menuStrings3 =
            {
                    "COMET LABELS",
                    "CONTROL REMINDER",
                    "DIFFICULTY",
                    "MUSIC VOLUME",
                    "EFFECTS VOLUME",
                    "SAVE AND EXIT"
            };
            optionsMenu = new OptionsMenuComponent(game, menuFont, menuItalic);
            optionsMenu.SetMenuItems(menuStrings3);
            optionsMenu.Position = mainMenu.Position;
            Components.Add(optionsMenu);

            // Last, the exit menu.
            string[] menuStrings4 =
            {
                    "EXIT THE GAME",
                    "RETURN TO THE MENU",
            };
            exitMenu = new TextMenuComponent(game, menuFont, menuItalic);
            exitMenu.SetMenuItems(menuStrings4);
            // The exit menu is centred on a 1280x720 screen.
            exitMenu.Position = new Vector2((1280 - exitMenu.Width) / 2,
                (720 - exitMenu.Height) / 2);
            Components.Add(exitMenu);

            // Set up the footnote text.
            footnotePosition = new Vector2(130, 600);
            // The text stays empty until the first Update sets it.
            footnoteText = "";

            // Set up the background comet list.
            cometList = new List<BackgroundComet>();

            // Set up the hawker.
            hawker = new Hawker(game,new Vector2(950,200),menuFont,CometGame.CometTextColor);
            // The hawker is added to Components but is also initialized and drawn by hand in this
            // screen.
            Components.Add(hawker);
        }


        /// <summary>
        /// This function initializes the values for the menu screen.
        /// </summary>
        public override void Initialize()
        {
            // Clearing the list drops any background comets left from an earlier visit.
            hawker.Initialize();
            cometList.Clear();

            base.Initialize();
        }


        #region PUBLIC ACCESSOR FUNCTIONS

        /// <summary>
        /// This property returns the currently selected index for the active menu.
        /// </summary>
        public int SelectedMenuIndex
        {
            get
            {
                if (mainMenu.Visible)
                {
                    // The indices form one flat range for the footnote switch. Main is 0-5,
                    // options 6-11, play 12-16 and exit 17-18. The offsets must change if the item
                    // counts change.
                    return mainMenu.SelectedIndex;
                }
                else if (optionsMenu.Visible)
                {
                    return optionsMenu.SelectedIndex + 6;
                }
                else if (playMenu.Visible)
                {
                    return playMenu.SelectedIndex + 12;
                }
                else
                {
                    // When no menu is visible, this falls through to the exit menu.
                    return exitMenu.SelectedIndex + 17;
                }
            }
        }


        /// <summary>
        /// This function returns the state of whether or not to display the comet labels
        /// in the options menu.
        /// </summary>
        public bool ShowLabels
        {
            get { return optionsMenu.ShowLabels; }
            set { optionsMenu.ShowLabels = value; }
        }

        /// <summary>
        /// This functions returns the volume of the background music in the options menu.
        /// </summary>
        public int MusicVolume
        {
            get { return optionsMenu.MusicVolume; }
            set { optionsMenu.MusicVolume = value; }
        }

        /// <summary>
        /// This function returns the effects volume in the options menu.
        /// </summary>
        public int EffectsVolume
        {
            get { return optionsMenu.EffectsVolume; }
            set { optionsMenu.EffectsVolume = value; }
        }


        /// <summary>
        /// This value holds the difficulty of the game as set in the options menu.
        /// </summary>
        public CometGame.GameDifficulty GameDifficulty
        {
            get { return optionsMenu.GameDifficulty; }
            set { optionsMenu.GameDifficulty = value; }
        }


        /// <summary>
        /// This value holds whether or not the control grid will be shown at the
        /// beginning of the game screen.
        /// </summary>
        public bool ShowControlReminder
        {
            get { return optionsMenu.ShowControlReminder; }
            set { optionsMenu.ShowControlReminder = value; }
        }


        #endregion

        /// <summary>
        /// Overrides the default update function to update the footnote text and
        /// the background comets.
        /// </summary>
        /// <param name="gameTime">The current game time.</param>
        public override void Update(GameTime gameTime)
        {
            #region UPDATE THE FOOTNOTE TEXT
            // A value outside 0-18 leaves the previous text in place.
            switch (SelectedMenuIndex)
            {
                // play menu.
                case 0:
                    footnoteText = "SELECT A GAME MODE AND START A NEW GAME";
                    break;

                // options menu.
                case 1:
                    footnoteText = "SET OPTIONS FOR DIFFICULTY, SOUND, & ACCESSIBILITY";
                    break;

                // how to play.
                case 2:
                    footnoteText = "LEARN HOW TO PLAY";
                    break;

                // high scores.
                case 3:
                    footnoteText = "VISIT THE HALL OF INTERPLANETARY HEROES";
                    break;

                // credits.
                case 4:
                    footnoteText = "WHO IS RESPONSIBLE FOR THIS?";
                    break;

                // exit the game.
                case 5:
                    footnoteText = "EXIT TO THE DASHBOARD";
                    break;

                // comet labels.
                case 6:
                    footnoteText = "LABEL COMETS WITH A, B, X & Y FOR EASY IDENTIFICATION";
                    break;

                // control reminder page.
                case 7:
                    footnoteText = "SHOW THE PRE-GAME CONTROL REMINDER SCREEN";
                    break;

                // difficulty.
                case 8:
                    // For any other difficulty value, the text from the previous frame stays.
                    if (optionsMenu.GameDifficulty == CometGame.GameDifficulty.Easy)
                        footnoteText = "EASY DIFFICULTY: PLAY LEVELS 0-6 ONLY";
                    else if (optionsMenu.GameDifficulty == CometGame.GameDifficulty.Normal)
                        footnoteText = "NORMAL DIFFICULTY: START ON LEVEL 0, NORMAL RULES";
                    else if (optionsMenu.GameDifficulty == CometGame.GameDifficulty.Hard)
                        footnoteText = "HARD DIFFICULTY: START ON LEVEL 6, DOUBLE POINTS";
                    break;

                // music volume.
                case 9:
                    footnoteText = "CHANGE THE BACKGROUND MUSIC VOLUME";
                    break;

                // sound effects.
                case 10:
                    footnoteText = "CHANGE THE SOUND EFFECTS VOLUME";
                    break;

                // save options.
                case 11:
                    footnoteText = "SAVE SETTINGS AND RETURN TO THE MAIN MENU";
                    break;

                // begin normal game.
                case 12:
                    footnoteText = "PLAY TIME ATTACK (2 MINUTES, LEVEL UP EVERY 10 SECONDS)";
                    break;

                // begin countdown mode.
                case 13:
                    footnoteText = "PLAY COUNTDOWN (SMASH X COMETS IN X SECONDS TO LEVEL UP)";
                    break;

                // begin survival mode.
                case 14:
                    footnoteText = "PLAY SURVIVAL (NO TIMERS, 5 LIVES, TIME VORTEX GIVES EXTRA LIFE)";
                    break;

                // begin casual mode.
                case 15:
                    footnoteText = "PRACTICE WITH CASUAL MODE (NO TIMERS, NO LIVES, SCORES NOT SAVED)";
                    break;
                    
                // back to main menu.
                case 16:
                    footnoteText = "BACK TO THE MAIN MENU";
                    break;
                
                // return to dashboard.
                case 17:
                    footnoteText = "EXIT TO THE DASHBOARD";
                    break;

                // don't exit then.
                case 18:
                    footnoteText = "BACK TO THE MAIN MENU";
                    break;
            }

            #endregion

            #region UPDATE THE BACKGROUND COMETS

            // Spawning comes before the update loop, so a new comet is updated in the same frame
            // it is created.
            SpawnBackgroundComets(gameTime);

            // Update each comet, and remove it from the list
            // once it's left the scene.
            for (int i = 0; i < cometList.Count(); ++i)
            {
                cometList[i].Update(gameTime);

                // A comet is removed once its top edge is below the viewport.
                if (cometList[i].CometBounds.Top > GraphicsDevice.Viewport.Height)
                {
                    // Removing while moving forward skips the next comet for this frame.
                    cometList.Remove(cometList[i]);
                }
            }
            #endregion

            base.Update(gameTime);
        }


        #region BACKGROUND COMET SPAWNING METHODS

        /// <summary>
        /// This function spawns additional comets into the background on the title screen.
        /// </summary>
        /// <param name="gameTime">A reference to the game time object.</param>
        private void SpawnBackgroundComets(GameTime gameTime)
        {
            // Increase the comet counter by the amount of time elapsed
            // since the last time the game was updated.
            cometCounter += gameTime.ElapsedGameTime.Milliseconds;

            // When the time since last spawn reaches that of
            // cometSpawnTime, spawn a new comet.
            if (cometCounter > cometSpawnTime)
            {
                // Random starting position along the top of the game world.
                Vector2 cometPosition = new Vector2(CometGame.RandomBetween(-200, 400), -5);

                // Background comets share this screen's ContentManager.
                BackgroundComet bc = new BackgroundComet(game, content, cometPosition,true);
                
                // Initialize the background comet.
                bc.Initialize();
 
                // Add it to the list of comets to update and draw.
                cometList.Add(bc);

                // Reset the spawn time and counter.
                cometSpawnTime = CometGame.RandomBetween(cometSpawnMin, cometSpawnMax);
                // The first spawn happens on the first update, because cometSpawnTime starts at 0.
                cometCounter = 0;
            }
        }

        #endregion

        #region MENU DISPLAY METHODS

        public override void Show()
        {
            // Every other menu is hidden first, so only one is visible at a time.
            // SelectedMenuIndex and Draw both rely on this.
            exitMenu.Hide();
            optionsMenu.Hide();
            playMenu.Hide();
            mainMenu.Show();

            base.Show();
        }


        /// <summary>
        /// This function is called when the user selects the 'Options' menu item
        /// from the main menu.
        /// </summary>
        public void ShowOptions()
        {
            mainMenu.Hide();
            playMenu.Hide();
            exitMenu.Hide();
            optionsMenu.Show();
        }


        /// <summary>
        /// This function is called when the user selects the 'Play' menu item
        /// from the main menu.
        /// </summary>
        public void ShowPlayMenu()
        {
            mainMenu.Hide();
            optionsMenu.Hide();
            exitMenu.Hide();
            playMenu.Show();
        }


        /// <summary>
        /// This function is called when the player chooses to exit the game from the main menu.
        /// </summary>
        public void ShowExitMenu()
        {
            optionsMenu.Hide();
            playMenu.Hide();
            mainMenu.Hide();
            exitMenu.Show();
        }


        #endregion


        /// <summary>
        /// Overrides the default Draw method to draw the background, the background
        /// comets and each menu component individually.
        /// </summary>
        /// <param name="gameTime">The current game time.</param>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            // Draw the background.
            spriteBatch.Draw(backTexture, Vector2.Zero, Color.White);

            // Draw the background comets.
            for (int i = 0; i < cometList.Count(); ++i)
            {
                // Comets are drawn between the back and front layers, so they pass behind the
                // foreground.
                cometList[i].Draw(gameTime, spriteBatch);
            }

            // Draw the foreground and the main menu title.
            spriteBatch.Draw(frontTexture, Vector2.Zero, Color.White);
            spriteBatch.Draw(titleOverlay, Vector2.Zero, Color.White);

            // Finally, draw whichever menu is visible.
            hawker.Draw(gameTime, spriteBatch);

            // Only one menu is drawn, matching the one shown by the Show methods.
            if (mainMenu.Visible)
            {
                mainMenu.Draw(gameTime, spriteBatch);
            }
            else if (playMenu.Visible)
            {
                playMenu.Draw(gameTime, spriteBatch);
            }
            else if (optionsMenu.Visible)
            {
                optionsMenu.Draw(gameTime, spriteBatch);
            }
            else if (exitMenu.Visible)
            {
                // The fade layer dims the scene behind the exit menu only.
                spriteBatch.Draw(fadeTexture, Vector2.Zero, Color.White);
                exitMenu.Draw(gameTime, spriteBatch);
            }

            // If we're in trial mode, show the truncated control overlay that
            // does not show the title screen control line.
            if (Guide.IsTrialMode)
            {
                // Trial mode uses its own control line image.
                spriteBatch.Draw(trialControlOverlay, Vector2.Zero, Color.White);
            }
            else
            {
                spriteBatch.Draw(controlOverlay, Vector2.Zero, Color.White);
            }
            // The footnote is drawn last, so it sits above every overlay.
            spriteBatch.DrawString(footnoteFont, footnoteText, footnotePosition,
                CometGame.CometFootnoteColor);
            spriteBatch.End();
        }
    }
}
