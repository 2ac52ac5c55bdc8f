/*
 * Stroke subclass that draws the prepared text bitmap CfgHandle.textBitmapSource at the stroke's
 * first stylus point. DrawTexture sizes that image from CfgHandle.WordsContent measured in
 * Microsoft YaHei at CfgHandle.selectWordSize.
 */
using System.Security.Permissions;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Media.Effects;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;

namespace comet
{
    public class TextHelper : Stroke
    {
        #region Members

        private System.Windows.Media.ImageSource imageSource_;
        private System.Windows.Media.Imaging.BitmapImage bitmapImage;

        #endregion

        #region Constructors

        public TextHelper(StylusPointCollection stylusPoints, DrawingAttributes da) : base(stylusPoints, da) { }

        #endregion

        #region Methods

        public void DrawTexture(System.Windows.Media.Geometry geometry, System.Windows.Media.DrawingContext drawingContext)
        {

            // GetCultureInfo("") returns the invariant culture; the text is only measured here,
            // never drawn.
            FormattedText testForm = new FormattedText(

                CfgHandle.WordsContent,
                System.Globalization.CultureInfo.GetCultureInfo(""),
                System.Windows.FlowDirection.LeftToRight,
                new Typeface("Microsoft YaHei"),
                CfgHandle.selectWordSize,
                CfgHandle.selectColor);

            // The image rectangle is 5% larger than the measured text each way, e.g. 200x40 text
            // gives 210x42.
            double translatedX = testForm.Width * 1.05;
            double translatedY = testForm.Height * 1.05;

            double sposx, sposy;

            // Anchors at the first point; a Stroke cannot exist without at least one point.
            sposx = StylusPoints[0].X;
            sposy = StylusPoints[0].Y;
            // PushOpacity and Pop are paired so the opacity does not carry into later drawing.
            drawingContext.PushOpacity(1.0);
            drawingContext.DrawImage(CfgHandle.textBitmapSource, new Rect(sposx, sposy, translatedX, translatedY));

            drawingContext.Pop();
        }
        #endregion
    }
}
