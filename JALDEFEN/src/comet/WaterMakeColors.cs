/*
 * Declares two enums inside holder classes: run, close and preview states of a watermark process,
 * and eight selectable watermark colors numbered from 0.
 */
namespace comet
{
    class WaterMakeProcess
    {
        public enum WaterMakeProcessState
        {
            Run = 0,
            Close,
            Preview
        }
    }

    class WaterMarkColors
    {
        public enum WaterMarkColors_Select
        {
            Red = 0,
            Greed,
            Blue,
            Cyan,
            Orange,
            Yellow,
            Black,
            White,
        }
    }
}
