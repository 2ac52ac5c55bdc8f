/*
 * Small recording window that sits at the top of its MainWindow owner and swaps a status image
 * once a second. When it closes it stops recording if a recording is running. Owner must be a
 * MainWindow before the window loads and before it closes, because both handlers cast it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.ComponentModel;

namespace JALDEFEN
{
    /// <summary>
    /// Interaction logic for RecTimeWindow.xaml
    /// </summary>
    public partial class RecTimeWindow : Window
    {



        public RecTimeWindow()
        {
           

            InitializeComponent();

           
        }

        #region 窗体事件

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //设置坐标
            MainWindow parentObj = (MainWindow)this.Owner;
            this.Top = parentObj.Top;
            // For example, with an owner 1200 wide and this window 400 wide, Left becomes (1200 -
            // 400) / 2 = 400. ActualWidth holds a real value by the time Loaded fires.
            this.Left = (parentObj.Width - this.ActualWidth) / 2;      

            //设置提示灯
            DispatcherTimer statusTimer = new DispatcherTimer();
            statusTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000);          //间隔为1秒
            // Each tick flips flag and swaps the image between rec_a.png and rec_b.png, so each
            // image stays shown for one second.
            statusTimer.Tick += (s1, s2) =>
            {
                if (flag == false)
                {
                    flag = true;

                    this.RecStatusImg.Source = new BitmapImage(new Uri("/Images/rec_a.png", UriKind.Relative));
                }
                else
                {
                    flag = false;

                    this.RecStatusImg.Source = new BitmapImage(new Uri("/Images/rec_b.png", UriKind.Relative));
                }
            };

            statusTimer.Start();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cleared before StopRecord runs, so the flag already reads false even if that call
            // throws.
            CfgHandle.pRecTimeWindowHaveRun = false;

            if(CfgHandle.iRecordFlag == true)
            {
                MainWindow parentObj = (MainWindow)this.Owner;
                parentObj.RecordtMod.StopRecord(parentObj);
            }
        }

        #endregion

        #region 控件事件

        /// <summary>
        /// Closing through Close sends the stop through Window_Closing, so this button and the
        /// window's own close box stop recording the same way.
        /// </summary>
        private void bt_stop_rec_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion



        /// <summary>
        /// Tracks which image is showing. It starts false, so the first tick shows rec_a.png.
        /// </summary>
        private bool flag = false;

       
    }
}
