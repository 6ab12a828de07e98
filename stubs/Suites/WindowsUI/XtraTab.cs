// Stand-in for DevExpress WinForms (XtraTab: tab control and pages): own code, only the members the project uses.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;

namespace DevExpress.XtraTab
{
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page)
        {
        }

        public bool Cancel { get; set; }
    }

    public class XtraTabPage : Panel
    {
        private bool pageVisible = true;

        public bool PageVisible
        {
            get => pageVisible;
            set { pageVisible = value; (Parent as XtraTabControl)?.Sync(); }
        }

        public override string Text
        {
            get => base.Text;
            set { base.Text = value; (Parent as XtraTabControl)?.Sync(); }
        }
    }

    //====================================================================================
    // XtraTabControl: a header row of page buttons (hidden by ShowTabHeader = False) over
    // the selected page. Every change of page raises SelectedPageChanging (cancellable)
    // and SelectedPageChanged.
    //====================================================================================
    public class XtraTabControl : Control, ISupportInitialize
    {
        private const int HeaderHeight = 28;
        private readonly FlowLayoutPanel header = new FlowLayoutPanel { WrapContents = false, Height = HeaderHeight };
        private XtraTabPage selected;
        private DefaultBoolean showTabHeader = DefaultBoolean.Default;

        public XtraTabControl()
        {
            TabPages = new ItemCollection<XtraTabPage> { Added = p => Controls.Add(p), Changed = Sync };
            Controls.Add(header);
        }

        public ItemCollection<XtraTabPage> TabPages { get; }

        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;

        public DefaultBoolean ShowTabHeader
        {
            get => showTabHeader;
            set { showTabHeader = value; Sync(); }
        }

        public XtraTabPage SelectedTabPage
        {
            get => selected;
            set
            {
                if (value == selected)
                {
                    return;
                }
                TabPageChangingEventArgs changing = new TabPageChangingEventArgs(selected, value);
                SelectedPageChanging?.Invoke(this, changing);
                if (changing.Cancel)
                {
                    return;
                }
                selected = value;
                Sync();
                SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(changing.PrevPage, value));
            }
        }

        public int SelectedTabPageIndex
        {
            get => TabPages.IndexOf(selected);
            set
            {
                if (value >= 0 && value < TabPages.Count)
                {
                    SelectedTabPage = TabPages[value];
                }
            }
        }

        /// <summary>
        /// Only layout is suspended, so every page change still runs Sync at once; DevExpress
        /// BeginUpdate instead holds the control's updates until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout();
        }

        internal void Sync()
        {
            foreach (XtraTabPage gone in Controls.OfType<XtraTabPage>().Where(p => !TabPages.Contains(p)).ToArray())
            {
                Controls.Remove(gone);
            }
            if (selected == null && TabPages.Count > 0)
            {
                selected = TabPages[0];
            }
            Button[] heads = FlatButtons.Fit(header.Controls, TabPages.Count, ix => SelectedTabPageIndex = ix);
            for (int ix = 0; ix < TabPages.Count; ix++)
            {
                XtraTabPage p = TabPages[ix];
                FlatButtons.Show(heads[ix], p.Text, null, p == selected, p.PageVisible, true);
                p.Visible = p == selected;
            }
            header.Visible = showTabHeader != DefaultBoolean.False;
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int top = showTabHeader != DefaultBoolean.False ? HeaderHeight : 0;
            header.Bounds = new Rectangle(0, 0, ClientSize.Width, HeaderHeight);
            foreach (XtraTabPage p in TabPages)
            {
                p.Bounds = new Rectangle(0, top, ClientSize.Width, Math.Max(0, ClientSize.Height - top));
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraTab.Buttons
{
    // Exists so the screens' `using DevExpress.XtraTab.Buttons;` resolves: the header buttons a tab control can show.
    [Flags]
    public enum TabButtons
    {
        None = 0,
        Prev = 1,
        Next = 2,
        Close = 4
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    // Exists so the screens' `using DevExpress.XtraTab.ViewInfo;` resolves: the parts of a tab control a point can fall on.
    public enum XtraTabHitTest
    {
        /// <summary>
        /// DevExpress XtraTabHitTest also has a PageHeaderButtons value for the header's own
        /// buttons, which this enum lacks.
        /// </summary>
        None,
        PageHeader,
        PageClient
    }
}
