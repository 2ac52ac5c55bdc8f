using System;

namespace comet.Enums
{
    /// <summary>
    /// 发票扫描 命名方式
    /// </summary>
    public enum Invoice_NameType
    {
        /// <summary>
        /// Unlike JALDEFEN.Enums, this file declares its types in the comet.Enums namespace, so
        /// users need that namespace imported.
        /// </summary>
        Number,
        DateTime,
    }

    /// <summary>
    /// 发票扫描 保存格式
    /// </summary>
    public enum Invoice_Format
    {
        /// <summary>
        /// Excel = 2 and Excel_JPG = 3 here, the reverse of Cert_Format. Do not convert between the
        /// two by casting.
        /// </summary>
        JPG,
        PNG,
        Excel,
        Excel_JPG
    }
    /// <summary>
    /// 发票扫描 颜色模式
    /// </summary>
    public enum Invoice_ColorMode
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
        /// 彩色文档
        /// </summary>
        DocOptimize,
        /// <summary>
        /// 背景拉白
        /// </summary>
        BackEnhance
    }
    /// <summary>
    /// 发票扫描 裁切方式
    /// </summary>
    public enum Invoice_CutType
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
    /// 发票扫描 扫描模式
    /// </summary>
    public enum Invoice_ScanMode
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
}
