/*
 * Draws one of three views, picked by the public TheLeaderboardMode field: the high score table,
 * the current player's service record statistics, or the award checklist. Draw reads cached fields
 * and the two award lists, and only CalculateServiceRecord fills them, so call it before showing
 * the service record or awards views. Until it runs, the award lists are empty and the statistics
 * show their defaults. Update scrolls a seven-row window over the high scores or the awards when a
 * D-pad button is released, and Show moves both windows back to the top. Draw paints everything
 * inside one SpriteBatch Begin/End pair: the background first, then the view's content, then the
 * control and type overlays, then the trial footnote.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Comet.Core;
#endregion

namespace Comet.Screens
{
    /// <summary>
    /// This screen shows the high score list, the current player's
    /// service record and the list of awards.
    /// </summary>
    public class LeaderboardScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Update and Draw branch on this value. Nothing in this class assigns TheLeaderboardMode
        /// after it is set to HighScores, so outside code switches views.
        /// </summary>
        public enum LeaderboardMode
        {
            HighScores,
            ServiceRecord,
            Awards,
        }

        /// <summary>
        /// Every texture and font below comes from this ContentManager, which the constructor roots
        /// at the "Content" folder.
        /// </summary>
        public ContentManager content;
        Texture2D texture;
        Texture2D controlOverlay;
        Texture2D typeOverlay;
        Texture2D linesOverlay;
        Texture2D linesOverlay2;
        Texture2D awardCompleteTag;
        SpriteFont headerFont;
        SpriteFont listFont;
        /// <summary>
        /// Draw reads only Left and Top from this rectangle: Top is the Y of every view's title,
        /// and Left is the X of the rank numbers in the high score table.
        /// </summary>
        Rectangle displayRect;

        protected GamePadState oldGamePadState;

        /// <summary>
        /// Index of the first high score row on screen. Update keeps it between 0 and
        /// HighScoreList.Count() - 7, so a full page of seven rows stays visible.
        /// </summary>
        int startList = 0;
        /// <summary>
        /// Index of the first award row on screen, kept in the same range against awardsTextList.
        /// </summary>
        int startAwardList = 0;
        public LeaderboardMode TheLeaderboardMode = LeaderboardMode.HighScores;
        String footnoteText;
        Vector2 footnotePosition;
        SpriteFont footnoteFont;

        /// <summary>
        /// The fields from here down are cached values that CalculateServiceRecord writes and Draw
        /// reads. They keep their last computed values until that method runs again. totalComets is
        /// a float, so the colour percentages use floating-point division.
        /// </summary>
        float totalComets = 0;
        TimeSpan averageTime;
        TimeSpan averageTimeAddedOn;
        TimeSpan totalTime;
        TimeSpan totalTimeAddedOn;
        TimeSpan averageLifeLength;
        float totalDeaths = 0;
        float avgDeaths = 0;
        float avgScore = 0;
        float avgComets = 0;
        float blueCaughtPercent = 0;
        float redCaughtPercent = 0;
        float yellowCaughtPercent = 0;
        float greenCaughtPercent = 0;

        /// <summary>
        /// These two lists are parallel: awardsBoolList[i] says whether the award described by
        /// awardsTextList[i] has been earned, so both must be filled in the same order.
        /// </summary>
        List <bool> awardsBoolList;
        List <String> awardsTextList;
        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public LeaderboardScreen(Game game, IServiceProvider serviceProvider)
            : base(game)
        {
            // All loads below go through this manager, so it must be created before any asset is
            // requested.
            content = new ContentManager(serviceProvider, "Content");
            
            // Load graphics                
            texture = content.Load<Texture2D>("Graphics/Backgrounds/ScoreboardScreenBackgroundImage");
            controlOverlay = content.Load<Texture2D>("Graphics/Overlays/Control_Line_High_Scores");
            typeOverlay = content.Load<Texture2D>("Graphics/Overlays/ScoreboardScreenType");
            linesOverlay = content.Load<Texture2D>("Graphics/Overlays/ScoreboardScreenLines");
            linesOverlay2 = content.Load<Texture2D>("Graphics/Overlays/ScoreboardScreenLines2");
            headerFont = content.Load<SpriteFont>("Fonts/MenuFont");
            listFont = content.Load<SpriteFont>("Fonts/LeaderboardList");
            awardCompleteTag = content.Load<Texture2D>("Graphics/Overlays/Award_Complete");
            footnoteFont = content.Load<SpriteFont>("Fonts/FootnoteFont");
            // An 840 by 420 area at (220, 250); only its top-left corner feeds the layout.
            displayRect = new Rectangle(220, 250, 840, 420);
            // Seeding the previous state gives Update something to compare against on its first
            // frame, since a scroll fires only on a pressed-to-released change.
            oldGamePadState = GamePad.GetState(CometGame.controllingPlayer);

            awardsBoolList = new List<bool>();
            awardsTextList = new List<String>();

            footnotePosition = new Vector2(130, 600);
            // Draw shows this line only while Guide.IsTrialMode is true.
            footnoteText = "DEMO VERSION - DATA WILL NOT BE SAVED.";
        }

        /// <summary>
        /// Resets the scroll positions and shows the screen.
        /// </summary>
        public override void Show()
        {
            // Both windows return to the top each time the screen opens. The statistics are not
            // recalculated here; that needs a separate call to CalculateServiceRecord.
            startAwardList = 0;
            startList = 0;
            base.Show();
        }

        /// <summary>
        /// Calcs the current service records for display
        /// </summary>
        public void CalculateServiceRecord()
        {
            # region ScopeRegion
            // Every average divides by GamesPlayed, so averages are computed only after at least
            // one game; otherwise the else branch zeroes them.
            if (CometGame.CurrentServiceRecord.GamesPlayed > 0)
            {
                // Total comets is the sum of the four colour counters; for example, 30 blue, 40
                // red, 20 yellow and 30 green give 120.
                totalComets = CometGame.CurrentServiceRecord.BlueComets + CometGame.CurrentServiceRecord.RedComets +
                    CometGame.CurrentServiceRecord.YellowComets + CometGame.CurrentServiceRecord.GreenComets;

                totalTime = TimeSpan.FromSeconds(CometGame.CurrentServiceRecord.TotalTime);
                // Average seconds per game. For example, TotalTime 600 over 4 games gives 150
                // seconds, which Draw shows as "02:30".
                averageTime = TimeSpan.FromSeconds(CometGame.CurrentServiceRecord.TotalTime / CometGame.CurrentServiceRecord.GamesPlayed);

                totalTimeAddedOn = TimeSpan.FromSeconds(CometGame.CurrentServiceRecord.TotalTimeAddedOn);
                averageTimeAddedOn = TimeSpan.FromSeconds(CometGame.CurrentServiceRecord.TotalTimeAddedOn / CometGame.CurrentServiceRecord.GamesPlayed);

                // Saucers lost combines mine deaths and crash deaths; Draw shows this as SAUCERS
                // DESTROYED and lists the two parts below it.
                totalDeaths = CometGame.CurrentServiceRecord.MineDeaths + CometGame.CurrentServiceRecord.CrashDeaths;

                // With no deaths, the whole play time counts as a single life, which avoids
                // dividing by zero.
                if (totalDeaths > 0)
                    averageLifeLength = TimeSpan.FromSeconds(CometGame.CurrentServiceRecord.TotalTime / totalDeaths);
                else
                    averageLifeLength = totalTime;

                // The float cast keeps fractions: 7 deaths over 2 games gives 3.5, which Draw
                // prints with one decimal.
                avgDeaths = (float)totalDeaths / CometGame.CurrentServiceRecord.GamesPlayed;

                avgComets = (float)totalComets / CometGame.CurrentServiceRecord.GamesPlayed;

                // The average score is later printed with "#,0", so it is rounded to a whole
                // number only on screen.
                avgScore = (float)CometGame.CurrentServiceRecord.TotalPoints / CometGame.CurrentServiceRecord.GamesPlayed;
            }

            else
            {
                // With no games played, each derived value is set to zero so Draw shows zeros
                // rather than values left from an earlier record.
                totalComets = 0;
                totalTime = TimeSpan.Zero;
                averageTime = TimeSpan.Zero;
                totalTimeAddedOn = TimeSpan.Zero;
                averageTimeAddedOn = TimeSpan.Zero;
                avgComets = 0;
                avgScore = 0;
                avgDeaths = 0;
                averageLifeLength = TimeSpan.Zero;
            }

            //percent caught
            if (totalComets > 0)
            {
                // Each colour's share of all comets as a percentage. With 30 blue out of 120,
                // blueCaughtPercent is 25, drawn as "25.0%". The four shares together make 100
                // apart from float rounding.
                blueCaughtPercent = 100 * (float)CometGame.CurrentServiceRecord.BlueComets / totalComets;
                redCaughtPercent = 100 * (float)CometGame.CurrentServiceRecord.RedComets / totalComets;
                greenCaughtPercent = 100 * (float)CometGame.CurrentServiceRecord.GreenComets / totalComets;
                yellowCaughtPercent = 100 * (float)CometGame.CurrentServiceRecord.YellowComets / totalComets;
            }

            else
            {
                // With no comets, every percentage is zero, so the division above never sees a
                // zero divisor.
                blueCaughtPercent = 0;
                redCaughtPercent = 0;
                yellowCaughtPercent = 0;
                greenCaughtPercent = 0;

            }

            // Award List
            awardsBoolList.Clear();
            // Both lists are cleared first so that repeated calls rebuild them instead of
            // appending a second copy. The order of the Add calls below sets the index pairing.
            awardsTextList.Clear();

            // Twenty flags are added here, matching the twenty texts below position for position.
            // A new award needs an entry at the same position in both lists.
            awardsBoolList.Add(CometGame.CurrentServiceRecord.Invincible);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.ExcellentDriver);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.KeepieUppie);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.NotMine);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.CometCatcher);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.CCFirstClass);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.CCMaster);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.CCExtra);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.FavoriteColor);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.EqualOpp);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.Inconceivable);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.DeepFreeze);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.OwwwHot);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.Yella);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.PrimaryColors);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.HGWells);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.TakeABreak);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.Streaker);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.ThirdGrade);
            awardsBoolList.Add(CometGame.CurrentServiceRecord.Underachiever);

            // Each text pairs with the flag at the same index above; the Awards view draws them in
            // this order.
            awardsTextList.Add("INVINCIBLE!: No Saucers Lost During an Entire Game");
            awardsTextList.Add("I'm an EXCELLENT Driver: 10 or More Saucers Lost During a Single Game");
            awardsTextList.Add("Keepie-Uppie: No Saucers Crashed into the Planet");
            awardsTextList.Add("Not Mine!: No Saucers Destroyed by Mines or Satellites");
            awardsTextList.Add("Comet Smasher: 100+ Comets Smashed in a Single Game");
            awardsTextList.Add("Comet Smasher First Class: 200+ Comets Smashed in a Single Game");
            awardsTextList.Add("Comet Smasher Master: 400+ Comets Smashed in a Single Game");
            awardsTextList.Add("Comet Smasher Extraordinaire: 800+ Comets Smashed in a Single Game");
            awardsTextList.Add("My Favorite Color: Over 50% of One Color Comet Smashed");
            awardsTextList.Add("Equal Opportunity: Smashed All Colors Equally (<30%)");
            awardsTextList.Add("INCONCEIVABLE!: Only Smashed One Color Comet in an Entire Game, Minimum 30 Smashed");
            awardsTextList.Add("Deep Freeze: No Blue Comets Smashed in an Entire Game");
            awardsTextList.Add("OWW! HOT!: No Red Comets Smashed in an Entire Game");
            awardsTextList.Add("Are You Yella?: No Yellow Comets Smashed in an Entire Game");
            awardsTextList.Add("Primary Colors: No Green Comets Smashed in an Entire Game");
            awardsTextList.Add("H.G. Wells Award: 5 Time Vortices Flown Through in a Single Game");
            awardsTextList.Add("Take a Break: Added 2 Minutes of Extra Time in a Single Game");
            awardsTextList.Add("Streaker!: Smashed 10 or More Comets of One Color in a Row");
            awardsTextList.Add("Third Grade Math: Earned a Multiplier of 10x or More");
            awardsTextList.Add("Underachiever: No Multiplier or Time Vortex Bonuses in an Entire Game");

            #endregion
        }

        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the state of the screen. Scrolls the high score list or
        /// the award list when the D-pad is pressed.
        /// </summary>
        /// 
        public override void Update(GameTime gameTime)
        {
            #region Scope
            //HighScores
            if (TheLeaderboardMode == LeaderboardMode.HighScores)
            {
                // The pad is polled only while a scrolling view is active; the service record view
                // reads no input here.
                GamePadState gamePadState = GamePad.GetState(CometGame.controllingPlayer);

                //scroll up or down
                bool dPadDownPressed = oldGamePadState.DPad.Down == ButtonState.Pressed &&
                    gamePadState.DPad.Down == ButtonState.Released;
                // A scroll step counts when a direction was pressed last frame and is released
                // now, so it fires once per press, on release. Holding the button does not repeat
                // it.
                bool dPadUpPressed = oldGamePadState.DPad.Up == ButtonState.Pressed &&
                    gamePadState.DPad.Up == ButtonState.Released;

                // The click plays for every release, even when the window is already at its limit
                // and does not move.
                if (dPadDownPressed || dPadUpPressed)
                {
                    //play a sound
                    audioManager.PlaySound(AudioManager.CometSoundEffects.MenuClick);

                }

                if (dPadDownPressed)
                {
                    // The upper bound leaves seven rows on the last page. With 20 scores,
                    // startList stays between 0 and 13.
                    startList = (int)MathHelper.Clamp(startList + 1, 0, CometGame.HighScoreList.Count() - 7);
                }
                if (dPadUpPressed)
                {
                    // Moving up is clamped at 0, so the first row never goes above the top of the
                    // list.
                    startList = (int)MathHelper.Clamp(startList - 1, 0, CometGame.HighScoreList.Count() - 7);
                }

                // The current state becomes the previous one for the next frame's release test.
                // This is stored only inside the active view's branch.
                oldGamePadState = gamePadState;
            }
            //Awards
            else if (TheLeaderboardMode == LeaderboardMode.Awards)
            {
                // The awards view polls the same controller and applies the same release rule as
                // the high score view.
                GamePadState gamePadState = GamePad.GetState(CometGame.controllingPlayer);

                //scroll up or down
                bool dPadDownPressed = oldGamePadState.DPad.Down == ButtonState.Pressed &&
                    gamePadState.DPad.Down == ButtonState.Released;
                bool dPadUpPressed = oldGamePadState.DPad.Up == ButtonState.Pressed &&
                    gamePadState.DPad.Up == ButtonState.Released;

                if (dPadDownPressed || dPadUpPressed)
                {
                    //play a sound
                    audioManager.PlaySound(AudioManager.CometSoundEffects.MenuClick);
                }

                if (dPadDownPressed)
                {
                    // With the twenty awards built by CalculateServiceRecord, startAwardList runs
                    // from 0 to 13.
                    startAwardList = (int)MathHelper.Clamp(startAwardList + 1, 0, awardsTextList.Count() - 7);
                }
                if (dPadUpPressed)
                {
                    // Moving up stops at the first award.
                    startAwardList = (int)MathHelper.Clamp(startAwardList - 1, 0, awardsTextList.Count() - 7);
                }

                // The state is saved here as well, so the next frame's comparison stays correct in
                // this view.
                oldGamePadState = gamePadState;
            }
            #endregion

            // The base update still runs in every view, including the service record, which has no
            // input handling of its own.
            base.Update(gameTime);
        }


        /// <summary>
        /// Draws the leaderboard screen.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            #region Scope
            // Start drawing
            spriteBatch.Begin();

            //Background Image
            spriteBatch.Draw(texture, Vector2.Zero, Color.White);

            //HighScores
            if (TheLeaderboardMode == LeaderboardMode.HighScores)
            {
                // The rank numbers use displayRect.Left (220) as their X, and the title starts at
                // displayRect.Top (250).
                Vector2 headerPosition = new Vector2(displayRect.Left, displayRect.Top);

                float x1 = 270;
                // The columns are measured in the header font, so they move if the font changes.
                // Mode starts 17 "X" widths after x1, and Time starts one "COUNTDOWNX" width after
                // that.
                float x2 = x1 + headerFont.MeasureString("X").X * 17;
                float x3 = x2 + headerFont.MeasureString("COUNTDOWNX").X;
                float x4 = 950;
                float listHeight = headerFont.MeasureString("X").Y;

                // topScore is the exclusive end of the window: startList + 7, capped at the list
                // size. With startList 13 and 20 scores, rows 13 to 19 are drawn, numbered 14 to
                // 20.
                int topScore = (int)MathHelper.Clamp(startList + 7, startList, CometGame.HighScoreList.Count());
                int j = 0;

                String text = "TOP 20 HIGH SCORES";
                // The title is centred across the viewport width.
                Vector2 centeredPosition = new Vector2(
                    (this.GraphicsDevice.Viewport.Width - headerFont.MeasureString(text).X) / 2,
                    headerPosition.Y);

                spriteBatch.DrawString(headerFont, text, centeredPosition, CometGame.CometCoolTextColor);

                // The column headings go on the line directly below the title.
                headerPosition.Y = centeredPosition.Y + headerFont.MeasureString(text).Y;

                spriteBatch.DrawString(headerFont, "PLAYER", new Vector2(x1, headerPosition.Y), CometGame.CometCoolTextColor);
                spriteBatch.DrawString(headerFont, "MODE", new Vector2(x2, headerPosition.Y), CometGame.CometCoolTextColor);
                spriteBatch.DrawString(headerFont, "TIME", new Vector2(x3, headerPosition.Y), CometGame.CometCoolTextColor);
                spriteBatch.DrawString(headerFont, "SCORE", new Vector2(x4, headerPosition.Y), CometGame.CometCoolTextColor);

                for (int i = startList; i < topScore; ++i)
                {
                    // Rows sit on a fixed 35-pixel grid starting at Y 335, regardless of header
                    // height. j counts the rows drawn, not the list index.
                    headerPosition.Y = (j * 35) + 335;

                    //number
                    spriteBatch.DrawString(listFont, (i + 1).ToString() + ".",
                        headerPosition, CometGame.CometCoolTextColor);

                    //player
                    spriteBatch.DrawString(listFont, CometGame.HighScoreList[i].GamerName,
                        new Vector2(x1, headerPosition.Y), CometGame.CometCoolTextColor);

                    //mode
                    spriteBatch.DrawString(listFont, CometGame.HighScoreList[i].GameMode,
                        new Vector2(x2, headerPosition.Y), CometGame.CometCoolTextColor);

                    //time
                    TimeSpan gameTime2 = TimeSpan.FromSeconds(CometGame.HighScoreList[i].TimeInSeconds);
                    // The leading "0" is a literal prefix, not padding, while seconds are padded
                    // to two digits. For example, 125 seconds gives "02:05".
                    string gameTime3 = string.Format("0{0}:{1}",
                        gameTime2.Minutes, gameTime2.Seconds.ToString("00"));

                    // The formatted time goes in the Time column, aligned with the heading at x3.
                    spriteBatch.DrawString(listFont, gameTime3,
                        new Vector2(x3, headerPosition.Y), CometGame.CometCoolTextColor);

                    //score
                    string score2 = String.Format("{0}", CometGame.HighScoreList[i].Score.ToString("#,0"));

                    // Scores share the fixed x4 column at 950.
                    spriteBatch.DrawString(listFont, score2,
                        new Vector2(x4, headerPosition.Y), CometGame.CometCoolTextColor);

                    j++;
                }
                // The lines overlay is drawn after the rows, so it lies on top of the table text
                // in this view.
                spriteBatch.Draw(linesOverlay, Vector2.Zero, Color.White);
            }

            //Service Record
            else if (TheLeaderboardMode == LeaderboardMode.ServiceRecord)
            {
                // The service record's first column starts at x 150, and each line is placed 35
                // pixels below the previous one.
                Vector2 headerPosition = new Vector2(150, displayRect.Top);
                float listHeight = 35;

                String text = "SERVICE RECORD: " + CometGame.CurrentServiceRecord.GamerName.ToString();
                // This title is centred against a fixed width of 1280 rather than the viewport
                // width used by the other two views.
                Vector2 centeredPosition = new Vector2(
                    (1280 - headerFont.MeasureString(text).X) / 2,
                    headerPosition.Y);

                spriteBatch.DrawString(headerFont, text, centeredPosition, CometGame.CometCoolTextColor);

                // Statistics begin 12 pixels below the title; the second and third columns reset
                // to this same Y.
                headerPosition.Y = centeredPosition.Y + headerFont.MeasureString(text).Y + 12;

                spriteBatch.DrawString(listFont, "GAMES PLAYED: " + CometGame.CurrentServiceRecord.GamesPlayed.ToString(),
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                // The total points come straight from the record, while the average below is the
                // cached avgScore.
                spriteBatch.DrawString(listFont, "TOTAL POINTS SCORED: " + String.Format("{0}", CometGame.CurrentServiceRecord.TotalPoints.ToString("#,0")),
                     headerPosition, CometGame.CometCoolTextColor);
                 headerPosition.Y = headerPosition.Y + listHeight;

                spriteBatch.DrawString(listFont, "AVG. POINTS SCORED: " + String.Format("{0}", avgScore.ToString("#,0")),
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                // Totals are shown as hours:minutes:seconds from the TimeSpan's components, each
                // padded to two digits.
                spriteBatch.DrawString(listFont, "TOTAL TIME PLAYED: " + String.Format("{0}:{1}:{2}",
                    totalTime.Hours.ToString("00"), totalTime.Minutes.ToString("00"), totalTime.Seconds.ToString("00")),
                     headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                // Averages show only minutes and seconds; for example, 150 seconds gives "02:30".
                spriteBatch.DrawString(listFont, "AVG. TIME PLAYED: " + String.Format("{0}:{1}",
                    averageTime.Minutes.ToString("00"), averageTime.Seconds.ToString("00")),
                     headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                spriteBatch.DrawString(listFont, "TOTAL TIME ADDED ON: " + String.Format("{0}:{1}:{2}",
                    totalTimeAddedOn.Hours.ToString("00"), totalTimeAddedOn.Minutes.ToString("00"), totalTimeAddedOn.Seconds.ToString("00")),
                     headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                spriteBatch.DrawString(listFont, "AVG. TIME ADDED ON: " + String.Format("{0}:{1}",
                    averageTimeAddedOn.Minutes.ToString("00"), averageTimeAddedOn.Seconds.ToString("00")),
                     headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                // The average life length is the cached value from CalculateServiceRecord, or the
                // whole play time when there are no deaths.
                spriteBatch.DrawString(listFont, "AVG. LIFE LENGTH: " + String.Format("{0}:{1}",
                    averageLifeLength.Minutes.ToString("00"), averageLifeLength.Seconds.ToString("00")),
                   headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;
                // COLUMN 2


                headerPosition.X = 525;
                // The second column moves to x 525 and restarts at the first row's Y, so all three
                // columns line up row by row.
                headerPosition.Y = centeredPosition.Y + headerFont.MeasureString(text).Y + 12;

                spriteBatch.DrawString(listFont, "TOTAL COMETS: " + String.Format("{0}", totalComets.ToString("#,0")),
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                 // The colour lines are indented with spaces under TOTAL COMETS. Percentages use
                 // "00.0", so 25 shows as "25.0" and 5 as "05.0".
                 spriteBatch.DrawString(listFont, "    BLUE COMETS: " + String.Format("{0}",
                     CometGame.CurrentServiceRecord.BlueComets.ToString("#,0")) + " (" + blueCaughtPercent.ToString("00.0") + "%)",
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                spriteBatch.DrawString(listFont, "    RED COMETS: " + String.Format("{0}",
                     CometGame.CurrentServiceRecord.RedComets.ToString("#,0")) + " (" + redCaughtPercent.ToString("00.0") + "%)",
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                spriteBatch.DrawString(listFont, "    GREEN COMETS: " + String.Format("{0}",
                     CometGame.CurrentServiceRecord.GreenComets.ToString("#,0")) + " (" + greenCaughtPercent.ToString("00.0") + "%)",
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                spriteBatch.DrawString(listFont, "    YELLOW COMETS: " + String.Format("{0}",
                    CometGame.CurrentServiceRecord.YellowComets.ToString("#,0")) + " (" + yellowCaughtPercent.ToString("00.0") + "%)",
                   headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                //Avg Comets
                spriteBatch.DrawString(listFont, "AVG. COMETS: " + String.Format("{0}", avgComets.ToString("#,0")),
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                //Vortices Caught
                spriteBatch.DrawString(listFont, "TIME VORTICES: " + String.Format("{0}", 
                    CometGame.CurrentServiceRecord.VorticesCaught.ToString("#,0")),
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                headerPosition.X = 900;
                // The third column starts at x 900, again from the first row's Y.
                headerPosition.Y = centeredPosition.Y + headerFont.MeasureString(text).Y + 12;

                //High Level
                spriteBatch.DrawString(listFont, "HIGHEST LEVEL: " +
                   CometGame.CurrentServiceRecord.HighestLevel.ToString(),
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                //high multiplier
                spriteBatch.DrawString(listFont, "HIGHEST MULTIPLIER: " +
                    CometGame.CurrentServiceRecord.HighestMultiplier.ToString() + "x",
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                //highest chain
                spriteBatch.DrawString(listFont, "LONGEST COLOR STREAK: " +
                    String.Format("{0}", CometGame.CurrentServiceRecord.LongestColorStreak.ToString("#,0")),
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                //mega bonuses
                spriteBatch.DrawString(listFont, "MEGA-BONUSES: " + String.Format("{0}",
                    CometGame.CurrentServiceRecord.MegaBonuses.ToString("#,0")),
                   headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                //saucers destroyed
                spriteBatch.DrawString(listFont, "SAUCERS DESTROYED: " + String.Format("{0}", totalDeaths.ToString("#,0")),
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                //from crashes
                spriteBatch.DrawString(listFont, "    FROM CRASHES: " + String.Format("{0}",
                    CometGame.CurrentServiceRecord.CrashDeaths.ToString("#,0")),
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                //from hazards
                spriteBatch.DrawString(listFont, "    FROM HAZARDS: " + String.Format("{0}",
                    CometGame.CurrentServiceRecord.MineDeaths.ToString("#,0")),
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                //avg deaths per game
                spriteBatch.DrawString(listFont, "AVG. DESTROYED PER GAME: " + String.Format("{0}", avgDeaths.ToString("#,0.0")),
                    headerPosition, CometGame.CometCoolTextColor);
                headerPosition.Y = headerPosition.Y + listHeight;

                // This view uses the second lines overlay, drawn after the three columns.
                spriteBatch.Draw(linesOverlay2, Vector2.Zero, Color.White);
                //end service record
            }

            //awards
            else if (TheLeaderboardMode == LeaderboardMode.Awards)
            {
                // In the awards view the lines overlay is drawn before the text, so the rows and
                // tags appear above it.
                spriteBatch.Draw(linesOverlay, Vector2.Zero, Color.White);
                
                int height = 35;
                Vector2 headerPosition = new Vector2(320, displayRect.Top);

                // The awards use the same seven-row window logic as the high score table:
                // startAwardList + 7, capped at the number of awards.
                int topScore = (int)MathHelper.Clamp(startAwardList + 7, startAwardList, awardsTextList.Count());
                int j = 0;

                String text = "AWARDS: " + CometGame.CurrentServiceRecord.GamerName.ToString();
                Vector2 centeredPosition = new Vector2(
                    (this.GraphicsDevice.Viewport.Width - headerFont.MeasureString(text).X) / 2,
                    headerPosition.Y);

                spriteBatch.DrawString(headerFont, text, centeredPosition, CometGame.CometCoolTextColor);

                headerPosition.Y = centeredPosition.Y + headerFont.MeasureString(text).Y + 12;

                // This is the text colour at 0.75 alpha, used to dim awards that are not yet
                // earned.
                Color dulltext = new Color(CometGame.CometCoolTextColor, 0.75f);

                for (int i = startAwardList; i < topScore; ++i)
                {
                    // Award rows use the same 35-pixel grid from Y 335 as the high score rows.
                    headerPosition.Y = (j * height) + 335;

                    //Award Complete
                    if (awardsBoolList[i] == true)
                    {
                        // The completed tag sits at x 240, raised 15 pixels above the row's top so
                        // it lines up with the text.
                        spriteBatch.Draw(awardCompleteTag, new Vector2(240, headerPosition.Y - 15), Color.White);

                        // Earned awards are drawn in CometTextColor rather than the dimmed colour.
                        spriteBatch.DrawString(listFont, awardsTextList[i],
                        headerPosition, CometGame.CometTextColor);
                    }

                    //Award not complete
                    else if (awardsBoolList[i] == false)
                    {
                        // An unearned award shows its text dimmed, with no tag.
                        spriteBatch.DrawString(listFont, awardsTextList[i],
                        headerPosition, dulltext);
                    }

                    j++;
                } 
            }

            // Controls Overlay Back
            spriteBatch.Draw(controlOverlay, Vector2.Zero, Color.White);
            // The control and type overlays are drawn after every view's content, so they cover
            // anything beneath them.
            spriteBatch.Draw(typeOverlay, Vector2.Zero, Color.White);

            // Demo Mode
            // Draw demo text, overlay (if applicable).
            if (Guide.IsTrialMode)
            {
                // The trial notice is drawn last, at (130, 600), on top of all overlays.
                spriteBatch.DrawString(footnoteFont, footnoteText, footnotePosition, CometGame.CometFootnoteColor);
            }

            // Stop drawing
            spriteBatch.End();
            #endregion
        }

        #endregion
    }
}
