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

-- KNOWLEDGEBASE_Article context (EventGeneric / FRM_EJob_DocView side panel): articles and their attachments.
CREATE TABLE KNOWLEDGEBASE_Article (ID INTEGER PRIMARY KEY, Content_Type INTEGER, Cat_Description TEXT, Type_Description TEXT, Subject TEXT, Reference TEXT, Published DATETIME, Notes TEXT);
CREATE TABLE KNOWLEDGEBASE_Article_Attachment (ID INTEGER PRIMARY KEY, Article_ID INTEGER, FileName TEXT);
INSERT INTO KNOWLEDGEBASE_Article VALUES (7, 1, 'Hydraulics', 'Procedure', 'Steering check', 'KB-7', '2025-03-04', '<p>Turn the wheel lock to lock</p>');
