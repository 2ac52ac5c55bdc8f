namespace comet.Enums
{
    /// <summary>
    /// Null = 0 means no tool is chosen and is also the default value of an unset field. The names
    /// Eclipse and Mosaic do not match their comments, which read 圆 and 画笔, so rely on the value
    /// rather than the name.
    /// </summary>
    public enum DrawEnum
    {
        /// <summary>
        /// 无
        /// </summary>
        Null,
        /// <summary>
        /// 正方形
        /// </summary>
        Square,
        /// <summary>
        /// 圆
        /// </summary>
        Eclipse,
        /// <summary>
        /// 箭头
        /// </summary>
        Arrow,
        /// <summary>
        /// 直线
        /// </summary>
        Line,
        /// <summary>
        /// 文字
        /// </summary>
        Text,
        /// <summary>
        /// 画笔
        /// </summary>
        Mosaic,
        /// <summary>
        /// 橡皮
        /// </summary>
        EraseByStroke,
        /// <summary>
        /// 矩形马赛克
        /// </summary>
        RectMosaic,
    }


}
