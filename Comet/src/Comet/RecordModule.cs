/*
 * Lets the user edit the recording settings in CfgHandle.RecordParmObj through four combo boxes
 * and a prefix text box, builds the output file path, and starts and stops recording through
 * CameraHelp. On load, the saved indices are copied into the combo boxes before the
 * SelectionChanged handlers are attached and isCanDo is set, so those first selections are not
 * written back. The host window calls GetRecordPath, passes the result to StartRecord, and later
 * calls StopRecord, which adds the VideoPath saved by GetRecordPath to the window's list.
 */
using comet.Msgbox;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using comet.Enums;

namespace comet
{
    /// <summary>
    /// RecordModule.xaml 的交互逻辑
    /// </summary>
    public partial class RecordModule : UserControl
    {
        public string VideoPath = "";
        /// <summary>
        /// Stays false until loading ends; until then every handler returns early without touching
        /// the settings.
        /// </summary>
        bool isCanDo;

        public RecordModule()
        {
            InitializeComponent();
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RecSrcCbBox.SelectedIndex = CfgHandle.RecordParmObj.RecSource;
            RecTypeCbBox.SelectedIndex = CfgHandle.RecordParmObj.RecFormat;
            RecFpsCbBox.SelectedIndex = CfgHandle.RecordParmObj.RecFps;
            // An out-of-range saved NameType is reset to 0 before it is applied. For example, a
            // saved 5 with three items becomes 0.
            if (CfgHandle.RecordParmObj.NameType >= NameTypeCbBox.Items.Count || CfgHandle.RecordParmObj.NameType < 0)
            {
                CfgHandle.RecordParmObj.NameType = 0;
            }
            NameTypeCbBox.SelectedIndex = CfgHandle.RecordParmObj.NameType;
            // The handlers are attached only after the indices are set, so the assignments above
            // do not trigger them.
            RecSrcCbBox.SelectionChanged += RecSrcCbBoxChanged;
            RecTypeCbBox.SelectionChanged += RecTypeCbBoxChanged;
            RecFpsCbBox.SelectionChanged += RecFpsCbBoxChanged;
            NameTypeCbBox.SelectionChanged += NameTypeCbBoxChanged;
            isCanDo = true;
            // If the record module is already active when the control loads, its settings are
            // applied at once.
            if (CfgHandle.iModuleType == (int)ModuleType.Record)
            {
                ModuleChangeEvent();
            }
        }

        private void RecSrcCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.RecordParmObj.RecSource = RecSrcCbBox.SelectedIndex;
        }

