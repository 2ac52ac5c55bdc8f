/*
 * Handles the main window's capture, seal, recording, export and preview pan/zoom actions.
 * bt_shoot_Click dispatches by CfgHandle.iModuleType to RecPro, OCR export, SealImagePro or
 * FunCapture. FunCapture checks the camera state, applies DPI and any manual crop, and picks
 * multi-cut, main/assist join or a plain capture. A plain capture goes to a final path, or to a
 * temporary path that is OCR'd into the final one, and the result is then shown or post-processed.
 * Canvas and image coordinates are linked by the shared CameraHelp.pVideoShowObj: image pixel =
 * (canvas − StartX/StartY) × 100 / ShowScale. For still-capture devices the result comes later, so
 * a modal wait dialog with a timeout is opened instead; iWaitDialogEx being non-null blocks a new
 * capture.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.IO;
using System.Threading;


using System.Windows.Threading;
using Spire.Pdf;
using System.Media;
using JALDEFEN.WaitDialog;
using JALDEFEN.Msgbox;

namespace JALDEFEN
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Converts the on-screen SignImg and SealImg frames into pixel rectangles on the captured
        /// image. It rescales them if the camera's actual resolution differs from its opened one.
        /// It then has CameraHelp.ImageSealProEx stamp the selected sign and seal PNGs onto
        /// ToSeal.jpg. The result goes to the path from ContractMod.GetAddSealPath.
        /// </summary>
        private void CameraAddSeal(string imagePath)
        {
            // The selected device index is passed to every CameraHelp call in this method.
            int iDevIndex = DevNameCbBox.SelectedIndex;

            int signWidth = 0;
            int signHeight = 0;
            int signPhotoWidth = 0;
            int signPhotoHeight = 0;
            // The four values are filled by reference. signWidth/signHeight serve only as the crop
            // margin when CutType is 1. signPhotoWidth/signPhotoHeight serve only as the reference
            // size for the resolution rescale below.
            CameraHelp.GetAutoCutMinXY(iDevIndex, ref signWidth, ref signHeight, ref signPhotoWidth, ref signPhotoHeight);

            double signFramLeft = Canvas.GetLeft(SignImg); //控件左侧到背景画布左侧的距离
            double signFramTop = Canvas.GetTop(SignImg); //控件顶部到背景画布顶部的距离

            double signFramWidth = SignImg.Width;
            double signFramHeight = SignImg.Height;

            int X = 0;
            int Y = 0;
            // With CutType 1 the image is auto-cropped, so the crop margin is turned into canvas
            // units (margin × ShowScale / 100) and subtracted too. Example: left 250, StartX 50,
            // ShowScale 50, signWidth 40 gives a 20-unit margin, so X = (250 − 50 − 20) × 100 / 50
            // = 360.
            if (CfgHandle.ContractParmObj.CutType == 1)
            {
                double cutWidth = signWidth * CameraHelp.pVideoShowObj.ShowScale / 100.0;
                double cutHeight = signHeight * CameraHelp.pVideoShowObj.ShowScale / 100.0;
                X = (int)((signFramLeft - CameraHelp.pVideoShowObj.StartX - cutWidth) * 100.0 / CameraHelp.pVideoShowObj.ShowScale);
                Y = (int)((signFramTop - CameraHelp.pVideoShowObj.StartY - cutHeight) * 100.0 / CameraHelp.pVideoShowObj.ShowScale);
            }
            else
            {
                // Without auto-crop only the display offset is removed. Example: left 250, StartX
                // 50, ShowScale 50 gives X = 200 × 100 / 50 = 400.
                X = (int)((signFramLeft - CameraHelp.pVideoShowObj.StartX) * 100.0 / CameraHelp.pVideoShowObj.ShowScale);
                Y = (int)((signFramTop - CameraHelp.pVideoShowObj.StartY) * 100.0 / CameraHelp.pVideoShowObj.ShowScale);
            }

            // A frame dragged above or left of the image origin is pinned to 0. There is no upper
            // clamp against the image size.
            if (X < 0) X = 0;
            if (Y < 0) Y = 0;
            // Only the scale applies to the size, not the offset. Example: a 100-unit-wide frame
            // at ShowScale 50 covers 200 image pixels.
            int signWidth2 = (int)(signFramWidth * 100.0 / CameraHelp.pVideoShowObj.ShowScale);
            int signHeight2 = (int)(signFramHeight * 100.0 / CameraHelp.pVideoShowObj.ShowScale);

            double sealFramLeft = Canvas.GetLeft(SealImg); //控件左侧到背景画布左侧的距离
            double sealFramTop = Canvas.GetTop(SealImg); //控件顶部到背景画布顶部的距离

            double sealFramWidth = SealImg.Width;
            double sealFramHeight = SealImg.Height;

            // Same mapping as for the sign frame. The crop margin here also comes from
            // signWidth/signHeight.
            int X2 = 0;
            int Y2 = 0;
            if (CfgHandle.ContractParmObj.CutType == 1)
            {
                double cutWidth = signWidth * CameraHelp.pVideoShowObj.ShowScale / 100.0;
                double cutHeight = signHeight * CameraHelp.pVideoShowObj.ShowScale / 100.0;
                X2 = (int)((sealFramLeft - CameraHelp.pVideoShowObj.StartX - cutWidth) * 100.0 / CameraHelp.pVideoShowObj.ShowScale);
                Y2 = (int)((sealFramTop - CameraHelp.pVideoShowObj.StartY - cutHeight) * 100.0 / CameraHelp.pVideoShowObj.ShowScale);
            }
            else
            {
                X2 = (int)((sealFramLeft - CameraHelp.pVideoShowObj.StartX) * 100.0 / CameraHelp.pVideoShowObj.ShowScale);
                Y2 = (int)((sealFramTop - CameraHelp.pVideoShowObj.StartY) * 100.0 / CameraHelp.pVideoShowObj.ShowScale);
            }

            if (X2 < 0) X2 = 0;
            if (Y2 < 0) Y2 = 0;
            int sealRegionWidth = (int)(sealFramWidth * 100.0 / CameraHelp.pVideoShowObj.ShowScale);
            int sealRegionHeight = (int)(sealFramHeight * 100.0 / CameraHelp.pVideoShowObj.ShowScale);

            // The rescale runs only when both width and height differ from the opened resolution;
            // a change in one axis alone leaves all values unscaled.
            if ((CameraHelp.MainCamObj.ActualWidth != CameraHelp.MainCamObj.OpenResWidth) &&
            (CameraHelp.MainCamObj.ActualHeight != CameraHelp.MainCamObj.OpenResHeight)) //压缩比例
            {
                // With CutType 1 the factor maps from the actual frame to the auto-cut photo size
                // reported above.
                double ScaleWidth = (double)signPhotoWidth / CameraHelp.MainCamObj.ActualWidth; //水平(X)方向压缩比例
                double ScaleHeight = (double)signPhotoHeight / CameraHelp.MainCamObj.ActualHeight; //垂直(Y)方向压缩比例

                if (CfgHandle.ContractParmObj.CutType != 1)
                {
                    // Otherwise the factor maps to the opened resolution. Example: opened 3264
                    // wide, actual 1632 gives a factor of 2, so X = 400 becomes 800.
                    ScaleWidth = (double)CameraHelp.MainCamObj.OpenResWidth / CameraHelp.MainCamObj.ActualWidth;
                    ScaleHeight = (double)CameraHelp.MainCamObj.OpenResHeight / CameraHelp.MainCamObj.ActualHeight;
                }

                X = (int)(X * ScaleWidth);
                Y = (int)(Y * ScaleHeight);
                signWidth2 = (int)(signWidth2 * ScaleWidth);
                // Heights are multiplied by the vertical factor ScaleHeight, like Y.
                signHeight2 = (int)(signHeight2 * ScaleHeight);

                X2 = (int)(X2 * ScaleWidth);
                Y2 = (int)(Y2 * ScaleHeight);
                sealRegionWidth = (int)(sealRegionWidth * ScaleWidth);
                sealRegionHeight = (int)(sealRegionHeight * ScaleHeight);
            }

            // Whatever was passed in imagePath is replaced here; the seal is always applied to
            // ToSeal.jpg in CfgHandle.FolderPath.
            imagePath = CfgHandle.FolderPath + "\\ToSeal.jpg";

            string signPath = "";
            // A sign image is used only when the combo box has more than one entry. Otherwise an
            // empty path is passed, and the same holds for the seal below.
            if (ContractMod.SignCbBox.Items.Count > 1)
            {
                signPath = ContractMod.SignSealFolderPath + "\\" + ContractMod.SignCbBox.SelectedItem.ToString() + ".png";
            }
            string sealPath = "";
            if (ContractMod.SealCbBox.Items.Count > 1)
            {
                sealPath = ContractMod.SignSealFolderPath + "\\" + ContractMod.SealCbBox.SelectedItem.ToString() + ".png";
            }

            string exportPath = ContractMod.GetAddSealPath();
            // All paths go to CameraHelp as byte arrays in the system default encoding.
            byte[] savePath = Encoding.Default.GetBytes(exportPath);
            byte[] ImageSavePath = Encoding.Default.GetBytes(imagePath);
            byte[] signImagePath = Encoding.Default.GetBytes(signPath);
            byte[] sealImagePath = Encoding.Default.GetBytes(sealPath);
            int retpro = CameraHelp.ImageSealProEx(iDevIndex, savePath, ImageSavePath, 0, signImagePath, X, Y, signWidth2, signHeight2, sealImagePath, X2, Y2, sealRegionWidth, sealRegionHeight, false);

            // On a non-zero result nothing is shown and no message appears. On success the stamped
            // file is added to the list as a 120×90 thumbnail.
            if (retpro != 0) return;
            ShowAtList(exportPath, 120, 90, true);
        }

        /// <summary>
        /// In picture mode it stamps the image already opened in OcrMod. Otherwise it captures
        /// first, then stamps the camera image, but only for devices where CheckStillDevice returns
        /// 0. For still devices FunCapture has opened the wait dialog instead. Any exception is
        /// swallowed without a message.
        /// </summary>
        private void SealImagePro()
        {
            try
            {
                if (CfgHandle.ContractParmObj.IsPictureMode)
                {
                    ImageAddSeal(OcrMod.openImgPath);
                }
                else
                {
                    FunCapture();

                    int iDevIndex = DevNameCbBox.SelectedIndex;
                    int stillRet = CameraHelp.CheckStillDevice(iDevIndex);
                    if (stillRet == 0)
                    {
                        CameraAddSeal("");
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Opens the shared wait dialog. TipTypes selects its text: 0→16, 1→18, 2 and unknown
        /// values→17, 3→23, 4→24. With modal true, ShowDialog blocks the caller until the dialog is
        /// closed by StopWaitDialog or the timeout below.
        /// </summary>
        private void StartWaitDialog(int TipTypes,bool modal)
        {
            // TipTypes 0 is the still-capture wait. It also starts a 1-second timer as a timeout,
            // resetting the shared counter and status flag first.
            if (TipTypes == 0)
            {
                stillPhotoTimerCount = 0;
                iStillPhotoStatus = false;
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
                timer.Tick += (c, e) =>
                {
                    // Once iStillPhotoStatus is true, the next tick stops the timer without a
                    // message. Because the counter is checked before it is incremented, the
                    // timeout fires on the 17th tick, about 17 seconds after start. At that point
                    // the dialog is closed and message 2 is shown.
                    if (iStillPhotoStatus || stillPhotoTimerCount > 15) timer.Stop();
                    if (stillPhotoTimerCount > 15)
                    {
                        if (iWaitDialogEx != null)
                        {
                            iWaitDialogEx.Close();
                            iWaitDialogEx = null;
                            waitExCount = 0;
                        }
                        CfgHandle.NumberToBack(this);
                        MsgDialog dlg = new MsgDialog();
                        dlg.TipsIndex = 2;
                        dlg.ShowDialog();
                    }
                    stillPhotoTimerCount++;
                };
                timer.Start();
            }
            // The timer is created before the dialog is shown. A modal ShowDialog runs a nested
            // dispatcher loop, so ticks still arrive while the caller is blocked.
            iWaitDialogEx = new WaitDialogEx();
            if (TipTypes == 0)
            {
                iWaitDialogEx.TipsIndex = 16;
            }
            else if (TipTypes == 1)
            {
                iWaitDialogEx.TipsIndex = 18;
            }
            else if (TipTypes == 2)
            {
                iWaitDialogEx.TipsIndex = 17;
            }
            else if (TipTypes == 3)
            {
                iWaitDialogEx.TipsIndex = 23;
            }
            else if (TipTypes == 4)
            {
                iWaitDialogEx.TipsIndex = 24;
            }
            else
            {
                iWaitDialogEx.TipsIndex = 17;
            }
            // Setting Owner keeps the dialog above this window.
            iWaitDialogEx.Owner = this;
            if (modal)
            {
                iWaitDialogEx.ShowDialog();
            }
            else
            {
                iWaitDialogEx.Show();
            }
        }
        /// <summary>
        /// Closes the wait dialog if one is open and clears the reference and waitExCount, so
        /// calling it twice is harmless. A cleared reference re-enables FunCapture.
        /// </summary>
        private void StopWaitDialog()
        {
            if (iWaitDialogEx != null)
            {
                iWaitDialogEx.Close();
                iWaitDialogEx = null;
                waitExCount = 0;
            }
        }
        /// <summary>
        /// Joins the assist-camera image into the main capture. It works out the assist picture's
        /// size and position in main-image pixels from the two on-screen boxes. Returns 0 on
        /// success, −1 if the join fails, −2 if the temporary capture fails, −3 if no OCR language
        /// is set.
        /// </summary>
        private int MainAssistJoinImagesPro(string assistFilePath)
        {
            int code = -1;
            int iDevIndex = DevNameCbBox.SelectedIndex;
            int mainImageWidth = CameraHelp.MainCamObj.ActualWidth;
            int mainImageHeight = CameraHelp.MainCamObj.ActualHeight;
            // For Angle 1 or 3 the width and height of the main image are swapped before any
            // sizing.
            if (CameraHelp.MainCamObj.Angle == 1 || CameraHelp.MainCamObj.Angle == 3)
            {
                mainImageWidth = CameraHelp.MainCamObj.ActualHeight;
                mainImageHeight = CameraHelp.MainCamObj.ActualWidth;
            }
            // The assist size keeps the ratio of the two display boxes. Example: main image 2000
            // wide, main box 800, assist box 200 gives an assist width of 500.
            int assistImageWidth = (int)((double)(mainImageWidth) * CameraHelp.pSlaveVideoShowObj.Width / CameraHelp.pVideoShowObj.Width);
            int assistImageHeight = (int)((double)(mainImageHeight) * CameraHelp.pSlaveVideoShowObj.Height / CameraHelp.pVideoShowObj.Height);
            // These four checks move the assist box back only when it lies wholly outside the main
            // box on that side. They write into the shared pSlaveVideoShowObj, so the on-screen
            // box position changes too. Partial overlaps are left as they are.
            if (CameraHelp.pSlaveVideoShowObj.StartX <= CameraHelp.pVideoShowObj.StartX - CameraHelp.pSlaveVideoShowObj.Width)
            {
                CameraHelp.pSlaveVideoShowObj.StartX = CameraHelp.pVideoShowObj.StartX;
            }
            if (CameraHelp.pSlaveVideoShowObj.StartY <= CameraHelp.pVideoShowObj.StartY - CameraHelp.pSlaveVideoShowObj.Height)
            {
                CameraHelp.pSlaveVideoShowObj.StartY = CameraHelp.pVideoShowObj.StartY;
            }
            if (CameraHelp.pSlaveVideoShowObj.StartX >= CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width)
            {
                CameraHelp.pSlaveVideoShowObj.StartX = CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width - CameraHelp.pSlaveVideoShowObj.Width;
            }
            if (CameraHelp.pSlaveVideoShowObj.StartY >= CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height)
            {
                CameraHelp.pSlaveVideoShowObj.StartY = CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height - CameraHelp.pSlaveVideoShowObj.Height;
            }
            // The offset of the assist box inside the main box is converted to image pixels with
            // the current ShowScale.
            int assistImageX = (int)((CameraHelp.pSlaveVideoShowObj.StartX - CameraHelp.pVideoShowObj.StartX) * 100.0 / CameraHelp.pVideoShowObj.ShowScale);
            int assistImageY = (int)((CameraHelp.pSlaveVideoShowObj.StartY - CameraHelp.pVideoShowObj.StartY) * 100.0 / CameraHelp.pVideoShowObj.ShowScale);
            // For still devices the offset is recomputed with a fit-to-preview scale instead of
            // ShowScale. The scale is 100 when the image is smaller than the preview in both axes.
            // Otherwise the tighter axis decides: a 4000×3000 image in an 800×500 preview has
            // ratios 1.33 < 1.6, so Scale = 500 × 100 / 3000 ≈ 16.7, and a 100-unit offset becomes
            // 600 pixels.
            if (CameraHelp.CheckStillDevice(iDevIndex) == 1)
            {
                double Scale = 100;
                double displaywidth = CameraPreview.ActualWidth;
                double displayheight = CameraPreview.ActualHeight;
                if (mainImageWidth < displaywidth && mainImageHeight < displayheight)
                {
                    Scale = 100;
                }
                else
                {
                    double ImageRatio = (double)mainImageWidth / (double)mainImageHeight;
                    double DisplayRatio = displaywidth / displayheight;
                    if (ImageRatio < DisplayRatio)
                    {
                        Scale = displayheight * 100.0 / mainImageHeight;
                    }
                    else
                    {
                        Scale = displaywidth * 100.0 / mainImageWidth;
                    }
                }
                assistImageX = (int)((CameraHelp.pSlaveVideoShowObj.StartX - CameraHelp.pVideoShowObj.StartX) * 100.0 / Scale);
                assistImageY = (int)((CameraHelp.pSlaveVideoShowObj.StartY - CameraHelp.pVideoShowObj.StartY) * 100.0 / Scale);
            }

            string TempSavePath = "";
            string FrontSavePath = "";
            string BackSavePath = "";
            // Returns the final path and fills the temp, front and back paths by reference. An
            // empty temp path means the join is written straight to the final path.
            string PathEx = CfgHandle.GetModule_CapturePath(this, ref TempSavePath, ref FrontSavePath, ref BackSavePath);
            if (TempSavePath == "")
            {
                byte[] SavePath = Encoding.Default.GetBytes(PathEx);
                byte[] AssistPath = Encoding.Default.GetBytes(assistFilePath);
                int assitMode = 0;
                // pAssistCamSize 5 selects join mode 1; every other size uses 0.
                if (CfgHandle.pAssistCamSize == 5)  //主一辅三
                {
                    assitMode = 1;
                }
                code = CameraHelp.MainAssistJoinImages(iDevIndex, SavePath, AssistPath, assistImageX, assistImageY, assistImageWidth, assistImageHeight,
                CfgHandle.pAssistCamPosition, assitMode);
                if (code != 0)
                {
                    CfgHandle.NumberToBack(this);
                    MsgDialog dlg = new MsgDialog();
                    dlg.TipsIndex = 2;
                    dlg.ShowDialog();
                    return -1;
                }
            }
            else
            {
                // With a temp path and no front/back paths, only the main camera is captured to
                // the temp file; the assist image is not joined in this branch. With front/back
                // paths set, nothing is captured here.
                if (FrontSavePath == "" && BackSavePath == "")
                {
                    byte[] TempPath = Encoding.Default.GetBytes(TempSavePath);
                    code = CameraHelp.CapturePhoto(iDevIndex, TempPath);
                    if (code != 0)
                    {
                        CfgHandle.NumberToBack(this);
                        MsgDialog dlg = new MsgDialog();
                        dlg.TipsIndex = 2;
                        dlg.ShowDialog();
                        return -2;
                    }
                    if (CameraHelp.CheckStillDevice(iDevIndex) == 0)
                    {
                        if (code == 0)
                        {
                            try
                            {
                                // Outside multi-page mode the temp image is OCR'd into PathEx, and
                                // the modal ProcessDlg blocks until it closes. In multi-page mode
                                // the list shows the temp image itself. IOException, such as a
                                // failed delete, is swallowed.
                                if (CfgHandle.IsMultiPageMode(this) == false)
                                {
                                    List<string> FileList = new List<string>() { TempSavePath };
                                    if (FileList.Count > 0)
                                    {
                                        string ocrLanguage = CfgHandle.GetModule_OcrLanguage(this);
                                        if (ocrLanguage == "")
                                        {
                                            MsgDialog dlg = new MsgDialog();
                                            dlg.TipsIndex = 9;
                                            dlg.ShowDialog();
                                            return -3;
                                        }

                                        // In this branch the temp image is recognized into the
                                        // final path, and only then is the temp file deleted.
                                        byte[] LocalFilePath2 = Encoding.Default.GetBytes(TempSavePath);
                                        CameraHelp.OcrAddImageFile(LocalFilePath2);
                                        byte[] OcrSavePath = Encoding.Default.GetBytes(PathEx);
                                        byte[] LanguageType = Encoding.Default.GetBytes(ocrLanguage);
                                        CameraHelp.OcrRecogMultiFile(LanguageType, OcrSavePath);
                                        OcrModule.iProDiaFlag = true;
                                        iProcessDialogex = new ProcessDialog.ProcessDlg();
                                        iProcessDialogex.Owner = this;
                                        iProcessDialogex.ShowDialog();
                                        File.Delete(TempSavePath);
                                    }
                                }
                                else
                                {
                                    PathEx = TempSavePath;
                                }
                            }
                            catch (IOException)
                            { }
                        }
                    }
                }
            }
            // Non-still devices show the result at once. Still devices open the modal wait dialog
            // with its timeout, as FunCapture does.
            if (CameraHelp.CheckStillDevice(iDevIndex) == 0)
            {
                try
                {
                    ShowAtList(PathEx, 120, 90, true);
                }
                catch (Exception)
                { }
            }
            else
            {
                StartWaitDialog(0,true);
            }
            return 0;
        }

        /// <summary>
        /// Takes the file name between the last backslash and the last dot, e.g. "C:\a\scan.jpg"
        /// gives "scan", and asks CfgHandle.IsSpecialChar about it. An empty path returns false. So
        /// does any exception, e.g. a path with no dot, where Substring gets a negative length.
        /// </summary>
        private bool PathContainSpecialChar(string path)
        {
            try
            {
                if (path != "")
                {
                    int pathLength1 = path.LastIndexOf("\\");
                    int pathLength2 = path.LastIndexOf(".");
                    string fileName = path.Substring(pathLength1 + 1, pathLength2 - pathLength1 - 1);
                    if (CfgHandle.IsSpecialChar(fileName))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Captures into the temp folder in multi-cut mode. Failure shows message 2; a still device
        /// then waits in the modal wait dialog. For other devices nothing further is done here.
        /// </summary>
        private void MultiCutCapture()
        {
            int code = -1;
            int iDevIndex = DevNameCbBox.SelectedIndex;
            byte[] Path = Encoding.Default.GetBytes(CfgHandle.TempFolderPath);
            code = CameraHelp.CaptureMultiCutPhoto(iDevIndex, Path);

            if (code != 0)
            {
                CfgHandle.NumberToBack(this);
                MsgDialog dlg = new MsgDialog();
                dlg.TipsIndex = 2;
                dlg.ShowDialog();
                return;
            }
            int stillRet = CameraHelp.CheckStillDevice(iDevIndex);
            if (stillRet == 1)
            {
                StartWaitDialog(0, true);
            }
        }

        /// <summary>
        /// Takes one photo with the main camera, routed by module settings. It returns early while
        /// the camera is closed, in the first frames, or while a wait dialog is open, so a pending
        /// still capture cannot be doubled.
        /// </summary>
        private void FunCapture()
        {
            int iDevIndex = DevNameCbBox.SelectedIndex;
            if (CameraHelp.MainCamObj.OpenStatus == false) return;

            if (CameraHelp.FrameCount < 4) //保证开启后视频流稳定后操作，必要时可以不使用此语句
            {
                return;
            }

            if (iWaitDialogEx != null) return;

            isInsertImage = false;

            CfgHandle.CheckFolderPathIsExists();
            // The DPI is read from the settings window only if that window has been opened.
            if (CfgHandle.pOtherSetWindowHaveRun)
            {
                // An empty DPI box is reset to 300 before parsing. Non-numeric text keeps the
                // last DPI.
                if (iOtherSetWindow.DpiTexBox.Text == "")
                {
                    iOtherSetWindow.DpiTexBox.Text = "300";
                }
                if (int.TryParse(iOtherSetWindow.DpiTexBox.Text, out int dpi))
                {
                    CfgHandle.DpiValue = dpi;
                }
            }
            // The same DPI value is applied to both axes.
            CameraHelp.SetDpi(DevNameCbBox.SelectedIndex, CfgHandle.DpiType, CfgHandle.DpiValue, CfgHandle.DpiValue); //设置DPI
            // The manual crop box must be wider and taller than 1 unit; otherwise message 7 is
            // shown and nothing is captured.
            if (CfgHandle.GetModule_IsManualCut()) //手动选择主摄像头裁切区域
            {
                Rect rectCut = ManualCutMark.GetIndicatorRegion();

                if (rectCut.Width > 1 && rectCut.Height > 1)
                {
                    //计算rect坐标换算到主摄像头画面的位置
                    double left = (rectCut.Left - CameraHelp.pVideoShowObj.StartX) * 100.0 / CameraHelp.pVideoShowObj.ShowScale;
                    // Same canvas-to-image mapping as elsewhere. Example: box left 250, StartX 50,
                    // ShowScale 50 gives left 400. A box width of 100 adds 200, so right is 600.
                    double top = (rectCut.Top - CameraHelp.pVideoShowObj.StartY) * 100.0 / CameraHelp.pVideoShowObj.ShowScale;
                    double right = left + rectCut.Width * 100.0 / CameraHelp.pVideoShowObj.ShowScale;
                    double bottom = top + rectCut.Height * 100.0 / CameraHelp.pVideoShowObj.ShowScale;

                    CameraHelp.SetManualCutRect(iDevIndex, left, top, right, bottom);
                }
                else
                {
                    MsgDialog dlg = new MsgDialog();
                    dlg.TipsIndex = 7;
                    dlg.ShowDialog();
                    return;
                }
            }

            // Document module with cut type 3 hands over to MultiCutCapture and skips the path
            // lookup below.
            if ((CfgHandle.iModuleType == 1) && (CfgHandle.DocumentParmObj.CutType == 3)) //多裁切
            {
                //拍照触发
                MultiCutCapture();
                return;
            }
            // In join mode an open assist camera always ends the method here. The join runs only
            // if the assist file exists. A closed assist camera falls through to a normal main
            // capture.
            if (CfgHandle.pJoinCameraImg == true)
            {
                string assistFilePath = "";
                if (CameraHelp.SlaveCamObj.OpenStatus == true)
                {
                    //辅摄像头拍照
                    assistFilePath = CameraHelp.fun_CaptureSlaveImage(this, false);
                    if (System.IO.File.Exists(assistFilePath) == true)
                    {
                        //主副拼接拍照
                        MainAssistJoinImagesPro(assistFilePath);
                    }
                    return;
                }
            }
            else
            {
                if (CameraHelp.SlaveCamObj.OpenStatus == true)
                {
                    // Outside join mode an open assist camera is still captured separately
                    // (argument true); the returned path is not kept.
                    string assistFilePath = CameraHelp.fun_CaptureSlaveImage(this, true);
                }
            }

            int retstillcapture = -1;
            string FrontSavePath = "";
            string BackSavePath = "";
            string path0 = "";

            //0 临时1图像存储路径,1 正面图像存储路径,2 背面图像存储路径
            string path = CfgHandle.GetModule_CapturePath(this, ref path0, ref FrontSavePath, ref BackSavePath);
            // zpFilePath keeps the final path for use outside this method.
            zpFilePath = path;

            // Both the final and the temporary file names are checked, and either one aborts with
            // message 8.
            if (PathContainSpecialChar(path) || PathContainSpecialChar(path0))
            {
                MsgDialog dlg = new MsgDialog();
                dlg.TipsIndex = 8;
                dlg.ShowDialog();
                return;
            }

            // Front/back paths are stored and handed to the device before capture so it can write
            // both halves.
            if (FrontSavePath != "" || BackSavePath != "")
            {
                byte[] FrontPath = Encoding.Default.GetBytes(FrontSavePath);
                ZPleftPath = FrontSavePath;
                byte[] BackPath = Encoding.Default.GetBytes(BackSavePath);
                ZPrightPath = BackSavePath;
                CameraHelp.SetZhanPingPath(FrontPath, BackPath); //中正拍摄设置图片地址
            }

            if (path0 == "")
            {
                byte[] SavePath = Encoding.Default.GetBytes(path);

                // A final path ending in "xls" skips the photo and the sound; the post-processing
                // below still runs with that path.
                string zpName = path.Substring(path.Length - 3, 3);
                if (zpName != "xls")
                {
                    retstillcapture = CameraHelp.CapturePhoto(iDevIndex, SavePath);
                    if (retstillcapture != 0)
                    {
                        CfgHandle.NumberToBack(this);
                        MsgDialog dlg = new MsgDialog();
                        dlg.TipsIndex = 2;
                        dlg.ShowDialog();
                        return;
                    }
                    CfgHandle.PlaySound();
                }

                // When a front path is set, the captured file is split into front/back under a
                // loading dialog. The combined capture is then deleted, leaving the front and back
                // files.
                if (System.IO.File.Exists(path) == true && FrontSavePath != "")
                {
                    OcrModule.StartLoadImgDialog(0, true, this);
                    NewZhangPing.SrartZhangPing(path, FrontSavePath, BackSavePath);
                    CameraHelp.PhotoZhangPing(iDevIndex, SavePath);
                    File.Delete(path);
                    OcrModule.StopLoadImgDialog();
                }
            }
            else
            {
                // Same temp-then-OCR flow as in MainAssistJoinImagesPro, with I/O errors logged
                // rather than swallowed.
                byte[] TempSavePath = Encoding.Default.GetBytes(path0);

                retstillcapture = CameraHelp.CapturePhoto(iDevIndex, TempSavePath);

                if (retstillcapture != 0)
                {
                    CfgHandle.NumberToBack(this);
                    MsgDialog dlg = new MsgDialog();
                    dlg.TipsIndex = 2;
                    dlg.ShowDialog();
                    return;
                }
                CfgHandle.PlaySound();

                int stillRet = CameraHelp.CheckStillDevice(iDevIndex);
                if (stillRet == 0)
                {
                    if (retstillcapture == 0)
                    {
                        try
                        {
                            if (CfgHandle.IsMultiPageMode(this) == false)
                            {
                                List<string> FileList = new List<string>() { path0 };
                                if (FileList.Count > 0)
                                {
                                    string ocrLanguage = CfgHandle.GetModule_OcrLanguage(this);
                                    if (ocrLanguage == "")
                                    {
                                        MsgDialog dlg = new MsgDialog();
                                        dlg.TipsIndex = 9;
                                        dlg.ShowDialog();
                                        return;
                                    }
                                    for (int i = 0; i < FileList.Count; i++)
                                    {                                      
                                        byte[] LocalFilePath2 = Encoding.Default.GetBytes(FileList[i]);
                                        CameraHelp.OcrAddImageFile(LocalFilePath2);
                                    }
                                    byte[] SavePath = Encoding.Default.GetBytes(path);
                                    byte[] LanguageType = Encoding.Default.GetBytes(ocrLanguage);
                                    CameraHelp.OcrRecogMultiFile(LanguageType, SavePath);
                                    OcrModule.iProDiaFlag = true;
                                    iProcessDialogex = new ProcessDialog.ProcessDlg();
                                    iProcessDialogex.Owner = this;
                                    iProcessDialogex.ShowDialog();
                                    File.Delete(path0);
                                }
                            }
                            else
                            {
                                // In multi-page mode the temp image becomes the path shown and
                                // post-processed below.
                                path = path0;
                            }
                        }
                        catch (IOException ioex) 
                        {
                            CfgHandle.WriteMessage(ioex.ToString());
                        }
                    }
                }
            }
            // Post-processing runs only for non-still devices; still devices get the modal wait
            // dialog instead.
            int stillRet2 = CameraHelp.CheckStillDevice(iDevIndex);//判断设备是否支持Still拍照
            if (stillRet2 == 0)
            {
                // Card module with combine on merges front and back; module 6 reads barcodes or QR
                // codes from the capture.
                if (CfgHandle.iModuleType == 3 && CfgHandle.iCardCombine == true)
                {
                    try
                    {
                        CardFrontBackCombine(path);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (CfgHandle.iModuleType == 6)
                {
                    try
                    {
                        BarQrCoderRecogPro(path);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    try
                    {
                        // Book module with ZpMode 0 uses ShowAtList's default fourth argument;
                        // other ZpMode values pass false.
                        if (CfgHandle.iModuleType == 2)
                        {
                            if (CfgHandle.BookParmObj.ZpMode == 0)
                            {
                                ShowAtList(path, 120, 90);
                            }
                            else
                            {
                                ShowAtList(path, 120, 90, false);
                            }
                        }
                        else if (CfgHandle.iModuleType == 3)
                        {
                            ReadCardOrRecogCard(path);
                        }
                        else
                        {
                            // Module 8 (the seal flow run by SealImagePro) skips the list because
                            // CameraAddSeal adds its own result. ImagesMerge still runs for it.
                            if (CfgHandle.iModuleType != 8)
                            {
                                ShowAtList(path, 120, 90);
                            }
                            ImagesMerge();
                        }

                        // With auto-wise on, the change-page tip is reset unless a book is in a
                        // non-zero ZpMode.
                        if (CfgHandle.iAutoWiseFlag == true)
                        {
                            if (CfgHandle.iModuleType != 2 || CfgHandle.BookParmObj.ZpMode == 0)
                            {
                                ChangePageTips.SetResourceReference(TextBlock.TextProperty, "Tips_ChangePage");
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                StartWaitDialog(0,true);
            }
        }

        /// <summary>
        /// Toggles video recording from CfgHandle.iRecordFlag. IsRecording becomes true only when
        /// StartRecord succeeds. The button text switches between start and stop resources. The
        /// timer window is created only when pRecTimeWindowHaveRun is false.
        /// </summary>
        private void RecPro()
        {
            if (CameraHelp.MainCamObj.OpenStatus == false)
            {
                return;
            }
            if (CfgHandle.iRecordFlag == false)
            {
                string exportPath = RecordtMod.GetRecordPath();
                bool retflag = RecordtMod.StartRecord(this, exportPath);
                if (retflag == true)
                {
                    IsRecording = true;
                    bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_StoptRec");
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
                IsRecording = false;
                if (CfgHandle.iRecordFlag == true)
                {
                    RecordtMod.StopRecord(this);
                    bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_StartRec");
                    if (CfgHandle.pRecTimeWindowHaveRun == true)
                    {
                        iRecTimeWindow.Close();
                        iRecTimeWindow = null;
                    }
                }
            }
        }
        /// <summary>
        /// A true return from StartStopAutoWise consumes the click. Otherwise the module type picks
        /// the action: 4 records, 7 exports OCR, 8 seals, and any other type captures. For module 4
        /// the serial command is sent after RecPro whether or not recording started.
        /// </summary>
        private void bt_shoot_Click(object sender, RoutedEventArgs e)
        {
            isInsertImage = false;

            if (CfgHandle.StartStopAutoWise(this)) return;
            if (CfgHandle.iModuleType == 4)//录制
            {
                RecPro();               
                if (UsartHelp.ch340Flag == true)
                {
                    UsartHelp.mSerialPort.Write(txbufToRecordConttol, 0, txbufToRecordConttol.Length);
                }
            }
            else if (CfgHandle.iModuleType == 7)//OCR
            {
                string path = OcrMod.ExportOcrFile(this);
                ShowAtList(path, 120, 90);
            }
            else if (CfgHandle.iModuleType == 8)
            {
                SealImagePro();
            }
            else
            {
                // Before a capture, a device command goes over the serial port when the CH340 flag
                // is set, otherwise over HID if a HID device is found.
                if (UsartHelp.ch340Flag == true)
                {
                    UsartHelp.mSerialPort.Write(txbufToViocePCcontrol, 0, txbufToViocePCcontrol.Length);
                }
                else if (CameraHelp.CheckHaveHidDevice(0) == 1)
                {
                    CameraHelp.SendHidCmd(4);
                    CfgHandle.WriteMessage("SendHidCmd(4)");
                }
                FunCapture();
            }
        }
        /// <summary>
        /// Runs on a worker thread. After 300 ms it calls ExportImgPdfFun synchronously on the UI
        /// thread with isOver true, so the export closes the modal wait dialog. The UI thread is
        /// blocked in bt_export_Click until that dialog's loop starts pumping, so the call runs
        /// after iWaitDialogEx is set.
        /// </summary>
        private void ExportImgPdfRunPro()
        {
            System.Threading.Thread.Sleep(300);
            this.Dispatcher.Invoke(new PdfProDelegate(ExportImgPdfFun), "", true);
        }
        /// <summary>
        /// Exports the page list for the document (1) or book (2) module. For any other module the
        /// path stays empty, File.Exists is false and nothing is added. On success the file joins
        /// PreviewImgList, and PhotoList plus its order counter are reset.
        /// </summary>
        private void ExportImgPdfFun(string path, bool isOver)
        {
            string exportPath = "";
            if (CfgHandle.iModuleType == 1)
            {
                exportPath = DocumentMod.ExportFile();
            }
            else if (CfgHandle.iModuleType == 2)
            {
                exportPath = BooktMod.ExportFile();
            }
            try
            {
                if (System.IO.File.Exists(exportPath) == true)
                {
                    PreviewItem aRow = new PreviewItem();
                    aRow.SourceImage = CfgHandle.CreateImageSourceThumbnia(exportPath, 100.0, 75.0, 0);
                    // The name after the last backslash; with no backslash LastIndexOf gives −1
                    // and the whole path is used.
                    int index1 = exportPath.LastIndexOf("\\");
                    string filename = exportPath.Substring(index1 + 1, exportPath.Length - index1 - 1);
                    aRow.FileName = filename;
                    aRow.FilePath = exportPath;
                    PreviewImgList.Items.Add(aRow);
                    PreviewImgList.ScrollIntoView(PreviewImgList.Items[PreviewImgList.Items.Count - 1]);
                    PhotoList.Items.Clear();
                    CfgHandle.photoOrder = 0;
                }
            }
            catch (Exception)
            {
                // On an exception the dialog is closed here. With isOver true StopWaitDialog then
                // runs again, which is harmless.
                StopWaitDialog();
            }
            if (isOver == true)
            {
                StopWaitDialog();
            }            
        }

        /// <summary>
        /// Exports only if at least one PhotoList entry still exists on disk; otherwise message 11
        /// is shown.
        /// </summary>
        private void bt_export_Click(object sender, RoutedEventArgs e)
        {
            bool existImageFile = false;
            if (PhotoList.Items.Count > 0)
            {
                for (int i = 0; i < PhotoList.Items.Count; i++ )
                {
                    PreviewItem aRow = (PreviewItem)PhotoList.Items[i];
                    if (System.IO.File.Exists(aRow.FilePath) == true)
                    {
                        existImageFile = true;
                        break;
                    }
                }
            }
            if (existImageFile == false)
            {
                MsgDialog dlg = new MsgDialog();
                dlg.TipsIndex = 11;
                dlg.ShowDialog();
                return;
            }
            if (CfgHandle.iModuleType == 1)
            {
                // Formats 5–8 export synchronously with no wait dialog, so isOver is false.
                if (CfgHandle.DocumentParmObj.Format >= 5 && CfgHandle.DocumentParmObj.Format <= 8)//JPG //PDF //BMP //PNG
                {
                    ExportImgPdfFun("", false);
                    return;
                }
            }
            if (CfgHandle.iModuleType == 2)//--------book------
            {
                if (CfgHandle.BookParmObj.Format >= 5 && CfgHandle.BookParmObj.Format <= 8)//JPG //PDF //BMP //PNG
                {
                    ExportImgPdfFun("", false);
                    return;
                }
            }

            // Other formats export on a worker thread while this thread blocks in the modal wait
            // dialog (tip type 4) until ExportImgPdfRunPro closes it.
            Thread ExportPdfThread = new Thread(new ThreadStart(ExportImgPdfRunPro));
            ExportPdfThread.Start();

            StartWaitDialog(4, true);
        }

        /// <summary>
        /// Pans the preview. Mouse down records the press point, and isMouseDown gates MouseMove.
        /// </summary>
        private void CameraPreview_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = true;
            StartPosition = e.GetPosition(CameraPreview);
        }
        private void CameraPreview_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = false;
        }
        private void CameraPreview_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && isMouseDown == true)
            {
                if (CameraHelp.MainCamObj.OpenStatus == false)
                {
                    return;
                }
                // StartPosition stays at the press point, so each move adds the whole offset since
                // the press, not since the previous move.
                EndPosition = e.GetPosition(CameraPreview);
                double Xvalue = EndPosition.X - StartPosition.X;
                double Yvalue = EndPosition.Y - StartPosition.Y;
                CameraHelp.pVideoShowObj.StartX = CameraHelp.pVideoShowObj.StartX + Xvalue;
                CameraHelp.pVideoShowObj.StartY = CameraHelp.pVideoShowObj.StartY + Yvalue;
                // A video narrower than the canvas is kept fully inside it, so StartX stays in [0,
                // canvas − width]. A wider one must keep covering the canvas. Example: canvas 800,
                // video 1200 gives StartX in [−400, 0].
                if (CameraHelp.pVideoShowObj.Width <= CamCanvas.ActualWidth)
                {
                    if (CameraHelp.pVideoShowObj.StartX <= 0)
                    { CameraHelp.pVideoShowObj.StartX = 0; }
                    if (CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width >= CamCanvas.ActualWidth)
                    {
                        CameraHelp.pVideoShowObj.StartX = CamCanvas.ActualWidth - CameraHelp.pVideoShowObj.Width;
                    }
                }
                else
                {
                    if (CameraHelp.pVideoShowObj.StartX >= 0)
                    {
                        CameraHelp.pVideoShowObj.StartX = 0;
                    }
                    if (CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width <= CamCanvas.ActualWidth)
                    {
                        CameraHelp.pVideoShowObj.StartX = CamCanvas.ActualWidth - CameraHelp.pVideoShowObj.Width;
                    }
                }

                if (CameraHelp.pVideoShowObj.Height <= CamCanvas.ActualHeight)
                {
                    if (CameraHelp.pVideoShowObj.StartY <= 0)
                    { CameraHelp.pVideoShowObj.StartY = 0; }
                    if (CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height >= CamCanvas.ActualHeight)
                    {
                        CameraHelp.pVideoShowObj.StartY = CamCanvas.ActualHeight - CameraHelp.pVideoShowObj.Height;
                    }
                }
                else
                {
                    if (CameraHelp.pVideoShowObj.StartY >= 0)
                    {
                        CameraHelp.pVideoShowObj.StartY = 0;
                    }
                    if (CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height <= CamCanvas.ActualHeight)
                    {
                        CameraHelp.pVideoShowObj.StartY = CamCanvas.ActualHeight - CameraHelp.pVideoShowObj.Height;
                    }
                }

                // Applies the clamped StartX/StartY to the displayed video.
                CameraHelp.Display_SetPosition(this);
            }
        }
        private void CameraPreview_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (CameraHelp.MainCamObj.OpenStatus == false)
            {
                return;
            }
            // Zoom changes by Delta/150 percentage points; a standard 120-unit notch adds 0.8.
            double value = (double)e.Delta / 150;
            CameraHelp.pVideoShowObj.ShowScale = CameraHelp.pVideoShowObj.ShowScale + value;
            // The scale is capped at 600 first and then raised to BestScale, so BestScale wins if
            // it exceeds 600.
            if (CameraHelp.pVideoShowObj.ShowScale > 600)
                CameraHelp.pVideoShowObj.ShowScale = 600;
            if (CameraHelp.pVideoShowObj.ShowScale < CameraHelp.pVideoShowObj.BestScale)
                CameraHelp.pVideoShowObj.ShowScale = CameraHelp.pVideoShowObj.BestScale;
            CameraHelp.Display_Zoom(this);
        }

        /// <summary>
        /// Shares isMouseDown and StartPosition with the camera preview handlers, measured relative
        /// to ImgPreview.
        /// </summary>
        private void ImgPreview_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = true;
            StartPosition = e.GetPosition(ImgPreview);
        }
        private void ImgPreview_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = false;
        }
    }
}
