/*
 * Tracks the player's score, lives, time, multiplier, pattern progress and level for one game
 * session, and draws them as a text HUD. Initialize resets the session counters, and callers then
 * report events through HitComet, HitBonusZone, HitVortex and HandlePlayerDeath and poll
 * LaunchBonusZone, LaunchPatternBonus and IsGameOver. Update advances the mode's clock each frame,
 * counting up in Survival and down in Time Attack and Countdown, and pays the mega bonus while a
 * long color streak lasts. Score awards are scaled by the bonus zone multiplier and by a
 * difficulty factor of 2 on Hard, and level changes go through LevelManager.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Comet.Entities;
using Comet.Screens;
#endregion

namespace Comet.Core
{
	/// <summary>
	/// This class handles the score, multiplier, and level of the player.
	/// </summary>
	public class ScoreKeeper : DrawableGameComponent
	{
		#region Declarations
		/// <summary>
		/// Seconds taken off the clock for each death in Time Attack and Countdown.
		/// </summary>
		const int TIME_PENALTY = 10;
		
		//return this as score during vortex modifier.
		const int VORTEX_BONUS = 25000;
		//min amount of time added in Timed Attack Mode.
	    const int VORTEX_MIN_TIME_ADDED = 5;
		//max amount of time added in Timed Attack Mode
		const int VORTEX_MAX_TIME_ADDED = 10;
		
		protected const int COLOR_BONUS_POINTS = 500;
		protected const int MEGA_BONUS_POINTS = 25000;
		/// <summary>
		/// MEGA_BONUS_TIME is in milliseconds: during the mega bonus, MEGA_BONUS_POINTS is paid
		/// once per 250 ms. MEGA_BONUS_LEVEL is both the color streak that starts it and the cap on
		/// the streak exponent in HitComet.
		/// </summary>
		protected const int MEGA_BONUS_TIME = 250;
		protected const int MEGA_BONUS_LEVEL = 7;
		/// <summary>
		/// Milliseconds that must pass between bonus zone launches, i.e. 10 seconds.
		/// </summary>
		protected const int BONUS_TIME = 10000;
		protected const int PATTERN_BONUS = 25000;
		
		protected AudioManager audioManager;
		ActionScreen actionScreen;
		
		public LevelManager Levels;
		
		public int CometsRemaining;
		public Vector2 position;
		protected readonly SpriteFont font;
		protected readonly Color fontColor;
		protected Color scoreFontColor;

		protected Color timeFontColor;
		/// <summary>
		/// Seconds per Time Attack round; each completed round raises the level.
		/// </summary>
		int timeAttackRoundLength = 10;
		TimeSpan timeAttackTimer = TimeSpan.Zero;
		
		/// <summary>
		/// Remaining time in the timed modes, but elapsed time in Survival, where Update counts it
		/// up. Initialize overwrites this default.
		/// </summary>
		public TimeSpan gameLength = TimeSpan.FromMinutes(1.0f);
		protected TimeSpan totalGameLength = TimeSpan.Zero;
		
		protected float playerScore;
		/// <summary>
		/// Number of consecutive repeats of the same comet color; 0 means only one comet of the
		/// current color so far.
		/// </summary>
		protected int colorStreak;

		protected Color lastColor;
		/// <summary>
		/// Comets hit since the last death; sets the tier in LaunchBonusZone.
		/// </summary>
		protected int cometStreak;
		/// <summary>
		/// Score multiplier shown as MULTI X: starts at 1, grows by each collected bonus zone and
		/// returns to 1 on death.
		/// </summary>
		protected int bonusZoneLevel;
		protected List<Color> colorPattern;
		protected Texture2D cometImage;
		/// <summary>
		/// Time since the last bonus zone launch; accumulates in Update and is reset only when
		/// LaunchBonusZone's 10 second gate opens.
		/// </summary>
		protected TimeSpan bonusTimer = TimeSpan.Zero;
		/// <summary>
		/// How many leading colors of colorPattern the recent comets have matched, from 0 to 4.
		/// </summary>
		protected int currentPatternStep = 0;
		public bool launchPatternBonus = false;
		public int patternBonusCount = 0;
		protected bool gameOver;

		public TimeSpan TotalGameLength
		{
			get { return totalGameLength; }
		}
		
		/// <summary>
		/// Total seconds granted by vortexes in the timed modes.
		/// </summary>
		public TimeSpan TotalTimeAdded = TimeSpan.Zero;
		
		public float PlayerScore
		{
			get { return playerScore; }
		}

		public int ColorStreak
		{
			get { return colorStreak; }
		}
		

		/// <summary>
		/// Time until the next low-time warning sound; it starts at zero, so the first sound plays
		/// as soon as the clock drops under 11 seconds.
		/// </summary>
		protected TimeSpan countDownTimer = TimeSpan.Zero;

		public int PlayerLives = 5;
		/// <summary>
		/// Vortexes hit in the current life; scales the Casual vortex bonus.
		/// </summary>
		int currentVortexCount = 0;
		
		/// <summary>
		/// Time carried toward the next mega bonus payment.
		/// </summary>
		protected TimeSpan MegaBonusTimer = TimeSpan.Zero;
		public bool MegabonusActive = false;
		
		int difficultyMultiplier = 1;
		/// <summary>
		/// Colors of every comet hit this session, in order of hitting.
		/// </summary>
		public List<Color> cometList;
		
		public int vortexCount;
		public int bonusCount;
		public int deathCount;
		public int mineDeaths;
		public int crashDeaths;
		
		public int MaxMultiplier = 1;
		public int MegaBonusCount = 0;
		public int LongestColorStreak = 0;
		
		/// <summary>
		/// Latched flags: Update sets them once the multiplier exceeds 10 or the color streak
		/// reaches 10, and only Initialize clears them.
		/// </summary>
		public bool TenTimesMultiplier;
		public bool TenColorStreak;
		
		
		#endregion
		
		#region "Constructor and Initialize"
		
		/// <summary>
		/// Loads the HUD font and the pattern icon texture through the screen's content manager;
		/// the session values are set later by Initialize.
		/// </summary>
		public ScoreKeeper(Game game, ActionScreen actionScreen)
			: base(game)
		{
			this.actionScreen = actionScreen;
			Levels = new LevelManager(game);

			font = actionScreen.Content.Load<SpriteFont>("Fonts/SmallTextFont");
			fontColor = CometGame.CometTextColor;
			scoreFontColor = CometGame.CometTextColor;
			timeFontColor = CometGame.CometTextColor;
			cometList = new List<Color>();
			colorPattern = new List<Color>();
			cometImage = actionScreen.Content.Load<Texture2D>("Graphics/HUD/Comet_Trail_Particle");
		}
		
		public override void Initialize()
		{

			// Levels is reset first because CometsRemaining below reads its CometsToPass.
			Levels.Initialize();
			playerScore = 0.0f;
			colorStreak = 0;
			cometStreak = 0;
			gameOver = false;
			// Default clock for the timed modes; any SetGameLength call made before Initialize is
			// overwritten here.
			gameLength = TimeSpan.FromMinutes(2.0f);
			totalGameLength = TimeSpan.Zero;
			TotalTimeAdded = TimeSpan.Zero;
			timeAttackTimer = TimeSpan.Zero;
			bonusZoneLevel = 1;
			PlayerLives = 5;
			currentVortexCount = 0;
			MegabonusActive = false;
			CometsRemaining = Levels.CometsToPass;
			cometList.Clear();
			vortexCount = 0;
			bonusCount = 0;
			deathCount = 0;
			mineDeaths = 0;
			crashDeaths = 0;
			TenColorStreak = false;
			TenTimesMultiplier = false;
			MaxMultiplier = 1;
			MegaBonusCount = 0;
			LongestColorStreak = 0;		
			//Generate color pattern
			colorPattern.Clear();
			// Four random colors form the sequence the player must hit in order to earn the
			// pattern bonus.
			for (int i = 0; i < 4; i++) {
				colorPattern.Add(GetRandomColor());
			}
			currentPatternStep = 0;
			//end color pattern
			patternBonusCount = 0;
			
			// With lastColor White, the first comet hit starts a new streak unless it is itself
			// White.
			lastColor = Color.White;
			
			base.Initialize();
			
			// Set the draw start position
            position.X = GraphicsDevice.Viewport.TitleSafeArea.X;
            position.Y = GraphicsDevice.Viewport.TitleSafeArea.Y;

            // Get the audio manager service
			audioManager = (AudioManager)this.Game.Services.GetService(typeof(AudioManager));
			
			// Score multiplier for the difficulty
			if (CometGame.CurrentOptions.GameDifficulty == CometGame.GameDifficulty.Hard)
            {
            	// The Hard factor doubles every score award, including mega, pattern and Casual
            	// vortex bonuses.
            	difficultyMultiplier = 2;
            }else{
            	difficultyMultiplier = 1;
            }
            
            scoreFontColor = CometGame.CometTextColor;
            timeFontColor = CometGame.CometTextColor;
		}
		
		#endregion
		
		#region "Set Game Length"

		/// <summary>
		/// Sets the clock in whole seconds; Initialize resets it to two minutes, so this must be
		/// called afterwards to take effect.
		/// </summary>
		public void SetGameLength(int gameSeconds)
		{

			gameLength = TimeSpan.FromSeconds(gameSeconds);

		}

		#endregion
		
		#region "Handle, IsGameOver"
		
		/// <summary>
		/// Handles one death: clears streaks, multiplier and pattern progress, takes a life, and
		/// counts it as a mine death when m is non-null or a crash otherwise. Clearing cometStreak
		/// also lowers the next bonus zone tier.
		/// </summary>
		public void HandlePlayerDeath(Mine m)
		{
			
			colorStreak = 0;
			cometStreak = 0;
			lastColor = Color.White;
			
			// Reset values
			bonusZoneLevel = 1;
			currentPatternStep = 0;

			currentVortexCount = 0;
			MegabonusActive = false;

			PlayerLives--;
			deathCount++;
			if (m != null)
				mineDeaths++;
			else
				crashDeaths++;
			
			// In Time Attack, timer drops by 10 seconds per death
			if (actionScreen.TheGameMode == ActionScreen.GameMode.TimeAttack)
			{
				// the time never drops below one second
				gameLength -= TimeSpan.FromSeconds(TIME_PENALTY);
				// Example: 8 seconds left minus the 10 second penalty gives -2 seconds, which is
				// raised to 1 second.
				if (gameLength <= TimeSpan.FromSeconds(1.0f))
				{
					gameLength = TimeSpan.FromSeconds(1.0f);
				}
				// Time Attack also refills the comet count and restarts the round clock, so the
				// next level-up needs a full round.
				CometsRemaining = Levels.CometsToPass;
				timeAttackTimer = TimeSpan.Zero;
			}
			else if (actionScreen.TheGameMode == ActionScreen.GameMode.Countdown) //if timer
			{
				// the time never drops below one second
				gameLength -= TimeSpan.FromSeconds(TIME_PENALTY);
				if (gameLength <= TimeSpan.FromSeconds(1.0f))
				{
					gameLength = TimeSpan.FromSeconds(1.0f);
				}
			}
		}
		
		/// <summary>
		/// Survival ends at zero lives, Casual never ends, and every other mode ends on time. The
		/// time check reads only the Minutes and Seconds parts, so a remainder under one second
		/// counts as finished.
		/// </summary>
		public bool IsGameOver()
		{

			// In Survival Mode, if the player runs out of lives, it's game over!
			if (actionScreen.TheGameMode == ActionScreen.GameMode.Survival)
			{
				// Exactly zero is tested; HitVortex can raise PlayerLives above the starting 5.
				if (PlayerLives == 0)
					return true;
				else
					return false;
			}
			
			// Endless Mode, player does not need to run out of lives.
			else if (actionScreen.TheGameMode == ActionScreen.GameMode.Casual)
			{
				return false;
			}else{
			
			// In countdown mode, if the time reaches 0, it's game over!
			if (gameLength.Minutes == 0 && gameLength.Seconds == 0)
			{
				// Setting gameOver stops Update from advancing clocks and bonuses.
				gameOver = true;
				return true;
			}
			
			return false;
			}
		}
		
		#endregion
		
		#region "Update"
		
		public override void Update(GameTime gameTime)
		{
			if (!gameOver)
			{
				if (actionScreen.TheGameMode == ActionScreen.GameMode.Survival)
				{
					// Survival has no time limit, so the clock counts elapsed time upward.
					gameLength += gameTime.ElapsedGameTime;
				}

				else if (actionScreen.TheGameMode == ActionScreen.GameMode.TimeAttack)
				{
					gameLength -= gameTime.ElapsedGameTime;
					timeAttackTimer += gameTime.ElapsedGameTime;
					
					// Every 10 seconds the level goes up in Time Attack Mode
					if (timeAttackTimer > TimeSpan.FromSeconds(timeAttackRoundLength))
					{
						if (CometGame.CurrentOptions.GameDifficulty == CometGame.GameDifficulty.Easy){
							
							// On Easy the level stops rising at index 5, but the round clock still
							// restarts so this branch does not fire again on every frame.
							if (Levels.CurrentLevelIndex < 5) {
							
								Levels.LevelUp();
								timeAttackTimer = TimeSpan.Zero;
								
							}else{
								timeAttackTimer = TimeSpan.Zero;
							}
							
						} else {
						
							Levels.LevelUp();
							timeAttackTimer = TimeSpan.Zero;
							
						}
						
					}

				}

				else if (actionScreen.TheGameMode == ActionScreen.GameMode.Countdown)
				{
					gameLength -= gameTime.ElapsedGameTime;
				}
				
				if (actionScreen.TheGameMode == ActionScreen.GameMode.TimeAttack || 
				    actionScreen.TheGameMode == ActionScreen.GameMode.Countdown)
				{
					// 10 to 0 countdown timer, play sound, change time font color.
					if (gameLength.TotalSeconds < 11.0f && gameLength.TotalSeconds > 0.0f )
					{
						countDownTimer -= gameTime.ElapsedGameTime;
						
						if (countDownTimer <= TimeSpan.FromMilliseconds(500))
						{
							timeFontColor = CometGame.CometAltTextColor;
						}
						
						if (countDownTimer <= TimeSpan.Zero)
						{
							
							audioManager.PlaySound(AudioManager.CometSoundEffects.TimeWarning);
							countDownTimer = TimeSpan.FromSeconds(1.0f);
							timeFontColor = CometGame.CometTextColor;
							
						}
					}
					else
						timeFontColor = CometGame.CometTextColor;
					
				}
				
				// bonusTimer gates LaunchBonusZone; totalGameLength is real play time, independent
				// of the mode's clock.
				bonusTimer += gameTime.ElapsedGameTime;
				totalGameLength += gameTime.ElapsedGameTime;
				
				// While the color streak is at least 7, each 250 ms pays MEGA_BONUS_POINTS scaled
				// by multiplier and difficulty, e.g. 25000 × 3 × 2 = 150000 per payment at x3 on
				// Hard. The score color toggles on each payment, so it flashes.
				if (colorStreak >= MEGA_BONUS_LEVEL)
				{
					MegaBonusTimer += gameTime.ElapsedGameTime;
					TimeSpan excess = MegaBonusTimer - TimeSpan.FromMilliseconds(MEGA_BONUS_TIME);
					if (excess > TimeSpan.Zero)
					{
						playerScore += MEGA_BONUS_POINTS * bonusZoneLevel * difficultyMultiplier;
						
						// Flash the score color
						if (scoreFontColor == CometGame.CometTextColor)
							scoreFontColor = CometGame.CometAltTextColor;
						else
							scoreFontColor = CometGame.CometTextColor;
						
						// Keeping the overshoot holds payments at one per 250 ms whatever the
						// frame length; a timer of 260 ms pays and carries 10 ms.
						MegaBonusTimer = TimeSpan.Zero + excess;
						MegabonusActive = true;
					}
				}
				else
				{
					scoreFontColor = CometGame.CometTextColor;
					MegabonusActive = false;
				}
				
				if (bonusZoneLevel > 10)
					TenTimesMultiplier = true;
				
				if (colorStreak >= 10)
					TenColorStreak = true;
				
				// Tracks the highest multiplier reached this session.
				if (bonusZoneLevel > MaxMultiplier)
					MaxMultiplier = bonusZoneLevel;
				
				base.Update(gameTime);
			}
		}
		
		#endregion
		
		#region "Hits and Bonuses"
		
		/// <summary>
		/// Scores one comet hit and returns the points awarded. In order it records the color,
		/// advances the pattern, may level up, then adds the level's base value plus any
		/// color-streak bonus, all multiplied by the bonus zone multiplier and difficulty.
		/// </summary>
		public int HitComet(GameTime gameTime, ColoredComet theComet)
		{
			cometList.Add(theComet.Color);
			cometStreak++;
			CometsRemaining--;
			
			// Advance the color pattern when the comet matches the next step
			if (colorPattern[currentPatternStep] == theComet.Color)
				currentPatternStep++;
			else
				currentPatternStep = 0;
			
			// A completed pattern only sets launchPatternBonus; LaunchPatternBonus pays it and
			// resets the step to 0.
			if (currentPatternStep == 4)
			{
				launchPatternBonus = true;
				patternBonusCount++;
			}
			
			// Time Attack is left out because it levels up by its round clock in Update instead of
			// by comet count.
			bool levelsByComets = actionScreen.TheGameMode == ActionScreen.GameMode.Survival ||
			                      actionScreen.TheGameMode == ActionScreen.GameMode.Casual ||
			                      actionScreen.TheGameMode == ActionScreen.GameMode.Countdown;
			
			// When the comet quota is used up the level may rise, the quota refills from the
			// current level, and Countdown also gains that level's TimeAddedOn seconds.
			if (levelsByComets && CometsRemaining == 0)
			{
				// On Easy the level stops going up at level 5
				if (CometGame.CurrentOptions.GameDifficulty != CometGame.GameDifficulty.Easy ||
				    Levels.CurrentLevelIndex < 5)
				{
					Levels.LevelUp();
				}
				CometsRemaining = Levels.CometsToPass;
				
				if (actionScreen.TheGameMode == ActionScreen.GameMode.Countdown)
					gameLength += TimeSpan.FromSeconds(Levels.TimeAddedOn);
			}
			
			int points = Levels.CometPointValue;
			
			// Same color as the last comet continues the streak
			if (lastColor == theComet.Color)
			{
				colorStreak++;
				if (colorStreak > LongestColorStreak)
					LongestColorStreak = colorStreak;
				
				// The streak bonus doubles with each repeat up to the cap: streak 1 adds 500 × 2 =
				// 1000, streak 3 adds 4000, and streak 7 or more adds 64000.
				points += (int)(COLOR_BONUS_POINTS * Math.Pow(2, Math.Min(colorStreak, MEGA_BONUS_LEVEL)));
			}
			else
			{
				// A new color restarts the streak at 0 and becomes the color to match.
				colorStreak = 0;
				lastColor = theComet.Color;
			}
			
			// Example: a base value of 100 plus a streak-2 bonus of 2000 gives 2100, which at x3
			// on Hard becomes 12600.
			points = points * bonusZoneLevel * difficultyMultiplier;
			playerScore += points;
			return points;
		}
		
		/// <summary>
		/// Returns the multiplier for a new bonus zone, or 0 when none should launch. Only after 10
		/// seconds since the last launch does it pick a tier from cometStreak: 5+ gives 2, 10+
		/// gives 3, 20+ gives 4, 30+ gives 6, 40+ gives 8, and fewer than 5 gives 0. The level's
		/// MaxBonusMultiplier caps the result, so a streak of 35 with a cap of 4 returns 4.
		/// </summary>
		public int LaunchBonusZone()
		{
			int bonusMultiplier = 0;
			
			if (bonusTimer >= TimeSpan.FromMilliseconds(BONUS_TIME))
			{
				// The timer restarts even when the streak is under 5 and 0 is returned.
				bonusTimer = TimeSpan.Zero;
				
				if (cometStreak >= 40)
					bonusMultiplier = 8;
				else if (cometStreak >= 30)
					bonusMultiplier = 6;
				else if (cometStreak >= 20)
					bonusMultiplier = 4;
				else if (cometStreak >= 10)
					bonusMultiplier = 3;
				else if (cometStreak >= 5)
					bonusMultiplier = 2;
			}
			
			if (bonusMultiplier > Levels.MaxBonusMultiplier)
				bonusMultiplier = Levels.MaxBonusMultiplier;
			
			return bonusMultiplier;
		}
		
		/// <summary>
		/// Pays the pending pattern bonus and returns it, or 0 when no pattern is complete. The
		/// payment grows with each completion: the third pattern at x2 with a difficulty factor of
		/// 1 pays 25000 × 3 × 1 × 2 = 150000.
		/// </summary>
		public int LaunchPatternBonus()
		{
			if (!launchPatternBonus)
				return 0;
			
			// Restarting the step lets the player complete the pattern again.
			currentPatternStep = 0;
			launchPatternBonus = false;
			int bonus = PATTERN_BONUS * patternBonusCount * difficultyMultiplier * bonusZoneLevel;
			playerScore += bonus;
			return bonus;
		}
		
		/// <summary>
		/// The zone's multiplier adds to the current one, e.g. a x2 zone at x3 makes x5.
		/// </summary>
		public void HitBonusZone(int multiplier)
		{
			bonusZoneLevel += multiplier;
			bonusCount++;
		}
		
		/// <summary>
		/// Applies a vortex according to the mode and returns what it granted: points in Casual, an
		/// extra life and 0 in Survival, and whole seconds in the timed modes.
		/// </summary>
		public int HitVortex()
		{
			vortexCount++;
			currentVortexCount++;
			
			int result;
			switch (actionScreen.TheGameMode)
			{
				case ActionScreen.GameMode.Casual:
					// The bonus uses the per-life count and difficulty, and the returned figure
					// matches what was added to the score.
					result = VORTEX_BONUS * currentVortexCount * difficultyMultiplier;
					// Example: the third vortex in one life on Hard pays 25000 × 3 × 2 = 150000.
					playerScore += result;
					break;
					
				case ActionScreen.GameMode.Survival:
					PlayerLives++;
					result = 0;
					break;
					
				default:
					// Timed modes get extra seconds
					float secondsAdded = MathHelper.Clamp(CometGame.RandomBetween(VORTEX_MIN_TIME_ADDED, VORTEX_MAX_TIME_ADDED) * bonusZoneLevel, VORTEX_MIN_TIME_ADDED, 30f);
					gameLength += TimeSpan.FromSeconds((int)secondsAdded);
					TotalTimeAdded += TimeSpan.FromSeconds((int)secondsAdded);
					result = (int)secondsAdded;
					break;
			}
			
			return result;
		}
		
		#endregion
		
		#region "Draw"
		
		/// <summary>
		/// Draws the HUD as a stack of text lines from the title-safe corner, each line placed
		/// below the previous one by its measured height. Each line gets a one-pixel black shadow,
		/// plus a four-way glow on the score during the mega bonus and on the time when under 11
		/// seconds remain.
		/// </summary>
		public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			string text = CometGame.GamerName;
			spriteBatch.DrawString(font, text, new Vector2(position.X + 1, position.Y + 1), Color.Black);
			spriteBatch.DrawString(font, text, new Vector2(position.X, position.Y), fontColor);
			float offsetY = font.MeasureString(text).Y;
			
			// Score
			text = string.Format("SCORE: {0}", playerScore.ToString("#,0"));
			if (MegabonusActive)
			{
				spriteBatch.DrawString(font, text, new Vector2(position.X - 2, position.Y - 2 + offsetY), CometGame.CometTextGlowColor);
				spriteBatch.DrawString(font, text, new Vector2(position.X + 2, position.Y + 2 + offsetY), CometGame.CometTextGlowColor);
				spriteBatch.DrawString(font, text, new Vector2(position.X - 2, position.Y + 2 + offsetY), CometGame.CometTextGlowColor);
				spriteBatch.DrawString(font, text, new Vector2(position.X + 2, position.Y - 2 + offsetY), CometGame.CometTextGlowColor);
			}
			spriteBatch.DrawString(font, text, new Vector2(position.X + 1, position.Y + 1 + offsetY), Color.Black);
			spriteBatch.DrawString(font, text, new Vector2(position.X, position.Y + offsetY), scoreFontColor);
			offsetY += font.MeasureString(text).Y;
			
			// Lives or time, depending on the mode
			switch (actionScreen.TheGameMode)
			{
				case ActionScreen.GameMode.Casual:
					text = "CASUAL";
					break;
					
				case ActionScreen.GameMode.Survival:
					text = string.Format("LIVES: {0}", PlayerLives);
					break;
					
				default:
					text = string.Format("TIME: 0{0}:{1}", gameLength.Minutes, gameLength.Seconds.ToString("00"));
					if (gameLength.TotalSeconds < 11.0f)
					{
						spriteBatch.DrawString(font, text, new Vector2(position.X - 2, position.Y - 2 + offsetY), CometGame.CometTextGlowColor);
						spriteBatch.DrawString(font, text, new Vector2(position.X + 2, position.Y + 2 + offsetY), CometGame.CometTextGlowColor);
						spriteBatch.DrawString(font, text, new Vector2(position.X - 2, position.Y + 2 + offsetY), CometGame.CometTextGlowColor);
						spriteBatch.DrawString(font, text, new Vector2(position.X + 2, position.Y - 2 + offsetY), CometGame.CometTextGlowColor);
					}
					break;
			}
			spriteBatch.DrawString(font, text, new Vector2(position.X + 1, position.Y + 1 + offsetY), Color.Black);
			spriteBatch.DrawString(font, text, new Vector2(position.X, position.Y + 1 + offsetY), timeFontColor);
			
			// Comets remaining
			switch (actionScreen.TheGameMode)
			{
				// Only Countdown and Survival show the comet count; the other modes measure the
				// placeholder "X" so the offset below still moves past the time line.
				case ActionScreen.GameMode.Countdown:
				case ActionScreen.GameMode.Survival:
					offsetY += font.MeasureString(text).Y;
					text = string.Format("COMETS: {0}", CometsRemaining.ToString());
					spriteBatch.DrawString(font, text, new Vector2(position.X + 1, position.Y + 1 + offsetY), Color.Black);
					spriteBatch.DrawString(font, text, new Vector2(position.X, position.Y + 1 + offsetY), fontColor);
					break;
					
				default:
					text = "X";
					break;
			}
			offsetY += font.MeasureString(text).Y;
			
			// Multiplier
			float multiplier = bonusZoneLevel;
			text = string.Format("MULTI X: {0}", multiplier.ToString("##.#"));
			spriteBatch.DrawString(font, text, new Vector2(position.X + 1, position.Y + 1 + offsetY), Color.Black);
			spriteBatch.DrawString(font, text, new Vector2(position.X, position.Y + 1 + offsetY), fontColor);
			offsetY += font.MeasureString(text).Y;
			
			// Level
			text = string.Format("LEVEL: {0}", Levels.CurrentLevelDisplay);
			spriteBatch.DrawString(font, text, new Vector2(position.X + 1, position.Y + 1 + offsetY), Color.Black);
			spriteBatch.DrawString(font, text, new Vector2(position.X, position.Y + 1 + offsetY), fontColor);
			offsetY += font.MeasureString(text).Y;
			
			// Color pattern, completed steps are darkened
			Vector2 iconPosition = new Vector2(position.X, position.Y + offsetY);
			for (int i = 0; i < 4; i++)
			{
				iconPosition.X = position.X + cometImage.Width * i;
				spriteBatch.Draw(cometImage, iconPosition, colorPattern[i]);
				// Each matched pattern step gets a 70% black overlay over its icon.
				if (i < currentPatternStep)
					spriteBatch.Draw(cometImage, iconPosition, new Color(Color.Black, 0.7f));
			}
			
			base.Draw(gameTime);
		}
		
		#endregion
		
		#region "Helpers"
		
		/// <summary>
		/// Maps the truncated roll to Yellow, Red, Lime or Aqua; any other index leaves White.
		/// </summary>
		public Color GetRandomColor()
		{
			int colorIndex = (int)CometGame.RandomBetween(0f, 4f);
			Color color = Color.White;
			
			switch (colorIndex)
			{
				case 0:
					color = Color.Yellow;
					break;
				case 1:
					color = Color.Red;
					break;
				case 2:
					color = Color.Lime;
					break;
				case 3:
					color = Color.Aqua;
					break;
			}
			
			return color;
		}
		
		#endregion
	}
}
