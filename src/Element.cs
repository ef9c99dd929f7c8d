using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace BrowserHelper
{
    /// <summary>
    /// 元素基类: an XML node with the style it inherits from its parent and its own.
    /// </summary>
    public class Element
    {
        protected XmlNode node = null;

        public Style Style = null;

        /// <summary>
        /// Top-left of the element's box, set by whoever lays it out.
        /// </summary>
        public float CurrentX = 0;

        public float CurrentY = 0;

        public Element(XmlNode node) : this(node, null)
        {
        }

        /// <summary>
        /// The style is a deep copy of the parent's, so changes to it leave the parent alone.
        /// </summary>
        public Element(XmlNode node, Element parent)
        {
            this.node = node;
            if (parent != null)
            {
                this.Style = (Style)parent.Style.Clone();
                this.CurrentX = parent.CurrentX;
                this.CurrentY = parent.CurrentY;
            }
            else
            {
                this.Style = new Style();
            }
            accSelf();
        }

        /// <summary>
        /// 应用节点自身样式: adds the node's style attribute, so its values win over those set
        /// before. Text and comment nodes have no attributes.
        /// </summary>
        public void accSelf()
        {
            if (node.Attributes != null && node.Attributes["style"] != null)
                Style.Add(node.Attributes["style"].Value);
        }

        /// <summary>
        /// Content origin: the box's corner moved in by the left and top padding.
        /// </summary>
        public float X
        {
            get { return CurrentX + Style.padding_left; }
        }

        public float Y
        {
            get { return CurrentY + Style.padding_top; }
        }

        public RectangleF OriginalRegion
        {
            get { return new RectangleF(CurrentX, CurrentY, Style.width, Style.height); }
        }

        public Font Font
        {
            get { return new Font(Style.font_family, Style.font_size, Style.font_style); }
        }

        /// <summary>
        /// A new pen of the border colour and the general border width.
        /// </summary>
        public Pen Pen
        {
            get
            {
                return new Pen(Color.FromName(Style.GetValue(StyleType.border_color) ?? "Black"),
                    Getmm(Style.GetValue(StyleType.border) ?? "0"));
            }
        }

        /// <summary>
        /// 绘制元素
        /// </summary>
        /// <returns>a plain element draws nothing and returns false</returns>
        public virtual bool Draw(Graphics g)
        {
            return false;
        }

        /// <summary>
        /// 长度换算: "mm" and "cm" lengths to drawing units (1/100 inch); a number alone is already
        /// in drawing units.
        /// </summary>
        public static float Getmm(string value)
        {
            value = value.Trim().ToLower();
            float scale = 1f;
            if (value.EndsWith("mm"))
                scale = 100f / 25.4f;
            else if (value.EndsWith("cm"))
                scale = 1000f / 25.4f;
            if (scale != 1f)
                value = value.Substring(0, value.Length - 2);
            return float.Parse(value, CultureInfo.InvariantCulture) * scale;
        }
    }
}
