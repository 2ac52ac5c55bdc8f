/*
 * Runs an options screen with six fixed rows: label display, control reminder, difficulty, music
 * volume, effects volume, and a final row that has no value. Update reads the controlling player's
 * D-pad and moves the highlight on up and down releases. Left and right releases change the
 * setting on the highlighted row, and any volume change goes straight to the shared audio manager.
 * Update then records the pad state before calling the base Update, which stops the base class
 * from moving the highlight a second time. Draw writes each row with its current value, using the
 * same glow and shadow style as the base menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Comet.Core
{
    /// <summary>
    /// Similar to the regular container, but specifically aimed at 
    /// letting players change settings.
    /// </summary>
    public class OptionsMenuComponent : TextMenuComponent
    {
        /// <summary>
        /// The settings are public fields with defaults. Update only changes the stored values and
        /// the two audio volumes; callers read the other settings from these fields.
        /// </summary>
        public bool ShowLabels = false;
        public CometGame.GameDifficulty
            GameDifficulty = CometGame.GameDifficulty.Normal;
        /// <summary>
        /// Update clamps both volumes to 0..10, so the default of 10 is already the maximum.
        /// </summary>
        public int MusicVolume = 10;
        public int EffectsVolume = 10;
        public bool ShowControlReminder = true;

        // our menu component creator system
        public OptionsMenuComponent(Game game, 
            SpriteFont normalFont, SpriteFont selectedFont)
            : base(game,normalFont, selectedFont)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
        }


        /// <summary>
        /// This replaces the base navigation so that left and right can edit values; the base
        /// Update still runs at the end.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            GamePadState ks = GamePad.GetState(CometGame.controllingPlayer);
            
            // A direction counts only on the frame it is let go: pressed in the previous state and
            // released now. Holding the pad therefore moves exactly one step.
            bool currentDown = oldGamePadState.DPad.Down == ButtonState.Pressed
                && ks.DPad.Down == ButtonState.Released;
            bool currentUp = oldGamePadState.DPad.Up == ButtonState.Pressed
                && ks.DPad.Up == ButtonState.Released;
            bool currentLeft = oldGamePadState.DPad.Left == ButtonState.Pressed
                && ks.DPad.Left == ButtonState.Released;
            bool currentRight = oldGamePadState.DPad.Right == ButtonState.Pressed
                && ks.DPad.Right == ButtonState.Released;

            // Down wraps from the last row to the top. With six items, index 5 + 1 = 6 equals
            // Count and becomes 0.
            if (currentDown)
            {
                selectedIndex++;
                if (selectedIndex == menuItems.Count)
                    selectedIndex = 0;
            }

            if (currentUp)
            {
                selectedIndex--;
                if (selectedIndex == -1)
                    selectedIndex = menuItems.Count - 1;
            }

            // Each branch maps a row index to one setting, so the order of the strings passed to
            // SetMenuItems must match it. Index 5 has no branch here, so left and right on that
            // row only play the click.
            if (currentLeft)
            {
                if (selectedIndex == 0)
                {
                    ShowLabels = false;
                }
                else if (selectedIndex == 1)
                {
                    ShowControlReminder = false;
                }
                else if (selectedIndex == 2)
                {
                    // Difficulty moves one enum step at a time. The Easy and Hard checks stop it
                    // at the ends, so Right on Hard changes nothing.
                    if (GameDifficulty != CometGame.GameDifficulty.Easy)
                    {
                        GameDifficulty--;
                    }
                }
                else if (selectedIndex == 3)
                {
                    // Clamp keeps the volume in 0..10. For example, 0 - 1 = -1 clamps back to 0,
                    // and that value is still sent to the audio manager.
                    MusicVolume = (int)MathHelper.Clamp(MusicVolume - 1, 0, 10);
                    audioManager.SetMusicVolume(MusicVolume);
                }
                else if (selectedIndex == 4)
                {
                    EffectsVolume = (int)MathHelper.Clamp(EffectsVolume - 1, 0, 10);
                    audioManager.SetEffectsVolume(EffectsVolume);
                }
            }

            if (currentRight)
            {
                if (selectedIndex == 0)
                {
                    ShowLabels = true;
                }
                else if (selectedIndex == 1)
                {
                    ShowControlReminder = true;
                }
                else if (selectedIndex == 2)
                {
                    if (GameDifficulty != CometGame.GameDifficulty.Hard)
                    {
                        GameDifficulty++;
                    }
                }
                else if (selectedIndex == 3)
                {
                    MusicVolume = (int)MathHelper.Clamp(MusicVolume + 1, 0, 10);
                    audioManager.SetMusicVolume(MusicVolume);
                }
                else if (selectedIndex == 4)
                {
                    EffectsVolume = (int)MathHelper.Clamp(EffectsVolume + 1, 0, 10);
                    audioManager.SetEffectsVolume(EffectsVolume);
                }
            }

            // The click plays on any direction release, even when a clamp or an end check left the
            // value unchanged.
            if (currentDown || currentUp || currentLeft || currentRight)
            {
                audioManager.PlaySound(AudioManager.CometSoundEffects.MenuClick);
            }

            // Saving this state before base.Update means the base class compares against the same
            // pad state. It therefore sees no new release and does not step the selection or click
            // again in the same frame.
            this.oldGamePadState = ks;
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws six rows by fixed index, so menuItems must hold at least six strings or the
        /// indexing throws.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            float x = position.X;
            float y = position.Y;

            SpriteFont font;
            Color menuColor;

            // Both boolean rows show "On" or "Off" after their label, separated by one space.
            string onOrOff = "Off";

            if (ShowLabels) onOrOff = "On";
            
            // A highlighted row gets four glow copies offset by 2 pixels on each diagonal, then
            // the black shadow at +1,+1, then the text itself on top.
            if (SelectedIndex == 0)
            {
                font = selectedFont;
                menuColor = selectedColor;
                
                spriteBatch.DrawString(font, menuItems[0] + " " + onOrOff,
                    new Vector2(x - 2, y - 2), glowColor);
                spriteBatch.DrawString(font, menuItems[0] + " " + onOrOff,
                    new Vector2(x + 2, y + 2), glowColor);
                spriteBatch.DrawString(font, menuItems[0] + " " + onOrOff,
                    new Vector2(x - 2, y + 2), glowColor);
                spriteBatch.DrawString(font, menuItems[0] + " " + onOrOff,
                    new Vector2(x + 2, y - 2), glowColor);
            }
            else
            {
                font = regularFont;
                menuColor = regularColor;
            }

            // shadow firstt
            spriteBatch.DrawString(font, menuItems[0] + " " + onOrOff,
                    new Vector2(x + 1, y + 1), Color.Black);
            spriteBatch.DrawString(font, menuItems[0] + " " + onOrOff,
                new Vector2(x, y), menuColor);

            // Rows advance by the LineSpacing of the font just used, without extraLineSpacing.
            // Rows are therefore closer together than in the base Draw and than the Height from
            // CalculateBounds, and the highlighted row's gap follows selectedFont.
            y += font.LineSpacing;

            onOrOff = "Off";
            if (ShowControlReminder) onOrOff = "On";

            if (SelectedIndex == 1)
            {
                font = selectedFont;
                menuColor = selectedColor;

                spriteBatch.DrawString(font, menuItems[1] + " " + onOrOff,
                    new Vector2(x - 2, y - 2), glowColor);
                spriteBatch.DrawString(font, menuItems[1] + " " + onOrOff,
                    new Vector2(x + 2, y + 2), glowColor);
                spriteBatch.DrawString(font, menuItems[1] + " " + onOrOff,
                    new Vector2(x - 2, y + 2), glowColor);
                spriteBatch.DrawString(font, menuItems[1] + " " + onOrOff,
                    new Vector2(x + 2, y - 2), glowColor);
            }
            else
            {
                font = regularFont;
                menuColor = regularColor;
            }

            // shadows first
            spriteBatch.DrawString(font, menuItems[1] + " " + onOrOff,
                new Vector2(x + 1, y + 1), Color.Black);
            spriteBatch.DrawString(font, menuItems[1] + " " + onOrOff,
                new Vector2(x, y), menuColor);

            y += font.LineSpacing;

            // Any difficulty other than Easy or Hard is shown as "Normal".
            string difficulty = "Normal";
            if (GameDifficulty == CometGame.GameDifficulty.Easy)
            {
                difficulty = "Easy";
            }
            else if (GameDifficulty == CometGame.GameDifficulty.Hard)
            {
                difficulty = "Hard";
            }

            if (SelectedIndex == 2)
            {
                font = selectedFont;
                menuColor = selectedColor;

                spriteBatch.DrawString(font, menuItems[2] + " " + difficulty,
                    new Vector2(x - 2, y - 2), glowColor);
                spriteBatch.DrawString(font, menuItems[2] + " " + difficulty,
                    new Vector2(x + 2, y + 2), glowColor);
                spriteBatch.DrawString(font, menuItems[2] + " " + difficulty,
                    new Vector2(x - 2, y + 2), glowColor);
                spriteBatch.DrawString(font, menuItems[2] + " " + difficulty,
                    new Vector2(x + 2, y - 2), glowColor);
            }
            else
            {
                font = regularFont;
                menuColor = regularColor;
            }

            // shadows first
            spriteBatch.DrawString(font, menuItems[2] + " " + difficulty,
                new Vector2(x + 1, y + 1), Color.Black);
            spriteBatch.DrawString(font, menuItems[2] + " " + difficulty,
                new Vector2(x, y), menuColor);

            y += font.LineSpacing;

            if (SelectedIndex == 3)
            {
                font = selectedFont;
                menuColor = selectedColor;

                // Volumes are shown as plain integers from 0 to 10 after the label.
                spriteBatch.DrawString(font, menuItems[3] + " " + MusicVolume.ToString(),
                    new Vector2(x - 2, y - 2), glowColor);
                spriteBatch.DrawString(font, menuItems[3] + " " + MusicVolume.ToString(),
                    new Vector2(x + 2, y + 2), glowColor);
                spriteBatch.DrawString(font, menuItems[3] + " " + MusicVolume.ToString(),
                    new Vector2(x - 2, y + 2), glowColor);
                spriteBatch.DrawString(font, menuItems[3] + " " + MusicVolume.ToString(),
                    new Vector2(x + 2, y - 2), glowColor);
            }
            else
            {
                font = regularFont;
                menuColor = regularColor;
            }

            // shadows first
            spriteBatch.DrawString(font, menuItems[3] + " " + MusicVolume.ToString(),
                new Vector2(x + 1, y + 1), Color.Black);
            spriteBatch.DrawString(font, menuItems[3] + " " + MusicVolume.ToString(),
                new Vector2(x, y), menuColor);

            y += font.LineSpacing;

            if (SelectedIndex == 4)
            {
                font = selectedFont;
                menuColor = selectedColor;

                spriteBatch.DrawString(font, menuItems[4] + " " + EffectsVolume.ToString(),
                    new Vector2(x - 2, y - 2), glowColor);
                spriteBatch.DrawString(font, menuItems[4] + " " + EffectsVolume.ToString(),
                    new Vector2(x + 2, y + 2), glowColor);
                spriteBatch.DrawString(font, menuItems[4] + " " + EffectsVolume.ToString(),
                    new Vector2(x - 2, y + 2), glowColor);
                spriteBatch.DrawString(font, menuItems[4] + " " + EffectsVolume.ToString(),
                    new Vector2(x + 2, y - 2), glowColor);
            }
            else
            {
                font = regularFont;
                menuColor = regularColor;
            }

            // shadows first
            spriteBatch.DrawString(font, menuItems[4] + " " + EffectsVolume.ToString(),
                new Vector2(x + 1, y + 1), Color.Black);
            spriteBatch.DrawString(font, menuItems[4] + " " + EffectsVolume.ToString(),
                new Vector2(x, y), menuColor);

            y += font.LineSpacing;

            // The last row shows only its label, with no setting value.
            if (SelectedIndex == 5)
            {
                font = selectedFont;
                menuColor = selectedColor;

                spriteBatch.DrawString(font, menuItems[5],
                    new Vector2(x - 2, y - 2), glowColor);
                spriteBatch.DrawString(font, menuItems[5],
                    new Vector2(x + 2, y + 2), glowColor);
                spriteBatch.DrawString(font, menuItems[5],
                    new Vector2(x - 2, y + 2), glowColor);
                spriteBatch.DrawString(font, menuItems[5],
                    new Vector2(x + 2, y - 2), glowColor);
            }
            else
            {
                font = regularFont;
                menuColor = regularColor;
            }

            // shadows first
            spriteBatch.DrawString(font, menuItems[5],
                new Vector2(x + 1, y + 1), Color.Black);
            spriteBatch.DrawString(font, menuItems[5],
                new Vector2(x, y), menuColor);

            // With only gameTime passed, this resolves to DrawableGameComponent's one-argument
            // Draw, not the base class's two-argument text loop, so the items are not drawn a
            // second time.
            base.Draw(gameTime);
        }
    }
}
