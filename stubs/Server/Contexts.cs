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
            //==== EventViewer / FRM_DocView: a knowledge-base article and its attachment (by the article's ID)
            { "KNOWLEDGEBASE_Article", new[] {
                ("KNOWLEDGEBASE_Article", "SELECT ID, Content_Type, Cat_Description, Type_Description, Subject, Reference, Published, Notes FROM KNOWLEDGEBASE_Article"),
                ("KNOWLEDGEBASE_Article_Attachment", "SELECT Article_ID AS ID, FileName FROM KNOWLEDGEBASE_Article_Attachment") } },
            //==== end EventViewer / FRM_DocView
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
        //====================================================================================
        // Filter owners: a table filtered by Criteria that names another table (Owner.Column).
        //====================================================================================
        static readonly Dictionary<string, string> FilterOwners = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            //==== EventViewer / FRM_DocView
            { "KNOWLEDGEBASE_Article", "KNOWLEDGE_BASE_Article" },
            { "KNOWLEDGEBASE_Article_Attachment", "KNOWLEDGE_BASE_Article" },
        };

        static readonly Dictionary<string, Storer> Stores = new Dictionary<string, Storer>(StringComparer.OrdinalIgnoreCase)
        {
        };
    }
}
