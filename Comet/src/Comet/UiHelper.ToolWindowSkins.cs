/*
 * Re-skins three tool windows reached through MainWindow fields to match the global
 * CfgHandle.SkinType, where 0 to 3 select the light, dark, crystal and business looks named in the
 * branch comments. Each method loads background images from pack resources into new ImageBrush
 * objects, swaps the close-button picture where there is one, and binds colors to named resources
 * with SetResourceReference, so controls follow later changes to those resources on their own.
 * SkinType must hold the new value before a call; other values change nothing, and any exception
 * is swallowed, leaving a window partly re-skinned.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Controls;

namespace comet
{
    public partial class UiHelper
    {
      
       
        /// <summary>
        /// Applies the current skin to the watermark settings window: one background image for the
        /// whole form, a background and text color key for the three buttons, and a text color key
        /// for the seven setting labels. The branches form an else-if chain, so at most one runs,
        /// and a SkinType outside 0 to 3 falls through every test and changes nothing. A null WIN
        /// or a null iWaterMake throws inside the try and is discarded by the empty catch.
        /// </summary>
        public static void WaterMarkUiSkinChange(MainWindow WIN)
        {
          try
          {
              // Light skin: A-suffixed color keys and the plain bg_icon.jpg image.
              if (CfgHandle.SkinType == 0)//浅色主题
              {
                  ImageBrush MyImageBrush = new ImageBrush();

                  // The pack URI names a resource built into the application; if loading it
                  // throws, the catch ends the method before the form background is touched.
                  MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_icon.jpg"));

                  // ClearValue drops any local value already on the form's background, such as the
                  // brush left by a previous skin, before the new brush becomes the local value.
                  WIN.iWaterMake.WaterMakeForm.ClearValue(Border.BackgroundProperty);

                  WIN.iWaterMake.WaterMakeForm.Background = MyImageBrush;

                  //应用按钮
                  WIN.iWaterMake.ApplyBt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColA");
                  WIN.iWaterMake.ApplyBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                  //确定按钮
                  WIN.iWaterMake.DetermineBt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColA");
                  WIN.iWaterMake.DetermineBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");

                  //取消按钮
                  WIN.iWaterMake.CencelBt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColA");
                  WIN.iWaterMake.CencelBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");


                  // Button.ForegroundProperty resolves to the same shared Foreground dependency
                  // property that labels and text blocks use, so the Button-qualified name still
                  // reaches these labels.
                  WIN.iWaterMake.watemakeDateTimeLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                  WIN.iWaterMake.watermakeFontColorLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                  WIN.iWaterMake.watermakeFontSizeLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                  WIN.iWaterMake.watermakeTransparentLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                  WIN.iWaterMake.watermakeTxtLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                  WIN.iWaterMake.watermakeTypeLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                  // If any earlier call in this branch threw, this and every remaining binding are
                  // skipped, because the empty catch ends the method at the first failure.
                  WIN.iWaterMake.watermakeFontNameLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");

              }
              else if (CfgHandle.SkinType == 1)//深色
              {


                  // Each branch builds its own brush, and none is kept between calls, so every
                  // skin change allocates a new ImageBrush and BitmapImage.
                  ImageBrush MyImageBrush = new ImageBrush();
                  MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_icon_B.jpg"));

                  WIN.iWaterMake.WaterMakeForm.ClearValue(Border.BackgroundProperty);

                  WIN.iWaterMake.WaterMakeForm.Background = MyImageBrush;
                  //应用按钮
                  WIN.iWaterMake.ApplyBt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColB");
                  // Dark skin uses the B-suffixed keys and bg_icon_B.jpg; button and label text
                  // take the Up color key here, where the light branch used the Down key.
                  WIN.iWaterMake.ApplyBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                  //确定按钮
                  WIN.iWaterMake.DetermineBt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColB");
                  WIN.iWaterMake.DetermineBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");

                  //取消按钮
                  WIN.iWaterMake.CencelBt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColB");
                  WIN.iWaterMake.CencelBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");


                  WIN.iWaterMake.watemakeDateTimeLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                  WIN.iWaterMake.watermakeFontColorLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                  WIN.iWaterMake.watermakeFontSizeLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                  WIN.iWaterMake.watermakeTransparentLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                  WIN.iWaterMake.watermakeTxtLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                  WIN.iWaterMake.watermakeTypeLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                  WIN.iWaterMake.watermakeFontNameLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
              }
              else if (CfgHandle.SkinType == 2)//水晶主题
              {
                  ImageBrush MyImageBrush = new ImageBrush();
                  MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_icon_E.png"));

                  WIN.iWaterMake.WaterMakeForm.ClearValue(Border.BackgroundProperty);

                  WIN.iWaterMake.WaterMakeForm.Background = MyImageBrush;

                  // Crystal skin mixes key families: buttons take ModuleBtBgColC as background
                  // while their text comes from the A-suffixed Up key, and the background image is
                  // a PNG rather than a JPG.
                  WIN.iWaterMake.ApplyBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtBgColC");
                  WIN.iWaterMake.ApplyBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                  //确定按钮
                  WIN.iWaterMake.DetermineBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtBgColC");
                  WIN.iWaterMake.DetermineBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");

                  //取消按钮
                  WIN.iWaterMake.CencelBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtBgColC");
                  WIN.iWaterMake.CencelBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");


                  WIN.iWaterMake.watemakeDateTimeLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                  WIN.iWaterMake.watermakeFontColorLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                  WIN.iWaterMake.watermakeFontSizeLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                  WIN.iWaterMake.watermakeTransparentLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                  WIN.iWaterMake.watermakeTxtLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                  WIN.iWaterMake.watermakeTypeLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                  WIN.iWaterMake.watermakeFontNameLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
              }
              else if (CfgHandle.SkinType == 3)//商务
              {
                  ImageBrush MyImageBrush = new ImageBrush();
                  MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_icon_D.png"));

                  WIN.iWaterMake.WaterMakeForm.ClearValue(Border.BackgroundProperty);

                  WIN.iWaterMake.WaterMakeForm.Background = MyImageBrush;

                  // Business skin uses the D-suffixed keys for both button background and text,
                  // with bg_icon_D.png as the form background.
                  WIN.iWaterMake.ApplyBt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColD");
                  WIN.iWaterMake.ApplyBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                  //确定按钮
                  WIN.iWaterMake.DetermineBt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColD");
                  WIN.iWaterMake.DetermineBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");

                  //取消按钮
                  WIN.iWaterMake.CencelBt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColD");
                  WIN.iWaterMake.CencelBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");


                  WIN.iWaterMake.watemakeDateTimeLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                  WIN.iWaterMake.watermakeFontColorLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                  WIN.iWaterMake.watermakeFontSizeLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                  WIN.iWaterMake.watermakeTransparentLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                  WIN.iWaterMake.watermakeTxtLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                  WIN.iWaterMake.watermakeTypeLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                  WIN.iWaterMake.watermakeFontNameLabel.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
              }
          }
          catch { }        
        }
        /// <summary>
        /// Skins the message-board window. Besides the form background it gives the title strip its
        /// own image, swaps the close-button picture, colors the title, two description texts,
        /// input prompt, contact fields and the Submit and Clear buttons, and picks a ComboBox
        /// style per skin. The four branches are separate if statements, not an else-if chain, but
        /// each tests a different SkinType value, so only one matches on a call.
        /// </summary>
        public static void MessageBoardUiSkinChange(MainWindow WIN)
        {
           
            try
            {

                // Light skin: A-suffixed keys, bg_icon.jpg for the form, bg_title.jpg for the
                // title strip and close_n.png for the close button.
                if (CfgHandle.SkinType == 0)//浅色主题
                {
                    ImageBrush MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_icon.jpg"));

                    WIN.iMessgageBoardWindow.MessageBoardForm.ClearValue(Panel.BackgroundProperty);

                    WIN.iMessgageBoardWindow.MessageBoardForm.Background = MyImageBrush;
                    // A fresh brush is needed for the title strip: setting ImageSource on the
                    // first brush again would also change the form background, because the form
                    // still holds that same brush object.
                    MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_title.jpg"));

                    WIN.iMessgageBoardWindow.title.ClearValue(Panel.BackgroundProperty);

                    WIN.iMessgageBoardWindow.title.Background = MyImageBrush;
                    //标题
                    WIN.iMessgageBoardWindow.MessageBoardtitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");

                    // Only the close picture differs in name between skins here: close_n.png for
                    // light and crystal, close_n_B.png for dark and business.
                    WIN.iMessgageBoardWindow.closebt.Source = new BitmapImage(new Uri(@"/Images/close_n.png", UriKind.Relative));
                    //下方介绍1
                    WIN.iMessgageBoardWindow.MessageBoardFirst.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    //下方介绍2
                    WIN.iMessgageBoardWindow.MessageBoardTextTwo.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    //输入文字
                    WIN.iMessgageBoardWindow.InputWordBt.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");


                    //确定按钮
                    WIN.iMessgageBoardWindow.Submitbt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColA");
                    WIN.iMessgageBoardWindow.ClearBt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColA");


                    // The ComboBox that follows gets its Style through Image.StyleProperty, which
                    // is the Style property shared by all framework elements, so it reaches the
                    // ComboBox; light and dark both use ComboBoxStyle1, crystal ComboBoxStyle2 and
                    // business ComboBoxStyle4.
                    WIN.iMessgageBoardWindow.Submitbt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iMessgageBoardWindow.ClearBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");

                    //Combox
                    WIN.iMessgageBoardWindow.MessageBoardModeCbBox.SetResourceReference(Image.StyleProperty, "ComboBoxStyle1");

                    //联系方式

                    WIN.iMessgageBoardWindow.UserContact.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtDownColA");
                    // UserTip is colored through TextBox.ForegroundProperty, the same shared
                    // Foreground property used for the buttons and labels above.
                    WIN.iMessgageBoardWindow.UserTip.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtDownColA");
                }
                // Dark skin: B-suffixed keys with bg_icon_B.jpg and bg_title_B.jpg; the input
                // prompt takes ModuleBtTxtDownColB while the other texts take ModuleBtTxtUpColB.
                if (CfgHandle.SkinType == 1)//深色
                {


                    ImageBrush MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_icon_B.jpg"));

                    WIN.iMessgageBoardWindow.MessageBoardForm.ClearValue(Panel.BackgroundProperty);

                    WIN.iMessgageBoardWindow.MessageBoardForm.Background = MyImageBrush;
                    MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_title_B.jpg"));

                    WIN.iMessgageBoardWindow.title.ClearValue(Panel.BackgroundProperty);

                    WIN.iMessgageBoardWindow.title.Background = MyImageBrush;
                    //标题
                    WIN.iMessgageBoardWindow.MessageBoardtitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");

                    WIN.iMessgageBoardWindow.closebt.Source = new BitmapImage(new Uri(@"/Images/close_n_B.png", UriKind.Relative));
                    //下方介绍1
                    WIN.iMessgageBoardWindow.MessageBoardFirst.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    //下方介绍2
                    WIN.iMessgageBoardWindow.MessageBoardTextTwo.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    //输入文字
                    WIN.iMessgageBoardWindow.InputWordBt.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtDownColB");


                    //确定按钮
                    WIN.iMessgageBoardWindow.Submitbt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColB");
                    WIN.iMessgageBoardWindow.ClearBt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColB");


                    WIN.iMessgageBoardWindow.Submitbt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iMessgageBoardWindow.ClearBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");

                    //Combox
                    WIN.iMessgageBoardWindow.MessageBoardModeCbBox.SetResourceReference(Image.StyleProperty, "ComboBoxStyle1");
                    //联系方式

                    WIN.iMessgageBoardWindow.UserContact.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtUpColB");


                    WIN.iMessgageBoardWindow.UserTip.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtUpColB");

                }
                // Crystal is the only branch that also colors ContactLabel; the other branches
                // leave that label's foreground as it was, so after a switch away from skin 2 it
                // stays bound to ModuleBtTxtUpColA.
                if (CfgHandle.SkinType == 2)//水晶主题
                {
                    ImageBrush MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_icon_E.png"));

                    WIN.iMessgageBoardWindow.MessageBoardForm.ClearValue(Panel.BackgroundProperty);

                    WIN.iMessgageBoardWindow.MessageBoardForm.Background = MyImageBrush;
                    MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_title_E.png"));

                    WIN.iMessgageBoardWindow.title.ClearValue(Panel.BackgroundProperty);

                    WIN.iMessgageBoardWindow.title.Background = MyImageBrush;
                    //标题
                    WIN.iMessgageBoardWindow.MessageBoardtitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");

                    // Crystal reuses the light close picture, close_n.png, while its title and
                    // form backgrounds use the E-suffixed PNGs.
                    WIN.iMessgageBoardWindow.closebt.Source = new BitmapImage(new Uri(@"/Images/close_n.png", UriKind.Relative));
                    //下方介绍1
                    WIN.iMessgageBoardWindow.MessageBoardFirst.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");
                    //下方介绍2
                    WIN.iMessgageBoardWindow.MessageBoardTextTwo.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");
                    //输入文字
                    WIN.iMessgageBoardWindow.InputWordBt.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColA");


                    //确定按钮
                    WIN.iMessgageBoardWindow.Submitbt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColC");
                    WIN.iMessgageBoardWindow.ClearBt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColC");


                    // Crystal pairs the C-suffixed button background ModuleBgColC with A-suffixed
                    // text keys.
                    WIN.iMessgageBoardWindow.Submitbt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.iMessgageBoardWindow.ClearBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");

                    //Combox
                    WIN.iMessgageBoardWindow.MessageBoardModeCbBox.SetResourceReference(Image.StyleProperty, "ComboBoxStyle2");
                    //联系方式
                    WIN.iMessgageBoardWindow.ContactLabel.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.iMessgageBoardWindow.UserContact.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.iMessgageBoardWindow.UserTip.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtUpColA");

                }
                // Business skin: D-suffixed keys and PNG images throughout, except that the input
                // prompt is bound to ModuleBtTxtDownColC.
                if (CfgHandle.SkinType == 3)//商务
                {
                    ImageBrush MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_icon_D.png"));

                    WIN.iMessgageBoardWindow.MessageBoardForm.ClearValue(Panel.BackgroundProperty);

                    WIN.iMessgageBoardWindow.MessageBoardForm.Background = MyImageBrush;
                    MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_title_D.png"));

                    WIN.iMessgageBoardWindow.title.ClearValue(Panel.BackgroundProperty);

                    WIN.iMessgageBoardWindow.title.Background = MyImageBrush;
                    //标题
                    WIN.iMessgageBoardWindow.MessageBoardtitle.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColD");

                    WIN.iMessgageBoardWindow.closebt.Source = new BitmapImage(new Uri(@"/Images/close_n_B.png", UriKind.Relative));
                    //下方介绍1
                    WIN.iMessgageBoardWindow.MessageBoardFirst.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColD");
                    //下方介绍2
                    WIN.iMessgageBoardWindow.MessageBoardTextTwo.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtUpColD");
                    //输入文字
                    WIN.iMessgageBoardWindow.InputWordBt.SetResourceReference(TextBlock.ForegroundProperty, "ModuleBtTxtDownColC");


                    //确定按钮
                    WIN.iMessgageBoardWindow.Submitbt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColD");
                    WIN.iMessgageBoardWindow.ClearBt.SetResourceReference(Button.BackgroundProperty, "ModuleBgColD");


                    // Submit and Clear are bound to the same keys in every branch.
                    WIN.iMessgageBoardWindow.Submitbt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.iMessgageBoardWindow.ClearBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");

                    //Combox
                    WIN.iMessgageBoardWindow.MessageBoardModeCbBox.SetResourceReference(Image.StyleProperty, "ComboBoxStyle4");

                    //联系方式

                    WIN.iMessgageBoardWindow.UserContact.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtUpColD");
                    // Last step of the business branch; the try ends right after, and the catch
                    // that follows discards any exception without logging or retrying.
                    WIN.iMessgageBoardWindow.UserTip.SetResourceReference(TextBox.ForegroundProperty, "ModuleBtTxtUpColD");
                }

            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Skins the mail window, which only has its form background, title-strip image and
        /// close-button picture changed; no text or button colors are bound here, so those controls
        /// keep whatever the window or its resources define. Like the message-board method it uses
        /// separate if tests, builds a second brush for the title strip, and discards any
        /// exception.
        /// </summary>
        public static void MailUiSkinChange(MainWindow WIN)
        {
            try
            {
                // Light skin is the only mail branch that uses close_n.png; the other three all
                // use close_n_B.png.
                if (CfgHandle.SkinType == 0)//浅色主题
                {
                    ImageBrush MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_icon.jpg"));

                    WIN.iMailWidow.MailSendMod.ClearValue(Panel.BackgroundProperty);

                    WIN.iMailWidow.MailSendMod.Background = MyImageBrush;
                    // A new brush, so that setting the title image does not replace the background
                    // the form already holds.
                    MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_title.jpg"));

                    WIN.iMailWidow.title.ClearValue(Panel.BackgroundProperty);

                    WIN.iMailWidow.title.Background = MyImageBrush;
                    

                    WIN.iMailWidow.closebt.Source = new BitmapImage(new Uri(@"/Images/close_n.png", UriKind.Relative));
                    
                }
                if (CfgHandle.SkinType == 1)//深色
                {


                    ImageBrush MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_icon_B.jpg"));

                    WIN.iMailWidow.MailSendMod.ClearValue(Panel.BackgroundProperty);

                    WIN.iMailWidow.MailSendMod.Background = MyImageBrush;
                    MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_title_B.jpg"));

                    WIN.iMailWidow.title.ClearValue(Panel.BackgroundProperty);

                    WIN.iMailWidow.title.Background = MyImageBrush;
                   

                    WIN.iMailWidow.closebt.Source = new BitmapImage(new Uri(@"/Images/close_n_B.png", UriKind.Relative));


                }
                // For crystal the mail window gets close_n_B.png, whereas the message-board method
                // gives this skin close_n.png.
                if (CfgHandle.SkinType == 2)//水晶主题
                {
                    ImageBrush MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_icon_E.png"));

                    WIN.iMailWidow.MailSendMod.ClearValue(Panel.BackgroundProperty);

                    WIN.iMailWidow.MailSendMod.Background = MyImageBrush;
                    MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_title_E.png"));

                    WIN.iMailWidow.title.ClearValue(Panel.BackgroundProperty);

                    WIN.iMailWidow.title.Background = MyImageBrush;
                    //关闭按钮

                    WIN.iMailWidow.closebt.Source = new BitmapImage(new Uri(@"/Images/close_n_B.png", UriKind.Relative));


                }
                if (CfgHandle.SkinType == 3)//商务
                {
                    ImageBrush MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_icon_D.png"));

                    WIN.iMailWidow.MailSendMod.ClearValue(Panel.BackgroundProperty);

                    WIN.iMailWidow.MailSendMod.Background = MyImageBrush;
                    MyImageBrush = new ImageBrush();

                    MyImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Images/bg_title_D.png"));

                    WIN.iMailWidow.title.ClearValue(Panel.BackgroundProperty);

                    WIN.iMailWidow.title.Background = MyImageBrush;
                   
                    // An exception anywhere in these steps, such as a null iMailWidow, is
                    // swallowed by the empty catch, and the steps already done stay in place.
                    WIN.iMailWidow.closebt.Source = new BitmapImage(new Uri(@"/Images/close_n_B.png", UriKind.Relative));
                 

                   
                }
            }
            catch
            {
            }
        }
    }
}
