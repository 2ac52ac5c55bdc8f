using System;

namespace JALDEFEN.Enums
{
    //书籍扫描校色模式
    public enum Book_ColorMode
    {
        OriginalColor = 0,//原色
        Gray = 1,//灰阶
        Binary = 2,//黑白
        DocOptimize = 3,//文档优化
        BackEnhance = 4//背景增强
    }
    //书籍图像裁切模式
    public enum Book_CutType
    {
        NoCut = 0,//不裁切
        AutoCut = 1,//自动裁切
        /// <summary>
        /// Book scanning stops at ManualCut; only the barcode cut types have MultiCut.
        /// </summary>
        ManualCut = 2,//手工裁切
    }
    //条码扫描校色模式
    public enum BarQr_ColorMode
    {
        OriginalColor = 0,//原色//默认
        Gray = 1,//灰阶
        Binary = 2,//黑白
        /// <summary>
        /// Unlike Book_ColorMode, this enum has no BackEnhance value, so the two enums cannot be
        /// cast into each other for value 4.
        /// </summary>
        DocOptimize = 3,//文档优化
    }
    //条码扫描图像裁切模式
    public enum BarQr_CutType
    {
        NoCut = 0,//不裁切
        AutoCut = 1,//自动裁切
        ManualCut = 2,//手工裁切
        MultiCut = 3,//多文件裁切
    }
    //条码扫描图像文件名命名（自动文件名）
    public enum BarQr_NameType
    {
        Barcode = 0,//条码默认
        Number = 1,//数字
        DateTime = 2,//日期
    }

    //扫描模式
    public enum BarQr_ScanMode
    {
        Manual = 0,//单次扫描
        AutoWise = 1,//循环扫描
    }

    //扫描图像文件格式
    public enum BarQr_Format
    {
        JPG = 0,//图单面
        PNG = 1,//png单面
        PDF = 2,//多面文件
        Excel_JPG = 3,//Excel表识别录入
        Txt_JPG = 4,//文字识别录入
    }
    
}
