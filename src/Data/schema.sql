-- Local database of one app (EJob.db or EPDI.db): only the tables and columns the code uses.
CREATE TABLE IF NOT EXISTS Event (
    ID INTEGER PRIMARY KEY,
    Subject TEXT,
    Status INTEGER DEFAULT 0
);

-- FRM_SelfServiceJob (DS_Job) and FRM_MachineCard (DS_History) tables.
CREATE TABLE IF NOT EXISTS SYSTEM_Job_Status (
    "Status" INTEGER,
    "Description" TEXT,
    PRIMARY KEY (Status)
);
CREATE TABLE IF NOT EXISTS EventType (
    "ID" INTEGER,
    "Description" TEXT,
    PRIMARY KEY (ID)
);
CREATE TABLE IF NOT EXISTS Stock (
    "ID" TEXT,
    "Description" TEXT,
    PRIMARY KEY (ID)
);
CREATE TABLE IF NOT EXISTS Task (
    "ID" TEXT,
    "Description" TEXT,
    PRIMARY KEY (ID)
);
CREATE TABLE IF NOT EXISTS SS_Job (
    "Request_ID" TEXT,
    "Job_ID" INTEGER,
    "Status" INTEGER,
    "Equipment_ID" TEXT,
    "Customer" TEXT,
    "Location" TEXT,
    "Contact" TEXT,
    "Email" TEXT,
    "Reference" TEXT,
    "Start" DATETIME,
    "End" DATETIME,
    "LastChange" DATETIME,
    "Dirty" BOOLEAN,
    PRIMARY KEY (Request_ID)
);
CREATE TABLE IF NOT EXISTS FollowUp (
    "Request_ID" TEXT,
    "Job_ID" INTEGER,
    "Status" INTEGER,
    "Equipment_ID" TEXT,
    "Event_Type" INTEGER,
    "Subject" TEXT,
    "Active_Date" DATETIME,
    "LastChange" DATETIME,
    "Dirty" BOOLEAN,
    PRIMARY KEY (Request_ID)
);
CREATE TABLE IF NOT EXISTS FollowUp_Task (
    "Request_ID" TEXT,
    "Task_ID" TEXT,
    "Status" INTEGER,
    "LastChange" DATETIME,
    "Dirty" BOOLEAN,
    PRIMARY KEY (Request_ID, Task_ID)
);
CREATE TABLE IF NOT EXISTS FollowUp_Task_Stock (
    "Request_ID" TEXT,
    "Task_ID" TEXT,
    "Stock_ID" TEXT,
    "Quantity" DECIMAL,
    "Quantity_Used" DECIMAL,
    PRIMARY KEY (Request_ID, Task_ID, Stock_ID)
);
CREATE TABLE IF NOT EXISTS SS_Job_Event_Request (
    "Job_Request_ID" TEXT,
    "Event_Request_ID" TEXT,
    PRIMARY KEY (Job_Request_ID, Event_Request_ID)
);
CREATE TABLE IF NOT EXISTS SS_Job_Event (
    "Job_Request_ID" TEXT,
    "Event_ID" INTEGER,
    PRIMARY KEY (Job_Request_ID, Event_ID)
);
CREATE TABLE IF NOT EXISTS Event_Status (
    "Status" INTEGER,
    "Description" TEXT,
    PRIMARY KEY (Status)
);
CREATE TABLE IF NOT EXISTS Job_Status (
    "Status" INTEGER,
    "Description" TEXT,
    PRIMARY KEY (Status)
);
CREATE TABLE IF NOT EXISTS History_Event (
    "ID" INTEGER,
    "Equipment_ID" TEXT,
    "Type" INTEGER,
    "Status" INTEGER,
    "Reference" TEXT,
    "Subject" TEXT,
    "Creation_Date" DATETIME,
    "Completion_Date" DATETIME,
    "notes" TEXT,
    "Dirty" BOOLEAN,
    PRIMARY KEY (ID)
);
CREATE TABLE IF NOT EXISTS History_Event_Task (
    "ID" INTEGER,
    "Task_ID" TEXT,
    "Description" TEXT,
    "Status" INTEGER,
    "Dirty" BOOLEAN,
    PRIMARY KEY (ID, Task_ID)
);
CREATE TABLE IF NOT EXISTS History_Event_Task_Stock (
    "ID" INTEGER,
    "Task_ID" TEXT,
    "Stock_ID" TEXT,
    "Quantity" DECIMAL,
    "Dirty" BOOLEAN,
    PRIMARY KEY (ID, Task_ID, Stock_ID)
);
CREATE TABLE IF NOT EXISTS History_Event_Task_Document (
    "ID" INTEGER,
    "Task_ID" TEXT,
    "Document_ID" TEXT,
    "Dirty" BOOLEAN,
    PRIMARY KEY (ID, Task_ID, Document_ID)
);
CREATE TABLE IF NOT EXISTS History_Job (
    "ID" TEXT,
    "Equipment_ID" TEXT,
    "Status" INTEGER,
    "Reference" TEXT,
    "Customer" TEXT,
    "Contact" TEXT,
    "Location" TEXT,
    "Start" DATETIME,
    "End" DATETIME,
    "Dirty" BOOLEAN,
    PRIMARY KEY (ID)
);
CREATE TABLE IF NOT EXISTS History_Job_Event (
    "Job_ID" TEXT,
    "Event_ID" INTEGER,
    "Dirty" BOOLEAN,
    PRIMARY KEY (Job_ID, Event_ID)
);
CREATE TABLE IF NOT EXISTS History_Job_Document (
    "Job_ID" TEXT,
    "Document_ID" TEXT,
    "Dirty" BOOLEAN,
    PRIMARY KEY (Job_ID, Document_ID)
);
CREATE TABLE IF NOT EXISTS History_Document (
    "ID" TEXT,
    "Description" TEXT,
    "Dirty" BOOLEAN,
    PRIMARY KEY (ID)
);
CREATE TABLE IF NOT EXISTS History_Document_Attribute (
    "Document_ID" TEXT,
    "Attribute_ID" TEXT,
    "Value" TEXT,
    "Dirty" BOOLEAN,
    PRIMARY KEY (Document_ID, Attribute_ID)
);
CREATE TABLE IF NOT EXISTS History_Document_Attribute_Images (
    "Document_ID" TEXT,
    "Attribute_ID" TEXT,
    "Image_ID" TEXT,
    "FileName" TEXT,
    "Dirty" BOOLEAN,
    PRIMARY KEY (Document_ID, Attribute_ID, Image_ID)
);
