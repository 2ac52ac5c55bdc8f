// Stand-in for XNA 3.1's SpriteBlendMode and its SpriteBatch.Begin(SpriteBlendMode) overload, which
// MonoGame (XNA 4.0's API) replaced with BlendState.
namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode { None, AlphaBlend, Additive }

    public static class SpriteBlendModeExtensions
    {
        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode)
        {
            BlendState state = blendMode == SpriteBlendMode.Additive ? BlendState.Additive
                : blendMode == SpriteBlendMode.AlphaBlend ? BlendState.AlphaBlend : BlendState.Opaque;
            spriteBatch.Begin(SpriteSortMode.Deferred, state);
        }
    }
}
