/*
 * Restyles the video settings window reached through the main window's tool control so that it
 * matches the skin number held in CfgHandle.SkinType. Four skin values are recognized, 0 through
 * 3. For each one, the code loads a form background image and a title-bar image from application
 * resources into new ImageBrush objects and swaps the close button's picture. It then points the
 * foreground, background and combo-box style properties of the window's labels, group boxes,
 * buttons and check boxes at resource keys for that skin. Because these are resource references
 * rather than copied values, the colors come from whatever the keys resolve to when WPF looks them
 * up. The call must run on the thread that owns the window's controls, after the settings window
 * object exists.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using JALDEFEN;
namespace JALDEFEN
{
    public partial class UiHelper
    {
        /// <summary>
        /// Every statement walks WIN.tool_ctl.mSetWindow, so WIN and both members in that chain
        /// must be non-null. If any of them is null, the first access throws, the catch below
        /// absorbs it, and no control is changed. The method returns nothing and reports no
        /// outcome, so a caller cannot tell whether the skin was applied.
        /// </summary>
        public static void VideoSetFormUiSkinChange(MainWindow WIN)
        {
            // All four branches sit inside this single try. An exception part-way through, such as
            // a missing image resource while a BitmapImage is built or an access from a thread
            // that does not own the controls, ends the method at that point. Assignments already
            // made stay applied, the rest are skipped, and the caller gets no sign of it.
            try
            {

                // The branches test exact values. A SkinType outside 0 to 3, such as 4 or -1,
                // matches none of them, and the window keeps whatever styling it already had.
                if (CfgHandle.SkinType == 0)
                {
                    //皮肤1
                    System.Windows.Media.ImageBrush backgroundBrush = new System.Windows.Media.ImageBrush();
                    backgroundBrush = new System.Windows.Media.ImageBrush();
                    // The image comes from an absolute pack URI into the application's own
                    // resources, so Images/bg_icon.jpg must be built into the assembly for this
                    // load to succeed.
                    backgroundBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon.jpg"));
                    // Clearing first removes any local Background value on the panel, including a
                    // binding set directly on it, before the new brush is stored as its local
                    // value.
                    WIN.tool_ctl.mSetWindow.VideoSetFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.tool_ctl.mSetWindow.VideoSetFormBg.Background = backgroundBrush;

                    // A second brush is created instead of changing the first, because the first
                    // is now the form's background and giving it a new ImageSource would also
                    // change the form.
                    backgroundBrush = new System.Windows.Media.ImageBrush();
                    backgroundBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title.jpg"));
                    // The title bar gets its own brush and is cleared in the same way as the form
                    // background before the assignment.
                    WIN.tool_ctl.mSetWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.tool_ctl.mSetWindow.title.Background = backgroundBrush;
                    // The close button picture uses a relative URI rather than a pack URI. Skins 0
                    // and 2 both use close_n.png, while skins 1 and 3 use close_n_B.png.
                    WIN.tool_ctl.mSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
                    



                    // SetResourceReference stores a lookup by key, like a DynamicResource in XAML.
                    // The title text therefore follows ModuleBtTxtDownColA if that resource is
                    // replaced later, and a key that cannot be found does not throw at this call.
                    WIN.tool_ctl.mSetWindow.SetWindowTitle.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.mSetWindow.ImgqualityGroupBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.mSetWindow.JoinCamGroupBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    // Each of the three buttons gets both a background key and a foreground key.
                    // In this skin, the button text uses the same key as the labels,
                    // ModuleBtTxtDownColA.
                    WIN.tool_ctl.mSetWindow.Bt_Default.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty,"ModuleBgColA");
                    WIN.tool_ctl.mSetWindow.Bt_Default.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.mSetWindow.Bt_More.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColA");
                    WIN.tool_ctl.mSetWindow.Bt_More.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.mSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColA");
                    WIN.tool_ctl.mSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");


                    // Every row here sets one control's text color from the same key, so replacing
                    // ModuleBtTxtDownColA in the resources recolors all of them together.
                    WIN.tool_ctl.mSetWindow.Label_Bright.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.mSetWindow.LableBright.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.mSetWindow.Label_Contrast.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.mSetWindow.LableContrast.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.mSetWindow.Label_Exp.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.mSetWindow.LableExp.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.mSetWindow.CheckBoxExp.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.mSetWindow.joinCamCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.tool_ctl.mSetWindow.Label_Position.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.mSetWindow.Label_AssistSize.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    // Setting Style replaces all the setters the previous style applied, not just
                    // a color. Skins 0 and 1 both use ComboBoxStyle1, skin 2 uses ComboBoxStyle3
                    // and skin 3 uses ComboBoxStyle4.
                    WIN.tool_ctl.mSetWindow.PositionCbBox.SetResourceReference(System.Windows.FrameworkElement.StyleProperty, "ComboBoxStyle1");
                    WIN.tool_ctl.mSetWindow.SizeCbBox.SetResourceReference(System.Windows.FrameworkElement.StyleProperty, "ComboBoxStyle1");

                }
                else if (CfgHandle.SkinType == 1)
                {
                    //皮肤2
                    System.Windows.Media.ImageBrush backgroundBrush = new System.Windows.Media.ImageBrush();
                    // Skin 1 follows skin 0 step for step, using the _B image files and the B
                    // family of keys. Its text uses ModuleBtTxtUpColB where skin 0 uses the Down
                    // key.
                    backgroundBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_B.jpg"));
                    WIN.tool_ctl.mSetWindow.VideoSetFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.tool_ctl.mSetWindow.VideoSetFormBg.Background = backgroundBrush;

                    backgroundBrush = new System.Windows.Media.ImageBrush();
                    backgroundBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_B.jpg"));
                    WIN.tool_ctl.mSetWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.tool_ctl.mSetWindow.title.Background = backgroundBrush;
                    // This is the same close picture as skin 3; skin 2 goes back to the plain
                    // close_n.png.
                    WIN.tool_ctl.mSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
                    



                    WIN.tool_ctl.mSetWindow.SetWindowTitle.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.mSetWindow.ImgqualityGroupBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.mSetWindow.JoinCamGroupBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.mSetWindow.Bt_Default.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColB");
                    WIN.tool_ctl.mSetWindow.Bt_Default.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.mSetWindow.Bt_More.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColB");
                    WIN.tool_ctl.mSetWindow.Bt_More.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.mSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColB");
                    WIN.tool_ctl.mSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.tool_ctl.mSetWindow.Label_Bright.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.mSetWindow.LableBright.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.mSetWindow.Label_Contrast.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.mSetWindow.LableContrast.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.mSetWindow.Label_Exp.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.mSetWindow.LableExp.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.mSetWindow.CheckBoxExp.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.mSetWindow.joinCamCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.tool_ctl.mSetWindow.Label_Position.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.mSetWindow.Label_AssistSize.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    // Skin 1 keeps ComboBoxStyle1 rather than a B-specific style, so its combo
                    // boxes take the same style as under skin 0.
                    WIN.tool_ctl.mSetWindow.PositionCbBox.SetResourceReference(System.Windows.FrameworkElement.StyleProperty, "ComboBoxStyle1");
                    WIN.tool_ctl.mSetWindow.SizeCbBox.SetResourceReference(System.Windows.FrameworkElement.StyleProperty, "ComboBoxStyle1");
                }
                else if (CfgHandle.SkinType == 2)
                {
                    //皮肤3
                    System.Windows.Media.ImageBrush backgroundBrush = new System.Windows.Media.ImageBrush();
                    // From skin 2 onward, both background images are PNG files rather than JPEG,
                    // with the _C suffix here and _D in skin 3.
                    backgroundBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_C.png"));
                    WIN.tool_ctl.mSetWindow.VideoSetFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.tool_ctl.mSetWindow.VideoSetFormBg.Background = backgroundBrush;

                    backgroundBrush = new System.Windows.Media.ImageBrush();
                    backgroundBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_C.png"));
                    WIN.tool_ctl.mSetWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.tool_ctl.mSetWindow.title.Background = backgroundBrush;
                    WIN.tool_ctl.mSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
                    



                    // Skin 2 uses the C key family throughout: ModuleBtTxtUpColC for every text
                    // color and ModuleBgColC for the button backgrounds.
                    WIN.tool_ctl.mSetWindow.SetWindowTitle.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.tool_ctl.mSetWindow.ImgqualityGroupBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.tool_ctl.mSetWindow.JoinCamGroupBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.tool_ctl.mSetWindow.Bt_Default.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColC");
                    WIN.tool_ctl.mSetWindow.Bt_Default.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.tool_ctl.mSetWindow.Bt_More.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColC");
                    WIN.tool_ctl.mSetWindow.Bt_More.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.tool_ctl.mSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColC");
                    WIN.tool_ctl.mSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");


                    WIN.tool_ctl.mSetWindow.Label_Bright.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.tool_ctl.mSetWindow.LableBright.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.tool_ctl.mSetWindow.Label_Contrast.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.tool_ctl.mSetWindow.LableContrast.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.tool_ctl.mSetWindow.Label_Exp.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.tool_ctl.mSetWindow.LableExp.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.tool_ctl.mSetWindow.CheckBoxExp.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.tool_ctl.mSetWindow.joinCamCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");

                    WIN.tool_ctl.mSetWindow.Label_Position.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.tool_ctl.mSetWindow.Label_AssistSize.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.tool_ctl.mSetWindow.PositionCbBox.SetResourceReference(System.Windows.FrameworkElement.StyleProperty, "ComboBoxStyle3");
                    WIN.tool_ctl.mSetWindow.SizeCbBox.SetResourceReference(System.Windows.FrameworkElement.StyleProperty, "ComboBoxStyle3");

                }
                else if (CfgHandle.SkinType == 3)
                {
                    //皮肤4
                    System.Windows.Media.ImageBrush backgroundBrush = new System.Windows.Media.ImageBrush();
                    // Skin 3 keeps the same order as the other skins: form background, title
                    // background and close picture, then text keys, button keys and combo-box
                    // styles.
                    backgroundBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_D.png"));
                    WIN.tool_ctl.mSetWindow.VideoSetFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.tool_ctl.mSetWindow.VideoSetFormBg.Background = backgroundBrush;

                    backgroundBrush = new System.Windows.Media.ImageBrush();
                    backgroundBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_D.png"));
                    WIN.tool_ctl.mSetWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.tool_ctl.mSetWindow.title.Background = backgroundBrush;
                    WIN.tool_ctl.mSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
                    



                    // Unlike skins 0 to 2, skin 3 mixes key variants. Only the window title uses
                    // ModuleBtTxtUpColD, while the group boxes, buttons, labels and check boxes
                    // below all use ModuleBtTxtDownColD.
                    WIN.tool_ctl.mSetWindow.SetWindowTitle.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.tool_ctl.mSetWindow.ImgqualityGroupBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.mSetWindow.JoinCamGroupBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.mSetWindow.Bt_Default.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColD");
                    WIN.tool_ctl.mSetWindow.Bt_Default.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.mSetWindow.Bt_More.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColD");
                    WIN.tool_ctl.mSetWindow.Bt_More.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.mSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColD");
                    WIN.tool_ctl.mSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");


                    WIN.tool_ctl.mSetWindow.Label_Bright.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.mSetWindow.LableBright.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.mSetWindow.Label_Contrast.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.mSetWindow.LableContrast.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.mSetWindow.Label_Exp.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.mSetWindow.LableExp.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.mSetWindow.CheckBoxExp.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.mSetWindow.joinCamCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.tool_ctl.mSetWindow.Label_Position.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.mSetWindow.Label_AssistSize.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    // ComboBoxStyle4 is used only by this skin. Skin numbers and style numbers do
                    // not line up: skin 2 maps to ComboBoxStyle3, and skins 0 and 1 share
                    // ComboBoxStyle1.
                    WIN.tool_ctl.mSetWindow.PositionCbBox.SetResourceReference(System.Windows.FrameworkElement.StyleProperty, "ComboBoxStyle4");
                    WIN.tool_ctl.mSetWindow.SizeCbBox.SetResourceReference(System.Windows.FrameworkElement.StyleProperty, "ComboBoxStyle4");

                }
            }
            catch (Exception)
            {
            }
        }


    }
}
