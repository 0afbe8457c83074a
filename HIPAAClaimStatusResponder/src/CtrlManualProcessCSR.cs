/*
 * Lists claim status requests in a grid and drives the manual creation of responses to them,
 * working either from the in-memory HandlerCS collections (file mode) or from a SQL header table
 * (database mode). A mode change runs ChooseDBWork, then SetWorkWithDbOrFile, then ShowRequests,
 * which in database mode counts matching rows with DefineQueryCount and builds the page query with
 * DefineQuery before FillGrid picks FillGridSql or FillGridFile. Grid rows are addressed by
 * 1-based position, which is also the key into HandlerCS.colCSI and colCSIResponses. The hidden Id
 * and ResponseID columns carry database keys. Button handlers share state: BtnCrtRepFile_Click
 * records _strOutFile and requestIDs, which the view, report and send handlers then reuse.
 */
using DynamicArrayNamespace;
using HIPAABase;
using HIPAABase.Messages;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using HIPAAUtilities;
using HIPAAUtilities.CreateFiles;
using HIPAAUtilities.Database;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace HIPAAClaimStatusResponder
{
    public partial class CtrlManualProcessCSR : UserControl
    {
        /// <summary>
        /// Exposes the data source mode; the getter returns the cached field that only ChooseDBWork
        /// updates.
        /// </summary>
        public bool WorkWithDataFromDB
        {
            get => _workWithDataFromDb;
            // Changing rbFile.Checked raises RbFile_CheckedChanged, which also calls ChooseDBWork,
            // so the explicit call afterwards usually finds the state unchanged and returns early.
            set { rbDatabase.Checked = value; rbFile.Checked = !value; ChooseDBWork(); }
        }

        /// <summary>
        /// Invoked when the response builder cannot initialize its setup, so the user can fix
        /// company settings before creating a file again.
        /// </summary>
        private readonly Action _showCompanySetup;
        /// <summary>
        /// Run button owned by the host; it is disabled once the request file has been moved to the
        /// processed folder.
        /// </summary>
        private readonly Button _btnRun;
        private readonly Registry276 _reg;

        /// <summary>
        /// Full path of the last response file written by BtnCrtRepFile_Click; the view and send
        /// handlers both operate on this one file.
        /// </summary>
        private string _strOutFile;
        /// <summary>
        /// File name part of _strOutFile, used as the print document name in the report preview.
        /// </summary>
        private string _shortOutFileName;
        /// <summary>
        /// Database Ids of the rows that went into the last response file; BtnSendFile_Click
        /// updates the send state of exactly these rows.
        /// </summary>
        private List<string> requestIDs = new List<string>();
        private readonly Create277 _create277;
        private FrmHipaaPrintPreview frmPrintPreview;
        private FrmProcessResults _frmProcessResults;
        private DatabaseCS _db;
        /// <summary>
        /// Set when InitializeSQL fails; every SQL path then returns early until BtnRefresh_Click
        /// retries the connection.
        /// </summary>
        private bool _sqlDoesNotWork;
        /// <summary>
        /// headerTable and detailTable come from the registry in InitializeSQL; query is rebuilt by
        /// DefineQuery and run by FillGridSql.
        /// </summary>
        private string headerTable, detailTable, query;
        /// <summary>
        /// Paging offset into the header table: reset to 0 by ShowRequests and advanced by _limit
        /// on each Load More.
        /// </summary>
        private int _offsetRecords;
        private int _limit;
        private int _totalRowCount;
        /// <summary>
        /// Starts false, matching rbFile being checked in the designer, so ChooseDBWork does
        /// nothing until database mode is first chosen.
        /// </summary>
        private bool _previousWorkState;
        private bool _workWithDataFromDb;
        private readonly Font _inactiveFont;
        /// <summary>
        /// Read from the SaveResponse registry value. When false, even database rows are displayed
        /// from the in-memory collections and those collections may be cleared; when true,
        /// responses are read from and written to the database.
        /// </summary>
        private bool _canSaveResponse;
        /// <summary>
        /// Designer height of the top layout row, kept so SetVisibleControls can restore it after
        /// collapsing it to zero.
        /// </summary>
        private readonly float _sourceRowHeight;

        public CtrlManualProcessCSR(Action showCompanySetup, Button btnRun)
        {
            InitializeComponent();

            // Captured right after InitializeComponent, before any call to SetVisibleControls can
            // set the row height to 0.
            _sourceRowHeight = tableLayoutPanel1.RowStyles[0].Height;
            _showCompanySetup = showCompanySetup;
            _btnRun = btnRun;

            _reg = Registry276.GetRegistryWrapper();
            _create277 = new Create277();
            // Regular-weight copy of the bold label font; ChooseDBWork swaps the two so the active
            // source radio button is shown bold.
            _inactiveFont = new Font(lblWorkWith.Font, FontStyle.Regular);
            dgvResults.DefaultCellStyle.ForeColor = Color.Blue;
        }
        
        /// <summary>
        /// Runs from ShowRequests only while _db is still null. Without a database license it
        /// forces file mode and hides the database option; otherwise, when no request file name is
        /// loaded, it switches to database mode. Either assignment can re-enter ShowRequests
        /// through ChooseDBWork when the mode actually changes.
        /// </summary>
        private void Initialize()
        {
            try
            {
                if (!Program.License.DatabaseIsLicensed)
                {
                    WorkWithDataFromDB = false;
                    rbDatabase.Visible = false;
                }
                else if (string.IsNullOrWhiteSpace(Frm276.ShortFileName))
                    WorkWithDataFromDB = true;
                
                InitializeEdiExchange();
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(@"Error during initialization of grid:" + ex.Message,
                    ex.GetType().ToString());
            }
        }

        /// <summary>
        /// When the EDI exchange is used, the send button stays visible but disabled until a
        /// response file has been created; otherwise it is hidden.
        /// </summary>
        private void InitializeEdiExchange()
        {
            if (EDI_Exchange.Classes.EdiExchange.EdiExchangeIsUsed)
                btnSendFile.Enabled = false;
            else
                btnSendFile.Visible = false;
        }

        /// <summary>
        /// Reloads the grid from the current source. SetWorkWithDbOrFile(false) re-reads query
        /// settings and clears the request collections only in database mode, and the offset
        /// returns to the first page.
        /// </summary>
        public void ShowRequests()
        {
            try
            {
                SetWorkWithDbOrFile(false);
                _offsetRecords = 0;
                if (WorkWithDataFromDB)
                {
                    // With a failed connection the grid is left as it is; lblError already shows
                    // the problem.
                    if (_sqlDoesNotWork)
                        return;
                    //initialize database connection only if necessary
                    if (_db == null)
                        Initialize();
                    //because source is a database, fill requested records with value from db
                    _totalRowCount = DefineQueryCount();
                    // The total is counted before the page query is built so FillGridSql can
                    // compare the loaded page against the remaining rows.
                    DefineQuery();
                }

                FillGrid();
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(ex.Message,"Show Requests");
            }
        }

        private void FillGrid()
        {
            if (WorkWithDataFromDB)
                FillGridSql();
            else
                FillGridFile();
        }

        /// <summary>
        /// Runs the page query through the provider's data adapter; FillSchema runs before Fill so
        /// the DataTable gets the column schema of the result. Load More stays enabled while the
        /// page is smaller than what remains: total 45, limit 20, offset 20 loads 20 rows and 20
        /// &lt; 25 enables it; at offset 40, 5 rows and 5 &lt; 5 disables it.
        /// </summary>
        private void FillGridSql()
        {
            try
            {
                if (_sqlDoesNotWork)
                    return;
                DataTable table;
                using (var cmd = _db.CurrentConnection.CreateCommand())
                {
                    cmd.CommandText = query;
                    using (var adapter = _db.provider.CreateDataAdapter())
                    {
                        adapter.SelectCommand = cmd;
                        table = new DataTable("Header");
                        adapter.FillSchema(table, SchemaType.Mapped);
                        adapter.Fill(table);
                    }
                }
                // FillRows returns the row count of the DataTable, not of the grid, so rows it
                // drops still count here.
                int rowcount = FillRows(table);
                btnLoadMore.Enabled = (rowcount < (_totalRowCount - _offsetRecords));
                btnStartResp.Enabled = (rowcount > 0);
            }
            catch (Exception ex)
            {
                var msg = LogUtil.MessageFromException(ex);
                HIPAAMessageBox.ShowError(msg, "Fill Grid");
            }
        }

        /// <summary>
        /// Clears the grid and adds one grid row per table row. When responses are not saved to the
        /// database, the displayed values come from the in-memory record at the same 1-based
        /// position, preferring the response over the request, and rows with no such record are
        /// removed again.
        /// </summary>
        private int FillRows(DataTable table)
        {
            try
            {
                dgvResults.Rows.Clear();
                int rowCount = table.Rows.Count;
                if (rowCount == 0)
                    return 0;

                foreach (DataRow row in table.Rows)
                {
                    int rowIndex = dgvResults.Rows.Add();
                    // After a removal the next Rows.Add reuses the freed index, so currentRow
                    // follows the grid position rather than the table position.
                    int currentRow = rowIndex + 1;

                    var cells = dgvResults.Rows[rowIndex].Cells;

                    if (!_canSaveResponse)
                    {
                        var resData = string.Empty;

                        if (HandlerCS.colCSIResponses.ContainsKey(currentRow))
                            resData = HandlerCS.colCSIResponses[currentRow];
                        else if (HandlerCS.colCSI.ContainsKey(currentRow))
                            resData = HandlerCS.colCSI[currentRow];

                        if (!string.IsNullOrWhiteSpace(resData))
                            FillRowFromDynArray(currentRow, new DynamicArray(resData));
                        else
                        {
                            // Setting cells to null skips the Id, TransactionID, ResponseID and
                            // SendState assignments below for the removed row.
                            dgvResults.Rows.RemoveAt(rowIndex);
                            cells = null;
                        }
                    }
                    else
                    {
                        cells["Receiver"].Value = _db.GetValue(row, "ReceiverName");
                        cells["Payer"].Value = _db.GetValue(row, "PayerName");
                        cells["Provider"].Value = _db.GetValue(row, "ProviderName");
                        cells["TradingPartnerID"].Value = _db.GetValue(row, "TradingPartnerID");
                        cells["ProviderClaimID"].Value = _db.GetValue(row, "TraceNumber");
                        cells["Insured"].Value = _db.GetValue(row, "SubscriberName");
                        cells["Amount"].Value = _db.GetValue(row, "ClaimCharges");
                        // Joins category, status and entity with ':' and trims colons at both
                        // ends, so "A1:20:" becomes "A1:20" and all-empty parts give "". A missing
                        // middle part stays as "A1::PR".
                        var status = (_db.GetValue(row, "StatusCategory") + ":" + _db.GetValue(row, "Status") + ":"
                                      + _db.GetValue(row, "EntityID")).Trim(':');
                        cells["Status"].Value = status;
                        //if status != "" set enabled to true
                        if(status != "" && !btnCrtRepFile.Enabled)
                        {
                            btnCrtRepFile.Enabled = true;
                            btnReport.Enabled = true;
                        }
                    }
                    if (cells != null)
                    {
                        // ID is read straight from the row because DefineQuery always selects it
                        // first; the other columns go through _db.GetValue.
                        cells["Id"].Value = row["ID"];
                        cells["TransactionID"].Value = _db.GetValue(row, "TransactionID");
                        cells["ResponseID"].Value = _db.GetValue(row, "ResponseID");
                        SetStatusInGrid(_db.GetValue(row, "SendState"), cells["SendState"]);
                    }
                }
                // Leaves no row selected after a reload, so the selection handlers start from an
                // empty selection.
                dgvResults.ClearSelection();
                return rowCount;
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(LogUtil.MessageFromException(ex), "Fill Rows");
                return 0;
            }
        }

        /// <summary>
        /// If local registry parameter EdiExchangeIsUsed == true set status value in the cell 
        /// and tool tip for it. Otherwise does nothing.
        /// </summary>
        /// <param name="status">Send Status value</param>
        /// <param name="cell">cell to be set with status</param>
        private static void SetStatusInGrid(string status, DataGridViewCell cell)
        {
            if (!EDI_Exchange.Classes.EdiExchange.EdiExchangeIsUsed)
                return;
            // Enum.TryParse accepts either a member name or its numeric value; any other text,
            // including an empty value, shows the empty image with no tooltip.
            if (Enum.TryParse(status, out ResponseStatus sendStatus))
            {
                switch (sendStatus)
                {
                    case ResponseStatus.ErrorsInRecord:
                        cell.Value = Properties.Resources.no;
                        cell.ToolTipText = "Record has errors";
                        break;
                    case ResponseStatus.ReadyToSend:
                        cell.Value = Properties.Resources.yes;
                        cell.ToolTipText = "Record is ready to be sent";
                        break;
                    case ResponseStatus.Sent:
                        cell.Value = Properties.Resources.Sent;
                        cell.ToolTipText = "Record is sent";
                        break;
                    case ResponseStatus.SentFail:
                        cell.Value = Properties.Resources.SentFail;
                        cell.ToolTipText = "Sent fail";
                        break;
                    case ResponseStatus.Received999:
                        cell.Value = Properties.Resources.Accepted;
                        cell.ToolTipText = "999 received and accepted";
                        break;
                    default:
                        cell.Value = Properties.Resources.Empty;
                        cell.ToolTipText = "";
                        break;
                }
            }
            else
            {
                cell.Value = Properties.Resources.Empty;
                cell.ToolTipText = "";
            }
        }

        /// <summary>
        /// Fills one grid row for each position from 1 up to the number of requests in colCSI,
        /// showing the stored response for a position when one exists and the request otherwise.
        /// One DynamicArray is reused for every row.
        /// </summary>
        private void FillGridFile()
        {
            var tempArray = new DynamicArray();
            try
            {
                dgvResults.Rows.Clear();
                for (int i = 1; i <= HandlerCS.colCSI.Count; i++)
                {
                    dgvResults.Rows.Add();

                    if (HandlerCS.colCSIResponses.ContainsKey(i))
                        tempArray.StringValue = HandlerCS.colCSIResponses[i];
                    else if (HandlerCS.colCSI.ContainsKey(i))
                        tempArray.StringValue = HandlerCS.colCSI[i];
                    FillRowFromDynArray(i, tempArray);
                }
                dgvResults.ClearSelection();
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex.Message);
                HIPAAMessageBox.ShowError(ex.Message,"");
            }
        }

        /// <summary>
        /// Writes the display columns of grid row i - 1 from a record, where i is the 1-based
        /// record position. Status pairs field 100 with field 101 for each value, or 120 with 121
        /// if the first pair yields nothing. With separator s, values ("A1","20") and ("A2","")
        /// build ",A1s20,A2s", which trimming turns into "A1s20,A2".
        /// </summary>
        private void FillRowFromDynArray(int i, DynamicArray item)
        {
            // Only the first character of this separator is used when trimming the end of the
            // status below.
            var split = FrmDelimiters.GetSS();
            dgvResults.Rows[i - 1].Cells["Receiver"].Value =
                item.Value( (int)HipaaRecordCS.ICR_Info, 3).StringValue;
            dgvResults.Rows[i - 1].Cells["Payer"].Value =
                item.Value( (int)HipaaRecordCS.PayerInfo, 2).StringValue;
            dgvResults.Rows[i - 1].Cells["Provider"].Value =
                item.Value( (int)HipaaRecordCS.IPR_Info, 3).StringValue;
            dgvResults.Rows[i - 1].Cells["TradingPartnerID"].Value =
                (item.Field((int)HipaaRecordCS.HI_ISA06).StringValue);
            dgvResults.Rows[i - 1].Cells["ProviderClaimID"].Value =
                item.Field((int)HipaaRecordCS.TraceNumber).StringValue;
            //Pmid
            dgvResults.Rows[i - 1].Cells["Insured"].Value =
                item.Field( (int)HipaaRecordCS.SubLastName).StringValue;
            dgvResults.Rows[i - 1].Cells["TransactionID"].Value =
                item.Field( 40).StringValue;
            //Status
            var status = string.Empty;
            // Loops over every value of field 100, reading the first text item of each value
            // together with the matching value of field 101.
            for (int x = 1; x <= item.Field(100).count; x++)
            {
                status += "," + item.TextValue(100, x, 1, 1).StringValue +
                          split + item.TextValue(101, x, 1, 1).StringValue;
            }
            if (string.IsNullOrWhiteSpace(status))
                for (int x = 1; x <= item.Field(120).count; x++)
                {
                    status += "," + item.TextValue(120, x, 1, 1).StringValue +
                              split + item.TextValue(121, x, 1, 1).StringValue;
                }
            status = status.Trim(',', ':');
            status = status.TrimEnd(split[0]);
            // Multi-valued sub-entries inside a status are shown separated by ", ".
            dgvResults.Rows[i - 1].Cells["Status"].Value = status.Replace(Unidata.SVM, ", ");
            //if status != "" set enabled to true
            if (status != "" && !btnCrtRepFile.Enabled)
            {
                btnCrtRepFile.Enabled = true;
                btnReport.Enabled = true;
            }
            //Amount
            if (item.Field((int)HipaaRecordCS.ClaimChargeAmount).StringValue != "")
                dgvResults.Rows[i - 1].Cells["Amount"].Value =
                    item.Oconv("MR2", new[] { (int)HipaaRecordCS.ClaimChargeAmount });
            else
            {
                double amount = 0;
                for (int x = 1; x <= item.Field((int)HipaaRecordCS.LineAmountTotal).count; x++)
                for (int y = 1; y <= item.Value((int)HipaaRecordCS.LineAmountTotal, x).count; y++)
                {
                    // Without a claim charge, every sub-value of every line total is formatted
                    // with MR2 and summed; entries that do not parse as a number are skipped.
                    if (double.TryParse(item.Oconv("MR2", new[] { (int)HipaaRecordCS.LineAmountTotal, x, y }), out double entryAmount))
                        amount = amount + entryAmount;
                }
                // The custom format groups thousands and keeps two decimals: 1234.5 shows as
                // "1,234.50", while a zero total shows as ".00" because '#' prints no leading
                // zero.
                dgvResults.Rows[i - 1].Cells["Amount"].Value = amount.ToString("###,###,###.00");
            }
        }

        /// <summary>
        /// Counts the header rows the page query can return; the result becomes _totalRowCount and
        /// drives the Load More check. Any failure shows a message and yields 0.
        /// </summary>
        private int DefineQueryCount()
        {
            try
            {
                if (_sqlDoesNotWork)
                    return 0;
                // The count applies the period, send-state and ResponseFlag filters of the page
                // query, so _totalRowCount matches what the pages return.
                var queryCount = "SELECT Count(ID) FROM " + headerTable;
                var hasWhere = false;
                if (chkPeriod.Checked)
                {
                    queryCount += " WHERE " + _db.DatePeriod(DatabaseCS.mDictClaimTable["ProcessDate"], dtpQueryStart.Value, dtpQueryEnd.Value);
                    hasWhere = true;
                }
                if (chkStatus.Checked)
                {
                    var statusColumn = _db.QuatName(DatabaseCS.mDictClaimTable["SendState"]);
                    // A request counts as unresponded when its send state is null or any status
                    // value below Sent; this depends on the numeric order of ResponseStatus.
                    queryCount += (hasWhere ? " AND " : " WHERE ") + "(" + statusColumn + " IS NULL OR " + statusColumn + "< " + ((int)ResponseStatus.Sent) + ")";
                    hasWhere = true;
                }
                // ResponseFlag IS NULL is always added, so every count carries at least one WHERE
                // condition.
                queryCount += (hasWhere ? " AND " : " WHERE ") + "ResponseFlag IS NULL";

                using (var cd = _db.CurrentConnection.CreateCommand())
                {
                    cd.CommandText = queryCount;
                    int totalCount;
                    // A result that is not a number leaves totalCount at 0.
                    int.TryParse(cd.ExecuteScalar().ToString(), out totalCount);
                    return totalCount;
                }
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(ex.Message,"Define records query");
                return 0;
            }
        }

        /// <summary>
        /// Builds the SELECT for one page from the same filters as DefineQueryCount plus ordering
        /// and paging. _limit is reset first, so an unchecked box or non-numeric limit text leaves
        /// it at 0 and no paging clause is added.
        /// </summary>
        private void DefineQuery()
        {
            try
            {
                _limit = 0;
                if (chkLimit.Checked)
                {
                    int.TryParse(txtLimit.Text, out _limit);
                }

                // The column pieces are concatenated and TrimEnd removes any trailing ", " left
                // when the final pieces come back empty, keeping the column list valid.
                query = "SELECT " + ("ID, "
                                     + DatabaseCS.IfKeyInDict("ReceiverName", ", ")
                                     + DatabaseCS.IfKeyInDict("TradingPartnerID", ", ")
                                     + DatabaseCS.IfKeyInDict("PayerName", ", ")
                                     + DatabaseCS.IfKeyInDict("ProviderName", ", ")
                                     + DatabaseCS.IfKeyInDict("TraceNumber", ", ")
                                     + DatabaseCS.IfKeyInDict("SubscriberName", ", ")
                                     + DatabaseCS.IfKeyInDict("ClaimCharges", ", ")
                                     + DatabaseCS.IfKeyInDict("StatusCategory", ", ")
                                     + DatabaseCS.IfKeyInDict("Status", ", ")
                                     + DatabaseCS.IfKeyInDict("SendState", ", ")
                                     + DatabaseCS.IfKeyInDict("TransactionID", ", ")
                                     + DatabaseCS.IfKeyInDict("EntityID", ", ")
                                     + DatabaseCS.IfKeyInDict("ResponseID", "")).TrimEnd(',', ' ');

                query += " FROM " + headerTable;
                var hasWhere = false;
                if (chkPeriod.Checked)
                {
                    query += (hasWhere ? " AND " : " WHERE ") + _db.DatePeriod(DatabaseCS.mDictClaimTable["ProcessDate"],
                        dtpQueryStart.Value, dtpQueryEnd.Value);
                    hasWhere = true;
                }

                if (chkStatus.Checked)
                {
                    var statusColumn = _db.QuatName(DatabaseCS.mDictClaimTable["SendState"]);
                    query += (hasWhere ? " AND " : " WHERE ") + "(" + statusColumn + " IS NULL OR " + statusColumn + "< " + ((int)ResponseStatus.Sent) + ")";
                    hasWhere = true;
                }
                query += (hasWhere ? " AND " : " WHERE ") + "ResponseFlag IS NULL";
                // A fixed ORDER BY keeps pages stable between Load More calls, and SQL Server's
                // OFFSET ... FETCH syntax requires an ORDER BY.
                query += " ORDER BY ID";

                if (_limit > 0)
                {
                    // With offset 40 and limit 20 this appends "OFFSET 40 ROWS FETCH NEXT 20 ROWS
                    // ONLY" for Oracle or SQL Server, and "LIMIT 40, 20;" for any other server.
                    if (_db.IsOracle || _db.ServerType.Contains(@"SQL Server"))
                        query += " OFFSET " + _offsetRecords + " ROWS FETCH NEXT " + _limit + " ROWS ONLY";
                    else
                        query += " LIMIT " + _offsetRecords + ", " + _limit + ";";
                }

                // A blank line then the full query go to the log, so each generated query stands
                // apart when reading it.
                LogCS.Instance.WriteTextInLog("");
                LogCS.Instance.WriteTextInLog(query);
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(LogUtil.MessageFromException(ex), @"Define Query Error");
            }
        }

        /// <summary>
        /// Resets the buttons after a source change: Start needs at least one row, Find Responses
        /// needs the database license, and the file actions wait until a status or a response file
        /// exists.
        /// </summary>
        public void EnableButtonAtStart()
        {
            btnStartResp.Enabled = (dgvResults.Rows.Count > 0);
            btnRefresh.Enabled = true;
            btnCrtRepFile.Enabled = false;
            btnMvProcFile.Enabled = false;
            btnVEDIFile.Enabled = false;
            btnReport.Enabled = false;
            btnFindResponses.Enabled = Program.License.DatabaseIsLicensed;
        }

        /// <summary>
        /// iRowIndex is 1-based. Sets the shared HandlerCS current id and record that the response
        /// dialog works on, then refills the grid after the dialog closes and moves the current
        /// cell back to the same position when that row still exists.
        /// </summary>
        private void ShowResponse(int iRowIndex)
        {
            //update global variables
            if (dgvResults.Rows.Count < iRowIndex)
                return;
            HandlerCS.CurrentID = iRowIndex;
            //Read request from Database if it is needed
            HandlerCS.CurrentItem = GetRequest(new SqlToArray277(_db), iRowIndex);
            // A missing or empty request opens no dialog.
            if (HandlerCS.CurrentItem == null ||
                HandlerCS.CurrentItem.StringValue == "")
                return;
            //flow
            using (var frm277 = new Frm277CreateResponse(Frm276.ShowAutoresponse, WorkWithDataFromDB, false))
                frm277.ShowDialog(this);

            // The grid is rebuilt because the dialog may have changed the stored response and
            // status for this row.
            FillGrid();
            //refill the records
            if (dgvResults.Rows.Count >= iRowIndex)
                dgvResults.CurrentCell = dgvResults.Rows[iRowIndex - 1].Cells[0];
        }

        /// <summary>
        /// Opens the response dialog for the first entry in SelectedRows only, even when several
        /// rows are selected.
        /// </summary>
        private void BtnStartRep_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvResults.SelectedRows.Count == 0)
                {
                    HIPAAMessageBox.ShowWarning("No requests are selected.","");
                    return;
                }

                ShowResponse(dgvResults.SelectedRows[0].Index+1);
               
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
            }
        }

        /// <summary>
        /// Builds one response file from all selected rows. Selected rows are collected first, then
        /// the header is written from the first response, one body per response follows, and
        /// finally the trailer; the file is written only when the outbox check passes.
        /// </summary>
        private void BtnCrtRepFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Forces the 5010 version before any response is built from the selected rows.
                HandlerCS.version = "5010";
                var sql = new SqlToArray277();
                var responses = new Dictionary<long, DynamicArray>();
                int i = 1;
                requestIDs.Clear();
                foreach (DataGridViewRow row in dgvResults.SelectedRows)
                {
                    var item = GetResponse(sql, row.Index + 1);
                    if (item != null)
                    {
                        // Responses are keyed from 1 in the order SelectedRows returns them. Rows
                        // without a response are skipped and do not use up a key, so the keys stay
                        // contiguous.
                        responses.Add(i++, item);
                        if (WorkWithDataFromDB)
                            requestIDs.Add(row.Cells["Id"].Value.ToString());
                    }
                }

                for (int x = 1; x <= responses.Count; x++)
                {
                    // The builder is initialized and the header written only once, before the
                    // first body; a failed setup opens company setup and stops before any body is
                    // written.
                    if (x == 1)
                    {
                        if (_create277.Initialize_276("Setup") != "success")
                        {
                            _showCompanySetup();
                            return;
                        }
                        if (!_create277.Create_277_Header(responses[x])) return;
                    }

                    _create277.Create_277_Body(responses[x]);
                }

                // Stops before the trailer when no selected row had a response, and when no status
                // was given unless the registry allows a default response.
                if (responses.Count == 0 || (Create277.ResponseCount == 0 && _reg["UseDefault"].ToString() != "Yes"))
                {
                    HIPAAMessageBox.ShowWarning("No Status was given, no Response was created",Application.ProductName);
                    return;
                }

                _create277.Create_277_Trailer();
                if (_create277.CheckOutbox())
                {
                    // The output file is named from the loaded request file name; Finish runs
                    // after writing and before the path is shown.
                    _strOutFile = _create277.WriteToFile(Frm276.ShortFileName, "");
                    Create277.Finish();
                    var lastBackslashIndex = _strOutFile.LastIndexOf('\\');
                    // "C:\out\a.277" yields "a.277"; a path with no backslash, or one whose only
                    // backslash is at index 0, is kept whole.
                    _shortOutFileName = lastBackslashIndex > 0 ? _strOutFile.Substring(lastBackslashIndex + 1) : _strOutFile;
                    if (HIPAAMessageBox.ShowConfirmation("The file " + _strOutFile + "" +
                            " has been created.  Do you want to see it?", "Response File",
                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        ViewOutgoingFile();
                    }
                    if (EDI_Exchange.Classes.EdiExchange.EdiExchangeIsUsed)
                    {
                        LogUtil.NewLogItem();
                        var compliance = new EDI_Exchange.Classes.ComplianceCheck();
                        // Sending is enabled only when the compliance check passes; failOnError
                        // additionally opens the process results window.
                        btnSendFile.Enabled =  compliance.ProcessOutgoingFile(_strOutFile, out bool failOnError);
                        if (failOnError)
                            LogCS.Instance.ShowProcessResults(ref _frmProcessResults);
                    }
                    btnVEDIFile.Enabled = true;
                    btnReport.Enabled = true;
                    btnRefresh.Enabled = true;
                }
                // Moving the request file is enabled even when the outbox check fails and no file
                // was written.
                btnMvProcFile.Enabled = true;
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
            }
        }

        private void BtnVEDIFile_Click(object sender, EventArgs e)
            => ViewOutgoingFile();

        /// <summary>
        /// Passes copies because the editor takes its arguments by ref; the stored path and name
        /// are not changed by it.
        /// </summary>
        void ViewOutgoingFile()
        {
            var fileToView = _strOutFile;
            var fileToViewShort = _shortOutFileName;
            Command276.ShowEdiEditor(this, ref fileToView, ref fileToViewShort);
        }

        /// <summary>
        /// Retries the database connection only after an earlier failure, then reloads the grid
        /// either way.
        /// </summary>
        private void BtnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                if (_sqlDoesNotWork)
                {
                    _sqlDoesNotWork = !InitializeSQL();
                    lblError.Visible = _sqlDoesNotWork;
                }
                ShowRequests();
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
            }
        }

        /// <summary>
        /// Previews the stored response of the first selected row. The preview form is created once
        /// and reused; a new PrintDocument is attached on each call, so handlers from earlier
        /// previews do not pile up on it.
        /// </summary>
        private void BtnReport_Click(object sender, EventArgs e)
        {
            try
            {
                bool printersExists = true;
                if (frmPrintPreview == null)
                {
                    frmPrintPreview = new FrmHipaaPrintPreview(LogCS.Instance, _reg);
                    printersExists = false;
                }

                // In database mode no request file name is passed to the print form.
                var shortFileName = WorkWithDataFromDB ? string.Empty : Frm276.ShortFileName;
                var projData = new PrintForm277(shortFileName);
                if (dgvResults.SelectedRows.Count == 0)
                {
                    HIPAAMessageBox.ShowWarning("No requests are selected.","");
                    return;//nothing selected yet
                }

                var item = GetResponse(new SqlToArray277(_db), dgvResults.SelectedRows[0].Index + 1);
                if (item == null)
                {
                    LogCS.Instance.ErrorMessage(@"Response not found. Please create it and try again.");
                    return;
                }

                // An ItemID that is not numeric gives internal id 0.
                long.TryParse(item.ItemID, out long internalId);
                projData.SetRecord(item, internalId);
                //Print setting is loaded. It is time to preview it
                frmPrintPreview.Document = new System.Drawing.Printing.PrintDocument();
                if( frmPrintPreview.Document != null)
                {
                    frmPrintPreview.Document.BeginPrint += projData.BeginPrint;
                    frmPrintPreview.Document.PrintPage += projData.PrintPage;
                    frmPrintPreview.Document.EndPrint += projData.EndPrint;
                    frmPrintPreview.Document.DocumentName = _shortOutFileName;
                    frmPrintPreview.ShowDialog(this);
                }
                else if(printersExists)
                    HIPAAMessageBox.ShowWarning("No printers installed!", "");
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// On a successful move both this button and the host's run button are disabled, so the
        /// same request file cannot be moved or run again from here.
        /// </summary>
        private void BtnMvProcFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (_create277.Move_Processed_File(""))
                {
                    HIPAAMessageBox.ShowInformation("File " + Frm276.ShortFileName + " moved to Processed Folder.","");
                    _btnRun.Enabled = false;
                    btnMvProcFile.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Sends the last created response file, then in database mode writes Sent or SentFail to
        /// every request Id gathered when that file was created and refills the grid. In file mode
        /// no status is stored.
        /// </summary>
        private void BtnSendFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (!EDI_Exchange.Classes.EdiExchange.EdiExchangeIsUsed)
                    return;
                ResponseStatus status;
                if (_create277.SendFileResponse(_strOutFile))
                {
                    HIPAAMessageBox.ShowInformation("File " + _strOutFile + " was sent successfully!","");
                    status = ResponseStatus.Sent;
                }
                else
                {
                    HIPAAMessageBox.ShowError("File " + _strOutFile + " was not sent","");
                    status = ResponseStatus.SentFail;
                }

                if (WorkWithDataFromDB)
                {
                    if (requestIDs.Count == 0) return;
                    new SqlToArray277(_db).UpdateStatus(requestIDs, headerTable, status);
                    FillGrid();
                }
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
            }
        }

        /// <summary>
        /// rowPos is 1-based. Database mode loads the request by the hidden Id column; file mode
        /// builds it from colCSI at the same position.
        /// </summary>
        private DynamicArray GetRequest(SqlToArray277 sql, int rowPos)
        {
            if (WorkWithDataFromDB)
            {
                var id = dgvResults.Rows[rowPos - 1].Cells["Id"].Value.ToString();
                return sql.RecordFromSQL(id);
            }

            return new DynamicArray(HandlerCS.colCSI[rowPos]);
        }

        /// <summary>
        /// Database mode with saved responses loads by the hidden ResponseID and returns null when
        /// the row has none; otherwise it returns the in-memory response at the row position, or
        /// null if none exists.
        /// </summary>
        private DynamicArray GetResponse(SqlToArray277 sql, int rowPos)
        {
            if (WorkWithDataFromDB && _canSaveResponse)
            {
                var resId = dgvResults.Rows[rowPos - 1].Cells["ResponseID"]?.Value?.ToString();
                if (string.IsNullOrWhiteSpace(resId))
                    return null;

                return sql.GetResponsesFromSQLByResponseId(resId);
            }

            if (!HandlerCS.colCSIResponses.ContainsKey(rowPos))
                return null;

            return new DynamicArray(HandlerCS.colCSIResponses[rowPos]);
        }

        /// <summary>
        /// Searches for status data for each selected request and turns every match into a
        /// response. When the auto response settings check returns true, the button is disabled and
        /// nothing is searched.
        /// </summary>
        private void BtnFindResponses_Click(object sender, EventArgs e)
        {
            if (_create277.CheckAutoResponseSettings())
            {
                btnFindResponses.Enabled = false;
                return;
            }
            var sql = new SqlToArray277();
            LogUtil.NewLogItem();
            bool wasResponseCreated = false;
            int selectedRowsCount = dgvResults.SelectedRows.Count;
            if (selectedRowsCount == 0)
            {
                HIPAAMessageBox.ShowWarning("No requests are selected.","");
                return; //nothing selected yet
            }

            for (int i = 0; i < selectedRowsCount; i++)
            {
                // SelectedRows order can differ from grid order; the 1-based position taken here
                // is what keys the in-memory collections.
                int currentRow = dgvResults.SelectedRows[i].Index + 1;
                
                var item = GetRequest(sql, currentRow);   
                // A missing request ends the whole loop, skipping the process results window and
                // the grid refill for rows already handled.
                if(item == null)
                    return;

                var resultDataTable = sql.FindClaims(item);
                var foundCount = resultDataTable?.Rows?.Count ?? 0;
                if (foundCount == 0)
                {
                    LogCS.Instance.LogEvent("Request " + currentRow + ":\tResponse was not found");
                    continue;
                }
               
                wasResponseCreated = true;
                //a response was found
                var newResponseItem = new DynamicArray {StringValue = item.StringValue};
                for (int j = 0; j < foundCount; j++)
                {
                    var row = resultDataTable.Rows[j];
                    // Each matched row loads its status into the copy of the request, using the
                    // row's first column as its id and a 1-based match number.
                    sql.LoadStatus(newResponseItem, row, row.ItemArray[0].ToString(), j + 1);
                }
                //a response was found and updated
                //save response in DB with updated information
                if (WorkWithDataFromDB && _canSaveResponse)
                {
                    //create new ClaimRecord
                    var export = new SqlExportCS(true);
                    // A failed export setup also returns before the process results and grid
                    // refill.
                    if (!export.Initialize(""))
                        return; //WriteToLog was written in method Initialize
                   
                    newResponseItem.Field((int)HipaaRecordCS.BHT02).StringValue = "08";
                    // The same new upper-case GUID is written into BHT03 of both request and
                    // response, and is then used to mark the request as answered.
                    newResponseItem.Field((int)HipaaRecordCS.BHT03).StringValue = item.Field((int)HipaaRecordCS.BHT03).StringValue = Guid.NewGuid().ToString().ToUpper();
                    //Save information in ClaimHeader if ClaimHeader table is used
                    export.UpdateSQLCSRecord(item, item.ItemID);
                    export.WriteSQLClaimRecord(newResponseItem, "", HandlerCS.version, EDI_Exchange.Classes.EdiExchange.EdiExchangeIsUsed);
                    //manual response, without EDI
                    export.UpdateResponseInfoInRequest((string)item.Field((int)HipaaRecordCS.BHT03), RequestStatus.ResponseReceived, export.ClaimID);
                    export.WriteResponseInClaimRecord(newResponseItem, item.ItemID, 1);
                }
                else //update data in array
                {
                    // Without database saving, the response replaces or adds the in-memory entry
                    // at the request's grid position, which FillGridFile and FillRows then
                    // display.
                    if (HandlerCS.colCSIResponses.ContainsKey(currentRow))
                        HandlerCS.colCSIResponses[currentRow] = newResponseItem.StringValue;
                    else
                        HandlerCS.colCSIResponses.Add(currentRow, newResponseItem.StringValue);
                }
                LogCS.Instance.LogEvent("Response " + currentRow + ":\tInformation updated");
            }
            //show the results of process
            LogCS.Instance.ShowProcessResults(ref _frmProcessResults);
            //refill grid
            if (wasResponseCreated)
                FillGrid();
        }

        private void RbFile_CheckedChanged(object sender, EventArgs e)
            => ChooseDBWork();

        /// <summary>
        /// Syncs the cached mode with rbDatabase and does nothing more if it matches the last
        /// applied mode. Otherwise it toggles the SendState column, swaps the bold font, enables
        /// Refresh only for the database, clears the collections, reloads and resets the buttons.
        /// </summary>
        private void ChooseDBWork()
        {
            _workWithDataFromDb = rbDatabase.Checked;
            //there is nothing to do
            if (_workWithDataFromDb == _previousWorkState)
                return;
            //enable or disable SendState column
            var column = dgvResults.Columns["SendState"];
            if (column != null)
                column.Visible = _workWithDataFromDb;

            var databaseChecked = rbDatabase.Checked;
            //set fonts
            rbFile.Font = databaseChecked ? _inactiveFont : lblWorkWith.Font;
            rbDatabase.Font = databaseChecked ? lblWorkWith.Font : _inactiveFont;
            _previousWorkState = _workWithDataFromDb;
            btnRefresh.Enabled = _workWithDataFromDb;
            SetWorkWithDbOrFile(true);
            ShowRequests();
            EnableButtonAtStart();
        }

        /// <summary>
        /// Re-reads SaveResponse on every call. Query settings are reloaded and the collections
        /// cleared in database mode or when clearDict is true; the database connection is opened
        /// once, the first time database mode needs it, and the visible controls follow the mode.
        /// </summary>
        private void SetWorkWithDbOrFile(bool clearDict)
        {
            _canSaveResponse = _reg.BooleanValue("SaveResponse");
            // The non-short-circuit | evaluates both operands, which makes no difference here
            // since both are plain booleans.
            if (WorkWithDataFromDB | clearDict)
            {
                InitializeSQLQuerySettings();
                ClearRequestDict();
            }
            if (!WorkWithDataFromDB)
                lblError.Visible = false;
            if (WorkWithDataFromDB && _db == null)
            {
                _sqlDoesNotWork = !InitializeSQL();
                lblError.Visible = _sqlDoesNotWork;
            }
            grpSettings.Visible = WorkWithDataFromDB;
            btnRefresh.Visible = WorkWithDataFromDB;
            btnMvProcFile.Visible = !WorkWithDataFromDB;
            btnLoadMore.Visible = WorkWithDataFromDB;
        }
        /// <summary>
        /// Leaves the collections alone when responses are saved to the database; otherwise it
        /// empties requests and responses and resets the current record.
        /// </summary>
        private void ClearRequestDict()
        {
            if(_canSaveResponse) return;
            
            HandlerCS.colCSI.Clear();
            HandlerCS.colCSIResponses.Clear();
            HandlerCS.CurrentItem = null;
            HandlerCS.CurrentID = 0;
        }

        /// <summary>
        /// Creates a fresh DatabaseCS on each call. It fails when the connection does not open or
        /// either table name is missing from the registry, closing the connection and setting the
        /// error text; LoadCollections runs only after both checks pass.
        /// </summary>
        private bool InitializeSQL()
        {
            try
            {
                _db = new DatabaseCS();
                if (!_db.OpenDataConnection(false))
                    return false;
                headerTable = RegistryCS.GetRegistryWrapper().RegistryValue("ClaimHeader");
                detailTable = RegistryCS.GetRegistryWrapper().RegistryValue("ClaimDetail");
                if (headerTable == "" || detailTable == "")
                {
                    _db.CloseSQLConnection();
                    lblError.Text = "SQL Settings are not set up";
                    return false;
                }
                DatabaseCS.LoadCollections();
                return true;
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(LogUtil.MessageFromException(ex),"Initialize SQL");
                _db.CloseSQLConnection();
                return false;
            }
        }

        /// <summary>
        /// Loads the query controls from the registry. Limit: no saved value checks the box with
        /// 20; "0" or non-numeric text unchecks it with empty text; any other number, negative
        /// included, is checked and shown, and a negative limit later adds no paging.
        /// </summary>
        private void InitializeSQLQuerySettings()
        {
            try
            {
                var reg = Registry276.GetRegistryWrapper();
                /*
                 * Limit
                 */
                var limit = reg.RegistryValue("Limit");
                if (limit == "")
                {
                    chkLimit.Checked = true;
                    txtLimit.Text = "20";
                }
                else
                {
                    if (!int.TryParse(limit, out var amount) || amount == 0)
                    {
                        chkLimit.Checked = false;
                        txtLimit.Text = "";
                    }
                    else
                    {
                        chkLimit.Checked = true;
                        txtLimit.Text = limit;
                    }
                }
                SetVisibleLimit();
                /*
                 * Use Date
                 */
                var useDate = reg.RegistryValue("UseDate");

                // The column mapping is loaded here if needed, because the date and status options
                // depend on which columns it contains.
                if (DatabaseCS.mDictClaimTable == null)
                    DatabaseCS.LoadCollections();

                // Without a ProcessDate column the period filter is disabled; with no saved
                // choice, or no mapping at all, it defaults to today through today; otherwise the
                // saved text must parse as true to be checked.
                if (DatabaseCS.mDictClaimTable != null && !DatabaseCS.mDictClaimTable.ContainsKey("ProcessDate"))
                {
                    chkPeriod.Checked = false;
                    chkPeriod.Enabled = false;
                }
                else if (useDate == "" || DatabaseCS.mDictClaimTable == null)
                {
                    chkPeriod.Checked = true;
                    chkPeriod.Enabled = true;
                    dtpQueryStart.Value = DateTime.Today;
                    dtpQueryEnd.Value = DateTime.Today;
                }
                else
                {
                    chkPeriod.Enabled = true;
                    chkPeriod.Checked = bool.TryParse(useDate, out bool result) && result;
                }
                SetVisibleDates();
                /*
                 * Only RA requests
                 */
                if (DatabaseCS.mDictClaimTable != null && !DatabaseCS.mDictClaimTable.ContainsKey("SendState"))
                {
                    chkStatus.Checked = false;
                    chkStatus.Enabled = false;
                    DataGridViewColumn column = dgvResults.Columns["SendState"];
                    if (column != null) column.Visible = false;
                }
                else
                    chkStatus.Checked = reg.BooleanValue("UseStatus");
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(LogUtil.MessageFromException(ex),"SQL Query Settings error");
            }
        }

        private void SetVisibleLimit()
        {
            txtLimit.Enabled = chkLimit.Checked;
        }

        private void SetVisibleDates()
        {
            dtpQueryStart.Enabled = chkPeriod.Checked;
            dtpQueryEnd.Enabled = chkPeriod.Checked;
        }

        /// <summary>
        /// Saving must come first: ShowRequests reloads the controls from the registry in database
        /// mode, which would otherwise restore the old values.
        /// </summary>
        private void BtnApplyQuerySettings_Click(object sender, EventArgs e)
        {
            SaveSettingsToRegistry();
            ClearRequestDict();
            ShowRequests();
        }

        private void ChkLimit_CheckedChanged(object sender, EventArgs e)
            => SetVisibleLimit();

        private void ChkPeriod_CheckedChanged(object sender, EventArgs e)
            => SetVisibleDates();

        private void SaveSettingsToRegistry()
        {
            try
            {
                RegistryBase reg = Registry276.GetRegistryWrapper();
                // An unchecked limit is stored as "0", which InitializeSQLQuerySettings reads back
                // as unchecked.
                reg["Limit"] = chkLimit.Checked ? txtLimit.Text : "0";
                reg["UseDate"] = chkPeriod.Checked;
                reg["UseStatus"] = chkStatus.Checked;
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(ex.Message,"Save query settings error");
            }
        }

        /// <summary>
        /// Moves the offset forward by the last page limit and replaces the grid with the next page
        /// rather than appending. DefineQuery reads the limit box again, so an edited value applies
        /// from this page on.
        /// </summary>
        private void BtnLoadMore_Click(object sender, EventArgs e)
        {
            _offsetRecords += _limit;
            DefineQuery();
            ClearRequestDict();
            FillGrid();
        }

        private void DgvResults_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A header click gives row index -1 and is ignored.
                if (e.RowIndex < 0) return;
                ShowResponse(e.RowIndex + 1);
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
            }
        }

        /// <summary>
        /// Trading partner of the first selected row; in database mode a multi-row selection may
        /// only contain rows with this partner.
        /// </summary>
        private string _tpID;
        /// <summary>
        /// When a row whose partner differs from _tpID becomes current in a multi-row selection, it
        /// is deselected and a warning is shown. File mode applies no restriction.
        /// </summary>
        private void DgvResults_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvResults.CurrentRow == null) return;
            if (!dgvResults.CurrentRow.State.HasFlag(DataGridViewElementStates.Selected))
                return;
            if(!WorkWithDataFromDB)
                return;
            int numSelRows = dgvResults.SelectedRows.Count;
            if (numSelRows < 1) return;
            if (numSelRows == 1)
            {
                if (dgvResults.SelectedRows[0].Cells["TradingPartnerID"].Value != null)
                    _tpID = dgvResults.SelectedRows[0].Cells["TradingPartnerID"].Value.ToString();
            }
            else
            {
                if (dgvResults.CurrentRow.Cells["TradingPartnerID"].Value.ToString() != _tpID)
                {
                    dgvResults.CurrentRow.Selected = false;
                    HIPAAMessageBox.ShowWarning(
                        "Trading Partner is different from already selected requests","");
                }
            }
            
        }

        private void CtrlManualProcessCSR_VisibleChanged(object sender, EventArgs e)
        {
            // Only reapplies the license layout when the control becomes visible.
            if (!this.Visible) return;
            SetVisibleControls();
        }

        /// <summary>
        /// Without a database license the source panel is hidden, its layout row collapsed to zero
        /// height and file mode forced.
        /// </summary>
        public void SetVisibleControls()
        {
            panel1.Visible = Program.License.DatabaseIsLicensed;

            tableLayoutPanel1.RowStyles[0].Height = Program.License.DatabaseIsLicensed 
                ? _sourceRowHeight : 0;

            if (!Program.License.DatabaseIsLicensed && rbDatabase.Checked)
                rbFile.Checked = true;
        }

        /// <summary>
        /// Opens the transaction log filtered by the row's transaction id, the 276 type and its
        /// trading partner; with more than one row selected nothing is shown.
        /// </summary>
        private void btnLog_Click(object sender, EventArgs e)
        {
            if ((dgvResults.SelectedRows.Count == 0))
            {
                HIPAAMessageBox.ShowWarning("No requests are selected.","");
                return; //nothing selected yet
            }

            if (dgvResults.SelectedRows.Count == 1)
            {
                try
                {
                    var transView = new FrmViewTransLog();
                    var transactID = dgvResults.SelectedRows[0].Cells["TransactionID"].Value.ToString();
                    var tpId = dgvResults.SelectedRows[0].Cells["TradingPartnerID"].Value.ToString();
                    transView.SetFilterValues(transactID, "276", tpId);
                    transView.Show();
                    transView.ShowResults();
                }
                catch (Exception ex)
                {
                    HIPAAMessageBox.ShowError(ex.Message,"");
                }
            }
        }
    }
}
