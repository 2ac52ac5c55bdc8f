/*
 * The player's ship, driven each update by a state machine that moves it, steers it toward a
 * target comet and pulls it down with growing gravity. Outside code sets the state, the target
 * comet and GlowColor, and calls MoveSideways, BendCurve or ExplodeShip; Update then advances the
 * trail particles and applies the current state. Each state change through TheShipState resets the
 * gravity factor to 1, while each update adds a small step, so the downward drift speeds up the
 * longer the ship stays in one state. Draw layers an optional tinted glow, the trail and the ship
 * sprite.
 */
using Comet.Core;
using Comet.Managers;
using Comet.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Comet.Entities
{

    public class PlayerShip : DrawableGameComponent
    {
        public enum ShipState
        {
            Stopped,
            Chasing,
            Drifting,
            Braking,
            Exploding,
            Dead,
        }
        ShipState theShipState;
        /// <summary>
        /// Any assignment, even of the same state, restarts gravity, so a fresh state begins at the
        /// base drift rate.
        /// </summary>
        public ShipState TheShipState
        {
            get { return theShipState; }
            set {
                theShipState = value;
                gravityFactor = 1.0f;
            }
        }

        protected const float MAX_SPEED = 8.0f;
        protected const float MIN_SPEED = 2.0f;
        /// <summary>
        /// This is pi/4 radians, the most Heading may change in one chasing update; tilt (Rotation)
        /// is limited to a third of it, pi/12, either way.
        /// </summary>
        protected const float MAX_TURN_RATE = 0.7853982f;
        /// <summary>
        /// This is added to gravityFactor every update; after 100 updates without a state change
        /// the factor is 2, and Drift moves the ship 3 pixels down per update.
        /// </summary>
        protected const float GRAVITY_ACCEL = 0.01f;

        public Vector2 Position;
        public float Speed;
        public float Heading, Rotation = 0f;
        
        private Rectangle localBounds;
        private Animation standardAnimation, explosionAnimation, glowAnimation;
        private AnimationPlayer animationPlayer, glowAnimationPlayer;

        private ActionScreen actionScreen;
        private float scale = 1f;
        public Color GlowColor = Color.White; 

        protected float gravityFactor = 1f;

        public ColoredComet TargetComet = null;

        ShipTrailParticleManager stpManager;

        public PlayerShip(Game game, ActionScreen actionScreen)
            : base(game)
        {
            this.actionScreen = actionScreen;

            standardAnimation = new Animation(
                actionScreen.Content.Load<Texture2D>("Graphics/Sprites/PlayerShip/PlayerShip_Standard"), 0.1f, true);

            explosionAnimation = new Animation(
                actionScreen.Content.Load<Texture2D>("Graphics/Sprites/PlayerShip/PlayerShip_Explodes"), 1.5f, false);

            glowAnimation = new Animation(
                actionScreen.Content.Load<Texture2D>("Graphics/Sprites/PlayerShip/PlayerShip_Glow"), 0.1f, true);

            stpManager = new ShipTrailParticleManager(game, actionScreen, 1, this);

            // The hitbox is 62.5% of the frame wide and centred, and 37.5% high starting 37.5%
            // down: a 64-pixel frame gives a 40 by 24 box at offset (12, 24).
            int localBoundsWidth = (int)(standardAnimation.FrameWidth * 0.625);
            int localBoundsXOffsetOrigin = (standardAnimation.FrameWidth - localBoundsWidth) / 2;
            int localBoundsHeight = (int)(standardAnimation.FrameWidth * 0.375);
            int localBoundsYOffsetOrigin = (int)(standardAnimation.FrameWidth * 0.375);

            localBounds = new Rectangle( localBoundsXOffsetOrigin, localBoundsYOffsetOrigin,
                localBoundsWidth, localBoundsHeight);
        }

        public override void Initialize()
        {
            base.Initialize();

            stpManager.Initialize();

            SpawnPlayerShip();
        }

        /// <summary>
        /// Puts the ship at the viewport centre, heading 0 and drifting at minimum speed with no
        /// target and no glow, and restarts both animations.
        /// </summary>
        public void SpawnPlayerShip()
        {
            animationPlayer.PlayAnimation(standardAnimation);
            glowAnimationPlayer.PlayAnimation(glowAnimation);
            Position.X = GraphicsDevice.Viewport.Width * 0.5f;
            Position.Y = GraphicsDevice.Viewport.Height * 0.5f;
            Speed = MIN_SPEED;
            Heading = 0f;
            Rotation = 0f;
            TheShipState = ShipState.Drifting;
            TargetComet = null;
            GlowColor = Color.White;
        }

        public Rectangle ShipBounds
        {
            get
            {
                int left = (int)System.Math.Round(Position.X - animationPlayer.Origin.X) + localBounds.X;
                int top = (int)System.Math.Round(Position.Y - animationPlayer.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);

            }
        }

        public override void Update(GameTime gameTime)
        {
            stpManager.Update(gameTime);

            MoveShip(gameTime, TargetComet); 
        }

        private void MoveShip(GameTime gameTime, ColoredComet theComet)
        {
           Vector2 direction = CometGame.VectorFromAngle(Heading);

           switch (TheShipState)
            {
                case ShipState.Stopped:
                    Speed = 0;
                    Drift();
                    break;

                case ShipState.Drifting:

                    if (Speed > MIN_SPEED)
                    {
                        // Falls straight to cruising speed in one update: 8 minus 6 is 2, and 7
                        // minus 6 is clamped up to 2.
                        Speed = MathHelper.Clamp(Speed - 6, MIN_SPEED, MAX_SPEED);
                    }

                    // Eases the tilt toward level by a tenth of its value each update, within plus
                    // or minus pi/12; a tilt of 0.2 becomes 0.18.
                    Rotation = MathHelper.Clamp(
                        Rotation + ((0 - Rotation) / 10),
                        -0.7853982f / 3, 0.7853982f / 3);

                    MoveForward();

                    Drift();

                    break;

                    case ShipState.Chasing:

                    // With no target the ship falls back to drifting, and a target that has left
                    // the Active state is also dropped.
                    if (theComet == null)
                    {
                        TheShipState = ShipState.Drifting;

                        MoveForward();

                        Drift();
                    }
                    else if (theComet.TheCometState != ColoredComet.CometState.Active)
                    {
                        TargetComet = null;

                        TheShipState = ShipState.Drifting;

                        MoveForward();

                        Drift();
                    }
                    else
                    {
                        if (Speed < MAX_SPEED)
                        {
                            // Accelerates by 0.4 per update, so from 2 the ship reaches 8 in 15
                            // updates.
                            Speed = MathHelper.Clamp(Speed + .4f, MIN_SPEED, MAX_SPEED);
                        }
                    
                        // This is the signed angle from the current heading to the line toward the
                        // comet head; the change is clamped to pi/4 per update so the ship turns
                        // gradually.
                        float rotation = CometGame.AngleFromAxis(direction, 
                            theComet.Head - Position);

                        Heading = MathHelper.Clamp(Heading + rotation, 
                            Heading - MAX_TURN_RATE, Heading + MAX_TURN_RATE);

                        // Tilts toward the comet while its head is more than 10 pixels to either
                        // side, and otherwise levels out.
                        if (theComet.Head.X < Position.X - 10)
                        {
                            Rotation = MathHelper.Clamp(Rotation - 0.7853982f / 10,
                                -0.7853982f / 3, 0.7853982f / 3);
                        }
                        else if (theComet.Head.X > Position.X + 10)
                        {
                            Rotation = MathHelper.Clamp(Rotation + 0.7853982f / 10,
                                -0.7853982f / 3, 0.7853982f / 3);
                        }
                        else
                        {
                            Rotation = MathHelper.Clamp(
                                Rotation + (0 - Rotation) / 10,
                                -0.7853982f / 3, 0.7853982f / 3);
                        }

                        MoveForward();
                    }

                    // Trail particles spawn at the hitbox centre on every chasing update,
                    // including the update that drops the target.
                    stpManager.AddParticles(new Vector2(ShipBounds.X + ShipBounds.Width / 2, 
                        ShipBounds.Y + ShipBounds.Height / 2));

                    break;

                case ShipState.Braking:
                    if (Speed > 0)
                    {
                        // Speed falls by 6 per update down to 0; the update after it reaches 0
                        // switches to Drifting.
                        Speed = MathHelper.Clamp(Speed - 6, 0, MAX_SPEED);
                    }
                    else
                    {
                        TheShipState = ShipState.Drifting;
                    }

                    Rotation = MathHelper.Clamp(
                        Rotation + ((0 - Rotation) / 10),
                        -0.7853982f / 3, 0.7853982f / 3);

                    MoveForward();

                    Drift();
                    break;


                // There is no movement or drift while exploding; the state becomes Dead when the
                // explosion animation ends, and Dead has no case, so the ship then stays still.
                case ShipState.Exploding:

                    bool isAnimationComplete = animationPlayer.AnimationComplete();
                    if (isAnimationComplete) TheShipState = ShipState.Dead;
                    break;
           }

           // Runs after every state, including Exploding and Dead.
           gravityFactor = gravityFactor + GRAVITY_ACCEL;
        }

        public void ExplodeShip()
        {
            TheShipState = ShipState.Exploding;
            animationPlayer.PlayAnimation(explosionAnimation);
        }

        private void MoveForward()
        {
            Vector2 direction = CometGame.VectorFromAngle(Heading);
            direction.Normalize();
            Position += (direction * Speed);
        }

        public void MoveSideways(float value)
        {
            // A sideways move cancels forward speed and shifts X by value times 4 pixels; a value
            // of 0 tilts the same way as a positive one.
            Speed = 0;

            Position.X += (value * 0.5f * MAX_SPEED);

            if (value < 0)
            {
                Rotation = MathHelper.Clamp(
                    Rotation - 0.7853982f / 10, -0.7853982f / 3, 0.7853982f / 3);
            }
            else
            {
                Rotation = MathHelper.Clamp(
                    Rotation + 0.7853982f / 10, -0.7853982f / 3, 0.7853982f / 3);
            }
        }

        public void BendCurve(Vector2 direction)
        {
            // Y is negated, so a positive Y component moves the ship up the screen; each unit of
            // direction moves it 4 pixels.
            Vector2 dir = new Vector2(direction.X, -direction.Y);

            Position += dir * 0.5f * MAX_SPEED;
        }

        private void Drift()
        {
            Position.Y += (1.5f * gravityFactor);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The glow shows only when tinted away from white and the ship is neither exploding
            // nor dead; its frame index is copied so it matches the ship's current frame.
            if (!(GlowColor == Color.White || theShipState == ShipState.Exploding 
                || theShipState == ShipState.Dead))
            {
                glowAnimationPlayer.FrameIndex = animationPlayer.FrameIndex;

                glowAnimationPlayer.Draw(gameTime, spriteBatch, Position,
                    SpriteEffects.None, Rotation, scale, GlowColor);
            }

            // The trail is drawn before the ship sprite.
            stpManager.Draw(gameTime, spriteBatch);
            animationPlayer.Draw(gameTime, spriteBatch, Position, SpriteEffects.None, Rotation, scale, Color.White);
        }
    }
}
