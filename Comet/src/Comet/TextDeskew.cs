using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace comet
{
    /// <summary>
    /// Straightens a captured text page: finds the skew of its text lines and rotates the image
    /// back, in place.
    /// </summary>
    public class TextDeskew
    {
        private const double MaxAngle = 15.0;   // degrees searched either way
        private const double Step = 0.2;        // degrees

        /// <summary>
        /// Deskews the image at filePath and returns the path to use from now on (the same path: the
        /// file is rewritten in its own format). A page with no measurable skew, or a file that is
        /// not an image, is left as it is.
        /// </summary>
        public static string StartTextDeskew(string filePath)
        {
            try
            {
                Bitmap src;
                ImageFormat format;
                using (Image img = Image.FromFile(filePath))
                {
                    format = img.RawFormat;
                    src = new Bitmap(img);
                    src.SetResolution(img.HorizontalResolution, img.VerticalResolution);
                }
                using (src)
                {
                    double angle = FindSkewAngle(src);
                    if (Math.Abs(angle) < Step / 2)
                        return filePath;
                    using (Bitmap dst = new Bitmap(src.Width, src.Height, PixelFormat.Format24bppRgb))
                    {
                        dst.SetResolution(src.HorizontalResolution, src.VerticalResolution);
                        using (Graphics g = Graphics.FromImage(dst))
                        {
                            g.Clear(Color.White);
                            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                            g.TranslateTransform(src.Width / 2f, src.Height / 2f);
                            g.RotateTransform((float)-angle);
                            g.TranslateTransform(-src.Width / 2f, -src.Height / 2f);
                            g.DrawImage(src, 0, 0, src.Width, src.Height);
                        }
                        dst.Save(filePath, format);
                    }
                }
            }
            catch (Exception)
            {
            }
            return filePath;
        }

        /// <summary>
        /// Skew of the text lines in degrees (positive: lines fall to the right). Projection
        /// profile: the dark pixels of a reduced copy are projected onto the vertical axis at each
        /// trial angle; the angle whose row histogram is sharpest (largest sum of squares) wins.
        /// </summary>
        private static double FindSkewAngle(Bitmap src)
        {
            double scale = Math.Min(1.0, 1000.0 / Math.Max(src.Width, src.Height));
            int w = Math.Max(1, (int)(src.Width * scale));
            int h = Math.Max(1, (int)(src.Height * scale));
            byte[] gray = new byte[w * h];
            using (Bitmap small = new Bitmap(w, h, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(small))
                {
                    g.InterpolationMode = InterpolationMode.Bilinear;
                    g.DrawImage(src, 0, 0, w, h);
                }
                BitmapData data = small.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                byte[] row = new byte[data.Stride];
                for (int y = 0; y < h; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, data.Stride);
                    for (int x = 0; x < w; x++)
                        gray[y * w + x] = (byte)((row[x * 3] * 29 + row[x * 3 + 1] * 150 + row[x * 3 + 2] * 77) >> 8);
                }
                small.UnlockBits(data);
            }

            long sum = 0;
            foreach (byte v in gray) sum += v;
            double threshold = (double)sum / gray.Length * 0.75;
            int count = 0;
            foreach (byte v in gray) if (v < threshold) count++;
            if (count == 0)
                return 0;
            int[] px = new int[count], py = new int[count];
            int k = 0;
            for (int i = 0; i < gray.Length; i++)
            {
                if (gray[i] < threshold)
                {
                    px[k] = i % w;
                    py[k] = i / w;
                    k++;
                }
            }

            int diag = (int)Math.Sqrt((double)w * w + (double)h * h) + 2;
            int[] bins = new int[2 * diag];
            double best = 0, bestScore = -1;
            for (double a = -MaxAngle; a <= MaxAngle + 1e-9; a += Step)
            {
                double r = a * Math.PI / 180;
                double s = Math.Sin(r), c = Math.Cos(r);
                Array.Clear(bins, 0, bins.Length);
                for (int i = 0; i < count; i++)
                    bins[(int)(py[i] * c - px[i] * s) + diag]++;
                double score = 0;
                foreach (int b in bins) score += (double)b * b;
                if (score > bestScore)
                {
                    bestScore = score;
                    best = a;
                }
            }
            return best;
        }
    }
}
