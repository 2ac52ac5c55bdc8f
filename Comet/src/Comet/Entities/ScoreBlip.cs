/*
 * Shows a short-lived text label that grows and fades in together over TIME_TO_LIVE milliseconds.
 * The constructor picks a font and tilt from the requested size. Update advances a timer that
 * drives both scale and alpha, and it disables the component once the timer passes the lifetime.
 * The owner must call the non-override Draw with its own SpriteBatch, which renders a black shadow
 * and then the coloured text.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Comet.Core;
using Comet.Screens;
namespace Comet.Entities
{
    public class ScoreBlip : DrawableGameComponent
    {
        public enum BlipSize
        {
            Small,
            Large
        }
        protected readonly SpriteFont font;
        protected readonly Color fontColor;
        protected string message;
        protected float scale, alpha, rotation;
        protected Vector2 position = new Vector2();
        /// <summary>
        /// Lifetime in milliseconds; it is also the divisor that turns elapsed time into the 0-to-1
        /// scale and alpha.
        /// </summary>
        protected int TIME_TO_LIVE = 1000;
        protected TimeSpan timer = TimeSpan.Zero;
        public ScoreBlip(Game game, ActionScreen actionScreen, Color fontColor, Vector2 startPosition, string message, BlipSize size)
            : base(game)
        {
            if (size == BlipSize.Small)
            {
                font = CometGame.CometSmallBlipFont;
                rotation = 0.0f;
            }
            else
            {
                font = CometGame.CometLargeBlipFont;
                // 345 degrees tilts large labels slightly; small labels stay level.
                rotation = MathHelper.ToRadians(345f);
            }
            this.fontColor = fontColor;
            this.position = startPosition;
            this.message = message;
            // Scale and alpha start at zero, so nothing is visible until the first Update.
            scale = 0f;
            alpha = 0f;
        }
        public override void Update(GameTime gameTime)
        {
            timer += gameTime.ElapsedGameTime;
            // Scale and alpha share one ratio of elapsed time to lifetime; after 250 ms both are
            // 0.25.
            scale = (float)timer.Milliseconds / (float)TIME_TO_LIVE;
            alpha = scale;
            // The strict comparison keeps the blip alive through the full lifetime; once disabled,
            // Draw renders nothing.
            if (timer > TimeSpan.FromMilliseconds(TIME_TO_LIVE))
            {
                Enabled = false;
            }
            base.Update(gameTime);
        }
        /// <summary>
        /// Not an override, so it must be called inside the caller's SpriteBatch Begin/End; the
        /// shadow is drawn first, one pixel down-right, so the text sits on top.
        /// </summary>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (Enabled)
            {
                //drop shadow
                spriteBatch.DrawString(font, message, new Vector2(position.X + 1, position.Y + 1), new Color(Color.Black, alpha), rotation, new Vector2(0, 0), scale, SpriteEffects.None, 0);
                //text
                spriteBatch.DrawString(font, message, new Vector2(position.X, position.Y), new Color(fontColor, alpha), rotation, new Vector2(0, 0), scale, SpriteEffects.None, 0);
            }
        }
    }
}
