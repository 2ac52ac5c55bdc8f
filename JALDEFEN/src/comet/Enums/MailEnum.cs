namespace comet.Enums
{
    internal class MailEnum
    {
        /// <summary>
        /// Members are numbered from 0 in declaration order, so reordering them changes their
        /// numeric values.
        /// </summary>
        public enum Mailenum_SelectType
        {
            /// <summary>
            /// QQ邮箱
            /// </summary>
            QQEmail,
            /// <summary>
            /// 新浪邮箱
            /// </summary>
            SinaEmail,
            /// <summary>
            /// 网易邮箱
            /// </summary>
            WYEmail,
            /// <summary>
            /// 阿里邮箱
            /// </summary>
            AliyunEmail,
            /// <summary>
            /// 中国邮箱
            /// </summary>
            SOHOEmail
        }

    }
}
