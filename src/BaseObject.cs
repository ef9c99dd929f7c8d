using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;

namespace BrowserHelper
{
/// <summary>
    /// 深拷贝基类
    /// </summary>
    public abstract class BaseObject : ICloneable
    {
        #region ICloneable 成员
        /// <summary>
        /// Builds a new instance of the runtime type and copies public fields one by one. The
        /// runtime type needs a public parameterless constructor, or CreateInstance throws.
        /// Non-public fields are not copied.
        /// </summary>
        public object Clone()
        {
            object copy = Activator.CreateInstance(this.GetType());
            // copyFields is indexed with the same counter as the loop over this.GetType().GetFields();
            // both come from the same type, so position i names the same field in both arrays.
            FieldInfo[] copyFields = copy.GetType().GetFields();
            int i = 0;
            foreach (FieldInfo field in this.GetType().GetFields())
            {
                // A field whose declared type implements ICloneable gets a clone of its value; any
                // other field gets the same value, so reference-type fields end up shared with the
                // source. A null value stays null.
                if (field.FieldType.GetInterface("ICloneable", true) != null)
                {
                    ICloneable value = (ICloneable)field.GetValue(this);
                    copyFields[i].SetValue(copy, value == null ? null : value.Clone());
                }
                else
                    copyFields[i].SetValue(copy, field.GetValue(this));

                // Enumerable fields that are not null get a second pass over the value already
                // assigned above. Because string implements both ICloneable and IEnumerable, a string
                // field is handled here too, but it matches neither IList nor IDictionary, so nothing
                // more happens to it.
                if (field.FieldType.GetInterface("IEnumerable", true) != null && field.GetValue(this) != null)
                {
                    IEnumerable source = (IEnumerable)field.GetValue(this);

                    // The list and dictionary checks use the declared field type, so a field
                    // declared as a plain IEnumerable is never walked even if it holds a list at
                    // runtime.
                    Type listType = copyFields[i].FieldType.GetInterface("IList", true);
                    Type dictionaryType = copyFields[i].FieldType.GetInterface("IDictionary", true);
                    int cnt = 0;
                    if (listType != null)
                    {
                        // Elements are written into the collection that the first pass stored in
                        // the copy. If that was a cloned list, the writes replace its items in
                        // place; if it was the shared original, the copy first gets a new list of
                        // the same type holding the same items. A null element stays null.
                        IList list = (IList)copyFields[i].GetValue(copy);
                        if (Object.ReferenceEquals(list, source))
                        {
                            list = (IList)Activator.CreateInstance(source.GetType());
                            foreach (Object item in source)
                                list.Add(item);
                            copyFields[i].SetValue(copy, list);
                        }
                        foreach (Object item in source)
                        {
                            if (item != null && item.GetType().GetInterface("ICloneable", true) != null)
                            {
                                // Only cloneable elements are replaced; the rest stay as in the
                                // collection being written to. cnt advances for every element so
                                // that the index lines up with the enumeration order of the
                                // source.
                                list[cnt] = ((ICloneable)item).Clone();
                            }                           

                            cnt++;
                        }
                    }
                    else if (dictionaryType != null)
                    {
                        // Only cloneable values are replaced, keyed by the source key. Keys are
                        // never cloned, and a null value stays null. A shared original is first
                        // copied into a new dictionary of the same type, as for lists. The source
                        // is walked as an IDictionary, so a generic dictionary yields
                        // DictionaryEntry too.
                        IDictionary dictionary = (IDictionary)copyFields[i].GetValue(copy);
                        if (Object.ReferenceEquals(dictionary, source))
                        {
                            dictionary = (IDictionary)Activator.CreateInstance(source.GetType());
                            foreach (DictionaryEntry entry in (IDictionary)source)
                                dictionary.Add(entry.Key, entry.Value);
                            copyFields[i].SetValue(copy, dictionary);
                        }
                        foreach (DictionaryEntry entry in (IDictionary)source)
                        {
                            if (entry.Value != null && entry.Value.GetType().GetInterface("ICloneable", true) != null)
                            {
                                dictionary[entry.Key] = ((ICloneable)entry.Value).Clone();
                            }
                        }
                    }
                }
                i++;
            }

            return copy;
        }
        #endregion
    }
    /// <summary>
    /// 全指令基本数据支持类
    /// </summary>
    public class XmlHelper
    {
        /// <summary>
        /// 文字字体名称
        /// </summary>
        private static string _FontName = "微软雅黑";
        /// <summary>
        /// 文字字体名称
        /// </summary>
        public static string FontName
        {
            set { _FontName = value; }
            get { return _FontName; }
        }

        /// <summary>
        /// 文字字体大小
        /// </summary>
        private static int _FontSize = 12;
        /// <summary>
        /// 文字字体大小
        /// </summary>
        public static int FontSize
        {
            set { _FontSize = value; }
            get { return _FontSize; }
        }

