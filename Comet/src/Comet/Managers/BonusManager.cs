/*
 * Keeps a list of BonusZone objects for the action screen. AddNewBonus creates and initializes
 * each zone. Update advances the zones and removes any that report not Enabled. Draw renders them
 * with the caller's SpriteBatch. CheckForCollisions returns the first zone overlapping a
 * rectangle. Initialize empties the list, so zones do not survive a re-initialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Comet.Core;
using Comet.Screens;
using Comet.Entities;
namespace Comet.Managers
{
    public class BonusManager : DrawableGameComponent
    {
        protected List<BonusZone> BonusList;
        protected ActionScreen actionScreen;
        public BonusManager(Game game, ActionScreen actionScreen)
            : base(game)
        {
            this.actionScreen = actionScreen;
            BonusList = new List<BonusZone>();
        }
        public override void Initialize()
        {
            BonusList.Clear();
            base.Initialize();
        }
        public BonusZone AddNewBonus(Vector2 startPosition, int multiplier)
        {
            BonusZone temp = new BonusZone(Game,actionScreen, startPosition, multiplier);
            // Initializes the zone before it is stored, so it is ready for the next Update.
            temp.Initialize();
            BonusList.Add(temp);
            // Index records the zone's list position at the moment it is added.
            temp.Index = BonusList.Count() - 1;
            return temp;
        }
        public override void Update(GameTime gameTime)
        {
            for (int i = 0; i < BonusList.Count; i++)
            {
                // A zone is updated first and then checked, so it gets its final update in the
                // frame it turns disabled.
                BonusList[i].Update(gameTime);
                if (!BonusList[i].Enabled)
                {
                    BonusList.RemoveAt(i);
                }
            }
            base.Update(gameTime);
        }
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int i = 0; i < BonusList.Count; i++)
            {
                BonusList[i].Draw(gameTime, spriteBatch);
            }
        }
        /// <summary>
        /// Scans in insertion order and returns the first hit, or null when nothing overlaps, so
        /// callers must check for null.
        /// </summary>
        public BonusZone CheckForCollisions(Rectangle r)
        {
            for (int i = 0; i < BonusList.Count; i++)
            {
                if (BonusList[i].CheckCollision(r))
                {
                    return BonusList[i];
                }
            }
            return null;
        }
    }
}
