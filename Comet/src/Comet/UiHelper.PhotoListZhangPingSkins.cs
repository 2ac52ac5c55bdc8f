using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace comet
{
    public partial class UiHelper
    {
        // The skin letter of each SkinType (0 A white, 1 B black, 2 C orange, 3 D dark blue).
        private static readonly string[] SkinKeys = { "A", "B", "C", "D" };

        /// <summary>
        /// Restyles the delete and select-all buttons under the photo list for CfgHandle.SkinType,
        /// from the same resource keys as the module buttons.
        /// </summary>
        public static void UpdatePhotoListBottomBt(MainWindow WIN)
        {
            try
            {
                string k = SkinKeys[Math.Max(0, Math.Min(3, CfgHandle.SkinType))];
                foreach (Button bt in new Button[] { WIN.bt_PhotoListDelete, WIN.bt_PhotoSelectAll })
                {
                    bt.SetResourceReference(Button.BackgroundProperty, "ModuleBtBgCol" + k);
                    bt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpCol" + k);
                    bt.SetResourceReference(Button.BorderBrushProperty, "ModuleTextBoxBorderCol" + k);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Skin of the page-flattening tip box: the background image and the message colour of the
        /// message dialog for the same SkinType.
        /// </summary>
        public static void ZhangPingUiSkinChange(Msgbox.ZhangPingBox WIN)
        {
            try
            {
                string[] bg = { "bg_icon.jpg", "bg_icon_B.jpg", "bg_icon_C.png", "bg_icon_D.png" };
                string[] txt = { "ModuleBtTxtDownColA", "ModuleBtTxtUpColB", "ModuleBtTxtUpColC", "ModuleBtTxtDownColD" };
                int i = CfgHandle.SkinType;
                if (i < 0 || i > 3)
                {
                    return;
                }
                ImageBrush brush_bk = new ImageBrush();
                brush_bk.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/" + bg[i]));
                WIN.MsgFormBg.ClearValue(Panel.BackgroundProperty);
                WIN.MsgFormBg.Background = brush_bk;
                WIN.TipsMsg.SetResourceReference(TextBlock.ForegroundProperty, txt[i]);
            }
            catch (Exception)
            {

            }
        }
    }
}
