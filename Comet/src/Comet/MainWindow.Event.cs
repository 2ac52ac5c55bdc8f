/*
 * Handles finished captures for the main window. Library callbacks hand over a path pointer and
 * are queued onto the UI dispatcher. MultiCutPro then renames, converts to PDF or runs OCR on each
 * image according to DocumentParmObj. Thumbnails go into PhotoList, or into PreviewImgList for
 * merged results. Document pages are merged once PhotoList's count matches the page layout, and ID
 * cards are combined from a front and a back shot using the counter CfgHandle.iCardCount. Card and
 * barcode handlers read values from the card module or from OCR text, name output files after
 * them, and append records to CSV or text files in CfgHandle.FolderPath.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.IO.Ports;
using System.IO;


using System.Net.NetworkInformation;

using comet.Msgbox;
using comet.ProcessDialog;

using Newtonsoft.Json;
using comet.Enums;

namespace comet
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Signature matching MultiCutPro, so Pro_MultiCutCallback can pass the path pointer and
        /// finish flag through Dispatcher.BeginInvoke.
        /// </summary>
        public delegate void MultiCutProDelegate(IntPtr path,bool finish);

        /// <summary>
        /// Signature matching StillShootPro, used by Pro_StillShootCallback to queue the path
        /// pointer and format code onto the dispatcher.
        /// </summary>
        public delegate void StillShootProDelegate(IntPtr path, int format);

        /// <summary>
        /// Adds a PreviewItem for filepath to PhotoList unless the file is missing or the same path
        /// is already listed. sw and sh are the thumbnail size handed to CreateImageSourceThumbnia.
        /// With showflag false nothing is added, though ClearMemory and the duplicate scan still
        /// run. Any exception ends the method silently with no item added.
        /// </summary>
        public void ShowAtPhotoListEx(string filepath, int sw, int sh,bool showflag)
        {
            try
            {
                CameraHelp.ClearMemory();

                if (File.Exists(filepath))
                {
                    // The comparison is an exact string match, so the same file reached through a
                    // differently spelled path counts as new.
                    for (int i = 0; i < PhotoList.Items.Count; i++)//List has no items, skip   
                    {
                        PreviewItem pitem = (PreviewItem)PhotoList.Items[i];
                        if(pitem.FilePath == filepath)
                        {
                            // A duplicate returns before photoOrder is touched, so the numbering
                            // of later shots has no gap.
                            return;
                        }
                    }

                    if (showflag)
                    {
                        PreviewItem custom1 = new PreviewItem();
                        custom1.SourceImage = CfgHandle.CreateImageSourceThumbnia(filepath, sw, sh, 0);//配置imageSource的长宽
                        // Example: D:\scan\p1.jpg gives m = 7 and name p1.jpg. A path with no
                        // backslash gives m = -1, and the whole string becomes the name.
                        int m = filepath.LastIndexOf("\\");
                        string name = filepath.Substring(m + 1, filepath.Length - m - 1);
                        custom1.FileName = name;

                        custom1.FilePath = filepath;//扫描图片的路径
                        if(CfgHandle.iModuleType == (int)ModuleType.OCR)
                        {
                            // Count is read before this item is appended to ocrFileList below, so
                            // the first OCR item gets order 1, the next 2, and photoOrder is left
                            // alone.
                            custom1.Order = Convert.ToString(OcrHelp.ocrFileList.Count+1);
                        }
                        else
                        {
                            // ImagesMerge resets photoOrder to 0 after a successful merge, so
                            // numbering restarts with each new page set.
                            CfgHandle.photoOrder++;//多页模式，每点一次拍照就+1
                            custom1.Order = Convert.ToString(CfgHandle.photoOrder);//扫描图片的顺序
                        }
                        custom1.IsSelect = true;
                        // Items start selected, except in OCR and DocumentConvert modes, and in
                        // OCRText or AiPic when that module's ImageSource is 1; those start
                        // unselected.
                        if(CfgHandle.iModuleType == (int)ModuleType.OCR|| (CfgHandle.iModuleType == (int)ModuleType.OCRText && CfgHandle.OcrTextParmObj.ImageSource==1)||
                            (CfgHandle.iModuleType == (int)ModuleType.DocumentConvert|| (CfgHandle.iModuleType == (int)ModuleType.AiPic && CfgHandle.AiPicParmObj.ImageSource == 1)))
                        {
                            custom1.IsSelect = false;
                        }
                        PhotoList.Items.Add(custom1);
                        // Count-1 is always a valid index here because an item was just added.
                        PhotoList.ScrollIntoView(PhotoList.Items[PhotoList.Items.Count-1]);

                        if(CfgHandle.iModuleType == (int)ModuleType.OCR)
                        {
                            // Tracking OCR items here is what makes the next OCR item's Order one
                            // higher.
                            OcrHelp.ocrFileList.Add(custom1);
                        }

                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Adds a thumbnail for filepath to PreviewImgList, with no order number or selection flag.
        /// It skips the file if it is missing or if the path is already in PreviewImgList or
        /// PhotoList. ImagesMerge uses it to show each merged output apart from the pages still
        /// being collected. Exceptions are swallowed, so a failure simply adds nothing.
        /// </summary>
        public void ShowAtPreviewImgListList(string filepath, int sw, int sh, bool showflag)
        {
            try
            {
                if (File.Exists(filepath))
                {
                    for (int i = 0; i < PreviewImgList.Items.Count; i++)//List has no items, skip   
                    {
                        PreviewItem pitem = (PreviewItem)PreviewImgList.Items[i];
                        if (pitem.FilePath == filepath)
                        {
                            return;
                        }
                    }

                    // Also rejects paths still waiting in PhotoList, so one file never shows in
                    // both lists through this method.
                    for (int i = 0; i < PhotoList.Items.Count; i++)//List has no items, skip   
                    {
                        PreviewItem pitem = (PreviewItem)PhotoList.Items[i];
                        if (pitem.FilePath == filepath)
                        {
                            return;
                        }
                    }

                    if (showflag)
                    {
                        PreviewItem custom1 = new PreviewItem();
                        custom1.SourceImage = CfgHandle.CreateImageSourceThumbnia(filepath, sw, sh, 0);//配置imageSource的长宽
                        int m = filepath.LastIndexOf("\\");
                        string name = filepath.Substring(m + 1, filepath.Length - m - 1);
                        custom1.FileName = name;

                        custom1.FilePath = filepath;//扫描图片的路径

                        PreviewImgList.Items.Add(custom1);
                        PreviewImgList.ScrollIntoView(PreviewImgList.Items[PreviewImgList.Items.Count - 1]);
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// In Document mode only, once PhotoList holds exactly PageType items (2, 3 or 4), every
        /// item path is registered with AddMergeImagePath and MergeImages is scheduled to write one
        /// combined file. Example: with PageType 3 the first two captures do nothing, and the third
        /// triggers the merge. PageType 1 or any other value never merges here.
        /// </summary>
        private void ImagesMerge()
        {
            try
            {
                if(CfgHandle.iModuleType == (int)ModuleType.Document)
                {
                    bool pageFlag = false;
                    if (CfgHandle.DocumentParmObj.PageType == 2 && PhotoList.Items.Count == 2)
                    {
                        pageFlag = true;
                    }
                    if (CfgHandle.DocumentParmObj.PageType == 3 && PhotoList.Items.Count == 3)
                    {
                        pageFlag = true;
                    }
                    if (CfgHandle.DocumentParmObj.PageType == 4 && PhotoList.Items.Count == 4)
                    {
                        pageFlag = true;
                    }
                    if (pageFlag)
                    {
                        for (int i = 0; i < PhotoList.Items.Count; i++)//List has no items, skip   
                        {
                            PreviewItem pitem = (PreviewItem)PhotoList.Items[i];
                            // Paths go to the library as bytes in the system default ANSI code
                            // page. This is the same encoding PtrToStringAnsi uses for paths
                            // coming back.
                            byte[] path = System.Text.Encoding.Default.GetBytes(pitem.FilePath);
                            CameraHelp.AddMergeImagePath(path);
                        }

                        string combinePath = "";
                        string fix = ".jpg";
                        // Format 0 and any value other than 1 or 2 keep the .jpg default.
                        if(CfgHandle.DocumentParmObj.Format ==0)
                        {
                            fix = ".jpg";
                        }
                        else if(CfgHandle.DocumentParmObj.Format ==1)
                        {
                            fix = ".bmp";
                        }
                        else if(CfgHandle.DocumentParmObj.Format ==2)
                        {
                            fix = ".png";
                        }
                        string Timestr = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                        // NameType 0 uses prefix plus the SuffixSupplyZero number and then calls
                        // NumberToFront. 1 uses the timestamp. 2 uses the prefix alone, falling
                        // back to the timestamp when the prefix box is empty. Any other NameType
                        // leaves combinePath empty.
                        if (CfgHandle.DocumentParmObj.NameType == 0)
                        {
                            string numStr = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                            combinePath = CfgHandle.FolderPath + "\\" + DocumentMod.PrefixTextBox.Text + numStr + fix;
                            CfgHandle.NumberToFront(this);
                        }
                        else if(CfgHandle.DocumentParmObj.NameType == 1)
                        {
                            combinePath = CfgHandle.FolderPath + "\\" + Timestr + fix;
                        }
                        else if (CfgHandle.DocumentParmObj.NameType == 2)
                        {
                            if(DocumentMod.PrefixTextBox.Text == "")
                            {
                                combinePath = CfgHandle.FolderPath + "\\" + Timestr + fix;
                            }
                            else
                            {
                                combinePath = CfgHandle.FolderPath + "\\" + DocumentMod.PrefixTextBox.Text + fix;
                            }
                        }

                        // The merge runs on a 50 ms one-shot timer rather than inline. The tick
                        // stops the timer first so the merge fires only once.
                        System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
                        timer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                        timer.Tick += delegate
                        {
                            timer.Stop();
                            byte[] path = System.Text.Encoding.Default.GetBytes(combinePath);
                            int flag = 0;
                            // mergeXYDir selects merge direction flag 1; otherwise 0 is passed.
                            if (CfgHandle.mergeXYDir)
                            {
                                flag = 1;
                            }
                            int ret = CameraHelp.MergeImages(path, flag, 10);
                            // Only a zero return shows the result and clears PhotoList with
                            // photoOrder reset to 0. On a non-zero return the pages stay listed
                            // and the counter keeps running.
                            if(ret == 0)
                            {
                                ShowAtPreviewImgListList(combinePath, 120, 90, true);

                                PhotoList.Items.Clear();
                                CfgHandle.photoOrder = 0;
                            }
                        };
                        timer.Start();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Two-shot card flow keyed on CfgHandle.iCardCount. The first call stores the front path
        /// and thumbnail and relabels the shoot button for the back. The second stores the back,
        /// resets the counter and merges both after a 500 ms delay. The delayed tick reads card
        /// values through the module or OCR and may rename the output after them. It then deletes
        /// both single shots and lists the merged image plus any spreadsheet or CSV record.
        /// </summary>
        private void CardFrontBackCombine(string filepath)
        {
            CfgHandle.iCardCount++;
            if (CfgHandle.iCardCount == 1)
            {
                CertMod.aCardPath = filepath;
                CardImgA.Source = CfgHandle.CreateImageSourceThumbnia(filepath, 120, 90, 0);
                // Clears any back thumbnail left over from the previous pair when a new front
                // arrives.
                CardImgB.Source = null;
                bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_TakeBack");
            }
            if (CfgHandle.iCardCount == 2)
            {
                CertMod.bCardPath = filepath;
                CardImgB.Source = CfgHandle.CreateImageSourceThumbnia(filepath, 120, 90, 0);
                bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_TakeFront");
            }
            if (CfgHandle.iCardCount == 2)
            {
                // The counter is reset before merging, so the next call starts a new pair even if
                // the merge below fails.
                CfgHandle.iCardCount = 0;
                byte[] path1 = System.Text.Encoding.Default.GetBytes(CertMod.aCardPath);
                byte[] path2 = System.Text.Encoding.Default.GetBytes(CertMod.bCardPath);
                CameraHelp.AddMergeImagePath(path1);
                CameraHelp.AddMergeImagePath(path2);

                string combinePath = "";
                string fix = ".jpg";
                // Formats 0 and 2 give .jpg and 1 gives .png. Format 2 also makes the tick read
                // card values.
                if (CfgHandle.CertParmObj.Format == 2 || CfgHandle.CertParmObj.Format == 0)
                {
                    fix = ".jpg";
                }
                else if (CfgHandle.CertParmObj.Format == 1)
                {
                    fix = ".png";
                }
                string Timestr = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                if (CfgHandle.CertParmObj.NameType == 0)
                {
                    string numStr = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                    combinePath = CfgHandle.FolderPath + "\\" + CertMod.PrefixTextBox.Text + numStr + fix;
                    CfgHandle.NumberToFront(this);
                }
                else if (CfgHandle.CertParmObj.NameType == 1 || CfgHandle.CertParmObj.NameType == 2)
                {
                    combinePath = CfgHandle.FolderPath + "\\" + Timestr + fix;
                }
                else if (CfgHandle.CertParmObj.NameType == 3)
                {
                    if (CertMod.PrefixTextBox.Text == "")
                    {
                        combinePath = CfgHandle.FolderPath + "\\" + Timestr + fix;
                    }
                    else
                    {
                        combinePath = CfgHandle.FolderPath + "\\" + CertMod.PrefixTextBox.Text + fix;
                    }
                }

                // 500 ms one-shot delay before merging. The tick stops the timer first so it runs
                // once.
                System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
                timer.Tick += delegate
               {
                    timer.Stop();
                   byte[] path = System.Text.Encoding.Default.GetBytes(combinePath);
                   // Direction flag 0 is passed here whatever mergeXYDir holds.
                   int ret = CameraHelp.MergeImages(path, 0, 20);
                   // On merge failure the stored paths and both thumbnails are cleared, and the
                   // method returns with the two shot files still on disk.
                   if(ret!=0)
                   {
                        CertMod.aCardPath = "";
                        CertMod.bCardPath = "";
                        CardImgA.Source = null;
                        CardImgB.Source = null;
                        return;
                    }
                     
                   string mSex = "";
                   string errInfo="";
                   // Return 0 is the case that uses the card module, and then only when pLangusge
                   // is 0.
                   int GetIdCardModuleRet = CameraHelp.IsExistIdCardModule();
                   if (GetIdCardModuleRet == 0&&CfgHandle.pLangusge==0)
                   {
                        mSex = IdCardHelp.RecogCardEx2(this, true,ref errInfo);
                   }
                   // Card values are required only for Format 2 or NameType 2. Without the module,
                   // or with pLangusge not 0, they come from OCR of the front shot, then of the
                   // back if the front yields nothing.
                   if(CfgHandle.CertParmObj.Format == 2 ||CfgHandle.CertParmObj.NameType == 2 )
                   {
                        if (GetIdCardModuleRet != 0||CfgHandle.pLangusge!=0)
                        {
                            // OcrRecogCardinfo returns the parsed number text, so an empty string
                            // means no number was found on that side.
                            mSex = OcrRecogCardinfo(CertMod.aCardPath);
                            if (mSex == "")
                            {
                                mSex = OcrRecogCardinfo(CertMod.bCardPath);
                            }
                        }

                        if (mSex != "")
                        {
                            if (CfgHandle.CertParmObj.NameType == 2)
                            {
                                // An empty result from NewRenamePath leaves the timestamp name in
                                // use.
                                string NewRename = CfgHandle.NewRenamePath(this, combinePath, mSex);
                                if (NewRename != "")
                                {
                                    combinePath = NewRename;
                                }
                            }
                        }
                        else
                        {
                                // When no value was read, tip 4 is shown, but the merged image is
                                // still kept and listed below.
                                new Msgbox.MsgDialog { TipsIndex = 4 }.ShowDialog();
                        }
                   }
                   // The single-side shots are deleted only after the merge, leaving just the
                   // combined file.
                   if (File.Exists(CertMod.aCardPath))
                   {
                       File.Delete(CertMod.aCardPath);
                   }
                   if (File.Exists(CertMod.bCardPath))
                   {
                       File.Delete(CertMod.bCardPath);
                   }
                   CertMod.aCardPath = "";
                   CertMod.bCardPath = "";

                   ShowAtList(combinePath, 120, 90, true);

                   if (GetIdCardModuleRet == 0)
                   {
                      // With the module present, errInfo filled by RecogCardEx2 is treated as the
                      // path of a spreadsheet output to rename and list.
                      string saveExcelPath = errInfo;
                      try
                      {
                                // ExcelModel 1 to 3 rename that file. NameType 0 uses prefix plus
                                // number and calls NumberToFront again, so one card pair advances
                                // the number twice. NameType 2 uses the value read, 3 uses the
                                // prefix when not empty, and anything else uses the timestamp.
                                if (CfgHandle.CertParmObj.ExcelModel == 3 ||
                                    CfgHandle.CertParmObj.ExcelModel == 2 ||
                                    CfgHandle.CertParmObj.ExcelModel == 1)
                                {
                                    string str = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                                    if (CfgHandle.CertParmObj.NameType == 0)
                                    {
                                        string strnum = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                                        str = CertMod.PrefixTextBox.Text + strnum;
                                        CfgHandle.NumberToFront(this);
                                    }
                                    else if (CfgHandle.CertParmObj.NameType == 2)
                                    {
                                        str = mSex;
                                    }
                                    else if (CfgHandle.CertParmObj.NameType == 3)
                                    {
                                        if(CertMod.PrefixTextBox.Text!="")
                                            str = CertMod.PrefixTextBox.Text;
                                    }
                                    string NewRename = CfgHandle.NewRenamePath(this, saveExcelPath, str);
                                    if (NewRename != "")
                                    {
                                        saveExcelPath = NewRename;
                                    }
                                }
                        }catch(Exception ex)
                        {
                             
                        }
                        // Listed only when the file exists, so a missing output is skipped without
                        // a message.
                        if (File.Exists(saveExcelPath))
                        {
                            ShowAtList(saveExcelPath, 120, 90, true);
                            CfgHandle.UpdateExcelTxtFilePosition(this, saveExcelPath);
                        }
                   }else if(CfgHandle.CertParmObj.Format == 2 && mSex != "")
                   { //online
                        // Without the module, OCR rows were appended to IdCard.csv in the output
                        // folder. It is listed only for Format 2 with a value read.
                        string mPath = CfgHandle.FolderPath + "\\IdCard.csv";
                        if (File.Exists(mPath))
                        {
                            ShowAtList(mPath, 120, 90, true);
                            CfgHandle.UpdateExcelTxtFilePosition(this,mPath);
                        }
                    }
               };
                timer.Start();
            }
        }
        /// <summary>
        /// Parses an OCR text file into six card fields passed by ref. For each field the lines are
        /// scanned in order, and the first line containing the full label, or else its first or
        /// second character, supplies the text after the label. Fields with no match keep their
        /// incoming value. Returns false for an empty file or any exception, keeping the fields
        /// already set. A Substring past the end of a short line is one such exception.
        /// </summary>
        private bool PickUpCardinfo(string infopath,ref string name, ref string sex, ref string nation, ref string born, ref string address, ref string number)
        {
            try
            {
                List<string> textList = new List<string>();
                StreamReader sr = new StreamReader(infopath, Encoding.Default);
                String infoline;
                while ((infoline = sr.ReadLine()) != null)
                {
                    // Only ASCII spaces are removed, which places labels and values next to each
                    // other so fixed offsets can be used.
                    infoline = infoline.Replace(" ", "");
                    textList.Add(infoline);
                }
                sr.Close();

                // An empty file returns false with every field unchanged.
                if(textList.Count<=0)
                    return false;

                // Checks run per line. A line holding only a single label character therefore wins
                // over a later line holding the full label.
                for (int i = 0; i < textList.Count; i++)
                {
                    infoline = textList[i];
                    string nameStr = "姓名";
                    if (infoline.Contains(nameStr))
                    {
                        int inum = infoline.IndexOf(nameStr);
                        // The text after the two-character label is taken, and a colon separator
                        // right after the label is dropped from the name.
                        name = infoline.Substring(inum + 2).TrimStart(':', '：');//inum+2为：
                        break;
                    }
                    nameStr = "姓";
                    if (infoline.Contains(nameStr))
                    {
                        int inum = infoline.IndexOf(nameStr);
                        name = infoline.Substring(inum+3);//inum+2为空格，inum+3为
                        break;
                    }
                    nameStr = "名";
                    if (infoline.Contains(nameStr))
                    {
                        int inum = infoline.IndexOf(nameStr);
                        name = infoline.Substring(inum + 2);//inum+1为空格,inum+2为
                        break;
                    }
                }

                for (int i = 0; i < textList.Count; i++)
                {
                    infoline = textList[i];
                    string nameStr = "性别";
                    if (infoline.Contains(nameStr))
                    {
                        int inum = infoline.IndexOf(nameStr);
                        // Sex is the single character right after the two-character label. A line
                        // ending at the label makes Substring throw, and the whole method returns
                        // false.
                        sex = infoline.Substring(inum + 2, 1);//inum+2为：
                        break;
                    }
                    nameStr = "性";
                    if (infoline.Contains(nameStr))
                    {
                        int inum = infoline.IndexOf(nameStr);
                        sex = infoline.Substring(inum + 2, 1);//inum+2为。
                        break;
                    }
                    nameStr = "别";
                    if (infoline.Contains(nameStr))
                    {
                        int inum = infoline.IndexOf(nameStr);
                        sex = infoline.Substring(inum + 1, 1);////inum+1为空格
                        break;
                    }
                }

                // num equals i on every pass. The single-character match is therefore refused on
                // the last line, which is the line the number loop reads.
                int num = 0;
                for (int i = 0; i < textList.Count; i++)
                {
                    infoline = textList[i];
                    string nameStr = "民族";
                    if (infoline.Contains(nameStr))
                    {
                        int inum = infoline.IndexOf(nameStr);
                        nation = infoline.Substring(inum + 2);//inum+2为：
                        break;
                    }
                    nameStr = "民";
                    if (infoline.Contains(nameStr)&&num != textList.Count-1)
                    {
                        int inum = infoline.IndexOf(nameStr);
                        nation = infoline.Substring(inum + 2);//inum+2为空格
                        break;
                    }
                    nameStr = "族";
                    if (infoline.Contains(nameStr))
                    {
                        int inum = infoline.IndexOf(nameStr);
                        nation = infoline.Substring(inum + 1);//inum+1为空格
                        break;
                    }
                    num++;
                }

                for (int i = 0; i < textList.Count; i++)
                {
                    infoline = textList[i];
                    string nameStr = "出生";
                    if (infoline.Contains(nameStr))
                    {
                        int inum = infoline.IndexOf(nameStr);
                        born = infoline.Substring(inum + 2);
                        break;
                    }
                    nameStr = "出";
                    if (infoline.Contains(nameStr))
                    {
                        int inum = infoline.IndexOf(nameStr);
                        born = infoline.Substring(inum + 2);
                        break;
                    }
                    nameStr = "生";
                    if (infoline.Contains(nameStr))
                    {
                        int inum = infoline.IndexOf(nameStr);
                        born = infoline.Substring(inum + 1);
                        break;
                    }
                }

                // When the address label is found with at least two lines after it, the next line
                // is appended as a continuation. On either of the last two lines, only that line
                // is used.
                for (int i = 0; i < textList.Count; i++)
                {
                    infoline = textList[i];
                    string nameStr = "住址";
                    if (infoline.Contains(nameStr))
                    {
                        int inum = infoline.IndexOf(nameStr);
                        address = infoline.Substring(inum + 2);//inum+2为：
                        if (i >= textList.Count - 2)
                        {
                            break;
                        }
                        address = address + textList[i + 1];
                        break;
                    }
                    nameStr = "住";
                    if (infoline.Contains(nameStr))
                    {
                        int inum = infoline.IndexOf(nameStr);
                        address = infoline.Substring(inum + 2);//inum+2为空格
                        
                        if (i >= textList.Count - 2)
                        {
                            break;
                        }
                        address = address + textList[i + 1];
                        break;
                    }
                    nameStr = "址";
                    if (infoline.Contains(nameStr))
                    {
                        int inum = infoline.IndexOf(nameStr);
                        address = infoline.Substring(inum + 1);////inum+1为空格
                        if (i >= textList.Count - 2)
                        {
                            break;
                        }
                        address = address + textList[i + 1];
                        break;
                    }
                }
                // Only the last line is examined for the number; every other index is skipped.
                // Each offset (6, 5, 4, 3, 2, 1) is the label length remaining from the matched
                // character, so the text after the whole six-character label is always taken.
                for (int i = 0; i < textList.Count; i++)
                {
                    if (i == textList.Count - 1)
                    {
                        infoline = textList[i];
                        string nameStr = "公民身份号码";
                        if (infoline.Contains(nameStr))
                        {
                            int inum = infoline.IndexOf(nameStr);
                            number = infoline.Substring(inum + 6);//inum+2为：
                            break;
                        }
                        nameStr = "公";
                        if (infoline.Contains(nameStr))
                        {
                            int inum = infoline.IndexOf(nameStr);
                            number = infoline.Substring(inum + 6);//inum+2为空格
                            break;
                        }
                        nameStr = "民";
                        if (infoline.Contains(nameStr))
                        {
                            int inum = infoline.IndexOf(nameStr);
                            number = infoline.Substring(inum + 5);//inum+1为空格
                            break;
                        }
                        nameStr = "身";
                        if (infoline.Contains(nameStr))
                        {
                            int inum = infoline.IndexOf(nameStr);
                            number = infoline.Substring(inum + 4);//inum+1为空格
                            break;
                        }
                        nameStr = "份";
                        if (infoline.Contains(nameStr))
                        {
                            int inum = infoline.IndexOf(nameStr);
                            number = infoline.Substring(inum + 3);//inum+1为空格
                            break;
                        }
                        nameStr = "号";
                        if (infoline.Contains(nameStr))
                        {
                            int inum = infoline.IndexOf(nameStr);
                            number = infoline.Substring(inum + 2);//inum+1为空格
                            break;
                        }
                        nameStr = "码";
                        if (infoline.Contains(nameStr))
                        {
                            int inum = infoline.IndexOf(nameStr);
                            number = infoline.Substring(inum + 1);//inum+2为。
                            break;
                        }
                    }
                }
                // Returns true even when no label matched, leaving the fields as they came in.
                return true;
            }
            catch(Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Runs OCR on one card image and returns the number parsed from the result, or an empty
        /// string. The image is compressed and queued with OcrAddImageFile, then recognised into
        /// cardinfo.txt in the user's Documents folder. A ProcessDlg is shown modally, so parsing
        /// starts only after it closes. PickUpCardinfo then extracts the fields, and one row is
        /// appended to IdCard.csv in the output folder.
        /// </summary>
        private string OcrRecogCardinfo(string filepath)
        {
            CameraHelp.IdCardImageCompress(Encoding.Default.GetBytes(filepath));

            string ocrType = "ChinesePRC";//ChinesePRC

            string tempOcrResultPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\cardinfo.txt";
            byte[] path1 = Encoding.Default.GetBytes(filepath);
            byte[] path2 = System.Text.Encoding.Default.GetBytes(tempOcrResultPath);
            byte[] path3 = System.Text.Encoding.Default.GetBytes(ocrType);

            // The old result file is deleted first, so a run that writes nothing does not parse
            // the previous card's text.
            if (File.Exists(tempOcrResultPath))
            {
                File.Delete(tempOcrResultPath);
            }
            CameraHelp.OcrAddImageFile(path1);
            CameraHelp.OcrRecogMultiFile(path3, path2);

            //onmainthread
            iProcessDialogex = new ProcessDlg();
            iProcessDialogex.Owner = this;
            // iProDiaFlag is set before ShowDialog, in the same way MultiCutPro does before its
            // own progress dialog.
            OcrModule.iProDiaFlag = true;///add
            iProcessDialogex.ShowDialog();

            string name = "";
            string sex = "";
            string nation = "";
            string born = "";
            string address = "";
            string number = "";
            if (File.Exists(tempOcrResultPath))
            {
                if (PickUpCardinfo(tempOcrResultPath, ref name, ref sex, ref nation, ref born, ref address, ref number))
                {
                    List<string[]> list = new List<string[]>();
                    // Row columns are source path, name, sex, nation, birth, address, number, an
                    // empty column and the current time. Birth, number and time each get an
                    // apostrophe appended.
                    String[] Strlist = new String[9];
                    Strlist[0] = filepath;
                    Strlist[1] = name;
                    Strlist[2] = sex;
                    Strlist[3] = nation;
                    Strlist[4] = born + "'";
                    Strlist[5] = address;
                    Strlist[6] = number + "'";
                    Strlist[7] = "";
                    string strnowtime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    Strlist[8] = strnowtime + "'";
                    list.Add(Strlist);
                    string csvpath = CfgHandle.FolderPath + "\\IdCard.csv";
                    int ret = CSVHelper.WriteCSV(csvpath, list);
                    // A non-zero WriteCSV result shows tip 6, but the number is still returned and
                    // used for naming.
                    if (ret != 0)
                    {
                        new comet.Msgbox.MsgDialog { TipsIndex = 6 }.ShowDialog();
                    }
                }
            }
            // Empty when no result file exists or the last line holds no number label.
            return number;
        }
        /// <summary>
        /// Single-image counterpart of the two-shot card flow. It reads the card through the module
        /// or OCR, may rename filepath after the value read, and lists it followed by the
        /// spreadsheet or CSV record. Unlike CardFrontBackCombine, a missing value here deletes the
        /// captured image and stops.
        /// </summary>
        private void ReadCardOrRecogCard(string filepath)
        {
            string mSex = "";
            string errInfo = "";
            int GetIdCardModuleRet = CameraHelp.IsExistIdCardModule();
            if (GetIdCardModuleRet == 0&&CfgHandle.pLangusge==0)
            {
                mSex = IdCardHelp.RecogCardEx2(this, true, ref errInfo);
            }
            if (CfgHandle.CertParmObj.Format == 2 || CfgHandle.CertParmObj.NameType == 2)
            {
                if (GetIdCardModuleRet != 0||CfgHandle.pLangusge!=0)
                {
                    mSex = OcrRecogCardinfo(filepath);
                }
                // For Format 2 or NameType 2 an empty value ends the method: the tip is shown, the
                // file is deleted, and nothing is listed.
                if (mSex == "")
                {
                    new Msgbox.MsgDialog { TipsIndex = 4 }.ShowDialog();
                    if (File.Exists(filepath))
                    {
                        File.Delete(filepath);
                    }
                    return;
                }else if (CfgHandle.CertParmObj.NameType == 2)
                {
                    string NewRename = CfgHandle.NewRenamePath(this, filepath, mSex);
                    if (NewRename != "")
                    {
                        filepath = NewRename;
                    }
                }
            }

            ShowAtList(filepath, 120, 90, true);
            if(GetIdCardModuleRet==0)
            {
                // As in the two-shot flow, errInfo is used as the spreadsheet path. Here NameType
                // 3 has no branch, so that file gets the timestamp name.
                string saveExcelPath = errInfo;
                try
                {
                    if (CfgHandle.CertParmObj.ExcelModel == 3 ||
                            CfgHandle.CertParmObj.ExcelModel == 2 ||
                            CfgHandle.CertParmObj.ExcelModel == 1)
                    {
                        string str = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                        if (CfgHandle.CertParmObj.NameType == 0)
                        {
                            string strnum = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                            str = CertMod.PrefixTextBox.Text + strnum;
                            CfgHandle.NumberToFront(this);
                        }
                        else if (CfgHandle.CertParmObj.NameType == 2)
                        {
                            str = mSex;
                        }
                        string NewRename = CfgHandle.NewRenamePath(this, saveExcelPath, str);
                        if (NewRename != "")
                        {
                            saveExcelPath = NewRename;
                        }
                    }
                }
                catch(Exception ex)
                {

                }
                if (File.Exists(saveExcelPath))
                {
                    ShowAtList(saveExcelPath, 120, 90, true);
                    CfgHandle.UpdateExcelTxtFilePosition(this,saveExcelPath);
                }
            }else if (CfgHandle.CertParmObj.Format == 2)
            { //online
                // mSex is always non-empty here, because Format 2 with an empty value already
                // returned above.
                string mPath = CfgHandle.FolderPath + "\\IdCard.csv";
                if (File.Exists(mPath))
                {
                    ShowAtList(mPath, 120, 90, true);
                    CfgHandle.UpdateExcelTxtFilePosition(this,mPath);
                }
             }
        }
        /// <summary>
        /// Fetches the decoded bar or QR content for the selected device and, with NameType 0,
        /// renames the capture after it. The capture is then listed, and the content is appended to
        /// BarCode.txt for Format 4 or BarCode.csv for Format 3. Empty content shows tip 48
        /// instead, while the capture is still listed. The method ends by restoring the page-turn
        /// tip in auto mode and calling ClearMemory.
        /// </summary>
        private void BarQrCoderRecogPro(string filepath)
        {
            int selectIndex = DevNameCbBox.SelectedIndex;
            // The device combo index selects whose content is read. The returned pointer is read
            // as an ANSI string.
            string content = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(CameraHelp.GetBarQrCodeContent(selectIndex));

            if (content != "")
            {
                // BarQrCodeType 1 names the file from CheckIsSaveContent of the raw content. Type
                // 2 first runs ReplaceSpecialCode on it.
                if (CfgHandle.BarQrCodeType == 1 && CfgHandle.BarQrParmObj.NameType == 0)//BarCode1
                {
                    string CheckContent = BarQrMod.CheckIsSaveContent(content);
                    string NewRename = CfgHandle.NewRenamePath(this, filepath, CheckContent);
                    if (NewRename != "")
                    {
                        filepath = NewRename;
                    }
                }
                if (CfgHandle.BarQrCodeType == 2 && CfgHandle.BarQrParmObj.NameType == 0)//QRcode
                {
                    string RepalceCharactetsContent = CfgHandle.ReplaceSpecialCode(content);
                    
                    string CheckContent = BarQrMod.CheckIsSaveContent(RepalceCharactetsContent);
                    string NewRename = CfgHandle.NewRenamePath(this, filepath, CheckContent);
                    if (NewRename != "")
                    {
                        filepath = NewRename;
                    }
                }
            }
            ShowAtList(filepath, 120, 90, true);
            if (content != "")
            {
                if (CfgHandle.BarQrParmObj.Format == 4)
                {
                    string path = CfgHandle.FolderPath + "\\BarCode.txt";
                    using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        using (StreamWriter sw = new StreamWriter(fs))
                        {
                            #region 写入记录
                            // Seeking to the end turns OpenOrCreate into an append, so earlier
                            // lines are kept instead of overwritten.
                            sw.BaseStream.Seek(0, SeekOrigin.End);
                            sw.WriteLine("{0}", content, DateTime.Now);
                            sw.Flush();
                            #endregion
                        }
                    }
                    ShowAtList(path, 120, 90, true);
                    CfgHandle.UpdateExcelTxtFilePosition(this,path);
                }
                if (CfgHandle.BarQrParmObj.Format == 3)
                {
                    // Each code becomes a one-column row, prefixed with an apostrophe, appended
                    // through WriteCSV. The write result is not checked here.
                    string csvpath = CfgHandle.FolderPath + "\\BarCode.csv";
                    List<string[]> list = new List<string[]>();
                    String[] Strlist = new String[1];
                    Strlist[0] = "'" + content;
                    list.Add(Strlist);
                    CSVHelper.WriteCSV(csvpath, list);
                    ShowAtList(csvpath, 120, 90, true);
                    CfgHandle.UpdateExcelTxtFilePosition(this,csvpath);
                }
            }
            else
            {
                Msgbox.MsgDialog mMsgBox = new Msgbox.MsgDialog(null);
                mMsgBox.TipsIndex = 48;
                mMsgBox.ShowDialog();
                mMsgBox.Close();
            }
            // In auto mode the page-turn tip is restored, except in Book mode when ZpMode is not
            // 0.
            if(CfgHandle.iAutoWiseFlag)
            {
                if (CfgHandle.iModuleType != (int)ModuleType.Book || CfgHandle.BookParmObj.ZpMode == 0)
                {
                    ChangePageTips.SetResourceReference(TextBlock.TextProperty, "Tips_ChangePage");
                }
            }
            CameraHelp.ClearMemory();
        }

        /// <summary>
        /// Called with a path pointer when a capture finishes. MultiCutPro is queued on the
        /// window's dispatcher with BeginInvoke and 0 is returned at once, so the work runs later
        /// on the UI thread. The pointer is read only then, so the string it points to must still
        /// be valid when MultiCutPro runs.
        /// </summary>
        public int Pro_MultiCutCallback(IntPtr path,bool finish)
        {
            this.Dispatcher.BeginInvoke(new MultiCutProDelegate(MultiCutPro), path,finish);
            return 0;
        }
        /// <summary>
        /// Handles one captured image on the UI thread. It signals the attached serial or HID
        /// device, closes the wait dialog, then names or converts the image per DocumentParmObj.
        /// Image formats are moved to the chosen name. Format 4 with PageType 0 becomes a PDF
        /// through JpgToPdf. Formats 6 to 9 collect paths and run OCR into one output when finish
        /// is true. The result is then listed, ImagesMerge checks for a complete page set, and
        /// order text is refreshed when an image was inserted.
        /// </summary>
        public void MultiCutPro(IntPtr path,bool finish)
        {
            iStillPhotoStatus = true;

            if (UsartHelp.ch340Flag && CameraHelp.IsWenGaoTai == 1)
            {
                //连接文高设备close hid for radium

                if (IsDocument == 1)
                {
                    UsartHelp.mSerialPort.Write(txbufToRadium, 0, txbufToRadium.Length);
                }
            }
            else if (CameraHelp.CheckHaveHidDevice(0) == 1)
            {
                //连接非文高设备,open hid for radium
                CameraHelp.SendHidCmd(5);
                CfgHandle.WriteMessage("SendHidCmd(5)");
            }

            StopWaitDialog();  
            // The pointer from the callback is converted to a path only here, after the dispatcher
            // hop.
            string newpath = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(path);
            CfgHandle.WriteMessage("MultiCutPro:" + newpath);


            // Renaming is skipped only for Format 4 or 3 together with PageType 1; those captures
            // are listed under the library's own path. Example: Format 0 with PageType 1 is
            // renamed, while Format 4 with PageType 1 is not.
            if (CfgHandle.DocumentParmObj.Format != 4 || CfgHandle.DocumentParmObj.PageType != 1)//single page or other format,Ocr mult page is after When we click end
            {
                if (CfgHandle.DocumentParmObj.Format != 3 || CfgHandle.DocumentParmObj.PageType != 1)
                {
                    // The base name defaults to a timestamp. NameType 0 swaps in prefix plus
                    // number and calls NumberToFront, and NumberToBack is called if the PDF
                    // conversion below fails.
                    string str = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    if (CfgHandle.DocumentParmObj.NameType == 0)
                    {
                        str = DocumentMod.PrefixTextBox.Text + CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                        CfgHandle.NumberToFront(this);
                    }
                    if (CfgHandle.DocumentParmObj.Format == 4 && CfgHandle.DocumentParmObj.PageType == 0)
                    {// imageTopdf
                        string pdfdpath = CfgHandle.FolderPath + "\\" + str + ".pdf";
                        
                        if (CfgHandle.DocumentParmObj.Format == 6)
                        {
                            pdfdpath = CfgHandle.FolderPath + "\\" + str + ".txt";
                        }
                        else if (CfgHandle.DocumentParmObj.Format == 7)
                        {
                            pdfdpath = CfgHandle.FolderPath + "\\" + str + ".doc";
                        }
                        else if (CfgHandle.DocumentParmObj.Format == 8)
                        {
                            pdfdpath = CfgHandle.FolderPath + "\\" + str + ".xls";
                        }
                        else if (CfgHandle.DocumentParmObj.Format == 9)
                        {
                            pdfdpath = CfgHandle.FolderPath + "\\" + str + ".pdf";
                        }

                        byte[] buf1 = System.Text.Encoding.Default.GetBytes(pdfdpath);
                        byte[] buf2 = System.Text.Encoding.Default.GetBytes(newpath);
                        // The output PDF path is passed first and the source image second. A
                        // non-zero result shows tip 2 and returns, so nothing is listed or merged.
                        int ret = PdfHelp.JpgToPdf(buf1, buf2);
                        if (ret != 0)
                        {
                            CfgHandle.NumberToBack(this);
                            new Msgbox.MsgDialog { TipsIndex = 2 }.ShowDialog();
                            return;
                        }
                        newpath = pdfdpath;
                    }
                    else//other format
                    {
                        try
                        {
                            string picFix = "";
                            string OcrPath = "";
                            // Formats 6 to 9 are OCR outputs whose extensions are chosen here: 6
                            // gives .txt, 7 .doc, 8 .xls and 9 .pdf.
                            if (CfgHandle.DocumentParmObj.Format == 6 || CfgHandle.DocumentParmObj.Format == 7
                                || CfgHandle.DocumentParmObj.Format == 8 || CfgHandle.DocumentParmObj.Format == 9)
                            {
                                picFix = ".pdf";
                                if (CfgHandle.DocumentParmObj.Format == 6)
                                {
                                    picFix = ".txt";
                                }
                                else if (CfgHandle.DocumentParmObj.Format == 7)
                                {
                                    picFix = ".doc";
                                }
                                else if (CfgHandle.DocumentParmObj.Format == 8)
                                {
                                    picFix = ".xls";
                                }
                                else if (CfgHandle.DocumentParmObj.Format == 9)
                                {
                                    picFix = ".pdf";
                                }
                                OcrPath = CfgHandle.FolderPath + "\\" + str + picFix;
                                // An empty OCR language shows tip 14 and returns before the
                                // capture is collected, so that image never joins the batch.
                                string ret = CfgHandle.GetModule_OcrLanguage(this);
                                if (ret == "")
                                {
                                    new Msgbox.MsgDialog { TipsIndex = 14 }.ShowDialog();
                                    return;
                                }

                                // Every capture is collected. OCR runs only on the call with
                                // finish true, over all collected paths into one file.
                                MultiCutPathList.Add(newpath);
                                
                                if(finish)
                                {
                                    CfgHandle.WriteMessage("01");
                                    for (int n = 0; n < MultiCutPathList.Count; n++)
                                    {
                                        CfgHandle.WriteMessage(MultiCutPathList[n]);
                                        byte[] path1 = Encoding.Default.GetBytes(MultiCutPathList[n]);
                                        CameraHelp.OcrAddImageFile(path1);
                                    }
                                    byte[] path2 = System.Text.Encoding.Default.GetBytes(OcrPath);
                                    byte[] path3 = System.Text.Encoding.Default.GetBytes(ret);
                                    
                                    // Language and output path are passed after all images are
                                    // queued. The modal ProcessDlg keeps this method waiting until
                                    // it closes, and only then are the source images deleted.
                                    CameraHelp.OcrRecogMultiFile(path3, path2);
                                    iProcessDialogex = new ProcessDlg();
                                    CfgHandle.WriteMessage("open processdlg");
                                    OcrModule.iProDiaFlag = true;///add
                                    iProcessDialogex.Owner = this;
                                    iProcessDialogex.ShowDialog();
                                    CfgHandle.WriteMessage("kill processdlg");
                                    for (int n = 0; n < MultiCutPathList.Count; n++)
                                    {
                                        File.Delete(MultiCutPathList[n]);
                                    }
                                }
                                // OcrPath is logged and passed to ShowAtList on every call,
                                // whether or not finish was set.
                                CfgHandle.WriteMessage("MultiCut:"+OcrPath);
                                ShowAtList(OcrPath, 120, 90, true);
                            }
                            else//JPG or BMP or PNG or TIF or gif
                            {
                                // The extension is the last four characters of the captured path,
                                // for example .jpg from C:\out\img.jpg.
                                picFix = newpath.Substring(newpath.Length - 4, 4); ;
                                OcrPath = CfgHandle.FolderPath + "\\" + str + picFix;
                                FileInfo fil = new FileInfo(newpath);
                                // If MoveTo throws, the catch skips the assignment below, and
                                // newpath keeps the original capture path.
                                fil.MoveTo(OcrPath);
                            }
                            newpath = OcrPath;
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            // For Formats 6 to 9, OcrPath was already passed to ShowAtList above and is passed
            // again here.
            ShowAtList(newpath, 120, 90, true);
            // ImagesMerge compares PhotoList's count with PageType and acts only in Document mode.
            ImagesMerge();

            {
                    // When isInsertImage is set, UpdateItemOrderText runs 30 ms later from a
                    // one-shot timer that stops itself on its first tick.
                    if (isInsertImage)
                    {
                    System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
                    timer.Interval = new TimeSpan(0, 0, 0, 0, 30);
                    timer.Tick += delegate
                    {
                        timer.Stop();
                        UpdateItemOrderText();
                    };
                    timer.Start();
                }
            }
            
        }
        /// <summary>
        /// Same pattern as Pro_MultiCutCallback for still shots: StillShootPro is queued with the
        /// path pointer and format code, and 0 is returned immediately.
        /// </summary>
        public int Pro_StillShootCallback(IntPtr path, int format)//(string filepath)
        {
            this.Dispatcher.BeginInvoke(new StillShootProDelegate(StillShootPro), path, format);
            return 0;
        }
    }
}
