using System.Net.Mail;

namespace comet
{
    /// <summary>
    /// 邮件发送的共享状态：MailModule.EmailHelperSet 填入邮件、发送服务器和账号，再用 smtpClient 发送。
    /// Nothing calls EmailHelperSet: the mail module's buttons open webmail sites in the browser.
    /// </summary>
    public static class EmailHelper
    {
        public static MailMessage mailMessage;          //要发送的邮件
        public static SmtpClient smtpClient;            //发送用的SMTP客户端
        public static string mSenderServerHost;         //发送服务器
        public static int mSenderPort;                  //发送端口
        public static string mSenderUsername;           //发件人账号
        public static string mSenderPassword;           //发件人密码
        public static bool mEnableSsl;                  //是否经过ssl加密
        public static bool mEnablePwdAuthentication;    //是否验证密码
    }
}
