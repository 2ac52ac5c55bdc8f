// Stand-in for RisCaptureLib (a region-selection control library delivered as a binary with the
// product, not served by any registry): MaskCanvas, the layer over the video preview on which the
// user drags the manual-cut rectangle. Only the members comet calls, plus the mouse handling that
// sets the region.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace RisCaptureLib
{
    public class MaskCanvas : Canvas
    {
        private readonly Rectangle indicator;
        private Rect region = new Rect(0, 0, 0, 0);
        private Point? dragStart;

        /// <summary>
        /// Raised on a double click on the mask (MainWindow captures then).
        /// </summary>
        public event Action DoubleClickMaskDelegate;

        public MaskCanvas()
        {
            // A transparent background makes the whole mask take mouse input.
            Background = Brushes.Transparent;
            indicator = new Rectangle { Stroke = Brushes.Red, StrokeThickness = 2, Visibility = Visibility.Collapsed };
            Children.Add(indicator);
        }

        /// <summary>
        /// The selected region, in this canvas's coordinates (empty: width and height 0).
        /// </summary>
        public Rect GetIndicatorRegion()
        {
            return region;
        }

        /// <summary>
        /// Sets the region and moves the drawn mark onto it; an empty rectangle clears both.
        /// </summary>
        public void UpdateMarkAndRegion(Rect rect)
        {
            region = rect;
            if (rect.IsEmpty || rect.Width <= 0 || rect.Height <= 0)
            {
                indicator.Visibility = Visibility.Collapsed;
                return;
            }
            SetLeft(indicator, rect.Left);
            SetTop(indicator, rect.Top);
            indicator.Width = rect.Width;
            indicator.Height = rect.Height;
            indicator.Visibility = Visibility.Visible;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (e.ClickCount == 2)
            {
                DoubleClickMaskDelegate?.Invoke();
                return;
            }
            dragStart = e.GetPosition(this);
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragStart.HasValue && e.LeftButton == MouseButtonState.Pressed)
                UpdateMarkAndRegion(new Rect(dragStart.Value, e.GetPosition(this)));
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            dragStart = null;
            ReleaseMouseCapture();
        }
    }
}
