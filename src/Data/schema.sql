-- Local database of one app (EJob.db or EPDI.db): only the tables and columns the code uses.
CREATE TABLE IF NOT EXISTS Event (
    ID INTEGER PRIMARY KEY,
    Subject TEXT,
    Status INTEGER DEFAULT 0,
    Equipment_ID TEXT,
    Notes TEXT
);

-- EJob: jobs (EventGeneric, FRM_EJob_DocView and their dialogs)
CREATE TABLE IF NOT EXISTS Task (ID INTEGER PRIMARY KEY, Description TEXT, Type INTEGER);
CREATE TABLE IF NOT EXISTS Event_Task (ID INTEGER PRIMARY KEY, Event_ID INTEGER, Task_ID INTEGER, Description TEXT, Status INTEGER DEFAULT 1);
CREATE TABLE IF NOT EXISTS Document (ID TEXT PRIMARY KEY, Task_ID INTEGER, Name TEXT, Status INTEGER DEFAULT 1);
CREATE TABLE IF NOT EXISTS Document_Attribute (Document_ID TEXT, ID INTEGER, Section_Name TEXT, Section_Index INTEGER, "Index" INTEGER, Name TEXT, Public_Description TEXT, DataType INTEGER, Value TEXT, Required BOOLEAN DEFAULT 0, ReadOnly BOOLEAN DEFAULT 0, ImageEnabled BOOLEAN DEFAULT 0, LookUpSet TEXT, KB_Link TEXT, SOP_Text TEXT, PRIMARY KEY (Document_ID, ID));
CREATE TABLE IF NOT EXISTS Document_Attribute_Image (Document_ID TEXT, Attribute_ID INTEGER, Image_ID TEXT, Comments TEXT, PRIMARY KEY (Document_ID, Attribute_ID, Image_ID));
CREATE TABLE IF NOT EXISTS Event_Task_Stock (ID INTEGER PRIMARY KEY, Task_ID INTEGER, Stock_ID TEXT, Quantity DECIMAL, Quantity_Used DECIMAL);
CREATE TABLE IF NOT EXISTS Stock (ID TEXT PRIMARY KEY, Description TEXT, Quantity DECIMAL);
CREATE TABLE IF NOT EXISTS Equipment_Image (ID TEXT PRIMARY KEY, Equipment_ID TEXT, Tag TEXT, Comments TEXT, Dirty BOOLEAN DEFAULT 0, LastChange DATETIME);
CREATE TABLE IF NOT EXISTS SYSTEM_LookupSet (LookupSet TEXT, Value TEXT, Description TEXT);
CREATE TABLE IF NOT EXISTS Hist_Job (ID TEXT PRIMARY KEY, Equipment_ID TEXT, Subject TEXT, Date DATETIME, Status INTEGER, Notes TEXT);
CREATE TABLE IF NOT EXISTS Hist_Issue (ID INTEGER PRIMARY KEY, Equipment_ID TEXT, Description TEXT, Date DATETIME, Notes TEXT);
