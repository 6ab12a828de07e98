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