        /// <summary>
        ///文件字体颜色
        /// </summary>
        private static string _FontColor = "Black";
        /// <summary>
        /// 文件字体颜色
        /// </summary>
        public static string FontColor
        {
            set { _FontColor = value; }
            get { return _FontColor; }
        }

        /// <summary>
        /// 监测节点属性
        /// </summary>
        /// <param name="xn">节点</param>
        /// <param name="name">属性名称</param>
        /// <returns>属性是否存在</returns>
        public static bool HasAttribute(System.Xml.XmlNode xn, string name)
        {
            bool isAtt = false;
            foreach (System.Xml.XmlAttribute att in xn.Attributes)
            {
                // The attribute name is lowered and trimmed, but name is compared as given, so
                // callers pass it in lower case. Every attribute is scanned; a node with no
                // attributes returns false.
                if (att.Name.ToLower().Trim() == name)
                    isAtt = true;
            }
            return isAtt;
        }

        /// <summary>
        /// 监测子节点
        /// </summary>
        /// <param name="xn">节点</param>
        /// <param name="name">子节点名称</param>
        /// <returns>子节点是否存在</returns>
        public static bool isChildNode(System.Xml.XmlNode xn, string name)
        {
            bool isChild = false;
            foreach (System.Xml.XmlNode cxn in xn.ChildNodes)
            {
                // Matching follows the same rule as HasAttribute: child names are lowered and
                // trimmed, and name must already be lower case.
                if (cxn.Name.ToLower().Trim() == name)
                    isChild = true;
            }
            return isChild;
        }

        /// <summary>
        /// 得到节点属性
        /// </summary>
        /// <param name="xn">节点</param>
        /// <param name="name">属性名称</param>
        /// <returns>属性(存在),null(不存在)</returns>
        public static string GetAttText(System.Xml.XmlNode xn, string name)
        {

            string res = null;
            foreach (System.Xml.XmlAttribute att in xn.Attributes)
            {
                // The value is lowered and trimmed as well. When several attributes match, the
                // last one wins. null means the attribute is absent, while an empty string means
                // it is present but blank.
                if (att.Name.ToLower().Trim() == name)
                    res = att.InnerText.ToLower().Trim();
            }
            return res;
        }

        /// <summary>
        /// 得到节点边框色
        /// </summary>
        /// <param name="xn">节点</param>
        /// <param name="name">属性名称</param>
        /// <returns>颜色</returns>
        public static System.Drawing.Color GetBorderColor(System.Xml.XmlNode xn, string name)
        {
            string res = GetAttText(xn, name);
            if (res == null)
                res = "Black";
            // Because of the lower-casing in GetAttText, the name reaches FromName in lower case.
            // An unknown name still returns a Color, not an exception.
            return System.Drawing.Color.FromName(res);
        }

        /// <summary>
        ///得到节点mm(需要mm)
        /// </summary>
        /// <param name="xn">节点</param>
        /// <param name="name">属性名称</param>
        /// <returns>mm</returns>
        public static float GetDot(System.Xml.XmlNode xn, string name)
        {

            string res = GetAttText(xn, name);
            if (res == null)
                res = "0";
            // A missing attribute falls back to "0" before conversion by Element.Getmm.
            return Element.Getmm(res);
        }

        /// <summary>
        /// 得到节点int属性
        /// </summary>
        /// <param name="xn">节点</param>
        /// <param name="name">属性名称</param>
        /// <returns>int</returns>
        public static int GetInt(System.Xml.XmlNode xn, string name)
        {
            string res = GetAttText(xn, name);
            if (res == null)
                res = "0";
            // A missing attribute yields 0. A non-numeric or blank value makes int.Parse throw.
            return int.Parse(res);
        }

        /// <summary>
        /// 得到结束点样式
        /// </summary>
        public static System.Drawing.Drawing2D.LineCap GetLineCap(System.Xml.XmlNode xn, string name, System.Drawing.Drawing2D.LineCap Default)
        {
            string res = GetAttText(xn, name);
            if (res == null || res.Trim() == "")
                return Default;
            else
            {

                // Values arrive lower-cased from GetAttText, so the case labels are lower case,
                // and "Round" in the XML matches "round". An empty or unknown value returns the
                // caller's Default.
                switch (res.Trim())
                {
                    case "anchormask":
                        return System.Drawing.Drawing2D.LineCap.AnchorMask;
                    case "arrowanchor":
                        return System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    case "custom":
                        return System.Drawing.Drawing2D.LineCap.Custom;
                    case "diamondanchor":
                        return System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                    case "flat":
                        return System.Drawing.Drawing2D.LineCap.Flat;
                    case "noanchor":
                        return System.Drawing.Drawing2D.LineCap.NoAnchor;
                    case "round":
                        return System.Drawing.Drawing2D.LineCap.Round;
                    case "roundanchor":
                        return System.Drawing.Drawing2D.LineCap.RoundAnchor;
                    case "square":
                        return System.Drawing.Drawing2D.LineCap.Square;
                    case "squareanchor":
                        return System.Drawing.Drawing2D.LineCap.SquareAnchor;
                    case "triangle":
                        return System.Drawing.Drawing2D.LineCap.Triangle;
                    default:
                        return Default;

                }
            }

        }

