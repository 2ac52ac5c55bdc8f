/*
 * Backs the mail window. On load it applies the owner MainWindow's skin through UiHelper and swaps
 * in the language resource dictionary from CfgHandle. The close button and the provider icons
 * change image on hover, and a mouse-move handler drags the window while the left button is held.
 * Clicking a provider icon opens that webmail site in the default browser and collapses the window
 * rather than closing it. EmailHelperSet stores a MailMessage and the SMTP settings in
 * EmailHelper's static fields, then builds an SmtpClient from them and sends synchronously,
 * showing any exception in a message box.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

using System;
using System.Net.Mail;
using System.Net;

namespace comet
{
    /// <summary>
    /// MailModule.xaml 的交互逻辑
    /// </summary>
    public partial class MailModule : Window
    {
        /// <summary>
        /// Default SMTP port kept as text, matching the string port that EmailHelperSet parses.
        /// </summary>
        private static string SendPort = "25";
        private static string getSelectMail;
        private static string getAddFileName;
        private static string getSenderAccountInput;
        private static string getSenderNameInput;
        private static string getSenderCodeInput;
        private static string getSenderCodeInputTextBox;
        private static string getReceiveAccountInput;
        private static string getTopicInput;
        private static string getInptContent;
        private static string SenderServe ;
        /// <summary>
        /// Public static, so every MailModule instance shares it and other classes can read it
        /// without an instance.
        /// </summary>
        public static bool InvisibleShow = false;
        public MailModule()
        {
            InitializeComponent();
        }

        //窗口打开时的初始化样式
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Owner is cast directly, so the window must be shown with a MainWindow as Owner. Any
            // other owner type throws InvalidCastException; with no owner, null is passed on to
            // UiHelper.
            MainWindow mainWindow = (MainWindow)this.Owner;
            UiHelper.MailUiSkinChange(mainWindow);

            // When no dictionary comes back for the current language, the window keeps whatever
            // merged dictionaries it already has.
            ResourceDictionary resourceDictionary = CfgHandle.GetResourceDictionary(CfgHandle.pLangusge);
            if (resourceDictionary != null)
            {
                if (this.Resources.MergedDictionaries.Count > 0)
                {
                    // Cleared first so that only the new language dictionary remains merged and
                    // keys from an earlier language cannot mix with it.
                    this.Resources.MergedDictionaries.Clear();
                }
                this.Resources.MergedDictionaries.Add(resourceDictionary); // 添加新的资源字典
            }
            UiHelper.LanguageSelectUiSkinChange(mainWindow);
        }

        //getPic:关闭按钮悬停效果
        private void closebt_MouseEnter(object sender, MouseEventArgs e)
        {
            // White and Orange share the plain hover image, and Black and DarkBlue share the _B
            // variant. Any other SkinType value leaves the image unchanged.
            if (CfgHandle.SkinType == (Int32)COMTstruct.Skin.White) this.closebt.Source = new BitmapImage(new Uri("/Images/close_i.png", UriKind.Relative));
            else if (CfgHandle.SkinType == (Int32)COMTstruct.Skin.Black) this.closebt.Source = new BitmapImage(new Uri("/Images/close_i_B.png", UriKind.Relative));
            else if (CfgHandle.SkinType == (Int32)COMTstruct.Skin.Orange) this.closebt.Source = new BitmapImage(new Uri("/Images/close_i.png", UriKind.Relative));
            else if (CfgHandle.SkinType == (Int32)COMTstruct.Skin.DarkBlue) this.closebt.Source = new BitmapImage(new Uri("/Images/close_i_B.png", UriKind.Relative));
        }

        //getPic:关闭按钮离开
        private void closebt_MouseLeave(object sender, MouseEventArgs e)
        {
            // Mirrors the hover mapping with the _n images to restore the normal look.
            if (CfgHandle.SkinType == (Int32)COMTstruct.Skin.White) this.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
            else if (CfgHandle.SkinType == (Int32)COMTstruct.Skin.Black) this.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
            else if (CfgHandle.SkinType == (Int32)COMTstruct.Skin.Orange) this.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
            else if (CfgHandle.SkinType == (Int32)COMTstruct.Skin.DarkBlue) this.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
        }

        //getPic:关闭本页面按钮按下
        private void closebt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        //退出事件
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        //拖动
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            // DragMove throws unless the left button is down, so this check keeps plain mouse
            // movement from calling it.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        #region 导入邮件
        private void QQEmail_MouseL(object sender, MouseButtonEventArgs e)
        {
            // Process.Start is given a web address, which the shell opens in the default browser.
            System.Diagnostics.Process.Start("https://mail.qq.com");
            // Collapsed hides the window but keeps it and its fields alive, so it can be shown
            // again without being recreated. Each provider click handler below follows the same
            // pattern.
            this.Visibility = Visibility.Collapsed;
        }

        private void QQEmail_MouseE(object sender, MouseEventArgs e)
        {
            // Hover swaps in the -C image and the matching leave handler restores the -B image;
            // every provider uses this pair.
            this.QQEmail.Source = new BitmapImage(new Uri("/Images/QQEmail-C.png", UriKind.Relative));
        }

        private void QQEmail_Mouseleave(object sender, MouseEventArgs e)
        {
            this.QQEmail.Source = new BitmapImage(new Uri("/Images/QQEmail-B.png", UriKind.Relative));
        }

        private void WYEmail_MouseL(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("https://mail.163.com");
            this.Visibility = Visibility.Collapsed;
        }

        private void WYEmail_MouseE(object sender, MouseEventArgs e)
        {
            this.WYEmail.Source = new BitmapImage(new Uri("/Images/WYEmail-C.png", UriKind.Relative));
        }

        private void WYEmail_Mouseleave(object sender, MouseEventArgs e)
        {
            this.WYEmail.Source = new BitmapImage(new Uri("/Images/WYEmail-B.png", UriKind.Relative));
        }

        private void SinaEmail_MouseL(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("https://mail.sina.com.cn");
            this.Visibility = Visibility.Collapsed;
        }

        private void SinaEmail_MouseE(object sender, MouseEventArgs e)
        {
            this.SinaEmail.Source = new BitmapImage(new Uri("/Images/Sina-C.png", UriKind.Relative));
        }

        private void SinaEmail_Mouseleave(object sender, MouseEventArgs e)
        {
            this.SinaEmail.Source = new BitmapImage(new Uri("/Images/Sina-B.png", UriKind.Relative));
        }

        private void AliEmail_MouseL(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.aliuyun.com.cn/");
            this.Visibility = Visibility.Collapsed;
        }

        private void AliEmail_MouseE(object sender, MouseEventArgs e)
        {
            this.AliEmail.Source = new BitmapImage(new Uri("/Images/Alimail-C.png", UriKind.Relative));
        }

        private void AliEmail_Mouseleave(object sender, MouseEventArgs e)
        {
            this.AliEmail.Source = new BitmapImage(new Uri("/Images/Alimail-B.png", UriKind.Relative));
        }

        private void SOHUEmail_MouseL(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("https://mail.sohu.com/");
            this.Visibility = Visibility.Collapsed;
        }

        private void SOHUEmail_MouseE(object sender, MouseEventArgs e)
        {
            this.SOHUEmail.Source = new BitmapImage(new Uri("/Images/SOHU-C.png", UriKind.Relative));
        }

        private void SOHUEmail_Mouseleave(object sender, MouseEventArgs e)
        {
            this.SOHUEmail.Source = new BitmapImage(new Uri("/Images/SOHU-B.png", UriKind.Relative));
        }

        private void OutlookEmail_MouseL(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("https://outlook.live.com/");
            this.Visibility = Visibility.Collapsed;
        }

        private void OutlookEmail_MouseE(object sender, MouseEventArgs e)
        {
            this.OutlookEmail.Source = new BitmapImage(new Uri("/Images/OUTLOOK-C.png", UriKind.Relative));
        }

        private void OutlookEmail_Mouseleave(object sender, MouseEventArgs e)
        {
            this.OutlookEmail.Source = new BitmapImage(new Uri("/Images/OUTLOOK-B.png", UriKind.Relative));
        }
        #endregion

        #region 邮件发送
        /// <summary>
        /// 设置发送内容
        /// </summary>
        /// <param name="server">服务</param>
        /// <param name="toMail">收件人邮箱</param>
        /// <param name="fromMail">发件人邮箱</param>
        /// <param name="subject">主题</param>
        /// <param name="emailBody">内容</param>
        /// <param name="username">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="port">端口</param>
        /// <param name="sslEnable">ssl协议</param>
        /// <param name="pwdCheckEnable">是否验证密码</param>
        private static void EmailHelperSet(string server, string toMail, string fromMail, string subject, string emailBody,
            string username,
            string password,
            string port,
            bool sslEnable,
            bool pwdCheckEnable)
        {
            // The outer try covers building the message and parsing the port. A malformed address,
            // an empty recipient or a non-numeric port throws here and is shown in a message box
            // instead of reaching the application-level handler that exits.
            try
            {
                //定义邮件，并设置发送人、收件人、标题和正文  
                EmailHelper.mailMessage = new MailMessage();
                // MailAddressCollection.Add parses comma-separated addresses, so toMail may name
                // several recipients.
                EmailHelper.mailMessage.To.Add(toMail);//收件人
                EmailHelper.mailMessage.From = new MailAddress(fromMail);//发件人
                EmailHelper.mailMessage.Subject = subject;//标题
                EmailHelper.mailMessage.Body = emailBody;//正文
                // The body is sent as UTF-8 HTML, so receiving clients render it as markup rather
                // than plain text.
                EmailHelper.mailMessage.IsBodyHtml = true;
                EmailHelper.mailMessage.BodyEncoding = System.Text.Encoding.UTF8;
                EmailHelper.mailMessage.Priority = MailPriority.Normal;
                //配置发送端
                EmailHelper.mSenderServerHost = server;//发送服务器
                EmailHelper.mSenderUsername = username;
                EmailHelper.mSenderPassword = password;
                // Convert.ToInt32 turns "25" into 25 and a null port into 0. Text such as "abc"
                // throws FormatException, which the outer catch reports.
                EmailHelper.mSenderPort = Convert.ToInt32(port);
                EmailHelper.mEnableSsl = sslEnable;
                EmailHelper.mEnablePwdAuthentication = pwdCheckEnable;//是否验证密码

                //发送邮件  
                try
                {
                    if (EmailHelper.mailMessage != null)
                    {
                        // A new SmtpClient is created for each send from the values just stored;
                        // EmailHelper's static fields hold whatever the most recent call wrote.
                        EmailHelper.smtpClient = new SmtpClient();
                        EmailHelper.smtpClient.Host = EmailHelper.mSenderServerHost;
                        EmailHelper.smtpClient.Port = EmailHelper.mSenderPort;
                        EmailHelper.smtpClient.EnableSsl = EmailHelper.mEnableSsl;// 经过ssl加密

                        // Set before Credentials because assigning UseDefaultCredentials replaces
                        // the Credentials value; reversing the order would drop the username and
                        // password.
                        EmailHelper.smtpClient.UseDefaultCredentials = false;
                        // With password authentication enabled, the credential comes from
                        // GetCredential for this host, port and the "NTLM" scheme. Otherwise it is
                        // built directly from the same username and password.
                        if (EmailHelper.mEnablePwdAuthentication)
                        {
                            NetworkCredential networkCredential = new NetworkCredential(EmailHelper.mSenderUsername, EmailHelper.mSenderPassword);
                            EmailHelper.smtpClient.Credentials = networkCredential.GetCredential(EmailHelper.smtpClient.Host, EmailHelper.smtpClient.Port, "NTLM");
                        }
                        else
                        {
                            EmailHelper.smtpClient.Credentials = new NetworkCredential(EmailHelper.mSenderUsername, EmailHelper.mSenderPassword);
                        }

                        // Network delivery sends straight to the configured host rather than
                        // writing the message to a pickup directory.
                        EmailHelper.smtpClient.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                        // Send blocks the calling UI thread until the server answers or the client
                        // times out.
                        EmailHelper.smtpClient.Send(EmailHelper.mailMessage);
                    }
                }
                catch (Exception ex1)
                {
                    // Connection, authentication and server rejection errors land here and are
                    // shown in full with the stack trace; the method then returns normally.
                    MessageBox.Show(ex1.ToString());
                }

            }
            catch (Exception ex2)
            {
                // Only errors raised before sending reach this catch, because the inner catch
                // already handles failures of the send itself.
                MessageBox.Show(ex2.ToString());
            }
        }
        #endregion
    }
}
