/*
 * Builds and draws the end-of-game report. CalculateResults must run first. It reads the
 * ScoreKeeper, fills displayItems with six strings that Draw reads by index, builds the
 * achievement list while adding bonus points to finalScore, and adds this game's totals into
 * CometGame.CurrentServiceRecord. UpdateHighScores uses finalScore, or the raw score in trial
 * mode, so it belongs after CalculateResults. Draw places the fixed fields at hard-coded positions
 * and lists achievements only outside trial mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Comet.Core;
namespace Comet.Screens
{
    public class MissionReportScreen : GameScreen
    {
        /// <summary>
        /// Source of every per-game statistic; its values are read when CalculateResults runs.
        /// </summary>
        ScoreKeeper scoreKeeper;
        public ContentManager content = null;
        Texture2D texture = null;
        Texture2D unlockOverlay, controlOverlay, titleOverlay, headersOverlay;
        SpriteFont font, smallFont, achievementFont, largeFont;
        /// <summary>
        /// Only the first display item, the gamer name, is drawn here; the others use hard-coded
        /// coordinates in Draw.
        /// </summary>
        Vector2 displayPos;
        /// <summary>
        /// Top-left of the achievement column; each entry is drawn one achievementFont line lower.
        /// </summary>
        Vector2 achievementPos;
        /// <summary>
        /// displayItems order is fixed: name, mode, time, comet count, score, final score.
        /// </summary>
        List<string> displayItems, achievementItems;
        /// <summary>
        /// Starts as the player's score and grows by each achievement bonus.
        /// </summary>
        float finalScore;
        protected GamePadState oldGamePadState;
        public MissionReportScreen(Game game, IServiceProvider serviceProvider, ScoreKeeper scoreKeeper)
            : base(game)
        {
            this.scoreKeeper = scoreKeeper;
            content = new ContentManager(serviceProvider, "Content");
            texture = content.Load<Texture2D>("Graphics/Backgrounds/MissionReportScreenBackgroundImage");
            unlockOverlay = content.Load<Texture2D>("Graphics/Overlays/Mission_Report_unlock_Overlay");
            controlOverlay = content.Load<Texture2D>("Graphics/Overlays/Control_Line_Mission_Report");
            titleOverlay = content.Load<Texture2D>("Graphics/Overlays/MissionReportScreenType");
            headersOverlay = content.Load<Texture2D>("Graphics/Overlays/MissionReportScreenHeaders");
            font = content.Load<SpriteFont>("Fonts/TextFont");
            largeFont = content.Load<SpriteFont>("Fonts/TextFont");
            smallFont = content.Load<SpriteFont>("Fonts/MissionReportFont");
            achievementFont = content.Load<SpriteFont>("Fonts/FootnoteFont");
            displayPos = new Vector2(87, 330);
            achievementPos = new Vector2(730, 180);
            displayItems = new List<string>();
            achievementItems = new List<string>();
            oldGamePadState = GamePad.GetState(CometGame.controllingPlayer);
        }
        public override void Initialize()
        {
            base.Initialize();
        }
        /// <summary>
        /// Clearing both lists first avoids duplicate entries on a repeat call, but each call adds
        /// this game's totals to the service record again, so it should run once per game.
        /// </summary>
        public void CalculateResults(ActionScreen.GameMode gameMode)
        {
            displayItems.Clear();
            achievementItems.Clear();
            finalScore = 0f;
            finalScore = scoreKeeper.PlayerScore;
            int blueCount = 0, redCount = 0, yellowCount = 0, greenCount = 0;
            // cometList holds one colour per entry; its count is the comet total.
            int totalComets = scoreKeeper.cometList.Count();

            // Only these four colours are counted; any other colour raises the total without
            // filling a bucket, so the four ratios can sum below 1.
            foreach (Color c in scoreKeeper.cometList)
            {
                if (c == Color.Aqua)
                    blueCount++;
                if (c == Color.Red)
                    redCount++;
                if (c == Color.Lime)
                    greenCount++;
                if (c == Color.Yellow)
                    yellowCount++;
            }

            // With zero comets each ratio is 0/0, which is NaN; every comparison with NaN is
            // false, so neither colour-ratio award fires.
            float blueRatio = (float)blueCount / (float)totalComets;
            float redRatio = (float)redCount / (float)totalComets;
            float yellowRatio = (float)yellowCount / (float)totalComets;
            float greenRatio = (float)greenCount / (float)totalComets;
            // A mode not listed leaves the label empty.
            string gameModeString = "";
            switch (gameMode)
            {
                case ActionScreen.GameMode.Survival:
                    gameModeString = "SURVIVAL";
                    break;
                case ActionScreen.GameMode.TimeAttack:
                    gameModeString = "TIME ATTACK";
                    break;
                case ActionScreen.GameMode.Countdown:
                    gameModeString = "COUNTDOWN";
                    break;
            }
            displayItems.Add(CometGame.GamerName);
            displayItems.Add(gameModeString);
            // The leading 0 is literal text; 5 minutes 7 seconds gives "05:07". Minutes is the
            // 0–59 component, so hours are not shown.
            displayItems.Add(string.Format("0{0}:{1}", scoreKeeper.TotalGameLength.Minutes, scoreKeeper.TotalGameLength.Seconds.ToString("00")));
            // "#,0" adds group separators, for example 1234 becomes "1,234".
            displayItems.Add(string.Format("{0}", totalComets.ToString("#,0")));
            displayItems.Add(string.Format("{0}", scoreKeeper.PlayerScore.ToString("#,0")));
            // Zero deaths and ten or more deaths exclude each other, so at most one of these two
            // awards is given.
            if (scoreKeeper.deathCount == 0)
            {
                achievementItems.Add("INVINCIBLE!: No Saucers Lost (1,000,000)");
                finalScore += 1000000;
                CometGame.CurrentServiceRecord.Invincible = true;
            }
            if (scoreKeeper.deathCount >= 10)
            {
                achievementItems.Add("I'm an EXCELLENT Driver: 10 Saucers Lost (1,000)");
                finalScore += 1000;
                CometGame.CurrentServiceRecord.ExcellentDriver = true;
            }
            if (scoreKeeper.crashDeaths == 0)
            {
                achievementItems.Add("Keepie-Uppie: No Crashes (500,000)");
                finalScore += 500000;
                CometGame.CurrentServiceRecord.KeepieUppie = true;
            }
            if (scoreKeeper.mineDeaths == 0)
            {
                achievementItems.Add("Not Mine!: No Mines Hit (500,000)");
                finalScore += 500000;
                CometGame.CurrentServiceRecord.NotMine = true;
            }
            // Only the highest comet tier is awarded, but every lower tier's record flag is also
            // set; 450 comets earn 500,000 and set Master, FirstClass and Catcher.
            if (totalComets >= 800)
            {
                achievementItems.Add("Comet Smasher Extraordinaire: 800+ Comets (1,000,000)");
                finalScore += 1000000;
                CometGame.CurrentServiceRecord.CCExtra = true;
                CometGame.CurrentServiceRecord.CometCatcher = true;
                CometGame.CurrentServiceRecord.CCFirstClass = true;
                CometGame.CurrentServiceRecord.CCMaster = true;
            }
            else if (totalComets >= 400)
            {
                achievementItems.Add("Comet Smasher Master: 400+ Comets (500,000)");
                finalScore += 500000;
                CometGame.CurrentServiceRecord.CCMaster = true;
                CometGame.CurrentServiceRecord.CometCatcher = true;
                CometGame.CurrentServiceRecord.CCFirstClass = true;
            }
            else if (totalComets >= 200)
            {
                achievementItems.Add("Comet Smasher First Class: 200+ Comets (250,000)");
                finalScore += 250000;
                CometGame.CurrentServiceRecord.CCFirstClass = true;
                CometGame.CurrentServiceRecord.CometCatcher = true;
            }
            else if (totalComets >= 100)
            {
                achievementItems.Add("Comet Smasher: 100+ Comets (100,000)");
                finalScore += 100000;
                CometGame.CurrentServiceRecord.CometCatcher = true;
            }
            // More than half of the comets in one colour qualifies; 35 red out of 60 gives 0.583.
            if (blueRatio > 0.5f || redRatio > 0.5f || greenRatio > 0.5f || yellowRatio > 0.5f)
            {
                achievementItems.Add("My Favorite Color: Over 50% One Color Smashed (150,000)");
                finalScore += 150000;
                CometGame.CurrentServiceRecord.FavoriteColor = true;
            }
            // Every tracked colour must stay under 30%, so this never fires together with the
            // over-50% award.
            if (blueRatio < 0.3f && redRatio < 0.3f && greenRatio < 0.3f && yellowRatio < 0.3f)
            {
                achievementItems.Add("Equal Opportunity: Smashed All Colors Equally (50,000)");
                finalScore += 50000;
                CometGame.CurrentServiceRecord.EqualOpp = true;
            }
            // Colour-specific awards need at least 30 comets; 40 comets, all red, earn the
            // single-colour bonus plus the three no-colour bonuses, 2,300,000 in total.
            if (totalComets >= 30)
            {
                if (blueCount == totalComets || redCount == totalComets || greenCount == totalComets || yellowCount == totalComets)
                {
                    achievementItems.Add("INCONCEIVABLE!: Only Smashed One Color (2,000,000)");
                    finalScore += 2000000;
                    CometGame.CurrentServiceRecord.Inconceivable = true;
                }
                if (blueCount == 0)
                {
                    achievementItems.Add("Deep Freeze: No Blue Comets Smashed (100,000)");
                    finalScore += 100000;
                    CometGame.CurrentServiceRecord.DeepFreeze = true;
                }
                if (redCount == 0)
                {
                    achievementItems.Add("OWW! HOT!: No Red Comets Smashed (100,000)");
                    finalScore += 100000;
                    CometGame.CurrentServiceRecord.OwwwHot = true;
                }
                if (yellowCount == 0)
                {
                    achievementItems.Add("Are You Yella?: No Yellow Comets Smashed (100,000)");
                    finalScore += 100000;
                    CometGame.CurrentServiceRecord.Yella = true;
                }
                if (greenCount == 0)
                {
                    achievementItems.Add("Primary Colors: No Green Comets Smashed (100,000)");
                    finalScore += 100000;
                    CometGame.CurrentServiceRecord.PrimaryColors = true;
                }
            }
            // The vortex and extra-time awards apply only outside Survival.
            if (gameMode != ActionScreen.GameMode.Survival)
            {
                if (scoreKeeper.vortexCount >= 5)
                {
                    achievementItems.Add("H.G. Wells Award: 5 Time Vortices (100,000)");
                    finalScore += 100000;
                    CometGame.CurrentServiceRecord.HGWells = true;
                }
                //added time check
                if (scoreKeeper.TotalTimeAdded >= TimeSpan.FromMinutes(2))
                {
                    achievementItems.Add("Take a Break: Added 2 Minutes of Extra Time (200,000)");
                    finalScore += 200000;
                    CometGame.CurrentServiceRecord.TakeABreak = true;
                }
            }
            if (scoreKeeper.TenColorStreak)
            {
                achievementItems.Add("Streaker!: Smashed 10 of One Color in a Row (500,000)");
                finalScore += 500000;
                CometGame.CurrentServiceRecord.Streaker = true;
            }
            if (scoreKeeper.TenTimesMultiplier)
            {
                achievementItems.Add("Third Grade Math: Multiplier of 10x or More (500,000)");
                finalScore += 500000;
                CometGame.CurrentServiceRecord.ThirdGrade = true;
            }
            // Any mode qualifies; it needs both counters at zero.
            if(scoreKeeper.vortexCount == 0 && scoreKeeper.bonusCount == 0)
            {
                achievementItems.Add("Underachiever: No Multipliers or Time Vortices (10,000)");
                finalScore += 10000;
                CometGame.CurrentServiceRecord.Underachiever = true;
            }

            // Trial mode hides the final score; Draw then shows the unlock overlay instead of
            // achievements.
            if (Guide.IsTrialMode)
            {
                displayItems.Add("???");
            }
            else
            {
                displayItems.Add(string.Format("{0}", finalScore.ToString("#,0")));
            }
            // The following updates accumulate across games; counts and times are added to the
            // record.
            CometGame.CurrentServiceRecord.GamerName = CometGame.GamerName;
            CometGame.CurrentServiceRecord.GamesPlayed = CometGame.CurrentServiceRecord.GamesPlayed + 1;
            CometGame.CurrentServiceRecord.BlueComets = CometGame.CurrentServiceRecord.BlueComets + blueCount;
            CometGame.CurrentServiceRecord.RedComets = CometGame.CurrentServiceRecord.RedComets + redCount;
            CometGame.CurrentServiceRecord.YellowComets = CometGame.CurrentServiceRecord.YellowComets + yellowCount;
            CometGame.CurrentServiceRecord.GreenComets = CometGame.CurrentServiceRecord.GreenComets + greenCount;
            // Highest level and multiplier replace the stored value only when this game beats it.
            if (scoreKeeper.Levels.CurrentLevelDisplay > CometGame.CurrentServiceRecord.HighestLevel)
            {
                CometGame.CurrentServiceRecord.HighestLevel = scoreKeeper.Levels.CurrentLevelDisplay;
            }
            if (scoreKeeper.MaxMultiplier > CometGame.CurrentServiceRecord.HighestMultiplier)
            {
                CometGame.CurrentServiceRecord.HighestMultiplier = scoreKeeper.MaxMultiplier;
            }
            // Trial totals use the raw score, matching the hidden final score shown as "???".
            if (Guide.IsTrialMode)
            {
                CometGame.CurrentServiceRecord.TotalPoints = CometGame.CurrentServiceRecord.TotalPoints + scoreKeeper.PlayerScore;
            }
            else
            {
                CometGame.CurrentServiceRecord.TotalPoints = CometGame.CurrentServiceRecord.TotalPoints + finalScore;
            }
            // Play time is stored as seconds in a float.
            CometGame.CurrentServiceRecord.TotalTime = CometGame.CurrentServiceRecord.TotalTime + (float)scoreKeeper.TotalGameLength.TotalSeconds;
            CometGame.CurrentServiceRecord.TotalTimeAddedOn =
                CometGame.CurrentServiceRecord.TotalTimeAddedOn + (float)scoreKeeper.TotalTimeAdded.TotalSeconds;
            CometGame.CurrentServiceRecord.VorticesCaught = CometGame.CurrentServiceRecord.VorticesCaught + scoreKeeper.vortexCount;
            CometGame.CurrentServiceRecord.MineDeaths = CometGame.CurrentServiceRecord.MineDeaths + scoreKeeper.mineDeaths;
            CometGame.CurrentServiceRecord.CrashDeaths = CometGame.CurrentServiceRecord.CrashDeaths + scoreKeeper.crashDeaths;
            CometGame.CurrentServiceRecord.MegaBonuses = CometGame.CurrentServiceRecord.MegaBonuses + scoreKeeper.MegaBonusCount;
            if (CometGame.CurrentServiceRecord.LongestColorStreak < scoreKeeper.LongestColorStreak)
            {
                CometGame.CurrentServiceRecord.LongestColorStreak = scoreKeeper.LongestColorStreak;
            }
        }
        /// <summary>
        /// Builds an entry for this game and inserts it into the shared high-score list.
        /// </summary>
        public void UpdateHighScores(ActionScreen.GameMode gameMode)
        {
            CometGame.HighScore temp = new CometGame.HighScore();
            temp.GamerName = CometGame.GamerName;
            string modeString = "";
            switch (gameMode)
            {
                case ActionScreen.GameMode.Survival:
                    modeString = "SURVIVAL";
                    break;
                case ActionScreen.GameMode.TimeAttack:
                    modeString = "TIME ATTACK";
                    break;
                case ActionScreen.GameMode.Countdown:
                    modeString = "COUNTDOWN";
                    break;
            }
            temp.GameMode = modeString;
            if (Guide.IsTrialMode)
            {
                temp.Score = scoreKeeper.PlayerScore;
            }
            else
            {
                temp.Score = finalScore;
            }
            // The cast truncates fractional seconds.
            temp.TimeInSeconds = (int)scoreKeeper.TotalGameLength.TotalSeconds;

            // If the score beats no entry, nothing is inserted. Index 20 is dropped after the
            // insert, so the table keeps at most 20 entries; a shorter loaded table grows by one.
            for (int i = 0; i < CometGame.HighScoreList.Count(); i++)
            {
                // Strictly greater means ties go after existing entries; with scores 900, 500 and
                // 300, a new 500 lands at index 2.
                if (temp.Score > CometGame.HighScoreList[i].Score)
                {
                    CometGame.HighScoreList.Insert(i, temp);
                    if (CometGame.HighScoreList.Count() > 20)
                        CometGame.HighScoreList.RemoveAt(20);
                    return;
                }
            }
        }
        /// <summary>
        /// Indexes displayItems[0] to [5], so CalculateResults must have filled the list, otherwise
        /// the first index throws.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(texture, Vector2.Zero, Color.White);
            Vector2 tempPos = displayPos;
            float textHeight = largeFont.MeasureString("X").Y;
            spriteBatch.DrawString(font, displayItems[0], tempPos, CometGame.CometCoolTextColor);
            //move x
            tempPos.X = 260f;
            tempPos.Y = 378f;
            spriteBatch.DrawString(smallFont, displayItems[1], tempPos, CometGame.CometCoolTextColor);
            //move down
            tempPos.Y = 414f;
            spriteBatch.DrawString(smallFont, displayItems[2], tempPos, CometGame.CometCoolTextColor);
            //down some more
            tempPos.Y = 449f;
            spriteBatch.DrawString(smallFont, displayItems[3], tempPos, CometGame.CometCoolTextColor);
            //and some more......
            tempPos.Y = 485f;
            spriteBatch.DrawString(smallFont, displayItems[4], tempPos, CometGame.CometCoolTextColor);
            // The final score goes lower on the screen in the larger text font.
            tempPos.X = 300;
            tempPos.Y = 555;
            spriteBatch.DrawString(font, displayItems[5], tempPos, CometGame.CometCoolTextColor);
            // In trial mode the unlock overlay replaces the achievement list entirely.
            if (Guide.IsTrialMode)
            {
                spriteBatch.Draw(unlockOverlay, Vector2.Zero, Color.White);
            }
            else
            {
                //draw achievements
                int counter = 0;
                tempPos = achievementPos;
                textHeight = achievementFont.MeasureString("X").Y;
                for (int i = 0; i < achievementItems.Count(); i++)
                {
                    // Line y is the column top plus the row count times the line height; with a
                    // 20-pixel height the third entry sits at 180 + 40 = 220.
                    tempPos.Y = achievementPos.Y + (counter * textHeight);
                    spriteBatch.DrawString(achievementFont, achievementItems[i], tempPos, CometGame.CometCoolTextColor);
                    counter++;
                }
            }
            // The overlays are drawn after all the text so the title, headers and control line sit
            // on top.
            spriteBatch.Draw(titleOverlay, Vector2.Zero, Color.White);
            spriteBatch.Draw(headersOverlay, Vector2.Zero, Color.White);
            spriteBatch.Draw(controlOverlay, Vector2.Zero, Color.White);
            spriteBatch.End();
        }
    }
}
