using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using comet;
using Xunit;

namespace Comet.Tests
{
    public class TiffHelpTests
    {
        [Fact]
        public void JoinTiffImages_writes_one_page_per_image_in_list_order()
        {
            string dir = Path.Combine(Path.GetTempPath(), "comet-tiff-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string red = Path.Combine(dir, "a.png"), blue = Path.Combine(dir, "b.jpg"), tif = Path.Combine(dir, "out.tif");
            using (var b = new Bitmap(40, 30)) { using (var g = Graphics.FromImage(b)) g.Clear(Color.Red); b.Save(red, ImageFormat.Png); }
            using (var b = new Bitmap(50, 20)) { using (var g = Graphics.FromImage(b)) g.Clear(Color.Blue); b.Save(blue, ImageFormat.Jpeg); }

            TiffHelp.JoinTiffImages(new ArrayList { red, blue }, tif, EncoderValue.CompressionLZW);

            using (var img = Image.FromFile(tif))
            {
                Assert.Equal(2, img.GetFrameCount(FrameDimension.Page));
                img.SelectActiveFrame(FrameDimension.Page, 0);
                Assert.Equal(new Size(40, 30), img.Size);
                Assert.Equal(255, ((Bitmap)img).GetPixel(5, 5).R);
                img.SelectActiveFrame(FrameDimension.Page, 1);
                Assert.Equal(new Size(50, 20), img.Size);
                Assert.True(((Bitmap)img).GetPixel(5, 5).B > 200);
            }
        }
    }
}
