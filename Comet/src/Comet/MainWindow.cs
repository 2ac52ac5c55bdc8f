/*
 * This code handles a finished still capture and the contract, assist-camera and multi-cut capture
 * flows. StillShootPro receives the captured file's path as a native ANSI string. It signals the
 * capture hardware, closes the wait dialog and optionally watermarks the image. It then hands the
 * file to one module-specific step: card combining, barcode reading, sealing, OCR, a worker-thread
 * export, or the thumbnail list. The seal methods convert the on-screen positions of the sign and
 * seal overlays into image pixels for the native sealing call. StartWaitDialog and StopWaitDialog
 * share the iWaitDialogEx field. StillShootPro sets iStillPhotoStatus, which ends the
 * capture-timeout timer that StartWaitDialog(0) starts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Management;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Threading;
using Spire.Pdf;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Aliyun.OSS;
using Aliyun.OSS.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.Data;
using RisCaptureLib;

using MySql.Data.MySqlClient;
using NPOI.HSSF.UserModel;
using System.Security.Cryptography;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System.Text.RegularExpressions;
using comet.Enums;

namespace comet
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Handles a finished still capture whose file path arrives as a native pointer. The
        /// card-combine, barcode and contract modules return early after their own step. Every
        /// other module goes through the optional OCR conversion and then one display or export
        /// branch. Exceptions in the main body are caught at the end, so a failing step skips
        /// everything after it.
        /// </summary>
        public void StillShootPro(IntPtr path, int format)
        {
            // Setting this flag lets the timeout timer from StartWaitDialog(0) stop on its next
            // tick, before it reaches the 15-count limit that reports a connection failure.
            iStillPhotoStatus = true;

            //发送指令到放射仪采集图像
            if (UsartHelp.ch340Flag && CameraHelp.IsWenGaoTai == 1)
            {
                // The command buffer goes to the serial port only when IsDocument is 1. With the
                // serial condition true and any other IsDocument value, nothing is sent, and the
                // HID branch is not tried either.
                if (IsDocument == 1)
                {
                    UsartHelp.mSerialPort.Write(txbufToRadium, 0, txbufToRadium.Length);
                }
            }
            else if (CameraHelp.CheckHaveHidDevice(0) == 1)
            {
                // This HID command is reached only when the serial condition above is false,
                // either because ch340Flag is off or because IsWenGaoTai is not 1.
                CameraHelp.SendHidCmd(5);//通知读卡器+光源灭
                CfgHandle.WriteMessage("SendHidCmd(5)");
            }

            //关闭等待窗口
            if (!((CfgHandle.iModuleType == (int)ModuleType.Book) && (CfgHandle.BookParmObj.ZpMode == 0)))
            {
                // The book module with ZpMode 0 keeps the wait dialog open here and again later in
                // the method. That same mode is also excluded from the ZhangPing step at the end,
                // which requires a nonzero ZpMode.
                this.StopWaitDialog();
            } 
            
            IntPtr unmanagedPointer = path;
            // PtrToStringAnsi reads characters up to the first null byte into a new managed
            // string. The native buffer is not released here.
            string filepath = Marshal.PtrToStringAnsi(unmanagedPointer);

            //添加水印
            if (CfgHandle.IsWaterMakeRun == true)
            {
                // The watermark window is created on first use and kept in the iWaterMake field,
                // so font initialisation runs only once across captures.
                if (iWaterMake == null)
                {
                    iWaterMake = new WaterMake();
                    iWaterMake.Owner = this.Owner;
                    iWaterMake.InitFontName();
                }
                if (CfgHandle.waterMakeText != "")
                {
                    // DrawTextPro takes its input through CfgHandle.WaterMarkImage, so the path
                    // must be assigned before the call. When the watermark text is empty, both the
                    // drawing and the PDF wrapping are skipped.
                    CfgHandle.WaterMarkImage = filepath;
                    iWaterMake.DrawTextPro();

                    // Only with PageType 0 and Format 4 is the watermarked image wrapped into a
                    // one-page PDF. The PDF path then replaces filepath for every later step, and
                    // the source image file is left on disk.
                    if ((CfgHandle.DocumentParmObj.PageType == 0) && (CfgHandle.DocumentParmObj.Format == 4))
                    {
                        // The name uses the 12-hour "hh" specifier. A capture at 14:05:09.123
                        // therefore contributes "020509123" after the date part.
                        string imagename = DateTime.Now.ToString("yyyyMMddhhmmssfff");
                        string pdfpath = CfgHandle.FolderPath + "\\" + imagename + ".pdf";
                        byte[] tmp1 = Encoding.Default.GetBytes(pdfpath);
                        // Paths go to the native PDF helper as bytes in the default code page. The
                        // pdf_start, pdf_addPage and pdf_end calls must run in this order for one
                        // document.
                        PdfHelp.pdf_start(tmp1);

                        byte[] tmp2 = Encoding.Default.GetBytes(filepath);
                        PdfHelp.pdf_addPage(tmp2);

                        PdfHelp.pdf_end();
                        filepath = pdfpath;
                    }
                }
            }

            //卡证正反面合成
            if ((CfgHandle.iModuleType == (int)ModuleType.Cert) && (CfgHandle.iCardCombine == true))
            {
                try
                {
                    // Any exception from combining is swallowed. Memory is cleared and the method
                    // returns, so no OCR, thumbnail or ZhangPing step runs for this module.
                    CardFrontBackCombine(filepath);
                }
                catch (Exception ex)
                {
                }
                CameraHelp.ClearMemory();
                return;
            }
            //条码二维码识别
            else if (CfgHandle.iModuleType == (int)ModuleType.Barcode)
            {
                try
                {
                    // The barcode path returns right after recognition, without the ClearMemory
                    // call that the other exits make.
                    BarQrCoderRecogPro(filepath);
                }
                catch (Exception ex)
                {
                }
                return;
            }
            else if(CfgHandle.iModuleType == (int)ModuleType.Contract)
            {
                // The captured path is not passed on here. CameraAddSeal replaces its argument
                // with ToSeal.jpg in CfgHandle.FolderPath.
                CameraAddSeal("");
                return;
            }

            try
            {
                //图像识别
                if ((CfgHandle.IsNeedOCR(this) == true) && (CfgHandle.IsMultiPageMode(this) == false))
                {
                    CameraHelp.ClearMemory();
                    List<string> sPathsList = new List<string>();

                    sPathsList.Add(filepath);
                    if (sPathsList.Count > 0)
                    {
                        string ocrlanguage = CfgHandle.GetModule_OcrLanguage(this);
                        // With no OCR language configured, the method closes the wait dialog,
                        // shows the OCR message and returns. No thumbnail is added and memory is
                        // not cleared on this exit.
                        if (ocrlanguage == "")
                        {
                            this.StopWaitDialog();
                            Msgbox.MsgDialog iDialog = new Msgbox.MsgDialog();
                            iDialog.TipsIndex = (int)Msgbox.MsgDialog.TIPSMESSAGE.MESSAGE_OCR;
                            iDialog.ShowDialog();
                            return;
                        }
                        string ocrfilePath = CfgHandle.GetModuleCurrentFilePath(this);
                        List<string> ocrDataList = new List<string>();
                        ocrDataList.Add(filepath);

                        byte[] src = Encoding.Default.GetBytes(filepath);                        
                        byte[] dest = Encoding.Default.GetBytes(ocrfilePath);
                        byte[] language = Encoding.Default.GetBytes(ocrlanguage);
                        // The image is queued first, and then the queued files are recognised into
                        // dest. Reversing these two calls would recognise an empty queue.
                        CameraHelp.OcrAddImageFile(src);
                        CameraHelp.OcrRecogMultiFile(language, dest);

                        OcrModule.iProDiaFlag = true;
                        iProcessDialogex = new ProcessDialog.ProcessDlg();
                        iProcessDialogex.Owner = this;
                        // ShowDialog blocks until the progress dialog closes, so the source image
                        // is deleted only after recognition has been waited on.
                        iProcessDialogex.ShowDialog();

                        File.Delete(filepath);
                        filepath = ocrfilePath;
                    }
                }

                if (!((CfgHandle.iModuleType == (int)ModuleType.Book) && (CfgHandle.BookParmObj.ZpMode == 0)))
                {
                    // This second close does nothing if the dialog was already closed above,
                    // because StopWaitDialog checks iWaitDialogEx for null.
                    this.StopWaitDialog();
                } 
                if (CfgHandle.iModuleType == (int)ModuleType.Book)
                {
                    // In the book module, the last ShowAtList argument is true only for ZpMode 0,
                    // and false for every other mode.
                    if (CfgHandle.BookParmObj.ZpMode == 0)
                    {
                        ShowAtList(filepath, 120, 90, true);
                    }
                    else
                    {
                        ShowAtList(filepath, 120, 90, false);
                    }
                }
                else if (CfgHandle.iModuleType == (int)ModuleType.Cert)
                {
                    ReadCardOrRecogCard(filepath); 
                }
                else if ((CfgHandle.iModuleType == (int)ModuleType.AiPic)&&(CfgHandle.IsMultiPageMode(this) == false))
                {

                    // Values 1 and 2 pick one of two remote image-processing endpoints, and other
                    // values run no export. The modal wait dialog blocks this thread, so the
                    // source file is deleted only after the dialog closes while the worker uses
                    // the file.
                    if (IsWhichAiPic==1)
                    {
                        //水印消除接口
                        string _url = "https://api.textin.com/ai/service/v1/image/watermark_remove";
                        Thread overlay = new Thread(
                                () => ExportImgAiPicPro(filepath, _url)
                        );
                        // WPF objects can only be created on STA threads, so the worker thread is
                        // switched to STA before it starts.
                        overlay.SetApartmentState(ApartmentState.STA);
                        overlay.Start();
                        StartWaitDialog(4, true);
                        File.Delete(filepath);
                    }
                    else if (IsWhichAiPic==2)
                    {
                        //手写擦除接口
                        string _url = "https://api.textin.com/ai/service/v1/handwritten_erase";
                        Thread overlay = new Thread(
                                   () => ExportImgAiPicPro(filepath, _url)
                           );
                        overlay.SetApartmentState(ApartmentState.STA);
                        overlay.Start();
                        StartWaitDialog(4, true);
                        File.Delete(filepath);
                    }                    
                    // The available-count label is refreshed after the export dialog has closed,
                    // so it reflects any count the export used.
                    AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(Properties.Settings.Default.LastUsedUsername)).ToString();
                }
                else if ((CfgHandle.iModuleType == (int)ModuleType.OCRText) && (IsCardRecog == 1) && (CfgHandle.IsMultiPageMode(this) == false))
                {
                    
                    // Card recognition runs synchronously on this thread, and the image is deleted
                    // once it returns.
                    OcrTextPro(filepath);
                    File.Delete(filepath);
                }
                else if ((CfgHandle.iModuleType == (int)ModuleType.OCRText) && (ISTicketRecog == 1) && (CfgHandle.IsMultiPageMode(this) == false))
                {
                    // The invoice export follows the same pattern as the other exports: an STA
                    // worker, a blocking wait dialog, deletion of the source, then a count
                    // refresh.
                    Thread overlay = new Thread(
                                () => ExportImgInvoicePro(filepath)
                        );
                    overlay.SetApartmentState(ApartmentState.STA);
                    overlay.Start();
                    StartWaitDialog(4, true);
                    File.Delete(filepath);
                    AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(Properties.Settings.Default.LastUsedUsername)).ToString();
                }

                //文字识别   文档
                else if ((CfgHandle.iModuleType == (int)ModuleType.OCRText) && (IsDocumentRecog == 1) && (CfgHandle.IsMultiPageMode(this) == false))
                { 
                    {
                        // The document export runs on its own STA thread, while the modal dialog
                        // holds this thread until the export finishes.
                        Thread overlay = new Thread(
                                    () => ExportImgDocumentPro(filepath)
                            ); 
                        overlay.SetApartmentState(ApartmentState.STA);
                        overlay.Start();
                        StartWaitDialog(4, true);
                        File.Delete(filepath);
                        AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(Properties.Settings.Default.LastUsedUsername)).ToString();
                    }
                }

                //文字识别   抽取表格singleExcel俗称
                else if ((CfgHandle.iModuleType == (int)ModuleType.OCRText) && (IsTableRecog == 1) && (CfgHandle.IsMultiPageMode(this) == false))
                {
                    // The table export has the same threading and cleanup order as the invoice and
                    // document branches.
                    Thread overlay = new Thread(
                                () => ExportImgExcelPro(filepath)
                        );
                    overlay.SetApartmentState(ApartmentState.STA);
                    overlay.Start();
                    StartWaitDialog(4, true);
                    File.Delete(filepath);
                    AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(Properties.Settings.Default.LastUsedUsername)).ToString();
                }

                else
                {
                    // Any module or mode not matched above only gets a thumbnail followed by
                    // ImagesMerge.
                    ShowAtList(filepath, 120, 90, true);
                    ImagesMerge();
                }

                if (CfgHandle.iAutoWiseFlag == true)
                {
                    if (!((CfgHandle.iModuleType == (int)ModuleType.Book) && (CfgHandle.BookParmObj.ZpMode == 0)))
                    {
                        // SetResourceReference binds the text dynamically, so the tip follows
                        // later changes to the resource dictionary.
                        this.ChangePageTips.SetResourceReference(TextBlock.TextProperty, "Tips_ChangePage");
                    } 
                }

                //通知拍摄结束
                if (!((CfgHandle.iModuleType == (int)ModuleType.Book) && (CfgHandle.BookParmObj.ZpMode == 0)))
                {
                    if (isInsertImage == true)
                    {
                        // A single-shot 30 ms DispatcherTimer runs UpdateItemOrderText on a later
                        // dispatcher pass, after the thumbnail insertion has been processed. The
                        // timer stops itself on its first tick.
                        DispatcherTimer timer = new DispatcherTimer();
                        timer.Interval = new TimeSpan(0, 0, 0, 0, 30);
                        timer.Tick += new EventHandler((object sender, EventArgs e) =>
                        {
                            timer.Stop();
                            UpdateItemOrderText();
                        });
                        timer.Start();
                    }
                }
                CameraHelp.ClearMemory();
                // The 50 ms sleep blocks the UI thread briefly after memory is cleared.
                Thread.Sleep(50);


                //执行主摄像头的阅读底线
                if ((CfgHandle.IsZhangPing() == 1) && (File.Exists(MainWindow.zpFilePath) == true) && (CfgHandle.BookParmObj.ZpMode != 0))
                {
                    // ZhangPing processing needs three things together: IsZhangPing() returning 1,
                    // the zp file existing, and a nonzero ZpMode. It splits the file into the left
                    // and right paths and then passes the file to PhotoZhangPing for the selected
                    // device.
                    CfgHandle.WriteMessage("SendHidCmd(18)");
                    NewZhangPing.SrartZhangPing(MainWindow.zpFilePath, MainWindow.ZPleftPath, MainWindow.ZPrightPath);
                    CfgHandle.WriteMessage("SendHidCmd(19)");

                    this.StopWaitDialog();
                    byte[] tmp = Encoding.Default.GetBytes(MainWindow.zpFilePath);
                    CameraHelp.PhotoZhangPing(DevNameCbBox.SelectedIndex, tmp);
                }
            }
            catch (Exception ex)
            {
                // Any exception clears native memory and is then dropped, and the remaining steps
                // of the method are skipped.
                CameraHelp.ClearMemory();
            }
        }

        private void ManuualCutDoubleClick()
        {
            CfgHandle.WriteMessage("ManuualCutDouble->Capture");
            // A manual-cut double-click reuses the shoot button handler, passing null for both the
            // sender and the event arguments.
            bt_shoot_Click(null, null);
        }

        /// <summary>
        /// Seals an already opened picture. Each overlay's canvas position is converted to image
        /// pixels by subtracting the image's on-screen origin and dividing by the display scale and
        /// then the zoom. For example, left 250, StartX 50, scale 0.5 and zoom 2 give
        /// (250-50)/0.5/2 = 200.
        /// </summary>
        private void ImageAddSeal(string imagePath)
        {
            double left = Canvas.GetLeft(SignImg);
            double top = Canvas.GetTop(SignImg);
            double width = SignImg.Width;
            double height = SignImg.Height;
            int x = (int)((left - OcrMod.pImgShowStartX) / OcrMod.pImgShowScale / OcrMod.zoomScale);
            // An overlay dragged past the image's left or top edge gives a negative coordinate,
            // which is clamped to 0. Widths and heights are not clamped.
            if (x < 0)
            {
                x = 0;
            }
            int y = (int)((top - OcrMod.pImgShowStartY) / OcrMod.pImgShowScale / OcrMod.zoomScale);
            if (y < 0)
            {
                y = 0;
            }
            int width1 = (int)(width / OcrMod.pImgShowScale / OcrMod.zoomScale);
            int height1 = (int)(height / OcrMod.pImgShowScale / OcrMod.zoomScale);

            left = Canvas.GetLeft(SealImg);
            top = Canvas.GetTop(SealImg);
            width = SealImg.Width;
            height = SealImg.Height;
            int x2 = (int)((left - OcrMod.pImgShowStartX) / OcrMod.pImgShowScale / OcrMod.zoomScale);
            if (x2 < 0)
            {
                x2 = 0;
            }
            int y2 = (int)((top - OcrMod.pImgShowStartY) / OcrMod.pImgShowScale / OcrMod.zoomScale);
            if (y2 < 0)
            {
                y2 = 0;
            }
            int width2 = (int)(width / OcrMod.pImgShowScale / OcrMod.zoomScale);
            int height2 = (int)(height / OcrMod.pImgShowScale / OcrMod.zoomScale);

            int deviceID = DevNameCbBox.SelectedIndex;

            string imagePath_1 = "";
            // The signature path is built only when the combo box holds more than one item.
            // Otherwise it stays empty and is still passed to the native call.
            if (ContractMod.SignCbBox.Items.Count > 1)
            {
                imagePath_1 = ContractMod.SignSealFolderPath + "\\" + ContractMod.SignCbBox.SelectedItem.ToString() + ".png";
            }
            string imagePath_2 = "";
            if (ContractMod.SealCbBox.Items.Count > 1)
            {
                imagePath_2 = ContractMod.SignSealFolderPath + "\\" + ContractMod.SealCbBox.SelectedItem.ToString() + ".png";
            }
            string filePath = ContractMod.GetAddSealPath();
            // The native call expects every path as bytes in the default code page.
            byte[] file = System.Text.Encoding.Default.GetBytes(filePath);
            byte[] src = System.Text.Encoding.Default.GetBytes(imagePath);
            byte[] secalPic1 = System.Text.Encoding.Default.GetBytes(imagePath_1);
            byte[] secalPic2 = System.Text.Encoding.Default.GetBytes(imagePath_2);

            //签名盖章
            int ret = CameraHelp.ImageSealProEx(deviceID, file, src, OcrMod.ImgAngle, secalPic1, x, y, width1, height1, secalPic2, x2, y2, width2, height2, true);
            // A nonzero result returns without adding a thumbnail. The picture's rotation ImgAngle
            // is passed along, and the last argument is true, whereas CameraAddSeal passes false.
            if (ret != 0)
            {
                return;
            }
            ShowAtList(filePath, 120, 90, true);
        }
        /// <summary>
        /// Seals a live capture. Overlay positions are converted from preview coordinates with
        /// ShowScale, which acts as a percentage, so each value is multiplied by 100 and divided by
        /// it. The imagePath argument is always replaced by ToSeal.jpg in the folder path.
        /// </summary>
        private void CameraAddSeal(string imagePath)
        {
            int deviceID = DevNameCbBox.SelectedIndex;
                     
            //最小化X，Y
            int minX = 0;
            // GetAutoCutMinXY fills the crop origin and size through its ref parameters. They
            // start at 0, so a call that leaves them unchanged keeps every offset at zero.
            int minY = 0;
            int width = 0;
            int height = 0;
            CameraHelp.GetAutoCutMinXY(deviceID, ref minX, ref minY, ref width, ref height);

            double left = Canvas.GetLeft(SignImg);
            double top = Canvas.GetTop(SignImg);
            double width3 = SignImg.Width;
            double height3 = SignImg.Height;
            int x = 0;
            int y = 0;
            int width1 = 0;
            int height1 = 0;
            if (CfgHandle.ContractParmObj.CutType == (int)ContractCfg.CutTypeName.CutTypeManual)
            {
                // In manual cut mode, the crop origin is first converted into preview units and
                // subtracted. For example, with minX 100 and ShowScale 50, minX1 is 50. Left 300
                // with StartX 50 then gives (300-50-50)*100/50 = 400.
                double minX1 = minX * CameraHelp.pVideoShowObj.ShowScale / 100;
                double minY1 = minY * CameraHelp.pVideoShowObj.ShowScale / 100;
                x = (int)((left - CameraHelp.pVideoShowObj.StartX - minX1) * 100 / CameraHelp.pVideoShowObj.ShowScale);
                y = (int)((top - CameraHelp.pVideoShowObj.StartY - minY1) * 100 / CameraHelp.pVideoShowObj.ShowScale);
            }
            else
            {
                x = (int)((left - CameraHelp.pVideoShowObj.StartX) * 100 / CameraHelp.pVideoShowObj.ShowScale);
                y = (int)((top - CameraHelp.pVideoShowObj.StartY) * 100 / CameraHelp.pVideoShowObj.ShowScale);
            }
 
            if (x < 0)
            {
                x = 0;
            }
            if (y < 0)
            {
                y = 0;
            }
            // Sizes are converted with the same percentage. An overlay 80 wide at ShowScale 50
            // becomes 160 pixels.
            width1 = (int)((width3 * 100) / CameraHelp.pVideoShowObj.ShowScale);
            height1 = (int)((height3 * 100) / CameraHelp.pVideoShowObj.ShowScale);
             
            left = Canvas.GetLeft(SealImg);
            top = Canvas.GetTop(SealImg);
            double width4 = SealImg.Width;
            double height4 = SealImg.Height;
            int x2 = 0;
            int y2 = 0;
            if (CfgHandle.ContractParmObj.CutType == (int)ContractCfg.CutTypeName.CutTypeManual)
            {
                double minX2 = minX * CameraHelp.pVideoShowObj.ShowScale / 100;
                double minY2 = minY * CameraHelp.pVideoShowObj.ShowScale / 100;
                x2 = (int)((left - CameraHelp.pVideoShowObj.StartX - minX2) * 100 / CameraHelp.pVideoShowObj.ShowScale);
                y2 = (int)((top - CameraHelp.pVideoShowObj.StartY - minY2) * 100 / CameraHelp.pVideoShowObj.ShowScale);
            }
            else
            {
                x2 = (int)((left - CameraHelp.pVideoShowObj.StartX) * 100 / CameraHelp.pVideoShowObj.ShowScale);
                y2 = (int)((top - CameraHelp.pVideoShowObj.StartY) * 100 / CameraHelp.pVideoShowObj.ShowScale);
            }
 
            if (x2 < 0)
            {
                x2 = 0;
            }
            if (y2 < 0)
            {
                y2 = 0;
            }
            int width2 = (int)((width4 * 100) / CameraHelp.pVideoShowObj.ShowScale);
            int height2 = (int)((height4 * 100) / CameraHelp.pVideoShowObj.ShowScale);

            // Rescaling happens only when both the actual width and the actual height differ from
            // the opened resolution. Manual cut scales by crop size over actual size, while other
            // cut types scale by opened resolution over actual size. For example, 3264 over 1632
            // gives 2.0, so x 400 becomes 800.
            if ((CameraHelp.MainCamObj.ActualWidth != CameraHelp.MainCamObj.OpenResWidth) && (CameraHelp.MainCamObj.ActualHeight != CameraHelp.MainCamObj.OpenResHeight))
            {
                double dScaleW = (double)width / (double)CameraHelp.MainCamObj.ActualWidth;
                double dScaleH = (double)height / (double)CameraHelp.MainCamObj.ActualHeight;

                if (CfgHandle.ContractParmObj.CutType != (int)ContractCfg.CutTypeName.CutTypeManual)
                {
                    dScaleW = (double)CameraHelp.MainCamObj.OpenResWidth/ (double)CameraHelp.MainCamObj.ActualWidth;
                    dScaleH = (double)CameraHelp.MainCamObj.OpenResHeight / (double)CameraHelp.MainCamObj.ActualHeight;
                }
                x = (int)(x * dScaleW);
                y = (int)(y * dScaleH);
                width1 = (int)(width1 * dScaleW);
                height1 = (int)(height1 * dScaleW);

                x2 = (int)(x2 * dScaleW);
                y2 = (int)(y2 * dScaleH);
                width2 = (int)(width2 * dScaleW);
                height2 = (int)(height2 * dScaleW);
            }

            // The native sealing step reads its source from this fixed file name in the configured
            // folder.
            imagePath = CfgHandle.FolderPath + "\\ToSeal.jpg";

            string imagePath_1 = "";
            if (ContractMod.SignCbBox.Items.Count > 1)
            {
                imagePath_1 = ContractMod.SignSealFolderPath + "\\" + ContractMod.SignCbBox.SelectedItem.ToString() + ".png";
            }
            string imagePath_2 = "";
            if (ContractMod.SealCbBox.Items.Count > 1)
            {
                imagePath_2 = ContractMod.SignSealFolderPath + "\\" + ContractMod.SealCbBox.SelectedItem.ToString() + ".png";
            }
            string filePath = ContractMod.GetAddSealPath();
            byte[] file = System.Text.Encoding.Default.GetBytes(filePath);
            byte[] src = System.Text.Encoding.Default.GetBytes(imagePath);
            byte[] secalPic1 = System.Text.Encoding.Default.GetBytes(imagePath_1);
            byte[] secalPic2 = System.Text.Encoding.Default.GetBytes(imagePath_2);

            //签名盖章
            int ret = CameraHelp.ImageSealProEx(deviceID, file, src, 0, secalPic1, x, y, width1, height1, secalPic2, x2, y2, width2, height2, false);           
            // On failure the method returns without adding a thumbnail. The angle is fixed at 0
            // for camera captures.
            if (ret != 0)
            {
                return;
            }
            ShowAtList(filePath, 120, 90, true);
        }

        /// <summary>
        /// Picture mode seals the image opened in OcrMod. Otherwise it captures first, and for a
        /// device where CheckStillDevice returns 0 it seals at once. Other devices reach
        /// CameraAddSeal through the contract branch of StillShootPro when the image arrives. All
        /// exceptions are swallowed.
        /// </summary>
        private void SealImagePro()
        {
            try
            {
                if (CfgHandle.ContractParmObj.IsPictureMode == true)
                {
                    ImageAddSeal(OcrMod.openImgPath);
                }
                else
                {
                    FunCapture();

                    int deviceID = DevNameCbBox.SelectedIndex;
                    if (CameraHelp.CheckStillDevice(deviceID) == 0)
                    {
                        CameraAddSeal("");
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Calls from other threads are re-run on the window's dispatcher with Invoke, which is
        /// synchronous. A background caller asking for a modal dialog therefore stays blocked until
        /// that dialog closes.
        /// </summary>
        public void StartWaitDialog(int TipTypes, bool modal)
        {
            if ((this.Dispatcher != null) && (!this.Dispatcher.CheckAccess()))
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.StartWaitDialog(TipTypes, modal);
                }));
                return;
            }

            // Type 0 starts a one-second capture timeout that is checked before the counter
            // increments. Tick n sees a count of n-1, so without iStillPhotoStatus becoming true
            // the seventeenth tick, about 17 seconds in, closes the dialog, calls NumberToBack and
            // shows the connection message.
            if (TipTypes == 0)
            {
                stillPhotoTimerCount = 0;
                iStillPhotoStatus = false;

                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
                timer.Tick += new EventHandler((object sender, EventArgs e) =>
                {
                    if (iStillPhotoStatus == true || (stillPhotoTimerCount > 15))
                    {
                        timer.Stop();
                    }

                    if (stillPhotoTimerCount > 15)
                    {
                        if (iWaitDialogEx != null)
                        {
                            iWaitDialogEx.Close();
                            iWaitDialogEx = null;
                            waitExCount = 0;
                        }
                        CfgHandle.NumberToBack(this);

                        Msgbox.MsgDialog iDialog = new Msgbox.MsgDialog();
                        iDialog.TipsIndex = (int)Msgbox.MsgDialog.TIPSMESSAGE.MESSAGE_CONNECT;
                        iDialog.ShowDialog();
                    }
                    stillPhotoTimerCount++;
                });
                timer.Start();
            }

            // Each call creates a new dialog and stores it in iWaitDialogEx. Type 0 means capture,
            // 1 preprocessing, 2 analysis, 3 ticket analysis and 4 exporting, and any other value
            // falls back to analysis.
            iWaitDialogEx = new WaitDialog.WaitDialogEx();
            if (TipTypes == 0)
            {
                iWaitDialogEx.TipsIndex = (int)WaitDialog.WaitDialogEx.TIPSWAITIING.WAITINGCAPTURE;
            }
            else if (TipTypes == 1)
            {
                iWaitDialogEx.TipsIndex = (int)WaitDialog.WaitDialogEx.TIPSWAITIING.WAITINGPREPROC;
            }
            else if (TipTypes == 2)
            {
                iWaitDialogEx.TipsIndex = (int)WaitDialog.WaitDialogEx.TIPSWAITIING.WAITANALYSE;
            }
            else if (TipTypes == 3)
            {
                iWaitDialogEx.TipsIndex = (int)WaitDialog.WaitDialogEx.TIPSWAITIING.TIPSTICKETANALYSE;
            }
            else if (TipTypes == 4)
            {
                iWaitDialogEx.TipsIndex = (int)WaitDialog.WaitDialogEx.TIPSWAITIING.TIPSEXPORTING;
            }
            else
            {
                iWaitDialogEx.TipsIndex = (int)WaitDialog.WaitDialogEx.TIPSWAITIING.WAITANALYSE;
            }

            iWaitDialogEx.Owner = this;
            // A modal ShowDialog blocks the calling dispatcher until StopWaitDialog or the timeout
            // closes the dialog.
            if (modal) iWaitDialogEx.ShowDialog();
            else iWaitDialogEx.Show();
        }

        public void StopWaitDialog()
        {
            // Uses the application dispatcher synchronously, so any thread can call this. When no
            // dialog is open it does nothing, and when it closes one it also resets waitExCount.
            if ((Application.Current != null) && (Application.Current.Dispatcher != null))
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (iWaitDialogEx != null)
                    {
                        iWaitDialogEx.Close();
                        iWaitDialogEx = null;
                        waitExCount = 0;
                    }
                }));
            }
        }

        #region
        //图像合并
        private int MainAssistJoinImagesPro(string assistFilePath)
        {
            // Captures the main image with the assist-camera preview region joined in. It returns
            // 0 on success, -1 when the join fails, -2 when the temp capture fails, and -3 when
            // OCR has no language set.
            int deviceID = DevNameCbBox.SelectedIndex;
            int deviceWidth = CameraHelp.MainCamObj.ActualWidth;
            int deviceHeight = CameraHelp.MainCamObj.ActualHeight;
            // For Angle values 1 and 3, the device width and height are swapped before any
            // scaling.
            if ((CameraHelp.MainCamObj.Angle == 1) || (CameraHelp.MainCamObj.Angle == 3))
            {
                deviceWidth = CameraHelp.MainCamObj.ActualHeight;
                deviceHeight = CameraHelp.MainCamObj.ActualWidth;
            }

            // The slave size in device pixels is its share of the main preview. For example, a
            // slave preview 200 wide in an 800-wide main preview with a 3264-pixel device gives
            // 816.
            int slaveWidth = (int)(deviceWidth * CameraHelp.pSlaveVideoShowObj.Width / CameraHelp.pVideoShowObj.Width);  
            int slaveHeight = (int)(deviceHeight * CameraHelp.pSlaveVideoShowObj.Height / CameraHelp.pVideoShowObj.Height); 
            // An overlay lying fully left of or above the main preview snaps to the preview's
            // origin. One starting past the right or bottom edge is moved so that its far edge
            // lines up with the preview's edge.
            if (CameraHelp.pSlaveVideoShowObj.StartX <= (CameraHelp.pVideoShowObj.StartX - CameraHelp.pSlaveVideoShowObj.Width))
            {
                CameraHelp.pSlaveVideoShowObj.StartX = CameraHelp.pVideoShowObj.StartX; 
            }

            if (CameraHelp.pSlaveVideoShowObj.StartY <= (CameraHelp.pVideoShowObj.StartY - CameraHelp.pSlaveVideoShowObj.Height))
            {
                CameraHelp.pSlaveVideoShowObj.StartY = CameraHelp.pVideoShowObj.StartY;
            }

            if (CameraHelp.pSlaveVideoShowObj.StartX >= (CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width))
            {
                CameraHelp.pSlaveVideoShowObj.StartX = CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width - CameraHelp.pSlaveVideoShowObj.Width;
            }

            if (CameraHelp.pSlaveVideoShowObj.StartY >= (CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height))
            {
                CameraHelp.pSlaveVideoShowObj.StartY = CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height - CameraHelp.pSlaveVideoShowObj.Height;
            }

            //获取裁剪区域
            int x = (int)((CameraHelp.pSlaveVideoShowObj.StartX - CameraHelp.pVideoShowObj.StartX) * 100 / CameraHelp.pVideoShowObj.ShowScale);
            // For devices where CheckStillDevice returns 1, these offsets are recomputed with a
            // fit scale taken from the preview control. A 3264x2448 device in an 800x600 preview
            // has equal aspect ratios, so it uses 800*100/3264 ≈ 24.5, and a 100-unit offset
            // becomes about 408 pixels.
            int y = (int)((CameraHelp.pSlaveVideoShowObj.StartY - CameraHelp.pVideoShowObj.StartY) * 100 / CameraHelp.pVideoShowObj.ShowScale);
            if (CameraHelp.CheckStillDevice(deviceID) == 1)
            {
                //高拍仪上用的
                double dScale = 100;
                {
                    double width = CameraPreview.ActualWidth;
                    double height = CameraPreview.ActualHeight;
                    if ((deviceWidth < width) && (deviceHeight < height))
                    {
                        dScale = 100;
                    }
                    else
                    {
                        double dtmp1 = (double)deviceWidth / (double)deviceHeight;
                        double dtmp2 = width / height;

                        if (dtmp1 < dtmp2)
                        {
                            dScale = (height * 100) / deviceHeight;
                        }
                        else
                        {
                            dScale = (width * 100) / deviceWidth;
                        }
                    }

                }
                x = (int)((CameraHelp.pSlaveVideoShowObj.StartX - CameraHelp.pVideoShowObj.StartX) * 100 / dScale);
                y = (int)((CameraHelp.pSlaveVideoShowObj.StartY - CameraHelp.pVideoShowObj.StartY) * 100 / dScale);
            }

            int iRet = -1;

            string tempFilePath = "";
            string pdfFilePath = "";
            string wordFilePath = "";
            // The returned filePath is used directly only when no temp path is given. Otherwise it
            // is replaced by the temp or OCR path, or is left as returned when a PDF or Word path
            // is set.
            string filePath = CfgHandle.GetModule_CapturePath(this, ref tempFilePath, ref pdfFilePath, ref wordFilePath);

            //保存到文件夹
            if (tempFilePath == "")
            {
                byte[] file = Encoding.Default.GetBytes(filePath);
                byte[] tmp = Encoding.Default.GetBytes(assistFilePath);
         
                int iScanSecondCamera = 0;
                // A pAssistCamSize of 5 sets the last argument of the join call to 1, and any
                // other size leaves it at 0.
                if (CfgHandle.pAssistCamSize == 5)
                {
                    iScanSecondCamera = 1;
                }
                iRet = CameraHelp.MainAssistJoinImages(deviceID, file, tmp, x, y, slaveWidth, slaveHeight, CfgHandle.pAssistCamPosition, iScanSecondCamera);
                if (iRet != 0)
                {
                    CfgHandle.NumberToBack(this);

                    Msgbox.MsgDialog iDialog = new Msgbox.MsgDialog();
                    iDialog.TipsIndex = (int)Msgbox.MsgDialog.TIPSMESSAGE.MESSAGE_CONNECT;
                    iDialog.ShowDialog();

                    return -1;
                }
            }
            //保存到数据库或者模板文件
            else if ((pdfFilePath == "") && (wordFilePath == ""))
            {
                // With a temp path and neither PDF nor Word output, a plain photo is captured to
                // the temp file without joining in the assist camera.
                byte[] file = Encoding.Default.GetBytes(tempFilePath);
                iRet = CameraHelp.CapturePhoto(deviceID, file);
                if (iRet != 0)
                {
                    CfgHandle.NumberToBack(this);

                    Msgbox.MsgDialog iDialog = new Msgbox.MsgDialog();
                    iDialog.TipsIndex = (int)Msgbox.MsgDialog.TIPSMESSAGE.MESSAGE_CONNECT;
                    iDialog.ShowDialog();
                    return -2;
                }

                if ((CameraHelp.CheckStillDevice(deviceID) == 0) && (iRet == 0))
                {
                    // Only IOException is caught here, so any other exception from OCR propagates
                    // to the caller.
                    try
                    {
                        if (CfgHandle.IsMultiPageMode(this) == false)
                        {
                            List<string> sPathsList = new List<string>();
                            sPathsList.Add(tempFilePath);
                            if (sPathsList.Count > 0)
                            {
                                string ocrlanguage = CfgHandle.GetModule_OcrLanguage(this);
                                if (ocrlanguage == "")
                                {
                                    Msgbox.MsgDialog iDialog = new Msgbox.MsgDialog();
                                    iDialog.TipsIndex = (int)Msgbox.MsgDialog.TIPSMESSAGE.MESSAGE_OCR;
                                    iDialog.ShowDialog();
                                    return -3;
                                }
                                // The temp file is recognised into the module's current output
                                // file, and deleted only after that.
                                string ocrfilePath = CfgHandle.GetModuleCurrentFilePath(this);
                                byte[] src = Encoding.Default.GetBytes(tempFilePath);
                                byte[] dest = Encoding.Default.GetBytes(ocrfilePath);
                                byte[] language = Encoding.Default.GetBytes(ocrlanguage);
                                CameraHelp.OcrAddImageFile(src);
                                CameraHelp.OcrRecogMultiFile(language, dest);

                                OcrModule.iProDiaFlag = true;
                                iProcessDialogex = new ProcessDialog.ProcessDlg();
                                iProcessDialogex.Owner = this;
                                iProcessDialogex.ShowDialog();

                                File.Delete(tempFilePath);
                                tempFilePath = ocrfilePath;
                            }
                        }

                        //数据库拍摄保存
                        filePath = tempFilePath;
                    }
                    catch (IOException ex)
                    {
                        
                    }
                }  
            }

            //拍照窗口
            if (CameraHelp.CheckStillDevice(deviceID) == 0)
            {
                // Devices where CheckStillDevice returns 0 show the thumbnail here. Other devices
                // wait under the modal capture dialog with its timeout.
                try
                {
                    //显示缩略图，高拍仪已经在回调函数显示过了
                    ShowAtList(filePath, 120, 90, true);
                }
                catch (Exception ex)
                {

                }
            }
            else
            {
                StartWaitDialog(0, true);
            }

            return 0;
        }
        private bool PathContainSpecialChar(string path)
        {
            // Takes the text between the last backslash and the last dot. For C:\a\photo.jpg that
            // is "photo". A path with no dot produces a negative length, and the exception is
            // caught, so the result is false. An empty path is also false.
            try
            {
                if (path != "")
                {
                    int left = path.LastIndexOf("\\");
                    int right = path.LastIndexOf(".");
                    string filename = path.Substring(left + 1, right - left - 1);

                    if (CfgHandle.IsSpecialChar(filename) == true)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {

            }

            return false;
        }

        private  void MultiCutCapture()
        {
            int deviceID = DevNameCbBox.SelectedIndex;

            byte[] tmp = Encoding.Default.GetBytes(CfgHandle.TempFolderPath);
            // Cut images are written into the temp folder. A nonzero result calls NumberToBack and
            // shows the connection message without waiting.
            int iRet = CameraHelp.CaptureMultiCutPhoto(deviceID, tmp);
            if (iRet != 0)
            {
                CfgHandle.NumberToBack(this);

                Msgbox.MsgDialog iDialog = new Msgbox.MsgDialog();
                iDialog.TipsIndex = (int)Msgbox.MsgDialog.TIPSMESSAGE.MESSAGE_CONNECT;
                iDialog.ShowDialog();

                return;
            }

            // Only devices where CheckStillDevice returns 1 wait under the modal capture dialog,
            // which closes when StillShootPro stops it or the timeout expires.
            if (CameraHelp.CheckStillDevice(deviceID) == 1)
            {
                //等待拍照完毕
                StartWaitDialog(0, true);
            }
        }
        #endregion
    }
}
