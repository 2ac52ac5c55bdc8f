namespace JALDEFEN.Enums
{
    /// <summary>
    /// 提示信息枚举
    /// </summary>
    public enum TipsList
    {
        /// <summary>
        /// 摄像头打开失败
        /// </summary>
        TipOpenCamFail,
        /// <summary>
        /// 智能揭发失败，请检查设备是否安装或连接
        /// </summary>
        TipCheckDevice,
        /// <summary>
        /// 拍摄失败
        /// </summary>
        TipShootFail,
        /// <summary>
        /// 纸张附页失败
        /// </summary>
        TipZpFail,
        /// <summary>
        /// 身份证识别失败
        /// </summary>
        TipCardRecog,
        /// <summary>
        /// 身份证识别失败
        /// </summary>
        TipCardRecogB,
        /// <summary>
        /// 身份证识别失败
        /// </summary>
        TipCardRecogC,
        /// <summary>
        /// 手动裁切中区域调整不能超出相机显示区域
        /// </summary>
        TipManualArea,
        /// <summary>
        /// 文件名中不能包含特殊字符
        /// </summary>
        TipSpecialChar,
        /// <summary>
        /// OCR文件加载失败
        /// </summary>
        TipOcrLoadFail,
        /// <summary>
        /// U盘未连接，请安全确认U盘正确连接
        /// </summary>
        TipUdiskFail, 
        /// <summary>
        /// PDF文件导出成功
        /// </summary>
        TipExportPdf,
        /// <summary>
        /// 导出失败
        /// </summary>
        TipExportFail,
        /// <summary>
        /// 录像失败
        /// </summary>
        TipRecFail,
        /// <summary>
        /// 未找到资料摄像头进行录像
        /// </summary>
        TipNoAssistCam,
        /// <summary>
        /// 资料摄像头打开失败
        /// </summary>
        TipOpenAsCamFail,
        /// <summary>
        /// 正在拍摄...
        /// </summary>
        TipShooting,
        /// <summary>
        /// 正在拼接...
        /// </summary>
        TipHandling,
        /// <summary>
        /// 正在处理...
        /// </summary>
        TipOcring,
        /// <summary>
        /// 请切换 U 盘 
        /// </summary>
        TipChangeUdisk,
        /// <summary>
        /// 请切换摄像头
        /// </summary>
        TipChangeCamera,
        /// <summary>
        /// 读卡失败，请先放卡！ 
        /// </summary>
        TipReadCardFail,
        /// <summary>
        /// 读证过程中请勿拿开证件
        /// </summary>
        TipReadCardTips,
        /// <summary>
        /// 导入中
        /// </summary>
        TipImportsing,
        /// <summary>
        /// PDF导出中
        /// </summary>
        TipExportingPdf,
        /// <summary>
        /// 未连接摄像头
        /// 请切换摄像头
        /// </summary>
        TipNoCamera,
        /// <summary>
        /// 打印时请选择一个文件
        /// </summary>
        TipNoSelectFile,
        /// <summary>
        /// 当前软件是最新版本
        /// </summary>
        TipSoftIsTheNew,
        /// <summary>
        /// 请输入文件名
        /// </summary>
        TipInputName
    }
}
