// Stand-in for the maker's command base (EDI_Exchange.Integration.EDICommandsWithExchange), which
// is not available. It runs a file or every file of a folder through ParseFile, keeps the chosen
// actions, and handles the processed file as the Options say.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DynamicArrayNamespace;
using EDI_Exchange.Classes;
using HIPAAUtilities;

namespace EDI_Exchange.Integration
{
    public class EDICommandsWithExchange
    {
        protected LogUtil _log;
        protected RegistryUtil Reg;
        protected bool _stopFlag;
        protected int _numOfFile;
        protected ComplianceCheck _chk;
        private List<string> _files = new List<string>();

        public string Path { get; set; } = "";
        public string FileName { get; protected set; } = "";
        public string ShortFileName
        {
            get { return string.IsNullOrEmpty(FileName) ? "" : System.IO.Path.GetFileName(FileName); }
        }

        public bool NeedToExportToDb { get; set; }
        public bool NeedToCreateResponse { get; set; }
        public bool NeedToShowOnScreen { get; set; }
        public bool NeedToPrintForm { get; set; }
        public bool NeedToCreateImage { get; set; }
        public bool NeedToCheckOnCompliance { get; set; }
        public bool UseDirectory { get; private set; }
        /// <summary>The most records one file may give; 0 means no limit.</summary>
        public int MaxClaimsQuantity { get; set; }

        public virtual void Autoprocess()
        {
        }

        public virtual void AutoprocessOneFile(string path)
        {
        }

        /// <summary>Checks the path: a file is run alone, a folder runs each of its files in turn.</summary>
        public virtual bool Initialize()
        {
            _stopFlag = false;
            _numOfFile = 0;
            string path = (Path ?? "").Trim();
            if (Directory.Exists(path))
            {
                UseDirectory = true;
                _files = Directory.GetFiles(path).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList();
                FileName = "";
            }
            else if (File.Exists(path))
            {
                UseDirectory = false;
                FileName = System.IO.Path.GetFullPath(path);
            }
            else
            {
                _log.ErrorMessage("File or directory '" + path + "' does not exist!");
                return false;
            }
            _chk = new ComplianceCheck();
            return true;
        }

        public virtual void Execute()
        {
        }

        public virtual void Stop(bool auto = false)
        {
            _stopFlag = true;
        }

        protected virtual void ParseFile()
        {
        }

        protected void ProcessEdiDirectory()
        {
            _numOfFile = 0;
            if (_files.Count == 0) _log.LogEvent("No files found in the directory '" + Path + "'.");
            ProcessFilesInEdiDirectory();
        }

        protected void ProcessFilesInEdiDirectory()
        {
            if (_stopFlag || _numOfFile >= _files.Count) return;
            FileName = _files[_numOfFile];
            _numOfFile++;
            ParseFile();
        }

        // The program calls these at the start of a file of a folder, for each record and at the end of
        // a file; no one here listens for them, so they do nothing.
        protected void InvokeStartParseFile(EventArgs e)
        {
        }

        protected void InvokeRecordParsingIsReady(EventArgs e)
        {
        }

        protected void InvokeFileIsReady(EventArgs e)
        {
        }

        /// <summary>
        /// Writes the ids of the records a file gave into the log: the first, or the range from the
        /// first to the last.
        /// </summary>
        protected void ProcessingInLog(DynamicArray recordIds, string tradingPartnerId, int recordCount, string transactionType, string payloadId)
        {
            _log.LogEvent("\t" + transactionType + " file '" + ShortFileName + "' from trading partner '" + tradingPartnerId + "'"
                + (string.IsNullOrEmpty(payloadId) ? "" : " (PayloadID '" + payloadId + "')") + ": " + recordCount + " record(s)"
                + (recordIds == null || recordIds.StringValue == "" ? "" : ", IDs " + recordIds.StringValue.Replace(DynamicArray.ValueMark.ToString(), " - ")));
        }

        /// <summary>Leaves, moves or deletes the processed file as the Options say.</summary>
        protected void DeleteOrRemoveFile(string tradingPartnerId, string transactionType, string payloadId)
        {
            if (string.IsNullOrEmpty(FileName) || !File.Exists(FileName)) return;
            switch (EdiCommands.GetProcessedFilesAction(Reg))
            {
                case EdiCommands.ProcessedFilesAction.Delete:
                    File.Delete(FileName);
                    _log.LogEvent("\tFile '" + ShortFileName + "' was deleted.");
                    break;
                case EdiCommands.ProcessedFilesAction.Move:
                    string dir = EdiExchange.EdiExchangeIsUsed ? EdiExchange.GetProcessedFileDirForTP(tradingPartnerId, transactionType, null, payloadId) : Reg.RegistryValue("ProcessedFilesDir");
                    if (string.IsNullOrEmpty(dir))
                    {
                        _log.ErrorMessage("The folder for processed files is not set. File '" + ShortFileName + "' was not moved.");
                        return;
                    }
                    Directory.CreateDirectory(dir);
                    string target = System.IO.Path.Combine(dir, ShortFileName);
                    if (File.Exists(target)) target = System.IO.Path.Combine(dir, System.IO.Path.GetFileNameWithoutExtension(ShortFileName) + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + System.IO.Path.GetExtension(ShortFileName));
                    File.Move(FileName, target);
                    _log.LogEvent("\tFile '" + ShortFileName + "' was moved to '" + dir + "'.");
                    break;
            }
        }
    }
}
