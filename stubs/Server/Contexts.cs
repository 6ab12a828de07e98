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
            //==== FRM_SelfServiceJob / FRM_MachineCard ====
            { "EJOB-SelfServiceEquipmentSearch", new[] { ("Equipment", "SELECT * FROM SS_Equipment"), ("Equipment_Configuration", "SELECT * FROM SS_Equipment_Configuration") } },
            { "EJOB-SelfServiceLocationList", new[] { ("Locations", "SELECT * FROM SS_Location") } },
            { "EJOB-SelfServiceOpenEvents", new[] { ("Event", "SELECT ID, Equipment_ID, Reference, Creation_Date, Subject, Type, notes, 'False' AS Process FROM SS_Event"),
                ("Event_Task", "SELECT t.*, e.Equipment_ID FROM SS_Event_Task t JOIN SS_Event e ON e.ID = t.ID"),
                ("Event_Task_Stock", "SELECT s.*, e.Equipment_ID FROM SS_Event_Task_Stock s JOIN SS_Event e ON e.ID = s.ID") } },
            { "EJob-History-FREE", new[] { ("History_Event", "SELECT * FROM SH_Event"), ("History_Event_Task", "SELECT * FROM SH_Event_Task"), ("History_Job", "SELECT * FROM SH_Job"), ("History_Job_Event", "SELECT * FROM SH_Job_Event") } },
            { "EPDI-History-FREE", new[] { ("History_Event", "SELECT * FROM SH_Event"), ("History_Event_Task", "SELECT * FROM SH_Event_Task"), ("History_Job", "SELECT * FROM SH_Job"), ("History_Job_Event", "SELECT * FROM SH_Job_Event") } },
        };

        //====================================================================================
        // RequestOperation: Context -> handler (db, appId, user, parameters) => answer. Example:
        //   { "EPDI-GenerateReceipt", (db, app, user, p) => new[] { ... } },
        // Query(db, table, sql, args...) and Execute(db, sql, args...) take values as @p0, @p1...
        //====================================================================================
        static readonly Dictionary<string, Operation> Operations = new Dictionary<string, Operation>(StringComparer.OrdinalIgnoreCase)
        {
            //==== FRM_SelfServiceJob: site addresses and reported calls; parameters are "@Name = value" ====
            { "EJob-SelfService_Location_Add", (db, app, user, p) => new[] { Execute(db, "INSERT INTO SS_Location (Entity_ID, Address_Line1, Address_Line2, Address_Line3, Address_Line4, City, County, Post_Code, Country_Code) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                Named(p, "Entity_ID", "Address_Line1", "Address_Line2", "Address_Line3", "Address_Line4", "City", "County", "Post_Code", "Country_Code")).ToString() } },
            { "EJob-SelfService_Location_Amend", (db, app, user, p) => new[] { Execute(db, "UPDATE SS_Location SET Address_Line1 = @p1, Address_Line2 = @p2, Address_Line3 = @p3, Address_Line4 = @p4, City = @p5, County = @p6, Post_Code = @p7, Country_Code = @p8 WHERE ID = @p0",
                Named(p, "ID", "Address_Line1", "Address_Line2", "Address_Line3", "Address_Line4", "City", "County", "Post_Code", "Country_Code")).ToString() } },
            { "EJob-SelfService_Event_Add", (db, app, user, p) => new[] { Execute(db, "INSERT INTO SS_Event (ID, Equipment_ID, Reference, Creation_Date, Subject, Type, notes) SELECT COALESCE(MAX(ID), 0) + 1, @p0, 'SS-' || (COALESCE(MAX(ID), 0) + 1), datetime('now'), @p2, @p1, @p3 FROM SS_Event",
                Named(p, "Equipment_ID", "Type", "Subject", "notes")).ToString() } },
        };

        //====================================================================================
        // StoreData: Context -> handler (db, appId, user, data) => rows written, run in a
        // transaction. Contexts not listed use Upsert (insert-or-replace by table and column).
        //====================================================================================
        static readonly Dictionary<string, Storer> Stores = new Dictionary<string, Storer>(StringComparer.OrdinalIgnoreCase)
        {
            //==== FRM_SelfServiceJob: the submitted job, its follow-ups and links ====
            { "EJob-SelfService_Job_Store", (db, app, user, data) => Upsert(db, data) },
        };
    
        // The values of "@Name = value" parameters, in the order of the names asked for.
        static object[] Named(string[] parameters, params string[] names)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string p in parameters)
            {
                int eq = p.IndexOf('=');
                if (eq > 0) values[p.Substring(0, eq).Trim().TrimStart('@')] = p.Substring(eq + 1).Trim();
            }
            return Array.ConvertAll(names, n => values.TryGetValue(n, out string v) ? (object)v : DBNull.Value);
        }
    }
}
