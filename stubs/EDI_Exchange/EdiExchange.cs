// Stand-in for the maker's EDI exchange (EDI_Exchange.Classes.EdiExchange and its helpers), another
// program that moves files between the user and the trading partners. It is not rebuilt here: its
// settings are kept in the registry, its inbox, outbox and processed folders are folders on disk
// (one sub-folder per trading partner where a partner is named), its data (trading partners and
// TRANS_LOG) is in the program's database, and "sending" a file copies it into the trading
// partner's sent folder.
using System;
using System.IO;
using EDI_Exchange.Integration;
using HIPAAUtilities;
using HIPAAUtilities.Wrappers.Logging;

namespace EDI_Exchange.Classes
{
    public static class EdiExchange
    {
        internal const string UsedKey = "EdiExchangeIsUsed";
        internal const string InboxKey = "ExchangeInbox";
        /// <summary>The exchange's outbox is the program's outbox setting (FileNames.DefaultOutbox).</summary>
        internal const string OutboxKey = "Outbox";
        internal const string ProcessedKey = "ExchangeProcessed";

        /// <summary>Off by default; switched in FrmExchangeSetup.</summary>
        public static bool EdiExchangeIsUsed
        {
            get { return RegistryUtil.GetRegistryWrapper()?.BooleanValue(UsedKey) ?? false; }
        }

        internal static string Setting(string key)
        {
            return RegistryUtil.GetRegistryWrapper()?.RegistryValue(key) ?? "";
        }

        /// <summary>The inbox; received files wait in one sub-folder per transaction type (e.g. "276").</summary>
        public static string GetInboxDir()
        {
            return Setting(InboxKey);
        }

        public static string GetProcessedFileDir()
        {
            return Setting(ProcessedKey);
        }

