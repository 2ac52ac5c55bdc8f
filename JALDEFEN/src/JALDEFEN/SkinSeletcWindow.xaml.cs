/*
 * Runs a small skin picker window owned by the main window: it shows itself while the pointer is
 * over its form area and hides when the pointer leaves. Each of the four skin buttons stores a
 * skin index from 0 to 3 in CfgHandle.SkinType. It then runs the same refresh sequence against the
 * owning MainWindow: the main UI skin, the function icons for the current module type, and then
 * each secondary window that needs it. The window's Owner must be the MainWindow before any button
 * is clicked, because every handler casts Owner to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace comet
{
    public partial class SkinSeletcWindow : Window
    {
        public SkinSeletcWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Together with FormArea_MouseLeave, this keeps the picker visible only while the pointer
        /// is over the form area.
        /// </summary>
        private void FormArea_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Show();
        }

        private void FormArea_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Hide();
        }

        private void btskin1_Click(object sender, RoutedEventArgs e)
        {
            // Skin index 0, while the other buttons use 1, 2 and 3; it is stored before any of the
            // refresh calls below run.
            CfgHandle.SkinType = 0;
            // Throws InvalidCastException if Owner is some other window type.
            MainWindow MW = (MainWindow)this.Owner;
            UiHelper.MainUiSkinChange(MW);
            UiHelper.UpdateFunImgIcon(MW, CfgHandle.iModuleType);
            Hide();
            // Secondary windows are re-skinned only if their HaveRun flag is set, so windows that
            // were never opened are left alone; the ID info window is checked by its Visibility
            // instead.
            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                UiHelper.VideoSetFormUiSkinChange(MW);
            }
            if(CfgHandle.pOtherSetWindowHaveRun)
            {
                UiHelper.OtherSetFormUiSkinChange(MW);
            }
            if (CfgHandle.pAddSealWindowHaveRun)
            {
                UiHelper.AddSealFormUiSkinChange(MW);
            }

            if (MW.iIdInfoWindow.Visibility == Visibility.Visible )
            {
                UiHelper.IdInfoFormUiSkinChange(MW);
            }

        }

        private void btskin2_Click(object sender, RoutedEventArgs e)
        {
            // Same sequence as btskin1_Click, with skin index 1.
            CfgHandle.SkinType = 1;
            MainWindow MW = (MainWindow)this.Owner;
            UiHelper.MainUiSkinChange(MW);
            UiHelper.UpdateFunImgIcon(MW, CfgHandle.iModuleType);
            Hide();
          
            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                UiHelper.VideoSetFormUiSkinChange(MW);
            }
            if (CfgHandle.pOtherSetWindowHaveRun)
            {
                UiHelper.OtherSetFormUiSkinChange(MW);
            }
            if (CfgHandle.pAddSealWindowHaveRun)
            {
                UiHelper.AddSealFormUiSkinChange(MW);
            }
            if (MW.iIdInfoWindow.Visibility == Visibility.Visible)
            {
                UiHelper.IdInfoFormUiSkinChange(MW);
            }

        }

        private void btskin3_Click(object sender, RoutedEventArgs e)
        {
            // Same sequence as btskin1_Click, with skin index 2.
            CfgHandle.SkinType = 2;
            MainWindow MW = (MainWindow)this.Owner;
            UiHelper.MainUiSkinChange(MW);
            UiHelper.UpdateFunImgIcon(MW, CfgHandle.iModuleType);
            Hide();

            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                UiHelper.VideoSetFormUiSkinChange(MW);
            }
            if (CfgHandle.pOtherSetWindowHaveRun)
            {
                UiHelper.OtherSetFormUiSkinChange(MW);
            }
            if (CfgHandle.pAddSealWindowHaveRun)
            {
                UiHelper.AddSealFormUiSkinChange(MW);
            }
            if (MW.iIdInfoWindow.Visibility == Visibility.Visible)
            {
                UiHelper.IdInfoFormUiSkinChange(MW);
            }
        }

        private void btskin4_Click(object sender, RoutedEventArgs e)
        {
            // Same sequence as btskin1_Click, with skin index 3.
            CfgHandle.SkinType = 3;
            MainWindow MW = (MainWindow)this.Owner;
            UiHelper.MainUiSkinChange(MW);
            UiHelper.UpdateFunImgIcon(MW, CfgHandle.iModuleType);
            Hide();
            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                UiHelper.VideoSetFormUiSkinChange(MW);
            }
            if (CfgHandle.pOtherSetWindowHaveRun)
            {
                UiHelper.OtherSetFormUiSkinChange(MW);
            }
            if (CfgHandle.pAddSealWindowHaveRun)
            {
                UiHelper.AddSealFormUiSkinChange(MW);
            }
            if (MW.iIdInfoWindow.Visibility == Visibility.Visible)
            {
                UiHelper.IdInfoFormUiSkinChange(MW);
            }
        }
    }
}
