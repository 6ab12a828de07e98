-- Local database of one app (EJob.db or EPDI.db): only the tables and columns the code uses.
CREATE TABLE IF NOT EXISTS Event (
    ID INTEGER PRIMARY KEY,
    Subject TEXT,
    Status INTEGER DEFAULT 0,
    Equipment_ID TEXT,
    Event_Type INTEGER
);
CREATE TABLE IF NOT EXISTS Event_Task (
    ID INTEGER PRIMARY KEY,
    Event_ID INTEGER,
    Task_ID INTEGER,
    Description TEXT,
    Status INTEGER DEFAULT 1
);
CREATE TABLE IF NOT EXISTS Event_Task_Document (
    ID TEXT PRIMARY KEY,
    Event_ID INTEGER,
    Task_ID INTEGER,
    Description TEXT,
    Status INTEGER DEFAULT 1,
    LastChange DATETIME
);
CREATE TABLE IF NOT EXISTS Event_Task_Document_Section (
    Document_ID TEXT,
    Section_Name TEXT,
    Section_Index INTEGER,
    PRIMARY KEY (Document_ID, Section_Name)
);
CREATE TABLE IF NOT EXISTS Event_Task_Document_Attribute (
    Document_ID TEXT,
    ID INTEGER,
    Name TEXT,
    Public_Description TEXT,
    Section_Name TEXT,
    Section_Index INTEGER,
    DataType INTEGER,
    Value TEXT,
    Required BOOLEAN DEFAULT 0,
    ReadOnly BOOLEAN DEFAULT 0,
    ImageEnabled BOOLEAN DEFAULT 0,
    LookUpSet TEXT,
    KB_LINK TEXT,
    SOP_Text TEXT,
    PRIMARY KEY (Document_ID, ID)
);
CREATE TABLE IF NOT EXISTS Event_Task_Document_Attribute_Image (
    Document_ID TEXT,
    Attribute_ID INTEGER,
    Image_ID TEXT,
    Comments TEXT,
    PRIMARY KEY (Document_ID, Attribute_ID, Image_ID)
);
CREATE TABLE IF NOT EXISTS Event_Task_Stock (
    ID INTEGER PRIMARY KEY,
    Event_ID INTEGER,
    Task_ID INTEGER,
    Stock_ID TEXT,
    Quantity DECIMAL DEFAULT 0,
    Quantity_Used DECIMAL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS Event_KB (
    Event_ID INTEGER,
    Article_ID INTEGER,
    Subject TEXT
);
CREATE TABLE IF NOT EXISTS Equipment (
    ID TEXT PRIMARY KEY,
    Model TEXT,
    Description TEXT
);
CREATE TABLE IF NOT EXISTS Equipment_Image (
    ID TEXT PRIMARY KEY,
    Equipment_ID TEXT,
    Tag TEXT,
    Comments TEXT,
    Sync BOOLEAN DEFAULT 0,
    Created DATETIME
);
CREATE TABLE IF NOT EXISTS Equipment_Config (
    Equipment_ID TEXT,
    Name TEXT,
    Value TEXT
);
CREATE TABLE IF NOT EXISTS Equipment_Job (
    ID INTEGER PRIMARY KEY,
    Equipment_ID TEXT,
    Reference TEXT,
    Customer TEXT,
    Status INTEGER,
    Start DATETIME,
    End DATETIME
);
CREATE TABLE IF NOT EXISTS System_Model (
    Model TEXT PRIMARY KEY,
    Schematic TEXT
);
CREATE TABLE IF NOT EXISTS SYSTEM_LookupSet (
    LookupSet TEXT,
    Value TEXT,
    Description TEXT,
    PRIMARY KEY (LookupSet, Value)
);
CREATE TABLE IF NOT EXISTS SYSTEM_Task (
    ID INTEGER PRIMARY KEY,
    Description TEXT
);
CREATE TABLE IF NOT EXISTS SYSTEM_Stock (
    ID TEXT PRIMARY KEY,
    Description TEXT
);
CREATE TABLE IF NOT EXISTS SYSTEM_Status (
    ID INTEGER PRIMARY KEY,
    Description TEXT
);
CREATE TABLE IF NOT EXISTS SYSTEM_EventType (
    ID INTEGER PRIMARY KEY,
    Description TEXT
);
