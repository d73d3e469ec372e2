CREATE TABLE Visits (Id INTEGER PRIMARY KEY, Customer TEXT NOT NULL, VisitDate TEXT, Kind TEXT, CreatedBy TEXT);
CREATE TABLE Contacts (Id INTEGER PRIMARY KEY, Name TEXT NOT NULL, Phone TEXT, Email TEXT, CreatedBy TEXT);
INSERT INTO Contacts (Name, Phone, CreatedBy) VALUES ('Service desk', '+46 8 123 456', 'anna');
CREATE TABLE DocFolders (Id INTEGER PRIMARY KEY, ProfileValue TEXT NOT NULL);
INSERT INTO DocFolders (ProfileValue) VALUES ('{"UniqueIdentifier":"d1000000-0000-4000-8000-000000000001","ParentUniqueIdentifier":"12345678-1234-1234-1234-123456789012","Title":"Manuals","DefaultObjectType":"Equipment","DefaultObjectKey":"PUMP-1"}');
INSERT INTO DocFolders (ProfileValue) VALUES ('{"UniqueIdentifier":"d1000000-0000-4000-8000-000000000002","ParentUniqueIdentifier":"d1000000-0000-4000-8000-000000000001","Title":"Drawings","DefaultObjectType":"Equipment","DefaultObjectKey":"PUMP-1"}');
CREATE TABLE DocFiles (Id INTEGER PRIMARY KEY, LuName TEXT, KeyRef TEXT, FolderId TEXT, DocClass TEXT, DocNo TEXT, DocSheet TEXT, DocRev TEXT, FileName TEXT, Title TEXT);
INSERT INTO DocFiles (LuName, KeyRef, FolderId, DocClass, DocNo, DocSheet, DocRev, FileName, Title) VALUES ('Equipment', 'PUMP-1', 'd1000000-0000-4000-8000-000000000001', 'MANUAL', '1', '1', 'A1', 'pump-manual.txt', 'Pump manual');
INSERT INTO DocFiles (LuName, KeyRef, FolderId, DocClass, DocNo, DocSheet, DocRev, FileName, Title) VALUES ('Equipment', 'PUMP-1', 'd1000000-0000-4000-8000-000000000002', 'DRAWING', '1', '1', 'A1', 'pump-drawing.txt', 'Pump drawing');
