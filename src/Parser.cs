using System;
using System.Xml;

namespace BrowserHelper
{
    /// <summary>
    /// 元素解析
    /// </summary>
    public class Parser
    {
        /// <summary>
        /// Creates the element for a node by its name: "ul" a list, "p" a paragraph, anything else
        /// (text nodes too) a text.
        /// </summary>
        public static Element CreateElement(XmlNode node, Element parent)
        {
            switch (node.Name.Trim().ToLower())
            {
                case "ul":
                    return new UnorderedList(node, parent);
                case "p":
                    return new Paragraph(node, parent, true);
                default:
                    return new Text(node, parent, true, false);
            }
        }
    }
}
