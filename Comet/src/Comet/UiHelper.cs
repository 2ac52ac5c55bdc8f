/*
 * Restyles the settings panel reached through the window's tool_ctl.iOtherSetWindow, plus the OK
 * button of its iShortcutKey, to match the skin number held in CfgHandle.SkinType. The single
 * static method picks one of four branches for skin values 0 to 3. Each branch loads two
 * background images into new ImageBrush objects, swaps the close-button image, and binds
 * foreground, background and border brushes to named resources through SetResourceReference. Each
 * branch sets the same elements and properties, so calling it again after SkinType changes
 * overwrites the previous skin's look. Any other SkinType value changes nothing, and any exception
 * is swallowed.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace comet
{
    public partial class UiHelper
    {
        /// <summary>
        /// 动态切换皮肤 通用
        /// </summary>
        public static void OtherSetFormUiSkinChange(MainWindow WIN)
        {
            // The empty catch below swallows every exception. That covers a NullReferenceException
            // when WIN, tool_ctl, iOtherSetWindow or iShortcutKey is null, and the
            // InvalidOperationException WPF raises when a dependency object is touched from a
            // thread other than its own. Steps that already ran stay applied and later steps are
            // skipped. For example, called off the UI thread, the brush and image are built, the
            // first ClearValue throws, and nothing visible changes. An image that fails to load in
            // the title step leaves the new form background but the old title and text colours.
            try
            {
                // Skin 0 uses A-suffixed resource keys with jpg images. Labels, group boxes, text
                // boxes and the upper buttons take ModuleBtTxtDownColA text, and the upper buttons
                // take ModuleBgColA backgrounds. The last three button groups take the separate
                // ModuleBtBgColA and ModuleBtTxtUpColA keys.
                if (CfgHandle.SkinType == 0)
                {
                    // A new ImageBrush and BitmapImage are built on every call and nothing is
                    // cached, so each skin switch creates fresh image objects. The pack URI names
                    // a resource compiled into the application assembly under the Images folder.
                    ImageBrush brush = new ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon.jpg"));

                    // ClearValue drops any local value on the panel's Background, including an
                    // earlier resource reference, before the new brush is assigned as its local
                    // value.
                    WIN.tool_ctl.iOtherSetWindow.OtherSetFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.tool_ctl.iOtherSetWindow.OtherSetFormBg.Background = brush;

                    // Reassigning the local variable only rebinds the name. OtherSetFormBg keeps
                    // the brush it was given, and a second, separate brush is built for the title.
                    brush = new ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title.jpg"));

                    WIN.tool_ctl.iOtherSetWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.tool_ctl.iOtherSetWindow.title.Background = brush;

                    // SetResourceReference behaves like a DynamicResource. The brush is looked up
                    // by key through the element's resource scope up to the application resources,
                    // and the property follows later changes to that resource. If no resource has
                    // the key, no exception is raised and the property shows its default value, so
                    // a misspelt key fails silently without reaching the catch.
                    WIN.tool_ctl.iOtherSetWindow.SetWindowTitle.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");

                    // The close image uses a relative URI, unlike the pack URIs of the brushes.
                    // Skins 0 and 2 share close_n.png, and skins 1 and 3 share close_n_B.png.
                    WIN.tool_ctl.iOtherSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
                    // TextBlock.ForegroundProperty and the Foreground of controls are both owners
                    // of TextElement.ForegroundProperty, so passing the TextBlock identifier to a
                    // control still sets that control's ordinary Foreground.
                    WIN.tool_ctl.iOtherSetWindow.NumberLabel.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.iOtherSetWindow.NumberTexBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");

                    // Foreground is an inherited property, so the colour set on each group box
                    // also reaches child text inside it that has no value of its own.
                    WIN.tool_ctl.iOtherSetWindow.SavePathGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.iOtherSetWindow.DpiGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.iOtherSetWindow.QualityGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.iOtherSetWindow.MarkGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.iOtherSetWindow.VoiceCheck.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    
                    // SaveFolderTexBox gets its text colour here and its border brush in the
                    // border block further down. A new skin needs both keys for this box.
                    WIN.tool_ctl.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");

                    // The two DPI choices and the DPI text box share one text key, so they always
                    // change colour together within a skin.
                    WIN.tool_ctl.iOtherSetWindow.defaultDpi.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.iOtherSetWindow.DiyDpi.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.tool_ctl.iOtherSetWindow.DpiTexBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.tool_ctl.iOtherSetWindow.LabelJpgQuality.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");

                    // Each of these buttons takes a background and a foreground key as a pair.
                    // Setting only one of the two would leave the other with the previous skin's
                    // value after a switch.
                    WIN.tool_ctl.iOtherSetWindow.bt_browse.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColA");
                    WIN.tool_ctl.iOtherSetWindow.bt_browse.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.tool_ctl.iOtherSetWindow.bt_OpenFolder.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColA");
                    WIN.tool_ctl.iOtherSetWindow.bt_OpenFolder.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.tool_ctl.iOtherSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColA");
                    WIN.tool_ctl.iOtherSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");

                    // ShortcutKey is restyled together with txt_OK, which belongs to
                    // WIN.iShortcutKey rather than to iOtherSetWindow. Each branch gives txt_OK
                    // the same background and text keys as ShortcutKey.
                    WIN.tool_ctl.iOtherSetWindow.ShortcutKey.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColA");
                    WIN.tool_ctl.iOtherSetWindow.ShortcutKey.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    // Button.BackgroundProperty and Button.ForegroundProperty are the inherited
                    // Control fields reached through the derived class name. They are the same
                    // properties the Control spelling above sets.
                    WIN.iShortcutKey.txt_OK.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBgColA");
                    WIN.iShortcutKey.txt_OK.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtDownColA");

                    // TextBox.BorderBrushProperty is the inherited Control.BorderBrushProperty.
                    // Only the three text boxes get a border key, each skin using its own
                    // ModuleTextBoxBorderCol resource.
                    WIN.tool_ctl.iOtherSetWindow.NumberTexBox.SetResourceReference(System.Windows.Controls.TextBox.BorderBrushProperty, "ModuleTextBoxBorderColA");
                    WIN.tool_ctl.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(System.Windows.Controls.TextBox.BorderBrushProperty, "ModuleTextBoxBorderColA");
                    WIN.tool_ctl.iOtherSetWindow.DpiTexBox.SetResourceReference(System.Windows.Controls.TextBox.BorderBrushProperty, "ModuleTextBoxBorderColA");

                    // PreviewBt, CancelPreviewBt and WaterMakeBt use the same background and text
                    // keys as the upper buttons, so in each skin they look the same as the browse,
                    // open-folder and OK buttons.
                    WIN.tool_ctl.iOtherSetWindow.PreviewBt.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBgColA");
                    WIN.tool_ctl.iOtherSetWindow.PreviewBt.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.tool_ctl.iOtherSetWindow.CancelPreviewBt.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBgColA");
                    WIN.tool_ctl.iOtherSetWindow.CancelPreviewBt.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.tool_ctl.iOtherSetWindow.WaterMakeBt.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBgColA");
                    WIN.tool_ctl.iOtherSetWindow.WaterMakeBt.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtDownColA");

                    // The last three groups switch to the ModuleBtBgCol and ModuleBtTxtUpCol keys,
                    // setting them apart from the panel's other buttons in this skin.
                    WIN.tool_ctl.iOtherSetWindow.VideoSetting.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColA");
                    WIN.tool_ctl.iOtherSetWindow.VideoSetting.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    // VideoSettings, TechnicalServices and MessageBoards each get only a
                    // foreground, while VideoSetting, TechnicalService and MessageBoard get both a
                    // background and a foreground.
                    WIN.tool_ctl.iOtherSetWindow.VideoSettings.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.tool_ctl.iOtherSetWindow.TechnicalService.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColA");
                    WIN.tool_ctl.iOtherSetWindow.TechnicalService.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.tool_ctl.iOtherSetWindow.TechnicalServices.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.tool_ctl.iOtherSetWindow.MessageBoard.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColA");
                    WIN.tool_ctl.iOtherSetWindow.MessageBoard.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    // All four branches set this same list of element and property pairs. That
                    // keeps a skin switch a full overwrite. A control added to one branch only
                    // keeps whatever an earlier skin gave it when another skin is chosen.
                    WIN.tool_ctl.iOtherSetWindow.MessageBoards.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");
                }
                else if (CfgHandle.SkinType == 1)
                {
                    // Skin 1 uses B-suffixed keys with jpg images. ModuleBtTxtUpColB covers every
                    // text colour, including the labels and upper buttons that skin 0 draws with a
                    // TxtDown key.
                    ImageBrush brush = new ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_B.jpg"));

                    // As in skin 0, the old Background is cleared before the new image brush is
                    // assigned, and the title below gets the same clear-then-set treatment.
                    WIN.tool_ctl.iOtherSetWindow.OtherSetFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.tool_ctl.iOtherSetWindow.OtherSetFormBg.Background = brush;

                    brush = new ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_B.jpg"));

                    WIN.tool_ctl.iOtherSetWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.tool_ctl.iOtherSetWindow.title.Background = brush;

                    // The title text, labels and buttons all share ModuleBtTxtUpColB, so one
                    // resource change recolours every text element of this skin at once.
                    WIN.tool_ctl.iOtherSetWindow.SetWindowTitle.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");

                    // Skin 1 takes close_n_B.png as its close image, the same file skin 3 uses.
                    WIN.tool_ctl.iOtherSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
                    WIN.tool_ctl.iOtherSetWindow.NumberLabel.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.iOtherSetWindow.NumberTexBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.tool_ctl.iOtherSetWindow.SavePathGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.iOtherSetWindow.DpiGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.iOtherSetWindow.QualityGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.iOtherSetWindow.MarkGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.iOtherSetWindow.VoiceCheck.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    
                    WIN.tool_ctl.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.tool_ctl.iOtherSetWindow.defaultDpi.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.iOtherSetWindow.DiyDpi.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.iOtherSetWindow.DpiTexBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.tool_ctl.iOtherSetWindow.LabelJpgQuality.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");

                    // The upper buttons, txt_OK and the three preview and watermark buttons take
                    // ModuleBgColB as background in this skin.
                    WIN.tool_ctl.iOtherSetWindow.bt_browse.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColB");
                    WIN.tool_ctl.iOtherSetWindow.bt_browse.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.tool_ctl.iOtherSetWindow.bt_OpenFolder.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColB");
                    WIN.tool_ctl.iOtherSetWindow.bt_OpenFolder.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.tool_ctl.iOtherSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColB");
                    WIN.tool_ctl.iOtherSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.tool_ctl.iOtherSetWindow.ShortcutKey.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColB");
                    WIN.tool_ctl.iOtherSetWindow.ShortcutKey.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iShortcutKey.txt_OK.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBgColB");
                    WIN.iShortcutKey.txt_OK.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColB");

                    // The text box borders follow the B resource for this skin, replacing the A
                    // border set by skin 0 when the user switches.
                    WIN.tool_ctl.iOtherSetWindow.NumberTexBox.SetResourceReference(System.Windows.Controls.TextBox.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    WIN.tool_ctl.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(System.Windows.Controls.TextBox.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    WIN.tool_ctl.iOtherSetWindow.DpiTexBox.SetResourceReference(System.Windows.Controls.TextBox.BorderBrushProperty, "ModuleTextBoxBorderColB");

                    WIN.tool_ctl.iOtherSetWindow.PreviewBt.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBgColB");
                    WIN.tool_ctl.iOtherSetWindow.PreviewBt.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.tool_ctl.iOtherSetWindow.CancelPreviewBt.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBgColB");
                    WIN.tool_ctl.iOtherSetWindow.CancelPreviewBt.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.tool_ctl.iOtherSetWindow.WaterMakeBt.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBgColB");
                    WIN.tool_ctl.iOtherSetWindow.WaterMakeBt.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.tool_ctl.iOtherSetWindow.VideoSetting.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColCB");
                    WIN.tool_ctl.iOtherSetWindow.VideoSetting.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.iOtherSetWindow.VideoSettings.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.tool_ctl.iOtherSetWindow.TechnicalService.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColB");
                    WIN.tool_ctl.iOtherSetWindow.TechnicalService.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.iOtherSetWindow.TechnicalServices.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.tool_ctl.iOtherSetWindow.MessageBoard.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColB");
                    WIN.tool_ctl.iOtherSetWindow.MessageBoard.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.tool_ctl.iOtherSetWindow.MessageBoards.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColB");
                }
                else if (CfgHandle.SkinType == 2)
                {
                    // Skin 2 loads E-suffixed png images. It reuses the A text key
                    // ModuleBtTxtUpColA, and draws every button background, including the last
                    // three groups, with ModuleBtBgColC and every border with
                    // ModuleTextBoxBorderColC.
                    ImageBrush brush = new ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_E.png"));

                    WIN.tool_ctl.iOtherSetWindow.OtherSetFormBg.Background = brush;

                    // A second brush is built from the E title image and assigned straight to the
                    // title's Background, with no ClearValue first.
                    brush = new ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_E.png"));

                    WIN.tool_ctl.iOtherSetWindow.title.Background = brush;

                    // Unlike skin 0, which gives labels ModuleBtTxtDownColA, skin 2 uses
                    // ModuleBtTxtUpColA for the title and for all other text.
                    WIN.tool_ctl.iOtherSetWindow.SetWindowTitle.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");

                    // Skin 2 shares close_n.png with skin 0 instead of having its own close image.
                    WIN.tool_ctl.iOtherSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
                    WIN.tool_ctl.iOtherSetWindow.NumberLabel.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.tool_ctl.iOtherSetWindow.NumberTexBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.tool_ctl.iOtherSetWindow.SavePathGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.tool_ctl.iOtherSetWindow.DpiGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.tool_ctl.iOtherSetWindow.QualityGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.tool_ctl.iOtherSetWindow.MarkGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.tool_ctl.iOtherSetWindow.VoiceCheck.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");
                    
                    WIN.tool_ctl.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.tool_ctl.iOtherSetWindow.defaultDpi.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.tool_ctl.iOtherSetWindow.DiyDpi.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.tool_ctl.iOtherSetWindow.DpiTexBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.tool_ctl.iOtherSetWindow.LabelJpgQuality.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");

                    // In skin 2 the upper buttons get the same ModuleBtBgColC background as the
                    // last three groups, so this skin does not set those groups apart by
                    // background.
                    WIN.tool_ctl.iOtherSetWindow.bt_browse.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBtBgColC");
                    WIN.tool_ctl.iOtherSetWindow.bt_browse.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.tool_ctl.iOtherSetWindow.bt_OpenFolder.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBtBgColC");
                    WIN.tool_ctl.iOtherSetWindow.bt_OpenFolder.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.tool_ctl.iOtherSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBtBgColC");
                    WIN.tool_ctl.iOtherSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.tool_ctl.iOtherSetWindow.ShortcutKey.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBtBgColC");
                    WIN.tool_ctl.iOtherSetWindow.ShortcutKey.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");
                    // txt_OK follows ShortcutKey again, here with the C background and the A text
                    // key.
                    WIN.iShortcutKey.txt_OK.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColC");
                    WIN.iShortcutKey.txt_OK.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");

                    // The three text boxes use ModuleTextBoxBorderColC, so their borders match
                    // this skin's C button backgrounds.
                    WIN.tool_ctl.iOtherSetWindow.NumberTexBox.SetResourceReference(System.Windows.Controls.TextBox.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.tool_ctl.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(System.Windows.Controls.TextBox.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.tool_ctl.iOtherSetWindow.DpiTexBox.SetResourceReference(System.Windows.Controls.TextBox.BorderBrushProperty, "ModuleTextBoxBorderColC");

                    WIN.tool_ctl.iOtherSetWindow.PreviewBt.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColC");
                    WIN.tool_ctl.iOtherSetWindow.PreviewBt.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.tool_ctl.iOtherSetWindow.CancelPreviewBt.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColC");
                    WIN.tool_ctl.iOtherSetWindow.CancelPreviewBt.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.tool_ctl.iOtherSetWindow.WaterMakeBt.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColC");
                    WIN.tool_ctl.iOtherSetWindow.WaterMakeBt.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");

                    // The last three groups repeat the same C background and A text key as the
                    // rest of the panel in this skin.
                    WIN.tool_ctl.iOtherSetWindow.VideoSetting.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColC");
                    WIN.tool_ctl.iOtherSetWindow.VideoSetting.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.tool_ctl.iOtherSetWindow.VideoSettings.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.tool_ctl.iOtherSetWindow.TechnicalService.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColC");
                    WIN.tool_ctl.iOtherSetWindow.TechnicalService.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.tool_ctl.iOtherSetWindow.TechnicalServices.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.tool_ctl.iOtherSetWindow.MessageBoard.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColC");
                    WIN.tool_ctl.iOtherSetWindow.MessageBoard.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.tool_ctl.iOtherSetWindow.MessageBoards.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColA");
                }
                else if (CfgHandle.SkinType == 3)
                {
                    // Skin 3 uses D-suffixed keys with png images. It follows skin 0's split:
                    // ModuleBtTxtUpColD for the title and last three groups, ModuleBtTxtDownColD
                    // for labels and the upper buttons.
                    ImageBrush brush = new ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_D.png"));

                    // The panel background is cleared before the D image brush is assigned, as in
                    // skins 0 and 1.
                    WIN.tool_ctl.iOtherSetWindow.OtherSetFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.tool_ctl.iOtherSetWindow.OtherSetFormBg.Background = brush;

                    brush = new ImageBrush();
                    brush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_D.png"));

                    WIN.tool_ctl.iOtherSetWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.tool_ctl.iOtherSetWindow.title.Background = brush;

                    // The title takes the Up text key while the labels below take the Down key, so
                    // both resources must exist for this skin to show fully.
                    WIN.tool_ctl.iOtherSetWindow.SetWindowTitle.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColD");

                    // Skin 3 reuses close_n_B.png from skin 1.
                    WIN.tool_ctl.iOtherSetWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
                    // Labels, group boxes and text boxes from here on take ModuleBtTxtDownColD
                    // until the last three button groups.
                    WIN.tool_ctl.iOtherSetWindow.NumberLabel.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.iOtherSetWindow.NumberTexBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.tool_ctl.iOtherSetWindow.SavePathGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.iOtherSetWindow.DpiGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.iOtherSetWindow.QualityGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.iOtherSetWindow.MarkGroupBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.iOtherSetWindow.VoiceCheck.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");
                    
                    WIN.tool_ctl.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.tool_ctl.iOtherSetWindow.defaultDpi.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.iOtherSetWindow.DiyDpi.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.tool_ctl.iOtherSetWindow.DpiTexBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.tool_ctl.iOtherSetWindow.LabelJpgQuality.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");

                    // The upper buttons take ModuleBgColD, a different key from the ModuleBtBgColD
                    // given to the last three groups.
                    WIN.tool_ctl.iOtherSetWindow.bt_browse.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColD");
                    WIN.tool_ctl.iOtherSetWindow.bt_browse.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.tool_ctl.iOtherSetWindow.bt_OpenFolder.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColD");
                    WIN.tool_ctl.iOtherSetWindow.bt_OpenFolder.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.tool_ctl.iOtherSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColD");
                    WIN.tool_ctl.iOtherSetWindow.Bt_ok.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.tool_ctl.iOtherSetWindow.ShortcutKey.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColD");
                    WIN.tool_ctl.iOtherSetWindow.ShortcutKey.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");
                    // txt_OK follows ShortcutKey with the D background and Down text keys.
                    WIN.iShortcutKey.txt_OK.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBgColD");
                    WIN.iShortcutKey.txt_OK.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtDownColD");

                    // The three text box borders take ModuleTextBoxBorderColD in this skin.
                    WIN.tool_ctl.iOtherSetWindow.NumberTexBox.SetResourceReference(System.Windows.Controls.TextBox.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.tool_ctl.iOtherSetWindow.SaveFolderTexBox.SetResourceReference(System.Windows.Controls.TextBox.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.tool_ctl.iOtherSetWindow.DpiTexBox.SetResourceReference(System.Windows.Controls.TextBox.BorderBrushProperty, "ModuleTextBoxBorderColD");

                    WIN.tool_ctl.iOtherSetWindow.PreviewBt.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBgColD");
                    WIN.tool_ctl.iOtherSetWindow.PreviewBt.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.tool_ctl.iOtherSetWindow.CancelPreviewBt.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBgColD");
                    WIN.tool_ctl.iOtherSetWindow.CancelPreviewBt.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.tool_ctl.iOtherSetWindow.WaterMakeBt.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBgColD");
                    WIN.tool_ctl.iOtherSetWindow.WaterMakeBt.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtDownColD");

                    // As in skin 0, the last three groups switch to the Bt background and Up text
                    // keys, here with the D suffix.
                    WIN.tool_ctl.iOtherSetWindow.VideoSetting.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColD");
                    WIN.tool_ctl.iOtherSetWindow.VideoSetting.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.tool_ctl.iOtherSetWindow.VideoSettings.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColD");

                    WIN.tool_ctl.iOtherSetWindow.TechnicalService.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColD");
                    WIN.tool_ctl.iOtherSetWindow.TechnicalService.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.tool_ctl.iOtherSetWindow.TechnicalServices.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColD");

                    // This is the last branch. A negative SkinType or one above 3 matches none of
                    // them, so the method returns without touching the panel and the previous skin
                    // stays visible.
                    WIN.tool_ctl.iOtherSetWindow.MessageBoard.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBtBgColD");
                    WIN.tool_ctl.iOtherSetWindow.MessageBoard.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.tool_ctl.iOtherSetWindow.MessageBoards.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColD");
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
