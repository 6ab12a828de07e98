-- Stands in for the data server's database: the sample store DataServer creates on its first run.

-- The apps the server offers (GetApps returns ID, Name, Caption).
CREATE TABLE Apps (ID TEXT PRIMARY KEY, Name TEXT NOT NULL, Caption TEXT NOT NULL);
-- Which user may open which app; UserName '*' gives the app to every user.
CREATE TABLE UserApps (UserName TEXT NOT NULL, AppID TEXT NOT NULL, PRIMARY KEY (UserName, AppID));
-- The tiles of each app (GetAppProfile returns ID, AppID, Caption, ControlTypeName in Position order).
CREATE TABLE AppProfile (ID INTEGER PRIMARY KEY, AppID TEXT NOT NULL, Position INTEGER NOT NULL, Caption TEXT NOT NULL, ControlTypeName TEXT NOT NULL);

INSERT INTO Apps VALUES ('692EC198-4E68-4167-AB9B-AC42DF964BF0', 'EPDI', 'Machine Receipt and PDI');
INSERT INTO Apps VALUES ('F6D12E3F-108A-4420-9CF9-37DC50A7B9A7', 'EJob', 'Service Jobs');
INSERT INTO UserApps VALUES ('*', '692EC198-4E68-4167-AB9B-AC42DF964BF0');
INSERT INTO UserApps VALUES ('*', 'F6D12E3F-108A-4420-9CF9-37DC50A7B9A7');
INSERT INTO AppProfile (AppID, Position, Caption, ControlTypeName) VALUES ('692EC198-4E68-4167-AB9B-AC42DF964BF0', 1, 'Machine Receipt', 'RalvaLio.MachineReceipt');
INSERT INTO AppProfile (AppID, Position, Caption, ControlTypeName) VALUES ('F6D12E3F-108A-4420-9CF9-37DC50A7B9A7', 1, 'Self Service Job', 'RalvaLio.FRM_SelfServiceJob');

-- ==== FRM_SelfServiceJob and FRM_MachineCard (EJob self-service contexts, machine history) ====
CREATE TABLE SS_Equipment (ID TEXT PRIMARY KEY, Model TEXT, Build_Date DATETIME, Name TEXT, Address TEXT, Entity_ID INTEGER);
CREATE TABLE SS_Equipment_Configuration (Equipment_ID TEXT, Item TEXT, Value TEXT);
CREATE TABLE SS_Location (ID INTEGER PRIMARY KEY, Entity_ID INTEGER, Address_Line1 TEXT, Address_Line2 TEXT, Address_Line3 TEXT, Address_Line4 TEXT, City TEXT, County TEXT, Post_Code TEXT, Country_Code TEXT);
CREATE TABLE SS_Event (ID INTEGER PRIMARY KEY, Equipment_ID TEXT, Reference TEXT, Creation_Date DATETIME, Subject TEXT, Type INTEGER, notes TEXT);
CREATE TABLE SS_Event_Task (ID INTEGER, Task_ID TEXT, Description TEXT, PRIMARY KEY (ID, Task_ID));
CREATE TABLE SS_Event_Task_Stock (ID INTEGER, Task_ID TEXT, Stock_ID TEXT, Quantity DECIMAL, PRIMARY KEY (ID, Task_ID, Stock_ID));
-- What EJob-SelfService_Job_Store receives (stored by table and column name).
CREATE TABLE SS_Job (Request_ID TEXT PRIMARY KEY, Job_ID INTEGER, Status INTEGER, Equipment_ID TEXT, Customer TEXT, Location TEXT, Contact TEXT, Email TEXT, Reference TEXT, Start DATETIME, "End" DATETIME, LastChange DATETIME, Dirty BOOLEAN);
CREATE TABLE FollowUp (Request_ID TEXT PRIMARY KEY, Job_ID INTEGER, Status INTEGER, Equipment_ID TEXT, Event_Type INTEGER, Subject TEXT, Active_Date DATETIME, LastChange DATETIME, Dirty BOOLEAN);
CREATE TABLE FollowUp_Task (Request_ID TEXT, Task_ID TEXT, Status INTEGER, LastChange DATETIME, Dirty BOOLEAN, PRIMARY KEY (Request_ID, Task_ID));
CREATE TABLE FollowUp_Task_Stock (Request_ID TEXT, Task_ID TEXT, Stock_ID TEXT, Quantity DECIMAL, Quantity_Used DECIMAL, PRIMARY KEY (Request_ID, Task_ID, Stock_ID));
CREATE TABLE SS_Job_Event_Request (Job_Request_ID TEXT, Event_Request_ID TEXT, PRIMARY KEY (Job_Request_ID, Event_Request_ID));
CREATE TABLE SS_Job_Event (Job_Request_ID TEXT, Event_ID INTEGER, PRIMARY KEY (Job_Request_ID, Event_ID));
-- A machine's service history (EJob-History-FREE / EPDI-History-FREE), columns in the card's order.
CREATE TABLE SH_Event (ID INTEGER PRIMARY KEY, Equipment_ID TEXT, Type INTEGER, Status INTEGER, Reference TEXT, Subject TEXT, Creation_Date DATETIME, Completion_Date DATETIME, notes TEXT, Dirty BOOLEAN);
CREATE TABLE SH_Event_Task (ID INTEGER, Task_ID TEXT, Description TEXT, Status INTEGER, Dirty BOOLEAN, PRIMARY KEY (ID, Task_ID));
CREATE TABLE SH_Job (ID TEXT PRIMARY KEY, Equipment_ID TEXT, Status INTEGER, Reference TEXT, Customer TEXT, Contact TEXT, Location TEXT, Start DATETIME, "End" DATETIME, Dirty BOOLEAN);
CREATE TABLE SH_Job_Event (Job_ID TEXT, Event_ID INTEGER, Dirty BOOLEAN, PRIMARY KEY (Job_ID, Event_ID));

