using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace comet
{
    /// <summary>
    /// Language picker opened from the main window's language icon. The list order is the
    /// language number CfgHandle.GetResourceDictionary takes (0 simplified Chinese ... 17 Polish).
    /// </summary>
    public partial class LanguageSelect : Window
    {
        /// <summary>
        /// False while the window fills the list, so that selection does not switch the language.
        /// </summary>
        bool isCanDo = false;

        public LanguageSelect()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MainWindow iMainWindow = (MainWindow)this.Owner;
            UiHelper.LanguageSelectUiSkinChange(iMainWindow);
            if (CfgHandle.pLangusge >= 0 && CfgHandle.pLangusge < LanguageSelectComboBox.Items.Count)
            {
                LanguageSelectComboBox.SelectedIndex = CfgHandle.pLangusge;
            }
            isCanDo = true;
        }

        private void LanguageSelectComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo || LanguageSelectComboBox.SelectedIndex < 0) return;
            CfgHandle.pLangusge = LanguageSelectComboBox.SelectedIndex;
            CfgHandle.SwitchFormLanguage((MainWindow)this.Owner);
        }

        private void LanguageSelectTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void closebt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            CfgHandle.pSelecedLanguageHaveRun = false;
        }
    }
}
