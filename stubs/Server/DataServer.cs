// Stands in for the data server's IApps and IDataServices services, over its own SQLite store.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Mono.Data.Sqlite;
using RalvaLio.AppServices;
using RalvaLio.DataServices;

namespace RalvaLio.Stubs
{
    delegate string[] Operation(SqliteConnection db, Guid appId, string user, string[] parameters);
    delegate int Storer(SqliteConnection db, Guid appId, string user, DataSet data);

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, IncludeExceptionDetailInFaults = true)]
    public partial class DataServer : IApps, IDataServices
    {
        readonly string Store, Images;

        public DataServer(string store, string script)
        {
            Store = store;
            Images = Path.Combine(Path.GetDirectoryName(store), "images");
            Directory.CreateDirectory(Images);
            if (!File.Exists(store))
            {
                try
                {
                    using (SqliteConnection db = Open())
                    {
                        Execute(db, File.ReadAllText(script));
                    }
                }
                catch
                {
                    File.Delete(store);
                    throw;
                }
            }
        }

        //====================================================================================
        // Store helpers: values are passed as parameters @p0, @p1, ...
        //====================================================================================
        SqliteConnection Open()
        {
            SqliteConnection db = new SqliteConnection(string.Format("Data Source={0};BinaryGUID=False", Store));
            db.Open();
            return db;
        }

        static SqliteCommand Command(SqliteConnection db, string sql, object[] args)
        {
            SqliteCommand cmd = new SqliteCommand(sql, db);
            for (int i = 0; i < args.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            }
            return cmd;
        }

        public static DataTable Query(SqliteConnection db, string table, string sql, params object[] args)
        {
            DataTable result = new DataTable(table);
            using (SqliteCommand cmd = Command(db, sql, args))
            using (SqliteDataAdapter da = new SqliteDataAdapter(cmd))
            {
                da.Fill(result);
            }
            return result;
        }

        public static int Execute(SqliteConnection db, string sql, params object[] args)
        {
            using (SqliteCommand cmd = Command(db, sql, args))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        //====================================================================================
        // IApps
        //====================================================================================
        public bool TestConnection()
        {
            return true;
        }

        public DataSet GetApps(string UserName, string Language)
        {
            DataSet result = new DataSet("Apps");
            using (SqliteConnection db = Open())
            {
                result.Tables.Add(Query(db, "Apps", "SELECT ID, Name, Caption FROM Apps WHERE ID IN (SELECT AppID FROM UserApps WHERE UserName IN (@p0, '*') COLLATE NOCASE) ORDER BY Name", UserName));
            }
            return result;
        }

        public DataSet GetAppProfile(string UserName, string Language, string AppID)
        {
            DataSet result = new DataSet("Profile");
            using (SqliteConnection db = Open())
            {
                result.Tables.Add(Query(db, "Profile", "SELECT ID, AppID, Caption, ControlTypeName FROM AppProfile WHERE AppID = @p0 COLLATE NOCASE ORDER BY Position", AppID));
            }
            return result;
        }

        public Task<bool> TestConnectionAsync()
        {
            return Task.FromResult(TestConnection());
        }

        public Task<DataSet> GetAppsAsync(string UserName, string Language)
        {
            return Task.FromResult(GetApps(UserName, Language));
        }

        public Task<DataSet> GetAppProfileAsync(string UserName, string Language, string AppID)
        {
            return Task.FromResult(GetAppProfile(UserName, Language, AppID));
        }

        //====================================================================================
        // IDataServices: each Context is looked up in the tables of Contexts.cs
        //====================================================================================
        public DataSet RequestData(Guid ApplicationID, string UserName, string Context, string Criteria)
        {
            DataSet result = new DataSet("Data");
            if (Context != null && Selects.TryGetValue(Context, out (string Table, string Sql)[] selects))
            {
                using (SqliteConnection db = Open())
                {
                    foreach ((string Table, string Sql) select in selects)
                    {
                        DataTable table = Query(db, select.Table, select.Sql);
                        Filter(table, Criteria);
                        if (FilterColumns.TryGetValue(table.TableName, out string column))
                        {
                            table.Columns.Remove(column);
                        }
                        result.Tables.Add(table);
                    }
                }
            }
            return result;
        }

        public string[] RequestOperation(Guid ApplicationID, string UserName, string Context, string[] Parameters)
        {
            if (Context == null || !Operations.TryGetValue(Context, out Operation operation))
            {
                return new string[0];
            }
            using (SqliteConnection db = Open())
            {
                return operation(db, ApplicationID, UserName, Parameters ?? new string[0]);
            }
        }

        public int StoreData(Guid ApplicationID, string UserName, string Context, DataSet Data)
        {
            if (Data == null)
            {
                return 0;
            }
            using (SqliteConnection db = Open())
            using (SqliteTransaction tx = db.BeginTransaction())
            {
                int written = Context != null && Stores.TryGetValue(Context, out Storer storer) ? storer(db, ApplicationID, UserName, Data) : Upsert(db, Data);
                tx.Commit();
                return written;
            }
        }

        public string StoreImage(string FileName, byte[] Img)
        {
            string name = Path.GetFileName((FileName ?? "").Replace('\\', '/'));
            File.WriteAllBytes(Path.Combine(Images, name), Img ?? new byte[0]);
            return name;
        }

        public byte[] GetImage(string FileName)
        {
            string path = Path.Combine(Images, Path.GetFileName((FileName ?? "").Replace('\\', '/')));
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        //====================================================================================
        // The plain StoreData: rows of each table the store has are inserted or replaced by
        // column name; tables and columns the store lacks are skipped. Returns rows written.
        //====================================================================================
        public static int Upsert(SqliteConnection db, DataSet data)
        {
            int written = 0;
            foreach (DataTable table in data.Tables)
            {
                string name = "\"" + table.TableName.Replace("\"", "\"\"") + "\"";
                HashSet<string> stored = new HashSet<string>(Query(db, "Columns", "PRAGMA table_info(" + name + ")").Rows.Cast<DataRow>().Select(r => (string)r["name"]), StringComparer.OrdinalIgnoreCase);
                DataColumn[] columns = table.Columns.Cast<DataColumn>().Where(c => stored.Contains(c.ColumnName)).ToArray();
                if (columns.Length == 0)
                {
                    continue;
                }
                string sql = string.Format("INSERT OR REPLACE INTO {0} ({1}) VALUES ({2})", name,
                    string.Join(", ", columns.Select(c => "\"" + c.ColumnName.Replace("\"", "\"\"") + "\"")),
                    string.Join(", ", columns.Select((c, i) => "@p" + i)));
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState != DataRowState.Deleted)
                    {
                        written += Execute(db, sql, columns.Select(c => row[c]).ToArray());
                    }
                }
            }
            return written;
        }

        //====================================================================================
        // Criteria is a RowFilter. It filters each table whose columns it names, plain (ID)
        // or with the table's name (EVENT.ID), or another table's (EVENT.ID as Event_ID); a table
        // missing one of them is left whole.
        //====================================================================================
        static readonly Regex Names = new Regex(@"'(?:[^']|'')*'|#[^#]*#|(?<![\w.])([A-Za-z_]\w*)(?:\.([A-Za-z_]\w*))?(?!\s*\()");
        static readonly string[] Words = { "and", "or", "not", "like", "in", "is", "null", "true", "false" };

        static void Filter(DataTable table, string criteria)
        {
            if (string.IsNullOrWhiteSpace(criteria))
            {
                return;
            }
            bool named = false;
            string filter = Names.Replace(criteria, m =>
            {
                if (!m.Groups[1].Success || Words.Contains(m.Value.ToLowerInvariant()))
                {
                    return m.Value;
                }
                string name = FilterOwners.TryGetValue(table.TableName, out string alias) ? alias : table.TableName;
                string owner = m.Groups[2].Success ? m.Groups[1].Value : name;
                string column = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[1].Value;
                // Another table's column names this table's key to it: EVENT.ID is Event_ID.
                if (!owner.Equals(name, StringComparison.OrdinalIgnoreCase) && table.Columns.Contains(owner + "_" + column))
                {
                    column = owner + "_" + column;
                    owner = name;
                }
                bool found = owner.Equals(name, StringComparison.OrdinalIgnoreCase) && table.Columns.Contains(column);
                named |= found;
                return found ? "[" + column + "]" : "\0";
            });
            if (!named || filter.Contains('\0'))
            {
                return;
            }
            HashSet<DataRow> keep = new HashSet<DataRow>(table.Select(filter));
            foreach (DataRow row in table.Rows.Cast<DataRow>().Where(r => !keep.Contains(r)).ToList())
            {
                table.Rows.Remove(row);
            }
            table.AcceptChanges();
        }
    }
}
