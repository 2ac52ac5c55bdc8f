/*
 * Emits comet-trail particles, which are sprites that drift forward slowly, shrink and fade to
 * transparent over their lifetime. It fills in the ParticleManager base through
 * DefineParticleParameters and InitializeParticle. AddColoredParticles takes one particle from the
 * free queue and tints it. Draw renders only particles still inside their lifetime, at no more
 * than half opacity.
 */
using Microsoft.Xna.Framework;
using Comet.Core;
using Microsoft.Xna.Framework.Graphics;
using Comet.Screens;

namespace Comet.Managers
{
    public class CometTrailParticleManager : ParticleManager
    {
        public CometTrailParticleManager(Game game, int howManyEffects, ActionScreen actionScreen) : base(game, howManyEffects)
        {
            texture = actionScreen.Content.Load<Texture2D>(@"Graphics/Particles/Comet_Trail_Particle");
        }

        protected override void DefineParticleParameters()
        {
            minParticles = 30;
            maxParticles = 30;
            minInitialSpeed = 0.5f;
            maxInitialSpeed = 0.75f;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minRotationSpeed = 0.0f;
            maxRotationSpeed = 0.0f;
            minLifetime = 1000;
            maxLifetime = 3000;
            minScale = 0.25f;
            maxScale = 0.75f;
            origin = new Vector2(texture.Width / 2, texture.Height / 2);
        }

        protected override void InitializeParticle(Core.Particle p, Vector2 location)
        {
            p.Speed = CometGame.RandomBetween(minInitialSpeed, maxInitialSpeed);
            p.Acceleration = CometGame.RandomBetween(minAcceleration, maxAcceleration);
            p.LifeTime = CometGame.RandomBetween(minLifetime, maxLifetime);
            p.Scale = CometGame.RandomBetween(minScale, maxScale);
            // The heading is spread by ±0.1178 radians, about ±6.75 degrees, so the trail stays
            // narrow.
            p.Heading = CometGame.RandomBetween(-0.117809735f, 0.117809735f);
            p.RotationSpeed = 0.0f;
            p.Rotation = 0.0f;
            p.Position = location;
            p.TimeSinceStart = 0.0f;
            p.Color = Color.White;
            // This replaces the random acceleration set above so the particle's speed reaches zero
            // exactly at the end of its life. For example, speed 0.6 with lifetime 2000 gives
            // −0.0003.
            p.Acceleration = -p.Speed / p.LifeTime;
        }

        public void AddColoredParticles(Vector2 location, Color color)
        {
            int howManyExplosions = 1;
            int explosionsAdded = 0;
            // The loop adds at most one particle, and nothing happens when the free queue is
            // empty.
            while (explosionsAdded < howManyExplosions && freeParticles.Count > 0)
            {
                Core.Particle p = freeParticles.Dequeue();
                InitializeParticle(p, location);
                // The tint must come after InitializeParticle, which resets the color to white.
                p.Color = color;
                explosionsAdded++;
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (Core.Particle p in particles)
            {
                if (p.TimeSinceStart < p.LifeTime)
                {
                    // Alpha and scale both fall linearly. Halfway through its life a particle is
                    // drawn at alpha 0.25 and half its scale.
                    float normalizedLifetime = p.TimeSinceStart / p.LifeTime;
                    float alpha = 0.5f * (1.0f - normalizedLifetime);
                    Color c = new Color(p.Color, alpha);
                    float scale = p.Scale * (1.0f - normalizedLifetime);

                    spriteBatch.Draw(texture, p.Position, null, c, p.Rotation, origin, scale, SpriteEffects.None, 0.0f);
                }
            }
        }
    }
}
