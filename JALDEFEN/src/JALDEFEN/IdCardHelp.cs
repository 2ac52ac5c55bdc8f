/*
 * Reads identity card data through native calls and returns the card number. It also fills the
 * info window on MainWindow and saves the record. RecogCard runs recognition on a stored image
 * through CmRecongize.dll, parses the CSV at the output path plus ".csv", and marks repeated
 * numbers with a counter suffix. RecogCardEx and RecogCardEx2 instead trigger
 * CameraHelp.readIdCard and pull nine fields one by one with GetCardInfo. The first writes a CSV
 * row; the second appends to an Excel register chosen by CfgHandle.CertParmObj. All three share
 * the static RecogNumStr and clear it on entry, so any early return yields an empty string.
 */
using comet;
using Commen;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.IO;
using JALDEFEN.WebSet;
using JALDEFEN.Msgbox;

namespace JALDEFEN
{
    public class IdCardHelp
    {
        /// <summary>
        /// Result of the latest recognition call, shared by all Recog methods; each resets it to
        /// empty first, so a failure path returns "".
        /// </summary>
        public static string RecogNumStr = "";
        /// <summary>
        /// Bare number from the previous successful RecogCard parse, used to detect the same card
        /// being read again.
        /// </summary>
        public static string TempCardNumStr = "";
        /// <summary>
        /// How many times in a row RecogCard has seen TempCardNumStr; it is 0 on the first read of
        /// a number.
        /// </summary>
        public static int IdCardCount = 0;
       
        /// <summary>
        /// Native recognizer taking an image path, an image count, a card type and an output base
        /// path; RecogCard treats a zero-length returned string as failure.
        /// </summary>
        [DllImport("CmRecongize.dll", EntryPoint = "ReadCard")]
        extern public static string ReadCard(string listFilePath, int count, int type, string filePath);



        /// <summary>
        /// Native barcode reader over image files, using the same path and count convention as
        /// ReadCard.
        /// </summary>
        [DllImport("CmRecongize.dll", EntryPoint = "ReadBarCode")]
        extern public static string ReadBarCode(string listFilePath, int count, string filePath);

        /// <summary>
        /// Native barcode reader over an in-memory pixel buffer described by width, height and bits
        /// per pixel.
        /// </summary>
        [DllImport("CmRecongize.dll", EntryPoint = "ReadBarCode2")]
        extern public static string ReadBarCode2(byte[] byt, int width, int height, int bpp);

        /// <summary>
        /// Only the first path is passed, with the array length as the count, so the array needs at
        /// least one element or listFilePath[0] throws.
        /// </summary>
        public static string ReadIDCard(string[] listFilePath, int cardType, string filePath)
        {
            // 识别

            return ReadCard(listFilePath[0], listFilePath.Length, cardType, filePath);
        }

        //filepath为图像存储的的路径
        public static string RecogCard(MainWindow WIN, string filepath, bool isShowTips)
        {
            RecogNumStr = "";
            List<string[]> tempData = new List<string[]>();
            // A missing image file skips all work and returns the empty string set just above.
            if (File.Exists(filepath))
            {
                // The base path without an extension goes to the native call; ".csv" is appended
                // only afterwards to locate the file to parse.
                var tempfilePath = CfgHandle.FolderPath + @"\IdCard";
                var tempcard = ReadCard(filepath, 1, 2, tempfilePath);
                tempfilePath += ".csv";
                // An empty native result counts as failure: the optional tips dialog is shown, the
                // CSV is not read, and "" is returned.
                if (tempcard.Length <= 0)
                {
                    if (isShowTips)
                    {
                        // TipsIndex selects the message the dialog shows; recognition failure uses
                        // 5 here and a CSV read error uses 6 below.
                        var dialog = new MsgDialog { TipsIndex = 5 };
                        dialog.ShowDialog();
                    }
                    return RecogNumStr;
                }
                // If the CSV is absent, RecogNumStr stays empty even though recognition returned
                // text.
                if (File.Exists(tempfilePath))
                {
                    tempData.Clear();
                    // A nonzero result from ReadCSV is a read error and is handled like a
                    // recognition failure.
                    int readerr = CSVHelper.ReadCSV(tempfilePath, tempData);
                    if (readerr != 0)
                    {
                        if (isShowTips)
                        {
                            var dialog = new MsgDialog { TipsIndex = 6 };
                            dialog.ShowDialog();
                        }
                        return RecogNumStr;
                    }
                    // Only the last row is used, and only when it has at least seven columns;
                    // column 6 holds the number.
                    string[] strs = tempData[tempData.Count - 1];
                    if (strs.Length > 6)
                    {
                        // The final character of column 6 is dropped, so a 19-character cell
                        // yields an 18-character number.
                        RecogNumStr = strs[6].Substring(0, strs[6].Length - 1);
                        // A new number resets the counter, while the same number again gets a
                        // suffix. Reading N three times returns "N", "N_1", "N_2", then reading M
                        // returns "M" with the count back at 0. TempCardNumStr keeps the bare
                        // number, so the suffix never affects this comparison.
                        if (RecogNumStr != TempCardNumStr)
                        {
                            TempCardNumStr = RecogNumStr;
                            IdCardCount = 0;
                        }
                        else
                        {
                            ++IdCardCount;
                            RecogNumStr = RecogNumStr + "_" + Convert.ToString(IdCardCount);
                        }
                    }
                }

            }
            return RecogNumStr;
        }

