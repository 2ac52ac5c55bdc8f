using System;
using System.Windows;
using comet.Msgbox;

namespace comet
{
    /// <summary>
    /// The Pro login (opened by ProBt_Click): name and password are checked by UserManager, and
    /// the name is kept in Properties.Settings.LastUsedUsername, which the Pro modules read.
    /// </summary>
    public partial class LoginWindow : Window
    {
        public LoginWindow()
        {
            InitializeComponent();
            UserNameBox.Text = Properties.Settings.Default.LastUsedUsername;
        }

        private void LoginBt_Click(object sender, RoutedEventArgs e)
        {
            string name = UserNameBox.Text;
            if (string.IsNullOrEmpty(name) || PasswordText.Password == "")
            {
                new MsgDialog { TipsIndex = 40, Owner = this }.ShowDialog();
                return;
            }
            // The agreement must be ticked; OK on this tip ticks it.
            if (checkbox.IsChecked != true)
            {
                new MsgDialog(this) { TipsIndex = 34, Owner = this }.ShowDialog();
                return;
            }
            bool ok;
            try
            {
                ok = UserManager.CheckUser(name, PasswordText.Password);
            }
            catch (Exception)
            {
                ok = false;
            }
            if (!ok)
            {
                new MsgDialog { TipsIndex = 35, Owner = this }.ShowDialog();
                return;
            }
            Properties.Settings.Default.LastUsedUsername = name;
            Properties.Settings.Default.Save();
            DialogResult = true;
        }
    }
}
