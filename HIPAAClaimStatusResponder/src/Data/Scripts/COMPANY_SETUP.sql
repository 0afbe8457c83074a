-- Companies that answer the requests: the information source of the 277. CompanyID in the settings picks the default one.
CREATE TABLE COMPANY_SETUP (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    SourceName VARCHAR(60),
    EntityType VARCHAR(60),
    SourceEntityID VARCHAR(10),
    SourceIDQual VARCHAR(10),
    SourceID VARCHAR(80),
    EDINO VARCHAR(15),
    Contact VARCHAR(60),
    Tel VARCHAR(80),
    Ext VARCHAR(10),
    Fax VARCHAR(80),
    FileID VARCHAR(20)
) DEFAULT CHARSET=latin1;
