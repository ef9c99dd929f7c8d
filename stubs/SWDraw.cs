// Stand-in for SWDraw, the maker's separate drawing package, which can't be had here: a small
// working replacement with only the members that BrowserHelper calls.
using System;
using System.Drawing;

namespace SWDraw
{
    /// <summary>
    /// An item's position in its list.
    /// </summary>
    public enum Record
    {
        One,
        First,
        Middle,
        Last
    }

    /// <summary>
    /// One pen for each edge of a cell, each a separate clone of the given pen.
    /// </summary>
    public class Pens
    {
        public Pen TopPen;
        public Pen RightPen;
        public Pen BottomPen;
        public Pen LeftPen;

        public Pens(Pen pen)
        {
            TopPen = (Pen)pen.Clone();
            RightPen = (Pen)pen.Clone();
            BottomPen = (Pen)pen.Clone();
            LeftPen = (Pen)pen.Clone();
        }
    }

    public class Table
    {
        /// <summary>
        /// Fills the cell, then draws each edge with its own pen. An edge whose pen width is 0 is
        /// skipped, since GDI+ would draw it as a hairline.
        /// </summary>
        public static void TD(Graphics g, Pens pens, RectangleF rect, Brush brush)
        {
            g.FillRectangle(brush, rect);
            if (pens.TopPen.Width > 0)
                g.DrawLine(pens.TopPen, rect.Left, rect.Top, rect.Right, rect.Top);
            if (pens.RightPen.Width > 0)
                g.DrawLine(pens.RightPen, rect.Right, rect.Top, rect.Right, rect.Bottom);
            if (pens.BottomPen.Width > 0)
                g.DrawLine(pens.BottomPen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
            if (pens.LeftPen.Width > 0)
                g.DrawLine(pens.LeftPen, rect.Left, rect.Top, rect.Left, rect.Bottom);
        }
    }
}
