/*
 * Restyles the main window for the skin chosen in CfgHandle by swapping background image brushes,
 * button and icon images, and dynamic resource references on a long, fixed list of named controls.
 * A single static method, MainUiSkinChange, does all the work on the MainWindow it is given. A
 * large block runs only when CfgHandle.SkinType is 2, then the card image borders are set for
 * every skin, and two further helpers of the UiHelper partial class finish the job. The method
 * reads CfgHandle.SkinType, CfgHandle.pProWindowHaveRun and CfgHandle.iModuleType but writes no
 * shared state of its own. Every step sits in one try block whose catch discards any exception, so
 * a failure part-way leaves the window partly restyled and skips the remaining steps, including
 * the closing helper calls.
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
        /// Applies the current skin to the controls of WIN in a fixed order and returns nothing. It
        /// touches WPF dependency objects, so it must run on the window's dispatcher thread. From
        /// any other thread the first property access throws InvalidOperationException, which the
        /// empty catch swallows, so nothing changes and no error is reported.
        /// </summary>
        public static void MainUiSkinChange(MainWindow WIN)
        {
            // The catch below takes every exception and does nothing with it. Each step runs until
            // the first throw, so an exception in the SkinType 2 block also skips the border step
            // and both helper calls at the end.
            try
            {
                // Only SkinType 2 gets this restyle. For any other value the whole block is
                // skipped, and every control keeps whatever brushes, styles and images it already
                // carries; nothing here resets them.
                if (CfgHandle.SkinType == 2)
                {
                    // The imgBrush variable is reused further down, but each section first assigns
                    // a new ImageBrush. So each background image is its own brush, and earlier
                    // assignments keep the brush they were given.
                    ImageBrush imgBrush = new ImageBrush();
                    imgBrush.Stretch = Stretch.Fill;
                    // Absolute pack URIs like this one name a resource built into the application
                    // assembly. The relative "/Images/..." URIs used elsewhere in this method
                    // point to the same Images folder.
                    imgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_E.png"));

                    // ClearValue drops any local value or resource reference already on the title
                    // bar's background before the image brush is assigned.
                    WIN.TitleTop.ClearValue(Panel.BackgroundProperty);
                    WIN.TitleTop.Background = imgBrush;
                    // SetResourceReference binds the property to a resource key rather than a
                    // fixed value. The key is looked up at runtime, and the property follows the
                    // resource if it is later replaced, the same way a DynamicResource works in
                    // XAML.
                    WIN.SoftNameLabel.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.HelloLabel.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    // The two mode buttons take opposite looks depending on pProWindowHaveRun.
                    // When it is false, Basic_bt gets the ModuleBtDownColB background and Pro_bt
                    // gets TextButtonStyle5. When it is true, the two sets are swapped between the
                    // buttons.
                    if (!CfgHandle.pProWindowHaveRun)
                    {
                        // Style is set before Background on Pro_bt. A Background set directly on
                        // the control takes precedence over any Background setter in
                        // TextButtonStyle5.
                        WIN.Basic_bt.SetResourceReference(Control.BackgroundProperty, "ModuleBtDownColB");
                        WIN.Pro_bt.SetResourceReference(Control.StyleProperty, "TextButtonStyle5");
                        WIN.Pro_bt.SetResourceReference(Control.BackgroundProperty, "ModuleBgColC");

                        // Text colours follow the same split as the backgrounds: the
                        // ModuleBtDownColB button gets ModuleBtTxtUpColC, and the other gets
                        // ModuleBtTxtUpColA.
                        WIN.Basic_bt.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColC");
                        WIN.Pro_bt.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                        // The as cast yields null if the button's content is not a StackPanel.
                        // Children[0] would then throw NullReferenceException, or
                        // ArgumentOutOfRangeException if the panel has no children. Either
                        // exception ends the whole method through the catch.
                        StackPanel spB = WIN.Basic_bt.Content as StackPanel;
                        // The icon is replaced only when the first child is an Image. Any other
                        // first child is left as it is and no exception is raised.
                        if (spB.Children[0] is Image imgB)
                        {
                            imgB.Source = new BitmapImage(new Uri("/Images/basic_2.png", UriKind.Relative));
                        }
                        // Same lookup as for Basic_bt: the first child of Pro_bt's StackPanel
                        // content, replaced only when it is an Image.
                        StackPanel spPro = WIN.Pro_bt.Content as StackPanel;
                        if (spPro.Children[0] is Image imgPro)
                        {
                            imgPro.Source = new BitmapImage(new Uri("/Images/zengqiang_b.png", UriKind.Relative));
                        }
                    }
                    else
                    {
                        // Mirror of the branch above: Basic_bt now takes TextButtonStyle5 and
                        // ModuleBgColC, and Pro_bt takes the ModuleBtDownColB background.
                        WIN.Basic_bt.SetResourceReference(Control.StyleProperty, "TextButtonStyle5");
                        WIN.Basic_bt.SetResourceReference(Control.BackgroundProperty, "ModuleBgColC");
                        WIN.Pro_bt.SetResourceReference(Control.BackgroundProperty, "ModuleBtDownColB");

                        WIN.Basic_bt.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                        WIN.Pro_bt.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColC");

                        // Icons are swapped the other way round as well: basic_b and zengqiang_2
                        // here, against basic_2 and zengqiang_b in the other branch.
                        StackPanel spB = WIN.Basic_bt.Content as StackPanel;
                        if (spB.Children[0] is Image imgB)
                        {
                            imgB.Source = new BitmapImage(new Uri("/Images/basic_b.png", UriKind.Relative));
                        }
                        StackPanel spPro = WIN.Pro_bt.Content as StackPanel;
                        if (spPro.Children[0] is Image imgPro)
                        {
                            imgPro.Source = new BitmapImage(new Uri("/Images/zengqiang_2.png", UriKind.Relative));
                        }
                    }
                    // This brush sets no Stretch, so it uses the TileBrush default. The first
                    // brush of the method sets Stretch.Fill explicitly.
                    imgBrush = new ImageBrush();
                    imgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_E.png"));
                    // Border.BackgroundProperty is the dependency property of MergeSelectArea
                    // cleared here. Clearing it removes any existing local value or reference
                    // before the image brush is set.
                    WIN.MergeSelectArea.ClearValue(Border.BackgroundProperty);
                    WIN.MergeSelectArea.Background = imgBrush;

                    // The X and Y direction controls get the same text colour key as the title
                    // labels.
                    WIN.XDireRd.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.YDireRd.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    // The four window caption images (skin, minimise, maximise/normal, close) are
                    // replaced with fixed images for this skin. The maximise image is always
                    // normal_n.png, whatever the window's current state.
                    WIN.skinbt.Source = new BitmapImage(new Uri("/Images/skin_n.png", UriKind.Relative));
                    WIN.minbt.Source = new BitmapImage(new Uri("/Images/min_n.png", UriKind.Relative));
                    WIN.maxbt.Source = new BitmapImage(new Uri("/Images/normal_n.png", UriKind.Relative));
                    WIN.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));

                    // The language button image is also replaced with a fixed image.
                    WIN.langbt.Source = new BitmapImage(new Uri("/Images/Language-w.png", UriKind.Relative));

                    // The local Background is cleared first so the Background setter of
                    // ShootButtonStyleC can apply. A local value would otherwise take precedence
                    // over any style setter.
                    WIN.bt_shoot.ClearValue(Control.BackgroundProperty);
                    WIN.bt_shoot.SetResourceReference(Control.StyleProperty, "ShootButtonStyleC");
                    WIN.bt_shoot.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    // bt_export goes through the same three steps as bt_shoot, in the same order:
                    // clear the local background, set the style, then set the text colour.
                    WIN.bt_export.ClearValue(Control.BackgroundProperty);
                    WIN.bt_export.SetResourceReference(Control.StyleProperty, "ShootButtonStyleC");
                    WIN.bt_export.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColC");

                    // No ClearValue is done before assigning FunctionBtArea.Background. The new
                    // local value replaces whatever local value or reference was there.
                    imgBrush = new ImageBrush();
                    imgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_moudle_E.png"));
                    WIN.FunctionBtArea.Background = imgBrush;

                    // UpdateFuntionButtonUI is called with the current module type after the
                    // function-area background is set and before the function panels are restyled.
                    // It receives the same window instance.
                    UpdateFuntionButtonUI(WIN, CfgHandle.iModuleType);

                    // This one brush instance is shared by FunctionPanel and every module's CtlBg
                    // below. Changing a property on it later would change all of those backgrounds
                    // together.
                    imgBrush = new ImageBrush();
                    imgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_function_E.png"));

                    // The panel takes the same brush object that is then handed to the modules.
                    WIN.FunctionPanel.Background = imgBrush;

                    //修改模块显示背景

                    WIN.DocumentMod.CtlBg.Background = imgBrush;
                    // Twelve modules share the brush: DocumentMod, BooktMod, BarQrMod, CertMod,
                    // RecordtMod, UdiskMod, OcrMod, ContractMod, InvoiceMod, AiPicMod, OcrTextMod
                    // and DocConvertMod. Each gets it on its CtlBg element.
                    WIN.BooktMod.CtlBg.Background = imgBrush;
                    WIN.BarQrMod.CtlBg.Background = imgBrush;
                    WIN.CertMod.CtlBg.Background = imgBrush;
                    WIN.RecordtMod.CtlBg.Background = imgBrush;
                    WIN.UdiskMod.CtlBg.Background = imgBrush;
                    WIN.OcrMod.CtlBg.Background = imgBrush;
                    WIN.ContractMod.CtlBg.Background = imgBrush;
                    WIN.InvoiceMod.CtlBg.Background = imgBrush;
                    WIN.AiPicMod.CtlBg.Background = imgBrush;
                    WIN.OcrTextMod.CtlBg.Background = imgBrush;
                    WIN.DocConvertMod.CtlBg.Background = imgBrush;
                    // Foreground is an inherited property in WPF. Setting it on DocumentMod itself
                    // colours any descendant text that does not set its own foreground. The labels
                    // below also get explicit references.
                    WIN.DocumentMod.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    // The preview background is an Image control, so its Source is replaced
                    // directly instead of through a brush.
                    WIN.PreviewImgBg.Source = new BitmapImage(new Uri("/Images/bg_preview_E.png", UriKind.Relative));

                    // One brush instance is shared by the right panel, the preview, combine and
                    // photo lists, and the photo list's bottom strip.
                    imgBrush = new ImageBrush();
                    imgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_imglist_E.png"));
                    WIN.RightPanel.Background = imgBrush;
                    WIN.PreviewImgList.Background = imgBrush;
                    WIN.CombineImgList.Background = imgBrush;
                    WIN.PhotoList.Background = imgBrush;
                    WIN.PhotoListBotteomBg.Background = imgBrush;

                    // The card combine label gets both a background key and a foreground key. The
                    // front and back labels get only a foreground key.
                    WIN.CardCombineLabel.SetResourceReference(Control.BackgroundProperty, "ModuleBgColC");
                    WIN.CardCombineLabel.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.FrontLabel.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BackLabel.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    // The toolbar background is a separate brush from the function panel's brush.
                    imgBrush = new ImageBrush();
                    imgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_tool_E.png"));
                    WIN.tool_ctl.CtlBg.Background = imgBrush;

                    // All eleven toolbar buttons get their images assigned first. Then, in the
                    // same order, each gets the ImageButtonStyleC style. The images are plain
                    // relative URIs, while the backgrounds in this method use pack URIs.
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

                    // Assigning the style after the Image property does not reset Image unless the
                    // style itself sets it, because a locally set value takes precedence over
                    // style setters.
                    WIN.tool_ctl.bt_set.SetResourceReference(Control.StyleProperty, "ImageButtonStyleC");
                    WIN.tool_ctl.bt_rotatel.SetResourceReference(Control.StyleProperty, "ImageButtonStyleC");
                    WIN.tool_ctl.bt_rotater.SetResourceReference(Control.StyleProperty, "ImageButtonStyleC");
                    WIN.tool_ctl.bt_zoomin.SetResourceReference(Control.StyleProperty, "ImageButtonStyleC");
                    WIN.tool_ctl.bt_zoomout.SetResourceReference(Control.StyleProperty, "ImageButtonStyleC");
                    WIN.tool_ctl.bt_cut.SetResourceReference(Control.StyleProperty, "ImageButtonStyleC");
                    WIN.tool_ctl.bt_truesize.SetResourceReference(Control.StyleProperty, "ImageButtonStyleC");
                    WIN.tool_ctl.bt_bestsize.SetResourceReference(Control.StyleProperty, "ImageButtonStyleC");
                    WIN.tool_ctl.bt_focus.SetResourceReference(Control.StyleProperty, "ImageButtonStyleC");
                    WIN.tool_ctl.bt_assistcam.SetResourceReference(Control.StyleProperty, "ImageButtonStyleC");
                    WIN.tool_ctl.bt_fullscreen.SetResourceReference(Control.StyleProperty, "ImageButtonStyleC");

                    // The bottom panel background gets its own brush.
                    imgBrush = new ImageBrush();
                    imgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_bottom_E.png"));
                    WIN.BottomPanel.Background = imgBrush;

                    // The bottom bar labels (device, video format, resolution, version) share one
                    // text colour key.
                    WIN.DevLabel.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.VideoFormatLabel.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ResolutionLabel.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.VersionLabel.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");


                    // The device, video format and resolution combo boxes take ComboBoxStyle2.
                    // FrameworkElement.StyleProperty and Control.StyleProperty refer to the same
                    // property.
                    WIN.DevNameCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.VideoFormatCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.ResolutionCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");

                    // The settings labels of the document module each get the same foreground key.
                    WIN.DocumentMod.LabelColorMode.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.DocumentMod.LabelCrop.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.DocumentMod.LabelFormat.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.DocumentMod.LabelLang.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.DocumentMod.LabelNameType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.DocumentMod.LabelPageType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.DocumentMod.LabelPrefix.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.DocumentMod.Label_Tilt.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.DocumentMod.LabelScanMode.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    // The check boxes and the prefix text box of the document module take the same
                    // text colour as the labels.
                    WIN.DocumentMod.DelEgCheckBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.DocumentMod.TextDirCheckBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.DocumentMod.PrefixTextBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    // DelEgCheckBox in the document module takes its background from the
                    // ModuleBtTxtUpColA key. In CertMod the DelEgCheckBox takes
                    // ModuleCheckBoxColA.
                    WIN.DocumentMod.DelEgCheckBox.SetResourceReference(Control.BackgroundProperty, "ModuleBtTxtUpColA");
                    WIN.DocumentMod.PrefixTextBox.SetResourceReference(Control.BorderBrushProperty, "ModuleTextBoxBorderColC");

                    // The tilt text box gets the same foreground and border keys as the prefix
                    // text box.
                    WIN.DocumentMod.TiltTextBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.DocumentMod.TiltTextBox.SetResourceReference(Control.BorderBrushProperty, "ModuleTextBoxBorderColC");

                    // All seven combo boxes of the document module take ComboBoxStyle2.
                    WIN.DocumentMod.CutTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.DocumentMod.FormatCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.DocumentMod.PageModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.DocumentMod.ColorModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.DocumentMod.NameTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.DocumentMod.ScanModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.DocumentMod.LanguageCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    //texbox
                    WIN.DocumentMod.PrefixTextBox.SetResourceReference(Control.BackgroundProperty, "TextboxBgColorB");
                    // Prefix text box backgrounds use the TextboxBgColorB key for eight modules:
                    // Document, Book, Cert, AiPic, OcrText, Record, BarQr and Contract.
                    // InvoiceMod's prefix text box gets colours and border below but no background
                    // key here.
                    WIN.BooktMod.PrefixTextBox.SetResourceReference(Control.BackgroundProperty, "TextboxBgColorB");
                    WIN.CertMod.PrefixTextBox.SetResourceReference(Control.BackgroundProperty, "TextboxBgColorB");
                    WIN.AiPicMod.PrefixTextBox.SetResourceReference(Control.BackgroundProperty, "TextboxBgColorB");
                    WIN.OcrTextMod.PrefixTextBox.SetResourceReference(Control.BackgroundProperty, "TextboxBgColorB");
                    WIN.RecordtMod.PrefixTextBox.SetResourceReference(Control.BackgroundProperty, "TextboxBgColorB");
                    WIN.BarQrMod.PrefixTextBox.SetResourceReference(Control.BackgroundProperty, "TextboxBgColorB");
                    WIN.ContractMod.PrefixTextBox.SetResourceReference(Control.BackgroundProperty, "TextboxBgColorB");
                    // The document module's tilt text box shares the text box background key.
                    WIN.DocumentMod.TiltTextBox.SetResourceReference(Control.BackgroundProperty, "TextboxBgColorB");
                    // The book module gets the same label keys as the document module, plus
                    // LabelZpMode. It has no Label_Tilt here.
                    WIN.BooktMod.LabelColorMode.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BooktMod.LabelCrop.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BooktMod.LabelFormat.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BooktMod.LabelLang.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BooktMod.LabelNameType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BooktMod.LabelPageType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BooktMod.LabelPrefix.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BooktMod.LabelScanMode.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BooktMod.LabelZpMode.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    // The book module's prefix text box gets the shared foreground and border
                    // keys.
                    WIN.BooktMod.PrefixTextBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BooktMod.PrefixTextBox.SetResourceReference(Control.BorderBrushProperty, "ModuleTextBoxBorderColC");

                    WIN.BooktMod.TextDirCheckBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    // The book module has eight combo boxes to restyle, including ZhanPingCbBox,
                    // which the document module does not have.
                    WIN.BooktMod.CutTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.BooktMod.FormatCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.BooktMod.PageModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.BooktMod.ColorModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.BooktMod.NameTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.BooktMod.ScanModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.BooktMod.LanguageCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.BooktMod.ZhanPingCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    // The AiPic module's labels and combo boxes are set in label/combo pairs. They
                    // use the same keys as the other modules.
                    WIN.AiPicMod.PrefixTextBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.AiPicMod.PrefixTextBox.SetResourceReference(Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.AiPicMod.LabelPrefix.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.AiPicMod.LabelAiPicFormat.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.AiPicMod.FormatCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.AiPicMod.LabelNameType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.AiPicMod.NameTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.AiPicMod.LabelImageSource.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.AiPicMod.ImageSourceCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.AiPicMod.LabelCrop.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.AiPicMod.CutTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.AiPicMod.LabelPageType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.AiPicMod.PageModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.AiPicMod.LabelScanMode.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.AiPicMod.ScanModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    // InvoiceMod uses the ModuleBtTxtUpColC foreground key for its labels and
                    // prefix text box. The other modules in this block use ModuleBtTxtUpColA.
                    WIN.InvoiceMod.LabelColorMode.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.InvoiceMod.LabelCrop.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.InvoiceMod.LabelFormat.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.InvoiceMod.LabelNameType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.InvoiceMod.LabelPageType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.InvoiceMod.LabelPrefix.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColC");

                    // The invoice prefix text box gets the same border key as every other prefix
                    // box.
                    WIN.InvoiceMod.PrefixTextBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.InvoiceMod.PrefixTextBox.SetResourceReference(Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    // The invoice module has five combo boxes to restyle.
                    WIN.InvoiceMod.CutTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.InvoiceMod.FormatCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.InvoiceMod.PageModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.InvoiceMod.ColorModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.InvoiceMod.NameTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    // The certificate module also restyles its Excel export label and Excel model
                    // combo box.
                    WIN.CertMod.LabelColorMode.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.CertMod.LabelCrop.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.CertMod.LabelFormat.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.CertMod.LabelNameType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.CertMod.LabelPrefix.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.CertMod.ExportExcelLabel.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.CertMod.PrefixTextBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.CertMod.DelEgCheckBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    // The certificate check boxes take their background from ModuleCheckBoxColA.
                    // The OCR radio buttons and the bar/QR radio controls use the same key.
                    WIN.CertMod.DelEgCheckBox.SetResourceReference(Control.BackgroundProperty, "ModuleCheckBoxColA");
                    WIN.CertMod.CombineCheckBox.SetResourceReference(Control.BackgroundProperty, "ModuleCheckBoxColA");
                    WIN.CertMod.CombineCheckBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.CertMod.PrefixTextBox.SetResourceReference(Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.CertMod.CutTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.CertMod.FormatCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.CertMod.ColorModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.CertMod.NameTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.CertMod.ExcelModelCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    // The bar/QR module colours its two radio controls like labels and gives them
                    // the check box background key.
                    WIN.BarQrMod.LabelColorMode.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrMod.LabelCrop.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrMod.LabelFormat.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrMod.LabelNameType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrMod.LabelPrefix.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrMod.LabelScanMode.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrMod.PrefixTextBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrMod.BarCodeRd.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrMod.QrCodeRd.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.BarQrMod.PrefixTextBox.SetResourceReference(Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.BarQrMod.BarCodeRd.SetResourceReference(Control.BackgroundProperty, "ModuleCheckBoxColA");
                    WIN.BarQrMod.QrCodeRd.SetResourceReference(Control.BackgroundProperty, "ModuleCheckBoxColA");

                    WIN.BarQrMod.CutTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.BarQrMod.FormatCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.BarQrMod.ColorModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.BarQrMod.NameTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.BarQrMod.ScanModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    // The recording module has its own labels (source, fps, type) and matching
                    // combo boxes. It has no crop, format or colour-mode controls in this list.
                    WIN.RecordtMod.LabelRecSource.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.RecordtMod.LabelRecFps.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.RecordtMod.LabelRecType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.RecordtMod.LabelNameType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.RecordtMod.LabelPrefix.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.RecordtMod.PrefixTextBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.RecordtMod.PrefixTextBox.SetResourceReference(Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.RecordtMod.RecSrcCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.RecordtMod.RecTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.RecordtMod.RecFpsCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.RecordtMod.NameTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    // The OCR module restyles only its language and output-format controls.
                    WIN.OcrMod.LabelLang.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrMod.LabelOcrFormat.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    // The four output-format radio buttons share one text colour key.
                    WIN.OcrMod.DocRadioButton.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrMod.XlsRadioButton.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrMod.TxtRadioButton.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrMod.PdfRadioButton.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    // The same four radio buttons share one background key.
                    WIN.OcrMod.DocRadioButton.SetResourceReference(Control.BackgroundProperty, "ModuleCheckBoxColA");
                    WIN.OcrMod.XlsRadioButton.SetResourceReference(Control.BackgroundProperty, "ModuleCheckBoxColA");
                    WIN.OcrMod.TxtRadioButton.SetResourceReference(Control.BackgroundProperty, "ModuleCheckBoxColA");
                    WIN.OcrMod.PdfRadioButton.SetResourceReference(Control.BackgroundProperty, "ModuleCheckBoxColA");
                    WIN.OcrMod.LanguageCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");

                    // The OCR text module gets labels and combo boxes for language, card, format,
                    // naming, image source, crop, page mode and scan mode. BillBox has no matching
                    // label here.
                    WIN.OcrTextMod.LabelLang.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrTextMod.LabelCard.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrTextMod.LabelOcrFormat.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrTextMod.FormatCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.OcrTextMod.LanguageCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.OcrTextMod.CardBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.OcrTextMod.BillBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");

                    WIN.OcrTextMod.LabelNameType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrTextMod.NameTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.OcrTextMod.LabelImageSource.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrTextMod.ImageSourceCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");

                    // The OCR text module's prefix text box gets the shared foreground and border
                    // keys.
                    WIN.OcrTextMod.PrefixTextBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrTextMod.PrefixTextBox.SetResourceReference(Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.OcrTextMod.LabelPrefix.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrTextMod.LabelCrop.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrTextMod.CutTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.OcrTextMod.LabelPageType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrTextMod.PageModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.OcrTextMod.LabelScanMode.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrTextMod.ScanModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");


                    // The function description and the two remark controls are on the window
                    // itself, not inside a module.
                    WIN.DescriptionOfTheFunction.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.Remark1.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.Remark2.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    // The contract module also restyles its seal and sign labels and its three
                    // import buttons.
                    WIN.ContractMod.LabelColorMode.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractMod.LabelCrop.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractMod.LabelFormat.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractMod.LabelNameType.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractMod.LabelPrefix.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractMod.LabelSeal.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractMod.LabelSign.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractMod.Bt_ImportSeal.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractMod.Bt_ImportSign.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractMod.Bt_ImportImage.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");

                    WIN.ContractMod.PrefixTextBox.SetResourceReference(Control.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractMod.PrefixTextBox.SetResourceReference(Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    // The three import buttons take the ModuleBtBgColC background key. No other
                    // control in this method uses it.
                    WIN.ContractMod.Bt_ImportSeal.SetResourceReference(Control.BackgroundProperty, "ModuleBtBgColC");
                    WIN.ContractMod.Bt_ImportSign.SetResourceReference(Control.BackgroundProperty, "ModuleBtBgColC");
                    WIN.ContractMod.Bt_ImportImage.SetResourceReference(Control.BackgroundProperty, "ModuleBtBgColC");

                    // The contract module's six combo boxes are restyled, including the seal and
                    // sign selectors. This is the last step of the SkinType 2 block.
                    WIN.ContractMod.CutTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.ContractMod.FormatCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.ContractMod.ColorModeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.ContractMod.NameTypeCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.ContractMod.SealCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                    WIN.ContractMod.SignCbBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle2");
                }

                // This check runs for every skin, including 2. Only SkinType 3 uses a resource key
                // for the card borders; every other value gets a fixed colour.
                if (CfgHandle.SkinType != 3)
                {
                    // A fixed brush assigned here replaces any resource reference set earlier, so
                    // a later change of the ModuleTextBoxBorderColD resource no longer affects
                    // these borders.
                    WIN.CardImgABorder.BorderBrush = Brushes.SlateGray;
                    WIN.CardImgBBorder.BorderBrush = Brushes.SlateGray;
                }
                else
                {
                    // For skin 3, both card image borders follow the ModuleTextBoxBorderColD
                    // resource and update if it changes.
                    WIN.CardImgABorder.SetResourceReference(Border.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.CardImgBBorder.SetResourceReference(Border.BorderBrushProperty, "ModuleTextBoxBorderColD");
                }
                // UpdatePhotoListBottomBt receives the same window after the borders are set. It
                // is reached only if no earlier step threw.
                UpdatePhotoListBottomBt(WIN);

                // IdInfoFormUiSkinChange runs last. Because it is inside the same try block, any
                // exception it throws is also discarded without notice.
                IdInfoFormUiSkinChange(WIN);
            }
            catch (Exception)
            {
            }

        }
    }
}
