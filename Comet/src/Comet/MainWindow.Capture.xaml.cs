/*
 * Handles the shoot button and the capture pipeline behind it. bt_shoot_Click sends serial or HID
 * commands, then routes by module type to recording (RecPro), OCR export, document conversion,
 * seal processing or FunCapture. FunCapture checks the camera and dialog state, pushes DPI and a
 * manual crop to the device, and captures to paths from CfgHandle.GetModule_CapturePath. It
 * briefly turns off colour modes 3 and 4 and black-edge removal on the device, applies them to the
 * saved file afterwards, deskews, and hands the file to the module's follow-up step. Recognition
 * steps run on STA worker threads behind a wait dialog; ExportImgPdfRunPro and ExportImgAiPicPro
 * pause 300 ms and then marshal their work back to the UI thread with Dispatcher.Invoke.
 */
#pragma warning disable 1591

namespace comet {
    using Microsoft.Win32;
    using MySql.Data.MySqlClient;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using RisCaptureLib;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Resources;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    using System.Windows.Threading;
    using System.Xml.Serialization;
    using comet.ProcessDialog;
    using comet.WaitDialog;
    using comet.Msgbox;
    using Spire.Pdf;
    using comet.Enums;
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        /// <summary>
        /// FunCapture
        /// </summary>
        private void FunCapture() {
            // Each guard returns silently. The camera must be open and must have delivered at
            // least 4 frames before a capture is attempted.
            if (!CameraHelp.MainCamObj.OpenStatus) return;
            if (CameraHelp.FrameCount < 4) return;
            // While a wait or process dialog from earlier background work is still referenced, the
            // capture is dropped, so a repeated press does nothing.
            if (iWaitDialogEx != null || iProcessDialogex != null) return;
            isInsertImage = false;
            // The capture folders are checked before GetModule_CapturePath builds paths inside
            // them.
            CfgHandle.CheckFolderPathIsExists();
            //修改跨平台点阵数问题
            if (CfgHandle.pOtherSetWindowHaveRun == true)
            {
                // An empty DPI box is replaced with "300" before conversion, so the value pushed
                // to the device is never taken from blank text; text that is not a number keeps
                // the last DPI.
                if (iOtherSetWindow.DpiTexBox.Text == "")
                {
                    iOtherSetWindow.DpiTexBox.Text = "300";
                }
                if (int.TryParse(iOtherSetWindow.DpiTexBox.Text, out int dpi))
                {
                    CfgHandle.DpiValue = dpi;
                }

            }
            // The DPI is pushed on every capture, so a change made in the settings window takes
            // effect on the next shot. The same CfgHandle.DpiValue is passed for both of the last
            // two arguments.
            CameraHelp.SetDpi(DevNameCbBox.SelectedIndex, CfgHandle.DpiType, CfgHandle.DpiValue, CfgHandle.DpiValue);

            //手动切边需要设置切边
            if (CfgHandle.GetModule_IsManualCut() == true)
            {
                // In manual-cut mode the crop comes from the on-screen indicator, in display
                // coordinates.
                Rect p = ManualCutMark.GetIndicatorRegion();
                // The region must be wider and taller than 1 unit. Otherwise tip 7 is shown and
                // the capture is abandoned before anything is written.
                if (p.Width > 1 && p.Height > 1)
                {
                    //计算要设置的矩形
                    double x1 = (p.Left - CameraHelp.pVideoShowObj.StartX) * 100 / CameraHelp.pVideoShowObj.ShowScale;
                    // Each display coordinate has the preview offset (StartX/StartY) removed and
                    // is multiplied by 100 / ShowScale, so ShowScale acts as a percentage.
                    // Example: Left 250, StartX 50, ShowScale 50 gives x1 = 200 * 100 / 50 = 400;
                    // a Width of 100 gives x2 = 400 + 200 = 600.
                    double y1 = (p.Top - CameraHelp.pVideoShowObj.StartY) * 100 / CameraHelp.pVideoShowObj.ShowScale;
                    double x2 = x1 + p.Width * 100 / CameraHelp.pVideoShowObj.ShowScale;
                    double y2 = y1 + p.Height * 100 / CameraHelp.pVideoShowObj.ShowScale;
                    CameraHelp.SetManualCutRect(x1, y1, x2, y2);
                }
                else
                {
                    MsgDialog iMsgDialog = new MsgDialog(null);
                    iMsgDialog.TipsIndex = 7;
                    iMsgDialog.ShowDialog();

                    return;
                }
            }

            //视频压缩才能开启的功能将颜色算法切换为直接抓拍
            if (CfgHandle.iModuleType == (int)ModuleType.Document && CfgHandle.DocumentParmObj.CutType == 3)
            {
                // Document module with CutType 3: the device is switched to colour type 0 without
                // black-edge removal when mode 3/4 or black-edge removal is set. The result list
                // is then cleared and MultiCutCapture does the whole capture, so nothing below
                // runs.
                int iColorMode = CfgHandle.GetModule_ColorMode();
                int iDelBlackFlag = CfgHandle.GetModule_DelBlackEdge();
                if (iColorMode == 3 || iColorMode == 4 || iDelBlackFlag == 1)
                {
                    CameraHelp.SetColorType(DevNameCbBox.SelectedIndex, 0);
                    CameraHelp.SetDeleteBlackEdge(false);
                }
                MultiCutPathList.Clear();
                MultiCutCapture();
                return;
            }


            // With image joining on and the side camera open, only the side image is captured and
            // joined. The method returns even if that file does not exist. With the side camera
            // closed, control falls through to the normal capture.
            if (CfgHandle.pJoinCameraImg) //从相机旁边获取拼接的图像
            {
                //拍摄相机旁边的拼接图像 

                string joingImg = "";
                if (CameraHelp.SlaveCamObj.OpenStatus) //打开了相机旁边的图像
                {
                    joingImg = CameraHelp.fun_CaptureSlaveImage(this, false);
                    if (File.Exists(joingImg))
                    {
                        this.MainAssistJoinImagesPro(joingImg); //基于辅助相机图像背景拼接处理
                    }
                    return; //不抓拍其它的图像了
                }
            }

            if (CameraHelp.SlaveCamObj.OpenStatus) //打开了相机旁边的图像
            {
                // Outside joining, an open side camera is also captured (second argument true)
                // before the main capture. The returned path is not used here.
                CameraHelp.fun_CaptureSlaveImage(this, true);
            }

            //根据模块类型存储文件或目录
            int DevIndex = DevNameCbBox.SelectedIndex;
            int i = -1;
            string filepath_Merge = "";
            string zpLeftPath = "";
            string zpRightPath = "";
            // Returns the main output path and fills three ref outputs: a merge path and
            // left/right flattening paths. An empty string means unused. A non-empty merge path
            // selects the second branch below.
            string filepath = CfgHandle.GetModule_CapturePath(this, ref filepath_Merge, ref zpLeftPath, ref zpRightPath);
            zpFilePath = filepath;


            // Both the main path and the merge path are checked. Tip 8 is shown and nothing is
            // captured if either contains a special character.
            if (this.PathContainSpecialChar(filepath) == true || this.PathContainSpecialChar(filepath_Merge) == true)
            {
                MsgDialog iMsgDialog = new MsgDialog(null);
                iMsgDialog.TipsIndex = 8;
                iMsgDialog.ShowDialog();

                return;
            }

            // If either flattening path is set, both are stored in fields and sent to the device
            // as Encoding.Default (system ANSI code page) bytes, the same encoding used for every
            // path in this method.
            if (zpLeftPath != "" || zpRightPath != "")  //保存ZhanPing图像路径
            {
                byte[] pathLeft = System.Text.Encoding.Default.GetBytes(zpLeftPath);
                ZPleftPath = zpLeftPath;
                byte[] pathRight = System.Text.Encoding.Default.GetBytes(zpRightPath);
                ZPrightPath = zpRightPath;
                CameraHelp.SetZhanPingPath(pathLeft, pathRight);
            }


            if (filepath_Merge == "")
            {
                // Single-file branch. These bytes hold the path from before deskewing, and
                // PhotoZhangPing reuses them further down.
                byte[] buffer = System.Text.Encoding.Default.GetBytes(filepath);
                //拍照之前先禁止颜色算法
                string extensionFile = filepath.Substring(filepath.Length - 3, 3);
                if (extensionFile != "xls")
                {
                    int iColorMode = CfgHandle.GetModule_ColorMode();
                    int iDelBlackFlag = CfgHandle.GetModule_DelBlackEdge();

                    // Colour modes 3 and 4 and black-edge removal are not applied by the device
                    // during capture. They are applied afterwards to the saved file. Example: mode
                    // 3 with flag 0 sets colour 0, captures, runs ImageDocOptimizeFromFile(…, 3,
                    // 0), restores mode 3, and leaves black-edge removal off.
                    bool bDisableColor = iColorMode == 3 || iColorMode == 4 || iDelBlackFlag == 1;
                    if (bDisableColor == true)
                    {
                        CameraHelp.SetColorType(DevNameCbBox.SelectedIndex, 0);
                        CameraHelp.SetDeleteBlackEdge(false);
                    }

                    // CapturePhoto returns 0 on success. On any other value the device settings
                    // are restored, CfgHandle.NumberToBack is called, tip 2 is shown and the
                    // method returns.
                    i = CameraHelp.CapturePhoto(DevIndex, buffer);
                    if (i != 0)
                    {
                        if (bDisableColor == true)
                        {
                            //启用颜色算法
                            CameraHelp.SetColorType(DevNameCbBox.SelectedIndex, iColorMode);
                            if (iDelBlackFlag == 1)
                            {
                                CameraHelp.SetDeleteBlackEdge(true);
                            }
                        }

                        CfgHandle.NumberToBack(this);
                        MsgDialog iMsgDialog = new MsgDialog(null);
                        iMsgDialog.TipsIndex = 2;
                        iMsgDialog.ShowDialog();
                        return;
                    }


                    // StartTextDeskew returns the path to continue with, and every later step uses
                    // that returned value.
                    filepath = TextDeskew.StartTextDeskew(filepath);

                    //抓拍完成后再用颜色算法调
                    if (bDisableColor == true)
                    {
                        byte[] bytefilepath = System.Text.Encoding.Default.GetBytes(filepath);
                        // The deskewed path is both the source and the target. This step runs
                        // before the colour mode is restored on the device.
                        CameraHelp.ImageDocOptimizeFromFile(bytefilepath, bytefilepath, iColorMode, iDelBlackFlag);
                        CameraHelp.SetColorType(DevNameCbBox.SelectedIndex, iColorMode);
                        if (iDelBlackFlag == 1)
                        {
                            CameraHelp.SetDeleteBlackEdge(true);
                        }
                    }

                    // The sound plays only after a successful capture and post-processing.
                    CfgHandle.PlaySound();
                }

                // Flattening needs the file to exist and only the left path to be set; the right
                // path is passed as it is. The captured file at filepath is deleted after
                // flattening. PhotoZhangPing is given the bytes of the path from before deskewing.
                if (File.Exists(filepath) && zpLeftPath != "")
                {
                    //拍照后再进行展平处理
                    OcrModule.StartLoadImgDialog(0, true, this);
                    NewZhangPing.SrartZhangPing(filepath, zpLeftPath, zpRightPath);
                    CameraHelp.PhotoZhangPing(DevIndex, buffer);
                    File.Delete(filepath);
                    OcrModule.StopLoadImgDialog();
                }
            }
            else
            {
                //拍照之前先禁止颜色算法
                int iColorMode = CfgHandle.GetModule_ColorMode();
                // The merge branch follows the same disable, capture, restore sequence, with
                // filepath_Merge as the capture target.
                int iDelBlackFlag = CfgHandle.GetModule_DelBlackEdge();

                bool bDisableColor = iColorMode == 3 || iColorMode == 4 || iDelBlackFlag == 1;
                if (bDisableColor == true)
                {
                    CameraHelp.SetColorType(DevNameCbBox.SelectedIndex, 0);
                    CameraHelp.SetDeleteBlackEdge(false);
                }

                byte[] buffer = System.Text.Encoding.Default.GetBytes(filepath_Merge);
                i = CameraHelp.CapturePhoto(DevIndex, buffer);

                if (i != 0)
                {
                    if (bDisableColor == true)
                    {
                        //启用颜色算法
                        CameraHelp.SetColorType(DevNameCbBox.SelectedIndex, iColorMode);
                        if (iDelBlackFlag == 1)
                        {
                            CameraHelp.SetDeleteBlackEdge(true);
                        }
                    }

                    CfgHandle.NumberToBack(this);
                    MsgDialog iMsgDialog = new MsgDialog(null);
                    iMsgDialog.TipsIndex = 2;
                    iMsgDialog.ShowDialog();
                    return;
                }


                // Deskewing can change the merge path, and the OCR queue and file moves below use
                // the new value.
                filepath_Merge = TextDeskew.StartTextDeskew(filepath_Merge);

                //抓拍完成后再用颜色算法调
                if (bDisableColor == true)
                {
                    byte[] bytefilepath = System.Text.Encoding.Default.GetBytes(filepath_Merge);
                    CameraHelp.ImageDocOptimizeFromFile(bytefilepath, bytefilepath, iColorMode, iDelBlackFlag);
                    CameraHelp.SetColorType(DevNameCbBox.SelectedIndex, iColorMode);
                    if (iDelBlackFlag == 1)
                    {
                        CameraHelp.SetDeleteBlackEdge(true);
                    }
                }




                CfgHandle.PlaySound();

                // The result is post-processed only when CheckStillDevice returns 0. i is 0 here,
                // because every non-zero result has already returned.
                if (CameraHelp.CheckStillDevice(DevIndex) == 0 && i == 0)
                {
                    try
                    {
                        // In single-page mode the merged capture goes through OCR or the invoice
                        // rules. In multi-page mode filepath is simply replaced by the merge path.
                        if (CfgHandle.IsMultiPageMode(this) == false)
                        {
                            // The list always holds one path, so nFileCount is 1 and the count
                            // check passes.
                            List<string> PixList = new List<string>() { filepath_Merge };
                            //每页合并为PDF
                            int nFileCount = PixList.Count;
                            if (nFileCount > 0)
                            {
                                //检查是否选择了语种
                                string language = CfgHandle.GetModule_OcrLanguage(this);
                                // With no OCR language chosen, tip 14 is shown and the method
                                // returns; the merge file stays on disk.
                                if (language == "")
                                {
                                    //获取多语言配置提示信息
                                    MsgDialog iMsgDialog = new MsgDialog(null);
                                    iMsgDialog.TipsIndex = 14;
                                    iMsgDialog.ShowDialog();
                                    return;

                                }
                                //发票识别合并pdf要单页识别
                                List<string> strFilePath = new List<string> ();
                                // Invoice formats 2 and 3 skip recognition entirely. Any other
                                // format queues the merge image and recognises it into filepath.
                                if (CfgHandle.InvoiceParmObj.Format != 2 && CfgHandle.InvoiceParmObj.Format != 3)
                                {
                                   strFilePath.Add(filepath_Merge);
                                }
                                for (int j = 0; j < strFilePath.Count; j++)
                                {
                                    byte[] bytefilepath = System.Text.Encoding.Default.GetBytes(strFilePath[j]);
                                    CameraHelp.OcrAddImageFile(bytefilepath);
                                }
                                //发票搜索无需识别
                                if (CfgHandle.InvoiceParmObj.Format != 2 && CfgHandle.InvoiceParmObj.Format != 3)
                                {
                                    byte[] bytefilepath = System.Text.Encoding.Default.GetBytes(filepath);
                                    byte[] byteLanguage = System.Text.Encoding.Default.GetBytes(language);
                                    // The recognised output is written to filepath, the main path,
                                    // and the captured image stays at filepath_Merge.
                                    CameraHelp.OcrRecogMultiFile(byteLanguage, bytefilepath);



                                    //打开处理对话窗
                                    OcrModule.iProDiaFlag = true;
                                    iProcessDialogex = new ProcessDlg();
                                    iProcessDialogex.Owner = this;
                                    iProcessDialogex.ShowDialog();
                               }
                                //增加仅导出PDF格式
                                if (CfgHandle.InvoiceParmObj.Format == 3)
                                {
                                    // Format 3 renames the merge file to filepath, but only when
                                    // isInvoice is true. Every other format deletes the merge
                                    // file, so only the recognition output remains.
                                    if (File.Exists(filepath_Merge))
                                    {
                                        if (CfgHandle.isInvoice == true)
                                        {
                                            File.Move(filepath_Merge, filepath);
                                        }
                                    }

                                }
                                else
                                {
                                    File.Delete(filepath_Merge);//发票搜索功能导出pdf后删除临时文件
                                }

                            }
                        }
                        else
                        {
                            filepath = filepath_Merge;
                        }
                    }
                    catch (IOException) { }
                }
            }

            // The still-device check is repeated here. A non-zero result opens wait dialog 0
            // instead of any post-processing.
            if (CameraHelp.CheckStillDevice(DevIndex) == 0)
            {
                //如果要添加水印这里进行绘制水印文本
                if (CfgHandle.IsWaterMakeRun == true && iWaterMake.tbFontText.Text != "")
                {
                    CfgHandle.WaterMarkImage = filepath;
                    iWaterMake.DrawTextPro();

                    // PageType 0 with Format 4 wraps the watermarked image in a one-page PDF in
                    // FolderPath, named from the clock with "yyyyMMddhhmmssfff" (12-hour hours
                    // plus milliseconds). filepath then points at the PDF.
                    if (CfgHandle.DocumentParmObj.PageType == 0 && CfgHandle.DocumentParmObj.Format == 4)
                    {
                        String strfile = DateTime.Now.ToString("yyyyMMddhhmmssfff");
                        string fn = CfgHandle.FolderPath + "\\" + strfile + ".pdf";
                        byte[] byteoutfile = Encoding.Default.GetBytes(fn);
                        // pdf_start, pdf_addPage and pdf_end must run in this order, one page per
                        // start/end pair.
                        PdfHelp.pdf_start(byteoutfile);
                        byte[] pathByte = System.Text.Encoding.Default.GetBytes(filepath);
                        PdfHelp.pdf_addPage(pathByte);
                        PdfHelp.pdf_end();
                        filepath = fn;
                    }
                }


                //如果模块是身份证模块，是补拍，则将当前照片与list1中的进行拼接，然后删除当前照片和list1中照片，list2中添加拼接后的照片，展示拼接后的照片
                if (CfgHandle.iModuleType == (int)ModuleType.Cert && CfgHandle.iCardCombine)
                {
                    try
                    {
                        // In the certificate module with card combining on, the capture goes to
                        // front/back combining instead of the list. Any exception is swallowed.
                        CardFrontBackCombine(filepath);
                    }
                    catch (Exception e) { }
                }
                else if (CfgHandle.iModuleType == (int)ModuleType.Barcode) //仅导出二维码图片
                {
                    try
                    {
                        // In the barcode module the capture is only passed to bar/QR recognition,
                        // and exceptions are swallowed.
                        BarQrCoderRecogPro(filepath);
                    }
                    catch (Exception e) { }
                }
                else
                {
                    try
                    {
                        // Format 5 loads the file with Spire.Pdf and saves it as OFD next to it,
                        // replacing the last four characters (".pdf") with ".ofd". filepath is
                        // reassigned before the save, so after a failed save it still names the
                        // OFD path. The error is shown and processing continues.
                        if (CfgHandle.DocumentParmObj.Format == 5)
                        {
                            PdfDocument doc = new PdfDocument();
                            doc.LoadFromFile(filepath);
                            string ofdpath = filepath.Substring(0, filepath.Length - 4) + ".ofd";
                            filepath = ofdpath;
                            doc.SaveToFile(filepath,FileFormat.OFD);
                        }

                    }
                    catch (Exception e) 
                    {
                        MessageBox.Show( e.ToString());
                    }

                    try
                    {
                        // For the book module the last ShowAtList argument is true only when
                        // ZpMode is 0.
                        if (CfgHandle.iModuleType == (int)ModuleType.Book)
                        {
                            if (CfgHandle.BookParmObj.ZpMode == 0)
                            {
                                ShowAtList(filepath, 120, 90, true);
                            }

                            else
                            {
                                ShowAtList(filepath, 120, 90, false);
                            }

                        }

                        // 当证卡模块时 读取证卡
                        else if (CfgHandle.iModuleType == (int)ModuleType.Cert)
                        {
                            ReadCardOrRecogCard(filepath);
                        }
                        else if (CfgHandle.iModuleType == (int)ModuleType.AiPic && CfgHandle.IsMultiPageMode(this) == false)
                        {
                            Thread aiThread;
                            // IsWhichAiPic 1 and 2 choose the remote endpoint. Any other value
                            // starts no thread, but the available count is still refreshed.
                            switch (IsWhichAiPic)
                            {
                                case 1:
                                    string passUrl = "https://api.textin.com/ai/service/v1/image/watermark_remove";
                                    // The lambda captures filepath and passUrl as variables.
                                    // passUrl is declared in case 1 and assigned again in case 2,
                                    // because all switch sections share one scope.
                                    aiThread = new Thread(() => { ExportImgAiPicPro(filepath, passUrl); });
                                    aiThread.SetApartmentState(ApartmentState.STA);
                                    aiThread.Start();
                                    //打开等待对话框
                                    this.StartWaitDialog(4, true);
                                    // The file is deleted once StartWaitDialog returns, after the
                                    // worker thread has been started with the path.
                                    File.Delete(filepath);
                                    break;
                                case 2:
                                    passUrl = "https://api.textin.com/ai/service/v1/handwritten_erase";
                                    aiThread = new Thread(() => { ExportImgAiPicPro(filepath, passUrl); });
                                    aiThread.SetApartmentState(ApartmentState.STA);
                                    aiThread.Start();
                                    //打开等待对话框
                                    this.StartWaitDialog(4, true);
                                    File.Delete(filepath);
                                    break;

                            }
                            // The remaining count is read from UserManager for the last used
                            // username after the request has been started.
                            AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(comet.Properties.Settings.Default.LastUsedUsername)).ToString();
                        }
                        else if (CfgHandle.iModuleType == (int)ModuleType.OCRText && IsCardRecog == 1 && CfgHandle.IsMultiPageMode(this) == false) //增加窗体标识判断
                        {
                            // The OCRText branches are tried in order: card, ticket, document,
                            // table, and the first flag equal to 1 wins. In multi-page mode all
                            // four are skipped and the else branch below runs.
                            this.OcrTextPro(filepath);

                            File.Delete(filepath);
                        }
                        else if (CfgHandle.iModuleType == (int)ModuleType.OCRText && ISTicketRecog == 1 && CfgHandle.IsMultiPageMode(this) == false) //增加窗体标识判断
                        {
                            // The same pattern: an STA worker handles the file, the wait dialog
                            // opens, then the file is deleted and the count is refreshed.
                            Thread invoiceThread = new Thread(() => { ExportImgInvoicePro(filepath); });
                            invoiceThread.SetApartmentState(ApartmentState.STA);
                            invoiceThread.Start();
                            //打开等待对话框
                            this.StartWaitDialog(4, true);

                            File.Delete(filepath);


                            AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(comet.Properties.Settings.Default.LastUsedUsername)).ToString();
                        }
                        else if (CfgHandle.iModuleType == (int)ModuleType.OCRText && IsDocumentRecog == 1 && CfgHandle.IsMultiPageMode(this) == false) //增加窗体标识判断
                {
                            Thread documentThread = new Thread(() => { ExportImgDocumentPro(filepath); });
                            documentThread.SetApartmentState(ApartmentState.STA);
                            documentThread.Start();
                            //打开等待对话框
                            this.StartWaitDialog(4, true);

                            File.Delete(filepath);


                            AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(comet.Properties.Settings.Default.LastUsedUsername)).ToString();
                        }


                        else if (CfgHandle.iModuleType == (int)ModuleType.OCRText && IsTableRecog == 1 && CfgHandle.IsMultiPageMode(this) == false) //增加窗体标识判断
                {
                            Thread excelThread = new Thread(() => { ExportImgExcelPro(filepath); });
                            excelThread.SetApartmentState(ApartmentState.STA);
                            excelThread.Start();
                            //打开等待对话框
                            this.StartWaitDialog(4, true);

                            File.Delete(filepath);

                            AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(comet.Properties.Settings.Default.LastUsedUsername)).ToString();
                        }
                        else
                        {
                            // The contract module's capture is not added to the list, but
                            // ImagesMerge runs for every module that reaches this branch.
                            if (CfgHandle.iModuleType != (int)ModuleType.Contract)
                            {
                                ShowAtList(filepath, 120, 90, true);
                            }
                            //分割后合并
                            ImagesMerge();
                        }

