-- Local database of one app (EJob.db or EPDI.db): only the tables and columns the code uses.
CREATE TABLE IF NOT EXISTS Event (
    ID INTEGER PRIMARY KEY,
    Subject TEXT,
    Status INTEGER DEFAULT 0
);
