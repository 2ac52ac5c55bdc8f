using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Comet.Core
{
    /// <summary>
    /// This structure is responsible for drawing and maintaining the frame of an
    /// animation that relies on a spritesheet to hold each of the frames.
    /// </summary>
    struct AnimationPlayer
    {
        /// <summary>
        /// This is a struct, so copies keep separate frame and time state. Holders must store it in
        /// a field and call it in place.
        /// </summary>
        private Animation animation;
        private int frameIndex;
        private float time;

        /// <summary>
        /// This property returns the given animation attached to the Player.
        /// </summary>
        public Animation Animation { get { return animation; } }
        
        /// <summary>
        /// This is the current frame index of the Animation.
        /// </summary>
        public int FrameIndex { get { return frameIndex; } set { frameIndex = value; } }

        /// <summary>
        /// This property returns the origin (center) of the animation as a function of
        /// the animation frame size.
        /// </summary>
        public Vector2 Origin
        {
            // This throws if no animation has been played yet.
            get
            { return new Vector2(Animation.FrameWidth / 2.0f, Animation.FrameHeight / 2.0f); }
        }

        
        /// <summary>
        /// This function starts a new animation cycle.  If the current animation is the
        /// same as the new animation, don't reset the animation.
        /// </summary>
        /// <param name="animation">The animation to play.</param>
        public void PlayAnimation(Animation animation)
        {
            // If this animation is already running, do not reset it.
            if ((object)Animation == (object)animation)
                return;

            // Start the new animation
            this.animation = animation;
            // The frame and time reset only when the animation changes, so calling again with the
            // same one keeps playback going.
            this.frameIndex = 0;
            this.time = 0.0f;
        }


        /// <summary>
        /// This function determines if an animation has run its full cycle.  This is used to
        /// clean up temporary animations like a comet explosion.
        /// </summary>
        /// <returns>True if the animation is complete.</returns>
        public bool AnimationComplete()
        {
            // This is true only while the last frame is showing. For a looping animation it is
            // true for just that one frame per cycle.
            if (frameIndex == animation.FrameCount-1)
                return true;
            else
                return false;
        }


        /// <summary>
        /// This function draws the current frame of the animation at the correct position
        /// on the screen.
        /// </summary>
        /// <param name="gameTime">A time object with timing information.</param>
        /// <param name="spriteBatch">A reference to the spritebatch object.</param>
        /// <param name="position">The (x,y) position at which to draw the animation.</param>
        /// <param name="spriteEffects">The sprite effect to apply to the animation.</param>
        /// <param name="rotation">The rotation of the sprite.</param>
        /// <param name="scale">The scaling value for the animation.</param>
        /// <param name="color">The color to modulate the animation with.</param>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position,
            SpriteEffects spriteEffects, float rotation, float scale, Color color)
        {
            // Verify there is an animation running.
            if (Animation == null)
                throw new NotSupportedException("No animation is currently playing.");

            // Process passing time.
            time += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // The loop catches up on several frames when a long gap has passed, instead of
            // advancing only one frame per draw.
            while (time > Animation.FrameTime)
            {
                time -= Animation.FrameTime;

                // Advance the frame index; looping or clamping as appropriate.
                if (Animation.IsLooping)
                {
                    // Looping animations wrap back to frame 0 after the last frame.
                    frameIndex = (frameIndex + 1) % Animation.FrameCount;
                }
                else
                {
                    // Non-looping animations hold on the last frame, which keeps AnimationComplete
                    // true from then on.
                    frameIndex = Math.Min(frameIndex + 1, Animation.FrameCount - 1);
                }
            }

            // Calculate the source rectangle of the current frame.
            Rectangle source = new Rectangle(FrameIndex * Animation.Texture.Height, 0,
                Animation.Texture.Height, Animation.Texture.Height);

            // Draw the current animation frame.
            spriteBatch.Draw(Animation.Texture, position, source, color,
                rotation, Origin, scale, spriteEffects, 0.0f);
        }
    }
}
