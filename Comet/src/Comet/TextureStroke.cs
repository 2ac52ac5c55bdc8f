using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace comet
{
    /// <summary>
    /// EditModule's mosaic stroke: the area its points span (a rectangle: its corners, or two
    /// opposite corners) is painted with the mosaic texture, tiled at the texture's pixel size.
    /// </summary>
    public class TextureStroke : Stroke
    {
        private readonly ImageSource texture;
        private readonly BitmapImage textureBitmap;

        public TextureStroke(StylusPointCollection stylusPoints, DrawingAttributes drawingAttributes, ImageSource texture, BitmapImage textureBitmap)
            : base(stylusPoints, drawingAttributes)
        {
            this.texture = texture;
            this.textureBitmap = textureBitmap;
        }

        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            Rect area = Rect.Empty;
            foreach (StylusPoint p in StylusPoints)
                area.Union(new Point(p.X, p.Y));
            if (area.IsEmpty || texture == null)
                return;

            ImageBrush brush = new ImageBrush(texture);
            brush.TileMode = TileMode.Tile;
            brush.ViewportUnits = BrushMappingMode.Absolute;
            double w = textureBitmap != null ? textureBitmap.PixelWidth : texture.Width;
            double h = textureBitmap != null ? textureBitmap.PixelHeight : texture.Height;
            brush.Viewport = new Rect(0, 0, w, h);
            drawingContext.DrawRectangle(brush, null, area);
        }
    }
}
