/*
 * A falling mine that moves in a straight line along its heading, spinning slowly, until it leaves
 * the screen sideways or reaches the ground. Update runs a three-state machine: Active mines move
 * and test bounds and ground contact, Exploding mines wait for the explosion animation to finish,
 * and Inactive mines do nothing. Collision uses a hitbox half the frame size, centred in the frame
 * and placed from the animation player's origin. A ground crash fires explosion, trail and smoke
 * particles and an explosion sound through the owning screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Comet.Core;
using Comet.Screens;

namespace Comet.Entities
{
    public class Mine : DrawableGameComponent
    {
        public enum MineState
        {
            Active,
            Exploding,
            Inactive,
        }

        public Vector2 Position;
        public float Heading;
        public float Rotation;
        public float Speed;
        private ActionScreen actionScreen;
        public int Index;

        private Rectangle localBounds;
        private Animation standardAnimation;
        private Animation explosionAnimation;
        private AnimationPlayer animationPlayer;
        public Color Color = Color.White;

        public MineState TheMineState;

        private float scale = 1f;

        public Mine(Game game, ActionScreen actionScreen, Vector2 startPosition, float heading)
            : base(game)
        {
            this.actionScreen = actionScreen;

            Position = startPosition;
            Heading = heading;
            Rotation = 0;
            // The upper bound scales with the screen's multiplier; a multiplier of 1 gives a speed
            // between 1.5 and 3 pixels per update.
            Speed = CometGame.RandomBetween(1.5f, 3f * actionScreen.MineSpeedMultiplier);

            float randMine = CometGame.RandomBetween(0, 1);

            // Picks one of two mine textures at roughly even odds.
            if (randMine > 0.5f)
            {
                standardAnimation = new Animation(
                    actionScreen.Content.Load<Texture2D>("Graphics/Sprites/Mine/Mine_Standard"), 0.1f, true);
            }
            else
            {
                standardAnimation = new Animation(
                    actionScreen.Content.Load<Texture2D>("Graphics/Sprites/Mine/Mine_Standard_2"), 0.1f, true);
            }

            explosionAnimation = new Animation(
                actionScreen.Content.Load<Texture2D>("Graphics/Sprites/Mine/Mine_Explodes"), 0.5f, false);

            // The hitbox is half the frame each way and centred: a 64-pixel frame gives a 32 by 32
            // box offset 16 pixels in from the frame's top-left.
            int localBoundsWidth = (int)(standardAnimation.FrameWidth * 0.5);
            int localBoundsXOffsetOrigin = (standardAnimation.FrameWidth - localBoundsWidth) / 2;
            int localBoundsHeight = (int)(standardAnimation.FrameWidth * 0.5);
            int localBoundsYOffsetOrigin = (standardAnimation.FrameHeight - localBoundsHeight) / 2;

            localBounds = new Rectangle(localBoundsXOffsetOrigin, localBoundsYOffsetOrigin,
                localBoundsWidth, localBoundsHeight);

            TheMineState = MineState.Active;
        }

        public override void Initialize()
        {
            animationPlayer.PlayAnimation(standardAnimation);
            base.Initialize();
        }

        public Rectangle MineBounds
        {
            get
            {
                // Position minus the player's origin is the frame's top-left corner on screen;
                // adding the local offset places the hitbox inside it.
                int left = (int)Math.Round(Position.X - animationPlayer.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - animationPlayer.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        public bool CheckCollision(Rectangle r)
        {
            return (MineBounds.Intersects(r));
        }

        /// <summary>
        /// Starts the explosion without the particles and sound that a ground crash adds.
        /// </summary>
        public void ExplodeMine()
        {
            TheMineState = MineState.Exploding;
            animationPlayer.PlayAnimation(explosionAnimation);

        }

        public override void Update(GameTime gameTime)
        {
            switch (TheMineState)
            {
                case MineState.Active:
                    // Only the horizontal edges are tested, so a mine above or below the viewport
                    // stays active.
                    bool inBounds = InSideBounds();
                    if (!inBounds)
                    {
                        TheMineState = MineState.Inactive;
                        return;
                    }

                    bool crashed = Crashed();
                    if (crashed)
                    {
                        TheMineState = MineState.Exploding;
                        animationPlayer.PlayAnimation(explosionAnimation);
                        
                        actionScreen.explosionParticleManager.AddParticles(
                            new Vector2(Position.X, Position.Y));
                        actionScreen.explosionTrailParticleManager.AddParticles(
                            new Vector2(Position.X, Position.Y));
                        actionScreen.smokeParticleManager.AddParticles(
                            new Vector2(Position.X, Position.Y));

                        actionScreen.audioManager.PlaySound(AudioManager.CometSoundEffects.Explosion);
                    }
                    else
                    {
                        // Heading becomes a unit vector so that Speed alone sets the pixels moved
                        // per update.
                        Vector2 direction = CometGame.VectorFromAngle(Heading);
                        direction.Normalize();

                        Position += (direction * Speed);

                        // Spins by a hundredth of pi/4 radians each update, so a full turn takes
                        // 800 updates.
                        Rotation += 0.7853982f / 100;

                        animationPlayer.PlayAnimation(standardAnimation);
                    }
                    break;

                case MineState.Exploding:
                    // Once the non-looping explosion finishes, the mine becomes Inactive.
                    bool isAnimationComplete = animationPlayer.AnimationComplete();
                    if (isAnimationComplete) TheMineState = MineState.Inactive;
                    break;

                case MineState.Inactive:
                    
                    break;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
                animationPlayer.Draw(gameTime, spriteBatch, Position, SpriteEffects.None, Rotation, scale, Color);
        }
        private bool InSideBounds()
        {
            if (!(MineBounds.Right >= 0 && MineBounds.Left <= GraphicsDevice.Viewport.Width))
                return false;

            return true;
        }
        private bool Crashed()
        {
            // Screen Y grows downward, so the ground is hit once the hitbox bottom passes below
            // the screen's ground level.
            if (MineBounds.Bottom > actionScreen.GroundLevel()) return true;
            
            return false;
        }
    }
}
