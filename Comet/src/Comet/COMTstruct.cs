namespace comet
{
    /// <summary>
    /// Shared numbers the windows compare against: the skin index held in CfgHandle.SkinType and
    /// the MsgDialog tip indexes that have a name.
    /// </summary>
    public class COMTstruct
    {
        /// <summary>
        /// CfgHandle.SkinType values, set by SkinSeletcWindow's four buttons (0 to 3).
        /// </summary>
        public enum Skin
        {
            White = 0,
            Black = 1,
            Orange = 2,
            DarkBlue = 3,
        }

        /// <summary>
        /// MsgDialog.TipsIndex values; ExceptionMsg shows "SoftwareException".
        /// </summary>
        public enum Language
        {
            ExceptionMsg = 46,
        }
    }
}
