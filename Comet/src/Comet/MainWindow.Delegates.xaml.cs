/*
 * Part of MainWindow: a handler that sets up resize thumbs, plain property-bag classes that nest
 * into two tree shapes (RootObject to Page to Line, and ExcelObject to ExcelPage to lines and
 * tables to cells), a result holder with three strings, and a set of delegate types. The classes
 * have no logic, constructors or validation, so every array and string property starts as null
 * until something assigns it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Window = System.Windows.Window;
using IStyleConnector = System.Windows.Markup.IStyleConnector;
using IComponentConnector = System.Windows.Markup.IComponentConnector;

namespace comet
{
    public partial class MainWindow : Window, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// The routed-event signature lets this be attached to a WPF event; both arguments are
        /// ignored and the only work is InitResizeThumbs.
        /// </summary>
        private void ci(object s, RoutedEventArgs e)
        {
            InitResizeThumbs();
        }

        /// <summary>
        /// All fields are strings with no parsing; EffectDateandExpireDate carries both dates in
        /// one value.
        /// </summary>
        public class IdCardInfo
        {
            public string Name { get; set; }
            public string Sex { get; set; }
            public string Nationality { get; set; }
            public string IdNumber { get; set; }
            public string Birth { get; set; }
            public string Address { get; set; }
            public string Department { get; set; }
            public string EffectDateandExpireDate { get; set; }
        }
        /// <summary>
        /// Arrays here and in Page have no initializer, so a reader walking pages then lines must
        /// allow for null at each level.
        /// </summary>
        public class RootObject
        {
            //成员都是嵌套类型（表格类）
            public Page[] pages { get; set; }
        }

        //Page类
        public class Page
        {

            public Line[] lines { get; set; }
        }

        //文本行类
        public class Line
        {
            public string text { get; set; }
        }

        //表格数据类最外面的类型，最顶层
        public class ExcelObject
        {
            //成员都是嵌套类型
            public ExcelPage[] excelpages { get; set; }
        }

        public class ExcelPage
        {
            public ExcelLine[] excellines { get; set; }
            public TableWithoutLine[] tables { get; set; }

        }
        public class ExcelLine
        {
            public string exceltext { get; set; }
        }
        public class TableWithoutLine
        {
            /// <summary>
            /// These array lengths are not tied to table_rows or table_cols by any code here, so
            /// callers should not assume they agree.
            /// </summary>
            public int[] height_of_rows { get; set; }
            public int[] width_of_cols { get; set; }
            /// <summary>
            /// Each cell stores its own start and end row and column, so one Table_Cell can span
            /// several grid positions. Because of that, the jagged array's indices need not match a
            /// cell's row and column numbers.
            /// </summary>
            public Table_Cell[][] table_cells { get; set; }

            public int table_rows { get; set; }

            public int table_cols { get; set; }

            public int[] position { get; set; }

            //表格中的文本
            public ExcelLine[] Tablelines { get; set; }

        }
        public class Table_Cell
        {
            public int start_row { get; set; }

            public int start_col { get; set; }
            public int end_row { get; set; }
            public int end_col { get; set; }
            public string tabletext { get; set; }

        }

        //PDF类
        public class PDFObject
        {
            public string message { get; set; }
            public string x_request_id { get; set; }
            public string result { get; set; }
        }

        private delegate void HidDeviceCmdDelegate(int cmd);
        private delegate void ImageSizeCheckDelegate(int sw, int sh);
        private delegate void MyInvoke();
        public delegate void PaperDelegate(int Resule);
        private delegate void PdfProDelegate(string path, bool isOver);
        private delegate void RecordProDelegate(int pts);
        private delegate void ShowToUIDelegate(string filepath, int sw, int sh, bool showflag);
        private delegate void UsbCheckProDelegate(int in_out, int deviceType);
        private delegate void VideoStreamProDelegate(IntPtr buf, int w, int h);
        private delegate void WiseCaptureProDelegate(int SteadyFlag, int SteadyCount, int cmpFrame);
        /// <summary>
        /// The two paths arrive as IntPtr, not string, so a handler must marshal them itself before
        /// reading.
        /// </summary>
        private delegate void ZhanpingProDelegate(int result, int bSingleDouble, IntPtr leftPath, IntPtr rightPath, int format);
        public delegate void proDelegate(string path, string extension);
    }
}
