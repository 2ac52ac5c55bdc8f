/*
 * Restyles the video settings window reached through a MainWindow so it matches the skin number in
 * CfgHandle.SkinType. One static method picks one of four branches by that number. Each branch
 * loads two background images and a close-button image, then binds text colours, button
 * backgrounds and combo box styles to named application resources. Every branch touches the same
 * set of elements, so a new element on that window needs a line in all four branches to keep the
 * skins consistent. The method reads CfgHandle.SkinType but never sets it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
namespace comet
{
    public partial class UiHelper
    {
        /// <summary>
        /// Call this on the thread that owns WIN, because WPF elements reject access from other
        /// threads. If WIN or WIN.mSetWindow is null, the first access throws and the catch below
        /// ends the call with nothing changed. A SkinType outside 0 to 3 matches no branch, so the
        /// window keeps its current look. Calling it again with the same value reapplies the same
        /// images and keys.
        /// </summary>
        public static void VideoSetFormUiSkinChange(MainWindow WIN)
        {
            // Every step below runs inside this try. If an image cannot be loaded, a resource call
            // throws or an element is null, control jumps to the empty catch. The steps already
            // done stay applied, so the window can end up with a mix of the new and old skin.
            try
            {
                // Skin 0 uses the jpg backgrounds without a suffix, the plain close icon,
                // ModuleBtTxtDownColA for text, ModuleBgColA for button backgrounds and
                // ComboBoxStyle1.
                if (CfgHandle.SkinType == 0)//默认
                {
                    // Only this branch sends this fixed string to CfgHandle.WriteMessage, and it
                    // does so before any element is touched.
                    CfgHandle.WriteMessage("wwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwww");
                    // A separate ImageBrush is built for each target, so the form background and
                    // the title bar never share one brush object.
                    System.Windows.Media.ImageBrush brush = new System.Windows.Media.ImageBrush();
                    brush = new ImageBrush();
                    // The pack URI names an image built into the application. The old local
                    // Background is cleared and then replaced by the new brush. As a local value,
                    // that brush takes precedence over a Background that comes from a style.
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon.jpg")); WIN.mSetWindow.VideoSetFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty); WIN.mSetWindow.VideoSetFormBg.Background = brush;
                    brush = new ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title.jpg")); WIN.mSetWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty); WIN.mSetWindow.title.Background = brush;
                    // The close button image uses a relative URI rather than the pack form. Skins
                    // 0 and 2 share close_n.png, while skins 1 and 3 share close_n_B.png.
                    WIN.mSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
                    // SetResourceReference stores a lookup by key instead of a fixed brush. If the
                    // resource behind the key is replaced later, these elements follow without
                    // this method running again.
                    WIN.mSetWindow.SetWindowTitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.mSetWindow.ImgqualityGroupBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.mSetWindow.JoinCamGroupBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    // Each of the three buttons gets one background key and one text key.
                    WIN.mSetWindow.Bt_Default.SetResourceReference(Control.BackgroundProperty, "ModuleBgColA");
                    WIN.mSetWindow.Bt_Default.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.mSetWindow.Bt_More.SetResourceReference(Control.BackgroundProperty, "ModuleBgColA");
                    WIN.mSetWindow.Bt_More.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.mSetWindow.Bt_ok.SetResourceReference(Control.BackgroundProperty, "ModuleBgColA");
                    WIN.mSetWindow.Bt_ok.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");

                    // The Label_ and Lable pairs for brightness, contrast and exposure, the
                    // exposure check box, the camera check box, and the position and size labels
                    // all take the same text key as the group boxes in this skin.
                    WIN.mSetWindow.Label_Bright.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.mSetWindow.LableBright.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.mSetWindow.Label_Contrast.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.mSetWindow.LableContrast.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.mSetWindow.Label_Exp.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.mSetWindow.LableExp.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.mSetWindow.CheckBoxExp.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.mSetWindow.joinCamCheckBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.mSetWindow.Label_Position.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.mSetWindow.Label_AssistSize.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColA");

                    // Both combo boxes swap their whole Style by key. Skins 0 and 1 share
                    // ComboBoxStyle1, skin 2 uses ComboBoxStyle2 and skin 3 uses ComboBoxStyle4.
                    WIN.mSetWindow.PositionCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");

                    WIN.mSetWindow.SizeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");

                }
                else if (CfgHandle.SkinType == 1)//素雅
                {
                    // Skin 1 mirrors skin 0 element for element. It uses the _B jpg backgrounds,
                    // close_n_B.png, ModuleBtTxtUpColB for all text and ModuleBgColB for the
                    // button backgrounds.
                    System.Windows.Media.ImageBrush brush = new System.Windows.Media.ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_B.jpg")); WIN.mSetWindow.VideoSetFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty); WIN.mSetWindow.VideoSetFormBg.Background = brush;

                    brush = new ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_B.jpg")); WIN.mSetWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty); WIN.mSetWindow.title.Background = brush;
                    WIN.mSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));

                    // This skin uses the Up variant of its text key, where skin 0 used the Down
                    // variant of its own.
                    WIN.mSetWindow.SetWindowTitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.mSetWindow.ImgqualityGroupBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.mSetWindow.JoinCamGroupBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.mSetWindow.Bt_Default.SetResourceReference(Control.BackgroundProperty, "ModuleBgColB");
                    WIN.mSetWindow.Bt_Default.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.mSetWindow.Bt_More.SetResourceReference(Control.BackgroundProperty, "ModuleBgColB");
                    WIN.mSetWindow.Bt_More.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.mSetWindow.Bt_ok.SetResourceReference(Control.BackgroundProperty, "ModuleBgColB");
                    WIN.mSetWindow.Bt_ok.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.mSetWindow.Label_Bright.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.mSetWindow.LableBright.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.mSetWindow.Label_Contrast.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.mSetWindow.LableContrast.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.mSetWindow.Label_Exp.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.mSetWindow.LableExp.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.mSetWindow.CheckBoxExp.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.mSetWindow.joinCamCheckBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.mSetWindow.Label_Position.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.mSetWindow.Label_AssistSize.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColB");

                    // ComboBox.StyleProperty and Control.StyleProperty both resolve to the
                    // inherited FrameworkElement.StyleProperty. So this line acts like the one in
                    // skin 0, and only the key differs between skins.
                    WIN.mSetWindow.PositionCbBox.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle1");

                    WIN.mSetWindow.SizeCbBox.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle1");
                }
                else if (CfgHandle.SkinType == 2)//经典
                {
                    // Skin 2 loads png backgrounds with the _E suffix and the plain close icon.
                    System.Windows.Media.ImageBrush brush = new System.Windows.Media.ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_E.png")); WIN.mSetWindow.VideoSetFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty); WIN.mSetWindow.VideoSetFormBg.Background = brush;

                    brush = new ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_E.png")); WIN.mSetWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty); WIN.mSetWindow.title.Background = brush;
                    WIN.mSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));


                    // Skin 2 reuses the text key family A but pairs it with button background
                    // ModuleBgColC. With SkinType 2, Bt_ok gets ModuleBgColC behind
                    // ModuleBtTxtUpColA text. With SkinType 0, Bt_ok gets ModuleBgColA behind
                    // ModuleBtTxtDownColA text.
                    WIN.mSetWindow.SetWindowTitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.mSetWindow.ImgqualityGroupBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.mSetWindow.JoinCamGroupBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.mSetWindow.Bt_Default.SetResourceReference(Control.BackgroundProperty, "ModuleBgColC");
                    WIN.mSetWindow.Bt_Default.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.mSetWindow.Bt_More.SetResourceReference(Control.BackgroundProperty, "ModuleBgColC");
                    WIN.mSetWindow.Bt_More.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.mSetWindow.Bt_ok.SetResourceReference(Control.BackgroundProperty, "ModuleBgColC");
                    WIN.mSetWindow.Bt_ok.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.mSetWindow.Label_Bright.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.mSetWindow.LableBright.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.mSetWindow.Label_Contrast.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.mSetWindow.LableContrast.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.mSetWindow.Label_Exp.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.mSetWindow.LableExp.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.mSetWindow.CheckBoxExp.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.mSetWindow.joinCamCheckBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.mSetWindow.Label_Position.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.mSetWindow.Label_AssistSize.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    // Only this skin uses ComboBoxStyle2.
                    WIN.mSetWindow.PositionCbBox.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle2");

                    WIN.mSetWindow.SizeCbBox.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle2");
                }
                else if (CfgHandle.SkinType == 3)//素雅v
                {
                    // Skin 3 loads png backgrounds with the _D suffix and reuses the close_n_B.png
                    // icon from skin 1.
                    System.Windows.Media.ImageBrush brush = new System.Windows.Media.ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_D.png")); WIN.mSetWindow.VideoSetFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty); WIN.mSetWindow.VideoSetFormBg.Background = brush;

                    brush = new ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_D.png")); WIN.mSetWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty); WIN.mSetWindow.title.Background = brush;
                    WIN.mSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));

                    // Only the window title takes ModuleBtTxtUpColD. Every other text element in
                    // this skin uses ModuleBtTxtDownColD, so the title can differ in colour from
                    // the rest.
                    WIN.mSetWindow.SetWindowTitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.mSetWindow.ImgqualityGroupBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.mSetWindow.JoinCamGroupBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    // Button backgrounds here take ModuleBgColD. That completes one background key
                    // per skin: A, B, C and D for skins 0 to 3.
                    WIN.mSetWindow.Bt_Default.SetResourceReference(Control.BackgroundProperty, "ModuleBgColD");
                    WIN.mSetWindow.Bt_Default.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.mSetWindow.Bt_More.SetResourceReference(Control.BackgroundProperty, "ModuleBgColD");
                    WIN.mSetWindow.Bt_More.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.mSetWindow.Bt_ok.SetResourceReference(Control.BackgroundProperty, "ModuleBgColD");
                    WIN.mSetWindow.Bt_ok.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.mSetWindow.Label_Bright.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.mSetWindow.LableBright.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.mSetWindow.Label_Contrast.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.mSetWindow.LableContrast.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.mSetWindow.Label_Exp.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.mSetWindow.LableExp.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.mSetWindow.CheckBoxExp.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.mSetWindow.joinCamCheckBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.mSetWindow.Label_Position.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.mSetWindow.Label_AssistSize.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtDownColD");

                    // Only this skin uses ComboBoxStyle4, and no branch here refers to a
                    // ComboBoxStyle3.
                    WIN.mSetWindow.PositionCbBox.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle4");

                    WIN.mSetWindow.SizeCbBox.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle4");
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
}
