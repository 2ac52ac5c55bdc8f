/*
 * Shows a small popup window. When it loads, it takes its skin from its owner. Its close image
 * switches between a hover picture and a normal picture to match the current skin setting.
 * Clicking that image hides the window instead of closing it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace comet
{
    public partial class IdInfoWindow : Window
    {
        public IdInfoWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Owner must be set to a MainWindow before the window loads, because the cast throws
            // for any other owner type.
            MainWindow w = (MainWindow)Owner;
            UiHelper.IdInfoFormUiSkinChange(w);
        }

        private void closebt_MouseEnter(object sender, MouseEventArgs e)
        {
            // Skins 0 and 2 share the plain hover image and skins 1 and 3 share the _B image; any
            // other skin value leaves the current image in place.
            if (CfgHandle.SkinType == 0)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_i_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                // 皮肤c同样为白色
                closebt.Source = new BitmapImage(new Uri("/Images/close_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_i_B.png", UriKind.Relative));
            }
        }

        private void closebt_MouseLeave(object sender, MouseEventArgs e)
        {
            // Uses the same skin grouping as the hover handler but with the normal-state images,
            // so moving the pointer away restores that skin's look.
            if (CfgHandle.SkinType == 0)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                // 皮肤c同样为白色
                closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
            }
        }

        private void closebt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hiding keeps this window instance alive, so the same window can be shown again
            // later.
            Visibility = Visibility.Hidden;
        }
    }
}
