/*
 * Lists every key Style accepts; Style.Add matches a key against these member names after
 * lowercasing it and writing '-' as '_', and skips a key that has no member.
 */
namespace BrowserHelper
{
    /// <summary>
    /// 样式键: one member per style key, named after the key with '-' written as '_'.
    /// </summary>
    public enum StyleType
    {
        width,
        height,
        color,
        background_color,
        font_family,
        font_size,
        font_style,
        text_align,
        text_valign,
        /// <summary>
        /// padding, border, border_color and border_style are the general keys that Style's
        /// per-side properties fall back to.
        /// </summary>
        padding,
        padding_top,
        padding_right,
        padding_bottom,
        padding_left,
        border,
        border_color,
        border_style,
        border_top_width,
        border_top_color,
        border_top_style,
        border_right_width,
        border_right_color,
        border_right_style,
        border_bottom_width,
        border_bottom_color,
        border_bottom_style,
        border_left_width,
        border_left_color,
        border_left_style,
        list_style_text
    }
}
