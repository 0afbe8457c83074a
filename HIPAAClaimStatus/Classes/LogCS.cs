/*
 * Provides one process-wide log object on top of LogUtil. Its WriteLog switch comes from the
 * registry value Log276, or from Log when Log276 is absent. ProcessingInLogFile reads that switch
 * again on every call, opens the log file, appends a summary of a processed file and closes the
 * file again.
 */
using System;
using System.IO;

using HIPAAUtilities;
using HIPAABase.Messages;

namespace HIPAAClaimStatus.Classes
{
    public class LogCS : LogUtil
    {
        private static LogCS _instance;
        /// <summary>
        /// If setup throws, logging is switched off. The error then goes to a message box when a
        /// form is visible and to the log file otherwise.
        /// </summary>
        private LogCS() : base((DatabaseSettings)null, (String)null)
        {
            try
            {
                FileIsOpen = false;
                SetWriteLog();
                WithoutMessage = false;
            }
            catch (Exception ex)
            {
                WriteLog = false;
                if (LogCS.FormIsVisible)
                    HIPAAMessageBox.ShowError(MessageFromException(ex), "");
                else
                    base.WriteErrorInLogFile(MessageFromException(ex));
            }
        }

    private static readonly object lockObj = new Object();
    /// <summary>
    /// Double-checked locking: the outer test skips the lock once the instance exists, and the
    /// inner test stops two threads that both saw null from each building one.
    /// </summary>
    public static LogCS Instance
    {
      get
      {
        if (_instance == null)
        {
          lock (lockObj)
          {
            if (_instance == null)
            {
              _instance = new LogCS();
              _instance.SetWriteLog();
            }
          }
        }
        return _instance;
      }
    }

    /// <summary>
    /// With no registry wrapper, WriteLog keeps its current value. If reading or converting the
    /// value throws, logging is turned on.
    /// </summary>
    private void SetWriteLog()
    {
      try
      {
        RegistryCS oReg = RegistryCS.GetRegistryWrapper();
        if (oReg == null)
          return;

        WriteLog = Convert.ToBoolean(oReg.Exists("Log276") ? oReg["Log276"] : oReg["Log"]);
      }
      catch
      {
        WriteLog = true;
      }
    }
        public void ProcessingInLogFile(String fileName, Int64 numOfClaims)
        {
            try
            {
              SetWriteLog();
              // Also writes whenever no form is visible, whatever the registry setting says.
              if (WriteLog || !FormIsVisible)
              {
                if (base.LogFile == null)
                  OpenLogFile();
                if (base.LogFile != null)
                {
                  base.LogFile.WriteLine("\tFile '" + fileName + "' processed at " + DateTime.Now.ToString());
                  base.LogFile.WriteLine("\tNumber of Claims in File: " + numOfClaims);
                  base.LogFile.WriteLine("");
                  // The file is closed after each entry, so the next call opens it again.
                  base.CloseLogFile();
                }
              }
            }
            catch (Exception ex)
            {
                ErrorMessage("Log error: " + ex.Message, ex.GetType().ToString());
            }
        }
        public void WriteTextInLog(String text)
        {
            base.WriteProcessingInLogFile(text);
        }
    }
}
