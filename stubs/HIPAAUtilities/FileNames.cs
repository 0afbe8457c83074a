// Stand-in for the maker's file name helpers (HIPAAUtilities.FileNames), which are not available.
using System;
using System.IO;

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
            /// <summary>
            /// The "Outbox" setting, or when it is not set the Outbox folder beside the log in
            /// the user's local application data.
            /// </summary>
            public static string GetOutboxDir()
            {
                string dir = RegistryUtil.GetRegistryWrapper()?.RegistryValue("Outbox") ?? "";
                return dir != "" ? dir : Path.Combine(Path.GetDirectoryName(LogUtil.DefaultLogFilePath), "Outbox");
            }

            public static string GetOutboxDirForTP(string tradingPartnerId, string fileType, TradingPartnerUtility tp, string payloadId)
            {
                throw new NotImplementedException();
            }
        }
    }
}
