/*
 * Lets the user drag and resize signature and seal images that sit as ImageCtl children on two
 * canvases. A left press on an image saves the pointer position, the image's canvas position and
 * its size into the shared fields pBefore, eBefore, wBefore and hBefore. It also sets IsCanMove,
 * captures the mouse and makes that image the only selected one on its canvas. While IsCanMove
 * holds, each mouse move sets IsSeal to choose which canvas's coordinates the helpers read, and
 * MoveChange sends the event to MoveImage or to a corner resize according to the image's
 * changeType. Every helper measures from the values saved at the press, so a press must come
 * before any move; a button release clears IsCanMove and the capture.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MessageBox = System.Windows.MessageBox;
using JALDEFEN.DataClass;
using Spire.Pdf;
using Spire.Pdf.Graphics;
namespace JALDEFEN
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Only a press whose original source is exactly an ImageCtl starts a drag, because GetType
        /// equality does not match subclasses. The state saved here is what MoveChange and its
        /// helpers measure every later pointer offset against.
        /// </summary>
        private void SignCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl myImage = (ImageCtl)e.OriginalSource;
                // pBefore is in SignCanvas coordinates, which matches the GetPosition call the
                // helpers make when IsSeal is false.
                pBefore = e.GetPosition(SignCanvas);
                eBefore = new Point(Canvas.GetLeft(myImage), Canvas.GetTop(myImage));
                // The starting size is read from the pressed image, so a resize starts from that
                // image's own size.
                wBefore = myImage.Width;
                hBefore = myImage.Height;
                IsCanMove = true;
                // Capturing the mouse keeps move and release events going to this image even when
                // a fast drag or resize takes the pointer outside its bounds.
                myImage.CaptureMouse();
                myImage.IsSelect = true;
                myImage.InvalidateVisual();
                // Deselects every other selected ImageCtl on the signature canvas, so the pressed
                // image is the only one selected.
                this.SetOtherUnSelect2(myImage);
                this.Cursor = Cursors.SizeAll;
            }
            else
            {
                // A press on empty canvas or on any other element passes null, which deselects and
                // redraws every image on the signature canvas.
                this.SetOtherUnSelect2(null);
            }
        }
        /// <summary>
        /// Same as the signature handler, but for the seal canvas.
        /// </summary>
        private void SealCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl myImage = (ImageCtl)e.OriginalSource;
                // Measured against SealCanvas, the canvas the helpers read when IsSeal is true.
                pBefore = e.GetPosition(SealCanvas);
                eBefore = new Point(Canvas.GetLeft(myImage), Canvas.GetTop(myImage));
                wBefore = myImage.Width;
                hBefore = myImage.Height;
                IsCanMove = true;
                myImage.CaptureMouse();
                myImage.IsSelect = true;
                myImage.InvalidateVisual();
                // The seal canvas uses SetOtherUnSelect, which walks SealCanvas; the signature
                // handler uses SetOtherUnSelect2 instead.
                this.SetOtherUnSelect(myImage);
                this.Cursor = Cursors.SizeAll;
            }
            else
            {
                this.SetOtherUnSelect(null);
            }
        }
        /// <summary>
        /// Ends a drag or resize. Clearing IsCanMove makes later move events return at once, and
        /// releasing capture lets other elements receive the mouse again. Nothing is reset if the
        /// release's original source is not an ImageCtl.
        /// </summary>
        private void SignCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl myImage = (ImageCtl)e.OriginalSource;
                IsCanMove = false;
                myImage.ReleaseMouseCapture();
                myImage.InvalidateVisual();
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Handles a release on the seal canvas the same way; both canvases share the one IsCanMove
        /// flag.
        /// </summary>
        private void SealCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl myImage = (ImageCtl)e.OriginalSource;
                IsCanMove = false;
                myImage.ReleaseMouseCapture();
                myImage.InvalidateVisual();
                this.Cursor = Cursors.Arrow;
            }
        }
        private void SignCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (!IsCanMove)
                return;
            // IsSeal is shared state: false makes MoveImage and the corner helpers read positions
            // relative to SignCanvas, where this canvas's press stored pBefore.
            IsSeal = false;
            // When the button is no longer pressed, only the cursor returns to the arrow;
            // IsCanMove stays set until a button-up handler clears it.
            if (e.OriginalSource != null && e.LeftButton == MouseButtonState.Pressed)
            {
                if (e.OriginalSource.GetType() == typeof(ImageCtl))
                {
                    ImageCtl myImage = (ImageCtl)e.OriginalSource;
                    if (IsCanMove && myImage != null)
                    {
                        // The image's own changeType chooses between a free move and one of the
                        // four corner resizes.
                        this.MoveChange(e, myImage.changeType);
                    }
                }
                else
                    base.OnMouseMove(e);
            }
            else
                this.Cursor = Cursors.Arrow;
        }
        private void SealCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (!IsCanMove)
                return;
            // Set to true so the helpers measure against SealCanvas, where the seal press stored
            // pBefore.
            IsSeal = true;
            if (e.OriginalSource != null && e.LeftButton == MouseButtonState.Pressed)
            {
                if (e.OriginalSource.GetType() == typeof(ImageCtl))
                {
                    ImageCtl myImage = (ImageCtl)e.OriginalSource;
                    if (IsCanMove && myImage != null)
                    {
                        this.MoveChange(e, myImage.changeType);
                    }
                }
                else
                    base.OnMouseMove(e);
            }
            else
                this.Cursor = Cursors.Arrow;
        }


        /// <summary>
        /// Sends one move event to the handler for the given changeType; values other than the five
        /// listed do nothing. Any exception a helper throws is caught and discarded, so the drag
        /// simply goes on with the next event.
        /// </summary>
        private void MoveChange(MouseEventArgs e, ChangeType changeType)
        {
            try
            {
                switch (changeType)
                {
                    case ChangeType.ChangeLeftTop:
                        setLTvp(e);

                        break;
                    case ChangeType.ChangeRightTop:
                        setRTvp(e);

                        break;
                    case ChangeType.ChangeRightBottom:
                        setRBvp(e);

                        break;
                    case ChangeType.ChangeLeftBottom:
                        setLBvp(e);

                        break;
                    case ChangeType.Move:
                        ImageCtl myImage1 = (ImageCtl)e.OriginalSource;
                        if (myImage1 != null)
                        {
                            MoveImage(e);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (System.Exception ex)
            { }
        }

        /// <summary>
        /// 自由移动图片
        /// </summary>
        /// <param name="e"></param>
        public void MoveImage(MouseEventArgs e)
        {

            // The offsets are the pointer's travel since the press, added to the image position
            // saved then, so the grab point stays under the pointer. Example: a press at (100,100)
            // with the image at (50,60), then a pointer at (110,95), gives x=10, y=-5 and puts the
            // image at (60,55).
            ImageCtl myImage = (ImageCtl)e.OriginalSource;
            Point p = e.GetPosition(SealCanvas);
            if (!IsSeal)
            {
                p = e.GetPosition(SignCanvas);
            }
            double x = p.X - pBefore.X;
            double y = p.Y - pBefore.Y;
            try
            {
                // The bound checks test the pointer position, not the image's edges. The first
                // check that matches pins only its own axis and returns, so one event clamps at
                // most one axis while the other still follows the pointer.
                if (p.X <= 0)
                {
                    Canvas.SetLeft(myImage, 0);
                    Canvas.SetTop(myImage, eBefore.Y + y);
                    myImage.InvalidateVisual();
                    return;
                }
                if (p.Y <= 0)
                {
                    Canvas.SetLeft(myImage, eBefore.X + x);
                    Canvas.SetTop(myImage, 0);
                    myImage.InvalidateVisual();
                    return;
                }

                // The right and bottom limits come from CamCanvas's actual size minus 15, not from
                // the canvas being dragged on.
                if (p.X > CamCanvas.ActualWidth - 15)
                {
                    Canvas.SetLeft(myImage, CamCanvas.ActualWidth - 15);
                    Canvas.SetTop(myImage, eBefore.Y + y);
                    myImage.InvalidateVisual();
                    return;
                }
                if (p.Y > CamCanvas.ActualHeight - 15)
                {
                    Canvas.SetLeft(myImage, eBefore.X + x);
                    Canvas.SetTop(myImage, CamCanvas.ActualHeight - 15);
                    myImage.InvalidateVisual();
                    return;
                }
                // In picture mode the position is also kept inside the shown picture area from
                // OcrMod, with 15 subtracted at the right and bottom. Otherwise the video area
                // from CameraHelp is used, with no such margin.
                if (CfgHandle.ContractParmObj.IsPictureMode)
                {
                    if (p.X <= OcrMod.pImgShowStartX)
                    {
                        Canvas.SetLeft(myImage, OcrMod.pImgShowStartX);
                        Canvas.SetTop(myImage, eBefore.Y + y);
                        myImage.InvalidateVisual();
                        return;
                    }
                    if (p.Y <= OcrMod.pImgShowStartY)
                    {
                        Canvas.SetLeft(myImage, eBefore.X + x);
                        Canvas.SetTop(myImage, OcrMod.pImgShowStartY);
                        myImage.InvalidateVisual();
                        return;
                    }

                    if (p.X >= OcrMod.pImgShowStartX + OcrMod.pImgShowWidth - 15)
                    {
                        Canvas.SetLeft(myImage, OcrMod.pImgShowStartX + OcrMod.pImgShowWidth - 15);
                        Canvas.SetTop(myImage, eBefore.Y + y);
                        myImage.InvalidateVisual();
                        return;
                    }
                    if (p.Y >= OcrMod.pImgShowStartY + OcrMod.pImgShowHeight - 15)
                    {
                        Canvas.SetLeft(myImage, eBefore.X + x);
                        Canvas.SetTop(myImage, OcrMod.pImgShowStartY + OcrMod.pImgShowHeight - 15);
                        myImage.InvalidateVisual();
                        return;
                    }
                }
                else
                {
                    if (p.X <= CameraHelp.pVideoShowObj.StartX)
                    {
                        Canvas.SetLeft(myImage, CameraHelp.pVideoShowObj.StartX);
                        Canvas.SetTop(myImage, eBefore.Y + y);
                        myImage.InvalidateVisual();
                        return;
                    }
                    if (p.Y <= CameraHelp.pVideoShowObj.StartY)
                    {
                        Canvas.SetLeft(myImage, eBefore.X + x);
                        Canvas.SetTop(myImage, CameraHelp.pVideoShowObj.StartY);
                        myImage.InvalidateVisual();
                        return;
                    }

                    if (p.X >= CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width)
                    {
                        Canvas.SetLeft(myImage, CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width);
                        Canvas.SetTop(myImage, eBefore.Y + y);
                        myImage.InvalidateVisual();
                        return;
                    }
                    if (p.Y >= CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height)
                    {
                        Canvas.SetLeft(myImage, eBefore.X + x);
                        Canvas.SetTop(myImage, CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height);
                        myImage.InvalidateVisual();
                        return;
                    }
                }

            }
            catch (Exception ex)
            { }
            // Reached only when no bound matched or a check threw. Travel of 2 units or less on
            // both axes is ignored, so small jitter right after the press does not shift the
            // image; a pointer 1 right and 0.5 down leaves it in place.
            if (Math.Abs(x) > 2 || Math.Abs(y) > 2)
            {
                Canvas.SetLeft(myImage, eBefore.X + x);
                Canvas.SetTop(myImage, eBefore.Y + y);
                myImage.InvalidateVisual();
            }
        }

        /// <summary>
        /// 左上角逆时针移动改变图片大小
        /// </summary>
        /// <param name="e"></param>
        public void setLTvp(MouseEventArgs e)
        {
            Point p = e.GetPosition(SealCanvas);
            if (!IsSeal)
            {
                p = e.GetPosition(SignCanvas);
            }
            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl myImage = (ImageCtl)e.OriginalSource;
                // Only horizontal travel drives this resize; y is overwritten below, so vertical
                // pointer movement has no effect of its own.
                double x = p.X - pBefore.X;
                double y = p.Y - pBefore.Y;
                // While the new width stays above minImgValue, the left edge follows the pointer
                // and the right edge stays at eBefore.X + wBefore. Otherwise the width becomes
                // minImgValue and the left edge keeps whatever the previous event set.
                if (wBefore - x > minImgValue)
                {
                    Canvas.SetLeft(myImage, eBefore.X + x);
                    myImage.Width = wBefore - x;
                }
                else
                {
                    myImage.Width = minImgValue;
                }
                // The height follows the width through ContractMod.w_h_scale, and the top becomes
                // eBefore.Y + hBefore - Height so the bottom edge stays where it was. Example:
                // wBefore 200, hBefore 100, scale 2 and a pointer 50 right give width 150, height
                // 75 and a top moved down 25.
                myImage.Height = myImage.Width / ContractMod.w_h_scale;
                y = hBefore - myImage.Height;
                Canvas.SetTop(myImage, eBefore.Y + y);

            }
        }


        /// <summary>
        /// 右上角顺时针移动改变图片大小
        /// </summary>
        /// <param name="e"></param>
        public void setRTvp(MouseEventArgs e)
        {
            Point p = e.GetPosition(SealCanvas);
            if (!IsSeal)
            {
                p = e.GetPosition(SignCanvas);
            }
            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl myImage = (ImageCtl)e.OriginalSource;
                // Only vertical travel counts. The height is hBefore minus that travel and the top
                // follows the pointer, so the bottom edge stays fixed; the left is never set, so
                // the width taken from the height changes at the right edge.
                double y = p.Y - pBefore.Y;
                // Here minImgValue bounds the height, whereas the other three corners bound the
                // width.
                if (hBefore - y > minImgValue)
                {
                    Canvas.SetTop(myImage, eBefore.Y + y);
                    myImage.Height = hBefore - y;
                }
                else
                {
                    myImage.Height = minImgValue;
                }
                myImage.Width = myImage.Height * ContractMod.w_h_scale;
            }
        }

        /// <summary>
        /// 左下角顺时针移动改变图片大小
        /// </summary>
        /// <param name="e"></param>
        public void setLBvp(MouseEventArgs e)
        {
            Point p = e.GetPosition(SealCanvas);
            if (!IsSeal)
            {
                p = e.GetPosition(SignCanvas);
            }
            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl myImage = (ImageCtl)e.OriginalSource;
                // Only horizontal travel counts. The left edge follows the pointer with the right
                // edge fixed, and because the top is never set, the height taken from w_h_scale
                // changes at the bottom. At the minimum, the width stops at minImgValue and the
                // left stays where the last event put it.
                double x = p.X - pBefore.X;
                if (wBefore - x > minImgValue)
                {
                    Canvas.SetLeft(myImage, eBefore.X + x);
                    myImage.Width = wBefore - x;
                }
                else
                {
                    myImage.Width = minImgValue;
                }
                myImage.Height = myImage.Width / ContractMod.w_h_scale;
            }

        }

        /// <summary>
        /// 右下角顺时针移动改变图片大小
        /// </summary>
        /// <param name="e"></param>
        public void setRBvp(MouseEventArgs e)
        {
            Point p = e.GetPosition(SealCanvas);
            if (!IsSeal)
            {
                p = e.GetPosition(SignCanvas);
            }
            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl myImage = (ImageCtl)e.OriginalSource;
                double x = p.X - pBefore.X;
                // The top-left corner stays fixed and vertical travel is ignored. The width grows
                // with rightward travel, never below minImgValue, and the height follows from
                // w_h_scale. Example: wBefore 120, a pointer 30 right and a scale of 1.5 give
                // width 150 and height 100.
                myImage.Width = (wBefore + x > minImgValue) ? (wBefore + x) : minImgValue;
                myImage.Height = myImage.Width / ContractMod.w_h_scale;
            }
        }


        /// <summary>
        /// Clears selection among the ImageCtl children of SealCanvas, skipping children of any
        /// other exact type. With null, every image is deselected and redrawn. With an image, every
        /// other image that is selected is deselected by reference comparison, and the given one is
        /// left as it is.
        /// </summary>
        public void SetOtherUnSelect(Object myImage = null)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(SealCanvas); i++)
            {
                if (VisualTreeHelper.GetChild(SealCanvas, i).GetType() == typeof(ImageCtl))
                {
                    ImageCtl Image = (ImageCtl)VisualTreeHelper.GetChild(SealCanvas, i);
                    if (myImage == null)
                    {
                        Image.IsSelect = false;
                        Image.InvalidateVisual();
                    }
                    else
                    {
                        if (myImage != Image)
                        {
                            if (Image.IsSelect)
                            {
                                Image.IsSelect = false;
                                Image.InvalidateVisual();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Does the same as SetOtherUnSelect but for the children of SignCanvas; the signature
        /// handlers call this one.
        /// </summary>
        public void SetOtherUnSelect2(Object myImage = null)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(this.SignCanvas); i++)
            {
                if (VisualTreeHelper.GetChild(this.SignCanvas, i).GetType() == typeof(ImageCtl))
                {
                    ImageCtl Image = (ImageCtl)VisualTreeHelper.GetChild(this.SignCanvas, i);
                    if (myImage == null)
                    {
                        Image.IsSelect = false;
                        Image.InvalidateVisual();
                    }
                    else
                    {
                        if (myImage != Image)
                        {
                            if (Image.IsSelect)
                            {
                                Image.IsSelect = false;
                                Image.InvalidateVisual();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends a fixed list of three image paths, a fixed output document path and the two string
        /// options shown to OcrHelp.SendMessageToOcrPro. It does not use any canvas or selection
        /// state.
        /// </summary>
        private void TEST_Click(object sender, RoutedEventArgs e)
        {
            List<String> imgPath = new List<string>();
            imgPath.Add("D:\\111.jpg");
            imgPath.Add("D:\\222.jpg");
            imgPath.Add("D:\\333.jpg");
            OcrHelp.SendMessageToOcrPro(imgPath, "D:\\ocrpath.doc", "Enlish", "false");
        }
    }
}
