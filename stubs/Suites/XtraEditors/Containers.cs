// Stand-in for DevExpress WinForms (DevExpress.XtraEditors labels, buttons, panels, split container, image list box): own code, only the members the project uses.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += (s, e) => ApplyAppearance(this, Appearance);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        internal static void ApplyAppearance(Control c, AppearanceObject a)
        {
            c.BackColor = a.BackColor;
            c.ForeColor = a.ForeColor;
            c.Font = a.GetFont(c.Parent?.Font ?? Control.DefaultFont);
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            Appearance.Changed += (s, e) =>
            {
                UseVisualStyleBackColor = Appearance.BackColor.IsEmpty;
                LabelControl.ApplyAppearance(this, Appearance);
            };
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public enum SplitCollapsePanel { None, Panel1, Panel2 }

    // Horizontal means the two panels sit side by side; Collapsed hides CollapsePanel. Panel1 keeps its
    // share of the length (half until the splitter is dragged) through resizes and turns: Mono's own
    // ratio goes stale on a turn and can put Panel2 thousands of pixels outside.
    public class SplitContainerControl : SplitContainer
    {
        bool collapsed, placing;
        double share = 0.5;

        public SplitContainerControl()
        {
            SplitterMoved += (s, e) =>
            {
                if (Fits && !placing) share = (double)SplitterDistance / Length;
            };
        }

        public SplitCollapsePanel CollapsePanel { get; set; } = SplitCollapsePanel.Panel2;

        public bool Horizontal
        {
            get => Orientation == Orientation.Vertical;
            set
            {
                double keep = share;
                Orientation = value ? Orientation.Vertical : Orientation.Horizontal;
                share = keep;
                PerformLayout();
            }
        }

        public bool Collapsed
        {
            get => collapsed;
            set
            {
                collapsed = value;
                Panel1Collapsed = value && CollapsePanel == SplitCollapsePanel.Panel1;
                Panel2Collapsed = value && CollapsePanel == SplitCollapsePanel.Panel2;
            }
        }

        public int SplitterPosition
        {
            get => SplitterDistance;
            set => SplitterDistance = value;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            placing = true;
            if (Fits) SplitterDistance = (int)(Length * share);
            placing = false;
        }

        int Length => Horizontal ? Width : Height;

        bool Fits => Length > Panel1MinSize + Panel2MinSize + SplitterWidth;
    }

    // A list whose SelectedValue follows ValueMember over its DataSource.
    public class ImageListBoxControl : ListBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
