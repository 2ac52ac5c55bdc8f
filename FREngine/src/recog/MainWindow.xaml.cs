/*
 * Runs either as a hidden OCR worker or as a visible OCR window, depending on CfgHandle.showStr.
 * When showStr is "No", the window hides itself and hooks its Win32 message loop. It then runs
 * comet.OcrHelp jobs sent by WM_COPYDATA and replies to the window handle that FindWinhandle
 * returns for "comet" with either the result path or "recogErr". Otherwise the user imports files
 * into PhotoList, where they can reorder, rotate, check and remove them and preview one on
 * ImgCanvas. The user then exports the checked files to a timestamped result file, which appears
 * in PreviewImgList and can be opened, copied, renamed or deleted. Imports run on a worker thread
 * that hands each file back to the UI thread through the Dispatcher while a modal wait dialog is
 * open. Job settings live in CfgHandle fields (resultPath, ocrLanName, ocrFormat, exportFolder,
 * filePathList, photoOrder), and window-only state lives in the fields below.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using comet;


namespace recog
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Standard Win32 message id 0x4A for passing a block of data between processes. WndProc
        /// reads job requests from it and SendMessageToMainForm replies with it.
        /// </summary>
        public const int WM_COPYDATA = 0x004A;
        /// <summary>
        /// Custom id placed right after WM_COPYDATA. WndProc treats it as a request to unload the
        /// OCR engine and sends no reply.
        /// </summary>
        public const int WM_CLOSENGINE = 0x004B;

        /// <summary>
        /// Wait dialog created by StartWaitDialog. It is null when no dialog is open, and
        /// StopWaitDialog closes it and clears it back to null.
        /// </summary>
        private recog.WaitDialog.WaitDialogEx iWaitDialogEx;
        /// <summary>
        /// Becomes true only at the end of visible-mode Window_Loaded. Until then
        /// LanguageCbBoxChanged ignores selection changes.
        /// </summary>
        private bool isCanDo;
        /// <summary>
        /// True while the window exactly fills the work area. It chooses the max-button icon pair
        /// and which branch of maxbt_MouseLeftButtonDown runs.
        /// </summary>
        private bool isMaxStatus;
        /// <summary>
        /// Window bounds saved just before the window is stretched to the work area, so the max
        /// button can put them back.
        /// </summary>
        private Rect rcNormal;
        /// <summary>
        /// Set while a rename text box is open in PreviewImgList. The next left click on the list
        /// or on an item border clears it and commits the name through RenamePro.
        /// </summary>
        private bool iRenameFlag;
        /// <summary>
        /// State of the PhotoList select-all toggle, flipped on each click of bt_PhotoSelectAll.
        /// </summary>
        private bool isSelect;
        /// <summary>
        /// Shared by both rotate handlers for every item. Each click flips it, so successive clicks
        /// stamp dt1 and dt2 in turn.
        /// </summary>
        private bool Ro_BtDown;
        /// <summary>
        /// dt1 and dt2 hold the times of the last two rotate clicks. Their difference is therefore
        /// the gap between the current click and the previous one.
        /// </summary>
        private DateTime dt1;
        private DateTime dt2;
        /// <summary>
        /// Paths queued for AddFileToPhotoListRunPro. The list is filled on the UI thread before
        /// the worker thread starts, and the worker only reads it.
        /// </summary>
        private List<String> AddFileList;
        /// <summary>
        /// Position and size of image1 on ImgCanvas, plus the ratio of shown size to image size.
        /// SetSuitableSize writes them, and CalculateTheFitScale reads the width and height.
        /// </summary>
        private double pImgShowStartX;
        private double pImgShowStartY;
        private double pImgShowWidth;
        private double pImgShowHeight;
        private double pImgShowScale;
        /// <summary>
        /// Ratios derived by CalculateTheFitScale from the image size and the current display box.
        /// </summary>
        private double FactScale;
        private double FitScale90;
        /// <summary>
        /// Size of the previewed image as BitmapImage reports it. Window_SizeChanged uses it to
        /// re-fit the image to a resized canvas.
        /// </summary>
        private double BmpWidth;
        private double BmpHeight;
        /// <summary>
        /// True only after toOpenImageAndShow has fully loaded and placed an image. While false,
        /// Window_SizeChanged skips re-fitting.
        /// </summary>
        private bool isOpenImage;

        /// <summary>
        /// Signature used to marshal each imported path from the worker thread to
        /// AddFileToPhotoListFun. isOver is true only for the last path.
        /// </summary>
        private delegate void PdfProDelegate(String path, Boolean isOver);

        /// <summary>
        /// Managed mirror of the Win32 COPYDATASTRUCT. Sequential layout keeps the fields in the
        /// native order, so the struct can be passed by reference to SendMessage and read back with
        /// PtrToStructure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CopyDataStruct
        {
            /// <summary>
            /// Caller-defined tag. SendMessageToMainForm sets it to 100, and WndProc does not read
            /// it.
            /// </summary>
            public IntPtr dwData;
            /// <summary>
            /// Number of bytes at lpData. The receiving side uses it to know how much data the
            /// pointer covers.
            /// </summary>
            public int cbData;
            /// <summary>
            /// Marshaled as a pointer to a null-terminated ANSI string, so text passes through the
            /// system ANSI code page in both directions.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }
        //发送数据
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd, int msg, int wParam, ref CopyDataStruct lParam);

        //调用API函数查找句柄
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Sends message to the window handle FindWinhandle finds for the process name "comet". If
        /// no handle is found, the message is dropped with no error. SendMessage is synchronous and
        /// returns only after the receiver has processed WM_COPYDATA. This means the struct and its
        /// marshaled string stay valid for the whole call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendMessageToMainForm(String message)
        {
            IntPtr MainHWND = FindWinhandle.GetHandleByProcessName("comet");
            if (MainHWND != IntPtr.Zero)
            {
                int len = message.Length;
                // The bytes are computed only to size cbData in the same ANSI encoding that the
                // LPStr marshaler uses for lpData.
                byte[] str = System.Text.Encoding.Default.GetBytes(message);
                CopyDataStruct mystr = new CopyDataStruct();
                mystr.dwData = new IntPtr(100);
                mystr.lpData = message;
                // The extra byte counts the null terminator the marshaler appends. For example,
                // the 12-character path D:\out\a.doc gives 12 bytes and cbData 13.
                mystr.cbData = str.Length + 1;
                SendMessage((int)MainHWND, WM_COPYDATA, 0, ref mystr);
            }
        }

        //自定义的事件处理程序
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_COPYDATA)//WM_COPYDATA
            {
                CfgHandle.WriteMessage("WM_COPYDATA:");
                // Copies the native COPYDATASTRUCT at lParam into a managed struct, converting
                // lpData into a string. The native memory belongs to the sender and is only valid
                // during this message.
                CopyDataStruct copyData = (CopyDataStruct)Marshal.PtrToStructure(lParam, typeof(CopyDataStruct));
                string strReceived = copyData.lpData;
                String[] names = strReceived.Split('|');
                // Requests with fewer than four fields are ignored, and no reply is sent.
                if (names.Length >= 4)
                {
                    CfgHandle.resultPath = names[0].Trim();
                    CfgHandle.ocrLanName = names[1].Trim();
                    names[2].Trim();
                    // The shared list is replaced, not appended to, so each request recognizes
                    // only its own files.
                    CfgHandle.filePathList.Clear();
                    for (int i = 3; i < names.Length; i++)
                    {
                        CfgHandle.filePathList.Add(names[i].Trim());
                    }
                    // Each request has at least one file field, even if it is empty, so in
                    // practice only an empty result path stops the job. In that case nothing is
                    // replied.
                    if (CfgHandle.filePathList.Count > 0 && CfgHandle.resultPath != "")
                    {
                        try
                        {
                            // The engine is loaded before every job, not only once at startup.
                            comet.OcrHelp.loadEngine();
                            comet.OcrHelp.OcrRecogMultiFile(CfgHandle.filePathList, CfgHandle.resultPath, CfgHandle.ocrLanName);
                            // On success the reply is the result path itself, so the receiver can
                            // find the output.
                            SendMessageToMainForm(CfgHandle.resultPath);
                        }
                        catch (Exception tEx)
                        {
                            // Any exception from loading or recognition becomes the fixed reply
                            // "recogErr". Details of the exception are not sent.
                            SendMessageToMainForm("recogErr");
                        }
                    }
                }
            }
            else if (msg == WM_CLOSENGINE)//WM_CLOSENGINE
            {
                try
                {
                    // Unload errors are swallowed, and the sender gets no reply for this message.
                    comet.OcrHelp.unloadEngine();
                }
                catch (Exception tEx)
                {

                }
            }
            return hwnd;
        }
        /// <summary>
        /// Sets defaults before InitializeComponent builds the XAML controls. dt1 and dt2 start
        /// equal, so the first rotate click compares against construction time and normally passes
        /// the 600 ms check.
        /// </summary>
        public MainWindow()
        {
            dt1 = System.DateTime.Now;
            dt2 = System.DateTime.Now;
            AddFileList = new List<String>();
            // Initial display box of 640 by 480 with scale 50. These apply until the first
            // SetSuitableSize call.
            pImgShowWidth = 640;
            pImgShowHeight = 480;
            pImgShowScale = 50;
            FactScale = 1.0;
            FitScale90 = 1.0;
            InitializeComponent();
        }
        
        /// <summary>
        /// Adds a thumbnail for filepath to PreviewImgList, the list of result files. Nothing is
        /// added if the file is missing or an item with exactly the same path string is already
        /// listed. When showflag is false, only these checks run and nothing is added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowAtList(String filepath, int sw, int sh, Boolean showflag)
        {
            if (File.Exists(filepath))
            {
                // Linear scan over the list with an ordinal, case-sensitive string comparison. Two
                // spellings of the same path are therefore treated as different files.
                for (int i = 0; i < PreviewImgList.Items.Count; i++)
                {
                    PreviewItem tempItem = (PreviewItem)PreviewImgList.Items[i];
                    String str = tempItem.FilePath;
                    if (str == filepath)
                    {
                        return;
                    }
                }
                if (showflag)
                {
                    PreviewItem item = new PreviewItem();
                    // The trailing 0 is the mode argument for CfgHandle.CreateImageSourceThumbnia.
                    // The two rotate handlers pass 1 and 2 to the same call.
                    item.SourceImage = CfgHandle.CreateImageSourceThumbnia(filepath, sw, sh, 0);
                    // The display name is the text after the last backslash. For example,
                    // D:\out\a.doc gives pind 6 and Substring(7, 5), which is a.doc. With no
                    // backslash, pind is -1 and the whole path is used.
                    int pind = filepath.LastIndexOf("\\");
                    string fname = filepath.Substring(pind + 1, filepath.Length - pind - 1);
                    item.FileName = fname;
                    item.FilePath = filepath;
                    PreviewImgList.Items.Add(item);
                    // Scrolls so the newly appended item, now at the end, is in view.
                    PreviewImgList.ScrollIntoView(PreviewImgList.Items[PreviewImgList.Items.Count - 1]);
                }
            }
        }
        
        /// <summary>
        /// PhotoList counterpart of ShowAtList, with the same existence and duplicate-path checks.
        /// It also numbers each new item from the running counter CfgHandle.photoOrder and starts
        /// it unchecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowAtPhotoListEx(String filepath, int sw, int sh, Boolean showflag)
        {
            if (File.Exists(filepath))
            {
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    PreviewItem tempItem = (PreviewItem)PhotoList.Items[i];
                    String str = tempItem.FilePath;
                    if (str == filepath)
                    {
                        return;
                    }
                }
                if (showflag)
                {
                    PreviewItem item = new PreviewItem();
                    item.SourceImage = CfgHandle.CreateImageSourceThumbnia(filepath, sw, sh, 0);
                    int pind = filepath.LastIndexOf("\\");
                    string fname = filepath.Substring(pind + 1, filepath.Length - pind - 1);
                    item.FileName = fname;
                    item.FilePath = filepath;
                    // The counter continues from the last value rather than from the list count.
                    // For example, with photoOrder 3, the next item gets Order "4". The delete
                    // handlers reset photoOrder to Items.Count, so numbering stays contiguous
                    // after deletions.
                    CfgHandle.photoOrder++;
                    item.Order = Convert.ToString(CfgHandle.photoOrder);
                    item.IsSelect = false;
                    PhotoList.Items.Add(item);
                    PhotoList.ScrollIntoView(PhotoList.Items[PhotoList.Items.Count - 1]);
                }
            }
        }

        /// <summary>
        /// Chooses the mode. In hidden mode the window shrinks to zero size, hides, hooks WndProc
        /// and preloads the engine, ignoring load errors because each job loads it again. In
        /// visible mode it reads the configuration, loads the engine and fills the language box,
        /// initializes controls and form language, and then enables language tracking. Any file
        /// paths already in CfgHandle.filePathList are then imported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if(CfgHandle.showStr == "No")
            {
                this.Width = 0;
                this.Height = 0;
                this.Hide();
                // The window handle already exists when Loaded runs, so HwndSource.FromHwnd can
                // find the source and attach the hook that receives WM_COPYDATA.
                HwndSource source = HwndSource.FromHwnd(new System.Windows.Interop.WindowInteropHelper(this).Handle);
                if (source != null)
                {
                    source.AddHook(WndProc);//接收消息
                }
                try
                {
                    comet.OcrHelp.loadEngine();
                    
                }
                catch (Exception tEx)
                {

                }
            }
            else
            {
                // Configuration must be read before the engine loads and before
                // SetControlValueInit copies the stored values into the controls.
                CfgHandle.ConfigPramasInit();
				try
                {
                    comet.OcrHelp.loadEngine();
                    comet.OcrHelp.fillLanguageComboBox(LanguageCbBox);
                }
                catch (Exception tEx)
                {
                    // If the engine fails to load or the language list fails to fill, the engine
                    // is unloaded. The window still opens, with whatever the combo box holds.
                    comet.OcrHelp.unloadEngine();
                }
                CfgHandle.SetControlValueInit(this);
                CfgHandle.SwitchFormLanguage(this);
                // The handler is attached only after SetControlValueInit, so selections made while
                // initializing controls never reach LanguageCbBoxChanged.
                LanguageCbBox.SelectionChanged += LanguageCbBoxChanged;
                isCanDo = true;
                if (CfgHandle.filePathList.Count > 0)
                {
                    // The paths are copied into AddFileList because the worker thread reads that
                    // list, not CfgHandle.filePathList.
                    AddFileList.Clear();
                    for (int i = 0; i < CfgHandle.filePathList.Count; i++)
                    {
                        AddFileList.Add(CfgHandle.filePathList[i]);
                    }
                    // The thread is started before the modal dialog opens. Its Dispatcher.Invoke
                    // calls wait until the UI thread pumps messages, which happens inside
                    // ShowDialog. So iWaitDialogEx already exists when the last file calls
                    // StopWaitDialog, and ShowDialog returns then. The list must not be empty,
                    // because only the last file's call closes the dialog.
                    Thread task = new Thread(AddFileToPhotoListRunPro);
                    task.Start();
                    StartWaitDialog(3, true);
                }
            }
        }
        
        /// <summary>
        /// Saves the configuration and then unloads the engine. Unload errors are ignored so
        /// closing is never blocked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            CfgHandle.WriteConfigPramas();
            try
            {
                comet.OcrHelp.unloadEngine();
            }
            catch (Exception tEx)
            {

            }
        }

        /// <summary>
        /// Keeps the custom-chrome window's maximized flag and max-button icon in step with its
        /// size, and re-fits the preview image. In hidden mode the method does nothing, so the
        /// zero-size window is left alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (CfgHandle.showStr == "No")
            {
                return;
            }
            // Exact equality with the work area is the only test for the maximized state. Any
            // other size clears isMaxStatus and forces WindowState back to Normal.
            if (this.Height == SystemParameters.WorkArea.Height
                && this.Width == SystemParameters.WorkArea.Width)
            {
                isMaxStatus = true;
            }
            else
            {
                isMaxStatus = false;
                WindowState = WindowState.Normal;
                // Calling enter and then leave makes the leave icon for the new state the one left
                // showing.
                maxbt_MouseEnter(null, null);
                maxbt_MouseLeave(null, null);
            }

            // A window larger than the work area, such as one maximized by the system, is turned
            // into a Normal window exactly covering the work area. Its previous bounds are saved
            // in rcNormal for the max button to restore. The size change this causes raises
            // SizeChanged again, and the equality test then sets isMaxStatus.
            if (this.ActualHeight > SystemParameters.WorkArea.Height || this.ActualWidth > SystemParameters.WorkArea.Width)
            {
                WindowState = WindowState.Normal;

                rcNormal = new Rect(this.Left, this.Top, this.Width, this.Height);

                this.Left = 0;
                this.Top = 0;
                Rect rc = System.Windows.SystemParameters.WorkArea;
                this.Width = rc.Width;
                this.Height = rc.Height;
            }
            // Re-fits only once an image has been fully loaded, using its stored size against the
            // new canvas size.
            if (isOpenImage)
            {
                SetSuitableSize(BmpWidth, BmpHeight);
            }
        }

        /// <summary>
        /// A double click on the title bar acts like clicking the max button. That handler does not
        /// use its arguments, so nulls are passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TitleTop_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                maxbt_MouseLeftButtonDown(null, null);
            }
        }
    
        /// <summary>
        /// DragMove runs until the mouse button is released. After that the maximized state is
        /// recomputed, and only exact work-area size at the top-left corner counts, so dragging a
        /// maximized window clears the flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TitleTop_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
                if (this.Height == SystemParameters.WorkArea.Height
                    && this.Width == SystemParameters.WorkArea.Width
                    && Left == 0
                    && Top == 0)
                {
                    isMaxStatus = true;
                    maxbt_MouseEnter(null, null);
                    maxbt_MouseLeave(null, null);
                }
                else
                {
                    isMaxStatus = false;
                    WindowState = WindowState.Normal;
                    maxbt_MouseEnter(null, null);
                    maxbt_MouseLeave(null, null);
                }
            }
        }

        /// <summary>
        /// Hover icon for the minimize button. The leave handler restores the normal icon.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void minbt_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            minbt.Source = new BitmapImage(new Uri("Resources/minM.png", UriKind.Relative));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void minbt_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            minbt.Source = new BitmapImage(new Uri("Resources/minL.png", UriKind.Relative));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void minbt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }
       
        /// <summary>
        /// Picks the hover icon of the pair matching isMaxStatus. Other methods also call it with
        /// null arguments to refresh the icon after the state changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void maxbt_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!isMaxStatus)
            {
                maxbt.Source = new BitmapImage(new Uri("Resources/maxM.png", UriKind.Relative));
            }
            else
            {
                maxbt.Source = new BitmapImage(new Uri("Resources/maxMm.png", UriKind.Relative));
            }
        }
        
        /// <summary>
        /// Picks the non-hover icon of the pair matching isMaxStatus.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void maxbt_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!isMaxStatus)
            {
                maxbt.Source = new BitmapImage(new Uri("Resources/maxL.png", UriKind.Relative));
            }
            else
            {
                maxbt.Source = new BitmapImage(new Uri("Resources/maxLm.png", UriKind.Relative));
            }
        }
        
        /// <summary>
        /// Toggles between filling the work area and the bounds saved in rcNormal. The window is
        /// resized by hand rather than through WindowState.Maximized. The icon is refreshed after
        /// isMaxStatus flips, so it shows the new state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void maxbt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!isMaxStatus)
            {
                rcNormal = new Rect(this.Left, this.Top, this.Width, this.Height);
                this.Left = 0;
                this.Top = 0;
                Rect rc = System.Windows.SystemParameters.WorkArea;
                this.Width = rc.Width;
                this.Height = rc.Height;

                isMaxStatus = true;
                maxbt_MouseEnter(null, null);
                maxbt_MouseLeave(null, null);
            }
            else
            {
                this.Left = rcNormal.Left;
                this.Top = rcNormal.Top;
                this.Width = rcNormal.Width;
                this.Height = rcNormal.Height;

                isMaxStatus = false;
                maxbt_MouseEnter(null, null);
                maxbt_MouseLeave(null, null);
            }
        }
        
        /// <summary>
        /// Hover icon for the close button. The leave handler restores the normal icon.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void closebt_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            closebt.Source = new BitmapImage(new Uri("Resources/closeM.png", UriKind.Relative));
        }
      
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void closebt_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            closebt.Source = new BitmapImage(new Uri("Resources/closeL.png", UriKind.Relative));
        }
     
        /// <summary>
        /// Left empty. The window closes on button release over the close button, in
        /// closebt_MouseLeftButtonUp.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void closebt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
           
        }
       
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void closebt_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
     
        /// <summary>
        /// Re-raises a copy of the wheel event on scrList as a bubbling MouseWheel event with the
        /// inner list as Source. The outer scroll viewer then scrolls even while the pointer is
        /// over the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void scrList_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            MouseWheelEventArgs args = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            args.RoutedEvent = System.Windows.UIElement.MouseWheelEvent;
            args.Source = sender;
            scrList.RaiseEvent(args);
        }
       
        /// <summary>
        /// Same wheel forwarding as scrList_PreviewMouseWheel, for the scroll viewer that holds
        /// PhotoList.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void scrollPhotoList_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            MouseWheelEventArgs args = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            args.RoutedEvent = System.Windows.UIElement.MouseWheelEvent;
            args.Source = sender;
            scrollPhotoList.RaiseEvent(args);
        }

        /// <summary>
        /// A click on an item border commits a pending rename. The flag is cleared first, so a
        /// click that happens during RenamePro does not commit twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IteBorder_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (iRenameFlag)
            {
                iRenameFlag = false;
                RenamePro();
            }
        }
        
        /// <summary>
        /// Same rename commit as IteBorder_MouseLeftButtonDown, triggered by a click anywhere in
        /// the result list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PreviewImgList_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (iRenameFlag)
            {
                iRenameFlag = false;
                RenamePro();
            }
        }

        /// <summary>
        /// Opens the selected result file through CfgHandle.OpenFileAndPreview if it still exists.
        /// Every pass of the loop reads SelectedItem, which is the first item of the selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PreviewImgList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (PreviewImgList.SelectedItems.Count > 0)
            {
                for (int i = 0; i < PreviewImgList.SelectedItems.Count; i++)
                {
                    PreviewItem tempItem = (PreviewItem)PreviewImgList.SelectedItem;
                    String str = tempItem.FilePath;
                    if (File.Exists(str))
                    {
                        CfgHandle.OpenFileAndPreview(str);
                    }
                }
            }
        }

        /// <summary>
        /// Context menu Open. Hands the first selected file to OpenFileAndPreview and swallows any
        /// error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_Open_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PreviewImgList.SelectedItems.Count > 0)
                {
                    PreviewItem tempItem = (PreviewItem)PreviewImgList.SelectedItem;
                    String str = tempItem.FilePath;
                    if (File.Exists(str))
                    {
                        CfgHandle.OpenFileAndPreview(str);
                    }
                }
            }
            catch (Exception tEx)
            {

            }
        }

        /// <summary>
        /// Passes the folder part of the selected path, everything before the last backslash, to
        /// OpenFileAndPreview. For example, D:\out\a.doc gives D:\out. A path with no backslash, or
        /// with one only at index 0, is skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_OpenFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PreviewImgList.SelectedItems.Count > 0)
                {
                    PreviewItem tempItem = (PreviewItem)PreviewImgList.SelectedItem;
                    String str = tempItem.FilePath;
                    int lit = str.LastIndexOf("\\");
                    if (lit > 0)
                    {
                        string folderstr = str.Substring(0, lit);
                        if (Directory.Exists(folderstr))
                        {
                            CfgHandle.OpenFileAndPreview(folderstr);
                        }
                    }
                }
            }
            catch (Exception tEx)
            {

            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PhotoMenu_OpenFolder_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Selects every result item. It does nothing when the list is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_SelecteAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PreviewImgList.Items.Count > 0)
                {
                    PreviewImgList.SelectAll();
                }
            }
            catch (Exception tEx)
            {

            }
        }

        /// <summary>
        /// Deletes each selected file from disk and removes its item until the selection is empty.
        /// Each Remove shrinks SelectedItems, which ends the loop. If File.Delete throws, the catch
        /// exits the loop and the remaining items stay listed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                while (PreviewImgList.SelectedItems.Count > 0)
                {
                    PreviewItem tempItem = (PreviewItem)PreviewImgList.SelectedItem;
                    String str = tempItem.FilePath;
                    if (File.Exists(str))
                    {
                        File.Delete(str);
                    }
                    PreviewImgList.Items.Remove(PreviewImgList.SelectedItem);
                }
            }
            catch (Exception tEx)
            {

            }
        }
       
        /// <summary>
        /// Builds the clipboard file-drop list from the selected result files that still exist on
        /// disk. SetFileDropList runs after each add, so the last call leaves every existing
        /// selected file on the clipboard. If no selected file exists, the clipboard is not
        /// touched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_Copy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PreviewImgList.SelectedItems.Count > 0)
                {
                    var files = new StringCollection();
                    for (int i = 0; i < PreviewImgList.SelectedItems.Count; i++)
                    {
                        PreviewItem tempItem = (PreviewItem)PreviewImgList.SelectedItems[i];
                        String str = tempItem.FilePath;
                        if (File.Exists(str))
                        {
                            files.Add(str);
                            System.Windows.Clipboard.SetFileDropList(files);
                        }
                    }
                }
            }
            catch (Exception tEx)
            {

            }
        }
        
        /// <summary>
        /// Commits the inline rename of the first selected result file. The new name is the edit
        /// box text passed through CfgHandle.SpecialCode, placed in the same folder with the last
        /// four characters of the old path kept as the extension. For example, D:\out\a.doc with
        /// text b becomes D:\out\b.doc if SpecialCode returns b unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenamePro()
        {
            if (PreviewImgList.SelectedItems.Count > 0)
            {
                try
                {
                    PreviewItem tempItem = (PreviewItem)PreviewImgList.SelectedItem;
                    String str = tempItem.FilePath;
                    int lit = str.LastIndexOf("\\");
                    String path1 = str.Substring(0, lit + 1);
                    String extName = str.Substring(str.Length - 4, 4);

                    // The edit box lives in the item's generated container. ContainerFromItem
                    // returns null when no container has been generated for the item.
                    ListBoxItem oLVI = (ListBoxItem)(PreviewImgList.ItemContainerGenerator.ContainerFromItem(PreviewImgList.SelectedItem));
                    TextBox tempTreeView = FindFirstVisualChild2<TextBox>(oLVI, "IteNameEditText");
                    // Empty text cancels the rename and only hides the box. The file and the item
                    // stay unchanged.
                    if(tempTreeView.Text == "")
                    {
                        tempTreeView.Visibility = Visibility.Hidden;
                        return;
                    }
                    String sName = CfgHandle.SpecialCode(tempTreeView.Text);
                    String fpath = path1 + sName + extName;
                   
                    FileInfo fi = new FileInfo(str);
                    // The file is moved on disk first. Only if that succeeds are the item's path
                    // and its shown name updated, so list and disk stay in step.
                    fi.MoveTo(fpath);
                    tempItem.FilePath = fpath;
                    
                    TextBlock itname = FindFirstVisualChild2<TextBlock>(oLVI, "IteNameText");
                    itname.Text = sName + extName;
                    tempTreeView.Visibility = Visibility.Hidden;
                }
                catch (Exception tEx)
                {
                    // On any failure, such as a name already taken, the edit box is hidden and the
                    // old name and path remain.
                    ListBoxItem oLVI = (ListBoxItem)(PreviewImgList.ItemContainerGenerator.ContainerFromItem(PreviewImgList.SelectedItem));
                    TextBox tempTreeView = FindFirstVisualChild2<TextBox>(oLVI, "IteNameEditText");
                    tempTreeView.Visibility = Visibility.Hidden;
                }
            }
        }
        
        /// <summary>
        /// Opens the rename box on the first selected result item and focuses it. The actual rename
        /// waits for the next list click, which calls RenamePro because iRenameFlag is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_Rename_Click(object sender, RoutedEventArgs e)
        {
            if (PreviewImgList.SelectedItems.Count > 0)
            {
                ListBoxItem oLVI = (ListBoxItem)(PreviewImgList.ItemContainerGenerator.ContainerFromItem(PreviewImgList.SelectedItem));
                TextBox tempTreeView = FindFirstVisualChild2<TextBox>(oLVI, "IteNameEditText");
                tempTreeView.Visibility = Visibility.Visible;
                tempTreeView.Focus();
                iRenameFlag = true;
            }
        }

        /// <summary>
        /// Collects every descendant of type T whose Name equals childName, walking the visual tree
        /// depth first. It does not search inside an element that already matched. It returns an
        /// empty list, not null, when nothing matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<T> FindFirstVisualChild<T>(DependencyObject obj, string childName) where T : DependencyObject
        {
            List<T> name_listt = new List<T>();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is T && child.GetValue(Control.NameProperty).ToString() == childName)
                {
                    name_listt.Add((T)child);
                }
                else
                {
                    List<T> childOfChild = FindFirstVisualChild<T>(child, childName);
                    if (childOfChild != null && childOfChild.Count > 0)
                    {
                        foreach (var widget in childOfChild)
                        {
                            name_listt.Add(widget);
                        }
                    }
                }
            }
            return name_listt;
        }

        /// <summary>
        /// Returns the first descendant of type T whose Name equals childName, in depth-first order
        /// where a node is tested before its children. It returns null when nothing matches.
        /// Callers in this window dereference the result directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T FindFirstVisualChild2<T>(DependencyObject obj, string childName) where T : DependencyObject
        {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is T && child.GetValue(System.Windows.Controls.Control.NameProperty).ToString() == childName)
                {
                    return (T)child;
                }

                T childItem = FindFirstVisualChild2<T>(child, childName);
                if (childItem != null) return childItem;
            }
            return null;
        }
        
        /// <summary>
        /// Rewrites the order TextBlock of every PhotoList item to its 1-based position. For
        /// example, after deleting the middle one of three items, the two left show 1 and 2. Only
        /// the visual text changes here, not PreviewItem.Order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateItemOrderText()
        {
            for (int i = 0; i < PhotoList.Items.Count; i++)
            {
                System.Windows.Controls.ListBoxItem oLVI = (ListBoxItem)(PhotoList.ItemContainerGenerator.ContainerFromItem(PhotoList.Items[i]));
                TextBlock iOrder = FindFirstVisualChild2<TextBlock>(oLVI, "IteOrderText");
                iOrder.Text = Convert.ToString(i + 1);
            }
        }

        /// <summary>
        /// Sets the select-all button's tooltip resource and icon from isSelect. The tooltip key
        /// and image are the same pairs that bt_PhotoSelectAll_Click sets inline.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateSelectBtIcon()
        {
            if (isSelect)
            {
                bt_PhotoSelectAll.SetResourceReference(Button.ToolTipProperty, "all_select");
                bt_PhotoSelectAll.Image = new BitmapImage(new Uri("Resources/select_01.png", UriKind.Relative));
            }
            else
            {
                bt_PhotoSelectAll.SetResourceReference(Button.ToolTipProperty, "all_cancel");
                bt_PhotoSelectAll.Image = new BitmapImage(new Uri("Resources/select_02.png", UriKind.Relative));
            }
        }
        
        /// <summary>
        /// Runs on a worker thread. Dispatcher.Invoke is synchronous, so each file is added on the
        /// UI thread before the next one is sent, with a 5 ms pause between files. For three files
        /// the isOver flags are false, false, true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddFileToPhotoListRunPro()
        {
            for (int i = 0; i < AddFileList.Count; i++)
            {
                System.Threading.Thread.Sleep(5);
                if (i == AddFileList.Count - 1)
                {
                    this.Dispatcher.Invoke(new PdfProDelegate(this.AddFileToPhotoListFun), AddFileList[i], true);
                }
                else
                {
                    this.Dispatcher.Invoke(new PdfProDelegate(this.AddFileToPhotoListFun), AddFileList[i], false);
                }
            }
        }

        /// <summary>
        /// Adds one imported file to PhotoList with a 120 by 90 thumbnail. On the last file it
        /// closes the wait dialog and previews the first item in the list, not the newest. Preview
        /// errors are swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddFileToPhotoListFun(String path, Boolean isOver)
        {
            ShowAtPhotoListEx(path, 120, 90, true);
            if (isOver)
            {
                StopWaitDialog();
                if (PhotoList.Items.Count > 0)
                {
                    PreviewItem tempItem = (PreviewItem)PhotoList.Items[0];
                    String str = tempItem.FilePath;
                    if (File.Exists(str))
                    {
                        try
                        {
                            toOpenImageAndShow(str);
                        }
                        catch (Exception tEx)
                        {

                        }
                    }
                }
            }
        }
       
        /// <summary>
        /// Lets the user pick image or PDF files, starting in the export folder, and imports them
        /// the same way Window_Loaded does. A confirmed dialog returns at least one file, so the
        /// wait dialog will be closed by the last file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bt_ImportsFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.InitialDirectory = CfgHandle.exportFolder;
                dlg.Filter = "jpg(*.jpg)|*.jpg|jpeg(*.jpeg)|*.jpeg|png(*.png)|*.png|tif(*.tif)|*.tif|bmp(*.bmp)|*.bmp|pdf(*.pdf)|*.pdf|all File(*.*)|*.*";
                dlg.Multiselect = true;
                if (dlg.ShowDialog() == true)
                {
                    String[] names = dlg.FileNames;
                    AddFileList.Clear();
                    for (int i = 0; i < names.Length; i++)
                    {
                        AddFileList.Add(names[i]);
                    }
                    Thread task = new Thread(AddFileToPhotoListRunPro);
                    task.Start();
                    StartWaitDialog(3, true);
                }
            }
            catch (Exception tEx)
            {

            }
        }
       
        /// <summary>
        /// Removes every checked item from PhotoList. RemoveAt(i) shifts the next item into index
        /// i, which the loop then skips, so passes repeat until one removes nothing. For example,
        /// with A and B both checked, pass one removes A, pass two removes B and pass three breaks.
        /// Numbers are then redrawn and photoOrder is reset to the new count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bt_PhotoListDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                while (PhotoList.Items.Count > 0)
                {
                    bool flag = false;
                    for (int i = 0; i < PhotoList.Items.Count; i++)
                    {
                        PreviewItem tempItem = (PreviewItem)PhotoList.Items[i];
                        if (tempItem.IsSelect)
                        {
                            PhotoList.Items.RemoveAt(i);
                            flag = true;
                        }
                    }
                    if (!flag)
                    {
                        break;
                    }
                }
                UpdateItemOrderText();
                CfgHandle.photoOrder = PhotoList.Items.Count;
            }
            catch (Exception tEx)
            {

            }
        }

        /// <summary>
        /// Flips isSelect and sets the selcheckBox of every PhotoList item to match. Only the
        /// CheckBox is set here. PreviewItem.IsSelect, which export and delete read, is not
        /// assigned in this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bt_PhotoSelectAll_Click(object sender, RoutedEventArgs e)
        {
            if (!isSelect)
            {
                isSelect = true;
                bt_PhotoSelectAll.SetResourceReference(Button.ToolTipProperty, "all_select");
                bt_PhotoSelectAll.Image = new BitmapImage(new Uri("Resources/select_01.png", UriKind.Relative));
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    System.Windows.Controls.ListBoxItem oLVI = (ListBoxItem)(PhotoList.ItemContainerGenerator.ContainerFromItem(PhotoList.Items[i]));
                    CheckBox sel = FindFirstVisualChild2<CheckBox>(oLVI, "selcheckBox");
                    sel.IsChecked = true;
                }
            }
            else
            {
                isSelect = false;
                bt_PhotoSelectAll.SetResourceReference(Button.ToolTipProperty, "all_cancel");
                bt_PhotoSelectAll.Image = new BitmapImage(new Uri("Resources/select_02.png", UriKind.Relative));
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    System.Windows.Controls.ListBoxItem oLVI = (ListBoxItem)(PhotoList.ItemContainerGenerator.ContainerFromItem(PhotoList.Items[i]));
                    CheckBox sel = FindFirstVisualChild2<CheckBox>(oLVI, "selcheckBox");
                    sel.IsChecked = false;
                }
            }
           
        }
        
        /// <summary>
        /// Moves the clicked item's neighbour around by finding the clicked item by path, removing
        /// the item just above it and reinserting that item at the clicked index. For example, with
        /// A, B, C and a click on C (ind 2), the shown number becomes "2" and B is removed and
        /// reinserted at index 2, giving A, C, B. For the top item, toind is clamped to 0 and the
        /// item is removed and put back in place. Errors are swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bt_Photo_up_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int ind = 0;
                int toind = 0;
                object value = ((ListBoxItem)this.PhotoList.ContainerFromElement((Button)sender)).Content;
                PreviewItem tempItem = (PreviewItem)value;
                String fpath = tempItem.FilePath;
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    PreviewItem temp = (PreviewItem)PhotoList.Items[i];
                    if (fpath == temp.FilePath)
                    {
                        ind = i;
                        break;
                    }
                }
                toind = ind - 1;
                if(toind < 0)
                {
                    toind = 0;
                }
                ListBoxItem oLVI = (ListBoxItem)(PhotoList.ItemContainerGenerator.ContainerFromItem(PhotoList.Items[ind]));
                TextBlock iOrder = FindFirstVisualChild2<TextBlock>(oLVI, "IteOrderText");
                iOrder.Text = Convert.ToString(ind);

                PreviewItem item = (PreviewItem)PhotoList.Items[toind];
                PhotoList.Items.Remove(item);
                item.Order = Convert.ToString(ind + 1);
                PhotoList.Items.Insert(ind, item);
            }
            catch (Exception tEx)
            {

            }
        }
        
        /// <summary>
        /// The last item returns unchanged. Otherwise the item below the clicked one is removed and
        /// reinserted at the clicked index. For example, with A, B, C and a click on A (ind 0), A's
        /// text becomes "2" and B is reinserted at index 0, giving B, A, C. Errors are swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bt_Photo_down_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int ind = 0;
                int toind = 0;
                object value = ((System.Windows.Controls.ListBoxItem)this.PhotoList.ContainerFromElement((System.Windows.Controls.Button)sender)).Content;
                PreviewItem tempItem = (PreviewItem)value;
                String fpath = tempItem.FilePath; ;
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    PreviewItem temp = (PreviewItem)PhotoList.Items[i];
                    if (fpath == temp.FilePath)
                    {
                        ind = i;
                        break;
                    }
                }
                if(ind == PhotoList.Items.Count - 1)
                {
                    return;
                }
                toind = ind + 1;
                if (toind > PhotoList.Items.Count - 1)
                {
                    toind = PhotoList.Items.Count - 1;
                }
                System.Windows.Controls.ListBoxItem oLVI = (ListBoxItem)(PhotoList.ItemContainerGenerator.ContainerFromItem(PhotoList.Items[ind]));
                TextBlock iOrder = FindFirstVisualChild2<TextBlock>(oLVI, "IteOrderText");
                iOrder.Text = Convert.ToString(toind + 1);
                PreviewItem item = (PreviewItem)PhotoList.Items[toind];
                item.Order = Convert.ToString(toind);
                PhotoList.Items.Remove(item);
                if (toind > PhotoList.Items.Count - 1)
                {
                    PhotoList.Items.Insert(PhotoList.Items.Count - 1, item);
                }
                else
                {
                    PhotoList.Items.Insert(ind, item);
                }
            }
            catch (Exception tEx)
            {

            }
        }

        /// <summary>
        /// Ignores a click that comes within 600 ms of the previous rotate click on either button.
        /// For example, clicks at 0 ms and 400 ms give a 400 ms gap, so the second click is
        /// ignored. A passing click rebuilds the item with a new thumbnail made with mode 1 and
        /// puts it back at the same index, keeping name, path, order and check state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bt_Photo_rotatel_Click(object sender, RoutedEventArgs e)
        {
            if (Ro_BtDown)
            {
                Ro_BtDown = false;
                dt1 = System.DateTime.Now;
            }
            else
            {
                Ro_BtDown = true;
                dt2 = System.DateTime.Now;
            }
            // Whichever of dt1 or dt2 was just stamped, the other holds the previous click, so the
            // absolute difference is the gap between the two.
            TimeSpan span = dt1.Subtract(dt2);
            double dTotal = Math.Abs(span.TotalMilliseconds);
            if (dTotal < 600)
            {
                return;
            }
            else
            {
                object value = ((ListBoxItem)this.PhotoList.ContainerFromElement((Button)sender)).Content;
                PreviewItem tempItem = (PreviewItem)value;
                String fpath = tempItem.FilePath;
                int ind = 0;
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    PreviewItem temp = (PreviewItem)PhotoList.Items[i];
                    if (fpath == temp.FilePath)
                    {
                        ind = i;
                        break;
                    }
                }

                var item = new PreviewItem();
                item.FileName = tempItem.FileName;
                item.FilePath = tempItem.FilePath;
                item.Order = tempItem.Order;
                item.IsSelect = tempItem.IsSelect;
                item.SourceImage = CfgHandle.CreateImageSourceThumbnia(fpath, 120, 90, 1);
                PhotoList.Items.Remove(tempItem);
                PhotoList.Items.Insert(ind, item);
            }
        }

        /// <summary>
        /// Same debounce and rebuild as the other rotate handler, but the thumbnail is created with
        /// mode 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bt_Photo_rotater_Click(object sender, RoutedEventArgs e)
        {
            if (Ro_BtDown)
            {
                Ro_BtDown = false;
                dt1 = System.DateTime.Now;
            }
            else
            {
                Ro_BtDown = true;
                dt2 = System.DateTime.Now;
            }
            TimeSpan span = dt1.Subtract(dt2);
            double dTotal = Math.Abs(span.TotalMilliseconds);
            if (dTotal < 600)
            {
                return;
            }
            else
            {
                object value = ((ListBoxItem)this.PhotoList.ContainerFromElement((Button)sender)).Content;
                PreviewItem tempItem = (PreviewItem)value;
                String fpath = tempItem.FilePath;
                int ind = 0;
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    PreviewItem temp = (PreviewItem)PhotoList.Items[i];
                    if (fpath == temp.FilePath)
                    {
                        ind = i;
                        break;
                    }
                }

                var item = new PreviewItem();
                item.FileName = tempItem.FileName;
                item.FilePath = tempItem.FilePath;
                item.Order = tempItem.Order;
                item.IsSelect = tempItem.IsSelect;
                item.SourceImage = CfgHandle.CreateImageSourceThumbnia(fpath, 120, 90, 2);
                PhotoList.Items.Remove(tempItem);
                PhotoList.Items.Insert(ind, item);
            }
        }

        /// <summary>
        /// Removes the item whose delete button was clicked, found through the button's container.
        /// Numbers are then redrawn, and photoOrder is reset so the next import continues from the
        /// new count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bt_Photo_delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                object value = ((ListBoxItem)this.PhotoList.ContainerFromElement((Button)sender)).Content;
                PreviewItem tempItem = (PreviewItem)value;
                String fpath = tempItem.FilePath;
                PhotoList.Items.Remove(tempItem);
                UpdateItemOrderText();
                CfgHandle.photoOrder = PhotoList.Items.Count;
            }
            catch (Exception tEx)
            {

            }
        }

        /// <summary>
        /// Opens the selected photo with OpenFileAndPreview if the file still exists. Every pass
        /// reads SelectedItem, the first item of the selection, and errors are swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PhotoList_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (PhotoList.SelectedItems.Count > 0)
                {
                    for (int i = 0; i < PhotoList.SelectedItems.Count; i++)
                    {
                        PreviewItem tempItem = (PreviewItem)PhotoList.SelectedItem;
                        String str = tempItem.FilePath;
                        if (File.Exists(str))
                        {
                            CfgHandle.OpenFileAndPreview(str);
                        }
                    }
                }
            }
            catch (Exception tEx)
            {

            }
        }
       
        /// <summary>
        /// A click on an item's Border previews that file on the canvas. If the sender is not a
        /// Border inside a PhotoList container, the cast throws and the click is ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PhotoList_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                object value = ((ListBoxItem)this.PhotoList.ContainerFromElement((System.Windows.Controls.Border)sender)).Content;
                PreviewItem tempItem = (PreviewItem)value;
                String fpath = tempItem.FilePath;
                if (File.Exists(fpath))
                {
                    toOpenImageAndShow(fpath);
                }
            }
            catch (Exception tEx)
            {

            }
        }
       
        /// <summary>
        /// Lets the user choose the export folder. Cancel leaves it unchanged, and any other result
        /// stores the trimmed path in CfgHandle.exportFolder and shows it in the text box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bt_browse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                var result = dialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                String str = dialog.SelectedPath.Trim();
                CfgHandle.exportFolder = str;
                SaveFolderTexBox.Text = CfgHandle.exportFolder;
            }
            catch (Exception tEx)
            {

            }
        }

        /// <summary>
        /// Hands the folder text currently shown, not CfgHandle.exportFolder, to
        /// OpenFileAndPreview.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bt_OpenFolder_Click(object sender, RoutedEventArgs e)
        {
            CfgHandle.OpenFileAndPreview(SaveFolderTexBox.Text);
        }
        
        /// <summary>
        /// Creates a fresh wait dialog owned by this window. When modal is true, ShowDialog blocks
        /// the caller and disables the window until StopWaitDialog closes the dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartWaitDialog(int TipTypes, bool modal)
        {

            this.iWaitDialogEx = new recog.WaitDialog.WaitDialogEx();
            this.iWaitDialogEx.Owner = this;
            if (modal)
            {
                this.iWaitDialogEx.ShowDialog();
            }
            else
            {
                this.iWaitDialogEx.Show();
            }
        }
     
        /// <summary>
        /// Closes and forgets the wait dialog. Calling it with no dialog open does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopWaitDialog()
        {
            if (this.iWaitDialogEx != null)
            {
                this.iWaitDialogEx.Close();
                this.iWaitDialogEx = null;
            }
        }
        
        /// <summary>
        /// Stores the selected language text as the OCR language once initialization has finished.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LanguageCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.ocrLanName = LanguageCbBox.SelectedItem.ToString();
        }
        
        /// <summary>
        /// Fits the image inside ImgCanvas while keeping its aspect ratio, and centres it. For
        /// example, an 800 by 600 canvas (ratio 1.33) with a 400 by 600 image (ratio 0.67) is
        /// height-bound: the box becomes 400 by 600 with scale 1.0 at X 200 and Y 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSuitableSize(double preWidth, double pewHeight)
        {
            double canvasWidth = this.ImgCanvas.ActualWidth;
            double canvasHeight = this.ImgCanvas.ActualHeight;
            double canvasRatio = canvasWidth / canvasHeight;
            double bmpRatio = preWidth / pewHeight;
            // The wider canvas limits by height. Otherwise the image is wider than the canvas
            // ratio and the width limits it.
            if (canvasRatio > bmpRatio)
            {
                this.pImgShowHeight = canvasHeight;
                this.pImgShowWidth = canvasHeight * preWidth / pewHeight;
                pImgShowScale = canvasHeight / pewHeight;
            }
            else
            {
                this.pImgShowWidth = canvasWidth;
                this.pImgShowHeight = canvasWidth * pewHeight / preWidth;
                pImgShowScale = canvasWidth / preWidth;
            }
            this.pImgShowStartX = (canvasWidth - this.pImgShowWidth) / 2;
            this.pImgShowStartY = (canvasHeight - this.pImgShowHeight) / 2;
            this.image1.SetValue(Canvas.LeftProperty, pImgShowStartX);
            this.image1.SetValue(Canvas.TopProperty, pImgShowStartY);
            this.image1.SetValue(Image.WidthProperty, pImgShowWidth);
            this.image1.SetValue(Image.HeightProperty, pImgShowHeight);
        }

        /// <summary>
        /// Derives FactScale and FitScale90 from the image size pw by ph and the display box that
        /// SetSuitableSize produced. For example, an 800 by 600 image shown in a 400 by 300 box
        /// gives newWidth 400 and FactScale 2. The second test gives newHeight 300, so FitScale90
        /// is 300 / 400 = 0.75.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CalculateTheFitScale(int pw, int ph)
        {
            // These starting values are replaced in every branch below.
            double newWidth = 640;
            double newHeight = 640;
            double oriWidth = pImgShowWidth;
            double oriHeight = pImgShowHeight;
            double ratio = (double)pw / (double)ph;
            double oriRatio = oriWidth / oriHeight;
            if (ratio < oriRatio)
            {
                newWidth = (double)oriHeight * pw / ph;
            }
            else
            {
                newWidth = oriWidth;
            }
            FactScale = pw / newWidth;

            ratio = (double)ph / (double)pw;
            oriRatio = oriWidth / oriHeight;
            if (ratio < oriRatio)
            {
                newHeight = oriHeight;
            }
            else
            {
                newHeight = (double)oriWidth * ph / pw;
            }
            FitScale90 = (double)newHeight / newWidth;
        }
       
        /// <summary>
        /// Loads ImgPath into image1 and fits it to the canvas. The whole file is read into memory
        /// with FileShare.ReadWrite, so a file held open elsewhere can still be read. Because the
        /// bitmap decodes from a MemoryStream, the file is not left locked. isOpenImage stays false
        /// if anything throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toOpenImageAndShow(String ImgPath)
        {
            isOpenImage = false;
            using (BinaryReader r = new BinaryReader(File.Open(ImgPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                FileInfo fi = new FileInfo(ImgPath);
                int len = (int)fi.Length;
                byte[] buffer = new byte[len];
                buffer = r.ReadBytes((int)fi.Length);
                r.Dispose();
                r.Close();

                // The old bitmap is detached before collection so its memory can be reclaimed
                // before the new image is decoded.
                image1.Source = null;
                GC.Collect();
                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                bi.StreamSource = new MemoryStream(buffer);
                bi.EndInit();
                image1.Source = bi;
                GC.Collect();
                // BitmapImage.Width and Height are in device-independent units, derived from the
                // pixel size and the file's DPI.
                BmpWidth = bi.Width;
                BmpHeight = bi.Height;
                SetSuitableSize(bi.Width, bi.Height);
                // Must run after SetSuitableSize, because it reads the display box that call just
                // computed.
                CalculateTheFitScale((int)bi.Width, (int)bi.Height);
                isOpenImage = true;
            }
        }

        /// <summary>
        /// ocrFormat codes 0 to 3 are mapped to .doc, .xls, .txt and .pdf in bt_export_Click. This
        /// handler sets code 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DocRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            CfgHandle.ocrFormat = 0;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void XlsRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            CfgHandle.ocrFormat = 1;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TxtRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            CfgHandle.ocrFormat = 2;
        }
        
       [MethodImpl(MethodImplOptions.NoInlining)]
        private void PdfRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            CfgHandle.ocrFormat = 3;
        }
    
        /// <summary>
        /// Runs OCR on every checked photo, in list order, into one result file in the export
        /// folder, and adds that file to the result list. Nothing happens when no item is checked.
        /// The recognition call runs on the UI thread, so the window does not respond until it
        /// returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bt_export_Click(object sender, RoutedEventArgs e)
        {
            List<String> nameList = new List<String>();
            for (int i = 0; i < PhotoList.Items.Count; i++)
            {
                PreviewItem item = (PreviewItem)PhotoList.Items[i];
                if (item.IsSelect)
                {
                    nameList.Add(item.FilePath);
                }
            }
            if(nameList.Count > 0)
            {
                String ocrLanType = LanguageCbBox.SelectedItem.ToString();
                // This one display name is replaced with "中文" before it is passed as the language;
                // every other combo box entry is passed as shown.
                if(ocrLanType == "中文简体")
                {
                    ocrLanType = "中文";
                }
                // Any ocrFormat outside 0 to 3 keeps the .doc default.
                String exStr = ".doc";
                if (CfgHandle.ocrFormat == 0)
                {
                    exStr = ".doc";
                }
                else if (CfgHandle.ocrFormat == 1)
                {
                    exStr = ".xls";
                }
                else if (CfgHandle.ocrFormat == 2)
                {
                    exStr = ".txt";
                }
                else if (CfgHandle.ocrFormat == 3)
                {
                    exStr = ".pdf";
                }

                // The result name is the export folder plus a timestamp in the form
                // _yyyy-MM-dd_HH-mm-ss plus the extension. For example, D:\out with code 2 gives
                // D:\out\_yyyy-MM-dd_HH-mm-ss.txt with the current time filled in. Two exports
                // within the same second get the same name.
                String now = DateTime.Now.ToString("_yyyy-MM-dd_HH-mm-ss");
                CfgHandle.resultPath = CfgHandle.exportFolder + "\\" + now + exStr;
                comet.OcrHelp.OcrRecogMultiFile(nameList, CfgHandle.resultPath, ocrLanType);
                // ShowAtList adds the result only if the file now exists, so a run that produced
                // no file leaves the list unchanged.
                ShowAtList(CfgHandle.resultPath, 120, 90, true);
            }
        }
    }
}
