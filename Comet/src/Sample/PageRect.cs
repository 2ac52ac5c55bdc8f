/*
 * Value type that pairs a page index with a rectangle on that page.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Spire.Pdf;
using Spire.Pdf.Graphics;
using Spire.Pdf.General;
using Spire.Pdf.Annotations;
using Spire.Pdf.Actions;
using Spire.Pdf.Exporting.XPS.Schema;
using Spire.Pdf.Widget;

namespace Sample
{
    internal struct PageRect
    {
        /// <summary>
        /// Builds Rect from corner x, y and size w, h; e.g. (2, 10, 20, 100, 50) covers x 10 to 110
        /// and y 20 to 70 on page 2.
        /// </summary>
        public PageRect(int pageIndex, int x, int y, int w, int h)
        {
            PageIndex = pageIndex;
            Rect = new Rectangle(x, y, w, h);
        }

        /// <summary>
        /// 目标所在的页.
        /// </summary>
        public int PageIndex;

        /// <summary>
        /// 目标所在的页内区域.
        /// </summary>
        public Rectangle Rect;
    }

}
