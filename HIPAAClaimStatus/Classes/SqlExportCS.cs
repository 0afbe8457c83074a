/*
 * Writes parsed claim status records, held as DynamicArray values, into a claim header table and a
 * details table whose rows point back to the header through ClaimID. Initialize must run first: it
 * opens the connection, builds the SELECT field lists once and calls InitializeTables. That loads
 * the header and detail rows for one ID into DataTables with adapters, or loads empty tables when
 * no ID is given. WriteSQLClaimRecord then calls WriteHeader and WriteDetails for each claim
 * index, and the _claimId that WriteHeader sets becomes the ClaimID of every detail row written
 * after it. Other methods re-load one record to overwrite its response columns, delete header and
 * detail rows, or run a direct UPDATE of SendState and ResponseID by transaction ID. Finish
 * disposes the tables, adapters, command and RecordIDs and closes the connection.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.Common;
using System.Windows.Forms;

using HIPAAUtilities;
using HIPAAUtilities.Database;
using DynamicArrayNamespace;

namespace HIPAAClaimStatus.Classes
{
    /// <summary>
    /// Relies on the base class for the connection, the provider factory, the table names, the
    /// field dictionaries and the shared row-writing, last-ID and command helpers.
    /// </summary>
    internal class SqlExportCS : DatabaseCS
    {
        /// <summary>
        /// Set once by the constructor. When true, the header and detail writers also fill the
        /// response columns (payer contact, STC, AMT, REF, and the per-line STC values); when false
        /// they stop after the request columns.
        /// </summary>
        private readonly bool _saveToResponseFields;

        /// <summary>
        /// WriteHeader sets this from GetLastID for an inserted row, or from the caller's
        /// responseClaimID for an updated row. WriteDetails stamps it into ClaimID, so it must be
        /// set before the details of the same claim are written.
        /// </summary>
        private string _claimId;                   // Class property: ClaimStatus ID (ID field)
        /// <summary>
        /// Set by WriteHeader when the loaded claim table has no rows. WriteDetails reads it to
        /// decide whether loaded detail rows may be reused or every line must become a new row.
        /// </summary>
        private bool _isNewClaim;                // Class property: Claim Status data is written to a new record

        /// <summary>
        /// Reset by Initialize and raised by WriteHeader only after the adapter update succeeds;
        /// UpdateRecordCount follows the same rule for rows that already existed.
        /// </summary>
        public int NewRecordsCount;              // Number of records added to database
        public int UpdateRecordCount;            // Number of records updated in database

        /// <summary>
        /// With EDI exchange on, WriteSQLClaimRecord puts the first claim ID into value 1 and each
        /// later ID into value 2, so value 2 ends up holding the last one. Initialize replaces the
        /// array, and Finish disposes it and sets it to null.
        /// </summary>
        public DynamicArray RecordIDs;              // Record IDs collection

        public string ClaimID { get { return _claimId; } }

        #region Database table variables
        /// <summary>
        /// Select command of the claim adapter. It is kept as a field so that InitializeHeader can
        /// dispose the previous one before building a new one and Finish can dispose the last one.
        /// </summary>
        private DbCommand _command;

        /// <summary>
        /// Holds at most the one header row selected by ID, or no rows when the select uses 1=0;
        /// WriteHeader empties it after every update.
        /// </summary>
        private DataTable _claimTable;
        private DbDataAdapter _claimAdapter;

        /// <summary>
        /// Holds the detail rows of the selected ID in ID order; WriteDetails reuses them by
        /// position and empties the table after every update.
        /// </summary>
        private DataTable _detailsTable;
        private DbDataAdapter _detailsAdapter;

        /// <summary>
        /// Found from the schema in InitializeHeader and passed to GetLastID after an insert.
        /// </summary>
        private bool _claimTableHasPK;
        #endregion Database table variables

        /// <summary>
        /// Both field lists are built once per instance by Initialize and reused in every SELECT
        /// that follows.
        /// </summary>
        private string _headerFields;              // claim table fields for 'SELECT' statement
        private string _detailsFields;

        /// <summary>
        /// Last ID that InitializeTables loaded. "-1" makes the first call load, because an empty
        /// ID differs from it and so still builds the empty tables.
        /// </summary>
        private string previousID = "-1";

        /// <summary>
        /// RecordIDs gets an empty array here so WriteSQLClaimRecord can index it even before
        /// Initialize replaces it.
        /// </summary>
        public SqlExportCS(bool saveToResponseFields)
        {
            _saveToResponseFields = saveToResponseFields;
            _claimId = "";
            RecordIDs = new DynamicArray();
        }

        /// <summary>
        /// Reuses the current connection when it is open; a null connection gives a null state,
        /// which is not Open, so OpenDataConnection is tried.
        /// </summary>
        private bool OpenConnection()
        {
            if (CurrentConnection?.State == ConnectionState.Open)
                return true;

            return OpenDataConnection();
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal: O'Neil becomes
        /// O''Neil. A null input returns null, and concatenating null into the query yields an
        /// empty literal.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Values that parse as long are left unquoted so numeric ID columns compare as numbers,
        /// and anything else becomes a quoted, escaped literal. For example "42" stays 42 and "A'1"
        /// becomes 'A''1'. An empty or null value becomes NULL.
        /// </summary>
        private static string ToSqlValue(string value)
        {
            long number;
            if (string.IsNullOrEmpty(value))
                return "NULL";
            // TryParse also accepts a sign, so "-7" stays unquoted; values past the range of long,
            // such as a 25-digit number, are quoted instead.
            if (long.TryParse(value, out number))
                return value;

            return "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Initialize writing.
        /// </summary>
        public bool Initialize(string id = "")
        {
            // Order matters here: the connection and dictionaries must exist before field lists
            // are built, and the counters and previousID must be reset before tables are loaded.
            try
            {
                if (!OpenConnection())
                    return false;

                // when class is finished, Dictionaries don't keep values. So we need resetting it
                if (mDictClaimTable == null)
                    LoadCollections();

                // Built only while the header list is still empty, so a later reload of the
                // dictionaries does not rebuild either list.
                if (string.IsNullOrEmpty(_headerFields))
                {
                    _headerFields = GetAllFields(mDictClaimTable, "ID");
                    _detailsFields = GetAllFields(mDictDetailTable, "ID");
                }

                // WriteHeader raises RecordNo once per claim, so it counts the claims written
                // since this reset.
                DatabaseUtil.RecordNo = 0;

                NewRecordsCount = 0;
                UpdateRecordCount = 0;
                // Resetting previousID makes InitializeTables reload even when the same ID as the
                // last call is asked for, so Initialize always starts from fresh database rows.
                previousID = "-1";

                // When this check fails, no tables are loaded and the caller gets false.
                if (!CheckSettings())
                    return false;

                if (!InitializeTables(id))
                    return false;

                // Replaced only after the tables load, so a failed Initialize leaves the earlier
                // IDs in place.
                RecordIDs = new DynamicArray();
            }
            catch (Exception ex)
            {
                // Any exception from the connection, dictionaries or table loading is logged here
                // and reported as false rather than rethrown.
                LogCS.Instance.ErrorMessage(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// An empty ID selects with 1=0, which gives empty tables ready for inserts and no update
        /// command. Any other ID loads that header and its detail rows, with update commands.
        /// Asking again for the ID already loaded returns true without touching the database.
        /// </summary>
        public bool InitializeTables(string id)
        {
            if (previousID == id)
                return true;

            previousID = id;

            // The ID is published to DatabaseUtil before either table loads.
            DatabaseUtil.RecordID = id;

            // initialize header database tables
            if (!InitializeHeader(id))
                return false;

            // initialize details database tables
            if (!InitializeDetails(id))
                return false;

            return true;
        }

        /// <summary>
        /// Returns the header ID of the row whose TransactionID equals TRN, taking the first row
        /// when several match. It returns "" when no command can be made or when the query throws.
        /// </summary>
        public string FindID(string TRN)
        {
            string retVal = "";
            // The using block disposes the command on every path, including the early return.
            using (var command = provider.CreateCommand())
            {
                if (command == null) return "";

                // TRN is quote-escaped and compared as a text literal.
                string query = "SELECT ID FROM " + ClaimStatusTableName + " WHERE TransactionID='" + EscapeSql(TRN) + "'";

                try
                {
                    command.Connection = CurrentConnection;
                    command.CommandText = query;
                    // When no row matches, ExecuteScalar returns null and ToString throws; the
                    // catch logs it and the method still returns "".
                    retVal = command.ExecuteScalar().ToString();
                }
                catch (Exception ex)
                {
                    LogUtil.MessageFromException(ex);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Write Claim record into database.
        /// </summary>
        public bool WriteSQLClaimRecord(DynamicArray Claim, string responseClaimID, string version, bool ediExchangeIsUsed)
        {
            // Expects Initialize to have loaded the tables, usually with an empty ID so every
            // claim becomes an insert. Each claim index is passed down so that the header and
            // detail readers take value i of the multi-valued fields.
            try
            {

                if (!OpenConnection())
                    return false;

                // save main [ClaimStatus] table values

                int nClaims = Claim.Field(100).count;

                // ClaimStatusRequest doesn't contain ST02, so we need to initialize it
                if (nClaims == 0 && Claim.Field((int)HipaaRecordCS.BHT02).StringValue != "08")
                    nClaims = 1;

                // After the first claim, WriteHeader has cleared the claim table, so later indexes
                // always insert new rows. For example, a response with three values in field 100
                // writes three headers. A request with no values there is forced to one pass,
                // while a response with none writes nothing.
                for (int i = 1; i <= nClaims; i++)
                {
                    // Details are written only after their header succeeds, because they need the
                    // _claimId that WriteHeader has just set.
                    if (WriteHeader(Claim, responseClaimID, version, i))
                    {
                        WriteDetails(Claim, i);

                        if (ediExchangeIsUsed)
                        {
                            // The first claim fills value 1. Each later claim overwrites value 2,
                            // so with three claims value 2 holds the third ID.
                            if (RecordIDs.Field(1).StringValue == "")
                                RecordIDs.Value(1, 1).StringValue = _claimId;
                            else
                                RecordIDs.Value(1, 2).StringValue = _claimId;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when a writer rethrows after the user picks Cancel, or on any other
                // error; claims written before that point stay in the database.
                LogCS.Instance.ErrorMessage(ex);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Write Response data into the Request table, which is specified by "ID". 
        /// The "ResponseFlag" field is filled with information if the import adds new 
        /// data to database or only updates existing one
        /// </summary>
        /// <param name="ID">ID number of record in database</param>
        /// <param name="Claim">Claim Status response record</param>
        public bool WriteResponseInClaimRecord(DynamicArray Claim, string ID, int claimIndex = 1)
        {
            // Overwrites only the response columns of an existing header and of its loaded detail
            // rows. New rows are never added here, and the connection is closed on every exit.
            try
            {
                if (!OpenConnection())
                    return false;

                // look for request record, created by SQLExportCS
                if (!Initialize(ID))
                    return false;

                if (_claimAdapter == null)
                    return false;

                if (_claimTable == null)
                    return false;

                // Set before the row check, so _claimId holds this ID even when the record is not
                // found.
                _claimId = ID;

                if (_claimTable.Rows.Count < 1)
                {
                    LogCS.Instance.ErrorMessage("Program didn't find record #" + ID + " in database");
                    return false;
                }

                DataRow row = _claimTable.Rows[0];

                // Only the STC response values, the payment method and the VoucherID are changed;
                // the request columns of the row keep their stored values.
                SaveResponseClaimInfo(Claim, row, claimIndex);

                try
                {
                    // The row came from Fill, so the adapter sends it through the update command
                    // built for a non-empty ID.
                    _claimAdapter.Update(_claimTable);
                }
                catch (Exception ex)
                {
                    string msg = "Error while updating table '" + ClaimStatusTableName + "'" + Environment.NewLine;
                    msg += "Error: " + ex.Message + " in method 'WriteHeader'" + Environment.NewLine + Environment.NewLine;

                    // Cancel rethrows to the outer catch, which logs the error and returns false.
                    // OK goes on and writes the details anyway.
                    if (LogCS.Instance.LogEvent(msg, MessageBoxButtons.OKCancel, MessageBoxIcon.Stop) == DialogResult.Cancel)
                        throw;
                }

                int detailRowCount = _detailsTable.Rows.Count;
                if (detailRowCount > 0)
                {
                    for (int index = 0; index < detailRowCount; index++)
                    {
                        DataRow detailRow = _detailsTable.Rows[index];
                        // Loaded rows beyond the lines present in the response are still passed;
                        // they get whatever values the reader returns for a line index that has no
                        // data.
                        SaveResponseDetails(Claim, detailRow, claimIndex, index + 1);
                    }

                    try
                    {
                        _detailsAdapter.Update(_detailsTable);
                        _detailsTable.Dispose();
                    }
                    catch (Exception ex)
                    {
                        string msg = "Error while updating table '" + StatusDetailsTableName + "'" + Environment.NewLine;
                        msg += "Error: " + ex.Message + " in method 'WriteDetails'" + Environment.NewLine + Environment.NewLine;

                        if (LogCS.Instance.LogEvent(msg, MessageBoxButtons.OKCancel, MessageBoxIcon.Stop) == DialogResult.Cancel)
                            throw;
                    }
                }
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);

                return false;
            }

            finally
            {
                // Runs after both the success and the failure paths, so a later call must reopen
                // the connection, which OpenConnection does.
                CloseConnection();
            }

            return true;
        }
        /// <summary>
        /// Rewrites the request columns and the detail lines of the one record with this ID, always
        /// with version "5010" and claim index 1. Unlike WriteResponseInClaimRecord, it leaves the
        /// connection open.
        /// </summary>
        public bool UpdateSQLCSRecord(DynamicArray CSRecord, string id)
        {
            try
            {
                if (!OpenConnection())
                    return false;

                // look for request record, created by SQLExportCS
                if (!Initialize(id))
                    return false;

                // Zero rows, or more than one row for the ID, both count as not found.
                if (_claimTable.Rows.Count != 1)
                {
                    LogCS.Instance.ErrorMessage("Can't find record with ID = " + id);
                    return false;
                }

                // save main [ClaimStatus] table values
                if (WriteHeader(CSRecord, id, "5010", 1))
                    WriteDetails(CSRecord);
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each member is disposed and set to null only when present, so calling Finish twice is
        /// harmless. Initialize must run again before the next write, because RecordIDs and the
        /// tables are gone.
        /// </summary>
        public void Finish()
        {
            if (_claimTable != null)
            {
                _claimTable.Dispose();
                _claimTable = null;
            }

            if (_claimAdapter != null)
            {
                _claimAdapter.Dispose();
                _claimAdapter = null;
            }

            if (_detailsTable != null)
            {
                _detailsTable.Dispose();
                _detailsTable = null;
            }

            if (_detailsAdapter != null)
            {
                _detailsAdapter.Dispose();
                _detailsAdapter = null;
            }

            if (RecordIDs != null)
            {
                RecordIDs.Dispose();
                RecordIDs = null;
            }

            if (_command != null)
            {
                _command.Dispose();
                _command = null;
            }

            CloseConnection();
        }

        /// <summary>
        /// Detail rows go first so that no detail row is left pointing at a header that has already
        /// been deleted. A blank or whitespace-only ID is rejected before any SQL runs.
        /// </summary>
        public bool DeleteHeaderRecord(string id)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(id))
                {
                    LogCS.Instance.WriteTextInLog("Record not deleted. Missing ID.");
                    return false;
                }

                string cmd;
                int nRows;

                // The ID is always compared as a quoted, escaped literal here, while the list
                // overload leaves numeric IDs unquoted.
                cmd = @"DELETE FROM " + StatusDetailsTableName + " WHERE ClaimID='" + EscapeSql(id) + "'";
                nRows = ExecuteCommand(cmd, false);
                // The count is logged even when it is zero, for example when the claim never had
                // any detail lines.
                LogCS.Instance.LogEvent(nRows + " rows deleted from table [" + StatusDetailsTableName + "].");

                cmd = @"DELETE FROM " + ClaimStatusTableName + " WHERE ID='" + EscapeSql(id) + "'";
                nRows = ExecuteCommand(cmd, false);
                LogCS.Instance.LogEvent(nRows + " rows deleted from table [" + ClaimStatusTableName + "].");
            }
            catch (Exception ex)
            {
                // An error in the second delete leaves the detail deletion already done.
                LogCS.Instance.ErrorMessage(ex);
                LogCS.Instance.LogEvent(id + " not deleted from database" + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// One statement per table removes every listed ID, details first; an empty string in the
        /// list becomes NULL, which IN matches against no row.
        /// </summary>
        public bool DeleteHeaderRecord(List<string> ids)
        {
            string commaID = "";
            // Numeric ids are joined unquoted and others quoted. For example ["1","2"] gives
            // "1,2". An empty list gives "IN ()", which the database rejects, and the catch then
            // logs the error and returns false.
            foreach (string id in ids)
                commaID += ToSqlValue(id) + ",";

            // Removes the trailing comma the loop left behind: ["7","B"] becomes "7,'B',", then
            // "7,'B'".
            commaID = commaID.TrimEnd(' ', ',');

            try
            {
                string cmd;
                int nRows;

                cmd = @"DELETE FROM " + StatusDetailsTableName + " WHERE ClaimID IN (" + commaID + ")";
                nRows = ExecuteCommand(cmd, false);
                LogCS.Instance.LogEvent(nRows + " rows deleted from table [" + StatusDetailsTableName + "].");

                cmd = @"DELETE FROM " + ClaimStatusTableName + " WHERE ID IN (" + commaID + ")";
                nRows = ExecuteCommand(cmd, false);
                LogCS.Instance.LogEvent(nRows + " rows deleted from table [" + ClaimStatusTableName + "].");
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
                LogCS.Instance.LogEvent(commaID + " not deleted from database" + ex.Message);
                return false;
            }

            return true;
        }

        #region Claim Table

        /// <summary>
        /// Builds the claim adapter for one ID. It uses a select over the configured header fields,
        /// an insert command generated from it, and an update command only when an ID is given. It
        /// then fills _claimTable with the schema and any matching row.
        /// </summary>
        private bool InitializeHeader(string id)
        {
            try
            {
                // With an ID the select returns that record so it can be updated; without one,
                // "1=0" returns no rows but still describes every column for inserts.
                bool needUpdateCmd = !string.IsNullOrEmpty(id);

                string cmd = "SELECT " + _headerFields + " FROM " + ClaimStatusTableName +
                    " where " + (needUpdateCmd ? "ID = " + ToSqlValue(id) : "1=0");

                // create select command to select records; the ones of an earlier record are released
                _claimAdapter?.Dispose();
                _command?.Dispose();
                // The new command replaces the disposed one in _command, so Finish can dispose
                // whatever command is current.
                _command = provider.CreateCommand();
                if (_command != null)
                {
                    _command.CommandText = cmd;
                    _command.Connection = CurrentConnection;
                }
                else
                {
                    LogCS.Instance.ErrorMessage("Write to header table: can't create a command");
                    return false;
                }

                _claimAdapter = provider.CreateDataAdapter();
                if (_claimAdapter != null)
                {
                    _claimAdapter.SelectCommand = _command;
                }
                else
                {
                    LogCS.Instance.ErrorMessage("Write to header table: can't create a data adapter");
                    return false;
                }

                // The builder derives INSERT and UPDATE from the select command. GetUpdateCommand
                // needs key information from the select, and if it throws, the catch returns
                // false.
                DbCommandBuilder builder = provider.CreateCommandBuilder();
                if (builder != null)
                {
                    builder.DataAdapter = _claimAdapter;
                    _claimAdapter.InsertCommand = builder.GetInsertCommand();

                    // Without an ID no loaded row can change, so only the insert command is
                    // needed.
                    if (needUpdateCmd)
                        _claimAdapter.UpdateCommand = builder.GetUpdateCommand();
                }
                else
                {
                    LogCS.Instance.ErrorMessage("Write to header table: can't create a command builder");
                    return false;
                }

                _claimTable = new DataTable();
                // FillSchema runs first so the columns, types and primary key exist even when Fill
                // returns no rows, as with the 1=0 select.
                _claimAdapter.FillSchema(_claimTable, SchemaType.Mapped);
                _claimAdapter.Fill(_claimTable);

                // Read by WriteHeader when it asks GetLastID for the ID of a newly inserted row.
                _claimTableHasPK = _claimTable.PrimaryKey.Length > 0;
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
                return false;
            }

            return true;
        }

        private void WriteInRow(DataRow row, string currentField, string currentValue)
        {
            // Every header column goes through the shared helper with the claim table, its field
            // dictionary and the table name; the other writers in this region build on this one
            // call.
            WriteInTableRow(_claimTable, row, mDictClaimTable, ClaimStatusTableName, "WriteHeader", currentField, currentValue, LogCS.Instance);
        }

        /// <summary>
        /// Writes one header row and sets _claimId. It inserts when the loaded table is empty and
        /// otherwise updates the single loaded row. It returns false when the tables are missing,
        /// when no ID is available for the details, or when the update fails and the user chooses
        /// OK.
        /// </summary>
        private bool WriteHeader(DynamicArray Claim, string responseClaimID, string version, int claimIndex = 1)
        {
            if (_claimAdapter == null)
                return false;

            if (_claimTable == null)
                return false;

            // BHT02 equal to "08" is what the code treats as a ready response. It sets
            // ResponseFlag and stops the request-only columns from being overwritten.
            bool responseIsReady = Claim.Field((int)HipaaRecordCS.BHT02).StringValue == "08";

            // Counts every attempt, including ones that fail later in this method.
            DatabaseUtil.RecordNo++;

            // write new row in [ClaimStatus] table
            _isNewClaim = (_claimTable.Rows.Count < 1);
            // Only Rows[0] is used, because the select by ID returns at most the one header row.
            DataRow row = _isNewClaim ? _claimTable.NewRow() : _claimTable.Rows[0];


            // "Y" for a ready response; otherwise the column is written as an empty value.
            WriteInRow(row, "ResponseFlag", responseIsReady ? "Y" : "");

            // modify existing record if response is not ready
            if (_isNewClaim || (!_isNewClaim && !responseIsReady))
                WriteInRowHeaderInfo(Claim, version, row);

            WriteInRowPayerInfo(Claim, row);

            WriteInRowReceiverInfo(Claim, row);

            WriteInRowProviderInfo(Claim, row);

            WriteInRowSubscriberInfo(Claim, row);

            WriteInRowDependentInfo(Claim, row);

            WriteClaimInfo(Claim, row, claimIndex);


            // write data to database
            try
            {
                // An existing row already belongs to the table, so only a new row is added before
                // the update.
                if (_isNewClaim)
                    _claimTable.Rows.Add(row);

                // One call sends either the INSERT for the added row or the UPDATE for the changed
                // loaded row.
                _claimAdapter.Update(_claimTable);

                // Emptying the table means the next claim in the same batch sees no rows and is
                // inserted as a new header.
                _claimTable.Rows.Clear();

                if (_isNewClaim)
                {
                    // The new ID has to be read back after the insert, since the row in the
                    // DataTable was cleared before this point.
                    _claimId = GetLastID(_claimTableHasPK, ClaimStatusTableName);
                    // The concatenation is empty only when both values are empty, so details are
                    // skipped only when neither value is available.
                    if (string.IsNullOrEmpty(_claimId + responseClaimID))
                    {
                        LogCS.Instance.ErrorMessage("Claim details will not be added.");
                        return false;
                    }
                }
                else
                {
                    // For an existing row, the ID comes from the caller rather than from the row
                    // itself.
                    _claimId = responseClaimID;
                }

                // Reached only after a successful update, so failed writes are not counted.
                if (_isNewClaim)
                    NewRecordsCount++;
                else
                    UpdateRecordCount++;
            }
            catch (Exception ex)
            {
                // clear pending changes
                _claimTable.Rows.Clear();

                string msg = "Error while updating table '" + ClaimStatusTableName + "'" + Environment.NewLine;
                msg += "Error: " + ex.Message + " in method 'WriteHeader'" + Environment.NewLine + Environment.NewLine;

                // Cancel rethrows to the caller's catch. OK returns false, so the details of this
                // claim are not written and the next claim goes on.
                if (LogCS.Instance.LogEvent(msg, MessageBoxButtons.OKCancel, MessageBoxIcon.Stop) == DialogResult.Cancel)
                    throw;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills the interchange, group and transaction columns. Dates and times are stored through
        /// Oconv with a date ("D4/") or time ("MT") code rather than as raw text.
        /// </summary>
        private void WriteInRowHeaderInfo(DynamicArray ClaimStatusRequest, string version, DataRow row)
        {
            WriteInRow(row, "FileName", ClaimStatusRequest.Field((int)HipaaRecordCS.SourceFile).StringValue);
            WriteInRow(row, "TradingPartnerID", ClaimStatusRequest.Field((int)HipaaRecordCS.HI_ISA06).StringValue);
            WriteInRow(row, "TradingPartnerIDQual", ClaimStatusRequest.Field((int)HipaaRecordCS.HI_ISA05).StringValue);

            WriteInRow(row, "FileDate", ClaimStatusRequest.Oconv("D4/", (int)HipaaRecordCS.HI_GS04));
            WriteInRow(row, "FileTime", ClaimStatusRequest.Oconv("MT", (int)HipaaRecordCS.DD_GS05));
            WriteInRow(row, "ProcessDate", ClaimStatusRequest.Oconv("D4/", (int)HipaaRecordCS.DD_StartedDate));
            WriteInRow(row, "ProcessTime", ClaimStatusRequest.Oconv("MT", (int)HipaaRecordCS.DD_StartedTime));
            WriteInRow(row, "Version", version);
            WriteInRow(row, "TransactionID", ClaimStatusRequest.Field((int)HipaaRecordCS.BHT03).StringValue);
            WriteInRow(row, "TraceNumber", ClaimStatusRequest.Field((int)HipaaRecordCS.TraceNumber).StringValue);

            // ISA segment
            WriteInRow(row, "AuthInfoType", ClaimStatusRequest.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 1).StringValue);
            WriteInRow(row, "AuthInfo", ClaimStatusRequest.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 2).StringValue);
            WriteInRow(row, "SecurityInfoType", ClaimStatusRequest.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 3).StringValue);
            WriteInRow(row, "SecurityInfo", ClaimStatusRequest.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 4).StringValue);
            WriteInRow(row, "InterchangeReceiverIDType", ClaimStatusRequest.Field((int)HipaaRecordCS.HI_ISA07).StringValue);
            WriteInRow(row, "InterchangeReceiverID", ClaimStatusRequest.Field((int)HipaaRecordCS.HI_ISA08).StringValue);
            WriteInRow(row, "InterchangeDate", ClaimStatusRequest.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 5).StringValue);
            WriteInRow(row, "InterchangeTime", ClaimStatusRequest.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 6).StringValue);
            WriteInRow(row, "InterchangeControlNo", ClaimStatusRequest.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 7).StringValue);
            WriteInRow(row, "AckRequested", ClaimStatusRequest.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 8).StringValue);

            // GS segment, and ST segment
            WriteInRow(row, "AppSenderCode", ClaimStatusRequest.Field((int)HipaaRecordCS.HI_GS02).StringValue);
            WriteInRow(row, "AppRecieverCode", ClaimStatusRequest.Field((int)HipaaRecordCS.HI_GS03).StringValue);
            // Values 2 and 3 of the same security segment field hold the group and transaction set
            // control numbers.
            WriteInRow(row, "GroupControlNo", ClaimStatusRequest.Value((int)HipaaRecordCS.SecuritySegment, 2).StringValue);
            WriteInRow(row, "TransactionSetControlNo", ClaimStatusRequest.Value((int)HipaaRecordCS.SecuritySegment, 3).StringValue);

        }

        /// <summary>
        /// Always writes the four payer values. The contact, trace and date columns follow only
        /// when response fields are saved.
        /// </summary>
        private void WriteInRowPayerInfo(DynamicArray Claim, DataRow row)
        {
            // payer NM1
            WriteInRow(row, "PayerEntityID", Claim.Value((int)HipaaRecordCS.PayerInfo, 1).StringValue);
            WriteInRow(row, "PayerName", Claim.Value((int)HipaaRecordCS.PayerInfo, 2).StringValue);

            WriteInRow(row, "PayerIdQual", Claim.Value((int)HipaaRecordCS.PayerInfo, 3).StringValue);
            WriteInRow(row, "PayerID", Claim.Value((int)HipaaRecordCS.PayerInfo, 4).StringValue);

            // AAA
            if (!_saveToResponseFields)
                return;

            // payer contact infoid     
            WriteInRow(row, "PayerContact", Claim.Field((int)HipaaRecordCS.PayerContactName).StringValue);

            // Each call fills its column only when the qualifier is found. For example, qualifiers
            // TE and FX fill PayerPhone and PayerFax from their matching value positions and leave
            // PayerExt untouched.
            WritePayerContact(Claim, row, "TE", "PayerPhone");
            WritePayerContact(Claim, row, "EX", "PayerExt");
            WritePayerContact(Claim, row, "FX", "PayerFax");
            WritePayerContact(Claim, row, "EM", "PayerEmail");
            WritePayerContact(Claim, row, "ED", "PayerEDIAccessNo");

            // payer DTP information
            WriteInRow(row, "PayerTraceID", Claim.Field(21).StringValue);
            WriteInRow(row, "PayerReceivedDate", StringFunc.DateFormat(Claim.Value(22, 1).StringValue, "D8"));
            WriteInRow(row, "PayerProcessDate", StringFunc.DateFormat(Claim.Value(22, 2).StringValue, "D8"));
        }

        /// <summary>
        /// Always writes the receiver name and ID from ICR_Info. The batch number, up to ten STC
        /// repetitions and the AMT totals follow only when response fields are saved.
        /// </summary>
        private void WriteInRowReceiverInfo(DynamicArray Claim, DataRow row)
        {
            WriteInRow(row, "ReceiverName", Claim.Value((int)HipaaRecordCS.ICR_Info, 3).StringValue);
            WriteInRow(row, "ReceiverFirstName", Claim.Value((int)HipaaRecordCS.ICR_Info, 4).StringValue);
            WriteInRow(row, "ReceiverMiddleName", Claim.Value((int)HipaaRecordCS.ICR_Info, 5).StringValue);
            WriteInRow(row, "ReceiverSuffix", Claim.Value((int)HipaaRecordCS.ICR_Info, 7).StringValue);
            WriteInRow(row, "ReceiverIDQual", Claim.Value((int)HipaaRecordCS.ICR_Info, 8).StringValue);
            WriteInRow(row, "ReceiverID", Claim.Value((int)HipaaRecordCS.ICR_Info, 9).StringValue);

            // BHT segment
            if (!_saveToResponseFields)
                return;

            WriteInRow(row, "ClaimTransactionBatchNo", Claim.Field(26).StringValue);

            // receiver STC
            for (int index = 1; index <= 10; index++)
            {
                // Value index is the STC repetition in field 27, and subvalue 1 holds its
                // effective date.
                WriteInRow(row, "ReceiverSTC" + index + "EffectiveDate", Claim.Oconv("D4/", 27, index, 1));

                // Subvalues 2 to 4 are the three status composites, and each has three text parts.
                // For example, index 2 and j 3 write ReceiverSTC2EntityID3 from TextValue(27, 2,
                // 4, 3).
                for (int j = 1; j <= 3; j++)
                {
                    int STCValueIndex = j + 1;
                    WriteInRow(row, "ReceiverSTC" + index + "StatusCategory" + j, Claim.TextValue(27, index, STCValueIndex, 1).StringValue);
                    WriteInRow(row, "ReceiverSTC" + index + "Status" + j, Claim.TextValue(27, index, STCValueIndex, 2).StringValue);
                    WriteInRow(row, "ReceiverSTC" + index + "EntityID" + j, Claim.TextValue(27, index, STCValueIndex, 3).StringValue);
                }
                // Subvalues 5 and 6 give the action code and charges, and subvalue 8 gives the
                // message, which is stored only from the first repetition.
                WriteInRow(row, "ReceiverSTC" + index + "ActionCode", Claim.SubValue(27, index, 5).StringValue);
                WriteInRow(row, "ReceiverSTC" + index + "TotalSubmittedCharges", Claim.SubValue(27, index, 6).StringValue);

                // is written only for first segment
                if (index == 1)
                    WriteInRow(row, "ReceiverStatusMessage", Claim.SubValue(27, index, 8).StringValue);
            }

            // receiver AMT
            WriteInRow(row, "ReceiverTotalAcceptedQty", Claim.Value(28, 1).StringValue);
            WriteInRow(row, "ReceiverTotalRejectedQty", Claim.Value(28, 2).StringValue);
            WriteInRow(row, "ReceiverTotalAcceptedAmt", Claim.Value(29, 1).StringValue);
            WriteInRow(row, "ReceiverTotalRejectedAmt", Claim.Value(29, 2).StringValue);
        }

        /// <summary>
        /// Mirrors the receiver writer for the provider, with its own fields 31 to 35; it adds the
        /// REF lookups and uses the same STC layout as field 27.
        /// </summary>
        private void WriteInRowProviderInfo(DynamicArray Claim, DataRow row)
        {
            // provider NM1
            WriteInRow(row, "ProviderName", Claim.Value((int)HipaaRecordCS.IPR_Info, 3).StringValue);
            WriteInRow(row, "ProviderFirstName", Claim.Value((int)HipaaRecordCS.IPR_Info, 4).StringValue);
            WriteInRow(row, "ProviderMiddleName", Claim.Value((int)HipaaRecordCS.IPR_Info, 5).StringValue);
            WriteInRow(row, "ProviderSuffix", Claim.Value((int)HipaaRecordCS.IPR_Info, 7).StringValue);
            WriteInRow(row, "ProviderIDQual", Claim.Value((int)HipaaRecordCS.IPR_Info, 8).StringValue);
            WriteInRow(row, "ProviderID", Claim.Value((int)HipaaRecordCS.IPR_Info, 9).StringValue);

            // AAA
            if (!_saveToResponseFields)
                return;

            WriteInRow(row, "ProviderInfoTraceID", Claim.Field(31).StringValue);

            // provider STC information
            for (int index = 1; index <= 10; index++)
            {
                WriteInRow(row, "ProviderSTC" + index + "EffectiveDate", Claim.Oconv("D4/", 32, index, 1));

                for (int j = 1; j <= 3; j++)
                {
                    int STCValueIndex = j + 1;
                    WriteInRow(row, "ProviderSTC" + index + "StatusCategory" + j, Claim.TextValue(32, index, STCValueIndex, 1).StringValue);
                    WriteInRow(row, "ProviderSTC" + index + "Status" + j, Claim.TextValue(32, index, STCValueIndex, 2).StringValue);
                    WriteInRow(row, "ProviderSTC" + index + "EntityID" + j, Claim.TextValue(32, index, STCValueIndex, 3).StringValue);
                }
                WriteInRow(row, "ProviderSTC" + index + "ActionCode", Claim.SubValue(32, index, 5).StringValue);
                WriteInRow(row, "ProviderSTC" + index + "TotalSubmittedCharges", Claim.SubValue(32, index, 6).StringValue);

                // write it only for the first segment
                if (index == 1)
                    WriteInRow(row, "ProviderStatusMessage", Claim.SubValue(32, index, 8).StringValue);
            }

            // REF segment
            WriteInRowProviderRef(Claim, row, "0B", "ProviderStateLicenseNo");
            // A qualifier missing from field 33 leaves its column unwritten, so an existing row
            // keeps its stored value.
            WriteInRowProviderRef(Claim, row, "1G", "ProviderUPINNo");
            WriteInRowProviderRef(Claim, row, "G2", "ProviderCommercialNo");
            WriteInRowProviderRef(Claim, row, "LU", "ProviderLocationNo");
            WriteInRowProviderRef(Claim, row, "SY", "ProviderSSN");
            WriteInRowProviderRef(Claim, row, "TJ", "ProviderFedTaxID");

            // provider AMT 
            WriteInRow(row, "ProviderTotalAcceptedQty", Claim.Value(34, 1).StringValue);
            WriteInRow(row, "ProviderTotalRejectedQty", Claim.Value(34, 2).StringValue);
            WriteInRow(row, "ProviderTotalAcceptedAmt", Claim.Value(35, 1).StringValue);
            WriteInRow(row, "ProviderTotalRejectedAmt", Claim.Value(35, 2).StringValue);
        }

        /// <summary>
        /// Value 1 of field 33 lists the REF qualifiers and value 2 the matching numbers. If "TJ"
        /// is found at position 3, ProviderFedTaxID gets SubValue(33, 2, 3).
        /// </summary>
        private void WriteInRowProviderRef(DynamicArray Claim, DataRow row, string qualifier, string fieldName)
        {
            int index;

            if (Claim.Value(33, 1).Locate(qualifier, out index, "AL"))
                WriteInRow(row, fieldName, Claim.SubValue(33, 2, index).StringValue);
        }

        /// <summary>
        /// Names and IDs are always written. For a ready response ("08") the function returns
        /// before the birth date and sex, so those columns are not written from a response.
        /// </summary>
        private void WriteInRowSubscriberInfo(DynamicArray Claim, DataRow row)
        {
            WriteInRow(row, "SubscriberName", Claim.Field((int)HipaaRecordCS.SubLastName).StringValue);
            WriteInRow(row, "SubscriberFirstName", Claim.Field((int)HipaaRecordCS.SubFirstName).StringValue);
            WriteInRow(row, "SubscriberMiddleName", Claim.Field((int)HipaaRecordCS.SubMiddleName).StringValue);
            WriteInRow(row, "SubscriberSuffix", Claim.Field((int)HipaaRecordCS.SubSuffix).StringValue);
            WriteInRow(row, "SubscriberIDQual", Claim.Field((int)HipaaRecordCS.SubIDCodeQualifier).StringValue);
            WriteInRow(row, "SubscriberID", Claim.Field((int)HipaaRecordCS.SubID).StringValue);

            if (Claim.Field((int)HipaaRecordCS.BHT02).StringValue == "08")
                return;

            WriteInRow(row, "SubscriberBirthDate", Claim.Oconv("D4/", (int)HipaaRecordCS.SubDob));
            WriteInRow(row, "SubscriberSex", Claim.Field((int)HipaaRecordCS.SubSex).StringValue);
        }

        /// <summary>
        /// Same rule as the subscriber writer: birth date and sex are skipped for a ready response.
        /// </summary>
        private void WriteInRowDependentInfo(DynamicArray Claim, DataRow row)
        {
            WriteInRow(row, "DependentName", Claim.Field((int)HipaaRecordCS.DepLastName).StringValue);
            WriteInRow(row, "DependentFirstName", Claim.Field((int)HipaaRecordCS.DepFirstName).StringValue);
            WriteInRow(row, "DependentMiddleName", Claim.Field((int)HipaaRecordCS.DepMiddleName).StringValue);
            WriteInRow(row, "DependentSuffix", Claim.Field((int)HipaaRecordCS.DepSuffix).StringValue);
            WriteInRow(row, "DependentIDQual", Claim.Field((int)HipaaRecordCS.DepIDCodeQualifier).StringValue);
            WriteInRow(row, "DependentID", Claim.Field((int)HipaaRecordCS.DepID).StringValue);

            if (Claim.Field((int)HipaaRecordCS.BHT02).StringValue == "08")
                return;

            WriteInRow(row, "DependentBirthDate", Claim.Oconv("D4/", (int)HipaaRecordCS.DepDob));
            WriteInRow(row, "DependentSex", Claim.Field((int)HipaaRecordCS.DepSex).StringValue);

        }

        /// <summary>
        /// Reads the REF numbers, charges, service dates and SendState of one claim, and the
        /// response values when they are saved. claimIndex selects which claim of a multi-claim
        /// record is read.
        /// </summary>
        private void WriteClaimInfo(DynamicArray Claim, DataRow row, int claimIndex = 1)
        {
            #region Fill in claim data
            // claim info
            WriteClaimInfoREF(Claim, row, "1K", "PayerClaimNo", claimIndex);
            // Each REF column is written only when its qualifier appears among this claim's
            // qualifiers.
            WriteClaimInfoREF(Claim, row, "BLT", "BillType", claimIndex);
            WriteClaimInfoREF(Claim, row, "EA", "MedicalRecordNo", claimIndex);
            WriteClaimInfoREF(Claim, row, "EJ", "PatientControlNo", claimIndex);
            WriteClaimInfoREF(Claim, row, "6P", "GroupNo", claimIndex);
            WriteClaimInfoREF(Claim, row, "LU", "LocationNo", claimIndex);
            WriteClaimInfoREF(Claim, row, "XZ", "PharmacyPrescriptionNo", claimIndex);
            WriteClaimInfoREF(Claim, row, "D9", "ClaimNo", claimIndex);

            // Charges are skipped for a ready response, so an update from a response keeps the
            // charge that the request wrote.
            if (Claim.Field((int)HipaaRecordCS.BHT02).StringValue != "08")
                WriteInRow(row, "ClaimCharges", Claim.Oconv("MR2", (int)HipaaRecordCS.ClaimChargeAmount));

            WriteInRow(row, "ServiceDateFrom", Claim.Oconv("D4/", (int)HipaaRecordCS.ClaimServiceDateFrom, claimIndex));
            WriteInRow(row, "ServiceDateTo", Claim.Oconv("D4/", (int)HipaaRecordCS.ClaimServiceDateTo, claimIndex));

            // cleared on request creation
            WriteInRow(row, "SendState", Claim.Field(116).StringValue);
            #endregion Fill in claim data

            // Only adds columns on top of the request values; WriteResponseInClaimRecord calls the
            // same method directly, whatever this setting is.
            if (_saveToResponseFields)
                SaveResponseClaimInfo(Claim, row, claimIndex);
        }

        /// <summary>
        /// Writes up to ten STC repetitions of one claim from fields 100 to 111, indexed by claim
        /// and then repetition. It ends with the VoucherID REF.
        /// </summary>
        private void SaveResponseClaimInfo(DynamicArray Claim, DataRow row, int claimIndex = 1)
        {
            for (int i = 1; i <= 10; i++)
            {
                // Repetition 1 uses the bare column names, and later ones are prefixed: i = 3
                // writes STC3Status, STC3PaidAmount and so on.
                string stcPrefix = i == 1 ? "" : "STC" + i;

                // cleared on response creation
                WriteInRow(row, stcPrefix + "StatusCategory", Claim.TextValue(100, claimIndex, i, 1).StringValue);
                WriteInRow(row, stcPrefix + "Status", Claim.TextValue(101, claimIndex, i, 1).StringValue);
                WriteInRow(row, stcPrefix + "EntityID", Claim.TextValue(102, claimIndex, i, 1).StringValue);
                WriteInRow(row, stcPrefix + "EffectiveDate", Claim.Oconv("D4/", 103, claimIndex, i));
                WriteInRow(row, stcPrefix + "AdjudicationDate", Claim.Oconv("D4/", 106, claimIndex, i));
                WriteInRow(row, stcPrefix + "PaidAmount", Claim.Oconv("MR2", 105, claimIndex, i));
                WriteInRow(row, stcPrefix + "PaidDate", Claim.Oconv("D4/", 108, claimIndex, i));
                WriteInRow(row, stcPrefix + "CheckNo", Claim.SubValue(109, claimIndex, i).StringValue);
                WriteInRow(row, stcPrefix + "ActionCode", Claim.SubValue(110, claimIndex, i).StringValue);
                WriteInRow(row, stcPrefix + "SubmittedCharges", Claim.Oconv("MR2", 104, claimIndex, i));

                // STC5 
                if (i == 1)
                    WriteInRow(row, stcPrefix + "StatusMessage", Claim.SubValue(111, claimIndex, 1).StringValue);

                // The payment method is taken only from the first repetition's subvalue.
                if (i == 1)
                    WriteInRow(row, "PaymentMethod", Claim.SubValue(107, claimIndex, 1).StringValue);

                // Subvalue count of field 100 at this claim and repetition. The first text part is
                // the main status, so further parts become the numbered additional columns.
                int additionalCnt = Claim.SubValue(100, claimIndex, i).count;
                // j starts at 2 because part 1 is already written above. With three parts, j = 2
                // and j = 3 write the suffixes 1 and 2, such as AddStatusCategory1 and
                // AddStatusCategory2.
                for (int j = 2; j <= additionalCnt; j++)
                {
                    string suffix = (j - 1).ToString(StringFunc.EngCulture);
                    WriteInRow(row, stcPrefix + "AddStatusCategory" + suffix, Claim.TextValue(100, claimIndex, i, j).StringValue);
                    WriteInRow(row, stcPrefix + "AddStatus" + suffix, Claim.TextValue(101, claimIndex, i, j).StringValue);
                    WriteInRow(row, stcPrefix + "AddEntityID" + suffix, Claim.TextValue(102, claimIndex, i, j).StringValue);
                }
            }

            // REF segment
            WriteClaimInfoREF(Claim, row, "VV", "VoucherID", claimIndex);
        }

        /// <summary>
        /// Finds the qualifier's position in the claim's qualifier value and reads the number at
        /// the same position of the claim's value field. If nothing is found, nothing is written.
        /// </summary>
        private void WriteClaimInfoREF(DynamicArray Claim, DataRow row, string qual, string fieldName, int claimIndex)
        {
            int index;

            if (Claim.Value((int)HipaaRecordCS.DetailInfoQual, claimIndex).Locate(qual, out index, "AL"))
                WriteInRow(row, fieldName, Claim.SubValue((int)HipaaRecordCS.DetailInfoValue, claimIndex, index).StringValue);
        }

        /// <summary>
        /// Qualifiers sit in one field and numbers in another, at matching value positions; a
        /// missing qualifier leaves the column unwritten.
        /// </summary>
        private void WritePayerContact(DynamicArray Claim, DataRow row, string qualifier, string fieldName)
        {
            int index;
            if (Claim.Field((int)HipaaRecordCS.PayerCommunicationNumberQualifier).Locate(qualifier, out index, "AL"))
                WriteInRow(row, fieldName, Claim.Value((int)HipaaRecordCS.PayerCommunicationNumber, index).StringValue);
        }
        #endregion Claim Table

        #region Details Table

        /// <summary>
        /// Builds the detail adapter the same way InitializeHeader builds the header adapter, but
        /// filters on ClaimID, so every line of one header is loaded.
        /// </summary>
        private bool InitializeDetails(string id)
        {
            bool needUpdateCmd = !string.IsNullOrEmpty(id);
            // ORDER BY ID keeps the loaded rows in the order they were inserted, which
            // WriteDetails and WriteResponseInClaimRecord rely on to match rows to line positions.
            string cmd = "SELECT " + _detailsFields + " FROM " + StatusDetailsTableName +
                " where " + (needUpdateCmd ? "ClaimID=" + ToSqlValue(id) : "1=0") + " ORDER BY ID";

            try
            {
                // create select command to select records
                DbCommand selectCmd;
                // The previous adapter's select command is disposed through the adapter, because
                // this method keeps no separate field for it.
                _detailsAdapter?.SelectCommand?.Dispose();
                _detailsAdapter?.Dispose();
                selectCmd = provider.CreateCommand();
                if (selectCmd != null)
                {
                    selectCmd.CommandText = cmd;
                    selectCmd.Connection = CurrentConnection;
                }
                else
                {
                    LogCS.Instance.ErrorMessage("Write to detail table: can't create a command");
                    return false;
                }

                _detailsAdapter = provider.CreateDataAdapter();
                if (_detailsAdapter != null)
                {
                    _detailsAdapter.SelectCommand = selectCmd;
                }
                else
                {
                    LogCS.Instance.ErrorMessage("Write to detail table: can't create a data adapter");
                    return false;
                }

                DbCommandBuilder builder = provider.CreateCommandBuilder();
                if (builder != null)
                {
                    builder.DataAdapter = _detailsAdapter;
                    _detailsAdapter.InsertCommand = builder.GetInsertCommand();

                    // As in the header table, an update command is generated only when there is an
                    // ID whose rows could change.
                    if (needUpdateCmd)
                        _detailsAdapter.UpdateCommand = builder.GetUpdateCommand();
                }
                else
                {
                    LogCS.Instance.ErrorMessage("Write to detail table: can't create a command builder");
                    return false;
                }

                _detailsTable = new DataTable();
                // Schema first, so a claim without lines still gets a table with every column
                // ready for NewRow.
                _detailsAdapter.FillSchema(_detailsTable, SchemaType.Mapped);
                _detailsAdapter.Fill(_detailsTable);
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
                // The failing SQL is logged as well, which shows the field list and the ID used.
                LogCS.Instance.ErrorMessage(cmd);
                return false;
            }

            return true;
        }

        private void WriteInLineRow(DataRow row, int line, string currentField, string currentValue)
        {
            // Every detail column goes through the shared helper with the detail table and its
            // dictionary, and the claim line index is passed along.
            WriteInTableRow(_detailsTable, row, mDictDetailTable, StatusDetailsTableName, "WriteDetails",
                currentField, currentValue, LogCS.Instance, line);
        }

        /// <summary>
        /// Writes one detail row per procedure line of the claim. All rows are sent in a single
        /// adapter update, and the table is cleared afterwards so the next claim starts empty.
        /// </summary>
        private void WriteDetails(DynamicArray Claim, int claimIndex = 1)
        {
            // The line count comes from the procedures (field 66) at this claim index.
            for (int lineNo = 1; lineNo <= Claim.Value((int)HipaaRecordCS.LineProcedureCode, claimIndex).count; lineNo++)
            {
                DataRow row;
                bool needAddRow;
                if (!_isNewClaim && _detailsTable.Rows.Count >= lineNo)
                {
                    row = _detailsTable.Rows[lineNo - 1];
                    needAddRow = false;
                }
                else
                {
                    row = _detailsTable.NewRow();
                    needAddRow = true;
                }

                // Every line, new or reused, is tied to the header that WriteHeader has just
                // written.
                WriteInLineRow(row, lineNo, "ClaimID", _claimId);
                WriteInLineRow(row, lineNo, "ProcedureIDQual", Claim.TextValue((int)HipaaRecordCS.LineProcedureCode, claimIndex, lineNo, 1).StringValue);
                WriteInLineRow(row, lineNo, "ProcedureID", Claim.TextValue((int)HipaaRecordCS.LineProcedureCode, claimIndex, lineNo, 2).StringValue);
                WriteInLineRow(row, lineNo, "LineCharge", Claim.Oconv("MR2", (int)HipaaRecordCS.LineAmountTotal, claimIndex, lineNo));
                WriteInLineRow(row, lineNo, "RevenueCode", Claim.SubValue((int)HipaaRecordCS.LineRevenueCode, claimIndex, lineNo).StringValue);
                WriteInLineRow(row, lineNo, "QuantityOfUnits", Claim.SubValue((int)HipaaRecordCS.LineUnitCount, claimIndex, lineNo).StringValue);
                WriteInLineRow(row, lineNo, "ServiceDateFrom", Claim.Oconv("D4/", (int)HipaaRecordCS.ServiceDateFrom, claimIndex, lineNo));
                WriteInLineRow(row, lineNo, "ServiceDateTo", Claim.Oconv("D4/", (int)HipaaRecordCS.ServiceDateTo, claimIndex, lineNo));
                WriteInLineRow(row, lineNo, "LineItemControlNo", Claim.SubValue((int)HipaaRecordCS.LineItemControlNumber, claimIndex, lineNo).StringValue);
                // The prescription number is read by line index alone, without the claim index
                // that the other columns use.
                WriteInLineRow(row, lineNo, "PharmacyPrescriptionNo", Claim.Value((int)HipaaRecordCS.PharmacyPrescriptionNumber, lineNo).StringValue);

                // save response values
                if (_saveToResponseFields)
                    SaveResponseDetails(Claim, row, claimIndex, lineNo);

                try
                {
                    // Only new rows are added; reused rows already belong to the table and only
                    // their changed values are sent.
                    if (needAddRow)
                        _detailsTable.Rows.Add(row);
                }
                catch (Exception ex)
                {
                    string msg = "Error while updating table '" + StatusDetailsTableName + "'" + Environment.NewLine;
                    msg += "Error: " + ex.Message + " in method 'WriteDetails'" + Environment.NewLine + Environment.NewLine;
                    msg += "Line: " + lineNo;

                    // Cancel rethrows to the caller's catch, which returns false. OK skips only
                    // this line's row and goes on with the next line.
                    if (LogCS.Instance.LogEvent(msg, MessageBoxButtons.OKCancel, MessageBoxIcon.Stop) == DialogResult.Cancel)
                        throw;
                }
            }

            // update claim detail table
            try
            {
                // A single update sends the inserts and updates for all lines of this claim at
                // once.
                _detailsAdapter.Update(_detailsTable);

                _detailsTable.Rows.Clear();
            }
            catch (Exception ex)
            {
                // clear pending changes
                _detailsTable.Rows.Clear();

                string msg = "Error while updating table '" + StatusDetailsTableName + "'" + Environment.NewLine;
                msg += "Error: " + ex.Message + " in method 'WriteDetails'" + Environment.NewLine + Environment.NewLine;

                // Cancel rethrows to the caller; OK drops the pending lines and returns normally,
                // so the header stays written without them.
                if (LogCS.Instance.LogEvent(msg, MessageBoxButtons.OKCancel, MessageBoxIcon.Stop) == DialogResult.Cancel)
                    throw;
            }
        }

        /// <summary>
        /// Writes up to ten STC repetitions for one claim line from fields 119 to 135, indexed by
        /// claim, line and repetition. As in the header, repetition 1 uses bare names: i = 2 writes
        /// STC2Status from TextValue(121, claimIndex, line, 2).
        /// </summary>
        private void SaveResponseDetails(DynamicArray Claim, DataRow row, int claimIndex, int claimLineIndex)
        {
            for (int i = 1; i <= 10; i++)
            {
                string stcPrefix = i == 1 ? "" : "STC" + i;
                WriteInLineRow(row, claimLineIndex, stcPrefix + "StatusCategory", Claim.TextValue(120, claimIndex, claimLineIndex, i).StringValue);
                WriteInLineRow(row, claimLineIndex, stcPrefix + "Status", Claim.TextValue(121, claimIndex, claimLineIndex, i).StringValue);
                WriteInLineRow(row, claimLineIndex, stcPrefix + "EntityID", Claim.TextValue(122, claimIndex, claimLineIndex, i).StringValue);
                WriteInLineRow(row, claimLineIndex, stcPrefix + "CodeListQualifier", Claim.TextValue(119, claimIndex, claimLineIndex, i).StringValue);
                WriteInLineRow(row, claimLineIndex, stcPrefix + "EffectiveDate", Claim.Oconv("D4/", 123, claimIndex, claimLineIndex, i));
                WriteInLineRow(row, claimLineIndex, stcPrefix + "ActionCode", Claim.TextValue(135, claimIndex, claimLineIndex, i).StringValue);
                WriteInLineRow(row, claimLineIndex, stcPrefix + "BilledAmount", Claim.Oconv("MR2", 124, claimIndex, claimLineIndex, i));
                WriteInLineRow(row, claimLineIndex, stcPrefix + "PaidAmount", Claim.Oconv("MR2", 125, claimIndex, claimLineIndex, i));
                WriteInLineRow(row, claimLineIndex, stcPrefix + "AddStatusCategory1", Claim.TextValue(126, claimIndex, claimLineIndex, i).StringValue);
                WriteInLineRow(row, claimLineIndex, stcPrefix + "AddStatus1", Claim.TextValue(127, claimIndex, claimLineIndex, i).StringValue);
                WriteInLineRow(row, claimLineIndex, stcPrefix + "AddEntityID1", Claim.TextValue(128, claimIndex, claimLineIndex, i).StringValue);
                WriteInLineRow(row, claimLineIndex, stcPrefix + "AddCodeListQualifier1", Claim.TextValue(129, claimIndex, claimLineIndex, i).StringValue);
                WriteInLineRow(row, claimLineIndex, stcPrefix + "AddStatusCategory2", Claim.TextValue(130, claimIndex, claimLineIndex, i).StringValue);
                WriteInLineRow(row, claimLineIndex, stcPrefix + "AddStatus2", Claim.TextValue(131, claimIndex, claimLineIndex, i).StringValue);
                WriteInLineRow(row, claimLineIndex, stcPrefix + "AddEntityID2", Claim.TextValue(132, claimIndex, claimLineIndex, i).StringValue);
                WriteInLineRow(row, claimLineIndex, stcPrefix + "AddCodeListQualifier2", Claim.TextValue(133, claimIndex, claimLineIndex, i).StringValue);
                WriteInLineRow(row, claimLineIndex, stcPrefix + "Message", Claim.TextValue(134, claimIndex, claimLineIndex, i).StringValue);
            }
        }

        #endregion Details Table

        /// <summary>
        /// Sets SendState to the integer value of status and ResponseID to responseID on every
        /// header row whose TransactionID equals TRN. It uses the mapped column names from the
        /// header dictionary, so Initialize must have loaded that dictionary.
        /// </summary>
        public void UpdateResponseInfoInRequest(string TRN, RequestStatus status, string responseID)
        {
            string query = string.Empty;
            try
            {
                // An empty TRN returns without logging, since no row could be matched.
                if (string.IsNullOrEmpty(TRN))
                    return;

                string transactionIdField = "TransactionID";
                // Each of the three columns must be present in the dictionary; a missing one is
                // logged and the update is skipped rather than run against an unknown column.
                if (!mDictClaimTable.ContainsKey(transactionIdField))
                {
                    var msg = string.Format("Table {0} doesn't contain field '{1}'", ClaimStatusTableName, transactionIdField);
                    LogCS.Instance.LogEvent(msg);
                    return;
                }

                string responseIdField = "ResponseID";
                if (!mDictClaimTable.ContainsKey(responseIdField))
                {
                    var msg = string.Format("Table {0} doesn't contain field '{1}'", ClaimStatusTableName, responseIdField);
                    LogCS.Instance.LogEvent(msg);
                    return;
                }

                string sendStateField = "SendState";
                if (!mDictClaimTable.ContainsKey(sendStateField))
                {
                    var msg = string.Format("Table {0} doesn't contain field '{1}'", ClaimStatusTableName, sendStateField);
                    LogCS.Instance.LogEvent(msg);
                    return;
                }

                // ResponseID goes through ToSqlValue, so "123" is stored unquoted and an empty ID
                // becomes NULL. TRN is escaped and quoted, and SendState is written as a plain
                // number.
                query = String.Format("UPDATE {0} SET {1}={2}, {3}={4} WHERE {5} = '{6}'",
                    ClaimStatusTableName, mDictClaimTable["SendState"], (int)status,
                    mDictClaimTable[responseIdField], ToSqlValue(responseID), mDictClaimTable[transactionIdField], EscapeSql(TRN));
                int nRows = ExecuteCommand(query, false);
                // Zero rows means no request row carries this transaction ID; the change is only
                // logged, not reported to the caller.
                if (nRows == 0)
                    LogCS.Instance.LogEvent("\tRecords are not updated: SendState was not changed!");
                else
                    LogCS.Instance.LogEvent("\t" + nRows + " records are updated: SendState is changed to " + status.ToString());
            }
            catch (Exception ex)
            {
                string msg = "Error while updating status: " + Environment.NewLine;
                // The query text is included only when the error came after it was built, for
                // example in ExecuteCommand rather than in the dictionary checks.
                if (query != string.Empty)
                    msg += "Command: " + query + Environment.NewLine;
                msg += ex.Message;

                LogCS.Instance.ErrorMessage(ex);
                LogCS.Instance.ErrorMessage(msg, ex.GetType().ToString());
            }
        }
    }
}
