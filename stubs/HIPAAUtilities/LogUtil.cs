// Stand-in for the maker's logging library (HIPAAUtilities.LogUtil), which is not available.
// Written from its callers: a log file, error collection and the messages of one process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using HIPAABase.Messages;

namespace HIPAAUtilities
{
    public class LogUtil
    {
        private static readonly object lockObj = new object();
        private static readonly List<string> processMessages = new List<string>();
        private readonly string logFilePath;

        /// <summary>The last log created; message boxes write here when no form is visible.</summary>
        internal static LogUtil Current { get; private set; }

        /// <summary>
        /// Settings are not used by this stand-in; a null path means the default log file:
        /// HIPAAClaimStatusResponder.log in the user's local application data folder.
        /// </summary>
        protected LogUtil(DatabaseSettings settings, string logFilePath)
        {
            this.logFilePath = string.IsNullOrEmpty(logFilePath) ? DefaultLogFilePath : logFilePath;
            Current = this;
        }

        public static string DefaultLogFilePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "HIPAAClaimStatusResponder", "HIPAAClaimStatusResponder.log");
            }
        }

        #region Static settings
        public static bool FormIsVisible { get; set; }
        public static bool WriteLog { get; set; } = true;
        public static bool DebugMode { get; set; }
        public static bool MultipleProcessing { get; set; }
        public static string WrittenAt { get; set; } = "";
        public static string PayloadId { get; set; } = "";
        public static bool ErrorsHappened { get; private set; }

        public static string MessageFromException(Exception ex)
        {
            if (ex == null) return "";
            string message = ex.Message;
            if (ex.InnerException != null) message += Environment.NewLine + MessageFromException(ex.InnerException);
            return message;
        }

        /// <summary>Starts collecting the messages of a new process.</summary>
        public static void NewLogItem()
        {
            lock (processMessages)
            {
                processMessages.Clear();
            }
        }
        #endregion

        protected bool FileIsOpen { get; set; }
        public bool WithoutMessage { get; set; }
        public bool FileProcessing { get; set; }
        protected StreamWriter LogFile { get; private set; }

        private bool ShowMessages
        {
            get { return FormIsVisible && !WithoutMessage && !FileProcessing; }
        }

        protected void OpenLogFile()
        {
            lock (lockObj)
            {
                if (LogFile != null) return;
                Directory.CreateDirectory(Path.GetDirectoryName(logFilePath));
                LogFile = new StreamWriter(logFilePath, true, new UTF8Encoding(false));
                FileIsOpen = true;
            }
        }

        public void CloseLogFile()
        {
            lock (lockObj)
            {
                if (LogFile == null) return;
                LogFile.Dispose();
                LogFile = null;
                FileIsOpen = false;
            }
        }

        private void WriteLine(string text, bool always)
        {
            if (!always && !WriteLog && FormIsVisible) return;
            lock (lockObj)
            {
                bool wasOpen = LogFile != null;
                OpenLogFile();
                string prefix = MultipleProcessing ? "[" + WrittenAt + " " + PayloadId + "] " : "";
                LogFile.WriteLine(prefix + text);
                LogFile.Flush();
                if (!wasOpen) CloseLogFile();
            }
        }

        private static void Collect(string message)
        {
            lock (processMessages)
            {
                processMessages.Add(message);
            }
        }

        protected void WriteErrorInLogFile(string message)
        {
            WriteLine("ERROR " + DateTime.Now + ": " + message, true);
        }

        protected void WriteProcessingInLogFile(string text)
        {
            WriteLine(text, false);
        }

        public void ErrorMessage(string message)
        {
            ErrorMessage(message, "Error");
        }

        public void ErrorMessage(string message, string caption)
        {
            ErrorsHappened = true;
            Collect(message);
            WriteErrorInLogFile(message);
            if (ShowMessages) HIPAAMessageBox.ShowError(message, caption);
        }

        public void ErrorMessage(Exception ex)
        {
            if (DebugMode) WriteErrorInLogFile(ex.ToString());
            ErrorMessage(MessageFromException(ex), ex.GetType().ToString());
        }

        public void LogEvent(string message)
        {
            Collect(message);
            WriteLine(message, false);
        }

        /// <summary>Asks the user when a form is visible; otherwise logs and answers OK.</summary>
        public DialogResult LogEvent(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (icon == MessageBoxIcon.Error) ErrorsHappened = true;
            LogEvent(message);
            if (ShowMessages) return MessageBox.Show(message, Application.ProductName, buttons, icon);
            return DialogResult.OK;
        }

        public void LogSummaryMessage(string message)
        {
            WriteLine(message, true);
        }

        /// <summary>Shows the messages collected since NewLogItem when a form is visible.</summary>
        public void ShowProcessResults(ref FrmProcessResults form)
        {
            string text;
            lock (processMessages)
            {
                text = string.Join(Environment.NewLine, processMessages);
            }
            if (!FormIsVisible || WithoutMessage || text.Trim().Length == 0) return;
            if (form == null || form.IsDisposed) form = new FrmProcessResults();
            form.SetResults(text);
            form.Show();
            form.BringToFront();
        }

        public void FinishLogging()
        {
            CloseLogFile();
        }
    }
}
