/*
 * Shows a one-line localized message chosen by a number, closed with an OK button. The caller sets
 * TipsIndex before the window loads. Window_Loaded then applies the skin, swaps in the current
 * language dictionary, and binds the text block to the resource key for that number. Because the
 * text is a resource reference, it resolves from the dictionary merged just before.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;



namespace JALDEFEN.Msgbox
{
	/// <summary>
	/// MsgDialog.xaml 的交互逻辑
	/// </summary>
	public partial class MsgDialog : Window
	{
		/// <summary>
		/// Read once in Window_Loaded, so it must be set before the dialog is shown. Indices 0 to
		/// 15, 21, 22 and 25 to 28 have messages; any other value, e.g. 16 or -1, gives empty text.
		/// </summary>
		public int TipsIndex = 0;
		public MsgDialog()
		{
			this.InitializeComponent();
		}


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            UiHelper.MsgFormUiSkinChange(this);
            //本地化
            ResourceDictionary resource = null;
            // When no dictionary comes back for pLangusge, the merged dictionaries are left as
            // they were, and keys resolve from whatever is already available.
            resource = CfgHandle.GetResourceDictionary(CfgHandle.pLangusge);
            if (resource != null)
            {
                //清除原语言的资源
                if (this.Resources.MergedDictionaries.Count > 0)
                {
                    // Clearing first leaves exactly one language dictionary merged, so no key can
                    // resolve from a previously added language.
                    this.Resources.MergedDictionaries.Clear();
                }
                //添加现在的语言资源
                this.Resources.MergedDictionaries.Add(resource);
            }
            // SetResourceReference creates a dynamic reference, so it must run after the
            // dictionary swap, and the text follows any later change to that resource. Indices 4,
            // 5 and 6 share the same note but use three different keys.
            if (TipsIndex == 0)
            {
                //请连接摄像头
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_OpenCamFail");
            }
            else if (TipsIndex == 1)
            {
                //无法找到摄像头
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CheckDevice");
            }
            else if (TipsIndex == 2)
            {
                //拍摄失败
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_ShootFail");
            }
            else if (TipsIndex == 3)
            {
                //纸片处理失败
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_ZpFail");
            }
            else if (TipsIndex == 4)
            {
                //非法条码只能手动纠正
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardRecog");
            }
            else if (TipsIndex == 5)
            {
                //非法条码只能手动纠正
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardRecogB");
            }
            else if (TipsIndex == 6)
            {
                //非法条码只能手动纠正
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardRecogC");
            }
            else if (TipsIndex == 7)
            {
                //请设置手动裁切的区域
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_SetManualArea");
            }
            else if (TipsIndex == 8)
            {
                //文件名不能包含特殊符号(<>/\|:"*?)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_SpecialChar");
            }
            else if (TipsIndex == 9)
            {
                //请安装OCR文字识别插件
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_OcrLoadFail");
            }
            else if (TipsIndex == 10)
            {
                //请将优盘插入电脑
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_UdiskFail");
            }
            else if (TipsIndex == 11)
            {
                //PDF制作完成
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_ExportPdf");
            }
            else if (TipsIndex == 12)
            {
                //内存导出文件失败
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_ExportFail");
            }
            else if (TipsIndex == 13)
            {
                //文字识别失败
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_RecFail");
            }
            else if (TipsIndex == 14)
            {
                //请连接宽画幅拍照仪
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoAssistCam");
            }
            else if (TipsIndex == 15)
            {
                //请确认摄像头是否已连接
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_OpenAsCamFail");
            }
            else if (TipsIndex == 21)
            {
                //读卡失败
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardReadFail");
            }
            else if (TipsIndex == 22)
            {
                //将身份证放置读卡区进行读卡
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardReadTips");
            }
            else if (TipsIndex == 25)
            {
                //当前未配置使用摄像头
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoCamera");
            }
            else if (TipsIndex == 26)
            {
                //当前未选择拍摄目录
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoSelectFile");
            }
            else if (TipsIndex == 27)
            {
                //当前版本已经是最新版本
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_SoftUpdate");
            }
            else if (TipsIndex == 28)
            {
                //请输入文件名
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_InputName");
            }
            else
            {
                // Unmapped indices get a literal empty string instead of a resource reference.
                TipsMsg.Text = "";
            }
        }

        /// <summary>
        /// Only closes the window; no DialogResult is set.
        /// </summary>
        private void Bt_ok_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
