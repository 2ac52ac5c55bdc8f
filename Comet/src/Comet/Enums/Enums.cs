/*
 * Declares the option sets used across the program: a ModuleType list with fixed numbers, a list
 * of message keys, and separate enums per module for cropping, naming, color, scan mode, output
 * format, page layout and similar choices. Every enum except ModuleType is numbered implicitly
 * from 0 in declaration order, so inserting or reordering a member renumbers every member after
 * it. Enums that share member names are distinct types, and their numbers do not always line up,
 * so casting one to another by its integer can land on a different name. The first member of each
 * implicitly numbered enum is also its default value.
 */
using System;

namespace comet.Enums
{
    /// <summary>
    /// Values are explicit, so moving a member keeps its number, while changing a number changes
    /// which name an existing integer maps to.
    /// </summary>
    public enum ModuleType
    {
        Shoot = 0,  //拍摄
        Document = 1,  //文档
        Book = 2,   //书刊
        AiPic = 3, //AI图片
        DocumentConvert = 4,  //文档转换
        Cert = 5, //证件
        Record = 6, //录屏
        Udisk = 7, //U盘
        Barcode = 8, //条码
        OCRText = 9, //文字识别
        OCR = 10, //OCR
        Contract =11,   //合同
        Invoice =12,    //发票
    }

    /// <summary>
    /// Numbered implicitly from 0. Members that share a line still get one value each: TipZpFail is
    /// 3 and TipCardRecogC is 6. Inserting a member therefore shifts every later number.
    /// </summary>
    public enum TipsList
    {
        TipOpenCamFail,
        TipCheckDevice,
        TipShootFail,
        TipZpFail, TipCardRecog, TipCardRecogB, TipCardRecogC,
        TipManualArea,
        TipSpecialChar,
        TipHaveSpecialStr,
        TipOverFiveStr,
        TipExists,
        TipNoChinese,
        TipNoLengthSix,
        TipOcrLoadFail,
        TipUdiskFail,
        TipExportPdf,
        TipExportFail,
        TipRecFail,
        TipNoAssistCam,
        TipOpenAsCamFail,
        TipShooting,
        TipHandling,
        TipOcring,
        TipChangeUdisk,
        TipChangeCamera,
        TipReadCardFail,
        TipReadCardTips,
        TipImportsing,  //正在导入...
        TipExportingPdf, //正在导出为pdf...
        TipNoCamera, //未检测到摄像机
        TipNoSelectFile, //请选择一项文件
        TipNoCount, //请填写数量
        TipNoClient,  //请选择收件人
        TipNoAgree,  //请勾选同意隐私政策
        TipNoSucceed,  //发送失败,请重试
        TipNoSame,    //2个手机号码不能相同
        TipNo11,    //请输入11位手机号
        TipOpenFile, //打开文档失败
        TipSoftIsTheNew,     //已是最新版本
        TipInputName,   //请输入文件名称
        TipUpdate,      //设备连接异常
        TipMBSuccess,
        TipQQFail,     //打开QQ失败
        TipMailSuccess,     //打开邮箱成功
        TipInvoiceFail,     //解析发票失败
        SoftwareException,      //软件异常
        SoftwareAbnormality, //软件操作异常，请重启软件
        ScanFailure, //扫描失败:{0}
        FactorySettings, //恢复出厂设置成功
    }

    /// <summary>
    /// NoCut is 0 and so is the default; the later CutType enums keep this order and add MultiCut
    /// as 3.
    /// </summary>
    public enum Shoot_CutType
    {
        NoCut,
        AutoCut,
        ManualCut,
    }

    public enum Shoot_NameType
    {
        Number,
        DateTime,
    }

    /// <summary>
    /// Same order as Document_ColorMode, Invoice_ColorMode, Contract_ColorMode and Book_ColorMode,
    /// so BackEnhance is 4 in each of them.
    /// </summary>
    public enum Shoot_ColorMode
    {
        OriginalColor,
        Gray,
        Binary,
        DocOptimize,
        BackEnhance,
    }

    public enum Shoot_ScanMode
    {
        Manual,
        AutoWise,
    }

    public enum Shoot_Format
    {
        JPG,
        BMP,
        PNG,
        TIF,
    }

    public enum Document_CutType
    {
        NoCut,
        AutoCut,
        ManualCut,
        MultiCut,
    }

