/*
 * Moves tabular data between memory and files: lists of string arrays and DataTables to and from
 * comma-separated text, and card or form data into the first sheet of existing .xls workbooks
 * through NPOI's HSSF model. The CSV readers first pick an encoding with GetType, which loads the
 * whole file and asks IsUTF8Bytes whether the bytes form valid UTF-8 before it looks at byte-order
 * marks. Every workbook writer follows the same two-phase order: it loads the workbook into memory
 * from a read-only stream and edits sheet 0, then reopens the same path with FileMode.Create and
 * writes the whole workbook back. Some writers fill fixed cells of a template and embed pictures
 * read from file paths. The register-style writers reuse the first blank data row from index 2 on,
 * or they append a bordered new row. No state survives between calls; all work goes through static
 * methods and their arguments.
 */
using NPOI.POIFS.FileSystem;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace comet
{
    /// <summary>
    /// Holds only static methods and no fields, so separate calls share nothing except the files
    /// they open.
    /// </summary>
    class CSVHelper
    {
        /**     
        * 将数据逐行写入到CSV文件中（追加）     
        * @param filePathName 写入数据的目标文件     
        * @param ls 待写入的数据  
        * @return 0 成功  -1 失败     
        */
        public static int WriteCSV(string filePathName, List<string[]> ls)
        {
            // Passes append as true, so repeated calls add lines to the end of an existing file
            // instead of replacing it.
            return WriteCSVPro(filePathName, true, ls);
        }
        /// <summary>
        /// Writes each array as one line in the system default code page; append false truncates
        /// the file first. Returns 0 after flushing and closing, or -1 when any step throws, with
        /// no detail of the error kept.
        /// </summary>
        public static int WriteCSVPro(string filePathName, bool append, List<string[]> ls)
        {
            try
            {
                // StreamWriter creates the file when it is missing; with append true it positions
                // at the end, and with false it empties the file.
                StreamWriter strW = new StreamWriter(filePathName, append, Encoding.Default);
                foreach (string[] s in ls)
                {
                    // string.Join puts commas only between items: {"a","b","c"} becomes a,b,c, a
                    // one-item array is written bare, and an empty array produces an empty line.
                    strW.WriteLine(string.Join(",", s));
                }
                strW.Flush();
                strW.Close();
                return 0;
            }
            catch (Exception)
            {
                // Any exception, such as a missing directory or a file locked by another process,
                // is reduced to -1.
                return -1;
            }
        }

        /// <returns>0 成功  -1</returns>
        public static int ReadCSV(string filePathName, List<string[]> ls)
        {
            // Reads the file line by line with the encoding chosen by GetType. It adds to the
            // caller's list only the lines that split into more than five comma-separated fields,
            // and it never clears the list. Returns 0 on success and -1 on any exception, which
            // includes the ArgumentNullException StreamReader raises when GetType has returned
            // null.
            try
            {
                // GetType opens and reads the entire file once just to choose the encoding; the
                // file is then opened a second time for the actual read.
                var cformat = GetType(filePathName);
                StreamReader strR = new StreamReader(filePathName, cformat);
                string s = "";
                // s starts as an empty string so that the loop body runs at least once; ReadLine
                // returns null at end of file, and that ends the loop.
                while (s != null)
                {
                    s = strR.ReadLine();
                    // Empty lines are skipped before any splitting is done.
                    if (s != null && s.Length > 0)
                    {
                        string[] ss = s.Split(',');
                        // Width filter: 'a,b,c,d,e,f' splits into 6 fields and is kept, while
                        // 'a,b,c,d,e' gives 5 and is dropped. Any line with five or fewer fields,
                        // a short header line included, never reaches the list.
                        if (ss.Length > 5)
                        {
                            // The line is split a second time here, so the list receives a new
                            // array with the same content as ss.
                            ls.Add(s.Split(','));
                        }

                    }
                }
                // Close runs only on the success path; closing the reader also closes the file it
                // opened.
                strR.Close();
            }
            catch (Exception)
            {
                // Lines added to ls before the exception stay there; the caller only learns of the
                // failure through -1.
                return -1;
            }
            return 0;
        }
        /// <summary>  
        /// 写文件的第一行，列头  
        /// </summary>  
        /// <param name="dt">要写文件的内容</param>  
        /// <param name="filePathName">写文件的地址</param>  
        public static void WriterColums(DataTable dt, string filePathName)
        {
            // Writes only the header line: column names joined by commas in column order. It
            // creates the parent directory when it is missing. FileMode.Create truncates an
            // existing file, so any rows it held are lost. Encoding.UTF8 makes the writer emit a
            // byte-order mark at the start of the new file.
            try
            {
                FileInfo finfo = new FileInfo(filePathName);
                // FileInfo.Directory is the parent folder, and DirectoryInfo.Create builds every
                // missing level of that path.
                if (!finfo.Directory.Exists)//此目录不存在,则建此目录
                {
                    finfo.Directory.Create();
                }
                // FileMode.Create replaces an existing file of the same name.
                FileStream fs = new FileStream(filePathName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
                //写出列名称
                string data = "";
                // For columns A, B and C this builds 'A,B,C': a comma follows every name except
                // the last, so there is no trailing separator, and a table with zero columns
                // writes an empty line.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    //加逗号，以作分开
                    data += dt.Columns[i].ColumnName.ToString();
                    if (i < dt.Columns.Count - 1)
                    {
                        //加逗号，以作分开
                        data += ",";
                    }
                }
                //加换行符，以作分开   
                sw.WriteLine(data);
                sw.Close();
                fs.Close();
            }
            catch
            {
                // Rethrows the original exception unchanged, so the caller sees the real IO error,
                // unlike WriteCSVPro, which turns every failure into -1.
                throw;
            }
        }
        /// <summary>
        /// 将DataTable保存为CSV文件，目录不存在则新建
        /// </summary>
        public static void SaveCSV(DataTable dt, string fullPath)
        {
            // Writes the header line the same way as WriterColums, then writes one line per
            // DataRow. Unlike the header, each cell value is escaped: inner double quotes are
            // doubled, and the whole value is wrapped in quotes when it holds a comma, a double
            // quote, a carriage return or a line feed. The output is UTF-8 with a byte-order mark
            // and replaces any existing file; exceptions reach the caller.
            try
            {
                FileInfo finfo = new FileInfo(fullPath);
                if (!finfo.Directory.Exists)//此目录不存在,则建此目录
                {
                    finfo.Directory.Create();
                }
                FileStream fs = new FileStream(fullPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
                //写出列名称
                string data = "";
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    //加逗号，以作分开
                    data += dt.Columns[i].ColumnName.ToString();
                    if (i < dt.Columns.Count - 1)
                    {
                        //加逗号，以作分开
                        data += ",";
                    }
                }
                sw.WriteLine(data);
                //写出各行数据
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // data is reset for each row so that one line's fields do not carry over into
                    // the next.
                    data = "";
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        // DBNull.ToString gives an empty string, so null cells become empty
                        // fields.
                        string str = dt.Rows[i][j].ToString();
                        //只要包括逗号，双引号，换行符其中一种，便需要进行字符串替换转换  
                        str = str.Replace("\"", "\"\"");//双引号需要变成两个双引号（转义），才能不改变原意  
                        //含逗号 | 双引号 | 换行符，都需要对整个str字符串添加双引号作为标识  
                        if (str.Contains(',') || str.Contains('"') || str.Contains('\r') || str.Contains('\n'))
                        {
                            str = string.Format("\"{0}\"", str);
                        }

                        // Commas go only between fields, as in the header loop, so every line has
                        // Columns.Count − 1 separators outside quoted values.
                        data += str;
                        //加逗号，以作分开
                        if (j < dt.Columns.Count - 1)
                        {
                            //加逗号，以作分开
                            data += ",";
                        }
                    }
                    //加换行符，以作分开   
                    sw.WriteLine(data);
                }
                sw.Close();
                fs.Close();
            }
            catch (Exception)
            {
                // Rethrows unchanged, so failures from the file system or from reading cell values
                // reach the caller.
                throw;
            }
        }
        /// <summary>  
        /// 将CSV文件的数据读取到DataTable中  
        /// </summary>  
        /// <param name="filePath">CSV文件路径</param>  
        /// <returns>返回读取了CSV数据的DataTable</returns>  
        public static DataTable OpenCSV(string filePath)
        {
            // Declared outside the try so that the catch path can still return whatever table was
            // built before a failure.
            DataTable dt = null;
            try
            {

                // GetType returns null when it cannot read or classify the file. StreamReader then
                // throws, and the method returns the empty table created just below.
                Encoding encoding = GetType(filePath);
                //读取csv文件中内容
                dt = new DataTable();
                // FileMode.Open requires the file to exist; a missing file throws here and also
                // ends with the empty table.
                FileStream fs = new FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                StreamReader sr = new StreamReader(fs, encoding);
                string strLine = "";
                string[] aryLine = null;
                string[] tableHead = null;
                int columnCount = 0;
                // The first line read is treated as the header, whatever it contains.
                bool IsFirst = true;
                while ((strLine = sr.ReadLine()) != null)
                {
                    if (IsFirst == true)
                    {
                        tableHead = strLine.Split(',');
                        IsFirst = false;
                        // columnCount fixes the expected width: the header 'Id,Name,Age' gives 3
                        // columns, and every later line must split into exactly 3 fields.
                        columnCount = tableHead.Length;
                        //创建列  
                        for (int i = 0; i < columnCount; i++)
                        {
                            // A DataColumn built from only a name has string type, so every value
                            // is stored as text. A repeated header name makes Columns.Add throw,
                            // which ends reading with only the columns added so far.
                            DataColumn dc = new DataColumn(tableHead[i]);
                            dt.Columns.Add(dc);
                        }
                    }
                    else
                    {
                        // Each data line is split on every comma.
                        aryLine = strLine.Split(',');
                        // Lines with a different field count are dropped silently. With 3 columns,
                        // '1,2' (2 fields) and '1,2,3,4' (4 fields) are both skipped. An empty
                        // line gives 1 field and is kept only when the table has a single column.
                        if (aryLine.Length == columnCount)
                        {
                            DataRow dr = dt.NewRow();
                            for (int j = 0; j < columnCount; j++)
                            {
                                dr[j] = aryLine[j];
                            }
                            dt.Rows.Add(dr);
                        }
                    }
                }
                // aryLine holds the split of the last data line read, so the sort is set only when
                // at least one line followed the header. The sort applies to dt.DefaultView, by
                // the first column ascending and compared as text because the columns are strings;
                // the rows in dt itself stay in file order.
                if (aryLine != null && aryLine.Length > 0)
                {
                    dt.DefaultView.Sort = tableHead[0] + " " + "asc";
                }
                sr.Close();
                fs.Close();
                return dt;
            }
            catch (Exception)
            {
            }
            // Reached only after an exception. The catch keeps no error, so a caller can tell a
            // failed read from a short file only by the table's contents.
            return dt;
        }

        /// <summary>
        /// 给定文件的路径，读取文件的二进制数据，判断文件的编码类型
        /// </summary>
        /// <param name="FILE_NAME">文件路径</param>
        /// <returns>文件的编码类型</returns>
        public static System.Text.Encoding GetType(string FILE_NAME)
        {
            // Opens the file read-only, hands the stream to the overload below and returns its
            // choice. Any exception, whether from opening the file or from the detection itself,
            // is swallowed, and the method returns null instead of an encoding; ReadCSV and
            // OpenCSV pass that result straight to StreamReader.
            try
            {
                FileStream fs = new FileStream(FILE_NAME, System.IO.FileMode.Open,
                            System.IO.FileAccess.Read);
                Encoding r = GetType(fs);
                fs.Close();
                return r;
            }
            catch (Exception)
            {
            }
            return null;

        }

        /// <summary>
        /// 通过给定的文件流，判断文件的编码类型
        /// </summary>
        /// <param name="fs">文件流</param>
        /// <returns>文件的编码类型</returns>
        public static System.Text.Encoding GetType(FileStream fs)
        {
            // Encoding.Default is the fallback when neither the UTF-8 test nor any of the
            // byte-order-mark tests matches.
            Encoding reVal = Encoding.Default;

            BinaryReader r = new BinaryReader(fs, System.Text.Encoding.Default);
            int i;
            // Converts the long length to int through its text form. A length beyond the int range
            // fails the parse and leaves i at 0, so no bytes are read.
            int.TryParse(fs.Length.ToString(), out i);
            // Loads the whole file into memory, because IsUTF8Bytes inspects every byte.
            byte[] ss = r.ReadBytes(i);
            // The tests run in order. Valid UTF-8, which includes pure ASCII, or an EF BB BF mark
            // gives UTF8; FE FF followed by 00 gives big-endian UTF-16; FF FE gives little-endian
            // UTF-16. Example: a file starting FF FE 41 00 fails IsUTF8Bytes because FF has more
            // than six leading one bits, so the third test picks Encoding.Unicode. Since
            // IsUTF8Bytes runs first, the exception it throws for data that ends partway through a
            // character stops the mark checks entirely.
            if (IsUTF8Bytes(ss) || (ss[0] == 0xEF && ss[1] == 0xBB && ss[2] == 0xBF))
            {
                reVal = Encoding.UTF8;
            }
            else if (ss[0] == 0xFE && ss[1] == 0xFF && ss[2] == 0x00)
            {
                reVal = Encoding.BigEndianUnicode;
            }
            else if (ss[0] == 0xFF && ss[1] == 0xFE)
            {
                reVal = Encoding.Unicode;
            }
            // Closing the BinaryReader also closes fs, so the caller's later fs.Close has nothing
            // left to release.
            r.Close();
            return reVal;
        }

        /// <summary>
        /// 判断是否是不带 BOM 的 UTF8 格式
        /// </summary>
        private static bool IsUTF8Bytes(byte[] data)
        {
            // Returns true when every multi-byte sequence follows the lead-byte rule; this covers
            // all-ASCII input and an empty array. It returns false at the first byte that breaks
            // the rule, and it throws when the data ends partway through a character.
            int charByteCounter = 1;　 //计算当前正分析的字符应还有的字节数
            byte curByte; //当前分析的字节.
            for (int i = 0; i < data.Length; i++)
            {
                curByte = data[i];
                if (charByteCounter == 1)
                {
                    if (curByte >= 0x80)
                    {
                        //判断当前
                        while (((curByte <<= 1) & 0x80) != 0)
                        {
                            // Example: lead byte E4 is 1110 0100. Shifting gives C8 and then 90,
                            // both with the top bit set, so the counter climbs to 3; the next
                            // shift gives 20 and ends the loop. The shift stays within 8 bits
                            // because the compound assignment casts the result back to byte.
                            charByteCounter++;
                        }
                        //标记位首位若为非0 则至少以2个1开始 如:110XXXXX...........1111110X　
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            // A lone continuation byte such as 80 shifts to 00 and leaves the
                            // counter at 1, while FE drives it to 7; both cases return false.
                            return false;
                        }
                    }
                }
                else
                {
                    //若是UTF-8 此时第一位必须为1
                    if ((curByte & 0xC0) != 0x80)
                    {
                        // Inside a character, every following byte must have 10 as its top two
                        // bits; an ASCII byte or a new lead byte at this point returns false.
                        return false;
                    }
                    // Counts down toward 1: after E4 B8 AD the counter is back to 1, and the next
                    // byte starts a new character.
                    charByteCounter--;
                }
            }
            // A counter above 1 at the end means the data stopped partway through a character, for
            // example a final lone E4. This case throws rather than returning false, and
            // GetType(string) turns that exception into a null encoding.
            if (charByteCounter > 1)
            {
                throw new Exception("非预期的byte格式");
            }
            return true;
        }

        #region 往XLS格式的Excel写身份证数据
        /// <summary>
        /// 往XLS格式的Excel写身份证数据
        /// </summary>
        /// <param name="excelPath">Excel的路径</param>
        /// <param name="cardInfols">身份证数据数组</param>
        public static Boolean WriteIdCardInfoToExcel(string excelPath, List<string> cardInfols)
        {
            // Appends one row to the first sheet of an existing .xls file, filling as many cells
            // as row 0 has from cardInfols in order. The workbook is loaded completely and the
            // input stream is closed before the file is reopened for writing, because
            // FileMode.Create empties the file as soon as it opens. Returns false on any
            // exception; a failure while reading or editing leaves the file untouched, since the
            // output stream has not been opened yet.
            try
            {
                NPOI.HSSF.UserModel.HSSFWorkbook workbook = null;
                // FileShare.ReadWrite lets this open succeed even while another process has the
                // file open for reading or writing.
                using (FileStream INfs = System.IO.File.Open(excelPath,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read,
                    System.IO.FileShare.ReadWrite))
                {
                    // HSSFWorkbook reads the whole file into memory here, so the sheet can still
                    // be edited after the input stream is closed.
                    workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(INfs);
                    INfs.Close();
                    NPOI.SS.UserModel.ISheet sheet = workbook.GetSheetAt(0);      //获取第一个工作表

                    // LastRowNum is the zero-based index of the last row: with a header in row 0
                    // and data in rows 1 to 3 it is 3, and the new row goes to index 4.
                    int SheetLastRow = sheet.LastRowNum;                    //第一个sheet的行数(数据行数，不包含行头)
                    // LastCellNum is one past the last cell index, so a header with cells 0 to 5
                    // gives 6 and the loop writes cardInfols[0] to [5]. A shorter list throws, and
                    // the method returns false.
                    int SheetLastCol = sheet.GetRow(0).LastCellNum;         //第一个sheet的列数(行头列数)

                    NPOI.SS.UserModel.IRow rowIN = sheet.CreateRow(SheetLastRow + 1);         //创建一行
                    for (int i = 0; i < SheetLastCol; i++)
                    {
                        rowIN.CreateCell(i);
                        rowIN.GetCell(i).SetCellValue(cardInfols[i]);
                    }
                }

                // Opening with FileMode.Create truncates the file before Write runs, which is why
                // this phase starts only after every edit above has succeeded.
                using (FileStream Outfs = System.IO.File.Open(excelPath,
                        System.IO.FileMode.Create,
                        System.IO.FileAccess.ReadWrite))
                {
                    try
                    {
                        workbook.Write(Outfs);
                        Outfs.Close();
                    }
                    catch (Exception)
                    {
                        Outfs.Close();
                        // When Write fails, the method returns false after the file has already
                        // been truncated.
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                // Covers a missing or locked file, a file NPOI cannot parse as .xls, a sheet
                // without row 0 and a data list that is too short.
                return false;
            }
            return true;
        }
        #endregion



        #region 往XLS格式的Excel写身份证数据
        /// <summary>
        /// 往XLS格式的Excel写身份证数据
        /// </summary>
        /// <param name="excelPath">Excel的路径</param>
        /// <param name="cardInfols">身份证数据数组</param>
        public static Boolean WriteResumeExcel(string excelPath, List<string> cardInfols)
        {
            // Fills four fixed cells of a template's first sheet from cardInfols[0] to [3], embeds
            // the file named by cardInfols[9] as a JPEG picture, and saves over the same path. The
            // template must already contain rows 1 and 2 with cells 1 and 3. GetRow and GetCell
            // return null for absent entries, and the resulting exception returns false before
            // anything is written.
            try
            {
                NPOI.HSSF.UserModel.HSSFWorkbook workbook = null;
                using (FileStream INfs = System.IO.File.Open(excelPath,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read,
                    System.IO.FileShare.ReadWrite))
                {
                    workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(INfs);
                    INfs.Close();
                    NPOI.SS.UserModel.ISheet sheet = workbook.GetSheetAt(0);      //获取第一个工作表

                    int SheetLastRow = sheet.LastRowNum;                    //第一个sheet的行数(数据行数，不包含行头)
                    int SheetLastCol = sheet.GetRow(0).LastCellNum;         //第一个sheet的列数(行头列数)
                    
                    // Row 1, cells 1 and 3, take items 0 and 1; row 2, cells 1 and 3, take items 2
                    // and 3; all are stored as text.
                    sheet.GetRow(1).GetCell(1).SetCellValue(cardInfols[0]);
                    sheet.GetRow(1).GetCell(3).SetCellValue(cardInfols[1]);
                    sheet.GetRow(2).GetCell(1).SetCellValue(cardInfols[2]);
                    sheet.GetRow(2).GetCell(3).SetCellValue(cardInfols[3]);


                    // WebRequest.Create parses cardInfols[9] as a URI. A local path or file: URI
                    // yields a FileWebRequest, while any other scheme fails the cast and ends in
                    // false. The list therefore needs at least ten items.
                    System.Net.FileWebRequest wrq = (System.Net.FileWebRequest)System.Net.WebRequest.Create(cardInfols[9]);
                    byte[] bytes;
                    // GetResponse opens the file, and its stream is copied into memory in reads of
                    // up to 1024 bytes.
                    using (System.IO.Stream stream = wrq.GetResponse().GetResponseStream())
                    {
                        using (MemoryStream m = new MemoryStream())
                        {
                            int fileSize = 0;
                            byte[] buffer = new byte[1024];
                            int size1 = 0;
                            while ((size1 = stream.Read(buffer, 0, 1024)) > 0)
                            {
                                // fileSize totals the byte counts that Read actually returned, and
                                // only that many bytes are later taken from the start of the
                                // memory stream.
                                fileSize += size1;
                                //文件流的写入　　　　　　参数1表示写at的数据（buffer），参数2表示从第几个字节开始写，参数3表示写入的字节数，这里不能写FileLength
                                m.Write(buffer, 0, 1024);
                            }
                            // Rewinds the memory stream so that the BinaryReader starts at its
                            // first byte.
                            m.Position = 0;
                            using (System.IO.BinaryReader br = new BinaryReader(m))
                            {
                                bytes = br.ReadBytes(fileSize);
                            }
                        }
                    }
                    //往excel中插入图片数据
                    int index = workbook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.JPEG);
                    NPOI.SS.UserModel.IDrawing patriarch = sheet.CreateDrawingPatriarch();
                    // The anchor arguments are dx1, dy1, dx2, dy2, col1, row1, col2, row2. The
                    // picture's top-left corner sits in column 4, row 1, offset by 20 units each
                    // way, and its bottom-right corner is at the start of column 5, row 6, so it
                    // covers one column and five rows.
                    NPOI.SS.UserModel.IClientAnchor anchor = patriarch.CreateAnchor(20, 20, 0, 0, 4, 1, 5, 6);

                    // CreatePicture binds the index that AddPicture returned to this anchor; the
                    // image bytes themselves are stored in the workbook by AddPicture.
                    patriarch.CreatePicture(anchor, index);

                }

                // The workbook is written only after reading, cell edits and picture embedding
                // have all succeeded.
                using (FileStream Outfs = System.IO.File.Open(excelPath,
                        System.IO.FileMode.Create,
                        System.IO.FileAccess.ReadWrite))
                {
                    try
                    {
                        workbook.Write(Outfs);
                        Outfs.Close();
                    }
                    catch (Exception)
                    {
                        Outfs.Close();
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 往XLS格式的Excel写身份证数据
        /// <summary>
        /// 往XLS格式的Excel写身份证数据
        /// </summary>
        /// <param name="excelPath">Excel的路径</param>
        /// <param name="cardInfols">身份证数据数组</param>
        public static Boolean WriteDriverExcel(string excelPath, List<string> cardInfols)
        {
            // Same template-and-photo flow as WriteResumeExcel with a different layout: five text
            // cells and a picture anchored further to the right.
            try
            {
                NPOI.HSSF.UserModel.HSSFWorkbook workbook = null;
                using (FileStream INfs = System.IO.File.Open(excelPath,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read,
                    System.IO.FileShare.ReadWrite))
                {
                    workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(INfs);
                    INfs.Close();
                    NPOI.SS.UserModel.ISheet sheet = workbook.GetSheetAt(0);      //获取第一个工作表

                    int SheetLastRow = sheet.LastRowNum;                    //第一个sheet的行数(数据行数，不包含行头)
                    int SheetLastCol = sheet.GetRow(0).LastCellNum;         //第一个sheet的列数(行头列数)

                    // Row 1 takes items 0, 1 and 3 in cells 1, 3 and 5; row 3, cell 1, takes item
                    // 4; row 2, cell 1, takes item 5. These rows and cells must already exist in
                    // the template.
                    sheet.GetRow(1).GetCell(1).SetCellValue(cardInfols[0]);
                    sheet.GetRow(1).GetCell(3).SetCellValue(cardInfols[1]);
                    sheet.GetRow(1).GetCell(5).SetCellValue(cardInfols[3]);
                    sheet.GetRow(3).GetCell(1).SetCellValue(cardInfols[4]);
                    sheet.GetRow(2).GetCell(1).SetCellValue(cardInfols[5]);


                    // cardInfols[9] again names the photo file, so the list needs at least ten
                    // items.
                    System.Net.FileWebRequest wrq = (System.Net.FileWebRequest)System.Net.WebRequest.Create(cardInfols[9]);
                    byte[] bytes;
                    using (System.IO.Stream stream = wrq.GetResponse().GetResponseStream())
                    {
                        using (MemoryStream m = new MemoryStream())
                        {
                            int fileSize = 0;
                            byte[] buffer = new byte[1024];
                            int size1 = 0;
                            while ((size1 = stream.Read(buffer, 0, 1024)) > 0)
                            {
                                // As in the resume writer, only the byte counts actually returned
                                // by Read add to fileSize.
                                fileSize += size1;
                                //文件流的写入　　　　　　参数1表示写at的数据（buffer），参数2表示从第几个字节开始写，参数3表示写入的字节数，这里不能写FileLength
                                m.Write(buffer, 0, 1024);
                            }
                            m.Position = 0;
                            using (System.IO.BinaryReader br = new BinaryReader(m))
                            {
                                bytes = br.ReadBytes(fileSize);
                            }
                        }
                    }
                    //往excel中插入图片数据
                    int index = workbook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.JPEG);
                    NPOI.SS.UserModel.IDrawing patriarch = sheet.CreateDrawingPatriarch();
                    // The picture spans from column 6, row 1 (offset 20, 20) to the start of
                    // column 7, row 5: one column wide and four rows tall.
                    NPOI.SS.UserModel.IClientAnchor anchor = patriarch.CreateAnchor(20, 20, 0, 0, 6, 1, 7, 5);

                    patriarch.CreatePicture(anchor, index);

                }

                // Saved only after the text cells and the picture have been added without error.
                using (FileStream Outfs = System.IO.File.Open(excelPath,
                        System.IO.FileMode.Create,
                        System.IO.FileAccess.ReadWrite))
                {
                    try
                    {
                        workbook.Write(Outfs);
                        Outfs.Close();
                    }
                    catch (Exception)
                    {
                        Outfs.Close();
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 往XLS格式的Excel写身份证数据
        /// <summary>
        /// 往XLS格式的Excel写身份证数据
        /// </summary>
        /// <param name="excelPath">Excel的路径</param>
        /// <param name="cardInfols">身份证数据数组</param>
        public static Boolean WriteEmployeeExcel(string excelPath, List<string> cardInfols)
        {
            // Fills six cells of the template and embeds the photo named by cardInfols[9]. It then
            // asks CameraHelp.GenerateIdCardImage for a second image at a fixed path; when that
            // file exists, it embeds it as a PNG and deletes it. All edits happen in memory, and
            // the file is rewritten once at the end.
            try
            {
                NPOI.HSSF.UserModel.HSSFWorkbook workbook = null;
                using (FileStream INfs = System.IO.File.Open(excelPath,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read,
                    System.IO.FileShare.ReadWrite))
                {
                    workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(INfs);
                    INfs.Close();
                    NPOI.SS.UserModel.ISheet sheet = workbook.GetSheetAt(0);      //获取第一个工作表

                    int SheetLastRow = sheet.LastRowNum;                    //第一个sheet的行数(数据行数，不包含行头)
                    int SheetLastCol = sheet.GetRow(0).LastCellNum;         //第一个sheet的列数(行头列数)

                    // Row 3 takes items 0, 1 and 2 in cells 1, 3 and 6; row 5 takes items 3 and 5
                    // in cells 1 and 3; row 6, cell 3, takes item 4.
                    sheet.GetRow(3).GetCell(1).SetCellValue(cardInfols[0]);
                    sheet.GetRow(3).GetCell(3).SetCellValue(cardInfols[1]);
                    sheet.GetRow(3).GetCell(6).SetCellValue(cardInfols[2]);
                    sheet.GetRow(5).GetCell(1).SetCellValue(cardInfols[3]);
                    sheet.GetRow(5).GetCell(3).SetCellValue(cardInfols[5]);
                    sheet.GetRow(6).GetCell(3).SetCellValue(cardInfols[4]);


                    // Same photo loading as in the resume and driver writers; a failure here ends
                    // in false before the file is touched.
                    System.Net.FileWebRequest wrq = (System.Net.FileWebRequest)System.Net.WebRequest.Create(cardInfols[9]);
                    byte[] bytes;
                    using (System.IO.Stream stream = wrq.GetResponse().GetResponseStream())
                    {
                        using (MemoryStream m = new MemoryStream())
                        {
                            int fileSize = 0;
                            byte[] buffer = new byte[1024];
                            int size1 = 0;
                            while ((size1 = stream.Read(buffer, 0, 1024)) > 0)
                            {
                                fileSize += size1;
                                //文件流的写入　　　　　　参数1表示写at的数据（buffer），参数2表示从第几个字节开始写，参数3表示写入的字节数，这里不能写FileLength
                                m.Write(buffer, 0, 1024);
                            }
                            m.Position = 0;
                            using (System.IO.BinaryReader br = new BinaryReader(m))
                            {
                                bytes = br.ReadBytes(fileSize);
                            }
                        }
                    }
                    //往excel中插入图片数据
                    int index = workbook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.JPEG);
                    NPOI.SS.UserModel.IDrawing patriarch = sheet.CreateDrawingPatriarch();
                    // Photo anchor: column 9, row 3, to the start of column 10, row 7.
                    NPOI.SS.UserModel.IClientAnchor anchor = patriarch.CreateAnchor(20, 20, 0, 0, 9, 3, 10, 7);

                    patriarch.CreatePicture(anchor, index);

                    //往excel中插入证件图片数据
                    #region doString
                    // 定义复印图片的位置
                    string strAndImg = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\cardCopyImg.png";
                    // The path is passed as bytes in the system default code page; the File.Exists
                    // check below looks at this same path in the user's Documents folder.
                    byte[] DataIn = Encoding.Default.GetBytes(strAndImg);
                    //生成复印照片
                    //DataIn是GB2312的，转换成Unicode
                    CameraHelp.GenerateIdCardImage(DataIn);
                    //显示复印图片

                    if (File.Exists(strAndImg))
                    {
                        //显示复印图片
                        #region 
                        wrq = (System.Net.FileWebRequest)System.Net.WebRequest.Create(strAndImg);

                        // Same buffered copy as for the photo. The photo's bytes were already
                        // handed to AddPicture, so reusing the bytes variable here does not
                        // disturb them.
                        using (System.IO.Stream stream = wrq.GetResponse().GetResponseStream())
                        {
                            using (MemoryStream m = new MemoryStream())
                            {
                                int fileSize = 0;
                                byte[] buffer = new byte[1024];
                                int size1 = 0;
                                while ((size1 = stream.Read(buffer, 0, 1024)) > 0)
                                {
                                    fileSize += size1;
                                    //文件流的写入　　　　　　参数1表示写at的数据（buffer），参数2表示从第几个字节开始写，参数3表示写入的字节数，这里不能写FileLength
                                    m.Write(buffer, 0, 1024);
                                }
                                m.Position = 0;
                                using (System.IO.BinaryReader br = new BinaryReader(m))
                                {
                                    bytes = br.ReadBytes(fileSize);
                                }
                            }
                        }
                        //往excel中插入图片数据
                        index = workbook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.PNG);
                        patriarch = sheet.CreateDrawingPatriarch();
                        // The second picture spans columns 4 to 10 and rows 17 to 19, offset 60
                        // across and 30 down from its top-left corner.
                        anchor = patriarch.CreateAnchor(60, 30, 0, 0, 4, 17, 10, 19);

                        patriarch.CreatePicture(anchor, index);

                        // Deleting the file after embedding means the next call's File.Exists
                        // check sees only an image produced during that call.
                        File.Delete(strAndImg);
                        #endregion
                    }

                    #endregion
                }

                // When no generated image was found, the workbook is still saved with the text
                // cells and the photo only.
                using (FileStream Outfs = System.IO.File.Open(excelPath,
                        System.IO.FileMode.Create,
                        System.IO.FileAccess.ReadWrite))
                {
                    try
                    {
                        workbook.Write(Outfs);
                        Outfs.Close();
                    }
                    catch (Exception)
                    {
                        Outfs.Close();
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion




        #region 往XLS格式的Excel写图书证数据
        /// <summary>
        /// 往XLS格式的Excel写图书证数据
        /// </summary>
        /// <param name="excelPath">Excel的路径</param>
        /// <param name="cardInfols">身份证数据数组</param>
        public static Boolean WriteBooksExcel(string excelPath, List<string> cardInfols)
        {
            // Records one entry in a register sheet: today's date, cardInfols[0] and cardInfols[5]
            // go into columns 0 to 2 of the first blank data row, or into a new bordered row when
            // no row is blank. Data rows start at index 2, so rows 0 and 1 are never examined. The
            // file is saved only after the entry is in place, and any exception returns false.
            try
            {
                NPOI.HSSF.UserModel.HSSFWorkbook workbook = null;
                using (FileStream INfs = System.IO.File.Open(excelPath,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read,
                    System.IO.FileShare.ReadWrite))
                {

                    workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(INfs);
                    INfs.Close();

                    //创建单元格边框样式
                    NPOI.SS.UserModel.ICellStyle HSSFCellStyle = workbook.CreateCellStyle();
                    // A single style, created on each call and added to the workbook, gives new
                    // cells thin borders on all four sides and centres them vertically.
                    HSSFCellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

                    NPOI.SS.UserModel.ISheet sheet = workbook.GetSheetAt(0);      //获取第一个工作表

                    int SheetLastRow = sheet.LastRowNum;                    //第一个sheet的行数(数据行数，不包含行头)
                    int SheetLastCol = sheet.GetRow(0).LastCellNum;         //第一个sheet的列数(行头列数)

                    Boolean isNan = false;
                    // Default insert position, just after the last row, used when the scan finds
                    // neither a cell-less row nor a blank one: with LastRowNum 5 it is 6.
                    int cellNull = SheetLastRow + 1;

                    //填充Excel表格中指定位置
                    for (int n = 2; n < SheetLastRow+1; n++)
                    {
                        // LastCellNum is -1 for a row object that has no cells, so such a row ends
                        // the scan and becomes the position of the new styled row.
                        int iscellNull = sheet.GetRow(n).LastCellNum;
                        if (iscellNull <= 0)
                        {
                            cellNull = n;
                            break;
                        }

                        // The three leading cells must exist and hold text; a blank cell's
                        // StringCellValue is an empty string, which is what the test below looks
                        // for.
                        string cellValue1 = sheet.GetRow(n).GetCell(0).StringCellValue;
                        string cellValue2 = sheet.GetRow(n).GetCell(1).StringCellValue;
                        string cellValue3 = sheet.GetRow(n).GetCell(2).StringCellValue;

                        // A row counts as free only when all three leading cells are empty. The
                        // first such row from index 2 on is filled in place and keeps the
                        // template's formatting. Example: with rows 2 and 3 filled and row 4
                        // blank, row 4 gets the entry and the loop stops.
                        if (cellValue1 == "" && cellValue2 == "" && cellValue3 == "")
                        {

                            //填充时间
                            DateTime dateTime = System.DateTime.Now;
                            // The date is stored as text rather than as an Excel date; '/' in a
                            // custom .NET format is replaced by the current culture's date
                            // separator.
                            string dateTimeStr = dateTime.ToString("yyyy/MM/dd");
                            sheet.GetRow(n).GetCell(0).SetCellValue(dateTimeStr);
                            sheet.GetRow(n).GetCell(1).SetCellValue(cardInfols[0]);
                            //填充市民卡编码
                            sheet.GetRow(n).GetCell(2).SetCellValue(cardInfols[5]);

                            // isNan records that an existing row was used, so the block below does
                            // not add another row.
                            isNan = true;
                            break;
                        }
                    }
                    if (!isNan)
                    {
                        NPOI.SS.UserModel.IRow rowIN = null;
                        NPOI.SS.UserModel.ICell cell = null;

                        // cellNull is either the index of the cell-less row found by the scan or
                        // LastRowNum + 1.
                        rowIN = sheet.CreateRow(cellNull);        //创建一行
                        // Row height is measured in twentieths of a point, so 520 gives a 26-point
                        // row.
                        rowIN.Height = 520;
                        cell = rowIN.CreateCell(0);
                        cell.CellStyle = HSSFCellStyle;
                        string dateTimeStr = System.DateTime.Now.ToString("yyyy/MM/dd");
                        rowIN.GetCell(0).SetCellValue(dateTimeStr);
                        cell = rowIN.CreateCell(1);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(1).SetCellValue(cardInfols[0]);
                        //填充市民卡编码
                        cell = rowIN.CreateCell(2);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(2).SetCellValue(cardInfols[5]);
                        // Cells 3 to 5 get only the border style and no value.
                        cell = rowIN.CreateCell(3);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(4);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(5);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(6);
                    }
                }
                // Saved only after either an existing row was filled or a new row was built.
                using (FileStream Outfs = System.IO.File.Open(excelPath,
                        System.IO.FileMode.Create,
                        System.IO.FileAccess.ReadWrite))
                {
                    try
                    {
                        workbook.Write(Outfs);
                        Outfs.Close();
                    }
                    catch (Exception)
                    {
                        Outfs.Close();
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 往XLS格式的Excel写公共场所进入登记数据
        /// <summary>
        /// 往XLS格式的Excel写公共场所进入登记数据
        /// </summary>
        /// <param name="excelPath">Excel的路径</param>
        /// <param name="cardInfols">公共场所进入登记数据数组</param>
        public static Boolean WriteCompanyExcel(string excelPath, List<string> cardInfols)
        {
            // Same register logic as WriteBooksExcel, with four leading columns: the date, the
            // time of day, cardInfols[0] and cardInfols[5]. A new row is bordered across cells 0
            // to 8.
            try
            {
                NPOI.HSSF.UserModel.HSSFWorkbook workbook = null;
                using (FileStream INfs = System.IO.File.Open(excelPath,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read,
                    System.IO.FileShare.ReadWrite))
                {

                    workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(INfs);
                    INfs.Close();
                    //创建单元格边框样式
                    NPOI.SS.UserModel.ICellStyle HSSFCellStyle = workbook.CreateCellStyle();
                    HSSFCellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

                    NPOI.SS.UserModel.ISheet sheet = workbook.GetSheetAt(0);      //获取第一个工作表


                    int SheetLastRow = sheet.LastRowNum;                    //第一个sheet的行数(数据行数，不包含行头)
                    int SheetLastCol = sheet.GetRow(0).LastCellNum;         //第一个sheet的列数(行头列数)

                    Boolean isNan = false;
                    int cellNull = SheetLastRow + 1;

                    //填充Excel表格中指定位置
                    for (int n = 2; n < SheetLastRow + 1; n++)
                    {
                        int iscellNull = sheet.GetRow(n).LastCellNum;
                        if (iscellNull <= 0)
                        {
                            cellNull = n;
                            break;
                        }

                        string cellValue1 = sheet.GetRow(n).GetCell(0).StringCellValue;
                        string cellValue2 = sheet.GetRow(n).GetCell(1).StringCellValue;
                        string cellValue3 = sheet.GetRow(n).GetCell(2).StringCellValue;
                        string cellValue4 = sheet.GetRow(n).GetCell(3).StringCellValue;

                        // The free-row test covers columns 0 to 3; the first row from index 2 on
                        // where all four are empty is filled in place.
                        if (cellValue1 == "" && cellValue2 == "" && cellValue3 == ""  && cellValue4 == "")
                        {
                            //填充时间
                            DateTime dateTime1 = System.DateTime.Now;
                            string dateTimeStr = dateTime1.ToString("yyyy/MM/dd");
                            sheet.GetRow(n).GetCell(0).SetCellValue(dateTimeStr);
                            //填充时间
                            DateTime dateTime2 = System.DateTime.Now;
                            // HH is the 24-hour clock, so a quarter past two in the afternoon
                            // becomes 14:15:00.
                            dateTimeStr = dateTime2.ToString("HH:mm:ss");
                            sheet.GetRow(n).GetCell(1).SetCellValue(dateTimeStr);
                            //填充姓名
                            sheet.GetRow(n).GetCell(2).SetCellValue(cardInfols[0]);
                            //填充证件号码
                            sheet.GetRow(n).GetCell(3).SetCellValue(cardInfols[5]);

                            isNan = true;
                            break;
                        }
                    }
                    if (!isNan)
                    {
                        NPOI.SS.UserModel.IRow rowIN = null;
                        NPOI.SS.UserModel.ICell cell = null;

                        // Reached when no blank row was found; cellNull is either the cell-less
                        // row from the scan or LastRowNum + 1.
                        rowIN = sheet.CreateRow(cellNull);        //创建一行
                        rowIN.Height = 520;
                        cell = rowIN.CreateCell(0);
                        cell.CellStyle = HSSFCellStyle;
                        DateTime dateTime = System.DateTime.Now;
                        string dateTimeStr = dateTime.ToString("yyyy/MM/dd");
                        rowIN.GetCell(0).SetCellValue(dateTimeStr);
                        cell = rowIN.CreateCell(1);
                        cell.CellStyle = HSSFCellStyle;
                        dateTimeStr = System.DateTime.Now.ToString("HH:mm:ss");
                        rowIN.GetCell(1).SetCellValue(dateTimeStr);
                        cell = rowIN.CreateCell(2);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(2).SetCellValue(cardInfols[0]);
                        cell = rowIN.CreateCell(3);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(3).SetCellValue(cardInfols[5]);
                        // Cells 4 to 8 receive the border style only.
                        cell = rowIN.CreateCell(4);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(5);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(6);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(7);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(8);
                        cell.CellStyle = HSSFCellStyle;
                    }
                }
                // Saved only after the entry is in place.
                using (FileStream Outfs = System.IO.File.Open(excelPath,
                        System.IO.FileMode.Create,
                        System.IO.FileAccess.ReadWrite))
                {
                    try
                    {
                        workbook.Write(Outfs);
                        Outfs.Close();
                    }
                    catch (Exception)
                    {
                        Outfs.Close();
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion


        #region 往XLS格式的Excel写医师执业地点登记数据
        /// <summary>
        /// 往XLS格式的Excel写医师执业地点登记数据
        /// </summary>
        /// <param name="excelPath">Excel的路径</param>
        /// <param name="cardInfols">医师执业地点登记数据数组</param>
        public static Boolean WriteMedicineExcel(string excelPath, List<string> cardInfols)
        {
            // Register writer whose entry holds the date, cardInfols[0], cardInfols[1], an age
            // derived from cardInfols[3], cardInfols[5] and cardInfols[4] in columns 0 to 5. A row
            // counts as free when cells 1, 2, 4 and 5 are empty; columns 0 and 3 are not checked.
            try
            {
                NPOI.HSSF.UserModel.HSSFWorkbook workbook = null;
                using (FileStream INfs = System.IO.File.Open(excelPath,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read,
                    System.IO.FileShare.ReadWrite))
                {
                    workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(INfs);
                    INfs.Close();
                    //创建单元格边框样式
                    NPOI.SS.UserModel.ICellStyle HSSFCellStyle = workbook.CreateCellStyle();
                    HSSFCellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

                    NPOI.SS.UserModel.ISheet sheet = workbook.GetSheetAt(0);      //获取第一个工作表

                    int SheetLastRow = sheet.LastRowNum;                    //第一个sheet的行数(数据行数，不包含行头)
                    int SheetLastCol = sheet.GetRow(0).LastCellNum;         //第一个sheet的列数(行头列数)

                    Boolean isNan = false;
                    int cellNull = SheetLastRow + 1;

                    //填充Excel表格中指定位置
                    for (int n = 2; n < SheetLastRow + 1; n++)
                    {
                        int iscellNull = sheet.GetRow(n).LastCellNum;
                        if (iscellNull <= 0)
                        {
                            cellNull = n;
                            break;
                        }

                        string cellValue1 = sheet.GetRow(n).GetCell(1).StringCellValue;
                        string cellValue2 = sheet.GetRow(n).GetCell(2).StringCellValue;
                        string cellValue3 = sheet.GetRow(n).GetCell(4).StringCellValue;
                        string cellValue4 = sheet.GetRow(n).GetCell(5).StringCellValue;

                        // Example: with row 2 filled and row 3 empty in columns 1, 2, 4 and 5, row
                        // 3 receives the entry even if its column 0 already holds text.
                        if (cellValue1 == "" && cellValue2 == "" && cellValue3 == "" && cellValue4 == "")
                        {
                            //填充时间
                            DateTime dateTime1 = System.DateTime.Now;
                            string dateTimeStr = dateTime1.ToString("yyyy/MM/dd");
                            sheet.GetRow(n).GetCell(0).SetCellValue(dateTimeStr);
                            //填充姓名
                            sheet.GetRow(n).GetCell(1).SetCellValue(cardInfols[0]);
                            //填充证件号码
                            sheet.GetRow(n).GetCell(2).SetCellValue(cardInfols[1]);
                            //填充年龄
                            string age = cardInfols[3].Substring(0, 4);
                            // The age is the current year minus the first four characters of
                            // cardInfols[3] read as a number: '1985…' with a clock year of 2020
                            // gives 35. Month and day play no part. Text shorter than four
                            // characters, or not numeric, throws and returns false before the file
                            // is opened for writing.
                            int birthday = Convert.ToInt32(age);
                            DateTime datetime1 = System.DateTime.Now;

                            string nowTime = datetime1.ToString("yyyy");
                            int nowtimes = Convert.ToInt32(nowTime);
                            int userage = nowtimes - birthday;
                            // The age is stored as text, like every other value in the row.
                            sheet.GetRow(n).GetCell(3).SetCellValue(Convert.ToString(userage));
                            sheet.GetRow(n).GetCell(4).SetCellValue(cardInfols[5]);
                            sheet.GetRow(n).GetCell(5).SetCellValue(cardInfols[4]);


                            isNan = true;
                            break;
                        }
                    }
                    if (!isNan)
                    {
                        NPOI.SS.UserModel.IRow rowIN = null;
                        NPOI.SS.UserModel.ICell cell = null;

                        // Reached when no blank row was found; the new row is built at cellNull.
                        rowIN = sheet.CreateRow(cellNull);        //创建一行
                        rowIN.Height = 520;
                        cell = rowIN.CreateCell(0);
                        cell.CellStyle = HSSFCellStyle;
                        DateTime dateTime = System.DateTime.Now;
                        string dateTimeStr = dateTime.ToString("yyyy/MM/dd");
                        rowIN.GetCell(0).SetCellValue(dateTimeStr);
                        cell = rowIN.CreateCell(1);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(1).SetCellValue(cardInfols[0]);
                        cell = rowIN.CreateCell(2);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(2).SetCellValue(cardInfols[1]);


                        // Same age calculation as above, repeated for the appended row.
                        string age = cardInfols[3].Substring(0, 4);
                        int birthday = Convert.ToInt32(age);
                        DateTime datetime1 = System.DateTime.Now;
                        string nowTime = datetime1.ToString("yyyy");
                        int nowtimes = Convert.ToInt32(nowTime);
                        int userage = nowtimes - birthday;

                        cell = rowIN.CreateCell(3);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(3).SetCellValue(Convert.ToString(userage));
                        cell = rowIN.CreateCell(4);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(4).SetCellValue(cardInfols[5]);
                        cell = rowIN.CreateCell(5);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(5).SetCellValue(cardInfols[4]);
                        // Cells 6 to 12 receive only the border style, extending the bordered row
                        // to thirteen columns.
                        cell = rowIN.CreateCell(6);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(7);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(8);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(9);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(10);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(11);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(12);
                        cell.CellStyle = HSSFCellStyle;
                    }
                }
                // Saved only after the entry, age included, has been written.
                using (FileStream Outfs = System.IO.File.Open(excelPath,
                        System.IO.FileMode.Create,
                        System.IO.FileAccess.ReadWrite))
                {
                    try
                    {
                        workbook.Write(Outfs);
                        Outfs.Close();
                    }
                    catch (Exception)
                    {
                        Outfs.Close();
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion


        #region 往XLS格式的Excel写医师执业地点登记数据
        /// <summary>
        /// 往XLS格式的Excel写医师执业地点登记数据
        /// </summary>
        /// <param name="excelPath">Excel的路径</param>
        /// <param name="cardInfols">医师执业地点登记数据数组</param>
        public static Boolean WriteApplyExcel(string excelPath, List<string> cardInfols)
        {
            // Same free-row test, cell mapping and age calculation as WriteMedicineExcel; the only
            // difference is that a new row is bordered across cells 0 to 8 instead of 0 to 12.
            try
            {
                NPOI.HSSF.UserModel.HSSFWorkbook workbook = null;
                using (FileStream INfs = System.IO.File.Open(excelPath,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read,
                    System.IO.FileShare.ReadWrite))
                {
                    workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(INfs);
                    INfs.Close();
                    //创建单元格边框样式
                    NPOI.SS.UserModel.ICellStyle HSSFCellStyle = workbook.CreateCellStyle();
                    HSSFCellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

                    NPOI.SS.UserModel.ISheet sheet = workbook.GetSheetAt(0);      //获取第一个工作表

                    int SheetLastRow = sheet.LastRowNum;                    //第一个sheet的行数(数据行数，不包含行头)
                    int SheetLastCol = sheet.GetRow(0).LastCellNum;         //第一个sheet的列数(行头列数)

                    Boolean isNan = false;
                    int cellNull = SheetLastRow + 1;

                    //填充Excel表格中指定位置
                    for (int n = 2; n < SheetLastRow + 1; n++)
                    {
                        int iscellNull = sheet.GetRow(n).LastCellNum;
                        if (iscellNull <= 0)
                        {
                            cellNull = n;
                            break;
                        }

                        string cellValue1 = sheet.GetRow(n).GetCell(1).StringCellValue;
                        string cellValue2 = sheet.GetRow(n).GetCell(2).StringCellValue;
                        string cellValue3 = sheet.GetRow(n).GetCell(4).StringCellValue;
                        string cellValue4 = sheet.GetRow(n).GetCell(5).StringCellValue;

                        // Free when cells 1, 2, 4 and 5 are all empty; the first such row from
                        // index 2 on is reused.
                        if (cellValue1 == "" && cellValue2 == "" && cellValue3 == "" && cellValue4 == "")
                        {
                            //填充时间
                            DateTime dateTime1 = System.DateTime.Now;
                            string dateTimeStr = dateTime1.ToString("yyyy/MM/dd");
                            sheet.GetRow(n).GetCell(0).SetCellValue(dateTimeStr);
                            //填充姓名
                            sheet.GetRow(n).GetCell(1).SetCellValue(cardInfols[0]);
                            //填充证件号码
                            sheet.GetRow(n).GetCell(2).SetCellValue(cardInfols[1]);
                            //填充年龄
                            string age = cardInfols[3].Substring(0, 4);
                            // Year difference only: a clock year of 2020 and a value starting
                            // '2000' give 20.
                            int birthday = Convert.ToInt32(age);
                            DateTime datetime1 = System.DateTime.Now;

                            string nowTime = datetime1.ToString("yyyy");
                            int nowtimes = Convert.ToInt32(nowTime);
                            int userage = nowtimes - birthday;
                            sheet.GetRow(n).GetCell(3).SetCellValue(Convert.ToString(userage));
                            sheet.GetRow(n).GetCell(4).SetCellValue(cardInfols[5]);
                            sheet.GetRow(n).GetCell(5).SetCellValue(cardInfols[4]);


                            isNan = true;
                            break;
                        }
                    }
                    if (!isNan)
                    {
                        NPOI.SS.UserModel.IRow rowIN = null;
                        NPOI.SS.UserModel.ICell cell = null;

                        // Reached when no blank row was found; the new row is built at cellNull.
                        rowIN = sheet.CreateRow(cellNull);        //创建一行
                        rowIN.Height = 520;
                        cell = rowIN.CreateCell(0);
                        cell.CellStyle = HSSFCellStyle;
                        DateTime dateTime = System.DateTime.Now;
                        string dateTimeStr = dateTime.ToString("yyyy/MM/dd");
                        rowIN.GetCell(0).SetCellValue(dateTimeStr);
                        cell = rowIN.CreateCell(1);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(1).SetCellValue(cardInfols[0]);
                        cell = rowIN.CreateCell(2);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(2).SetCellValue(cardInfols[1]);


                        string age = cardInfols[3].Substring(0, 4);
                        int birthday = Convert.ToInt32(age);
                        DateTime datetime1 = System.DateTime.Now;
                        string nowTime = datetime1.ToString("yyyy");
                        int nowtimes = Convert.ToInt32(nowTime);
                        int userage = nowtimes - birthday;

                        cell = rowIN.CreateCell(3);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(3).SetCellValue(Convert.ToString(userage));
                        cell = rowIN.CreateCell(4);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(4).SetCellValue(cardInfols[5]);
                        cell = rowIN.CreateCell(5);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(5).SetCellValue(cardInfols[4]);
                        // Cells 6 to 8 are bordered but left empty.
                        cell = rowIN.CreateCell(6);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(7);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(8);
                        cell.CellStyle = HSSFCellStyle;
                    }
                }
                // Saved only after the entry is in place.
                using (FileStream Outfs = System.IO.File.Open(excelPath,
                        System.IO.FileMode.Create,
                        System.IO.FileAccess.ReadWrite))
                {
                    try
                    {
                        workbook.Write(Outfs);
                        Outfs.Close();
                    }
                    catch (Exception)
                    {
                        Outfs.Close();
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 往XLS格式的Excel写区县执法人员数据
        /// <summary>
        /// 往XLS格式的Excel写区县执法人员数据
        /// </summary>
        /// <param name="excelPath">Excel的路径</param>
        /// <param name="cardInfols">区县执法人员数据数组</param>
        public static Boolean WriteSchoolExcel(string excelPath, List<string> cardInfols)
        {
            // Register writer storing the date, the time, cardInfols[0], cardInfols[5] and
            // cardInfols[4] in columns 0 to 4. Free rows are recognised by empty cells 1 to 4, and
            // the shared style also wraps text.
            try
            {
                NPOI.HSSF.UserModel.HSSFWorkbook workbook = null;
                using (FileStream INfs = System.IO.File.Open(excelPath,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read,
                    System.IO.FileShare.ReadWrite))
                {
                    workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(INfs);
                    INfs.Close();

 
                    //创建单元格边框样式
                    NPOI.SS.UserModel.ICellStyle HSSFCellStyle = workbook.CreateCellStyle();
                    HSSFCellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                    HSSFCellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                    // WrapText breaks long text across lines inside the cell instead of letting it
                    // spill into neighbouring cells.
                    HSSFCellStyle.WrapText = true;
                    HSSFCellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

                    NPOI.SS.UserModel.ISheet sheet = workbook.GetSheetAt(0);      //获取第一个工作表

                    int SheetLastRow = sheet.LastRowNum;                    //第一个sheet的行数(数据行数，不包含行头)
                    int SheetLastCol = sheet.GetRow(0).LastCellNum;         //第一个sheet的列数(行头列数)

                    Boolean isNan = false;
                    int cellNull = SheetLastRow + 1;

                    //填充Excel表格中指定位置
                    for (int n = 2; n < SheetLastRow + 1; n++)
                    {
                        int iscellNull = sheet.GetRow(n).LastCellNum;
                        if (iscellNull <= 0)
                        {
                            cellNull = n;
                            break;
                        }

                        string cellValue1 = sheet.GetRow(n).GetCell(1).StringCellValue;
                        string cellValue2 = sheet.GetRow(n).GetCell(2).StringCellValue;
                        string cellValue3 = sheet.GetRow(n).GetCell(3).StringCellValue;
                        string cellValue4 = sheet.GetRow(n).GetCell(4).StringCellValue;

                        // The free-row test uses columns 1 to 4; column 0 is not checked.
                        if (cellValue1 == "" && cellValue2 == "" && cellValue3 == "" && cellValue4 == "")
                        {
                            //填充时间
                            DateTime dateTime1 = System.DateTime.Now;
                            string dateTimeStr = dateTime1.ToString("yyyy/MM/dd");
                            sheet.GetRow(n).GetCell(0).SetCellValue(dateTimeStr);
                            //填充时间
                            DateTime dateTime2 = System.DateTime.Now;
                            dateTimeStr = dateTime2.ToString("HH:mm:ss");
                            sheet.GetRow(n).GetCell(1).SetCellValue(dateTimeStr);
                            //填充姓名
                            sheet.GetRow(n).GetCell(2).SetCellValue(cardInfols[0]);
                            //填充证件号码
                            sheet.GetRow(n).GetCell(3).SetCellValue(cardInfols[5]);
                            //填充身份证件类型
                            sheet.GetRow(n).GetCell(4).SetCellValue(cardInfols[4]);
                            // In a reused row, only cell 4 gets the new style; the other cells
                            // keep the template's formatting.
                            sheet.GetRow(n).GetCell(4).CellStyle = HSSFCellStyle;

                            isNan = true;
                            break;
                        }
                    }
                    if (!isNan)
                    {
                        NPOI.SS.UserModel.IRow rowIN = null;
                        NPOI.SS.UserModel.ICell cell = null;

                        // Reached when no blank row was found; the new row is built at cellNull.
                        rowIN = sheet.CreateRow(cellNull);        //创建一行
                        rowIN.Height = 520;
                        cell = rowIN.CreateCell(0);
                        cell.CellStyle = HSSFCellStyle;
                        DateTime dateTime = System.DateTime.Now;
                        string dateTimeStr = dateTime.ToString("yyyy/MM/dd");
                        rowIN.GetCell(0).SetCellValue(dateTimeStr);
                        cell = rowIN.CreateCell(1);
                        cell.CellStyle = HSSFCellStyle;
                        dateTimeStr = System.DateTime.Now.ToString("HH:mm:ss");
                        rowIN.GetCell(1).SetCellValue(dateTimeStr);
                        cell = rowIN.CreateCell(2);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(2).SetCellValue(cardInfols[0]);
                        cell = rowIN.CreateCell(3);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(3).SetCellValue(cardInfols[5]);
                        // Cell 4 takes cardInfols[4], and cells 5 to 9 after it are bordered but
                        // left empty.
                        cell = rowIN.CreateCell(4);
                        cell.CellStyle = HSSFCellStyle;
                        rowIN.GetCell(4).SetCellValue(cardInfols[4]);
                        cell = rowIN.CreateCell(5);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(6);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(7);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(8);
                        cell.CellStyle = HSSFCellStyle;
                        cell = rowIN.CreateCell(9);
                        cell.CellStyle = HSSFCellStyle;
                    }
                }
                // Saved only after the entry is in place.
                using (FileStream Outfs = System.IO.File.Open(excelPath,
                        System.IO.FileMode.Create,
                        System.IO.FileAccess.ReadWrite))
                {
                    try
                    {
                        workbook.Write(Outfs);
                        Outfs.Close();
                    }
                    catch (Exception)
                    {
                        Outfs.Close();
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion





        #region 往XLS格式的Excel写发票信息数据
        /// <summary>
        /// 往XLS格式的Excel写发票信息数据
        /// </summary>
        /// <param name="excelPath">Excel的路径</param>
        /// <param name="InvoiceInfols">发票信息数据数组</param>
        public static Boolean WriteInvoiceInfoToExcel(string excelPath, List<string> InvoiceInfols)
        {
            // Appends one row of exactly five values, InvoiceInfols[0] to [4], after the last row
            // of the first sheet, and passes progress and any outer exception to
            // CfgHandle.WriteMessageToPC. Unlike WriteIdCardInfoToExcel, the width is fixed rather
            // than read from a header row, but the list must hold at least five items.
            try
            {
                CfgHandle.WriteMessageToPC("WriteInvoiceInfoToExcel->01");
                NPOI.HSSF.UserModel.HSSFWorkbook workbook = null;
                using (FileStream INfs = System.IO.File.Open(excelPath,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read,
                    System.IO.FileShare.ReadWrite))
                {
                    workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(INfs);
                    INfs.Close();
                    NPOI.SS.UserModel.ISheet sheet = workbook.GetSheetAt(0);      //获取第一个工作表

                    int SheetLastRow = sheet.LastRowNum;                    //第一个sheet的行数(数据行数，不包含行头)
                    // Fixed width: a list of seven items still writes only the first five.
                    int SheetLastCol = 5;         //写入的列数

                    // With LastRowNum 9 the new row is index 10; on a sheet with no rows,
                    // LastRowNum is 0 and the first row written is index 1.
                    NPOI.SS.UserModel.IRow rowIN = sheet.CreateRow(SheetLastRow + 1);         //创建一行

                    for (int i = 0; i < SheetLastCol; i++)
                    {
                        rowIN.CreateCell(i);
                        rowIN.GetCell(i).SetCellValue(InvoiceInfols[i]);
                    }
                }

                using (FileStream Outfs = System.IO.File.Open(excelPath,
                        System.IO.FileMode.Create,
                        System.IO.FileAccess.ReadWrite))
                {
                    try
                    {
                        workbook.Write(Outfs);
                        Outfs.Close();
                    }
                    catch (Exception)
                    {
                        Outfs.Close();
                        // A failure inside Write returns false without reaching the logging catch
                        // below.
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                CfgHandle.WriteMessageToPC("retun 01");
                // The full exception text, stack trace included, is logged before the method
                // returns false.
                CfgHandle.WriteMessageToPC(e.ToString());
                return false;
            }
            return true;
        }
        #endregion


    }
}
