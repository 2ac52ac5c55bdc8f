using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using BitMiracle.LibTiff.Classic;

namespace comet
{
    /// <summary>
    /// Joins image files into one multi-page TIFF.
    /// </summary>
    public class TiffHelp
    {
        /// <summary>
        /// Writes every page of each file in imageFiles (paths, in list order) into outFile as one
        /// RGB TIFF. EncoderValue.CompressionLZW gives LZW pages; any other value writes them
        /// uncompressed. A file with several pages (a TIFF) gives all of its pages.
        /// </summary>
        public static void JoinTiffImages(ArrayList imageFiles, string outFile, EncoderValue compressEncoder)
        {
            Compression compression = compressEncoder == EncoderValue.CompressionLZW ? Compression.LZW : Compression.NONE;
            // Every page is decoded first, so outFile may be one of the inputs.
            ArrayList pages = new ArrayList();
            try
            {
                foreach (object item in imageFiles)
                {
                    using (Image img = Image.FromFile((string)item))
                    {
                        int frames = 1;
                        foreach (System.Guid g in img.FrameDimensionsList)
                        {
                            if (g == FrameDimension.Page.Guid)
                                frames = img.GetFrameCount(FrameDimension.Page);
                        }
                        for (int i = 0; i < frames; i++)
                        {
                            if (frames > 1)
                                img.SelectActiveFrame(FrameDimension.Page, i);
                            pages.Add(new Bitmap(img));
                        }
                    }
                }

                using (Tiff tif = Tiff.Open(outFile, "w"))
                {
                    foreach (Bitmap page in pages)
                    {
                        int w = page.Width, h = page.Height;
                        tif.SetField(TiffTag.IMAGEWIDTH, w);
                        tif.SetField(TiffTag.IMAGELENGTH, h);
                        tif.SetField(TiffTag.BITSPERSAMPLE, 8);
                        tif.SetField(TiffTag.SAMPLESPERPIXEL, 3);
                        tif.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
                        tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                        tif.SetField(TiffTag.COMPRESSION, compression);
                        tif.SetField(TiffTag.ROWSPERSTRIP, tif.DefaultStripSize(0));
                        tif.SetField(TiffTag.XRESOLUTION, page.HorizontalResolution);
                        tif.SetField(TiffTag.YRESOLUTION, page.VerticalResolution);
                        tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                        tif.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);

                        BitmapData data = page.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                        byte[] row = new byte[w * 3];
                        for (int y = 0; y < h; y++)
                        {
                            System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                            // GDI+ keeps the samples as B, G, R; the TIFF wants R, G, B.
                            for (int x = 0; x < row.Length; x += 3)
                            {
                                byte b = row[x];
                                row[x] = row[x + 2];
                                row[x + 2] = b;
                            }
                            tif.WriteScanline(row, y);
                        }
                        page.UnlockBits(data);
                        tif.WriteDirectory();
                    }
                }
            }
            finally
            {
                foreach (Bitmap page in pages)
                    page.Dispose();
            }
        }
    }
}
