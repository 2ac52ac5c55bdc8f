/*
 * Feedback window where the user picks a category, types a message and a contact, and submits them
 * as appends to text objects in an OSS bucket through the Aliyun OSS SDK. Loaded applies the skin
 * and language resources and sets CfgHandle.pMessageBoardHaveRun, which both close paths clear.
 * Button_Click builds the labelled message and writes it to a local file; SendMessageBoardWord
 * then appends a timestamp, uploads the file and deletes it. Oss_AppendUploadUserinfo uploads a
 * second line with the send time, a device id read from an INI file and a city string fetched over
 * HTTP. On success the window closes and a modal tip dialog is shown.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.IO;
using Aliyun.OSS;
using comet.Msgbox;
using System.Runtime.InteropServices;

namespace comet
{
    /// <summary>
    /// MessageBoardModule.xaml 的交互逻辑
    /// </summary>
    public partial class MessageBoardModule : Window
    {
        /// <summary>
        /// Win32 INI reader, used for the VidPid key in the [SET] section of comet.ini; it returns
        /// the number of characters copied, which is 0 when the key is missing and the default is
        /// empty.
        /// </summary>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedString, int nSize, string lpFileName);

        /// <summary>
        /// Client used by SendMessageBoardWord; Oss_AppendUploadUserinfo creates its own client
        /// with the same constructor arguments.
        /// </summary>
        OssClient client = new OssClient("oss-cn-guangzhou.aliyuncs.com", "<your-access-key-id>", "<your-access-key-secret>");
        private readonly string bucketName = "<your-bucket-name>";
       
        public MessageBoardModule()
        {
            InitializeComponent();

        }

        #region -- UserControl_Loaded 加载
        /// <summary>
        /// UserControl_Loaded 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Requires Owner to be set to the main window before the window is shown, since the
            // skin helpers receive it.
            MainWindow mainWindow = (MainWindow)this.Owner;

            UiHelper.MessageBoardUiSkinChange(mainWindow);

            CfgHandle.pMessageBoardHaveRun = true;

            CfgHandle.MessageBoardParmObj.SelectType = MessageBoardModeCbBox.SelectedIndex;
            // Button_Click reads the combo box index again on submit, so the value stored here
            // only matters until then.
            CfgHandle.MessageBoardParmObj.SelectType = 0;
            ResourceDictionary lange = null;
            lange = CfgHandle.GetResourceDictionary(CfgHandle.pLangusge);

            // The language dictionary replaces all merged dictionaries, so only the current
            // language's strings apply; when none is returned the existing resources stay.
            if (lange != null)
            {
                if (this.Resources.MergedDictionaries.Count > 0)
                {
                    this.Resources.MergedDictionaries.Clear();
                }
                this.Resources.MergedDictionaries.Add(lange);
            }

            UiHelper.LanguageSelectUiSkinChange(mainWindow);
        }

        #endregion

        #region -- Grid_MouseMove,拖动窗体
        /// <summary>
        /// Grid_MouseMove,拖动窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            // DragMove throws unless the left mouse button is down, hence the check on every move.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        #endregion
        private void closebt_MouseEnter(object sender, MouseEventArgs e)
        {
            #region 鼠标进入图片变换
            // Skin types 0 and 2 use the plain hover image and 1 and 3 the _B one; any other value
            // leaves the image unchanged. MouseLeave uses the same mapping with the _n images.
            if (CfgHandle.SkinType == 0)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_i_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_i_B.png", UriKind.Relative));
            }
            #endregion
        }

        private void closebt_MouseLeave(object sender, MouseEventArgs e)
        {
            #region 鼠标离开变换
            if (CfgHandle.SkinType == 0)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
            }
            #endregion
        }

        private void closebt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // GetWindow(this) returns this window itself; closing it also raises
                // Window_Closing, which clears the same flag.
                MessageBoardModule.GetWindow(this).Close();
                CfgHandle.pMessageBoardHaveRun = false;
            }
        }

        #region -- Button_Click  单击
        /// <summary>
        /// Button_Click  提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
           

            string SendWord = "";
            // The category index picks a label and the result is label, message, a dash and the
            // contact: index 7 with message "blurry" and contact "123" gives "OCR：blurry-123". An
            // index outside 0 to 9 leaves SendWord empty, and that empty text is still written and
            // uploaded.
            CfgHandle.MessageBoardParmObj.SelectType = MessageBoardModeCbBox.SelectedIndex;
            
            if (CfgHandle.MessageBoardParmObj.SelectType == 0)
            {
                SendWord = "文档：" + InputWordBt.Text.ToString() + "-" + UserContact.Text ;   
            }
            if (CfgHandle.MessageBoardParmObj.SelectType == 1)
            {
                SendWord = "书籍：" + InputWordBt.Text.ToString() + "-" + UserContact.Text ;
            }
            if (CfgHandle.MessageBoardParmObj.SelectType == 2)
            {
                SendWord = "身份证：" + InputWordBt.Text.ToString() + "-" + UserContact.Text ;
            }
            if (CfgHandle.MessageBoardParmObj.SelectType == 3)
            {
                SendWord = "录像：" + InputWordBt.Text.ToString() + "-" + UserContact.Text ;
            }
            if (CfgHandle.MessageBoardParmObj.SelectType == 4)
            {
                SendWord = "拍照：" + InputWordBt.Text.ToString() + "-" + UserContact.Text ;
            }
            if (CfgHandle.MessageBoardParmObj.SelectType == 5)
            {
                SendWord = "二维码/条形码：" + InputWordBt.Text.ToString() + "-" + UserContact.Text ;
            }
            if (CfgHandle.MessageBoardParmObj.SelectType == 6)
            {
                SendWord = "发票模式：" + InputWordBt.Text.ToString() + "-" + UserContact.Text ;
            }
            if (CfgHandle.MessageBoardParmObj.SelectType == 7)
            {
                SendWord = "OCR：" + InputWordBt.Text.ToString() + "-" + UserContact.Text ;
            }
            if (CfgHandle.MessageBoardParmObj.SelectType == 8)
            {
                SendWord = "合同管理：" + InputWordBt.Text.ToString() + "-" + UserContact.Text ;
            }
            if (CfgHandle.MessageBoardParmObj.SelectType == 9)
            {
                SendWord = "其他：" + InputWordBt.Text.ToString()  + "-" + UserContact.Text ;
            }

            // The Personal folder path gets ".txt" appended with no separator, so the file sits in
            // that folder's parent and is named after it.
            string MessageBoardPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + ".txt";


            //添加留言

            System.IO.File.WriteAllText(MessageBoardPath, SendWord);
            try
            {
                // The message upload goes first, then the device and city record. The record
                // method catches its own errors; a failed message upload is passed up.
                SendMessageBoardWord(MessageBoardPath);
                //上传用户信息
                Oss_AppendUploadUserinfo();
            }
            catch
            {
                // Reached only when SendMessageBoardWord threw, because the user info step catches
                // its own errors. The retry reopens the same local file, appends another timestamp
                // and uploads again; if that fails too, the error is shown and the window stays
                // open.
                try
                {
                    SendMessageBoardWord(MessageBoardPath);
                    Oss_AppendUploadUserinfo();
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message);
                    return;
                }
            }

            MessageBoardModule.GetWindow(this).Close();
            


            // The dialog has no owner and is shown modally after this window has closed.
            MsgDialog msgDialog = new MsgDialog(null);
            msgDialog.TipsIndex = 42;
            msgDialog.Focus();
            msgDialog.ShowDialog();

            #endregion
        }

        #region -- SendMessageBoardWord 发送文件
        /// <summary>
        /// SendMessageBoardWord 发送文件
        /// </summary>
        /// <param name="sendmessageboardword">发送文件</param>
        private void SendMessageBoardWord(string sendmessageboardword)
        {
            

            //写入文本
            try
            {
                // Opens the file written by Button_Click and seeks to its end; WriteAllText adds
                // no newline, so the timestamp follows the message text directly on the same line.
                using (FileStream fs = new FileStream(sendmessageboardword, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        //开始写入
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        sw.WriteLine("{0}", DateTime.Now);
                        // 清空缓冲区
                        sw.Flush();
                        // 关闭流
                        sw.Close();
                    }
                }
                //上传oss
                {

                    // yourObjectName表示上传文件到OSS时需要指定包含文件后缀在内的完整路径，例如abc/efg/123.jpg。
                    var objectlogs = "GpyMessageBoardFile/MessageBoardWord.txt";
                    // An append must start at the object's current length, which the metadata call
                    // supplies. If that call fails for any reason, such as the object not existing
                    // yet, the catch appends at position 0, which creates the object; errors from
                    // that second append propagate.
                    try
                    {
                        // 直接追加 yourLocalFilename需要追加上传的本地文件路径，例如D:\\localpath\\examplefile.txt。
                        var object_meta = client.GetObjectMetadata(bucketName, objectlogs);
                        long llen = object_meta.ContentLength;

                        var request = new AppendObjectRequest(bucketName, objectlogs);
                        using (var fs2 = File.Open(sendmessageboardword, FileMode.Open))
                        {
                            request.Content = fs2;
                            request.Position = llen;//写入的位置
                            var result = client.AppendObject(request);
                        }
                    }
                    catch (Exception)
                    {
                        long llen = 0;
                        var request = new AppendObjectRequest(bucketName, objectlogs);
                        using (var fs2 = File.Open(sendmessageboardword, FileMode.Open))
                        {
                            request.Content = fs2;
                            request.Position = llen;
                            var result = client.AppendObject(request);
                        }
                    }

                    // The local file is deleted only after an upload succeeded, so after a failure
                    // it is still there for the retry in Button_Click.
                    if (File.Exists(sendmessageboardword))
                    {
                        File.Delete(sendmessageboardword);
                    }


                }
            }
            catch
            {
                // Rethrows with the original stack so Button_Click can retry and finally show the
                // message.
                throw;
            }


        }

        #endregion
        #region -- GetUserCityInfo private static string GetUserCityInfo()
        /// <summary>
        /// Requests the lookup response with an 8 second timeout and cuts out the text after the
        /// last colon and before the last double quote. Any error, including a response whose
        /// indices don't fit Substring, returns an empty string.
        /// </summary>
        private static string GetUserCityInfo()
        {
            var info = "";
            try
            {
                const string v = "http://pv.sohu.com/cityjson?ie=utf-8";

                var request = System.Net.WebRequest.Create(v);
                request.Timeout = 8000;
                var response = request.GetResponse();


                using (var streamReceive = response.GetResponseStream())
                {
                    if (streamReceive != null)
                    {
                        var encoding = Encoding.GetEncoding("utf-8");
                        var streamReader = new StreamReader(streamReceive, encoding);
                        var retString = streamReader.ReadToEnd();
                        // For the response {"k": "Town"} the last ':' is at 4 and the last '"' at
                        // 11, so Substring starts at 7 with length 11 - 4 - 3 = 4, giving "Town".
                        var num_1 = retString.LastIndexOf(":");
                        var num_2 = retString.LastIndexOf("\"");
                        info = retString.Substring(num_1 + 3, num_2 - num_1 - 3);

                        streamReceive.Close();
                        streamReader.Close();
                    }
                }
            }
            catch (Exception e)
            {
                return info;
            }
            return info;
        }
        #endregion
        #region -- 留言上传 Oss_AppendUploadUserinfo 发送文件
        /// <summary>
        /// Builds one "Send time:…,device id:…,city:…" line and appends it to a second bucket
        /// object. Every error is swallowed, so the submit goes on even when this upload fails.
        /// </summary>
        private void Oss_AppendUploadUserinfo()
        {
            try
            {
                //上传用户信息
                {
                
                    DateTime dtSendTime = DateTime.Now;
                    // In a custom format "/" is replaced by the current culture's date separator,
                    // so the text can differ between machines.
                    string strSendTime = dtSendTime.ToString("yyyy/MM/dd/HH:mm");

                    string vidpidstr = "";

                    // The device id is the VidPid value under [SET] in comet.ini in the Personal
                    // folder; a missing file or key leaves it empty.
                    string inipath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\comet.ini";

                    if (File.Exists(inipath))
                    {
                        StringBuilder temp = new StringBuilder(256);
                        int i = GetPrivateProfileString("SET", "VidPid", "", temp, 256, inipath);
                        if (i != 0)
                        {
                            vidpidstr = temp.ToString();
                        }
                    }

                    String strSendString = "Send time:" + strSendTime + ",device id:" + vidpidstr + ",city:" + GetUserCityInfo();


                    // The old file is deleted first, ignoring failures; otherwise the seek to the
                    // end below would append this line after earlier content.
                    var strupinfo = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\upinfo.txt";
                    try
                    {
                        File.Delete(strupinfo);
                    }
                    catch (Exception)
                    {
                       
                    }
                    using (FileStream fs = new FileStream(strupinfo, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        using (StreamWriter sw = new StreamWriter(fs))
                        {
                            //开始写入
                            sw.BaseStream.Seek(0, SeekOrigin.End);
                            // The format has only {0}, so the extra DateTime argument is not
                            // written and the line holds just strSendString.
                            sw.WriteLine("{0}", strSendString,DateTime.Now);
                            // 清空缓冲区
                            sw.Flush();
                            // 关闭流
                            sw.Close();
                        }
                    }
                    var strupinfolog = "GpyMessageBoardFile/SendMessageBoardInfo.txt";
                    OssClient ossclientinfo = new OssClient("oss-cn-guangzhou.aliyuncs.com", "<your-access-key-id>", "<your-access-key-secret>");
                    // Same append-at-current-length pattern as SendMessageBoardWord, with a
                    // fallback to position 0 when the metadata call fails.
                    try
                    {
                        // 直接追加 yourLocalFilename需要追加上传的本地文件路径，例如D:\\localpath\\examplefile.txt。
                        var object_meta = ossclientinfo.GetObjectMetadata(bucketName, strupinfolog);
                        long llen = object_meta.ContentLength;

                        var request = new AppendObjectRequest(bucketName, strupinfolog);
                        using (var fs2 = File.Open(strupinfo, FileMode.Open))
                        {
                            request.Content = fs2;
                            request.Position = llen;//写入的位置
                            var result = ossclientinfo.AppendObject(request);
                        }
                    }
                    catch (Exception)
                    {
                        long llen = 0;
                        // 直接追加 yourLocalFilename需要追加上传的本地文件路径，例如D:\\localpath\\examplefile.txt。
                        
                        var request = new AppendObjectRequest(bucketName, strupinfolog);
                        using (var fs2 = File.Open(strupinfo, FileMode.Open))
                        {
                            request.Content = fs2;
                            request.Position = llen;
                            var result = ossclientinfo.AppendObject(request);
                        }
                    }

                    // Removed only after a successful upload; otherwise the next call deletes it
                    // before writing.
                    if (File.Exists(strupinfo))
                    {
                        File.Delete(strupinfo);
                    }

                }
            }
            catch (Exception)
            {
           
            }
        }
        #endregion
        #region -- MouseLD_UserContact 联系方式输入框鼠标按下，隐藏提示文字
        /// <summary>
        /// MouseLD_UserContact 联系方式输入框鼠标按下，隐藏提示文字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MouseLD_UserContact(object sender, MouseButtonEventArgs e)
        {
            // The hint is hidden whenever Text is non-null, which includes an empty string.
            var contactText = UserContact.Text;
            if (contactText != null)
            {
                UserTip.Visibility = Visibility.Hidden;
            }
            else
            {
                UserTip.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region -- MouseLD_UserTip(object sender, MouseButtonEventArgs e) 触发了鼠标按下事件

        /// <summary>
        /// MouseLD_UserTip(object sender, MouseButtonEventArgs e)触发了鼠标按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MouseLD_UserTip(object sender, MouseButtonEventArgs e)
        {
            // Clicking the hint overlay hides it and shows the contact box beneath.
            UserTip.Visibility = Visibility.Hidden;
            UserContact.Visibility = Visibility.Visible;
        }
        #endregion
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        #region -- Button_Click_2 清空 Button_Click_2(object sender, RoutedEventArgs e)
        /// <summary>
        /// Button_Click_2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // Clears both the message box and the contact box.
            var inputText = InputWordBt.Text;
            if (inputText != null)
            {
                UserContact.Text = null;
                inputText = "";
                InputWordBt.Clear();

            }
        }
        #endregion

        #region -- 没有 Window_Closing(object sender, CancelEventArgs e)
        /// <summary>
        /// Window_Closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every close path, including ones that bypass the custom close button, so the
            // open flag is always cleared.
            CfgHandle.pMessageBoardHaveRun = false;
           
        }
        #endregion
    }
}
