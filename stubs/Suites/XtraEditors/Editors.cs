// Stand-in for DevExpress WinForms (DevExpress.XtraEditors editors): own code, only the members the project uses.
// Each editor hosts a plain WinForms control, holds EditValue and raises its repository item's events with itself as sender.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public class BaseEdit : Control, ISupportInitialize
    {
        RepositoryItem item;
        object editValue;
        DateTime activated;

        // Set by a grid view while the editor sits in one of its cells.
        internal Action<BaseEdit, Keys> InplaceKey;
        internal Action<BaseEdit> InplaceValueChosen;

        public BaseEdit()
        {
            SetStyle(ControlStyles.Selectable, true);
            Size = new Size(100, 20);
        }

        internal RepositoryItem Item
        {
            get => item ?? (item = CreateItem());
            set { item = value; OnItemChanged(); }
        }

        internal virtual RepositoryItem CreateItem() => new RepositoryItem();

        internal virtual void OnItemChanged() => UpdateDisplay();

        public RepositoryItem Properties => Item;

        public object EditValue
        {
            get { FlushText(); return editValue; }
            set => SetEditValue(value, true);
        }

        internal object RawValue => editValue;

        public bool IsModified { get; set; }

        public event EventHandler EditValueChanged { add => Item.EditValueChanged += value; remove => Item.EditValueChanged -= value; }
        public event ChangingEventHandler EditValueChanging { add => Item.EditValueChanging += value; remove => Item.EditValueChanging -= value; }

        public override string Text
        {
            get => Item.GetDisplayText(EditValue);
            set => EditValue = value;
        }

        internal void SetEditValue(object value, bool raise)
        {
            if (raise)
            {
                if (Equals(value, editValue)) { UpdateDisplay(); return; }
                ChangingEventArgs e = new ChangingEventArgs(editValue, value);
                Item.RaiseEditValueChanging(this, e);
                if (e.Cancel) { UpdateDisplay(); return; }
                value = e.NewValue;
            }
            editValue = value;
            UpdateDisplay();
            if (raise)
            {
                IsModified = true;
                Item.RaiseEditValueChanged(this);
            }
        }

        internal virtual void UpdateDisplay() => Invalidate();

        // Turns pending typed text into EditValue.
        internal virtual void FlushText() { }

        internal void MarkActivated() => activated = DateTime.Now;

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            Item.RaiseDoubleClick(this, e);
        }

        // Passes the hosted control's keys and clicks on as this editor's own.
        internal void Hook(Control c)
        {
            c.KeyDown += (s, e) =>
            {
                bool multi = c is TextBoxBase tb && tb.Multiline;
                if (InplaceKey != null && (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Enter && !multi))
                {
                    e.Handled = true;
                    InplaceKey(this, e.KeyCode);
                }
                else OnKeyDown(e);
            };
            c.KeyPress += (s, e) => OnKeyPress(e);
            c.KeyUp += (s, e) => OnKeyUp(e);
            c.Click += (s, e) => OnClick(e);
            c.MouseDown += (s, e) =>
            {
                if (e.Clicks == 2 || (DateTime.Now - activated).TotalMilliseconds < SystemInformation.DoubleClickTime)
                {
                    activated = DateTime.MinValue;
                    OnDoubleClick(e);
                }
            };
        }

        public void BeginInit() { }
        public void EndInit() => OnItemChanged();
    }

    public class TextEdit : BaseEdit
    {
        bool dirty, updating;
        string maskKey;

        internal TextBoxBase Box { get; private set; }

        public TextEdit()
        {
            AttachBox(CreateBox());
        }

        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)Item;

        internal override RepositoryItem CreateItem() => new RepositoryItemTextEdit();

        internal virtual TextBoxBase CreateBox()
        {
            MaskProperties m = Properties.Mask;
            maskKey = m.MaskType + m.EditMask + m.SaveLiteral;
            // Only a Simple mask shapes typing. A Numeric or DateTime mask gets a plain TextBox,
            // and a RegEx mask is checked only when FlushText runs. DevExpress instead enforces
            // each of these mask types key by key as the user types.
            if (m.MaskType == MaskType.Simple && m.EditMask.Length > 0)
                return new MaskedTextBox(m.EditMask) { TextMaskFormat = m.SaveLiteral ? MaskFormat.IncludeLiterals : MaskFormat.ExcludePromptAndLiterals };
            return new TextBox();
        }

        void AttachBox(TextBoxBase b)
        {
            if (Box != null)
            {
                Controls.Remove(Box);
                Box.Dispose();
            }
            Box = b;
            b.Dock = DockStyle.Fill;
            Controls.Add(b);
            b.BringToFront();
            Hook(b);
            b.TextChanged += (s, e) => { if (!updating) dirty = true; };
            b.Leave += (s, e) => FlushText();
            b.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && !b.Multiline) FlushText(); };
        }

        internal override void OnItemChanged()
        {
            MaskProperties m = Properties.Mask;
            if (maskKey != m.MaskType + m.EditMask + m.SaveLiteral) AttachBox(CreateBox());
            Box.ReadOnly = Properties.ReadOnly || TextLocked;
            base.OnItemChanged();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            OnItemChanged();
        }

        internal virtual bool TextLocked => false;

        internal override void UpdateDisplay()
        {
            updating = true;
            Box.Text = Properties.GetEditText(RawValue);
            updating = false;
            dirty = false;
        }

        internal override void FlushText()
        {
            if (!dirty) return;
            dirty = false;
            MaskProperties m = Properties.Mask;
            string t = Box.Text;
            // A simple mask's box takes only the characters the mask allows; a part-filled value is refused.
            if (m.MaskType == MaskType.RegEx && m.EditMask.Length > 0 && !Regex.IsMatch(t, "^(" + m.EditMask + ")$")
                || Box is MaskedTextBox mb && !mb.MaskCompleted && t.Length > 0)
            {
                UpdateDisplay();
                return;
            }
            SetEditValue(Properties.ParseEditText(t, RawValue), true);
        }

        public override string Text
        {
            get => Box.Text;
            set
            {
                Box.Text = value;
                FlushText();
            }
        }
    }

    public class MemoEdit : TextEdit
    {
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)Item;

        internal override RepositoryItem CreateItem() => new RepositoryItemMemoEdit();

        // Made at the editor's size: Mono keeps a box's first height once its handle is made.
        internal override TextBoxBase CreateBox() => new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Size = ClientSize };
    }

    /// <summary>
    /// This is a multiline box inside the editor itself. DevExpress MemoExEdit is a one-line editor
    /// whose text is edited in a dropdown memo.
    /// </summary>
    public class MemoExEdit : MemoEdit
    {
        internal override RepositoryItem CreateItem() => new RepositoryItemMemoExEdit();
    }

    /// <summary>
    /// This is a plain text box with no calculator. DevExpress CalcEdit opens a calculator in a
    /// dropdown.
    /// </summary>
    public class CalcEdit : TextEdit
    {
        public new RepositoryItemCalcEdit Properties => (RepositoryItemCalcEdit)Item;

        internal override RepositoryItem CreateItem() => new RepositoryItemCalcEdit();
    }

    public class HyperLinkEdit : TextEdit
    {
        public HyperLinkEdit()
        {
            Box.ForeColor = Color.Blue;
            Box.Font = new Font(Box.Font, FontStyle.Underline);
            Box.Cursor = Cursors.Hand;
            Box.Click += (s, e) => ShowLink();
        }

        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)Item;

        public event OpenLinkEventHandler OpenLink { add => Properties.OpenLink += value; remove => Properties.OpenLink -= value; }

        internal override RepositoryItem CreateItem() => new RepositoryItemHyperLinkEdit();

        internal override bool TextLocked => true;

        // Raises OpenLink; a link nobody handled is opened when it is an address.
        public void ShowLink()
        {
            OpenLinkEventArgs e = new OpenLinkEventArgs(EditValue);
            Properties.RaiseOpenLink(this, e);
            string link = e.EditValue?.ToString() ?? string.Empty;
            if (!e.Handled && link.Contains("://"))
            {
                try { Process.Start(link); }
                catch (Win32Exception) { }
            }
        }
    }

    public class ButtonEdit : TextEdit
    {
        readonly ButtonStrip strip;
        EditorButtonCollection watched;

        public ButtonEdit()
        {
            strip = new ButtonStrip(this) { Dock = DockStyle.Right };
            Controls.Add(strip);
        }

        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)Item;

        public event ButtonPressedEventHandler ButtonClick { add => Properties.ButtonClick += value; remove => Properties.ButtonClick -= value; }
        public event ButtonPressedEventHandler ButtonPressed { add => Properties.ButtonPressed += value; remove => Properties.ButtonPressed -= value; }

        internal override RepositoryItem CreateItem() => new RepositoryItemButtonEdit();

        internal override bool TextLocked => Properties.TextEditStyle != TextEditStyles.Standard;

        internal override void OnItemChanged()
        {
            base.OnItemChanged();
            if (watched != Properties.Buttons)
            {
                if (watched != null) watched.Changed -= ButtonsChanged;
                watched = Properties.Buttons;
                watched.Changed += ButtonsChanged;
            }
            ButtonsChanged(null, EventArgs.Empty);
        }

        void ButtonsChanged(object sender, EventArgs e)
        {
            bool hide = Properties.TextEditStyle == TextEditStyles.HideTextEditor;
            Box.Visible = !hide;
            strip.Dock = hide ? DockStyle.Fill : DockStyle.Right;
            strip.Width = Properties.ButtonsWidth(Font);
            strip.Invalidate();
        }

        // Raises ButtonPressed and ButtonClick for one of this editor's buttons (kinds the editor handles itself act instead).
        internal void PerformButtonClick(EditorButton b)
        {
            if (b == null || !b.Enabled) return;
            ButtonPressedEventArgs e = new ButtonPressedEventArgs(b);
            Properties.RaiseButtonPressed(this, e);
            if (!HandleOwnButton(b)) Properties.RaiseButtonClick(this, e);
        }

        internal virtual bool HandleOwnButton(EditorButton b) => false;

        class ButtonStrip : Control
        {
            readonly ButtonEdit owner;
            BaseEditViewInfo info;

            public ButtonStrip(ButtonEdit owner)
            {
                this.owner = owner;
                SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                info = new BaseEditViewInfo(owner.Properties, ClientRectangle, null);
                owner.Properties.LayoutButtons(info, Font);
                foreach (var b in info.Buttons) RepositoryItemButtonEdit.DrawButton(e.Graphics, b.Key, b.Value, Font);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                if (e.Button == MouseButtons.Left && info != null) owner.PerformButtonClick(info.ButtonAt(e.Location));
            }
        }
    }

    public class SpinEdit : ButtonEdit
    {
        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)Item;

        internal override RepositoryItem CreateItem() => new RepositoryItemSpinEdit();

        internal override bool HandleOwnButton(EditorButton b)
        {
            if (b.Kind != ButtonPredefines.SpinUp && b.Kind != ButtonPredefines.SpinDown) return false;
            decimal.TryParse(Convert.ToString(EditValue), out decimal d);
            EditValue = Properties.Limit(d + (b.Kind == ButtonPredefines.SpinUp ? Properties.Increment : -Properties.Increment));
            return true;
        }
    }

    public class PopupBaseEdit : ButtonEdit
    {
        ToolStripDropDown drop;
        object chosen;
        bool accept;

        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)Item;

        public event CancelEventHandler QueryPopUp { add => Properties.QueryPopUp += value; remove => Properties.QueryPopUp -= value; }
        public event CloseUpEventHandler CloseUp { add => Properties.CloseUp += value; remove => Properties.CloseUp -= value; }

        internal override RepositoryItem CreateItem() => new RepositoryItemPopupBase();

        internal override bool TextLocked => base.TextLocked || Properties.PopupOnClick;

        internal override bool HandleOwnButton(EditorButton b)
        {
            if (!Properties.OpensPopup(b)) return false;
            ShowPopup();
            return true;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Properties.PopupOnClick) ShowPopup();
        }

        public void ShowPopup()
        {
            if (drop != null || !Visible) return;
            CancelEventArgs q = new CancelEventArgs();
            Properties.RaiseQueryPopUp(this, q);
            if (q.Cancel) return;
            Control c = CreatePopupControl();
            if (c == null) return;
            c.Font = Font;
            chosen = EditValue;
            accept = false;
            drop = new ToolStripDropDown { Padding = Padding.Empty };
            drop.Items.Add(new ToolStripControlHost(c) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = c.Size });
            drop.Closed += (s, e) =>
            {
                drop = null;
                CloseUpEventArgs cu = new CloseUpEventArgs(chosen, accept);
                Properties.RaiseCloseUp(this, cu);
                if (cu.AcceptValue)
                {
                    SetEditValue(cu.Value, true);
                    InplaceValueChosen?.Invoke(this);
                }
            };
            drop.Show(this, new Point(0, Height));
            c.Focus();
        }

        public void ClosePopup() => drop?.Close();

        internal bool PopupOpen => drop != null;

        internal void Choose(object value)
        {
            chosen = value;
            accept = true;
            drop?.Close();
        }

        internal virtual Control CreatePopupControl() => null;

        // A list of (value, text) entries that chooses the clicked one.
        internal Control ListPopup(List<KeyValuePair<object, string>> entries, Func<object, Image> image)
        {
            ListBox lb = new ListBox { IntegralHeight = false, Width = Math.Max(Width, 160), DrawMode = DrawMode.OwnerDrawFixed };
            lb.ItemHeight = Math.Max(Font.Height + 6, image == null ? 0 : 20);
            lb.Height = Math.Min(240, Math.Max(1, entries.Count) * lb.ItemHeight + 4);
            foreach (var e in entries) lb.Items.Add(e.Value);
            lb.DrawItem += (s, e) =>
            {
                if (e.Index < 0) return;
                e.DrawBackground();
                Image img = image?.Invoke(entries[e.Index].Key);
                int x = e.Bounds.Left + 2;
                if (img != null)
                {
                    Rectangle r = new Rectangle(x, e.Bounds.Top + 1, e.Bounds.Height * 2, e.Bounds.Height - 2);
                    e.Graphics.DrawImage(img, DataHelper.Fit(img.Size, r));
                    x = r.Right + 2;
                }
                TextRenderer.DrawText(e.Graphics, entries[e.Index].Value, e.Font, new Rectangle(x, e.Bounds.Top, e.Bounds.Right - x, e.Bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            };
            for (int i = 0; i < entries.Count; i++)
                if (DataHelper.SameValue(entries[i].Key, RawValue)) lb.SelectedIndex = i;
            lb.MouseClick += (s, e) => { int i = lb.IndexFromPoint(e.Location); if (i >= 0) Choose(entries[i].Key); };
            lb.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && lb.SelectedIndex >= 0) Choose(entries[lb.SelectedIndex].Key); };
            return lb;
        }
    }

    public class DateEdit : PopupBaseEdit
    {
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)Item;

        internal override RepositoryItem CreateItem() => new RepositoryItemDateEdit();

        internal override Control CreatePopupControl()
        {
            MonthCalendar mc = new MonthCalendar { MaxSelectionCount = 1 };
            if (DataHelper.ToDate(RawValue) is DateTime d) mc.SetDate(d);
            mc.DateSelected += (s, e) => Choose(e.Start);
            return mc;
        }
    }

    public class TimeEdit : PopupBaseEdit
    {
        public new RepositoryItemTimeEdit Properties => (RepositoryItemTimeEdit)Item;

        internal override RepositoryItem CreateItem() => new RepositoryItemTimeEdit();

        internal override Control CreatePopupControl()
        {
            Panel p = new Panel { Size = new Size(170, 30) };
            DateTimePicker dtp = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true, Location = new Point(2, 4), Width = 110 };
            if (DataHelper.ToDate(RawValue) is DateTime d) dtp.Value = DateTime.Today + d.TimeOfDay;
            Button ok = new Button { Text = "OK", Location = new Point(116, 3), Width = 50 };
            ok.Click += (s, e) => Choose(dtp.Value);
            p.Controls.Add(dtp);
            p.Controls.Add(ok);
            return p;
        }
    }

    public class LookUpEdit : PopupBaseEdit
    {
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)Item;

        internal override RepositoryItem CreateItem() => new RepositoryItemLookUpEdit();

        internal override Control CreatePopupControl() => ListPopup(Properties.Entries(), null);
    }

    public class ComboBoxEdit : PopupBaseEdit
    {
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)Item;

        internal override RepositoryItem CreateItem() => new RepositoryItemComboBox();

        internal override Control CreatePopupControl()
        {
            List<KeyValuePair<object, string>> entries = new List<KeyValuePair<object, string>>();
            foreach (object o in Properties.Items) entries.Add(new KeyValuePair<object, string>(o, Convert.ToString(o)));
            return ListPopup(entries, null);
        }
    }

    public class MRUEdit : ComboBoxEdit
    {
        internal override RepositoryItem CreateItem() => new RepositoryItemMRUEdit();

        internal override void FlushText()
        {
            base.FlushText();
            string t = Convert.ToString(RawValue);
            if (t.Length > 0 && !Properties.Items.Contains(t)) Properties.Items.Insert(0, t);
        }
    }

    public class ImageComboBoxEdit : PopupBaseEdit
    {
        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)Item;

        internal override RepositoryItem CreateItem() => new RepositoryItemImageComboBox();

        internal override Control CreatePopupControl()
        {
            List<KeyValuePair<object, string>> entries = new List<KeyValuePair<object, string>>();
            foreach (ImageComboBoxItem i in Properties.Items) entries.Add(new KeyValuePair<object, string>(i.Value, i.ToString()));
            return ListPopup(entries, v => Properties.ImageOf(Properties.Find(v)));
        }
    }

    public class RichTextEdit : BaseEdit
    {
        readonly RichTextBox box = new RichTextBox { Dock = DockStyle.Fill };
        bool dirty, updating, rtf;

        public RichTextEdit()
        {
            Controls.Add(box);
            Hook(box);
            box.TextChanged += (s, e) => { if (!updating) dirty = true; };
            box.Leave += (s, e) => FlushText();
        }

        public new RepositoryItemRichTextEdit Properties => (RepositoryItemRichTextEdit)Item;

        internal override RepositoryItem CreateItem() => new RepositoryItemRichTextEdit();

        internal override void UpdateDisplay()
        {
            updating = true;
            string s = Convert.ToString(RawValue);
            rtf = s.StartsWith(@"{\rtf");
            try
            {
                if (rtf) box.Rtf = s;
                else box.Text = s;
            }
            catch (ArgumentException) { box.Text = s; }
            updating = false;
            dirty = false;
        }

        internal override void FlushText()
        {
            if (!dirty) return;
            dirty = false;
            SetEditValue(rtf ? box.Rtf : box.Text, true);
        }
    }

    public class CheckEdit : BaseEdit
    {
        internal readonly CheckBox Box = new CheckBox { Dock = DockStyle.Fill };
        bool updating;

        public CheckEdit()
        {
            Controls.Add(Box);
            Hook(Box);
            Box.CheckedChanged += (s, e) => { if (!updating) SetEditValue(Box.Checked, true); };
        }

        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)Item;

        internal override RepositoryItem CreateItem() => new RepositoryItemCheckEdit();

        internal override void UpdateDisplay()
        {
            updating = true;
            Box.Checked = DataHelper.ToBool(RawValue);
            Box.Text = Properties.Caption.Length > 0 ? Properties.Caption : Properties is RepositoryItemToggleSwitch ? Properties.GetDisplayText(RawValue) : string.Empty;
            updating = false;
        }
    }

    /// <summary>
    /// The switch is a CheckBox drawn as a push button with the display text as its caption.
    /// DevExpress ToggleSwitch draws a sliding thumb with separate on and off texts.
    /// </summary>
    public class ToggleSwitch : CheckEdit
    {
        public ToggleSwitch()
        {
            Box.Appearance = Appearance.Button;
        }

        public new RepositoryItemToggleSwitch Properties => (RepositoryItemToggleSwitch)Item;

        internal override RepositoryItem CreateItem() => new RepositoryItemToggleSwitch();
    }

    public class PictureEdit : BaseEdit
    {
        readonly PictureBox box = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };

        public PictureEdit()
        {
            Controls.Add(box);
            Hook(box);
        }

        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)Item;

        internal override RepositoryItem CreateItem() => new RepositoryItemPictureEdit();

        public Image Image
        {
            get => DataHelper.ToImage(EditValue);
            set => EditValue = value;
        }

        internal override void UpdateDisplay()
        {
            // Squeeze falls through to Zoom, so a small image is enlarged to fill the box.
            // DevExpress Squeeze shows an image that fits at its own size and shrinks only a
            // larger one.
            box.SizeMode = Properties.SizeMode == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : Properties.SizeMode == PictureSizeMode.Clip ? PictureBoxSizeMode.Normal : PictureBoxSizeMode.Zoom;
            box.Image = DataHelper.ToImage(RawValue);
        }
    }

    /// <summary>
    /// The image is shown inline like a PictureEdit. DevExpress ImageEdit is a popup editor that
    /// shows its image in a dropdown.
    /// </summary>
    public class ImageEdit : PictureEdit
    {
        internal override RepositoryItem CreateItem() => new RepositoryItemImageEdit();
    }

    public class TrackBarControl : BaseEdit
    {
        readonly TrackBar bar = new TrackBar { Dock = DockStyle.Fill, TickStyle = TickStyle.None, AutoSize = false };
        bool updating;

        public TrackBarControl()
        {
            Controls.Add(bar);
            Hook(bar);
            bar.ValueChanged += (s, e) => { if (!updating) SetEditValue(bar.Value, true); };
        }

        public new RepositoryItemTrackBar Properties => (RepositoryItemTrackBar)Item;

        internal override RepositoryItem CreateItem() => new RepositoryItemTrackBar();

        internal override void UpdateDisplay()
        {
            updating = true;
            bar.Minimum = Properties.Minimum;
            bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, DataHelper.ToInt(RawValue, bar.Minimum)));
            updating = false;
        }
    }
}
