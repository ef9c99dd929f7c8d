/*
 * Renders lists and page numbers through the library onto fresh Bitmaps and checks the result by
 * pixel. Helpers build a node from inline XML and draw it, then test colours with the Dark, Gold
 * and Red predicates, count matches in a box or find the box of dark pixels. Test parallelization
 * is turned off for the assembly, since StyleTests changes the shared XmlHelper.FontColor that any
 * text drawn here would pick up.
 */
using System;
using System.Drawing;
using System.Xml;
using BrowserHelper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrowserHelper.Tests
{
    /// <summary>
    /// Draws lists and page numbers on a Bitmap at its default unit and reads its pixels.
    /// </summary>
    public class DrawingTests
    {
        static XmlNode Node(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        /// <summary>
        /// Creates the list as a layout's child is created, places it at (10, 10) and draws it.
        /// </summary>
        static Bitmap DrawList(string xml)
        {
            Bitmap bmp = new Bitmap(600, 300);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // Created through Parser with no parent, as Program does for a page's "ul" node,
                // so the list starts from a fresh Style plus its own attribute.
                Element ul = Parser.CreateElement(Node(xml), null);
                ul.CurrentX = 10;
                ul.CurrentY = 10;
                ul.Draw(g);
            }
            return bmp;
        }

        static Bitmap DrawPageNO(string style, bool originAtMargins)
        {
            Bitmap bmp = new Bitmap(300, 200);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // With OriginAtMargins, a print page's Graphics already starts at the margins.
                if (originAtMargins)
                    g.TranslateTransform(50, 40);
                // The tests below expect page 2 of 5 with this template to render as "Page 2 of
                // 5".
                PageNO pageno = new PageNO(Node("<pageno style=\"" + style + "\">Page {0} of {1}</pageno>"), 2, 5);
                pageno.Draw(g, new Margins(50, 40, 200, 100), originAtMargins);
            }
            return bmp;
        }

        static bool Dark(Color c)
        {
            // Pixels whose channel sum is below 300 count as dark: black text and lines, their
            // darker antialiased edges, and pure red too, but not white or gold.
            return c.R + c.G + c.B < 300;
        }

        static bool Gold(Color c)
        {
            return c.R > 200 && c.G > 180 && c.B < 80;
        }

        static bool Red(Color c)
        {
            return c.R > 150 && c.G < 100 && c.B < 100;
        }

        static int Count(Bitmap bmp, int x0, int y0, int x1, int y1, Func<Color, bool> match)
        {
            int n = 0;
            // Both ranges are inclusive, so the pixels at (x0,y0) and (x1,y1) are both counted.
            for (int x = x0; x <= x1; x++)
                for (int y = y0; y <= y1; y++)
                    if (match(bmp.GetPixel(x, y)))
                        n++;
            return n;
        }

        static int Differences(Bitmap a, Bitmap b)
        {
            int n = 0;
            // Walks a's size, so b must be at least as large.
            for (int x = 0; x < a.Width; x++)
                for (int y = 0; y < a.Height; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        n++;
            return n;
        }

        static Rectangle DarkBounds(Bitmap bmp)
        {
            // Bounds start inverted; if no pixel is dark, the result keeps Left past Right.
            int left = bmp.Width, top = bmp.Height, right = -1, bottom = -1;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (Dark(bmp.GetPixel(x, y)))
                    {
                        left = Math.Min(left, x); right = Math.Max(right, x);
                        top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                    }
            // FromLTRB makes Right and Bottom equal the last dark column and row, not one past
            // them.
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        [Fact]
        public void HorizontalListPlacesItemsSideBySideWithGeneralBorderSeparators()
        {
            // Width 100 from x=10 lays the three items over 10–110, 110–210 and 210–310; the
            // checks below sit on row 30 around those edges.
            Bitmap bmp = DrawList("<ul style=\"width:100;height:40;border:1;border-right-width:5\">"
                + "<li format=\"text\">a</li><li format=\"text\" style=\"background-color:gold\">b</li><li format=\"text\">c</li></ul>");
            // The middle item fills exactly from where the first ends to where the last begins.
            Assert.True(Gold(bmp.GetPixel(112, 30)) && Gold(bmp.GetPixel(207, 30)));
            Assert.False(Gold(bmp.GetPixel(106, 30)) || Gold(bmp.GetPixel(214, 30)));
            // Separators follow the general border (1); only the outer right edge takes border-right-width.
            Assert.InRange(Count(bmp, 104, 30, 116, 30, Dark), 1, 2);
            Assert.InRange(Count(bmp, 204, 30, 216, 30, Dark), 1, 2);
            // Five units wide, the outer right edge at 310 darkens about 4 to 6 of the counted
            // pixels, against 1 or 2 at each 1-unit separator.
            Assert.InRange(Count(bmp, 304, 30, 316, 30, Dark), 4, 6);
        }

        [Fact]
        public void VerticalListStacksParagraphsBelowTheirTextWithMarker()
        {
            string first = "<li format=\"p\">A paragraph long enough to wrap over several lines here</li>";
            // The first item is drawn alone to learn where its wrapped text ends.
            int textBottom = DarkBounds(DrawList("<ul rep=\"v\" style=\"width:200\">" + first + "</ul>")).Bottom;
            Bitmap bmp = DrawList("<ul rep=\"v\" style=\"width:200;list-style-text:*\">" + first
                + "<li format=\"p\" style=\"background-color:gold\">Next</li></ul>");
            int goldTop = 10;
            // Scans down column 150 for the first gold pixel, the top of the second item's
            // background.
            while (!Gold(bmp.GetPixel(150, goldTop)))
                goldTop++;
            // The second item starts just below the wrapped text of the first.
            Assert.True(textBottom > 10 + 2 * new Font(XmlHelper.FontName, XmlHelper.FontSize).GetHeight(96));
            // The second item's top must fall 1 to 8 pixels below the last dark row of the first
            // list.
            Assert.InRange(goldTop, textBottom + 1, textBottom + 8);
            // The marker is drawn at each item's top-left corner.
            Assert.True(Count(bmp, 10, 10, 25, 28, Dark) > 0);
            Assert.True(Count(bmp, 10, goldTop, 25, goldTop + 18, Dark) > 0);
        }

        [Fact]
        public void ParagraphItemBackgroundEndsWhereTheNextItemBegins()
        {
            // The item takes the list's padding, or sets its own.
            foreach (string padding in new string[] { "", ";padding:0" })
            {
                // 2mm of padding is about 7.874 units at 100/25.4 units a millimetre.
                Bitmap bmp = DrawList("<ul rep=\"v\" style=\"width:200;border:1;padding:2mm\">"
                    + "<li format=\"p\" style=\"background-color:gold" + padding + "\">First</li><li format=\"p\">Second</li></ul>");
                // Down the right edge: gold, then the line between the items, and no gold after it.
                int y = 10;
                while (!Gold(bmp.GetPixel(200, y)))
                    y++;
                while (!Dark(bmp.GetPixel(200, y)))
                    y++;
                // Any gold below the separating line would mean the first item's background ran
                // into the second.
                Assert.Equal(0, Count(bmp, 200, y, 200, 299, Gold));
            }
        }

        [Fact]
        public void ItemFormatsDrawTextAutoChildAndPlainItems()
        {
            // Five items side by side, 100 wide each, start at x=10, 110, 210, 310 and 410; height
            // 60 puts the bottom border near row 70.
            Bitmap bmp = DrawList("<ul style=\"width:100;height:60;border:1\">"
                + "<li format=\"text\">Hi</li>"
                + "<li format=\"auto\" style=\"padding:20\">Hi</li>"
                + "<li format=\"auto\" style=\"padding:20\">Go <b>on</b></li>"
                + "<li format=\"child\"><ul style=\"width:30;height:20;border:1;border-color:red\"><li format=\"text\">a</li></ul></li>"
                + "<li>Hi</li></ul>");
            Assert.True(Count(bmp, 49, 12, 108, 30, Dark) > 0);
            // Text alone drops the general padding; mixed content is a paragraph inside it.
            Assert.True(Count(bmp, 149, 12, 208, 28, Dark) > 0);
            // With padding 20 the paragraph's text starts about 20 rows lower, so the top band of
            // the third item stays empty.
            Assert.Equal(0, Count(bmp, 249, 12, 308, 29, Dark));
            Assert.True(Count(bmp, 249, 30, 308, 68, Dark) > 0);
            // The nested list is drawn from the item's corner.
            Assert.True(Count(bmp, 310, 10, 345, 35, Red) > 0);
            // An item with no format has its text but no border.
            Assert.True(Count(bmp, 449, 12, 508, 30, Dark) > 0);
            // Rows 69 to 71 hold the first item's bottom border, which the plain fifth item lacks.
            Assert.True(Count(bmp, 15, 69, 105, 71, Dark) > 0);
            Assert.Equal(0, Count(bmp, 415, 69, 505, 71, Dark));
        }

        [Fact]
        public void PageNOFillsTheTemplateInTheFarCornerOfTheMargins()
        {
            // The expected image is drawn directly: the filled-in text in the default font, black,
            // bottom-right aligned in the margin rectangle at 50,40 sized 200 by 100.
            Bitmap expected = new Bitmap(300, 200);
            using (Graphics g = Graphics.FromImage(expected))
            {
                g.Clear(Color.White);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Far;
                format.LineAlignment = StringAlignment.Far;
                g.DrawString("Page 2 of 5", new Font(XmlHelper.FontName, XmlHelper.FontSize), Brushes.Black,
                    new RectangleF(50, 40, 200, 100), format);
            }
            // Both modes must match it pixel for pixel.
            foreach (bool originAtMargins in new bool[] { false, true })
            {
                Assert.Equal(0, Differences(expected, DrawPageNO("", originAtMargins)));
            }
        }

        [Fact]
        public void PageNOTakesEachAlignmentOnItsOwn()
        {
            Rectangle top = DarkBounds(DrawPageNO("text-valign:top", false));
            // With only text-valign:top, the text's top lands in the rectangle's first ten rows,
            // from 40.
            Assert.InRange(top.Top, 40, 50);
            Rectangle center = DarkBounds(DrawPageNO("text-align:center", false));
            // With only text-align:center, the text stays at the bottom of the rectangle ending at
            // 140, and its middle lies near 150, the centre of 50 to 250.
            Assert.InRange(center.Bottom, 125, 140);
            Assert.InRange((center.Left + center.Right) / 2, 140, 160);
        }
    }
}
