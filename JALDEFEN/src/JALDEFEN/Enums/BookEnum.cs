using System;

namespace JALDEFEN.Enums
{
    /// <summary>
    /// 书本扫描 命名方式
    /// </summary>
    public enum Book_NameType
    {
        /// <summary>
        /// Members take implicit values from 0 (Number = 0, DateTime = 1). If the value is stored
        /// or bound by index, reordering or inserting members changes what saved settings mean.
        /// </summary>
        Number,
        DateTime,
    }
    /// <summary>
    /// 书本扫描 保存格式
    /// </summary>
    public enum Book_Format
    {
        /// <summary>
        /// Values run JPG = 0 to WordPDF = 8. The first four are image formats, PDF is 4, and Txt,
        /// Word, Excel and WordPDF follow. Append new formats at the end so existing stored numbers
        /// keep their meaning.
        /// </summary>
        JPG,
        BMP,
        PNG,
        TIF,
        PDF,
        Txt,
        Word,
        Excel,
        WordPDF
    }
    /// <summary>
    /// 书本扫描 附页模式
    /// </summary>
    public enum Book_ZpType
    {
        /// <summary>
        /// ZpNone = 0 is the default value of an unset field of this type.
        /// </summary>
        ZpNone,
        ZpSingle,
        ZpDouble
    }
    /// <summary>
    /// 书本扫描 裁切方式
    /// </summary>
    public enum Book_CutType
    {
        /// <summary>
        /// 裁切模式 不要裁切
        /// </summary>
        NoCut,
        /// <summary>
        /// 自动裁切
        /// </summary>
        AutoCut,
    }
    /// <summary>
    /// 书本扫描 扫描模式
    /// </summary>
    public enum Book_ScanMode
    {
        /// <summary>
        /// 手动扫描
        /// </summary>
        Manual,
        /// <summary>
        /// 智能扫描
        /// </summary>
        AutoWise
    }
    /// <summary>
    /// 书本扫描 页面类型
    /// </summary>
    public enum Book_PageType
    {
        /// <summary>
        /// 单面页
        /// </summary>
        Single,
        /// <summary>
        /// 双面页
        /// </summary>
        Multi,
    }
}
