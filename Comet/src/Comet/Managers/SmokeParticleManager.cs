/*
 * Configures a particle effect for smoke using the same random-range scheme as the other particle
 * managers. It emits 15 to 20 non-spinning particles with speeds of 1 to 3 and lifetimes of 750 to
 * 1250.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Comet.Core;
using Comet.Screens;
namespace Comet.Managers
{
    public class SmokeParticleManager : ParticleManager
    {
        public SmokeParticleManager(Game game, int howManyEffects, ActionScreen actionScreen)
            : base(game, howManyEffects)
        {
            texture = actionScreen.Content.Load<Texture2D>("Graphics/Particles/Smoke_Particle");
        }
        protected override void DefineParticleParameters()
        {
            minParticles = 15;
            maxParticles = 20;
            minInitialSpeed = 1.0f;
            maxInitialSpeed = 3.0f;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            // Both rotation limits are zero, so smoke particles never spin.
            minRotationSpeed = 0.0f;
            maxRotationSpeed = 0.0f;
            minLifetime = 750;
            maxLifetime = 1250;
            origin = new Vector2(texture.Width / 2, texture.Height / 2);
            minScale = 0.5f;
            maxScale = 1.0f;
        }
        protected override void InitializeParticle(Particle p, Vector2 location)
        {
            base.InitializeParticle(p, location);
            // This overrides the zero acceleration range; speed 3 and lifetime 1000 give -0.003,
            // which slows each particle to rest as it expires.
            p.Acceleration = -p.Speed / p.LifeTime;
        }
    }
}
