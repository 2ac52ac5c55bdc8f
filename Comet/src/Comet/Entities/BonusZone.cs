/*
 * A falling pickup that shows its multiplier as "xN" over an animated sprite. Each Update emits
 * trail particles from the center of its hit box and moves it down, and once the box's bottom
 * passes ground level the zone disables itself, after which Draw renders nothing. Collision uses
 * BonusBounds, a centered box smaller than the frame, placed from Position and the animation
 * origin.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Comet.Core;
using Comet.Screens;

#endregion

namespace Comet.Entities
{
	public class BonusZone : DrawableGameComponent
	{
		#region Variable Declarations
		ActionScreen actionScreen;
		public Vector2 Position;
		public Vector2 TextOrigin;
		int index;
		int multiplier;
		
		SpriteFont font;
		Animation standardAnimation;
		AnimationPlayer animationPlayer;
		
		string displayText;
		
		
		Color trailColor;
		
		Rectangle localBounds;
		#endregion
		
		#region "Properties"

		public int Index
		{
			get { return index; }
			set { index = value; }
		}
		
		public int Multiplier
		{
			get { return multiplier; } 
		}
		#endregion
		#region "Constructor and Initialize"
		
		public BonusZone(Game game, ActionScreen actionScreen, Vector2 startPosition, int multiplier)
			: base(game)
		{
			this.actionScreen = actionScreen;
			Position = startPosition;
			this.multiplier = multiplier;
			displayText = "x" + multiplier;
			trailColor = new Color(121,118,220);
			
			font = actionScreen.Content.Load<SpriteFont>("Fonts/SmallTextFont");
			standardAnimation = new Animation(actionScreen.Content.Load<Texture2D>("Graphics/Sprites/Bonus/BonusZone"), 0.1f, true);
			// The hit box is centered and 35% of the frame width on both sides, e.g. a 100 × 80
			// frame gives a 35 × 35 box at (32, 22).
			int width = (int)(standardAnimation.FrameWidth * 0.35);
			int left = (standardAnimation.FrameWidth - width) / 2;
			int height = (int)(standardAnimation.FrameWidth * 0.35);
			int top = (standardAnimation.FrameHeight - height) / 2;
			localBounds = new Rectangle(left, top, width, height);
			// The origin is measured from "x2", so labels of that width are centered on Position
			// and longer ones extend past it.
			TextOrigin = new Vector2(font.MeasureString("x2").X/2, font.MeasureString("x2").Y/2);
		}
		
		
		public override void Initialize()
		{
			base.Initialize();
			// Starts the looping animation whose origin BonusBounds and Draw rely on.
			animationPlayer.PlayAnimation(standardAnimation);
		}

        #endregion
		
		#region Update and Draw

		public override void Update(GameTime gameTime)
        {
			
			if (!InBounds())
			{
				Enabled = false;
			}
			else
			{
				
				
				actionScreen.bonusParticleManager.AddColoredParticles(new Vector2(BonusBounds.Center.X, BonusBounds.Center.Y), trailColor);
				// The fall is a fixed 1.5 pixels per Update call, not scaled by elapsed time.
				Position.Y += 1.5f;
			}
			
        }
		
		public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			float scale = 1.0f;
			Color color = Color.White;
			if (Enabled)
			{
				animationPlayer.Draw(gameTime, spriteBatch, Position,
				                     SpriteEffects.None, 0, scale, color);

				spriteBatch.DrawString(font, displayText, Position, CometGame.CometCoolTextColor, 0, 
				                       TextOrigin, 1, SpriteEffects.None, 0);
			}

		}
		
		#endregion
		
		#region "Bounds, Collision"
		
		bool InBounds()
		{

			// Screen Y grows downward, so a Bottom larger than the ground level means the zone has
			// fallen past the ground.
			if (BonusBounds.Bottom > actionScreen.GroundLevel()) return false;
				
			return true;  
		}
		
		
		public Rectangle BonusBounds
		{
			get 
			{
				// Position minus the animation origin gives the frame's top-left in screen space,
				// and the local box offset is then added to it.
				int left = (int)Math.Round(Position.X - animationPlayer.Origin.X) + localBounds.X;
				int top = (int)Math.Round(Position.Y - animationPlayer.Origin.Y) + localBounds.Y;
				return new Rectangle(left, top, localBounds.Width, localBounds.Height);
			}
		}
		
		public bool CheckCollision(Rectangle r)
		{
			return (BonusBounds.Intersects(r));
		}
		#endregion
		
	}
}
