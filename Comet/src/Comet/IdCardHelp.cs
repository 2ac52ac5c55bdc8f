/*
 * Reads an ID card through CameraHelp's native calls, fills the eight text boxes of the main
 * window's ID info window, and records the card's fields in a file under CfgHandle.FolderPath.
 * Both methods clear RecogNumStr on entry and return it, so the caller gets the card number after
 * a read and an empty string when the read fails. On a failed read the method returns at once, and
 * a DispatcherTimer clears the info window and shows an error dialog about 200 ms later.
 * RecogCardEx adds a row to a CSV file. RecogCardEx2 builds a ten-item row and, when CertParmObj
 * selects a spreadsheet format, copies a template into place and passes the row to the matching
 * CSVHelper writer, reporting the sheet's path through its ref parameter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using System.Timers;
using System.Windows.Forms;
using comet.Msgbox;

namespace comet
{
    public class IdCardHelp
    {
        #region Variable
        /// <summary>
        /// Last card number read, shared by both methods. Each method resets it to empty on entry,
        /// so after a failed read it stays empty and the early return hands back an empty string.
        /// </summary>
        public static string RecogNumStr = "";
        public static string TempCardNumStr = "";
        public static int IdCardCount = 0;
        #endregion

        /// <summary>
        /// 识别二代证信息
        /// </summary>       
        public static string RecogCardEx(MainWindow WIN, bool isShowTips)
        {
            RecogNumStr = "" ;

            // The image path has a fixed name, so every call passes the same file to the reader.
            string strBmpPath = CfgHandle.FolderPath  + "\\card.bmp";
            // The path goes to the native reader as bytes in Encoding.Default, the process's
            // default code page, not as a .NET string.
            byte[] bytesPathName = System.Text.Encoding.Default.GetBytes(strBmpPath);
            int iRet = CameraHelp.readIdCard(bytesPathName);
            // Any nonzero result counts as a failed read, and none of the field reads or the CSV
            // write below run.
            if (iRet != 0)
            {
                DispatcherTimer timerMessage;
                timerMessage = new DispatcherTimer();
                // The timer stops itself on its first tick, so the cleanup and dialog run once,
                // about 200 ms after this method has already returned.
                timerMessage.Interval = new TimeSpan(0, 0, 0, 0, 200);
                timerMessage.Tick += (c, e) =>
                {
                    timerMessage.Stop();
                    WIN.iIdInfoWindow.NameTextBox.Text = "";
                    WIN.iIdInfoWindow.SexTextBox.Text = "";
                    WIN.iIdInfoWindow.NationTextBox.Text = "";
                    WIN.iIdInfoWindow.BornTextBox.Text = "";
                    WIN.iIdInfoWindow.AddressTextBox.Text = "";
                    WIN.iIdInfoWindow.NumTextBox.Text = "";
                    WIN.iIdInfoWindow.OfficeTextBox.Text = "";
                    WIN.iIdInfoWindow.EffectiveTextBox.Text = "";

                    WIN.iIdInfoWindow.Visibility = Visibility.Hidden;

                    // ShowDialog is modal, so the tick handler blocks until the user closes the
                    // dialog.
                    new MsgDialog() { TipsIndex = 26 }.ShowDialog();
                };
                timerMessage.Start();
                return RecogNumStr;
            }
            // Eleven slots, but only indexes 0 to 7 are filled below. The rest stay null in the
            // row passed to WriteCSV.
            string[] strs = new string[11];
            IntPtr iStr;
            string aStr;

            iStr = CameraHelp.GetCardInfo(0);  //姓名 
            // PtrToStringAnsi copies the native null-terminated ANSI text into a managed string
            // and returns null for IntPtr.Zero.
            aStr = Marshal.PtrToStringAnsi(iStr);
            strs[0] = aStr;
            WIN.iIdInfoWindow.NameTextBox.Text = strs[0];

            iStr = CameraHelp.GetCardInfo(1);   //性别
            aStr = Marshal.PtrToStringAnsi(iStr);
            strs[1] = aStr;
            WIN.iIdInfoWindow.SexTextBox.Text = strs[1];

            iStr = CameraHelp.GetCardInfo(2);  //民族
            aStr = Marshal.PtrToStringAnsi(iStr);
            strs[2] = aStr;
            WIN.iIdInfoWindow.NationTextBox.Text = strs[2];


            iStr = CameraHelp.GetCardInfo(3);  //出生
            aStr = Marshal.PtrToStringAnsi(iStr);
            strs[3] = aStr;
            WIN.iIdInfoWindow.BornTextBox.Text = strs[3];

            iStr = CameraHelp.GetCardInfo(4);   //住址
            aStr = Marshal.PtrToStringAnsi(iStr);
            strs[4] = aStr;
            WIN.iIdInfoWindow.AddressTextBox.Text = strs[4];

            iStr = CameraHelp.GetCardInfo(5);   //号码
            aStr = Marshal.PtrToStringAnsi(iStr);
            RecogNumStr = aStr;
            WIN.iIdInfoWindow.NumTextBox.Text = RecogNumStr;
            // Only the CSV copy of the number gets a trailing apostrophe. The text box and the
            // returned RecogNumStr keep the bare value.
            strs[5] = aStr + "'";

            iStr = CameraHelp.GetCardInfo(6); //签发机关
            aStr = Marshal.PtrToStringAnsi(iStr);
            strs[6] = aStr;
            WIN.iIdInfoWindow.OfficeTextBox.Text = strs[6];

            iStr = CameraHelp.GetCardInfo(7);      //有效日期
            aStr = Marshal.PtrToStringAnsi(iStr);
            strs[7] = aStr;
            iStr = CameraHelp.GetCardInfo(8);
            aStr = Marshal.PtrToStringAnsi(iStr);
            // Fields 7 and 8 are joined with a hyphen into one validity range, e.g. "20150101" and
            // "20350101" become "20150101-20350101".
            strs[7] = strs[7] + "-" + aStr;
            WIN.iIdInfoWindow.EffectiveTextBox.Text = strs[7];

            // The info window is positioned and shown only when pLangusge is 0. Its text boxes are
            // filled above either way.
            if (CfgHandle.pLangusge == 0)
            {
                // Top comes from the main window's ActualHeight, not its Top. For example, a
                // height of 768 puts the info window at 526.
                WIN.iIdInfoWindow.Top = (WIN.ActualHeight - 242);
                WIN.iIdInfoWindow.Left = (WIN.Left);
                // Owner is set before Show so that the info window is owned by the main window.
                WIN.iIdInfoWindow.Owner = WIN;
                WIN.iIdInfoWindow.Show();
            }


            List<string[]> csvStrs = new List<string[]>();
            csvStrs.Add(strs);

            string strCsvPath = CfgHandle.FolderPath + "\\IdCardEx.csv";
            // A nonzero result from WriteCSV shows tip 27, but the card number is still returned.
            iRet = CSVHelper.WriteCSV(strCsvPath, csvStrs);
            if (iRet != 0)
            {
                new MsgDialog() { TipsIndex = 27 }.ShowDialog();
            }
            return RecogNumStr;
        }

        /// <summary>
        /// 识别二代证信息2
        /// </summary>       
        public static string RecogCardEx2(MainWindow WIN, bool isShowTips,ref string desExcelPath)
        {
            RecogNumStr = "";
            // This variant uses a jpg under TempImages. The same path is also stored as the last
            // item of the row.
            string strBmpPath = CfgHandle.FolderPath + "\\TempImages\\card.jpg";
            byte[] bytesPathName = System.Text.Encoding.Default.GetBytes(strBmpPath);
            int iRet;
                // The native read and its failure check run only when Format is 2 or 3 or NameType
                // is 2, and pLangusge is 0. Otherwise the fields below are fetched without calling
                // readIdCard.
                if (CfgHandle.CertParmObj.Format == 3 || CfgHandle.CertParmObj.Format == 2|| CfgHandle.CertParmObj.NameType == 2)
                {
                    if (CfgHandle.pLangusge == 0)
                    {
                        iRet = CameraHelp.readIdCard(bytesPathName);
                        if (iRet != 0)
                        {
                            DispatcherTimer timerMessage;
                            timerMessage = new DispatcherTimer();
                            timerMessage.Interval = new TimeSpan(0, 0, 0, 0, 200);
                            timerMessage.Tick += (c, e) =>
                            {
                                timerMessage.Stop();
                                WIN.iIdInfoWindow.NameTextBox.Text = "";
                                WIN.iIdInfoWindow.SexTextBox.Text = "";
                                WIN.iIdInfoWindow.NationTextBox.Text = "";
                                WIN.iIdInfoWindow.BornTextBox.Text = "";
                                WIN.iIdInfoWindow.AddressTextBox.Text = "";
                                WIN.iIdInfoWindow.NumTextBox.Text = "";
                                WIN.iIdInfoWindow.OfficeTextBox.Text = "";
                                WIN.iIdInfoWindow.EffectiveTextBox.Text = "";

                                WIN.iIdInfoWindow.Visibility = Visibility.Hidden;

                                new MsgDialog() { TipsIndex = 26 }.ShowDialog();
                            };
                            timerMessage.Start();
                            return RecogNumStr;
                        }

                    }
                }
            // Row order handed to every sheet writer: name, sex, nation, birth date, address,
            // number, issuing office, validity range, timestamp, image path.
            List<string> pretable = new List<string>();
            IntPtr iStr;
            string aStr;

            iStr = CameraHelp.GetCardInfo(0);  //姓名 
            aStr = Marshal.PtrToStringAnsi(iStr);
            pretable.Add(aStr);
            WIN.iIdInfoWindow.NameTextBox.Text = aStr;

            iStr = CameraHelp.GetCardInfo(1);   //性别
            aStr = Marshal.PtrToStringAnsi(iStr);
            pretable.Add(aStr);
            WIN.iIdInfoWindow.SexTextBox.Text = aStr;

            iStr = CameraHelp.GetCardInfo(2);  //民族
            aStr = Marshal.PtrToStringAnsi(iStr);
            pretable.Add(aStr);
            WIN.iIdInfoWindow.NationTextBox.Text = aStr;


            iStr = CameraHelp.GetCardInfo(3);  //出生
            aStr = Marshal.PtrToStringAnsi(iStr);
            // An eight-digit date is dotted in two steps. For example, "19900101" becomes
            // "1990.0101" after the first insert and "1990.01.01" after the second.
            if (aStr.Length > 4)
            {
                aStr = aStr.Insert(4, ".");
                aStr = aStr.Insert(7, ".");
            }
            pretable.Add(aStr);
            WIN.iIdInfoWindow.BornTextBox.Text = aStr;

            iStr = CameraHelp.GetCardInfo(4);   //住址
            aStr = Marshal.PtrToStringAnsi(iStr);
            pretable.Add(aStr);
            WIN.iIdInfoWindow.AddressTextBox.Text = aStr;

            iStr = CameraHelp.GetCardInfo(5);   //号码
            aStr = Marshal.PtrToStringAnsi(iStr);
            RecogNumStr = aStr;
            WIN.iIdInfoWindow.NumTextBox.Text = RecogNumStr;
            pretable.Add(aStr);

            iStr = CameraHelp.GetCardInfo(6); //签发机关
            aStr = Marshal.PtrToStringAnsi(iStr);
            pretable.Add(aStr);
            WIN.iIdInfoWindow.OfficeTextBox.Text = aStr;

            iStr = CameraHelp.GetCardInfo(7);      //有效日期
            aStr = Marshal.PtrToStringAnsi(iStr);
            // Despite its name, sTempYear holds the whole start-end validity range, built as in
            // RecogCardEx.
            string sTempYear = aStr;
            iStr = CameraHelp.GetCardInfo(8);
            aStr = Marshal.PtrToStringAnsi(iStr);
            sTempYear = sTempYear + "-" + aStr;
            WIN.iIdInfoWindow.EffectiveTextBox.Text = sTempYear;
            pretable.Add(sTempYear);

            // In a custom format the "/" is replaced by the current culture's date separator. HH
            // gives a 24-hour clock.
            string sTempDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            pretable.Add(sTempDate);
            pretable.Add(strBmpPath);



            // Any exception while copying a template or writing a register is caught here and
            // shows tip 27, as a false return from a writer does.
            try
            {
                // isSelect stays false if ExcelModel matches none of the branches, so an unknown
                // model also shows tip 27.
                bool isSelect = false;
                // A sheet is written only for Format 2 or 3. Otherwise desExcelPath keeps the
                // caller's value and nothing is recorded.
                if (CfgHandle.CertParmObj.Format == 3 || CfgHandle.CertParmObj.Format == 2)
                {
                    string strExcelModel, strExcelPath;
                    if (CfgHandle.CertParmObj.ExcelModel == 0)
                    {
                        strExcelModel = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\IdCardEx.xls";
                        desExcelPath = CfgHandle.FolderPath + "\\IdCardEx.xls";
                        // The template is copied only when the register is missing, so an existing
                        // register is kept and passed to the writer. File.Copy without overwrite
                        // would throw if the file already existed.
                        if (!File.Exists(desExcelPath))
                        {
                            File.Copy(strExcelModel, desExcelPath);
                        }                       
                       isSelect = CSVHelper.WriteIdCardInfoToExcel(desExcelPath, pretable);
                    }
                   else if (CfgHandle.CertParmObj.ExcelModel == 3)
                    {
                        strExcelModel = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\Resume.xls";
                        desExcelPath = CfgHandle.FolderPath + "\\Resume.xls";
                        if (!File.Exists(desExcelPath))
                        {
                            File.Copy(strExcelModel, desExcelPath);
                        }
                        isSelect = CSVHelper.WriteResumeExcel(desExcelPath, pretable);
                    }
                    else if (CfgHandle.CertParmObj.ExcelModel == 2)
                    {
                        strExcelModel = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\Driver.xls";
                        desExcelPath = CfgHandle.FolderPath + "\\Driver.xls";
                        if (!File.Exists(desExcelPath))
                        {
                            File.Copy(strExcelModel, desExcelPath);
                        }
                        isSelect = CSVHelper.WriteDriverExcel(desExcelPath, pretable);
                    }
                    else if (CfgHandle.CertParmObj.ExcelModel == 1)
                    {
                        strExcelModel = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\Employee.xls";
                        desExcelPath = CfgHandle.FolderPath + "\\Employee.xls";
                        if (!File.Exists(desExcelPath))
                        {
                            File.Copy(strExcelModel, desExcelPath);
                        }
                        isSelect = CSVHelper.WriteEmployeeExcel(desExcelPath, pretable);
                    }
                    else if (CfgHandle.CertParmObj.ExcelModel == 7)
                    {
                        strExcelModel = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\Books.xls";
                        // For models 4 to 8 the register's file name differs from its template's
                        // file name, so the exists check and the copy target must use
                        // desExcelPath.
                        desExcelPath = CfgHandle.FolderPath + "\\图书借阅登记表.xls";
                        if (!File.Exists(desExcelPath))
                        {
                            File.Copy(strExcelModel, desExcelPath);
                        }
                        isSelect =  CSVHelper.WriteBooksExcel(desExcelPath, pretable); 
                    }
                    else if (CfgHandle.CertParmObj.ExcelModel == 4)
                    {
                        strExcelModel = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\Company.xls";
                        desExcelPath = CfgHandle.FolderPath + "\\公司来访人员登记表.xls";
                        if (!File.Exists(desExcelPath))
                        {
                            File.Copy(strExcelModel, desExcelPath);
                        }
                        isSelect = CSVHelper.WriteCompanyExcel(desExcelPath, pretable);
                    }
                    else  if (CfgHandle.CertParmObj.ExcelModel == 8)
	        {
		         // Model 8 follows the same pattern: copy the Medicine template if missing, then
		         // pass the row to WriteMedicineExcel.
		         strExcelModel = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\Medicine.xls";
                        desExcelPath = CfgHandle.FolderPath + "\\处方药销售登记表.xls";
                        if (!File.Exists(desExcelPath))
                        {
                            File.Copy(strExcelModel, desExcelPath);
                        }
                        isSelect = CSVHelper.WriteMedicineExcel(desExcelPath, pretable);
            }
                    else if (CfgHandle.CertParmObj.ExcelModel == 5)
                    {
                        strExcelModel = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\Apply.xls";
                        desExcelPath = CfgHandle.FolderPath + "\\应聘人员登记表.xls";
                        if (!File.Exists(desExcelPath))
                        {
                            File.Copy(strExcelModel, desExcelPath);
                        }
                        isSelect = CSVHelper.WriteApplyExcel(desExcelPath, pretable);
                    }
                    else if (CfgHandle.CertParmObj.ExcelModel == 6)
                    {
                        strExcelModel = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\School.xls";
                        desExcelPath = CfgHandle.FolderPath + "\\学校来访登记表.xls";
                        if (!File.Exists(desExcelPath))
                        {
                            File.Copy(strExcelModel, desExcelPath);
                        }
                        isSelect = CSVHelper.WriteSchoolExcel(desExcelPath, pretable);
                    }

                    // A writer that returns false shows the same tip as an exception caught below.
                    if (!isSelect)
                    {
                        new MsgDialog() { TipsIndex = 27 }.ShowDialog();
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions from File.Copy or any writer end here. desExcelPath may already point
                // at a file that was not written.
                new MsgDialog() { TipsIndex = 27 }.ShowDialog();
            }
            // The info window appears only for pLangusge 0 with Format 2 or 3, after the sheet
            // step and after any error dialog there has been closed.
            if (CfgHandle.pLangusge == 0)
            {
                if (CfgHandle.CertParmObj.Format == 3|| CfgHandle.CertParmObj.Format == 2)
                {
                    WIN.iIdInfoWindow.Top = (WIN.ActualHeight - 242);
                    WIN.iIdInfoWindow.Left = (WIN.Left);
                    WIN.iIdInfoWindow.Owner = WIN;
                    WIN.iIdInfoWindow.Show();
                }
            }
            // The card number is returned even when the sheet write failed, since RecogNumStr was
            // set before the write.
            return RecogNumStr;
        }
    }
}
