/*
 * Builds the OleDb commands and adapters, grid columns, button editors and tab pages that the
 * designer code assembles its forms from. Cmd binds each ? placeholder, in order, to a parameter
 * named after its source column. Writable generates insert, update and delete SQL from key and
 * column lists and relies on Cmd for that binding. Table chains Adapter and Writable into one
 * adapter that both reads and writes a table. ArticleOrWord keeps one shared editor moving to
 * whichever of two tab pages is shown.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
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
        // A command whose ? parameters take the named columns; "Original_X" takes X's original value.
        internal static OleDbCommand Cmd(OleDbConnection DBConnection, string sql, params string[] parameters)
        {
            OleDbCommand c = new OleDbCommand(sql, DBConnection);
            // OleDb parameters are positional, so the order of names given must match the order of
            // the ? marks in the SQL.
            foreach (string p in parameters)
            {
                bool original = p.StartsWith("Original_");
                // Substring(9) drops the nine-character "Original_" prefix. So "Original_ID" reads
                // column ID's original row version, while "ID" reads its current one. Every
                // parameter is VarWChar with size 0.
                c.Parameters.Add(new OleDbParameter(p, OleDbType.VarWChar, 0, original ? p.Substring(9) : p) { SourceVersion = original ? DataRowVersion.Original : DataRowVersion.Current });
            }
            return c;
        }

        internal static OleDbDataAdapter Adapter(string table, OleDbCommand select, OleDbCommand insert = null, OleDbCommand update = null, OleDbCommand delete = null)
        {
            OleDbDataAdapter da = new OleDbDataAdapter { SelectCommand = select, InsertCommand = insert, UpdateCommand = update, DeleteCommand = delete };
            // Mapping "Table" sends Fill's first result set into the DataTable with the given
            // name.
            da.TableMappings.Add("Table", table);
            return da;
        }

        internal static OleDbDataAdapter Adapter(OleDbConnection DBConnection, string table, string sql, params string[] parameters)
        {
            return Adapter(table, Cmd(DBConnection, sql, parameters));
        }

        // Insert of the keys and columns and, when there are keys, Update and Delete by the keys' original values.
        internal static OleDbDataAdapter Writable(OleDbDataAdapter da, string table, string keys, string columns)
        {
            char[] separators = { ' ', ',' };
            // Keys and columns may be split by spaces or commas. A null key list gives no keys.
            string[] k = (keys ?? string.Empty).Split(separators, StringSplitOptions.RemoveEmptyEntries);
            // Keys come first. For keys "ID" and columns "Name" the insert is INSERT INTO T ("ID",
            // "Name") VALUES (?, ?).
            string[] c = k.Concat(columns.Split(separators, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            string[] original = k.Select(x => "Original_" + x).ToArray();
            // Each key is quoted and compared with its own ?, for example "A" = ? AND "B" = ?.
            string where = string.Join(" AND ", k.Select(x => "\"" + x + "\" = ?"));
            OleDbConnection cn = da.SelectCommand.Connection;
            da.InsertCommand = Cmd(cn, string.Format("INSERT INTO {0} ({1}) VALUES ({2})", table, string.Join(", ", c.Select(x => "\"" + x + "\"")), string.Join(", ", c.Select(x => "?"))), c);
            // With no keys only Insert is set, and Update and Delete stay as the adapter had them.
            if (k.Length > 0)
            {
                // The update sets every column, keys included, from current values, then finds the
                // row by the keys' original values, so a row whose key changed is still matched.
                da.UpdateCommand = Cmd(cn, string.Format("UPDATE {0} SET {1} WHERE {2}", table, string.Join(", ", c.Select(x => "\"" + x + "\" = ?")), where), c.Concat(original).ToArray());
                da.DeleteCommand = Cmd(cn, string.Format("DELETE FROM {0} WHERE {1}", table, where), original);
            }
            return da;
        }

        // A whole table's adapter: Select of the columns (WHERE where = ?, if given), and Writable by the keys.
        internal static OleDbDataAdapter Table(OleDbConnection DBConnection, string table, string columns, string keys, string where = null)
        {
            // Columns are split on commas only, with no trimming, so a name with a space beside
            // its comma is kept with that space.
            string[] c = columns.Split(',');
            // With where "Event_ID" the select ends WHERE Event_ID = ? and gets one parameter of
            // that name. The where column is not quoted.
            string select = string.Format("SELECT {0} FROM {1}{2}", string.Join(", ", c.Select(x => "\"" + x + "\"")), table, where == null ? string.Empty : " WHERE " + where + " = ?");
            // Removing the comma-split keys leaves the non-key columns, so Writable, which adds
            // the keys itself, receives no duplicates.
            return Writable(Adapter(DBConnection, table, select, where == null ? new string[0] : new[] { where }), table, keys, string.Join(",", c.Except((keys ?? string.Empty).Split(','))));
        }

        internal static GridColumn Column(string name, string field, RepositoryItem edit = null, bool visible = true)
        {
            return new GridColumn { Name = name, FieldName = field, Caption = field, ColumnEdit = edit, Visible = visible };
        }

        // A column the code only shows: its cells open no editor.
        internal static GridColumn ReadOnlyColumn(string name, string field)
        {
            GridColumn c = Column(name, field);
            c.OptionsColumn.AllowEdit = false;
            return c;
        }

        // Buttons only (the cell's text hidden), each tagged with its index.
        internal static RepositoryItemButtonEdit Buttons(params string[] captions)
        {
            // The Tag holds the index as text so a ButtonClick handler can tell the buttons apart.
            RepositoryItemButtonEdit b = new RepositoryItemButtonEdit { TextEditStyle = TextEditStyles.HideTextEditor };
            for (int i = 0; i < captions.Length; i++)
            {
                b.Buttons.Add(new EditorButton(ButtonPredefines.Glyph, captions[i]) { Tag = i.ToString() });
            }
            return b;
        }

        // Buttons beside the cell's text (a choice shows the chosen caption).
        internal static RepositoryItemButtonEdit Choices(params string[] captions)
        {
            RepositoryItemButtonEdit b = Buttons(captions);
            b.TextEditStyle = TextEditStyles.Standard;
            return b;
        }

        internal static XtraTabPage Page(XtraTabControl tabs, string name, params Control[] controls)
        {
            XtraTabPage page = new XtraTabPage { Name = name, Text = name };
            page.Controls.AddRange(controls);
            tabs.TabPages.Add(page);
            return page;
        }

        // One rich-edit control shows the article text (page 1, in article) and Word files (page 4): it goes with the shown page.
        internal static void ArticleOrWord(XtraTabControl tabs, Control edit, Control article)
        {
            tabs.SelectedPageChanged += (s, e) =>
            {
                // Only pages 1 and 4 take the editor. On any other page it stays where it last
                // was.
                Control to = tabs.SelectedTabPageIndex == 1 ? article : tabs.SelectedTabPageIndex == 4 ? tabs.SelectedTabPage : null;
                if (to != null)
                {
                    // Adding the editor to the new parent takes it off its old one. BringToFront
                    // then places it above the page's other controls.
                    to.Controls.Add(edit);
                    edit.BringToFront();
                }
            };
        }

        internal static GridControl Grid(DevExpress.XtraGrid.Views.Base.BaseView view, object source, string member)
        {
            return new GridControl { Dock = DockStyle.Fill, MainView = view, DataSource = source, DataMember = member };
        }
    }
}
