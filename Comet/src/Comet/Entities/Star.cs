/*
 * A background star that stays hidden for a random 3 to 8 seconds, then twinkles for one second by
 * growing and fading, and afterwards moves to a new random spot for its next twinkle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Comet.Screens;

namespace Comet.Entities
{
    public class Star : DrawableGameComponent
    {
        Texture2D texture;
        Vector2 position;
        float scale;
        float alpha;
        Vector2 origin;
        float minTimer = 3000;
        float maxTimer = 8000;

        float counter = 0;
        float timer = 0;
        float twinkletime = 1000;

        public Star(Game game, ActionScreen actionScreen, Vector2 position)
            : base(game)
        {
            this.position = position;
            this.texture = actionScreen.Content.Load<Texture2D>("Graphics/Sprites/Star/Star");
            scale = 0;
            alpha = 0;
            origin = new Vector2(15, 15);
            timer = CometGame.RandomBetween(minTimer, maxTimer);

        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // Only the milliseconds component of the elapsed time is added.
            counter += gameTime.ElapsedGameTime.Milliseconds;

            if (counter > timer)
            {
                // n runs from 0 to 1 over the twinkle, and 4n(1-n) peaks at 1 when n is 0.5; 250
                // ms in, n is 0.25, so alpha and scale are both 0.75.
                float normCounter = (counter - timer) / twinkletime;
                alpha = 4 * normCounter * (1 - normCounter);
                scale = alpha;
            }

            // When the twinkle ends, the cycle restarts with a new wait and a new position inside
            // a fixed margin.
            if (counter > timer + twinkletime)
            {
                counter = 0;
                timer = CometGame.RandomBetween(minTimer, maxTimer);
                position.X = CometGame.RandomBetween(40, 900);
                position.Y = CometGame.RandomBetween(40, 500);
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, null, new Color(Color.White, alpha),
                0, origin, scale, SpriteEffects.None, 0);
        }
    }
}
