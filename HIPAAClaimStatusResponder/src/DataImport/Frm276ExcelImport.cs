/*
 * Imports claim status header and detail rows from a .xlsx or CSV file into the
 * EDI_ClaimStatusHeader and EDI_ClaimStatusDetail database tables. At Load the expected header and
 * detail column names come from two setup lists. Go reads the file into a DataSet with one table
 * per target: either two sheets, or one sheet or CSV whose rows are tagged #Header# or #Detail#.
 * It checks the columns against those lists, then inserts each header row and the detail rows that
 * share its claim number. Every processed row gets a Status of Success or Failed, and a header
 * whose details do not all insert is deleted again along with them; the marked DataSet is then
 * shown in Frm276ExcelImportStatus.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using HIPAAClaimStatusResponder.Classes;
using HIPAAUtilities;
using OfficeOpenXml;
using DynamicArrayNamespace;
using HIPAABase.Messages;
using HIPAAClaimStatus.Classes;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Text.RegularExpressions;

namespace HIPAAClaimStatusResponder.DataImport
{
    public partial class Frm276ExcelImport : Form
    {
        #region Constants
        /// <summary>
        /// Column-A markers that tag each data row as header or detail in the single-sheet and CSV
        /// layouts; the readers skip them as cell values.
        /// </summary>
        private const string HEADER_PREFIX = "#Header#";
        private const string DETAIL_PREFIX = "#Detail#";
        /// <summary>
        /// Setup keys passed to GetFieldInArray; each returns the list of column names an import
        /// file must carry.
        /// </summary>
        private const string STATUS_FIELDS_IMPORT = "StatusResponderFieldsImport";
        private const string STATUS_DETAIL_FIELDS_IMPORT = "StatusResponderDetailFieldsImport";
        /// <summary>
        /// Used both as the DataSet table names and as database table names; the INSERT statements
        /// spell the same names literally, so a rename must change both.
        /// </summary>
        private const string HEADER_TABLE_NAME = "EDI_ClaimStatusHeader";
        private const string DETAILS_TABLE_NAME = "EDI_ClaimStatusDetail";
        /// <summary>
        /// Added to each DataSet table during import and left there, so the result form receives a
        /// Success or Failed mark per row.
        /// </summary>
        private const string STATUS_COLUMN = "Status";
        private const string ROW_PROCESS_SUCCESS = "Success";
        private const string ROW_PROCESS_FAILED = "Failed";
        private const string PathSeparator = "\\";
        /// <summary>
        /// The header's claim number links header rows to detail rows. It is left out of the header
        /// INSERT, and the detail INSERT replaces ClaimID with the new header ID. The filter
        /// strings below spell "ClaimID" and "Status = 'Failed'" literally, so these constants and
        /// those strings must change together.
        /// </summary>
        private const string ID_COLUMN = "ClaimNo";
        private const string DETAIL_ID_COLUMN = "ClaimID";
        #endregion
        #region Class Fields
        readonly Registry276 _reg;
        /// <summary>
        /// Filled at Load and read by Go; null when loading failed, which Go reports as a setup
        /// problem.
        /// </summary>
        private DynamicArray _headerNodes;
        private DynamicArray _detailNodes;
        #endregion
        #region Constructor
        public Frm276ExcelImport()
        {
            InitializeComponent();
            _reg = Registry276.GetRegistryWrapper();
        }
        #endregion
        #region Form Events
        private void Frm276ExcelImport_Load(object sender, EventArgs e)
        {
            try
            {
                // Read once per form; a throw here leaves the lists null or partly set and is only
                // shown as an error box.
                _headerNodes = _reg.GetFieldInArray(STATUS_FIELDS_IMPORT);
                _detailNodes = _reg.GetFieldInArray(STATUS_DETAIL_FIELDS_IMPORT);
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(ex.Message, "Error");
            }
        }

        private void BtnBrowser_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog { Filter = "Excel files (*.xlsx)|*.xlsx|CSV (Comma delimited)|*.csv" };

            var result = openFileDialog.ShowDialog();
            if (result != DialogResult.OK)
            {
                return;
            }
            txtFilePath.Text = openFileDialog.FileName;
            // A CSV is always parsed in the tagged single-sheet layout, so the checkbox is only
            // shown, and only read, for workbooks.
            chkHasSingleSheet.Visible = Path.GetExtension(txtFilePath.Text).ToLower() == ".csv" ? false : true;
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BtnGo_Click(object sender, EventArgs e)
        {
            // The finally block restores the cursor, which covers the early returns below too.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (string.IsNullOrEmpty(txtFilePath.Text))
                {
                    HIPAAMessageBox.ShowWarning("Please select file to import", "Import");
                    return;
                }
                if (_headerNodes == null || _headerNodes.Count() == 0)
                {
                    HIPAAMessageBox.ShowWarning("Please verify import setup to import data", "Warning");
                    return;
                }
                var headerFields = new List<string>();
                for (var i = 1; i <= _headerNodes.Count(); i++){
                    // The split stops at the first backslash and keeps the last part.
                    // "Header\ClaimNo" gives ["Header","ClaimNo"] and so "ClaimNo"; "A\B\C" gives
                    // "B\C"; a value with no separator is kept whole. An empty value gives an
                    // empty array, index -1, and is skipped.
                    var field = (_headerNodes.Value(i, 1).StringValue).Split(new[] { PathSeparator }, 2, StringSplitOptions.RemoveEmptyEntries);
                    var index = field.Length - 1;
                    // An AddiFileData entry is never expected as a header column, so it is
                    // excluded from the count the validator compares.
                    if(index >= 0 && field[index] != "AddiFileData") {
                        headerFields.Add(field[index]);
                    }
                }

                var detailFields = new List<string>();
                for (var i = 1; i <= _detailNodes.Count(); i++)
                {
                    var field = (_detailNodes.Value(i, 1).StringValue).Split(new[] { PathSeparator }, 2, StringSplitOptions.RemoveEmptyEntries);
                    var index = field.Length - 1;
                    if (index >= 0) detailFields.Add(field[index]);
                }

                DataSet excelData = null;
                if(Path.GetExtension(txtFilePath.Text).ToLower() == ".csv"){
                    excelData = ReadCSVFile(txtFilePath.Text);
                }
                else {
                    excelData = chkHasSingleSheet.Checked ? ReadExcelSingleSheetFile(txtFilePath.Text) : ReadExcelFile(txtFilePath.Text);
                }

                // Tables[0] is always the header table, because each reader adds it first. Null
                // means a reader gave up: an unknown row tag, or an exception in ReadExcelFile.
                if (excelData == null || excelData.Tables[0].Rows.Count == 0)
                {
                    HIPAAMessageBox.ShowWarning("No record found to import or having invalid data, Please check data.", "Warning");
                    return;
                }
                if (!ValidateExcelFields(excelData, headerFields, detailFields))
                {
                    HIPAAMessageBox.ShowError("Selected file has invalid fields", "Warning");
                    return;
                }
                // A false result means no database connection; per-row failures still return true
                // and show up only in the Status column.
                if (!ImportData(excelData)) return;
                HIPAAMessageBox.ShowInformation("Data import process has completed", "Process Status");
                // This form is hidden rather than closed while the status dialog runs modally;
                // closing that dialog then closes this form.
                Hide();
                var frmStatus = new Frm276ExcelImportStatus(excelData);
                frmStatus.FormClosed += ((s1, e1) => Close());
                frmStatus.ShowDialog();

            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(ex.Message, "Error");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion

        #region Private Member Functions
        /// <summary>
        /// A cell's value as text; a date (a date value, or a number shown with a date format) as
        /// yyyy-MM-dd, which the database takes.
        /// </summary>
        private static string CellText(ExcelRange cell)
        {
            // Brackets and quoted text are removed from the format before looking for d or y.
            // "[$-409]d-mmm-yy" keeps d and is treated as a date, so 1.0 becomes 1899-12-31.
            // "0.00" or "\"days\"0" has no d or y outside those parts, so the number stays text.
            if (cell.Value is double && Regex.IsMatch(Regex.Replace(cell.Style.Numberformat.Format, "\\[[^\\]]*\\]|\"[^\"]*\"", ""), "[dy]", RegexOptions.IgnoreCase))
                return DateTime.FromOADate((double)cell.Value).ToString("yyyy-MM-dd");
            // Convert.ToString of a null value gives "", so empty cells end up as "" here and as
            // NULL in the INSERTs.
            return cell.Value is DateTime ? ((DateTime)cell.Value).ToString("yyyy-MM-dd") : Convert.ToString(cell.Value).Trim();
        }

        private static string EscapeQuotes(object value)
        {
            // Doubling a single quote escapes it both in SQL literals and in DataTable filter
            // strings, which is why the same helper feeds both. For example, O'Neil becomes
            // O''Neil.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Passes when the counts are equal and every table column is in the list. DataTable column
        /// names are unique, so for lists without duplicates this means the same set in any order.
        /// For example, [PatientName, ClaimNo] matches a list of [ClaimNo, PatientName]. A workbook
        /// with one sheet leaves the detail table with no columns, so it passes only when the
        /// detail list is empty.
        /// </summary>
        private bool ValidateExcelFields(DataSet ds, List<string> headerFields,List<string> detailFields)
        {
            var dtHeader = ds.Tables[HEADER_TABLE_NAME];
            if (dtHeader.Columns.Count != headerFields.Count) return  false;
            foreach (DataColumn column in dtHeader.Columns)
            {
                if (!headerFields.Contains(column.ColumnName))
                    return false;
            }

            var dtDetails = ds.Tables[DETAILS_TABLE_NAME];
            if (dtDetails.Columns.Count != detailFields.Count) return false;
            foreach (DataColumn column in dtDetails.Columns)
            {
                if (!detailFields.Contains(column.ColumnName))
                    return false;
            }
            return true;
        }

        private bool ImportData(DataSet ds) {
            var db = new DatabaseCS();
            if (!db.OpenDataConnection(false))
            {
                HIPAAMessageBox.ShowError("No connection with database", "");
                return false;
            }

            var dtHeader = ds.Tables[HEADER_TABLE_NAME];
            // The names are taken before Status is added, so Status never reaches the INSERT, even
            // when the file brings its own Status column.
            var columnNames = dtHeader.Columns.Cast<DataColumn>().Where(p => p.ColumnName != STATUS_COLUMN).Select(p => p.ColumnName).ToList();
            if (!dtHeader.Columns.Contains(STATUS_COLUMN)) dtHeader.Columns.Add(STATUS_COLUMN);
            foreach (DataRow row in dtHeader.Rows)
            {
                try
                {
                    // Marked Failed first, so any exception or unparsed ID below leaves it Failed.
                    row[STATUS_COLUMN] = ROW_PROCESS_FAILED;
                    var claimNo = row[ID_COLUMN].ToString();
                    var values = "";
                    var columns = new List<string>();
                    foreach (var column in columnNames)
                    {
                        if (column == ID_COLUMN) continue;
                        // A row of ClaimNo "C1", Name "O'Neil" and Amt "" yields the columns
                        // "Name, Amt" and the values "'O''Neil',NULL"; ClaimNo itself is skipped.
                        values += Convert.ToString(row[column]) == "" ? "NULL," : string.Format("'{0}',", EscapeQuotes(row[column]));
                        columns.Add(column);
                    }
                    values = values.TrimEnd(',');
                    // ReSharper disable once SuggestVarOrType_Elsewhere
                    // ReSharper disable once UseStringInterpolation
                    string strInsert = "INSERT INTO EDI_ClaimStatusHeader (" + string.Join(", ", columns) + ") VALUES (" + values + ")";
                    
                    if (db.ExecuteCommand(strInsert, true) > 0)
                    {
                        int insertedID;
                        // The new header's ID is read back through the same db object. If it does
                        // not parse as an integer, the row stays Failed and its detail rows are
                        // not touched.
                        var strLastID = db.GetLastID(true, HEADER_TABLE_NAME, "");
                        if (int.TryParse(strLastID, out insertedID))
                        {
                            row[STATUS_COLUMN] = ROW_PROCESS_SUCCESS;
                            // The header counts as Success only while its details all insert;
                            // otherwise it is deleted by ID so no header is left without its
                            // details.
                            if (!InsertIntoClaimDetail(db, ds, insertedID, claimNo))
                            {
                                string deleteQuery = string.Format("DELETE FROM {0} WHERE ID = '{1}'", HEADER_TABLE_NAME, insertedID);
                                db.ExecuteCommand(deleteQuery, true);
                                row[STATUS_COLUMN] = ROW_PROCESS_FAILED;
                            }
                        }
                    }
                    else
                    {
                        // A header that did not insert takes its detail rows down with it in the
                        // DataSet; none of them were sent to the database.
                        SetFailedStatusToClaimDetail(ds, claimNo);
                    }
                }
                catch (Exception)
                {
                    row[STATUS_COLUMN] = ROW_PROCESS_FAILED;
                }
            }
            // Every header row has a Status by now; the connection is closed only on this path.
            db.CloseConnection();
            return true;
        }

        /// <summary>
        /// Marks every detail row of one claim number as Failed in the DataSet only, without
        /// touching the database.
        /// </summary>
        private void SetFailedStatusToClaimDetail(DataSet ds, string claimNo)
        {
            // The column is otherwise added by the first InsertIntoClaimDetail, after this call when
            // the first header fails.
            if (!ds.Tables[DETAILS_TABLE_NAME].Columns.Contains(STATUS_COLUMN)) ds.Tables[DETAILS_TABLE_NAME].Columns.Add(STATUS_COLUMN);
            var detailRows = ds.Tables[DETAILS_TABLE_NAME].Select("ClaimID = '" + EscapeQuotes(claimNo) + "'");
            foreach (var row in detailRows)
            {
                row[STATUS_COLUMN] = ROW_PROCESS_FAILED;
            }
        }
        /// <summary>
        /// Inserts the detail rows whose ClaimID equals the header's claim number, writing the
        /// header's database ID into ClaimID instead. For example, claim "C1" saved as header 57
        /// sends '57'. It returns true only when no such row ended as Failed, so a claim with no
        /// detail rows returns true.
        /// </summary>
        private bool InsertIntoClaimDetail(DatabaseCS db, DataSet ds, int headerId, string claimNum) {
            var dtDetail = ds.Tables[DETAILS_TABLE_NAME];
            // ClaimID stays in this list, unlike ClaimNo for the header, because it is rewritten
            // below rather than dropped.
            var columnNames = dtDetail.Columns.Cast<DataColumn>().Where(p => p.ColumnName != STATUS_COLUMN).Select(p => p.ColumnName).ToList();
            if (!dtDetail.Columns.Contains(STATUS_COLUMN)) dtDetail.Columns.Add(STATUS_COLUMN);
            // When two header rows share a claim number, each pass selects the same detail rows
            // again, so they are inserted once per header and keep the status of the last pass.
            foreach (DataRow row in dtDetail.Select("ClaimID = '" + EscapeQuotes(claimNum) + "'")){
                try
                {
                    row[STATUS_COLUMN] = ROW_PROCESS_FAILED;
                    var values = "";
                    foreach (var column in columnNames)
                    {

                        if (column == DETAIL_ID_COLUMN)
                        {
                            values = values + "'" + headerId +"',";
                        }
                        else
                        {
                            values += Convert.ToString(row[column]) == "" ? "NULL," : string.Format("'{0}',", EscapeQuotes(row[column]));
                        };
                    }
                    values = values.TrimEnd(',');
                    // ReSharper disable once SuggestVarOrType_Elsewhere
                    // ReSharper disable once UseStringInterpolation
                    string strInsert = "INSERT INTO EDI_ClaimStatusDetail (" + string.Join(", ", columnNames) + ") VALUES (" + values + ")";
                    if (db.ExecuteCommand(strInsert, true) > 0){
                        row[STATUS_COLUMN] = ROW_PROCESS_SUCCESS;
                    }
                }
                catch (Exception){
                    row[STATUS_COLUMN] = ROW_PROCESS_FAILED;
                }
            }

            try
            {
                // Any failed detail undoes the whole claim. The rows that did insert are deleted
                // by header ID, and every detail row of that claim is marked Failed, so the caller
                // can then delete the header.
                var countOfFailedDetails = dtDetail.Select("ClaimID = '" + EscapeQuotes(claimNum) + "' AND Status = 'Failed'").Count();
                if(countOfFailedDetails > 0)
                {
                    string deleteQuery = "DELETE FROM EDI_ClaimStatusDetail WHERE ClaimID = '" + headerId + "'";
                    db.ExecuteCommand(deleteQuery, true);
                    SetFailedStatusToClaimDetail(ds, claimNum);
                }
                return countOfFailedDetails > 0 ? false: true;

            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Each sheet's first row holds the column names and the later rows hold the data, placed
        /// by position. Sheet 1 fills the header table and sheet 2 the detail table. A third sheet
        /// has no table, and an empty sheet has no Dimension; both throw, and the catch turns that
        /// into an error box and null.
        /// </summary>
        private DataSet ReadExcelFile(string filepath)
        {
            var ds = new DataSet();
            ds.Tables.Add(HEADER_TABLE_NAME);
            ds.Tables.Add(DETAILS_TABLE_NAME);

            try
            {
                using (var package = new ExcelPackage(new FileInfo(filepath)))
                {
                    var worksheetCount = package.Workbook.Worksheets.Count();
                    for (var sheetCount = 1; sheetCount <= worksheetCount; sheetCount++)
                    {
                        var dt = ds.Tables[sheetCount - 1];
                        var worksheet = package.Workbook.Worksheets[sheetCount];
                        var totalCol = worksheet.Dimension.End.Column;
                        var totalRows = worksheet.Dimension.End.Row;
                        for (var rowCount = 1; rowCount <= totalRows; rowCount++)
                        {
                            if (rowCount == 1)
                            {
                                for (var colCount = 1; colCount <= totalCol; colCount++)
                                {
                                    // A missing name cell gives null; Columns.Add then assigns a
                                    // default name, which will not match the setup list.
                                    var colName = worksheet.Cells[rowCount, colCount].Value?.ToString().Trim();
                                    dt.Columns.Add(colName);
                                }
                                continue;
                            }
                            var row = dt.NewRow();
                            for (var colCount = 1; colCount <= totalCol; colCount++)
                            {
                                var colVal = CellText(worksheet.Cells[rowCount, colCount]);
                                row[colCount - 1] = colVal;
                            }
                            dt.Rows.Add(row);
                        }
                    }
                }
                return ds;
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(ex.Message, "Error");
                return null;
            }
        }

        /// <summary>
        /// Row 1 names the header columns, row 2 names the detail columns, and each later row
        /// starts with a #Header# or #Detail# marker in column A. There is no catch here, so a read
        /// error reaches Go's catch.
        /// </summary>
        private DataSet ReadExcelSingleSheetFile(string filePath)
        {
            var ds = new DataSet();
            ds.Tables.Add(HEADER_TABLE_NAME);
            ds.Tables.Add(DETAILS_TABLE_NAME);

            var dtHeader = ds.Tables[0];
            var dtDetail = ds.Tables[1];

            using (var package = new ExcelPackage(new FileInfo(filePath)))
            {
                var worksheet = package.Workbook.Worksheets[1];
                var totalCol = worksheet.Dimension.End.Column;
                var totalRows = worksheet.Dimension.End.Row;
                for (var rowCount = 1; rowCount <= totalRows; rowCount++)
                {
                    var firstColumn = Convert.ToString(worksheet.Cells[rowCount, 1].Value).Trim();
                    // Any row with an empty column A is skipped, name rows included, so rows 1 and
                    // 2 need a value there too, normally the marker.
                    if (string.IsNullOrEmpty(firstColumn)) continue;

                    DataRow row = null;
                    if(rowCount > 2) {
                        if(firstColumn == HEADER_PREFIX) {
                            row = dtHeader.NewRow();
                        }
                        else if(firstColumn == DETAIL_PREFIX) {
                            row = dtDetail.NewRow();
                        }
                        if(row == null) {
                            // A later row with any other tag in column A stops the whole read, and
                            // Go reports it as no valid data.
                            return null;
                        }
                    }
                    for (var colCount = 1; colCount <= totalCol; colCount++)
                    {
                        var cellVal = CellText(worksheet.Cells[rowCount, colCount]);
                        // Name rows add their names compactly, skipping blank cells, while data
                        // rows place values by position. A gap in a name row therefore shifts the
                        // later names away from their data.
                        if (string.IsNullOrEmpty(cellVal) || cellVal == HEADER_PREFIX || cellVal == DETAIL_PREFIX) continue;
                        if(rowCount == 1) {
                            dtHeader.Columns.Add(cellVal);
                        }
                        else if(rowCount == 2) {
                            dtDetail.Columns.Add(cellVal);
                        }
                        else {
                            // Column A holds the marker, so data starts in column B at index 0;
                            // for example, column D is index 2. The marker cell is skipped above,
                            // so the index never becomes -1, and cells past the last named column
                            // are dropped.
                            var index = colCount - 2;
                            if(firstColumn == HEADER_PREFIX) {
                                if(index < dtHeader.Columns.Count) {
                                    row[index] = cellVal;
                                }
                            }
                            else if(firstColumn == DETAIL_PREFIX) {
                                if(index < dtDetail.Columns.Count) {
                                    row[index] = cellVal;
                                }
                            }
                        }
                    }
                    if(row != null) {
                        if(firstColumn == HEADER_PREFIX) {
                            dtHeader.Rows.Add(row);
                        }
                        else if(firstColumn == DETAIL_PREFIX) {
                            dtDetail.Rows.Add(row);
                        }
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// Loads the CSV into an in-memory worksheet and then applies the same tagged layout and
        /// rules as the single-sheet reader.
        /// </summary>
        private DataSet ReadCSVFile(string filePath)
        {
            var ds = new DataSet();
            ds.Tables.Add(HEADER_TABLE_NAME);
            ds.Tables.Add(DETAILS_TABLE_NAME);

            var dtHeader = ds.Tables[0];
            var dtDetail = ds.Tables[1];

            var excelFormatOption = new ExcelTextFormat();
            excelFormatOption.Delimiter = ',';
            // A CultureInfo built from a name is writable, so the date pattern can be set on it
            // without changing the thread's culture.
            excelFormatOption.Culture = new CultureInfo(Thread.CurrentThread.CurrentCulture.ToString());
            // A date such as 05-03-2024 is read day first; dates the loader converts come back as
            // DateTime, which CellText writes as yyyy-MM-dd.
            excelFormatOption.Culture.DateTimeFormat.ShortDatePattern = "dd-MM-yyyy";
            excelFormatOption.Encoding = new UTF8Encoding();
            // The setup writes the template's lines with Environment.NewLine, while EPPlus splits
            // on "\r\n" unless told; a "\r" left at a line's end is trimmed with the cell.
            excelFormatOption.EOL = Environment.NewLine;

            var file = new FileInfo(filePath);
            using (var package = new ExcelPackage())
            {
                var ws = package.Workbook.Worksheets.Add("Sheet 1");
                ws.Cells["A1"].LoadFromText(file, excelFormatOption);
                var totalCol = ws.Dimension.End.Column;
                var totalRows = ws.Dimension.End.Row;
                for (var rowCount = 1; rowCount <= totalRows; rowCount++)
                {
                    var firstColumn = Convert.ToString(ws.Cells[rowCount, 1].Value).Trim();
                    if (string.IsNullOrEmpty(firstColumn)) continue;

                    DataRow row = null;
                    if (rowCount > 2)
                    {
                        if (firstColumn == HEADER_PREFIX)
                        {
                            row = dtHeader.NewRow();
                        }
                        else if (firstColumn == DETAIL_PREFIX)
                        {
                            row = dtDetail.NewRow();
                        }
                        if (row == null)
                        {
                            // An unknown tag in column A ends the read with null, the same as in
                            // the single-sheet reader.
                            return null;
                        }
                    }
                    for (var colCount = 1; colCount <= totalCol; colCount++)
                    {
                        var cellVal = CellText(ws.Cells[rowCount, colCount]);
                        if (string.IsNullOrEmpty(cellVal) || cellVal == HEADER_PREFIX || cellVal == DETAIL_PREFIX) continue;
                        if (rowCount == 1)
                        {
                            dtHeader.Columns.Add(cellVal);
                        }
                        else if (rowCount == 2)
                        {
                            dtDetail.Columns.Add(cellVal);
                        }
                        else
                        {
                            // As in the single-sheet reader, column B maps to index 0, and values
                            // beyond the named columns are dropped.
                            var index = colCount - 2;
                            if (firstColumn == HEADER_PREFIX)
                            {
                                if (index < dtHeader.Columns.Count)
                                {
                                    row[index] = cellVal;
                                }
                            }
                            else if (firstColumn == DETAIL_PREFIX)
                            {
                                if (index < dtDetail.Columns.Count)
                                {
                                    row[index] = cellVal;
                                }
                            }
                        }
                    }
                    if (row != null)
                    {
                        if (firstColumn == HEADER_PREFIX)
                        {
                            dtHeader.Rows.Add(row);
                        }
                        else if (firstColumn == DETAIL_PREFIX)
                        {
                            dtDetail.Rows.Add(row);
                        }
                    }
                }
            }
            return ds;
        }
        #endregion
    }
}
