/*
 * On first run, creates the local database: when the file is absent, it opens an OLE DB connection
 * to that path and runs schema.sql, read from the application's base directory, as a single
 * command.
 */
using System;
using System.Data.OleDb;
using System.IO;

namespace RalvaLio
{
    //====================================================================================
    // LocalDatabase: creates an app's local database file from schema.sql (beside the
    // exe) when the file is missing.
    //====================================================================================
    public static class LocalDatabase
    {
        public static void Create(string dbFile)
        {
            // An existing file is left as it is, whatever it holds.
            if (File.Exists(dbFile))
            {
                return;
            }
            OleDbConnection connection = new OleDbConnection(string.Format("Data Source={0}", dbFile));
            try
            {
                connection.Open();
                new OleDbCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")), connection).ExecuteNonQuery();
            }
            finally
            {
                // The connection is closed even when the script fails, and the exception still
                // reaches the caller.
                connection.Close();
            }
        }
    }
}
