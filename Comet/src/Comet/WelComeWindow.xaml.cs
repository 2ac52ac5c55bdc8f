using System;
using System.Windows;
using System.Windows.Threading;

namespace comet
{
    /// <summary>
    /// Start window (the App's StartupUri). It loads the OCR side first, so the modules know
    /// from loadOcr whether to offer the OCR formats and languages, then opens the main window
    /// and closes itself.
    /// </summary>
    public partial class WelComeWindow : Window
    {
        /// <summary>
        /// True once the OCR engine has loaded. Read by the Book, Document and Invoice modules.
        /// </summary>
        public static bool loadOcr = false;

        public WelComeWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Deferred so the start window is drawn before the engine load blocks the thread.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                try
                {
                    OcrHelp.StartOcrProcessExC();
                    loadOcr = OcrHelp.loadEngine();
                }
                catch (Exception ex)
                {
                    loadOcr = false;
                    CfgHandle.WriteMessage("loadOcr: " + ex.Message);
                }
                CfgHandle.loadOcr = loadOcr;

                MainWindow mainWindow = new MainWindow();
                Application.Current.MainWindow = mainWindow;
                mainWindow.Show();
                Close();
            }));
        }
    }
}
