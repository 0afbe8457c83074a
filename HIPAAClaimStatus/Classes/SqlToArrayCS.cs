/*
 * Reads claim status header rows and their detail rows from two configured tables and unpacks each
 * mapped column into positions of a DynamicArray. It also writes status, trading partner and file
 * name changes back with UPDATE statements. OpenConnection reuses an open connection, or opens one
 * and runs Initialize to rebuild the shared command and adapter; the read methods build their own
 * command and adapter for each query. Column lookup goes through the mDictClaimTable and
 * mDictDetailTable dictionaries, which map application field names to database column names.
 * FieldInString turns a cell into text, formatting dates and numbers, and FieldInArray or Iconv
 * store that text in an array element. The update methods assemble SQL text with SqlQuote and
 * SqlInList, run it through ExecuteCommand, log the affected row count, and log errors instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using DynamicArrayNamespace;
using HIPAABase.Messages;

namespace HIPAAClaimStatus.Classes
{
    /// <summary>
    /// This is a descendant of a DatabaseCS. 
    /// It provides communication with SQL server to get and save data
    /// in proper format. 
    /// </summary>
    internal class SqlToArrayCS : DatabaseCS
    {
        #region - Class Variables -
        /// <summary>
        /// _itemClaimStatus is a DynamicArray that sends data between layers of application.
        /// </summary>
        protected DynamicArray _itemClaimStatus;

        /// <summary>
        /// Combines a connection, transaction, data fields and a command.
        /// </summary>
        protected DbCommand _command;

        /// <summary>
        /// Moves data between a data source and a DataSet. 
        /// </summary>
        protected DbDataAdapter _adapter;

        #endregion

        #region - Constructors -
        /// <summary>
        /// Constructors
        /// </summary>
        public SqlToArrayCS()
        {
            // Runs for both constructors, because the DatabaseCS overload chains here through
            // this() before it copies any settings.
            LoadCollections();
        }

        /// <summary>
        /// Constructors
        /// </summary>
        public SqlToArrayCS(DatabaseCS db)
            : this()
        {
            // A null db leaves the object with only what LoadCollections set up: no connection, no
            // table names, and no command or adapter until OpenConnection calls Initialize.
            if (db == null)
            {
                return;
            }

            // Takes over provider, connection, database type and both table names from db, so the
            // queries built here run against the same tables as db.
            provider = db.provider;
            CurrentConnection = db.CurrentConnection;
            IsOracle = db.IsOracle;
            ServerType = db.ServerType;
            ClaimStatusTableName = db.ClaimStatusTableName;
            StatusDetailsTableName = db.StatusDetailsTableName;
            // Builds _command and _adapter on the copied connection with CheckSettings enabled; a
            // failure is only logged inside Initialize, and the constructor still completes.
            Initialize();
        }
        #endregion

        #region - Protected -

        /// <summary>
        /// Check myConnection and open it if necessary.
        /// </summary>
        protected bool OpenConnection(bool checkTableNames = true)
        {
            // Fast path: an open connection is reused as it is, and Initialize is not run again,
            // so _command and _adapter keep whatever state they already had.
            if (CurrentConnection != null)
            {
                if (CurrentConnection.State == ConnectionState.Open)
                {
                    return true;
                }
            }
            // Short-circuit evaluation: Initialize runs only after OpenDataConnection succeeds,
            // and either failure makes the result false. checkTableNames is passed on to decide
            // whether CheckSettings gates the setup.
            return OpenDataConnection() && Initialize(checkTableNames);
        }

        /// <summary>
        /// Initialized in constructor and also before data transfer from/into database
        /// </summary>
        protected bool Initialize(bool checkTableNames = true)
        {
            // Any exception from CheckSettings or from the provider factory becomes a logged
            // false, so callers only have to test the return value.
            try
            {
                if (checkTableNames)
                {
                    // When the settings check fails, nothing is created and _command and _adapter
                    // keep their previous values.
                    if (!CheckSettings())
                    {
                        return false;
                    }
                }

                // Create a command for the connection
                _command = provider.CreateCommand();
                // A null command from the provider is treated as a setup failure, logged, and
                // stops the method before the adapter is created.
                if (_command == null)
                {
                    LogCS.Instance.ErrorMessage("Read data from SQL: can't create a command");
                    return false;
                }

                // The command is bound to whatever CurrentConnection holds at this moment, so
                // Initialize has to run after the connection is assigned or opened.
                _command.Connection = CurrentConnection;

                // Create a DataAdapter for the command
                _adapter = provider.CreateDataAdapter();
                // The adapter gets no SelectCommand here. Each user of _adapter has to attach a
                // command before calling Fill.
                if (_adapter == null)
                {
                    LogCS.Instance.ErrorMessage("Read data from SQL: can't create a data adapter");
                    return false;
                }
            }
            catch (Exception E)
            {
                // Logged through the exception overload; the caller sees only false.
                LogCS.Instance.ErrorMessage(E);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Close all data access objects: connection, command, data adapter
        /// </summary>
        protected void CloseConnection()
        {
            // Releases the adapter, then the command, then the connection, and sets each field to
            // null. A second call therefore does nothing, and the next OpenConnection call
            // rebuilds everything.
            if (_adapter != null)
            {
                _adapter.Dispose();
                _adapter = null;
            }

            if (_command != null)
            {
                _command.Dispose();
                _command = null;
            }

            if (CurrentConnection != null)
            {
                // A connection that is not open is not closed or disposed here, only dropped by
                // the null assignment below.
                if (CurrentConnection.State == ConnectionState.Open)
                {
                    CurrentConnection.Close();
                    CurrentConnection.Dispose();
                }
                // With the connection field null, OpenConnection skips its fast path and calls
                // OpenDataConnection the next time.
                CurrentConnection = null;
            }
        }

		#endregion

		#region Public

		/// <summary>
		/// Read record matched the unique (within period) ID and returns DynamicArray
		/// </summary>
		public DynamicArray RecordFromSQL(string ID)
        {
            // Local command and adapter, not the _command and _adapter fields, so this method's
            // objects are disposed in finally without touching the shared ones.
            DataTable dt = null, details = null;
            DbCommand command = null;
            DbDataAdapter adapter = null;

            // Returns null on any failure (connection, table names, provider factory or
            // exception). It returns an empty DynamicArray when no header row matches, and
            // otherwise one claim filled at claim index 1 with its detail lines.
            try
            {
                // Check connection
                if (!OpenConnection())
                {
                    return null;
                }
                // Both table names are required because the header query and the detail query each
                // need one.
                if (string.IsNullOrEmpty(ClaimStatusTableName) || string.IsNullOrEmpty(StatusDetailsTableName))
                {
                    LogCS.Instance.ErrorMessage("Read record from SQL: can't get table names");
                    return null;
                }

                // Get header
                // Create and fill a DataTable
                command = provider.CreateCommand();
                if (command == null)
                {
                    LogCS.Instance.ErrorMessage("Read record from SQL: can't create a command object");
                    return null;
                }

                command.Connection = CurrentConnection;
                // The ID is placed inside a quoted literal after SqlQuote doubles its single
                // quotes; for example, a'b is sent as 'a''b'.
                command.CommandText = "Select * from " + ClaimStatusTableName + " where ID ='" + SqlQuote(ID) + "'";

                adapter = provider.CreateDataAdapter();
                if (adapter == null)
                {
                    LogCS.Instance.ErrorMessage("Read record from SQL: can't create a data adapter object");
                    return null;
                }
                adapter.SelectCommand = command;
                dt = new DataTable();
                // Fill loads every matching header row, but only the first one is used below.
                adapter.Fill(dt);

                DynamicArray Claim = new DynamicArray();
                // A missing record is reported to the user in an information box and returns an
                // empty array rather than null. Callers can therefore tell "not found" apart from
                // an error.
                if (dt.Rows.Count == 0)
                {
                    HIPAAMessageBox.ShowInformation("Record not found:'" + ID + "'");
                    return Claim;
                }
                // Get the detail data from table
                GetHeaderData(dt.Rows[0], Claim);
                // ItemID comes from the argument, not from a column of the row.
                Claim.ItemID = ID;

                // Get the details
                command.CommandText = "Select * from " + StatusDetailsTableName + " where ClaimID ='" + SqlQuote(ID) + "'";

                // The header's adapter is released before the details get their own, which is
                // released in finally.
                adapter.Dispose();
                adapter = provider.CreateDataAdapter();
                if (adapter == null)
                {
                    LogCS.Instance.ErrorMessage("Read line records from SQL: can't create a data adapter object");
                    return null;
                }
                adapter.SelectCommand = command;
                details = new DataTable();
                // Each detail row whose ClaimID equals the header ID becomes one numbered line
                // under claim index 1 in GetDetailsData.
                adapter.Fill(details);

                // Get the details
                GetDetailsData(details, Claim);

                return Claim;
            }
            catch (Exception E)
            {
                // clean-up needed!
                if (dt != null)
                {
                    dt.Dispose();
                }
                if (details != null)
                {
                    details.Dispose();
                }

                // Logs the message together with the exception type name; the caller receives
                // null.
                LogCS.Instance.ErrorMessage("Error in method RecordFromSQL." + Environment.NewLine + E.Message, E.GetType().ToString());
                return null;
            }
            finally
            {
                // The finally block runs on every exit, including the early null returns and the
                // empty-claim return, so whatever objects were created are released.
                if (command != null)
                {
                    command.Dispose();
                }
                if (adapter != null)
                {
                    adapter.Dispose();
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
                if (details != null)
                {
                    details.Dispose();
                }
                dt = null;
                details = null;
            }
        }

        /// <summary>
        /// Read records matched the unique (within period) ResponseID and returns DynamicArray with responses inside.
        /// </summary>
        public DynamicArray GetResponsesFromSQLByResponseId(string responseId)
        {
            DataTable dt = null, details = null;
            DbCommand command = null;
            DbDataAdapter adapter = null;

            // Unlike RecordFromSQL, this collects every header row with the given ResponseID and
            // ResponseFlag 'Y' into one DynamicArray, each row at its own claim index.
            try
            {
                // Check connection
                if (!OpenConnection())
                {
                    return null;
                }

                if (string.IsNullOrEmpty(ClaimStatusTableName) || string.IsNullOrEmpty(StatusDetailsTableName))
                {
                    LogCS.Instance.ErrorMessage("Read record from SQL: can't get table names");
                    return null;
                }

                // Get header
                // Create and fill a DataTable
                command = provider.CreateCommand();
                if (command == null)
                {
                    LogCS.Instance.ErrorMessage("Read record from SQL: can't create a command object");
                    return null;
                }

                command.Connection = CurrentConnection;
                // ResponseFlag = 'Y' limits the read to response rows, the same filter
                // UpdateFileNameWithPayloadIdInResponse uses when it writes file names.
                command.CommandText = "SELECT * FROM " + ClaimStatusTableName + " where ResponseID = '" + SqlQuote(responseId) + "' AND ResponseFlag = 'Y'";

                adapter = provider.CreateDataAdapter();
                if (adapter == null)
                {
                    LogCS.Instance.ErrorMessage("Read record from SQL: can't create a data adapter object");
                    return null;
                }

                adapter.SelectCommand = command;
                dt = new DataTable();
                adapter.Fill(dt);

                DynamicArray recordItem = new DynamicArray();
                // No matching row shows an information box and returns an empty array, as in
                // RecordFromSQL.
                if (dt.Rows.Count == 0)
                {
                    HIPAAMessageBox.ShowInformation("Record not found with ResponseID:'" + responseId + "'");
                    return recordItem;
                }

                // Row positions start at 0 and claim indexes at 1, so row 0 becomes claim 1 and
                // row 2 becomes claim 3. Only WriteClaimInfo and GetDetailsData use the index. The
                // payer, receiver, provider, subscriber and dependent parts go to fixed positions,
                // so a later row overwrites them wherever its column is non-blank.
                for (int claimIndex = 0; claimIndex < dt.Rows.Count; claimIndex++)
                {
                    int currentClaimIndex = claimIndex + 1;
                    // Get the detail data from table
                    GetHeaderData(dt.Rows[claimIndex], recordItem, currentClaimIndex);

                    // Get the details
                    command.CommandText = "SELECT * FROM " + StatusDetailsTableName + " where ClaimID ='" + SqlQuote(dt.Rows[claimIndex]["ID"]?.ToString()) + "'";

                    // The single command object is reused with new text on each pass, and only the
                    // adapter is replaced. The detail query keys on the header row's own ID
                    // column; a DBNull ID yields an empty string there.
                    adapter.Dispose();
                    adapter = provider.CreateDataAdapter();
                    if (adapter == null)
                    {
                        LogCS.Instance.ErrorMessage("Read line records from SQL: can't create a data adapter object");
                        return null;
                    }
                    adapter.SelectCommand = command;
                    // details is reassigned on every pass, the earlier table released first. The
                    // final table is disposed in finally.
                    details?.Dispose();
                    details = new DataTable();
                    adapter.Fill(details);

                    // Get the details
                    GetDetailsData(details, recordItem, currentClaimIndex);
                }

                return recordItem;
            }
            catch (Exception E)
            {
                // Any exception ends the whole read with null, even if some claims were already
                // filled.
                LogCS.Instance.ErrorMessage("Error in method GetResponsesFromSQLByResponseId." + Environment.NewLine + E.Message, E.GetType().ToString());
                return null;
            }
            finally
            {
                // The final adapter and details table are released here; the ones from earlier
                // passes were disposed inside the loop.
                command?.Dispose();
                adapter?.Dispose();
                dt?.Dispose();
                dt = null;
                details?.Dispose();
                details = null;
            }
        }

        /// <summary>
        /// Fills DynamicArray with data from row
        /// </summary>
        protected void GetHeaderData(DataRow row, DynamicArray recordItem, int claimIndex = 1)
        {
            // Info is spread in separate methods for better readability

            // Write Header record
            WriteInRowHeaderInfo(recordItem, row);

            // Write Payer data
            WriteInRowPayerInfo(recordItem, row);

            // Write Receiver data
            WriteInRowReceiverInfo(recordItem, row);

            // Write Provider RowInfo
            WriteInRowProviderInfo(recordItem, row);

            // Write Subscriber data
            WriteInRowSubscriberInfo(recordItem, row);

            // Write Dependent Info
            WriteInRowDependentInfo(recordItem, row);

            // Write Claim Info
            WriteClaimInfo(recordItem, row, claimIndex);
        }

        /// <summary>
        /// Write in row ISA and GS records
        /// </summary>
        private void WriteInRowHeaderInfo(DynamicArray Claim, DataRow row)
        {
            // ISA and GS values go to top-level fields. Security and interchange values go to
            // subvalues 1 to 8 of value 1 of SecuritySegment, and the group and transaction set
            // control numbers go to values 2 and 3.
            FieldInArray(row, "TradingPartnerID", Claim.Field((int)HipaaRecordCS.HI_ISA06));
            FieldInArray(row, "TradingPartnerIDQual", Claim.Field((int)HipaaRecordCS.HI_ISA05));
            // Iconv reads the column through FieldInString, which gives a DateTime as MM/dd/yyyy
            // text, and hands it to DynamicArray.Iconv with the conversion code. Nothing is
            // written when the column is unmapped or blank.
            Iconv(row, "FileDate", Claim, "D", (int)HipaaRecordCS.HI_GS04);
            Iconv(row, "FileTime", Claim, "MT", (int)HipaaRecordCS.DD_GS05);
            Iconv(row, "ProcessDate", Claim, "D", (int)HipaaRecordCS.DD_StartedDate);
            Iconv(row, "ProcessTime", Claim, "MT", (int)HipaaRecordCS.DD_StartedTime);
            FieldInArray(row, "TransactionID", Claim.Field((int)HipaaRecordCS.BHT03));
            FieldInArray(row, "Version", Claim.Field((int)HipaaRecordCS.Version));
            // The four authorization and security items share value 1 of SecuritySegment and are
            // told apart only by their subvalue number, 1 to 4.
            FieldInArray(row, "AuthInfoType", Claim.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 1));
            FieldInArray(row, "AuthInfo", Claim.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 2));
            FieldInArray(row, "SecurityInfoType", Claim.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 3));
            FieldInArray(row, "SecurityInfo", Claim.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 4));
            FieldInArray(row, "InterchangeReceiverIDType", Claim.Field((int)HipaaRecordCS.HI_ISA07));
            FieldInArray(row, "InterchangeReceiverID", Claim.Field((int)HipaaRecordCS.HI_ISA08));
            FieldInArray(row, "InterchangeDate", Claim.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 5));
            FieldInArray(row, "InterchangeTime", Claim.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 6));
            FieldInArray(row, "InterchangeControlNo", Claim.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 7));
            FieldInArray(row, "AckRequested", Claim.SubValue((int)HipaaRecordCS.SecuritySegment, 1, 8));
            FieldInArray(row, "AppSenderCode", Claim.Field((int)HipaaRecordCS.HI_GS02));
            FieldInArray(row, "AppRecieverCode", Claim.Field((int)HipaaRecordCS.HI_GS03));
            // Values 2 and 3 of SecuritySegment are used as whole values, next to the subvalues of
            // value 1.
            FieldInArray(row, "GroupControlNo", Claim.Value((int)HipaaRecordCS.SecuritySegment, 2));
            FieldInArray(row, "TransactionSetControlNo", Claim.Value((int)HipaaRecordCS.SecuritySegment, 3));
        }

        /// <summary>
        /// Write payer data in row
        /// </summary>
        private void WriteInRowPayerInfo(DynamicArray Claim, DataRow row)
        {
            // The payer identity fills values 1 to 4 of PayerInfo in a fixed order, whether or not
            // earlier ones are blank.
            FieldInArray(row, "PayerEntityID", Claim.Value((int)HipaaRecordCS.PayerInfo, 1));
            FieldInArray(row, "PayerName", Claim.Value((int)HipaaRecordCS.PayerInfo, 2));
            FieldInArray(row, "PayerIdQual", Claim.Value((int)HipaaRecordCS.PayerInfo, 3));
            FieldInArray(row, "PayerID", Claim.Value((int)HipaaRecordCS.PayerInfo, 4));

            FieldInArray(row, "PayerContact", Claim.Field((int)HipaaRecordCS.PayerContactName));
            // posPer packs contacts without gaps. For example, phone present, extension blank and
            // fax present puts the phone at 1 with "TE" and the fax at 2 with "FX", leaving posPer
            // at 3 for the e-mail.
            int posPer = 1;
            posPer = WritePayerContact(Claim, row, "TE", "PayerPhone", posPer);
            posPer = WritePayerContact(Claim, row, "EX", "PayerExt", posPer);
            posPer = WritePayerContact(Claim, row, "FX", "PayerFax", posPer);
            posPer = WritePayerContact(Claim, row, "EM", "PayerEmail", posPer);
            posPer = WritePayerContact(Claim, row, "ED", "PayerEDIAccessNo", posPer);

            // These positions are given as plain numbers rather than HipaaRecordCS members.
            FieldInArray(row, "PayerTraceID", Claim.Field(21));
            // DateFieldInArray writes a DateTime cell directly as yyyyMMdd text, without going
            // through DynamicArray.Iconv like the other dates here.
            DateFieldInArray(row, "PayerReceivedDate", Claim.Value(22, 1));
            DateFieldInArray(row, "PayerProcessDate", Claim.Value(22, 2));
        }

        /// <summary>
        /// Write receiver data in row
        /// </summary>
        private void WriteInRowReceiverInfo(DynamicArray Claim, DataRow row)
        {
            // Values 3, 4, 5, 7, 8 and 9 of ICR_Info are filled; no column is written to value 6.
            FieldInArray(row, "ReceiverName", Claim.Value((int)HipaaRecordCS.ICR_Info, 3));
            FieldInArray(row, "ReceiverFirstName", Claim.Value((int)HipaaRecordCS.ICR_Info, 4));
            FieldInArray(row, "ReceiverMiddleName", Claim.Value((int)HipaaRecordCS.ICR_Info, 5));
            FieldInArray(row, "ReceiverSuffix", Claim.Value((int)HipaaRecordCS.ICR_Info, 7));
            FieldInArray(row, "ReceiverIDQual", Claim.Value((int)HipaaRecordCS.ICR_Info, 8));
            FieldInArray(row, "ReceiverID", Claim.Value((int)HipaaRecordCS.ICR_Info, 9));

            // A single top-level field, written only when the column is mapped and non-blank.
            FieldInArray(row, "ClaimTransactionBatchNo", Claim.Field(26));

            // STC data - 10 sets
            for (int ind = 1; ind <= 10; ind++)
            {
                // Each of the ten sets is value ind of field 27. Subvalue 1 holds the effective
                // date, subvalues 2 to 4 hold three status triples, and 5, 6 and 8 hold the action
                // code, charges and message. Column names are built as, for example,
                // ReceiverSTC3StatusCategory2.
                Iconv(row, "ReceiverSTC" + ind.ToString() + "EffectiveDate", Claim, "D", 27, ind, 1);
                for (int j = 1; j <= 3; j++)
                {
                    // subVal = j + 1 maps triples 1 to 3 onto subvalues 2 to 4. The three parts of
                    // a triple are text values 1 to 3 inside that subvalue.
                    int subVal = j + 1;
                    FieldInArray(row, "ReceiverSTC" + ind.ToString() + "StatusCategory" + j.ToString(), Claim.TextValue(27, ind, subVal, 1));
                    FieldInArray(row, "ReceiverSTC" + ind.ToString() + "Status" + j.ToString(), Claim.TextValue(27, ind, subVal, 2));
                    FieldInArray(row, "ReceiverSTC" + ind.ToString() + "EntityID" + j.ToString(), Claim.TextValue(27, ind, subVal, 3));
                }
                FieldInArray(row, "ReceiverSTC" + ind.ToString() + "ActionCode", Claim.SubValue(27, ind, 5));
                FieldInArray(row, "ReceiverSTC" + ind.ToString() + "TotalSubmittedCharges", Claim.SubValue(27, ind, 6));
                FieldInArray(row, "ReceiverStatusMessage", Claim.SubValue(27, ind, 8));
            }

            // Accepted and rejected quantities share field 28 as values 1 and 2; amounts follow
            // the same pattern in field 29.
            FieldInArray(row, "ReceiverTotalAcceptedQty", Claim.Value(28, 1));
            FieldInArray(row, "ReceiverTotalRejectedQty", Claim.Value(28, 2));

            FieldInArray(row, "ReceiverTotalAcceptedAmt", Claim.Value(29, 1));
            FieldInArray(row, "ReceiverTotalRejectedAmt", Claim.Value(29, 2));
        }

        /// <summary>
        /// Write provider data in DynamicArray
        /// </summary>
        private void WriteInRowProviderInfo(DynamicArray Claim, DataRow row)
        {
            // Same layout as the receiver block, with IPR_Info for the name and fields 31 to 35
            // for the trace, status sets, references and totals.
            FieldInArray(row, "ProviderName", Claim.Value((int)HipaaRecordCS.IPR_Info, 3));
            FieldInArray(row, "ProviderFirstName", Claim.Value((int)HipaaRecordCS.IPR_Info, 4));
            FieldInArray(row, "ProviderMiddleName", Claim.Value((int)HipaaRecordCS.IPR_Info, 5));
            FieldInArray(row, "ProviderSuffix", Claim.Value((int)HipaaRecordCS.IPR_Info, 7));
            FieldInArray(row, "ProviderIDQual", Claim.Value((int)HipaaRecordCS.IPR_Info, 8));
            FieldInArray(row, "ProviderID", Claim.Value((int)HipaaRecordCS.IPR_Info, 9));

            FieldInArray(row, "ProviderInfoTraceID", Claim.Field(31));
            // STC data - 10 sets
            for (int ind = 1; ind <= 10; ind++)
            {
                // Ten provider status sets in field 32, with subvalues arranged as in the
                // receiver's field 27.
                Iconv(row, "ProviderSTC" + ind.ToString() + "EffectiveDate", Claim, "D", 32, ind, 1);
                for (int j = 1; j <= 3; j++)
                {
                    int subVal = j + 1;
                    FieldInArray(row, "ProviderSTC" + ind.ToString() + "StatusCategory" + j.ToString(), Claim.TextValue(32, ind, subVal, 1));
                    FieldInArray(row, "ProviderSTC" + ind.ToString() + "Status" + j.ToString(), Claim.TextValue(32, ind, subVal, 2));
                    FieldInArray(row, "ProviderSTC" + ind.ToString() + "EntityID" + j.ToString(), Claim.TextValue(32, ind, subVal, 3));
                }
                FieldInArray(row, "ProviderSTC" + ind.ToString() + "ActionCode", Claim.SubValue(32, ind, 5));
                FieldInArray(row, "ProviderSTC" + ind.ToString() + "TotalSubmittedCharges", Claim.SubValue(32, ind, 6));
                FieldInArray(row, "ProviderStatusMessage", Claim.SubValue(32, ind, 8));
            }

            // Provider references
            int posProviderRef = 1;
            // posProviderRef is passed by ref, so each present reference takes the next free slot.
            // For example, only UPIN and SSN present gives "1G" at 1 and "SY" at 2.
            WriteInRowProviderRef(Claim, row, "0B", "ProviderStateLicenseNo", ref posProviderRef);
            WriteInRowProviderRef(Claim, row, "1G", "ProviderUPINNo", ref posProviderRef);
            WriteInRowProviderRef(Claim, row, "G2", "ProviderCommercialNo", ref posProviderRef);
            WriteInRowProviderRef(Claim, row, "LU", "ProviderLocationNo", ref posProviderRef);
            WriteInRowProviderRef(Claim, row, "SY", "ProviderSSN", ref posProviderRef);
            WriteInRowProviderRef(Claim, row, "TJ", "ProviderFedTaxID", ref posProviderRef);

            // Provider totals mirror the receiver totals: quantities in field 34 and amounts in
            // field 35.
            FieldInArray(row, "ProviderTotalAcceptedQty", Claim.Value(34, 1));
            FieldInArray(row, "ProviderTotalRejectedQty", Claim.Value(34, 2));

            FieldInArray(row, "ProviderTotalAcceptedAmt", Claim.Value(35, 1));
            FieldInArray(row, "ProviderTotalRejectedAmt", Claim.Value(35, 2));
        }

        /// <summary>
        /// Write in row row in ProviderRef
        /// </summary>
        /// <param name="refPos">Index of next filled ref</param>
        /// <param name="Claim">Processed claim</param>
        /// <param name="row">DataRow with data</param>
        /// <param name="qualifier">qualifier field</param>        
        /// <param name="fieldName">refId field</param>
        private void WriteInRowProviderRef(DynamicArray Claim, DataRow row, string qualifier, string fieldName, ref int refPos)
        {
            // Subvalue refPos of value 2 of field 33 gets the number, and the same subvalue of
            // value 1 gets the qualifier. The qualifier is written only when the number was, so
            // the pair stays aligned and no empty slot is left.
            if (FieldInArray(row, fieldName, Claim.SubValue(33, 2, refPos)))
            {
                Claim.SubValue(33, 1, refPos).StringValue = qualifier;
                refPos = refPos + 1;
            }
        }

        /// <summary>
        /// Write data for Subscriber in DynamicArray
        /// </summary>
        private void WriteInRowSubscriberInfo(DynamicArray Claim, DataRow row)
        {
            // Subscriber items go to fixed top-level fields; blank columns leave those fields as
            // they were.
            FieldInArray(row, "SubscriberSex", Claim.Field((int)HipaaRecordCS.SubSex));
            FieldInArray(row, "SubscriberName", Claim.Field((int)HipaaRecordCS.SubLastName));
            // Birth date goes through Iconv with the "D" conversion, unlike the plain text fields
            // around it.
            Iconv(row, "SubscriberBirthDate", Claim, "D", (int)HipaaRecordCS.SubDob);
            FieldInArray(row, "SubscriberFirstName", Claim.Field((int)HipaaRecordCS.SubFirstName));
            FieldInArray(row, "SubscriberMiddleName", Claim.Field((int)HipaaRecordCS.SubMiddleName));
            FieldInArray(row, "SubscriberSuffix", Claim.Field((int)HipaaRecordCS.SubSuffix));
            FieldInArray(row, "SubscriberIDQual", Claim.Field((int)HipaaRecordCS.SubIDCodeQualifier));
            FieldInArray(row, "SubscriberID", Claim.Field((int)HipaaRecordCS.SubID));
        }

        /// <summary>
        /// Write data for Dependent in row
        /// </summary>
        private void WriteInRowDependentInfo(DynamicArray Claim, DataRow row)
        {
            // The dependent fields are filled before the relationship check below, which reads
            // DepLastName back from the array.
            FieldInArray(row, "DependentSex", Claim.Field((int)HipaaRecordCS.DepSex));
            Iconv(row, "DependentBirthDate", Claim, "D", (int)HipaaRecordCS.DepDob);
            FieldInArray(row, "DependentName", Claim.Field((int)HipaaRecordCS.DepLastName));
            FieldInArray(row, "DependentFirstName", Claim.Field((int)HipaaRecordCS.DepFirstName));
            FieldInArray(row, "DependentMiddleName", Claim.Field((int)HipaaRecordCS.DepMiddleName));
            FieldInArray(row, "DependentSuffix", Claim.Field((int)HipaaRecordCS.DepSuffix));
            FieldInArray(row, "DependentIDQual", Claim.Field((int)HipaaRecordCS.DepIDCodeQualifier));
            FieldInArray(row, "DependentID", Claim.Field((int)HipaaRecordCS.DepID));
            // TraceNumber sits in this block but is a top-level field like the others.
            FieldInArray(row, "TraceNumber", Claim.Field((int)HipaaRecordCS.TraceNumber));
            // A non-empty dependent name marks the subscriber as not the patient; without one the
            // subscriber is the patient.
            if (!String.IsNullOrEmpty(Claim.Field((int)HipaaRecordCS.DepLastName).StringValue))
            {
                // The test reads the array, not the row. In GetResponsesFromSQLByResponseId, a
                // DepLastName left by an earlier header row in the same array therefore also
                // yields "N".
                Claim.Field((int)HipaaRecordCS.SubscriberIsPatient).StringValue = "N"; // Subscriber relationship       
            }
            else
            {
                Claim.Field((int)HipaaRecordCS.SubscriberIsPatient).StringValue = "Y";
            }
        }

        /// <summary>
        /// Write claim data in row
        /// </summary>
        private void WriteClaimInfo(DynamicArray Claim, DataRow row, int claimIndex)
        {
            // pos starts at 1 for every claim. For example, only BillType and ClaimNo present puts
            // "BLT" at 1 and "D9" at 2 in DetailInfoQual, their values at the same positions in
            // DetailInfoValue, and leaves pos at 3.
            int pos = WriteClaimInfoREF(Claim, row, "1K", "PayerClaimNo", claimIndex, 1);
            pos = WriteClaimInfoREF(Claim, row, "BLT", "BillType", claimIndex, pos);
            pos = WriteClaimInfoREF(Claim, row, "EA", "MedicalRecordNo", claimIndex, pos);
            pos = WriteClaimInfoREF(Claim, row, "EJ", "PatientControlNo", claimIndex, pos);
            pos = WriteClaimInfoREF(Claim, row, "6P", "GroupNo", claimIndex, pos);
            pos = WriteClaimInfoREF(Claim, row, "LU", "LocationNo", claimIndex, pos);
            pos = WriteClaimInfoREF(Claim, row, "XZ", "PharmacyPrescriptionNo", claimIndex, pos);
            pos = WriteClaimInfoREF(Claim, row, "D9", "ClaimNo", claimIndex, pos);

            // Claim charges and service dates go to value claimIndex of their fields, so each
            // claim keeps its own values.
            Iconv(row, "ClaimCharges", Claim, "MR2", (int)HipaaRecordCS.ClaimChargeAmount, claimIndex);
            Iconv(row, "ServiceDateFrom", Claim, "D", (int)HipaaRecordCS.ClaimServiceDateFrom, claimIndex);
            Iconv(row, "ServiceDateTo", Claim, "D", (int)HipaaRecordCS.ClaimServiceDateTo, claimIndex);

            // STC data - 10 sets
            for (int ind = 1; ind <= 10; ind++)
            {
                // Set 1 reads bare column names such as StatusCategory, while sets 2 to 10 read
                // prefixed names such as STC2StatusCategory through STC10StatusCategory.
                string stcPrefix = ind == 1 ? "" : "STC" + ind.ToString();
                // Fields 100 to 111 are addressed by claimIndex and set number. The main status
                // triple uses text value 1 of fields 100 to 102, and the additional triples use
                // text values 2 and 3.
                FieldInArray(row, stcPrefix + "StatusCategory", Claim.TextValue(100, claimIndex, ind, 1));
                FieldInArray(row, stcPrefix + "Status", Claim.TextValue(101, claimIndex, ind, 1));
                FieldInArray(row, stcPrefix + "EntityID", Claim.TextValue(102, claimIndex, ind, 1));
                Iconv(row, stcPrefix + "EffectiveDate", Claim, "D", 103, claimIndex, ind);

                Iconv(row, stcPrefix + "AdjudicationDate", Claim, "D", 106, claimIndex, ind);
                Iconv(row, stcPrefix + "PaidAmount", Claim, "MR2", 105, claimIndex, ind);
                Iconv(row, stcPrefix + "PaidDate", Claim, "D", 108, claimIndex, ind);
                FieldInArray(row, stcPrefix + "CheckNo", Claim.SubValue(109, claimIndex, ind));
                FieldInArray(row, stcPrefix + "ActionCode", Claim.SubValue(110, claimIndex, ind));
                Iconv(row, stcPrefix + "SubmittedCharges", Claim, "MR2", 104, claimIndex, ind);
                // PaymentMethod is a single column, stored only in the first set.
                if (ind == 1)
                {
                    FieldInArray(row, "PaymentMethod", Claim.SubValue(107, claimIndex, ind));
                }

                // j runs over 2 and 3, and index = j - 1 picks the column. For example, j = 2
                // reads AddStatusCategory1 into text value 2.
                for (int j = 2; j <= 3; j++)
                {
                    string index = (j - 1).ToString();
                    FieldInArray(row, stcPrefix + "AddStatusCategory" + index, Claim.TextValue(100, claimIndex, ind, j));
                    FieldInArray(row, stcPrefix + "AddStatus" + index, Claim.TextValue(101, claimIndex, ind, j));
                    FieldInArray(row, stcPrefix + "AddEntityID" + index, Claim.TextValue(102, claimIndex, ind, j));
                }

                FieldInArray(row, stcPrefix + "StatusMessage", Claim.SubValue(111, claimIndex, ind));
            }

            // VoucherID takes the REF slot after all earlier REFs written for this claim; the
            // returned position is not needed afterwards.
            WriteClaimInfoREF(Claim, row, "VV", "VoucherID", claimIndex, pos);
            // SendState goes to top-level field 116, not per claim. With several header rows, the
            // last non-blank value is kept.
            FieldInArray(row, "SendState", Claim.Field(116));
        }

        /// <summary>
        /// Write in row single ref within 38
        /// </summary>
        private int WriteClaimInfoREF(DynamicArray Claim, DataRow row, string qual, string fieldName, int claimIndex, int pos)
        {
            // Value and qualifier share position pos under claimIndex. The qualifier is written
            // only when the value was, and only then does the returned position advance.
            if (FieldInArray(row, fieldName, Claim.SubValue((int)HipaaRecordCS.DetailInfoValue, claimIndex, pos)))
            {
                Claim.SubValue((int)HipaaRecordCS.DetailInfoQual, claimIndex, pos).StringValue = qual;
                return pos + 1;
            }
            return pos;
        }

        /// <summary>
        /// Write in row single contact within 17
        /// </summary>
        /// <param name="Claim">DynamicArray to write to</param>
        /// <param name="row">DataRow to read data from</param>
        /// <param name="qualifier">contact qualifier</param>
        /// <param name="fieldName">field name that contains contact data</param>
        /// <param name="posPer">Index of free ref position in Claim.PayerContact</param>
        /// <returns>Index of next free ref position in Claim.PayerContact</returns>
        private int WritePayerContact(DynamicArray Claim, DataRow row, string qualifier, string fieldName, int posPer)
        {
            // Contact number and qualifier share position posPer in their two fields, so a blank
            // contact leaves no gap and keeps its qualifier out.
            if (FieldInArray(row, fieldName, Claim.Value((int)HipaaRecordCS.PayerCommunicationNumber, posPer)))
            {
                Claim.Value((int)HipaaRecordCS.PayerCommunicationNumberQualifier, posPer).StringValue = qualifier;
                return posPer + 1;
            }

            return posPer;
        }

        /// <summary>
        /// Fills Claim DynamicArray with data from claimDetailsTable rows
        /// </summary>
        protected void GetDetailsData(DataTable claimDetailsTable, DynamicArray Claim, int claimIndex = 1)
        {
            int LinesCount = claimDetailsTable.Rows.Count;
            for (int line = 1; line <= LinesCount; line++)
            {
                // Read line row
                // Info is spread in WriteInLineRow methods for better readability
                DataRow lineRow = claimDetailsTable.Rows[line - 1];

                // The procedure code is split into text values 1 and 2 of the same line subvalue:
                // qualifier first, then ID.
                WriteInLineRow(lineRow, "ProcedureIDQual", Claim.TextValue((int)HipaaRecordCS.LineProcedureCode, claimIndex, line, 1));
                WriteInLineRow(lineRow, "ProcedureID", Claim.TextValue((int)HipaaRecordCS.LineProcedureCode, claimIndex, line, 2));
                // IconvLine looks the column up in mDictDetailTable, not in the claim dictionary.
                IconvLine(lineRow, "LineCharge", Claim, "MR2", (int)HipaaRecordCS.LineAmountTotal, claimIndex, line);
                WriteInLineRow(lineRow, "RevenueCode", Claim.SubValue((int)HipaaRecordCS.LineRevenueCode, claimIndex, line));
                WriteInLineRow(lineRow, "QuantityOfUnits", Claim.SubValue((int)HipaaRecordCS.LineUnitCount, claimIndex, line));
                IconvLine(lineRow, "ServiceDateFrom", Claim, "D", (int)HipaaRecordCS.ServiceDateFrom, claimIndex, line);
                IconvLine(lineRow, "ServiceDateTo", Claim, "D", (int)HipaaRecordCS.ServiceDateTo, claimIndex, line);
                WriteInLineRow(lineRow, "LineItemControlNo", Claim.SubValue((int)HipaaRecordCS.LineItemControlNumber, claimIndex, line));
                WriteInLineRow(lineRow, "PharmacyPrescriptionNo", Claim.SubValue((int)HipaaRecordCS.PharmacyPrescriptionNumber, claimIndex, line));

                // STC data - 10 sets
                for (int st = 1; st <= 10; st++)
                {
                    string stcPrefix = st == 1 ? "" : "STC" + st.ToString();
                    // Fields 118 to 135 hold ten status sets per line, addressed by claimIndex,
                    // line and set number. Set 1 uses bare column names and the rest use STC2 to
                    // STC10 prefixes, as at the claim level.
                    WriteInLineRow(lineRow, stcPrefix + "StatusCategory", Claim.TextValue(120, claimIndex, line, st));
                    WriteInLineRow(lineRow, stcPrefix + "Status", Claim.TextValue(121, claimIndex, line, st));
                    WriteInLineRow(lineRow, stcPrefix + "EntityID", Claim.TextValue(122, claimIndex, line, st));
                    WriteInLineRow(lineRow, stcPrefix + "CodeListQualifier", Claim.TextValue(119, claimIndex, line, st));
                    // Dates and amounts in a line status set go through Iconv with the same "D"
                    // and "MR2" codes used at the claim level.
                    IconvLine(lineRow, stcPrefix + "EffectiveDate", Claim, "D", 123, claimIndex, line, st);

                    WriteInLineRow(lineRow, stcPrefix + "Message", Claim.TextValue(118, claimIndex, line, st));
                    WriteInLineRow(lineRow, stcPrefix + "ActionCode", Claim.TextValue(135, claimIndex, line, st));
                    IconvLine(lineRow, stcPrefix + "BilledAmount", Claim, "MR2", 124, claimIndex, line, st);
                    IconvLine(lineRow, stcPrefix + "PaidAmount", Claim, "MR2", 125, claimIndex, line, st);

                    WriteInLineRow(lineRow, stcPrefix + "AddStatusCategory1", Claim.TextValue(126, claimIndex, line, st));
                    WriteInLineRow(lineRow, stcPrefix + "AddStatus1", Claim.TextValue(127, claimIndex, line, st));
                    WriteInLineRow(lineRow, stcPrefix + "AddEntityID1", Claim.TextValue(128, claimIndex, line, st));
                    WriteInLineRow(lineRow, stcPrefix + "AddCodeListQualifier1", Claim.TextValue(129, claimIndex, line, st));

                    WriteInLineRow(lineRow, stcPrefix + "AddStatusCategory2", Claim.TextValue(130, claimIndex, line, st));
                    WriteInLineRow(lineRow, stcPrefix + "AddStatus2", Claim.TextValue(131, claimIndex, line, st));
                    WriteInLineRow(lineRow, stcPrefix + "AddEntityID2", Claim.TextValue(132, claimIndex, line, st));
                    WriteInLineRow(lineRow, stcPrefix + "AddCodeListQualifier2", Claim.TextValue(133, claimIndex, line, st));
                    WriteInLineRow(lineRow, stcPrefix + "Message", Claim.TextValue(134, claimIndex, line, st));
                }
            }
        }

        /// <summary>
        /// Set DynamicArrayElement value from string, first trying to find the field in the given dictionary
        /// </summary>
        /// <returns>True if such settings found, false otherwise</returns>
        private bool FieldInArray(Dictionary<string, string> dict, DataRow row, string CurrentField, DynamicArrayElement arrayElement, string value = "", string dateFormat = "")
        {
            // An explicit value overrides the database text, but only when the column is mapped
            // and non-blank. For example, value "X" with a blank column writes nothing and returns
            // false.
            if (FieldInString(dict, row, CurrentField, out string dbValue, dateFormat))
            {
                arrayElement.StringValue = (value == "" ? dbValue : value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Set DynamicArrayElement value from string
        /// </summary>
        /// <returns>True if such settings found, false otherwise</returns>
        private bool FieldInArray(DataRow row, string CurrentField, DynamicArrayElement arrayElement, string value = "")
        {
            // Header columns are resolved through mDictClaimTable.
            return FieldInArray(mDictClaimTable, row, CurrentField, arrayElement, value);
        }

        /// <summary>
        /// Set DynamicArrayElement value from string with date format conversion
        /// </summary>
        /// <returns>True if such settings found, false otherwise</returns>
        private bool DateFieldInArray(DataRow row, string CurrentField, DynamicArrayElement arrayElement, string value = "")
        {
            // The yyyyMMdd format affects only DateTime cells; other cell types are written as
            // FieldInString formats them.
            return FieldInArray(mDictClaimTable, row, CurrentField, arrayElement, value, "yyyyMMdd");
        }

        /// <summary>
        /// Set DynamicArrayElement value from string
        /// </summary>
        private void WriteInLineRow(DataRow row, string CurrentField, DynamicArrayElement arrayElement, string value = "")
        {
            // Detail columns are resolved through mDictDetailTable. Whether a value was found is
            // not passed back to the caller.
            FieldInArray(mDictDetailTable, row, CurrentField, arrayElement, value);
        }

        /// <summary>
        /// Finds in current database array field that is equal to current claim status record field. 
        /// Returns that field value or "" if no such field is found.
        /// </summary>
        /// <param name="dict">Pointer to dictionary</param>
        /// <param name="CurrentField">Current Claim Status application field name.</param>
        /// <param name="row"> data, read from database</param>
        /// <returns>True if such settings found, false otherwise</returns>
        private bool FieldInString(Dictionary<string, string> dict, DataRow row, string CurrentField, out string value, string dateFormat = "")
        {
            // value stays "" on every path that returns false.
            value = "";
            try
            {
                // A field name missing from the dictionary is not an error: the method just
                // returns false and nothing is written.
                if (dict.ContainsKey(CurrentField))
                {
                    string dbField = dict[CurrentField];
                    // Reading a column the row does not have throws. The catch below shows an
                    // error box, and the field counts as not found.
                    object cellValue = row[dbField];
                    // A DBNull cell has an empty ToString, so it fails the blank test and returns
                    // false like an empty string.
                    if (cellValue != null)
                    {
                        if (cellValue.ToString().Trim() != "")
                        {
                            Type type = cellValue.GetType();
                            // DateTime cells use dateFormat when one is given. Otherwise a
                            // midnight value prints as MM/dd/yyyy and any other time adds
                            // HH:mm:ss, always with EngCulture.
                            if (type == Type.GetType("System.DateTime"))
                            {
                                DateTime date = Convert.ToDateTime(cellValue);
                                string format = dateFormat == "" ? (date.TimeOfDay == TimeSpan.Zero ? "MM/dd/yyyy" : "MM/dd/yyyy HH:mm:ss") : dateFormat;
                                value = date.ToString(format, HIPAAUtilities.StringFunc.EngCulture);
                            }
                            else
                            {
                                // Only Double and Decimal cells go through NumberFormat. Integers
                                // and all other types are written as their trimmed text.
                                value = type == Type.GetType("System.Double") || type == Type.GetType("System.Decimal") ? HIPAAUtilities.StringFunc.NumberFormat(cellValue.ToString().Trim()) : cellValue.ToString().Trim();
                            }

                            return true;
                        }
                    }
                }
            }
            catch (Exception E)
            {
                // The failure is shown to the user in a message box rather than logged, and the
                // method then returns false.
                HIPAAMessageBox.ShowError("Error trying write field '" + CurrentField + "'. " + E.Message, E.GetType().ToString());
            }
            return false;
        }

        /// <summary>
        /// Field conversion using Iconv
        /// </summary>
        /// <returns>True if such settings found, false otherwise</returns>
        private bool Iconv(DataRow row, string CurrentField, DynamicArray array, string conversion, params int[] fields)
        {
            // Header columns for Iconv are looked up in mDictClaimTable.
            return Iconv(mDictClaimTable, row, CurrentField, array, conversion, fields);
        }

        /// <summary>
        /// Field conversion using Iconv
        /// </summary>
        private bool IconvLine(DataRow row, string CurrentField, DynamicArray array, string conversion, params int[] fields)
        {
            // Line-level conversions use mDictDetailTable instead.
            return Iconv(mDictDetailTable, row, CurrentField, array, conversion, fields);
        }

        /// <summary>
        /// Field conversion using Iconv
        /// </summary>
        /// <returns>True if such settings found, false otherwise</returns>
        private bool Iconv(Dictionary<string, string> dict, DataRow row, string CurrentField, DynamicArray array, string conversion, params int[] fields)
        {
            // No dateFormat is passed here, so DateTime cells reach DynamicArray.Iconv as
            // MM/dd/yyyy text, with a time part when it is not midnight.
            if (FieldInString(dict, row, CurrentField, out string strValue))
            {
                // fields is the position path inside the array; for example, (27, ind, 1)
                // addresses subvalue 1 of value ind of field 27.
                array.Iconv(strValue, conversion, fields);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Escapes a value for use inside a quoted SQL string literal
        /// </summary>
        private static string SqlQuote(string value)
        {
            // Doubles every single quote so the text fits inside a quoted SQL literal; for
            // example, a'b becomes a''b. A null input returns null, which string concatenation
            // turns into nothing between the quotes.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Builds a list of quoted SQL string literals for an IN clause from comma-separated ID values
        /// </summary>
        private static string SqlInList(IEnumerable<string> ids)
        {
            // Each entry may itself hold several comma-separated IDs. Null entries and empty parts
            // are skipped, so {"1, 2", null, "3"} gives '1','2','3'.
            List<string> items = new List<string>();
            foreach (string id in ids)
            {
                if (id == null)
                {
                    continue;
                }
                foreach (string part in id.Split(','))
                {
                    string trimmed = part.Trim();
                    if (trimmed.Length > 0)
                    {
                        items.Add("'" + SqlQuote(trimmed) + "'");
                    }
                }
            }
            return string.Join(",", items);
        }

        #region Update data in provider
        /// <summary>
        /// Update status in one record
        /// </summary>
        public void UpdateStatus(string id, string headerTable, RequestStatus status)
        {
            // The enum is cast to its integer value, which is written unquoted into the SET
            // clause.
            UpdateStatus(id, headerTable, (int)status);
        }

        /// <summary>
        /// Update status in one record
        /// </summary>
        public void UpdateStatus(string id, string headerTable, ResponseStatus status)
        {
            // Same as the RequestStatus overload, for ResponseStatus values.
            UpdateStatus(id, headerTable, (int)status);
        }

        /// <summary>
        /// Update status in one record
        /// </summary>
        private void UpdateStatus(string id, string headerTable, int status)
        {
            // queryString is declared outside the try so the catch block can include the statement
            // in the log.
            string queryString = string.Empty;
            try
            {
                // A null or empty id ends the method silently, with no log entry.
                if (string.IsNullOrEmpty(id))
                {
                    return;
                }

                // Because id goes through SqlInList, one id string holding commas updates every
                // listed record.
                string IDsSQL = SqlInList(new string[] { id });

                // The SendState mapping supplies the column name for the SET clause. Without it
                // the update is skipped and only logged.
                string ValueInDictForStatus = "SendState";
                if (!mDictClaimTable.ContainsKey(ValueInDictForStatus))
                {
                    LogCS.Instance.LogEvent("Table " + headerTable + " doesn't contain field '" + ValueInDictForStatus + "'");
                    return;
                }

                // The WHERE clause uses a literal ID column, not a dictionary mapping.
                queryString = "UPDATE " + headerTable + " SET " + mDictClaimTable["SendState"] +
                              "=" + status.ToString() +
                              " WHERE ID IN (" + IDsSQL + ")";

                // The returned count of affected rows is used only to choose the log message.
                int rows = ExecuteCommand(queryString);

                if (rows == 0)
                {
                    LogCS.Instance.LogEvent("\tRecords are not updated: SendState was not changed!");
                }
                else
                {
                    LogCS.Instance.LogEvent("\t" + rows.ToString() + " records are updated: SendState is changed to " + status.ToString());
                }
            }
            catch (Exception E)
            {
                // Errors are logged twice: once as the exception object, then as text that
                // includes the failed statement when it was already built.
                string strLog = "Error while updating status: " + Environment.NewLine;
                if (queryString != string.Empty)
                {
                    strLog += "Command: " + queryString + Environment.NewLine;
                }

                strLog += E.Message;

                LogCS.Instance.ErrorMessage(E);
                LogCS.Instance.ErrorMessage(strLog, E.GetType().ToString());
            }
        }

        /// <summary>
        /// Update status in records with the given payload ID
        /// </summary>
        public void UpdateStatusWithPayloadId(string headerTable, int status, string PayloadId)
        {
            // Updates every row whose TransactionId equals PayloadId, rather than rows picked by
            // ID.
            string queryString = string.Empty;
            try
            {
                // The same SendState mapping check as in UpdateStatus guards this statement.
                string ValueInDictForStatus = "SendState";
                if (!mDictClaimTable.ContainsKey(ValueInDictForStatus))
                {
                    LogCS.Instance.LogEvent("Table " + headerTable + " doesn't contain field '" + ValueInDictForStatus + "'");
                    return;
                }

                // status is an int placed unquoted; PayloadId is quoted and passed through
                // SqlQuote.
                queryString = $"UPDATE {headerTable} SET {mDictClaimTable["SendState"]}={status} WHERE TransactionId = '{SqlQuote(PayloadId)}'";
                int rows = ExecuteCommand(queryString);

                if (rows == 0)
                {
                    LogCS.Instance.LogEvent("\tRecords are not updated: SendState was not changed!");
                }
                else
                {
                    LogCS.Instance.LogEvent("\t" + rows.ToString() + " records are updated: SendState is changed to " + status.ToString());
                }
            }
            catch (Exception E)
            {
                string strLog = "Error while updating status: " + Environment.NewLine;
                if (queryString != string.Empty)
                {
                    strLog += "Command: " + queryString + Environment.NewLine;
                }

                strLog += E.Message;

                LogCS.Instance.ErrorMessage(E);
                LogCS.Instance.ErrorMessage(strLog, E.GetType().ToString());
            }
        }

        /// <summary>
        /// Update status in group of records
        /// </summary>
        public void UpdateStatus(List<string> ids, string headerTable, RequestStatus status)
        {
            // Sends one UPDATE per list entry, each with its own log line.
            foreach (string id in ids)
            {
                UpdateStatus(id, headerTable, (int)status);
            }
        }

        /// <summary>
        /// Update status in group of records
        /// </summary>
        public void UpdateStatus(List<string> ids, string headerTable, ResponseStatus status)
        {
            // Same per-entry loop for ResponseStatus values.
            foreach (string id in ids)
            {
                UpdateStatus(id, headerTable, (int)status);
            }
        }

        /// <summary>
        /// Update status in group of records
        /// </summary>
        /// <param name="ids">List of ids that must be updated</param>
        /// <param name="tradingPartnerID">New value for TP</param>
        /// <param name="tradingPartnerIDQual">New value for TP qualifier</param>
        public void UpdateTP(List<string> ids, string headerTable, string tradingPartnerID, string tradingPartnerIDQual)
        {
            // queryString stays empty until the statement is built, so an early failure logs no
            // command.
            string queryString = string.Empty;
            try
            {
                // A null list ends the method with no log entry.
                if (ids == null)
                {
                    return;
                }

                // strIds is used only in the success log message; the WHERE clause is built
                // separately by SqlInList.
                string strIds = "";
                foreach (string id in ids)
                {
                    strIds += id + ",";
                }
                // Trailing commas and spaces are removed, so {"5","7"} is logged as 5,7.
                strIds = strIds.TrimEnd(new char[] { ' ', ',' });

                // The update proceeds only when a "Status" mapping exists.
                string ValueInDictForStatus = "Status";
                if (!mDictClaimTable.ContainsKey(ValueInDictForStatus))
                {
                    LogCS.Instance.LogEvent("Table " + headerTable + " doesn't contain field '" + ValueInDictForStatus +
                        "'");
                    return;
                }

                // Both trading partner values are quoted and passed through SqlQuote. If
                // mDictClaimTable lacks either column key, the indexer throws
                // KeyNotFoundException, which the catch logs.
                queryString = "UPDATE " + headerTable + " SET " + mDictClaimTable["TradingPartnerID"] +
                              "='" + SqlQuote(tradingPartnerID) + "', " +
                               mDictClaimTable["TradingPartnerIDQual"] + "='" + SqlQuote(tradingPartnerIDQual) +
                              "' WHERE ID IN (" + SqlInList(ids) + ")";

                int rows = ExecuteCommand(queryString);

                if (rows == 0)
                {
                    LogCS.Instance.LogEvent("\tRecords are not updated: TradingPartner was not changed!");
                }
                else
                {
                    LogCS.Instance.LogEvent("\t" + rows.ToString() + " records are updated: TradingPartner is changed on " + strIds);
                }
            }
            catch (Exception E)
            {
                string strLog = "Error while updating Trading Partner in record: " + Environment.NewLine;
                if (queryString != string.Empty)
                {
                    strLog += "Command: " + queryString + Environment.NewLine;
                }

                strLog += E.Message;

                LogCS.Instance.ErrorMessage(E);
                LogCS.Instance.ErrorMessage(strLog, E.GetType().ToString());
            }
        }

        /// <summary>
        /// Update sent file in Claim Status table
        /// </summary>
        /// <param name="IDs">IDs of Claim Status records</param>
        /// <param name="HeaderTable">Claim Status table name</param>
        /// <param name="FileName">file name</param>
        /// <param name="PayloadID">Unique Payload ID</param>
        public void UpdateFileName(List<string> IDs, string HeaderTable, string FileName, string PayloadID)
        {
            // Same shape as UpdateTP: the file name and PayloadID are written for the listed IDs.
            string queryString = string.Empty;
            try
            {
                // A null list ends the method with no log entry.
                if (IDs == null)
                {
                    return;
                }

                string strIds = "";
                foreach (string stringID in IDs)
                {
                    strIds += stringID + ",";
                }
                strIds = strIds.TrimEnd(new char[] { ',', ' ' });

                // FileName and FileID are read from mDictClaimTable without a check; PayloadID is
                // stored in the FileID column. A null FileName becomes an empty literal.
                queryString = "UPDATE " + HeaderTable + " SET " + mDictClaimTable["FileName"] + "='" + SqlQuote(FileName) + "', " +
                                    mDictClaimTable["FileID"] + "='" + SqlQuote(PayloadID);
                queryString += "' WHERE ID IN (" + SqlInList(IDs) + ")";
                int rows = ExecuteCommand(queryString);
                if (rows == 0)
                {
                    LogCS.Instance.LogEvent("\tRecords are not updated: FileName was not changed.");
                }
                else
                {
                    // An empty or null FileName is logged as [blank], so the message still shows
                    // that the file name was cleared.
                    LogCS.Instance.LogEvent("\t" + rows.ToString() + " records are updated: FileName on record " +
                        strIds + " assigned to " + (string.IsNullOrEmpty(FileName) ? "[blank]" : FileName));
                }
            }
            catch (Exception exc)
            {
                string strLog = "Error while updating FileName: " + Environment.NewLine;
                if (queryString != string.Empty)
                {
                    strLog = strLog + "Command: " + queryString + Environment.NewLine;
                }

                strLog = strLog + exc.Message;

                LogCS.Instance.ErrorMessage(exc);
                LogCS.Instance.ErrorMessage(strLog, exc.GetType().ToString());
            }
        }

        /// <summary>
        /// Update sent file in Claim Status table
        /// </summary>
        /// <param name="HeaderTable">Claim Status table name</param>
        /// <param name="FileName">file name</param>
        /// <param name="PayloadID">Unique Payload ID</param>
        public void UpdateFileNameWithPayloadId(string HeaderTable, string FileName, string PayloadID)
        {
            // Targets every row whose TransactionID equals PayloadID and stores the same PayloadID
            // in FileID.
            string queryString = string.Empty;
            try
            {
                queryString = "UPDATE " + HeaderTable + " SET " + mDictClaimTable["FileName"] + "='" + SqlQuote(FileName) + "', " +
                                    mDictClaimTable["FileID"] + "='" + SqlQuote(PayloadID) + "' WHERE TransactionID = '" + SqlQuote(PayloadID) + "'";
                int rows = ExecuteCommand(queryString);
                // Only the zero-row case is logged; a successful update writes no log entry.
                if (rows == 0)
                {
                    LogCS.Instance.LogEvent("\tRecords are not updated: FileName was not changed.");
                }
            }
            catch (Exception exc)
            {
                string strLog = "Error while updating FileName: " + Environment.NewLine;
                if (queryString != string.Empty)
                {
                    strLog = strLog + "Command: " + queryString + Environment.NewLine;
                }

                strLog = strLog + exc.Message;

                LogCS.Instance.ErrorMessage(exc);
                LogCS.Instance.ErrorMessage(strLog, exc.GetType().ToString());
            }
        }

        /// <summary>
        /// Update sent file in Claim Status table
        /// </summary>
        /// <param name="HeaderTable">Claim Status table name</param>
        /// <param name="FileName">file name</param>
        /// <param name="PayloadID">Unique Payload ID</param>
        public void UpdateFileNameWithPayloadIdInResponse(string HeaderTable, string FileName, string PayloadID)
        {
            string queryString = string.Empty;
            try
            {
                // Adds ResponseFlag = 'Y' to the payload match, so only response rows are given
                // the file name.
                queryString = "UPDATE " + HeaderTable + " SET " + mDictClaimTable["FileName"] + "='" + SqlQuote(FileName) + "', " +
                                    mDictClaimTable["FileID"] + "='" + SqlQuote(PayloadID) + "' WHERE TransactionID = '" + SqlQuote(PayloadID) + "' AND ResponseFlag = 'Y'";
                int rows = ExecuteCommand(queryString);
                if (rows == 0)
                {
                    LogCS.Instance.LogEvent("\tRecords are not updated: FileName was not changed.");
                }
            }
            catch (Exception exc)
            {
                string strLog = "Error while updating FileName: " + Environment.NewLine;
                if (queryString != string.Empty)
                {
                    strLog = strLog + "Command: " + queryString + Environment.NewLine;
                }

                strLog = strLog + exc.Message;

                LogCS.Instance.ErrorMessage(exc);
                LogCS.Instance.ErrorMessage(strLog, exc.GetType().ToString());
            }
        }
        #endregion
        #endregion
    }
}
