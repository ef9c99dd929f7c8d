/*
 * Draws a page-number caption on a Graphics surface by formatting an XML node's inner text with
 * the current page index and total page count. Font, colour, alignment and an optional width and
 * height come from the inherited Style. When width or height is missing, the text box falls back
 * to the full area described by the margins object.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace BrowserHelper
{
	public class PageNO : Element
	{
		/// <summary>
		/// Its InnerText is used as a format string: {0} receives the page index and {1} the page
		/// count.
		/// </summary>
		private XmlNode pageno = null;

		private int _pageIndex = 0;

		private int _pages = 0;

		public PageNO(XmlNode node, int pageIndex, int pages) : base(node)
		{
			this.pageno = node;
			// With "Page {0} of {1}", index 3 and 10 pages, the drawn text is "Page 3 of 10".
			this._pageIndex = pageIndex;
			this._pages = pages;
		}

		/// <summary>
		/// 绘制元素
		/// </summary>
		/// <param name="g"></param>
		/// <param name="m"></param>
		/// <param name="originAtMargins">坐标原点是否是偏移边距</param>
		/// <returns>始终返回false</returns>
		public bool Draw(Graphics g, Margins m, bool originAtMargins)
		{
			Font font = new Font(this.Style.font_family, this.Style.font_size, this.Style.font_style);
			Brush oBrush = new SolidBrush(this.Style.color);
			StringFormat format = new StringFormat();
			
            //水平对齐
			if(this.Style.Contains(StyleType.text_align))
			{
				format.Alignment = this.Style.text_align;
			}
			else
			{
				// Without text_align, text sits at the far edge, which is the right edge for
				// left-to-right text.
				format.Alignment = StringAlignment.Far;
			}

            //垂直对齐
			if(this.Style.Contains(StyleType.text_valign))
			{
				format.LineAlignment = this.Style.text_valign;
			}
			else
			{
				// Without text_valign, text sits at the bottom of the box.
				format.LineAlignment = StringAlignment.Far;
			}

            //判断是否设置了显示区域
			if(this.Style.Contains(StyleType.width) && this.Style.Contains(StyleType.height))
			{
				RectangleF rectangle;
                // When the origin is already offset to the margins, the box starts at 0,0;
                // otherwise it is shifted by m.Left and m.Top.
                if (originAtMargins)
                {
                    rectangle = new RectangleF(
						0,
                        0,
                        this.Style.width , 
                        this.Style.height);
                }
                else
                {
                    rectangle = new RectangleF(
						m.Left, 
						m.Top, 
						this.Style.width , 
						this.Style.height);
                }
				// string.Format throws FormatException if the text uses an index above 1 or has
				// unbalanced braces.
				g.DrawString(string.Format(pageno.InnerText, _pageIndex, _pages), font, oBrush, rectangle, format);
			}
            //否则使用页面的边距
			else
			{
				RectangleF rectangle;
                if (originAtMargins)
                {
                    rectangle = new RectangleF(0 , 0 , m.Width, m.Height);
                }
                else
                {
                    rectangle = new RectangleF(m.Left, m.Top, m.Width, m.Height);
                }

				g.DrawString(string.Format(pageno.InnerText, _pageIndex, _pages), font, oBrush, rectangle, format);
			}			
			// These GDI objects are created on every call, so they are released here.
			font.Dispose();
			oBrush.Dispose();
			format.Dispose();
			return false;
		}
	}
}