        /// <summary>
        /// Reads a card through CameraHelp, fills the info window field by field, shows it for
        /// language 0, and writes one CSV row to IdCardEx.csv.
        /// </summary>
        public static string RecogCardEx(MainWindow WIN, bool isShowTips)
        {
            RecogNumStr = "";


            // Converted with Encoding.Default to a byte array for the native reader.
            var filepath = CfgHandle.FolderPath + @"\card.bmp";
            var cfilepath = Encoding.Default.GetBytes(filepath);

            int ret = CameraHelp.readIdCard(cfilepath);
            // A nonzero return from readIdCard means no card was read.
            if (ret != 0)
            {
                // The reset runs on the dispatcher about 200 ms later, after this method has
                // already returned "". Stopping the timer first makes the tick run once. The tick
                // clears all eight text boxes, hides the window and shows the tips dialog.
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 0, 0, 200);
                timer.Tick += (object s, EventArgs e) =>
                {
                    timer.Stop();
                    WIN.iIdInfoWindow.NameTextBox.Text = "";
                    WIN.iIdInfoWindow.SexTextBox.Text = "";
                    WIN.iIdInfoWindow.NationTextBox.Text = "";
                    WIN.iIdInfoWindow.BornTextBox.Text = "";
                    WIN.iIdInfoWindow.AddressTextBox.Text = "";
                    WIN.iIdInfoWindow.NumTextBox.Text = "";
                    WIN.iIdInfoWindow.OfficeTextBox.Text = "";
                    WIN.iIdInfoWindow.EffectiveTextBox.Text = "";
                    WIN.iIdInfoWindow.Visibility = Visibility.Hidden;
                    var dialog = new MsgDialog { TipsIndex = 21 };
                    dialog.ShowDialog();
                };
                timer.Start();

                return RecogNumStr;
            }

            // Eleven slots are allocated, but only indices 0 to 7 are filled; the rest stay null
            // in the CSV row.
            string[] cardInfo = new string[11];
            // GetCardInfo indices follow the boxes they fill: 0 name, 1 sex, 2 nation, 3 birth, 4
            // address, 5 number, 6 office, and 7 and 8 the validity start and end. Each pointer is
            // read as an ANSI string.
            IntPtr pStr = CameraHelp.GetCardInfo(0);
            string str = Marshal.PtrToStringAnsi(pStr);

            cardInfo[0] = str;
            WIN.iIdInfoWindow.NameTextBox.Text = cardInfo[0];
            pStr = CameraHelp.GetCardInfo(1);
            str = Marshal.PtrToStringAnsi(pStr);
            cardInfo[1] = str;
            WIN.iIdInfoWindow.SexTextBox.Text = cardInfo[1];
            pStr = CameraHelp.GetCardInfo(2);
            str = Marshal.PtrToStringAnsi(pStr);
            cardInfo[2] = str;
            WIN.iIdInfoWindow.NationTextBox.Text = cardInfo[2];
            pStr = CameraHelp.GetCardInfo(3);
            str = Marshal.PtrToStringAnsi(pStr);
            cardInfo[3] = str;
            WIN.iIdInfoWindow.BornTextBox.Text = cardInfo[3];
            pStr = CameraHelp.GetCardInfo(4);
            str = Marshal.PtrToStringAnsi(pStr);
            cardInfo[4] = str;
            WIN.iIdInfoWindow.AddressTextBox.Text = cardInfo[4];
            pStr = CameraHelp.GetCardInfo(5);
            str = Marshal.PtrToStringAnsi(pStr);
            // The number is returned and displayed bare, while the CSV copy in slot 5 has an
            // apostrophe appended.
            RecogNumStr = str;
            WIN.iIdInfoWindow.NumTextBox.Text = RecogNumStr;
            cardInfo[5] = str + "'";
            pStr = CameraHelp.GetCardInfo(6);
            str = Marshal.PtrToStringAnsi(pStr);
            cardInfo[6] = str;
            WIN.iIdInfoWindow.OfficeTextBox.Text = cardInfo[6];
            pStr = CameraHelp.GetCardInfo(7);
            str = Marshal.PtrToStringAnsi(pStr);
            cardInfo[7] = str;
            pStr = CameraHelp.GetCardInfo(8);
            str = Marshal.PtrToStringAnsi(pStr);
            // Validity start and end are joined into one value, so start "A" and end "B" give
            // "A-B".
            cardInfo[7] += "-";
            cardInfo[7] += str;
            WIN.iIdInfoWindow.EffectiveTextBox.Text = cardInfo[7];


