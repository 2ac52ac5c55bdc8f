/*
 * Holds two process-wide settable values, both null until assigned.
 */
namespace comet
{
    public static class GlobalState
    {
        public static UpdateGroup CurrentMatchedGroup { get; set; } = null;
        public static string TargetVersion { get; set; } = null;
    }
}
