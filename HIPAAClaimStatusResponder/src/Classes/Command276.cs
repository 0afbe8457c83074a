/*
 * Reads 276 claim status request files through Handler276 and, depending on the action flags,
 * builds a 277 response with Create277 and exports each claim through SqlExportCS. The autoprocess
 * entry points load the saved settings. Initialize then checks the license and the selected
 * actions, and Execute handles a single file or a whole directory. ParseFile wires the handler's
 * events, and Hndl_ClaimIsReady runs once per claim: it writes the response header on the first
 * claim, and the trailer and output file at transaction end. Finished or failed parses go through
 * EndWorkWithFile, which releases the handler and, in directory mode, starts the next file.
 */
using System;
using System.Data;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using DynamicArrayNamespace;

using EDI_Exchange.Classes;
using EDI_Exchange.Integration;
using HIPAABase;

using HIPAAClaimStatus.Classes;
using HIPAAUtilities;

namespace HIPAAClaimStatusResponder.Classes
{
    class Command276 : EDICommandsWithExchange
    {
        /// <summary>
        /// Handler for the file being parsed. It is null between files, which ClaimCount, Stop and
        /// EndWorkWithFile check before using it.
        /// </summary>
        private Handler276 _hndl;
        /// <summary>
        /// Rebuilt in ParseFile for each exported file and set to null when its Initialize fails,
        /// so every use checks for null first.
        /// </summary>
        private SqlExportCS _sqlExp;
        private Create277 _create277;
        private long lastRecordCount;

        /// <summary>
        /// When not empty, it is passed to the response file writer and used to update the
        /// TRANS_LOG record once a response file exists.
        /// </summary>
        public string PayloadID;
        /// <summary>
        /// Two-column table handed to every 277 body build. Initialize clears it whenever responses
        /// are enabled, so rows from an earlier run are not carried over.
        /// </summary>
        public DataTable requests;

        public string CurrentFileName
        {
            get { return ShortFileName; }
        }

        public long ClaimCount 
        { 
            // While a file is being parsed the count comes from the live handler; after
            // EndWorkWithFile clears the handler, the count saved in lastRecordCount is returned, so
            // callers still see the last file's total.
            get { return _hndl == null ? lastRecordCount : _hndl.RecordCounter; } 
        }

        public string FilePath
        {
            get { return FileName; }
        }

        public Command276()
        {
            _log = LogCS.Instance;
            Reg = Registry276.GetRegistryWrapper();
            // Message boxes are suppressed when the log form is hidden or the RecordsOnlyInLog
            // registry option is on.
            LogCS.Instance.WithoutMessage = (!LogUtil.FormIsVisible) || Reg.BooleanValue("RecordsOnlyInLog") ;
            _sqlExp = new SqlExportCS(Reg.BooleanValue("SaveResponse"));            
            // Runs only without a visible log form; the new instance is not kept.
            if (!LogUtil.FormIsVisible) new DictionariesCS();
            
            requests = new DataTable("Responses");
            requests.Columns.Add("ProviderClaimId");
            requests.Columns.Add("SystemClaimId");
        }

        #region Public methods
        public override void Autoprocess()
        {
            // Autoprocessing a whole inbox reads the "276" subfolder of the EDI exchange inbox.
            Path = EdiExchange.GetInboxDir() + @"\276";
            AutoprocessInternal();
        }

        public override void AutoprocessOneFile(string pathToFile)
        {
            Path = pathToFile;            
            AutoprocessInternal();
        }

        private void AutoprocessInternal()
        {
            AutoprocessSettings s;
            // Without saved autoprocess options nothing runs, and Path is left unchanged.
            if (!EdiAutoprocess.AutoProcessSettings(out s))
            {
                LogCS.Instance.ErrorMessage("You have not set Autoprocess Options!");
                return;
            }

            NeedToExportToDb = s.NeedToExportToDb;
            NeedToCreateResponse = s.NeedAutoresponse;

            if (Initialize())
            {
                Execute();
            }

            // Path is cleared after every run, so a later call must set it again.
            Path = "";
        }

