// Stand-in for DevExpress WinForms (DevExpress.XtraGrid.Views.Layout and its Customization/ViewInfo namespaces): own code, only the members the project uses.
// A layout view shows each row as a card listing its visible columns.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutViewField : Component
    {
        public string Name { get; set; } = string.Empty;
        public bool TextVisible { get; set; } = true;
    }

    public class LayoutViewCard : Component
    {
        public string Name { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public List<LayoutViewField> Items { get; } = new List<LayoutViewField>();
    }

    public class LayoutView : ColumnView
    {
        const int Gap = 8, Label = 90, ImageHeight = 100;
        readonly List<Rectangle> cards = new List<Rectangle>();
        Font bold;

        /// <summary>
        /// No code in this stub reads TemplateCard, so cards always list the visible columns top to
        /// bottom; in DevExpress the template card defines the card's layout.
        /// </summary>
        public LayoutViewCard TemplateCard { get; set; }
        public Size CardMinSize { get; set; } = new Size(240, 0);

        int FieldHeight(int row, GridColumn c) => InCellEvent(() => GetCellEdit(row, c)) is RepositoryItemPictureEdit ? ImageHeight : Surface.Font.Height + 8;

        List<GridColumn> Layout()
        {
            EnsureRows();
            List<GridColumn> cols = VisibleColumns();
            int width = Math.Max(120, CardMinSize.Width), room = Surface.ClientSize.Width - Surface.V.Width;
            int x = Gap, y = Gap, line = 0;
            cards.Clear();
            for (int i = 0; i < RowCount; i++)
            {
                int h = Surface.Font.Height + 10;
                foreach (GridColumn c in cols) h += FieldHeight(i, c);
                h = Math.Max(h + 4, CardMinSize.Height);
                if (x > Gap && x + width > room)
                {
                    x = Gap;
                    y += line + Gap;
                    line = 0;
                }
                cards.Add(new Rectangle(x, y, width, h));
                x += width + Gap;
                line = Math.Max(line, h);
            }
            Surface.SetContent(0, y + line + Gap);
            return cols;
        }

        internal override void EnsureVisible(int rowHandle)
        {
            Layout();
            if (rowHandle < 0 || rowHandle >= cards.Count || !Surface.V.Visible) return;
            ScrollBar v = Surface.V;
            Rectangle r = cards[rowHandle];
            if (r.Top < v.Value) v.Value = r.Top;
            else if (r.Bottom > v.Value + Surface.Viewport.Height)
                v.Value = Math.Min(v.Maximum - v.LargeChange + 1, r.Bottom - Surface.Viewport.Height);
        }

        internal override void PaintSurface(Graphics g)
        {
            List<GridColumn> cols = Layout();
            Painted.Clear();
            Font font = Surface.Font;
            int dy = -Surface.V.Value;
            for (int i = 0; i < cards.Count && i < RowCount; i++)
            {
                Rectangle card = cards[i];
                card.Offset(0, dy);
                if (card.Bottom < 0 || card.Top > Surface.Viewport.Bottom) continue;
                using (Brush b = new SolidBrush(i == FocusedRowHandle ? Color.FromArgb(204, 224, 255) : IsSelected(i) ? Color.FromArgb(228, 238, 252) : SystemColors.Window))
                    g.FillRectangle(b, card);
                g.DrawRectangle(i == FocusedRowHandle ? Pens.SteelBlue : Pens.Silver, card);
                int y = card.Top + 2;
                RepositoryItem.DrawText(g, "Record " + (i + 1), new Rectangle(card.Left + 2, y, card.Width - 4, font.Height + 6), bold ?? (bold = new Font(font, FontStyle.Bold)), SystemColors.ControlText, false);
                y += font.Height + 8;
                foreach (GridColumn c in cols)
                {
                    int h = FieldHeight(i, c);
                    bool text = (c as LayoutViewColumn)?.LayoutViewField?.TextVisible ?? true;
                    int vx = card.Left + 4 + (text ? Label : 0);
                    if (text) RepositoryItem.DrawText(g, c.Caption + ":", new Rectangle(card.Left + 4, y, Label, Math.Min(h, font.Height + 8)), font, SystemColors.GrayText, false);
                    c.VisibleWidth = card.Right - 4 - vx;
                    PaintCell(g, i, c, new Rectangle(vx, y, c.VisibleWidth, h), font, null);
                    y += h;
                }
            }
        }

        internal override void ClickOutsideCells(Point p)
        {
            p.Offset(0, Surface.V.Value);
            for (int i = 0; i < cards.Count; i++)
                if (cards[i].Contains(p)) FocusedRowHandle = i;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Layout.Customization
{
    // Exists so the namespace resolves: the form a layout view's cards are arranged in.
    public class LayoutViewCustomizationForm : Form
    {
    }
}

namespace DevExpress.XtraGrid.Views.Layout.ViewInfo
{
    // Exists so the namespace resolves: what lies under a point of a layout view.
    public class LayoutViewHitInfo
    {
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; set; }
    }
}
