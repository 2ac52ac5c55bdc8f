using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using Xunit;

namespace Comet.Tests
{
    public class CsvHelperTests
    {
        private static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "comet-csv-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        [Fact]
        public void WriteCSV_appends_and_ReadCSV_keeps_the_rows_of_more_than_five_fields()
        {
            string path = TempFile("cards.csv");
            App.Call("comet.CSVHelper", "WriteCSVPro", path, false, new List<string[]>
            {
                new[] { "张三", "男", "汉", "1990", "北京", "110101199001011234" },
                new[] { "short", "row" },
            });
            App.Call("comet.CSVHelper", "WriteCSV", path, new List<string[]> { new[] { "李四", "女", "汉", "1991", "上海", "310101199102021234" } });

            var rows = new List<string[]>();
            Assert.Equal(0, App.Call("comet.CSVHelper", "ReadCSV", path, rows));

            Assert.Equal(2, rows.Count);
            Assert.Equal("张三", rows[0][0]);
            Assert.Equal("310101199102021234", rows[1][5]);
        }

        [Fact]
        public void SaveCSV_then_OpenCSV_gives_back_the_table()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Number");
            table.Rows.Add("王五", "0002");
            table.Rows.Add("赵六", "0001");
            string path = TempFile("table.csv");

            App.Call("comet.CSVHelper", "SaveCSV", table, path);
            var read = (DataTable)App.Call("comet.CSVHelper", "OpenCSV", path);

            Assert.Equal(new[] { "Name", "Number" }, new[] { read.Columns[0].ColumnName, read.Columns[1].ColumnName });
            Assert.Equal(2, read.Rows.Count);
            Assert.Equal("王五", read.Rows[0]["Name"]);
            Assert.Equal("0001", read.Rows[1]["Number"]);
        }

        [Fact]
        public void GetType_tells_UTF16_from_UTF8()
        {
            string utf16 = TempFile("u16.csv");
            File.WriteAllText(utf16, "A,B,C", Encoding.Unicode);
            string utf8 = TempFile("u8.csv");
            File.WriteAllText(utf8, "名字,编号", new UTF8Encoding(false));

            Assert.Equal(Encoding.Unicode, App.Call("comet.CSVHelper", "GetType", utf16));
            Assert.Equal(Encoding.UTF8, App.Call("comet.CSVHelper", "GetType", utf8));
        }

        [Fact]
        public void WriteIdCardInfoToExcel_adds_a_row_under_the_header()
        {
            string path = TempFile("cards.xls");
            var book = new HSSFWorkbook();
            var header = book.CreateSheet("Sheet1").CreateRow(0);
            header.CreateCell(0).SetCellValue("姓名");
            header.CreateCell(1).SetCellValue("性别");
            header.CreateCell(2).SetCellValue("号码");
            using (var fs = File.Create(path))
                book.Write(fs);

            Assert.True((bool)App.Call("comet.CSVHelper", "WriteIdCardInfoToExcel", path, new List<string> { "张三", "男", "110101199001011234" }));

            using (var fs = File.OpenRead(path))
            {
                var sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                Assert.Equal(1, sheet.LastRowNum);
                Assert.Equal("张三", sheet.GetRow(1).GetCell(0).StringCellValue);
                Assert.Equal("110101199001011234", sheet.GetRow(1).GetCell(2).StringCellValue);
            }
        }
    }
}
