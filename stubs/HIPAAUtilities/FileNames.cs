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
            DateTime DateToUse { get; }
        }

        public class FileNameCreator
        {
            private readonly string fileType;

            public FileNameCreator(string fileType)
            {
                this.fileType = fileType;
            }

            /// <summary>
            /// A file name from the company file id, the trading partner and the date, for example
            /// "ACME_SUBMITTER1_20240315093000.277"; characters a file name can't hold become "_".
            /// </summary>
            public string CreateFileName(string companyFileId, TradingPartnerUtility tp, CompanySetup company, ICreateString creator, string fileType)
            {
                string name = "";
                if (!string.IsNullOrWhiteSpace(companyFileId)) name += companyFileId.Trim() + "_";
                if (!string.IsNullOrWhiteSpace(creator?.TradingPartnerID)) name += creator.TradingPartnerID.Trim() + "_";
                name += (creator?.DateToUse ?? DateTime.Now).ToString("yyyyMMddHHmmss") + "." + (string.IsNullOrEmpty(fileType) ? this.fileType : fileType);
                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                {
                    name = name.Replace(c, '_');
                }
                return name.Replace('\\', '_').Replace(' ', '_');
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

            /// <summary>
            /// The exchange outbox folder of one trading partner and file type:
            /// &lt;outbox&gt;\&lt;trading partner&gt;\&lt;file type&gt;, made when missing.
            /// </summary>
            public static string GetOutboxDirForTP(string tradingPartnerId, string fileType, TradingPartnerUtility tp, string payloadId)
            {
                string dir = GetOutboxDir();
                if (!string.IsNullOrWhiteSpace(tradingPartnerId)) dir += @"\" + tradingPartnerId.Trim();
                if (!string.IsNullOrEmpty(fileType)) dir += @"\" + fileType;
                System.IO.Directory.CreateDirectory(HIPAAUtilities.Data.CreateUtil.LocalPath(dir));
                return dir;
            }
        }
    }
}
