/*
 * Shows one promotional text at a time, centered on a fixed point. Initialize builds the text
 * list, picks a random starting index and shows the next entry. Update counts elapsed
 * milliseconds; once the count passes displayTTL, it moves to the next text with a new random tilt
 * and restarts the grow-in scale from zero. Draw renders the current text rotated and scaled about
 * its own center, using the caller's SpriteBatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Comet.Core;

namespace Comet.Entities
{
    public class Hawker : DrawableGameComponent
    {
        SpriteFont font;
        public Color fontColor;
        /// <summary>
        /// This is the display time per text in milliseconds, compared against the timer that
        /// Update accumulates.
        /// </summary>
        public float displayTTL = 5000;
        private float timer = 0;
        Vector2 position;
        Vector2 origin;
        float rotation;
        float scale;
        float alpha;
        int textListIndex = 0;

        List<string> textList;
        string currentDisplayText;

        public Hawker(Game game, Vector2 centerPosition, SpriteFont font, Color fontColor)
            : base(game)
        {
            position = centerPosition;
            this.font = font;
            this.fontColor = fontColor;
            rotation = 0;
            scale = 0;
            alpha = 0;
            origin = Vector2.Zero;
        }

        public override void Initialize()
        {
            CreateList();
            // SelectNextText increments before reading, so the first text shown is the entry after
            // the random pick.
            textListIndex = (int)CometGame.RandomBetween(0, textList.Count() - 1);
            SelectNextText();
            base.Initialize();
        }

        private void CreateList()
        {
            textList = new List<String>();
            
            textList.Add("AMAZING\n   ALIEN\n WORLD!");
            textList.Add("             IN\n SENS-O-MATIC\nRUMBLE-VISION");
            textList.Add("       ULTRA\n          2-D\nTECHNOLOGY!");
            textList.Add("      SO MANY POINTS\nNEVER COST SO LITTLE!");
            textList.Add("  CAN THEY\nBE STOPPED?");
            textList.Add("   DRAMA in\nOUTER SPACE");
            textList.Add("SPECTACULAR\n EXPLOSIONS!");
            textList.Add("FILMED IN VIBRANT\n    COMET-COLOR");
            textList.Add("      AMAZING\nENTERTAINMENT\n         VALUE!");
            textList.Add("SPEED ACROSS\nTHE HEAVENS!");
            textList.Add("MILLIONS and MILLIONS\n             of POINTS");
            textList.Add(" MYSTERIOUS\nTIME VORTEX!");
            textList.Add("     DANGER\nCOMMANDER!");
            textList.Add("     WARNING!\nProduct Does Not\nContain Zombies");
            textList.Add(" COSTS LESS THAN\nA GALLON OF GAS!");
            textList.Add("DON'T CALL THEM METEORS!");
            textList.Add("          COMET! is ONLINE\nwww.gamepage.example");
        }

        private void SelectNextText()
        {
            this.textListIndex++;
            if (this.textListIndex == this.textList.Count())
            {
                this.textListIndex = 0;
            }

            // the full version skips the trial-only texts
            if (!Guide.IsTrialMode)
            {
                if (textListIndex == 3 || textListIndex == 8 || textListIndex == 14)
                {
                    textListIndex++;
                }
            }

            currentDisplayText = this.textList[this.textListIndex];
            // The tilt is random within ±PiOver4 / 2, that is ±22.5 degrees.
            this.rotation = CometGame.RandomBetween(-MathHelper.PiOver4 / 2f, MathHelper.PiOver4 / 2f);

            // Using half the measured size as the origin makes both rotation and scaling pivot on
            // the text's center at position.
            this.origin = new Vector2(
                this.font.MeasureString(this.currentDisplayText).X / 2f,
                this.font.MeasureString(this.currentDisplayText).Y / 2f);

            this.alpha = 0;
            this.scale = 0;
        }

        public override void Update(GameTime gameTime)
        {
            // The switch happens on the first Update after the timer passes displayTTL. The timer
            // then restarts from zero.
            if (timer > displayTTL)
            {
                SelectNextText();
                timer = 0;
            }

            alpha = timer / displayTTL;
            // Scale grows by 0.05 per Update, so a new text reaches full size after 20 updates no
            // matter how long each frame takes.
            scale = MathHelper.Clamp(scale + .05f, 0, 1f);
            // This adds only the Milliseconds part of the elapsed TimeSpan.
            timer += gameTime.ElapsedGameTime.Milliseconds;

            base.Update(gameTime);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.DrawString(this.font, currentDisplayText , this.position,
                this.fontColor,
                this.rotation, this.origin, this.scale, SpriteEffects.None, 0);
        }
    }
}
