// Stand-in for DevExpress WinForms (DevExpress.Utils, DevExpress.Utils.Menu, DevExpress.Data): own code, only the members the project uses.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum FormatType { None, Numeric, DateTime, Custom }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = string.Empty;

        public string Format(object value)
        {
            if (value == null || value == DBNull.Value) return string.Empty;
            if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString) && value is IFormattable f)
            {
                try { return FormatString.Contains("{") ? string.Format(FormatString, value) : f.ToString(FormatString, null); }
                catch (FormatException) { }
            }
            return value.ToString();
        }

        internal FormatInfo Copy() => (FormatInfo)MemberwiseClone();
    }

    // Colours and font changes a control or painted element applies; Changed tells its owner to repaint.
    public class AppearanceObject
    {
        Color foreColor, backColor;
        Font font;
        FontStyle fontStyleDelta;
        public event EventHandler Changed;

        public Color ForeColor { get => foreColor; set { foreColor = value; OnChanged(); } }
        public Color BackColor { get => backColor; set { backColor = value; OnChanged(); } }
        public Font Font { get => font; set { font = value; OnChanged(); } }
        public FontStyle FontStyleDelta { get => fontStyleDelta; set { fontStyleDelta = value; OnChanged(); } }

        void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        internal Font GetFont(Font baseFont)
        {
            Font f = font ?? baseFont;
            return fontStyleDelta == FontStyle.Regular ? f : new Font(f, f.Style | fontStyleDelta);
        }

        internal Color GetForeColor(Color fallback) => foreColor.IsEmpty ? fallback : foreColor;

        internal AppearanceObject Copy() => new AppearanceObject { foreColor = foreColor, backColor = backColor, font = font, fontStyleDelta = fontStyleDelta };
    }
}

namespace DevExpress.Utils.Menu
{
    // Exists so the namespace resolves: a plain menu entry.
    public class DXMenuItem
    {
        public DXMenuItem(string caption) { Caption = caption; }
        public string Caption { get; set; }
        public event EventHandler Click;
        public void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
    }
}

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }

    public enum ColumnSortOrder { None, Ascending, Descending }
}
