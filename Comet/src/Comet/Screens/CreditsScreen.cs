/*
 * Loads a background and three overlay textures through a content manager of its own, then draws
 * all four at the screen origin inside a single sprite batch, background first so that the title,
 * control line and text overlays paint over it in that order.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Comet.Core;

namespace Comet.Screens
{
    /// <summary>
    /// This class shows the credit text to the player.
    /// </summary>
    public class CreditsScreen : GameScreen
    {
        /// <summary>
        /// The screen builds its own ContentManager rooted at "Content", so every texture below
        /// belongs to this manager rather than to a shared one.
        /// </summary>
        public CreditsScreen(Game game, IServiceProvider serviceProvider) :
            base(game)
        {
            // content manager for this class.
            content = new ContentManager(serviceProvider, "Content");

            // Load the textures we need to draw.
            texture = content.Load<Texture2D>("Graphics/Backgrounds/CreditsScreenBackground");
            titleOverlay = content.Load<Texture2D>("Graphics/Overlays/CreditsScreenType");
            controlOverlay = content.Load<Texture2D>("Graphics/Overlays/Control_Line_Credits");
            textOverlay = content.Load<Texture2D>("Graphics/Overlays/CreditsScreenText");
        }

        #region TEXTURES AND CONTENT
        private Texture2D texture;
        private Texture2D controlOverlay;
        private Texture2D titleOverlay;
        private Texture2D textOverlay;
        private ContentManager content;
        #endregion

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // With Begin's default deferred sorting, sprites render in call order, so reordering
            // these Draw calls changes which layer ends up on top.
            spriteBatch.Begin();
            spriteBatch.Draw(texture, Vector2.Zero, Color.White);
            spriteBatch.Draw(titleOverlay, Vector2.Zero, Color.White);
            spriteBatch.Draw(controlOverlay, Vector2.Zero, Color.White);
            spriteBatch.Draw(textOverlay, Vector2.Zero, Color.White);
            // End flushes the batched sprites and must pair with Begin above.
            spriteBatch.End();
        }
    }
}
