#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Comet.Core;
#endregion


namespace Comet.Screens
{
    public class SalesPitchScreen : GameScreen
    {
        /// <summary>
        /// Both times are in milliseconds: text 1 shows for 1500 ms, then text 2 fades and grows in
        /// over the next 750 ms.
        /// </summary>
        const float text1TTL = 1500.0f;
        const float text2TTL = 750.0f;

        public bool exitRequested = false;

        private Texture2D background;
        private Texture2D controlOverlay;
        private Texture2D introOverlay;
        private Texture2D titleOverlay;
        private Texture2D fadeLayer;
        private Texture2D[] grainLayers;
        private ContentManager content;

        private float introText1Alpha = 1.0f;
        private float introText2Scale = 0.0f;
        private float introText2Alpha = 1.0f;
        private float counter = 0;
        private float grainFrameTimer = 50.0f;
        private int grainFrame = 0;
        private float fadeAlpha = 0.5f;


        /// <summary>
        /// SalesPitchScreen Constructor
        /// </summary>
        public SalesPitchScreen(Microsoft.Xna.Framework.Game game, IServiceProvider serviceProvider)
            :base(game)
        {
            //Create ContentManager
            content = new ContentManager( serviceProvider, "Content");

            //Load the background, overlay and alpha mask textures art assets    
            background = content.Load<Texture2D>("Graphics/Backgrounds/Sepia Sales Pitch Background");
            controlOverlay = content.Load<Texture2D>("Graphics/Overlays/Sepia Sales Pitch Control Overlay");
            introOverlay = content.Load<Texture2D>("Graphics/Overlays/Sepia Sales Pitch Overlay Intro");
            titleOverlay = content.Load<Texture2D>("Graphics/Overlays/Sepia Sales Pitch Overlay");
            grainLayers = new Texture2D[4];
            for (int i = 0; i < 4; i++)
            {
                grainLayers[i] = content.Load<Texture2D>("Graphics/Backgrounds/GrainLayer" + i);
            }
            fadeLayer = content.Load<Texture2D>("Graphics/Backgrounds/Sepia_Fade_Layer");

            
        }   //end SalesPitchScreen

        /// <summary>
        /// Called upon activation
        /// </summary>
        public override void Show()
        {
            introText1Alpha = 1.0f;
            introText2Scale = 0.0f;
            // Show starts text 2 at half alpha, but its scale is 0, so it stays invisible until
            // the fade window begins.
            introText2Alpha = 0.5f;
            counter = 0;

            base.Show();
        }   //end Show

        /// <summary>
        /// Handles animation logic
        /// </summary>
        public override void Update(GameTime gameTime)
        {

            // Within the window, text 2 alpha and scale ramp from 0 to 1, e.g. counter 1875 gives
            // (1875-1500)/750 = 0.5. After 2250 ms they keep the value from the last frame inside
            // the window, which can be just under 1.
            if ((counter > text1TTL) && (counter < text1TTL + text2TTL))
            {
                //Text 1 Animation Logic
                introText1Alpha = 0.0f;                                     //fade out text 1

                //Text 2 Animation Logic
                introText2Alpha = (counter - text1TTL) / text2TTL;          //fade in text 2
                introText2Scale = introText2Alpha;
            }
            // The grain frame advances about every 50 ms, cycling through four layers (0–3), and
            // brightness is re-rolled each time.
            if (grainFrameTimer <= 0)
            {
                grainFrame++;                                                   //Increment the current film grain layer
                fadeAlpha = CometGame.RandomBetween(0.3f, 0.6f);                //Vary brightness
                if (grainFrame > 3)                                             //Cycle
                {
                    grainFrame = 0;
                }
                grainFrameTimer = 50.0f;                                        //Reset global frame timer
            }
            // ElapsedGameTime.Milliseconds is only the millisecond component of the frame time.
            // This is enough for frame-length steps.
            grainFrameTimer -= gameTime.ElapsedGameTime.Milliseconds;           //Decay the film grain frame timer

            //Increment the total aggregate time
            counter += gameTime.ElapsedGameTime.Milliseconds;

            base.Update(gameTime);
        }   //end Update

        /// <summary>
        /// Called when the screen should be drawn
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            //Draw Background and overlay art
            spriteBatch.Begin();
            spriteBatch.Draw(background, Vector2.Zero, Color.White);       //Draw sales pitch background
            spriteBatch.Draw(introOverlay, Vector2.Zero,                   //Aggregate text overlays 
                new Color(Color.White, introText1Alpha));
            // Drawing at 640,360 with the same origin scales the title about that point, which is
            // the screen centre for a 1280x720 overlay.
            spriteBatch.Draw(titleOverlay, new Vector2(640, 360),
                null, new Color(Color.White, introText2Alpha),
                0.0f, new Vector2(640, 360), introText2Scale,
                SpriteEffects.None, 0.0f);
            // The control overlay appears only after both text phases, at 2250 ms.
            if (counter > text1TTL + text2TTL)
                spriteBatch.Draw(controlOverlay, Vector2.Zero, Color.White);//Add control diag.
            spriteBatch.End();


            //Draw animated film grain layer.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(grainLayers[grainFrame], Vector2.Zero,
                new Color(Color.White, 0.4f));
            spriteBatch.End();

            //Draw translucent black 'brightness' layer to brighten/darken overall framebuffer
            spriteBatch.Begin();
            // The fade layer alpha varies between 0.3 and 0.6 from one grain frame to the next,
            // giving a flicker in overall brightness.
            spriteBatch.Draw(fadeLayer, Vector2.Zero, 
                new Color(Color.White, fadeAlpha));

            spriteBatch.End();

        }   //end Draw

    }   //end SalesPitchScreen
}
