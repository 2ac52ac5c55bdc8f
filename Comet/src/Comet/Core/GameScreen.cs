using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Comet.Core {
    /// <summary>
    /// Contstructor allows for components to be added.
    /// </summary>
    public abstract class GameScreen : DrawableGameComponent {
        /// <summary>
        /// Child components are kept in this list instead of the Game's own list, so they update
        /// and draw only through this screen.
        /// </summary>
        protected readonly List<GameComponent> components;
        public AudioManager audioManager;

        public GameScreen(Game game) : base(game) {
            components = new List<GameComponent>();
            // Screens start hidden and inactive; Show must be called before the Game runs Update
            // or Draw for them.
            this.Visible = false;
            this.Enabled = false;
            // Cast straight from the service lookup, so audioManager is null if no AudioManager
            // was registered before this constructor runs.
            audioManager = (AudioManager)game.Services.GetService(typeof(AudioManager));
        }
        /// <summary>
        /// Shows the GameScreen
        /// </summary>
        public virtual void Show() {
            this.Visible = true;
            this.Enabled = true;
        }
        /// <summary>
        /// Hides the GameScreen
        /// </summary>
        public virtual void Hide() {
            this.Visible = false;
            this.Enabled = false;
        }
        /// <summary>
        /// Call childs object components.
        /// </summary>
        public List<GameComponent> Components {
            get { return components; }
        }
        /// <summary>
        /// Updates the enabled GameComponent.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime) {
            // Indexing by count, not foreach, so a component added during an update is updated in
            // that same pass without an enumeration error.
            for (int i = 0; i < components.Count; i++) {
                if (components[i].Enabled) {
                    components[i].Update(gameTime);
                }
            }

            base.Update(gameTime);
        }
        /// <summary>
        /// Draws the DrawableGameComponent on visible.
        /// </summary>
        /// <param name="gameTime"></param>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
            // The batch is open around the children's Draw calls, so children can draw into it
            // without calling Begin themselves.
            spriteBatch.Begin();
            for (int i = 0; i < components.Count; i++) {
                GameComponent component = components[i];
                if (component is DrawableGameComponent && ((DrawableGameComponent)component).Visible) {
                    ((DrawableGameComponent)component).Draw(gameTime);
                }
            }

            base.Draw(gameTime);
            // Ends the batch this method began; children must not call End.
            spriteBatch.End();
        }

    }
}