INSERT INTO SS_Equipment VALUES ('RV1001', 'RX 500', '2021-03-15 00:00:00', 'Ralva Farms Ltd', '1 Mill Lane, Ashby', 7);
INSERT INTO SS_Equipment VALUES ('RV1002', 'RX 700', '2022-06-01 00:00:00', 'Lio Contracting', '9 Quay Road, Barton', 8);
INSERT INTO SS_Equipment_Configuration VALUES ('RV1001', 'Engine', 'D6 180hp'), ('RV1001', 'Tyres', '650/65 R38'), ('RV1002', 'Engine', 'D6 220hp');
INSERT INTO SS_Location VALUES (1, 7, 'Home Farm', 'Mill Lane', '', '', 'Ashby', 'Leics', 'LE65 1AA', 'GB'), (2, 7, 'North Yard', 'Station Road', '', '', 'Ashby', 'Leics', 'LE65 2BB', 'GB'), (3, 8, 'The Quay', '', '', '', 'Barton', 'Lincs', 'DN18 5CC', 'GB');
INSERT INTO SS_Event VALUES (501, 'RV1001', 'C-501', '2026-11-02 09:00:00', 'Hydraulic leak at loader', 100, '<p>Oil under the loader valve.</p>'), (502, 'RV1001', 'N-502', '2026-10-20 00:00:00', 'Service notice: cab filter', 10000, '<p>Replace the cab filter.</p>'), (503, 'RV1002', 'C-503', '2026-11-10 00:00:00', 'Brake noise', 100, '');
INSERT INTO SS_Event_Task VALUES (501, 'T-HYD', 'Replace loader valve seal'), (501, 'T-TEST', 'Pressure test'), (502, 'T-CAB', 'Replace cab filter'), (503, 'T-BRK', 'Inspect brakes');
INSERT INTO SS_Event_Task_Stock VALUES (501, 'T-HYD', 'S-SEAL', 2), (502, 'T-CAB', 'S-FILT', 1);
INSERT INTO SH_Event VALUES (301, 'RV1001', 100, 0, 'C-301', 'Loader judder', '2026-09-01 00:00:00', NULL, '', 0), (302, 'RV1001', 100, 9000, 'C-302', 'Annual service', '2026-03-01 00:00:00', '2026-03-05 00:00:00', '', 0), (303, 'RV1002', 100, 9000, 'C-303', 'Wiper motor', '2026-04-01 00:00:00', '2026-04-02 00:00:00', '', 0);
INSERT INTO SH_Event_Task VALUES (302, 'T-SERV', 'Annual service', 9000, 0);
INSERT INTO SH_Job VALUES ('J-100', 'RV1001', 9000, 'PO-77', '7', 'Ann Smith', '1', '2026-03-05 08:00:00', '2026-03-05 12:00:00', 0);
INSERT INTO SH_Job_Event VALUES ('J-100', 302, 0);
-- ==== MachineReceipt (EPDI): machines, models, receipt types and their checklist templates; the receipts ====
CREATE TABLE IF NOT EXISTS System_Model (Model TEXT PRIMARY KEY, Description TEXT, Schematic TEXT);
CREATE TABLE IF NOT EXISTS Equipment (ID TEXT PRIMARY KEY, Model TEXT, Description TEXT, Customer TEXT);
CREATE TABLE IF NOT EXISTS Equipment_Image (ID TEXT PRIMARY KEY, Equipment_ID TEXT, Tag TEXT, Comments TEXT, Active BOOLEAN, Created DATETIME);
CREATE TABLE IF NOT EXISTS Receipt_Type (ID TEXT PRIMARY KEY, Name TEXT NOT NULL);
-- One row per checklist line a receipt of the type gets.
CREATE TABLE IF NOT EXISTS Receipt_Template (Type TEXT NOT NULL, Attribute_ID INTEGER NOT NULL, Section_ID INTEGER, Section_Name TEXT, Name TEXT, Public_Description TEXT, DataType INTEGER, Required BOOLEAN, ReadOnly BOOLEAN, ImageEnabled BOOLEAN, LookUpSet TEXT, KB_LINK INTEGER, SOP_Text TEXT, PRIMARY KEY (Type, Attribute_ID));
CREATE TABLE IF NOT EXISTS Event (ID INTEGER PRIMARY KEY AUTOINCREMENT, Equipment_ID TEXT, Subject TEXT, Status INTEGER, Type TEXT, Created DATETIME);
CREATE TABLE IF NOT EXISTS Event_Task (ID INTEGER PRIMARY KEY AUTOINCREMENT, Event_ID INTEGER, Name TEXT, Status INTEGER);
CREATE TABLE IF NOT EXISTS Event_Task_Document (ID TEXT PRIMARY KEY, Task_ID INTEGER, Event_ID INTEGER, Name TEXT, Status INTEGER);
CREATE TABLE IF NOT EXISTS Event_Task_Document_Attribute (Document_ID TEXT, ID INTEGER, Section_ID INTEGER, Section_Name TEXT, Name TEXT, Public_Description TEXT, DataType INTEGER, Value TEXT, Required BOOLEAN, ReadOnly BOOLEAN, ImageEnabled BOOLEAN, LookUpSet TEXT, KB_LINK INTEGER, SOP_Text TEXT, Event_ID INTEGER, PRIMARY KEY (Document_ID, ID));

