// Stand-in for DevExpress WinForms (DevExpress.XtraGrid.Views.Grid): own code, only the members the project uses.
// A grid view paints its rows as a table; a master row's detail rows (a DataSet relation) are shown by the relation's
// level template view in a panel under the grid.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum RowVisibleState { Hidden, Visible, Partially }

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, object cellValue, RepositoryItem repositoryItem)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            RepositoryItem = repositoryItem;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    public class RowHeightEventArgs : EventArgs
    {
        public RowHeightEventArgs(int rowHandle, int rowHeight)
        {
            RowHandle = rowHandle;
            RowHeight = rowHeight;
        }

        public int RowHandle { get; }
        public int RowHeight { get; set; }
    }

    public delegate void RowHeightEventHandler(object sender, RowHeightEventArgs e);

    public class CustomMasterRowEventArgs : EventArgs
    {
        public CustomMasterRowEventArgs(int rowHandle, int relationIndex)
        {
            RowHandle = rowHandle;
            RelationIndex = relationIndex;
        }

        public int RowHandle { get; }
        public int RelationIndex { get; }
    }

    public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);

    public class GridOptionsView
    {
        /// <summary>
        /// ShowGroupPanel defaults to true here as in DevExpress, but nothing in this stub reads it
        /// and no group panel is ever painted, whereas DevExpress shows one above the column
        /// headers by default.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowViewCaption { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
    }

    public class GridView : ColumnView
    {
        const int ExpandBox = 14;
        int[] rowTop = new int[0], rowHeight = new int[0];
        List<GridColumn> cols = new List<GridColumn>();
        int indicator, captionH, headerH;
        object expandedKey;
        int expandedRelation;
        GridView detail;
        string levelFilter;

        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();

        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowHeightEventHandler CalcRowHeight;
        public event CustomMasterRowEventHandler MasterRowExpanded;

        // The master view while this view shows a master row's details.
        internal GridView MasterView { get; set; }

        internal override RepositoryItem GetCellEdit(int rowHandle, GridColumn column)
        {
            RepositoryItem ri = base.GetCellEdit(rowHandle, column);
            if (CustomRowCellEdit == null) return ri;
            CustomRowCellEditEventArgs e = new CustomRowCellEditEventArgs(rowHandle, column, GetRowCellValue(rowHandle, column), ri);
            CustomRowCellEdit(this, e);
            return e.RepositoryItem ?? ri;
        }

        /// <summary>
        /// This stub reports every valid handle as Visible whatever the scroll position and never
        /// returns Partially; DevExpress reports whether the row is actually on screen.
        /// </summary>
        public RowVisibleState IsRowVisible(int rowHandle) => rowHandle >= 0 && rowHandle < RowCount ? RowVisibleState.Visible : RowVisibleState.Hidden;

        /// <summary>
        /// No group rows are expanded here; it only calls EnsureRows, whereas DevExpress expands
        /// every group row.
        /// </summary>
        public void ExpandAllGroups() => EnsureRows();

        DataTable MasterTable => (DataSource as DataView)?.Table ?? (RowCount > 0 ? (GetRowItem(0) as DataRowView)?.DataView.Table : null);

        bool IsMaster => OptionsDetail.EnableMasterViewMode && MasterTable != null && MasterTable.ChildRelations.Count > 0;

        public void ExpandMasterRow(int rowHandle) => ExpandMasterRow(rowHandle, 0);

        // Shows the row's child rows of the relation; a row without child rows is not expanded.
        public void ExpandMasterRow(int rowHandle, int relationIndex)
        {
            if (!(GetRowItem(rowHandle) is DataRowView drv) || !OptionsDetail.EnableMasterViewMode) return;
            DataRelationCollection rels = drv.DataView.Table.ChildRelations;
            if (relationIndex < 0 || relationIndex >= rels.Count) return;
            DataView children = drv.CreateChildView(rels[relationIndex]);
            if (children.Count == 0) return;
            GridView view = GridControl?.DetailTemplate(rels[relationIndex].RelationName);
            if (view == null) return;
            if (detail != null && detail != view) CollapseAllDetails();
            expandedKey = drv.Row;
            expandedRelation = relationIndex;
            detail = view;
            view.MasterView = this;
            (view.DataSource as DataView)?.Dispose();
            view.SetList(children);
            if (view.levelFilter == null) view.levelFilter = view.ActiveFilterString;
            view.ActiveFilterString = view.levelFilter;
            GridControl.ShowDetail(view, string.IsNullOrEmpty(view.ViewCaption) ? rels[relationIndex].RelationName : view.ViewCaption);
            Invalidate();
            MasterRowExpanded?.Invoke(this, new CustomMasterRowEventArgs(rowHandle, relationIndex));
        }

        public void CollapseAllDetails()
        {
            if (detail == null) return;
            GridView d = detail;
            detail = null;
            expandedKey = null;
            d.CloseEditor();
            d.CommitRow();
            (d.DataSource as DataView)?.Dispose();
            d.SetList(null);
            d.MasterView = null;
            GridControl?.HideDetail();
            Invalidate();
        }

        /// <summary>
        /// The view returned is the level template view itself, not a per-row clone as in
        /// DevExpress.
        /// </summary>
        public BaseView GetDetailView(int rowHandle, int relationIndex)
        {
            object item = GetRowItem(rowHandle);
            return detail != null && item != null && relationIndex == expandedRelation && Equals(KeyOf(item), expandedKey) ? detail : null;
        }

        // In a detail view: the master row whose details it shows.
        public int SourceRowHandle => MasterView == null ? GridControl.InvalidRowHandle : MasterView.HandleOf(MasterView.expandedKey);

        // In a detail view: the master row its rows belong to.
        public int GetParentRowHandle(int rowHandle)
        {
            if (MasterView == null || GetRowItem(rowHandle) == null) return GridControl.InvalidRowHandle;
            return MasterView.HandleOf(MasterView.expandedKey);
        }

        void Layout()
        {
            EnsureRows();
            cols = VisibleColumns();
            Font font = Surface.Font;
            indicator = (OptionsView.ShowIndicator ? 12 : 0) + (IsMaster ? ExpandBox : 0);
            captionH = OptionsView.ShowViewCaption ? font.Height + 8 : 0;
            headerH = OptionsView.ShowColumnHeaders ? font.Height + 8 : 0;
            int n = RowCount, y = 0;
            rowTop = new int[n];
            rowHeight = new int[n];
            for (int i = 0; i < n; i++)
            {
                RowHeightEventArgs e = new RowHeightEventArgs(i, font.Height + 8);
                if (CalcRowHeight != null) InCellEvent(() => { CalcRowHeight(this, e); return 0; });
                rowTop[i] = y;
                rowHeight[i] = Math.Max(4, e.RowHeight);
                y += rowHeight[i];
            }
            int total = 0;
            foreach (GridColumn c in cols) total += Math.Max(1, c.Width);
            int room = Surface.ClientSize.Width - indicator - (y + captionH + headerH > Surface.ClientSize.Height ? Surface.V.Width : 0);
            int left = room;
            for (int i = 0; i < cols.Count; i++)
            {
                int w = OptionsView.ColumnAutoWidth && total > 0
                    ? (i == cols.Count - 1 ? left : Math.Max(20, Math.Max(1, cols[i].Width) * room / total))
                    : cols[i].Width;
                cols[i].VisibleWidth = Math.Max(20, w);
                left -= w;
            }
            int width = indicator;
            foreach (GridColumn c in cols) width += c.VisibleWidth;
            Surface.SetContent(OptionsView.ColumnAutoWidth ? 0 : width, y + captionH + headerH);
        }

        internal override void EnsureVisible(int rowHandle)
        {
            if (rowHandle < 0) return;
            Layout();
            if (rowHandle >= rowTop.Length || !Surface.V.Visible) return;
            int port = Surface.Viewport.Height - captionH - headerH;
            ScrollBar v = Surface.V;
            if (rowTop[rowHandle] < v.Value) v.Value = rowTop[rowHandle];
            else if (rowTop[rowHandle] + rowHeight[rowHandle] > v.Value + port)
                v.Value = Math.Min(v.Maximum - v.LargeChange + 1, rowTop[rowHandle] + rowHeight[rowHandle] - port);
        }

        internal override void PaintSurface(Graphics g)
        {
            Layout();
            Painted.Clear();
            Rectangle port = Surface.Viewport;
            Font font = Surface.Font;
            int top = captionH + headerH, y0 = top - Surface.V.Value, x0 = indicator - Surface.H.Value;
            g.SetClip(new Rectangle(0, top, port.Width, Math.Max(0, port.Height - top)));
            for (int i = 0; i < rowTop.Length && i < RowCount; i++)
            {
                int y = y0 + rowTop[i], h = rowHeight[i];
                if (y + h < top) continue;
                if (y > port.Bottom) break;
                // Fixed colours are used for focused, selected and other rows; DevExpress takes
                // them from the view's appearance settings and skin.
                Color back = i == FocusedRowHandle ? Color.FromArgb(204, 224, 255) : IsSelected(i) ? Color.FromArgb(228, 238, 252) : SystemColors.Window;
                using (Brush b = new SolidBrush(back)) g.FillRectangle(b, 0, y, port.Width, h);
                PaintIndicator(g, i, new Rectangle(0, y, indicator, h));
                int x = x0;
                foreach (GridColumn c in cols)
                {
                    Rectangle r = new Rectangle(x, y, c.VisibleWidth, h);
                    if (r.Right > indicator && r.Left < port.Right) PaintCell(g, i, c, r, font, CustomDrawCell);
                    g.DrawLine(Pens.Gainsboro, r.Right - 1, y, r.Right - 1, y + h - 1);
                    x += c.VisibleWidth;
                }
                g.DrawLine(Pens.Gainsboro, 0, y + h - 1, port.Width, y + h - 1);
            }
            g.ResetClip();
            if (headerH > 0)
            {
                g.FillRectangle(SystemBrushes.Control, 0, captionH, port.Width, headerH);
                int x = x0;
                foreach (GridColumn c in cols)
                {
                    Rectangle r = new Rectangle(x, captionH, c.VisibleWidth, headerH);
                    ControlPaint.DrawBorder3D(g, r, Border3DStyle.Etched);
                    RepositoryItem.DrawText(g, c.Caption, Rectangle.Inflate(r, -2, 0), font, SystemColors.ControlText, false);
                    x += c.VisibleWidth;
                }
                g.FillRectangle(SystemBrushes.Control, 0, captionH, indicator, headerH);
            }
            if (captionH > 0)
            {
                g.FillRectangle(SystemBrushes.ControlDark, 0, 0, port.Width, captionH);
                TextRenderer.DrawText(g, ViewCaption, font, new Rectangle(0, 0, port.Width, captionH), SystemColors.ControlLightLight, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        void PaintIndicator(Graphics g, int row, Rectangle r)
        {
            if (r.Width <= 0) return;
            g.FillRectangle(SystemBrushes.Control, r);
            int x = r.Left;
            if (IsMaster)
            {
                Rectangle box = new Rectangle(x + 2, r.Top + (r.Height - 9) / 2, 9, 9);
                g.FillRectangle(Brushes.White, box);
                g.DrawRectangle(Pens.Gray, box);
                g.DrawLine(Pens.Black, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
                if (GetDetailView(row, expandedRelation) == null) g.DrawLine(Pens.Black, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
                x += ExpandBox;
            }
            if (OptionsView.ShowIndicator && row == FocusedRowHandle)
            {
                int cy = r.Top + r.Height / 2;
                g.FillPolygon(Brushes.Black, new[] { new Point(x + 3, cy - 4), new Point(x + 3, cy + 4), new Point(x + 8, cy) });
            }
        }

        // A click on a row's indicator focuses it; on the expand box it shows or hides the row's details.
        internal override void ClickOutsideCells(Point p)
        {
            int y = p.Y - captionH - headerH + Surface.V.Value;
            if (p.Y < captionH + headerH || p.X >= indicator) return;
            for (int i = 0; i < rowTop.Length && i < RowCount; i++)
            {
                if (y < rowTop[i] || y >= rowTop[i] + rowHeight[i]) continue;
                FocusedRowHandle = i;
                if (IsMaster && p.X < ExpandBox)
                {
                    bool open = GetDetailView(i, expandedRelation) != null;
                    CollapseAllDetails();
                    if (!open) ExpandMasterRow(i, 0);
                }
                return;
            }
        }
    }
}