        /// <summary>
        /// The processed folder of one trading partner and file type, like the outbox's:
        /// &lt;processed&gt;\&lt;trading partner&gt;\&lt;file type&gt;, made when missing; "" when no processed folder is set.
        /// </summary>
        public static string GetProcessedFileDirForTP(string tradingPartnerId, string fileType, TradingPartnerUtility tp, string payloadId)
        {
            string dir = GetProcessedFileDir();
            if (dir == "") return dir;
            if (!string.IsNullOrWhiteSpace(tradingPartnerId)) dir = Path.Combine(dir, tradingPartnerId.Trim());
            if (!string.IsNullOrEmpty(fileType)) dir = Path.Combine(dir, fileType);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Writes the response to the request file shortFileName into dir, named after the request
        /// with the response type as extension ("req.276" gives "req.277", then "req_1.277" when
        /// taken). Returns the full name; responseShortFileName is the short one.
        /// </summary>
        public static string WriteToFileResponse(string dir, string shortFileName, string fileType, string text, string interchangeId, CompanySetup company, TradingPartnerUtility tp, LogUtil log, out string responseShortFileName)
        {
            string fileName = HIPAAUtilities.Data.CreateUtil.CheckFileName(dir + @"\" + System.IO.Path.GetFileNameWithoutExtension(shortFileName) + "." + fileType, fileType);
            HIPAAUtilities.Data.CreateUtil.WriteToFile(fileName, text, log, "File is saved: ");
            responseShortFileName = fileName.Substring(fileName.LastIndexOf('\\') + 1);
            return fileName;
        }

        /// <summary>
        /// Sends a file to the trading partner: the file is copied into the partner's sent folder,
        /// which the exchange's TRADING_PARTNERS table gives.
        /// </summary>
        internal static bool SendToTradingPartner(string tradingPartnerId, string fileType, string fileName, string isaQualifier, string gs02)
        {
            LogUtil log = LogUtil.Current;
            try
            {
                TradingPartnerUtility tp;
                var db = new SqlToArrayExchange();
                try
                {
                    tp = db.ReadTradingPartnerSQLEx(tradingPartnerId, isaQualifier, gs02);
                }
                finally
                {
                    db.CloseConnection();
                }
                string reason = tp == null ? "trading partner '" + tradingPartnerId + "' is not set up in the EDI exchange"
                    : tp.SentDir == "" ? "no sent folder is set for trading partner '" + tradingPartnerId + "'"
                    : !File.Exists(fileName) ? "the file does not exist" : "";
                if (reason != "")
                {
                    log?.ErrorMessage("File '" + fileName + "' was not sent: " + reason + ".");
                    return false;
                }
                Directory.CreateDirectory(tp.SentDir);
                File.Copy(fileName, Path.Combine(tp.SentDir, Path.GetFileName(fileName)), true);
                LogExchange.Open().LogEvent(fileType + " file '" + fileName + "' sent to trading partner '" + tp.TradingPartnerID + "' (" + tp.SentDir + ").");
                return true;
            }
            catch (Exception ex)
            {
                log?.ErrorMessage(ex);
                return false;
            }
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

        /// <summary>Runs the command on the inbox's 276 folder with the autoprocess settings.</summary>
        public static void AutoprocessInbox(DatabaseSettings settings, EDICommandsWithExchange command)
        {
            LogExchange.Open().LogEvent("Autoprocess of the inbox '" + GetInboxDir() + "' started.");
            command.Autoprocess();
        }

        /// <summary>
        /// Runs the command on one file: with the autoprocess settings, or, when commandIsSet (a
        /// soap request, whose command already has its path, payload id and actions), as it is.
        /// </summary>
        public static void AutoprocessFile(EDICommandsWithExchange command, string path, string payloadId = "", bool commandIsSet = false)
        {
            LogExchange.Open().LogEvent("Autoprocess of the file '" + path + "'" + (payloadId == "" ? "" : " (PayloadID '" + payloadId + "')") + " started.");
            if (!commandIsSet)
            {
                command.AutoprocessOneFile(path);
            }
            else if (command.Initialize())
            {
                command.Execute();
            }
        }
    }
}

namespace EDI_Exchange.Integration
{
    public class AutoprocessSettings
    {
        public bool NeedToExportToDb { get; set; }
        public bool NeedAutoresponse { get; set; }
    }

    /// <summary>The autoprocess choices, saved in FrmExchangeSetup.</summary>
    public static class EdiAutoprocess
    {
        internal const string ExportKey = "AutoprocessExportToDb";
        internal const string ResponseKey = "AutoprocessCreateResponse";

        /// <summary>False when no choices are saved.</summary>
        public static bool AutoProcessSettings(out AutoprocessSettings settings)
        {
            settings = new AutoprocessSettings();
            RegistryUtil reg = RegistryUtil.GetRegistryWrapper();
            if (reg == null || (!reg.Exists(ExportKey) && !reg.Exists(ResponseKey))) return false;
            settings.NeedToExportToDb = reg.BooleanValue(ExportKey);
            settings.NeedAutoresponse = reg.BooleanValue(ResponseKey);
            return true;
        }
    }
}

namespace HIPAAUtilities.Wrappers.Logging
{
    /// <summary>
    /// The exchange's own log of what it did (files taken from the inbox, sent, acknowledged):
    /// EDIExchange.log beside the program's log. Instance is null until the exchange logs.
    /// </summary>
    public class LogExchange
    {
        private readonly string path = Path.Combine(Path.GetDirectoryName(LogUtil.DefaultLogFilePath), "EDIExchange.log");
        private StreamWriter writer;

        public static LogExchange Instance { get; private set; }

        internal static LogExchange Open()
        {
            return Instance ?? (Instance = new LogExchange());
        }

        internal void LogEvent(string message)
        {
            lock (this)
            {
                if (writer == null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    writer = new StreamWriter(path, true, new System.Text.UTF8Encoding(false));
                }
                writer.WriteLine(DateTime.Now + " " + message);
                writer.Flush();
            }
        }

        public void FinishLogging()
        {
            lock (this)
            {
                writer?.Dispose();
                writer = null;
            }
        }
    }
}
