/*
 * Draws a fading trail behind the player ship from a fixed pool of particles, adding one particle
 * per AddParticles call at the given location. Particles never move; UpdateParticle only ages
 * them, and Draw shrinks and fades each one toward zero over its lifetime, tinting it with the
 * ship's current glow color.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Comet.Core;
using Comet.Entities;
using Comet.Screens;

namespace Comet.Managers
{
    public class ShipTrailParticleManager : ParticleManager
    {
        PlayerShip playerShip;

        public ShipTrailParticleManager(Microsoft.Xna.Framework.Game game, ActionScreen actionScreen, int howManyEffects, PlayerShip playerShip) : base(game, howManyEffects)
        {

            this.playerShip = playerShip;
            // DefineParticleParameters reads texture for its origin, so the texture must be loaded
            // before that method runs.
            texture = actionScreen.Content.Load<Texture2D>("Graphics/Particles/Ship_Trail_Particle");
        }

        protected override void DefineParticleParameters()
        {
            //Define particle parameters
            minParticles = 50;
            // A pool of 50 particles each living 500 ms allows about 50 trail points on screen at
            // once.
            maxParticles = 50;
            minInitialSpeed = 0;
            maxInitialSpeed = 0;
            minAcceleration = 0;
            maxAcceleration = 0;
            minRotationSpeed = 0;
            maxRotationSpeed = 0;
            minLifetime = 500;
            maxLifetime = 500;
            origin = new Vector2(texture.Width / 2, texture.Height / 2);
            minScale = 1.0f;
            maxScale = 1.0f;
        }

        public override void AddParticles(Vector2 location)
        {
            //Create the new particles
            int numParticles = 1;
            // When the free queue is empty no particle is added, so the trail simply stops
            // lengthening.
            for (int i = 0; i < numParticles && freeParticles.Count > 0; i++)
            {
                Particle p = freeParticles.Dequeue();
                InitializeParticle(p, location);
            }
        }

        protected override void InitializeParticle(Particle p, Vector2 location)
        {
            base.InitializeParticle(p, location);

            // Heading and rotation are zeroed so every trail particle is drawn upright and in
            // place.
            p.Heading = 0;
            p.Rotation = 0;
        }

        protected override void UpdateParticle(Particle p, GameTime gameTime)
        {
            //Update particle as it ages
            p.TimeSinceStart += gameTime.ElapsedGameTime.Milliseconds;
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (Particle p in particles)
            {
                // Particles that have reached their lifetime are not drawn.
                if (p.TimeSinceStart < p.LifeTime)
                {
                    //Calculate age percentage
                    float ageRatio = p.TimeSinceStart / p.LifeTime;

                    //Determine particle alpha
                    float alpha = 0.75f * (1 - ageRatio);
                    // Alpha falls linearly from 0.75; for example, at a ratio of 0.5 it is 0.375
                    // and the particle is drawn at half its scale.
                    Color color = new Color(playerShip.GlowColor, alpha);

                    //Determine particle scale
                    float particleScale = p.Scale * (1 - ageRatio);

                    //Draw the particle
                    spriteBatch.Draw(texture, p.Position, null, color, p.Rotation, origin, particleScale, SpriteEffects.None, 0.0f);
                }
            }
        }
    }
}
