/*
 * Tests how 277 responses to 276 requests are created: typed in the response dialog, taken
 * automatically from source tables or claim master tables, or found and saved in the database.
 * Each test calls TestSupport.UseResponseSettings, which gives a folder whose outbox and processed
 * subfolders the tests use. It then copies a request file in and runs it through the main window
 * or Command276. Parsed requests go into HandlerCS.colCSI, and the answers go to the response
 * builder, which writes the 277 into the outbox named after the request file. Tests read the
 * result back as X12 segments and compare them element by element. Reader277 parses the file again
 * with the program's own EDIProcessor to check that it is well formed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DynamicArrayNamespace;
using EDI_Exchange.Classes;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using HIPAAUtilities;
using HIPAAUtilities.Database;
using Xunit;

namespace HIPAAClaimStatusResponder.Tests
{
    public class ResponseTests
    {
        /// <summary>Reads a 277 back with the program's parser; the segments it saw, each with its elements.</summary>
        private class Reader277 : EDIProcessor
        {
            /// <summary>
            /// Each entry holds the segment ID first, then its element values as strings, laid out
            /// like TestSupport.X12Segments so the two can be compared.
            /// </summary>
            public readonly List<string[]> Segments = new List<string[]>();

            /// <summary>
            /// The base processor is told to read a 277 and to log through LogCS.Instance.
            /// </summary>
            public Reader277() : base("277", LogCS.Instance)
            {
            }

            /// <summary>
            /// Called once for each segment the parser reads, so the list ends up with exactly the
            /// segments seen, in file order.
            /// </summary>
            protected override void Parser_OnSegmentReadArray(object sender, Ediware.SegmentReadArrayEventArgs e)
            {
                Segments.Add(new[] { e.Segment }.Concat(e.Elements.Select(el => el.DataAsString)).ToArray());
            }
        }

        /// <summary>The source tables' claim for the first request of requests5010.276 (TRACE001), with one line.</summary>
        private static void InsertSourceClaim()
        {
            // A header row whose provider, subscriber and patient control number match the first
            // request. It carries the claim status, entity, effective date, paid amount and payer
            // claim number that the response should copy.
            TestSupport.Execute("INSERT INTO EDI_ClaimStatusSourceHeader (ClaimNo, ProviderID, SubscriberID, PatientControlNo, BillType, ClaimCharges,"
                + " ServiceDateFrom, ServiceDateTo, ClaimStatusCategory, ClaimStatus, ClaimStatusEntity, EffectiveDate, PaidAmount, PayerClaimNo)"
                + " VALUES ('CLM1001', '1234567893', 'SUB001', 'PCN001', '111', 150, '01/01/2024', '01/02/2024', 'F1', '65', 'PR', '03/10/2024', 120, 'PAYER77')");
            // The ID of the header just inserted, used as the detail's ClaimID; it reads row 0, so
            // the table should hold no other claim.
            string id = TestSupport.Query("SELECT ID FROM EDI_ClaimStatusSourceHeader").Rows[0][0].ToString();
            // One service line with its own status, which shows up in the response as the
            // line-level SVC and STC.
            TestSupport.Execute("INSERT INTO EDI_ClaimStatusSourceDetail (ClaimID, LineItemControlNo, ProcedureIDQual, ProcedureId, LineCharge, QuantityOfUnits,"
                + " ServiceDateFrom, EffectiveDate, PaidAmount, ClaimStatusCategory, ClaimStatus) VALUES (" + id + ", 'LINE01', 'HC', '99213', 100, '1',"
                + " '01/01/2024', '03/10/2024', 80, 'F2', '88')");
        }

        [Fact]
        public void TypedResponseIsWrittenAsA277ShownAndTheRequestFileMoved()
        {
            TestSupport.Licensed();
            string dir = TestSupport.UseResponseSettings();
            // RespTestFile copies the named request file into the folder and returns its path.
            string request = TestSupport.RespTestFile("requests5010.276", dir);
            using (var main = new Frm276())
            {
                main.Show();
                main.SetFile(request);
                main.RunFile();
                var grid = TestSupport.ControlNamed<DataGridView>(main, "dgvResults");
                // The file holds three requests, one row each.
                Assert.Equal(3, grid.Rows.Count);

                // Start Responses on the first request: the dialog shows it; a status is typed for the claim and its first line.
                string shownRequest = null;
                // WhenWindowShown is set up before the click because the dialog is modal: the
                // click returns only after the callback presses OK.
                TestSupport.WhenWindowShown<Frm277CreateResponse>(dlg =>
                {
                    shownRequest = TestSupport.ControlNamed<TextBox>(dlg, "txtRequest").Text;
                    TestSupport.ControlNamed<ComboBox>(dlg, "cmbCategory").Text = "F1";
                    TestSupport.ControlNamed<ComboBox>(dlg, "cmbStatus").Text = "65";
                    var effective = TestSupport.ControlNamed<DateTimePicker>(dlg, "dtpEffective");
                    // The effective date counts only when the picker is checked; it becomes the
                    // date in the claim's STC.
                    effective.Value = new DateTime(2024, 3, 20);
                    effective.Checked = true;
                    TestSupport.ControlNamed<TextBox>(dlg, "txtPaid").Text = "120";
                    TestSupport.ControlNamed<ComboBox>(dlg, "cmbLineCategory").Text = "F1";
                    TestSupport.ControlNamed<ComboBox>(dlg, "cmbLineStatus").Text = "65";
                    TestSupport.ControlNamed<Button>(dlg, "btnOK").PerformClick();
                });
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                TestSupport.ControlNamed<Button>(main, "btnStartResp").PerformClick();
                Assert.Contains("SMITH, JANE", shownRequest);
                Assert.Contains("TRACE001", shownRequest);
                // After OK the row's Status column shows the typed category and status joined by a
                // colon.
                Assert.Equal("F1:65", grid.Rows[0].Cells["Status"].Value);

                // Create Response File writes the 277 into the outbox and shows it in the EDI viewer.
                string viewed = null;
                // The viewer is closed in its callback, so the Create Response File click can
                // return.
                TestSupport.WhenWindowShown<FrmEdiEditor>(viewer =>
                {
                    viewed = TestSupport.ControlNamed<TextBox>(viewer, "txtSegments").Text;
                    viewer.Close();
                });
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                TestSupport.ControlNamed<Button>(main, "btnCrtRepFile").PerformClick();
                // The response keeps the request's file name with a .277 extension.
                string response = Path.Combine(dir, "outbox", "requests5010.277");
                Assert.True(File.Exists(response));
                // The viewer shows the file with a line break after each segment terminator.
                Assert.StartsWith("ISA*", viewed);
                Assert.Contains("~" + Environment.NewLine + "GS*HN*", viewed);

                var segments = TestSupport.X12Segments(response);
                string[] isa = segments[0];
                // ISA has a fixed length of 106 characters including its terminator, so GS must
                // start at index 106.
                Assert.Equal(106, File.ReadAllText(response).IndexOf("GS*", StringComparison.Ordinal));
                // Both authorization and security parts are empty, and the ZZ sender and receiver
                // IDs are padded to 15 characters.
                Assert.Equal(new[] { "ISA", "00", "          ", "00", "          ", "ZZ", "ACMEPAYER      ", "ZZ", "SUBMITTER01    " }, isa.Take(9));
                // Element 11 is the repetition separator and element 12 the 5010 version, 00501.
                Assert.Equal(new[] { "^", "00501" }, isa.Skip(11).Take(2));
                // No acknowledgment is requested, the usage is production, and the colon is the
                // component separator.
                Assert.Equal(new[] { "0", "P", ":" }, isa.Skip(14));
                string[] gs = TestSupport.X12Segment(segments, "GS");
                Assert.Equal(new[] { "HN", "ACMEPAYER", "SUBMITTER01" }, gs.Skip(1).Take(3));
                // The group control number is the interchange control number without its leading
                // zeros, followed by X and the 5010 version.
                Assert.Equal(new[] { isa[13].TrimStart('0'), "X", "005010X212" }, gs.Skip(6));
                // Both trailers count one item and repeat their header's control number.
                Assert.Equal(new[] { "GE", "1", gs[6] }, TestSupport.X12Segment(segments, "GE"));
                Assert.Equal(new[] { "IEA", "1", isa[13] }, TestSupport.X12Segment(segments, "IEA"));

                // Only ST through SE, the transaction set itself.
                var transaction = segments.SkipWhile(s => s[0] != "ST").TakeWhile(s => s[0] != "GE").ToList();
                // BHT element 5 is a time of day, so the expected value is read from the file. The
                // claim STC holds the typed status with entity PR, the typed date, the charge and
                // the paid amount. The line STC gets today's date because no line date was typed.
                // SE counts the 21 segments from ST to SE.
                Assert.Equal(new[]
                {
                    "ST*277*0001*005010X212",
                    "BHT*0010*08*REQ0001*" + DateTime.Today.ToString("yyyyMMdd") + "*" + transaction[1][5] + "*DG",
                    "HL*1**20*1",
                    "NM1*PR*2*ACME HEALTH PLAN*****PI*12345",
                    "PER*IC*CLAIMS DESK*TE*8005551234",
                    "HL*2*1*21*1",
                    "NM1*41*2*CLEARING HOUSE INC*****46*CH0001",
                    "HL*3*2*19*1",
                    "NM1*1P*2*GOOD CARE CLINIC*****XX*1234567893",
                    "HL*4*3*22*0",
                    "NM1*IL*1*SMITH*JANE****MI*SUB001",
                    "TRN*2*TRACE001",
                    "STC*F1:65:PR*20240320**150*120",
                    "REF*BLT*111",
                    "REF*EJ*PCN001",
                    "DTP*472*RD8*20240101-20240102",
                    "SVC*HC:99213*100*100****1",
                    "STC*F1:65:PR*" + DateTime.Today.ToString("yyyyMMdd"),
                    "REF*FJ*LINE01",
                    "DTP*472*D8*20240101",
                    "SE*21*0001"
                }, transaction.Select(s => string.Join("*", s)));

                // The program's parser reads it back as a well-formed interchange.
                var reader = new Reader277();
                reader.Parse(response);
                Assert.False(reader.ErrorsInFile);
                // The parser saw as many segments as the test's own split of the file, so no
                // segment was merged or lost.
                Assert.Equal(segments.Count, reader.Segments.Count);
                // The empty action code element is kept between the date and the charge.
                Assert.Equal(new[] { "F1:65:PR", "20240320", "", "150", "120" }, reader.Segments.First(s => s[0] == "STC").Skip(1));

                // Move Request File puts the 276 into the processed folder.
                TestSupport.ControlNamed<Button>(main, "btnMvProcFile").PerformClick();
                Assert.False(File.Exists(request));
                Assert.True(File.Exists(Path.Combine(dir, "processed", "requests5010.276")));
                // File > Run follows the Run button: off after the move, on again when a file is opened.
                var run = main.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "&File").DropDownItems.Cast<ToolStripItem>().Single(m => m.Text == "&Run");
                // The menu item follows the Run button, which is off once the file has been moved.
                Assert.False(run.Enabled);
                main.SetFile(TestSupport.RespTestFile("requests5010.276", dir));
                Assert.True(run.Enabled);

                // With no source for automatic responses chosen, a status typed by hand is still written.
                Registry276.GetRegistryWrapper()["UseSourceTables"] = false;
                // Removed so the check below reads only the file this second run writes.
                File.Delete(response);
                main.RunFile();
                TestSupport.WhenWindowShown<Frm277CreateResponse>(dlg =>
                {
                    TestSupport.ControlNamed<ComboBox>(dlg, "cmbCategory").Text = "A2";
                    TestSupport.ControlNamed<ComboBox>(dlg, "cmbStatus").Text = "1";
                    TestSupport.ControlNamed<Button>(dlg, "btnOK").PerformClick();
                });
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                TestSupport.ControlNamed<Button>(main, "btnStartResp").PerformClick();
                TestSupport.WhenWindowShown<FrmEdiEditor>(viewer => viewer.Close());
                TestSupport.ControlNamed<Button>(main, "btnCrtRepFile").PerformClick();
                // Today's date because no effective date was typed, the request's charge of 150,
                // and 0 paid because none was typed.
                Assert.Equal(new[] { "STC", "A2:1:PR", DateTime.Today.ToString("yyyyMMdd"), "", "150", "0" }, TestSupport.X12Segment(TestSupport.X12Segments(response), "STC"));

                // A second Create Response File with no row selected builds no response: the warning, and no new file.
                grid.ClearSelection();
                Func<string> log = TestSupport.WatchLog();
                // WhileDialog returns false here because no viewer opened.
                Assert.False(TestSupport.WhileDialog<FrmEdiEditor>(TestSupport.ControlNamed<Button>(main, "btnCrtRepFile").PerformClick, viewer => { }));
                Assert.Contains("No Status was given, no Response was created", log());
                // The outbox still holds only the file written in the previous step.
                Assert.Equal(new[] { response }, Directory.GetFiles(Path.Combine(dir, "outbox")));
            }
        }

        [Fact]
        public void CreateResponseActionAnswersFromTheSourceTablesAndA4_35ForTheRest()
        {
            TestSupport.Licensed();
            string dir = TestSupport.UseResponseSettings();
            InsertSourceClaim();
            // With this output mode the run itself answers every request, with no dialog.
            Registry276.GetRegistryWrapper()["OutputMode"] = "00001";
            string request = TestSupport.RespTestFile("requests5010.276", dir);
            using (var main = new Frm276())
            {
                main.SetFile(request);
                main.RunFile();
            }

            var segments = TestSupport.X12Segments(Path.Combine(dir, "outbox", "requests5010.277"));
            // For each claim-level trace (TRN*2), takes the segment right after it, which is that
            // claim's STC.
            var claims = segments.Where(s => s[0] == "TRN" && s[1] == "2").Select(trn => segments.Skip(segments.IndexOf(trn) + 1).First()).ToList();
            // The matched claim copies the source status, effective date, charge and paid amount.
            Assert.Equal(new[] { "STC", "F1:65:PR", "20240310", "", "150", "120" }, claims[0]);
            // A claim with no source match gets A4:35 with today's date, its own charge and 0
            // paid.
            Assert.Equal(new[] { "STC", "A4:35:PR", DateTime.Today.ToString("yyyyMMdd"), "", "75.5", "0" }, claims[1]);
            Assert.Equal("A4:35:PR", claims[2][1]);
            // A new subscriber and a new provider open their own HL levels under the right parents.
            Assert.Equal(new[] { "HL*1**20*1", "HL*2*1*21*1", "HL*3*2*19*1", "HL*4*3*22*0", "HL*5*3*22*1", "HL*6*5*23", "HL*7*2*19*1", "HL*8*7*22*0" },
                segments.Where(s => s[0] == "HL").Select(s => string.Join("*", s)));
            // The source's payer claim number is written as REF*1K.
            Assert.Contains(segments, s => string.Join("*", s) == "REF*1K*PAYER77");
            Assert.Contains(segments, s => string.Join("*", s) == "SVC*HC:99213*100*100****1");
            Assert.Contains(segments, s => string.Join("*", s) == "STC*F2:88:PR*20240310");
            // A claim of one service date keeps that date, not its status date.
            Assert.Contains(segments, s => string.Join("*", s) == "DTP*472*D8*20240201");
        }

        [Fact]
        public void WithBothSourcesChosenTheClaimSearchUsesTheClaimMasterTables()
        {
            TestSupport.Licensed();
            string dir = TestSupport.UseResponseSettings();
            // The table is recreated so it holds only the row inserted below.
            TestSupport.Execute("DROP TABLE IF EXISTS EDI_Claims");
            TestSupport.Execute("CREATE TABLE EDI_Claims (ID INT, ClaimNo VARCHAR(30), BillProvID VARCHAR(30), TypeOfBill VARCHAR(10), Amount DECIMAL(12,2),"
                + " ServiceDateFrom VARCHAR(10), ServiceDateTo VARCHAR(10))");
            // ClaimNo is set to the first request's patient control number, which the search
            // should match.
            TestSupport.Execute("INSERT INTO EDI_Claims VALUES (7, 'PCN001', '1234567893', '111', 150, '01/01/2024', '01/02/2024')");
            Registry276 reg = Registry276.GetRegistryWrapper();
            reg["UseClaimMasterTables"] = true;
            reg["ResponseClaimHeader"] = "EDI_Claims";
            reg["ResponseClaimDetail"] = "EDI_ClaimDetail";
            // The claim master header fields are listed in a tree, all selected, and saved as
            // ResponseClaimFields, so the search returns every header column.
            using (var header = new TreeView())
            {
                new SqlFieldsCS(false).FillTreeViewResponseCMHeader(header);
                SQLSetupUtil.SelectAll(header);
                reg.SetFieldInArray("ResponseClaimFields", SQLSetupUtil.CheckedNodesInArrays(header));
            }
            // Parsing with show on screen fills HandlerCS.colCSI, which the claim search reads.
            var parse = new Command276 { Path = TestSupport.RespTestFile("requests5010.276", dir), NeedToShowOnScreen = true };
            Assert.True(parse.Initialize());
            parse.Execute();

            // The first request has no D9 reference, so its EJ reference is the claim number.
            DataTable found = new SqlToArray277().FindClaims(new DynamicArray(HandlerCS.colCSI[1]));

            // Exactly one claim is found: the inserted row with ID 7.
            Assert.Equal(7, found.Rows.Cast<DataRow>().Single()["ID"]);
        }

        [Fact]
        public void FindResponsesInDbSavesTheFoundResponseInTheDatabase()
        {
            TestSupport.Licensed();
            string dir = TestSupport.UseResponseSettings();
            TestSupport.SelectAllRequestFields(true);
            InsertSourceClaim();
            Registry276 reg = Registry276.GetRegistryWrapper();
            reg["OutputMode"] = "10010";
            // Limit and date filters are cleared and the status filter turned off, so the grid
            // lists all three exported requests.
            reg["Limit"] = null;
            reg["UseDate"] = null;
            reg["UseStatus"] = false;
            // The export run writes the requests to the database tables that the grid then reads.
            var export = new Command276 { Path = TestSupport.RespTestFile("requests5010.276", dir), NeedToExportToDb = true };
            Assert.True(export.Initialize());
            export.Execute();
            using (var main = new Frm276())
            {
                main.Show();
                // Find Responses works on the requests the grid lists when Database is chosen, with no Run.
                main.Grid.WorkWithDataFromDB = true;
                var grid = TestSupport.ControlNamed<DataGridView>(main, "dgvResults");
                Assert.Equal(3, grid.Rows.Count);
                grid.ClearSelection();
                // The row is picked by trace number, so the test does not depend on the order rows
                // come back from the database.
                grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["ProviderClaimID"].Value == "TRACE001").Selected = true;
                TestSupport.ControlNamed<Button>(main, "btnFindResponses").PerformClick();
            }

            // A ResponseFlag of Y marks the saved response, as opposed to the request row.
            DataTable response = TestSupport.Query("SELECT * FROM EDI_ClaimStatusHeader WHERE ResponseFlag = 'Y'");
            Assert.Equal(1, response.Rows.Count);
            Assert.Equal("TRACE001", response.Rows[0]["TraceNumber"]);
            Assert.Equal("F1", response.Rows[0]["StatusCategory"]);
            Assert.Equal("65", response.Rows[0]["Status"]);
            // The saved response has two detail rows.
            Assert.Equal(2, TestSupport.Query("SELECT * FROM EDI_ClaimStatusDetail WHERE ClaimID = " + response.Rows[0]["ID"]).Rows.Count);
            DataTable request = TestSupport.Query("SELECT * FROM EDI_ClaimStatusHeader WHERE TraceNumber = 'TRACE001' AND ResponseFlag IS NULL");
            // The request row and its response share one ResponseID.
            Assert.Equal(response.Rows[0]["ResponseID"], request.Rows[0]["ResponseID"]);
        }

        [Fact]
        public void A4010RequestIsAnsweredInThe4010Form()
        {
            TestSupport.Licensed();
            string dir = TestSupport.UseResponseSettings();
            Registry276.GetRegistryWrapper()["OutputMode"] = "00001";
            using (var main = new Frm276())
            {
                main.SetFile(TestSupport.RespTestFile("request4010.276", dir));
                main.RunFile();
            }

            var segments = TestSupport.X12Segments(Path.Combine(dir, "outbox", "request4010.277"));
            // 4010 uses U in the repetition separator position, and the version is 00401.
            Assert.Equal(new[] { "U", "00401" }, segments[0].Skip(11).Take(2));
            // GS element 8 carries the 4010 version code.
            Assert.Equal("004010X093A1", segments[1][8]);
            string today = DateTime.Today.ToString("yyyyMMdd");
            // The 4010 form has no version in ST, an empty BHT time and an FI provider ID. A
            // dependent level HL 5 with DMG and NM1*QC sits under the subscriber, and SE counts 19
            // segments. Take(19) skips ISA and GS.
            Assert.Equal(new[]
            {
                "ST*277*0001",
                "BHT*0010*08*REQ0002*" + today + "**DG",
                "HL*1**20*1",
                "NM1*PR*2*ACME HEALTH PLAN*****PI*12345",
                "PER*IC*CLAIMS DESK*TE*8005551234",
                "HL*2*1*21*1",
                "NM1*41*2*CLEARING HOUSE INC*****46*CH0001",
                "HL*3*2*19*1",
                "NM1*1P*2*GOOD CARE CLINIC*****FI*123456789",
                "HL*4*3*22*1",
                "NM1*IL*1*DOE*JOHN****MI*SUB002",
                "HL*5*4*23",
                "DMG*D8*20100505*M",
                "NM1*QC*1*DOE*JIMMY",
                "TRN*2*TRACE004",
                "STC*A4:35:PR*" + today + "**80*0",
                "REF*EA*MRN004",
                "DTP*232*RD8*20240105-20240106",
                "SE*19*0001"
            }, segments.Skip(2).Take(19).Select(s => string.Join("*", s)));
        }

        [Fact]
        public void AResponseWithoutStatusTakesTheOptionsDefaultOnlyWhenTheyAreUsed()
        {
            TestSupport.Licensed();
            string dir = TestSupport.UseResponseSettings();
            string response = Path.Combine(dir, "outbox", "requests5010.277");
            using (var main = new Frm276())
            {
                main.Show();
                main.SetFile(TestSupport.RespTestFile("requests5010.276", dir));
                main.RunFile();
                var grid = TestSupport.ControlNamed<DataGridView>(main, "dgvResults");
                var create = TestSupport.ControlNamed<Button>(main, "btnCrtRepFile");
                // The first request gets a status, the second a response without one; only the second is answered.
                foreach (int row in new[] { 0, 1 })
                {
                    // Row 0 is given category F1; row 1 gets an empty category, so its response
                    // has no status.
                    TestSupport.WhenWindowShown<Frm277CreateResponse>(dlg =>
                    {
                        TestSupport.ControlNamed<ComboBox>(dlg, "cmbCategory").Text = row == 0 ? "F1" : "";
                        TestSupport.ControlNamed<Button>(dlg, "btnOK").PerformClick();
                    });
                    grid.ClearSelection();
                    grid.Rows[row].Selected = true;
                    TestSupport.ControlNamed<Button>(main, "btnStartResp").PerformClick();
                }
                grid.ClearSelection();
                // Only row 1, the response without a status, is selected for Create Response File.
                grid.Rows[1].Selected = true;

                Func<string> log = TestSupport.WatchLog();
                create.PerformClick();
                Assert.Contains("No Status was given, no Response was created", log());
                // Without defaults nothing is written.
                Assert.False(File.Exists(response));

                Registry276 reg = Registry276.GetRegistryWrapper();
                // Once defaults are turned on, the empty status is filled with the default
                // category and status.
                reg["UseDefault"] = "Yes";
                reg["CategoryDefault"] = "A1";
                reg["StatusDefault"] = "20";
                TestSupport.WhenWindowShown<FrmEdiEditor>(viewer => viewer.Close());
                create.PerformClick();
            }
            // The second request's charge of 75.5, today's date and 0 paid, with the default
            // status.
            Assert.Equal(new[] { "STC", "A1:20:PR", DateTime.Today.ToString("yyyyMMdd"), "", "75.5", "0" }, TestSupport.X12Segment(TestSupport.X12Segments(response), "STC"));
        }

        [Fact]
        public void AutomaticResponsesAreRefusedWithoutSourceTables()
        {
            TestSupport.Licensed();
            string dir = TestSupport.UseResponseSettings();
            Registry276 reg = Registry276.GetRegistryWrapper();
            // Source tables are turned off while the output mode still asks for automatic
            // responses.
            reg["UseSourceTables"] = false;
            reg["OutputMode"] = "10001";
            Func<string> log = TestSupport.WatchLog();
            using (var main = new Frm276())
            {
                main.Show();
                main.SetFile(TestSupport.RespTestFile("requests5010.276", dir));
                main.RunFile();
                // Find in Source Tables of the response dialog stops at the same refusal.
                TestSupport.WhenWindowShown<Frm277CreateResponse>(dlg =>
                {
                    // Find in Source Tables is clicked, then the dialog is closed without OK.
                    TestSupport.ControlNamed<Button>(dlg, "btnFind").PerformClick();
                    dlg.Close();
                });
                TestSupport.ControlNamed<DataGridView>(main, "dgvResults").Rows[0].Selected = true;
                TestSupport.ControlNamed<Button>(main, "btnStartResp").PerformClick();
            }
            // Both messages are logged and the claim search is never reached.
            Assert.Contains("Failed checking Auto Response Settings", log());
            Assert.Contains("Source for Response information was not defined", log());
            Assert.DoesNotContain("No claim was found", log());
            // No response file was written.
            Assert.Empty(Directory.GetFiles(Path.Combine(dir, "outbox")));
        }
    }
}
