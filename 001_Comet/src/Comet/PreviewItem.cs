using System.ComponentModel;
using System.Windows.Media;

namespace comet
{
    /// <summary>
    /// One picture in the photo list (and in OcrHelp.ocrFileList): its file, the shown name, the
    /// thumbnail, its number in the list and whether its check box is ticked. The list's item
    /// template binds these, so a change is announced.
    /// </summary>
    public class PreviewItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string filePath;
        private string fileName;
        private string order;
        private bool isSelect;
        private ImageSource sourceImage;

        public string FilePath { get { return filePath; } set { filePath = value; Changed("FilePath"); } }
        public string FileName { get { return fileName; } set { fileName = value; Changed("FileName"); } }
        public string Order { get { return order; } set { order = value; Changed("Order"); } }
        public bool IsSelect { get { return isSelect; } set { isSelect = value; Changed("IsSelect"); } }
        public ImageSource SourceImage { get { return sourceImage; } set { sourceImage = value; Changed("SourceImage"); } }

        private void Changed(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
