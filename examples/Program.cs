using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using BrowserHelper;

/// <summary>
/// Draws a layout page to a PNG, standing in for a print host's PrintPage handler: a Bitmap the
/// size of an A4 page at one unit a pixel (1/100 inch), with one-inch margins.
/// Usage: mono Example.exe layout.xml page.png
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        XmlDocument xdoc = new XmlDocument();
        xdoc.Load(args[0]);
        Margins margins = new Margins(100, 100, 627, 969);
        using (Bitmap page = new Bitmap(827, 1169))
        using (Graphics g = Graphics.FromImage(page))
        {
            g.Clear(Color.White);
            foreach (XmlNode node in XmlHelper.GetRootNode(xdoc, "page").ChildNodes)
            {
                if (node.Name == "ul")
                {
                    Element ul = Parser.CreateElement(node, null);
                    ul.CurrentX = XmlHelper.GetDot(node, "x");
                    ul.CurrentY = XmlHelper.GetDot(node, "y");
                    ul.Draw(g);
                }
                else if (node.Name == "pageno")
                {
                    new PageNO(node, 1, 1).Draw(g, margins, false);
                }
            }
            page.Save(args[1], ImageFormat.Png);
        }
    }
}
