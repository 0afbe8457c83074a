-- The EDI exchange's trading partners: the ids that name a partner in its files and the folder its files are sent to.
CREATE TABLE TRADING_PARTNERS (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    TradingPartnerID VARCHAR(15) NOT NULL,
    ISAQualifier VARCHAR(2) NOT NULL,
    GSID VARCHAR(15),
    Name VARCHAR(60),
    UsageIndicator CHAR(1),
    SentDir VARCHAR(255)
) DEFAULT CHARSET=latin1;
