/*
 * Restyles two dialogs hosted by the main window, the language-selection window and the add-seal
 * window, to match the skin number in CfgHandle.SkinType. Each method reads SkinType and handles
 * the values 0 through 3, and any other value leaves every control as it was. For the chosen skin
 * it builds image brushes for the form and title backgrounds, loads a close-button bitmap, and
 * binds text colours, borders and styles to resource keys. Both methods swallow every exception,
 * so a failure part way through leaves a mix of old and new looks. The two methods share no state
 * and may be called in either order, but each needs its child window on WIN to exist already.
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
        /// Restyles WIN.iLanguageSelectWindow from CfgHandle.SkinType. The branches are separate if
        /// statements that each read SkinType again, while AddSealFormUiSkinChange uses an else-if
        /// chain. As a worked case, SkinType 2 gives bg_icon_E.png and bg_title_E.png, title and
        /// tip text bound to ModuleBtTxtUpColA, the close_n.png close image and ComboBoxStyle2.
        /// </summary>
        public static void LanguageSelectUiSkinChange(MainWindow WIN)
        {
            // Any exception inside the branches, such as a null child window or an image that
            // cannot be loaded, jumps to the empty catch below. Assignments made before the
            // failure stay in place and nothing is reported.
            try
            {
                if (CfgHandle.SkinType == 0)
                {
                    // A new brush is built on every call, so no brush is shared between the two
                    // windows or between repeated calls.
                    ImageBrush BgBrush = new ImageBrush();
                    BgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon.jpg"));
                    // Clearing the local value and then assigning the brush leaves the brush as
                    // the local value, which takes precedence over any style setter for
                    // Background.
                    WIN.iLanguageSelectWindow.LanguageSelectForm.ClearValue(Control.BackgroundProperty);//清空默认属性值
                    WIN.iLanguageSelectWindow.LanguageSelectForm.Background = BgBrush;

                    ImageBrush TitleBgBrush = new ImageBrush();
                    TitleBgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title.jpg"));
                    WIN.iLanguageSelectWindow.LanguageSelectTitle.ClearValue(Control.BackgroundProperty);//清空默认属性值
                    WIN.iLanguageSelectWindow.LanguageSelectTitle.Background = TitleBgBrush;

                    // SetResourceReference creates a dynamic resource link, so the colour is
                    // looked up by key in the resource tree when the element resolves it. If the
                    // resource behind the key is replaced later, the text follows. If the key is
                    // missing, the property falls back to its default instead of throwing.
                    WIN.iLanguageSelectWindow.Languagetitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    //关闭按钮：
                    WIN.iLanguageSelectWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));//设置图片的位置
                     // Skins 0 and 1 both use ComboBoxStyle1. Skin 2 uses ComboBoxStyle2 and skin
                     // 3 uses ComboBoxStyle4.
                     WIN.iLanguageSelectWindow.LanguageSelectComboBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle1");
                     WIN.iLanguageSelectWindow.LanguageTip.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");

                }
                // Skin 1 swaps in the _B background images and the ModuleBtTxtDownColB text
                // colour. Its layout steps match skin 0.
                if (CfgHandle.SkinType == 1)
                {
                    ImageBrush BgBrush = new ImageBrush();
                    BgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_B.jpg"));
                    WIN.iLanguageSelectWindow.LanguageSelectForm.ClearValue(Control.BackgroundProperty);
                    WIN.iLanguageSelectWindow.LanguageSelectForm.Background = BgBrush;

                    ImageBrush TitleBgBrush = new ImageBrush();
                    TitleBgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_B.jpg"));
                    WIN.iLanguageSelectWindow.LanguageSelectTitle.ClearValue(Control.BackgroundProperty);
                    WIN.iLanguageSelectWindow.LanguageSelectTitle.Background = TitleBgBrush;

                    WIN.iLanguageSelectWindow.Languagetitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtDownColB");
                    // close_n_B.png is also used by skin 3, while skins 0 and 2 use close_n.png in
                    // this window.
                    WIN.iLanguageSelectWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));//设置图片的位置
                     WIN.iLanguageSelectWindow.LanguageSelectComboBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle1");
                     WIN.iLanguageSelectWindow.LanguageTip.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtDownColB");
                }
                // Skin 2 loads PNG backgrounds with the _E suffix, where skins 0 and 1 load JPG
                // files.
                if (CfgHandle.SkinType == 2)
                {
                    ImageBrush BgBrush = new ImageBrush();
                    BgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_E.png"));
                    WIN.iLanguageSelectWindow.LanguageSelectForm.ClearValue(Control.BackgroundProperty);
                    WIN.iLanguageSelectWindow.LanguageSelectForm.Background = BgBrush;

                    ImageBrush TitleBgBrush = new ImageBrush();
                    TitleBgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_E.png"));
                    WIN.iLanguageSelectWindow.LanguageSelectTitle.ClearValue(Control.BackgroundProperty);
                    WIN.iLanguageSelectWindow.LanguageSelectTitle.Background = TitleBgBrush;
                    // Skin 2 pairs the "Up" colour key with the A suffix, unlike skin 0, which
                    // uses the "Down" key with the same suffix.
                    WIN.iLanguageSelectWindow.Languagetitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.iLanguageSelectWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));//设置图片的位置
                     WIN.iLanguageSelectWindow.LanguageSelectComboBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                     WIN.iLanguageSelectWindow.LanguageTip.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");
                }
                // Skin 3 uses the _D PNG backgrounds and the ModuleBtTxtUpColD text colour.
                if (CfgHandle.SkinType == 3)
                {
                    ImageBrush BgBrush = new ImageBrush();
                    BgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_D.png"));
                    WIN.iLanguageSelectWindow.LanguageSelectForm.ClearValue(Control.BackgroundProperty);
                    WIN.iLanguageSelectWindow.LanguageSelectForm.Background = BgBrush;

                    ImageBrush TitleBgBrush = new ImageBrush();
                    TitleBgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_D.png"));
                    WIN.iLanguageSelectWindow.LanguageSelectTitle.ClearValue(Control.BackgroundProperty);
                    WIN.iLanguageSelectWindow.LanguageSelectTitle.Background = TitleBgBrush;

                    WIN.iLanguageSelectWindow.Languagetitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.iLanguageSelectWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));//设置图片的位置
                     // The combo box style is set last, so if an earlier image load fails in this
                     // branch, the old style remains.
                     WIN.iLanguageSelectWindow.LanguageSelectComboBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle4");
                     WIN.iLanguageSelectWindow.LanguageTip.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColD");
                }
            }
            catch { }
        }


        /// <summary>
        /// Restyles WIN.iAddSealWindow from CfgHandle.SkinType using the same image families as the
        /// language window. The button and text-box colours for each skin are chosen here. The
        /// else-if chain runs at most one branch.
        /// </summary>
        public static void AddSealFormUiSkinChange(MainWindow WIN)
        {
            // As in the language window, every exception is caught and discarded, so a partial
            // restyle can result without any sign.
            try
            {
                #region "背景颜色变化"
                // Skin 0 binds every text colour in this window to ModuleBtTxtDownColA and every
                // button background to ModuleBgColA.
                if (CfgHandle.SkinType == 0)
                {
                    //加号输入界面的背景色：
                    ImageBrush BgBrush = new ImageBrush();
                    // The form background and the title strip load different images from the same
                    // skin family, here bg_icon.jpg and bg_title.jpg.
                    BgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon.jpg"));
                    WIN.iAddSealWindow.AddSealFormBg.ClearValue(Control.BackgroundProperty);//清空默认属性值
                    WIN.iAddSealWindow.AddSealFormBg.Background = BgBrush;

                    ImageBrush TitleBgBrush = new ImageBrush();
                    TitleBgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title.jpg"));
                    WIN.iAddSealWindow.title.ClearValue(Control.BackgroundProperty);//清空默认属性值
                    WIN.iAddSealWindow.title.Background = TitleBgBrush;

                    //加号输入界面的关闭按钮：
                    WIN.iAddSealWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));//设置图片的位置
                    #region 输入加号的界面各个控件的颜色设定：
                    // The label's foreground is bound by key, so a later change to that resource
                    // recolours it without calling this method again.
                    WIN.iAddSealWindow.InputNameLabel.SetResourceReference(Control.ForegroundProperty,
                      "ModuleBtTxtDownColA");//标签
                    // TextBox.ForegroundProperty is the inherited Control.ForegroundProperty, so
                    // this binds the same property the label uses.
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(TextBox.ForegroundProperty, 
                       "ModuleBtTxtDownColA");//输入框里面的文字颜色
                    // The border brush has its own key family, ModuleTextBoxBorderCol*, separate
                    // from the text colours.
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(TextBox.BorderBrushProperty,
                      "ModuleTextBoxBorderColA");//输入框的颜色

                    // In every skin, all three buttons, Bt_AddSeal, Bt_ok and Bt_del, share one
                    // background key.
                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(Control.BackgroundProperty,
                      "ModuleBgColA");//输入加号界面的第一个按钮
                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(Control.ForegroundProperty,
                      "ModuleBtTxtDownColA");

                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(Control.BackgroundProperty,
                      "ModuleBgColA");//输入加号界面的第二个按钮
                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(Control.ForegroundProperty,
                      "ModuleBtTxtDownColA");

                    WIN.iAddSealWindow.Bt_del.SetResourceReference(Control.BackgroundProperty,
                      "ModuleBgColA");//删除用的
                    WIN.iAddSealWindow.Bt_del.SetResourceReference(Control.ForegroundProperty,
                      "ModuleBtTxtDownColA");
                    #endregion
                }
                else if (CfgHandle.SkinType == 1)
                {
                    //加号输入界面的背景色：
                    ImageBrush BgBrush = new ImageBrush();
                    // Skin 1 reuses the _B image files that the language window uses for the same
                    // skin.
                    BgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_B.jpg"));
                    WIN.iAddSealWindow.AddSealFormBg.ClearValue(Control.BackgroundProperty);//清空默认属性值
                    WIN.iAddSealWindow.AddSealFormBg.Background = BgBrush;

                    ImageBrush TitleBgBrush = new ImageBrush();
                    TitleBgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_B.jpg"));
                    WIN.iAddSealWindow.title.ClearValue(Control.BackgroundProperty);//清空默认属性值
                    WIN.iAddSealWindow.title.Background = TitleBgBrush;

                    //加号输入界面的关闭按钮：
                    WIN.iAddSealWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));//设置图片的位置

                    #region 输入加号的界面各个控件的颜色设定：
                    // Skin 1 binds the label and text-box text to ModuleBtTxtUpColB.
                    WIN.iAddSealWindow.InputNameLabel.SetResourceReference(Control.ForegroundProperty, 
                        "ModuleBtTxtUpColB");//标签
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(TextBox.ForegroundProperty, 
                        "ModuleBtTxtUpColB");//输入框里面的文字颜色
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(TextBox.BorderBrushProperty, 
                        "ModuleTextBoxBorderColB");//输入框的颜色

                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(Control.BackgroundProperty,
                      "ModuleBgColB");//输入加号界面的第一个按钮
                    // Bt_AddSeal's text uses ModuleBtTxtDownColB, while Bt_ok and Bt_del below use
                    // ModuleBtTxtUpColB. This is the only skin where the three buttons'
                    // foregrounds differ.
                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(Control.ForegroundProperty, 
                        "ModuleBtTxtDownColB");

                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(Control.BackgroundProperty,
                      "ModuleBgColB");//输入加号界面的第二个按钮
                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(Control.ForegroundProperty,
                      "ModuleBtTxtUpColB");

                    WIN.iAddSealWindow.Bt_del.SetResourceReference(Control.BackgroundProperty,
                      "ModuleBgColB");//删除用的
                    WIN.iAddSealWindow.Bt_del.SetResourceReference(Control.ForegroundProperty,
                      "ModuleBtTxtUpColB");
                    #endregion
                }
                else if (CfgHandle.SkinType == 2)
                {
                    //加号输入界面的背景色：
                    ImageBrush BgBrush = new ImageBrush();
                    // Skin 2 loads the _E images, but in this window it pairs them with the
                    // close_n_B.png close image, whereas the language window uses close_n.png for
                    // skin 2.
                    BgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_E.png"));
                    WIN.iAddSealWindow.AddSealFormBg.ClearValue(Control.BackgroundProperty);//清空默认属性值
                    WIN.iAddSealWindow.AddSealFormBg.Background = BgBrush;

                    ImageBrush TitleBgBrush = new ImageBrush();
                    TitleBgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_E.png"));
                    WIN.iAddSealWindow.title.ClearValue(Control.BackgroundProperty);//清空默认属性值
                    WIN.iAddSealWindow.title.Background = TitleBgBrush;

                    //加号输入界面的关闭按钮：
                    WIN.iAddSealWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));//设置图片的位置

                    #region 输入加号的界面各个控件的颜色设定：
                    // In skin 2, all text here uses ModuleBtTxtUpColA, while the border and button
                    // backgrounds use the C keys.
                    WIN.iAddSealWindow.InputNameLabel.SetResourceReference(Control.ForegroundProperty,
                        "ModuleBtTxtUpColA");//标签
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(TextBox.ForegroundProperty,
                        "ModuleBtTxtUpColA");//输入框里面的文字颜色
                    // Skin 2 is the only skin that uses the C border key in this window.
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(TextBox.BorderBrushProperty,
                        "ModuleTextBoxBorderColC");//输入框的颜色

                    // Skin 2 is also the only skin that uses the ModuleBgColC button background.
                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(Control.BackgroundProperty,
                      "ModuleBgColC");//输入加号界面的第一个按钮
                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(Control.ForegroundProperty,
                        "ModuleBtTxtUpColA");

                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(Control.BackgroundProperty,
                      "ModuleBgColC");//输入加号界面的第二个按钮
                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(Control.ForegroundProperty,
                      "ModuleBtTxtUpColA");

                    WIN.iAddSealWindow.Bt_del.SetResourceReference(Control.BackgroundProperty,
                      "ModuleBgColC");//删除用的
                    WIN.iAddSealWindow.Bt_del.SetResourceReference(Control.ForegroundProperty,
                      "ModuleBtTxtUpColA");
                    #endregion
                }
                else if (CfgHandle.SkinType == 3)
                {
                    //加号输入界面的背景色：
                    ImageBrush BgBrush = new ImageBrush();
                    // Skin 3 uses the _D images and the D-suffixed keys for every colour in this
                    // window.
                    BgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_D.png"));
                    WIN.iAddSealWindow.AddSealFormBg.ClearValue(Control.BackgroundProperty);//清空默认属性值
                    WIN.iAddSealWindow.AddSealFormBg.Background = BgBrush;

                    ImageBrush TitleBgBrush = new ImageBrush();
                    TitleBgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_D.png"));
                    WIN.iAddSealWindow.title.ClearValue(Control.BackgroundProperty);//清空默认属性值
                    WIN.iAddSealWindow.title.Background = TitleBgBrush;

                    //加号输入界面的关闭按钮：
                    WIN.iAddSealWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));//设置图片的位置

                    #region 输入加号的界面各个控件的颜色设定：
                    // For skin 3, this window binds text to ModuleBtTxtDownColD, whereas the
                    // language window binds its title and tip to ModuleBtTxtUpColD.
                    WIN.iAddSealWindow.InputNameLabel.SetResourceReference(Control.ForegroundProperty,
                          "ModuleBtTxtDownColD");//标签
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(TextBox.ForegroundProperty,
                        "ModuleBtTxtDownColD");//输入框里面的文字颜色
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(TextBox.BorderBrushProperty,
                        "ModuleTextBoxBorderColD");//输入框的颜色

                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(Control.BackgroundProperty,
                      "ModuleBgColD");//输入加号界面的第一个按钮
                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(Control.ForegroundProperty,
                        "ModuleBtTxtDownColD");

                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(Control.BackgroundProperty,
                      "ModuleBgColD");//输入加号界面的第二个按钮
                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(Control.ForegroundProperty,
                      "ModuleBtTxtDownColD");

                    WIN.iAddSealWindow.Bt_del.SetResourceReference(Control.BackgroundProperty,
                      "ModuleBgColD");//删除用的
                    // This is the last assignment in the skin 3 branch. If it is reached, every
                    // control named in the branch has been restyled.
                    WIN.iAddSealWindow.Bt_del.SetResourceReference(Control.ForegroundProperty,
                      "ModuleBtTxtDownColD");
                    #endregion
                }
                #endregion
            }
            catch (Exception) { }
        }

    }
}
