using System;

namespace JALDEFEN.Enums
{
    /// <summary>
    /// 拍摄意见 命名方式
    /// </summary>
    public enum Shoot_NameType
    {
        /// <summary>
        /// Number = 0, DateTime = 1. There is no Free option in this module.
        /// </summary>
        Number,
        DateTime,
    }

    /// <summary>
    /// 拍摄意见 保存格式
    /// </summary>
    public enum Shoot_Format
    {
        /// <summary>
        /// Image formats only, JPG = 0 to TIF = 3. The first four values match Document_Format.
        /// </summary>
        JPG,
        BMP,
        PNG,
        TIF
    }
    /// <summary>
    /// 拍摄意见 颜色模式
    /// </summary>
    public enum Shoot_ColorMode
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
    }
    /// <summary>
    /// 拍摄意见 裁切方式
    /// </summary>
    public enum Shoot_CutType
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
    }

    /// <summary>
    /// 拍摄意见 扫描模式
    /// </summary>
    public enum Shoot_ScanMode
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
