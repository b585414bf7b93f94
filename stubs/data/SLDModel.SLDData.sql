-- Fictional stand-in SAP Business One database: SLDModel.SLDData, the System Landscape
-- Directory's store, of which LicenseControlLib reads only the licence server.
-- The server name and URL are made up.
CREATE TABLE LicenseServers (
    ID        int NOT NULL PRIMARY KEY,
    NAME      nvarchar(255) NULL,
    PORT      int NULL,
    ACCESSURL nvarchar(255) NULL
);
INSERT INTO LicenseServers (ID, NAME, PORT, ACCESSURL)
VALUES (1, 'sld-exemplo', 40000, 'https://sld-exemplo:40000/ControlCenter');
