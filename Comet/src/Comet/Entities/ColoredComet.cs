using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Comet.Core;
using Comet.Screens;


namespace Comet.Entities
{
    /// <summary>
    /// A comet with a color and a label to show which button
    /// should shatter it
    /// </summary>
    public class ColoredComet : DrawableGameComponent
    {
        //The single state of the comet
        public enum CometState {
            Active,
            Exploding,
            Inactive
        }

        //Shared random source, so comets created close together still get different colors
        private static Random random = new Random();

        //Movement and appearance of the comet
        public Color Color;
        private Color AltTrailColor;
        public Vector2 Position;
        public float Heading;
        public float Rotation;
        public float Speed;
        private float scale = 1.0f;
        private ActionScreen actionScreen;
        //Index of the comet
        public int Index;

        //Label for the comet, to see which button will clear it
        //Need: font, string, position (vector2), offset (vector2)
        private SpriteFont labelFont;
        private string labelText;
        private Vector2 offset = new Vector2();

        //Comet needs a bounding box, for collision detection with the aura
        private Rectangle localBounds;

        //Sprite things to draw the thing
        private Animation standardAnimation;
        private Animation explosionAnimation;
        private AnimationPlayer animationPlayer;

        public CometState TheCometState;

        /// <summary>
        /// Colour and label are chosen at random here, so which button clears a comet is fixed for
        /// its whole life.
        /// </summary>
        public ColoredComet(Game game, ActionScreen actionScreen, Vector2 startPosition, float heading) : base(game)
        {
            this.actionScreen = actionScreen;

            Position = startPosition;
            Heading = heading;
            Rotation = 0.0f;

            //Speed is random between 1.5 and 3.0 pixels per frame
            //	speed can also be multipled by a factor
            Speed = CometGame.RandomBetween(1.5f, 3.0f) * actionScreen.CometSpeedMultiplier;

            //Now create animation for the standard comet
            standardAnimation = new Animation(actionScreen.Content.Load<Texture2D>("Graphics/Sprites/Comet/Comet_Standard"), 0.05f, true);
            explosionAnimation = new Animation(actionScreen.Content.Load<Texture2D>("Graphics/Sprites/Comet/Comet_Explodes"), 0.1f, false);
            labelFont = actionScreen.Content.Load<SpriteFont>("Fonts/FootnoteFont");

            // Set bounding box

            //Want the bounding box to be 12.5% as wide as the comet, and 25% of the comet width tall.

            //The width is 12.5% of the comet width
            int localWidth = (int)((float)standardAnimation.FrameWidth * ((float)0.125));
            //Center the box horizontally within the comet
            int localStartX = ((standardAnimation.FrameWidth - localWidth) / 2);

            //The new height is just 25% of the comet width
            int localHeight = (int)((float)standardAnimation.FrameWidth * ((float)0.25));
            //The box starts 62.5% of the comet's height down
            int localStartY = (int)((float)standardAnimation.FrameHeight * ((float)0.625));

            // For example, a 128 by 128 frame gives a 16 wide, 32 tall box at (56, 80): centred
            // horizontally and in the lower part of the frame.
            localBounds = new Rectangle(localStartX, localStartY, localWidth, localHeight);


            //Get color, set state
            switch (random.Next(0, 4))
            {
                    //4 colors based on controller buttons, so only one will always clear them
                case 0: Color = Color.Yellow; AltTrailColor = Color.Orange; labelText = "Y"; break;
                case 1: Color = Color.Red; AltTrailColor = Color.Orange; labelText = "B"; break;
                // Each colour is paired with the button whose label it shows; colour, labelText
                // and the HUD glow must stay in step or players press the wrong button.
                case 2: Color = Color.Lime; AltTrailColor = Color.Aquamarine; labelText = "A"; break;
                case 3: Color = Color.Aqua; AltTrailColor = Color.Purple; labelText = "X"; break;
            }
            TheCometState = CometState.Active;

            //Calculate values to center the label text
            //(Make sure we have all the properties we need first)
            offset.X = (labelFont.MeasureString(labelText).X / 2);
            // Only a quarter of the height is taken, so the text sits slightly below the exact
            // centre of the head.
            offset.Y = labelFont.MeasureString(labelText).Y / 4;
        }

