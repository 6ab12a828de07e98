using System.Data.Common;
using System.Data.OleDb;
using System.Linq;

namespace RalvaLio
{
    //====================================================================================
    // Builds the designer parts' table adapters: a Select over the named columns (with
    // an optional WHERE whose ? parameters are named after their columns), Insert, and
    // Update/Delete by the key columns, each bound by SourceColumn, and the mapping of
    // "Table" to the DataSet table of the same name.
    //====================================================================================
    internal static class AdapterBuilder
    {
        public static OleDbDataAdapter Create(OleDbConnection connection, string table, string columns, string keys, string where = null)
        {
            string[] cols = columns.Split(',');
            string[] keyCols = (keys ?? string.Empty).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            string list = string.Join(", ", cols.Select(c => "\"" + c + "\""));
            string byKey = string.Join(" AND ", keyCols.Select(c => "\"" + c + "\" = ?"));
            OleDbDataAdapter da = new OleDbDataAdapter();
            da.SelectCommand = new OleDbCommand(string.Format("SELECT {0} FROM {1}{2}", list, table, where == null ? string.Empty : " WHERE " + where + " = ?"), connection);
            if (where != null)
            {
                da.SelectCommand.Parameters.Add(new OleDbParameter(where, OleDbType.VarWChar));
            }
            da.InsertCommand = Bind(new OleDbCommand(string.Format("INSERT INTO {0} ({1}) VALUES ({2})", table, list, string.Join(", ", cols.Select(c => "?"))), connection), cols);
            if (keyCols.Length > 0)
            {
                da.UpdateCommand = Bind(new OleDbCommand(string.Format("UPDATE {0} SET {1} WHERE {2}", table, string.Join(", ", cols.Select(c => "\"" + c + "\" = ?")), byKey), connection), cols.Concat(keyCols).ToArray(), cols.Length);
                da.DeleteCommand = Bind(new OleDbCommand(string.Format("DELETE FROM {0} WHERE {1}", table, byKey), connection), keyCols, 0);
            }
            da.TableMappings.Add(new DataTableMapping("Table", table));
            return da;
        }

        // Parameters from the index 'original' on take the row's original values (the keys of an Update or Delete).
        private static OleDbCommand Bind(OleDbCommand command, string[] columns, int original = int.MaxValue)
        {
            for (int i = 0; i < columns.Length; i++)
            {
                OleDbParameter p = new OleDbParameter(columns[i] + i, OleDbType.Variant) { SourceColumn = columns[i] };
                if (i >= original)
                {
                    p.SourceVersion = System.Data.DataRowVersion.Original;
                }
                command.Parameters.Add(p);
            }
            return command;
        }
    }
}
