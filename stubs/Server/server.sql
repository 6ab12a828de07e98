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

-- EventViewer / FRM_DocView: knowledge-base articles of each Content_Type (1 summary, 10 text document,
-- 20 Word document, 100 web media) and their attachments (files the client opens as they are named).
CREATE TABLE KNOWLEDGEBASE_Article (ID INTEGER PRIMARY KEY, Content_Type INTEGER, Cat_Description TEXT, Type_Description TEXT, Subject TEXT, Reference TEXT, Published TEXT, Notes TEXT);
CREATE TABLE KNOWLEDGEBASE_Article_Attachment (Article_ID INTEGER, FileName TEXT);
INSERT INTO KNOWLEDGEBASE_Article VALUES (1, 1, 'Tractors', 'Summary', 'Tyre pressures', 'KB-1', '2026-03-01', '<p>Front 1.6 bar, rear 1.2 bar.</p>');
INSERT INTO KNOWLEDGEBASE_Article VALUES (2, 10, 'Tractors', 'Text Document', 'Torque table', 'KB-2', '2026-03-02', NULL);
INSERT INTO KNOWLEDGEBASE_Article VALUES (3, 20, 'Tractors', 'Word Document', 'Delivery letter', 'KB-3', '2026-03-03', NULL);
INSERT INTO KNOWLEDGEBASE_Article VALUES (4, 100, 'Tractors', 'Web Media', 'Hitching video', 'KB-4', '2026-03-04', NULL);
INSERT INTO KNOWLEDGEBASE_Article_Attachment VALUES (2, '/tmp/ralvalio-kb/torque.pdf');
INSERT INTO KNOWLEDGEBASE_Article_Attachment VALUES (3, '/tmp/ralvalio-kb/delivery.rtf');
INSERT INTO KNOWLEDGEBASE_Article_Attachment VALUES (4, 'http://127.0.0.1/kb/hitching.mp4');
