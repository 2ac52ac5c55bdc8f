/*
 * A small recording indicator window that sits at the top of its MainWindow owner and blinks a
 * record icon once a second. Closing it clears the shared running flag. If recording is still on,
 * it also asks the owner's record module to stop.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace comet
{
    /// <summary>
    /// RecTimeWindow.xaml 的交互逻辑
    /// </summary>
    public partial class RecTimeWindow : Window
    {
        private bool flag = false;
        public RecTimeWindow()
        {
            InitializeComponent();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MainWindow WIN = (MainWindow)Owner;

            Top = WIN.Top;
            // Centres the window within the owner's width, for example an owner 1200 wide and this
            // window 300 wide give Left 450.
            Left = (WIN.Width - this.ActualWidth) / 2;
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            timer.Tick += (s, ev) =>
            {
                // flag starts false, so the first tick shows rec_a and later ticks alternate
                // between the two images.
                if (flag)
                {
                    flag = false;
                    RecStatusImg.Source = new BitmapImage(new Uri("/Images/rec_b.png", UriKind.Relative));
                    return;
                }
                flag = true;
                RecStatusImg.Source = new BitmapImage(new Uri("/Images/rec_a.png", UriKind.Relative));
            };
            timer.Start();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            CfgHandle.pRecTimeWindowHaveRun = false;
            if (CfgHandle.iRecordFlag)
            {
                MainWindow WIN = (MainWindow)Owner;
                WIN.RecordtMod.StopRecord(WIN);
            }
        }

        private void bt_stop_rec_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
