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

    public class TradingPartnerUtility
    {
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
