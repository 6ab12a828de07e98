// Stand-in for DevExpress WinForms (DevExpress.XtraEditors.Repository): own code, only the members the project uses.
// A repository item holds an editor's settings and events; it paints a value into a grid cell and creates the editor that edits it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public int BestFitWidth { get; set; } = -1;
        public bool ReadOnly { get; set; }
        public FormatInfo DisplayFormat { get; private set; } = new FormatInfo();
        public FormatInfo EditFormat { get; private set; } = new FormatInfo();

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler DoubleClick;

        /// <summary>
        /// Both methods are empty in this stub, so properties set between them take effect one by
        /// one, unlike DevExpress, where the pair holds back property-change updates until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        internal void RaiseEditValueChanged(object sender) => EditValueChanged?.Invoke(sender, EventArgs.Empty);
        internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) => EditValueChanging?.Invoke(sender, e);
        internal void RaiseDoubleClick(object sender, EventArgs e) => DoubleClick?.Invoke(sender, e);

        public virtual object Clone()
        {
            RepositoryItem c = (RepositoryItem)MemberwiseClone();
            c.DisplayFormat = DisplayFormat.Copy();
            c.EditFormat = EditFormat.Copy();
            c.CopyParts();
            return c;
        }

        protected virtual void CopyParts() { }

        public virtual string GetDisplayText(object value) => DisplayFormat.Format(value);

        internal virtual string GetEditText(object value) => EditFormat.FormatType != FormatType.None ? EditFormat.Format(value) : GetDisplayText(value);

        internal virtual BaseEdit CreateEditor() => new TextEdit();

        // False for items a cell shows but does not edit in place (pictures).
        internal virtual bool EditsInPlace => true;

        // Acts on a click in a grid cell without showing the editor (check, toggle, link); true when it took the click.
        internal virtual bool ClickAction(BaseEdit editor, bool readOnly) => false;

        internal virtual void Paint(Graphics g, BaseEditViewInfo vi, Font font, Color fore)
        {
            vi.DisplayText = GetDisplayText(vi.EditValue);
            DrawText(g, vi.DisplayText, vi.Bounds, font, fore, false);
        }

        internal static void DrawText(Graphics g, string text, Rectangle r, Font font, Color fore, bool wrap)
        {
            TextFormatFlags f = TextFormatFlags.Left | TextFormatFlags.NoPrefix | (wrap ? TextFormatFlags.WordBreak | TextFormatFlags.Top : TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            r.Inflate(-2, wrap ? -2 : 0);
            TextRenderer.DrawText(g, text ?? string.Empty, font, r, fore, f);
        }
    }

    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem i in items) Add(i);
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public MaskProperties Mask { get; private set; } = new MaskProperties();
        public string NullText { get; set; } = string.Empty;

        protected override void CopyParts() { base.CopyParts(); Mask = Mask.Copy(); }

        internal override BaseEdit CreateEditor() => new TextEdit();

        public override string GetDisplayText(object value) => value == null || value == DBNull.Value ? NullText : base.GetDisplayText(value);

        // Turns what was typed into the value to store; an empty text keeps an empty value empty.
        internal virtual object ParseEditText(string text, object oldValue)
        {
            if (text.Length == 0 && (oldValue == null || oldValue == DBNull.Value)) return oldValue;
            return text;
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        internal override BaseEdit CreateEditor() => new MemoEdit();

        internal override void Paint(Graphics g, BaseEditViewInfo vi, Font font, Color fore)
        {
            vi.DisplayText = GetDisplayText(vi.EditValue);
            DrawText(g, vi.DisplayText, vi.Bounds, font, fore, vi.Bounds.Height > font.Height * 2);
        }
    }

    public class RepositoryItemMemoExEdit : RepositoryItemMemoEdit
    {
        internal override BaseEdit CreateEditor() => new MemoExEdit();
    }

    public class RepositoryItemRichTextEdit : RepositoryItemMemoEdit
    {
        internal override BaseEdit CreateEditor() => new RichTextEdit();

        public override string GetDisplayText(object value) => PlainText(base.GetDisplayText(value));

        internal static string PlainText(string s)
        {
            if (s.StartsWith(@"{\rtf"))
            {
                using (RichTextBox rtb = new RichTextBox())
                {
                    try { rtb.Rtf = s; return rtb.Text; } catch (ArgumentException) { return s; }
                }
            }
            return System.Text.RegularExpressions.Regex.Replace(s, "<[^>]*>", string.Empty);
        }
    }

    public class RepositoryItemCalcEdit : RepositoryItemTextEdit
    {
        internal override BaseEdit CreateEditor() => new CalcEdit();

        // Accepts a number or an arithmetic expression such as "12*3+1".
        internal override object ParseEditText(string text, object oldValue)
        {
            if (text.Trim().Length == 0) return DBNull.Value;
            if (decimal.TryParse(text, out decimal d)) return d;
            try { return Convert.ToDecimal(new DataTable().Compute(text, null)); }
            catch (Exception ex) when (ex is EvaluateException || ex is SyntaxErrorException || ex is InvalidCastException || ex is FormatException || ex is OverflowException) { return oldValue; }
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        EditorButton[] defaults;

        public EditorButtonCollection Buttons { get; private set; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;

        protected override void CopyParts()
        {
            base.CopyParts();
            EditorButtonCollection old = Buttons;
            Buttons = new EditorButtonCollection();
            foreach (EditorButton b in old) Buttons.Add(b.Copy());
            defaults = null;
        }

        internal override BaseEdit CreateEditor() => new ButtonEdit();

        internal void RaiseButtonPressed(object sender, ButtonPressedEventArgs e) => ButtonPressed?.Invoke(sender, e);
        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) => ButtonClick?.Invoke(sender, e);

        // The designer's buttons, or the editor kind's own default buttons when it set none.
        internal IList<EditorButton> EffectiveButtons
        {
            get
            {
                if (Buttons.Count > 0) return Buttons;
                if (defaults == null)
                {
                    defaults = DefaultButtons();
                    for (int i = 0; i < defaults.Length; i++) defaults[i].Index = i;
                }
                return defaults;
            }
        }

        internal virtual EditorButton[] DefaultButtons() => new[] { new EditorButton(ButtonPredefines.Ellipsis) };

        internal virtual bool OpensPopup(EditorButton b) => false;

        internal int ButtonWidth(EditorButton b, Font font)
        {
            if (b.Width > 0) return b.Width;
            if (b.Image != null) return b.Image.Width + 8;
            return Math.Max(18, TextRenderer.MeasureText(b.GlyphText, font).Width + 8);
        }

        internal int ButtonsWidth(Font font)
        {
            int w = 0;
            foreach (EditorButton b in EffectiveButtons)
                if (b.Visible) w += ButtonWidth(b, font);
            return w;
        }

        // Places the visible buttons at the right of vi.Bounds (sharing all of it when the text is hidden); returns where they start.
        internal int LayoutButtons(BaseEditViewInfo vi, Font font)
        {
            Rectangle r = vi.Bounds;
            List<EditorButton> shown = new List<EditorButton>();
            foreach (EditorButton b in EffectiveButtons)
                if (b.Visible) shown.Add(b);
            bool hideText = TextEditStyle == TextEditStyles.HideTextEditor;
            int x = r.Right;
            for (int i = shown.Count - 1; i >= 0; i--)
            {
                int w = hideText && shown[i].Width <= 0 ? r.Width / shown.Count : ButtonWidth(shown[i], font);
                x -= w;
                vi.Buttons.Insert(0, new KeyValuePair<Rectangle, EditorButton>(new Rectangle(x, r.Top + 1, w - 1, r.Height - 2), shown[i]));
            }
            return x;
        }

        internal override void Paint(Graphics g, BaseEditViewInfo vi, Font font, Color fore)
        {
            vi.DisplayText = GetDisplayText(vi.EditValue);
            int x = LayoutButtons(vi, font);
            foreach (var b in vi.Buttons) DrawButton(g, b.Key, b.Value, font);
            if (TextEditStyle != TextEditStyles.HideTextEditor)
                PaintValue(g, new Rectangle(vi.Bounds.Left, vi.Bounds.Top, Math.Max(0, x - vi.Bounds.Left), vi.Bounds.Height), vi, font, fore);
        }

        internal virtual void PaintValue(Graphics g, Rectangle r, BaseEditViewInfo vi, Font font, Color fore) => DrawText(g, vi.DisplayText, r, font, fore, false);

        internal static void DrawButton(Graphics g, Rectangle r, EditorButton b, Font font)
        {
            if (r.Width <= 0 || r.Height <= 0) return;
            ControlPaint.DrawButton(g, r, b.Enabled ? ButtonState.Normal : ButtonState.Inactive);
            if (b.Image != null)
                g.DrawImage(b.Image, r.Left + (r.Width - b.Image.Width) / 2, r.Top + (r.Height - b.Image.Height) / 2, b.Image.Width, b.Image.Height);
            else
            {
                Font f = b.Appearance.GetFont(font);
                TextRenderer.DrawText(g, b.GlyphText, f, r, b.Enabled ? b.Appearance.GetForeColor(SystemColors.ControlText) : SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                if (f != font && f != b.Appearance.Font) f.Dispose();
            }
        }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemTextEdit
    {
        public event OpenLinkEventHandler OpenLink;

        internal override BaseEdit CreateEditor() => new HyperLinkEdit();

        internal override bool ClickAction(BaseEdit editor, bool readOnly)
        {
            ((HyperLinkEdit)editor).ShowLink();
            return true;
        }

        internal void RaiseOpenLink(object sender, OpenLinkEventArgs e) => OpenLink?.Invoke(sender, e);

        internal override void Paint(Graphics g, BaseEditViewInfo vi, Font font, Color fore)
        {
            vi.DisplayText = GetDisplayText(vi.EditValue);
            using (Font u = new Font(font, font.Style | FontStyle.Underline))
                DrawText(g, vi.DisplayText, vi.Bounds, u, Color.Blue, false);
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal Increment { get; set; } = 1;
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }

        internal override BaseEdit CreateEditor() => new SpinEdit();

        internal override EditorButton[] DefaultButtons() => new[] { new EditorButton(ButtonPredefines.SpinUp), new EditorButton(ButtonPredefines.SpinDown) };

        internal override object ParseEditText(string text, object oldValue)
        {
            if (text.Trim().Length == 0) return DBNull.Value;
            return decimal.TryParse(text, out decimal d) ? Limit(d) : oldValue;
        }

        internal decimal Limit(decimal d)
        {
            if (MinValue == 0 && MaxValue == 0) return d;
            return Math.Max(MinValue, Math.Min(MaxValue, d));
        }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public event CancelEventHandler QueryPopUp;
        public event CloseUpEventHandler CloseUp;

        internal void RaiseQueryPopUp(object sender, CancelEventArgs e) => QueryPopUp?.Invoke(sender, e);
        internal void RaiseCloseUp(object sender, CloseUpEventArgs e) => CloseUp?.Invoke(sender, e);

        internal override EditorButton[] DefaultButtons() => new[] { new EditorButton(ButtonPredefines.Combo) };

        internal override bool OpensPopup(EditorButton b) => b.Kind == ButtonPredefines.Combo || b.Kind == ButtonPredefines.DropDown;

        // True when a click on the text should open the list (the text itself is not typed in).
        internal virtual bool PopupOnClick => false;
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        internal override BaseEdit CreateEditor() => new DateEdit();

        public override string GetDisplayText(object value)
        {
            if (DisplayFormat.FormatType == FormatType.None && DataHelper.ToDate(value) is DateTime d) return d.ToShortDateString();
            return base.GetDisplayText(value);
        }

        internal override object ParseEditText(string text, object oldValue)
        {
            if (text.Trim().Length == 0) return DBNull.Value;
            return DateTime.TryParse(text, out DateTime d) ? d : oldValue;
        }
    }

    public class RepositoryItemTimeEdit : RepositoryItemPopupBase
    {
        internal override BaseEdit CreateEditor() => new TimeEdit();

        public override string GetDisplayText(object value)
        {
            if (DisplayFormat.FormatType == FormatType.None && DataHelper.ToDate(value) is DateTime d) return d.ToLongTimeString();
            return base.GetDisplayText(value);
        }

        internal override object ParseEditText(string text, object oldValue)
        {
            if (text.Trim().Length == 0) return DBNull.Value;
            return DateTime.TryParse(text, out DateTime d) ? d : oldValue;
        }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public ComboBoxItemCollection Items { get; private set; } = new ComboBoxItemCollection();

        protected override void CopyParts()
        {
            base.CopyParts();
            ComboBoxItemCollection old = Items;
            Items = new ComboBoxItemCollection();
            Items.AddRange(old);
        }

        internal override BaseEdit CreateEditor() => new ComboBoxEdit();
    }

    public class RepositoryItemMRUEdit : RepositoryItemComboBox
    {
        internal override BaseEdit CreateEditor() => new MRUEdit();
    }

    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        public object DataSource { get; set; }
        public string DisplayMember { get; set; } = string.Empty;
        public string ValueMember { get; set; } = string.Empty;

        internal override BaseEdit CreateEditor() => new LookUpEdit();

        internal override bool PopupOnClick => true;

        // Rows of the lookup list as (value, display text) pairs, read when asked so a filter set on the list applies.
        internal List<KeyValuePair<object, string>> Entries()
        {
            List<KeyValuePair<object, string>> result = new List<KeyValuePair<object, string>>();
            IList list = DataHelper.Resolve(DataSource, null);
            if (list == null) return result;
            PropertyDescriptorCollection props = DataHelper.Properties(list);
            foreach (object item in list)
            {
                object v = ValueMember.Length > 0 ? DataHelper.Get(item, props, ValueMember) : item;
                object d = DisplayMember.Length > 0 ? DataHelper.Get(item, props, DisplayMember) : v;
                result.Add(new KeyValuePair<object, string>(v, d == null ? string.Empty : d.ToString()));
            }
            return result;
        }

        public override string GetDisplayText(object value)
        {
            if (value == null || value == DBNull.Value) return NullText;
            foreach (var e in Entries())
                if (DataHelper.SameValue(e.Key, value)) return e.Value;
            return base.GetDisplayText(value);
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemPopupBase
    {
        public ImageComboBoxItemCollection Items { get; private set; } = new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }

        protected override void CopyParts()
        {
            base.CopyParts();
            ImageComboBoxItemCollection old = Items;
            Items = new ImageComboBoxItemCollection();
            Items.AddRange(old);
        }

        internal override BaseEdit CreateEditor() => new ImageComboBoxEdit();

        internal override bool PopupOnClick => true;

        internal ImageComboBoxItem Find(object value)
        {
            foreach (ImageComboBoxItem i in Items)
                if (DataHelper.SameValue(i.Value, value)) return i;
            return null;
        }

        internal Image ImageOf(ImageComboBoxItem item)
        {
            ImageList il = (SmallImages ?? LargeImages) as ImageList;
            if (item == null || il == null || item.ImageIndex < 0 || item.ImageIndex >= il.Images.Count) return null;
            return il.Images[item.ImageIndex];
        }

        public override string GetDisplayText(object value)
        {
            ImageComboBoxItem i = Find(value);
            return i == null ? base.GetDisplayText(value) : i.Description ?? string.Empty;
        }

        internal override void PaintValue(Graphics g, Rectangle r, BaseEditViewInfo vi, Font font, Color fore)
        {
            Image img = ImageOf(Find(vi.EditValue));
            if (img != null)
            {
                Rectangle ir = DataHelper.Fit(img.Size, new Rectangle(r.Left + 1, r.Top + 1, Math.Min(r.Width - 2, Math.Max(img.Width, (r.Height - 2) * img.Width / Math.Max(1, img.Height))), r.Height - 2));
                g.DrawImage(img, ir);
                r = new Rectangle(ir.Right + 2, r.Top, Math.Max(0, r.Right - ir.Right - 2), r.Height);
            }
            DrawText(g, vi.DisplayText, r, font, fore, false);
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get; set; } = string.Empty;

        internal override BaseEdit CreateEditor() => new CheckEdit();

        internal override bool ClickAction(BaseEdit editor, bool readOnly)
        {
            if (!readOnly) editor.EditValue = !DataHelper.ToBool(editor.EditValue);
            return true;
        }

        public override string GetDisplayText(object value) => DataHelper.ToBool(value) ? "Checked" : "Unchecked";

        internal override void Paint(Graphics g, BaseEditViewInfo vi, Font font, Color fore)
        {
            vi.DisplayText = GetDisplayText(vi.EditValue);
            Rectangle r = vi.Bounds;
            int s = Math.Min(13, r.Height - 2);
            ControlPaint.DrawCheckBox(g, r.Left + 3, r.Top + (r.Height - s) / 2, s, s, DataHelper.ToBool(vi.EditValue) ? ButtonState.Checked : ButtonState.Normal);
            DrawText(g, Caption, new Rectangle(r.Left + s + 6, r.Top, Math.Max(0, r.Width - s - 6), r.Height), font, fore, false);
        }
    }

    public class RepositoryItemToggleSwitch : RepositoryItemCheckEdit
    {
        public string OnText { get; set; } = "On";
        public string OffText { get; set; } = "Off";

        internal override BaseEdit CreateEditor() => new ToggleSwitch();

        public override string GetDisplayText(object value) => DataHelper.ToBool(value) ? OnText : OffText;

        internal override void Paint(Graphics g, BaseEditViewInfo vi, Font font, Color fore)
        {
            bool on = DataHelper.ToBool(vi.EditValue);
            vi.DisplayText = GetDisplayText(vi.EditValue);
            Rectangle r = vi.Bounds;
            int h = Math.Min(16, r.Height - 4);
            Rectangle track = new Rectangle(r.Left + 3, r.Top + (r.Height - h) / 2, h * 2, h);
            using (Brush b = new SolidBrush(on ? Color.SeaGreen : Color.Silver))
                g.FillRectangle(b, track);
            g.FillRectangle(Brushes.White, on ? track.Right - h + 2 : track.Left + 2, track.Top + 2, h - 4, h - 4);
            DrawText(g, vi.DisplayText, new Rectangle(track.Right + 4, r.Top, Math.Max(0, r.Right - track.Right - 4), r.Height), font, fore, false);
        }
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 10;

        internal override BaseEdit CreateEditor() => new TrackBarControl();

        internal override void Paint(Graphics g, BaseEditViewInfo vi, Font font, Color fore)
        {
            vi.DisplayText = GetDisplayText(vi.EditValue);
            Rectangle r = vi.Bounds;
            int v = DataHelper.ToInt(vi.EditValue, Minimum);
            int span = Math.Max(1, Maximum - Minimum);
            int w = Math.Max(0, r.Width - 40);
            g.FillRectangle(Brushes.Gainsboro, r.Left + 3, r.Top + r.Height / 2 - 2, w, 4);
            g.FillRectangle(Brushes.SteelBlue, r.Left + 3 + w * (Math.Max(Minimum, Math.Min(Maximum, v)) - Minimum) / span - 2, r.Top + 3, 5, Math.Max(1, r.Height - 6));
            DrawText(g, vi.DisplayText, new Rectangle(r.Right - 36, r.Top, 36, r.Height), font, fore, false);
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public PictureSizeMode SizeMode { get; set; } = PictureSizeMode.Zoom;

        internal override BaseEdit CreateEditor() => new PictureEdit();

        internal override bool EditsInPlace => false;

        public override string GetDisplayText(object value) => string.Empty;

        internal override void Paint(Graphics g, BaseEditViewInfo vi, Font font, Color fore)
        {
            Image img = DataHelper.ToImage(vi.EditValue);
            if (img == null) return;
            Rectangle r = Rectangle.Inflate(vi.Bounds, -1, -1);
            g.DrawImage(img, SizeMode == PictureSizeMode.Stretch ? r : SizeMode == PictureSizeMode.Clip ? new Rectangle(r.Location, img.Size) : DataHelper.Fit(img.Size, r));
        }
    }

    public class RepositoryItemImageEdit : RepositoryItemPictureEdit
    {
        internal override BaseEdit CreateEditor() => new ImageEdit();
    }

    // Reading lists and values from the data sources editors and grids are given.
    internal static class DataHelper
    {
        internal static IList Resolve(object source, string member)
        {
            if (source is DataSet ds)
            {
                if (string.IsNullOrEmpty(member) || !ds.Tables.Contains(member)) return null;
                return ds.DefaultViewManager.CreateDataView(ds.Tables[member]);
            }
            if (source is DataTable t) return t.DefaultView;
            if (source is IListSource ls) return ls.ContainsListCollection ? null : ls.GetList();
            return source as IList;
        }

        internal static PropertyDescriptorCollection Properties(IList list)
        {
            if (list is ITypedList tl) return tl.GetItemProperties(null);
            return list.Count > 0 ? TypeDescriptor.GetProperties(list[0]) : PropertyDescriptorCollection.Empty;
        }

        internal static object Get(object item, PropertyDescriptorCollection props, string field)
        {
            if (item is DataRowView drv) return drv.DataView.Table.Columns.Contains(field) ? drv[field] : null;
            PropertyDescriptor pd = props?.Find(field, true);
            return pd?.GetValue(item);
        }

        internal static bool SameValue(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a == null || b == null || a == DBNull.Value || b == DBNull.Value) return false;
            return a.ToString() == b.ToString();
        }

        internal static bool ToBool(object v)
        {
            if (v is bool b) return b;
            if (v == null || v == DBNull.Value) return false;
            if (bool.TryParse(v.ToString(), out b)) return b;
            return decimal.TryParse(v.ToString(), out decimal d) && d != 0;
        }

        internal static DateTime? ToDate(object v)
        {
            if (v is DateTime d) return d;
            if (v is TimeSpan t) return DateTime.Today + t;
            return v != null && v != DBNull.Value && DateTime.TryParse(v.ToString(), out d) ? d : (DateTime?)null;
        }

        internal static int ToInt(object v, int fallback) => v != null && int.TryParse(v.ToString(), out int i) ? i : fallback;

        internal static Image ToImage(object v)
        {
            if (v is Image img) return img;
            if (v is byte[] bytes && bytes.Length > 0)
            {
                try { return Image.FromStream(new MemoryStream(bytes)); }
                catch (ArgumentException) { }
            }
            return null;
        }

        internal static Rectangle Fit(Size s, Rectangle r)
        {
            if (s.Width <= 0 || s.Height <= 0 || r.Width <= 0 || r.Height <= 0) return r;
            float k = Math.Min((float)r.Width / s.Width, (float)r.Height / s.Height);
            int w = (int)(s.Width * k), h = (int)(s.Height * k);
            return new Rectangle(r.Left + (r.Width - w) / 2, r.Top + (r.Height - h) / 2, w, h);
        }

        // Brings an editor's value near the type of the data column it is written to; the row converts the rest.
        internal static object ConvertTo(object v, Type t)
        {
            if (v == null || v == DBNull.Value) return DBNull.Value;
            if (t == null || t == typeof(string) || t.IsInstanceOfType(v)) return v;
            if (v is string s && s.Trim().Length == 0) return DBNull.Value;
            if (t == typeof(bool)) return ToBool(v);
            if (t == typeof(TimeSpan) && v is DateTime dt) return dt.TimeOfDay;
            return v;
        }
    }
}
