/*
 * A decorative comet that moves in a straight line while a looping sprite animation plays. The
 * constructor fixes the heading at 135 degrees, picks a random scale and speed, and loads either
 * the large or the standard sprite. Initialize starts the animation, and Update moves the comet by
 * speed pixels per call, not per second. Draw takes a SpriteBatch and must be called directly.
 * CometBounds reports a smaller box in screen coordinates.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Comet.Core;

namespace Comet.Entities
{
    public class BackgroundComet : DrawableGameComponent
    {
        private Vector2 position;

        private float heading;

        private float speed;

        private float scale;

        private Animation standardAnimation;

        private AnimationPlayer animationPlayer;

        private Rectangle localBounds;

        private bool isBig = false;

        public BackgroundComet(Game game, ContentManager content, Vector2 startPosition, bool isBig) : base(game)
        {
            this.position = startPosition;
            this.heading = MathHelper.ToRadians(135);
            this.scale = CometGame.RandomBetween(0.5f, 1.0f);
            this.speed = CometGame.RandomBetween(2.5f, 4.0f);

            this.isBig = isBig;
            if (isBig)
                standardAnimation = new Animation(content.Load<Texture2D>(@"Graphics/Sprites/Comet/IntroComet"), 0.2f, true);
            else
                standardAnimation = new Animation(content.Load<Texture2D>(@"Graphics/Sprites/Comet/Background_Comet_Standard"), 0.2f, true);

            // The box width is a third of the frame width, centred horizontally, and starts at
            // half the frame height. Its height also comes from the frame width. For example, a
            // 96-pixel frame gives width 31, left 32.
            int width = (int)(standardAnimation.FrameWidth * 0.33);
            int left = (standardAnimation.FrameWidth - width) / 2;
            int height = (int)(standardAnimation.FrameWidth * 0.33);
            int top = standardAnimation.FrameHeight / 2;
            localBounds = new Rectangle(left, top, width, height);
        }

        public override void Initialize()
        {
            base.Initialize();

            animationPlayer.PlayAnimation(standardAnimation);
        }

        public Rectangle CometBounds
        {
            get
            {
                // Subtracting the animation origin moves from the draw position to the frame's
                // top-left corner, and then the local offset is added. The box size ignores scale.
                int left = (int)Math.Round(position.X - animationPlayer.Origin.X) + localBounds.X;
                int top = (int)Math.Round(position.Y - animationPlayer.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        public override void Update(GameTime gameTime)
        {
            Vector2 direction = CometGame.VectorFromAngle(heading);
            // Normalizing keeps each step exactly speed long, whatever length VectorFromAngle
            // returns.
            direction.Normalize();
            position += direction * speed;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            animationPlayer.Draw(gameTime, spriteBatch, position, SpriteEffects.None, heading, scale, Color.White);
        }
    }
}
