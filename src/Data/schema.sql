-- Local database of one app (EJob.db or EPDI.db): only the tables and columns the code uses.
CREATE TABLE IF NOT EXISTS Event (
    ID INTEGER PRIMARY KEY,
    Subject TEXT,
    Status INTEGER DEFAULT 0,
    Equipment_ID TEXT,
    Type TEXT,
    Created DATETIME
);

-- MachineReceipt (EPDI): receipt types, machines, their photos and models, and the receipt's
-- task, document and checklist (read by EventViewer too).
CREATE TABLE IF NOT EXISTS Receipt_Type (
    ID TEXT PRIMARY KEY,
    Name TEXT
);
INSERT OR IGNORE INTO Receipt_Type (ID, Name) VALUES ('NEW', 'New machine receipt');
INSERT OR IGNORE INTO Receipt_Type (ID, Name) VALUES ('RET', 'Returned machine receipt');
CREATE TABLE IF NOT EXISTS Equipment (
    ID TEXT PRIMARY KEY,
    Model TEXT,
    Description TEXT,
    Customer TEXT
);
CREATE TABLE IF NOT EXISTS Equipment_Image (
    ID TEXT PRIMARY KEY,
    Equipment_ID TEXT,
    Tag TEXT,
    Comments TEXT,
    Active BOOLEAN,
    Created DATETIME
);
CREATE TABLE IF NOT EXISTS System_Model (
    Model TEXT PRIMARY KEY,
    Description TEXT,
    Schematic TEXT
);
CREATE TABLE IF NOT EXISTS Event_Task (
    ID INTEGER PRIMARY KEY,
    Event_ID INTEGER,
    Name TEXT,
    Status INTEGER DEFAULT 0
);
CREATE TABLE IF NOT EXISTS Event_Task_Document (
    ID TEXT PRIMARY KEY,
    Task_ID INTEGER,
    Event_ID INTEGER,
    Name TEXT,
    Status INTEGER DEFAULT 0
);
CREATE TABLE IF NOT EXISTS Event_Task_Document_Attribute (
    Document_ID TEXT,
    ID INTEGER,
    Section_ID INTEGER,
    Section_Name TEXT,
    Name TEXT,
    Public_Description TEXT,
    DataType INTEGER,
    Value TEXT,
    Required BOOLEAN,
    ReadOnly BOOLEAN,
    ImageEnabled BOOLEAN,
    LookUpSet TEXT,
    KB_LINK INTEGER,
    SOP_Text TEXT,
    Event_ID INTEGER,
    PRIMARY KEY (Document_ID, ID)
);
CREATE TABLE IF NOT EXISTS Event_Task_Document_Attribute_Image (
    Document_ID TEXT,
    Attribute_ID INTEGER,
    Image_ID TEXT,
    Comments TEXT,
    PRIMARY KEY (Document_ID, Attribute_ID, Image_ID)
);