        public override bool Initialize()
        {
            // A missing database license only disables export; the other actions still run.
            if (NeedToExportToDb && !Program.License.DatabaseIsLicensed)
            {
                LogCS.Instance.ErrorMessage("License for work with database is not valid! Records will not be exported.");
                NeedToExportToDb = false;
            }

            // At least one action must be selected, otherwise nothing is parsed.
            if (!NeedToShowOnScreen && !NeedToPrintForm && !NeedToCreateImage && !NeedToExportToDb && !NeedToCreateResponse)
            {
                LogCS.Instance.ErrorMessage("No action is selected for file or directory!");
                return false;
            }

            if (NeedToCreateResponse)
            {
                _create277 = new Create277();
                // Both the "Setup" and "Options 276" sections must report "success" before
                // responses can be created.
                if (_create277.Initialize_276("Setup") != "success") return false;
                if (_create277.Initialize_276("Options 276") != "success") return false;
                requests.Rows.Clear();
            }

            return base.Initialize();
            
        }        

        public override void Execute()
        {
            LogUtil.NewLogItem();
            if (!NeedToShowOnScreen)
            {
                LogCS.Instance.FileProcessing = true;
            }

            // Resetting the stop flag here lets a run follow an earlier aborted one.
            _stopFlag = false;
            _numOfFile = 0;

            if (UseDirectory)
            {
                ProcessEdiDirectory();
            }
            else
            {
                ParseFile();
            }

            LogCS.Instance.FileProcessing = false;
            // The _chk object is disposed after all files are done, so each Execute run uses it
            // only once.
            if (_chk != null) _chk.Dispose();     
        }        
        #endregion

