/*
 * Lays out the child nodes of one XML node as a row or a column of bordered cells and draws them
 * onto a Graphics surface. Draw reads the "rep" attribute to pick the direction, then walks the
 * children in order. For each child it asks Record where that child sits in the sequence and
 * passes the answer to DrawLI, which gives the child a border set that depends on that position,
 * draws its box and content, and returns how far to advance. DrawBorderBg and SetPens turn the
 * item's resolved style into pens and a brush for the cell rectangle.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;

namespace BrowserHelper
{
    public class UnorderedList : Element
    {
        /// <summary>
        /// The node whose ChildNodes become the list items; both constructors assign it, and Draw
        /// reads it.
        /// </summary>
        XmlNode ulNode = null;
        /// <summary>
        /// Set only by the four-argument constructor.
        /// </summary>
        bool _partOf = false;
        public UnorderedList(XmlNode node, Element parent): base(node, parent)
        {
            // Default list style: no border, left and top alignment, and a 1cm left indent, added
            // before accSelf runs.
            Style.Add("border:0;text-align:left;text-valign:top;padding:null;padding-left:1cm");

            accSelf();

            this.ulNode = node;
        }
        /// <summary>
        /// Same defaults as the two-argument constructor, but accSelf runs only when self is true,
        /// and partOf is kept in _partOf.
        /// </summary>
        public UnorderedList(XmlNode node, Element parent, bool self, bool partOf)
            : base(node, parent)
        {
            Style.Add("border:0;text-align:left;text-valign:top;padding:null;padding-left:1cm");
            if (self) {
                accSelf();
            }
            
            this.ulNode = node;

            _partOf = partOf;
        }
        /// <summary>
        /// Drawing starts at this element's CurrentX/CurrentY and moves along one axis per item;
        /// the method returns false on every path.
        /// </summary>
        public override bool Draw(Graphics g)
        {
            float rootX = CurrentX;
            float rootY = CurrentY;

            int i = 0;
            int count = ulNode.ChildNodes.Count;
            // A missing attribute means "h", and the value is trimmed and lowercased, so " H " is
            // horizontal; any other value gives the vertical layout.
            string rep = XmlHelper.GetAttText(ulNode, "rep") ?? "h";
            rep = rep.Trim().ToLower();

            if (rep == "h")
            {
                foreach (XmlNode tdNode in ulNode.ChildNodes)
                {
                    SWDraw.Record record = this.Record(i, count);
                    // Horizontal: each item advances x by the width DrawLI returns; with widths of
                    // 50 starting at x=10, the items start at 10, 60 and 110.
                    rootX += DrawLI(g, this, rootX, rootY, tdNode, record, true);
                    i++;
                }
            }
            else 
            {
                foreach (XmlNode tdNode in ulNode.ChildNodes)
                {
                    SWDraw.Record record = this.Record(i, count);
                    // Vertical: each item advances y by its height plus any measured paragraph
                    // height and its top and bottom padding.
                    rootY += DrawLI(g, this, rootX, rootY, tdNode, record, false);
                    i++;
                }
            }
            return false;
        }


        /// <summary>
        /// Builds one item element under tr at (x, y), styles its borders from tr according to
        /// record, and draws it according to the child's "format" attribute. Returns the item's
        /// width when getWidth is true, otherwise its vertical extent.
        /// </summary>
        private float DrawLI(Graphics g, Element tr, float x, float y, XmlNode tdNode, SWDraw.Record record, bool getWidth)
        {
            // The pen is cloned so that changing the caps does not alter tr's own pen; the clone
            // is disposed before returning.
            Pen itemPen = (Pen)tr.Pen.Clone();
            itemPen.StartCap = System.Drawing.Drawing2D.LineCap.Square;
            itemPen.EndCap = System.Drawing.Drawing2D.LineCap.Square;
            SWDraw.Pens pens = new SWDraw.Pens(itemPen);

            // A fresh Element is created for every item, so nothing carries over from earlier
            // items.
            Element td = new Element(tdNode, tr);
            td.CurrentX = x;
            td.CurrentY = y;

            // All twelve border properties are cleared first, so only the sides copied below come
            // from the list.
            td.Style.SetValue(StyleType.border_top_color, null);
            td.Style.SetValue(StyleType.border_top_style, null);
            td.Style.SetValue(StyleType.border_top_width, null);

            td.Style.SetValue(StyleType.border_right_color, null);
            td.Style.SetValue(StyleType.border_right_style, null);
            td.Style.SetValue(StyleType.border_right_width, null);

            td.Style.SetValue(StyleType.border_bottom_color, null);
            td.Style.SetValue(StyleType.border_bottom_style, null);
            td.Style.SetValue(StyleType.border_bottom_width, null);

            td.Style.SetValue(StyleType.border_left_color, null);
            td.Style.SetValue(StyleType.border_left_style, null);
            td.Style.SetValue(StyleType.border_left_width, null);


            // First item: top, left and bottom come from the list's matching sides, and the right
            // side comes from the list's general border, border_color and border_style values.
            if (record == SWDraw.Record.First)
            {
                td.Style.Add(string.Format("border-top-width:{0};border-top-color:{1};border-top-style:{2};",
                   tr.Style.GetValue(StyleType.border_top_width),
                   tr.Style.GetValue(StyleType.border_top_color),
                    tr.Style.GetValue(StyleType.border_top_style)));

                td.Style.Add(string.Format("border-left-width:{0};border-left-color:{1};border-left-style:{2};",
                   tr.Style.GetValue(StyleType.border_left_width),
                   tr.Style.GetValue(StyleType.border_left_color),
                    tr.Style.GetValue(StyleType.border_left_style)));

                td.Style.Add(string.Format("border-bottom-width:{0};border-bottom-color:{1};border-bottom-style:{2};",
                  tr.Style.GetValue(StyleType.border_bottom_width),
                  tr.Style.GetValue(StyleType.border_bottom_color),
                   tr.Style.GetValue(StyleType.border_bottom_style)));

                td.Style.Add(string.Format("border-right-width:{0};border-right-color:{1};border-right-style:{2};",
                 tr.Style.GetValue(StyleType.border),
                 tr.Style.GetValue(StyleType.border_color),
                  tr.Style.GetValue(StyleType.border_style)));
            }
            else if (record == SWDraw.Record.Last)
            {
                td.Style.Add(string.Format("border-top-width:{0};border-top-color:{1};border-top-style:{2};",
                  tr.Style.GetValue(StyleType.border_top_width),
                  tr.Style.GetValue(StyleType.border_top_color),
                   tr.Style.GetValue(StyleType.border_top_style)));

                td.Style.Add(string.Format("border-right-width:{0};border-right-color:{1};border-right-style:{2};",
                  tr.Style.GetValue(StyleType.border_right_width),
                  tr.Style.GetValue(StyleType.border_right_color),
                   tr.Style.GetValue(StyleType.border_right_style)));

                td.Style.Add(string.Format("border-bottom-width:{0};border-bottom-color:{1};border-bottom-style:{2};",
                 tr.Style.GetValue(StyleType.border_bottom_width),
                 tr.Style.GetValue(StyleType.border_bottom_color),
                  tr.Style.GetValue(StyleType.border_bottom_style)));

                td.Style.Add(string.Format("border-left-width:{0};border-left-color:{1};border-left-style:{2};",
                  tr.Style.GetValue(StyleType.border),
                  tr.Style.GetValue(StyleType.border_color),
                   tr.Style.GetValue(StyleType.border_style)));
            }
            else if (record == SWDraw.Record.Middle)
            {
                // Middle item: top and bottom come from the list's matching sides, and both left
                // and right come from the general border values.
                td.Style.Add(string.Format("border-top-width:{0};border-top-color:{1};border-top-style:{2};",
                  tr.Style.GetValue(StyleType.border_top_width),
                  tr.Style.GetValue(StyleType.border_top_color),
                   tr.Style.GetValue(StyleType.border_top_style)));
                td.Style.Add(string.Format("border-bottom-width:{0};border-bottom-color:{1};border-bottom-style:{2};",
                 tr.Style.GetValue(StyleType.border_bottom_width),
                 tr.Style.GetValue(StyleType.border_bottom_color),
                  tr.Style.GetValue(StyleType.border_bottom_style)));
                td.Style.Add(string.Format("border-right-width:{0};border-right-color:{1};border-right-style:{2};",
                tr.Style.GetValue(StyleType.border),
                tr.Style.GetValue(StyleType.border_color),
                tr.Style.GetValue(StyleType.border_style)));
                td.Style.Add(string.Format("border-left-width:{0};border-left-color:{1};border-left-style:{2};",
                tr.Style.GetValue(StyleType.border),
                tr.Style.GetValue(StyleType.border_color),
                tr.Style.GetValue(StyleType.border_style)));
            }
            else
            {
                // Reached for Record.One, a single item: all four sides come from the list's
                // matching sides.
                td.Style.Add(string.Format("border-top-width:{0};border-top-color:{1};border-top-style:{2};",
                  tr.Style.GetValue(StyleType.border_top_width),
                  tr.Style.GetValue(StyleType.border_top_color),
                   tr.Style.GetValue(StyleType.border_top_style)));

                td.Style.Add(string.Format("border-bottom-width:{0};border-bottom-color:{1};border-bottom-style:{2};",
                   tr.Style.GetValue(StyleType.border_bottom_width),
                   tr.Style.GetValue(StyleType.border_bottom_color),
                    tr.Style.GetValue(StyleType.border_bottom_style)));

                td.Style.Add(string.Format("border-right-width:{0};border-right-color:{1};border-right-style:{2};",
                   tr.Style.GetValue(StyleType.border_right_width),
                   tr.Style.GetValue(StyleType.border_right_color),
                    tr.Style.GetValue(StyleType.border_right_style)));

                td.Style.Add(string.Format("border-left-width:{0};border-left-color:{1};border-left-style:{2};",
                    tr.Style.GetValue(StyleType.border_left_width),
                    tr.Style.GetValue(StyleType.border_left_color),
                     tr.Style.GetValue(StyleType.border_left_style)));


            }
            // accSelf runs after all the border strings are added, and width and height are read
            // from the style only after that.
            td.accSelf();

            float width = td.Style.width;
            float height = td.Style.height;
            float autoHeight = 0f;
            // An item with no child nodes draws nothing, yet it still returns its style width or
            // height, so it still takes up space in the layout.
            if (tdNode.HasChildNodes)
            {
                // Without a "format" attribute the item is drawn as text, in the same way as the
                // "text" case.
                if (tdNode.Attributes["format"] != null)
                {
                    switch (tdNode.Attributes["format"].Value.Trim().ToLower())
                    {
                        // Each child node becomes an element through Parser.CreateElement, is
                        // parented to td and is drawn in turn; the cell box is drawn first, with
                        // its own region.
                        case "child":
                            DrawBorderBg(g, pens, td, 0);
                            foreach (XmlNode node in tdNode.ChildNodes)
                            {
                                Element ele = Parser.CreateElement(node, td);
                                ele.Draw(g);
                            }
                            break;
                        // Only this case sets autoHeight, so only "p" items grow the vertical
                        // advance beyond their style height.
                        case "p":
                            {
                                Paragraph p = new Paragraph(tdNode, td, true);
                                p.Style.Add("height:0");
                                // The paragraph is as wide as the list minus the list's own left
                                // and right padding; for example, a width of 300 with padding 38
                                // and 0 gives 262.
                                p.Style.Add("width:" + (this.Style.width - this.Style.padding_left - this.Style.padding_right));
                                // The height is measured before anything is drawn, so that the box
                                // below can enclose the paragraph.
                                autoHeight = p.AutoHeight();

                                // The rectangle height is autoHeight plus the item's top and
                                // bottom padding, the same height that the item advances by.
                                DrawBorderBg(g, pens, td, autoHeight + td.Style.padding_top + td.Style.padding_bottom);

                                p.Draw(g);
                                // The list marker text is drawn after the paragraph, at the item's
                                // top-left corner, in the item's font and color.
                                if (!String.IsNullOrEmpty(td.Style.list_style_text))
                                {
                                    g.DrawString(td.Style.list_style_text, td.Font, new SolidBrush(td.Style.color), x, y);
                                }
                            }
                            break;
                        // Chooses Text when the only child is a text node; mixed or element
                        // content goes to Paragraph.
                        case "auto":
                            DrawBorderBg(g, pens, td, 0);
                            bool hasText = false;
                            // hasText stays false unless there is exactly one child, so several
                            // text nodes still take the Paragraph path.
                            if (tdNode.ChildNodes.Count == 1)
                            {
                                hasText = (tdNode.FirstChild.Name.Trim().ToLower() == "#text");
                            }
                            if (hasText)
                            {
                                Text text = new Text(tdNode, td, false, true);
                                text.Style.Add("text-align:left;text-valign:top;background-color:null");
                                text.accSelf();
                                // Unlike the "text" case, this branch removes only padding and
                                // leaves background_color in the text's style.
                                text.Style.Remove(StyleType.padding);
                                text.Draw(g);
                            }
                            else
                            {
                                Paragraph p = new Paragraph(tdNode, td, true);
                                p.Draw(g);
                            }
                            break;
                        // Any unrecognised format value falls through to this case.
                        case "text":
                        default:
                            DrawBorderBg(g, pens, td, 0);
                            Text t = new Text(tdNode, td, false, true);
                            t.Style.Add("text-align:left;text-valign:top;background-color:null");
                            t.accSelf();
                            t.Style.Remove(StyleType.background_color);
                            t.Style.Remove(StyleType.padding);
                            t.Draw(g);
                            break;
                    }
                }
                else
                {
                    Text t = new Text(tdNode, td, false, true);
                    t.Style.Add("text-align:left;text-valign:top;background-color:null");
                    t.accSelf();
                    t.Style.Remove(StyleType.background_color);
                    t.Style.Remove(StyleType.padding);
                    t.Draw(g);
                }
            }
            x = x + td.X;
            y = y + td.Y;
            itemPen.Dispose();

            // Width is returned as is; padding is added only in the vertical case.
            if (getWidth) return width;

            // For example, height 20, autoHeight 40 and padding 5 top and 5 bottom give a vertical
            // advance of 70.
            return height + autoHeight + td.Style.padding_top + td.Style.padding_bottom;
        }

        /// <summary>
        /// Fills and outlines the item's OriginalRegion with its background color and its four
        /// border pens.
        /// </summary>
        private void DrawBorderBg(Graphics g, SWDraw.Pens pens, Element td, float autoHeight)
        {
            this.SetPens(pens, td);
            Brush brush = new SolidBrush(td.Style.background_color);
            // A positive autoHeight replaces the region height; the caller has already added the
            // padding to it. Zero or less uses the element's own region.
            if (autoHeight > 0)
            {
                RectangleF region = td.OriginalRegion;
                region = new RectangleF(region.X, region.Y, region.Width, autoHeight);
                SWDraw.Table.TD(g, pens, region, brush);
            }
            else
            {
                SWDraw.Table.TD(g, pens, td.OriginalRegion, brush);
            }
            brush.Dispose();

        }
        /// <summary>
        /// Copies each side's width, dash style and color from the element's resolved style onto
        /// the matching pen of the shared Pens set, assigning a new SolidBrush to every side on
        /// each call.
        /// </summary>
        private void SetPens(SWDraw.Pens pens, Element element)
        {
            pens.TopPen.Width = element.Style.border_top_width;
            pens.RightPen.Width = element.Style.border_right_width;
            pens.BottomPen.Width = element.Style.border_bottom_width;
            pens.LeftPen.Width = element.Style.border_left_width;
            pens.TopPen.DashStyle = element.Style.border_top_style;
            pens.RightPen.DashStyle = element.Style.border_right_style;
            pens.BottomPen.DashStyle = element.Style.border_bottom_style;
            pens.LeftPen.DashStyle = element.Style.border_left_style;

            pens.TopPen.Brush = new SolidBrush(element.Style.border_top_color);
            pens.RightPen.Brush = new SolidBrush(element.Style.border_right_color);
            pens.BottomPen.Brush = new SolidBrush(element.Style.border_bottom_color);
            pens.LeftPen.Brush = new SolidBrush(element.Style.border_left_color);
        }

        /// <summary>
        /// Classifies index i among count items: a lone item is One, index 0 is First, index
        /// count-1 is Last, and everything else is Middle; with count 3 that gives First, Middle,
        /// Last. Draw never calls it with a count of 0, because the loop does not run.
        /// </summary>
        private SWDraw.Record Record(int i, int count)
        {
            SWDraw.Record rec = SWDraw.Record.Middle;
            if (count == 1)
            {
                rec = SWDraw.Record.One;
            }
            else
            {
                if (i == 0)
                {
                    rec = SWDraw.Record.First;
                }
                else if (i == count - 1)
                {
                    rec = SWDraw.Record.Last;
                }
            }
            return rec;
        }
    }
}
