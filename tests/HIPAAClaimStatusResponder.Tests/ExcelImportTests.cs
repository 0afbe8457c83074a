/*
 * Tests importing claim status requests from spreadsheet and CSV files into the test database.
 * SetUpImport saves a header and detail field choice and writes three templates into a new folder.
 * The tests read those templates back with EPPlus, fill them with TestSupport.FillTemplate, and
 * press Go on the import window, keeping the tables the status dialog shows. The results are
 * checked against the saved registry choice, the database rows, the manual-process grid and a
 * request record read back with SqlToArray277.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DynamicArrayNamespace;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using HIPAAClaimStatusResponder.DataImport;
using OfficeOpenXml;
using Xunit;

namespace HIPAAClaimStatusResponder.Tests
{
    /// <summary>Requests from a spreadsheet or CSV: the import setup and its templates, the import into the test database.</summary>
    public class ExcelImportTests
    {
        /// <summary>
        /// These fields are chosen on top of the required ones. ServiceDateTo is chosen in both
        /// lists but never filled, which tests the empty-date case.
        /// </summary>
        private static readonly string[] HeaderFields = { "PayerName", "SubscriberName", "TraceNumber", "ClaimCharges", "ProcessDate", "ServiceDateTo" };
        private static readonly string[] DetailFields = { "ProcedureID", "LineCharge", "ServiceDateTo" };

        /// <summary>
        /// Builds a row from names and values that take turns: Row("Id", "0", "ClaimNo", "CLM-1")
        /// gives two entries. An odd count runs past the array end at the last name, and a repeated
        /// name makes Add throw.
        /// </summary>
        private static Dictionary<string, string> Row(params string[] fieldsAndValues)
        {
            var row = new Dictionary<string, string>();
            for (int i = 0; i < fieldsAndValues.Length; i += 2) row.Add(fieldsAndValues[i], fieldsAndValues[i + 1]);
            return row;
        }

        /// <summary>
        /// Gives the names of the checked field nodes, in tree order.
        /// </summary>
        private static string[] Checked(TreeView tree)
        {
            return TestSupport.FieldNodes(tree).Where(n => n.Checked).Select(n => n.Name).ToArray();
        }

        private static string[] Saved(string key)
        {
            // Splits the saved list at the field mark, giving one entry per field such as
            // Header\Id.
            return Registry276.GetRegistryWrapper().GetFieldInArray(key).StringValue.Split(DynamicArray.FieldMark);
        }

        /// <summary>Each sheet as "name:row 1|row 2".</summary>
        private static string[] Sheets(string file)
        {
            using (var package = new ExcelPackage(new FileInfo(file)))
            {
                // Dimension.End gives the last used row and column, and the trailing commas are
                // trimmed so empty cells at the end of a row are dropped.
                return package.Workbook.Worksheets.Select(s => s.Name + ":" + string.Join("|", Enumerable.Range(1, s.Dimension.End.Row)
                    .Select(r => string.Join(",", Enumerable.Range(1, s.Dimension.End.Column).Select(c => s.Cells[r, c].Text)).TrimEnd(','))))
                    .ToArray();
            }
        }

        /// <summary>Opens the import window on file and presses Go; gives the tables the status window showed, or null.</summary>
        private static DataTable[] Import(string file, bool singleSheet)
        {
            // shown stays null when the status dialog never opens, which is what a refused file
            // gives.
            DataTable[] shown = null;
            using (var import = new Frm276ExcelImport())
            {
                import.Show();
                TestSupport.Find<TextBox>(import, "txtFilePath").Text = file;
                TestSupport.Find<CheckBox>(import, "chkHasSingleSheet").Checked = singleSheet;
                // While the status window is open, the DataTable behind each of its grids is
                // collected.
                TestSupport.WhileDialog<Frm276ExcelImportStatus>(TestSupport.Find<Button>(import, "btnGo").PerformClick,
                    status => shown = TestSupport.Descendants(status).OfType<DataGridView>().Select(g => (DataTable)g.DataSource).ToArray());
            }
            return shown;
        }

        [Fact]
        public void SetupKeepsTheRequiredFieldsSavesTheChoiceAndWritesTheTemplates()
        {
            TestSupport.UseTestDatabase(false);
            string dir = TestSupport.NewFolder();

            // Only PayerName and ProcedureID are chosen. The saved lists add the required Id,
            // TradingPartnerID, ClaimNo and ClaimID, and each entry starts with its group name.
            TestSupport.SetUpImport(dir, new[] { "PayerName" }, new[] { "ProcedureID" });

            Assert.Equal(new[] { @"Header\Id", @"Header\TradingPartnerID", @"Payer\PayerName", @"Claim\ClaimNo" }, Saved("StatusResponderFieldsImport"));
            Assert.Equal(new[] { @"ClaimDetails\ClaimID", @"ClaimDetails\ProcedureID" }, Saved("StatusResponderDetailFieldsImport"));
            // The multiple-sheet template has one sheet per table. The single-sheet template and
            // the CSV put #Header# and #Detail# marker rows before each heading row.
            Assert.Equal(new[] { "EDI_ClaimStatusHeader:Id,TradingPartnerID,PayerName,ClaimNo", "EDI_ClaimStatusDetail:ClaimID,ProcedureID" },
                Sheets(Path.Combine(dir, "Claims_MultipleSheet.xlsx")));
            Assert.Equal(new[] { "Sheet1:#Header#,Id,TradingPartnerID,PayerName,ClaimNo|#Detail#,ClaimID,ProcedureID" },
                Sheets(Path.Combine(dir, "Claims_SingleSheet.xlsx")));
            Assert.Equal(new[] { "#Header#,Id,TradingPartnerID,PayerName,ClaimNo", "#Detail#,ClaimID,ProcedureID" },
                File.ReadAllLines(Path.Combine(dir, "Claims.csv")));

            Func<string> log = TestSupport.WatchLog();
            using (var setup = new Frm276ExcelImportSetup())
            {
                setup.Show();
                TreeView header = TestSupport.Find<TreeView>(setup, "tvwHeader");
                TreeView detail = TestSupport.Find<TreeView>(setup, "tvwDetail");
                Assert.Equal(new[] { "Id", "TradingPartnerID", "PayerName", "ClaimNo" }, Checked(header));
                // Required fields are drawn in red: three in the header tree and ClaimID in the
                // detail tree.
                Assert.Equal(new[] { "Id", "TradingPartnerID", "ClaimNo", "ClaimID" },
                    TestSupport.FieldNodes(header).Concat(TestSupport.FieldNodes(detail)).Where(n => n.ForeColor == Color.Red).Select(n => n.Name));

                // An unsaved change stays through showing the selected fields only and back.
                header.Nodes.Find("PayerName", true).Single().Checked = false;
                setup.chkSelectedOnly.Checked = true;
                Assert.Equal(new[] { "Id", "TradingPartnerID", "ClaimNo" }, TestSupport.FieldNodes(header).Select(n => n.Name));
                setup.chkSelectedOnly.Checked = false;
                Assert.Contains("SubscriberName", TestSupport.FieldNodes(header).Select(n => n.Name));
                Assert.Equal(new[] { "Id", "TradingPartnerID", "ClaimNo" }, Checked(header));

                // Select None on the header tree still leaves the required fields checked.
                TestSupport.Find<Button>(setup, "btnSelectNoHeader").PerformClick();
                Assert.Equal(new[] { "Id", "TradingPartnerID", "ClaimNo" }, Checked(header));
                // Unchecking ClaimNo makes the save warn about required fields. The saved choice
                // is not replaced, so it still holds PayerName.
                header.Nodes.Find("ClaimNo", true).Single().Checked = false;
                setup.cmdSaveFields.PerformClick();
                // Closing with the change unsaved asks for confirmation; that text is checked in
                // the log.
                setup.Close();
            }

            Assert.Contains("Warning: Please select all the required field(s)", log());
            Assert.Contains("You have not saved your configuration. Are you sure?", log());
            Assert.Contains(@"Payer\PayerName", Saved("StatusResponderFieldsImport"));
        }

        [Theory]
        [InlineData("Claims_MultipleSheet.xlsx")]
        [InlineData("Claims_SingleSheet.xlsx")]
        [InlineData("Claims.csv")]
        public void AFilledTemplateIsImportedAndItsRequestsListedByTheGrid(string template)
        {
            TestSupport.UseTestDatabase();
            string dir = TestSupport.NewFolder();
            TestSupport.SetUpImport(dir, HeaderFields, DetailFields);
            string file = Path.Combine(dir, template);
            // ProcessDate is given as yyyy-MM-dd text and read back as a DateTime.
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            // CLM-0 fails on its ClaimCharges text ten, and CLM-3 fails on a line charge of five.
            // CLM-1's second line comes after CLM-2's line, so lines must join their claim by
            // ClaimID, not by position.
            TestSupport.FillTemplate(file,
                new[]
                {
                    Row("Id", "0", "TradingPartnerID", "TP1", "ClaimNo", "CLM-0", "PayerName", "ACME", "ClaimCharges", "ten"),
                    Row("Id", "0", "TradingPartnerID", "TP1", "ClaimNo", "CLM-1", "PayerName", "ACME", "SubscriberName", "O'NEIL", "TraceNumber", "TR1", "ClaimCharges", "150.5", "ProcessDate", today),
                    Row("Id", "0", "TradingPartnerID", "TP1", "ClaimNo", "CLM-2", "PayerName", "ACME", "SubscriberName", "SMITH", "TraceNumber", "TR2", "ClaimCharges", "75", "ProcessDate", today),
                    Row("Id", "0", "TradingPartnerID", "TP1", "ClaimNo", "CLM-3", "PayerName", "ACME", "SubscriberName", "BROWN", "TraceNumber", "TR3", "ClaimCharges", "10", "ProcessDate", today),
                },
                new[]
                {
                    Row("ClaimID", "CLM-0", "ProcedureID", "99201", "LineCharge", "1"),
                    Row("ClaimID", "CLM-1", "ProcedureID", "99213", "LineCharge", "100"),
                    Row("ClaimID", "CLM-2", "ProcedureID", "99215", "LineCharge", "75"),
                    Row("ClaimID", "CLM-1", "ProcedureID", "99214", "LineCharge", "50.5"),
                    Row("ClaimID", "CLM-3", "ProcedureID", "99211", "LineCharge", "5"),
                    Row("ClaimID", "CLM-3", "ProcedureID", "99212", "LineCharge", "five"),
                });

            // Only the single-sheet template is imported with the single-sheet box checked.
            DataTable[] shown = Import(file, template.Contains("Single"));

            // A header or a line the table refuses takes its whole claim out.
            Assert.Equal(new[] { "CLM-0:Failed", "CLM-1:Success", "CLM-2:Success", "CLM-3:Failed" }, shown[0].Rows.Cast<DataRow>().Select(r => r["ClaimNo"] + ":" + r["Status"]));
            DataTable header = TestSupport.Query("SELECT ID, SubscriberName, ClaimCharges, ProcessDate, ServiceDateTo FROM EDI_ClaimStatusHeader ORDER BY ID");
            // Only CLM-1 and CLM-2 are stored, with IDs 1 and 2; charges read back with two
            // decimals, so 150.5 shows as 150.50.
            Assert.Equal(new[] { "1 O'NEIL 150.50", "2 SMITH 75.00" }, header.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2]));
            Assert.Equal(DateTime.Today, header.Rows[0]["ProcessDate"]);
            // An empty date cell, here ServiceDateTo of every header and line, is stored as no date.
            Assert.Equal(DBNull.Value, header.Rows[0]["ServiceDateTo"]);
            DataTable lines = TestSupport.Query("SELECT ClaimID, ProcedureID, LineCharge FROM EDI_ClaimStatusDetail ORDER BY ID");
            // Each line carries its claim's new header ID: CLM-1's two lines carry 1 and CLM-2's
            // line carries 2.
            Assert.Equal(new[] { "1 99213 100.00", "1 99214 50.50", "2 99215 75.00" }, lines.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2]));

            Registry276 reg = Registry276.GetRegistryWrapper();
            // Clearing Limit and UseDate and turning status filtering off lets the grid list both
            // stored requests.
            reg["Limit"] = null;
            reg["UseDate"] = null;
            reg["UseStatus"] = false;
            TestSupport.SelectAllRequestFields(true);
            TestSupport.Licensed();
            using (var grid = new CtrlManualProcessCSR(() => { }, new Button()))
            {
                grid.WorkWithDataFromDB = true;
                grid.ShowRequests();
                Assert.Equal(new[] { "1 ACME TR1 O'NEIL TP1", "2 ACME TR2 SMITH TP1" }, TestSupport.Find<DataGridView>(grid, "dgvResults").Rows.Cast<DataGridViewRow>()
                    .Select(r => string.Join(" ", new[] { "Id", "Payer", "ProviderClaimID", "Insured", "TradingPartnerID" }.Select(c => r.Cells[c].Value))));
            }
            DynamicArray request = new SqlToArray277(new DatabaseCS()).RecordFromSQL("1");
            // The two procedure codes of request 1 are read from field 66; the two lines differ
            // only in the third index.
            Assert.Equal("99213", request.TextValue(66, 1, 1, 2).StringValue);
            Assert.Equal("99214", request.TextValue(66, 1, 2, 2).StringValue);
        }

        [Theory]
        [InlineData("empty", "Warning: No record found to import or having invalid data, Please check data.")]
        [InlineData("other column", "Warning: Selected file has invalid fields")]
        public void AFileThatDoesNotFitIsRefused(string kind, string message)
        {
            TestSupport.UseTestDatabase();
            string dir = TestSupport.NewFolder();
            TestSupport.SetUpImport(dir, HeaderFields, DetailFields);
            string file = Path.Combine(dir, "Claims_MultipleSheet.xlsx");
            // For other column, a valid template gets a column heading RevenueCode, which is not
            // among the chosen fields. For empty, the template stays as written, with headings and
            // no rows.
            if (kind == "other column")
            {
                TestSupport.FillTemplate(file, new[] { Row("Id", "0", "TradingPartnerID", "TP1", "ClaimNo", "CLM-1") }, new[] { Row("ClaimID", "CLM-1") });
                using (var package = new ExcelPackage(new FileInfo(file)))
                {
                    package.Workbook.Worksheets[2].Cells["B1"].Value = "RevenueCode";
                    package.Save();
                }
            }
            Func<string> log = TestSupport.WatchLog();

            // No status window opens for either file, so Import gives null.
            Assert.Null(Import(file, false));

            Assert.Contains(message, log());
            // COUNT(*) comes back as a long, so the value is compared with 0L; no header row may
            // be stored.
            Assert.Equal(0L, TestSupport.Query("SELECT COUNT(*) FROM EDI_ClaimStatusHeader").Rows[0][0]);
        }
    }
}
