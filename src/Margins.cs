using System;

namespace BrowserHelper
{
    /// <summary>
    /// 页边距区域: the page's margin bounds as a print page gives them, in 1/100 inch.
    /// </summary>
    public class Margins
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public Margins(int left, int top, int width, int height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }
    }
}
