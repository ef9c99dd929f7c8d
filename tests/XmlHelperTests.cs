/*
 * Checks XmlHelper's attribute readers and node finders on small documents parsed from inline
 * strings.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using BrowserHelper;
using Xunit;

namespace BrowserHelper.Tests
{
    public class XmlHelperTests
    {
        static XmlDocument Doc(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        [Fact]
        public void ReadsAttributes()
        {
            // The attribute is written "Rep" with value " H ", so the asserts show that names are
            // found ignoring case and the text comes back trimmed and lowercased.
            XmlNode node = Doc("<li Rep=\" H \" n=\"7\" x=\"10mm\" c=\"Red\" cap=\"Round\" bad=\"odd\"/>").DocumentElement;
            Assert.Equal("h", XmlHelper.GetAttText(node, "rep"));
            Assert.Null(XmlHelper.GetAttText(node, "none"));
            Assert.True(XmlHelper.HasAttribute(node, "rep"));
            Assert.False(XmlHelper.HasAttribute(node, "none"));
            Assert.Equal(7, XmlHelper.GetInt(node, "n"));
            // A missing attribute reads as 0.
            Assert.Equal(0, XmlHelper.GetInt(node, "none"));
            // 10mm converts to 10 × 100/25.4 ≈ 39.37 units.
            Assert.Equal(39.37f, XmlHelper.GetDot(node, "x"), 2);
            Assert.Equal(Color.Red.ToArgb(), XmlHelper.GetBorderColor(node, "c").ToArgb());
            Assert.Equal(Color.Black.ToArgb(), XmlHelper.GetBorderColor(node, "none").ToArgb());
            Assert.Equal(LineCap.Round, XmlHelper.GetLineCap(node, "cap"));
            // An unknown cap name gives Square; a given default is used only when the attribute is
            // missing.
            Assert.Equal(LineCap.Square, XmlHelper.GetLineCap(node, "bad"));
            Assert.Equal(LineCap.Flat, XmlHelper.GetLineCap(node, "none", LineCap.Flat));
            Assert.Equal(LineCap.Round, XmlHelper.GetLineCap(node, "cap", LineCap.Flat));
        }

        [Fact]
        public void FindsNodes()
        {
            XmlNode root = XmlHelper.GetRootNode(Doc("<page><ul>a</ul><pageno/><ul>b</ul></page>"), "page");
            Assert.Equal("page", root.Name);
            // The XML declaration and a comment before the root are passed over.
            Assert.Equal("page", XmlHelper.GetRootNode(Doc("<?xml version=\"1.0\"?><!-- c --><page/>"), "page").Name);
            // A root of another name must throw exactly Exception, since Assert.Throws accepts no
            // subclass.
            Assert.Throws<Exception>(() => XmlHelper.GetRootNode(Doc("<?xml version=\"1.0\"?><book/>"), "page"));
            // With two ul children, "b" shows that the last match is returned.
            Assert.Equal("b", XmlHelper.GetChildNode(root, "ul").InnerText);
            Assert.Null(XmlHelper.GetChildNode(root, "p"));
            Assert.Equal(2, XmlHelper.GetChildNodes(root, "ul").Count);
            Assert.Equal("b", XmlHelper.GetChildNodeText(root, "ul"));
            Assert.True(XmlHelper.isChildNode(root, "pageno"));
            Assert.False(XmlHelper.isChildNode(root, "p"));
        }
    }
}
