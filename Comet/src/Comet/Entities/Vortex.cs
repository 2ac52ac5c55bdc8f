using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Comet.Core;

namespace Comet.Entities
{
    /// <summary>
    /// This class holds the vortex animation.
    /// </summary>
    public class Vortex : DrawableGameComponent
    {
        /// <summary>
        /// This is the scaling factor of the vortex, represented as a fraction of one.
        /// </summary>
        float scale = 0f;

        /// <summary>
        /// The alpha channel of the vortex as its spawning and fading.
        /// </summary>
        float alpha = 0f;

        /// <summary>
        /// This value is the current amount of time the vortex has been alive.
        /// </summary>
        float timer = 0f;

        /// <summary>
        /// This value is the amount of time the vortex remains alive once it has spawned.
        /// </summary>
        const int TIME_TO_LIVE = 3000;

        /// <summary>
        /// This is the current (x,y) position of the vortex.
        /// </summary>
        public Vector2 Position;

        /// <summary>
        /// This data member holds a reference to the action screen.
        /// </summary>
        private Screens.ActionScreen actionScreen;

        /// <summary>
        /// This is the index of the score the vortex is bonusing.
        /// </summary>
        public int Index;

        /// <summary>
        /// This rectangle holds the bounds of the vortex.
        /// </summary>
        private Rectangle localBounds;

        /// <summary>
        /// This animation holds the standard appearance of the vortex.
        /// </summary>
        Animation standardAnimation;

        /// <summary>
        /// This object plays the vortex animation.
        /// </summary>
        AnimationPlayer animationPlayer;


        /// <summary>
        /// This is the constructor for the Vortex class.
        /// </summary>
        /// <param name="game">A reference to the game object.</param>
        /// <param name="actionScreen">A reference to the action screen.</param>
        /// <param name="startPosition">The initial position of the vortex.</param>
        public Vortex(Game game, Screens.ActionScreen actionScreen, Vector2 startPosition)
            : base(game)
        {
            // Content comes from the action screen's manager, so the texture lives as long as that
            // screen's content does.
            this.actionScreen = actionScreen;
            Position = startPosition;
            standardAnimation = new Animation(
                actionScreen.Content.Load<Texture2D>(
                "Graphics/Sprites/Vortex/Vortex_Standard"), 0.1f, true);

            // Create the local bounds.
            int x = (int)(standardAnimation.FrameWidth * 0.8);
            // This is half the trimmed width, used as the left inset. For example, a frame width
            // of 100 gives x=80 and an inset of 10.
            int y = (standardAnimation.FrameWidth - x) / 2;

            int width = (int)(standardAnimation.FrameWidth * 0.8);
            // The vertical inset uses FrameHeight minus the trimmed width. It only matches the
            // horizontal inset when frames are square.
            int height = (standardAnimation.FrameHeight - width) / 2;

            // The rectangle arguments are in the order inset-x, inset-y, width, height.
            localBounds = new Rectangle(y, height, x, width);
        }


        /// <summary>
        /// This function sets the starting animation for the vortex.
        /// </summary>
        public override void Initialize()
        {
            // Set the current animation, too.
            animationPlayer.PlayAnimation(standardAnimation);

            // PlayAnimation must run first, because Draw throws when no animation has been set.
            base.Initialize();
        }


        /// <summary>
        /// This property returns a bounding rectangle for the vortex.
        /// </summary>
        public Rectangle VortexBounds
        {
            get
            {
                // Handles rounding problems if the origin isn't
                // an integer.
                int x = (int)Math.Round(Position.X - animationPlayer.Origin.X) +
                    localBounds.X;

                // The bounds follow the sprite's top-left corner plus the inset. Scale is ignored,
                // so a shrunken vortex still collides at full size.
                int y = (int)Math.Round(Position.Y - animationPlayer.Origin.Y) +
                    localBounds.Y;

                return new Rectangle(x, y, localBounds.Width, localBounds.Height);
            }
        }


        /// <summary>
        /// Determines if this vortex is intersecting with another game object.
        /// </summary>
        /// <param name="r">The bounding rect of the object to check.</param>
        /// <returns>True if there's a collision.</returns>
        public bool CheckCollision(Rectangle r)
        {
            // VortexBounds is rebuilt on every call from the current Position.
            return (VortexBounds.Intersects(r));
        }


        /// <summary>
        /// This function updates all the parameters for the vortex.
        /// </summary>
        /// <param name="gameTime">A time object with timing information.</param>
        public override void Update(GameTime gameTime)
        {
            // Milliseconds is only the millisecond part of the elapsed time, which is fine for
            // frames shorter than one second.
            timer += gameTime.ElapsedGameTime.Milliseconds;
            // This value goes from 0 at spawn to 1 at TIME_TO_LIVE.
            float relativeTimer = timer / (float)TIME_TO_LIVE;

            //
            // Calculate the fade and scale of the vortex.
            // 
            scale = 4.0f * relativeTimer * (1.0f - relativeTimer);
            // The parabola 4t(1-t) peaks at 1 halfway through, at 1500 ms. Alpha peaks at 0.6 at
            // the same moment and is 0 at both ends.
            alpha = 0.6f * scale;
            
            // Should destroy the vortex over time.
            if (timer > TIME_TO_LIVE)
            {
                // This only stops updates. The owner is responsible for removing the vortex.
                Enabled = false;
            }

            base.Update(gameTime);
        }


        /// <summary>
        /// This function draws the vortex on the screen.
        /// </summary>
        /// <param name="gameTime">A time object with timing information.</param>
        /// <param name="spriteBatch">A reference to the spritebatch object.</param>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Drawing also advances the animation frames, so frame timing is tied to draw calls.
            animationPlayer.Draw(gameTime, spriteBatch, Position,
                    SpriteEffects.None, 0.0f, scale,
                    new Color(Color.White, alpha));
        }
    }
}
