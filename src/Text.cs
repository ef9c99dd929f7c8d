using System;
using System.Drawing;
using System.Xml;

namespace BrowserHelper
{
    /// <summary>
    /// 文本: the node's text in its content area.
    /// </summary>
    public class Text : Element
    {
        /// <summary>
        /// When self is false, accSelf is not called here, so the caller has to apply the style.
        /// </summary>
        public Text(XmlNode node, Element parent, bool self, bool partOf)
            : base(node, parent)
        {
            if (self)
            {
                accSelf();
            }
        }

        /// <summary>
        /// Fills the content area with the background colour when one is set, then draws the text
        /// aligned in it.
        /// </summary>
        /// <returns>始终返回false</returns>
        public override bool Draw(Graphics g)
        {
            RectangleF rect = new RectangleF(X, Y,
                Style.width - Style.padding_left - Style.padding_right,
                Style.height - Style.padding_top - Style.padding_bottom);
            if (!Style.background_color.IsEmpty)
                g.FillRectangle(new SolidBrush(Style.background_color), rect);
            StringFormat format = new StringFormat();
            format.Alignment = Style.text_align;
            format.LineAlignment = Style.text_valign;
            g.DrawString(node.InnerText, Font, new SolidBrush(Style.color), rect, format);
            return false;
        }
    }
}