        /// <summary>
        /// 得到结束点样式
        /// </summary>
        public static System.Drawing.Drawing2D.LineCap GetLineCap(System.Xml.XmlNode xn, string name)
        {
            // This overload behaves the same as the one above, with Square as the fixed default
            // for a missing, empty or unknown value.
            string res = GetAttText(xn, name);
            if (res == null || res.Trim() == "")
                return System.Drawing.Drawing2D.LineCap.Square;
            else
            {

                switch (res.Trim())
                {
                    case "anchormask":
                        return System.Drawing.Drawing2D.LineCap.AnchorMask;
                    case "arrowanchor":
                        return System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    case "custom":
                        return System.Drawing.Drawing2D.LineCap.Custom;
                    case "diamondanchor":
                        return System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                    case "flat":
                        return System.Drawing.Drawing2D.LineCap.Flat;
                    case "noanchor":
                        return System.Drawing.Drawing2D.LineCap.NoAnchor;
                    case "round":
                        return System.Drawing.Drawing2D.LineCap.Round;
                    case "roundanchor":
                        return System.Drawing.Drawing2D.LineCap.RoundAnchor;
                    case "square":
                        return System.Drawing.Drawing2D.LineCap.Square;
                    case "squareanchor":
                        return System.Drawing.Drawing2D.LineCap.SquareAnchor;
                    case "triangle":
                        return System.Drawing.Drawing2D.LineCap.Triangle;
                    default:
                        return System.Drawing.Drawing2D.LineCap.Square;

                }
            }

        }


        /// <summary>
        /// 返回根节点
        /// </summary>
        /// <param name="xdoc">指令</param>
        /// <param name="name">根节点名称</param>
        /// <returns>根节点</returns>
        public static System.Xml.XmlNode GetRootNode(System.Xml.XmlDocument xdoc, string name)
        {
            System.Xml.XmlNode rtn = null;
            // The root element must match name, or an exception is thrown. An XML declaration, a
            // comment or any other node that is not an element is passed over. With no children
            // at all, null is returned.
            foreach (System.Xml.XmlNode root in xdoc.ChildNodes)
            {
                if (root.Name.ToLower().Trim() == name)
                {
                    rtn = root;
                }
                else if (root.NodeType == System.Xml.XmlNodeType.Element)
                    throw new Exception ("找不到根节点" + name +"，请检查语法！");
            }
            return rtn;
        }

        /// <summary>
        /// 返回子节点
        /// </summary>
        /// <param name="xn">节点</param>
        /// <param name="name">子节点名称</param>
        /// <returns>子节点</returns>
        public static System.Xml.XmlNode GetChildNode(System.Xml.XmlNode xn, string name)
        {
            System.Xml.XmlNode rtn = null;
            foreach (System.Xml.XmlNode xnl in xn.ChildNodes)
            {
                // When several children match, the last one is returned; null is returned if none
                // match.
                if (xnl.Name.ToLower().Trim() == name)
                {
                    rtn = xnl;
                }                
            }
            return rtn;
        }

        /// <summary>
        /// 返回子节点
        /// </summary>
        /// <param name="xn">节点</param>
        /// <param name="name">子节点名称</param>
        /// <returns>子节点</returns>
        public static System.Collections.Generic.List<System.Xml.XmlNode> GetChildNodes(System.Xml.XmlNode xn, string name)
        {
            // All matching children are returned in document order. If none match, the list is
            // empty, never null.
            System.Collections.Generic.List<System.Xml.XmlNode> rtn = new System.Collections.Generic.List<System.Xml.XmlNode>();
            foreach (System.Xml.XmlNode xnl in xn.ChildNodes)
            {
                if (xnl.Name.ToLower().Trim() == name)
                {
                    rtn.Add(xnl);                    
                }                
            }
            return rtn;
        }

        /// <summary>
        /// 取得指定名的节点内部文本
        /// </summary>
        /// <param name="xn">节点</param>
        /// <param name="name">节点名字</param>
        /// <returns>节点内部文本</returns>
        public static string GetChildNodeText(System.Xml.XmlNode xn, string name)
        {
            string rtn = null;
            foreach (System.Xml.XmlNode xnl in xn.ChildNodes)
            {
                if (xnl.Name.ToLower().Trim() == name)
                {                    
                    // When several children match, this is the text of the last one. Unlike
                    // GetAttText, the text is not lowered or trimmed.
                    rtn = xnl.InnerText;
                }                
            }
            return rtn;
            }

        }
}
