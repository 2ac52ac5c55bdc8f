/*
 * Owns the active vortices: it creates and initialises them, updates and draws them in list order,
 * drops any that become disabled, and answers collision queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Comet.Core;
using Comet.Entities;
using Comet.Screens;

namespace Comet.Managers
{
    public class VortexManager : DrawableGameComponent
    {
        protected List<Vortex> vortexList;

        protected ActionScreen actionScreen;

        public VortexManager(Game game, ActionScreen actionScreen)
            : base(game)
        {
            this.actionScreen = actionScreen;
            vortexList = new List<Vortex>();
        }

        public override void Initialize()
        {
            vortexList.Clear();

            base.Initialize();
        }

        public Vortex AddNewVortex(Vector2 startPosition)
        {
            Vortex v = new Vortex(base.Game, actionScreen, startPosition);
            v.Initialize();
            vortexList.Add(v);
            // Index is the list position at insertion; later removals shift entries without
            // updating it.
            v.Index = vortexList.Count() - 1;
            return v;
        }

        public override void Update(GameTime gameTime)
        {
            for (int v = 0; v < vortexList.Count; v++)
            {
                vortexList[v].Update(gameTime);
                if (!vortexList[v].Enabled)
                {
                    vortexList.RemoveAt(v);
                    // Stepping back keeps the entry that slid into slot v from being skipped.
                    v--;
                }
            }

            base.Update(gameTime);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int v = 0; v < vortexList.Count; v++)
            {
                vortexList[v].Draw(gameTime, spriteBatch);
            }
        }

        public Vortex CheckForCollisions(Rectangle r)
        {
            // Returns the first vortex in list order whose bounds meet r, or null.
            for (int v = 0; v < vortexList.Count; v++)
            {
                if (vortexList[v].CheckCollision(r))
                    return vortexList[v];
            }

            return null;
        }
    }
}
