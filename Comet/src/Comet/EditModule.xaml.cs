/*
 * Shows one image file so it can be marked up and saved. Opening the file shrinks it to fit
 * CamCanvas if it is larger, puts it in ImageShow, and gives ImageShow and the InkCanvas
 * ImageCanvas the same fitted rectangle. Zoom, rotate, pan and reset clone ImageShow's
 * TransformGroup, read as translate, scale and rotate at indexes 0, 1 and 2, and give the result
 * to both elements so the drawing layer stays over the picture. Tool buttons toggle private flags
 * and set the shared CfgHandle.drawEnum, which the canvas mouse handlers read: a press records the
 * anchor point, each move rebuilds the current shape, mosaic stroke or arrow polygon, and a
 * release appends the tool to the list that undo walks back. UserControl_Loaded must run before
 * any drawing, since it creates viewModel and the mosaic images. Saving renders ImageCanvas to a
 * PNG in the Personal folder and passes that path, the opened file's path and the chosen target to
 * CameraHelp.SavePaintImage.
 */
using comet.Enums;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace comet
{
    /// <summary>
    /// EditModule.xaml 的交互逻辑
    /// </summary>
    public partial class EditModule : Window
    {
        /// <summary>
        /// The shape stroke being dragged out. DrawSquare, DrawLine and DrawEllipse remove it from
        /// viewModel.InkStrokes before adding its replacement, so one drag leaves one stroke. The
        /// mouse-up handler sets it to null so the next drag starts a new stroke.
        /// </summary>
        private Stroke stroke
        {
            get;
            set;
        }
        /// <summary>
        /// Tool log used by undo. The mouse-up handler appends the current CfgHandle.drawEnum on
        /// every release, including Null after a pan, and undo reads and removes the last entry. It
        /// stays null until the first release creates it.
        /// </summary>
        private List<DrawEnum> drawEnums
        {
            get;
            set;
        }
        /// <summary>
        /// Anchor of the current drag in ImageCanvas coordinates, set on press. Square, ellipse and
        /// rectangle mosaic draw from it, while the freehand mosaic overwrites it on every move
        /// with the previous endP.
        /// </summary>
        private Point startPoint
        {
            get;
            set;
        }
        /// <summary>
        /// Latest pointer position in ImageCanvas coordinates; the mouse-move handler stores it
        /// before passing it to the Draw methods.
        /// </summary>
        private Point endP;
        // 画图相关
        private DrawingAttributes drawingAttributes
        {
            get;
            set;
        }
        #region 复位和缩放矩阵计算

        /// <summary>
        /// Quarter-turn index kept in 0..3 by the rotate button, which maps it to 0, 90, 180 and
        /// 270 degrees. Img_Zoom, BestSize and GetResultImage treat 1 and 3 as sideways and swap
        /// width and height.
        /// </summary>
        public int ImgAngle = 0;

        /// <summary>
        /// Width and height in pixels of the bitmap after the downscale in toOpenImageAndShow.
        /// Being static, they are shared by every EditModule instance, and all later fitting works
        /// in these pixels rather than the file's.
        /// </summary>
        private static double BmpWidth = 0.0;
        private static double BmpHeight = 0.0;

        /// <summary>
        /// 拖动图片
        /// </summary>
        private Point StartPosition;
        /// <summary>
        /// Pan positions: StartPosition is taken on press relative to ImageShow and EndPosition on
        /// each move relative to ImageCanvas. SetUiSize places both elements at the same rectangle
        /// and the transform methods give both the same values, which the subtraction in the move
        /// handler relies on.
        /// </summary>
        private Point EndPosition;

        /// <summary>
        /// Set to the opened file's path, PDF included, and encoded into bytes for
        /// CameraHelp.SavePaintImage when saving.
        /// </summary>
        public static string openImgPath = "";//观察module前报存需要

        public static double pImgShowStartX = 0; // 缩略图图片起始位置X距离
        public static double pImgShowStartY = 0; // 缩略图图片起始位置Y距离
        public static double pImgShowWidth = 640; // 缩略图图片宽度
        public static double pImgShowHeight = 480; // 缩略图图片高度
        /// <summary>
        /// Starts at 50, but Img_SuitableSize and SetUiSize replace it with the fit ratio on open.
        /// The mouse wheel then moves it and keeps it between BestScale and 30.
        /// </summary>
        public static double pImageShowScale = 50; // 缩略图图片缩放比例
        /// <summary>
        /// Set by CalculateTheFitScale to the bitmap width divided by its fitted display width; an
        /// 800-pixel-wide bitmap shown 400 wide gives 2.
        /// </summary>
        private double FactScale = 1;   // 内存图片与适应显示区域图片的比值
        /// <summary>
        /// Scale that BestSize applies when the image is turned 90 or 270 degrees, so the turned
        /// image fits the display area. CalculateTheFitScale derives it as fitted height over
        /// fitted width.
        /// </summary>
        private double FitScale90 = 1;  // 旋转时90度的缩放比
        public static double BestScale = 1; // 适应界面时，图片的缩放比
        public static double iImageScaleShow = 1; // 当前比例下和实际大小的比值
        /// <summary>
        /// Recomputed on open as the smaller of the canvas-to-bitmap width and height ratios.
        /// Values below 1 shrink the bitmap; values of 1 or more leave it at full size.
        /// </summary>
        public double zoomScale = 0.5;
        public bool isZoomIn = true;

        // 鼠标事件
        public bool isOpenImage = false; // 防止没有打开图片直接拖动画图导致崩溃

        /// <summary>
        /// 设置拖拽
        /// </summary>
        private bool isDragDropInEffect;
        /// <summary>
        /// Last pointer position, in window coordinates, during a tool-panel drag. Each move shifts
        /// the panel by the distance from this point and then replaces it.
        /// </summary>
        private Point pos = new Point();
        /// <summary>
        /// Intermediate PNG of the drawing layer, overwritten on each save before the save dialog
        /// opens.
        /// </summary>
        private string path2 = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\paint.png";
        /// <summary>
        /// Starting folder of the save dialog.
        /// </summary>
        private string path3 = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        /// <summary>
        ///  获取屏幕实际可用宽高（不包括windows任务栏）
        /// </summary>
        private double ScreenAreaWidth = SystemParameters.WorkArea.Width;
        private double ScreenAreaHeight = SystemParameters.WorkArea.Height;
        #endregion
        #region 画笔和马赛克
        /// <summary>
        /// Two separate images loaded from mosaic.jpg in the working directory by
        /// UserControl_Loaded and passed to every TextureStroke; they are null before that handler
        /// runs.
        /// </summary>
        private ImageSource imageSource_;
        private BitmapImage bitmapImage;
        private ViewModel viewModel;
        private Stroke strokeMosaic;
        /// <summary>
        /// Pen size step, cycled by the dot button through 0, 1 and 2; it wraps to 0 within the
        /// same call when it reaches 3. The pen button maps 0, 1 and 2 to widths 5, 10 and 16,
        /// while the color button maps them to 2, 6 and 10.
        /// </summary>
        private int dotCount = 0;
        /// <summary>
        /// For each mosaic drag, this holds the number of strokes in viewModel.InkStrokes at the
        /// press. Undo pops one value and removes strokes above that count, since a single mosaic
        /// drag adds many strokes.
        /// </summary>
        private Stack<int> mosaicStrokeStarts = new Stack<int>();
        /// <summary>
        /// Becomes true the first time a color is picked and is not cleared anywhere here, so from
        /// then on the pen and dot buttons apply that color.
        /// </summary>
        public bool isColorSelect = false;
        public bool isdotCount = false;
        private System.Windows.Media.Color color;
        #endregion
        /// <summary>
        /// 马赛克开关
        /// </summary>
        private bool isMouseDown = false;
        /// <summary>
        /// These flags only decide whether a tool button's next click switches its tool on or off;
        /// the mouse handlers read CfgHandle.drawEnum, not the flags. Each "on" click clears only
        /// the flags it lists. A flag left set by a tool that was replaced makes that button's next
        /// click switch off instead of on.
        /// </summary>
        private bool MosaicBTClick = false;
        private bool RectMosaicBTClick = false;
        private bool isclearBt = false;
        private bool isReturnBt = false;
        private bool isPaintBt = false;
        private bool isArrowBt = false;
        private bool isEllipseBt = false;
        private bool isRectangleBt = false;
        private bool isTextBt = false;
        /// <summary>
        /// Fitted bitmap size recorded at the end of a successful open, so the best-size button can
        /// redo the same fit later.
        /// </summary>
        private int bestSizeW = 0;
        private int bestSizeH = 0;

        public EditModule()
        {
            InitializeComponent();
        }

        #region 面板拖拽稳定

        // 整体移动
        private void Element_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves the dragged panel by the pointer's travel since the last event, as a change to
            // its left and top margins. For example, with pos at (100, 50), the pointer at (110,
            // 55) and a left margin of 20, the new left margin is 30.
            if (isDragDropInEffect)
            {
                FrameworkElement element = sender as FrameworkElement;
                double left;
                double top;
                left = e.GetPosition(null).X - pos.X + element.Margin.Left;
                top = e.GetPosition(null).Y - pos.Y + element.Margin.Top;
                // Right and bottom margins are set to 0, so only left and top position the panel
                // from here on.
                element.Margin = new Thickness(left, top, 0, 0);
                pos = e.GetPosition(null);
            }
        }
        /// <summary>
        /// 左键按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Element_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Starts a panel drag. Capturing the mouse keeps move and up events coming to the
            // panel even when the pointer leaves it faster than the panel follows.
            FrameworkElement element = sender as FrameworkElement;
            isDragDropInEffect = true;
            pos = e.GetPosition(null);
            element.CaptureMouse();
            element.Cursor = Cursors.Hand;
        }
        /// <summary>
        /// 左键松开替换成手
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Element_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ends only a drag that the press handler started; releasing capture returns mouse
            // events to normal hit testing.
            if (isDragDropInEffect)
            {
                FrameworkElement element = sender as FrameworkElement;
                isDragDropInEffect = false;
                element.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// 工具栏按住移动时，给其中的面板挂上拖拽事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolImageBt_MouseMove(object sender, MouseEventArgs e)
        {
            // Runs on every move of the toolbar while the left button is down. Removing each
            // handler before adding it stops repeated moves from stacking duplicate subscriptions.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Only direct StackPanel children of ToolImageBt become draggable.
                foreach (UIElement element in ToolImageBt.Children)
                {
                    if (element is StackPanel)
                    {
                        element.MouseMove -= Element_MouseMove;
                        element.MouseLeftButtonDown -= Element_MouseLeftButtonDown;
                        element.MouseLeftButtonUp -= Element_MouseLeftButtonUp;
                        element.MouseMove += Element_MouseMove;
                        element.MouseLeftButtonDown += Element_MouseLeftButtonDown;
                        element.MouseLeftButtonUp += Element_MouseLeftButtonUp;
                    }
                }
            }
        }

        #endregion


        #region 工具按钮
        /// <summary>
        /// 放大按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton_ZoomInClick(object sender, RoutedEventArgs e)
        {
            // Raises the scale of both elements by 0.05, for example from 1.00 to 1.05.
            // ImageShow's RenderTransform must be a TransformGroup with translate, scale and
            // rotate at indexes 0, 1 and 2. CloneCurrentValue returns a modifiable copy, and a
            // second copy lets ImageShow and ImageCanvas each own their group.
            TransformGroup tgimgShow = ImageShow.RenderTransform as TransformGroup;
            TransformGroup tgimgShow1 = tgimgShow.CloneCurrentValue();
            ScaleTransform stfCanvas = null;
            if (tgimgShow1 != null)
            {
                stfCanvas = tgimgShow1.Children[1] as ScaleTransform;  //索引0是平移，1是缩放，2是旋转
                // A centre origin makes the zoom grow from the middle of the element rather than
                // its top-left corner.
                ImageShow.RenderTransformOrigin = new Point(0.5, 0.5);
                stfCanvas.ScaleX += 0.05;
                stfCanvas.ScaleY += 0.05;
            }
            // Cloned from the unchanged group, so the canvas copy gets the same +0.05 applied on
            // its own.
            TransformGroup tgimgCanvas1 = tgimgShow.CloneCurrentValue();
            if (tgimgCanvas1 != null)
            {
                ScaleTransform stfCanvas1 = tgimgCanvas1.Children[1] as ScaleTransform;  //索引0是平移，1是缩放，2是旋转
                ImageCanvas.RenderTransformOrigin = new Point(0.5, 0.5);
                stfCanvas1.ScaleX += 0.05;
                stfCanvas1.ScaleY += 0.05;
            }
            // Assigning the new groups applies the change. Both elements must end with equal
            // values or the strokes drift off the picture.
            ImageShow.RenderTransform = tgimgShow1;
            ImageCanvas.RenderTransform = tgimgCanvas1;
        }

        /// <summary>
        /// 缩小按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton_ZoomOutClick(object sender, RoutedEventArgs e)
        {
            // Same as zoom-in but subtracts 0.05 per click. This method checks no lower limit, so
            // twenty clicks from 1.00 reach 0.
            TransformGroup tgimgShow = ImageShow.RenderTransform as TransformGroup;
            TransformGroup tgimgShow1 = tgimgShow.CloneCurrentValue();
            ScaleTransform stfCanvas;
            if (tgimgShow1 != null)
            {
                stfCanvas = tgimgShow1.Children[1] as ScaleTransform;  //索引0是平移，1是缩放，2是旋转
                ImageShow.RenderTransformOrigin = new Point(0.5, 0.5);
                stfCanvas.ScaleX -= 0.05;
                stfCanvas.ScaleY -= 0.05;
            }
            TransformGroup tgimgCanvas1 = tgimgShow.CloneCurrentValue();
            if (tgimgCanvas1 != null)
            {
                ScaleTransform stfCanvas1 = tgimgCanvas1.Children[1] as ScaleTransform;  //索引0是平移，1是缩放，2是旋转
                ImageCanvas.RenderTransformOrigin = new Point(0.5, 0.5);
                stfCanvas1.ScaleX -= 0.05;
                stfCanvas1.ScaleY -= 0.05;
            }
            ImageShow.RenderTransform = tgimgShow1;
            ImageCanvas.RenderTransform = tgimgCanvas1;
        }
        /// <summary>
        /// 旋转按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton_RotateRClick(object sender, RoutedEventArgs e)
        {
            // Turns the image one quarter clockwise per click and clears the pan offset so the
            // turned image is centred; scale is left as it is. Any exception raised inside is
            // swallowed.
            try
            {
                TransformGroup tgimgShow = ImageShow.RenderTransform as TransformGroup;
                TransformGroup tgimgShow1 = tgimgShow.CloneCurrentValue();
                RotateTransform rot;
                TranslateTransform pos;
                if (tgimgShow1 != null)
                {
                    rot = tgimgShow1.Children[2] as RotateTransform;  //RotateTransform返回或设置围绕该 RotateTransform 进行旋转的角度。
                    ImageShow.RenderTransformOrigin = new Point(0.5, 0.5);
                    // ImgAngle is advanced only here, and the second block reads the same value,
                    // so both elements get the same angle. For example, at 3 a click gives 4,
                    // which wraps to 0 for an angle of 0.
                    this.ImgAngle++;
                    if (this.ImgAngle > 3)
                        this.ImgAngle = 0;
                    if (this.ImgAngle == 0)
                    {
                        rot.Angle = 0;
                    }
                    if (this.ImgAngle == 1)
                    {
                        rot.Angle = 90;
                    }
                    if (this.ImgAngle == 2)
                    {
                        rot.Angle = 180;
                    }
                    if (this.ImgAngle == 3)
                    {
                        rot.Angle = 270;
                    }
                    // Zeroing the translation drops any pan done before the turn.
                    pos = tgimgShow1.Children[0] as TranslateTransform;
                    pos.X = 0;
                    pos.Y = 0;

                }

                // Copy of the original group for ImageCanvas; the repeated wrap test here never
                // fires because ImgAngle was already wrapped above.
                TransformGroup tgimgCanvas1 = tgimgShow.CloneCurrentValue();
                if (tgimgCanvas1 != null)
                {
                    RotateTransform rot1 = tgimgCanvas1.Children[2] as RotateTransform;  //RotateTransform返回或设置围绕该 RotateTransform 进行旋转的角度。
                    ImageCanvas.RenderTransformOrigin = new Point(0.5, 0.5);
                    if (this.ImgAngle > 3)
                        this.ImgAngle = 0;
                    if (this.ImgAngle == 0)
                    {
                        rot1.Angle = 0;
                    }
                    if (this.ImgAngle == 1)
                    {
                        rot1.Angle = 90;
                    }
                    if (this.ImgAngle == 2)
                    {
                        rot1.Angle = 180;
                    }
                    if (this.ImgAngle == 3)
                    {
                        rot1.Angle = 270;
                    }
                    TranslateTransform pos1 = tgimgCanvas1.Children[0] as TranslateTransform;
                    pos1.X = 0;
                    pos1.Y = 0;
                }

                ImageShow.RenderTransform = tgimgShow1;
                ImageCanvas.RenderTransform = tgimgCanvas1;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 马赛克工具
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton_MosaicClick(object sender, RoutedEventArgs e)
        {
            // Toggles the freehand mosaic. Switching on clears only the eraser and
            // rectangle-mosaic flags and leaves the InkCanvas editing mode alone; the mouse-down
            // handler sets it to None when a mosaic drag starts.
            if (!MosaicBTClick)
            {
                MosaicBTClick = true;
                isclearBt = false;
                RectMosaicBTClick = false;
                CfgHandle.drawEnum = Enums.DrawEnum.Mosaic;
            }
            else
            {
                MosaicBTClick = false;
                CfgHandle.drawEnum = Enums.DrawEnum.Null;
            }
        }
        /// <summary>
        /// 矩形绘画
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton_RectangleClick(object sender, RoutedEventArgs e)
        {
            // Toggles the rectangle tool. Editing mode None stops the InkCanvas from collecting
            // its own ink, so the only strokes come from DrawSquare during a drag.
            if (!isRectangleBt)
            {
                isRectangleBt = true;
                isPaintBt = false;
                MosaicBTClick = false;
                RectMosaicBTClick = false;
                isclearBt = false;
                isReturnBt = false;
                isArrowBt = false;
                isEllipseBt = false;
                isTextBt = false;
                ImageCanvas.EditingMode = InkCanvasEditingMode.None;
                CfgHandle.drawEnum = Enums.DrawEnum.Square;
            }
            else
            {
                isRectangleBt = false;
                ImageCanvas.EditingMode = InkCanvasEditingMode.None;
                CfgHandle.drawEnum = Enums.DrawEnum.Null;
            }
        }
        /// <summary>
        /// 椭圆绘画
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton_EllipseClick(object sender, RoutedEventArgs e)
        {
            // Toggles the ellipse tool the same way; the enum value Eclipse routes mouse moves to
            // DrawEllipse.
            if (!isEllipseBt)
            {
                isEllipseBt = true;
                isPaintBt = false;
                MosaicBTClick = false;
                RectMosaicBTClick = false;
                isclearBt = false;
                isReturnBt = false;
                isArrowBt = false;
                isRectangleBt = false;
                isTextBt = false;
                ImageCanvas.EditingMode = InkCanvasEditingMode.None;
                CfgHandle.drawEnum = Enums.DrawEnum.Eclipse;
            }
            else
            {
                isEllipseBt = false;
                ImageCanvas.EditingMode = InkCanvasEditingMode.None;
                CfgHandle.drawEnum = Enums.DrawEnum.Null;
            }
        }
        /// <summary>
        /// 箭头绘画
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton_AllowClick(object sender, RoutedEventArgs e)
        {
            // Toggles the arrow tool. A press then adds a polygon to the child Canvas, and moves
            // reshape it through DrawArrow.
            if (!isArrowBt)
            {
                isArrowBt = true;
                isPaintBt = false;
                MosaicBTClick = false;
                RectMosaicBTClick = false;
                isclearBt = false;
                isReturnBt = false;
                isEllipseBt = false;
                isRectangleBt = false;
                isTextBt = false;
                ImageCanvas.EditingMode = InkCanvasEditingMode.None;
                CfgHandle.drawEnum = Enums.DrawEnum.Arrow;
            }
            else
            {
                isArrowBt = false;
                ImageCanvas.EditingMode = InkCanvasEditingMode.None;
                CfgHandle.drawEnum = Enums.DrawEnum.Null;
            }
        }
        /// <summary>
        ///  笔工具按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton_PaintClick(object sender, RoutedEventArgs e)
        {
            // Toggles the freehand pen. Switching on picks a width from dotCount (0 gives 5, 1
            // gives 10, 2 gives 16) and applies the picked color. It also puts the InkCanvas in
            // Ink mode so the canvas records strokes itself; the mouse-move handler has no branch
            // for Line and adds nothing.
            if (!isPaintBt)
            {
                isPaintBt = true;
                MosaicBTClick = false;
                RectMosaicBTClick = false;
                isclearBt = false;
                isReturnBt = false;
                isArrowBt = false;
                isEllipseBt = false;
                isRectangleBt = false;
                isTextBt = false;
                ImageCanvas.EditingMode = InkCanvasEditingMode.None;
                CfgHandle.drawEnum = Enums.DrawEnum.Line;
                if (dotCount == 3 || dotCount == 0)
                {
                    drawingAttributes = new DrawingAttributes { Width = 5, Height = 5 };
                    ImageCanvas.DefaultDrawingAttributes = drawingAttributes;
                }
                if (dotCount == 1)
                {
                    drawingAttributes = new DrawingAttributes { Width = 10, Height = 10 };
                    ImageCanvas.DefaultDrawingAttributes = drawingAttributes;
                }
                if (dotCount == 2)
                {
                    drawingAttributes = new DrawingAttributes { Width = 16, Height = 16 };
                    ImageCanvas.DefaultDrawingAttributes = drawingAttributes;
                }
                // The color is set on the same DrawingAttributes object that was just made the
                // canvas default, so the default changes with it.
                if (isColorSelect)
                {
                    drawingAttributes.Color = color;
                }
                ImageCanvas.EditingMode = InkCanvasEditingMode.Ink;
            }
            else
            {
                isPaintBt = false;
                CfgHandle.drawEnum = Enums.DrawEnum.Null;
                ImageCanvas.EditingMode = InkCanvasEditingMode.None;
            }
        }

        private void ImageButton_TextClick(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Toggles the eraser. EraseByStroke mode makes the InkCanvas delete each whole stroke the
        /// pointer touches, and switching off returns to mode None.
        /// </summary>
        private void ImageButton_ClearClick(object sender, RoutedEventArgs e)
        {
            if (!isclearBt)
            {
                isclearBt = true;
                RectMosaicBTClick = false;
                MosaicBTClick = false;
                isReturnBt = false;
                isPaintBt = false;
                isArrowBt = false;
                isEllipseBt = false;
                isRectangleBt = false;
                CfgHandle.drawEnum = Enums.DrawEnum.EraseByStroke;
                ImageCanvas.EditingMode = InkCanvasEditingMode.None;
                ImageCanvas.EditingMode = InkCanvasEditingMode.EraseByStroke;
            }
            else
            {
                isclearBt = false;
                ImageCanvas.EditingMode = InkCanvasEditingMode.None;
                CfgHandle.drawEnum = Enums.DrawEnum.Null;
            }
        }
        #endregion

        #region 工具栏按钮
        /// <summary>
        /// Switches all tools off and sets a fixed scale of 2.94, leaving pan and rotation
        /// unchanged. It then calls zoom-in and zoom-out in turn: 2.94 becomes 2.99 and then 2.94
        /// again. That pass leaves each element with its own copy of the group instead of the
        /// shared one assigned just above.
        /// </summary>
        private void bt_truesizeClick(object sender, RoutedEventArgs e)
        {
            isPaintBt = false;
            MosaicBTClick = false;
            RectMosaicBTClick = false;
            isclearBt = false;
            isReturnBt = false;
            isArrowBt = false;
            isEllipseBt = false;
            isRectangleBt = false;
            isTextBt = false;
            ImageCanvas.EditingMode = InkCanvasEditingMode.None;
            CfgHandle.drawEnum = Enums.DrawEnum.Null;
            TransformGroup tgimgShow = ImageShow.RenderTransform as TransformGroup;
            TransformGroup tgimgShow1 = tgimgShow.CloneCurrentValue();
            ScaleTransform stfCanvas = null;
            if (tgimgShow1 != null)
            {
                stfCanvas = tgimgShow1.Children[1] as ScaleTransform;  //索引0是平移，1是缩放，2是旋转
                ImageShow.RenderTransformOrigin = new Point(0.5, 0.5);
                stfCanvas.ScaleX = 2.94;
                stfCanvas.ScaleY = 2.94;
            }
            ImageShow.RenderTransform = tgimgShow1;
            ImageCanvas.RenderTransform = tgimgShow1;
            ImageButton_ZoomInClick(null, null);
            ImageButton_ZoomOutClick(null, null);
        }

        /// <summary>
        /// Switches all tools off and redoes the fit recorded at open. SetUiSize lays out both
        /// elements; CalculateTheFitScale must follow it because it reads the sizes SetUiSize
        /// writes. BestSize then resets zoom and pan while keeping the rotation.
        /// </summary>
        private void bt_bestsize_Click(object sender, RoutedEventArgs e)
        {
            isPaintBt = false;
            MosaicBTClick = false;
            RectMosaicBTClick = false;
            isclearBt = false;
            isReturnBt = false;
            isArrowBt = false;
            isEllipseBt = false;
            isRectangleBt = false;
            isTextBt = false;
            ImageCanvas.EditingMode = InkCanvasEditingMode.None;
            CfgHandle.drawEnum = Enums.DrawEnum.Null;
            SetUiSize((double)bestSizeW, (double)bestSizeH);
            CalculateTheFitScale(bestSizeW, bestSizeH);
            BestSize();
        }

        /// <summary>
        /// Undoes one step, chosen by the last entry in drawEnums. A mosaic trims strokes back to
        /// the count saved at its press; a rectangle, ellipse or pen step removes the last stroke
        /// in viewModel.InkStrokes; an arrow removes the last polygon. The entry is then dropped
        /// whatever it was, so a Null entry from a pan uses up one undo without removing anything.
        /// </summary>
        private void ImageButton_ReturnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!isReturnBt)
                {
                    if (drawEnums.LastOrDefault() == DrawEnum.Mosaic || drawEnums.LastOrDefault() == DrawEnum.RectMosaic)
                    {
                        try
                        {
                            // After a mosaic, undo removes the strokes added since that mosaic
                            // drag began.
                            if (mosaicStrokeStarts.Count > 0)
                            {
                                // Example: a press with 4 strokes saved 4, and the drag then added
                                // 12 mosaic strokes for 16 in all. Popping 4 removes strokes until
                                // 4 remain.
                                int start = mosaicStrokeStarts.Pop();
                                while (viewModel.InkStrokes.Count > start)
                                {
                                    viewModel.InkStrokes.RemoveAt(viewModel.InkStrokes.Count - 1);
                                }
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                    // This is a separate if, so after the mosaic branch its tests still run but
                    // cannot match the same entry.
                    if (drawEnums.LastOrDefault() == DrawEnum.Eclipse || drawEnums.LastOrDefault() == DrawEnum.Square || drawEnums.LastOrDefault() == DrawEnum.Line)
                    {
                        if (viewModel.InkStrokes.Count > 0)
                        {
                            viewModel.InkStrokes.RemoveAt(viewModel.InkStrokes.Count - 1);
                        }
                    }
                    else if (drawEnums.LastOrDefault() == DrawEnum.Arrow)
                    {
                        // Arrow polygons are kept in the Canvas that the first arrow press put at
                        // ImageCanvas.Children[0].
                        Canvas canvas = ImageCanvas.Children[0] as Canvas;
                        if (canvas.Children.Count > 0)
                        {
                            canvas.Children.RemoveAt(canvas.Children.Count - 1);
                        }
                    }
                    if (drawEnums.Count > 0)
                    {
                        drawEnums.RemoveAt(drawEnums.Count - 1);
                    }
                    // isReturnBt is set and cleared in the same call, so every click performs one
                    // undo.
                    isReturnBt = true;
                }
                if (isReturnBt)
                {
                    isReturnBt = false;
                    ImageCanvas.EditingMode = InkCanvasEditingMode.None;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Renders the drawing layer to path2 before asking for a target, so that PNG and the
        /// clipboard image set while rendering are refreshed even if the dialog is cancelled. The
        /// paths go to CameraHelp.SavePaintImage as bytes in Encoding.Default, whose code page
        /// depends on the runtime and system.
        /// </summary>
        private void ImageButton_SavaClick(object sender, RoutedEventArgs e)
        {
            ImageCanvas.EditingMode = InkCanvasEditingMode.None;
            GetResultImage(path2);
            byte[] openImg = System.Text.Encoding.Default.GetBytes(openImgPath);
            byte[] paintImg = System.Text.Encoding.Default.GetBytes(path2);
            System.Windows.Forms.SaveFileDialog save = new System.Windows.Forms.SaveFileDialog();
            save.Filter = "保存为（*.jpg）|.jpg";
            save.FilterIndex = 1;
            save.InitialDirectory = path3;
            save.RestoreDirectory = true;
            save.FileName = " ";
            if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string img = save.FileName.ToString();
                byte[] img2 = System.Text.Encoding.Default.GetBytes(img);
                CameraHelp.SavePaintImage(openImg, paintImg, img2);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Toggles the rectangle mosaic, where each move lays a mosaic stroke from the press point
        /// to the pointer. Switching on changes neither the pen flag nor the editing mode.
        /// </summary>
        private void ImageButton_RectMosaicClick(object sender, RoutedEventArgs e)
        {
            if (!RectMosaicBTClick)
            {
                CfgHandle.drawEnum = Enums.DrawEnum.RectMosaic;
                RectMosaicBTClick = true;
                MosaicBTClick = false;
                isclearBt = false;
                isReturnBt = false;
                isArrowBt = false;
                isEllipseBt = false;
                isRectangleBt = false;
                isTextBt = false;
            }
            else
            {
                ImageCanvas.EditingMode = InkCanvasEditingMode.None;
                CfgHandle.drawEnum = Enums.DrawEnum.Null;
                RectMosaicBTClick = false;
            }
        }

        /// <summary>
        /// Picks a color with the Windows Forms ColorDialog and copies its A, R, G and B bytes into
        /// a WPF color; wrapping it in a SolidColorBrush and reading Color back gives the same
        /// value. Widths here are 6 for dotCount 1, 10 for 2 and 2 for 0, unlike the pen and dot
        /// buttons. Exceptions are swallowed.
        /// </summary>
        private void ImageButton_ColorClick(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
                if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    isColorSelect = true;
                    color = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B)).Color;
                    if (dotCount == 1)
                    {
                        drawingAttributes = new DrawingAttributes { Color = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B)).Color, Width = 6, Height = 6 };
                    }
                    if (dotCount == 2)
                    {
                        drawingAttributes = new DrawingAttributes { Color = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B)).Color, Width = 10, Height = 10 };
                    }
                    if (dotCount == 3 || dotCount == 0)
                    {
                        drawingAttributes = new DrawingAttributes { Color = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B)).Color, Width = 2, Height = 2 };
                    }
                }
                // Runs even when the dialog is cancelled, reapplying the current attributes as the
                // canvas default.
                ImageCanvas.DefaultDrawingAttributes = drawingAttributes;
            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// Advances the pen size one step and updates the dots icon and the canvas default: 1 gives
        /// 10, 2 gives 16, and 3 wraps to 0 with width 5. For example, at 2 a click gives 3, which
        /// the last block turns into 0 with the small icon and width 5. So dotCount is never 3
        /// after the call.
        /// </summary>
        private void ImageButton_DotSClick(object sender, RoutedEventArgs e)
        {
            dotCount = dotCount + 1;
            isdotCount = true;
            if (dotCount == 1)
            {
                dots.Source = new BitmapImage(new Uri("/Images/dotM.png", UriKind.Relative));
                drawingAttributes = new DrawingAttributes { Width = 10, Height = 10 };
                if (isColorSelect)
                {
                    drawingAttributes = new DrawingAttributes { Color = color, Width = 10, Height = 10 };
                }
                ImageCanvas.DefaultDrawingAttributes = drawingAttributes;
            }
            if (dotCount == 2)
            {
                dots.Source = new BitmapImage(new Uri("/Images/dotB.png", UriKind.Relative));
                drawingAttributes = new DrawingAttributes { Width = 16, Height = 16 };
                if (isColorSelect)
                {
                    drawingAttributes = new DrawingAttributes { Color = color, Width = 16, Height = 16 };
                }
                ImageCanvas.DefaultDrawingAttributes = drawingAttributes;
            }
            if (dotCount == 3)
            {
                dotCount = 0;
                dots.Source = new BitmapImage(new Uri("/Images/dotS.png", UriKind.Relative));
                drawingAttributes = new DrawingAttributes { Width = 5, Height = 5 };
                if (isColorSelect)
                {
                    drawingAttributes = new DrawingAttributes { Color = color, Width = 5, Height = 5 };
                }
                ImageCanvas.DefaultDrawingAttributes = drawingAttributes;
            }
        }
        #endregion
        /// <summary>
        /// 鼠标滚轮缩放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageShow_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A standard wheel notch of 120 gives db 0.06. pImageShowScale moves by db and is
            // clamped between BestScale and 30; the view zooms only if the clamped value changed,
            // and then by a fixed 0.05 in the direction of db. For example, at BestScale 0.5,
            // scrolling down gives 0.44, which is clamped back to 0.5, so nothing zooms.
            double db = e.Delta / 2000.0;
            double oldScale = EditModule.pImageShowScale;
            EditModule.pImageShowScale += db;
            // 最大值
            if (EditModule.pImageShowScale > 30)
                EditModule.pImageShowScale = 30;
            // 最小值
            if (EditModule.pImageShowScale < EditModule.BestScale)
                EditModule.pImageShowScale = EditModule.BestScale;
            if (EditModule.pImageShowScale != oldScale)
                ZoomInorZoomOut(db);
        }

        /// <summary>
        /// 缩略图显示区域上图片显示设置
        /// </summary>
        /// <param name="WIN"></param>
        public static void Img_SetPosition(EditModule WIN)
        {
            // Copies the static layout values to ImageShow only; ImageCanvas keeps its own
            // position.
            WIN.ImageShow.SetValue(Canvas.LeftProperty, EditModule.pImgShowStartX);
            WIN.ImageShow.SetValue(Canvas.TopProperty, EditModule.pImgShowStartY);
            WIN.ImageShow.SetValue(WidthProperty, EditModule.pImgShowWidth);
            WIN.ImageShow.SetValue(HeightProperty, EditModule.pImgShowHeight);
        }

        /// <summary>
        /// 缩略图显示区域上图片缩放计算
        /// </summary>
        /// <param name="WIN"></param>
        public void Img_Zoom(EditModule WIN)
        {
            // Recomputes the display size from pImageShowScale while keeping the image centre
            // fixed; sideways angles swap width and height first. For example, centre (320, 240),
            // an 800 by 600 bitmap and scale 0.5 give 400 by 300 starting at (120, 90).
            double imgXCenter = EditModule.pImgShowStartX + EditModule.pImgShowWidth / 2;
            double imgYCenter = EditModule.pImgShowStartY + EditModule.pImgShowHeight / 2;

            double realWidth = BmpWidth;
            double realHeight = BmpHeight;
            if (this.ImgAngle == 1 || this.ImgAngle == 3)
            {
                realHeight = BmpWidth;
                realWidth = BmpHeight;
            }

            EditModule.pImgShowWidth = realWidth * EditModule.pImageShowScale;
            EditModule.pImgShowHeight = realHeight * EditModule.pImageShowScale;


            EditModule.pImgShowStartX = imgXCenter - EditModule.pImgShowWidth / 2;
            EditModule.pImgShowStartY = imgYCenter - EditModule.pImgShowHeight / 2;

            EditModule.Img_SetPosition(WIN);
        }

        private void ImageShow_MouseLeftDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void ImageShow_MouseLeftUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void ImageShow_MouseMove(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// 打开图片并显示到画布上（pdf跳过）
        /// </summary>
        /// <param name="ImgPath">图片路径</param>
        /// <param name="WIN"></param>
        public void toOpenImageAndShow(string ImgPath, EditModule WIN)
        {
            // Records the path, then returns at once for a .pdf file. The type test reads the last
            // three characters, so a path shorter than three characters throws from Substring
            // before the try.
            openImgPath = ImgPath;
            string ImgType = ImgPath.Substring(ImgPath.Length - 3, 3);
            if (ImgType.Equals("pdf", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            // Cleared during the load so a resize mid-load does not re-fit with old sizes; it is
            // set again only after success.
            this.isOpenImage = false; // 防止没有打开图片直接拖动画图导致崩溃
            WIN.ImageShow.Source = null;
            GC.Collect(); // 强制回收内存占联空间
            System.Drawing.Bitmap bmp = null;
            try
            {
                // FileShare.ReadWrite permits other handles to read or write the file at the same
                // time. The stream is closed as soon as CfgHandle.CopyImageFromStream returns.
                using (FileStream fs = System.IO.File.Open(ImgPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    Console.WriteLine(ImgType);
                    bmp = CfgHandle.CopyImageFromStream(fs);
                    fs.Close();
                }
                double boardW = WIN.CamCanvas.ActualWidth;
                double boardH = WIN.CamCanvas.ActualHeight;

                // The bitmap is only ever shrunk to fit CamCanvas, never enlarged. A 1600 by 900
                // image on an 800 by 600 canvas gives ratios 0.5 and 0.67, so zoomScale is 0.5 and
                // the size becomes 800 by 450. A 400 by 300 image gives a ratio above 1 and stays
                // 400 by 300.
                double H = boardW / bmp.Width;
                double L = boardH / bmp.Height;
                zoomScale = Math.Min(H, L);

                int newWidth = bmp.Width;
                int newHeight = bmp.Height;


                if (zoomScale < 1)
                {
                    newWidth = (int)Math.Round(bmp.Width * zoomScale);
                    newHeight = (int)Math.Round(bmp.Height * zoomScale);
                }
                // 检查计算得到的宽度和高度是否有效
                if (newWidth <= 0 || newHeight <= 0)
                {
                    throw new ArgumentException("图片宽度或高度无效");
                }
                // The resized copy goes through a GDI bitmap handle into a WPF BitmapSource.
                // Freezing makes it read-only, and DeleteObject frees the handle that GetHbitmap
                // created.
                System.Drawing.Bitmap oldBmp = new System.Drawing.Bitmap(bmp, newWidth, newHeight);
                IntPtr ip = oldBmp.GetHbitmap();
                BitmapSource bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(ip, IntPtr.Zero, Int32Rect.Empty,
                        BitmapSizeOptions.FromEmptyOptions());
                bs.Freeze();
                CfgHandle.DeleteObject(ip);
                WIN.ImageShow.Source = bs;

                GC.Collect();
                // The downscaled size, not the file's, becomes the basis for all later fitting.
                BmpWidth = newWidth;
                BmpHeight = newHeight;
                this.isOpenImage = true;
                // Img_SuitableSize and Img_DisplayCenter size and centre ImageShow and set
                // BestScale. SetUiSize then repeats the fit and lays out ImageCanvas as well.
                // CalculateTheFitScale reads the sizes just written, and BestSize resets zoom and
                // pan last.
                Img_SuitableSize(WIN); // 计算合适的缩放比例
                Img_DisplayCenter(WIN); // 图片居中显示
                SetUiSize(EditModule.BmpWidth, EditModule.BmpHeight);
                CalculateTheFitScale((int)EditModule.BmpWidth, (int)EditModule.BmpHeight);
                BestSize();
                bestSizeW = (int)EditModule.BmpWidth;
                bestSizeH = (int)EditModule.BmpHeight;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                if (bmp != null)
                    bmp.Dispose();
            }
            finally
            {
                if (bmp != null)
                    bmp.Dispose();
            }
        }

        /// <summary>
        /// 缩略图居中并显示出来
        /// </summary>
        /// <param name="WIN"></param>
        public static void Img_DisplayCenter(EditModule WIN)
        {
            // Centres the current display size in CamCanvas; an 800 by 450 image on an 800 by 600
            // canvas starts at (0, 75).
            double pCanvasWidth = WIN.CamCanvas.ActualWidth;
            double pCanvasHeight = WIN.CamCanvas.ActualHeight;
            EditModule.pImgShowStartX = (pCanvasWidth - EditModule.pImgShowWidth) / 2; // 缩略图图片起始位置X距离
            EditModule.pImgShowStartY = (pCanvasHeight - EditModule.pImgShowHeight) / 2; // 缩略图图片起始位置Y距离
            WIN.ImageShow.SetValue(Canvas.LeftProperty, EditModule.pImgShowStartX);
            WIN.ImageShow.SetValue(Canvas.TopProperty, EditModule.pImgShowStartY);
            WIN.ImageShow.SetValue(WidthProperty, EditModule.pImgShowWidth);
            WIN.ImageShow.SetValue(HeightProperty, EditModule.pImgShowHeight);
        }

        /// <summary>
        /// 确定缩略图显示比例
        /// </summary>
        /// <param name="WIN"></param>
        public static void Img_SuitableSize(EditModule WIN)
        {
            // Fits the bitmap to CamCanvas by comparing aspect ratios: a canvas wider than the
            // image fits the height, otherwise the width. For example, a 400 by 300 bitmap on an
            // 800 by 600 canvas has equal ratios, takes the width branch and gets 800 by 600 at
            // scale 2. That scale becomes BestScale, the wheel's lower limit.
            double pCanvasWidth = WIN.CamCanvas.ActualWidth;
            double pCanvasHeight = WIN.CamCanvas.ActualHeight;

            double CanvasScale = pCanvasWidth / pCanvasHeight;
            double imgScale = EditModule.BmpWidth / EditModule.BmpHeight;
            if (CanvasScale > imgScale)
            {
                EditModule.pImgShowHeight = pCanvasHeight;
                EditModule.pImgShowWidth = pCanvasHeight * EditModule.BmpWidth / EditModule.BmpHeight;
                EditModule.pImageShowScale = pCanvasHeight / EditModule.BmpHeight;
            }
            else
            {
                EditModule.pImgShowWidth = pCanvasWidth;
                EditModule.pImgShowHeight = pCanvasWidth * EditModule.BmpHeight / EditModule.BmpWidth;
                EditModule.pImageShowScale = pCanvasWidth / EditModule.BmpWidth;
            }
            EditModule.BestScale = EditModule.pImageShowScale;
        }

        /// <summary>
        /// 鼠标抬起，记录本次的绘制类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InkCanvasMeasure_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Ends a drag. Clearing stroke keeps the next shape from replacing this one, and
            // clearing isMouseDown stops panning. The tool is logged for undo even when it is
            // Null.
            this.stroke = null;
            if (drawEnums == null)
            {
                drawEnums = new List<DrawEnum>();
            }
            drawEnums.Add(CfgHandle.drawEnum);
            isMouseDown = false;
        }

        /// <summary>
        /// 获取面板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InkCanvasMeasure_MouseMove(object sender, MouseEventArgs e)
        {
            // Nothing happens while the left button is up, so hovering neither pans nor draws.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            // Dragging with no tool selected pans the view. The pointer is read in the canvas's own
            // coordinates, which move with the pan, so its distance from the press point is the
            // step since the last move.
            if (isMouseDown && CfgHandle.drawEnum == DrawEnum.Null)
            {
                EndPosition = e.GetPosition(this.ImageCanvas);
                double moveX = EndPosition.X - StartPosition.X;
                double moveY = EndPosition.Y - StartPosition.Y;

                #region 图片显示平移
                TransformGroup tgimgShow = ImageShow.RenderTransform as TransformGroup;
                TransformGroup tgimgShow1 = tgimgShow.CloneCurrentValue();
                if (tgimgShow1 != null)
                {
                    TranslateTransform pos = tgimgShow1.Children[0] as TranslateTransform;

                    pos.X += moveX;
                    pos.Y += moveY;
                }
                #endregion

                #region 图纸载体图片平移
                // One group object is given to both elements so they pan together.
                ImageCanvas.RenderTransform = tgimgShow1;
                ImageShow.RenderTransform = tgimgShow1;
                #endregion
            }
            //画矩形
            if (CfgHandle.drawEnum == DrawEnum.Square)
            {
                endP = e.GetPosition(this.ImageCanvas);
                //点4和起始点几何绘画，bool判断起始点，跟随鼠标移动绘画矩形
                DrawSquare(endP);
            }
            //画椭圆形
            if (CfgHandle.drawEnum == DrawEnum.Eclipse)
            {
                endP = e.GetPosition(this.ImageCanvas);
                DrawEllipse(endP);
            }
            //画箭头
            if (CfgHandle.drawEnum == DrawEnum.Arrow)
            {
                endP = e.GetPosition(this.ImageCanvas);
                DrawArrow(endP);
            }
            //画马赛克
            if (CfgHandle.drawEnum == DrawEnum.Mosaic)
            {
                // Each freehand mosaic stroke spans only the last movement step. Moving from (10,
                // 10) to (14, 12) gives a rectangle with those corners, and the many small strokes
                // together form the brushed area.
                startPoint = endP;
                endP = e.GetPosition(ImageCanvas);
                DrawMosaic(endP);
            }
            //画矩形马赛克
            if (CfgHandle.drawEnum == DrawEnum.RectMosaic)
            {
                // The rectangle mosaic keeps the press point as its anchor. DrawRectMosaic adds
                // without removing its previous mosaic stroke, so each move adds another stroke
                // from the press point to the pointer; undo removes them all together.
                endP = e.GetPosition(ImageCanvas);
                DrawRectMosaic(endP);
            }
        }

        /// <summary>
        /// 获取面板
        ///这个事件是为了获取鼠标按下瞬间的位置信息：获取startpoint，也需要做一次判断，实现动态效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InkCanvasMeasure_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Records the press in three places: startPoint and endP relative to ImageCanvas for
            // drawing, and StartPosition relative to ImageShow for panning.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                isMouseDown = true;
                startPoint = e.GetPosition(ImageCanvas);
                StartPosition = e.GetPosition(this.ImageShow);
                endP = e.GetPosition(ImageCanvas);
                if (CfgHandle.drawEnum == DrawEnum.Square || CfgHandle.drawEnum == DrawEnum.Eclipse)
                {

                }
                else if (CfgHandle.drawEnum == DrawEnum.Line)
                {
                }
                else if (CfgHandle.drawEnum == DrawEnum.Arrow)
                {
                    try
                    {
                        // The arrow polygon starts as five copies of the press point, so it is
                        // invisible until DrawArrow moves its points. It uses the picked color, or
                        // red if none has been picked, and a host Canvas is added first when
                        // ImageCanvas has no children.
                        if (isColorSelect)
                        {
                            Polygon pg = new Polygon()
                            {
                                Stroke = new SolidColorBrush(color),
                                StrokeThickness = 2,
                                StrokeLineJoin = PenLineJoin.Round,
                                Fill = new SolidColorBrush(color),
                                Points = new PointCollection() { startPoint, startPoint, startPoint, startPoint, startPoint }
                            };
                            if (ImageCanvas.Children.Count == 0)
                            {
                                Canvas canvas = new Canvas();
                                ImageCanvas.Children.Add(canvas);
                            }
                            (ImageCanvas.Children[0] as Canvas).Children.Add(pg);
                        }
                        else
                        {
                            Polygon pg = new Polygon()
                            {
                                Stroke = new SolidColorBrush(Colors.Red),
                                StrokeThickness = 2,
                                StrokeLineJoin = PenLineJoin.Round,
                                Fill = new SolidColorBrush(Colors.Red),
                                Points = new PointCollection() { startPoint, startPoint, startPoint, startPoint, startPoint }
                            };
                            if (ImageCanvas.Children.Count == 0)
                            {
                                Canvas canvas = new Canvas();
                                ImageCanvas.Children.Add(canvas);
                            }
                            (ImageCanvas.Children[0] as Canvas).Children.Add(pg);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                else if (CfgHandle.drawEnum == DrawEnum.Mosaic)
                {
                    // Saves the stroke count for undo before this drag adds any mosaic stroke. It
                    // then sets the black 5-pixel attributes that DrawMosaic passes to each
                    // TextureStroke.
                    mosaicStrokeStarts.Push(viewModel.InkStrokes.Count);
                    this.ImageCanvas.EditingMode = InkCanvasEditingMode.None;
                    //DrawingAttributes
                    SetDrawingAttributes();
                }
                else if (CfgHandle.drawEnum == DrawEnum.RectMosaic)
                {
                    mosaicStrokeStarts.Push(viewModel.InkStrokes.Count);
                    this.ImageCanvas.EditingMode = InkCanvasEditingMode.None;
                    //DrawingAttributes
                    SetDrawingAttributes();
                }
            }
        }

        /// <summary>
        /// Builds fresh black attributes for the two mosaic modes; in any other mode it just
        /// reapplies the current drawingAttributes field as the canvas default.
        /// </summary>
        public void SetDrawingAttributes()
        {
            if (CfgHandle.drawEnum == DrawEnum.Mosaic || CfgHandle.drawEnum == DrawEnum.RectMosaic)
            {
                drawingAttributes = new DrawingAttributes
                {
                    Color = System.Windows.Media.Colors.Black,
                    Width = 5,
                    Height = 5,
                    StylusTip = StylusTip.Ellipse,
                    IsHighlighter = false,
                    IgnorePressure = true
                };
            }
            ImageCanvas.DefaultDrawingAttributes = drawingAttributes;
        }
        #region 绘图
        // 绘制矩形
        private void DrawSquare(Point endP)
        {
            // Five points trace the outline and return to the start; for example, start (10, 20)
            // and pointer (50, 60) give (10,20), (10,60), (50,60), (50,20), (10,20). The
            // attributes are cloned so later pen changes leave this stroke as drawn.
            List<Point> list = new List<Point>
            {
                new Point(startPoint.X,startPoint.Y),
                 new Point(startPoint.X,endP.Y),
                 new Point(endP.X,endP.Y),
                  new Point(endP.X,startPoint.Y),
                   new Point(startPoint.X,startPoint.Y)
            };
            StylusPointCollection content = new StylusPointCollection(list);
            // Replacing the preview stroke keeps one stroke per drag in viewModel.InkStrokes.
            if (stroke != null)
            {
                viewModel.InkStrokes.Remove(stroke);
            }
            stroke = new Stroke(content)
            {
                DrawingAttributes = ImageCanvas.DefaultDrawingAttributes.Clone()
            };
            viewModel.InkStrokes.Add(stroke);
            content = null;
        }
        /// <summary>
        /// Reshapes the newest arrow polygon into a shaft plus a head at the pointer. The shaft
        /// angle is the arctangent of the slope, and the two head points lie arrowLength away at
        /// arrowAngle on either side. Example: start (0, 0), pointer (100, 0), defaults 30 degrees
        /// and 20: angle 0, inv −1, head points (82.68, 10) and (82.68, −10).
        /// </summary>
        private void DrawArrow(Point endP, double arrowAngle = Math.PI / 6, double arrowLength = 20)
        {
            if (ImageCanvas.Children.Count == 0)
            {
                return;
            }
            Canvas canvas = ImageCanvas.Children[ImageCanvas.Children.Count-1] as Canvas;
            if (canvas == null || canvas.Children.Count == 0)
            {
                return;
            }
            // Reads the last child of the last child canvas, which is the polygon added by the
            // most recent arrow press.
            Polygon pg = (Polygon)canvas.Children[canvas.Children.Count-1];
            //箭头是一个折线，那么箭头是加在现有直线上，需要算出直线的角度
            //以及长度，需要两个坐标点（用直角三角形求）
            //默认起点是0，，横向为X轴，纵向为Y轴
            double _startPoint_X = pg.Points[0].X;
            double _startPoint_Y = pg.Points[0].Y;
            double _endP_X = endP.X;
            double _endP_Y = endP.Y;

            //正切值
            double _tan = (_endP_Y - _startPoint_Y) / (_endP_X - _startPoint_X);
            //直线和Y轴（直线或延长线相较于Y轴的负轴或正轴）的弧度标
            double Angle = Math.Atan(_tan);

            //依次是：直线偏逆时针相差αPI/tan(弧度标)和直线偏顺时针相差αPI/tan(弧度标)的那条线 的弧度标
            double _tempAngle_1 = Angle - arrowAngle;
            double _tempAngle_2 = Angle + arrowAngle;
            //是否反方向
            int inv =  _endP_X > _startPoint_X ? -1 : 1;

            // Math.Atan only returns angles between −90 and 90 degrees, so inv chooses which side
            // of the tip the head points fall on: −1 when the pointer is right of the start, 1
            // otherwise.
            double _newPoint_1_X = _endP_X + inv * arrowLength * Math.Cos(_tempAngle_1);
            double _newPoint_1_Y = _endP_Y + inv * arrowLength * Math.Sin(_tempAngle_1);
            double _newPoint_2_X = _endP_X + inv * arrowLength * Math.Cos(_tempAngle_2);
            double _newPoint_2_Y = _endP_Y + inv * arrowLength * Math.Sin(_tempAngle_2);
            // Point order is start, tip, head point, head point, tip. The polygon closes from the
            // last tip back to the start, doubling back along the shaft.
            pg.Points[0] = new Point(_startPoint_X, _startPoint_Y);
            pg.Points[1] = new Point(_endP_X, _endP_Y);
            pg.Points[2] = new Point(_newPoint_1_X, _newPoint_1_Y);
            pg.Points[3] = new Point(_newPoint_2_X, _newPoint_2_Y);
            pg.Points[4] = new Point(_endP_X, _endP_Y);
        }
        //画线
        private void DrawLine(Point endP)
        {
            // Two-point version of DrawSquare's replace-the-preview pattern, giving a straight
            // segment from startPoint to the pointer.
            List<Point> list = new List<Point>
            {
                new Point(startPoint.X,startPoint.Y),
                 new Point(endP.X,endP.Y)
            };
            StylusPointCollection content = new StylusPointCollection(list);
            if (stroke != null)
            {
                viewModel.InkStrokes.Remove(stroke);
            }
            stroke = new Stroke(content)
            {
                DrawingAttributes = ImageCanvas.DefaultDrawingAttributes.Clone()
            };
            viewModel.InkStrokes.Add(stroke);
            content = null;
        }
        //绘制椭圆
        private void DrawEllipse(Point endP)
        {
            // Same replacement as DrawSquare, with the outline points taken from
            // GenerateEclipseGeometry.
            List<Point> ptList = GenerateEclipseGeometry(startPoint, endP);
            StylusPointCollection content = new StylusPointCollection(ptList);
            if (stroke != null)
            {
                viewModel.InkStrokes.Remove(stroke);
            }
            stroke = new Stroke(content)
            {
                DrawingAttributes = ImageCanvas.DefaultDrawingAttributes.Clone()
            };
            viewModel.InkStrokes.Add(stroke);
            content = null;
        }
        //使用笔划添加点集生成椭圆
        private List<Point> GenerateEclipseGeometry(Point st, Point ed)
        {
            // a and b are signed half-extents and the centre is the midpoint, so dragging in any
            // direction gives the same ellipse. For example, (0, 0) to (100, 50) gives centre (50,
            // 25), a 50, b 25, and a first point at (100, 25). Stepping 0.01 radians from 0 gives
            // about 629 points, stopping just short of 2π so the last point sits very close to the
            // first.
            double a = 0.5 * (ed.X - st.X);
            double b = 0.5 * (ed.Y - st.Y);

            List<Point> list = new List<Point>();

            for (double i = 0; i <= 2 * Math.PI; i = i + 0.01)
            {
                list.Add(new Point(0.5 * (st.X + ed.X) + a * Math.Cos(i),
                                   0.5 * (st.Y + ed.Y) + b * Math.Sin(i)));
            }
            return list;
        }
        // 画马赛克
        private void DrawMosaic(Point endP)
        {
            // The outline is the same five-point rectangle as in DrawSquare, but the result is a
            // TextureStroke using the mosaic images. The removal above affects only a shape
            // preview, so each call adds another mosaic stroke.
            List<Point> list = new List<Point>
            {
                new Point(startPoint.X,startPoint.Y),
                 new Point(startPoint.X,endP.Y),
                 new Point(endP.X,endP.Y),
                  new Point(endP.X,startPoint.Y),
                   new Point(startPoint.X,startPoint.Y)
            };
            StylusPointCollection content = new StylusPointCollection(list);
            if (stroke != null)
            {
                viewModel.InkStrokes.Remove(stroke);
            }

            this.ImageCanvas.EditingMode = InkCanvasEditingMode.None;
            strokeMosaic = new TextureStroke(content, ImageCanvas.DefaultDrawingAttributes, imageSource_, bitmapImage);

            viewModel.InkStrokes.Add(strokeMosaic);
            content = null;
        }
        //画矩形马赛克
        private void DrawRectMosaic(Point endP)
        {
            // TextureStroke receives only two stylus points here: the press point and the pointer.
            List<Point> list = new List<Point>
            {
                new Point(startPoint.X,startPoint.Y),
                 new Point(endP.X,endP.Y)
            };
            StylusPointCollection content = new StylusPointCollection(list);
            if (stroke != null)
            {
                viewModel.InkStrokes.Remove(stroke);
            }

            this.ImageCanvas.EditingMode = InkCanvasEditingMode.None;
            strokeMosaic = new TextureStroke(content, ImageCanvas.DefaultDrawingAttributes, imageSource_, bitmapImage);

            viewModel.InkStrokes.Add(strokeMosaic);
            content = null;
        }

        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Creates the stroke collection before setting DataContext; every drawing path and
            // undo need viewModel to exist. The mosaic image is read from the current working
            // directory, not the executable's folder.
            viewModel = new ViewModel();
            viewModel.InkStrokes = new StrokeCollection();
            ImageCanvas.EditingMode = InkCanvasEditingMode.None;
            this.DataContext = viewModel;
            imageSource_ = new BitmapImage(new Uri(Environment.CurrentDirectory + "/mosaic.jpg"));
            bitmapImage = new BitmapImage(new Uri(Environment.CurrentDirectory + "/mosaic.jpg"));
        }

        private void CamCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Re-fits on any resize once an image is open; rotation is kept, while BestSize resets
            // zoom and pan.
            if (this.isOpenImage)
            {
                SetUiSize(BmpWidth, BmpHeight);
                this.CalculateTheFitScale((int)BmpWidth, (int)BmpHeight);
                this.BestSize();
            }
        }

        /// <summary>
        /// 根据实际图片和界面大小的情况，计算最佳的显示比例
        /// 中转站
        /// </summary>
        /// <param name="preWidth"></param>
        /// <param name="pewHeight"></param>
        public void SetUiSize(double preWidth, double pewHeight)
        {
            // Fits a preWidth by pewHeight image into CamCanvas, centres it and gives ImageShow
            // and ImageCanvas the same rectangle. For example, an 800 by 450 image on an 800 by
            // 600 canvas has aspect 1.78 against 1.33, takes the width branch and gets 800 by 450
            // at scale 1.0 starting at (0, 75).
            double pCanvasWidth = CamCanvas.ActualWidth;
            double pCanvasHeight = CamCanvas.ActualHeight;
            double CanvasScale = pCanvasWidth / pCanvasHeight;
            double imgScale = preWidth / pewHeight;
            if (CanvasScale > imgScale)
            {
                pImgShowHeight = pCanvasHeight;
                pImgShowWidth = pCanvasHeight * preWidth / pewHeight;
                pImageShowScale = pCanvasHeight / pewHeight;
            }
            else
            {
                pImgShowWidth = pCanvasWidth;
                pImgShowHeight = pCanvasWidth * pewHeight / preWidth;
                pImageShowScale = pCanvasWidth / preWidth;
            }
            pImgShowStartX = (pCanvasWidth - pImgShowWidth) / 2;
            pImgShowStartY = (pCanvasHeight - pImgShowHeight) / 2;
            this.ImageShow.SetValue(Canvas.LeftProperty, pImgShowStartX);
            this.ImageShow.SetValue(Canvas.TopProperty, pImgShowStartY);
            this.ImageShow.SetValue(WidthProperty, pImgShowWidth);
            this.ImageShow.SetValue(HeightProperty, pImgShowHeight);
            this.ImageCanvas.SetValue(Canvas.LeftProperty, pImgShowStartX);
            this.ImageCanvas.SetValue(Canvas.TopProperty, pImgShowStartY);
            this.ImageCanvas.SetValue(WidthProperty, pImgShowWidth);
            this.ImageCanvas.SetValue(HeightProperty, pImgShowHeight);
        }
        /// <summary>
        /// 根据窗口大小和实际图片大小计算符合界面的尺寸大小
        /// </summary>
        /// <param name="pw"></param>
        /// <param name="ph"></param>
        public void CalculateTheFitScale(int pw, int ph)
        {
            // Works from the display size that SetUiSize wrote. asW is the width of the pw by ph
            // image fitted into that area and gives FactScale; asH is the height used when the
            // image is turned, and asH over asW gives FitScale90.
            double asW = 640;
            double asH = 640;
            double cw = pImgShowWidth;
            double ch = pImgShowHeight;
            double c1 = (double)pw / (double)ph;
            double c2 = cw / ch;
            if (c1 < c2)
            {
                asW = (double)ch * pw / ph;
            }
            else
            {
                asW = cw;
            }
            this.FactScale = (double)pw / asW;

            // Example: 800 by 450 in an 800 by 450 area gives asW 800 and FactScale 1. Then
            // 450/800 = 0.5625 is below 800/450, so asH is 450 and FitScale90 is 0.5625, which
            // shrinks a turned 800-pixel side to the 450-pixel height.
            c1 = (double)ph / (double)pw;
            c2 = (double)cw / ch;
            if (c1 < c2)
            {
                asH = ch;
            }
            else
            {
                asH = (double)cw * ph / pw;
            }
            this.FitScale90 = (double)asH / asW;
        }

        /// <summary>
        /// 复位：重置缩放和平移
        /// </summary>
        public void BestSize()
        {
            // Puts the view back to the fitted state: scale 1, or FitScale90 when the image is
            // sideways, and no pan. The rotation stays, and both elements receive the same group
            // object.
            TransformGroup tgimgShow = ImageShow.RenderTransform as TransformGroup;
            TransformGroup tgimgShow1 = tgimgShow.CloneCurrentValue();
            if (tgimgShow1 != null)
            {
                ScaleTransform stfCanvas = tgimgShow1.Children[1] as ScaleTransform;  //索引0是平移，1是缩放，2是旋转
                ImageShow.RenderTransformOrigin = new Point(0.5, 0.5);
                if (this.ImgAngle == 0 || this.ImgAngle == 2)
                {
                    stfCanvas.ScaleX = 1 / 1.0;
                    stfCanvas.ScaleY = 1 / 1.0;
                }
                if (this.ImgAngle == 1 || this.ImgAngle == 3)
                {
                    stfCanvas.ScaleX = 1 / 1.0 * FitScale90;
                    stfCanvas.ScaleY = 1 / 1.0 * FitScale90;
                }
                TranslateTransform pos = tgimgShow1.Children[0] as TranslateTransform;
                pos.X = 0;
                pos.Y = 0;
            }
            ImageShow.RenderTransform = tgimgShow1;
            ImageCanvas.RenderTransform = tgimgShow1;
        }

        /// <summary>
        /// 滚轮局部放大缩小的矩阵计算
        /// </summary>
        public void ZoomInorZoomOut(double db)
        {
            // The wheel's zoom step is always 0.05 whatever the size of db; only its sign matters.
            // On a positive db, the ImageShow copy raised by 0.05 becomes the transform of both
            // elements.
            if (db > 0)
            {
                TransformGroup tgimgShow = ImageShow.RenderTransform as TransformGroup;
                TransformGroup tgimgShow1 = tgimgShow.CloneCurrentValue();
                ScaleTransform stfimgShow = null;
                if (tgimgShow1 != null)
                {
                    stfimgShow = tgimgShow1.Children[1] as ScaleTransform;  //索引0是平移，1是缩放，2是旋转
                    ImageShow.RenderTransformOrigin = new Point(0.5, 0.5);
                    stfimgShow.ScaleX += 0.05;
                    stfimgShow.ScaleY += 0.05;
                }

                TransformGroup tgimgCanvas1 = tgimgShow.CloneCurrentValue();
                if (tgimgCanvas1 != null)
                {
                    ScaleTransform stfCanvas = tgimgCanvas1.Children[1] as ScaleTransform;  //索引0是平移，1是缩放，2是旋转
                    ImageCanvas.RenderTransformOrigin = new Point(0.5, 0.5);
                    stfCanvas.ScaleX -= 0.05;
                    stfCanvas.ScaleY -= 0.05;
                }
                ImageShow.RenderTransform = tgimgShow1;
                ImageCanvas.RenderTransform = tgimgShow1;
            }
            else
            {
                // On a negative db, each element gets its own copy lowered by 0.05.
                TransformGroup tgimgShow = ImageShow.RenderTransform as TransformGroup;
                TransformGroup tgimgShow1 = tgimgShow.CloneCurrentValue();
                ScaleTransform stfimgShow;
                if (tgimgShow1 != null)
                {
                    stfimgShow = tgimgShow1.Children[1] as ScaleTransform;  //索引0是平移，1是缩放，2是旋转
                    ImageShow.RenderTransformOrigin = new Point(0.5, 0.5);
                    stfimgShow.ScaleX -= 0.05;
                    stfimgShow.ScaleY -= 0.05;
                }

                TransformGroup tgimgCanvas1 = tgimgShow.CloneCurrentValue();
                if (tgimgCanvas1 != null)
                {
                    ScaleTransform stfCanvas = tgimgCanvas1.Children[1] as ScaleTransform;  //索引0是平移，1是缩放，2是旋转
                    ImageCanvas.RenderTransformOrigin = new Point(0.5, 0.5);
                    stfCanvas.ScaleX -= 0.05;
                    stfCanvas.ScaleY -= 0.05;
                }
                ImageShow.RenderTransform = tgimgShow1;
                ImageCanvas.RenderTransform = tgimgCanvas1;
            }
        }
        /// <summary>
        /// 获取最终图像并保存
        /// </summary>
        public void GetResultImage(string path)
        {
            // Renders ImageCanvas at a fixed 1024 by 768, or 768 by 1024 when the image is
            // sideways, regardless of the bitmap's own size. The result is written as a PNG to
            // path, and paintRect carries the same values as rect.
            Rect rect = new Rect(0,0,1024,768);
            if (this.ImgAngle == 0 || this.ImgAngle == 2)
            {
                rect = new Rect(0, 0, 1024, 768);
            }
            if (this.ImgAngle == 1 || this.ImgAngle == 3)
            {
                rect = new Rect(0, 0, 768, 1024);
            }
            Rect paintRect = new Rect()
            {
                X = rect.X,
                Y = rect.Y,
                Width = rect.Width,
                Height = rect.Height,
            };

            RenderTargetBitmap renderTargetBitmap = CopyUIElementToClipboard(ImageCanvas, paintRect);//自定义方法

            // FileMode.Create replaces any file already at path.
            FileStream saveFileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
            PngBitmapEncoder pngBitmapEncoder = new PngBitmapEncoder();
            pngBitmapEncoder.Frames.Add(BitmapFrame.Create(renderTargetBitmap));
            pngBitmapEncoder.Save(saveFileStream);
            saveFileStream.Close();
            ImageCanvas.Clip = null;
        }
        /// <summary>
        /// 将ImageControl裁剪RenderTargetBitmap
        /// </summary>
        /// <param name="ui"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        public RenderTargetBitmap CopyUIElementToClipboard(FrameworkElement ui, Rect rect)
        {
            // The element is painted through a VisualBrush onto a rectangle of the requested size
            // at 96 DPI, so one device-independent unit is one pixel. With the brush's default
            // Fill stretch, the element's content is scaled to that rectangle. Only the
            // rectangle's size is used, not its position.
            double actualWidth = rect.Width;
            double actualHeight = rect.Height;

            RenderTargetBitmap bitmap =
                    new RenderTargetBitmap((int)actualWidth, (int)actualHeight,
                    96, 96, PixelFormats.Default);

            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                VisualBrush visualBrush = new VisualBrush(ui);
                context.DrawRectangle(visualBrush, null, new Rect(new Point(),
                        new System.Windows.Size(actualWidth, actualHeight)));
            }

            bitmap.Render(visual);
            // The bitmap is placed on the clipboard as well as returned, so every save also
            // replaces the clipboard contents.
            System.Windows.Clipboard.SetImage(bitmap);

            return bitmap;
        }
    }

}
