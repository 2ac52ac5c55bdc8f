/*
 * Splits one image into left and right halves through a native dewarping library, can merge the
 * halves back into one image, and writes the results to disk. SrartZhangPing runs SrartZhangPings
 * on a new thread and blocks until it finishes. WriteMessage1 logs progress lines to comets.txt
 * under the local application data folder. The native calls return unmanaged image pointers, which
 * are wrapped as Mat, written to disk and disposed. When ZpMode is 1 and path_right is empty, the
 * merged image replaces the left output and the temporary right file is deleted.
 */
using OpenCvSharp;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace comet
{
    class NewZhangPing
    {
        /// <summary>
        /// Takes the source Mat pointer and fills the two output pointers. A return of 0 is treated
        /// as success and allows the merge step.
        /// </summary>
        [DllImport("dewarping_debug.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int dewarping_per(IntPtr orig, ref IntPtr result_left, ref IntPtr result_right);
        [DllImport("dewarping_debug.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int dewarping_double(IntPtr left, IntPtr right, ref IntPtr dst);

        /// <summary>
        /// Any exception is swallowed, so a logging failure never reaches the caller.
        /// </summary>
        public static void WriteMessage1(string msg)
        {
            try
            {

                string fileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\comets.txt";
                using (FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        // OpenOrCreate opens at the start of the file, so seeking to the end makes
                        // each call append instead of overwriting earlier lines.
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        sw.WriteLine("{0}\n", msg, DateTime.Now);
                        sw.Flush();
                    }
                }
            }
            catch (Exception e)
            {

            }
        }
        /// <summary>
        /// Join makes the call synchronous: the caller waits until all outputs are written.
        /// </summary>
        public static void SrartZhangPing(string path, string path_letf, string path_right)
        {
            Thread thread = new Thread(() =>
            {
                SrartZhangPings(path, path_letf, path_right);
            });

            WriteMessage1("Start(2111)");
            thread.Start();

            thread.Join();
            WriteMessage1("Join(2111)");
        }

     



        public static void SrartZhangPings(string path, string path_letf, string path_right)
        {
            string _file = "";

            Mat src = new Mat(path, ImreadModes.Unchanged);


            if (src.Empty())
            {
                return;
               
            }
            // With no right path, the right output name comes from the input file name, for
            // example "dir/page.jpg" gives "page_right.jpg". Only '/' separators are stripped.
            if (path_right == "")
            {
                var path1 = path.LastIndexOf('/');
                string _name = path.Substring(path1 + 1);
                _file = _name.Insert(_name.LastIndexOf('.'), "_right");
            }
          
            IntPtr p = src.CvPtr;
            IntPtr dst_left = IntPtr.Zero;
            IntPtr dst_right = IntPtr.Zero;
            IntPtr dst = IntPtr.Zero;
            int ret = -1;
            try
            {
                 ret = dewarping_per(p, ref dst_left, ref dst_right);
          

            }
            catch(Exception e)
            {
                WriteMessage1("SendHidCmd(2111)");

                src.Dispose();

                WriteMessage1("SendHidCmd(211)");

            }

            WriteMessage1("SendHidCmd(22)");

            // dst stays IntPtr.Zero unless the split succeeded and ZpMode is 1.
            if (ret==0&&CfgHandle.BookParmObj.ZpMode == 1)
            {
                dewarping_double(dst_left, dst_right, ref dst);



            }
            WriteMessage1("SendHidCmd(23)");

            src.Dispose();

            WriteMessage1("SendHidCmd(24)");

            // A pointer still at IntPtr.Zero means the native call produced no image for that
            // side.
            if (dst_left != IntPtr.Zero)
            {
                Mat result = Mat.FromNativePointer(dst_left);
                Cv2.WaitKey(0);
                Cv2.ImWrite(path_letf, result);
                result.Dispose();

            }
            WriteMessage1("SendHidCmd(25)");

            if (dst_right != IntPtr.Zero)
            {
                Mat result = Mat.FromNativePointer(dst_right);
                Cv2.WaitKey(0);
                if (path_right == "")
                {
                    Cv2.ImWrite(_file, result);
                }
                else
                {
                    Cv2.ImWrite(path_right, result);
                }


                result.Dispose();

            }
            WriteMessage1("SendHidCmd(26)");

            // In this case the right half was written only to the derived _file. The merged image
            // overwrites the left output, and that intermediate file is then removed.
            if (dst != IntPtr.Zero && path_right == "")
            {
                Mat result = Mat.FromNativePointer(dst);
                Cv2.WaitKey(0);
                Cv2.ImWrite(path_letf, result);
                result.Dispose();

                System.IO.File.Delete(_file);
            }

            WriteMessage1("SendHidCmd(27)");
           
        }

        
    }
}
