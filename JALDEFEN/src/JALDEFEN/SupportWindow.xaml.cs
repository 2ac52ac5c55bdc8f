/*
 * Code-behind for a support window that loads its language resources when shown, hides itself when
 * its image is clicked, and offers an update check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALDEFEN;
namespace JALDEFEN
{
    public partial class SupportWindow : Window
    {
        public SupportWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //判断出当前语言使用相应的语言资源，并合成到一个词典中来.
            ResourceDictionary dict = null;
            dict = CfgHandle.GetResourceDictionary(CfgHandle.pLangusge);
            if (dict != null)
            {
                // Clearing first makes the language dictionary the only merged one; when
                // GetResourceDictionary returns null, the existing resources stay as they are.
                if (this.Resources.MergedDictionaries.Count > 0)
                {
                    this.Resources.MergedDictionaries.Clear();
                }
                this.Resources.MergedDictionaries.Add(dict);
            }
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Visibility = Visibility.Hidden;
        }

        private void Bt_CheckUpdate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A version newer than CfgHandle.VersionStr starts the update process; otherwise a
                // modal, topmost tip dialog with index 27 is shown.
                if (update.OssHelper.Oss_CheckHaveNewVersionEx(CfgHandle.VersionStr))
                {
                    OcrHelp.StartUpdateProcess();
                }
                else
                {
                    JALDEFEN.Msgbox.MsgDialog tips_Dialog = new JALDEFEN.Msgbox.MsgDialog();
                    tips_Dialog.TipsIndex = 27;
                    tips_Dialog.Topmost = true;
                    tips_Dialog.ShowDialog();
                }
                // Runs after either branch, but is skipped if any earlier call throws, since the
                // catch below ends the handler without further action.
                CfgHandle.DeleteDeviceListFile(); //删除桌面上设备列表文本文件
            }
            catch (Exception)
            {
            }
        }
    }
}
