/*
 * Captures one key name as a shortcut and returns it through static fields that outlive the
 * window. A key press stores the key's name and shows it in the box. The confirm button copies the
 * stored name and the box text into the two result fields, sets IsKey and closes the dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RisCaptureLib;
using comet.Msgbox;

namespace comet
{
    /// <summary>
    /// 功能快捷键
    /// </summary>
    public partial class ShortcutKey : Window
    {

        /// <summary>
        /// Static, so the last captured key survives closing the dialog, and the next instance's
        /// constructor shows it again.
        /// </summary>
        public static string input = null;
        public static string keyPressLeftValue;
        public static string keyPressRightValue;
        public static bool IsKey = false;
        public ShortcutKey()
        {
            InitializeComponent();
            if (input != null)
            {
                TextBox.Text = input;                
            }            
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            keyPressLeftValue = input;
            keyPressRightValue = TextBox.Text;           
            IsKey = true;
            // 关闭界面
            this.Close();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key;            
            input = key.ToString();
            this.TextBox.Text = input;
            // Marking the event handled stops the key from also being typed into the box, so the
            // box holds only the key name, e.g. "F5".
            e.Handled = true;
        }

        private void TexBox1_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void TexBox1_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
    }
}
