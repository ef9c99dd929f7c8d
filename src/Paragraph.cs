using System;
using System.Drawing;
using System.Xml;

namespace BrowserHelper
{
    /// <summary>
    /// 段落: the node's text wrapped at the content width.
    /// </summary>
    public class Paragraph : Element
    {
        public Paragraph(XmlNode node, Element parent, bool self)
            : base(node, parent)
        {
            if (self)
            {
                accSelf();
            }
        }

        private float ContentWidth
        {
            get { return Style.width - Style.padding_left - Style.padding_right; }
        }

        private StringFormat Format
        {
            get
            {
                StringFormat format = new StringFormat();
                format.Alignment = Style.text_align;
                return format;
            }
        }

        /// <summary>
        /// 自动高度: the height the text needs at the content width, measured on a Graphics of its
        /// own.
        /// </summary>
        public float AutoHeight()
        {
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                return g.MeasureString(node.InnerText, Font, new SizeF(ContentWidth, 0), Format).Height;
            }
        }

        /// <returns>始终返回false</returns>
        public override bool Draw(Graphics g)
        {
            RectangleF rect = new RectangleF(X, Y, ContentWidth, AutoHeight());
            g.DrawString(node.InnerText, Font, new SolidBrush(Style.color), rect, Format);
            return false;
        }
    }
}
