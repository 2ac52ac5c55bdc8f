/*
 * Provides a vertical text menu that other menus build on. SetMenuItems fills the item list and
 * measures it. Update moves a wrapping selection index on D-pad releases from the controlling
 * player and plays a click. Draw stacks the items from Position, giving the selected one a glow,
 * and every item a black shadow. Subclasses share the protected fonts, colors, item list, previous
 * pad state and audio manager.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Comet.Core
{
    /// <summary>
    /// Useful menu container and methods for basic text menus with 
    /// normal and selected states.
    /// </summary>
    public class TextMenuComponent : DrawableGameComponent
    {
        // internal helper objects
        protected readonly SpriteFont regularFont;
        protected readonly SpriteFont selectedFont;
        protected readonly List<string> menuItems;
        /// <summary>
        /// This is the pad state from the previous Update; comparing it with the current state is
        /// what turns a button release into one menu step.
        /// </summary>
        protected GamePadState oldGamePadState;
        protected int width;
        protected int height;

        // color properties
        protected Color regularColor = CometGame.CometTextColor;
        protected Color selectedColor = CometGame.CometAltTextColor;
        protected Color glowColor = CometGame.CometTextGlowColor;

        // positional vars
        protected Vector2 position = new Vector2();
        /// <summary>
        /// These extra pixels go between rows both in Draw and in the Height from CalculateBounds.
        /// </summary>
        protected int extraLineSpacing = 5;
        protected int selectedIndex = 0;

        // audio!
        protected AudioManager audioManager;

        public TextMenuComponent(Game game,
            SpriteFont normalFont, SpriteFont selectedFont)
            : base(game)
        {
            this.regularFont = normalFont;
            this.selectedFont = selectedFont;
            menuItems = new List<string>();
            // Fetched once from Game.Services, so an AudioManager must be registered there before
            // any menu is constructed, because Update calls it directly.
            audioManager = (AudioManager)base.Game.Services.GetService(typeof(AudioManager));
            // Starting from the live state gives the first Update a real previous state to compare
            // against.
            oldGamePadState = GamePad.GetState(CometGame.controllingPlayer);
        }

        /// <summary>
        /// Set the items that will display in this menu
        /// </summary>
        /// <param name="items"></param>
        public void SetMenuItems(string[] items)
        {
            this.menuItems.Clear();
            this.menuItems.AddRange(items);
            // recalc the size of the widest item
            CalculateBounds();
        }

        /// <summary>
        /// The widest menu item width
        /// </summary>
        public int Width
        {
            get { return width; }
        }

        /// <summary>
        /// Sum of all menu stuff heights
        /// </summary>
        public int Height
        {
            get { return height; }
        }

        /// <summary>
        /// Which menu item is selected?
        /// </summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value; }
        }

        /// <summary>
        /// Color of regular items
        /// </summary>
        public Color RegularColor
        {
            get { return this.regularColor; }
            set { this.regularColor = value; }
        }

        /// <summary>
        /// Color of the selected item
        /// </summary> 
        public Color SelectedColor
        {
            get { return this.selectedColor; }
            set { this.selectedColor = value; }
        }

        /// <summary>
        /// Where the menu is drawn on 2d
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Measures every item with selectedFont, the larger highlighted style. Width is the widest
        /// string, and Height adds LineSpacing + extraLineSpacing per item. For example, three
        /// items with spacing 30 and extra 5 give 105. An empty list leaves both at 0.
        /// </summary>
        protected void CalculateBounds()
        {
            width = 0;
            height = 0;
            foreach (var s in menuItems)
            {
                Vector2 size = selectedFont.MeasureString(s);
                if (size.X > width)
                    width = (int)size.X;
                height += selectedFont.LineSpacing + extraLineSpacing;
            }
        }

        /// <summary>
        /// Showing always puts the highlight back on the first item; Hide keeps the index as it
        /// was.
        /// </summary>
        public virtual void Show()
        {
            this.Visible = true;
            this.Enabled = true;
            this.selectedIndex = 0;
        }

        public virtual void Hide()
        {
            this.Visible = false;
            this.Enabled = false;
        }

        /// <summary>
        /// Runs only while Enabled is true, so Hide stops navigation as well as drawing.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            GamePadState ks = GamePad.GetState(CometGame.controllingPlayer);

            bool currentDown = oldGamePadState.DPad.Down == ButtonState.Pressed
                && ks.DPad.Down == ButtonState.Released;
            bool currentUp = oldGamePadState.DPad.Up == ButtonState.Pressed
                && ks.DPad.Up == ButtonState.Released;

            // The click plays before the index moves, once for each release.
            if (currentDown || currentUp)
            {
                audioManager.PlaySound(AudioManager.CometSoundEffects.MenuClick);
            }
            
            if (currentDown)
            {
                selectedIndex++;
                // The wrap tests only the exact edges, so it assumes selectedIndex stays within
                // 0..Count-1. The SelectedIndex setter does not check the range.
                if (selectedIndex == menuItems.Count)
                    selectedIndex = 0;
            }

            if (currentUp)
            {
                selectedIndex--;
                if (selectedIndex == -1)
                    selectedIndex = menuItems.Count - 1;
            }
            
            this.oldGamePadState = ks;
            base.Update(gameTime);
        }

        /// <summary>
        /// Has a new two-argument signature, so callers must pass their own SpriteBatch between
        /// Begin and End; the framework does not call it.
        /// </summary>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            float x = position.X;
            float y = position.Y;
            
            for (int i = 0; i < menuItems.Count; i++)
            {
                SpriteFont font;
                Color menuColor;
                if (i == SelectedIndex)
                {
                    font = selectedFont;
                    menuColor = selectedColor;

                    spriteBatch.DrawString(font, menuItems[i],
                        new Vector2(x - 2 , y - 2), glowColor);
                    spriteBatch.DrawString(font, menuItems[i],
                        new Vector2(x + 2 , y + 2), glowColor);
                    spriteBatch.DrawString(font, menuItems[i],
                        new Vector2(x - 2 , y + 2), glowColor);
                    spriteBatch.DrawString(font, menuItems[i],
                        new Vector2(x + 2 , y - 2), glowColor);


                    // tape shadow:
                    spriteBatch.DrawString(font, menuItems[i],
                        new Vector2(x + 1 , y + 1), Color.Black);
                }
                else
                {
                    font = regularFont;
                    menuColor = regularColor;

                    // shadows:
                    spriteBatch.DrawString(font, menuItems[i], 
                        new Vector2(x + 1, y + 1), Color.Black);
                }

                // draw the regular text on top
                spriteBatch.DrawString(font, menuItems[i],
                    new Vector2(x, y), menuColor);


                // Each row advances by its own font's spacing plus extraLineSpacing, which matches
                // the per-item step in CalculateBounds.
                y += font.LineSpacing + extraLineSpacing;
            }
            base.Draw(gameTime);
        }
    }
}
