using System.Windows;

namespace comet.ProcessDialog
{
    /// <summary>
    /// Modal OCR progress box. The main window's message hook sets OcrProgressBar from the
    /// recognizer's progress messages and closes the box when recognition ends or fails.
    /// </summary>
    public partial class ProcessDlg : Window
    {
        public ProcessDlg()
        {
            InitializeComponent();
        }
    }
}
