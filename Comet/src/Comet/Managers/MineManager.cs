/*
 * Keeps the live mines in one list, adding them on request, updating and drawing each one every
 * frame, and dropping any that report themselves inactive. Callers pass a rectangle to find the
 * first mine it touches, or ask for a mine-against-mine check that explodes the first overlapping
 * pair and reports where it happened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Comet.Core;
using Comet.Entities;
using Comet.Screens;

namespace Comet.Managers
{
    public class MineManager : DrawableGameComponent
    {
        protected List<Mine> mineList;
        ActionScreen actionScreen;
        AudioManager audioManager;

        public MineManager(Microsoft.Xna.Framework.Game game, ActionScreen actionScreen) : base(game)
        {
            this.actionScreen = actionScreen;
            mineList = new List<Mine>();
            audioManager = (AudioManager)Game.Services.GetService(typeof(AudioManager));            
        }

        public override void Initialize()
        {
            mineList.Clear();
            base.Initialize();
        }

        /// <summary>
        /// The new mine is initialized before it joins the list.
        /// </summary>
        public Mine AddNewMine(Vector2 startPosition, float heading)
        {
            Mine newMine = new Mine(Game, actionScreen, startPosition, heading);
            newMine.Initialize();
            mineList.Add(newMine);

            // Index is the mine's list position at insertion; Update removes entries later without
            // renumbering the rest.
            newMine.Index = mineList.Count() - 1;

            return newMine;
        }

        public List<Mine> GetMineList()
        {
            return mineList;
        }

        public override void Update(GameTime gameTime)
        {
            for (int i = 0; i < mineList.Count; i++)
            {
                mineList[i].Update(gameTime);
                // Removing at i shifts the next mine into slot i, so i is stepped back to avoid
                // skipping it.
                if (mineList[i].TheMineState == Mine.MineState.Inactive)
                {
                    mineList.RemoveAt(i);
                    i--;
                }
            }
            base.Update(gameTime);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int i = 0; i < mineList.Count; i++)
            {
                mineList[i].Draw(gameTime, spriteBatch);
            }
        }

        /// <summary>
        /// Returns the first mine in list order that collides with r, or null when none does or the
        /// list is empty.
        /// </summary>
        public Mine CheckForCollisions(Rectangle r)
        {
            for (int i = 0; i < mineList.Count; i++)
            {
                if (mineList[i].CheckCollision(r))
                    return mineList[i];
            }

            return null;


        }

        public Vector2 CheckForMineCollisions()
        {
            Vector2 noCollisionVector = new Vector2(-1, -1);
            for (int i = 0; i < mineList.Count; i++)
            {
                // Starting j at i visits each unordered pair once; the i == j case is skipped so a
                // mine never collides with itself.
                for (int j = i; j < mineList.Count; j++)
                {
                    if (i != j)
                    {
                        if (mineList[j].CheckCollision(mineList[i].MineBounds) == true)
                        {
                            mineList[j].ExplodeMine();
                            mineList[i].ExplodeMine();
                            // Only the first overlapping pair is handled per call, and the second
                            // mine's position is returned.
                            return mineList[j].Position;
                        }
                    }
                }
            }
            // (-1, -1) signals that no pair collided.
            return noCollisionVector;
        }
    }
}
