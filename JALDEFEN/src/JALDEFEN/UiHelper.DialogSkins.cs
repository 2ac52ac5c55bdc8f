/*
 * Applies the active skin, read from the shared static CfgHandle.SkinType, to the identity-info
 * window inside the main window, to a message dialog and to the main window's module icon. Each
 * method tests SkinType against 0 to 3. Each matching branch loads background images packaged with
 * the application and points foreground and border properties at brush keys whose suffix letter
 * (A, B, C or D) matches the skin. The methods keep no state of their own, so they can be called
 * again after SkinType changes; each call overwrites only the properties its branch touches. They
 * set WPF element properties, so they must run on the thread that owns those elements.
 */
using System;
using System.Windows;
using System.Drawing.Printing;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using Spire.Pdf;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Linq.Expressions;
using Microsoft.Win32;
using Aliyun.OSS;
using Aliyun.OSS.Common;
using System.Dynamic;
using System.Security.Cryptography;
using Microsoft.Win32.SafeHandles;

namespace comet
{
    public partial class UiHelper
    {
        //设置身份证信息窗体皮肤
        public static void IdInfoFormUiSkinChange(MainWindow WIN)
        {
            // The dialog is reached through the main window's iIdInfoWindow member, not passed in
            // directly. The catch below is empty, so an exception from any step ends the method
            // silently. Steps that already ran stay applied and the ones after it are skipped,
            // which can leave the window with part of the new skin and part of the old one.
            try
            {
                // SkinType is compared with 0, 1, 2 and 3 in turn. For any other value no branch
                // runs and the window keeps the skin it already had. Skin 0 pairs the text key
                // ModuleBtTxtDownColA with the border key ModuleTextBoxBorderColA.
                if (CfgHandle.SkinType == 0)
                {
                    //窗体背景
                    ImageBrush brush_bk = new ImageBrush();
                    // The absolute pack URI loads bg_icon.jpg from the application's own
                    // resources. A fresh ImageBrush is built for each area, so the form and the
                    // title band never share one brush instance.
                    brush_bk.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon.jpg"));
                    // ClearValue drops any local value on the panel's Background, including an
                    // expression stored there, before the next line assigns the new brush as the
                    // local value.
                    WIN.iIdInfoWindow.IdInfoFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iIdInfoWindow.IdInfoFormBg.Background = brush_bk;
                    //窗体标题背景
                    brush_bk = new ImageBrush();
                    // The title band gets its own image, bg_title.jpg. It is applied to TitleGrid
                    // in the same clear-then-assign order as the form background.
                    brush_bk.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title.jpg"));
                    WIN.iIdInfoWindow.TitleGrid.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iIdInfoWindow.TitleGrid.Background = brush_bk;
                    //所有控件图标，字体颜色，控件边框
                    WIN.iIdInfoWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
                    // The close button image above uses a relative URI, unlike the pack URIs used
                    // for the backgrounds. SetResourceReference stores a lookup of the key rather
                    // than a brush. If the resource under ModuleBtTxtDownColA is later replaced,
                    // the group box recolours without another call. A key that cannot be found
                    // leaves the property at its default value and throws no exception here.
                    WIN.iIdInfoWindow.InfoGroupBox.SetResourceReference(System.Windows.Controls.GroupBox.ForegroundProperty, "ModuleBtTxtDownColA");

                    // Labels and text boxes are set in pairs, each caption followed by its box,
                    // all with one foreground key. The caption and its value therefore always show
                    // the same colour within a skin.
                    WIN.iIdInfoWindow.LabelName.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iIdInfoWindow.NameTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iIdInfoWindow.LabelSex.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iIdInfoWindow.SexTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iIdInfoWindow.LabelNation.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iIdInfoWindow.NationTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColA");

                    // The second group of pairs covers Born, Address and NumText. The label named
                    // LabelNumText captions NumTextBox.
                    WIN.iIdInfoWindow.LabelBorn.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iIdInfoWindow.BornTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iIdInfoWindow.LabelAddress.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iIdInfoWindow.AddressTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iIdInfoWindow.LabelNumText.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iIdInfoWindow.NumTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColA");

                    // The Office and Effective pairs end the foreground list. In total 17 elements
                    // receive the text key: the group box, 8 labels and 8 text boxes.
                    WIN.iIdInfoWindow.LabelOffice.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iIdInfoWindow.OfficeTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iIdInfoWindow.LabelEffective.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iIdInfoWindow.EffectiveTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColA");

                    // The border key is separate from the text key, so box outlines can be
                    // coloured apart from the text. Only the 8 text boxes get it, not the labels.
                    // A new field must be added to both the foreground list and this border list
                    // in all four branches.
                    WIN.iIdInfoWindow.NameTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");
                    WIN.iIdInfoWindow.SexTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");
                    WIN.iIdInfoWindow.NationTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");
                    WIN.iIdInfoWindow.BornTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");
                    WIN.iIdInfoWindow.AddressTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");
                    WIN.iIdInfoWindow.NumTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");
                    WIN.iIdInfoWindow.OfficeTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");
                    WIN.iIdInfoWindow.EffectiveTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");
                }
                else if (CfgHandle.SkinType == 1)
                {
                    //窗体背景
                    ImageBrush brush_bk = new ImageBrush();
                    // Skin 1 repeats the skin 0 steps with "_B" images. Its text key is
                    // ModuleBtTxtUpColB, an "Up" key, where skin 0 uses a "Down" key.
                    brush_bk.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_B.jpg"));
                    // The same clear-then-assign order as skin 0 is used, so a switch from another
                    // skin replaces its background brush outright.
                    WIN.iIdInfoWindow.IdInfoFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iIdInfoWindow.IdInfoFormBg.Background = brush_bk;
                    //窗体标题背景
                    brush_bk = new ImageBrush();
                    // The skin 1 title band image is bg_title_B.jpg.
                    brush_bk.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_B.jpg"));
                    WIN.iIdInfoWindow.TitleGrid.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iIdInfoWindow.TitleGrid.Background = brush_bk;
                    //所有控件图标，字体颜色，控件边框
                    WIN.iIdInfoWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
                    // Skin 1 loads close_n_B.png for the close button; skin 3 uses the same file.
                    WIN.iIdInfoWindow.InfoGroupBox.SetResourceReference(System.Windows.Controls.GroupBox.ForegroundProperty, "ModuleBtTxtUpColB");

                    // All 17 foregrounds in skin 1 point to ModuleBtTxtUpColB, in the same
                    // label-then-box order as skin 0.
                    WIN.iIdInfoWindow.LabelName.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iIdInfoWindow.NameTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iIdInfoWindow.LabelSex.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iIdInfoWindow.SexTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iIdInfoWindow.LabelNation.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iIdInfoWindow.NationTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.iIdInfoWindow.LabelBorn.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iIdInfoWindow.BornTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iIdInfoWindow.LabelAddress.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iIdInfoWindow.AddressTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iIdInfoWindow.LabelNumText.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iIdInfoWindow.NumTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.iIdInfoWindow.LabelOffice.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iIdInfoWindow.OfficeTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iIdInfoWindow.LabelEffective.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iIdInfoWindow.EffectiveTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColB");

                    // The skin 1 border key is ModuleTextBoxBorderColB, applied to the same eight
                    // boxes as the other skins.
                    WIN.iIdInfoWindow.NameTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    WIN.iIdInfoWindow.SexTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    WIN.iIdInfoWindow.NationTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    WIN.iIdInfoWindow.BornTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    WIN.iIdInfoWindow.AddressTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    WIN.iIdInfoWindow.NumTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    WIN.iIdInfoWindow.OfficeTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    WIN.iIdInfoWindow.EffectiveTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");
                }
                else if (CfgHandle.SkinType == 2)
                {
                    //窗体背景
                    ImageBrush brush_bk = new ImageBrush();
                    // Skin 2 loads .png files for its background and title, while skins 0 and 1
                    // load .jpg files. Code that adds another skin must match the exact file name
                    // and extension.
                    brush_bk.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_C.png"));
                    WIN.iIdInfoWindow.IdInfoFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iIdInfoWindow.IdInfoFormBg.Background = brush_bk;
                    //窗体标题背景
                    brush_bk = new ImageBrush();
                    // For example, with SkinType 2 this branch sets IdInfoFormBg to bg_icon_C.png,
                    // TitleGrid to bg_title_C.png and closebt to close_n.png, and points all 17
                    // foregrounds at ModuleBtTxtUpColC.
                    brush_bk.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_C.png"));
                    WIN.iIdInfoWindow.TitleGrid.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iIdInfoWindow.TitleGrid.Background = brush_bk;
                    //所有控件图标，字体颜色，控件边框
                    WIN.iIdInfoWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
                    // Skin 2 loads the same close_n.png image as skin 0 and pairs the text key
                    // ModuleBtTxtUpColC with the border key ModuleTextBoxBorderColC.
                    WIN.iIdInfoWindow.InfoGroupBox.SetResourceReference(System.Windows.Controls.GroupBox.ForegroundProperty, "ModuleBtTxtUpColC");

                    WIN.iIdInfoWindow.LabelName.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iIdInfoWindow.NameTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iIdInfoWindow.LabelSex.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iIdInfoWindow.SexTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iIdInfoWindow.LabelNation.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iIdInfoWindow.NationTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColC");

                    WIN.iIdInfoWindow.LabelBorn.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iIdInfoWindow.BornTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iIdInfoWindow.LabelAddress.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iIdInfoWindow.AddressTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iIdInfoWindow.LabelNumText.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iIdInfoWindow.NumTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColC");

                    WIN.iIdInfoWindow.LabelOffice.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iIdInfoWindow.OfficeTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iIdInfoWindow.LabelEffective.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iIdInfoWindow.EffectiveTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColC");

                    // The skin 2 border key is ModuleTextBoxBorderColC.
                    WIN.iIdInfoWindow.NameTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.iIdInfoWindow.SexTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.iIdInfoWindow.NationTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.iIdInfoWindow.BornTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.iIdInfoWindow.AddressTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.iIdInfoWindow.NumTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.iIdInfoWindow.OfficeTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.iIdInfoWindow.EffectiveTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                }
                else if (CfgHandle.SkinType == 3)
                {
                    //窗体背景
                    ImageBrush brush_bk = new ImageBrush();
                    // Skin 3 loads the "_D" .png images, the same set used by the "_D" icons in
                    // UpdateFunImgIcon.
                    brush_bk.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_D.png"));
                    WIN.iIdInfoWindow.IdInfoFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iIdInfoWindow.IdInfoFormBg.Background = brush_bk;
                    //窗体标题背景
                    brush_bk = new ImageBrush();
                    brush_bk.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_D.png"));
                    WIN.iIdInfoWindow.TitleGrid.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iIdInfoWindow.TitleGrid.Background = brush_bk;
                    //所有控件图标，字体颜色，控件边框
                    WIN.iIdInfoWindow.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
                    // Skin 3 loads close_n_B.png, like skin 1, and uses a "Down" text key,
                    // ModuleBtTxtDownColD, like skin 0.
                    WIN.iIdInfoWindow.InfoGroupBox.SetResourceReference(System.Windows.Controls.GroupBox.ForegroundProperty, "ModuleBtTxtDownColD");

                    // All label and box foregrounds in skin 3 follow ModuleBtTxtDownColD.
                    WIN.iIdInfoWindow.LabelName.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iIdInfoWindow.NameTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iIdInfoWindow.LabelSex.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iIdInfoWindow.SexTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iIdInfoWindow.LabelNation.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iIdInfoWindow.NationTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.iIdInfoWindow.LabelBorn.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iIdInfoWindow.BornTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iIdInfoWindow.LabelAddress.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iIdInfoWindow.AddressTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iIdInfoWindow.LabelNumText.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iIdInfoWindow.NumTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.iIdInfoWindow.LabelOffice.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iIdInfoWindow.OfficeTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iIdInfoWindow.LabelEffective.SetResourceReference(System.Windows.Controls.Label.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iIdInfoWindow.EffectiveTextBox.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColD");

                    // The skin 3 border key is ModuleTextBoxBorderColD, which completes the fourth
                    // copy of the eight-box border list.
                    WIN.iIdInfoWindow.NameTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.iIdInfoWindow.SexTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.iIdInfoWindow.NationTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.iIdInfoWindow.BornTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.iIdInfoWindow.AddressTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.iIdInfoWindow.NumTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.iIdInfoWindow.OfficeTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.iIdInfoWindow.EffectiveTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");
                }

            }
            catch (Exception)
            {

            }
        }

        //设置提示对话框皮肤
        public static void MsgFormUiSkinChange(Msgbox.MsgDialog WIN)
        {
            // The message dialog is passed in directly instead of being reached through the main
            // window. The catch is empty as in the method above: a throw ends the call quietly and
            // keeps the steps that already ran.
            try
            {
                // Skins 0 and 1 set the background image, the message text colour and both the
                // background and the foreground of the OK button. Skins 2 and 3 set only the
                // background and the text. Under those skins Bt_ok keeps the values it already
                // has, whether from its markup or from an earlier call on the same dialog
                // instance. Any SkinType outside 0 to 3 changes nothing.
                if (CfgHandle.SkinType == 0)
                {
                    //窗体背景
                    ImageBrush brush_bk = new ImageBrush();
                    // The message dialog uses the same background image as the identity window for
                    // each skin. Here that is bg_icon.jpg for skin 0.
                    brush_bk.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon.jpg"));
                    // The clear-then-assign order on MsgFormBg is the same as for IdInfoFormBg.
                    WIN.MsgFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.MsgFormBg.Background = brush_bk;
                    //所有控件图标，字体颜色，按钮背景
                    WIN.TipsMsg.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    // The button background follows ModuleBgColA; ModuleBgCol keys appear only on
                    // this button. The button text uses the same key as TipsMsg, so the message
                    // and the button label match.
                    WIN.Bt_ok.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBgColA");
                    WIN.Bt_ok.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtDownColA");
                }
                else if (CfgHandle.SkinType == 1)
                {
                    //窗体背景
                    ImageBrush brush_bk = new ImageBrush();
                    // Skin 1 loads bg_icon_B.jpg, the same file the identity window uses for skin
                    // 1.
                    brush_bk.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_B.jpg"));
                    WIN.MsgFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.MsgFormBg.Background = brush_bk;
                    //所有控件图标，字体颜色，按钮背景
                    WIN.TipsMsg.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColB");
                    // The skin 1 button uses ModuleBgColB for its fill and ModuleBtTxtUpColB for
                    // its text, matching TipsMsg.
                    WIN.Bt_ok.SetResourceReference(System.Windows.Controls.Button.BackgroundProperty, "ModuleBgColB");
                    WIN.Bt_ok.SetResourceReference(System.Windows.Controls.Button.ForegroundProperty, "ModuleBtTxtUpColB");
                }
                else if (CfgHandle.SkinType == 2)
                {
                    //窗体背景
                    ImageBrush brush_bk = new ImageBrush();
                    // Skin 2 sets only the background and the message colour. The message uses
                    // ModuleBtTxtUpColC, the same key as the identity window's text in skin 2.
                    brush_bk.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_C.png"));
                    WIN.MsgFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.MsgFormBg.Background = brush_bk;
                    //字体颜色
                    WIN.TipsMsg.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtUpColC");
                }
                else if (CfgHandle.SkinType == 3)
                {
                    //窗体背景
                    ImageBrush brush_bk = new ImageBrush();
                    // Skin 3 sets only the background and, on the next statement, the message
                    // colour with ModuleBtTxtDownColD.
                    brush_bk.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_D.png"));
                    WIN.MsgFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.MsgFormBg.Background = brush_bk;
                    //字体颜色
                     WIN.TipsMsg.SetResourceReference(System.Windows.Controls.TextBox.ForegroundProperty, "ModuleBtTxtDownColD");
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Sets the module icon in the main window for moduleType values 0, 1, 2, 5, 6, 7, 8, 10
        /// and 11. Any other value leaves the current icon unchanged. Only skin 3 has its own "_D"
        /// icon set; skins 0 to 2 share the default icons.
        /// </summary>
        public static void UpdateFunImgIcon(MainWindow WIN, int moduleType)
        {
            // Each handled value builds a new BitmapImage from a relative URI and assigns it to
            // fun_img. This method has no try, unlike the two above, so any exception raised while
            // building the image reaches the caller. For example, moduleType 10 with SkinType 3
            // loads fun_ocr_D.png. The same module with SkinType 0, 1, 2 or any other value loads
            // fun_ocr.png.
            if (moduleType == 0)
            {
                // The test is "not 3" rather than a match on 0 to 2. A SkinType outside 0 to 3
                // therefore still gets the default icon here, while the two skin methods above
                // change nothing for such a value.
                if (CfgHandle.SkinType != 3)
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_shoot.png", UriKind.Relative));
                else
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_shoot_D.png", UriKind.Relative));
            }
            else if (moduleType == 1) //证件模块
            {
                // Module 1 maps to fun_document. The "_D" variant is chosen only when SkinType is
                // exactly 3.
                if (CfgHandle.SkinType != 3)
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_document.png", UriKind.Relative));
                else
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_document_D.png", UriKind.Relative));
            }
            else if (moduleType == 2) //备案模块
            {
                // Module 2 maps to fun_book, with the same choice between the default file and the
                // "_D" file.
                if (CfgHandle.SkinType != 3)
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_book.png", UriKind.Relative));
                else
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_book_D.png", UriKind.Relative));
            }
            else if (moduleType == 5)//证书模块
            {
                // Module 5 maps to fun_cert. Value 4, which lies between 2 and 5, matches no
                // branch.
                if (CfgHandle.SkinType != 3)
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_cert.png", UriKind.Relative));
                else
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_cert_D.png", UriKind.Relative));
            }
            else if (moduleType == 8) //条码模块
            {
                // Branches are not in numeric order (8 comes before 6), but every value is
                // distinct, so order has no effect on the result.
                if (CfgHandle.SkinType != 3)
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_barqr.png", UriKind.Relative));
                else
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_barqr_D.png", UriKind.Relative));
            }
            else if (moduleType == 6) //笔录模块
            {
                // Module 6 maps to fun_record. This branch is reached only after the test for 8
                // above has failed.
                if (CfgHandle.SkinType != 3)
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_record.png", UriKind.Relative));
                else
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_record_D.png", UriKind.Relative));
            }
            else if (moduleType == 10) //OCR模块
            {
                // Module 10 maps to fun_ocr. Value 9, which lies between 8 and 10, has no branch.
                if (CfgHandle.SkinType != 3)
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_ocr.png", UriKind.Relative));
                else
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_ocr_D.png", UriKind.Relative));
            }
            else if (moduleType == 7)
            {
                // Value 7 selects the USB-disk icon.
                if (CfgHandle.SkinType != 3)
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_udisk.png", UriKind.Relative));
                else
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_udisk_D.png", UriKind.Relative));
            }
            else if (moduleType == 11) //合同模块
            {
                // Module 11, the last branch, maps to fun_contract. Any value that reaches this
                // point and is not 11 falls through the whole chain without assigning fun_img.
                if (CfgHandle.SkinType != 3)
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_contract.png", UriKind.Relative));
                else
                    WIN.fun_img.Source = new BitmapImage(new Uri("/Images/fun_contract_D.png", UriKind.Relative));
            }
        }
    }
}
