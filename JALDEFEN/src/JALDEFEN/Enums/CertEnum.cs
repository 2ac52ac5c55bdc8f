using System;

namespace JALDEFEN.Enums
{
    /// <summary>
    /// 证照扫描 命名方式
    /// </summary>
    public enum Cert_NameType
    {
        /// <summary>
        /// Values are implicit: Number = 0, DateTime = 1, CertNumber = 2, Free = 3. This set
        /// differs from the other modules' naming enums, so values cannot be cast across modules
        /// without checking.
        /// </summary>
        Number,
        DateTime,
        CertNumber,
        Free
    }
    
    /// <summary>
    /// 证照扫描 保存格式
    /// </summary>
    public enum Cert_Format
    {
        /// <summary>
        /// The order here is not the same as in Invoice_Format, where Excel = 2 and Excel_JPG = 3.
        /// Here Excel_JPG = 2 and Excel = 3. Converting between the two by number mixes them up, so
        /// convert by name.
        /// </summary>
        JPG,
        PNG,
        Excel_JPG,
        Excel
    }
    /// <summary>
    /// 证照扫描 颜色模式
    /// </summary>
    public enum Cert_ColorMode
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
        Binary
    }
    /// <summary>
    /// 证照扫描 裁切方式
    /// </summary>
    public enum Cert_CutType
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
    /// 证照扫描 区域类型
    /// </summary>
    public enum Cert_Region
    {
        /// <summary>
        /// 中国大陆
        /// </summary>
        China,
        /// <summary>
        /// 香港
        /// </summary>
        Hongkong,
        /// <summary>
        /// 台湾
        /// </summary>
        Taiwan
    }
    /// <summary>
    /// 证照扫描 证件类型
    /// </summary>
    public enum Cert_Type
    {
        /// <summary>
        /// 身份证
        /// </summary>
        ID,
        /// <summary>
        /// 户口本
        /// </summary>
        FamilyBook
    }
    /// <summary>
    /// 证照扫描 Excel模板类型
    /// </summary>
    public enum Cert_ExcelModel
    {
        /// <summary>
        /// 名片
        /// </summary>
        DefaultXsl,
        /// <summary>
        /// 员工信息登记表
        /// </summary>
        EmployeeXsl,
        /// <summary>
        /// 行驶证
        /// </summary>
        DriverXsl,
        /// <summary>
        /// 简历
        /// </summary>
        ResumeXsl,
        /// <summary>
        /// 营业执照
        /// </summary>
        CompanyXsl,
        /// <summary>
        /// 银行卡
        /// </summary>
        ApplyXsl,
        /// <summary>
        /// 学生证
        /// </summary>
        SchoolXsl,
        /// <summary>
        /// 书名识别
        /// </summary>
        BooksXsl,
        /// <summary>
        /// 药品名识别
        /// </summary>
        MedicineXsl
    }
}