INSERT INTO System_Model VALUES ('TX-200', 'Compact tractor', 'TX-200.png');
INSERT INTO System_Model VALUES ('EX-35', 'Mini excavator', 'EX-35.png');
INSERT INTO Equipment VALUES ('MR-1001', 'TX-200', 'Compact tractor TX-200', 'Harlow Farms');
INSERT INTO Equipment VALUES ('MR-1002', 'TX-200', 'Compact tractor TX-200', 'Stock');
INSERT INTO Equipment VALUES ('MR-2001', 'EX-35', 'Mini excavator EX-35', 'Dunmore Plant Hire');
INSERT INTO Receipt_Type VALUES ('NEW', 'New machine receipt');
INSERT INTO Receipt_Type VALUES ('RET', 'Returned machine receipt');
INSERT INTO Receipt_Template VALUES ('NEW', 1, 1, 'Delivery', 'Hours', 'Hour meter reading', 31, 1, 0, 0, NULL, NULL, NULL);
INSERT INTO Receipt_Template VALUES ('NEW', 2, 1, 'Delivery', 'Delivered', 'Delivery date', 20, 0, 0, 0, NULL, NULL, NULL);
INSERT INTO Receipt_Template VALUES ('NEW', 3, 1, 'Delivery', 'Driver', 'Delivery driver', 1, 0, 0, 0, NULL, NULL, NULL);
INSERT INTO Receipt_Template VALUES ('NEW', 4, 2, 'Condition', 'Paint', 'Paint and panels undamaged', 61, 1, 0, 1, NULL, NULL, '<b>Walk round the machine and check every panel.</b>');
INSERT INTO Receipt_Template VALUES ('NEW', 5, 2, 'Condition', 'Tyres', 'Tyres and tracks', 60, 0, 0, 1, NULL, NULL, NULL);
INSERT INTO Receipt_Template VALUES ('NEW', 6, 2, 'Condition', 'Manual', 'Operator manual present', 40, 0, 0, 0, NULL, NULL, NULL);
INSERT INTO Receipt_Template VALUES ('NEW', 7, 2, 'Condition', 'Notes', 'Damage notes', 10, 0, 0, 0, NULL, NULL, NULL);
INSERT INTO Receipt_Template VALUES ('NEW', 8, 3, 'Sign off', 'Serial', 'Serial number checked', 1, 0, 1, 0, NULL, NULL, NULL);
INSERT INTO Receipt_Template VALUES ('NEW', 9, 3, 'Sign off', 'Signature', 'Received by', 999, 0, 0, 0, NULL, NULL, NULL);
INSERT INTO Receipt_Template VALUES ('RET', 1, 1, 'Return', 'Hours', 'Hour meter reading', 31, 1, 0, 0, NULL, NULL, NULL);
INSERT INTO Receipt_Template VALUES ('RET', 2, 1, 'Return', 'Clean', 'Machine returned clean', 42, 0, 0, 0, NULL, NULL, NULL);
-- EventViewer / FRM_DocView: knowledge-base articles of each Content_Type (1 summary, 10 text document,
-- 20 Word document, 100 web media) and their attachments (files the client opens as they are named).
CREATE TABLE KNOWLEDGEBASE_Article (ID INTEGER PRIMARY KEY, Content_Type INTEGER, Cat_Description TEXT, Type_Description TEXT, Subject TEXT, Reference TEXT, Published TEXT, Notes TEXT);
CREATE TABLE KNOWLEDGEBASE_Article_Attachment (Article_ID INTEGER PRIMARY KEY, FileName TEXT);
INSERT INTO KNOWLEDGEBASE_Article VALUES (7, 1, 'Hydraulics', 'Procedure', 'Steering check', 'KB-7', '2025-03-04', '<p>Turn the wheel lock to lock</p>');
INSERT INTO KNOWLEDGEBASE_Article VALUES (1, 1, 'Tractors', 'Summary', 'Tyre pressures', 'KB-1', '2026-03-01', '<p>Front 1.6 bar, rear 1.2 bar.</p>');
INSERT INTO KNOWLEDGEBASE_Article VALUES (2, 10, 'Tractors', 'Text Document', 'Torque table', 'KB-2', '2026-03-02', NULL);
INSERT INTO KNOWLEDGEBASE_Article VALUES (3, 20, 'Tractors', 'Word Document', 'Delivery letter', 'KB-3', '2026-03-03', NULL);
INSERT INTO KNOWLEDGEBASE_Article VALUES (4, 100, 'Tractors', 'Web Media', 'Hitching video', 'KB-4', '2026-03-04', NULL);
INSERT INTO KNOWLEDGEBASE_Article_Attachment VALUES (2, '/tmp/ralvalio-kb/torque.pdf');
INSERT INTO KNOWLEDGEBASE_Article_Attachment VALUES (3, '/tmp/ralvalio-kb/delivery.rtf');
INSERT INTO KNOWLEDGEBASE_Article_Attachment VALUES (4, 'http://127.0.0.1/kb/hitching.mp4');