        #region File processing
        protected override void ParseFile()
        {
            // After Stop, a directory run starts no further files.
            if (_stopFlag) return;
            if (UseDirectory) InvokeStartParseFile(EventArgs.Empty);

            try
            {
                _hndl = new Handler276();
                _hndl.ShortFileName = ShortFileName;
                _hndl.StatusIsReady += Hndl_ClaimIsReady;
                _hndl.FinishParsing += Hndl_FinishParsing;
                _hndl.MaxClaimsQuantity = MaxClaimsQuantity;
                _hndl.MaxClaimQuantityExceeded += Hndl_MaxClaimQuantityExceeded;

                _hndl.StartTime = DateTime.Now;
                string startLine = "Processing of the file " + ShortFileName + " began at " + DateTime.Now.ToString() + "; User: " + WindowsIdentity.GetCurrent().Name + Environment.NewLine;
                // The tab aligns the start line under a compliance-check entry.
                if (NeedToCheckOnCompliance) startLine = "\t" + startLine;
                if (!NeedToShowOnScreen) LogCS.Instance.LogEvent(startLine);

                if (NeedToExportToDb)
                {                    
                    // A fresh exporter per file keeps the new and updated counts logged in
                    // Hndl_FinishParsing limited to that file. If initialization fails, export is
                    // turned off for the rest of the run.
                    _sqlExp = new SqlExportCS(Reg.BooleanValue("SaveResponse") );
                    if (!_sqlExp.Initialize(""))
                    {
                        _sqlExp.Finish();
                        _sqlExp = null;
                        NeedToExportToDb = false;
                        LogCS.Instance.LogEvent("\tClaim Status Request Records will not be exported to database");
                    }
                }

                // Claims are delivered through Hndl_ClaimIsReady while parsing, and
                // Hndl_FinishParsing fires at the end.
                _hndl.Parse(FileName);
            }
            catch (ApplicationException ex)
            {
                LogCS.Instance.LogEvent(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                EndWorkWithFile();
            }
            catch (Exception ex)
            {
                LogCS.Instance.LogEvent(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                EndWorkWithFile();
            }
        }
        #endregion

        #region Show Editor
        public new static void ShowEdiEditor(IWin32Window owner, ref string fileName, ref string shortFileName)
        {
            EdiCommands.ShowEditor(owner, ref fileName, ref shortFileName, "the_edi_editor.htm", LogCS.Instance);
        }
        #endregion



        #region Response creation
        private void Hndl_ClaimIsReady(object sender, StatusIsReadyEventArgs e)
        {
            InvokeRecordParsingIsReady(e);

            string responseClaimID = "";
            
            if (NeedToCreateResponse)
            {
                // RecordCounter is 1 only for the first claim of the file, so the 277 header is
                // built once per handler.
                if (_hndl.RecordCounter == 1)
                {
                    // A true result here turns off response creation and stops the parse.
                    if (_create277.CheckAutoResponseSettings())
                    {
                        NeedToCreateResponse = false;
                        LogCS.Instance.LogEvent("Failed checking Auto Response Settings");
                        _hndl.Stop = true;
                        return;
                    }
                    
                    if (!_create277.Create_277_Header(_hndl.gitemCSI))
                    {
                        NeedToCreateResponse = false;
                        _hndl.Stop = true;
                        return;
                    }
                    LogCS.Instance.LogEvent("Response Header created");
                }                

                // Every claim, including the first, adds a body to the response. The resulting
                // claim ID is later passed to the database export.
                _create277.Auto_Create_277_Body(_hndl.gitemCSI, requests);
                responseClaimID = _create277.ClaimID;

                // The trailer and the file are written only when the handler marks the end of a
                // transaction.
                if (e.IsTransactionEnd)
                {
                    _create277.Create_277_Trailer();                    

                    // No response file is written unless CheckOutbox succeeds.
                    if(_create277.CheckOutbox()){                        
                        string responseFile = _create277.WriteToFile(ShortFileName, PayloadID);
                        // An empty name means the file was not written, so neither sending nor the
                        // TRANS_LOG update happens.
                        if (responseFile == "")
                        {
                            LogCS.Instance.LogEvent("\tFile was not created.");
                        }
                        else
                        {
                            LogCS.Instance.LogEvent("\tResponse file " + responseFile + " was created.");                                                        
                            
                            bool errorHappened;
                            // SendFileResponse is reached only when ProcessOutgoingFile succeeds
                            // and PayloadID is empty.
                            if (_chk.ProcessOutgoingFile(responseFile, out errorHappened))
                            {
                                if (string.IsNullOrEmpty(PayloadID))
                                {
                                    _create277.SendFileResponse(responseFile);
                                    LogCS.Instance.LogEvent("\tResponse with PayloadID '" + PayloadID + "' sent.");
                                }
                            }

                            if (!string.IsNullOrEmpty(PayloadID))
                            {   
                                SqlToArrayExchange sqlToExchange = new SqlToArrayExchange();
                                // The exit code is 1 if any error has been logged so far,
                                // otherwise 0.
                                if (sqlToExchange.WriteResponseAndExitCodeInTransLog(PayloadID, responseFile, LogUtil.ErrorsHappened ? 1 : 0))
                                {
                                    LogCS.Instance.LogEvent("\tTRANS_LOG record with PayloadID '" + PayloadID + "' is updated.");
                                }
                            }
                        }
                    }
                }
            }

            // Export is skipped after Stop and once an earlier write or initialization has failed.
            if (NeedToExportToDb && !_stopFlag && _sqlExp != null)
            {
                DatabaseCS.LoadCollections();
                               
                    // The database keeps a claim's service lines as sub-values of the claim.
                    DynamicArray claim = new DynamicArray(_hndl.gitemCSI.StringValue);
                    Frm277CreateResponse.MoveLinesToClaim(claim);
                    // One failed write turns off export for the remaining claims.
                    if(!_sqlExp.WriteSQLClaimRecord(claim, responseClaimID,
                        HandlerCS.version, EdiExchange.EdiExchangeIsUsed)
                    ) 
                        NeedToExportToDb = false;                

            }

            // Failures above can clear the last remaining action. When no action is left, parsing
            // stops early instead of reading the rest of the file.
            if (!NeedToShowOnScreen && !NeedToPrintForm && !NeedToCreateImage && !NeedToExportToDb && !NeedToCreateResponse)
            {
                _hndl.Stop = true;
            }
        }

        private void Hndl_MaxClaimQuantityExceeded(object sender, EventArgs e)
        {
            LogCS.Instance.LogEvent("\tThe maximum number of claims (" + MaxClaimsQuantity + ") was reached. Processing of the file stopped.");
            // Only the handler is stopped, not _stopFlag, so Hndl_FinishParsing still runs and a
            // directory run continues with the next file.
            _hndl.Stop = true;
        }

        private void Hndl_FinishParsing(object sender, EventArgs e)
        {
            // After Stop, the file is not ended here, so neither the cleanup nor the next
            // directory file runs.
            if (_stopFlag) return;

            // Counts are logged and recorded only for files parsed without errors. The exporter is
            // finished for every file in EndWorkWithFile.
            if (_hndl != null && !_hndl.ErrorsInFile && NeedToExportToDb && _sqlExp != null)
            {
                
                    if (_sqlExp.NewRecordsCount > 0 || _sqlExp.UpdateRecordCount > 0)
                    {
                        if (_sqlExp.NewRecordsCount > 0) 
                            LogCS.Instance.LogEvent("\t" + _sqlExp.NewRecordsCount.ToString() + " Claim Status Request Record" + (_sqlExp.NewRecordsCount == 1 ? " has" : "s have") + " been exported to database");
                        if (_sqlExp.UpdateRecordCount > 0) 
                            LogCS.Instance.LogEvent("\t" + _sqlExp.UpdateRecordCount.ToString() + " Claim Status Request Record" + (_sqlExp.UpdateRecordCount == 1 ? " has" : "s have") + " been updated in database");
                        // New and updated records are reported together as a single processed
                        // count.
                        ProcessingInLog(_sqlExp.RecordIDs, _hndl.TraidingPartnerID, _sqlExp.NewRecordsCount + _sqlExp.UpdateRecordCount, "276", PayloadID);                        
                    }                
            }

            EndWorkWithFile();
        }
        #endregion


        private void EndWorkWithFile()
        {            
            if(_hndl != null)
                lastRecordCount = _hndl.RecordCounter;
            _sqlExp?.Finish();
            // Source file deletion or removal and the end-time log lines happen only when results
            // are not shown on screen.
            if (!NeedToShowOnScreen)
            {
                if(_hndl != null)
                    DeleteOrRemoveFile(_hndl.TraidingPartnerID, "276", PayloadID);
                LogCS.Instance.LogEvent("\tProcessing  ended at " + DateTime.Now.ToString());
                LogCS.Instance.LogEvent("");
            }
            _hndl = null;
            if (!UseDirectory)
            {
                // The file counter is incremented here only for single-file runs.
                _numOfFile++;
            }
            InvokeFileIsReady(EventArgs.Empty);
            // In directory mode the next file is started from here, so files run one after another
            // through this call chain.
            if (UseDirectory) ProcessFilesInEdiDirectory();
        }

        public override void Stop(bool auto = false)
        {
            _stopFlag = true;
            // Stopping the live handler ends the current parse, and _stopFlag blocks both the
            // finish handling and any further files.
            if (_hndl != null) _hndl.Stop = true;
            LogCS.Instance.LogEvent(auto ? "\tProcess was aborted." : "\tProcess was aborted by user.");
            LogCS.Instance.LogEvent("");
            LogCS.Instance.LogEvent("");
        }
    }
}