        public override void Initialize()
        {
            // animationPlayer is used here without being assigned, so it must be a value type for
            // this call to work before any animation plays.
            animationPlayer.PlayAnimation(standardAnimation);
            base.Initialize();
        }

        //Calculate the bounding rectangle in world space
        public Rectangle CometBounds
        {
            // Origin comes from the animation currently playing, so the box shifts if the
            // explosion frames have a different origin from the standard ones.
            get
            {
                //Top left of the sprite in the world is Position - animationPlayer.Origin,
                //then add the local offset of the bounding box
                int left = (int)Math.Round(Position.X - animationPlayer.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - animationPlayer.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        //The head of the comet is the center of the bounding box
        public Vector2 Head
        {
            get
            {
                // Reads CometBounds twice; both reads give the same result because nothing changes
                // between them.
                return new Vector2(CometBounds.Center.X, CometBounds.Center.Y);
            }
        }

        public bool CheckCollision(Rectangle r)
        {
            return CometBounds.Intersects(r);
        }

        public void ExplodeComet()
        {
            TheCometState = CometState.Exploding;
            // Exploding comets stop moving and stop leaving trails, since only the Active case in
            // Update does either.
            animationPlayer.PlayAnimation(explosionAnimation);
        }

        public override void Update(GameTime gameTime)
        {
            //What the comet does depends on its state,
            //so just wrap everything up in a Switch statement
            switch (TheCometState)
            {
                case CometState.Active:
                    //Update position every frame
                    Vector2 movement = CometGame.VectorFromAngle(Heading);
                    movement.Normalize();
                    Position += (movement * Speed);

                    // Called every frame while Active, so the animation player must not restart an
                    // animation that is already playing, or the standard loop would stay on its
                    // first frame.
                    animationPlayer.PlayAnimation(standardAnimation);

                    //Update trailing.
                    float chance = CometGame.RandomBetween(0.0f, 1.0f);
                    // About 70% of frames emit the main colour and 30% the alternate one, giving
                    // the trail a two-tone look.
                    if (chance > 0.3)
                    {
                        actionScreen.cometTrailParticleManager.AddColoredParticles(Head, Color);
                    }
                    else
                    {
                        actionScreen.cometTrailParticleManager.AddColoredParticles(Head, AltTrailColor);
                    } break;

                //And if it is exploding, wait for the explosion to finish
                case CometState.Exploding:

                    // Relies on the explosion animation not looping; a looping animation would
                    // never report completion and the comet would stay Exploding.
                    if (animationPlayer.AnimationComplete())
                        TheCometState = CometState.Inactive;

                    break;

                //If the comet has exploded, make sure it doesnt do anything
                case CometState.Inactive: break;
            }
        }

        /// <summary>
        /// Still draws when Inactive, so callers must remove or skip finished comets themselves.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            //Animation renders around Position, tinted with the comet's color
            animationPlayer.Draw(gameTime, spriteBatch, Position, SpriteEffects.None, Rotation, scale, Color);
        }

        public void DrawLabel(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The label is hidden once the comet starts exploding, so it no longer prompts a
            // button press.
            if (TheCometState == CometState.Active)
            {
                //offset the head by half of the text length, so that it is in the center
                //Draw black first
                spriteBatch.DrawString(labelFont, labelText, new Vector2(Head.X - offset.X - 1, Head.Y - offset.Y - 1), Color.Black);
                //And white on top, aligned to it
                spriteBatch.DrawString(labelFont, labelText, new Vector2(Head.X - offset.X, Head.Y - offset.Y), Color.White);
            }
        }
    }
}
