/*
 * Restyles the settings window held by the main window so that it matches the skin number in
 * CfgHandle.SkinType. Each of the recognised values 0 to 3 selects its own background and title
 * images, close-button icon, and resource keys for text colour, button colour, combo box style and
 * text box borders; any other value changes nothing. Images are built from fresh URIs on every
 * call. Colours and styles are bound by key through SetResourceReference, so the actual brushes
 * come from whatever resource dictionaries the application has loaded. Every branch assigns the
 * same set of properties, so a later call fully overwrites the previous skin.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Security.Cryptography;

using Spire.Pdf.Graphics;

using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;

namespace JALDEFEN
{
    public partial class UiHelper
    {
        /// <summary>
        /// WIN must already hold a constructed iOtherSetWindow. Because it touches WPF dependency
        /// objects, the method has to run on that window's dispatcher (UI) thread. When adding a
        /// control to the window, add a line for it to all four branches; otherwise it keeps the
        /// colours of whichever skin was applied before.
        /// </summary>
        public static void OtherSetFormUiSkinChange(MainWindow WIN)
        {
            // Any exception raised inside is caught and discarded, for example from a null
            // iOtherSetWindow or a call from a non-UI thread. Assignments made before the failing
            // line stay in effect, so the window can end up showing part of the new skin and part
            // of the old one.
            try
            {
                // Skin 0 uses the "A" resource keys. All text here, including the title, uses
                // ModuleBtTxtDownColA.
                if (CfgHandle.SkinType == 0)//日常。
                {
                    // A new ImageBrush is created on every call rather than reused, so each skin
                    // switch replaces the brush object outright.
                    ImageBrush b = new ImageBrush();
                    // The absolute pack URI resolves to an image compiled into the application as
                    // a resource. Skins 0 and 1 use .jpg files and skins 2 and 3 use .png, so the
                    // extension must match the packaged file exactly.
                    b.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon.jpg"));
                    // ClearValue removes the local value left by the previous skin before the new
                    // brush is assigned as the window background's local value.
                    WIN.iOtherSetWindow.OtherSetFormBg.ClearValue(Panel.BackgroundProperty);      //清除原有背景。
                    WIN.iOtherSetWindow.OtherSetFormBg.Background = b;

                    ImageBrush bTitle = new ImageBrush();
                    // The title bar gets its own image, separate from the body background, in the
                    // same clear-then-assign order.
                    bTitle.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title.jpg"));   //设置title的布局为选中的布局。
                    WIN.iOtherSetWindow.title.ClearValue(Panel.BackgroundProperty);      //清除原有背景。
                    WIN.iOtherSetWindow.title.Background = bTitle;   //标题栏的界面。

                    // SetResourceReference looks the brush up by key in the element's resource
                    // tree and follows later changes to that entry. A key that is not found raises
                    // no exception; the property simply falls back to its default value.
                    WIN.iOtherSetWindow.SetWindowTitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    // Unlike the pack URIs above, the close icon uses a relative URI. Skins 0 and
                    // 2 share close_n.png, and skins 1 and 3 share close_n_B.png.
                    WIN.iOtherSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));

                    WIN.iOtherSetWindow.NumberLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    // TextBlock.ForegroundProperty and TextBox.ForegroundProperty are the same
                    // dependency property, since both are owners of
                    // TextElement.ForegroundProperty. Naming it through TextBlock therefore still
                    // sets the text box's foreground.
                    WIN.iOtherSetWindow.NumberTexBox.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");

                    // The four group boxes take the text key on Foreground, which colours their
                    // headers. Their content inherits the value unless a child sets its own, as
                    // the children below do.
                    WIN.iOtherSetWindow.SavePathGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.DpiGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.QualityGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.MarkGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtDownColA");

                    // Check boxes, the save-folder text box and the two DPI radio buttons each get
                    // their foreground set explicitly rather than relying on inheritance from
                    // their group box.
                    WIN.iOtherSetWindow.VoiceCheck.SetResourceReference(CheckBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.defaultDpi.SetResourceReference(RadioButton.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.DiyDpi.SetResourceReference(RadioButton.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.iOtherSetWindow.DpiTexBox.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    // The JPEG quality label is the only control coloured inside the quality group
                    // here.
                    WIN.iOtherSetWindow.LabelJpgQuality.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");

                    // The watermark section has the most controls: two check boxes, the content
                    // text box and all labels for size, font, transparency, font type, colour and
                    // X/Y offsets. Each one is bound individually to the same key.
                    WIN.iOtherSetWindow.AddMarkCheck.SetResourceReference(CheckBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.AddTimeMarkCheck.SetResourceReference(CheckBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.LabelMarkContent.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.txtMarkContent.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.LabelMarkSize.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.LabelMarkFont.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.LabelMarkTrans.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.textTransLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.LabelMarkFontType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.LabelXOffest.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.textXposLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.LabelMarkColor.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.LabelYOffest.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.textYposLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");

                    // Label.BackgroundProperty and Label.ForegroundProperty resolve to
                    // Control.BackgroundProperty and Control.ForegroundProperty, so these lines
                    // work whatever control type the three buttons are. In skin 0 the button
                    // background key is ModuleBgColA.
                    WIN.iOtherSetWindow.bt_browse.SetResourceReference(Label.BackgroundProperty, "ModuleBgColA");
                    WIN.iOtherSetWindow.bt_browse.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.bt_OpenFolder.SetResourceReference(Label.BackgroundProperty, "ModuleBgColA");
                    WIN.iOtherSetWindow.bt_OpenFolder.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iOtherSetWindow.Bt_ok.SetResourceReference(Label.BackgroundProperty, "ModuleBgColA");
                    WIN.iOtherSetWindow.Bt_ok.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");

                    // Setting Style by resource reference swaps the whole style, and with it any
                    // template it sets, on the four watermark combo boxes. Skins 0 and 1 both use
                    // ComboBoxStyle1.
                    WIN.iOtherSetWindow.textMarkSize.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle1");
                    WIN.iOtherSetWindow.textMarkFont.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle1");
                    WIN.iOtherSetWindow.textMarkFtype.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle1");
                    WIN.iOtherSetWindow.textMarkColor.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle1");

                    // Only the four text boxes get a themed border brush. The keys follow the same
                    // letter scheme as the text colours, from ModuleTextBoxBorderColA to
                    // ModuleTextBoxBorderColD.
                    WIN.iOtherSetWindow.NumberTexBox.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColA");
                    WIN.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColA");
                    WIN.iOtherSetWindow.DpiTexBox.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColA");
                    WIN.iOtherSetWindow.txtMarkContent.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColA");
                }
                else if (CfgHandle.SkinType == 1)//护眼。
                {
                    // Skin 1 mirrors skin 0 line for line but uses the "B" images and keys.
                    ImageBrush b = new ImageBrush();
                    b.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_B.jpg"));
                    WIN.iOtherSetWindow.OtherSetFormBg.ClearValue(Panel.BackgroundProperty);      //清除原有背景。
                    WIN.iOtherSetWindow.OtherSetFormBg.Background = b;

                    ImageBrush bTitle = new ImageBrush();
                    // The title image for skin 1 is bg_title_B.jpg, still a .jpg like skin 0.
                    bTitle.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_B.jpg"));   //设置title的布局为选中的布局。
                    WIN.iOtherSetWindow.title.ClearValue(Panel.BackgroundProperty);      //清除原有背景。
                    WIN.iOtherSetWindow.title.Background = bTitle;   //标题栏的界面。
                    // In skin 1, the title and all body text use ModuleBtTxtUpColB, the "Up" key,
                    // whereas skin 0 uses the "Down" key.
                    WIN.iOtherSetWindow.SetWindowTitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    // Skin 1 switches the close icon to close_n_B.png. Skin 3 uses the same file.
                    WIN.iOtherSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));


                    // This repeats the skin 0 foreground assignments with ModuleBtTxtUpColB. As in
                    // skin 0, NumberTexBox is addressed through TextBlock.ForegroundProperty.
                    WIN.iOtherSetWindow.NumberLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.NumberTexBox.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");

                    // The group box headers switch to the skin 1 text key.
                    WIN.iOtherSetWindow.SavePathGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.DpiGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.QualityGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.MarkGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtUpColB");

                    // Check box, save-folder text box and DPI radio buttons, in the same order as
                    // the other branches.
                    WIN.iOtherSetWindow.VoiceCheck.SetResourceReference(CheckBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.defaultDpi.SetResourceReference(RadioButton.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.DiyDpi.SetResourceReference(RadioButton.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.iOtherSetWindow.DpiTexBox.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.LabelJpgQuality.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");

                    // Watermark controls follow the same fixed list as skin 0, bound here to
                    // ModuleBtTxtUpColB.
                    WIN.iOtherSetWindow.AddMarkCheck.SetResourceReference(CheckBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.AddTimeMarkCheck.SetResourceReference(CheckBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.LabelMarkContent.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.txtMarkContent.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.LabelMarkSize.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.LabelMarkFont.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.LabelMarkTrans.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.textTransLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.LabelMarkFontType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.LabelXOffest.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.textXposLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.LabelMarkColor.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.LabelYOffest.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.textYposLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");

                    // Button backgrounds use ModuleBgColB, the same naming pattern as skin 0's
                    // ModuleBgColA.
                    WIN.iOtherSetWindow.bt_browse.SetResourceReference(Label.BackgroundProperty, "ModuleBgColB");
                    WIN.iOtherSetWindow.bt_browse.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.bt_OpenFolder.SetResourceReference(Label.BackgroundProperty, "ModuleBgColB");
                    WIN.iOtherSetWindow.bt_OpenFolder.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iOtherSetWindow.Bt_ok.SetResourceReference(Label.BackgroundProperty, "ModuleBgColB");
                    WIN.iOtherSetWindow.Bt_ok.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");

                    // Skin 1 keeps ComboBoxStyle1 for the combo boxes, so they look the same as in
                    // skin 0 apart from colours those styles may pull from elsewhere.
                    WIN.iOtherSetWindow.textMarkSize.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle1");
                    WIN.iOtherSetWindow.textMarkFont.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle1");
                    WIN.iOtherSetWindow.textMarkFtype.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle1");
                    WIN.iOtherSetWindow.textMarkColor.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle1");

                    // Text box borders switch to the "B" border key.
                    WIN.iOtherSetWindow.NumberTexBox.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    WIN.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    WIN.iOtherSetWindow.DpiTexBox.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    WIN.iOtherSetWindow.txtMarkContent.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColB");
                }
                else if (CfgHandle.SkinType == 2)//鲜艳。
                {
                    // Skin 2 uses .png images with the "C" suffix for both the background and the
                    // title.
                    ImageBrush b = new ImageBrush();
                    b.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_C.png"));
                    WIN.iOtherSetWindow.OtherSetFormBg.ClearValue(Panel.BackgroundProperty);      //清除原有背景。
                    WIN.iOtherSetWindow.OtherSetFormBg.Background = b;

                    ImageBrush bTitle = new ImageBrush();
                    // The title image bg_title_C.png must exist as a packaged resource under the
                    // same Images folder.
                    bTitle.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_C.png"));   //设置title的布局为选中的布局。
                    WIN.iOtherSetWindow.title.ClearValue(Panel.BackgroundProperty);      //清除原有背景。
                    WIN.iOtherSetWindow.title.Background = bTitle;   //标题栏的界面。

                    // Skin 2 uses the "Up" text key like skin 1, here ModuleBtTxtUpColC.
                    WIN.iOtherSetWindow.SetWindowTitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColC");
                    // Skin 2 goes back to close_n.png, the icon used by skin 0, rather than the
                    // "_B" variant.
                    WIN.iOtherSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));

                    // The number label and its text box, again with the text box set through the
                    // shared TextBlock foreground property.
                    WIN.iOtherSetWindow.NumberLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.NumberTexBox.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColC");

                    // Group box headers take the "C" text key.
                    WIN.iOtherSetWindow.SavePathGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.DpiGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.QualityGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.MarkGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtUpColC");

                    // Check box, save-folder text box and DPI radio buttons switch to the "C" text
                    // key.
                    WIN.iOtherSetWindow.VoiceCheck.SetResourceReference(CheckBox.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.defaultDpi.SetResourceReference(RadioButton.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.DiyDpi.SetResourceReference(RadioButton.ForegroundProperty, "ModuleBtTxtUpColC");

                    WIN.iOtherSetWindow.DpiTexBox.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.LabelJpgQuality.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");


                    // Watermark controls take ModuleBtTxtUpColC, completing the same list the
                    // other branches cover.
                    WIN.iOtherSetWindow.AddMarkCheck.SetResourceReference(CheckBox.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.AddTimeMarkCheck.SetResourceReference(CheckBox.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.LabelMarkContent.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.txtMarkContent.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.LabelMarkSize.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.LabelMarkFont.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.LabelMarkTrans.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.textTransLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.LabelMarkFontType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.LabelXOffest.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.textXposLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.LabelMarkColor.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.LabelYOffest.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.textYposLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");

                    // Skin 2 is the only branch whose button background key follows the
                    // ModuleBtBgCol pattern (ModuleBtBgColC) rather than ModuleBgCol. The two keys
                    // must be defined under those exact names.
                    WIN.iOtherSetWindow.bt_browse.SetResourceReference(Label.BackgroundProperty, "ModuleBtBgColC");
                    WIN.iOtherSetWindow.bt_browse.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.bt_OpenFolder.SetResourceReference(Label.BackgroundProperty, "ModuleBtBgColC");
                    WIN.iOtherSetWindow.bt_OpenFolder.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iOtherSetWindow.Bt_ok.SetResourceReference(Label.BackgroundProperty, "ModuleBtBgColC");
                    WIN.iOtherSetWindow.Bt_ok.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    // Skin 2 has its own combo box style, ComboBoxStyle3.
                    WIN.iOtherSetWindow.textMarkSize.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle3");
                    WIN.iOtherSetWindow.textMarkFont.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle3");
                    WIN.iOtherSetWindow.textMarkFtype.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle3");
                    WIN.iOtherSetWindow.textMarkColor.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle3");

                    // Border brushes for the four text boxes use the "C" key.
                    WIN.iOtherSetWindow.NumberTexBox.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.iOtherSetWindow.DpiTexBox.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.iOtherSetWindow.txtMarkContent.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColC");


                }
                else if (CfgHandle.SkinType == 3)//熄灯模式。
                {
                    // Skin 3 uses the "D" .png images for the background and the title.
                    ImageBrush b = new ImageBrush();
                    b.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_D.png"));
                    WIN.iOtherSetWindow.OtherSetFormBg.ClearValue(Panel.BackgroundProperty);      //清除原有背景。
                    WIN.iOtherSetWindow.OtherSetFormBg.Background = b;

                    ImageBrush bTitle = new ImageBrush();
                    // The title image for skin 3 is bg_title_D.png, loaded with the same
                    // clear-then-assign order as the other branches.
                    bTitle.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_D.png"));   //设置title的布局为选中的布局。
                    WIN.iOtherSetWindow.title.ClearValue(Panel.BackgroundProperty);      //清除原有背景。
                    WIN.iOtherSetWindow.title.Background = bTitle;   //标题栏的界面。

                    // In skin 3 the title text uses ModuleBtTxtUpColD, while every other text
                    // colour below uses ModuleBtTxtDownColD. This is the only branch that mixes
                    // the two key kinds.
                    WIN.iOtherSetWindow.SetWindowTitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColD");
                    // Skin 3 uses close_n_B.png, the same icon as skin 1.
                    WIN.iOtherSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));

                    // From here on, body text in skin 3 uses the "Down" key, as in skin 0, but
                    // with the "D" suffix.
                    WIN.iOtherSetWindow.NumberLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.NumberTexBox.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");

                    // Group box headers take ModuleBtTxtDownColD.
                    WIN.iOtherSetWindow.SavePathGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.DpiGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.QualityGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.MarkGroupBox.SetResourceReference(GroupBox.ForegroundProperty, "ModuleBtTxtDownColD");

                    // Check box, save-folder text box and DPI radio buttons take the "D" down key.
                    WIN.iOtherSetWindow.VoiceCheck.SetResourceReference(CheckBox.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.defaultDpi.SetResourceReference(RadioButton.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.DiyDpi.SetResourceReference(RadioButton.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.iOtherSetWindow.DpiTexBox.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.LabelJpgQuality.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");

                    // Watermark controls get the same fixed list of assignments, keyed to
                    // ModuleBtTxtDownColD.
                    WIN.iOtherSetWindow.AddMarkCheck.SetResourceReference(CheckBox.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.AddTimeMarkCheck.SetResourceReference(CheckBox.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.LabelMarkContent.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.txtMarkContent.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.LabelMarkSize.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.LabelMarkFont.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.LabelMarkTrans.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.textTransLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.LabelMarkFontType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.LabelXOffest.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.textXposLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.LabelMarkColor.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.LabelYOffest.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.textYposLabel.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");

                    // Button backgrounds use ModuleBgColD, following the naming of skins 0 and 1.
                    WIN.iOtherSetWindow.bt_browse.SetResourceReference(Label.BackgroundProperty, "ModuleBgColD");
                    WIN.iOtherSetWindow.bt_browse.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.bt_OpenFolder.SetResourceReference(Label.BackgroundProperty, "ModuleBgColD");
                    WIN.iOtherSetWindow.bt_OpenFolder.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iOtherSetWindow.Bt_ok.SetResourceReference(Label.BackgroundProperty, "ModuleBgColD");
                    WIN.iOtherSetWindow.Bt_ok.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    // Skin 3 uses ComboBoxStyle4, so each skin except the pair 0 and 1 has a
                    // distinct combo box style.
                    WIN.iOtherSetWindow.textMarkSize.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle4");
                    WIN.iOtherSetWindow.textMarkFont.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle4");
                    WIN.iOtherSetWindow.textMarkFtype.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle4");
                    WIN.iOtherSetWindow.textMarkColor.SetResourceReference(ComboBox.StyleProperty, "ComboBoxStyle4");

                    // The final step sets the "D" border brush on the four text boxes. After this
                    // the branch ends and control leaves the try without further work.
                    WIN.iOtherSetWindow.NumberTexBox.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.iOtherSetWindow.DpiTexBox.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.iOtherSetWindow.txtMarkContent.SetResourceReference(TextBox.BorderBrushProperty, "ModuleTextBoxBorderColD");
                }



            }
            catch (Exception ex)
            {
            }
        }
    }
}
