// Stands in for the data server's per-context queries and handlers; screen issues add their contexts here.
using System;
using System.Collections.Generic;
using System.Data;

namespace RalvaLio.Stubs
{
    public partial class DataServer
    {
        //====================================================================================
        // RequestData: Context -> tables returned, each (name the caller reads, SQL select).
        // The caller's Criteria then filters them (DataServer.Filter). Example:
        //   { "EPDI-EquipmentSearch", new[] { ("EQUIPMENT", "SELECT * FROM EQUIPMENT") } },
        //====================================================================================
        static readonly Dictionary<string, (string Table, string Sql)[]> Selects = new Dictionary<string, (string Table, string Sql)[]>(StringComparer.OrdinalIgnoreCase)
        {
            //====================================
            // KNOWLEDGEBASE_Article (EventGeneric, FRM_EJob_DocView side panel; EventViewer's on branch ev is the same)
            //====================================
            { "KNOWLEDGEBASE_Article", new[] {
                ("KNOWLEDGEBASE_Article", "SELECT * FROM KNOWLEDGEBASE_Article ORDER BY ID"),
                ("KNOWLEDGEBASE_Article_Attachment", "SELECT * FROM KNOWLEDGEBASE_Article_Attachment ORDER BY ID") } },
        };

        //====================================================================================
        // RequestOperation: Context -> handler (db, appId, user, parameters) => answer. Example:
        //   { "EPDI-GenerateReceipt", (db, app, user, p) => new[] { ... } },
        // Query(db, table, sql, args...) and Execute(db, sql, args...) take values as @p0, @p1...
        //====================================================================================
        static readonly Dictionary<string, Operation> Operations = new Dictionary<string, Operation>(StringComparer.OrdinalIgnoreCase)
        {
        };

        //====================================================================================
        // StoreData: Context -> handler (db, appId, user, data) => rows written, run in a
        // transaction. Contexts not listed use Upsert (insert-or-replace by table and column).
        //====================================================================================
        static readonly Dictionary<string, Storer> Stores = new Dictionary<string, Storer>(StringComparer.OrdinalIgnoreCase)
        {
        };
    }
}
