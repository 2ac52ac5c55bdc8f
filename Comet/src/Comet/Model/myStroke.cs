/*
 * Draws an ink stroke as a prebuilt text image rather than a pen path, but only while the shared
 * configuration is in text mode; in other modes nothing is drawn. The text is measured from shared
 * settings to size the image. The image is placed at the stroke's first point, and the shared
 * bitmap is cleared once it has been drawn.
 */
using comet.Enums;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace comet.Model
{
    public class myStroke : Stroke
    {
        public myStroke(StylusPointCollection stylusPointCollection)
            : base(stylusPointCollection)
        {
        }

        public myStroke(StylusPointCollection stylusPointCollection, DrawingAttributes drawingAttributes)
            : base(stylusPointCollection, drawingAttributes)
        {
        }

        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            if (CfgHandle.drawEnum == DrawEnum.Text)
            {
                FormattedText formattedText = new FormattedText(CfgHandle.WordsContent, System.Globalization.CultureInfo.GetCultureInfo(""), FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), CfgHandle.selectWordSize, CfgHandle.selectColor);
                // The image box is 5% larger than the measured text, so text measuring 200 by 40
                // gives a 210 by 42 box.
                double img_w = formattedText.Width * 1.05;
                double img_h = formattedText.Height * 1.05;

                double start_x, start_y;
                // A Stroke needs a non-empty point collection, so index 0 exists; the image's
                // top-left corner sits there.
                start_x = StylusPoints[0].X;
                start_y = StylusPoints[0].Y;

                if (CfgHandle.ImgAngle == 0)
                {
                    drawingContext.DrawImage(CfgHandle.textBitmapSource, new Rect(start_x, start_y, img_w, img_h));
                }
                else if(CfgHandle.ImgAngle == 1)
                {
                    // Angle values 1 and 3 swap width and height, so 210 by 42 becomes 42 by 210;
                    // values outside 0 to 3 draw no image.
                    drawingContext.DrawImage(CfgHandle.textBitmapSource, new Rect(start_x, start_y, img_h, img_w));
                }
                else if (CfgHandle.ImgAngle == 2)
                {
                    drawingContext.DrawImage(CfgHandle.textBitmapSource, new Rect(start_x, start_y, img_w, img_h));
                }
                else if (CfgHandle.ImgAngle == 3)
                {
                    drawingContext.DrawImage(CfgHandle.textBitmapSource, new Rect(start_x, start_y, img_h, img_w));
                }
                // The shared bitmap is dropped after this draw, so the next text stroke needs a
                // new one.
                CfgHandle.textBitmapSource = null;
                CameraHelp.ClearMemory();
            }
        }
    }
}