                        if (CfgHandle.iAutoWiseFlag == true)
                        {
                            // The page-change tip is shown for every module except the book module
                            // with a non-zero ZpMode.
                            if ((CfgHandle.iModuleType == (int)ModuleType.Book && CfgHandle.BookParmObj.ZpMode == 0) || CfgHandle.iModuleType != (int)ModuleType.Book)
                            {
                                ChangePageTips.SetResourceReference(TextBlock.TextProperty, "Tips_ChangePage");
                            }
                        }
                    }
                    catch (Exception) { }
                }
            }
            else
            {
                StartWaitDialog(0, true);
            }
        }
        /// <summary>
        /// OcrTextPro
        /// </summary>
        private void OcrTextPro(string filepath)
        {
            // Maps OcrTextModule.pCardType 0–14 to a collection name and an endpoint, then starts
            // an STA worker and opens wait dialog 4. Types 0, 1 and 4 go through
            // ExportImageInfoPro and the rest through ExportInfoPro. An unknown type starts
            // nothing.
            string FileName = string.Empty;
            string Url = string.Empty;
            Thread workThread;

            int OcrCardType = OcrTextModule.pCardType;
            switch (OcrCardType)
            {
                case 0: //身份证账单集合
                    FileName = "身份证集合";
                    Url = "https://api.textin.com/robot/v1.0/api/id_card";
                    // FileName and Url are assigned before the thread is created, so the lambda
                    // sees the values for this card type.
                    workThread = new Thread(() => { ExportImageInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                case 1: //银行卡账单集合
                    FileName = "银行卡集合";
                    Url = "https://api.textin.com/robot/v1.0/api/bank_card";
                    workThread = new Thread(() => { ExportImageInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                case 2: //营业执照账单集合
                    FileName = "营业执照集合";
                    Url = "https://api.textin.com/robot/v1.0/api/business_license";
                    // From type 2 on, except 4, ExportInfoPro is used instead of
                    // ExportImageInfoPro.
                    workThread = new Thread(() => { ExportInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                case 3: //开户许可证账单集合
                    FileName = "开户许可证集合";
                    Url = "https://api.textin.com/robot/v1.0/api/account_opening_permit";
                    workThread = new Thread(() => { ExportInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                case 4: //名片账单集合
                    FileName = "名片集合";
                    Url = "https://api.textin.com/robot/v1.0/api/business_card";
                    workThread = new Thread(() => { ExportImageInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                case 5: //毕业证账单集合
                    FileName = "毕业证集合";
                    Url = "https://api.textin.com/ai/service/v1/graduation_certificate";
                    workThread = new Thread(() => { ExportInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                case 6: //学位证账单集合
                    FileName = "学位证集合";
                    Url = "https://api.textin.com/ai/service/v1/degree_certificate";
                    workThread = new Thread(() => { ExportInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                case 7: //出生证明证账单集合
                    FileName = "出生证明证集合";
                    Url = "https://api.textin.com/robot/v1.0/api/birth_certificate";
                    workThread = new Thread(() => { ExportInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                case 8: //房产证账单集合
                    FileName = "房产证集合";
                    Url = "https://api.textin.com/robot/v1.0/api/property_certificate";
                    workThread = new Thread(() => { ExportInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                case 9: //不动产权证账单集合
                    FileName = "不动产权证集合";
                    Url = "https://api.textin.com/robot/v1.0/api/real_estate_certificate";
                    workThread = new Thread(() => { ExportInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                case 10: //车辆VIN码账单集合
                    FileName = "车辆VIN码集合";
                    Url = "https://api.textin.com/robot/v1.0/api/vehicle_vin_code";
                    workThread = new Thread(() => { ExportInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                case 11: //行驶证账单集合
                    FileName = "行驶证集合";
                    Url = "https://api.textin.com/robot/v1.0/api/vehicle_license";
                    workThread = new Thread(() => { ExportInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                case 12: //驾驶证账单集合
                    FileName = "驾驶证集合";
                    Url = "https://api.textin.com/robot/v1.0/api/driver_license";
                    workThread = new Thread(() => { ExportInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                case 13: //车辆登记证账单集合
                    FileName = "车辆登记证集合";
                    Url = "https://api.textin.com/ai/service/v1/vehicle_registration_certificate";
                    workThread = new Thread(() => { ExportInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                case 14: //车辆合格证账单集合
                    FileName = "车辆合格证集合";
                    Url = "https://api.textin.com/robot/v1.0/api/vehicle_inspection_certificate";
                    workThread = new Thread(() => { ExportInfoPro(filepath,FileName,Url); });
                    workThread.SetApartmentState(ApartmentState.STA);
                    workThread.Start();
                    //打开等待对话框
                    this.StartWaitDialog(4, true);
                    break;
                default:
                    break;
            }
            // The count refresh runs for every card type, including one the default case ignores.
            AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(comet.Properties.Settings.Default.LastUsedUsername)).ToString();
        }
        /// <summary>
        /// RecPro
        /// </summary>
        private void RecPro()
        {
            //录像函数
            if (!CameraHelp.MainCamObj.OpenStatus) return;
            // Recording toggles on CfgHandle.iRecordFlag, which RecPro reads but never writes.
            if (CfgHandle.iRecordFlag == false)
            {
                string filePath = RecordtMod.GetRecordPath();
                // IsRecording, the button text and the timer window change only when StartRecord
                // reports success.
                bool bRet = RecordtMod.StartRecord(this, filePath);
                if (bRet == true)
                {
                    IsRecording = true;
                    // The serial record-on command is sent only when the CH340 port is in use,
                    // IsWenGaoTai is 1 and IdRecord is 1. The off command below has the same
                    // condition.
                    if (UsartHelp.ch340Flag && CameraHelp.IsWenGaoTai == 1 && IdRecord == 1)
                    {
                        UsartHelp.mSerialPort.Write(txbufToRecordConttolOn, 0, txbufToRecordConttolOn.Length);
                    }

                    bt_shoot.SetResourceReference(ContentProperty, "BTtxt_StoptRec");
                    //启动录像时间计时器
                    if (CfgHandle.pRecTimeWindowHaveRun == false)
                    {
                        iRecTimeWindow = new RecTimeWindow();
                        iRecTimeWindow.Owner = this;
                        iRecTimeWindow.Show();
                        CfgHandle.pRecTimeWindowHaveRun = true;
                    }

                }
            }
            else
            {
                // IsRecording is cleared before the stop logic. This branch is only reached when
                // iRecordFlag is true, so the inner test repeats that check.
                IsRecording = false;
                if (CfgHandle.iRecordFlag == true) //还要判断当前模块是否有录像的操作
                {
                    if (UsartHelp.ch340Flag && CameraHelp.IsWenGaoTai == 1 && IdRecord == 1)
                    {
                        UsartHelp.mSerialPort.Write(txbufToRecordConttolOff, 0, txbufToRecordConttolOff.Length);
                    }
                    RecordtMod.StopRecord(this);
                    bt_shoot.SetResourceReference(ContentProperty, "BTtxt_StartRec");
                    //停止录像时间计时器
                    if (CfgHandle.pRecTimeWindowHaveRun == true)
                    {
                        iRecTimeWindow.Close();
                        iRecTimeWindow = null;
                    }

                }
            }
        }


        /// <summary>
        /// bt_shoot_Click
        /// </summary>
        private void bt_shoot_Click(object sender, RoutedEventArgs e) {
            //修改拍照按键时
            if(UsartHelp.ch340Flag&&CameraHelp.IsWenGaoTai==1)
            {
                // The serial commands go out before any module dispatch, even when auto-wise
                // handling returns early. There is a 10 ms pause, plus 100 ms before the voice
                // command, which is sent only outside the OCR and Record modules with shoot voice
                // on and IdRecord 1.
                UsartHelp.mSerialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
                Thread.Sleep(10);
                if (CfgHandle.iModuleType !=(int)ModuleType.OCR && CfgHandle.iModuleType != (int)ModuleType.Record &&  CfgHandle.pShootVoice && IdRecord == 1)
                {
                    Thread.Sleep(100);
                    UsartHelp.mSerialPort.Write(txbufToViocePCcontrol, 0, txbufToViocePCcontrol.Length);
                }
            }
           
            
            isInsertImage = false;
            // When StartStopAutoWise returns true the press only toggles auto capture, and no
            // capture or recording happens.
            if (CfgHandle.StartStopAutoWise(this) == true)
            {
                return;
            }

            //录像模块
            if (CfgHandle.iModuleType == (int)ModuleType.Record)
            {
                RecPro();
                return;
            }

            //OCR模块
            if (CfgHandle.iModuleType == (int)ModuleType.OCR)
            {
                try
                {
                    // The OCR module exports a result file and lists it; any error is shown in a
                    // message box.
                    string Resultfile = OcrMod.ExportOcrFile(this);
                    this.ShowAtList(Resultfile, 120, 90, true);
                }
                catch (Exception eError)
                {
                    MessageBox.Show(eError.ToString());
                }
                return;
            }

            //文档转换
            if (CfgHandle.iModuleType == (int)ModuleType.DocumentConvert)
            {
                try
                {
                    DocConvertMod.ExportDocConvertFile(this);
                }
                catch (Exception eError)
                {
                    MessageBox.Show(eError.ToString());
                }
                return;
            }


            //印章印鉴模块
            if (CfgHandle.iModuleType == (int)ModuleType.Contract)
            {
                //调用印章印鉴处理
                SealImagePro();

            //图像抓拍
            }
            else
            {
                // HID command 4 is sent only when the CH340 serial path is not in use and a HID
                // device is detected.
                if (!UsartHelp.ch340Flag && CameraHelp.CheckHaveHidDevice(0) == 1)
                {
                    CameraHelp.SendHidCmd(4);
                    CfgHandle.WriteMessage("SendHidCmd(4)");
                }

                FunCapture();
            }



            
        }
        /// <summary>
        /// Runs off the UI thread: it pauses 300 ms, then Dispatcher.Invoke runs ExportImgPdfFun on
        /// the UI thread and blocks until it finishes. The empty path argument is not read by
        /// ExportImgPdfFun.
        /// </summary>
        private void ExportImgPdfRunPro()
        {
            Thread.Sleep(300);
            //主线程更新界面显示
            //影印对比混合也要用到合并的
            this.Dispatcher.Invoke(new PdfProDelegate(ExportImgPdfFun), new object[] { "", true });
        }

        /// <summary>
        /// 生成pdf文件，考虑pdf格式问题
        /// </summary>
        /// <param name="path"></param>
        /// <param name="isOver"></param>
        private void ExportImgPdfFun(String path, bool isOver)
        {
            // Only the document and book modules produce a file. For any other module fullPath
            // stays empty, File.Exists is false, and only the wait dialog handling runs.
            string fullPath = "";
            if (CfgHandle.iModuleType == (int)ModuleType.Document)
            {
                fullPath = DocumentMod.ExportFile();

            }
            if (CfgHandle.iModuleType == (int)ModuleType.Book)
            {
                fullPath = BooktMod.ExportFile();

            }
            //设置文件保存路径之前要考虑他是否已生成PDF文件
            //可以实现多个图像添加进去
            try
            {
                if (File.Exists(fullPath))
                {
                    PreviewItem iNewItem = new PreviewItem();
                    iNewItem.SourceImage = CfgHandle.CreateImageSourceThumbnia(fullPath, 100, 75, 0);
                    // The displayed name is the text after the last backslash. With no backslash,
                    // LastIndexOf gives -1 and the whole path is shown.
                    int index = fullPath.LastIndexOf("\\");
                    string showChar = fullPath.Substring(index + 1, fullPath.Length - index - 1);
                    iNewItem.FileName = showChar;
                    iNewItem.FilePath = fullPath;
                    // The new preview item is added and scrolled into view. The photo list is then
                    // emptied and the order counter reset, so the next photos are numbered from 0.
                    PreviewImgList.Items.Add(iNewItem);
                    this.PreviewImgList.ScrollIntoView(this.PreviewImgList.Items[this.PreviewImgList.Items.Count - 1]);
                    PhotoList.Items.Clear();
                    //更新序号
                    CfgHandle.photoOrder = 0;
                }
            }
            catch (Exception eError)
            {
                // After an exception StopWaitDialog is called here and, when isOver is true, again
                // below.
                MessageBox.Show(eError.ToString());
                StopWaitDialog();
            }
            if (isOver)
            {
                //关闭等待对话框
                StopWaitDialog();
            }




        }
        /// <summary>
        /// Called from the worker thread started in FunCapture. After a 300 ms pause,
        /// Dispatcher.Invoke runs ExportImgAiPic on the UI thread with the path and endpoint and
        /// blocks the worker until it returns.
        /// </summary>
        public void ExportImgAiPicPro(string ChooseFilePath,string url)
        {
            Thread.Sleep(300);
            //主线程更新界面显示
            this.Dispatcher.Invoke(new proDelegate(ExportImgAiPic), new object[] {ChooseFilePath,url});
        }
    }
}

#pragma warning restore 1591
