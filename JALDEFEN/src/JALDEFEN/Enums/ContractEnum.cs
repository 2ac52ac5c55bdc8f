using System;

namespace JALDEFEN.Enums
{
    /// <summary>
    /// 合同仪扫描 命名方式
    /// </summary>
    public enum Contract_NameType
    {
        /// <summary>
        /// Number = 0, DateTime = 1, Free = 2. This matches Document_NameType and Record_NameType
        /// by number, but that is only because the members are listed in the same order.
        /// </summary>
        Number,
        DateTime,
        Free
    }

    /// <summary>
    /// 合同仪扫描 保存格式
    /// </summary>
    public enum Contract_Format
    {
        /// <summary>
        /// JPG = 0 through PDF = 4. The first five values line up with Document_Format and
        /// Book_Format, which go on past PDF with text and office formats.
        /// </summary>
        JPG,
        BMP,
        PNG,
        TIF,
        PDF
    }
    /// <summary>
    /// 合同仪扫描 颜色模式
    /// </summary>
    public enum Contract_ColorMode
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
    /// 合同仪扫描 裁切方式
    /// </summary>
    public enum Contract_CutType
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

}
