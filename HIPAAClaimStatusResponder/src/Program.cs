/*
 * Starts the claim status responder. With no arguments it runs a single-instance Windows Forms
 * window; with arguments it runs one batch command and exits. Main parses the comma-separated
 * arguments only to set up logging: debug mode, the multiple-processing flag and the payload id.
 * It then loads registry settings, creates the license and a checker whose stop callback halts the
 * shared cmd. WorkWithCommandLine parses the same arguments again and chooses a mode: auto,
 * setcompany, soap with a 276 or 999 type, or a path with an optional export flag. Logs and the
 * database connection are finished both in the finally block and on process exit.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EDI_Exchange.Classes;
using HIPAABase.License;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using HIPAAUtilities;
using HIPAAUtilities.Database;
using HIPAAUtilities.Wrappers.Logging;
using OfficeOpenXml;

namespace HIPAAClaimStatusResponder
{
    static class Program
    {
        /// <summary>
        /// Set in Main before WorkWithCommandLine runs, which reads MainKeyIsRevoked before each
        /// processing step.
        /// </summary>
        public static ProgramLicense License;
        /// <summary>
        /// Stays null until WorkWithCommandLine creates it; the license checker's stop callback
        /// passes this field to EdiExchange.StopProcess.
        /// </summary>
        private static Command276 cmd;

        [STAThread]
        static int Main(string[] args)
        {
            // Registered before any other work, so logs are flushed and the shared database
            // connection is closed on process exit; the finally block below makes the same calls
            // when Main returns normally.
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                LogCS.Instance?.FinishLogging();
                LogExchange.Instance?.FinishLogging();
                DbConnectionDisposeManager.GetInstance().CloseAndDisposeConnection();
                Application.ExitThread();
            };
            Stopwatch stopwatch = null;
            try
            {
                stopwatch = new Stopwatch();
                stopwatch.Start();
                // Registry and PBKDF2 migration run only for an interactive start, never for batch
                // commands.
                if (args.Length == 0)
                {
                    RegistryMigrationWrapper.CheckIfRegistryUsingTopLevel();
                    HandlingPBKDF2.MigrateIfNecessary();
                }
                // True only with no arguments; this flag later picks the UI or batch branch and
                // decides whether the finally block logs elapsed time.
                LogUtil.FormIsVisible = args.Length == 0;
                if (!LogUtil.FormIsVisible)
                {
                    string concatedArgs = "";
                    try
                    {
                        // Arguments are joined with spaces and then split on commas, so the comma
                        // is the real separator: "soap, in.txt, P1, 276" yields
                        // ["soap","in.txt","P1","276"], and a path split by the shell at a space
                        // is rejoined.
                        foreach (string argument in args)
                        {
                            concatedArgs += argument.Trim() + " ";
                        }
                        var argsList = concatedArgs.Trim(',', ' ').Split(',').Select(item => item.Trim()).ToArray();
                        var lastElement = argsList.Last().Trim();
                        // A trailing "DebugMode:True" token (case-insensitive) turns on debug
                        // logging and is removed, so the positional indexes below do not shift;
                        // any other value such as "DebugMode:False" turns it off.
                        if (lastElement.StartsWith("DebugMode:"))
                        {
                            LogUtil.DebugMode = lastElement.EndsWith("True", StringComparison.CurrentCultureIgnoreCase) ? true : false;
                            var argsTmp = argsList.ToList();
                            argsTmp.RemoveAt(argsTmp.Count - 1);
                            argsList = argsTmp.ToArray();
                        }
                        try
                        {
                            var arg = argsList[0].ToLower().Trim();
                            // Only "soap" or "mime" as the first token sets MultipleProcessing;
                            // any other first token leaves the flag unchanged.
                            if (arg == "soap" || arg == "mime")
                            {
                                LogUtil.MultipleProcessing = true;
                            }
                        }
                        catch
                        {
                            LogUtil.MultipleProcessing = false;
                        }
                        if (LogUtil.MultipleProcessing)
                        {
                            LogUtil.WrittenAt = "CS";
                            try
                            {
                                // Payload id for log tagging: with exactly three tokens or type
                                // "276" it is the third token, e.g. "soap, in.txt, P1" gives "P1";
                                // with type "999" it is the second token, "in.txt"; otherwise
                                // "NoPayloadId".
                                if (argsList.Length >= 3)
                                {
                                    if (argsList.Length < 4 || argsList[3] == "276")
                                    {
                                        LogUtil.PayloadId = argsList[2];
                                    }
                                    else if (argsList.Length >= 3 && (argsList[3] == "999"))
                                    {
                                        LogUtil.PayloadId = argsList[1];
                                    }
                                    else
                                    {
                                        LogUtil.PayloadId = "NoPayloadId";
                                    }
                                }
                                else
                                {
                                    LogUtil.PayloadId = "NoPayloadId";
                                }
                            }
                            catch
                            {
                                LogUtil.PayloadId = "NoPayloadId";
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // A failure in Registry276's static setup reaches this point as
                // TypeInitializationException; its inner message is shown and the program exits
                // with -1 before any license work.
                try
                {
                    Registry276.GetRegistryWrapper();
                }
                catch (TypeInitializationException tiex)
                {
                    HIPAABase.Messages.HIPAAMessageBox.ShowError(tiex.InnerException.Message, tiex.GetType().ToString());
                    return -1;
                }

                ProgramUtil.SetDefaultAppSettings(LogCS.Instance);
                // ok is false when another process already owns this named mutex. Only the
                // interactive branch checks it, so batch runs may overlap with each other and with
                // the window.
                var mtx = new Mutex(true, "HIPAAClaimStatusResponder", out var ok);
                License = ProgramLicenseCreator.License276(LogCS.Instance, RegistryUtil.GetRegistryWrapper());
                // The second argument is true for batch runs; the callback lets the checker stop
                // whatever command is in progress.
                var checker = new ProgramLicenseChecker(License, !LogUtil.FormIsVisible, LogCS.Instance, () => {EdiExchange.StopProcess(cmd); });

                DatabaseSettings.Db2IsSupported = true;
                DatabaseSettings.OracleIsSupported = true;
                if (args.Length == 0)
                {
                    if (!ok)
                    {
                        HIPAABase.Messages.HIPAAMessageBox.ShowWarning("Another instance of  HIPAA Claim Status  Responder  is already running.", "");
                        return (-1);
                    }

                    var frm = new Frm276();
                    checker.MainForm = frm;
                    // A true result from the license prompt or from the missing-update check ends
                    // start-up with -1 before the form is shown.
                    if (checker.ShowLicenseOnStartIfNeeded())
                    {
                        return (-1);
                    }
                    if (EdiExchange.CheckMissingUpdates())
                    {
                        return (-1);
                    }

                    HDPIWrapper.SetHDPI();
                    Application.Run(frm);
                }
                else
                {
                    LogCS.Instance.WithoutMessage = true;
                    // Batch processing runs only when CheckIncorrectLicenseInCmd returns false;
                    // checker results are reported after the command finishes.
                    if (!License.CheckIncorrectLicenseInCmd(LogCS.Instance))
                    {
                        WorkWithCommandLine(args);
                        checker.CheckLicenseValidationResultsForCommandLine();
                    }
                }
                // Keeps the mutex reachable until Main ends, so it is not collected and released
                // while the form is still running.
                GC.KeepAlive(mtx);
                // Any error logged during the run makes the exit code -1, even though the batch
                // code itself catches its exceptions.
                if (LogUtil.ErrorsHappened)
                {
                    return -1;
                }
                return (0);
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
                HIPAABase.Messages.HIPAAMessageBox.ShowError(ex.StackTrace, ex.GetType().ToString());
                return (-1);
            }
            finally
            {
                // stopwatch is null only if its construction threw. Timing lines are written only
                // for batch runs.
                if (stopwatch != null)
                {
                    stopwatch.Stop();
                    var timeExecuted = stopwatch.Elapsed.TotalSeconds;
                    if (!LogUtil.FormIsVisible)
                    {
                        LogCS.Instance?.LogEvent("Finished work with command line at " + $@"{DateTime.Now} and it took {timeExecuted} seconds" + Environment.NewLine);
                        LogCS.Instance?.LogSummaryMessage("Finished work with command line at " + $@"{DateTime.Now} and it took {timeExecuted} seconds" + Environment.NewLine);

                    }
                    LogCS.Instance?.FinishLogging();
                    LogExchange.Instance?.FinishLogging();
                    DbConnectionDisposeManager.GetInstance().CloseAndDisposeConnection();
                }
            }
        }

        /// <summary>
        /// Runs one batch command. Arguments are parsed again here, because the parsing in Main
        /// only configures logging. Every failure is logged rather than thrown.
        /// </summary>
        private static void WorkWithCommandLine(string[] argsMain)
        {
            LogCS.Instance?.LogEvent("Start to work with command line at " + DateTime.Now.ToString());
            LogCS.Instance?.LogSummaryMessage("Start to work with command line at " + DateTime.Now.ToString());
            String concatedArgs = "";
            foreach (string argument in argsMain)
            {
                concatedArgs = concatedArgs + argument + " ";
            }
            LogCS.Instance.LogEvent("\tCommand line arguments: " + concatedArgs);
            var args = concatedArgs.Trim(',', ' ').Split(',').Select(item => item.Trim()).ToArray();
            var lastElement = args.Last().Trim();
            if (lastElement.StartsWith("DebugMode:"))
            {
                LogUtil.DebugMode = lastElement.EndsWith("True", StringComparison.CurrentCultureIgnoreCase) ? true : false;
                var argsTmp = args.ToList();
                argsTmp.RemoveAt(argsTmp.Count - 1);
                args = argsTmp.ToArray();
            }
            // Split always returns at least one element, but removing a lone "DebugMode:..." token
            // can leave none.
            if (args.Length < 1)
            {
                LogCS.Instance.ErrorMessage("No arguments given. Aborting at " + DateTime.Now.ToString());
                LogCS.Instance.CloseLogFile();
                return;
            }
            try
            {
                // MainKeyIsRevoked is checked again before each long-running call, so a revocation
                // found while settings load stops the work.
                if (License.MainKeyIsRevoked)
                {
                    return;
                }
                LogCS.Instance.LogEvent(Environment.NewLine + "Processing of '" + args[0] + "' started at " + DateTime.Now.ToString());
                cmd = new Command276();
                if (args[0].ToLower() == "auto")
                {
                    DatabaseSettings dSettings = DatabaseSettings.GetCommonDatabaseSettings();
                    if (License.MainKeyIsRevoked)
                    {
                        return;
                    }
                    // "auto" alone processes the inbox using the common database settings; "auto,
                    // somefile" processes just that file.
                    if (args.Length == 1)
                    {
                        EdiExchange.AutoprocessInbox(dSettings, cmd);
                    }
                    else
                    {
                        EdiExchange.AutoprocessFile(cmd, args[1]);
                    }
                }
                else if (args[0].ToLower().Contains("setcompany"))
                {
                    // The company id comes from the same comma token after a space, e.g.
                    // "setcompany 5" splits into ["setcompany","5"]; extra comma tokens are
                    // ignored.
                    args = args[0].Split(' ');
                    if (args.Length < 2)
                    {
                        LogCS.Instance.ErrorMessage("Not enough parameters in command. Aborting at " + DateTime.Now.ToString());
                        return;
                    }
                    LogCS.Instance.LogEvent("Set default company with ID " + args[1]);
                    CompanySetup.SetID(Registry276.GetRegistryWrapper(), LogCS.Instance, args[1]);
                    LogCS.Instance.LogEvent("");
                }
                else if (args[0].ToLower() == "soap")
                {
                    // soap needs a path and a payload id. Three tokens and type "276" take the
                    // same path: the command is marked to create a response and the file is
                    // processed with that payload id.
                    if (args.Length < 3)
                    {
                        LogCS.Instance.ErrorMessage("Not enough parameters in command. Aborting at " + DateTime.Now.ToString());
                        return;
                    }
                    if (args.Length < 4)
                    {
                        var dSettings = DatabaseSettings.GetCommonDatabaseSettings();
                        cmd.Path = args[1];
                        // The static PayloadID mirrors the id given to the command, so code
                        // outside this method can read it.
                        PayloadID = cmd.PayloadID = args[2];
                        cmd.NeedToCreateResponse = true;
                        if (License.MainKeyIsRevoked)
                        {
                            return;
                        }
                        EdiExchange.AutoprocessFile(cmd, args[1], args[2], true);
                        return;
                    }
                    else if (args[3] == "276")
                    {
                        var dSettings = DatabaseSettings.GetCommonDatabaseSettings();
                        cmd.Path = args[1];
                        PayloadID = cmd.PayloadID = args[2];
                        cmd.NeedToCreateResponse = true;
                        if (License.MainKeyIsRevoked)
                        {
                            return;
                        }
                        EdiExchange.AutoprocessFile(cmd, args[1], args[2], true);
                        return;
                    }
                    else if (args[3] == "999")
                    {
                        // A "999" file is only scanned as a functional acknowledgment; a soap type
                        // other than 276 or 999 returns without processing anything.
                        LogCS.Instance.LogEvent("File identified as Functional Acknowledgment.");
                        if (License.MainKeyIsRevoked)
                        {
                            return;
                        }
                        FileProcessor.ScanFile(args[1], out _);
                        return;
                    }
                }
                else
                {
                    // The default form is "path" or "path, Y". Database export is turned on only
                    // with exactly two tokens where the second is Y, matched case-insensitively.
                    if (args.Length < 2)
                    {
                        LogCS.Instance.ErrorMessage("Not enough parameters in command. Aborting at " + DateTime.Now.ToString());
                        LogCS.Instance.CloseLogFile();
                        return;
                    }
                    cmd.Path = args[0];
                    if (args.Length == 2 && args[1].Trim().ToUpper() == "Y")
                    {
                        cmd.NeedToExportToDb = true;
                    }
                    if (License.MainKeyIsRevoked)
                    {
                        return;
                    }
                    // Execute runs only when Initialize reports success.
                    if (cmd.Initialize())
                    {
                        cmd.Execute();
                    }
                }
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
                LogCS.Instance.ErrorMessage("Processing stopped at " + DateTime.Now.ToString() + Environment.NewLine);
                LogCS.Instance.CloseLogFile();
            }
        }

        /// <summary>
        /// Written only by the soap branch; it stays empty for every other mode.
        /// </summary>
        public static string PayloadID = "";
    }
}
