/*
 * A particle effect for a comet explosion: each burst releases 50 particles flung outward at
 * speeds of 3 to 5, slowed by a negative acceleration, fading out while they grow, and optionally
 * tinted a given color. Particles face their direction of travel.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Comet.Core;
using Comet.Screens;

namespace Comet.Managers
{
    public class CometExpParticleManager : ParticleManager
    {
        

        public CometExpParticleManager(Game game, int howManyEffects, ActionScreen actionScreen)
            : base(game, howManyEffects)
        {
            texture = actionScreen.Content.Load<Texture2D>("Graphics/Particles/Comet_Explosion_Particle");
        }

        protected override void DefineParticleParameters()
        {
            minParticles = 50;
            maxParticles = 50;
            minInitialSpeed = 3.0f;
            maxInitialSpeed = 5.0f;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minRotationSpeed = 0.0f;
            maxRotationSpeed = 0.0f;
            minLifetime = 500;
            maxLifetime = 1000;
            origin = new Vector2(texture.Width / 2, texture.Height / 2);

            minScale = 0.5f;
            maxScale = 0.75f;
        }
        protected override void InitializeParticle(Particle p, Vector2 location)
        {
            base.InitializeParticle(p, location);
            p.Rotation = p.Heading;
            // The deceleration is speed over lifetime; speed 4 and lifetime 800 give -0.005,
            // enough to cancel the speed across the particle's life.
            p.Acceleration = -p.Speed / p.LifeTime;
        }

        public void AddColoredParticles(Vector2 location, Color color)
        {
            // Min and max are both 50, so a burst has 50 particles, or fewer if the free pool runs
            // out first.
            int particleToRelease = (int)CometGame.RandomBetween(minParticles, maxParticles);

            for (int i = 0; i < particleToRelease && freeParticles.Count > 0; i++)
            {
                Particle p = freeParticles.Dequeue();

                InitializeParticle(p, location);

                // The tint is applied after initialisation so it replaces whatever color that step
                // set.
                p.Color = color;
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (Particle p in particles)
            {
                if (p.TimeSinceStart < p.LifeTime)
                {
                    float normalizedLifetime = p.TimeSinceStart / p.LifeTime;

                    float alpha = 1.0f - normalizedLifetime;

                    Color color = new Color(p.Color, alpha);

                    // Scale grows from half the base at birth to the full base at the end; at n =
                    // 0.5 scale is 0.75 of the base and alpha is 0.5.
                    float scale = p.Scale * (1.0f - (0.5f) * (1.0f - normalizedLifetime));

                    spriteBatch.Draw(texture, p.Position, null, color, p.Rotation, origin, scale, SpriteEffects.None, 0.0f);
                }
            }
        }
    }
}
