-- The EDI exchange's transaction log: one record per transaction it received (PayloadID of a soap request), with the
-- response the program wrote, its group control number and exit code, and the result of the 999 that answered it.
CREATE TABLE TRANS_LOG (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PayloadID VARCHAR(100),
    TransactionID VARCHAR(50),
    TransactionType VARCHAR(10),
    TradingPartnerID VARCHAR(30),
    FileName VARCHAR(255),
    LogDate DATETIME,
    ResponseFile VARCHAR(255),
    ResponseControlNumber VARCHAR(20),
    ExitCode INT,
    AckStatus VARCHAR(30),
    AckFile VARCHAR(255)
) DEFAULT CHARSET=latin1;
