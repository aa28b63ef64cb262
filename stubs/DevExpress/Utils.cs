// Stand-in for DevExpress Utils (commercial, not served here): the enums, appearance bags,
// image list and tool tip controller the plug-in uses, written from its callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils;

public enum DefaultBoolean
{
    True, False
}

public enum HorzAlignment
{
    Near
}

public enum VertAlignment
{
    Default, Top
}

public enum FormatType
{
    DateTime
}

/// <summary>A display format: FormatString is a .NET format ("HH:mm:ss.fff") or a composite one ("{0:N2}").</summary>
public class FormatInfo
{
    public string FormatString { get; set; } = string.Empty;

    public FormatType FormatType { get; set; }

    public string Format(object value)
    {
        if (value == null || value == DBNull.Value)
        {
            return string.Empty;
        }

        if (FormatString.Contains("{0"))
        {
            return string.Format(FormatString, value);
        }

        return FormatString.Length > 0 && value is IFormattable formattable ? formattable.ToString(FormatString, null) : value.ToString();
    }
}

public class KeyShortcut
{
    public KeyShortcut(Keys key)
    {
    }
}

public class TextOptions
{
    public HorzAlignment HAlignment { get; set; }

    public VertAlignment VAlignment { get; set; }
}

public class AppearanceOptions
{
    public bool UseFont { get; set; }

    public bool UseTextOptions { get; set; }
}

/// <summary>Colours, font and text alignment of a painted element.</summary>
public class AppearanceObject
{
    public Color BackColor { get; set; } = SystemColors.Window;

    public Color ForeColor { get; set; } = SystemColors.WindowText;

    public Font Font { get; set; }

    public TextOptions TextOptions { get; } = new TextOptions();

    public AppearanceOptions Options { get; } = new AppearanceOptions();

    public Brush GetBackBrush(GraphicsCache cache) => cache.GetSolidBrush(BackColor);

    public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
    {
        using (var format = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter })
        {
            format.LineAlignment = TextOptions.VAlignment == VertAlignment.Top ? StringAlignment.Near : StringAlignment.Center;
            cache.Graphics.DrawString(text ?? string.Empty, Font ?? Control.DefaultFont, cache.GetSolidBrush(ForeColor), bounds, format);
        }
    }
}

public class SerializableAppearanceObject : AppearanceObject
{
}

/// <summary>A list of images picked by index.</summary>
public class ImageCollection
{
    public List<Image> Images { get; } = new List<Image>();

    public void AddImage(Image image) => Images.Add(image);
}

/// <summary>Tool tip settings shared by editors; it has no behaviour here.</summary>
public class ToolTipController : Component
{
    public ToolTipController(IContainer container) => container?.Add(this);
}