    /// <summary>
    /// Free (2) and Folder (3) follow Number (0) and DateTime (1); Folder appears in no other
    /// naming enum.
    /// </summary>
    public enum Document_NameType
    {
        Number,
        DateTime,
        Free,
        Folder,
    }

    public enum Document_ColorMode
    {
        OriginalColor,
        Gray,
        Binary,
        DocOptimize,
        BackEnhance
    }

    public enum Document_ScanMode
    {
        Manual,
        AutoWise
    }

    /// <summary>
    /// Book_Format repeats this list in the same order, from JPG 0 to WordPDF 9, so their numbers
    /// coincide; the other format enums reuse these names at different numbers.
    /// </summary>
    public enum Document_Format
    {
        JPG,
        BMP,
        PNG,
        TIF,
        PDF,
        OFD,
        Txt,
        Word,
        Excel,
        WordPDF
    }

    /// <summary>
    /// Single 0 and Multi 1 match Book_PageType; Two, Three and Four (2 to 4) exist only here, in
    /// AiPic_PageType and in OcrText_PageType.
    /// </summary>
    public enum Document_PageType
    {
        Single,
        Multi,
        Two,
        Three,
        Four
    }

    public enum Invoice_CutType
    {
        NoCut,
        AutoCut,
        ManualCut,
        MultiCut,
    }

    public enum Invoice_NameType
    {
        Number,
        DateTime,
    }

    public enum Invoice_ColorMode
    {
        OriginalColor,
        Gray,
        Binary,
        DocOptimize,
        BackEnhance,
    }

    public enum Invoice_ScanMode
    {
        Manual,
        AutoWise,
    }

    /// <summary>
    /// PNG is 1 here but 2 in Document_Format. Excel 2 comes before Excel_JPG 3, which is the
    /// reverse of Cert_Format.
    /// </summary>
    public enum Invoice_Format
    {
        JPG,
        PNG,
        Excel,
        Excel_JPG,
    }

    public enum BarQr_CutType
    {
        NoCut,
        AutoCut,
        ManualCut,
        MultiCut,
    }

    /// <summary>
    /// Barcode comes first, so Number is 1 here, while it is 0 in the other naming enums.
    /// </summary>
    public enum BarQr_NameType
    {
        Barcode,
        Number,
        DateTime,
    }

    /// <summary>
    /// Stops at DocOptimize 3 and has no BackEnhance member, unlike Shoot_ColorMode.
    /// </summary>
    public enum BarQr_ColorMode
    {
        OriginalColor,
        Gray,
        Binary,
        DocOptimize,
    }

    public enum BarQr_ScanMode
    {
        Manual,
        AutoWise
    }

    public enum BarQr_Format
    {
        JPG,
        PNG,
        PDF,
        Excel_JPG,
        Txt_JPG,
    }

    public enum AiPic_CutType
    {
        NoCut,
        AutoCut,
        ManualCut,
        MultiCut,
    }

    public enum AiPic_NameType
    {
        Number,
        DateTime,
        Free,
    }

    public enum AiPic_ColorMode
    {
        OriginalColor,
        Gray,
        Binary,
        DocOptimize,
    }

    public enum AiPic_ScanMode
    {
        Manual,
        AutoWise
    }

    public enum AiPic_Format
    {
        JPG,
        BMP,
        PNG,
        PDF,
    }

    public enum AiPic_PageType
    {
        Single,
        Multi,
        Two,
        Three,
        Four,
    }

    public enum AiPic_ImageSource
    {
        Photo,
        Upload,
    }

    /// <summary>
    /// ToString on these members returns the lowercase names, such as doc and xls, whereas
    /// OcrText_Format returns docx and xlsx.
    /// </summary>
    public enum Ocr_Format
    {
        doc,
        xls,
        txt,
        pdf,
    }

    public enum OcrText_CutType
    {
        NoCut,
        AutoCut,
        ManualCut,
        MultiCut,
    }

    public enum OcrText_NameType
    {
        Number,
        DateTime,
        Free,
    }

    public enum OcrText_Format
    {
        docx,
        xlsx,
        txt,
        pdf,
    }

    public enum OcrText_PageType
    {
        Single,
        Multi,
        Two,
        Three,
        Four,
    }

    public enum OcrText_ScanMode
    {
        Manual,
        AutoWise,
    }

    public enum OcrText_ImageSource
    {
        Photo,
        Upload,
    }

