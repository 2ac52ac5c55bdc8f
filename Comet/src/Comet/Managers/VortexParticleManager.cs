/*
 * Configures a swirling particle effect. Exactly 30 slow, long-lived particles are emitted. The
 * UpdateParticle override replaces straight-line motion: each update it turns the particle's
 * heading by a fixed step and moves it along the new heading, so the particles trace circles.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Comet.Core;
using Comet.Screens;
namespace Comet.Managers
{
    public class VortexParticleManager : ParticleManager
    {
        public VortexParticleManager(Game game, int howManyEffects, ActionScreen actionScreen)
            : base(game, howManyEffects)
        {
            texture = actionScreen.Content.Load<Texture2D>("Graphics/Particles/Vortex_Particle");
        }
        protected override void DefineParticleParameters()
        {
            minParticles = 30;
            // Equal minimum and maximum fix the count at 30.
            maxParticles = 30;
            minInitialSpeed = 0.15f;
            maxInitialSpeed = 0.75f;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minRotationSpeed = MathHelper.Pi / 200;
            maxRotationSpeed = MathHelper.Pi / 50;
            minLifetime = 2750;
            maxLifetime = 3250;
            origin = new Vector2(texture.Width / 2, texture.Height / 2);
            minScale = 0.75f;
            maxScale = 1.0f;
        }
        protected override void UpdateParticle(Particle p, GameTime gameTime)
        {
            // Acceleration is drawn from a zero range here, so speed stays constant unless another
            // step changes it.
            p.Speed += p.Acceleration * gameTime.ElapsedGameTime.Milliseconds;
            //add a heading now just like an actual object
            p.Heading += MathHelper.Pi / 100;
            // Normalizing keeps the step length equal to Speed whatever length the helper returns.
            Vector2 temp = CometGame.VectorFromAngle(p.Heading);
            temp.Normalize();
            p.Position += temp * p.Speed;
            // The sprite faces its direction of travel; the heading step is per update, not per
            // millisecond, so a full circle takes 200 updates (2π divided by π/100).
            p.Rotation = p.Heading;
            // Age advances by real elapsed milliseconds even though the turning is per frame.
            p.TimeSinceStart += gameTime.ElapsedGameTime.Milliseconds;
        }
    }
}
