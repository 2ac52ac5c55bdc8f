using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace comet
{
    /// <summary>
    /// Watermark settings window. Apply/OK store the text in CfgHandle.waterMakeText and switch
    /// CfgHandle.IsWaterMakeRun on (off for an empty text); the capture code then calls
    /// DrawTextPro, which writes the text onto the image CfgHandle.WaterMarkImage names.
    /// </summary>
    public partial class WaterMake : Window
    {
        // The settings outlive the window: OtherSetWindow opens a new one each time.
        static int markType = 0;
        static string fontName = "Arial";
        static int fontSize = 48;
        static int fontColor = (int)WaterMarkColors.WaterMarkColors_Select.Red;
        static int transparent = 50;

        public WaterMake()
        {
            InitializeComponent();
            InitFontName();
        }

        /// <summary>
        /// Fills the font, colour and other boxes from the stored settings.
        /// </summary>
        public void InitFontName()
        {
            if (FontNameCbBox.Items.Count == 0)
            {
                foreach (System.Drawing.FontFamily family in System.Drawing.FontFamily.Families)
                {
                    FontNameCbBox.Items.Add(family.Name);
                }
                foreach (string name in Enum.GetNames(typeof(WaterMarkColors.WaterMarkColors_Select)))
                {
                    FontColorCbBox.Items.Add(name);
                }
            }
            FontNameCbBox.SelectedItem = fontName;
            if (FontNameCbBox.SelectedIndex < 0 && FontNameCbBox.Items.Count > 0)
            {
                FontNameCbBox.SelectedIndex = 0;
            }
            FontColorCbBox.SelectedIndex = fontColor;
            TypeCbBox.SelectedIndex = markType;
            FontSizeTextBox.Text = Convert.ToString(fontSize);
            TransparentSlider.Value = transparent;
            tbFontText.Text = CfgHandle.waterMakeText;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MainWindow iMainWindow = this.Owner as MainWindow;
            if (iMainWindow != null)
            {
                UiHelper.WaterMarkUiSkinChange(iMainWindow);
            }
            watemakeDateTimeLabel.Content = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Draws the watermark text (and the date and time for type 1) at the centre of the image
        /// CfgHandle.WaterMarkImage and saves it in place, in its own format.
        /// </summary>
        public void DrawTextPro()
        {
            string path = CfgHandle.WaterMarkImage;
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
            string text = tbFontText.Text;
            if (markType == 1)
            {
                text += " " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            try
            {
                Bitmap bmp;
                ImageFormat format;
                // Loaded through a copy so the file is not locked when it is written back.
                using (Image src = Image.FromFile(path))
                {
                    format = src.RawFormat;
                    bmp = new Bitmap(src);
                }
                using (bmp)
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    using (Font font = new Font(fontName, fontSize, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel))
                    {
                        int alpha = 255 - transparent * 255 / 100;
                        using (SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(alpha, MarkColor(fontColor))))
                        {
                            SizeF size = g.MeasureString(text, font);
                            g.DrawString(text, font, brush, (bmp.Width - size.Width) / 2, (bmp.Height - size.Height) / 2);
                        }
                    }
                    bmp.Save(path, format);
                }
            }
            catch (Exception ex)
            {
                CfgHandle.WriteMessage("DrawTextPro: " + ex.Message);
            }
        }

        static System.Drawing.Color MarkColor(int index)
        {
            switch ((WaterMarkColors.WaterMarkColors_Select)index)
            {
                case WaterMarkColors.WaterMarkColors_Select.Greed: return System.Drawing.Color.Green;
                case WaterMarkColors.WaterMarkColors_Select.Blue: return System.Drawing.Color.Blue;
                case WaterMarkColors.WaterMarkColors_Select.Cyan: return System.Drawing.Color.Cyan;
                case WaterMarkColors.WaterMarkColors_Select.Orange: return System.Drawing.Color.Orange;
                case WaterMarkColors.WaterMarkColors_Select.Yellow: return System.Drawing.Color.Yellow;
                case WaterMarkColors.WaterMarkColors_Select.Black: return System.Drawing.Color.Black;
                case WaterMarkColors.WaterMarkColors_Select.White: return System.Drawing.Color.White;
                default: return System.Drawing.Color.Red;
            }
        }

        private void ApplyBt_Click(object sender, RoutedEventArgs e)
        {
            markType = TypeCbBox.SelectedIndex < 0 ? 0 : TypeCbBox.SelectedIndex;
            if (FontNameCbBox.SelectedItem != null)
            {
                fontName = FontNameCbBox.SelectedItem.ToString();
            }
            int size;
            if (int.TryParse(FontSizeTextBox.Text, out size) && size > 0)
            {
                fontSize = size;
            }
            fontColor = FontColorCbBox.SelectedIndex < 0 ? 0 : FontColorCbBox.SelectedIndex;
            transparent = (int)TransparentSlider.Value;
            CfgHandle.waterMakeText = tbFontText.Text;
            CfgHandle.IsWaterMakeRun = tbFontText.Text != "";
        }

        private void DetermineBt_Click(object sender, RoutedEventArgs e)
        {
            ApplyBt_Click(sender, e);
            this.Close();
        }

        private void CencelBt_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void WaterMakeForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && e.OriginalSource == WaterMakeForm)
            {
                this.DragMove();
            }
        }
    }
}
