CREATE TABLE Visits (Id INTEGER PRIMARY KEY, Customer TEXT NOT NULL, VisitDate TEXT, Kind TEXT, CreatedBy TEXT);
CREATE TABLE Contacts (Id INTEGER PRIMARY KEY, Name TEXT NOT NULL, Phone TEXT, CreatedBy TEXT);
INSERT INTO Contacts (Name, Phone, CreatedBy) VALUES ('Service desk', '+46 8 123 456', 'anna');
