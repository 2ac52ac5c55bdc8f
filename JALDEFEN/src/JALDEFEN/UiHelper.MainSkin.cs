/*
 * Restyles the main window for one of four skins chosen by CfgHandle.SkinType, using one static
 * method that reaches into the window's named elements and into the module controls it hosts. Each
 * branch replaces background images with new ImageBrush and BitmapImage objects. It binds
 * foregrounds, borders and styles to resource keys whose A, B, C or D suffix matches skin 0, 1, 2
 * or 3. After the branch, a shared tail sets the two card image borders and calls two further
 * helpers for every SkinType value. All of this sits inside a try block whose catch discards any
 * exception, so a failure part-way leaves the window only partly restyled.
 */
using System;
using RisCaptureLib;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace JALDEFEN
{
    public partial class UiHelper
    {
        #region UI皮肤
        /// <summary>
        /// The method reads CfgHandle.SkinType and CfgHandle.iModuleType itself instead of taking
        /// them as parameters, so a caller sets the configuration first and calls this afterwards.
        /// It must run on the thread that owns WIN, because WPF elements throw when touched from
        /// another thread, and that exception would be swallowed here with nothing changed. Brushes
        /// and image sources are assigned as fixed objects that do not follow resource changes, so
        /// every skin switch has to call this again. The SetResourceReference calls, by contrast,
        /// keep tracking their keys after this returns.
        /// </summary>
        public static void MainUiSkinChange(MainWindow WIN)
        {
            // The try wraps every step, including the tail after the skin branches. A pack
            // resource that cannot be loaded, a null WIN or a null child control throws and
            // reaches the empty handler, which ends the method at that step. Elements handled
            // before the failure keep their new look, and later ones keep whatever look they had
            // before the call.
            try
            {
                // Only the values 0 to 3 are handled, in an if/else-if chain. Any other value
                // matches no branch, so no background, style or colour changes. The tail still
                // runs, giving the card borders SlateGray and calling the two helpers at the end.
                // Skin 0 is the only branch that combines "Down" text keys in the modules with
                // caption images without a suffix. Skin 3 also uses "Down" keys, but with the "_B"
                // caption images.
                if (CfgHandle.SkinType == 0)//蓝
                {
                    // The title brush is the only brush in this branch whose Stretch is set
                    // explicitly. The later brushes keep the ImageBrush default, which is also
                    // Fill, so every image here is stretched to fill its element without keeping
                    // its aspect ratio.
                    ImageBrush bgBrush = new ImageBrush();
                    bgBrush.Stretch = System.Windows.Media.Stretch.Fill;
                    // Absolute pack URIs name files packaged with the application. Skin 0 loads
                    // the names without a suffix, while skins 1, 2 and 3 load the same names with
                    // _B, _C or _D added. Skins 2 and 3 also switch the extension from .jpg to
                    // .png.
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title.jpg"));
                    // Assigning the brush sets a local value on TitleTop, which outranks any
                    // Background supplied by a style setter, so the image shows whatever the
                    // element's style says. Skins 1 to 3 call ClearValue before this assignment
                    // and skin 0 does not, but a plain assignment replaces an existing local value
                    // either way.
                    WIN.TitleTop.Background = bgBrush;

                    // SetResourceReference behaves like a DynamicResource in XAML: the key is
                    // looked up now and again whenever the resource dictionaries holding it
                    // change. A key missing from every dictionary raises no exception at this
                    // call. The window title text takes the "Up" key in all four skins.
                    WIN.SoftNameLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    // Each new ImageBrush replaces only the local variable, so the title keeps its
                    // own brush while the next image gets a separate instance.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon.jpg"));
                    // ClearValue removes whatever local value or resource reference
                    // MergeSelectArea held for Background, for example one set in XAML or by an
                    // earlier call. The new brush then becomes its only local value.
                    WIN.MergeSelectArea.ClearValue(Border.BackgroundProperty);
                    WIN.MergeSelectArea.Background = bgBrush;
                    // The two direction radio buttons take the "Down" text key in skins 0 and 3
                    // and the "Up" key in skins 1 and 2. Because these are references, a later
                    // change to the resource recolours them without another call here.
                    WIN.XDireRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.YDireRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");

                    // The four caption button images use relative URIs instead of the pack form
                    // used for the brushes. Skin 0 and skin 2 load these same four files without a
                    // suffix, while skins 1 and 3 load the "_B" variants.
                    WIN.skinbt.Source = new BitmapImage(new Uri("/Images/skin_n.png", UriKind.Relative));
                    WIN.minbt.Source = new BitmapImage(new Uri("/Images/min_n.png", UriKind.Relative));
                    WIN.maxbt.Source = new BitmapImage(new Uri("/Images/normal_n.png", UriKind.Relative));
                    WIN.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));



                    // The local Background is cleared first because a local value outranks any
                    // style setter. A background left on bt_shoot would otherwise hide whatever
                    // background its new style provides. The style is attached by key, so
                    // replacing that resource later restyles the button as well.
                    WIN.bt_shoot.ClearValue(System.Windows.Controls.Control.BackgroundProperty);
                    // Skin 0 gives bt_shoot ShootButtonStyle and bt_export ExportButtonStyle1.
                    // Skin 1 uses ShootButtonStyleB and ExportButtonStyle2. Skins 2 and 3 give
                    // both buttons the same style, ShootButtonStyleC or ShootButtonStyleD.
                    WIN.bt_shoot.SetResourceReference(FrameworkElement.StyleProperty, "ShootButtonStyle");
                    // As a local value, this foreground reference outranks any Foreground setter
                    // inside the style, whatever order the two calls run in. The button text
                    // therefore always follows the "Up" key of the current skin.
                    WIN.bt_shoot.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    // bt_export goes through the same clear-then-style sequence as bt_shoot, so a
                    // leftover local Background cannot mask the background its style supplies.
                    WIN.bt_export.ClearValue(System.Windows.Controls.Control.BackgroundProperty);
                    WIN.bt_export.SetResourceReference(FrameworkElement.StyleProperty, "ExportButtonStyle1");
                    WIN.bt_export.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    // The function button area gets its background before UpdateFuntionButtonUI
                    // runs, and every branch keeps that order.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_moudle.jpg"));
                    WIN.FunctionBtArea.Background = bgBrush;

                    // Each branch calls this at the same point, with the current
                    // CfgHandle.iModuleType: after the function area background and before the
                    // four text buttons are restyled. It is reached only from inside the branches,
                    // so an out-of-range SkinType skips it entirely.
                    UpdateFuntionButtonUI(WIN,CfgHandle.iModuleType);


                    // ClearValue drops the current Style, whether set locally or through an
                    // earlier resource reference, before the new reference is attached.
                    // Button.StyleProperty and FrameworkElement.StyleProperty are the same
                    // dependency property. All four text buttons share TextButtonStyle1 in skin 0,
                    // and skins 1, 2 and 3 use TextButtonStyle2, 3 and 4 in turn.
                    WIN.EditBt.ClearValue(Button.StyleProperty);
                    WIN.EditBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle1");
                    WIN.OcrBt.ClearValue(Button.StyleProperty);
                    WIN.OcrBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle1");
                    WIN.SetBt.ClearValue(Button.StyleProperty);
                    WIN.SetBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle1");
                    WIN.HelpBt.ClearValue(Button.StyleProperty);
                    WIN.HelpBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle1");

                    // One brush object serves FunctionPanel and the CtlBg element of all eight
                    // module controls, so they all show the same bg_function image. Giving one of
                    // them a different brush later would not change the others.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_function.jpg"));
                    WIN.FunctionPanel.Background = bgBrush;

                    // These assignments reach into child members of each module control. UdiskMod
                    // receives only this background in every skin: none of its labels or combo
                    // boxes are restyled anywhere in the method.
                    WIN.DocumentMod.CtlBg.Background = bgBrush;
                    WIN.BooktMod.CtlBg.Background = bgBrush;
                    WIN.BarQrMod.CtlBg.Background = bgBrush;
                    WIN.CertMod.CtlBg.Background = bgBrush;
                    WIN.RecordtMod.CtlBg.Background = bgBrush;
                    WIN.UdiskMod.CtlBg.Background = bgBrush;
                    WIN.OcrMod.CtlBg.Background = bgBrush;
                    WIN.ContractMod.CtlBg.Background = bgBrush;

                    // PreviewImgBg takes an image source rather than a brush, so it gets a
                    // BitmapImage directly. Skins 1, 2 and 3 load bg_preview with the _B, _C or _D
                    // suffix instead.
                    WIN.PreviewImgBg.Source = new BitmapImage(new Uri("/Images/bg_preview.jpg", UriKind.Relative));


                    // A single bg_imglist brush again serves several elements: the right panel,
                    // the preview and combine lists, the photo list and the strip under it all
                    // paint with the same object.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_imglist.jpg"));
                    WIN.RightPanel.Background = bgBrush;
                    WIN.PreviewImgList.Background = bgBrush;
                    WIN.CombineImgList.Background = bgBrush;
                    WIN.PhotoList.Background = bgBrush;
                    WIN.PhotoListBotteomBg.Background = bgBrush;
                    // CardCombineLabel gets both a background and a foreground reference. Its
                    // background key ModuleBgColA is the same one the contract import buttons use
                    // further down in this branch.
                    WIN.CardCombineLabel.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColA");
                    WIN.CardCombineLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    // FrontLabel and BackLabel use the "Down" key in skins 0 and 3 and the "Up"
                    // key in skins 1 and 2. In each skin this matches the foreground given to
                    // CardCombineLabel.
                    WIN.FrontLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BackLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");

                    // bg_tool is a .png in every skin, including skins 0 and 1, whose other
                    // background images are .jpg files.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_tool.png"));
                    WIN.tool_ctl.CtlBg.Background = bgBrush;
                    // The eleven toolbar icons are loaded with the _a suffix in skins 0 and 3 and
                    // without a suffix in skins 1 and 2. They are set on each button's Image
                    // property as fixed objects, so each skin switch replaces them again.
                    WIN.tool_ctl.bt_set.Image = new BitmapImage(new Uri("/Images/bt_set_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_rotatel.Image = new BitmapImage(new Uri("/Images/bt_rotatel_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_rotater.Image = new BitmapImage(new Uri("/Images/bt_rotater_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_zoomin.Image = new BitmapImage(new Uri("/Images/bt_zoomin_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_zoomout.Image = new BitmapImage(new Uri("/Images/bt_zoomout_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_cut.Image = new BitmapImage(new Uri("/Images/bt_cut_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_truesize.Image = new BitmapImage(new Uri("/Images/bt_truesize_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_bestsize.Image = new BitmapImage(new Uri("/Images/bt_bestsize_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_focus.Image = new BitmapImage(new Uri("/Images/bt_focus_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_assistcam.Image = new BitmapImage(new Uri("/Images/bt_assistcam_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_fullscreen.Image = new BitmapImage(new Uri("/Images/bt_fullscreen_a.png", UriKind.Relative));

                    // In skin 0 the bottom panel labels take the "Up" key, while the module labels
                    // below take the "Down" key. The bottom labels also use "Up" in skins 1 and 2;
                    // only skin 3 gives them the "Down" key.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_bottom.jpg"));
                    WIN.BottomPanel.Background = bgBrush;
                    WIN.DevLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.VideoFormatLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ResolutionLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.VersionLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    // Only skin 0 uses ComboBoxStyle2, and only for these three bottom combo
                    // boxes; every module combo box in this skin uses ComboBoxStyle1. Skin 1 gives
                    // the bottom boxes ComboBoxStyle1, skin 2 ComboBoxStyle3 and skin 3
                    // ComboBoxStyle4, matching each skin's module boxes.
                    WIN.DevNameCbBox.SetResourceReference(System.Windows.Controls.Control.StyleProperty, "ComboBoxStyle2");
                    WIN.VideoFormatCbBox.SetResourceReference(System.Windows.Controls.Control.StyleProperty, "ComboBoxStyle2");
                    WIN.ResolutionCbBox.SetResourceReference(System.Windows.Controls.Control.StyleProperty, "ComboBoxStyle2");

                    
                    // Label.ForegroundProperty and Control.ForegroundProperty are the same
                    // dependency property under different owners, so labels and other controls
                    // here follow their keys the same way. The document module's eight labels take
                    // the "Down" key in skin 0.
                    WIN.DocumentMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.DocumentMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.DocumentMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.DocumentMod.LabelLang.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.DocumentMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.DocumentMod.LabelPageType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.DocumentMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.DocumentMod.LabelScanMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    // DelEgCheckBox receives a background key as well as a foreground key.
                    // TextDirCheckBox receives only a foreground key, and that holds in every
                    // skin.
                    WIN.DocumentMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.DocumentMod.TextDirCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    // The prefix text box takes its text colour from the skin's text key and its
                    // border from ModuleTextBoxBorderColA. Every module that has a PrefixTextBox
                    // gets this same pair of references in all four skins, each with the skin's
                    // own suffix.
                    WIN.DocumentMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.DocumentMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColA");
                    WIN.DocumentMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");

                    // Control.StyleProperty is FrameworkElement.StyleProperty reached through a
                    // derived type, so attaching the style by key replaces the combo box's style
                    // outright. All seven document combo boxes use ComboBoxStyle1 in skins 0 and
                    // 1, ComboBoxStyle3 in skin 2 and ComboBoxStyle4 in skin 3.
                    WIN.DocumentMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.DocumentMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.DocumentMod.PageModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.DocumentMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.DocumentMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.DocumentMod.ScanModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.DocumentMod.LanguageCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");


                    // The book module repeats the document module's eight labels and adds
                    // LabelZpMode. No check boxes are touched for it here, only the labels, the
                    // prefix text box and eight combo boxes that include ZhanPingCbBox.
                    WIN.BooktMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BooktMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BooktMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BooktMod.LabelLang.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BooktMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BooktMod.LabelPageType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BooktMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BooktMod.LabelScanMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BooktMod.LabelZpMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BooktMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BooktMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");

                    WIN.BooktMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BooktMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BooktMod.PageModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BooktMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BooktMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BooktMod.ScanModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BooktMod.LanguageCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BooktMod.ZhanPingCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");

                    // The certificate module gets five labels, one fewer than the document
                    // module's set minus language, page and scan mode. Its two check boxes,
                    // DelEgCheckBox and CombineCheckBox, each get a text key and the
                    // ModuleCheckBoxCol key for the background.
                    WIN.CertMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.CertMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.CertMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.CertMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.CertMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");

                    // ExportExcelLabel is set through Control.ForegroundProperty rather than
                    // Label.ForegroundProperty, which is the same property, so it behaves like the
                    // labels above.
                    WIN.CertMod.ExportExcelLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.CertMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.CertMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.CertMod.CombineCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.CertMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColA");
                    WIN.CertMod.CombineCheckBox.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColA");
                    WIN.CertMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");

                    // The certificate module has five combo boxes, without page mode, scan mode or
                    // language boxes. All of them take the skin's module combo box style,
                    // ComboBoxStyle1 here.
                    WIN.CertMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.CertMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.CertMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.CertMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.CertMod.ExcelModelCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");

                    // In skins 0 and 1 the barcode module's LabelScanMode is not touched, although
                    // its ScanModeCbBox is restyled; skins 2 and 3 do set that label. After a
                    // switch from skin 2 or 3 to skin 0 or 1, the label keeps the C or D reference
                    // from the earlier call.
                    WIN.BarQrMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BarQrMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BarQrMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BarQrMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BarQrMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BarQrMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    // BarCodeRd and QrCodeRd are styled like the check boxes elsewhere: a text key
                    // for the foreground and ModuleCheckBoxColA for the background.
                    WIN.BarQrMod.BarCodeRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BarQrMod.QrCodeRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BarQrMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");
                    WIN.BarQrMod.BarCodeRd.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColA");
                    WIN.BarQrMod.QrCodeRd.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColA");


                    // The barcode module's five combo boxes include ScanModeCbBox but no page mode
                    // or language box.
                    WIN.BarQrMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BarQrMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BarQrMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BarQrMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BarQrMod.ScanModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");



                    // The recording module has its own labels for source, frame rate and type plus
                    // the shared name type and prefix labels. No colour mode, crop or format
                    // labels are touched for it in any skin.
                    WIN.RecordtMod.LabelRecSource.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.RecordtMod.LabelRecFps.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.RecordtMod.LabelRecType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.RecordtMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.RecordtMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.RecordtMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.RecordtMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");

                    // Its four combo boxes, for source, type, frame rate and name type, follow the
                    // same module combo box style as the rest of the skin.
                    WIN.RecordtMod.RecSrcCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.RecordtMod.RecTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.RecordtMod.RecFpsCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.RecordtMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");



                    // The OCR module gets two labels, four format radio buttons and one language
                    // combo box. No prefix text box is restyled for it.
                    WIN.OcrMod.LabelLang.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.OcrMod.LabelOcrFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");


                    // Each OCR radio button gets a text key for the foreground and the check box
                    // key for the background, the same pattern the barcode radio buttons use.
                    WIN.OcrMod.DocRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.OcrMod.XlsRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.OcrMod.TxtRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.OcrMod.PdfRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.OcrMod.DocRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColA");
                    WIN.OcrMod.XlsRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColA");
                    WIN.OcrMod.TxtRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColA");
                    WIN.OcrMod.PdfRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColA");

                    WIN.OcrMod.LanguageCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    



                    // The contract module restyles seven labels, including the seal and sign
                    // labels, plus three import buttons. Button.ForegroundProperty is again the
                    // shared foreground property, so the buttons follow the key like the labels.
                    WIN.ContractMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.ContractMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.ContractMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.ContractMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.ContractMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.ContractMod.LabelSeal.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.ContractMod.LabelSign.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.ContractMod.Bt_ImportSeal.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.ContractMod.Bt_ImportSign.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.ContractMod.Bt_ImportImage.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");


                    WIN.ContractMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.ContractMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");

                    // The import buttons take ModuleBgColA as background, the same key as
                    // CardCombineLabel in this skin. Skins 1 and 3 follow that pattern with
                    // ModuleBgColB and ModuleBgColD, while skin 2 uses the key ModuleBtBgColC
                    // instead of ModuleBgColC.
                    WIN.ContractMod.Bt_ImportSeal.SetResourceReference(Button.BackgroundProperty, "ModuleBgColA");
                    WIN.ContractMod.Bt_ImportSign.SetResourceReference(Button.BackgroundProperty, "ModuleBgColA");
                    WIN.ContractMod.Bt_ImportImage.SetResourceReference(Button.BackgroundProperty, "ModuleBgColA");


                    // The contract module's six combo boxes include SealCbBox and SignCbBox. After
                    // this the branch ends and control passes to the shared card border step.
                    WIN.ContractMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.ContractMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.ContractMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.ContractMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.ContractMod.SealCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.ContractMod.SignCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");


                }
                else if (CfgHandle.SkinType == 1)  //浅绿
                {
                    // Skin 1 follows skin 0 step for step with _B images and B keys. Its direction
                    // radios, card labels, module labels and check boxes take the "Up" text key
                    // instead of "Down". The caption images, button styles, toolbar icons and
                    // bottom combo box style also differ, as noted at each step.
                    ImageBrush bgBrush = new ImageBrush();
                    bgBrush.Stretch = System.Windows.Media.Stretch.Fill;
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_B.jpg"));
                    // Clearing with Panel.BackgroundProperty removes any local value or resource
                    // reference on TitleTop, and the assignment then sets the new brush. Skins 1,
                    // 2 and 3 all clear first, while skin 0 assigns directly, and both paths leave
                    // the same single local value.
                    WIN.TitleTop.ClearValue(Panel.BackgroundProperty);
                    WIN.TitleTop.Background = bgBrush;

                    // ModuleBtTxtUpColB colours the title text, in line with the "Up" key that
                    // every skin uses for this label.
                    WIN.SoftNameLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");

                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_B.jpg"));
                    WIN.MergeSelectArea.ClearValue(Border.BackgroundProperty);
                    WIN.MergeSelectArea.Background = bgBrush;
                    // Unlike skins 0 and 3, the X and Y direction radio buttons here use the "Up"
                    // key, in line with the module text in this skin.
                    WIN.XDireRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.YDireRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");

                    // Skin 1 shares these four _B caption images with skin 3, while skins 0 and 2
                    // load the files without a suffix.
                    WIN.skinbt.Source = new BitmapImage(new Uri("/Images/skin_n_B.png", UriKind.Relative));
                    WIN.minbt.Source = new BitmapImage(new Uri("/Images/min_n_B.png", UriKind.Relative));
                    WIN.maxbt.Source = new BitmapImage(new Uri("/Images/normal_n_B.png", UriKind.Relative));
                    WIN.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));

                    // bt_shoot takes ShootButtonStyleB and bt_export takes ExportButtonStyle2, so
                    // the two buttons keep separate styles as in skin 0. Skins 2 and 3 give both
                    // the same style.
                    WIN.bt_shoot.ClearValue(System.Windows.Controls.Control.BackgroundProperty);
                    WIN.bt_shoot.SetResourceReference(FrameworkElement.StyleProperty, "ShootButtonStyleB");
                    WIN.bt_shoot.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.bt_export.ClearValue(System.Windows.Controls.Control.BackgroundProperty);
                    WIN.bt_export.SetResourceReference(FrameworkElement.StyleProperty, "ExportButtonStyle2");
                    WIN.bt_export.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");

                    // The function button area background is set before UpdateFuntionButtonUI, the
                    // same order as in the other branches.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_moudle_B.jpg"));
                    WIN.FunctionBtArea.Background = bgBrush;

                    UpdateFuntionButtonUI(WIN, CfgHandle.iModuleType);

                    // In this skin the four text buttons share TextButtonStyle2, each cleared
                    // first so no earlier local style survives.
                    WIN.EditBt.ClearValue(Button.StyleProperty);
                    WIN.EditBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle2");
                    WIN.OcrBt.ClearValue(Button.StyleProperty);
                    WIN.OcrBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle2");
                    WIN.SetBt.ClearValue(Button.StyleProperty);
                    WIN.SetBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle2");
                    WIN.HelpBt.ClearValue(Button.StyleProperty);
                    WIN.HelpBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle2");


                    // The bg_function_B brush is shared by FunctionPanel and the eight module
                    // backgrounds below, as in skin 0.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_function_B.jpg"));
                    WIN.FunctionPanel.Background = bgBrush;

                    // Skins 0 and 1 never set or clear DocumentMod's own Foreground, unlike skins
                    // 2 and 3. A reference left there by one of those skins therefore stays in
                    // place after switching to this one.
                    WIN.DocumentMod.CtlBg.Background = bgBrush;
                    WIN.BooktMod.CtlBg.Background = bgBrush;
                    WIN.BarQrMod.CtlBg.Background = bgBrush;
                    WIN.CertMod.CtlBg.Background = bgBrush;
                    WIN.RecordtMod.CtlBg.Background = bgBrush;
                    WIN.UdiskMod.CtlBg.Background = bgBrush;
                    WIN.OcrMod.CtlBg.Background = bgBrush;
                    WIN.ContractMod.CtlBg.Background = bgBrush;

                    // The preview background takes bg_preview_B.jpg directly as an image source.
                    WIN.PreviewImgBg.Source = new BitmapImage(new Uri("/Images/bg_preview_B.jpg", UriKind.Relative));
                    

                    // One bg_imglist_B brush paints the right panel, the three lists and the strip
                    // under the photo list.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_imglist_B.jpg"));
                    WIN.RightPanel.Background = bgBrush;
                    WIN.PreviewImgList.Background = bgBrush;
                    WIN.CombineImgList.Background = bgBrush;
                    WIN.PhotoList.Background = bgBrush;
                    WIN.PhotoListBotteomBg.Background = bgBrush;
                    // CardCombineLabel takes ModuleBgColB as background, the key the contract
                    // import buttons also use in this skin, and the "Up" key for text.
                    WIN.CardCombineLabel.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColB");
                    WIN.CardCombineLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.FrontLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BackLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    
                    // bg_tool_B is a .png, while the other skin 1 backgrounds are .jpg files.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_tool_B.png"));
                    WIN.tool_ctl.CtlBg.Background = bgBrush;
                    // Skins 1 and 2 load the toolbar icons without the _a suffix that skins 0 and
                    // 3 use.
                    WIN.tool_ctl.bt_set.Image = new BitmapImage(new Uri("/Images/bt_set.png", UriKind.Relative));
                    WIN.tool_ctl.bt_rotatel.Image = new BitmapImage(new Uri("/Images/bt_rotatel.png", UriKind.Relative));
                    WIN.tool_ctl.bt_rotater.Image = new BitmapImage(new Uri("/Images/bt_rotater.png", UriKind.Relative));
                    WIN.tool_ctl.bt_zoomin.Image = new BitmapImage(new Uri("/Images/bt_zoomin.png", UriKind.Relative));
                    WIN.tool_ctl.bt_zoomout.Image = new BitmapImage(new Uri("/Images/bt_zoomout.png", UriKind.Relative));
                    WIN.tool_ctl.bt_cut.Image = new BitmapImage(new Uri("/Images/bt_cut.png", UriKind.Relative));
                    WIN.tool_ctl.bt_truesize.Image = new BitmapImage(new Uri("/Images/bt_truesize.png", UriKind.Relative));
                    WIN.tool_ctl.bt_bestsize.Image = new BitmapImage(new Uri("/Images/bt_bestsize.png", UriKind.Relative));
                    WIN.tool_ctl.bt_focus.Image = new BitmapImage(new Uri("/Images/bt_focus.png", UriKind.Relative));
                    WIN.tool_ctl.bt_assistcam.Image = new BitmapImage(new Uri("/Images/bt_assistcam.png", UriKind.Relative));
                    WIN.tool_ctl.bt_fullscreen.Image = new BitmapImage(new Uri("/Images/bt_fullscreen.png", UriKind.Relative));


                    // The bottom panel labels take the "Up" key in this skin, the same as skins 0
                    // and 2.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_bottom_B.jpg"));
                    WIN.BottomPanel.Background = bgBrush;
                    WIN.DevLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.VideoFormatLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ResolutionLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.VersionLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    // In skin 1 the bottom combo boxes use ComboBoxStyle1, the same style as every
                    // module combo box in this skin; skin 0 uses ComboBoxStyle2 here instead.
                    WIN.DevNameCbBox.SetResourceReference(System.Windows.Controls.Control.StyleProperty, "ComboBoxStyle1");
                    WIN.VideoFormatCbBox.SetResourceReference(System.Windows.Controls.Control.StyleProperty, "ComboBoxStyle1");
                    WIN.ResolutionCbBox.SetResourceReference(System.Windows.Controls.Control.StyleProperty, "ComboBoxStyle1");

                    // In this skin the document module's labels, check boxes and prefix text box
                    // all take ModuleBtTxtUpColB. Check box backgrounds use ModuleCheckBoxColB and
                    // the text box border uses ModuleTextBoxBorderColB.
                    WIN.DocumentMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.DocumentMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.DocumentMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.DocumentMod.LabelLang.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.DocumentMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.DocumentMod.LabelPageType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.DocumentMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.DocumentMod.LabelScanMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.DocumentMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.DocumentMod.TextDirCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.DocumentMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.DocumentMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColB");
                    WIN.DocumentMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    // Skin 1 has no combo box style of its own for the modules and reuses
                    // ComboBoxStyle1 from skin 0.
                    WIN.DocumentMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.DocumentMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.DocumentMod.PageModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.DocumentMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.DocumentMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.DocumentMod.ScanModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.DocumentMod.LanguageCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");

                    // Book module labels, including LabelZpMode, take the "Up" key here.
                    WIN.BooktMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BooktMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BooktMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BooktMod.LabelLang.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BooktMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BooktMod.LabelPageType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BooktMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BooktMod.LabelScanMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BooktMod.LabelZpMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.BooktMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BooktMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");

                    // All eight book combo boxes, including ZhanPingCbBox, take ComboBoxStyle1.
                    WIN.BooktMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BooktMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BooktMod.PageModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BooktMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BooktMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BooktMod.ScanModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BooktMod.LanguageCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BooktMod.ZhanPingCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");


                    // Certificate labels and check boxes take the "Up" key, with the B check box
                    // background and text box border keys.
                    WIN.CertMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.CertMod.ExportExcelLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertMod.CombineCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColB");
                    WIN.CertMod.CombineCheckBox.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColB");
                    WIN.CertMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");

                    // Certificate combo boxes, including ExcelModelCbBox, take ComboBoxStyle1.
                    WIN.CertMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.CertMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.CertMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.CertMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.CertMod.ExcelModelCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");


                    // As in skin 0, LabelScanMode of the barcode module is left alone here, so it
                    // keeps any reference set by an earlier skin 2 or 3 call.
                    WIN.BarQrMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrMod.BarCodeRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrMod.QrCodeRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    WIN.BarQrMod.BarCodeRd.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColB");
                    WIN.BarQrMod.QrCodeRd.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColB");

                    // The barcode module's five combo boxes take ComboBoxStyle1.
                    WIN.BarQrMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BarQrMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BarQrMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BarQrMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.BarQrMod.ScanModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");

                    
                    // Recording module labels and its prefix text box take the "Up" key and the B
                    // border key.
                    WIN.RecordtMod.LabelRecSource.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.RecordtMod.LabelRecFps.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.RecordtMod.LabelRecType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.RecordtMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.RecordtMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.RecordtMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.RecordtMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");


                    // The four recording combo boxes use ComboBoxStyle1.
                    WIN.RecordtMod.RecSrcCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.RecordtMod.RecTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.RecordtMod.RecFpsCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.RecordtMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");


                    // OCR labels and the four radio buttons take the "Up" key, with
                    // ModuleCheckBoxColB for the radio backgrounds.
                    WIN.OcrMod.LabelLang.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.OcrMod.LabelOcrFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.OcrMod.DocRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.OcrMod.XlsRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.OcrMod.TxtRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.OcrMod.PdfRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.OcrMod.DocRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColB");
                    WIN.OcrMod.XlsRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColB");
                    WIN.OcrMod.TxtRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColB");
                    WIN.OcrMod.PdfRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColB");


                    // The OCR language box is the module's only combo box and takes
                    // ComboBoxStyle1.
                    WIN.OcrMod.LanguageCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    

                    // Contract labels and import buttons take the "Up" key in this skin.
                    WIN.ContractMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractMod.LabelSeal.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractMod.LabelSign.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractMod.Bt_ImportSeal.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractMod.Bt_ImportSign.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractMod.Bt_ImportImage.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");


                    WIN.ContractMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");


                    // Import buttons get ModuleBgColB, the same key as CardCombineLabel's
                    // background in this skin.
                    WIN.ContractMod.Bt_ImportSeal.SetResourceReference(Button.BackgroundProperty, "ModuleBgColB");
                    WIN.ContractMod.Bt_ImportSign.SetResourceReference(Button.BackgroundProperty, "ModuleBgColB");
                    WIN.ContractMod.Bt_ImportImage.SetResourceReference(Button.BackgroundProperty, "ModuleBgColB");


                    // Contract combo boxes take ComboBoxStyle1, which ends the skin 1 branch.
                    WIN.ContractMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.ContractMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.ContractMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.ContractMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.ContractMod.SealCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");
                    WIN.ContractMod.SignCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle1");


                }
                else if (CfgHandle.SkinType == 2)  //灰
                {
                    // Skin 2 uses .png images with the _C suffix. It pairs them with the caption
                    // images of skin 0, the plain toolbar icons of skin 1, ComboBoxStyle3 for
                    // every combo box, and the "Up" text keys throughout. It is also one of the
                    // two skins that set DocumentMod's own foreground.
                    ImageBrush bgBrush = new ImageBrush();
                    bgBrush.Stretch = System.Windows.Media.Stretch.Fill;
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_C.png"));
                    // TitleTop is cleared before the new brush is set, as in skins 1 and 3.
                    WIN.TitleTop.ClearValue(Panel.BackgroundProperty);
                    WIN.TitleTop.Background = bgBrush;

                    // The title text follows ModuleBtTxtUpColC.
                    WIN.SoftNameLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");

                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_C.png"));
                    WIN.MergeSelectArea.ClearValue(Border.BackgroundProperty);
                    WIN.MergeSelectArea.Background = bgBrush;
                    // Direction radio buttons take the "Up" key, as in skin 1.
                    WIN.XDireRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.YDireRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");

                    // Skin 2 loads the same four unsuffixed caption images as skin 0, not a _C
                    // variant.
                    WIN.skinbt.Source = new BitmapImage(new Uri("/Images/skin_n.png", UriKind.Relative));
                    WIN.minbt.Source = new BitmapImage(new Uri("/Images/min_n.png", UriKind.Relative));
                    WIN.maxbt.Source = new BitmapImage(new Uri("/Images/normal_n.png", UriKind.Relative));
                    WIN.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));

                    WIN.bt_shoot.ClearValue(System.Windows.Controls.Control.BackgroundProperty);
                    // bt_shoot and bt_export both take ShootButtonStyleC in this skin, so the
                    // export button shares the shoot button's style instead of having an
                    // ExportButtonStyle.
                    WIN.bt_shoot.SetResourceReference(FrameworkElement.StyleProperty, "ShootButtonStyleC");
                    WIN.bt_shoot.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.bt_export.ClearValue(System.Windows.Controls.Control.BackgroundProperty);
                    WIN.bt_export.SetResourceReference(FrameworkElement.StyleProperty, "ShootButtonStyleC");
                    WIN.bt_export.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");

                    // bg_moudle_C.png fills the function button area before UpdateFuntionButtonUI
                    // runs.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_moudle_C.png"));
                    WIN.FunctionBtArea.Background = bgBrush;

                    UpdateFuntionButtonUI(WIN, CfgHandle.iModuleType);

                    WIN.EditBt.ClearValue(Button.StyleProperty);
                    // The four text buttons share TextButtonStyle3.
                    WIN.EditBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle3");
                    WIN.OcrBt.ClearValue(Button.StyleProperty);
                    WIN.OcrBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle3");
                    WIN.SetBt.ClearValue(Button.StyleProperty);
                    WIN.SetBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle3");
                    WIN.HelpBt.ClearValue(Button.StyleProperty);
                    WIN.HelpBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle3");

                    // One bg_function_C brush is shared by FunctionPanel and all eight module
                    // backgrounds.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_function_C.png"));
                    WIN.FunctionPanel.Background = bgBrush;

                    WIN.DocumentMod.CtlBg.Background = bgBrush;
                    WIN.BooktMod.CtlBg.Background = bgBrush;
                    WIN.BarQrMod.CtlBg.Background = bgBrush;
                    WIN.CertMod.CtlBg.Background = bgBrush;
                    WIN.RecordtMod.CtlBg.Background = bgBrush;
                    WIN.UdiskMod.CtlBg.Background = bgBrush;
                    WIN.OcrMod.CtlBg.Background = bgBrush;
                    WIN.ContractMod.CtlBg.Background = bgBrush;

                    // Skins 2 and 3 also set the document module control's own Foreground.
                    // Foreground is inherited, so children of DocumentMod without a foreground of
                    // their own take this colour. The labels and boxes set below carry their own
                    // references and do not take it.
                    WIN.DocumentMod.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColC");

                    // The preview background loads bg_preview_C.png.
                    WIN.PreviewImgBg.Source = new BitmapImage(new Uri("/Images/bg_preview_C.png", UriKind.Relative));
                    

                    // A single bg_imglist_C brush serves the right panel and the image lists.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_imglist_C.png"));
                    WIN.RightPanel.Background = bgBrush;
                    WIN.PreviewImgList.Background = bgBrush;
                    WIN.CombineImgList.Background = bgBrush;
                    WIN.PhotoList.Background = bgBrush;
                    WIN.PhotoListBotteomBg.Background = bgBrush;
                    // CardCombineLabel takes ModuleBgColC as background. This is the key the
                    // contract import buttons would follow by the pattern of the other skins, but
                    // in this skin they use ModuleBtBgColC.
                    WIN.CardCombineLabel.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColC");
                    WIN.CardCombineLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.FrontLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BackLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");

                    

                    // bg_tool_C.png sets the toolbar background.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_tool_C.png"));
                    WIN.tool_ctl.CtlBg.Background = bgBrush;
                    // The toolbar icons are the plain files without _a, the same ones skin 1
                    // loads.
                    WIN.tool_ctl.bt_set.Image = new BitmapImage(new Uri("/Images/bt_set.png", UriKind.Relative));
                    WIN.tool_ctl.bt_rotatel.Image = new BitmapImage(new Uri("/Images/bt_rotatel.png", UriKind.Relative));
                    WIN.tool_ctl.bt_rotater.Image = new BitmapImage(new Uri("/Images/bt_rotater.png", UriKind.Relative));
                    WIN.tool_ctl.bt_zoomin.Image = new BitmapImage(new Uri("/Images/bt_zoomin.png", UriKind.Relative));
                    WIN.tool_ctl.bt_zoomout.Image = new BitmapImage(new Uri("/Images/bt_zoomout.png", UriKind.Relative));
                    WIN.tool_ctl.bt_cut.Image = new BitmapImage(new Uri("/Images/bt_cut.png", UriKind.Relative));
                    WIN.tool_ctl.bt_truesize.Image = new BitmapImage(new Uri("/Images/bt_truesize.png", UriKind.Relative));
                    WIN.tool_ctl.bt_bestsize.Image = new BitmapImage(new Uri("/Images/bt_bestsize.png", UriKind.Relative));
                    WIN.tool_ctl.bt_focus.Image = new BitmapImage(new Uri("/Images/bt_focus.png", UriKind.Relative));
                    WIN.tool_ctl.bt_assistcam.Image = new BitmapImage(new Uri("/Images/bt_assistcam.png", UriKind.Relative));
                    WIN.tool_ctl.bt_fullscreen.Image = new BitmapImage(new Uri("/Images/bt_fullscreen.png", UriKind.Relative));

                    
                    // Bottom labels take the "Up" key in this skin.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_bottom_C.png"));
                    WIN.BottomPanel.Background = bgBrush;
                    WIN.DevLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.VideoFormatLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.ResolutionLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.VersionLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    // ComboBoxStyle3 serves the bottom combo boxes here as well as every module
                    // combo box, so skin 2 applies one combo box style across the whole window.
                    WIN.DevNameCbBox.SetResourceReference(System.Windows.Controls.Control.StyleProperty, "ComboBoxStyle3");
                    WIN.VideoFormatCbBox.SetResourceReference(System.Windows.Controls.Control.StyleProperty, "ComboBoxStyle3");
                    WIN.ResolutionCbBox.SetResourceReference(System.Windows.Controls.Control.StyleProperty, "ComboBoxStyle3");

                    // The document module's labels, check boxes and prefix text box take
                    // ModuleBtTxtUpColC, with the C check box and border keys.
                    WIN.DocumentMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.DocumentMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.DocumentMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.DocumentMod.LabelLang.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.DocumentMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.DocumentMod.LabelPageType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.DocumentMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.DocumentMod.LabelScanMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.DocumentMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.DocumentMod.TextDirCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.DocumentMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.DocumentMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColC");
                    WIN.DocumentMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");

                    // All seven document combo boxes take ComboBoxStyle3.
                    WIN.DocumentMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.DocumentMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.DocumentMod.PageModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.DocumentMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.DocumentMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.DocumentMod.ScanModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.DocumentMod.LanguageCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");

                    // Book module labels and prefix text box take the "Up" C key.
                    WIN.BooktMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BooktMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BooktMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BooktMod.LabelLang.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BooktMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BooktMod.LabelPageType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BooktMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BooktMod.LabelScanMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BooktMod.LabelZpMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BooktMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BooktMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");

                    // The eight book combo boxes take ComboBoxStyle3.
                    WIN.BooktMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.BooktMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.BooktMod.PageModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.BooktMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.BooktMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.BooktMod.ScanModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.BooktMod.LanguageCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.BooktMod.ZhanPingCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");


                    // Certificate labels, check boxes and text box take the "Up" C key and the C
                    // background and border keys.
                    WIN.CertMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.CertMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.CertMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.CertMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.CertMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");

                    WIN.CertMod.ExportExcelLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.CertMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.CertMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.CertMod.CombineCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.CertMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColC");
                    WIN.CertMod.CombineCheckBox.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColC");
                    WIN.CertMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");

                    // Certificate combo boxes take ComboBoxStyle3.
                    WIN.CertMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.CertMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.CertMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.CertMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.CertMod.ExcelModelCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");




                    // This skin also sets LabelScanMode for the barcode module, which skins 0 and
                    // 1 leave alone, so that reference survives a later switch to either of those
                    // skins.
                    WIN.BarQrMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BarQrMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BarQrMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BarQrMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BarQrMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BarQrMod.LabelScanMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BarQrMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BarQrMod.BarCodeRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BarQrMod.QrCodeRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.BarQrMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.BarQrMod.BarCodeRd.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColC");
                    WIN.BarQrMod.QrCodeRd.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColC");

                    // Barcode combo boxes take ComboBoxStyle3.
                    WIN.BarQrMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.BarQrMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.BarQrMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.BarQrMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.BarQrMod.ScanModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");



                    // Recording labels and prefix text box take the "Up" C key and the C border
                    // key.
                    WIN.RecordtMod.LabelRecSource.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.RecordtMod.LabelRecFps.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.RecordtMod.LabelRecType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.RecordtMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.RecordtMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.RecordtMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.RecordtMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");


                    // Recording combo boxes take ComboBoxStyle3.
                    WIN.RecordtMod.RecSrcCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.RecordtMod.RecTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.RecordtMod.RecFpsCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.RecordtMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");




                    // OCR labels take the "Up" C key.
                    WIN.OcrMod.LabelLang.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.OcrMod.LabelOcrFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");


                    // Each OCR radio button gets ModuleBtTxtUpColC for its text and
                    // ModuleCheckBoxColC for its background.
                    WIN.OcrMod.DocRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.OcrMod.XlsRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.OcrMod.TxtRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.OcrMod.PdfRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.OcrMod.DocRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColC");
                    WIN.OcrMod.XlsRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColC");
                    WIN.OcrMod.TxtRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColC");
                    WIN.OcrMod.PdfRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColC");


                    // The OCR language box takes ComboBoxStyle3.
                    WIN.OcrMod.LanguageCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");



                    // Contract labels and import buttons take the "Up" C key.
                    WIN.ContractMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.ContractMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.ContractMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.ContractMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.ContractMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.ContractMod.LabelSeal.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.ContractMod.LabelSign.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.ContractMod.Bt_ImportSeal.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.ContractMod.Bt_ImportSign.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.ContractMod.Bt_ImportImage.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColC");


                    WIN.ContractMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.ContractMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");


                    // In this skin the import buttons take their background from ModuleBtBgColC.
                    // The other skins use the ModuleBgCol key that CardCombineLabel also uses.
                    WIN.ContractMod.Bt_ImportSeal.SetResourceReference(Button.BackgroundProperty, "ModuleBtBgColC");
                    WIN.ContractMod.Bt_ImportSign.SetResourceReference(Button.BackgroundProperty, "ModuleBtBgColC");
                    WIN.ContractMod.Bt_ImportImage.SetResourceReference(Button.BackgroundProperty, "ModuleBtBgColC");


                    // Contract combo boxes take ComboBoxStyle3, which closes the skin 2 branch.
                    WIN.ContractMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.ContractMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.ContractMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.ContractMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.ContractMod.SealCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");
                    WIN.ContractMod.SignCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle3");


                }
                else if (CfgHandle.SkinType == 3)//金黄
                {
                    // Skin 3 uses .png images with the _D suffix and D keys. The title label and
                    // the shoot and export button text take the "Up" key. The direction radios,
                    // card labels, bottom labels and all module controls take the "Down" key. It
                    // is the only skin whose card borders follow a resource key in the tail.
                    ImageBrush bgBrush = new ImageBrush();
                    bgBrush.Stretch = System.Windows.Media.Stretch.Fill;
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_D.png"));
                    // TitleTop is cleared before the new brush is set, as in skins 1 and 2.
                    WIN.TitleTop.ClearValue(Panel.BackgroundProperty);
                    WIN.TitleTop.Background = bgBrush;

                    // The title text follows ModuleBtTxtUpColD, keeping the "Up" key even though
                    // most text in this skin uses "Down".
                    WIN.SoftNameLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColD");

                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_D.png"));
                    WIN.MergeSelectArea.ClearValue(Border.BackgroundProperty);
                    WIN.MergeSelectArea.Background = bgBrush;
                    // Direction radio buttons take the "Down" key, as in skin 0.
                    WIN.XDireRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.YDireRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");

                    // Skin 3 reuses the _B caption images from skin 1.
                    WIN.skinbt.Source = new BitmapImage(new Uri("/Images/skin_n_B.png", UriKind.Relative));
                    WIN.minbt.Source = new BitmapImage(new Uri("/Images/min_n_B.png", UriKind.Relative));
                    WIN.maxbt.Source = new BitmapImage(new Uri("/Images/normal_n_B.png", UriKind.Relative));
                    WIN.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));

                    WIN.bt_shoot.ClearValue(System.Windows.Controls.Control.BackgroundProperty);
                    // Both bt_shoot and bt_export take ShootButtonStyleD, the same single-style
                    // arrangement as skin 2.
                    WIN.bt_shoot.SetResourceReference(FrameworkElement.StyleProperty, "ShootButtonStyleD");
                    WIN.bt_shoot.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.bt_export.ClearValue(System.Windows.Controls.Control.BackgroundProperty);
                    WIN.bt_export.SetResourceReference(FrameworkElement.StyleProperty, "ShootButtonStyleD");
                    WIN.bt_export.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColD");

                    bgBrush = new ImageBrush();
                    // bg_moudle_D.png fills the function button area before UpdateFuntionButtonUI
                    // runs.
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_moudle_D.png"));
                    WIN.FunctionBtArea.Background = bgBrush;

                    UpdateFuntionButtonUI(WIN, CfgHandle.iModuleType);

                    WIN.EditBt.ClearValue(Button.StyleProperty);
                    // The four text buttons share TextButtonStyle4.
                    WIN.EditBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle4");
                    WIN.OcrBt.ClearValue(Button.StyleProperty);
                    WIN.OcrBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle4");
                    WIN.SetBt.ClearValue(Button.StyleProperty);
                    WIN.SetBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle4");
                    WIN.HelpBt.ClearValue(Button.StyleProperty);
                    WIN.HelpBt.SetResourceReference(FrameworkElement.StyleProperty, "TextButtonStyle4");

                    // One bg_function_D brush is shared by FunctionPanel and all eight module
                    // backgrounds.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_function_D.png"));
                    WIN.FunctionPanel.Background = bgBrush;

                    WIN.DocumentMod.CtlBg.Background = bgBrush;
                    WIN.BooktMod.CtlBg.Background = bgBrush;
                    WIN.BarQrMod.CtlBg.Background = bgBrush;
                    WIN.CertMod.CtlBg.Background = bgBrush;
                    WIN.RecordtMod.CtlBg.Background = bgBrush;
                    WIN.UdiskMod.CtlBg.Background = bgBrush;
                    WIN.OcrMod.CtlBg.Background = bgBrush;
                    WIN.ContractMod.CtlBg.Background = bgBrush;

                    // DocumentMod's own Foreground gets the "Up" D key. Its labels and boxes below
                    // take the "Down" D key, so only children without a foreground of their own
                    // show this inherited colour.
                    WIN.DocumentMod.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColD");

                    // The preview background loads bg_preview_D.png.
                    WIN.PreviewImgBg.Source = new BitmapImage(new Uri("/Images/bg_preview_D.png", UriKind.Relative));
                    

                    // One bg_imglist_D brush paints the right panel and the image lists.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_imglist_D.png"));
                    WIN.RightPanel.Background = bgBrush;
                    WIN.PreviewImgList.Background = bgBrush;
                    WIN.CombineImgList.Background = bgBrush;
                    WIN.PhotoList.Background = bgBrush;
                    WIN.PhotoListBotteomBg.Background = bgBrush;
                    // CardCombineLabel takes ModuleBgColD as background and the "Down" D key for
                    // text, and the front and back labels follow the same "Down" key.
                    WIN.CardCombineLabel.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColD");
                    WIN.CardCombineLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.FrontLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BackLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");

                    // bg_tool_D.png sets the toolbar background.
                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_tool_D.png"));
                    WIN.tool_ctl.CtlBg.Background = bgBrush;
                    // Skin 3 uses the _a toolbar icons, as skin 0 does.
                    WIN.tool_ctl.bt_set.Image = new BitmapImage(new Uri("/Images/bt_set_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_rotatel.Image = new BitmapImage(new Uri("/Images/bt_rotatel_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_rotater.Image = new BitmapImage(new Uri("/Images/bt_rotater_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_zoomin.Image = new BitmapImage(new Uri("/Images/bt_zoomin_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_zoomout.Image = new BitmapImage(new Uri("/Images/bt_zoomout_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_cut.Image = new BitmapImage(new Uri("/Images/bt_cut_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_truesize.Image = new BitmapImage(new Uri("/Images/bt_truesize_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_bestsize.Image = new BitmapImage(new Uri("/Images/bt_bestsize_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_focus.Image = new BitmapImage(new Uri("/Images/bt_focus_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_assistcam.Image = new BitmapImage(new Uri("/Images/bt_assistcam_a.png", UriKind.Relative));
                    WIN.tool_ctl.bt_fullscreen.Image = new BitmapImage(new Uri("/Images/bt_fullscreen_a.png", UriKind.Relative));

                    bgBrush = new ImageBrush();
                    bgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_bottom_D.png"));
                    WIN.BottomPanel.Background = bgBrush;
                    // Skin 3 is the only skin whose bottom panel labels take a "Down" key.
                    WIN.DevLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.VideoFormatLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.ResolutionLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.VersionLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    // The bottom combo boxes take ComboBoxStyle4, the same style as every module
                    // combo box in this skin.
                    WIN.DevNameCbBox.SetResourceReference(System.Windows.Controls.Control.StyleProperty, "ComboBoxStyle4");
                    WIN.VideoFormatCbBox.SetResourceReference(System.Windows.Controls.Control.StyleProperty, "ComboBoxStyle4");
                    WIN.ResolutionCbBox.SetResourceReference(System.Windows.Controls.Control.StyleProperty, "ComboBoxStyle4");


                    // Document module labels, check boxes and prefix text box take
                    // ModuleBtTxtDownColD, with the D check box and border keys.
                    WIN.DocumentMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.DocumentMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.DocumentMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.DocumentMod.LabelLang.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.DocumentMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.DocumentMod.LabelPageType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.DocumentMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.DocumentMod.LabelScanMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.DocumentMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.DocumentMod.TextDirCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.DocumentMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.DocumentMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColD");
                    WIN.DocumentMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");

                    // All seven document combo boxes take ComboBoxStyle4.
                    WIN.DocumentMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.DocumentMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.DocumentMod.PageModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.DocumentMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.DocumentMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.DocumentMod.ScanModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.DocumentMod.LanguageCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");


                    // Book module labels, including LabelZpMode, take the "Down" D key.
                    WIN.BooktMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BooktMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BooktMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BooktMod.LabelLang.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BooktMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BooktMod.LabelPageType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BooktMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BooktMod.LabelScanMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BooktMod.LabelZpMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");


                    WIN.BooktMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BooktMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");

                    // The eight book combo boxes take ComboBoxStyle4.
                    WIN.BooktMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.BooktMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.BooktMod.PageModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.BooktMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.BooktMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.BooktMod.ScanModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.BooktMod.LanguageCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.BooktMod.ZhanPingCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");


                    // Certificate labels take the "Down" D key.
                    WIN.CertMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.CertMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.CertMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.CertMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.CertMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");

                    // ExportExcelLabel, the prefix text box and both check boxes take the "Down" D
                    // key, with ModuleCheckBoxColD and ModuleTextBoxBorderColD for the check box
                    // backgrounds and the border.
                    WIN.CertMod.ExportExcelLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.CertMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.CertMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.CertMod.CombineCheckBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.CertMod.DelEgCheckBox.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColD");
                    WIN.CertMod.CombineCheckBox.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColD");
                    WIN.CertMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");

                    // Certificate combo boxes take ComboBoxStyle4.
                    WIN.CertMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.CertMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.CertMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.CertMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.CertMod.ExcelModelCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");


                    // The barcode labels, including LabelScanMode as in skin 2, take the "Down" D
                    // key.
                    WIN.BarQrMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BarQrMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BarQrMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BarQrMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BarQrMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BarQrMod.LabelScanMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BarQrMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    // In this skin both the foreground and the background of the two barcode radio
                    // buttons come from ModuleCheckBoxColD. In the other skins the foreground uses
                    // a text key.
                    WIN.BarQrMod.BarCodeRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleCheckBoxColD");
                    WIN.BarQrMod.QrCodeRd.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleCheckBoxColD");
                    WIN.BarQrMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.BarQrMod.BarCodeRd.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColD");
                    WIN.BarQrMod.QrCodeRd.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColD");

                    // Barcode combo boxes take ComboBoxStyle4.
                    WIN.BarQrMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.BarQrMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.BarQrMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.BarQrMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.BarQrMod.ScanModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");



                    // Recording labels and prefix text box take the "Down" D key and the D border
                    // key.
                    WIN.RecordtMod.LabelRecSource.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.RecordtMod.LabelRecFps.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.RecordtMod.LabelRecType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.RecordtMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.RecordtMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.RecordtMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.RecordtMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");


                    // Recording combo boxes take ComboBoxStyle4.
                    WIN.RecordtMod.RecSrcCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.RecordtMod.RecTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.RecordtMod.RecFpsCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.RecordtMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");




                    // OCR labels take the "Down" D key.
                    WIN.OcrMod.LabelLang.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.OcrMod.LabelOcrFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");


                    // OCR radio buttons take the "Down" D key for text and ModuleCheckBoxColD for
                    // background.
                    WIN.OcrMod.DocRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.OcrMod.XlsRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.OcrMod.TxtRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.OcrMod.PdfRadioButton.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.OcrMod.DocRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColD");
                    WIN.OcrMod.XlsRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColD");
                    WIN.OcrMod.TxtRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColD");
                    WIN.OcrMod.PdfRadioButton.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleCheckBoxColD");


                    // The OCR language box takes ComboBoxStyle4.
                    WIN.OcrMod.LanguageCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");


                    // Contract labels and import buttons take the "Down" D key.
                    WIN.ContractMod.LabelColorMode.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.ContractMod.LabelCrop.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.ContractMod.LabelFormat.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.ContractMod.LabelNameType.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.ContractMod.LabelPrefix.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.ContractMod.LabelSeal.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.ContractMod.LabelSign.SetResourceReference(Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.ContractMod.Bt_ImportSeal.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.ContractMod.Bt_ImportSign.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.ContractMod.Bt_ImportImage.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");


                    WIN.ContractMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.ContractMod.PrefixTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");


                    // Import buttons get ModuleBgColD, matching CardCombineLabel's background in
                    // this skin.
                    WIN.ContractMod.Bt_ImportSeal.SetResourceReference(Button.BackgroundProperty, "ModuleBgColD");
                    WIN.ContractMod.Bt_ImportSign.SetResourceReference(Button.BackgroundProperty, "ModuleBgColD");
                    WIN.ContractMod.Bt_ImportImage.SetResourceReference(Button.BackgroundProperty, "ModuleBgColD");


                    // Contract combo boxes take ComboBoxStyle4, which closes the last skin branch.
                    WIN.ContractMod.CutTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.ContractMod.FormatCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.ContractMod.ColorModeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.ContractMod.NameTypeCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.ContractMod.SealCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");
                    WIN.ContractMod.SignCbBox.SetResourceReference(Control.StyleProperty, "ComboBoxStyle4");

                }

                // This step runs for every SkinType value, including ones outside 0 to 3. Any
                // value other than 3 gets the fixed SlateGray brush from Brushes as a local value,
                // which also replaces a resource reference left by an earlier skin 3 call. For
                // example, switching from skin 3 to skin 1 turns both borders from
                // ModuleTextBoxBorderColD to SlateGray.
                if (CfgHandle.SkinType != 3)
                {
                    //身份证合拼
                    WIN.CardImgABorder.BorderBrush = Brushes.SlateGray;
                    WIN.CardImgBBorder.BorderBrush = Brushes.SlateGray;
                }
                else
                {
                    // In skin 3 both card borders follow ModuleTextBoxBorderColD, the key this
                    // skin's prefix text boxes use for their borders, so they change along with
                    // that resource.
                    WIN.CardImgABorder.SetResourceReference(Border.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.CardImgBBorder.SetResourceReference(Border.BorderBrushProperty, "ModuleTextBoxBorderColD");
                }
                // UpdatePhotoListBottomBt runs after the branch for every SkinType value, so it
                // sees controls already restyled by this call. An exception earlier in the method
                // skips it.
                UpdatePhotoListBottomBt(WIN);

                // IdInfoFormUiSkinChange is the last step and gets the same window. It is inside
                // the try, so an exception it throws is swallowed too. Because it runs last, a
                // failure there leaves the main window's restyling already finished.
                IdInfoFormUiSkinChange(WIN);
            }
            catch (Exception)
            {
            }
           
        }

        #endregion

    }
}
