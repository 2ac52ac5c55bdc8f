using System;

namespace JALDEFEN.Enums
{
    /// <summary>
    /// 文档扫描 命名方式
    /// </summary>
    public enum Document_NameType
    {
        /// <summary>
        /// Number = 0, DateTime = 1, Free = 2. Adding a member anywhere but at the end shifts any
        /// value stored as a number.
        /// </summary>
        Number,
        DateTime,
        Free
    }
    
    /// <summary>
    /// 文档扫描 保存格式
    /// </summary>
    public enum Document_Format
    {
        /// <summary>
        /// JPG = 0 through WordPDF = 8, the same order as Book_Format. Code that casts between the
        /// two depends on both lists staying in step.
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
    /// 文档扫描 颜色模式
    /// </summary>
    public enum Document_ColorMode
    {
        /// <summary>
        /// 原彩色模式
        /// </summary>
        OriginalColor,
        /// <summary>
        /// 灰度模式
        /// </summary>
        Gray,
        /// <summary>
        /// 二值化模式
        /// </summary>
        Binary,
        /// <summary>
        /// 文档优化
        /// </summary>
        DocOptimize
    }
    /// <summary>
    /// 文档扫描 裁切方式
    /// </summary>
    public enum Document_CutType
    {
        /// <summary>
        /// 裁切模式 不要裁切
        /// </summary>
        NoCut,
        /// <summary>
        /// 自动裁切
        /// </summary>
        AutoCut,
        /// <summary>
        /// 手动裁切
        /// </summary>
        ManualCut,
        /// <summary>
        /// 多图裁切
        /// </summary>
        MultiCut
    }
    /// <summary>
    /// 文档扫描 扫描模式
    /// </summary>
    public enum Document_ScanMode
    {
        /// <summary>
        /// 手动扫描 多图分割
        /// </summary>
        Manual,
        /// <summary>
        /// 智能扫描 提醒放置下一页
        /// </summary>
        AutoWise
    }
    /// <summary>
    /// 文档扫描 页面类型
    /// </summary>
    public enum Document_PageType
    {
        /// <summary>
        /// 单面页
        /// </summary>
        Single,
        /// <summary>
        /// 双面页
        /// </summary>
        Multi,
        /// <summary>
        /// 二折页
        /// </summary>
        Two,
        /// <summary>
        /// 三折页
        /// </summary>
        Three,
        /// <summary>
        /// 四折页
        /// </summary>
        Four
    }
}
