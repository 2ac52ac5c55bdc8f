using System;

namespace JALDEFEN.Enums
{
    /// <summary>
    /// 录像 命名方式
    /// </summary>
    public enum Record_NameType
    {
        /// <summary>
        /// Free = 2 has a trailing comma. New members should still be appended after it so earlier
        /// values stay the same.
        /// </summary>
        Number,
        DateTime,
        Free,
    }

    /// <summary>
    /// 录像 保存格式
    /// </summary>
    public enum Record_RecType
    {
        /// <summary>
        /// MP4 = 0 is the default value of an unset field.
        /// </summary>
        MP4,
        WMV,
        AVI
    }

    /// <summary>
    /// 录像 帧率
    /// </summary>
    public enum Record_RecFps
    {
        /// <summary>
        /// Each value is the enum index (fps5 = 0 … fps30 = 5), not the frame rate. The rate is 5 ×
        /// (value + 1), so fps20 = 3 gives 20.
        /// </summary>
        fps5,
        fps10,
        fps15,
        fps20,
        fps25,
        fps30
    }

    /// <summary>
    /// 录像 录制来源
    /// </summary>
    public enum Record_RecSrc
    {
        /// <summary>
        /// 屏幕
        /// </summary>
        Screen,
        /// <summary>
        /// 摄像头
        /// </summary>
        Camera
    }
}
