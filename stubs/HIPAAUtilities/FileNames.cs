// Stand-in for the maker's file name helpers (HIPAAUtilities.FileNames), which are not available.
using System;

namespace HIPAAUtilities
{
    public class FileNames
    {
        public interface ICreateString
        {
            string TradingPartnerID { get; }
        }

        public class FileNameCreator
        {
            private readonly string fileType;

            public FileNameCreator(string fileType)
            {
                this.fileType = fileType;
            }

            public string CreateFileName(string companyFileId, TradingPartnerUtility tp, CompanySetup company, ICreateString creator, string fileType)
            {
                throw new NotImplementedException();
            }
        }

        public static class DefaultOutbox
        {
            public static string GetOutboxDir()
            {
                throw new NotImplementedException();
            }

            public static string GetOutboxDirForTP(string tradingPartnerId, string fileType, TradingPartnerUtility tp, string payloadId)
            {
                throw new NotImplementedException();
            }
        }
    }
}
