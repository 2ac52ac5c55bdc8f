/*
 * Runs OCR on image files in two ways: inside this process through the FREngine instance held in
 * the static engineLoader, or by starting recog.exe from the application folder and handing it the
 * work. loadEngine must run before fillLanguageComboBox, SetRecogLanguage, RecogDocument and
 * RecogDocumentEx, since they all read engineLoader.Engine, and unloadEngine disposes it again.
 * The recog.exe path either puts the show-UI flag, result path, language and source paths on the
 * command line, or starts the process once and later sends each job to its window as one
 * '|'-separated string in a WM_COPYDATA message. SendMessageToUnloadOcr uses the same window
 * lookup to send an unload request.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Sample;
using System.Text;
using FREngine;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Windows;

using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Runtime.Remoting;


namespace comet
{
    public class OcrHelp
    {
        //Windows API 数据等相关常量
        public struct COPYDATASTRUCT
        {
            /// <summary>
            /// Field order and sizes follow the Win32 COPYDATASTRUCT layout (dwData, cbData,
            /// lpData), because the receiving window reads the structure in that order.
            /// </summary>
            public IntPtr dwData;//附加数据指针
            public int cbData; //数据大小
            /// <summary>
            /// lpData is marshalled as a null-terminated ANSI string, so each sender sets cbData to
            /// the string's byte count plus one for the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData; //数据结构体指针
        }

        //Windows API 函数声明
        #region Win API Declare
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage  //用来传送字符串
        (
            int hWnd,// handle to destination window 
            int msg, // message            
            int wParam, // first message parameter 
            ref COPYDATASTRUCT lParam // second message parameter 
        );

        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(  //用来获得窗体句柄  
        string lpClassName,// pointer to class name
         string lpWindowName // pointer to window name
        );
        /// <summary>
        /// Standard Windows message for passing a block of data to another process's window; it
        /// carries every OCR job sent by SendMessageToOcrPro.
        /// </summary>
        public const int WM_COPYDATA = 0x004A;
        /// <summary>
        /// Message id 0x4B (75), one above WM_COPYDATA; only SendMessageToUnloadOcr sends it, to
        /// ask the recog.exe window to unload its engine.
        /// </summary>
        public const int WM_CLOSENGINE = 0x04B;
        #endregion
        #region OCR识别相关函数
        #region OCR识别加载函数初始化读取设置
        //加载OCR引擎
        public static bool loadEngine()
        {
            // Created lazily, so repeated calls reuse one engine and the method returns true
            // whether it created the engine or found one already loaded.
            if (engineLoader == null)
            {
                engineLoader = new EngineLoader();
            }

            return true;
        }
        //卸载OCR引擎
        public static void unloadEngine()
        {
            if (engineLoader != null)
            {
                // Disposing and then clearing the field lets a later loadEngine create a fresh
                // engine; calling this when nothing is loaded does nothing.
                engineLoader.Dispose();
                engineLoader = null;
            }
        }

        //加载语言选项
        public static void fillLanguageComboBox(System.Windows.Controls.ComboBox languageComboBox)
        {
            // Only an empty combo box is filled, so calling this again does not add every language
            // a second time.
            if (languageComboBox.Items.Count == 0)
            {
                try
                {
                    if (engineLoader.Engine != null)
                    {
                        // When the configured language setting is 0, a combined Chinese/English
                        // entry is added first, ahead of the engine's own language names.
                        if (CfgHandle.pLangusge == 0)
                        {
                            languageComboBox.Items.Add("中文简体,English");
                        }
                        IPredefinedLanguages langs = engineLoader.Engine.AvailablePredefinedLanguages;
                        for (int i = 0; i < langs.Count; i++)
                        {
                            // Languages in the LC_DataType category are skipped, so only text
                            // languages are offered, each shown by its InternalName.
                            if (langs[i].LanguageCategory != LanguageCategoryEnum.LC_DataType)
                            {
                                languageComboBox.Items.Add(langs[i].InternalName);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any error, including a null engineLoader when loadEngine was never called,
                    // ends the fill silently and keeps whatever items were already added.
                    return;
                }
            }
        }

        //获取OCR配置介质
        public static List<string> getOcrLanguage()
        {
            List<string> Ocrlanglist = new List<string>();
            return Ocrlanglist;
        }

        #endregion

        #region 执行OCR识别动作
        //设置ABBYY识别语言
        public static DocumentProcessingParams SetRecogLanguage(string lanName)
        {
            // Builds a new parameter set each call; engineLoader must already be loaded, because
            // no null check is made here.
            DocumentProcessingParams procParams = engineLoader.Engine.CreateDocumentProcessingParams();
            procParams.PageProcessingParams.RecognizerParams.SetPredefinedTextLanguage(lanName);
            return procParams;
        }

        //OCR识别单个文档
        public static int RecogDocument(string srcFilePath, string resultPath, string languageName)
        {
            // Return codes: -1 means the engine is not loaded, -99 means loading, processing or
            // exporting failed, and 0 means the method got through to its end.
            if (engineLoader == null)
            {
                return -1;
            }

            // The accuracy profile is loaded again before every document, so engine settings
            // changed elsewhere are reset before recognition.
            engineLoader.Engine.LoadPredefinedProfile("DocumentConversion_Accuracy");

            //新建一个FRDocument目标对像
            FRDocument document = engineLoader.Engine.CreateFRDocument();
            try
            {
                try
                {
                    //读取原始图象文件
                    document.AddImageFile(srcFilePath, null, null);

                    //设置识别对像
                    DocumentProcessingParams procParams = engineLoader.Engine.CreateDocumentProcessingParams();
                    procParams.PageProcessingParams.RecognizerParams.SetPredefinedTextLanguage(languageName);
                    document.Process(procParams);

                    //获取导出文件类型
                    string exportFormat = resultPath.Substring(resultPath.Length - 3, 3);
                    // The export format comes from the last three characters of resultPath:
                    // "out.doc" gives "doc" and the DOCX format, while an ending that matches no
                    // branch skips export and still returns 0; a path shorter than three
                    // characters makes Substring throw, which gives -99.
                    if (exportFormat == "doc")
                    {
                        document.Export(resultPath, FREngine.FileExportFormatEnum.FEF_DOCX, null);
                    }
                    else if (exportFormat == "xls")
                    {
                        document.Export(resultPath, FREngine.FileExportFormatEnum.FEF_XLSX, null);
                    }
                    else if (exportFormat == "pdf")
                    {
                        document.Export(resultPath, FREngine.FileExportFormatEnum.FEF_PDF, null);
                    }
                    else if (exportFormat == "txt")
                    {
                        document.Export(resultPath, FREngine.FileExportFormatEnum.FEF_TextUnicodeDefaults, null);
                    }
                    else if (exportFormat == "rtf")
                    {
                        document.Export(resultPath, FREngine.FileExportFormatEnum.FEF_RTF, null);
                    }
                }
                catch (System.Exception ex)
                {
                    document.Close();
                    return -99;
                }
            }
            finally
            {
                document.Close();
            }
            // Reached after the finally block has closed the document, so the caller never has to
            // close it.
            return 0;
        }
        //OCR识别多个文档
        public static int RecogDocumentEx(List<string> srcFilePath, string resultPath, string languageName)
        {
            if (engineLoader == null)
            {
                return -1;
            }
            // An empty list returns -2 before any engine work is done.
            if (srcFilePath.Count <= 0)
            {
                return -2;
            }

            engineLoader.Engine.LoadPredefinedProfile("DocumentConversion_Accuracy");
            //新建一个FRDocument目标对像
            FRDocument document = engineLoader.Engine.CreateFRDocument();

            try
            {
                //读取原始图象文件
                for (int i = 0; i < srcFilePath.Count; i++)
                {
                    // Every file is added to one FRDocument, so all images are recognized together
                    // and exported as pages of a single result file.
                    document.AddImageFile(srcFilePath[i], null, null);
                }

                //设置识别对像
                DocumentProcessingParams procParams = engineLoader.Engine.CreateDocumentProcessingParams();
                procParams.PageProcessingParams.RecognizerParams.SetPredefinedTextLanguage(languageName);
                // The language is applied per call through fresh processing parameters, so two
                // calls with different languages do not affect each other.
                document.Process(procParams);

                //获取导出文件类型
                string exportFormat = resultPath.Substring(resultPath.Length - 3, 3);
                if (exportFormat == "doc")
                {
                    document.Export(resultPath, FREngine.FileExportFormatEnum.FEF_DOCX, null);
                }
                else if (exportFormat == "xls")
                {
                    document.Export(resultPath, FREngine.FileExportFormatEnum.FEF_XLSX, null);
                }
                else if (exportFormat == "pdf")
                {
                    document.Export(resultPath, FREngine.FileExportFormatEnum.FEF_PDF, null);
                }
                else if (exportFormat == "txt")
                {
                    document.Export(resultPath, FREngine.FileExportFormatEnum.FEF_TextUnicodeDefaults, null);
                }
                else if (exportFormat == "rtf")
                {
                    document.Export(resultPath, FREngine.FileExportFormatEnum.FEF_RTF, null);
                }
            }
            catch (System.Exception ex)
            {
                document.Close();
                return -99;
            }
            finally
            {
                document.Close();
            }
            return 0;
        }

        //OCR识别单个文档
        public static void OcrRecogSingleFile(string srcFilePath, string resultPath, string languageName)
        {
            try
            {
                // The progress form shows 5 before warm-up, 50 before processing and 99 after it,
                // while StepChangedEvent forwards the processor's step messages to the same form.
                Sample.ProgressBarForm progressBar = new Sample.ProgressBarForm();
                try
                {
                    using (Sample.Processor processor = new Sample.Processor())
                    {
                        processor.StepChangedEvent += new Sample.Processor.StepChangedEventHandler(progressBar.ShowMessage);
                        progressBar.ShowProgress(5);
                        processor.WarmUp();
                        progressBar.ShowProgress(50);
                        processor.Process(srcFilePath, resultPath, languageName);
                        progressBar.ShowProgress(99);
                    }
                }
                finally
                {
                    progressBar.EndProgress();
                    // The progress form is ended and memory cleanup runs whether processing
                    // succeeded or threw.
                    CameraHelp.ClearMemory();
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed, so the caller gets no signal that recognition failed and
                // has to check for the result file itself.
                return;
            }
        }


        //新开OCR识别进程
        public static bool StartOcrProcess(string filePath, string resultPath, string lanName, string isShowUI)
        {
            try
            {
                // recog.exe must sit in the application's startup folder, next to the running
                // executable.
                string OcrProcessPath = System.Windows.Forms.Application.StartupPath + "\\recog.exe";
                string[] args = { isShowUI, resultPath, lanName, filePath };
                string arguments = "";
                foreach (string str in args)
                {
                    // Arguments are joined with single spaces and not quoted, in the order show-UI
                    // flag, result path, language, source path; a path containing spaces therefore
                    // reaches recog.exe as several arguments.
                    arguments += str + " ";
                }
                arguments = arguments.Trim();//去除尾部空格
                Process p = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo(OcrProcessPath, arguments);
                p.StartInfo = startInfo;
                p.Start();
                if (p != null)
                {
                    // Blocks the caller for up to 7,200,000 ms (two hours) and kills recog.exe if
                    // it is still running after that.
                    p.WaitForExit(7200000);//OCROCR时长
                    if (!p.HasExited)
                    {
                        p.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing recog.exe, gives false instead of being thrown.
                return false;
            }
            return true;
        }

        //新开OCR识别进程
        public static bool StartOcrProcessEx(List<string> srcFilePath, string resultPath, string lanName, string isShowUI)
        {
            try
            {
                string OcrProcessPath = System.Windows.Forms.Application.StartupPath + "\\recog.exe";
                // Three fixed arguments come first and the source paths follow; for example two
                // images give an array of 5 entries, with the images at indexes 3 and 4.
                string[] args = new string[3 + srcFilePath.Count];
                args[0] = isShowUI;
                args[1] = resultPath;
                args[2] = lanName;
                for (int i = 0; i < srcFilePath.Count; i++)
                {
                    args[3 + i] = srcFilePath[i];
                }
                string arguments = "";
                foreach (string str in args)
                {
                    arguments += str + " ";
                }
                arguments = arguments.Trim();//去除尾部空格
                Process p = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo(OcrProcessPath, arguments);
                p.StartInfo = startInfo;
                p.Start();
                if (p != null)
                {
                    p.WaitForExit(7200000);//OCROCR时长
                    if (!p.HasExited)
                    {
                        p.Kill();
                    }
                }
            }
            catch (ArgumentException ex)
            {
                // Only ArgumentException is caught here, so other failures from Process.Start,
                // such as a missing executable, reach the caller.
                return false;
            }
            return true;
        }

        //新开OCR识别进程
        public static bool StartOcrProcessExB(List<string> srcFilePath, string resultPath, string lanName, string isShowUI)
        {
            try
            {
                string OcrProcessPath = System.Windows.Forms.Application.StartupPath + "\\recog.exe";
                string[] args = new string[3 + srcFilePath.Count];
                args[0] = isShowUI;
                args[1] = resultPath;
                args[2] = lanName;
                for (int i = 0; i < srcFilePath.Count; i++)
                {
                    args[3 + i] = srcFilePath[i];
                }
                string arguments = "";
                foreach (string str in args)
                {
                    arguments += str + " ";
                }
                arguments = arguments.Trim();//去除尾部空格
                Process p = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo(OcrProcessPath, arguments);
                p.StartInfo = startInfo;
                // Unlike StartOcrProcessEx, this returns as soon as recog.exe has started and does
                // not wait for it to finish.
                p.Start();
            }
            catch (ArgumentException ex)
            {
                return false;
            }
            return true;
        }

        //仅启动OCR识别进程
        public static bool StartOcrProcessExC()
        {
            try
            {
                // Starts recog.exe in its hidden mode ("No"); the work is sent to it afterwards by
                // SendMessageToOcrPro.
                string OcrProcessPath = System.Windows.Forms.Application.StartupPath + "\\recog.exe";
                Process p = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo(OcrProcessPath, "No");
                p.StartInfo = startInfo;
                p.Start();
            }
            catch (ArgumentException ex)
            {
                return false;
            }
            return true;
        }
        #endregion

        //更新加载
        public static bool StartUpdateProcess()
        {
            try
            {
                // The update program is looked up next to the running executable, and false is
                // returned without starting anything when it is not there.
                string OcrProcessPath = System.Windows.Forms.Application.StartupPath + "\\update.exe";
                if (!File.Exists(OcrProcessPath))
                {
                    return false;
                }
                Process p = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo(OcrProcessPath);
                p.StartInfo = startInfo;
                // Starts update.exe with no arguments and returns immediately without waiting for
                // it.
                p.Start();
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }
        #endregion


        //用于通知OCR进程执行ocr识别工作
        public static bool isOcrProcess = false;
        //全局识别引擎
        public static EngineLoader engineLoader = null;
        /// <summary>
        /// Static, so this one list is shared by every caller in the process.
        /// </summary>
        public static List<PreviewItem> ocrFileList = new List<PreviewItem>();

        #region SendMessage数据传输代码
        //向OCR后台传递数据
        //srcFilePath 待OCR处理的图像
        //resultfFilePath ORC文件完成后实际存储的目标文件
        //lanName OCR识别的语言
        //isDelete 传送完成是否删除传送图像文件
        public static void SendMessageToOcrPro(List<string> srcFilePath, string resultPath, string lanName, string isDelete)
        {
            try
            {
                CfgHandle.WriteMessage("SendMessageToOcrPro start");
                // The window that receives the job is found through the name of the recog.exe
                // process, so the process must already be running and showing a window.
                IntPtr hWnd = FindWinhandle.GetHandleByProcessName("recog.exe");
                if (hWnd == IntPtr.Zero)
                {
                    //防止出现重复启动OCR进程
                    hWnd = FindWinhandle.GetHandleByProcessName("recog.exe");
                    if (hWnd == IntPtr.Zero)
                    {
                        hWnd = FindWinhandle.GetHandleByProcessName("recog.exe");
                        // When no window is found after three lookups, recog.exe is started and
                        // the method returns, so the files of this call are not sent and must be
                        // sent again once the process is up.
                        StartOcrProcessExC();
                        CfgHandle.WriteMessage("SendMessageToOcrPro -> hWnd == IntPtr.Zero");
                        return;
                    }
                }

                string orderPath = resultPath;
                string orderLangue = lanName;
                string orderDeleteSrc = isDelete;
                StringBuilder orderFilePaths = new StringBuilder();
                for (int i = 0; i < srcFilePath.Count; i++)
                {
                    orderFilePaths.Append("|" + srcFilePath[i]);
                }
                // Message layout is resultPath|language|deleteFlag followed by one |path per file;
                // for example "C:\out.pdf", "English", "Yes" with a.jpg and b.jpg give
                // "C:\out.pdf|English|Yes|a.jpg|b.jpg".
                string orders = orderPath + "|" + orderLangue + "|" + orderDeleteSrc + orderFilePaths;
                CfgHandle.WriteMessage(orders);
                //以下消息传送方法不支持32M以上的消息传送
                byte[] sarr = System.Text.Encoding.Default.GetBytes(orders);
                int len = sarr.Length;
                COPYDATASTRUCT cds;
                // dwData carries the fixed tag 100 alongside the data.
                cds.dwData = (IntPtr)100;
                cds.lpData = orders;
                // One extra byte covers the null terminator that the ANSI marshalling appends.
                cds.cbData = len + 1;
                // SendMessage is synchronous, so this call returns only after the recog.exe window
                // has handled the message.
                SendMessage((int)hWnd, WM_COPYDATA, 0, ref cds);
                CfgHandle.WriteMessage("SendMessageToOcrPro end");
            }
            catch (System.Exception e)
            {
                CfgHandle.WriteMessage("SendMessageToOcrPro error");
                // After an error the send is tried once more, but only if the recog.exe window can
                // be found; this second attempt is not itself guarded.
                IntPtr tHwnd = FindWinhandle.GetHandleByProcessName("recog.exe");
                if (tHwnd == IntPtr.Zero)
                {
                    return;
                }
                string orderPath = resultPath;
                string orderLangue = lanName;
                string orderDeleteSrc = isDelete;
                StringBuilder orderFilePaths = new StringBuilder();
                for (int i = 0; i < srcFilePath.Count; i++)
                {
                    orderFilePaths.Append("|" + srcFilePath[i]);
                }
                string orders = orderPath + "|" + orderLangue + "|" + orderDeleteSrc + orderFilePaths;
                //以下消息传送方法不支持32M以上的消息传送
                byte[] sarr = System.Text.Encoding.Default.GetBytes(orders);
                int len = sarr.Length;
                COPYDATASTRUCT cds;
                cds.dwData = (IntPtr)100;
                cds.lpData = orders;
                cds.cbData = len + 1;
                SendMessage((int)tHwnd, WM_COPYDATA, 0, ref cds);
            }
        }

        public static void SendMessageToUnloadOcr()
        {
            try
            {
                IntPtr hWnd = FindWinhandle.GetHandleByProcessName("recog.exe");
                if (hWnd == IntPtr.Zero)
                {
                    return;
                }
                // The unload request is the fixed string "Ocr|Unload", packed like a job message.
                string orders = "Ocr" + "|" + "Unload";
                //以下消息传送方法不支持32M以上的消息传送
                byte[] sarr = System.Text.Encoding.Default.GetBytes(orders);
                int len = sarr.Length;
                COPYDATASTRUCT cds;
                cds.dwData = (IntPtr)100;
                cds.lpData = orders;
                cds.cbData = len + 1;
                // Sent with WM_CLOSENGINE instead of WM_COPYDATA so the receiving window can tell
                // it apart from a job; errors are ignored and nothing is returned.
                SendMessage((int)hWnd, WM_CLOSENGINE, 0, ref cds);
            }
            catch (System.Exception e)
            {

            }
        }
        #endregion
    }
}
