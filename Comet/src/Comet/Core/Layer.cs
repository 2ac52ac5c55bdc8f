/*
 * Draws a background image at the screen origin, either one texture or two textures that
 * cross-fade. In fade mode the constructor loads two assets named by the path with 0 and 1
 * appended, and it starts their phase counters half a cycle apart. Each Draw call advances both
 * phases by a fixed step, so the fade speed follows how often Draw is called, not elapsed time.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Comet.Core;

namespace Comet.Core
{
    public class Layer : DrawableGameComponent
    {
        bool fadeLayer;
        float[] counters;

        public Texture2D[] Textures { get; private set; }


        public Layer(Game game, ContentManager content, string path, bool fadeLayer) : base(game)
        {
            this.fadeLayer = fadeLayer;

            if (!fadeLayer)
            {
                Textures = new Texture2D[1];
                Textures[0] = content.Load<Texture2D>(path);
            }
            else
            {
                Textures = new Texture2D[2];
                for (int i = 0; i < 2; i++)
                {
                    Textures[i] = content.Load<Texture2D>(path + i);
                }

                // Starting at π and 0 puts the two sine curves in opposite phase. Both alphas
                // start at 0.5, and texture 0 then fades out while texture 1 fades in.
                counters = new float[2];
                counters[0] = (float)Math.PI;
                counters[1] = 0.0f;
            }
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 playerPosition)
        {
            if (fadeLayer)
            {
                for (int i = 0; i < 2; i++)
                {
                    // The step is 0.001 radians per call, so a full cycle takes about 6283 Draw
                    // calls.
                    counters[i] += 0.001f;
                    // Sine is mapped from [-1, 1] into [0, 1], so the two alphas always sum to
                    // one.
                    float alpha = ((float)Math.Sin(counters[i]) + 1.0f) * 0.5f;

                    spriteBatch.Draw(Textures[i], Vector2.Zero, new Color(Color.White, alpha));
                }
            }
            else
                spriteBatch.Draw(Textures[0], Vector2.Zero, Color.White);
        }
    }
}
