using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Comet.Core;
using Microsoft.Xna.Framework.Content;
using System;
using Comet.Entities;

namespace Comet.Screens
{
    /// <summary>
    /// Pause screen to puase the game.
    /// </summary>
    public class PauseScreen : GameScreen
    {
        // the menu
        protected TextMenuComponent pauseMenu;

        Texture2D texture;
        Texture2D controlOverlay, fadeTexture, pauseOverlay;
        ContentManager content;
        SpriteFont menuFont;
        ScoreKeeper scoreKeeper;
        HudButtons hudButtons;
        // constructor passes game to components.
        public PauseScreen(Game game, IServiceProvider serviceProvider, ScoreKeeper scoreKeeper, HudButtons hudButtons)
            : base(game)
        {
            // load graphics
            content = new ContentManager(serviceProvider, "Content");
            // Each content path must match an asset in the Content project, or Load throws here
            // when the screen is built.
            texture = content.Load<Texture2D>("Graphics/Backgrounds/Play_Background");
            controlOverlay = content.Load<Texture2D>("Graphics/Overlays/Control_Line_Main_Menu");
            fadeTexture = content.Load<Texture2D>("Graphics/Backgrounds/Fade_Layer");
            pauseOverlay = content.Load<Texture2D>("Graphics/Overlays/MainGameScreenOverlaysGamePaused");
            menuFont = content.Load<SpriteFont>("Fonts/MenuFont");
            this.scoreKeeper = scoreKeeper;
            this.hudButtons = hudButtons;

            // Create and position the menu.
            string[] menuItems = { "RESUME", "RESTART", "QUIT TO MENU" };
            // The same font is passed twice, so selected and unselected items look the same apart
            // from what the menu does on its own.
            pauseMenu = new TextMenuComponent(game, menuFont, menuFont);
            // Position is in screen pixels for the menu's top-left.
            pauseMenu.Position = new Vector2(340, 460);
            pauseMenu.SetMenuItems(menuItems);
            // Added to the child list so the base Update handles its input. Drawing is done by
            // hand in Draw below, not through the base Draw.
            components.Add(pauseMenu);

        }

        /// <summary>
        /// load to initialize.
        /// </summary>
        public override void Initialize()
        {


            base.Initialize();
        }

        /// <summary>
        /// select menu options.
        /// </summary>
        public int SelectedMenuIndex { get { return pauseMenu.SelectedIndex; } }

        /// <summary>
        /// update just calls base.
        /// </summary>
        /// <param name="gameTime">timing</param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
        /// <summary>
        /// shows menu.
        /// </summary>
        public override void Show()
        {
            pauseMenu.Show();
            base.Show();
        }
        /// <summary>
        /// draw the screen.
        /// </summary>
        /// <param name="gameTime">game time</param>
        /// <param name="spriteBatch">sprite functionality</param>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {


            spriteBatch.Begin();
            // Draw order sets the layers: background, score and HUD, then the fade layer dimming
            // them, then the pause and control overlays, with the menu on top.
            spriteBatch.Draw(texture, Vector2.Zero, Color.White);

            // show the score...
            scoreKeeper.Draw(gameTime,spriteBatch);
            hudButtons.Draw(gameTime, spriteBatch);

            //draw other overlay details
            spriteBatch.Draw(fadeTexture, Vector2.Zero, Color.White);
            spriteBatch.Draw(pauseOverlay, Vector2.Zero, Color.White);
            spriteBatch.Draw(controlOverlay, Vector2.Zero, Color.White);

            // show the options
            pauseMenu.Draw(gameTime, spriteBatch);
            

            // This override never calls the base Draw, so the child list is not drawn a second
            // time.
            spriteBatch.End();
        }
    }
}
