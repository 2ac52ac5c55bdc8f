/*
 * Times and places spawns of mines or comets for the action screen. Initialize turns the screen's
 * spawn rate into a range of intervals in milliseconds and picks the first interval. TimeForSpawn
 * must be called every frame to add up elapsed time, and it returns true once per interval.
 * SpawnObject then gives a position, with the heading packed into Z. UpdateSpawnRates recomputes
 * the range when rates change, but the interval already picked still runs until the next spawn.
 */
using Microsoft.Xna.Framework;
using System;
using Comet.Screens;

namespace Comet.Core
{
    public class SpawnPoint : DrawableGameComponent
    {
        public enum SpawnObjectTypes { Mine, Comet };
        public enum SpawnFacing { South, East, West };

        public Vector2 Location;
        ActionScreen actionScreen;

        int minSpawnTime;
        int maxSpawnTime;
        int nextSpawnTime;

        protected TimeSpan elapsedTime = TimeSpan.Zero;

        Random random;

        SpawnFacing facing;
        SpawnObjectTypes spawnObjectTypes;

        public SpawnPoint(Game game, ActionScreen actionScreen, Vector2 theLocation, SpawnFacing facing, SpawnObjectTypes types) : base(game)
        {
            this.actionScreen = actionScreen;
            Location = theLocation;
            this.facing = facing;
            this.spawnObjectTypes = types;
            // Seeding from the instance hash gives each spawn point its own sequence instead of
            // the clock-based default seed.
            random = new Random(this.GetHashCode());
        }

        public override void Initialize()
        {
            if (spawnObjectTypes == SpawnObjectTypes.Comet)
            {
                // The rate scales the interval, so a larger rate means slower spawning. For
                // example, a CometSpawnRate of 2 gives 200 to 1500 ms between comets.
                minSpawnTime = (int)(100f * actionScreen.CometSpawnRate);
                maxSpawnTime = (int)(750f * actionScreen.CometSpawnRate);
            }
            if (spawnObjectTypes == SpawnObjectTypes.Mine)
            {
                minSpawnTime = (int)(1000f * actionScreen.MineSpawnRate);
                maxSpawnTime = (int)(3000f * actionScreen.MineSpawnRate);
            }

            // Random.Next excludes maxSpawnTime. A rate of 0 makes both bounds 0, so a spawn is
            // due on every call, and a negative rate makes min greater than max, which throws.
            nextSpawnTime = random.Next(minSpawnTime, maxSpawnTime);
            base.Initialize();
        }

        public bool TimeForSpawn(GameTime gameTime)
        {
            elapsedTime += gameTime.ElapsedGameTime;

            if (elapsedTime >= TimeSpan.FromMilliseconds(nextSpawnTime))
            {
                nextSpawnTime = random.Next(minSpawnTime, maxSpawnTime);
                // Resetting to zero drops any overshoot, so the next interval is measured from the
                // frame of this spawn.
                elapsedTime = TimeSpan.Zero;
                return true;
            }
            return false;
        }

        public void UpdateSpawnRates()
        {
            if (spawnObjectTypes == SpawnObjectTypes.Comet)
            {
                minSpawnTime = (int)(100f * actionScreen.CometSpawnRate);
                maxSpawnTime = (int)(750f * actionScreen.CometSpawnRate);
            }
            if (spawnObjectTypes == SpawnObjectTypes.Mine)
            {
                minSpawnTime = (int)(1000f * actionScreen.MineSpawnRate);
                maxSpawnTime = (int)(3000f * actionScreen.MineSpawnRate);
            }
        }

        public Vector3 SpawnObject()
        {
            // X jitters by ±30% of the viewport width, and Y by −40% to +20% of its height. South
            // spawns use only the X offset, and East and West spawns use only the Y offset.
            int offSetX = (int)CometGame.RandomBetween(GraphicsDevice.Viewport.Width * -0.3f, GraphicsDevice.Viewport.Width * 0.3f);
            int offSetY = (int)CometGame.RandomBetween(GraphicsDevice.Viewport.Height * -0.4f, GraphicsDevice.Viewport.Height * 0.2f);

            // Z holds the heading in radians. East picks 0.4π to 0.6π, West picks 1.4π to 1.6π,
            // South is fixed at π, and any other facing gets 0.
            switch (facing)
            {
                case SpawnFacing.East:
                    return new Vector3(Location.X, Location.Y + offSetY, CometGame.RandomBetween(1.2566371f, 1.8849556f));
                case SpawnFacing.South:
                    return new Vector3(Location.X + offSetX, Location.Y, MathHelper.Pi);
                case SpawnFacing.West:
                    return new Vector3(Location.X, Location.Y + offSetY, CometGame.RandomBetween(4.3982296f, 5.0265484f));
                default:
                    return new Vector3(Location.X + offSetX, Location.Y, 0.0f);
            }
        }
    }
}
