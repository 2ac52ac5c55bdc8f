/*
 * Plays a timed intro: two text overlays grow and fade in one after another, then a title, then a
 * colour background and title fade in over the sepia one, after which falling comets and a "PRESS
 * START" prompt appear. Update drives every phase from one millisecond counter that Show resets,
 * and Draw only reads the alpha and scale fields Update sets. A film-grain texture cycles through
 * four frames with a random fade strength, and both grain and fade layers vanish as the colour
 * layer reaches full opacity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Comet.Entities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
 
namespace Comet.Screens
{
	public class IntroScreen : Core.GameScreen
	{
        /// <summary>
        /// Phase lengths in milliseconds, cumulative: text one runs 0–1875, text two 1875–3750, the
        /// title 3750–5750, and the colour fade starts after 5750.
        /// </summary>
        const float text1TTL = 1875;
        const float text2TTL = 1875;
        const float titleTTL = 2000;
        const float cometSpawnMin = 1000f;
        const float cometSpawnMax = 2500;
        Texture2D sepiaTexture;
        Texture2D colorTexture;
        Texture2D fadeLayer;
        Texture2D introText1;
        Texture2D introText2;
        Texture2D introTitle;
        Texture2D colorTitle;
        Texture2D[] grainLayers;
        ContentManager content;
        SpriteFont font;
        CometGame game;
       
        float introText1Scale = 0;
        float introText1Alpha = 1;
        float introText2Scale = 0;
        float introText2Alpha = 1;
        float introTitleScale = 0;
        float introTitleAlpha = 1;
        float colorAlpha = 0;
        float counter = 0;
        /// <summary>
        /// Starting at zero means the first spawn check with any elapsed time creates a comet
        /// immediately.
        /// </summary>
        float cometSpawnTime = 0;
        float cometCounter = 0;
        bool showText = false;
        List<BackgroundComet> cometList;

        /// <summary>
        /// Milliseconds left before the grain texture advances to its next frame.
        /// </summary>
        float grainFrameTimer = 50;
        int grainFrame = 0;
        float fadeAlpha = .5f;

        /// <summary>
        /// All assets load here through this screen's own ContentManager, and the cast to CometGame
        /// throws InvalidCastException for any other Game type.
        /// </summary>
        public IntroScreen(Game game, IServiceProvider serviceProvider)
            : base(game)
        {
            content = 
                new ContentManager(serviceProvider, "Content");
            sepiaTexture = content.Load<Texture2D>("Graphics/Backgrounds/IntroDeepSpaceBackground");
            introText1 = content.Load<Texture2D>("Graphics/Overlays/IntroOverlay1");
            introText2 = content.Load<Texture2D>("Graphics/Overlays/IntroOverlay2");
            introTitle = content.Load<Texture2D>("Graphics/Overlays/IntroOverlayTitle");
            colorTitle = content.Load<Texture2D>("Graphics/Overlays/IntroSequenceColorTitle");
            colorTexture = content.Load<Texture2D>("Graphics/Backgrounds/IntroDeepSpaceBackgroundColor");
            font = content.Load<SpriteFont>("Fonts/SmallTextFont");

            grainLayers = new Texture2D[4];
            for (int i = 0; i < 4; i++)
            {
                grainLayers[i] = content.Load<Texture2D>("Graphics/Backgrounds/GrainLayer" + i);
            }
            fadeLayer = content.Load<Texture2D>("Graphics/Backgrounds/Sepia_Fade_Layer");

            cometList = new List<BackgroundComet>();
            this.game = (CometGame)game;
        }

        public override void Initialize()
        {
            cometList.Clear();
            base.Initialize();
        }

        /// <summary>
        /// Resets the sequence state but not the comet list, grain frame or spawn timer, so a
        /// repeated Show keeps those from the last run.
        /// </summary>
        public override void Show()
        {
            showText = false;
            introText1Scale = 0;
            introText1Alpha = .5f;
            introText2Scale = 0;
            introText2Alpha = .5f;
            introTitleScale = 0;
            // The title starts at half opacity but with zero scale, so it stays invisible until
            // its phase adds to the alpha.
            introTitleAlpha = .5f;
            colorAlpha = 0;
            counter = 0;
            base.Show();
        }

        public override void Update(GameTime gameTime)
        {
            if (counter < text1TTL)
            {
                // Alpha ramps linearly with elapsed time and scale follows at 0.8 of it; at
                // counter 937.5 alpha is 0.5 and scale 0.4.
                introText1Alpha = counter / text1TTL;
                introText1Scale = .8f * introText1Alpha;
            }

            if (counter > text1TTL && counter < (text1TTL + text2TTL))
            {
                // The outgoing text fades by a fixed 0.05 per frame, so it disappears after 20
                // frames whatever the frame time.
                introText1Alpha = MathHelper.Clamp(
                    introText1Alpha - .05f, 0, 1);
                introText2Alpha = (counter - text1TTL) / text2TTL;
                introText2Scale = .8f * introText2Alpha;
            }

            if (counter > (text1TTL + text2TTL) && counter < (titleTTL + text2TTL + text1TTL))
            {
                introText2Alpha = MathHelper.Clamp(
                    introText2Alpha - .05f, 0, 1);
                // Starting from 0.5 the title reaches full opacity and scale 1 after 10 frames.
                introTitleAlpha = MathHelper.Clamp(
                    introTitleAlpha + .05f, 0, 1);
                introTitleScale = introTitleAlpha;
            }

            if (counter > (titleTTL + text2TTL + text1TTL))
            {
                // The clamp makes exactly 1 reachable, so the equality test below can pass; at
                // 0.03 per frame that takes 34 frames.
                colorAlpha = MathHelper.Clamp(
                    colorAlpha + .03f, 0, 1);
                if (colorAlpha == 1)
                {
                    showText = true;
                    
                    SpawnBackgroundComets(gameTime);
                    //update the lists
                    for (int i = 0; i < cometList.Count(); i++)
                    {
                        cometList[i].Update(gameTime);
                        // Comets are dropped once their top edge is more than 100 pixels below the
                        // viewport.
                        if (cometList[i].CometBounds.Top > GraphicsDevice.Viewport.Height + 100)
                            cometList.Remove(cometList[i]);
                    }
                }
            }

            if (grainFrameTimer <= 0)
            {
                grainFrame++;
                // Each grain frame change also picks a new fade-layer strength between 0.3 and
                // 0.6.
                fadeAlpha =
                    CometGame.RandomBetween(.3f, .6f);
                if (grainFrame > 3)
                    grainFrame = 0;
                grainFrameTimer = 50;
            }
            //Update the counter
            counter += gameTime.ElapsedGameTime.Milliseconds;
            // Both timers advance after the phase checks, so each frame's phase logic sees the
            // time up to the previous frame.
            grainFrameTimer -= gameTime.ElapsedGameTime.Milliseconds;

            base.Update(gameTime);
        }

        private void SpawnBackgroundComets(GameTime gameTime)
        {
            cometCounter += gameTime.ElapsedGameTime.Milliseconds;

            if (cometCounter > cometSpawnTime)
            {
                //create the random x
                Vector2 location = new Vector2(
                    CometGame.RandomBetween(-200, 600), -5);
                BackgroundComet comet = new BackgroundComet(game, content, location, true);
                comet.Initialize();
                cometList.Add(comet);

                //reset the stuff
                cometSpawnTime = CometGame.RandomBetween(cometSpawnMin, cometSpawnMax);
                cometCounter = 0;
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(sepiaTexture, Vector2.Zero, Color.White);
            // Every overlay is scaled around this point of its texture, so they grow outward from
            // it rather than from their corner.
            Vector2 origin = new Vector2(640, 360);

            Vector2 titleOrigin = origin;

            spriteBatch.Draw(introText1, new Vector2(480, 360),
                null, new Color(Color.White, introText1Alpha),
                0f, origin, introText1Scale, SpriteEffects.None, 0f);
            spriteBatch.Draw(introText2, new Vector2(750, 360),
                null, new Color(Color.White, introText2Alpha),
                0f, origin, introText2Scale, SpriteEffects.None, 0f);
            spriteBatch.Draw(introTitle, titleOrigin,
                null, new Color(Color.White, introTitleAlpha),
                0f, origin, introTitleScale, SpriteEffects.None, 0f);
            // Draw order layers the colour background over the sepia, comets over that, then the
            // colour title on top.
            spriteBatch.Draw(colorTexture, Vector2.Zero,
                new Color(Color.White, colorAlpha));
            if (showText)
                for (int i = 0; i < cometList.Count(); i++)
                    cometList[i].Draw(gameTime, spriteBatch);
            spriteBatch.Draw(colorTitle, Vector2.Zero,
                new Color(Color.White, colorAlpha));

            if (showText)
                spriteBatch.DrawString(font, "PRESS START", new Vector2(565, 560), CometGame.CometTextColor);
                
            spriteBatch.End();

            // Additive blending lets the grain only brighten the picture, with at most 0.4
            // strength while no colour shows.
            spriteBatch.Begin(SpriteBlendMode.Additive);
            spriteBatch.Draw(grainLayers[grainFrame],
                        Vector2.Zero,
                        new Color(Color.White, .4f * (1 - colorAlpha)));
            spriteBatch.End();

            spriteBatch.Begin();
            // The fade layer is drawn last in normal blending, and its strength also falls to zero
            // as colourAlpha reaches 1.
            spriteBatch.Draw(fadeLayer, Vector2.Zero,
                        new Color(Color.White, (fadeAlpha * (1 - colorAlpha))));
            spriteBatch.End();
        }
    }
}
