namespace recog
{
    using FREngine;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Output formats the tool offers; the order decides each member's integer value, so keep it
    /// stable if values are stored or compared.
    /// </summary>
    public enum Ocr_Format
	{
		doc,	//doc文档
		xls,	//xls
		txt,	//txt文本
        pdf		//pdf
	}

    /// <summary>
    /// 枚举窗口回调
    /// </summary>
    /// <param name="hWnd">窗口句柄</param>
    /// <param name="lParam">附加数据</param>
    internal delegate bool WNDENUMPROC(IntPtr hWnd, uint lParam);

    #region OCR语言种类
    /// <summary>
    /// OCR语言种类
    /// </summary>
    public enum iLanguage
    {
        /// <summary>
        /// 简体中文
        /// </summary>
        zh_cn,
        /// <summary>
        /// 繁体中文
        /// </summary>
        zh_tw,
        /// <summary>
        /// 英文
        /// </summary>
        english,
        /// <summary>
        /// 西班牙文
        /// </summary>
        spain,
        /// <summary>
        /// 德文
        /// </summary>
        german,
        /// <summary>
        /// 葡萄牙文
        /// </summary>
        portuguese,
        /// <summary>
        /// 俄文
        /// </summary>
        russian,
        /// <summary>
        /// 法文
        /// </summary>
        french,
        /// <summary>
        /// 土耳其文
        /// </summary>
        turkey,
        /// <summary>
        /// 意大利文
        /// </summary>
        Italian,
        /// <summary>
        /// 朝鲜语
        /// </summary>
        Korean,
        /// <summary>
        /// 阿拉伯文
        /// </summary>
        Arabic,
        /// <summary>
        /// 马来文
        /// </summary>
        Malaysian,
        /// <summary>
        /// 越南文
        /// </summary>
        Vietnamese,
        /// <summary>
        /// 日文
        /// </summary>
        Japanese,
        /// <summary>
        /// 泰文
        /// </summary>
        Thai,
        /// <summary>
        /// 乌克兰文
        /// </summary>
        Ukrainian
    }
    #endregion
}
