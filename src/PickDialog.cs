/*
 * Fills a read-only grid once, in the constructor, from a query against a database file in the
 * data directory. The grid columns come from field and caption pairs. Add takes the focused row,
 * asks the subclass for its parameter values and runs the insert; success closes the dialog with
 * OK. A failure shows an error box and leaves the dialog open. Subclasses supply Values and may
 * add controls to bar.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace RalvaLio
{
    //====================================================================================
    // Lists the rows of a query and, on Add, inserts the focused one with the given
    // command (its ? parameters take Values); OK when it was saved.
    //====================================================================================
    public abstract class PickDialog : XtraForm
    {
        internal GridView gridView1 = new GridView { Name = "gridView1", OptionsBehavior = { Editable = false } };
        internal SimpleButton simpleButton1 = new SimpleButton { Name = "simpleButton1", Text = "Add", Dock = DockStyle.Right };
        protected readonly Panel bar = new Panel { Dock = DockStyle.Bottom, Height = 36 };
        private readonly DataTable m_List = new DataTable();
        private readonly OleDbConnection DbConnection;
        private readonly string m_Insert, m_Item;

        // columns: field and caption pairs; item names what is added, in the error message.
        protected PickDialog(string caption, string database, string select, string insert, string item, params string[] columns)
        {
            Text = caption;
            m_Insert = insert;
            m_Item = item;
            // |DataDirectory| in the connection string is replaced with the app domain's
            // DataDirectory value.
            DbConnection = new OleDbConnection($@"Data Source=|DataDirectory|\{database}");
            // Fill opens and closes the connection itself. A failing query throws out of the
            // constructor.
            new OleDbDataAdapter(select, DbConnection).Fill(m_List);
            // Reads the pairs two at a time, so {"Code", "Code No", "Name", "Name"} gives a Code
            // column captioned "Code No" and a Name column; an odd count throws
            // IndexOutOfRangeException on the last field.
            for (int i = 0; i < columns.Length; i += 2)
            {
                gridView1.Columns.Add(new GridColumn { FieldName = columns[i], Caption = columns[i + 1], Visible = true });
            }
            Controls.Add(new GridControl { Dock = DockStyle.Fill, DataSource = m_List, MainView = gridView1 });
            bar.Controls.Add(simpleButton1);
            Controls.Add(bar);
            simpleButton1.Click += simpleButton1_Click;
        }

        /// <summary>
        /// The values are bound by position, so their order must match the order of the ? marks in
        /// the insert text.
        /// </summary>
        protected abstract object[] Values(DataRow dr);

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow dr = gridView1.GetFocusedDataRow();
                // With no focused row nothing happens, and the finally block still closes the
                // connection.
                if (dr == null)
                    return;
                OleDbCommand cmd = new OleDbCommand(m_Insert, DbConnection);
                foreach (object value in Values(dr))
                {
                    cmd.Parameters.Add(new OleDbParameter { Value = value });
                }
                // The connection is open only for the insert and is closed in finally, whether the
                // insert succeeds or fails.
                DbConnection.Open();
                cmd.ExecuteNonQuery();
                // Setting DialogResult on a modal form closes it.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // DialogResult is not set, so the dialog stays open and the user can retry.
                MessageBox.Show($"An error occurred adding the {m_Item}{Environment.NewLine}Error: {ex.Message}", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                DbConnection.Close();
            }
        }
    }
}