    public enum OcrText_CardType
    {
        IdCard,
        BankCard,
        BusinessLicense,
        AccountOpening,
        BusinessCard,
        GraduationCertificate,
        DegreeCertificate,
        BirthCertificate,
        PropertyCertificate,
        RealEstateCertificate,
        VIN,
        Vehicle,
        Driver,
        VehicleRegistration,
        VehicleInspection,
    }

    /// <summary>
    /// Has a single member with value 0, which is also default(OcrText_TicketType).
    /// </summary>
    public enum OcrText_TicketType
    {
        VATProfessionalInvoices,
    }

    /// <summary>
    /// Has only NoCut 0 and AutoCut 1, with no manual or multi option.
    /// </summary>
    public enum Contract_CutType
    {
        NoCut,
        AutoCut,
    }

    public enum Contract_NameType
    {
        Number,
        DateTime,
        Free,
    }

    public enum Contract_ColorMode
    {
        OriginalColor,
        Gray,
        Binary,
        DocOptimize,
        BackEnhance
    }

    public enum Contract_Format
    {
        JPG,
        BMP,
        PNG,
        TIF,
        PDF
    }

    public enum Book_CutType
    {
        NoCut,
        AutoCut,
        ManualCut,
    }

    public enum Book_NameType
    {
        Number,
        DateTime,
    }

    public enum Book_ColorMode
    {
        OriginalColor,
        Gray,
        Binary,
        DocOptimize,
        BackEnhance
    }

    public enum Book_ScanMode
    {
        Manual,
        AutoWise,
    }

    public enum Book_Format
    {
        JPG,
        BMP,
        PNG,
        TIF,
        PDF,
        OFD,
        Txt,
        Word,
        Excel,
        WordPDF
    }

    public enum Book_PageType
    {
        Single,
        Multi
    }

    /// <summary>
    /// ZpNone is 0, so an unassigned Book_ZpType field reads as ZpNone.
    /// </summary>
    public enum Book_ZpType
    {
        ZpNone,
        ZpSingle,
        ZpDouble,
    }

    public enum Cert_CutType
    {
        NoCut,
        AutoCut,
        ManualCut,
    }

    public enum Cert_NameType
    {
        Number,
        DateTime,
        CertNumber,
        Free,
    }

    /// <summary>
    /// Has only three members, from OriginalColor 0 to Binary 2, fewer than the other color enums.
    /// </summary>
    public enum Cert_ColorMode
    {
        OriginalColor,
        Gray,
        Binary
    }

    public enum Cert_Format
    {
        JPG,
        PNG,
        Excel_JPG,
        Excel
    }

    public enum Cert_Type
    {
        ID,
        FamilyBook
    }

    public enum Cert_Region
    {
        China,
        Hongkong,
        Taiwan,
    }

    public enum Cert_ExcelModel
    {
        DefaultXsl,
        EmployeeXsl,
        DriverXsl,
        ResumeXsl,
        CompanyXsl,
        ApplyXsl,
        SchoolXsl,
        BooksXsl,
        MedicineXsl,
    }

    /// <summary>
    /// Null is 0 and the default, so a DrawEnum field that is never assigned holds Null.
    /// </summary>
    public enum DrawEnum
    {
        Null,
        Square,
        Eclipse,
        Arrow,
        Line,
        Text,
        Mosaic,
        EraseByStroke,
        RectMosaic,
    }

    /// <summary>
    /// Seventeen members numbered 0 to 16, for example english 2 and Japanese 14. The names mix
    /// letter casing, and case-sensitive name parsing must match that casing exactly.
    /// </summary>
    public enum iLanguage
    {
        zh_cn,
        zh_tw,
        english,
        spain,
        german,
        portuguese,
        russian,
        french,
        turkey,
        Italian,
        Korean,
        Arabic,
        Malaysian,
        Vietnamese,
        Japanese,
        Thai,
        Ukrainian,
    }

    public enum Record_RecSrc
    {
        Screen,
        Camera,
    }

    public enum Record_RecType
    {
        MP4,
        WMV,
        AVI
    }

    public enum Record_NameType
    {
        Number,
        DateTime,
        Free
    }

    /// <summary>
    /// The numbers are positions, not rates: casting fps15 to int gives 2 and casting fps30 gives
    /// 5.
    /// </summary>
    public enum Record_RecFps
    {
        fps5,
        fps10,
        fps15,
        fps20,
        fps25,
        fps30
    }
}