        private void RecTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.RecordParmObj.RecFormat = RecTypeCbBox.SelectedIndex;
        }

        private void RecFpsCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.RecordParmObj.RecFps = RecFpsCbBox.SelectedIndex;
        }

        private void NameTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.RecordParmObj.NameType = NameTypeCbBox.SelectedIndex;
        }

        public void ModuleChangeEvent()
        {
            // This cast assumes the control is hosted in a MainWindow.
            MainWindow WIN = (MainWindow)Window.GetWindow(this);

            int DevNameSelIndex = WIN.DevNameCbBox.SelectedIndex;

            CameraHelp.SetCutType(DevNameSelIndex, CfgHandle.RecordParmObj.CutType);

            // Calling the handlers with null arguments copies the current selections into the
            // config. The handlers ignore their arguments, and they do nothing while isCanDo is
            // false.
            RecSrcCbBoxChanged(null, null);
            RecTypeCbBoxChanged(null, null);
            RecFpsCbBoxChanged(null, null);
            NameTypeCbBoxChanged(null, null);
            PrefixTextBox.Text = CfgHandle.RecordParmObj.Prefix;
        }

        public string GetRecordPath()
        {
            MainWindow WIN = (MainWindow)Window.GetWindow(this);
            String FilePath = "";

            try
            {
                string strExtension = ".mp4";       //文件扩展名
                // A RecFormat of 2 gives .avi and 1 gives .wmv. A value of 0, or any other value,
                // keeps .mp4.
                if (CfgHandle.RecordParmObj.RecFormat == 2)
                {
                    strExtension = ".avi";
                }
                else if (CfgHandle.RecordParmObj.RecFormat == 1)
                {
                    strExtension = ".wmv";
                }

                // NameType 0 builds the name from the prefix plus FileNumber formatted by
                // SuffixSupplyZero with width 4, and then calls NumberToFront.
                if (CfgHandle.RecordParmObj.NameType == 0)
                {
                    string sCurSnap = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                    FilePath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + sCurSnap + strExtension;
                    CfgHandle.NumberToFront(WIN);
                }
                else if (CfgHandle.RecordParmObj.NameType == 1)
                {
                    DateTime now = DateTime.Now;
                    // The name is a 17-digit local timestamp down to milliseconds, with no prefix.
                    string sCurDateTime = now.ToString("yyyyMMddHHmmssfff");
                    FilePath = CfgHandle.FolderPath + "\\" + sCurDateTime + strExtension;
                }
                else if (CfgHandle.RecordParmObj.NameType == 2)
                {
                    // NameType 2 uses the prefix alone as the file name, so repeated recordings
                    // with one prefix get the same path. An empty prefix falls back to the
                    // timestamp.
                    if (PrefixTextBox.Text == "")
                    {
                        string sCurDateTime = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                        FilePath = CfgHandle.FolderPath + "\\" + sCurDateTime + strExtension;
                    }
                    else
                    {
                        FilePath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + strExtension;
                    }
                }
                // Saved for StopRecord. Any other NameType leaves both FilePath and VideoPath
                // empty.
                VideoPath = FilePath;
            }
            catch (Exception)
            {
                // On an exception, VideoPath is left unchanged and the method returns whatever
                // path was built so far.
                return FilePath;
            }
            return FilePath;
        }

        public bool StartRecord(MainWindow WIN, string filepath)
        {
            // The callback is registered only when none is held. StopRecord clears it, so the next
            // start registers it again.
            if (CameraHelp.pRecordCallback == null)
            {
                CameraHelp.pRecordCallback = new CameraHelp.RecordCallback(WIN.Pro_RecordCallback);
                CameraHelp.SetRECCallBack(CameraHelp.pRecordCallback);
            }
            CameraHelp.SetRECType(CfgHandle.RecordParmObj.RecSource);

            byte[] pFilePath = Encoding.Default.GetBytes(filepath);

            CameraHelp.currentTickCount = Environment.TickCount;
            long fps;
            // Frame rate is estimated as FrameCount divided by whole seconds since startTickCount,
            // minus one, with a floor of 1. For example, 250 frames in 10 s gives 25 - 1 = 24,
            // while under one second gives 0 - 1, which is raised to 1.
            long elapsedSeconds = (CameraHelp.currentTickCount - CameraHelp.startTickCount) / 1000;
            fps = elapsedSeconds > 0 ? CameraHelp.FrameCount / elapsedSeconds : 0;
            fps -= 1;
            if (fps <= 0)
            {
                fps = 1;
            }
            // Format 0 (mp4) always records at 10 fps, whatever the estimate.
            if (CfgHandle.RecordParmObj.RecFormat == 0)
            {
                fps = 10;
            }

            CameraHelp.RecordFps = (int)fps;
            // A result of 0 means success; any other value is treated as failure.
            int iRes = CameraHelp.StartREC(WIN.DevNameCbBox.SelectedIndex, pFilePath, (int)fps, 1, 0);
            if (iRes == 0)
            {
                CfgHandle.iRecordFlag = true;
            }
            else
            {
                CfgHandle.iRecordFlag = false;
                // On failure StopREC is still called, and tip 18 is shown in a modal dialog.
                CameraHelp.StopREC();
                MsgDialog MsgDlg = new MsgDialog(null);
                MsgDlg.TipsIndex = 18;
                MsgDlg.ShowDialog();
                return false;
            }
            return true;
        }

        public bool StopRecord(MainWindow WIN)
        {
            // The recording flag is cleared before the recorder is stopped.
            CfgHandle.iRecordFlag = false;
            CameraHelp.StopREC();
            // Passing null unregisters the callback, so the next StartRecord registers it again.
            CameraHelp.pRecordCallback = null;
            CameraHelp.SetRECCallBack(CameraHelp.pRecordCallback);
            // After a 100 ms pause, the button text is reset and the recorded file is added to the
            // list at 120x90.
            System.Threading.Thread.Sleep(100);
            WIN.bt_shoot.SetResourceReference(ContentProperty, "BTtxt_StartRec");
            WIN.ShowAtList(VideoPath, 120, 90, true);
            return true;
        }
    }
}
