/*
 * Configures a particle effect for explosions. The constructor loads the particle texture through
 * the action screen's content manager. DefineParticleParameters sets the random ranges: 25 to 30
 * fast particles that spin slowly either way and live 0.5 to 1 second.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Comet.Core;
using Comet.Screens;
namespace Comet.Managers
{
    public class ExplosionParticleManager : ParticleManager
    {
        public ExplosionParticleManager(Game game, int howManyEffects, ActionScreen actionScreen)
            : base(game, howManyEffects)
        {
            texture = actionScreen.Content.Load<Texture2D>("Graphics/Particles/Explosion_Particle");
        }
        protected override void DefineParticleParameters()
        {
            minParticles = 25;
            maxParticles = 30;
            minInitialSpeed = 1.0f;
            maxInitialSpeed = 2.0f;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minRotationSpeed = -MathHelper.Pi / 50;
            maxRotationSpeed = MathHelper.Pi / 50;
            minLifetime = 500;
            maxLifetime = 1000;
            // Centres the origin so each particle rotates and scales about its middle.
            origin = new Vector2(texture.Width / 2, texture.Height / 2);
            minScale = 0.5f;
            maxScale = 1.0f;
        }
        protected override void InitializeParticle(Particle p, Vector2 location)
        {
            base.InitializeParticle(p, location);
            // Negative speed divided by lifetime: speed 2 and lifetime 1000 give -0.002, so
            // per-millisecond steps bring the speed to zero at the end of life.
            p.Acceleration = -p.Speed / p.LifeTime;
        }
    }
}
