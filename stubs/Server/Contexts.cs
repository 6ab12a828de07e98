// Stands in for the data server's per-context queries and handlers.
using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;

namespace RalvaLio.Stubs
{
    public partial class DataServer
    {
        // FRM_MachineCard's history sync: the machine's past events and jobs; their tasks and
        // job-event links carry the event's or job's Equipment_ID (see FilterColumns), so the
        // Criteria keeps only the machine's.
        static readonly (string Table, string Sql)[] History =
        {
            ("History_Event", "SELECT * FROM SH_Event"),
            ("History_Event_Task", "SELECT t.*, e.Equipment_ID FROM SH_Event_Task t JOIN SH_Event e ON e.ID = t.ID"),
            ("History_Job", "SELECT * FROM SH_Job"),
            ("History_Job_Event", "SELECT l.*, j.Equipment_ID FROM SH_Job_Event l JOIN SH_Job j ON j.ID = l.Job_ID"),
        };

        //====================================================================================
        // RequestData: Context -> tables returned, each (name the caller reads, SQL select).
        // The caller's Criteria then filters them (DataServer.Filter). Example:
        //   { "EPDI-EquipmentSearch", new[] { ("EQUIPMENT", "SELECT * FROM EQUIPMENT") } },
        //====================================================================================
        static readonly Dictionary<string, (string Table, string Sql)[]> Selects = new Dictionary<string, (string Table, string Sql)[]>(StringComparer.OrdinalIgnoreCase)
        {
            //==== FRM_SelfServiceJob / FRM_MachineCard ====
            { "EJOB-SelfServiceEquipmentSearch", new[] { ("Equipment", "SELECT * FROM SS_Equipment"), ("Equipment_Configuration", "SELECT * FROM SS_Equipment_Configuration") } },
            { "EJOB-SelfServiceLocationList", new[] { ("Locations", "SELECT * FROM SS_Location") } },
            { "EJOB-SelfServiceOpenEvents", new[] { ("Event", "SELECT ID, Equipment_ID, Reference, Creation_Date, Subject, Type, notes, 'False' AS Process FROM SS_Event"),
                ("Event_Task", "SELECT t.*, e.Equipment_ID FROM SS_Event_Task t JOIN SS_Event e ON e.ID = t.ID"),
                ("Event_Task_Stock", "SELECT s.*, e.Equipment_ID FROM SS_Event_Task_Stock s JOIN SS_Event e ON e.ID = s.ID") } },
            { "EJob-History-FREE", History },
            { "EPDI-History-FREE", History },
            // ---- MachineReceipt (EPDI) ----
            { "EPDI-EquipmentSearch", new[] { ("Equipment", "SELECT ID, Model, Description, Customer FROM Equipment ORDER BY ID") } },
            // Column order as DS_Receipt's tables (the client copies ItemArrays); EVENT.ID filters
            // each table by its Event_ID.
            { "EPDI-MachineReceipt", new[] {
                ("Equipment", "SELECT Equipment.ID, Model, Description, Customer, Event.ID AS Event_ID FROM Equipment JOIN Event ON Event.Equipment_ID = Equipment.ID"),
                ("Event", "SELECT ID, Equipment_ID, Subject, Status, Type, Created FROM Event"),
                ("Event_Task", "SELECT ID, Event_ID, Name, Status FROM Event_Task"),
                ("Event_Task_Document", "SELECT ID, Task_ID, Event_ID, Name, Status FROM Event_Task_Document"),
                ("Event_Task_Document_Attribute", "SELECT Document_ID, ID, Section_ID, Section_Name, Name, Public_Description, DataType, Value, Required, ReadOnly, ImageEnabled, LookUpSet, KB_LINK, SOP_Text, Event_ID FROM Event_Task_Document_Attribute ORDER BY Section_ID, ID") } },
            // ---- end MachineReceipt ----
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
            //==== FRM_SelfServiceJob: site addresses and reported calls; parameters are "@Name = value" ====
            { "EJob-SelfService_Location_Add", (db, app, user, p) => new[] { Execute(db, "INSERT INTO SS_Location (Entity_ID, Address_Line1, Address_Line2, Address_Line3, Address_Line4, City, County, Post_Code, Country_Code) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                Named(p, "Entity_ID", "Address_Line1", "Address_Line2", "Address_Line3", "Address_Line4", "City", "County", "Post_Code", "Country_Code")).ToString() } },
            { "EJob-SelfService_Location_Amend", (db, app, user, p) => new[] { Execute(db, "UPDATE SS_Location SET Address_Line1 = @p1, Address_Line2 = @p2, Address_Line3 = @p3, Address_Line4 = @p4, City = @p5, County = @p6, Post_Code = @p7, Country_Code = @p8 WHERE ID = @p0",
                Named(p, "ID", "Address_Line1", "Address_Line2", "Address_Line3", "Address_Line4", "City", "County", "Post_Code", "Country_Code")).ToString() } },
            { "EJob-SelfService_Event_Add", (db, app, user, p) => new[] { Execute(db, "INSERT INTO SS_Event (ID, Equipment_ID, Reference, Creation_Date, Subject, Type, notes) SELECT COALESCE(MAX(ID), 0) + 1, @p0, 'SS-' || (COALESCE(MAX(ID), 0) + 1), datetime('now'), @p2, @p1, @p3 FROM SS_Event",
                Named(p, "Equipment_ID", "Type", "Subject", "notes")).ToString() } },
            { "EPDI-GenerateReceipt", GenerateReceipt }, // MachineReceipt (EPDI)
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

        //====================================================================================
        // Filter columns: a column a table carries only for the Criteria to filter it by,
        // dropped before the table is returned (the caller copies rows by position).
        //====================================================================================
        static readonly Dictionary<string, string> FilterColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "History_Event_Task", "Equipment_ID" },
            { "History_Job_Event", "Equipment_ID" },
        };

        static readonly Dictionary<string, Storer> Stores = new Dictionary<string, Storer>(StringComparer.OrdinalIgnoreCase)
        {
            //==== FRM_SelfServiceJob: the submitted job, its follow-ups and links ====
            { "EJob-SelfService_Job_Store", (db, app, user, data) => Upsert(db, data) },
            { "EPDI-MachineReceiptStore", StoreReceipt }, // MachineReceipt (EPDI)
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

        //====================================================================================
        // ---- MachineReceipt (EPDI) ----
        // EPDI-GenerateReceipt (@TYPE=, @EQUIPMENT_ID=): a new receipt event for the machine
        // with one task, one document and the type's template as its checklist; answers the
        // event ID, or nothing for an unknown type or machine.
        //====================================================================================
        static string[] GenerateReceipt(SqliteConnection db, Guid appId, string user, string[] parameters)
        {
            Dictionary<string, string> p = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string parameter in parameters)
            {
                int eq = parameter.IndexOf('=');
                if (eq > 0)
                {
                    p[parameter.Substring(0, eq)] = parameter.Substring(eq + 1);
                }
            }
            p.TryGetValue("@TYPE", out string type);
            p.TryGetValue("@EQUIPMENT_ID", out string machine);
            DataTable types = Query(db, "Receipt_Type", "SELECT Name FROM Receipt_Type WHERE ID = @p0", type);
            if (types.Rows.Count == 0 || Query(db, "Equipment", "SELECT ID FROM Equipment WHERE ID = @p0", machine).Rows.Count == 0)
            {
                return new string[0];
            }
            string name = types.Rows[0]["Name"].ToString();
            using (SqliteTransaction tx = db.BeginTransaction())
            {
                Execute(db, "INSERT INTO Event (Equipment_ID, Subject, Status, Type, Created) VALUES (@p0, @p1, 1, @p2, @p3)", machine, name + " " + machine, type, DateTime.Now);
                long eventId = (long)Query(db, "Id", "SELECT last_insert_rowid()").Rows[0][0];
                Execute(db, "INSERT INTO Event_Task (Event_ID, Name, Status) VALUES (@p0, @p1, 1)", eventId, name);
                long taskId = (long)Query(db, "Id", "SELECT last_insert_rowid()").Rows[0][0];
                string documentId = Guid.NewGuid().ToString();
                Execute(db, "INSERT INTO Event_Task_Document (ID, Task_ID, Event_ID, Name, Status) VALUES (@p0, @p1, @p2, @p3, 1)", documentId, taskId, eventId, name);
                Execute(db, "INSERT INTO Event_Task_Document_Attribute (Document_ID, ID, Section_ID, Section_Name, Name, Public_Description, DataType, Required, ReadOnly, ImageEnabled, LookUpSet, KB_LINK, SOP_Text, Event_ID) " +
                    "SELECT @p0, Attribute_ID, Section_ID, Section_Name, Name, Public_Description, DataType, Required, ReadOnly, ImageEnabled, LookUpSet, KB_LINK, SOP_Text, @p1 FROM Receipt_Template WHERE Type = @p2", documentId, eventId, type);
                tx.Commit();
                return new[] { eventId.ToString() };
            }
        }

        // EPDI-MachineReceiptStore: the receipt's own tables, inserted or replaced.
        static int StoreReceipt(SqliteConnection db, Guid appId, string user, DataSet data)
        {
            DataSet receipt = new DataSet();
            foreach (string table in new[] { "Equipment", "Equipment_Image", "Event", "Event_Task", "Event_Task_Document", "Event_Task_Document_Attribute" })
            {
                if (data.Tables.Contains(table))
                {
                    receipt.Tables.Add(data.Tables[table].Copy());
                }
            }
            return Upsert(db, receipt);
        }
        // ---- end MachineReceipt ----
    }
}
