/*
 * Support window that applies the configured language dictionary when it loads, runs an update
 * check on request, and opens an external contact link chosen by a configured selection type. The
 * close image and each contact launch hide the window instead of closing it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using comet.Msgbox;

namespace comet
{
    /// <summary>
    /// SupportWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SupportWindow : Window
    {
        public SupportWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {            
            //当前语言设置
            ResourceDictionary dictionary = null;
            dictionary = CfgHandle.GetResourceDictionary(CfgHandle.pLangusge);
            // If no dictionary comes back for the language, the window keeps the merged
            // dictionaries it already has; otherwise they are all replaced by this one dictionary.
            if (dictionary != null)
            {
                if (this.Resources.MergedDictionaries.Count > 0)
                {
                    this.Resources.MergedDictionaries.Clear();
                }
                this.Resources.MergedDictionaries.Add(dictionary);
            }
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
        }

        //升级检测
        private void Bt_CheckUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Any exception from the logging or the checker is caught and discarded, so a failed
            // check shows nothing to the user.
            try
            {
                CfgHandle.WriteMessage("Bt_CheckUpdate_Click...");
                CfgHandle.RunUpdateChecker();
            }
            catch (Exception)
            {
                
            }
        }

        private void QQComboBoxName(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The branch is picked from the stored SelectType, not from the combo box's own
                // selection. Each value from 0 to 5 launches its own messaging URI through the
                // shell and hides the window; any other value does nothing.
                if (CfgHandle.SupportQQParmObj.SelectType == 0)
                {
                    Process.Start("tencent://message/?uin=10000001&site=qq&menu=yes");
                    this.Visibility = Visibility.Hidden;
                }
                if (CfgHandle.SupportQQParmObj.SelectType == 1)
                {
                    Process.Start("tencent://message/?uin=10000002");
                    this.Visibility = Visibility.Hidden; 
                }
                if (CfgHandle.SupportQQParmObj.SelectType == 2)
                {
                    Process.Start("tencent://message/?uin=10000003");
                    this.Visibility = Visibility.Hidden;
                }
                if (CfgHandle.SupportQQParmObj.SelectType == 3)
                {
                    Process.Start("tencent://message/?uin=10000004");
                    this.Visibility = Visibility.Hidden;
                }
                if (CfgHandle.SupportQQParmObj.SelectType == 4)
                {
                    Process.Start("tencent://message/?uin=10000005");
                    this.Visibility = Visibility.Hidden;
                }
                if (CfgHandle.SupportQQParmObj.SelectType == 5)
                {
                    Process.Start("tencent://message/?uin=10000006");
                    this.Visibility = Visibility.Hidden;
                }

            }
            catch
            {
                // Reached when Process.Start throws, for example when no program handles the URI
                // scheme; tip 43 is then shown modally.
                MsgDialog MsgDlg = new MsgDialog(null);
                MsgDlg.TipsIndex = 43;
                MsgDlg.ShowDialog();
            }

        }

        private void QQImage_MouseEnter(object sender, MouseEventArgs e)
        {
          
        }

        private void QQImage_MouseLeave(object sender, MouseEventArgs e)
        {
            
        }


    }
}
