// Stand-in for DevExpress WinForms (DevExpress.XtraGrid.Columns): own code, only the members the project uses.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class GridColumn : Component
    {
        bool visible;
        int visibleIndex = -1;
        string caption;

        public string Name { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
        public string Caption { get => caption ?? FieldName; set => caption = value; }
        public int Width { get; set; } = 75;
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public UnboundColumnType UnboundType { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public ColumnView View { get; internal set; }

        int visibleWidth;
        public int VisibleWidth { get => visibleWidth > 0 ? visibleWidth : Width; internal set => visibleWidth = value; }

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                if (value && visibleIndex < 0) visibleIndex = View == null ? 0 : View.NextVisibleIndex();
                if (!value) visibleIndex = -1;
                View?.Invalidate();
            }
        }

        public int VisibleIndex
        {
            get => visibleIndex;
            set
            {
                visibleIndex = value;
                visible = value >= 0;
                View?.Invalidate();
            }
        }
    }

    public class LayoutViewColumn : GridColumn
    {
        public LayoutViewField LayoutViewField { get; set; }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        readonly ColumnView view;

        internal GridColumnCollection(ColumnView view) { this.view = view; }

        public GridColumn this[string fieldName]
        {
            get
            {
                foreach (GridColumn c in this)
                    if (string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return c;
                return null;
            }
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn c in columns) Add(c);
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.View = view;
            view.Invalidate();
        }
    }
}
