/*
 * Sets up the trail particles for explosions: three to six small particles per effect, each
 * pointing along its heading and slowing from its initial speed. It loads the texture in the
 * constructor, fills in the base class's parameter ranges, and adjusts each particle after the
 * base setup.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Comet.Core;
using Comet.Screens;

namespace Comet.Managers
{
    public class ExplosionTrailParticleManager : ParticleManager
    {
        public ExplosionTrailParticleManager(Game game, int howManyEffects, ActionScreen actionScreen)
            : base(game, howManyEffects)
        {
            texture = actionScreen.Content.Load<Texture2D>("Graphics/Particles/Explosion_Trail_Particle");
        }

        protected override void DefineParticleParameters()
        {
            minParticles = 3;
            maxParticles = 6;
            minInitialSpeed = 2.5f;
            maxInitialSpeed = 4f;
            minAcceleration = 0f;
            maxAcceleration = 0f;
            minRotationSpeed = 0f;
            maxRotationSpeed = 0f;
            minLifetime = 650;
            maxLifetime = 1150;
            // Integer division puts the pivot at the texture's center, rounded down for odd sizes.
            origin = new Vector2(texture.Width / 2, texture.Height / 2);
            minScale = .5f;
            maxScale = 1f;
        }

        protected override void InitializeParticle(Core.Particle p, Vector2 location)
        {
            base.InitializeParticle(p, location);

            p.Rotation = p.Heading;
            // Acceleration is the negative of speed divided by lifetime, so it scales with each
            // particle. For example, speed 4 and lifetime 1000 give -0.004, which over the full
            // lifetime adds up to -4 and cancels the starting speed.
            p.Acceleration = -p.Speed / p.LifeTime;
        }
    }
}
