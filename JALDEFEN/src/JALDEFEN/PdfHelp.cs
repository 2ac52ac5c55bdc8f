/*
 * Declares entry points into the native CameraPro.dll for building PDF files from images. Each one
 * takes paths as byte arrays and returns an int. A byte[] is marshalled as a pointer to its raw
 * bytes, with no string conversion or terminator added, so the caller chooses the encoding.
 */
using System.Runtime.InteropServices;

namespace comet
{
    public class PdfHelp
    {
        /// <summary>
        /// Cdecl has to match how the DLL exports these functions, because under that convention
        /// the caller cleans up the stack.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]       // 初始化pdf数据
        public static extern int pdf_start(byte[] filepath);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]       // 添加jpg图像到pdf里并创建新的pdf
        public static extern int pdf_addPage(byte[] filepath);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]       // 关闭pdf对象，释放空间，用完就要调用
        public static extern int pdf_end();

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]       // 快速转换
        public static extern int AddImageFileToPDF(byte[] filepath);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]       // 合并pdf
        public static extern int CombineToPDF(byte[] desPath);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]       // jpg生成pdf
        public static extern int JpgToPdf(byte[] pdfpath, byte[] imgpath);



    }

}
