using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTab;

namespace RalvaLio
{
    //====================================================================================
    // Small builders the designer parts share
    //====================================================================================
    internal static class DesignerParts
    {
        internal static OleDbDataAdapter Adapter(OleDbConnection DBConnection, string table, string sql, params string[] parameters)
        {
            OleDbDataAdapter da = new OleDbDataAdapter(new OleDbCommand(sql, DBConnection));
            foreach (string p in parameters)
            {
                da.SelectCommand.Parameters.Add(new OleDbParameter(p, OleDbType.VarWChar));
            }
            da.TableMappings.Add("Table", table);
            return da;
        }

        internal static OleDbDataAdapter Writable(OleDbDataAdapter da, string table, string keys, string columns)
        {
            string[] k = keys.Split(' ');
            string[] c = columns.Split(' ');
            string where = string.Join(" AND ", System.Array.ConvertAll(k, x => x + " = ?"));
            da.InsertCommand = new OleDbCommand(string.Format("INSERT INTO {0} ({1}, {2}) VALUES ({3})", table, string.Join(", ", k), string.Join(", ", c),
                string.Join(", ", System.Array.ConvertAll(new string[k.Length + c.Length], x => "?"))), da.SelectCommand.Connection);
            da.UpdateCommand = new OleDbCommand(string.Format("UPDATE {0} SET {1} WHERE {2}", table, string.Join(", ", System.Array.ConvertAll(c, x => x + " = ?")), where), da.SelectCommand.Connection);
            da.DeleteCommand = new OleDbCommand(string.Format("DELETE FROM {0} WHERE {1}", table, where), da.SelectCommand.Connection);
            foreach (string x in k)
            {
                da.InsertCommand.Parameters.Add(new OleDbParameter(x, OleDbType.VarWChar, 0, x));
            }
            foreach (string x in c)
            {
                da.InsertCommand.Parameters.Add(new OleDbParameter(x, OleDbType.VarWChar, 0, x));
                da.UpdateCommand.Parameters.Add(new OleDbParameter(x, OleDbType.VarWChar, 0, x));
            }
            foreach (string x in k)
            {
                da.UpdateCommand.Parameters.Add(new OleDbParameter("Original_" + x, OleDbType.VarWChar, 0, x) { SourceVersion = DataRowVersion.Original });
                da.DeleteCommand.Parameters.Add(new OleDbParameter("Original_" + x, OleDbType.VarWChar, 0, x) { SourceVersion = DataRowVersion.Original });
            }
            return da;
        }

        internal static GridColumn Column(string name, string field, RepositoryItem edit = null, bool visible = true)
        {
            return new GridColumn { Name = name, FieldName = field, Caption = field, ColumnEdit = edit, Visible = visible };
        }

        internal static RepositoryItemButtonEdit Buttons(params object[] captionsAndTags)
        {
            RepositoryItemButtonEdit b = new RepositoryItemButtonEdit();
            for (int i = 0; i < captionsAndTags.Length; i += 2)
            {
                b.Buttons.Add(new EditorButton(ButtonPredefines.Glyph, (string)captionsAndTags[i]) { Tag = captionsAndTags[i + 1] });
            }
            return b;
        }

        internal static XtraTabPage Page(XtraTabControl tabs, string name, params Control[] controls)
        {
            XtraTabPage page = new XtraTabPage { Name = name, Text = name };
            page.Controls.AddRange(controls);
            tabs.TabPages.Add(page);
            return page;
        }

        internal static GridControl Grid(DevExpress.XtraGrid.Views.Base.BaseView view, object source, string member)
        {
            GridControl grid = new GridControl { Dock = DockStyle.Fill, MainView = view, DataSource = source, DataMember = member };
            return grid;
        }
    }
}
