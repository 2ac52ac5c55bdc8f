using System;

namespace JALDEFEN
{
    //选框变化类型
    public enum ChangeType
    {
        Move = 0,//移动
        /// <summary>
        /// The corner values run clockwise from top-left, 1 to 4.
        /// </summary>
        ChangeLeftTop = 1,//左上角
        ChangeRightTop = 2,//右上角
        ChangeRightBottom = 3,//右下角
        ChangeLeftBottom = 4,//左下角
        Other = 5,//其他
    }

    //窗口枚举回调
    internal delegate bool WNDENUMPROC(IntPtr hWnd, uint lParam);
}
