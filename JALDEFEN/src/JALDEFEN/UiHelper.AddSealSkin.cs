/*
 * Restyles the add-seal dialog owned by the main window to match the skin number held in
 * CfgHandle.SkinType. The method reads that number once per branch test and runs the branch for 0,
 * 1, 2 or 3. Each branch loads a background image and a title image from application resources
 * into new ImageBrush objects, swaps the close button's icon, and binds the colours of the label,
 * name box and two buttons to resource keys that end in the skin's letter. Any other number leaves
 * the dialog as it was, and an exception thrown while applying a skin is caught with no report.
 */
namespace JALDEFEN
{
    using RisCaptureLib;
    using System;
    using System.Security;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public partial class UiHelper
    {
        /// <summary>
        /// WIN must already hold iAddSealWindow with the named elements. The skin number is read at
        /// call time, so the method has to be called again after CfgHandle.SkinType changes for the
        /// dialog to follow.
        /// </summary>
        public static void AddSealFormUiSkinChange(MainWindow WIN)
        {
            // If an exception occurs partway through a branch, for example while an image is
            // loading, the rest of that branch's assignments are skipped. The dialog can then keep
            // a mix of old and new styling, and the caller is not told.
            try
            {
                // The four tests are separate ifs, not an else-if chain, but they compare the same
                // single value, so at most one branch runs per call.
                if (CfgHandle.SkinType == 0)
                {
                    ImageBrush imageBrush = new ImageBrush();
                    imageBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon.jpg"));
                    // Clearing first drops the brush left by the previous skin. The assignment
                    // below then stores the new image brush as the local value.
                    WIN.iAddSealWindow.AddSealFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iAddSealWindow.AddSealFormBg.Background = imageBrush;

                    ImageBrush imageBrush1 = new ImageBrush();
                    imageBrush1.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title.jpg"));
                    WIN.iAddSealWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iAddSealWindow.title.Background = imageBrush1;

                    // The relative URI is resolved against the application. Skin 0 is the only
                    // branch that uses close_n.png; skins 1 to 3 share close_n_B.png.
                    WIN.iAddSealWindow.closebt.Source = new BitmapImage(new Uri(@"/Images/close_n.png", UriKind.Relative));

                    // SetResourceReference creates a dynamic resource binding. If the resource
                    // under the key is later replaced in a reachable dictionary, the element
                    // updates without another call. If the key is missing, the property falls back
                    // to its default.
                    WIN.iAddSealWindow.InputNameLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");
                    // TextBlock.ForegroundProperty and Control.ForegroundProperty are both owners
                    // of TextElement.ForegroundProperty, so this sets the text box's ordinary
                    // foreground.
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColA");
                    // In skin 0, both buttons get the same background and foreground keys.
                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColA");
                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");

                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColA");
                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColA");

                }
                // Skin 1 mixes key families. The label, the text box and Bt_ok use the "Up" text
                // colour, while Bt_AddSeal's foreground uses the "Down" one.
                if (CfgHandle.SkinType == 1)
                {
                    ImageBrush imageBrush = new ImageBrush();
                    imageBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_B.jpg"));
                    WIN.iAddSealWindow.AddSealFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iAddSealWindow.AddSealFormBg.Background = imageBrush;

                    ImageBrush imageBrush1 = new ImageBrush();
                    imageBrush1.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_B.jpg"));
                    WIN.iAddSealWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iAddSealWindow.title.Background = imageBrush1;

                    WIN.iAddSealWindow.closebt.Source = new BitmapImage(new Uri(@"/Images/close_n_B.png", UriKind.Relative));

                    WIN.iAddSealWindow.InputNameLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColB");
                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColB");
                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColB");

                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColB");
                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColB");
                }
                // Skin 2 loads .png images instead of .jpg, and every foreground here uses an "Up"
                // key.
                if (CfgHandle.SkinType == 2)
                {
                    ImageBrush imageBrush = new ImageBrush();
                    imageBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_C.png"));
                    WIN.iAddSealWindow.AddSealFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iAddSealWindow.AddSealFormBg.Background = imageBrush;

                    ImageBrush imageBrush1 = new ImageBrush();
                    imageBrush1.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_C.png"));
                    WIN.iAddSealWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iAddSealWindow.title.Background = imageBrush1;

                    // This reuses skin 1's close icon, since there is no separate C icon path.
                    WIN.iAddSealWindow.closebt.Source = new BitmapImage(new Uri(@"/Images/close_n_B.png", UriKind.Relative));

                    WIN.iAddSealWindow.InputNameLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtUpColC");
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColC");
                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColC");
                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");

                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColC");
                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtUpColC");
                }
                // Skin 3 follows skin 0's pattern, with "Down" foreground keys throughout, but
                // uses D-suffixed keys and .png images.
                if (CfgHandle.SkinType == 3)
                {
                    ImageBrush imageBrush = new ImageBrush();
                    imageBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_icon_D.png"));
                    WIN.iAddSealWindow.AddSealFormBg.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iAddSealWindow.AddSealFormBg.Background = imageBrush;

                    ImageBrush imageBrush1 = new ImageBrush();
                    imageBrush1.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/bg_title_D.png"));
                    WIN.iAddSealWindow.title.ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
                    WIN.iAddSealWindow.title.Background = imageBrush1;

                    // This also reuses skin 1's close icon.
                    WIN.iAddSealWindow.closebt.Source = new BitmapImage(new Uri(@"/Images/close_n_B.png", UriKind.Relative));

                    WIN.iAddSealWindow.InputNameLabel.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(System.Windows.Controls.TextBlock.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.iAddSealWindow.SealNameTextBox.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "ModuleTextBoxBorderColD");
                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColD");
                    WIN.iAddSealWindow.Bt_AddSeal.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");

                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "ModuleBgColD");
                    WIN.iAddSealWindow.Bt_ok.SetResourceReference(System.Windows.Controls.Control.ForegroundProperty, "ModuleBtTxtDownColD");
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
