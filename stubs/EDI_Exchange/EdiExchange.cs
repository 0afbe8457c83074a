// Stand-in for the maker's EDI exchange (EDI_Exchange.Classes.EdiExchange and its helpers), another
// program that moves files between the user and the trading partners. It is not rebuilt here.
using System;
using EDI_Exchange.Integration;
using HIPAAUtilities;

namespace EDI_Exchange.Classes
{
    public static class EdiExchange
    {
        private const string UsedKey = "EdiExchangeIsUsed";

        /// <summary>Off by default; switched in FrmExchangeSetup.</summary>
        public static bool EdiExchangeIsUsed
        {
            get { return RegistryUtil.GetRegistryWrapper()?.BooleanValue(UsedKey) ?? false; }
        }

        public static string GetInboxDir() { throw new NotImplementedException(); }
        public static string GetProcessedFileDir() { throw new NotImplementedException(); }
        public static string GetProcessedFileDirForTP(string tradingPartnerId, string fileType, TradingPartnerUtility tp, string payloadId) { throw new NotImplementedException(); }

        /// <summary>
        /// Writes the response to the request file shortFileName into dir, named after the request
        /// with the response type as extension ("req.276" gives "req.277", then "req_1.277" when
        /// taken). Returns the full name; x is the short one.
        /// </summary>
        public static string WriteToFileResponse(string dir, string shortFileName, string fileType, string text, string interchangeId, CompanySetup company, TradingPartnerUtility tp, LogUtil log, out string x)
        {
            string fileName = HIPAAUtilities.Data.CreateUtil.CheckFileName(dir + @"\" + System.IO.Path.GetFileNameWithoutExtension(shortFileName) + "." + fileType, fileType);
            HIPAAUtilities.Data.CreateUtil.WriteToFile(fileName, text, log, "File is saved: ");
            x = fileName.Substring(fileName.LastIndexOf('\\') + 1);
            return fileName;
        }

        public static void StopProcess(EDICommandsWithExchange command)
        {
            command?.Stop(true);
        }

        /// <summary>There is no update server: nothing is missing.</summary>
        public static bool CheckMissingUpdates()
        {
            return false;
        }

        public static void AutoprocessInbox(DatabaseSettings settings, EDICommandsWithExchange command) { throw new NotImplementedException(); }
        public static void AutoprocessFile(EDICommandsWithExchange command, string path, string payloadId = "", bool flag = false) { throw new NotImplementedException(); }
    }

    public class ComplianceCheck : IDisposable
    {
        public bool ProcessOutgoingFile(string fileName, out bool errorHappened) { throw new NotImplementedException(); }

        public void Dispose()
        {
        }
    }

    public class SqlToArrayExchange
    {
        public TradingPartnerUtility ReadTradingPartnerSQLEx(string tradingPartnerId, string isaQualifier, string gs02) { throw new NotImplementedException(); }
        public void CloseConnection() { throw new NotImplementedException(); }
        public bool WriteResponseAndExitCodeInTransLog(string payloadId, string responseFile, int exitCode) { throw new NotImplementedException(); }
    }

    public static class FileProcessor
    {
        public static bool ScanFile(string fileName, out string result) { throw new NotImplementedException(); }
    }
}

namespace EDI_Exchange.Integration
{
    public class AutoprocessSettings
    {
        public bool NeedToExportToDb { get; set; }
        public bool NeedAutoresponse { get; set; }
    }

    public static class EdiAutoprocess
    {
        public static bool AutoProcessSettings(out AutoprocessSettings settings) { throw new NotImplementedException(); }
    }
}

namespace EDI_Exchange
{
    public class FrmExchangeSetup : System.Windows.Forms.Form
    {
        public FrmExchangeSetup(bool flag)
        {
        }

        public static string ProcessedFileDir { get { throw new NotImplementedException(); } }
        public static string OutboxDir { get { throw new NotImplementedException(); } }
    }
}

namespace HIPAAUtilities.Wrappers.Logging
{
    public class LogExchange
    {
        public static LogExchange Instance { get; private set; }

        public void FinishLogging()
        {
        }
    }
}
