// Stand-in for DevExpress WinForms (DevExpress.XtraEditors.Controls, .Mask, .ViewInfo, .DXErrorProvider): own code, only the members the project uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// This enum has fewer kinds than DevExpress ButtonPredefines, which also defines values such
    /// as Left, Right, Up, Down, Undo, Redo and Clear.
    /// </summary>
    public enum ButtonPredefines { Glyph, Ellipsis, Combo, DropDown, OK, Close, Delete, Plus, Minus, SpinUp, SpinDown, Search }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze }

    public class EditorButton
    {
        public EditorButton() { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public EditorButton(ButtonPredefines kind, string caption) { Kind = kind; Caption = caption; }

        public ButtonPredefines Kind { get; set; } = ButtonPredefines.Ellipsis;
        public string Caption { get; set; } = string.Empty;
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public Image Image { get; set; }
        public int Width { get; set; } = -1;
        public AppearanceObject Appearance { get; private set; } = new AppearanceObject();
        public int Index { get; internal set; } = -1;

        internal string GlyphText
        {
            get
            {
                if (Kind == ButtonPredefines.Glyph) return Caption;
                switch (Kind)
                {
                    case ButtonPredefines.Ellipsis: return "...";
                    case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.SpinDown: return "v";
                    case ButtonPredefines.SpinUp: return "^";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    case ButtonPredefines.OK: return "OK";
                    case ButtonPredefines.Search: return "?";
                    default: return "x";
                }
            }
        }

        internal EditorButton Copy()
        {
            EditorButton b = (EditorButton)MemberwiseClone();
            b.Appearance = Appearance.Copy();
            return b;
        }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        internal event EventHandler Changed;

        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton b in buttons) Add(b);
        }

        protected override void InsertItem(int index, EditorButton item) { base.InsertItem(index, item); Renumber(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Renumber(); }
        protected override void ClearItems() { base.ClearItems(); Renumber(); }
        protected override void SetItem(int index, EditorButton item) { base.SetItem(index, item); Renumber(); }

        void Renumber()
        {
            for (int i = 0; i < Count; i++) this[i].Index = i;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(object value) { Value = value; }
        public ImageComboBoxItem(object value, int imageIndex) { Value = value; ImageIndex = imageIndex; }
        public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; Value = value; ImageIndex = imageIndex; }

        public object Value { get; set; }
        public string Description { get; set; }
        public int ImageIndex { get; set; } = -1;

        public override string ToString() => Description ?? (Value == null ? string.Empty : Value.ToString());
    }

    public class ImageComboBoxItemCollection : List<ImageComboBoxItem>
    {
    }

    public class ComboBoxItemCollection : List<object>
    {
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class CloseUpEventArgs : EventArgs
    {
        public CloseUpEventArgs(object value, bool acceptValue) { Value = value; AcceptValue = acceptValue; }
        public object Value { get; set; }
        public bool AcceptValue { get; set; }
    }

    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);

    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue) { EditValue = editValue; }
        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);
}

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>
    /// This enum has fewer kinds than DevExpress MaskType, which also has values such as Regular,
    /// DateTimeAdvancingCaret and Custom.
    /// </summary>
    public enum MaskType { None, Simple, RegEx, Numeric, DateTime }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = string.Empty;
        public bool SaveLiteral { get; set; } = true;
        public bool UseMaskAsDisplayFormat { get; set; }

        internal MaskProperties Copy() => (MaskProperties)MemberwiseClone();
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    // What painting one editor value produced: its bounds, its text and where its buttons went.
    public class BaseEditViewInfo
    {
        internal BaseEditViewInfo(RepositoryItem item, Rectangle bounds, object editValue)
        {
            Item = item;
            Bounds = bounds;
            EditValue = editValue;
        }

        public RepositoryItem Item { get; }
        public Rectangle Bounds { get; }
        public object EditValue { get; }
        public string DisplayText { get; internal set; } = string.Empty;
        internal List<KeyValuePair<Rectangle, Controls.EditorButton>> Buttons { get; } = new List<KeyValuePair<Rectangle, Controls.EditorButton>>();

        internal Controls.EditorButton ButtonAt(Point p)
        {
            foreach (var b in Buttons)
                if (b.Key.Contains(p)) return b.Value;
            return null;
        }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    // Exists so the namespace resolves: the kinds of error an editor can show.
    public enum ErrorType { None, Default, Information, Warning, Critical }
}
