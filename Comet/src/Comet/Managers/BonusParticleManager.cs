using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Comet.Core;

namespace Comet.Managers
{
    /// <summary>
    /// This class manages a series of particles that celebrate the player's
    /// bonus events in the scene.
    /// </summary>
    public class BonusParticleManager : ParticleManager
    {
        /// <summary>
        /// This is the constructor for the BonusParticleManager class.
        /// </summary>
        /// <param name="game">A reference to the current game object.</param>
        /// <param name="howManyEffects">The maximum number of effects.</param>
        /// <param name="actionScreen">A reference to the action screen.</param>
        public BonusParticleManager(Game game, int howManyEffects, Screens.ActionScreen actionScreen)
            : base(game, howManyEffects)
        {
            texture = actionScreen.Content.Load<Texture2D>(
                "Graphics/Particles/Comet_Trail_Particle");
        }


        /// <summary>
        /// Sets the specific particle parameters for the particle manager.
        /// </summary>
        protected override void DefineParticleParameters()
        {
            // Exactly ten particles per burst, because the minimum and maximum counts are equal.
            minParticles = 10;
            maxParticles = 10;
            // Speeds are written as per-second values over 120, so 180/120 gives 1.5 and 360/120
            // gives 3.0.
            minInitialSpeed = 180.0f / 120f;
            maxInitialSpeed = 360.0f / 120f;
            minAcceleration = 0f;
            maxAcceleration = 0f;
            // A spin of at most pi/50 either way, about 3.6 degrees per step.
            minRotationSpeed = (float)(-Math.PI / 50f);
            maxRotationSpeed = (float)(Math.PI / 50f);
            minLifetime = 500;
            maxLifetime = 1000;
            minScale = 0.25f;
            maxScale = 0.75f;
            // The origin is the texture centre, so particles rotate and shrink about their middle.
            // Integer division drops the half pixel on odd sizes.
            origin = new Vector2(texture.Width/2, texture.Height/2);
        }


        /// <summary>
        /// Initializes a single particle in the pool.
        /// </summary>
        /// <param name="p">The particle to initialize the parameters for.</param>
        /// <param name="location">The (x,y) point to spawn the particle at.</param>
        protected override void InitializeParticle(Particle p, Vector2 location)
        {
            base.InitializeParticle(p, location);
            // The acceleration is the negative of speed over lifetime, so the particle slows down
            // over its life. For example, speed 2 and lifetime 800 give -0.0025.
            p.Acceleration = -p.Speed/p.LifeTime;
        }


        /// <summary>
        /// This function adds a single colored particle at a specified location
        /// in the game world, provided a particle remains in the pool
        /// (freeParticles.Count).
        /// </summary>
        /// <param name="location">The location to spawn the particles at.</param>
        /// <param name="color">The color to make all the particles.</param>
        public void AddColoredParticles(Vector2 location, Color color)
        {
            // The loop runs at most once, so each call adds one particle. When the pool is empty
            // the call does nothing.
            for (int i = 0; (i < 1) && freeParticles.Count > 0; ++i)
            {
                // Get a free particle from the queue and activate it.
                Particle particle = freeParticles.Dequeue();
                // The particle is initialized first, because the base initializer may set the
                // colour and this override must come after it.
                InitializeParticle(particle, location);

                // Set the final color.
                particle.Color = color;
            }
        }


        /// <summary>
        /// This function draws all the particles in the manager.
        /// </summary>
        /// <param name="gameTime">A time object with timing information.</param>
        /// <param name="spriteBatch">A reference to the spritebatch object to draw with.</param>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Expired particles are still in the list but are not drawn.
            foreach (Particle p in particles)
            {
                // Skip the expired particles.
                if (p.TimeSinceStart >= p.LifeTime)
                    continue;

                // This gives 0 at spawn and approaches 1 at expiry. For example, 250 out of 500
                // gives 0.5.
                float relativeAge = p.TimeSinceStart / p.LifeTime;

                // The particle should fade away over its lifetime.
                Color color = new Color(p.Color, 0.5f * (1 - relativeAge));

                // The particle should shrink over its life time.
                float scale = p.Scale * (1-relativeAge);

                // Draw the particle.
                spriteBatch.Draw(texture, p.Position, null, color, p.Rotation, origin, scale,
                    SpriteEffects.None, 0.0f);
            }
        }
    }
}
