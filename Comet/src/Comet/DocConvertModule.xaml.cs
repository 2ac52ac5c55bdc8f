/*
 * Starts document conversions for the ticked photos in the main window's list, using one
 * background thread per file. ExportDocConvertFile reads the window's IsWhichMode to choose the
 * target extension. For three of the four handled modes it also chooses a remote conversion
 * endpoint. It then passes each path to the matching export method on MainWindow and requests its
 * wait dialog. Every worker thread runs in a single-threaded apartment. The available-count text
 * is refreshed after the loop, whether or not anything was converted. An empty selection and any
 * exception thrown here are reported through MsgDialog tips.
 */
using comet.Msgbox;
using comet.WaitDialog;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace comet
{
    /// <summary>
    /// DocConvertModule.xaml 的交互逻辑
    /// </summary>
    public partial class DocConvertModule : UserControl
    {
        public DocConvertModule()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// WIN supplies PhotoList, IsWhichMode, the export methods and AvailableCountText; this
        /// must run on that window's UI thread, since it reads the list and sets the text directly.
        /// </summary>
        public void ExportDocConvertFile(MainWindow WIN)
        {
            try
            {
                //获取勾选列表
                string Url = string.Empty;
                string extension = string.Empty;
                List<string> srcPaths = new List<string>();
                // Keeps only items that are ticked and whose file exists on disk, so a missing
                // file is skipped without a message; the order follows the list.
                for (int n = 0; n < WIN.PhotoList.Items.Count; n++)
                {
                    PreviewItem List = (PreviewItem)WIN.PhotoList.Items[n];
                    if (List.IsSelect && System.IO.File.Exists(List.FilePath))
                        srcPaths.Add(List.FilePath);
                }
                // With no usable selection no thread starts and tip 31 is shown, but the count
                // below is still refreshed.
                if (srcPaths.Count > 0)
                {
                    for (int i = 0; i < srcPaths.Count; i++)
                    {
                        string srcPath = srcPaths[i];
                        // A mode outside the four export types reaches default and starts nothing
                        // for that file, with no message.
                        switch (WIN.IsWhichMode)
                        {
                            case ((int)ExportType.WORD_PRO):
                                extension = ".docx";
                                Url= "https://api.textin.com/robot/v1.0/api/doc_restore";
                                // The lambda captures this iteration's path and the shared Url and
                                // extension, so the thread reads Url and extension when it runs,
                                // not when it is created.
                                Thread ThreadDoc = new Thread(() => { WIN.ExportPicToWordPro(srcPath, extension, Url); });
                                // Apartment state has to be set before Start, because it cannot be
                                // changed once the thread is running.
                                ThreadDoc.SetApartmentState(ApartmentState.STA);
                                ThreadDoc.Start();
                                // The wait dialog with tip type 4 is requested once per file,
                                // right after its thread starts, so three selected files request
                                // it three times.
                                WIN.StartWaitDialog(4, true);
                                break;
                            case ((int)ExportType.PDF_PRO):
                                extension = ".pdf";
                                // The PDF export is the only mode that gets no endpoint.
                                Thread ThreadPdf = new Thread(() => { WIN.ExportPicToPDFPro(srcPath, extension); });
                                ThreadPdf.SetApartmentState(ApartmentState.STA);
                                ThreadPdf.Start();
                                WIN.StartWaitDialog(4, true);
                                break;
                            // Word and Excel targets share ExportPDFToWEPro and differ only in the
                            // extension and endpoint passed to it.
                            case ((int)ExportType.PDF_TO_WORD_PRO):
                                extension = ".docx";
                                Url= "https://api.textin.com/ai/service/v1/file-convert/pdf-to-word";
                                Thread ThreadPdf2Word = new Thread(() => { WIN.ExportPDFToWEPro(srcPath, extension, Url); });
                                ThreadPdf2Word.SetApartmentState(ApartmentState.STA);
                                ThreadPdf2Word.Start();
                                WIN.StartWaitDialog(4, true);
                                break;
                            case ((int)ExportType.PDF_TO_EXCEL_PRO):
                                extension = ".xlsx";
                                Url = "https://api.textin.com/ai/service/v1/file-convert/pdf-to-excel";
                                Thread ThreadPdf2Excel = new Thread(() => { WIN.ExportPDFToWEPro(srcPath, extension, Url); });
                                ThreadPdf2Excel.SetApartmentState(ApartmentState.STA);
                                ThreadPdf2Excel.Start();
                                WIN.StartWaitDialog(4, true);
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                    new MsgDialog(null) { TipsIndex = 31 }.ShowDialog();

                // The remaining count is looked up by the user id of the last used username in
                // settings.
                WIN.AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(Properties.Settings.Default.LastUsedUsername)).ToString();
            }
            catch (Exception)
            {
                // Exceptions from collecting paths, starting threads or refreshing the count land
                // here as tip 17; exceptions thrown inside the worker threads are not caught by
                // this block.
                new MsgDialog(null) { TipsIndex = 17 }.ShowDialog();
            }
        }
    }
}
