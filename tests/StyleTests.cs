/*
 * Checks Style parsing and fallbacks, the inheritance of a parent element's style, and
 * BaseObject.Clone's copying through arrays, Hashtables and generic collections, using a Holder
 * class whose public fields each hold one kind of container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using BrowserHelper;
using Xunit;

namespace BrowserHelper.Tests
{
    public class StyleTests
    {
        public class Holder : BaseObject
        {
            public Style[] Styles;
            public Hashtable Table;
            public List<Style> List;
            public Dictionary<string, Style> Map;
            public string Name;
            public List<string> Names;
        }

        static XmlNode Node(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        [Fact]
        public void CloneCopiesStylesArraysAndHashtablesDeeply()
        {
            Element parent = new Element(Node("<ul style=\"color:red;width:5cm\"/>"));
            // The child starts from a copy of the parent's style, then its own attribute replaces
            // color.
            Element child = new Element(Node("<li style=\"color:blue\"/>"), parent);
            Assert.Equal("5cm", child.Style.GetValue(StyleType.width));
            Assert.Equal("blue", child.Style.GetValue(StyleType.color));
            Assert.Equal("red", parent.Style.GetValue(StyleType.color));

            Holder holder = new Holder();
            holder.Styles = new Style[] { parent.Style };
            holder.Table = new Hashtable();
            holder.Table["k"] = parent.Style;
            // A null value in the Hashtable must survive the copy.
            holder.Table["n"] = null;
            // Generic collections, null elements and null fields are copied too.
            holder.List = new List<Style> { parent.Style, null };
            holder.Map = new Dictionary<string, Style> { { "k", parent.Style } };
            Holder copy = (Holder)holder.Clone();
            Assert.NotSame(holder.List, copy.List);
            // The original holder still points at parent.Style while the copy holds a distinct
            // Style.
            Assert.Same(parent.Style, holder.List[0]);
            Assert.NotSame(parent.Style, copy.List[0]);
            Assert.Null(copy.List[1]);
            Assert.Same(parent.Style, holder.Map["k"]);
            Assert.NotSame(parent.Style, copy.Map["k"]);
            Assert.Null(copy.Name);
            Assert.Null(copy.Names);
            ((Style)copy.Table["k"]).Add("color:green");
            copy.Styles[0].Add("width:1cm");
            Assert.NotSame(holder.Styles, copy.Styles);
            Assert.Equal("red", parent.Style.GetValue(StyleType.color));
            Assert.Equal("5cm", parent.Style.GetValue(StyleType.width));
        }

        [Fact]
        public void AddLetsLaterPairsWinAndNullOrEmptyRemove()
        {
            Style style = new Style();
            // no-such-key is skipped and the second color pair replaces the first.
            style.Add("color:red;no-such-key:1;color:blue;width:3;height:4");
            Assert.Equal("blue", style.GetValue(StyleType.color));
            Assert.Equal(3f, style.width);
            // width:null and an empty height both remove their keys.
            style.Add("width:null;height:");
            Assert.False(style.Contains(StyleType.width) || style.Contains(StyleType.height));
        }

        [Fact]
        public void SidesFallBackToTheGeneralValue()
        {
            Style style = new Style();
            // An empty Style gives padding 0 and Black borders from the fallbacks.
            Assert.Equal(0f, style.padding_top);
            Assert.Equal(Color.Black.ToArgb(), style.border_top_color.ToArgb());
            style.Add("padding:2mm;padding-left:1cm;border:3;border-bottom-width:1;border-color:red;border-style:dash");
            // 2mm × 100/25.4 ≈ 7.874 comes from the general padding; padding-left's 1cm gives ≈
            // 39.37.
            Assert.Equal(7.874f, style.padding_top, 3);
            Assert.Equal(39.37f, style.padding_left, 2);
            // border:3 covers the top, while border-bottom-width:1 overrides only the bottom.
            Assert.Equal(3f, style.border_top_width);
            Assert.Equal(1f, style.border_bottom_width);
            Assert.Equal(Color.Red.ToArgb(), style.border_left_color.ToArgb());
            // border-style:dash reaches the right side, parsed ignoring case.
            Assert.Equal(System.Drawing.Drawing2D.DashStyle.Dash, style.border_right_style);
        }

        [Fact]
        public void NodeStyleWinsOverListDefaults()
        {
            UnorderedList list = new UnorderedList(Node("<ul style=\"border:2;padding-left:5mm;text-align:right\"/>"), null);
            Assert.Equal("2", list.Style.GetValue(StyleType.border));
            // 5mm is 5 × 100/25.4 ≈ 19.685 units.
            Assert.Equal(19.685f, list.Style.padding_left, 3);
            Assert.Equal(StringAlignment.Far, list.Style.text_align);
            // text-valign is unset, so it reads as Near.
            Assert.Equal(StringAlignment.Near, list.Style.text_valign);
        }

        [Fact]
        public void FontColorIsTheDefaultTextColour()
        {
            string before = XmlHelper.FontColor;
            // FontColor is shared static state, so the finally block puts it back for the other
            // tests.
            try
            {
                XmlHelper.FontColor = "Green";
                Assert.Equal(Color.Green.ToArgb(), new Style().color.ToArgb());
            }
            finally
            {
                XmlHelper.FontColor = before;
            }
        }
    }
}
