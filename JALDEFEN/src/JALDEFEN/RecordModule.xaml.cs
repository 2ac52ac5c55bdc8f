/*
 * Drives the recording panel. On load it fills the source, format, frame-rate and naming combo
 * boxes from CfgHandle.RecordParmObj, and only then attaches their change handlers, which copy
 * each new index back into that configuration. GetRecordPath builds the output file name from the
 * format and naming settings and remembers it in VideoPath. StartRecord registers the progress
 * callback, picks a frame rate and starts the camera recorder. StopRecord stops it and hands
 * VideoPath to the main window's list, so GetRecordPath must run before StopRecord for the list
 * entry to name the new file.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Threading;
using System.Windows.Threading;

using JALDEFEN.Msgbox;

namespace JALDEFEN
{
    /// <summary>
    /// RecordModule.xaml 的交互逻辑
    /// </summary>
    public partial class RecordModule : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Stays false until UserControl_Loaded has pushed the stored settings into the controls,
        /// so the change handlers ignore those initial assignments and any call made before then.
        /// </summary>
        bool isCanDo;
        public string VideoPath = "";

        public RecordModule()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //根据配置文件显示

            RecSrcCbBox.SelectedIndex = CfgHandle.RecordParmObj.RecSource;	  //视频源
            RecTypeCbBox.SelectedIndex = CfgHandle.RecordParmObj.RecFormat;	  //视频格式
            RecFpsCbBox.SelectedIndex = CfgHandle.RecordParmObj.RecFps;
            // An out-of-range stored NameType, for example 5 with three items or -1, is reset to 0
            // in the configuration itself before it is used as an index.
            if ((CfgHandle.RecordParmObj.NameType >= NameTypeCbBox.Items.Count)
                || (CfgHandle.RecordParmObj.NameType < 0))
                CfgHandle.RecordParmObj.NameType = 0; //防止数组越界
            NameTypeCbBox.SelectedIndex = CfgHandle.RecordParmObj.NameType;
            PrefixTextBox.Text = CfgHandle.ShootParmObj.Prefix;

            // The handlers are attached only after the selected indexes are set, so loading does
            // not write the same values straight back.
            RecSrcCbBox.SelectionChanged += RecSrcCbBoxChanged;
            RecTypeCbBox.SelectionChanged += RecTypeCbBoxChanged;
            RecFpsCbBox.SelectionChanged += RecFpsCbBoxChanged;
            NameTypeCbBox.SelectionChanged += NameTypeCbBoxChanged;

            isCanDo = true;

            // With module type 4 already selected at load, ModuleChangeEvent runs at once.
            if (CfgHandle.iModuleType == 4)
            {
                ModuleChangeEvent();
            }
        }


        private void RecSrcCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo) return;
            CfgHandle.RecordParmObj.RecSource = RecSrcCbBox.SelectedIndex;
        }
        private void RecTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo) return;
            CfgHandle.RecordParmObj.RecFormat = RecTypeCbBox.SelectedIndex;
        }
        private void RecFpsCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo) return;
            CfgHandle.RecordParmObj.RecFps = RecFpsCbBox.SelectedIndex;
        }
        private void NameTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo) return;
            CfgHandle.RecordParmObj.NameType = NameTypeCbBox.SelectedIndex;
        }

        public void ModuleChangeEvent()
        {
            MainWindow WIN = (MainWindow)Window.GetWindow(this);
            int devId = WIN.DevNameCbBox.SelectedIndex;
            CameraHelp.SetCutType(devId, CfgHandle.RecordParmObj.CutType);


            // Calling the handlers directly with null arguments re-reads each combo box and stores
            // its index; each call does nothing while isCanDo is still false.
            RecSrcCbBoxChanged(null, null);
            RecTypeCbBoxChanged(null, null);
            RecFpsCbBoxChanged(null, null);
            NameTypeCbBoxChanged(null, null);
            PrefixTextBox.Text = CfgHandle.RecordParmObj.Prefix;

        }

        /*
         * 	description:
         *		产生录像保存路径    	
        */
        public string GetRecordPath()
        {
            MainWindow WIN = (MainWindow)System.Windows.Window.GetWindow(this);
            string RecordPath = "";
            try
            {

                // Format index 2 maps to .avi, 1 to .wmv, and any other value to .mp4.
                string RecordExt = ".mp4";	//视频格式
                if (CfgHandle.RecordParmObj.RecFormat == 2) RecordExt = ".avi";
                else if (CfgHandle.RecordParmObj.RecFormat == 1) RecordExt = ".wmv";

                // A NameType other than 0, 1 or 2 matches no branch, so RecordPath and VideoPath
                // both end up empty.
                if (CfgHandle.RecordParmObj.NameType == 0)	//前缀+编号
                {
                    // The prefix is followed by the file number padded by SuffixSupplyZero to
                    // width 4; NumberToFront is called with the main window only after the name is
                    // built.
                    string suffix = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                    RecordPath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + suffix + RecordExt;
                    CfgHandle.NumberToFront(WIN);
                }
                else if (CfgHandle.RecordParmObj.NameType == 1)	//日期
                {
                    DateTime dt = DateTime.Now;
                    // The stamp runs from year down to milliseconds in 17 digits, so two calls in
                    // the same millisecond produce the same name.
                    string datetime = dt.ToString("yyyyMMddHHmmssfff");
                    RecordPath = CfgHandle.FolderPath + "\\" + datetime + RecordExt;
                }
                else if (CfgHandle.RecordParmObj.NameType == 2)	//前缀+日期
                {
                    // With an empty prefix this branch yields the same name as NameType 1.
                    if (PrefixTextBox.Text == "")
                    {
                        string datetime = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
                        RecordPath = CfgHandle.FolderPath + "\\" + datetime + RecordExt;
                    }
                    else
                    {
                        string datetime = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
                        RecordPath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + datetime + RecordExt;
                    }
                }
                VideoPath = RecordPath;
            }
            catch (Exception)
            {
                // On an exception the partly built path, possibly empty, is returned and VideoPath
                // keeps its previous value.
                return RecordPath;
            }
            return RecordPath;
        }

        /// <summary>
        ///   开始录像函数
        /// </summary>
        /// <param name="WIN"></param>
        /// <param name="filepath">保存文件的全路径</param>
        /// <returns></returns>
        public bool StartRecord(MainWindow WIN, string filepath)
        {
            // The delegate is created and registered only once, then kept in
            // CameraHelp.pRecordCallback so it stays referenced while the recorder may call it;
            // StopRecord clears it.
            if (CameraHelp.pRecordCallback == null)
            {
                CameraHelp.pRecordCallback = new CameraHelp.RecordCallback(WIN.Pro_RecordCallback);
                CameraHelp.SetRECCallBack(CameraHelp.pRecordCallback);                           //设置录像进度回调函数
            }

            CameraHelp.SetRECType(CfgHandle.RecordParmObj.RecSource);
            // The path is passed as bytes in the system default encoding rather than as a managed
            // string.
            byte[] filename = System.Text.Encoding.Default.GetBytes(filepath);//CameraHelp不知道C#托管字符串布局，传过去的话可能会引起错误，所以用转换

            /*录像帧率*/
            CameraHelp.currentTickCount = System.Environment.TickCount;
            // The camera frame rate is estimated from the frames counted since startTickCount, and
            // one second is added to the divisor so a fresh count never divides by zero. Example:
            // 300 frames over 9 s gives 300 / 10 = 30 fps, and a third of that records at 10 fps.
            double mSeconds = (CameraHelp.currentTickCount - CameraHelp.startTickCount) / 1000.0;
            double linshi = CameraHelp.FrameCount / (mSeconds + 1);//摄像头帧率

            int RECFPS = (int)(linshi / 3);
            // The rate is at least 4 fps, and source 0 always records at 10 fps regardless of the
            // estimate.
            if (RECFPS < 4) { RECFPS = 4; }
            if (CfgHandle.RecordParmObj.RecSource == 0) { RECFPS = 10; }//设置为视频录像的话，录像帧率10比较好，不会画面，声音不同步
            // The computed rate overwrites the stored RecFps value that the frame-rate combo box
            // wrote.
            CfgHandle.RecordParmObj.RecFps = RECFPS;
            int res = CameraHelp.StartREC(WIN.DevNameCbBox.SelectedIndex, filename, RECFPS, 1, 0);
            // StartREC returns 0 on success. Any other code clears the flag, stops the recorder
            // and shows message 13 before returning false.
            if (res == 0)
            {
                CfgHandle.iRecordFlag = true;
            }
            else
            {
                CfgHandle.iRecordFlag = false;
                CameraHelp.StopREC();
                MsgDialog msginfo = new MsgDialog();
                msginfo.TipsIndex = 13;
                msginfo.ShowDialog();
                return false;
            }

            return true;
        }

        /// <summary>
        /// 结束录像函数
        /// </summary>
        /// <param name="WIN"></param>
        /// <returns></returns>
        public bool StopRecord(MainWindow WIN)
        {
            // The flag is cleared before stopping, and passing the now-null callback unregisters
            // progress reporting. The calling thread then waits 100 ms before the file is listed.
            CfgHandle.iRecordFlag = false;
            CameraHelp.StopREC();
            CameraHelp.pRecordCallback = null;
            CameraHelp.SetRECCallBack(CameraHelp.pRecordCallback);
            Thread.Sleep(100);

            WIN.bt_shoot.SetResourceReference(ContentControl.ContentProperty, "BTtxt_StartRec");
            // VideoPath is the path last produced by GetRecordPath; it is listed with the sizes
            // 120 and 90.
            WIN.ShowAtList(VideoPath, 120, 90, true);
            return true;
        }
   
    }
}
