using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace comet
{
    /// <summary>
    /// Signature / seal image on the contract canvases. The main window moves and resizes it:
    /// IsSelect draws a frame with corner handles, and changeType says which part is under the
    /// pointer (a corner resizes, the body moves).
    /// </summary>
    public class ImageCtl : Image
    {
        public bool IsSelect = false;
        public ChangeType changeType = ChangeType.Move;

        const double HandleSize = 8;

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            if (!IsSelect) return;
            Pen pen = new Pen(Brushes.DodgerBlue, 1);
            dc.DrawRectangle(null, pen, new Rect(0, 0, ActualWidth, ActualHeight));
            foreach (Point p in new[] { new Point(0, 0), new Point(ActualWidth, 0), new Point(ActualWidth, ActualHeight), new Point(0, ActualHeight) })
            {
                dc.DrawRectangle(Brushes.White, pen, new Rect(p.X - HandleSize / 2, p.Y - HandleSize / 2, HandleSize, HandleSize));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // While a drag runs (mouse captured) the part chosen at its start stays.
            if (IsMouseCaptured) return;
            Point p = e.GetPosition(this);
            bool left = p.X <= HandleSize, right = p.X >= ActualWidth - HandleSize;
            bool top = p.Y <= HandleSize, bottom = p.Y >= ActualHeight - HandleSize;
            if (left && top) { changeType = ChangeType.ChangeLeftTop; Cursor = Cursors.SizeNWSE; }
            else if (right && top) { changeType = ChangeType.ChangeRightTop; Cursor = Cursors.SizeNESW; }
            else if (right && bottom) { changeType = ChangeType.ChangeRightBottom; Cursor = Cursors.SizeNWSE; }
            else if (left && bottom) { changeType = ChangeType.ChangeLeftBottom; Cursor = Cursors.SizeNESW; }
            else { changeType = ChangeType.Move; Cursor = Cursors.SizeAll; }
        }
    }
}
