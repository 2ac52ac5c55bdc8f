namespace recog
{
    /// <summary>
    /// One entry of recog's image and result lists, the same as the main app's PreviewItem (which
    /// sits inside its MainWindow code and so cannot be shared).
    /// </summary>
    public class PreviewItem
    {
        public System.Windows.Media.ImageSource SourceImage { get; set; }
        public bool IsSelect { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string Order { get; set; }
    }
}
