// Stand-in for DevExpress XtraVerticalGrid (VGridControl and its editor rows): own code, only the members the project uses.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class RowProperties
    {
        internal EditorRow Row;
        private string m_Caption;
        private object m_Value;

        public string FieldName { get; set; }

        public string Caption
        {
            get { return m_Caption ?? FieldName; }
            set { m_Caption = value; Row.Changed(); }
        }

        public object Value
        {
            get { return m_Value; }
            set { m_Value = value; Row.Changed(); }
        }
    }

    public class EditorRow
    {
        internal VGridControl Grid;

        public EditorRow()
        {
            Properties = new RowProperties { Row = this };
        }

        public string Name { get; set; }
        public RowProperties Properties { get; }

        internal void Changed()
        {
            Grid?.ShowRows();
        }
    }
}

namespace DevExpress.XtraVerticalGrid
{
    public class VGridRows : Collection<EditorRow>
    {
        internal VGridControl Owner;

        public void AddRange(EditorRow[] rows)
        {
            foreach (EditorRow row in rows)
            {
                Add(row);
            }
        }

        protected override void InsertItem(int index, EditorRow item)
        {
            base.InsertItem(index, item);
            item.Grid = Owner;
            Owner.ShowRows();
        }
    }

    //====================================================================================
    // Two columns, caption and value, one line per row. With a DataSource the values come
    // from its current record (FieldName); without one, from each row's Properties.Value.
    //====================================================================================
    public class VGridControl : ListView, ISupportInitialize
    {
        private object m_DataSource;
        private string m_DataMember = "";
        private CurrencyManager m_Current;

        public VGridControl()
        {
            // The rows appear as plain ListView lines, so values cannot be edited here. The real
            // vertical grid edits them through in-place editors.
            View = View.Details;
            FullRowSelect = true;
            GridLines = true;
            HeaderStyle = ColumnHeaderStyle.None;
            Columns.Add("Caption", 140);
            Columns.Add("Value", 200);
            Rows = new VGridRows { Owner = this };
        }

        public VGridRows Rows { get; }

        public object DataSource
        {
            get { return m_DataSource; }
            set { m_DataSource = value; Bind(); }
        }

        public string DataMember
        {
            get { return m_DataMember; }
            set { m_DataMember = value ?? ""; Bind(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Bind();
        }

        protected override void OnBindingContextChanged(System.EventArgs e)
        {
            base.OnBindingContextChanged(e);
            Bind();
        }

        private void Bind()
        {
            if (m_Current != null)
            {
                m_Current.CurrentChanged -= RecordChanged;
                m_Current.ListChanged -= RecordChanged;
            }
            m_Current = m_DataSource == null || BindingContext == null ? null : (CurrencyManager)BindingContext[m_DataSource, m_DataMember];
            if (m_Current != null)
            {
                m_Current.CurrentChanged += RecordChanged;
                m_Current.ListChanged += RecordChanged;
            }
            ShowRows();
        }

        private void RecordChanged(object sender, System.EventArgs e)
        {
            ShowRows();
        }

        internal void ShowRows()
        {
            // Only the data source's current record is shown. The real VGridControl can lay out
            // several records side by side as columns.
            object record = m_Current != null && m_Current.Position >= 0 && m_Current.Position < m_Current.Count ? m_Current.Current : null;
            PropertyDescriptorCollection fields = record == null ? null : TypeDescriptor.GetProperties(record);
            BeginUpdate();
            Items.Clear();
            foreach (EditorRow row in Rows)
            {
                PropertyDescriptor field = fields == null || row.Properties.FieldName == null ? null : fields[row.Properties.FieldName];
                object value = field != null ? field.GetValue(record) : row.Properties.Value;
                Items.Add(new ListViewItem(new[] { row.Properties.Caption ?? row.Name, value?.ToString() ?? "" }));
            }
            EndUpdate();
        }
    }
}
