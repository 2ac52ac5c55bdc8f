using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Comet.Core
{
    /// <summary>
    /// These are fire-and-forget components that feed a pool of pre-allocated particles,
    /// or hold on to a queue of pre-allocated particles.  This avoids instant death
    /// and reallocation of particles over and over as the game runs, and avoids garbage
    /// collection of those killed particles.  All you have to do in a game that uses this
    /// is to create the component, set its parameters, and 'inject' the particles when and where
    /// you want them.  At that point they go away on their own, and you don't have to manage them
    /// any more.
    /// </summary>
    public abstract class ParticleManager : DrawableGameComponent
    {
        /// <summary>
        /// Number of explosions that can be alive at once; Initialize multiplies it by maxParticles
        /// to size the pool, so zero gives an empty pool and AddParticles then spawns nothing.
        /// </summary>
        protected int howManyEffects;
        protected Particle[] particles;
        /// <summary>
        /// Holds exactly the particles not currently alive. Update puts one back only on the frame
        /// it expires, so each particle sits in the queue at most once.
        /// </summary>
        protected Queue<Particle> freeParticles;

        protected int minParticles;
        protected int maxParticles;

        protected float maxInitialSpeed;
        protected float minInitialSpeed;

        protected float minAcceleration;
        protected float maxAcceleration;

        protected float minRotationSpeed;
        protected float maxRotationSpeed;

        protected int minLifetime;
        protected int maxLifetime;

        protected float minScale;
        protected float maxScale;

        protected Texture2D texture;
        protected Vector2 origin;

        /// <summary>
        /// Sets the basic particle parameters differently for each version of the particle.
        /// This is an abstract method - all children must implement this method.
        /// </summary>
        protected abstract void DefineParticleParameters();

        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="game">A reference to our root Game object.</param>
        /// <param name="howManyEffects">How many simultaneous effects this
        /// component can support</param>
        public ParticleManager(Game game, int howManyEffects) : base(game)
        {
            // Only stored here; the pool is built in Initialize because DefineParticleParameters
            // must first set maxParticles.
            this.howManyEffects = howManyEffects;
        }

        /// <summary>
        /// Allocates the particles in an array, and puts them all into a queue.
        /// </summary>
        public override void Initialize()
        {
            // Must run before the allocation below, since the array and queue sizes depend on
            // maxParticles. With 3 effects and maxParticles 20, the pool holds 60 particles.
            DefineParticleParameters();
            //How many total particles should we have at any given time?
            particles = new Particle[howManyEffects * this.maxParticles];

            //Go ahead and get them all ready...
            freeParticles = new Queue<Particle>(howManyEffects * this.maxParticles);

            // Every slot gets an object, so Update and Draw can walk the whole array without null
            // checks.
            for (int i = 0; i < particles.Length; ++i)
            {
                particles[i] = new Particle();
                // A new particle is treated as dead by Update and Draw only while its
                // TimeSinceStart is not below its LifeTime.
                freeParticles.Enqueue(particles[i]);
            }

            // Runs after the pool exists, so nothing that base.Initialize triggers sees a null
            // array.
            base.Initialize();
        }

        /// <summary>
        /// Acutally inject some particle into the pool of active particles, so that
        /// they'll eventually be drawn.
        /// </summary>
        /// <param name="location">Where to spawn those particles.</param>
        public virtual void AddParticles(Vector2 location)
        {
            // How many particles should we use this time?
            int numParticles = (int)CometGame.RandomBetween(minParticles, maxParticles);

            // Then create that many!
            for (int i = 0; i < numParticles && freeParticles.Count > 0; ++i)
            {
                // Grab a particle from the freeParticles queue and initialize it
                Particle p = freeParticles.Dequeue();
                // When the queue runs dry the loop stops early, so a burst during heavy load is
                // just smaller, not an error.
                InitializeParticle(p, location);
            }
        }

        /// <summary>
        /// Initialize the Particle described by p
        /// </summary>
        /// <param name="p">The p we are initializing</param>
        /// <param name="location">Where to create this new particle.</param>
        protected virtual void InitializeParticle(Particle p, Vector2 location)
        {
            // These ranges come from the fields set in DefineParticleParameters. Both heading and
            // rotation are drawn from a full circle of 0 to 2π radians.
            p.Speed = (float)CometGame.RandomBetween(minInitialSpeed, maxInitialSpeed);
            p.Acceleration = (float)CometGame.RandomBetween(minAcceleration, maxAcceleration);
            // LifeTime is in milliseconds, matching the per-frame milliseconds added in
            // UpdateParticle.
            p.LifeTime = (float)CometGame.RandomBetween(minLifetime, maxLifetime);
            p.Scale = (float)CometGame.RandomBetween(minScale, maxScale);
            p.Heading = (float)CometGame.RandomBetween(0, MathHelper.TwoPi);
            p.RotationSpeed = (float)CometGame.RandomBetween(minRotationSpeed, maxRotationSpeed);
            p.Rotation = (float)CometGame.RandomBetween(0, MathHelper.TwoPi);

            p.Position = location;
            // Resetting this to 0 below LifeTime is what marks the particle alive for Update and
            // Draw.
            p.TimeSinceStart = 0;
            p.Color = Color.White;
        }

        /// <summary>
        /// Update the components values.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Update each particle
            foreach (Particle p in particles)
            {
                // If the particle has started and hasn't expired
                if (p.TimeSinceStart < p.LifeTime)
                {
                    // Update the particle, then get rid of it if it just expired
                    UpdateParticle(p, gameTime);
                    // Checked right after the update, so a particle goes back to the queue on the
                    // one frame it crosses LifeTime and never again while it stays dead.
                    if (p.TimeSinceStart >= p.LifeTime)
                        freeParticles.Enqueue(p);
                }
            }

            // Dead particles stay in the array and are only skipped, so this loop costs the full
            // pool size every frame.
            base.Update(gameTime);
        }

        /// <summary>
        /// Update a single particle, represented by Particle p
        /// </summary>
        /// <param name="p">The particle we want to update</param>
        /// <param name="gameTime">GameTime object</param>
        protected virtual void UpdateParticle(Particle p, GameTime gameTime)
        {
            // Increment Speed based on acceleration
            p.Speed += p.Acceleration * gameTime.ElapsedGameTime.Milliseconds;

            // Calculate the particle direction (normalized heading)
            Vector2 direction = CometGame.VectorFromAngle(p.Heading);
            // Speed is added per frame, not per millisecond, so movement depends on frame rate,
            // while acceleration and age are scaled by elapsed milliseconds.
            direction.Normalize();

            // Update position based on speed * direction
            p.Position += direction * p.Speed;

            // Increment rotation based on rotation speed
            p.Rotation += p.RotationSpeed;

            // Increment time since start
            p.TimeSinceStart += gameTime.ElapsedGameTime.Milliseconds;
        }

        /// <summary>
        /// Draw the entire particle component.
        /// </summary>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draw all active particles
            foreach (Particle p in particles)
            {
                // If the particle has begun and isn't expired
                if (p.TimeSinceStart < p.LifeTime)
                {
                    // Calculate how far through the particle's life we are
                    float normalizedLifetime = p.TimeSinceStart / p.LifeTime;

                    // Set the alpha based on the particle's lifetime
                    float alpha = 4 * normalizedLifetime * (1 - normalizedLifetime);
                    // Alpha follows 4t(1−t): 0 at birth, 1 at half life, back to 0 at the end. At
                    // t = 0.25 that gives 0.75.
                    Color color = new Color(p.Color, alpha);

                    // Set the scale based on the particle's lifetime
                    // Note: could easily change this to be based on speed or some other aspect
                    float scale = p.Scale * (.75f + .25f * normalizedLifetime);

                    // Draw the particle
                    spriteBatch.Draw(texture, p.Position, null, color,
                        p.Rotation, origin, scale, SpriteEffects.None, 0);
                }
            }

            // Scale grows from 75% to 100% of p.Scale across the life. Begin and End on
            // spriteBatch belong to the caller.
            base.Draw(gameTime);
        }





    }
}
