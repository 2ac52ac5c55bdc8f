/*
 * Handles image files produced by the capture device and routes each one to the active work
 * module. Pro_StillShootCallback and Pro_MultiCutCallback receive a native path pointer and post
 * it to the UI thread. There StillShootPro and MultiCutPro pick a path by CfgHandle.iModuleType:
 * front/back card merging, card recognition, barcode result saving, seal stamping, OCR, or plain
 * listing followed by ImagesMerge. The steps share static state in CfgHandle (photoOrder,
 * iCardCount, FileNumber and the module parameter objects), the PhotoList and PreviewImgList
 * controls, and the CertMod card paths. Image merges are a two-step protocol: paths are first
 * queued with CameraHelp.AddMergeImagePath, and CameraHelp.MergeImages is then called from a
 * one-shot DispatcherTimer.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using JALDEFEN.Msgbox;
using JALDEFEN.ProcessDialog;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace JALDEFEN
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Adds a thumbnail entry for an existing file to PhotoList, unless an entry with the same
        /// FilePath is already there. The entry is only built when showflag is true; with false the
        /// call only clears memory and checks for the file. In the OCR module the order number is
        /// OcrHelp.ocrFileList.Count + 1, the item starts unselected, and it is also appended to
        /// ocrFileList. In every other module CfgHandle.photoOrder is incremented and used, and the
        /// item starts selected. Any exception, such as a list item that is not a PreviewItem, is
        /// swallowed.
        /// </summary>
        public void ShowAtPhotoListEx(string filepath, int sw, int sh, bool showflag)
        {
            try
            {
                // Runs before the existence check, so memory is released on every call, even for a
                // missing file or a duplicate.
                CameraHelp.ClearMemory();

                if (System.IO.File.Exists(filepath))
                {
                    // The duplicate check is an exact, case-sensitive string comparison of full
                    // paths, so the same file written with different letter case would be listed
                    // twice.
                    for (int i = 0; i < this.PhotoList.Items.Count; i++)
                    {
                        PreviewItem item = (PreviewItem)this.PhotoList.Items[i];
                        if (item.FilePath == filepath)
                        {
                            return;
                        }
                    }

                    if (showflag)
                    {

                        PreviewItem pitem = new PreviewItem();
                        pitem.SourceImage = CfgHandle.CreateImageSourceThumbnia(filepath, sw, sh, 0);
                        // The display name is the text after the last backslash. For example,
                        // "D:\scan\0001.jpg" gives index 7 and Substring(8, 16 - 7 - 1 = 8), which
                        // is "0001.jpg". A path with no backslash gives index -1, so the whole
                        // string is used.
                        int index = filepath.LastIndexOf("\\");
                        string fname = filepath.Substring(index + 1, filepath.Length - index - 1);
                        pitem.FileName = fname;
                        pitem.FilePath = filepath;

                        if (CfgHandle.iModuleType == (int)EM_WORK_MODULE.EM_MODULE_OCR)
                        {
                            // The count is read before the item is added to ocrFileList further
                            // down, so the first OCR item gets "1", the second "2", and so on.
                            pitem.Order = Convert.ToString(OcrHelp.ocrFileList.Count + 1);
                        }
                        else
                        {
                            // photoOrder only resets to 0 when ImagesMerge completes a merge, so
                            // numbering continues across captures until then.
                            CfgHandle.photoOrder++;
                            pitem.Order = Convert.ToString(CfgHandle.photoOrder);
                        }

                        pitem.IsSelect = true;
                        // OCR items start unselected even though every item was marked selected
                        // just above.
                        if (CfgHandle.iModuleType == (int)EM_WORK_MODULE.EM_MODULE_OCR)
                        {
                            pitem.IsSelect = false;
                        }


                        this.PhotoList.Items.Add(pitem);
                        // Scrolls to the last item, which is the one just appended.
                        this.PhotoList.ScrollIntoView(this.PhotoList.Items[this.PhotoList.Items.Count - 1]);

                        //如果是OCR识别文件
                        if (CfgHandle.iModuleType == (int)EM_WORK_MODULE.EM_MODULE_OCR)
                        {
                            // Keeps ocrFileList in step with the OCR entries in PhotoList. Its
                            // count drives the order number of the next OCR item.
                            OcrHelp.ocrFileList.Add(pitem);
                        }
                    }

                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Lists a file in PreviewImgList with a thumbnail and name, but no order number and no
        /// selection state. ImagesMerge uses it to show a merged result. The file must exist and
        /// must not already appear in either PreviewImgList or PhotoList. Exceptions are swallowed.
        /// </summary>
        public void ShowAtPreviewImgListList(string filepath, int sw, int sh, bool showflag)
        {
            try
            {
                if (System.IO.File.Exists(filepath))
                {
                    //防止重复添加
                    for (int i = 0; i < this.PreviewImgList.Items.Count; i++)
                    {
                        PreviewItem item = (PreviewItem)this.PreviewImgList.Items[i];
                        if (item.FilePath == filepath)
                        {
                            return;
                        }
                    }

                    // PhotoList is checked too, so a path that is still waiting to be merged never
                    // shows up in the preview list as well.
                    for (int i = 0; i < this.PhotoList.Items.Count; i++)
                    {
                        PreviewItem item = (PreviewItem)this.PhotoList.Items[i];
                        if (item.FilePath == filepath)
                        {
                            return;
                        }
                    }

                    // With showflag false, nothing is added even when every check passes.
                    if (showflag)
                    {
                        PreviewItem pitem = new PreviewItem();
                        pitem.SourceImage = CfgHandle.CreateImageSourceThumbnia(filepath, sw, sh, 0);
                        int index = filepath.LastIndexOf("\\");
                        string fname = filepath.Substring(index + 1, filepath.Length - index - 1);
                        pitem.FileName = fname;
                        pitem.FilePath = filepath;
                        this.PreviewImgList.Items.Add(pitem);
                        this.PreviewImgList.ScrollIntoView(this.PreviewImgList.Items[this.PreviewImgList.Items.Count - 1]);
                    }

                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Runs only in the document module. It merges the images in PhotoList once their count
        /// matches the page type exactly: 2 for vertical realignment, 3 for transverse arrangement,
        /// 4 for matrix arrangement. It is called after every capture, so with matrix arrangement
        /// the first three shots do nothing and the fourth triggers the merge. Any other count or
        /// page type leaves the list untouched.
        /// </summary>
        private void ImagesMerge()
        {
            try
            {
                if (CfgHandle.iModuleType != (int)EM_WORK_MODULE.EM_MODULE_DOCUMENT)
                {
                    return;
                }

                bool canmerge = false;
                if (CfgHandle.DocumentParmObj.PageType == (int)EM_DOCUMENT_PAGETYPE.EM_VERTICAL_REALIGNMENT && this.PhotoList.Items.Count == 2)
                {
                    canmerge = true;
                }
                if (CfgHandle.DocumentParmObj.PageType == (int)EM_DOCUMENT_PAGETYPE.EM_TRANSVERSE_ARRANGEMENT && this.PhotoList.Items.Count == 3)
                {
                    canmerge = true;
                }
                if (CfgHandle.DocumentParmObj.PageType == (int)EM_DOCUMENT_PAGETYPE.EM_MATRIX_ARRANGEMENT && this.PhotoList.Items.Count == 4)
                {
                    canmerge = true;
                }

                if (canmerge)
                {

                    //准备合图文件
                    for (int i = 0; i < this.PhotoList.Items.Count; i++)
                    {
                        PreviewItem item = (PreviewItem)this.PhotoList.Items[i];
                        byte[] b1 = Encoding.Default.GetBytes(item.FilePath);
                        CameraHelp.AddMergeImagePath(b1);
                    }


                    //生成新文件名

                    string combinePath = "";

                    // The suffix starts as .jpg. Only BMP and PNG change it, so any other document
                    // format is still written with a .jpg extension.
                    string suffixStr = ".jpg";
                    if (CfgHandle.DocumentParmObj.Format == (int)EM_IMAGE_FORMAT.EM_IMAGE_JPG)
                    {
                        suffixStr = ".jpg";
                    }
                    else if (CfgHandle.DocumentParmObj.Format == (int)EM_IMAGE_FORMAT.EM_IMAGE_BMP)
                    {
                        suffixStr = ".bmp";
                    }
                    else if (CfgHandle.DocumentParmObj.Format == (int)EM_IMAGE_FORMAT.EM_IMAGE_PNG)
                    {
                        suffixStr = ".png";
                    }
                    // A 17-digit stamp running from year to milliseconds. It is the file name in
                    // time mode and the fallback when the prefix is empty.
                    string ctime = DateTime.Now.ToString("yyyyMMddHHmmssfff");

                    //文件命名规则，0表示自定义前缀+递增序号，1表示按时间命名，2 代表自定义前缀
                    if (CfgHandle.DocumentParmObj.NameType == (int)EM_FILE_NAME.EM_AUTO_INCREASE)
                    {
                        // The name is the prefix text plus CfgHandle.FileNumber, formatted by
                        // SuffixSupplyZero with width 4. NumberToFront is called only after the
                        // number has been read, so the name uses the value from before that call.
                        string fileNumStr = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                        combinePath = CfgHandle.FolderPath + "\\" + this.DocumentMod.PrefixTextBox.Text + fileNumStr + suffixStr;
                        CfgHandle.NumberToFront(this);
                    }
                    else if (CfgHandle.DocumentParmObj.NameType == (int)EM_FILE_NAME.EM_TIMENAME)
                    {
                        combinePath = CfgHandle.FolderPath + "\\" + ctime + suffixStr;
                    }
                    else if (CfgHandle.DocumentParmObj.NameType == 2)
                    {
                        // Mode 2 with an empty prefix falls back to the time stamp. With a
                        // non-empty prefix, every merge in this mode gets the same file name.
                        if (this.DocumentMod.PrefixTextBox.Text == "")
                        {
                            combinePath = CfgHandle.FolderPath + "\\" + ctime + suffixStr;
                        }
                        else
                        {
                            combinePath = CfgHandle.FolderPath + "\\" + this.DocumentMod.PrefixTextBox.Text + suffixStr;
                        }
                    }

                    // The merge runs about 50 ms later on the UI thread. The Tick handler stops
                    // the timer first so it fires only once. The lambda captures combinePath, so
                    // the name is fixed when the timer is created.
                    DispatcherTimer timer = new DispatcherTimer();
                    timer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                    timer.Tick += (c, e) =>
                    {
                        timer.Stop();

                        byte[] path2 = Encoding.Default.GetBytes(combinePath);
                        // xydir is 1 when CfgHandle.mergeXYDir is set and 0 otherwise. It is
                        // passed to MergeImages together with the constant 10.
                        int xydir = 0;
                        if (CfgHandle.mergeXYDir)
                        {
                            xydir = 1;
                        }
                        int code = CameraHelp.MergeImages(path2, xydir, 10);
                        // A nonzero result leaves PhotoList and photoOrder as they were, so the
                        // source images stay listed.
                        if (code != 0)
                        {
                            return;
                        }
                        // On success the merged file moves to the preview list. PhotoList is then
                        // emptied and photoOrder is set back to 0, so the next capture is numbered
                        // 1 again.
                        ShowAtPreviewImgListList(combinePath, 120, 90, true);

                        //清空PhotoList
                        this.PhotoList.Items.Clear();
                        CfgHandle.photoOrder = 0;
                    };
                    timer.Start();

                }

            }
            catch (Exception)
            {

            }
        }

        //证件合并处理
        private void CardFrontBackCombine(string filepath)
        {
            // CfgHandle.iCardCount alternates between 1 and 2 across captures. The first capture
            // stores the front path in CertMod.aCardPath, shows it in CardImgA, clears CardImgB
            // and changes the shoot button caption to the BTtxt_TakeBack resource. The second
            // capture stores the back path, shows it in CardImgB, switches the caption back to
            // BTtxt_TakeFront and starts the merge.
            CfgHandle.iCardCount++;
            if (CfgHandle.iCardCount == 1)
            {
                this.CertMod.aCardPath = filepath;
                this.CardImgA.Source = CfgHandle.CreateImageSourceThumbnia(filepath, 120, 90, 0);
                this.CardImgB.Source = null;
                bt_shoot.SetResourceReference(ContentControl.ContentProperty, "BTtxt_TakeBack");

            }
            if (CfgHandle.iCardCount == 2)
            {
                this.CertMod.bCardPath = filepath;
                this.CardImgB.Source = CfgHandle.CreateImageSourceThumbnia(filepath, 120, 90, 0);
                bt_shoot.SetResourceReference(ContentControl.ContentProperty, "BTtxt_TakeFront");
            }
            if (CfgHandle.iCardCount == 2)
            {
                // The counter is reset before merging, so the next capture is treated as a new
                // front image whatever the merge result.
                CfgHandle.iCardCount = 0;

                byte[] path = Encoding.Default.GetBytes(this.CertMod.aCardPath);
                byte[] path2 = Encoding.Default.GetBytes(this.CertMod.bCardPath);
                // The front is queued first and the back second, which sets their order in the
                // merged image.
                CameraHelp.AddMergeImagePath(path);
                CameraHelp.AddMergeImagePath(path2);
                string combinePath = "";

                string suffixStr = ".jpg";
                // JPG and Format 2 both give .jpg, Format 1 gives .png, and any other value keeps
                // the .jpg default.
                if (CfgHandle.CertParmObj.Format == (int)EM_IMAGE_FORMAT.EM_IMAGE_JPG || CfgHandle.CertParmObj.Format == 2)
                {
                    suffixStr = ".jpg";
                }
                else if (CfgHandle.CertParmObj.Format == 1)
                {
                    suffixStr = ".png";
                }
                string ftime = DateTime.Now.ToString("yyyyMMddHHmmssfff");


                //  0 指定前缀 + 自动递增序号命名    1 自动以时间命名 2 使用识别姓名/证件号命名  3 自定义前缀
                if (CfgHandle.CertParmObj.NameType == (int)EM_FILE_NAME.EM_AUTO_INCREASE)
                {
                    string fileNumStr = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                    combinePath = CfgHandle.FolderPath + "\\" + CertMod.PrefixTextBox.Text + fileNumStr + suffixStr;
                    CfgHandle.NumberToFront(this);
                }
                else if (CfgHandle.CertParmObj.NameType == (int)EM_FILE_NAME.EM_TIMENAME || CfgHandle.CertParmObj.NameType == (int)EM_FILE_NAME.EM_NAMECARD)
                {
                    combinePath = CfgHandle.FolderPath + "\\" + ftime + suffixStr;
                }
                else if (CfgHandle.CertParmObj.NameType == (int)EM_FILE_NAME.EM_PREFIX)
                {
                    // With the prefix mode, an empty prefix falls back to the time stamp. A
                    // non-empty prefix is used alone, so repeated merges reuse one name.
                    if (CertMod.PrefixTextBox.Text == "")
                    {
                        combinePath = CfgHandle.FolderPath + "\\" + ftime + suffixStr;
                    }
                    else
                    {
                        combinePath = CfgHandle.FolderPath + "\\" + CertMod.PrefixTextBox.Text + suffixStr;
                    }
                }

                // The merge and everything after it run on the UI thread about 500 ms later, and
                // only once, because the handler stops the timer first. MergeImages gets direction
                // 0 and the constant 20.
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
                timer.Tick += (c, e) =>
                {
                    timer.Stop();

                    byte[] path3 = Encoding.Default.GetBytes(combinePath);
                    int code = CameraHelp.MergeImages(path3, 0, 20);
                    if (code != 0)
                    {
                        // On failure both card paths and thumbnails are cleared, but the two
                        // source files are not deleted.
                        CertMod.aCardPath = "";
                        CertMod.bCardPath = "";
                        CardImgA.Source = null;
                        CardImgB.Source = null;
                        return;
                    }

                    //处理证件识别和命名规则
                    string usename = "";
                    // usename1 is filled by reference from RecogCardEx2. It is later checked with
                    // File.Exists and listed, so it is treated as a file path. RecogCardEx2 is
                    // called only when IsExistIdCardModule returns 0 and CfgHandle.pLangusge is 0.
                    string usename1 = "";
                    int code2 = CameraHelp.IsExistIdCardModule();
                    if (code2 == 0 && CfgHandle.pLangusge == 0)
                    {
                        usename = IdCardHelp.RecogCardEx2(this, true, ref usename1);
                    }

                    //是否识别证件开启
                    if (CfgHandle.CertParmObj.Format == 2 || CfgHandle.CertParmObj.NameType == (int)EM_FILE_NAME.EM_NAMECARD)
                    {
                        //没有证件模块且开启证件识别功能，进行识别正面
                        if (code2 != 0 || CfgHandle.pLangusge != 0)
                        {
                            usename = IdCardHelp.RecogCard(this, CertMod.aCardPath, false);
                            if (usename == "")
                            {
                                usename = IdCardHelp.RecogCard(this, CertMod.bCardPath, false);
                            }
                        }

                        if (usename != "")
                        {
                            // Only name-card mode renames the merged file. An empty result from
                            // NewRenamePath keeps the current path.
                            if (CfgHandle.CertParmObj.NameType == (int)EM_FILE_NAME.EM_NAMECARD)
                            {
                                string step2str = CfgHandle.NewRenamePath(this, combinePath, usename);
                                if (step2str != "")
                                {
                                    combinePath = step2str;
                                }
                            }

                        }
                        else
                        {
                            // When no name was recognized, a modal message dialog with tip index 4
                            // is shown. Processing then continues with the unrenamed file.
                            new MsgDialog() { TipsIndex = 4 }.ShowDialog();
                        }

                    }

                    //删除源文件
                    if (System.IO.File.Exists(CertMod.aCardPath))
                    {
                        // The sources are deleted only after recognition, because RecogCard reads
                        // them through aCardPath and bCardPath.
                        System.IO.File.Delete(CertMod.aCardPath);
                    }
                    if (System.IO.File.Exists(CertMod.bCardPath))
                    {
                        System.IO.File.Delete(CertMod.bCardPath);
                    }

                    CertMod.aCardPath = "";
                    CertMod.bCardPath = "";

                    ShowAtList(combinePath, 120, 90, true);


                    // With the card module present, the path returned by RecogCardEx2 is renamed
                    // and listed. When that path is empty, for example because pLangusge was not 0
                    // and RecogCardEx2 never ran, File.Exists is false and nothing more is listed.
                    if (code2 == 0)
                    {

                        //如果是证件模块下
                        string cinfo = usename1;

                        //处理Excel识别结果更名
                        try
                        {
                            // Renaming happens only for the table push, Word and Excel output
                            // models. The name is a time stamp by default, the prefix plus the
                            // padded number in auto-increase mode, the recognized name in
                            // name-card mode, or the prefix when prefix mode has a non-empty
                            // prefix.
                            if (CfgHandle.CertParmObj.ExcelModel == (int)EM_IMG_MODEL.EM_IMAGE_TABLE_PUSH ||
                                CfgHandle.CertParmObj.ExcelModel == (int)EM_IMG_MODEL.EM_IMAGE_WORD ||
                                CfgHandle.CertParmObj.ExcelModel == (int)EM_IMG_MODEL.EM_IMAGE_EXCEL)
                            {
                               
                                string xname = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                                if (CfgHandle.CertParmObj.NameType == (int)EM_FILE_NAME.EM_AUTO_INCREASE)
                                {
                                    string fileNumStr = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                                    xname = CertMod.PrefixTextBox.Text + fileNumStr;
                                    CfgHandle.NumberToFront(this);
                                }
                                else if (CfgHandle.CertParmObj.NameType == (int)EM_FILE_NAME.EM_NAMECARD)
                                {
                                    xname = usename;
                                }
                                else if (CfgHandle.CertParmObj.NameType == (int)EM_FILE_NAME.EM_PREFIX &&
                                        CertMod.PrefixTextBox.Text != "")
                                {
                                    xname = CertMod.PrefixTextBox.Text;
                                }
                                // NewRenamePath returns an empty string when it gives no new path,
                                // and in that case the original path is kept.
                                string xstep = CfgHandle.NewRenamePath(this, cinfo, xname);
                                if (xstep != "")
                                {
                                    cinfo = xstep;
                                }
                            }
                        }
                        catch (Exception)
                        {

                        }

                        //刷新文件列表
                        if (System.IO.File.Exists(cinfo))
                        {
                            ShowAtList(cinfo, 120, 90, true);
                            // After a recognition output file is listed, its position in the list
                            // is updated through CfgHandle.UpdateExcelTxtFilePosition.
                            CfgHandle.UpdateExcelTxtFilePosition(this, cinfo);
                        }

                    }
                    else
                    {

                        // Without the card module, Format 2 with a recognized name lists the
                        // shared IdCard.csv from the output folder, if that file exists.
                        if (CfgHandle.CertParmObj.Format == 2)
                        {
                            if (usename != "")
                            {
                                //如果是证件模块下
                                string cfrontfile = CfgHandle.FolderPath + "\\" + "IdCard.csv";
                                if (System.IO.File.Exists(cfrontfile))
                                {
                                    ShowAtList(cfrontfile, 120, 90, true);
                                    CfgHandle.UpdateExcelTxtFilePosition(this, cfrontfile);
                                }
                            }
                        }

                    }

                };
                timer.Start();
            }

        }

        //读卡与识别功能，如果读卡模块打开就做读卡解析后合并，如果读卡关闭有识别通卡选项，就做识别处理
        private void ReadCardOrRecogCard(string filepath)
        {

            // The single-image counterpart of the card merge, used by the certificate module when
            // front/back merging is off. It recognizes the card, renames the file if required,
            // lists it, and then handles the recognition output the same way as the merge path.
            // With the card module present, RecogCardEx2 supplies both the name and, through
            // ubnumber, a path to a result file.
            string usename = "";
            string ubnumber = "";
            int code2 = CameraHelp.IsExistIdCardModule();
            if (code2 == 0 && CfgHandle.pLangusge == 0)
            {
                usename = IdCardHelp.RecogCardEx2(this, true, ref ubnumber);
            }

            if (CfgHandle.CertParmObj.Format == 2 || CfgHandle.CertParmObj.NameType == (int)EM_FILE_NAME.EM_NAMECARD)
            {

                //没有证件模块且开启证件识别功能，进行识别
                if (code2 != 0 || CfgHandle.pLangusge != 0)
                {
                    // Without the module, or when the language is not 0, RecogCard is used on this
                    // image with its third argument set to true.
                    usename = IdCardHelp.RecogCard(this, filepath, true);
                }

                // When recognition is required and yields no name, the captured file is deleted
                // and nothing is listed, so the capture is discarded.
                if (usename == "")
                {
                    //删除源文件
                    if (System.IO.File.Exists(filepath))
                    {
                        System.IO.File.Delete(filepath);
                    }
                    return;
                }

                if (CfgHandle.CertParmObj.NameType == (int)EM_FILE_NAME.EM_NAMECARD)
                {
                    // Only name-card mode renames the image to the recognized name. An empty
                    // return from NewRenamePath keeps the original path.
                    string step2str = CfgHandle.NewRenamePath(this, filepath, usename);
                    if (step2str != "")
                    {
                        filepath = step2str;
                    }
                }
            }

            ShowAtList(filepath, 120, 90, true);

            // With the card module present, ubnumber holds a path to a result file. It is renamed
            // for the table push, Word and Excel output models and then listed when it exists.
            if (code2 == 0)
            {
                //如果是证件模块下
                string cinfo = ubnumber;

                //处理Excel识别结果更名
                try
                {
                    if (CfgHandle.CertParmObj.ExcelModel == (int)EM_IMG_MODEL.EM_IMAGE_TABLE_PUSH ||
                        CfgHandle.CertParmObj.ExcelModel == (int)EM_IMG_MODEL.EM_IMAGE_WORD ||
                        CfgHandle.CertParmObj.ExcelModel == (int)EM_IMG_MODEL.EM_IMAGE_EXCEL)
                    {
 
                        // Unlike the merge path, this rename has no prefix-only branch. In prefix
                        // mode the result file therefore keeps the time-stamp name.
                        string xname = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                        if (CfgHandle.CertParmObj.NameType == (int)EM_FILE_NAME.EM_AUTO_INCREASE)
                        {
                            string fileNumStr = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                            xname = CertMod.PrefixTextBox.Text + fileNumStr;
                            CfgHandle.NumberToFront(this);
                        }
                        else if (CfgHandle.CertParmObj.NameType == (int)EM_FILE_NAME.EM_NAMECARD)
                        {
                            xname = usename;
                        }
                      
                        string xstep = CfgHandle.NewRenamePath(this, cinfo, xname);
                        if (xstep != "")
                        {
                            cinfo = xstep;
                        }
                    }
                }
                catch (Exception)
                {

                }

                //刷新文件列表
                if (System.IO.File.Exists(cinfo))
                {
                    ShowAtList(cinfo, 120, 90, true);
                    CfgHandle.UpdateExcelTxtFilePosition(this, cinfo);
                }

            }
            else
            {
                // Without the module, Format 2 lists the shared IdCard.csv. Unlike the merge path,
                // this does not depend on a name having been recognized.
                if (CfgHandle.CertParmObj.Format == 2)
                {
                    //如果是证件模块下
                    string cfrontfile = CfgHandle.FolderPath + "\\" + "IdCard.csv";
                    if (System.IO.File.Exists(cfrontfile))
                    {
                        ShowAtList(cfrontfile, 120, 90, true);
                        CfgHandle.UpdateExcelTxtFilePosition(this, cfrontfile);
                    }
                }
            }

        }


    


        //条码和二维码识别结果保存
        private void BarQrCoderRecogPro(string filepath)
        {
            // The decoded content is read for the device selected in DevNameCbBox. The native
            // pointer is read as an ANSI C string.
            int index = DevNameCbBox.SelectedIndex;

            IntPtr infoData = CameraHelp.GetBarQrCodeContent(index);
            string imageInfo = Marshal.PtrToStringAnsi(infoData);

            if (imageInfo != "")
            {
                //处理是否去重复逻辑
                if (CfgHandle.BarQrCodeType == 1 && CfgHandle.BarQrParmObj.NameType == (int)EM_FILE_NAME.EM_AUTO_INCREASE)
                {
                    string s1 = BarQrMod.CheckIsSaveContent(imageInfo);

                    string s2 = CfgHandle.NewRenamePath(this, filepath, s1);
                    if (s2 != "")
                    {
                        filepath = s2;
                    }

                }

                if (CfgHandle.BarQrCodeType == 2 && CfgHandle.BarQrParmObj.NameType == (int)EM_FILE_NAME.EM_AUTO_INCREASE)
                {
                    string s1 = CfgHandle.ReplaceSpecialCode(imageInfo);
                    s1 = BarQrMod.CheckIsSaveContent(s1);

                    string s2 = CfgHandle.NewRenamePath(this, filepath, s1);
                    if (s2 != "")
                    {
                        filepath = s2;
                    }
                }
            }

            //文件列表显示
            ShowAtList(filepath, 120, 90, true);


            //保存识别结果到文件
            if (imageInfo != "")
            {
                if (CfgHandle.BarQrParmObj.Format == 4)
                {
                    // Format 4 appends to BarCode.txt in the output folder. OpenOrCreate does not
                    // truncate the file, and the stream is moved to its end, so earlier lines stay
                    // in place.
                    string fileName = CfgHandle.FolderPath + "\\" + "BarCode.txt";
                    using (FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        using (StreamWriter sw = new StreamWriter(fs))
                        {
                            // 移动流的末尾  
                            sw.BaseStream.Seek(0, SeekOrigin.End);
                            // 追加数据并换行  
                            sw.WriteLine("{0}", imageInfo, DateTime.Now);
                            sw.Flush();
                        }
                    }

                    ShowAtList(fileName, 120, 90, true);
                    CfgHandle.UpdateExcelTxtFilePosition(this, fileName);
                }

                if (CfgHandle.BarQrParmObj.Format == 3)
                {
                    // Format 3 hands BarCode.csv a single row with one cell through
                    // CSVHelper.WriteCSV. The cell holds the content with an apostrophe in front.
                    string fileName = CfgHandle.FolderPath + "\\" + "BarCode.csv";
                    List<string[]> datalist = new List<string[]>();
                    string[] datarec = new string[1];
                    datarec[0] = "'" + imageInfo;
                    datalist.Add(datarec);
                    CSVHelper.WriteCSV(fileName, datalist);

                    ShowAtList(fileName, 120, 90, true);
                    CfgHandle.UpdateExcelTxtFilePosition(this, fileName);
                }
            }

            //自动提示下一页
            if (CfgHandle.iAutoWiseFlag)
            {
                // The change-page tip is shown unless the module is enforcement with a mode other
                // than auto cut. The same condition guards the wait dialog in StillShootPro.
                if (CfgHandle.iModuleType != (int)EM_WORK_MODULE.EM_MODULE_ENFORCEMENT || CfgHandle.BookParmObj.ZpMode == (int)EM_ZHANGPING_MODE.EM_AUTO_CUT)
                {
                    ChangePageTips.SetResourceReference(TextBlock.TextProperty, "Tips_ChangePage");
                }

            }

            // Runs only when nothing above threw. StillShootPro returns right after this method
            // without clearing memory itself.
            CameraHelp.ClearMemory();


        }

        /// <summary>
        /// Native multi-cut callback. It posts MultiCutPro to the UI thread and returns 0 at once,
        /// so the native caller never waits on UI work. The pointer is only read when MultiCutPro
        /// runs, so the memory it points to must still hold the path then.
        /// </summary>
        public int Pro_MultiCutCallback(IntPtr path)
        {
            this.Dispatcher.BeginInvoke(new MultiCutProDelegate(MultiCutPro), path);
            return 0;
        }

        public void MultiCutPro(IntPtr path)
        {
            // Marks the still capture as finished and closes the wait dialog before any file
            // handling starts.
            iStillPhotoStatus = true;

            StopWaitDialog();

            string str = Marshal.PtrToStringAnsi(path);

            // Single-file mode with JPG-to-PDF or no-cut-all-file format skips every rename and
            // conversion step, and the native output path is listed as it is.
            if (CfgHandle.DocumentParmObj.Format != (int)EM_IMAGE_FORMAT.EM_JPG_TO_PDF || CfgHandle.DocumentParmObj.PageType != (int)EM_DOCUMENT_PAGETYPE.EM_SINGLE_FILE_MODE)
            {


                if (CfgHandle.DocumentParmObj.Format != (int)EM_IMAGE_FORMAT.EM_NOCUT_ALLFILE || CfgHandle.DocumentParmObj.PageType != (int)EM_DOCUMENT_PAGETYPE.EM_SINGLE_FILE_MODE)
                {

                    // The base name is the time stamp. In auto-increase mode it becomes the prefix
                    // plus the padded FileNumber, and NumberToFront is called after the number has
                    // been read.
                    string ctime = DateTime.Now.ToString("yyyyMMddHHmmssfff");

                    //文件命名规则，0表示自定义前缀+递增序号，1表示按时间命名，2 代表自定义前缀
                    if (CfgHandle.DocumentParmObj.NameType == (int)EM_FILE_NAME.EM_AUTO_INCREASE)
                    {
                        ctime = DocumentMod.PrefixTextBox.Text + CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                        CfgHandle.NumberToFront(this);
                    }

                    // JPG-to-PDF in not-page mode converts the image with PdfHelp.JpgToPdf, output
                    // path first and source second. On failure NumberToBack is called after the
                    // earlier NumberToFront, a tip 2 dialog is shown, and nothing is listed or
                    // merged.
                    if (CfgHandle.DocumentParmObj.Format == (int)EM_IMAGE_FORMAT.EM_JPG_TO_PDF && CfgHandle.DocumentParmObj.PageType == (int)EM_DOCUMENT_PAGETYPE.EM_NOTPAGE_MODE)
                    {
                        string stmp = CfgHandle.FolderPath + "\\" + ctime + ".pdf";
                        byte[] b1 = Encoding.Default.GetBytes(stmp);
                        byte[] b2 = Encoding.Default.GetBytes(str);

                        int result = PdfHelp.JpgToPdf(b1, b2);
                        if (result != 0)
                        {
                            CfgHandle.NumberToBack(this);
                            new MsgDialog() { TipsIndex = 2 }.ShowDialog();
                            return;
                        }
                        str = stmp;
                    }
                    else
                    {
                        //处理OCR
                        try
                        {

                            //每页单独生成一份文档并识别
                            string suffixStr = "";
                            string step1Path = "";
                            // The text, Word, Excel and image-PDF formats run OCR on the cut
                            // image. The extension is picked to match the format: .txt, .doc,
                            // .xls, or .pdf for the two PDF cases.
                            if (CfgHandle.DocumentParmObj.Format == (int)EM_IMAGE_FORMAT.EM_TXT_FRONT
                                || CfgHandle.DocumentParmObj.Format == (int)EM_IMAGE_FORMAT.EM_WORD_FRONT
                                || CfgHandle.DocumentParmObj.Format == (int)EM_IMAGE_FORMAT.EM_EXCEL_FRONT
                                || CfgHandle.DocumentParmObj.Format == (int)EM_IMAGE_FORMAT.EM_IMAGE_PDF)
                            {
                                suffixStr = ".pdf";
                                if (CfgHandle.DocumentParmObj.Format == (int)EM_IMAGE_FORMAT.EM_TXT_FRONT)
                                {
                                    suffixStr = ".txt";
                                }
                                if (CfgHandle.DocumentParmObj.Format == (int)EM_IMAGE_FORMAT.EM_WORD_FRONT)
                                {
                                    suffixStr = ".doc";
                                }
                                if (CfgHandle.DocumentParmObj.Format == (int)EM_IMAGE_FORMAT.EM_EXCEL_FRONT)
                                {
                                    suffixStr = ".xls";
                                }
                                if (CfgHandle.DocumentParmObj.Format == (int)EM_IMAGE_FORMAT.EM_IMAGE_PDF)
                                {
                                    suffixStr = ".pdf";
                                }

                                step1Path = CfgHandle.FolderPath + "\\" + ctime + suffixStr;

                                //设置识别模式语言包
                                string languages = CfgHandle.GetModule_OcrLanguage(this);

                                // Without a language setting for the module, a tip 9 dialog is
                                // shown and the method returns before anything is listed.
                                if (languages == "")
                                {
                                    new MsgDialog() { TipsIndex = 9 }.ShowDialog();
                                    return;
                                }

                                List<string> filelists = new List<string>();
                                filelists.Add(str);

                                for (int i = 0; i < filelists.Count; i++)
                                {
                                    CfgHandle.WriteMessage(filelists[i]);
                                    byte[] tmpbuf = Encoding.Default.GetBytes(filelists[i]);
                                    // Each file is queued with OcrAddImageFile before
                                    // OcrRecogMultiFile starts recognition into step1Path.
                                    CameraHelp.OcrAddImageFile(tmpbuf);
                                }


                                byte[] outBuf = Encoding.Default.GetBytes(step1Path);
                                byte[] languagesBuf = Encoding.Default.GetBytes(languages);
                                CameraHelp.OcrRecogMultiFile(languagesBuf, outBuf);


                                iProcessDialogex = new ProcessDlg();
                                CfgHandle.WriteMessage("open processdlg");
                                // The flag is set before the modal progress dialog opens.
                                // ShowDialog blocks until that dialog is closed, so deleting the
                                // source images and listing step1Path only happen after the dialog
                                // ends.
                                OcrModule.iProDiaFlag = true;
                                iProcessDialogex.Owner = this;
                                iProcessDialogex.ShowDialog();                    //ShowDialog()函数是模态对话框，image process窗口显示在最前面。关闭窗口之前，后面的代码不会执行
                                CfgHandle.WriteMessage("kill processdlg");

                                for (int i = 0; i < filelists.Count; i++)
                                {
                                    File.Delete(filelists[i]);
                                }


                                ShowAtList(step1Path, 120, 90, true);

                            }
                            else
                            {
                                // Other formats keep the last four characters of the source name
                                // as the extension and move the file into the output folder under
                                // the new base name. For example, a source ending in ".jpg" with
                                // stamp S becomes FolderPath\S.jpg.
                                suffixStr = str.Substring(str.Length - 4, 4);
                                step1Path = CfgHandle.FolderPath + "\\" + ctime + suffixStr;
                                FileInfo fi = new FileInfo(str);
                                fi.MoveTo(step1Path);
                            }
                            // Any exception in OCR or in the move is swallowed, and the method
                            // goes on to list str, which may then still be the original path.
                            str = step1Path;
                        }
                        catch (Exception)
                        {
                        }

                    }

                }
            }

            ShowAtList(str, 120, 90, true);
            // ImagesMerge returns at once outside the document module. In that module it merges
            // once PhotoList reaches the count the page type needs.
            ImagesMerge();

            //加图章打开
            if (isInsertImage)
            {
                // When stamping is on, UpdateItemOrderText runs about 30 ms later on the UI
                // thread, once, after the list has been updated above.
                DispatcherTimer timer3 = new DispatcherTimer();
                timer3.Interval = new TimeSpan(0, 0, 0, 0, 30);
                timer3.Tick += (c, e) =>
                {
                    timer3.Stop();
                    UpdateItemOrderText();
                };
                timer3.Start();
            }
        }

        /// <summary>
        /// Native still-shoot callback. It posts StillShootPro with the pointer and format to the
        /// UI thread and returns 0 immediately. The path is read from the pointer only when
        /// StillShootPro runs.
        /// </summary>
        public int Pro_StillShootCallback(IntPtr path, int format)
        {
            this.Dispatcher.BeginInvoke(new StillShootProDelegate(StillShootPro), path, format);
            return 0;
        }

        public void StillShootPro(IntPtr path, int format)
        {
            iStillPhotoStatus = true;
            // In the enforcement module, the wait dialog stays open unless the mode is auto cut.
            if (CfgHandle.iModuleType != (int)EM_WORK_MODULE.EM_MODULE_ENFORCEMENT || CfgHandle.BookParmObj.ZpMode == (int)EM_ZHANGPING_MODE.EM_AUTO_CUT)
            {
                StopWaitDialog();
            }

            string str = Marshal.PtrToStringAnsi(path);

            //融合证件识别
            if (CfgHandle.iModuleType == (int)EM_WORK_MODULE.EM_MODULE_CERTIFICATE && CfgHandle.iCardCombine)
            {
                try
                {
                    CardFrontBackCombine(str);
                }
                catch (Exception)
                {
                }
                CameraHelp.ClearMemory();
                return;
            }

            //条码和二维码识别结果保存
            if (CfgHandle.iModuleType == (int)EM_WORK_MODULE.EM_MODULE_BARQR)
            {
                try
                {
                    BarQrCoderRecogPro(str);
                }
                catch (Exception)
                {
                }
                return;
            }


            //查看印模模块
            if (CfgHandle.iModuleType == (int)EM_WORK_MODULE.EM_MODULE_CONTRACT_SEAL)
            {
                // The seal module ignores the captured path and calls CameraAddSeal with an empty
                // string.
                this.CameraAddSeal("");
                return;
            }

          

            try
            {


                // Single-page OCR recognizes the capture into the module's current output path,
                // deletes the captured image, and carries on with the output path. Multi-page mode
                // skips this block and keeps the image path.
                if (CfgHandle.IsNeedOCR(this))
                {
                    if (!CfgHandle.IsMultiPageMode(this))
                    {
                        CameraHelp.ClearMemory();
                        List<string> fileList = new List<string>();
                        fileList.Add(str);
                        if (fileList.Count > 0)
                        {


                            //设置识别模式语言包
                            string languages = CfgHandle.GetModule_OcrLanguage(this);

                            // A missing language setting closes the wait dialog, shows tip 9 and
                            // returns, so the image is neither listed nor deleted.
                            if (languages == "")
                            {
                                StopWaitDialog();
                                new MsgDialog() { TipsIndex = 9 }.ShowDialog();
                                return;
                            }


                            string outPath = CfgHandle.GetModuleCurrentFilePath(this);

                            List<string> filelists = new List<string>();
                            filelists.Add(str);

                            byte[] tmpbuf = Encoding.Default.GetBytes(str);
                            byte[] outBuf = Encoding.Default.GetBytes(outPath);
                            byte[] languagesBuf = Encoding.Default.GetBytes(languages);

                            CameraHelp.OcrAddImageFile(tmpbuf);
                            CameraHelp.OcrRecogMultiFile(languagesBuf, outBuf);


                            OcrModule.iProDiaFlag = true;
                            iProcessDialogex = new ProcessDlg();
                            iProcessDialogex.Owner = this;
                            // ShowDialog is modal, so the intermediate file is deleted and str is
                            // replaced only after the progress dialog closes.
                            iProcessDialogex.ShowDialog();                    //ShowDialog()函数是模态对话框，image process窗口显示在最前面。关闭窗口之前，后面的代码不会执行

                            //删除中间文件
                            File.Delete(str);

                            str = outPath;

                        }
                    }
                }



                if (CfgHandle.iModuleType != (int)EM_WORK_MODULE.EM_MODULE_ENFORCEMENT || CfgHandle.BookParmObj.ZpMode == (int)EM_ZHANGPING_MODE.EM_AUTO_CUT)
                {
                    StopWaitDialog();
                }

                //提交模式的处理结果
                if (CfgHandle.iModuleType == (int)EM_WORK_MODULE.EM_MODULE_ENFORCEMENT)
                {
                    if (CfgHandle.BookParmObj.ZpMode == (int)EM_ZHANGPING_MODE.EM_AUTO_CUT)
                    {
                        ShowAtList(str, 120, 90, true);
                    }
                    else
                    {
                        ShowAtList(str, 120, 90, false);
                    }
                }
                else if (CfgHandle.iModuleType == (int)EM_WORK_MODULE.EM_MODULE_CERTIFICATE)
                {
                    //点击证卡通用后做的提交
                    ReadCardOrRecogCard(str);
                }
                else
                {
                    //文档通用模块展示
                    ShowAtList(str, 120, 90, true);
                    ImagesMerge();
                }

                //自动提示下一页
                if (CfgHandle.iAutoWiseFlag)
                {
                    // The change-page tip and the stamp refresh both use the same
                    // enforcement/auto-cut condition as the wait dialog.
                    if (CfgHandle.iModuleType != (int)EM_WORK_MODULE.EM_MODULE_ENFORCEMENT || CfgHandle.BookParmObj.ZpMode == (int)EM_ZHANGPING_MODE.EM_AUTO_CUT)
                    {
                        ChangePageTips.SetResourceReference(TextBlock.TextProperty, "Tips_ChangePage");
                    }
                }
                //每次提交需要插入印章
                if (CfgHandle.iModuleType != (int)EM_WORK_MODULE.EM_MODULE_ENFORCEMENT || CfgHandle.BookParmObj.ZpMode == (int)EM_ZHANGPING_MODE.EM_AUTO_CUT)
                {
                    if (isInsertImage)
                    {
                        DispatcherTimer timer3 = new DispatcherTimer();
                        timer3.Interval = new TimeSpan(0, 0, 0, 0, 30);
                        timer3.Tick += (c, e) =>
                        {
                            timer3.Stop();
                            UpdateItemOrderText();
                        };
                        timer3.Start();
                    }
                }

                // Log markers before and after memory clearing.
                CfgHandle.WriteMessage("SendHidCmd(16)");
                CameraHelp.ClearMemory();
                CfgHandle.WriteMessage("SendHidCmd(17)");

                //加入张平处理
                if (CfgHandle.IsZhangPing() == (int)EM_MODULE_STATE.MODULE_OPEN && File.Exists(MainWindow.zpFilePath)
                    && CfgHandle.BookParmObj.ZpMode != (int)EM_ZHANGPING_MODE.EM_AUTO_CUT)
                {
                    CfgHandle.WriteMessage("SendHidCmd(18)");
                    NewZhangPing.SrartZhangPing(zpFilePath, ZPleftPath, ZPrightPath);
                    CfgHandle.WriteMessage("SendHidCmd(19)");
                    StopWaitDialog();
                    CameraHelp.PhotoZhangPing(DevNameCbBox.SelectedIndex, Encoding.Default.GetBytes(zpFilePath));
                }


            }
            catch (Exception)
            {
                // On any exception the remaining steps are skipped, but memory is still cleared.
                CameraHelp.ClearMemory();
            }
        }


        private void ManuualCutDoubleClick()
        {
            // A double click takes the same path as the shoot button. The handler gets a null
            // sender and null event arguments.
            bt_shoot_Click(null, null);
        }

        /// <summary>
        /// Maps the on-screen signature and seal images back to pixel coordinates in the source
        /// image. Each value subtracts the display origin and divides by both pImgShowScale and
        /// zoomScale, then truncates to int. For example, left 250, origin 50, scale 0.5 and zoom 2
        /// give (250 - 50) / 0.5 / 2 = 200. Negative left and top values are clamped to 0, while
        /// widths and heights are not clamped.
        /// </summary>
        private void ImageAddSeal(string imagePath)
        {
            double x = Canvas.GetLeft(SignImg);
            double y = Canvas.GetTop(SignImg);

            double w = SignImg.Width;
            double h = SignImg.Height;

            int sx = (int)((x - OcrMod.pImgShowStartX) / OcrMod.pImgShowScale / OcrMod.zoomScale);
            if (sx < 0) sx = 0;
            int sy = (int)((y - OcrMod.pImgShowStartY) / OcrMod.pImgShowScale / OcrMod.zoomScale);
            if (sy < 0) sy = 0;
            int sw = (int)((w) / OcrMod.pImgShowScale / OcrMod.zoomScale);
            int sh = (int)((h) / OcrMod.pImgShowScale / OcrMod.zoomScale);

            // The same conversion is applied to the seal image, giving the second rectangle passed
            // to the native call.
            x = Canvas.GetLeft(SealImg);  //左边显示距离
            y = Canvas.GetTop(SealImg);

            w = SealImg.Width;    //图片原始宽度
            h = SealImg.Height;     //图片原始高度

            int ex = (int)((x - OcrMod.pImgShowStartX) / OcrMod.pImgShowScale / OcrMod.zoomScale);
            if (ex < 0) ex = 0;
            int ey = (int)((y - OcrMod.pImgShowStartY) / OcrMod.pImgShowScale / OcrMod.zoomScale);
            if (ey < 0) ey = 0;
            int ew = (int)((w) / OcrMod.pImgShowScale / OcrMod.zoomScale);
            int eh = (int)((h) / OcrMod.pImgShowScale / OcrMod.zoomScale);


            int index = DevNameCbBox.SelectedIndex;
            string spath1 = "";
            // A signature file is used only when SignCbBox has more than one item. Its path is the
            // sign/seal folder, the selected item text and ".png". Otherwise an empty path is
            // passed. The seal file follows the same rule with SealCbBox.
            if (this.ContractMod.SignCbBox.Items.Count > 1)
            {
                spath1 = ContractMod.SignSealFolderPath + "\\" + this.ContractMod.SignCbBox.SelectedItem.ToString() + ".png";
            }
            string spath2 = "";
            if (this.ContractMod.SealCbBox.Items.Count > 1)
            {
                spath2 = ContractMod.SignSealFolderPath + "\\" + this.ContractMod.SealCbBox.SelectedItem.ToString() + ".png";
            }

            string addsealpath = ContractMod.GetAddSealPath();

            byte[] outBuf = Encoding.Default.GetBytes(addsealpath);
            byte[] srcBuf = Encoding.Default.GetBytes(imagePath);
            byte[] pathbuf = Encoding.Default.GetBytes(spath1);
            byte[] pathbuf2 = Encoding.Default.GetBytes(spath2);
            // The native call gets the device index, output path, source image, the display angle
            // truncated to int, the signature path and rectangle, the seal path and rectangle, and
            // true. Any nonzero return leaves nothing listed.
            int ret = CameraHelp.ImageSealProEx(index, outBuf, srcBuf, (int)OcrMod.ImgAngle, pathbuf, sx, sy, sw, sh, pathbuf2, ex, ey, ew, eh, true);
            if (ret != 0)
            {
                return;
            }

            ShowAtList(addsealpath, 120, 90, true);

        }

    }
}
