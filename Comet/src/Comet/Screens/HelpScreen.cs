/*
 * Shows a paged help screen. The constructor loads a background, two overlays and six page images
 * through a ContentManager of its own. Show resets the page to the first one. Draw layers the
 * background, the current page and then both overlays. The public helpPage field selects the page,
 * and values outside 1 to 6 draw only the background and the overlays.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Comet.Core;
namespace Comet.Screens
{
    public class HelpScreen : GameScreen
    {
        Texture2D helpPageOne, helpPageTwo, helpPageThree, helpPageFour, helpPageFive, helpPageSix;
        Texture2D texture = null;
        Texture2D controlOverlay, helpTypeOverlay;
        /// <summary>
        /// A separate manager rooted at "Content", so these assets are held by this screen rather
        /// than the game's shared manager.
        /// </summary>
        ContentManager content = null;
        Vector2 helpPagePosition;
        /// <summary>
        /// Public so code outside this class can change the displayed page; it is reset to 1 on
        /// every Show.
        /// </summary>
        public int helpPage = 1;
        public HelpScreen(Game game, IServiceProvider serviceProvider)
            : base(game)
        {
            content = new ContentManager(serviceProvider, "Content");
            texture = content.Load<Texture2D>("Graphics/Backgrounds/HelpScreenBackground");
            controlOverlay = content.Load<Texture2D>("Graphics/Overlays/Control_Line_Help");
            helpTypeOverlay = content.Load<Texture2D>("Graphics/Overlays/HelpScreenType");
            helpPageOne = content.Load<Texture2D>("Graphics/HelpScreens/Help_Page_One");
            helpPageTwo = content.Load<Texture2D>("Graphics/HelpScreens/Help_Page_Two");
            helpPageFour = content.Load<Texture2D>("Graphics/HelpScreens/Help_Page_Four");
            helpPageFive = content.Load<Texture2D>("Graphics/HelpScreens/Help_Page_Five");
            helpPageSix = content.Load<Texture2D>("Graphics/HelpScreens/Help_Page_Six");
            helpPageThree = content.Load<Texture2D>("Graphics/HelpScreens/Help_Page_Three");
            // Pages are drawn at the top-left corner, aligned with the full-screen background and
            // overlays.
            helpPagePosition = Vector2.Zero;
        }
        public override void Show()
        {
            helpPage = 1;
            base.Show();
        }
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draw opens and closes its own batch, so the caller must not already have one begun.
            spriteBatch.Begin();
            spriteBatch.Draw(texture, Vector2.Zero, Color.White);
            // Values outside 1 to 6 match no case and skip the page image.
            switch (helpPage)
            {
                case 1:
                    spriteBatch.Draw(helpPageOne, helpPagePosition, Color.White);
                    break;
                case 2:
                    spriteBatch.Draw(helpPageTwo, helpPagePosition, Color.White);
                    break;
                case 3:
                    spriteBatch.Draw(helpPageThree, helpPagePosition, Color.White);
                    break;
                case 4:
                    spriteBatch.Draw(helpPageFour, helpPagePosition, Color.White);
                    break;
                case 5:
                    spriteBatch.Draw(helpPageFive, helpPagePosition, Color.White);
                    break;
                case 6:
                    spriteBatch.Draw(helpPageSix, helpPagePosition, Color.White);
                    break;
            }

            // The overlays come last so the control line and title sit above every page.
            spriteBatch.Draw(controlOverlay, Vector2.Zero, Color.White);
            spriteBatch.Draw(helpTypeOverlay, Vector2.Zero, Color.White);
            spriteBatch.End();
        }
    }
}
