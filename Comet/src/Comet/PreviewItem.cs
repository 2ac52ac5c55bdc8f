namespace comet
{
    /// <summary>
    /// One thumbnail entry in the file lists. FilePath locates the file on disk, while FileName is
    /// kept separately for display.
    /// </summary>
    public class PreviewItem
    {
        public System.Windows.Media.ImageSource SourceImage { get; set; }
        /// <summary>
        /// Selection state is stored on each item, so select-all and delete work from this flag
        /// rather than from the list box selection alone.
        /// </summary>
        public bool IsSelect { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        /// <summary>
        /// Order is a string, so sorting on it compares text: "10" sorts before "2" unless the
        /// values are padded or parsed.
        /// </summary>
        public string Order { get; set; }
    }
}
