using System.Collections.Generic;
using System.IO;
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
        public void SaveCSV_reports_a_file_it_cannot_write()
        {
            string path = TempFile("cards.csv");
            var table = new System.Data.DataTable();
            table.Columns.Add("姓名");
            table.Rows.Add("张三");
            using (File.Open(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                Assert.ThrowsAny<IOException>(() => App.Call("comet.CSVHelper", "SaveCSV", table, path));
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
