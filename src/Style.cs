/*
 * Keeps style values as raw strings in a Hashtable keyed by StyleType and turns them into drawing
 * values only when a property is read. Add parses a key:value list into SetValue calls. Each typed
 * property then reads its key, falling back for a side to the general key and then to a fixed
 * default. Lengths are converted with Element.Getmm, colours with Color.FromName and enum names
 * with Enum.Parse. Nothing is cached, so a later Add or a change to XmlHelper's defaults shows up
 * on the next read.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace BrowserHelper
{
    /// <summary>
    /// 样式: CSS-like pairs such as "border:0;text-align:left;padding-left:1cm".
    /// </summary>
    public class Style : BaseObject
    {
        /// <summary>
        /// Raw values as strings, keyed by StyleType. A public field, so that BaseObject.Clone
        /// copies it deeply; a null value is never stored, as null removes the key.
        /// </summary>
        public Hashtable Values = new Hashtable();

        /// <summary>
        /// Adds each key:value pair. Unknown keys are skipped, a value of "null" or an empty value
        /// removes the key, and later pairs win.
        /// </summary>
        public void Add(string style)
        {
            // A trailing ';' or an empty piece has no colon and is skipped below; a piece such as
            // "a:b:c" splits at its first colon, giving key "a" and value "b:c".
            foreach (string pair in style.Split(';'))
            {
                int colon = pair.IndexOf(':');
                if (colon < 0)
                    continue;
                // Lowercasing and turning '-' into '_' make "Padding-Left" into "padding_left",
                // the enum member's name; IsDefined with a string matches names only, so a numeric
                // key such as "3" is skipped as well.
                string key = pair.Substring(0, colon).Trim().ToLower().Replace('-', '_');
                if (!Enum.IsDefined(typeof(StyleType), key))
                    continue;
                // The value keeps its case; only the "null" test lowercases it, so "NULL" also
                // removes the key.
                string value = pair.Substring(colon + 1).Trim();
                SetValue((StyleType)Enum.Parse(typeof(StyleType), key), value.ToLower() == "null" ? null : value);
            }
        }

        /// <summary>
        /// 设置样式值, null (or an empty value) removes the key
        /// </summary>
        public void SetValue(StyleType type, string value)
        {
            // This keeps stored values from ever being null or empty, so a null from GetValue
            // always means unset.
            if (String.IsNullOrEmpty(value))
                Values.Remove(type);
            else
                Values[type] = value;
        }

        /// <summary>
        /// 得到样式原值, null when unset
        /// </summary>
        public string GetValue(StyleType type)
        {
            return (string)Values[type];
        }

        public bool Contains(StyleType type)
        {
            return Values.ContainsKey(type);
        }

        public void Remove(StyleType type)
        {
            Values.Remove(type);
        }

        /// <summary>
        /// The first value that is set, else the fallback.
        /// </summary>
        private string First(StyleType type, StyleType general, string fallback)
        {
            // With "padding:2mm;padding-left:1cm", padding_top finds no padding_top key and uses
            // "2mm", while padding_left uses "1cm".
            return GetValue(type) ?? GetValue(general) ?? fallback;
        }

        private float Side(StyleType type, StyleType general)
        {
            // "2mm" gives about 7.874 units, and a side with neither its own nor a general value
            // gives 0.
            return Element.Getmm(First(type, general, "0"));
        }

        private Color SideColor(StyleType type)
        {
            return Color.FromName(First(type, StyleType.border_color, "Black"));
        }

        private DashStyle SideStyle(StyleType type)
        {
            // The name is matched ignoring case, so "dash" gives DashStyle.Dash; a name that is no
            // DashStyle member makes Enum.Parse throw.
            return (DashStyle)Enum.Parse(typeof(DashStyle), First(type, StyleType.border_style, "Solid"), true);
        }

        private StringAlignment Alignment(StyleType type, string center, string far)
        {
            // Unset becomes "" and so Near; the value is lowercased before comparing, so "Right"
            // also gives Far, and any other text, "left" included, gives Near.
            string value = (GetValue(type) ?? "").ToLower();
            if (value == center)
                return StringAlignment.Center;
            if (value == far)
                return StringAlignment.Far;
            return StringAlignment.Near;
        }

        /// <summary>
        /// Unset width or height reads as 0.
        /// </summary>
        public float width { get { return Element.Getmm(GetValue(StyleType.width) ?? "0"); } }
        public float height { get { return Element.Getmm(GetValue(StyleType.height) ?? "0"); } }

        public float padding_top { get { return Side(StyleType.padding_top, StyleType.padding); } }
        public float padding_right { get { return Side(StyleType.padding_right, StyleType.padding); } }
        public float padding_bottom { get { return Side(StyleType.padding_bottom, StyleType.padding); } }
        public float padding_left { get { return Side(StyleType.padding_left, StyleType.padding); } }

        public float border_top_width { get { return Side(StyleType.border_top_width, StyleType.border); } }
        public float border_right_width { get { return Side(StyleType.border_right_width, StyleType.border); } }
        public float border_bottom_width { get { return Side(StyleType.border_bottom_width, StyleType.border); } }
        public float border_left_width { get { return Side(StyleType.border_left_width, StyleType.border); } }

        public Color border_top_color { get { return SideColor(StyleType.border_top_color); } }
        public Color border_right_color { get { return SideColor(StyleType.border_right_color); } }
        public Color border_bottom_color { get { return SideColor(StyleType.border_bottom_color); } }
        public Color border_left_color { get { return SideColor(StyleType.border_left_color); } }

        public DashStyle border_top_style { get { return SideStyle(StyleType.border_top_style); } }
        public DashStyle border_right_style { get { return SideStyle(StyleType.border_right_style); } }
        public DashStyle border_bottom_style { get { return SideStyle(StyleType.border_bottom_style); } }
        public DashStyle border_left_style { get { return SideStyle(StyleType.border_left_style); } }

        /// <summary>
        /// XmlHelper.FontColor is read on every access, so changing it alters the colour of every
        /// style that has no color key.
        /// </summary>
        public Color color { get { return Color.FromName(GetValue(StyleType.color) ?? XmlHelper.FontColor); } }

        public Color background_color
        {
            get
            {
                string value = GetValue(StyleType.background_color);
                // Color.Empty marks no background, which Text.Draw tests with IsEmpty to skip the
                // fill.
                return value == null ? Color.Empty : Color.FromName(value);
            }
        }

        public string font_family { get { return GetValue(StyleType.font_family) ?? XmlHelper.FontName; } }

        public int font_size
        {
            get
            {
                string value = GetValue(StyleType.font_size);
                // Only a whole number is accepted; text such as "10pt" or "10.5" makes int.Parse
                // throw.
                return value == null ? XmlHelper.FontSize : int.Parse(value, CultureInfo.InvariantCulture);
            }
        }

        public FontStyle font_style
        {
            // Parsed ignoring case; FontStyle being a flags enum, a comma list such as "bold,
            // italic" combines the members.
            get { return (FontStyle)Enum.Parse(typeof(FontStyle), GetValue(StyleType.font_style) ?? "Regular", true); }
        }

        public StringAlignment text_align { get { return Alignment(StyleType.text_align, "center", "right"); } }
        /// <summary>
        /// Vertical alignment looks for "middle" and "bottom" where text_align looks for "center"
        /// and "right".
        /// </summary>
        public StringAlignment text_valign { get { return Alignment(StyleType.text_valign, "middle", "bottom"); } }

        public string list_style_text { get { return GetValue(StyleType.list_style_text); } }
    }
}
