/*
 * Owns the live comets for the action screen and drives them each frame. Update advances every
 * comet, explodes any active comet that reaches the ground level with a burst of matching colored
 * particles, and drops comets once they become inactive. Queries let other code find the first
 * active comet hitting a rectangle, detect and explode one colliding pair of comets, or find the
 * nearest active comet of a given color. ShowLabels controls whether Draw adds each comet's label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Comet.Core;
using Comet.Entities;
using Comet.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Comet.Managers
{
    public class CometManager : DrawableGameComponent
    {
        protected List<ColoredComet> cometList;
        public bool ShowLabels;
        ActionScreen actionScreen;

        public CometManager(Game game, ActionScreen actionScreen)
            : base(game)
        {
            this.actionScreen = actionScreen;
            cometList = new List<ColoredComet>();
        }

        public override void Initialize()
        {
            cometList.Clear();
            ShowLabels = false;
            base.Initialize();
        }

        public ColoredComet AddNewComet(Vector2 startPosition, float heading)
        {
            ColoredComet comet = new ColoredComet(Game, actionScreen, 
                startPosition, heading); 
            comet.Initialize();
            cometList.Add(comet);
            // Index records the comet's position in the list at the moment it is added.
            comet.Index = cometList.Count() - 1;
            return comet;
        }

        public override void Update(GameTime gameTime)
        {
            // The loop reads cometList.Count on every pass because items can be removed during it.
            for (int i = 0; i < cometList.Count; i++)
            {
                cometList[i].Update(gameTime);

                // Exploding also spawns particles at the comet's Head in its own color.
                if (cometList[i].TheCometState == ColoredComet.CometState.Active &&
                    cometList[i].CometBounds.Bottom >= actionScreen.
                    GroundLevel())
                {
                    cometList[i].ExplodeComet();
                    actionScreen.cometExpParticleManager.AddColoredParticles(
                        cometList[i].Head, cometList[i].Color);
                }

                if (cometList[i].TheCometState == ColoredComet.CometState.Inactive)
                {
                    cometList.RemoveAt(i);
                    // After RemoveAt, the next comet moves into slot i; stepping back keeps it
                    // from being skipped.
                    i--;
                }
            }
            base.Update(gameTime);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {

            for (int i = 0; i < cometList.Count; i++)
            {
                cometList[i].Draw(gameTime, spriteBatch);
                
                // draw text only if not using the no-labels option
                if (ShowLabels)
                {
                    cometList[i].DrawLabel(gameTime, spriteBatch);
                }
            }
            
            base.Draw(gameTime);
        }

        /// <summary>
        /// Returns the first active comet in list order whose collision test hits r, or null if
        /// none does.
        /// </summary>
        public ColoredComet CheckForCollisions(Rectangle r)
        {
            for (int i = 0; i < cometList.Count; i++)
            {
                if (cometList[i].CheckCollision(r) && 
                    cometList[i].TheCometState == ColoredComet.CometState.Active)
                {
                    return cometList[i];
                }
            }
            return null;
        }

        public Vector2 CheckForCometCollisions()
        {
            Vector2 position = new Vector2(-1, -1);

            for (int i = 0; i < cometList.Count; i++)
            {
                // Starting j at i and skipping i == j tests each pair only once. Comets whose
                // bottom edge is at 150 or above are left out.
                for (int j = i; j < cometList.Count; j++)
                {
                    if (i != j &&
                        cometList[i].CometBounds.Bottom > 150
                        && cometList[j].CometBounds.Bottom > 150)
                    {
                        if (cometList[j].CheckCollision(cometList[i].CometBounds) 
                            && cometList[j].TheCometState == ColoredComet.CometState.Active
                            && cometList[i].TheCometState == ColoredComet.CometState.Active)
                        {
                            cometList[j].ExplodeComet();
                            cometList[i].ExplodeComet();
                            // Only the first colliding pair found is exploded per call; the return
                            // value is the position of the later comet in the list.
                            return cometList[j].Position;
                        }
                    }
                }
            }
            // (-1, -1) is returned when no pair collided, so callers must check for it.
            return position;
        }

        public ColoredComet FindNearestComet(Vector2 theLocation, Color theColor)
        {
            float distance = 0;
            float nearest = 0;
            ColoredComet nearestComet = null;

            // Only comets closer than 1000 can be picked. Candidates must also match the color
            // exactly, be active, and have a bottom edge above 600; otherwise the result is null.
            nearest = 1000;

            for (int i = 0; i < cometList.Count; i++)
            {
                if (cometList[i].Color == theColor &&
                    cometList[i].TheCometState == ColoredComet.CometState.Active &&
                    cometList[i].CometBounds.Bottom < 600)
                {
                    distance = Vector2.Distance(cometList[i].Position, theLocation);
                    if (distance < nearest)
                    {
                        nearest = distance;
                        nearestComet = cometList[i];
                    }
                }
            }

            return nearestComet;
        }
    }
}
