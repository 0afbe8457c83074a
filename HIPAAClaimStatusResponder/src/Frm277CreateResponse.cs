/*
 * Builds and edits a claim-status response for the request in HandlerCS.CurrentItem, starting from
 * a response kept earlier or from a copy of the request. LoadClaims, ShowClaim and ShowLine copy
 * the record into the controls for the claim in _claim and the chosen grid row, with _loading set
 * so the change events don't write anything back. After that, every edit goes straight back into
 * the record through StoreClaim or StoreLine. Find can fill the statuses from the source tables,
 * and OK either writes the record to the database or keeps its string in HandlerCS.colCSIResponses
 * under CurrentID, where the constructor looks for it next time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DynamicArrayNamespace;
using EDI_Exchange.Classes;
using HIPAABase.Messages;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using HIPAAUtilities;

namespace HIPAAClaimStatusResponder
{
    /// <summary>
    /// The response dialog for the request in HandlerCS.CurrentItem: per claim and per service
    /// line the status category, status and entity codes with the effective date and amounts,
    /// typed from the code lists or found in the source tables. OK stores the response where the
    /// grid reads it: HandlerCS.colCSIResponses[CurrentID], or the database when responses are
    /// saved there.
    /// </summary>
    public partial class Frm277CreateResponse : Form
    {
        /// <summary>The service line fields: procedure, charge, revenue code, units, control number, dates.</summary>
        private static readonly int[] LineFields = { (int)HipaaRecordCS.LineProcedureCode, (int)HipaaRecordCS.LineAmountTotal, (int)HipaaRecordCS.LineRevenueCode, (int)HipaaRecordCS.LineUnitCount, (int)HipaaRecordCS.LineItemControlNumber, (int)HipaaRecordCS.ServiceDateFrom, (int)HipaaRecordCS.ServiceDateTo };

        private readonly bool _showAutoresponse;
        private readonly bool _workWithDataFromDb;
        private readonly bool _saveInDb;
        private readonly DynamicArray _request;
        private readonly DynamicArray _response;
        /// <summary>
        /// The claim being shown, counted from 1; it is the value number used in every claim-level
        /// and line-level field of the response.
        /// </summary>
        private int _claim = 1;
        /// <summary>
        /// True while code fills the controls; the change handlers return early so that filling a
        /// control doesn't write it back or start another refresh.
        /// </summary>
        private bool _loading;

        public Frm277CreateResponse(bool showAutoresponse, bool workWithDataFromDb, bool x)
        {
            InitializeComponent();
            _showAutoresponse = showAutoresponse;
            _workWithDataFromDb = workWithDataFromDb;
            // Responses are saved in the database only when the data comes from there and the
            // registry setting is on; otherwise they are kept in memory.
            _saveInDb = workWithDataFromDb && Registry276.GetRegistryWrapper().BooleanValue("SaveResponse");
            _request = HandlerCS.CurrentItem;

            // A response given before is edited again. A request read from a file keeps one service
            // line a value; a response keeps them as sub-values of their claim, as the database does.
            if (!_saveInDb && HandlerCS.colCSIResponses.ContainsKey(HandlerCS.CurrentID))
                _response = new DynamicArray(HandlerCS.colCSIResponses[HandlerCS.CurrentID]);
            else
            {
                // A new response is a copy of the request, so the request's fields and the
                // response's status fields share one record.
                _response = new DynamicArray(_request.StringValue);
                if (!_workWithDataFromDb)
                    MoveLinesToClaim(_response);
            }
            // The copy is given the request's ItemID, which SaveInDatabase uses to tie the
            // response to its request.
            _response.ItemID = _request.ItemID;

            btnFind.Visible = _showAutoresponse;
            btnFind.Enabled = Program.License.DatabaseIsLicensed;
            foreach (var box in new[] { cmbCategory, cmbLineCategory })
                FillCodes(box, DictionariesCS.StatusCategory);
            foreach (var box in new[] { cmbStatus, cmbLineStatus })
                FillCodes(box, DictionariesCS.ClaimStatusCode);
            foreach (var box in new[] { cmbEntity, cmbLineEntity })
                FillCodes(box, DictionariesCS.EntityCode);
            LoadClaims();
        }

        /// <summary>
        /// Moves the service lines of a parsed request from value n of each line field to sub-value
        /// n of claim 1; the procedure's composite parts become text marks.
        /// </summary>
        internal static void MoveLinesToClaim(DynamicArray record)
        {
            // The line count is the largest value count among the line fields; for example, two
            // procedures and two charges give two lines.
            int lines = LineFields.Max(f => record.Field(f).count);
            // Every field is read before any is cleared, because clearing a field in the loop
            // below would otherwise lose values still to be moved.
            var values = LineFields.Select(f => Enumerable.Range(1, lines).Select(l => record.Value(f, l).StringValue).ToArray()).ToArray();
            for (int i = 0; i < LineFields.Length; i++)
            {
                // The field is emptied before writing, so that only claim 1's sub-values remain
                // and the old values don't linger alongside them.
                record.Field(LineFields[i]).StringValue = "";
                for (int l = 1; l <= lines; l++)
                    record.SubValue(LineFields[i], 1, l).StringValue = values[i][l - 1].Replace(Unidata.SVM, Unidata.TM);
            }
        }

        #region Code lists

        private static void FillCodes(ComboBox box, Dictionary<string, string> codes)
        {
            box.Items.Clear();
            if (codes != null)
                box.Items.AddRange(codes.Keys.OrderBy(k => k).Select(k => (object)(k + " - " + codes[k])).ToArray());
            box.AutoCompleteSource = AutoCompleteSource.ListItems;
            box.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        /// <summary>The code of the chosen "code - description" entry, or the code typed.</summary>
        private static string Code(ComboBox box)
        {
            // The split happens only at the first " - ", so a description that contains the
            // separator doesn't matter; for example, "A1 - Some text" gives "A1", and a typed "A1"
            // gives "A1" as well.
            return box.Text.Split(new[] { " - " }, 2, StringSplitOptions.None)[0].Trim();
        }

        private static void SetCode(ComboBox box, string code)
        {
            // The search adds the separator so that code "1" can't match an entry such as "10 -
            // ...". An empty code clears the selection.
            int index = code == "" ? -1 : box.FindString(code + " - ");
            box.SelectedIndex = index;
            if (index < 0)
                box.Text = code;
        }

        #endregion

        #region Showing

        private void LoadClaims()
        {
            _loading = true;
            cmbClaim.Items.Clear();
            // The claim count is the number of values in field 100, the claim status category,
            // with at least one claim so that a new response still shows claim 1.
            int claims = Math.Max(1, _response.Field(100).count);
            for (int i = 1; i <= claims; i++)
                cmbClaim.Items.Add("Claim " + i);
            // The clamp keeps the current claim valid when a refill leaves fewer claims.
            _claim = Math.Min(_claim, claims);
            // This runs under _loading, so CmbClaim_SelectedIndexChanged ignores it and ShowClaim
            // runs only once, just below.
            cmbClaim.SelectedIndex = _claim - 1;
            _loading = false;
            ShowClaim();
        }

        private int LineCount(int claim)
        {
            // A line counts if it has a procedure, a charge or a status category in field 120, so
            // lines added by Find show up even without request data.
            return new[] { (int)HipaaRecordCS.LineProcedureCode, (int)HipaaRecordCS.LineAmountTotal, 120 }.Max(f => _response.Value(f, claim).count);
        }

        /// <summary>
        /// Shows the request and the response of the current claim. Charged amounts not given yet
        /// are taken from the request: the claim amount (or the sum of its lines) and each line's charge.
        /// </summary>
        private void ShowClaim()
        {
            _loading = true;
            try
            {
                int lines = LineCount(_claim);
                // Defaults are written into the record itself, so they become part of the stored
                // response even if the user changes nothing.
                if (_response.SubValue(104, _claim, 1).StringValue == "")
                {
                    // Only claim 1 takes the request's single claim amount; other claims, or a
                    // missing amount, use the sum of their line charges.
                    string charge = _claim == 1 ? _response.Field((int)HipaaRecordCS.ClaimChargeAmount).StringValue : "";
                    if (charge == "")
                        charge = Enumerable.Range(1, lines).Sum(l => long.TryParse(_response.SubValue((int)HipaaRecordCS.LineAmountTotal, _claim, l).StringValue, out long c) ? c : 0).ToString();
                    _response.SubValue(104, _claim, 1).StringValue = charge;
                }
                for (int l = 1; l <= lines; l++)
                {
                    // Each empty line charge (field 124) starts out as the line's billed amount
                    // from the request.
                    if (_response.TextValue(124, _claim, l, 1).StringValue == "")
                        _response.TextValue(124, _claim, l, 1).StringValue = _response.SubValue((int)HipaaRecordCS.LineAmountTotal, _claim, l).StringValue;
                }

                txtRequest.Text = RequestText();
                SetCode(cmbCategory, _response.TextValue(100, _claim, 1, 1).StringValue);
                SetCode(cmbStatus, _response.TextValue(101, _claim, 1, 1).StringValue);
                SetCode(cmbEntity, _response.TextValue(102, _claim, 1, 1).StringValue);
                SetDate(dtpEffective, _response.Oconv("D4/", 103, _claim, 1));
                txtCharged.Text = _response.Oconv("MR2", 104, _claim, 1);
                txtPaid.Text = _response.Oconv("MR2", 105, _claim, 1);

                dgvLines.Rows.Clear();
                for (int l = 1; l <= lines; l++)
                {
                    dgvLines.Rows.Add();
                    FillLineRow(l);
                }
                grpLines.Enabled = lines > 0;
            }
            finally
            {
                _loading = false;
            }
            // The first row is selected after _loading is cleared. ShowLine is also called
            // directly because the selection event doesn't fire when row 0 was already current.
            if (dgvLines.Rows.Count > 0)
            {
                dgvLines.CurrentCell = dgvLines.Rows[0].Cells[0];
                ShowLine(1);
            }
        }

        private string RequestText()
        {
            var r = _response;
            var text = new StringBuilder();
            // Blank parts are dropped, so a part made of only " " (two empty halves joined by a
            // space) vanishes, and a label with nothing left isn't written at all.
            void Line(string label, params string[] parts)
            {
                string value = string.Join("  ", parts.Where(p => !string.IsNullOrWhiteSpace(p)));
                if (value != "")
                    text.Append(label).Append(": ").Append(value).Append("\r\n");
            }
            // Gives "last, first", or just the last name when there is no first name.
            string Name(string last, string first) => first == "" ? last : last + ", " + first;

            Line("Payer", r.Value((int)HipaaRecordCS.PayerInfo, 2).StringValue, r.Value((int)HipaaRecordCS.PayerInfo, 3).StringValue + " " + r.Value((int)HipaaRecordCS.PayerInfo, 4).StringValue);
            Line("Receiver", Name(r.Value((int)HipaaRecordCS.ICR_Info, 3).StringValue, r.Value((int)HipaaRecordCS.ICR_Info, 4).StringValue), r.Value((int)HipaaRecordCS.ICR_Info, 8).StringValue + " " + r.Value((int)HipaaRecordCS.ICR_Info, 9).StringValue);
            Line("Provider", Name(r.Value((int)HipaaRecordCS.IPR_Info, 3).StringValue, r.Value((int)HipaaRecordCS.IPR_Info, 4).StringValue), r.Value((int)HipaaRecordCS.IPR_Info, 8).StringValue + " " + r.Value((int)HipaaRecordCS.IPR_Info, 9).StringValue);
            Line("Subscriber", Name(r.Field((int)HipaaRecordCS.SubLastName).StringValue, r.Field((int)HipaaRecordCS.SubFirstName).StringValue), r.Field((int)HipaaRecordCS.SubIDCodeQualifier).StringValue + " " + r.Field((int)HipaaRecordCS.SubID).StringValue, r.Oconv("D4/", (int)HipaaRecordCS.SubDob));
            // The patient is listed only when the subscriber isn't the patient.
            if (r.Field((int)HipaaRecordCS.SubscriberIsPatient).StringValue != "Y")
                Line("Patient", Name(r.Field((int)HipaaRecordCS.DepLastName).StringValue, r.Field((int)HipaaRecordCS.DepFirstName).StringValue), r.Field((int)HipaaRecordCS.DepIDCodeQualifier).StringValue + " " + r.Field((int)HipaaRecordCS.DepID).StringValue, r.Oconv("D4/", (int)HipaaRecordCS.DepDob));
            Line("Trace Number", r.Field((int)HipaaRecordCS.TraceNumber).StringValue);
            for (int i = 1; i <= r.Value((int)HipaaRecordCS.DetailInfoQual, _claim).count; i++)
            {
                string qualifier = r.SubValue((int)HipaaRecordCS.DetailInfoQual, _claim, i).StringValue;
                string description = DictionariesMethods.RefLookUpInDict(DictionariesCS.REFCode, qualifier);
                // A reference qualifier missing from the REF code list is shown as its own label.
                Line(description == "" ? qualifier : description, r.SubValue((int)HipaaRecordCS.DetailInfoValue, _claim, i).StringValue);
            }
            // The request has one claim amount, so it is shown only for claim 1.
            if (_claim == 1)
                Line("Claim Amount", r.Oconv("MR2", (int)HipaaRecordCS.ClaimChargeAmount));
            string to = r.Oconv("D4/", (int)HipaaRecordCS.ClaimServiceDateTo, _claim);
            Line("Service Date", r.Oconv("D4/", (int)HipaaRecordCS.ClaimServiceDateFrom, _claim) + (to == "" ? "" : " - " + to));
            return text.ToString();
        }

        private void FillLineRow(int line)
        {
            var cells = dgvLines.Rows[line - 1].Cells;
            string to = _response.Oconv("D4/", (int)HipaaRecordCS.ServiceDateTo, _claim, line);
            cells["colLine"].Value = line;
            // Composite parts are stored with text marks and shown here joined by ":".
            cells["colProcedure"].Value = _response.SubValue((int)HipaaRecordCS.LineProcedureCode, _claim, line).StringValue.Replace(Unidata.TM, ":");
            cells["colCharge"].Value = _response.Oconv("MR2", (int)HipaaRecordCS.LineAmountTotal, _claim, line);
            cells["colServiceDate"].Value = _response.Oconv("D4/", (int)HipaaRecordCS.ServiceDateFrom, _claim, line) + (to == "" ? "" : " - " + to);
            // The line status is shown as "category:status:entity" with empty trailing codes
            // trimmed; for example, "A1", "20" and "" show as "A1:20".
            cells["colStatus"].Value = string.Join(":", new[] { 120, 121, 122 }.Select(f => _response.TextValue(f, _claim, line, 1).StringValue)).TrimEnd(':');
            cells["colEffective"].Value = _response.Oconv("D4/", 123, _claim, line, 1);
            cells["colPaid"].Value = _response.Oconv("MR2", 125, _claim, line, 1);
        }

        private void ShowLine(int line)
        {
            // This runs under _loading, so filling the line controls doesn't trigger
            // LineStatus_Changed and write the values straight back.
            _loading = true;
            try
            {
                SetCode(cmbLineCategory, _response.TextValue(120, _claim, line, 1).StringValue);
                SetCode(cmbLineStatus, _response.TextValue(121, _claim, line, 1).StringValue);
                SetCode(cmbLineEntity, _response.TextValue(122, _claim, line, 1).StringValue);
                SetDate(dtpLineEffective, _response.Oconv("D4/", 123, _claim, line, 1));
                txtLineCharge.Text = _response.Oconv("MR2", 124, _claim, line, 1);
                txtLinePaid.Text = _response.Oconv("MR2", 125, _claim, line, 1);
            }
            finally
            {
                _loading = false;
            }
        }

        private static void SetDate(DateTimePicker picker, string date)
        {
            if (date == "")
                picker.Checked = false;
            else
            {
                // This relies on Oconv "D4/" giving month/day/four-digit-year text; any other form
                // makes ParseExact throw.
                picker.Value = DateTime.ParseExact(date, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                picker.Checked = true;
            }
        }

        private static string GetDate(DateTimePicker picker)
        {
            // An unchecked picker stands for no date and gives "", so Iconv stores an empty date.
            return picker.Checked ? picker.Value.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) : "";
        }

        #endregion

        #region Storing

        /// <summary>The claim's status (STC at claim level): codes, effective date, charged and paid amounts.</summary>
        private void StoreClaim()
        {
            _response.TextValue(100, _claim, 1, 1).StringValue = Code(cmbCategory);
            _response.TextValue(101, _claim, 1, 1).StringValue = Code(cmbStatus);
            _response.TextValue(102, _claim, 1, 1).StringValue = Code(cmbEntity);
            // Dates and amounts are turned from the shown form into the stored form with Iconv,
            // mirroring the Oconv calls in ShowClaim.
            _response.Iconv(GetDate(dtpEffective), "D", 103, _claim, 1);
            _response.Iconv(txtCharged.Text, "MR2", 104, _claim, 1);
            _response.Iconv(txtPaid.Text, "MR2", 105, _claim, 1);
        }

        /// <summary>The status of one service line (STC after its SVC).</summary>
        private void StoreLine(int line)
        {
            _response.TextValue(120, _claim, line, 1).StringValue = Code(cmbLineCategory);
            _response.TextValue(121, _claim, line, 1).StringValue = Code(cmbLineStatus);
            _response.TextValue(122, _claim, line, 1).StringValue = Code(cmbLineEntity);
            _response.Iconv(GetDate(dtpLineEffective), "D", 123, _claim, line, 1);
            _response.Iconv(txtLineCharge.Text, "MR2", 124, _claim, line, 1);
            _response.Iconv(txtLinePaid.Text, "MR2", 125, _claim, line, 1);
            // The grid row is redrawn, so its status, effective date and paid columns follow the
            // edit at once.
            FillLineRow(line);
        }

        /// <summary>Saves the response in the database as "Find Responses in DB" does.</summary>
        private bool SaveInDatabase()
        {
            var export = new SqlExportCS(true);
            // When the export can't be initialised, false keeps the dialog open and nothing is
            // written.
            if (!export.Initialize(""))
                return false;
            _response.Field((int)HipaaRecordCS.BHT02).StringValue = "08";
            // The request and the response get the same new upper-case identifier, and
            // UpdateResponseInfoInRequest below finds the request by it, so this assignment must
            // come first.
            _response.Field((int)HipaaRecordCS.BHT03).StringValue = _request.Field((int)HipaaRecordCS.BHT03).StringValue = Guid.NewGuid().ToString().ToUpper();
            export.UpdateSQLCSRecord(_request, _request.ItemID);
            export.WriteSQLClaimRecord(_response, "", HandlerCS.version, EdiExchange.EdiExchangeIsUsed);
            // The request is marked as answered and linked to export.ClaimID, which is read after
            // the response's claim record has been written.
            export.UpdateResponseInfoInRequest((string)_request.Field((int)HipaaRecordCS.BHT03), RequestStatus.ResponseReceived, export.ClaimID);
            return export.WriteResponseInClaimRecord(_response, _request.ItemID, 1);
        }

        #endregion

        #region Events

        private void CmbClaim_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection (index -1) or a refill by LoadClaims is ignored.
            if (_loading || cmbClaim.SelectedIndex < 0)
                return;
            _claim = cmbClaim.SelectedIndex + 1;
            ShowClaim();
        }

        private void ClaimStatus_Changed(object sender, EventArgs e)
        {
            // Every edit of a claim control is written to the record at once, so switching claims
            // loses nothing.
            if (!_loading)
                StoreClaim();
        }

        private void DgvLines_SelectionChanged(object sender, EventArgs e)
        {
            if (!_loading && dgvLines.CurrentRow != null)
                ShowLine(dgvLines.CurrentRow.Index + 1);
        }

        private void LineStatus_Changed(object sender, EventArgs e)
        {
            // The grid's current row, counted from 0, gives the line number, counted from 1, that
            // receives the edit.
            if (!_loading && dgvLines.CurrentRow != null)
                StoreLine(dgvLines.CurrentRow.Index + 1);
        }

        /// <summary>Fills the statuses from the claims the source tables hold for this request.</summary>
        private void BtnFind_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                var sql = new SqlToArray277();
                var found = sql.FindClaims(_response);
                // No table: nothing could be searched, and the cause has been shown already.
                if (found == null)
                    return;
                // Each row found fills claim j+1, and its first column is passed as the claim's
                // identifier.
                int count = found.Rows.Count;
                if (count == 0)
                {
                    HIPAAMessageBox.ShowInformation("No claim was found in the source tables for this request.", Text);
                    return;
                }
                for (int j = 0; j < count; j++)
                    sql.LoadStatus(_response, found.Rows[j], found.Rows[j].ItemArray[0].ToString(), j + 1);
                LogCS.Instance.LogEvent("Claim(s) found with ClaimID(s): " + string.Join(", ", sql.ClaimIDs));
                // Find can change how many claims there are, so the selector is rebuilt from claim
                // 1.
                _claim = 1;
                LoadClaims();
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The claim controls are written once more so the stored record matches what is
                // shown, even where no change event has fired.
                StoreClaim();
                if (_saveInDb)
                {
                    // When saving fails, the method returns before DialogResult is set, so the
                    // dialog stays open.
                    if (!SaveInDatabase())
                        return;
                }
                else
                    HandlerCS.colCSIResponses[HandlerCS.CurrentID] = _response.StringValue;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
            }
        }

        #endregion
    }
}
