/*
 * Holds small shared types: two enums and a bool-returning callback delegate taking a window
 * handle and a uint.
 */
using System;

namespace comet
{
    public enum ChangeType
    {
        Move, ChangeLeftTop, ChangeRightTop, ChangeRightBottom, ChangeLeftBottom, Other
    }
    internal delegate bool WNDENUMPROC(IntPtr hWnd, uint lParam);
    /// <summary>
    /// Nine positions in row order: value / 3 is the row and value % 3 is the column, so
    /// CenterRight (5) is row 1, column 2.
    /// </summary>
    public enum WatermarkPosition
    {
        TopLeftCorner,
        TopCenter,
        TopRightCorner,
        CenterLeft,
        Center,
        CenterRight,
        BottomLeftCorner,
        BottomCenter,
        BottomRightCorner
    }
}