            // Fields are filled regardless of language, but the window is only positioned and
            // shown when CfgHandle.pLangusge is 0.
            if (CfgHandle.pLangusge == 0)
            {
                // Aligned with the main window's left edge, with Top set to 242 less than the main
                // window's ActualHeight.
                WIN.iIdInfoWindow.Top = WIN.ActualHeight - 242;
                WIN.iIdInfoWindow.Left = WIN.Left;
                WIN.iIdInfoWindow.Owner = WIN;
                WIN.iIdInfoWindow.Show();
            }

            // One row is written to IdCardEx.csv; a nonzero WriteCSV result shows the error dialog
            // but does not change the returned number.
            List<string[]> tempData = new List<string[]>();
            tempData.Add(cardInfo);
            var tempfilePath = CfgHandle.FolderPath + @"\IdCardEx.csv";
            int writeerr = CSVHelper.WriteCSV(tempfilePath, tempData);
            if (writeerr != 0)
            {
                var dialog = new MsgDialog { TipsIndex = 22 };
                dialog.ShowDialog();
            }

            return RecogNumStr;
        }

        /// <summary>
        /// Variant that fills the window and adds the card to an Excel register. desExcelPath
        /// receives the register path only when a template branch runs; otherwise it keeps the
        /// caller's value.
        /// </summary>
        public static string RecogCardEx2(MainWindow WIN, bool isShowTips, ref string desExcelPath)
        {
            RecogNumStr = "";


            // This image path is also stored as the last column of the row.
            var filepath = CfgHandle.FolderPath + @"\TempImages\card.jpg";
            var cfilepath = Encoding.Default.GetBytes(filepath);
            // A card read is attempted only when pLangusge is 0 and the format is Excel or Excel
            // with image, or names come from card reading. In every other case no read happens
            // here, and the fields are taken from GetCardInfo directly.
            if (CfgHandle.pLangusge == 0)
            {
                if (CfgHandle.CertParmObj.Format == (int)CertFormat.EXCEL || CfgHandle.CertParmObj.Format == (int)CertFormat.EXCEL_IMG || CfgHandle.CertParmObj.NameType == (int)NameType.IDCARD_READ)
                {
                    int ret = CameraHelp.readIdCard(cfilepath);
                    if (ret != 0)
                    {
                        DispatcherTimer timer = new DispatcherTimer();
                        timer.Interval = new TimeSpan(0, 0, 0, 0, 200);
                        timer.Tick += (object s, EventArgs e) =>
                        {
                            timer.Stop();
                            WIN.iIdInfoWindow.NameTextBox.Text = "";
                            WIN.iIdInfoWindow.SexTextBox.Text = "";
                            WIN.iIdInfoWindow.NationTextBox.Text = "";
                            WIN.iIdInfoWindow.BornTextBox.Text = "";
                            WIN.iIdInfoWindow.AddressTextBox.Text = "";
                            WIN.iIdInfoWindow.NumTextBox.Text = "";
                            WIN.iIdInfoWindow.OfficeTextBox.Text = "";
                            WIN.iIdInfoWindow.EffectiveTextBox.Text = "";
                            WIN.iIdInfoWindow.Visibility = Visibility.Hidden;
                            var dialog = new MsgDialog { TipsIndex = 21 };
                            dialog.ShowDialog();
                        };
                        timer.Start();

                        return RecogNumStr;
                    }
                }
            }

            // Row order built below is name, sex, nation, birth date, address, number, office,
            // validity, timestamp and image path: ten entries passed to the Excel writers.
            List<string> cardInfo = new List<string>();
            IntPtr pStr = CameraHelp.GetCardInfo(0);
            string str = Marshal.PtrToStringAnsi(pStr);

            cardInfo.Add(str);
            WIN.iIdInfoWindow.NameTextBox.Text = str;
            pStr = CameraHelp.GetCardInfo(1);
            str = Marshal.PtrToStringAnsi(pStr);
            cardInfo.Add(str);
            WIN.iIdInfoWindow.SexTextBox.Text = str;
            pStr = CameraHelp.GetCardInfo(2);
            str = Marshal.PtrToStringAnsi(pStr);
            cardInfo.Add(str);
            WIN.iIdInfoWindow.NationTextBox.Text = str;
            pStr = CameraHelp.GetCardInfo(3);
            str = Marshal.PtrToStringAnsi(pStr);
            {
                //从身份证出生日期读取后为：yyyymmdd,增加.变为：yyyy.mm.dd
                if (str.Length > 4)
                {
                    // For example, "19900102" becomes "1990.0102" after Insert(4), then
                    // "1990.01.02" after Insert(7); index 7 accounts for the dot already added.
                    str = str.Insert(4, ".");
                    str = str.Insert(7, ".");
                }
            }
            cardInfo.Add(str);
            WIN.iIdInfoWindow.BornTextBox.Text = str;
            pStr = CameraHelp.GetCardInfo(4);
            str = Marshal.PtrToStringAnsi(pStr);
            cardInfo.Add(str);
            WIN.iIdInfoWindow.AddressTextBox.Text = str;
            pStr = CameraHelp.GetCardInfo(5);
            str = Marshal.PtrToStringAnsi(pStr);
            // Unlike RecogCardEx, the number goes into the row without an apostrophe.
            RecogNumStr = str;
            WIN.iIdInfoWindow.NumTextBox.Text = RecogNumStr;
            cardInfo.Add(str);
            pStr = CameraHelp.GetCardInfo(6);
            str = Marshal.PtrToStringAnsi(pStr);
            cardInfo.Add(str);
            WIN.iIdInfoWindow.OfficeTextBox.Text = str;
            pStr = CameraHelp.GetCardInfo(7);
            str = Marshal.PtrToStringAnsi(pStr);
            string expstr = str;
            pStr = CameraHelp.GetCardInfo(8);
            str = Marshal.PtrToStringAnsi(pStr);
            expstr += "-";
            expstr += str;
            WIN.iIdInfoWindow.EffectiveTextBox.Text = expstr;
            cardInfo.Add(expstr);
            // In a custom format, "/" is replaced by the current culture's date separator, so the
            // stored text may not contain slashes.
            string datestr = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            cardInfo.Add(datestr);
            cardInfo.Add(filepath);
          
            #region 增加excel路径
            // The writer is chosen by CertParmObj.ExcelModel. Each branch pairs a template in the
            // application's ExcelModel folder with a register file in FolderPath and calls its own
            // writer.
            bool isSuccess;
            try
            {

            
                // Only the Excel formats write anything; for other formats the success check below
                // is skipped too, since it sits inside this block.
                isSuccess = false;
                if (CfgHandle.CertParmObj.Format == (int)CertFormat.EXCEL || CfgHandle.CertParmObj.Format == (int)CertFormat.EXCEL_IMG)
                {
                
                      if (CfgHandle.CertParmObj.ExcelModel == (int)ExcelModel.GENERALTYPE_IDCARD)
                      {
                          var modelPath = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\IdCardEx.xls";
                          desExcelPath = CfgHandle.FolderPath + @"\IdCardEx.xls";
                          // The template is copied only on first use, so later calls append to the
                          // same register file. A missing template makes File.Copy throw, and the
                          // handler below shows the error dialog.
                          if (!File.Exists(desExcelPath))
                          {
                              File.Copy(modelPath, desExcelPath);
                          }
                          // The writer receives the ten-entry row, and its boolean result drives
                          // the dialog below.
                          isSuccess = CSVHelper.WriteIdCardInfoToExcel(desExcelPath, cardInfo);
                      }
                      else if (CfgHandle.CertParmObj.ExcelModel == (int)ExcelModel.GENERALTYPE_RESUME)
                      {
                          var modelPath = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\Resume.xls";
                          desExcelPath = CfgHandle.FolderPath + @"\Resume.xls";
                          if (!File.Exists(desExcelPath))
                          {
                              File.Copy(modelPath, desExcelPath);
                          }
                          isSuccess = CSVHelper.WriteResumeExcel(desExcelPath, cardInfo);
                      }
                      else if (CfgHandle.CertParmObj.ExcelModel == (int)ExcelModel.GENERALTYPE_DRIVERCARD)
                      {
                          var modelPath = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\Driver.xls";
                          desExcelPath = CfgHandle.FolderPath + @"\Driver.xls";
                          if (!File.Exists(desExcelPath))
                          {
                              File.Copy(modelPath, desExcelPath);
                          }
                          isSuccess = CSVHelper.WriteDriverExcel(desExcelPath, cardInfo);
                      }
                      else if (CfgHandle.CertParmObj.ExcelModel == (int)ExcelModel.GENERALTYPE_EMPLOYEE)
                      {
                          var modelPath = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\Employee.xls";
                          desExcelPath = CfgHandle.FolderPath + @"\Employee.xls";
                          if (!File.Exists(desExcelPath))
                          {
                              File.Copy(modelPath, desExcelPath);
                          }
                          isSuccess = CSVHelper.WriteEmployeeExcel(desExcelPath, cardInfo);
                      }
                      else if (CfgHandle.CertParmObj.ExcelModel == (int)ExcelModel.GENERALTYPE_BOOKSBLACK)
                      {
                          var modelPath = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\Books.xls";
                          desExcelPath = CfgHandle.FolderPath + @"\图书借阅登记表.xls";
                          if (!File.Exists(desExcelPath))
                          {
                              File.Copy(modelPath, desExcelPath);
                          }
                          isSuccess = CSVHelper.WriteBooksExcel(desExcelPath, cardInfo);
                      }
                      else if (CfgHandle.CertParmObj.ExcelModel == (int)ExcelModel.GENERALTYPE_COMPANylOG)
                      {
                          var modelPath = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\Company.xls";
                          desExcelPath = CfgHandle.FolderPath + @"\公司来访人员登记表.xls";
                          if (!File.Exists(desExcelPath))
                          {
                              File.Copy(modelPath, desExcelPath);
                          }
                          isSuccess = CSVHelper.WriteCompanyExcel(desExcelPath, cardInfo);
                      }
                      else if (CfgHandle.CertParmObj.ExcelModel == (int)ExcelModel.GENERALTYPE_MEDICINELOG)
                      {
                          var modelPath = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\Medicine.xls";
                          desExcelPath = CfgHandle.FolderPath + @"\处方药销售登记表.xls";
                          if (!File.Exists(desExcelPath))
                          {
                              File.Copy(modelPath, desExcelPath);
                          }
                          isSuccess = CSVHelper.WriteMedicineExcel(desExcelPath, cardInfo);
                      }
                      else if (CfgHandle.CertParmObj.ExcelModel == (int)ExcelModel.GENERALTYPE_APPLYLOG)
                      {
                          var modelPath = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\Apply.xls";
                          desExcelPath = CfgHandle.FolderPath + @"\应聘人员登记表.xls";
                          if (!File.Exists(desExcelPath))
                          {
                              File.Copy(modelPath, desExcelPath);
                          }
                          isSuccess = CSVHelper.WriteApplyExcel(desExcelPath, cardInfo);
                      }
                      else if (CfgHandle.CertParmObj.ExcelModel == (int)ExcelModel.GENERALTYPE_SCHOOLLOG)
                      {
                          var modelPath = System.Windows.Forms.Application.StartupPath + "\\ExcelModel\\School.xls";
                          desExcelPath = CfgHandle.FolderPath + @"\学校来访登记表.xls";
                          if (!File.Exists(desExcelPath))
                          {
                              File.Copy(modelPath, desExcelPath);
                          }
                          isSuccess = CSVHelper.WriteSchoolExcel(desExcelPath, cardInfo);
                      }




                     

                      // A model value matching no branch also leaves isSuccess false, so this
                      // dialog appears and desExcelPath stays unchanged.
                      if (!isSuccess)
                      {
                          var dialog = new MsgDialog { TipsIndex = 22 };
                          dialog.ShowDialog();
                      }
                  }
                  
            }catch(Exception)
            {
                // After the dialog the exception is dropped, and the method still goes on to show
                // the window and return the number.
                var dialog = new MsgDialog { TipsIndex = 22 };
                dialog.ShowDialog();
            }
            #endregion
            // Here the window is shown only for Excel formats, while RecogCardEx shows it whenever
            // pLangusge is 0.
            if (CfgHandle.pLangusge == 0)
            {
                if (CfgHandle.CertParmObj.Format == (int)CertFormat.EXCEL || CfgHandle.CertParmObj.Format == (int)CertFormat.EXCEL_IMG)
                {
                    WIN.iIdInfoWindow.Top = WIN.ActualHeight - 242;
                    WIN.iIdInfoWindow.Left = WIN.Left;
                    WIN.iIdInfoWindow.Owner = WIN;
                    WIN.iIdInfoWindow.Show();
                }
            }

            return RecogNumStr;
        }

    }
}
