// Stand-in for the maker's company and trading partner records (HIPAAUtilities.CompanySetup,
// TradingPartnerUtility, EDIVersion), which are not available.
using System;

namespace HIPAAUtilities
{
    public enum EDIVersion
    {
        N004010,
        N005010
    }

    /// <summary>
    /// A trading partner as the EDI exchange keeps it (table TRADING_PARTNERS): what the ISA of a
    /// file to the partner, its file names and its folders need.
    /// </summary>
    public class TradingPartnerUtility
    {
        /// <summary>The partner's interchange id (ISA06 of its files, ISA08 of files to it).</summary>
        public string TradingPartnerID { get; set; } = "";
        /// <summary>The qualifier of that id (ISA05 of its files, ISA07 of files to it).</summary>
        public string ISAQualifier { get; set; } = "";
        /// <summary>The partner's application code (GS02 of its files, GS03 of files to it).</summary>
        public string GSID { get; set; } = "";
        public string Name { get; set; } = "";
        /// <summary>ISA15 of files to the partner: "T" for test, "P" for production.</summary>
        public string UsageIndicator { get; set; } = "P";
        /// <summary>The folder where the exchange delivers ("sends") files to the partner.</summary>
        public string SentDir { get; set; } = "";
    }

    public class CompanySetup : IDisposable
    {
        private readonly IRegistryCollection reg;
        private readonly LogUtil log;

        public CompanySetup(IRegistryCollection reg, LogUtil log)
        {
            this.reg = reg;
            this.log = log;
        }

        public string EDINO { get; private set; } = "";
        public string SourceEntityID { get; private set; } = "";
        public string SourceName { get; private set; } = "";
        public string SourceIDQual { get; private set; } = "";
        public string SourceID { get; private set; } = "";
        public string Contact { get; private set; } = "";
        public string Tel { get; private set; } = "";
        public string Ext { get; private set; } = "";
        public string Fax { get; private set; } = "";
        public string EntityType { get; private set; } = "";
        public string FileID { get; private set; } = "";
        public bool OpenConnectionFailed { get; private set; }

        public bool ReadCompany(object connection, bool flag)
        {
            throw new NotImplementedException();
        }

        public static void SetID(RegistryUtil reg, LogUtil log, string id)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
        }
    }
}
