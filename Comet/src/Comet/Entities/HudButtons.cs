/*
 * Draws a HUD of controller buttons, with one button optionally lit. Whoever owns the component
 * sets TheHudButtonState. Update turns that state into a glow texture, and Draw paints the plain
 * button layer and then the glow over it. A state change only shows after the next Update, so
 * Update has to run between setting the state and drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Comet.Screens;
using Comet.Core;


namespace Comet.Entities
{
    public class HudButtons : DrawableGameComponent
    {
        //Textures
        private Texture2D offTexture;
        private Texture2D xTexture;
        private Texture2D aTexture;
        private Texture2D yTexture;
        private Texture2D bTexture;

        /// <summary>
        /// Stays null until the first Update, so a Draw before then shows only the plain layer.
        /// </summary>
        private Texture2D drawTexture;

        /// <summary>
        /// Until Initialize runs this holds A, the enum's zero value, not Off.
        /// </summary>
        public HUDButtonState TheHudButtonState;

        public enum HUDButtonState
        {
            A,
            X,
            B,
            Y,
            Off
        }

        public HudButtons(Game game, ActionScreen actionScreen):base(game)
        {
            offTexture = actionScreen.Content.Load<Texture2D>("Graphics/HUD/MainGameScreenButtons");
            aTexture = actionScreen.Content.Load<Texture2D>("Graphics/HUD/MainGameScreenButtonsAGlow");
            bTexture = actionScreen.Content.Load<Texture2D>("Graphics/HUD/MainGameScreenButtonsBGlow");
            xTexture = actionScreen.Content.Load<Texture2D>("Graphics/HUD/MainGameScreenButtonsXGlow");
            yTexture = actionScreen.Content.Load<Texture2D>("Graphics/HUD/MainGameScreenButtonsYGlow");
            drawTexture = null;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Set after base.Initialize, so the HUD starts with no button lit.
            TheHudButtonState = HUDButtonState.Off;
        }

        public override void Update(GameTime gameTime)
        {
            switch (TheHudButtonState)
            {
                case HUDButtonState.Off:
                    // Null here makes Draw skip the overlay.
                    drawTexture = null; break;
                case HUDButtonState.A: drawTexture = aTexture; break;
                case HUDButtonState.B: drawTexture = bTexture; break;
                case HUDButtonState.X: drawTexture = xTexture; break;
                case HUDButtonState.Y: drawTexture = yTexture; break;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            //Always want to draw the "off" layer to start with
            spriteBatch.Draw(offTexture, Vector2.Zero, Color.White);

            //Onto that, only draw drawTexture - if it isnt null
            //drawTexture will be null if the state is "off"
            //meaning that the "off" texture will show
            if (drawTexture != null)
            {
                // Drawn at the same origin as the base layer, so each glow texture has to line up
                // with it pixel for pixel.
                spriteBatch.Draw(drawTexture, Vector2.Zero, Color.White);
            }
        }
    }
}
