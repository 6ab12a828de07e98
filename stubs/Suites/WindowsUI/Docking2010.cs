// Stand-in for DevExpress WinForms (Docking2010: DocumentManager, Windows-UI button panel): own code, only the members the project uses.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraEditors.ButtonPanel;

namespace DevExpress.XtraBars.Docking2010
{
    //====================================================================================
    // The collection behind Buttons, Tiles, Items, TabPages...: ignores duplicates and
    // tells its owner when an item arrives or the contents change.
    //====================================================================================
    public class ItemCollection<T> : Collection<T>
    {
        internal Action<T> Added;
        internal Action Changed;

        public void AddRange(params T[] items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            if (Contains(item))
            {
                return;
            }
            base.InsertItem(index, item);
            Added?.Invoke(item);
            Changed?.Invoke();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            Added?.Invoke(item);
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke();
        }
    }

    // A row of flat buttons kept in step with a list: existing buttons are reused, so a list
    // changed from a button's own Click does not dispose that button.
    internal static class FlatButtons
    {
        internal static Button[] Fit(Control.ControlCollection controls, int count, Action<int> click)
        {
            while (controls.Count > count)
            {
                Control extra = controls[controls.Count - 1];
                controls.Remove(extra);
                extra.Dispose();
            }
            while (controls.Count < count)
            {
                Button b = new Button { FlatStyle = FlatStyle.Flat, TextImageRelation = TextImageRelation.ImageAboveText, Margin = new Padding(2) };
                b.FlatAppearance.BorderSize = 0;
                b.Click += (s, e) => click(controls.IndexOf(b));
                controls.Add(b);
            }
            return controls.Cast<Button>().ToArray();
        }

        internal static void Show(Button b, string text, Image image, bool selected, bool visible, bool enabled)
        {
            b.Text = text;
            b.Image = image;
            b.Visible = visible;
            b.Enabled = enabled;
            b.BackColor = selected ? SystemColors.Highlight : Color.Empty;
            b.ForeColor = selected ? SystemColors.HighlightText : Color.Empty;
            // Measured from the text and image: Mono's GetPreferredSize answers a plain button's current size.
            Size t = TextRenderer.MeasureText(text ?? string.Empty, b.Font);
            b.Size = new Size(Math.Max(Math.Max(t.Width, image?.Width ?? 0) + 16, 60), Math.Max(t.Height + (image?.Height ?? 0) + 12, 24));
        }
    }

    //====================================================================================
    // DocumentManager: puts its view's surface into ContainerControl.
    //====================================================================================
    public class DocumentManager : Component, ISupportInitialize
    {
        private Control containerControl;
        private BaseView view;

        public DocumentManager()
        {
        }

        public DocumentManager(IContainer container) : this()
        {
            container.Add(this);
        }

        public ItemCollection<BaseView> ViewCollection { get; } = new ItemCollection<BaseView>();

        public Control ContainerControl
        {
            get => containerControl;
            set { containerControl = value; Attach(); }
        }

        public BaseView View
        {
            get => view;
            set
            {
                view = value;
                if (value != null)
                {
                    value.Manager = this;
                    ViewCollection.Add(value);
                }
                Attach();
            }
        }

        public void Update()
        {
            view?.LayoutChanged();
        }

        private void Attach()
        {
            if (containerControl != null && view != null && view.Host.Parent != containerControl)
            {
                view.Host.Dock = DockStyle.Fill;
                containerControl.Controls.Add(view.Host);
                view.Host.BringToFront();
                view.LayoutChanged();
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    //====================================================================================
    // Windows-UI button panel: a centred row of buttons. Push buttons raise ButtonClick;
    // check buttons toggle and raise ButtonChecked / ButtonUnchecked. Setting Checked from
    // code only changes the look.
    //====================================================================================
    public enum ButtonStyle
    {
        PushButton,
        CheckButton
    }

    public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);

    public class ButtonEventArgs : EventArgs
    {
        public ButtonEventArgs(BaseButton button)
        {
            Button = button;
        }

        public BaseButton Button { get; }
    }

    public class WindowsUIButton : BaseButton
    {
        public WindowsUIButton()
        {
        }

        public WindowsUIButton(string caption, ButtonStyle style)
        {
            Caption = caption;
            Style = style;
        }
    }

    public class WindowsUIButtonPanel : Panel
    {
        public WindowsUIButtonPanel()
        {
            Buttons = new ItemCollection<BaseButton> { Added = b => b.Owner = this, Changed = Sync };
        }

        public ItemCollection<BaseButton> Buttons { get; }

        public event ButtonEventHandler ButtonClick;
        public event ButtonEventHandler ButtonChecked;
        public event ButtonEventHandler ButtonUnchecked;

        internal void Sync()
        {
            Button[] shown = FlatButtons.Fit(Controls, Buttons.Count, Press);
            for (int ix = 0; ix < Buttons.Count; ix++)
            {
                BaseButton b = Buttons[ix];
                FlatButtons.Show(shown[ix], b.Caption, b.Image, b.Checked, b.Visible, b.Enabled);
            }
            PerformLayout();
        }

        private void Press(int index)
        {
            if (index < 0 || index >= Buttons.Count)
            {
                return;
            }
            BaseButton b = Buttons[index];
            if (b.Style == ButtonStyle.CheckButton)
            {
                b.Checked = !b.Checked;
                (b.Checked ? ButtonChecked : ButtonUnchecked)?.Invoke(this, new ButtonEventArgs(b));
            }
            else
            {
                ButtonClick?.Invoke(this, new ButtonEventArgs(b));
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            Control[] shown = Controls.Cast<Control>().Where((c, ix) => ix < Buttons.Count && Buttons[ix].Visible).ToArray();
            int x = Math.Max(0, (ClientSize.Width - shown.Sum(c => c.Width + 4)) / 2);
            foreach (Control c in shown)
            {
                c.Location = new Point(x, Math.Max(0, (ClientSize.Height - c.Height) / 2));
                x += c.Width + 4;
            }
        }
    }
}

namespace DevExpress.XtraEditors.ButtonPanel
{
    using DevExpress.XtraBars.Docking2010;

    // A panel button; Properties is the button itself (the settings the code reads back).
    public class BaseButton
    {
        private string caption;
        private Image image;
        private bool isChecked;
        private bool visible = true;
        private bool enabled = true;
        internal WindowsUIButtonPanel Owner;

        public string Caption { get => caption; set => Set(ref caption, value); }
        public Image Image { get => image; set => Set(ref image, value); }
        public bool Checked { get => isChecked; set => Set(ref isChecked, value); }
        public bool Visible { get => visible; set => Set(ref visible, value); }
        public bool Enabled { get => enabled; set => Set(ref enabled, value); }
        public object Tag { get; set; }
        public ButtonStyle Style { get; set; }
        public BaseButton Properties => this;

        // A set index stands; otherwise the position among the visible buttons.
        private int? visibleIndex;
        /// <summary>
        /// A set VisibleIndex is only stored and read back. On screen the buttons still follow
        /// their order in Buttons and are centred by OnLayout, while the real panel orders them by
        /// VisibleIndex.
        /// </summary>
        public int VisibleIndex
        {
            get => visibleIndex ?? (Owner == null || !visible ? -1 : Owner.Buttons.Where(b => b.Visible).ToList().IndexOf(this));
            set => visibleIndex = value;
        }

        private void Set<T>(ref T field, T value)
        {
            field = value;
            Owner?.Sync();
        }
    }
}
