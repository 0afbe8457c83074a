/*
 * Tests the program's command line, the EDI exchange's soap and auto runs, and the main window's
 * exchange buttons against the test database. Helpers rebuild TRANS_LOG and TRADING_PARTNERS from
 * their own scripts, add a partner row and a source claim, and store the exchange settings by
 * filling and saving the setup window. CommandLine reaches the private WorkWithCommandLine by
 * reflection, so each test drives the program the way a caller would. Each test runs its steps in
 * order: licence, settings, tables, rows, then the command. Tests that change static log flags or
 * exchange registry keys reset them in finally blocks so later tests start from defaults.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DynamicArrayNamespace;
using EDI_Exchange;
using EDI_Exchange.Classes;
using HIPAAClaimStatus.Classes;
using HIPAAUtilities;
using Xunit;

namespace HIPAAClaimStatusResponder.Tests
{
    /// <summary>The command line and the EDI exchange (files in TestData/exch).</summary>
    public class ExchangeTests
    {
        /// <summary>
        /// Resolved from the test assembly's base directory, so the exch files must be copied next
        /// to the built tests.
        /// </summary>
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "exch");

        /// <summary>
        /// Subclassing CreateCSFileService lets the test call FindTP and read _tradingPartner
        /// without going through a full file service run.
        /// </summary>
        private class PartnerLookup : CreateCSFileService
        {
            public TradingPartnerUtility Find(DynamicArray record)
            {
                // FindTP stores its result in _tradingPartner rather than returning it, so Find
                // reads that field right after the call.
                FindTP(record);
                return _tradingPartner;
            }
        }

        /// <summary>The connection of the test database, with the exchange's tables made anew by their scripts.</summary>
        private static void UseExchangeTables()
        {
            TestSupport.UseTestDatabase(false);
            foreach (string table in new[] { "TRANS_LOG", "TRADING_PARTNERS" })
            {
                // Dropping first makes the script create each table empty, so rows written by an
                // earlier test cannot satisfy or upset this test's queries.
                TestSupport.Execute("DROP TABLE IF EXISTS " + table);
                // The first two arguments are the script name and the table name, which are the
                // same here.
                var script = new ScriptControl(table, table, () => false, () => true, () => false, () => false, null, null);
                script.LoadScript(false, "");
                // The table name is the assertion message, so a failing script reports which table
                // it could not create.
                Assert.True(script.RunScript(), table);
            }
        }

        /// <summary>The partner SUBMITTER1 (ZZ) of the test files, whose sent folder is returned.</summary>
        private static string InsertPartner(string dir)
        {
            string sent = Path.Combine(dir, "sent");
            // The partner's values match the envelope of the exch request files, and the sent
            // folder sits under the test's own folder so each run gets a fresh one.
            TestSupport.Execute("INSERT INTO TRADING_PARTNERS (TradingPartnerID, ISAQualifier, GSID, Name, UsageIndicator, SentDir)"
                + " VALUES ('SUBMITTER1', 'ZZ', 'SUBMITTER1', 'Submitter one', 'T', '" + sent + "')");
            return sent;
        }

        /// <summary>The source tables' claim of the first request of req1.276 (subscriber SUB1001).</summary>
        private static void InsertSourceClaim()
        {
            // ClaimStatusCategory F1, ClaimStatus 65 and entity PR become the first STC of the
            // soap response, which the soap test expects as F1:65:PR.
            TestSupport.Execute("INSERT INTO EDI_ClaimStatusSourceHeader (SubscriberID, ProviderID, ClaimCharges, ServiceDateFrom, ServiceDateTo,"
                + " ClaimStatusCategory, ClaimStatus, ClaimStatusEntity, EffectiveDate, PaidAmount)"
                + " VALUES ('SUB1001', '1234567893', 150, '12/01/2023', '12/01/2023', 'F1', '65', 'PR', '01/03/2024', 120)");
        }

        /// <summary>The exchange's settings as its setup window saves them; autoprocess creates responses only.</summary>
        private static void SetUpExchange(string inbox, string outbox, string processed)
        {
            // The window is shown so its controls exist, and btnSave is clicked so the settings
            // are stored by the window's own save code rather than written directly.
            using (var setup = new FrmExchangeSetup(false))
            {
                setup.Show();
                TestSupport.ControlNamed<CheckBox>(setup, "chkUsed").Checked = true;
                TestSupport.ControlNamed<TextBox>(setup, "txtInbox").Text = inbox;
                TestSupport.ControlNamed<TextBox>(setup, "txtOutbox").Text = outbox;
                TestSupport.ControlNamed<TextBox>(setup, "txtProcessed").Text = processed;
                // Export is off and response creation is on, so an auto run only answers requests.
                TestSupport.ControlNamed<CheckBox>(setup, "chkExportToDb").Checked = false;
                TestSupport.ControlNamed<CheckBox>(setup, "chkCreateResponse").Checked = true;
                TestSupport.ControlNamed<Button>(setup, "btnSave").PerformClick();
            }
        }

        /// <summary>Back to the defaults other tests expect: no exchange, no autoprocess choices, processed files left.</summary>
        private static void ExchangeOff()
        {
            RegistryUtil reg = RegistryUtil.GetRegistryWrapper();
            // Setting each key to null clears whatever a test stored, including the
            // ProcessedFilesAction set directly by the auto test.
            foreach (string key in new[] { "EdiExchangeIsUsed", "AutoprocessExportToDb", "AutoprocessCreateResponse", "ProcessedFilesAction" }) reg[key] = null;
        }

        private static void CommandLine(params string[] args)
        {
            // The string array is wrapped in an object array so Invoke passes it as the method's
            // single parameter instead of spreading the strings.
            typeof(Program).GetMethod("WorkWithCommandLine", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        [Fact]
        public void CommandLineArgumentRules()
        {
            try
            {
                // Main joins the arguments and splits them on commas; a trailing DebugMode item
                // sets debug mode and is dropped, so the soap payload id stays the third item.
                var main = typeof(Program).Assembly.EntryPoint;
                // Main returns -1 here, yet the asserts below show the debug flag, multiple
                // processing and payload id are already set from the arguments.
                Assert.Equal(-1, (int)main.Invoke(null, new object[] { new[] { "soap,", "in.276,", "P1,", "DebugMode:True" } }));
                Assert.True(LogUtil.DebugMode);
                Assert.True(LogUtil.MultipleProcessing);
                Assert.Equal("P1", LogUtil.PayloadId);

                // Behind the licence, too few items are logged as an error, which makes the exit code -1.
                TestSupport.Licensed();
                var log = TestSupport.WatchLog();
                // After DebugMode:False is dropped only soap and in.276 remain, and the next call
                // has in.276 alone; both are too few, so the message is counted twice.
                CommandLine("soap, in.276, DebugMode:False");
                CommandLine("in.276");
                Assert.False(LogUtil.DebugMode);
                // Splitting on the message gives one more piece than it has occurrences, so
                // subtracting one counts them.
                Assert.Equal(2, log().Split(new[] { "Not enough parameters in command." }, StringSplitOptions.None).Length - 1);
                Assert.True(LogUtil.ErrorsHappened);
            }
            finally
            {
                // These statics outlive the test, so they are cleared even when an assert fails.
                LogUtil.DebugMode = LogUtil.MultipleProcessing = false;
                LogUtil.PayloadId = LogUtil.WrittenAt = "";
            }
        }

        [Fact]
        public void Soap999MarksTheTransLogRecordOfTheAcknowledgedResponse()
        {
            TestSupport.Licensed();
            UseExchangeTables();
            // The response control numbers equal the functional group numbers the log reports for
            // the two 999 files.
            TestSupport.Execute("INSERT INTO TRANS_LOG (PayloadID, TransactionType, ResponseFile, ResponseControlNumber)"
                + " VALUES ('P-1', '276', 'a.277', '555000001'), ('P-2', '276', 'b.277', '555000002')");
            var log = TestSupport.WatchLog();

            CommandLine("soap," + Path.Combine(Data, "accepted.999") + ",P-1,999");
            // The spaces after the commas show the items are trimmed before use.
            CommandLine("soap, " + Path.Combine(Data, "rejected.999") + ", P-2, 999");

            // Ordering by ID keeps row 0 for P-1 and row 1 for P-2, as inserted.
            DataTable rows = TestSupport.Query("SELECT AckStatus, AckFile FROM TRANS_LOG ORDER BY ID");
            Assert.Equal("Accepted", rows.Rows[0]["AckStatus"]);
            Assert.Equal("Rejected", rows.Rows[1]["AckStatus"]);
            Assert.EndsWith("rejected.999", rows.Rows[1]["AckFile"].ToString());
            string text = log();
            Assert.Contains("999 file accepted.999: functional group 555000001 (HN) Accepted, 1 of 1 transaction set(s) accepted.", text);
            Assert.Contains("Transaction set 0001 (277): Rejected", text);
            Assert.Contains("999 file rejected.999: functional group 555000002 (HN) Rejected, 0 of 1 transaction set(s) accepted.", text);
        }

        [Fact]
        public void AutoAnswersTheInboxFilesIntoTheOutboxSendsAndMovesThem()
        {
            TestSupport.Licensed();
            string dir = TestSupport.UseResponseSettings();
            UseExchangeTables();
            string sent = InsertPartner(dir);
            string inbox276 = Path.Combine(dir, "inbox", "276");
            Directory.CreateDirectory(inbox276);
            Directory.CreateDirectory(Path.Combine(dir, "exchange-outbox"));
            File.Copy(Path.Combine(Data, "req1.276"), Path.Combine(inbox276, "req1.276"));
            File.Copy(Path.Combine(Data, "req2.276"), Path.Combine(inbox276, "req2.276"));
            // one.276 lies outside the inbox, so only the first command, which names it, can
            // answer it.
            File.Copy(Path.Combine(Data, "req2.276"), Path.Combine(dir, "one.276"));
            try
            {
                SetUpExchange(Path.Combine(dir, "inbox"), Path.Combine(dir, "exchange-outbox"), Path.Combine(dir, "exchange-processed"));
                // Move makes processed requests land under exchange-processed by partner and
                // transaction type, which the loop below checks.
                RegistryUtil.GetRegistryWrapper()["ProcessedFilesAction"] = "Move";
                var log = TestSupport.WatchLog();

                CommandLine("auto," + Path.Combine(dir, "one.276"));
                // DebugMode is dropped, leaving a bare auto run that picks up the inbox files.
                CommandLine("auto,DebugMode:False");

                // Each request, whether named or from the inbox, must have its 277 in the outbox,
                // a copy in the partner's sent folder and the request moved.
                string[] answered = { "one", "req1", "req2" };
                foreach (string name in answered)
                {
                    Assert.True(File.Exists(Path.Combine(dir, "exchange-outbox", "SUBMITTER1", "277", name + ".277")), name + ".277");
                    Assert.True(File.Exists(Path.Combine(sent, name + ".277")), name + ".277 sent");
                    Assert.True(File.Exists(Path.Combine(dir, "exchange-processed", "SUBMITTER1", "276", name + ".276")), name + ".276 moved");
                }
                // The inbox ends empty, showing the requests were moved rather than copied.
                Assert.Empty(Directory.GetFiles(inbox276));
                Assert.Contains("Compliance check of file req1.277 passed.", log());

                // A file service finds the partner of a record in the exchange's table.
                var record = new DynamicArray();
                // Fields 1, 2 and 5 carry ZZ, SUBMITTER1 and SUBMITTER1, the same values as the
                // partner row, so the lookup finds that partner.
                record.Field(1).StringValue = "ZZ";
                record.Field(2).StringValue = "SUBMITTER1";
                record.Field(5).StringValue = "SUBMITTER1";
                Assert.Equal(sent, new PartnerLookup().Find(record).SentDir);

                // Without autoprocess choices nothing is run.
                RegistryUtil.GetRegistryWrapper()["AutoprocessCreateResponse"] = null;
                // With both autoprocess choices cleared, a bare auto run only logs the warning
                // checked below.
                RegistryUtil.GetRegistryWrapper()["AutoprocessExportToDb"] = null;
                CommandLine("auto");
                Assert.Contains("You have not set Autoprocess Options!", log());
            }
            finally
            {
                // Restores the exchange registry keys even when an assert fails.
                ExchangeOff();
            }
        }

        [Fact]
        public void SoapAnswersFromTheSourceTablesAndWritesTheResponseInTransLog()
        {
            TestSupport.Licensed();
            string dir = TestSupport.UseResponseSettings();
            UseExchangeTables();
            InsertSourceClaim();
            TestSupport.Execute("INSERT INTO TRANS_LOG (PayloadID, TransactionID, TransactionType, TradingPartnerID, FileName)"
                + " VALUES ('PAY-1', 'B1001', '276', 'SUBMITTER1', 'req1.276')");
            string request = Path.Combine(dir, "req1.276");
            File.Copy(Path.Combine(Data, "req1.276"), request);
            // ErrorsHappened is set through reflection because earlier runs may have left it true,
            // and the ExitCode asserted below must reflect this run only.
            typeof(LogUtil).GetProperty("ErrorsHappened").SetValue(null, false);

            // The items end in commas, as separate arguments would when joined and split by Main.
            CommandLine("soap,", request + ",", "PAY-1");

            string response = Path.Combine(dir, "outbox", "req1.277");
            var segments = TestSupport.X12Segments(response);
            var statuses = segments.Where(seg => seg[0] == "STC").Select(seg => seg[1]).ToList();
            // The first claim is answered from the inserted source row; the second claim of
            // req1.276 has no source row and gets A4:35:PR.
            Assert.Equal(new[] { "F1:65:PR", "A4:35:PR" }, statuses);
            DataRow log = TestSupport.Query("SELECT ResponseFile, ResponseControlNumber, ExitCode FROM TRANS_LOG").Rows[0];
            // Backslashes in the stored path are turned into this platform's separator before
            // comparing.
            Assert.Equal(response, log["ResponseFile"].ToString().Replace('\\', Path.DirectorySeparatorChar));
            // The response's GS06 group control number is what TRANS_LOG keeps as
            // ResponseControlNumber.
            Assert.Equal(TestSupport.X12Segment(segments, "GS")[6], log["ResponseControlNumber"]);
            Assert.Equal(0, Convert.ToInt32(log["ExitCode"]));

        }

        [Fact]
        public void GridWithTheExchangeSendsTheResponseShowsItsStateAndOpensTheLog()
        {
            TestSupport.Licensed();
            string dir = TestSupport.UseResponseSettings();
            TestSupport.SelectAllRequestFields(true);
            UseExchangeTables();
            string sent = InsertPartner(dir);
            InsertSourceClaim();
            RegistryUtil reg = RegistryUtil.GetRegistryWrapper();
            reg["OutputMode"] = "10010";
            reg["Limit"] = "100";
            reg["UseDate"] = false;
            reg["UseStatus"] = false;
            // Turns on the exchange features of the main window; ExchangeOff clears this key in
            // finally.
            reg["EdiExchangeIsUsed"] = true;
            string request = Path.Combine(dir, "req1.276");
            File.Copy(Path.Combine(Data, "req1.276"), request);
            var log = TestSupport.WatchLog();
            try
            {
                using (var main = new Frm276())
                {
                    main.Show();
                    main.SetFile(request);
                    main.RunFile();
                    // The exchange's log names the range of the exported records.
                    Assert.Contains(": 2 record(s), IDs 1 - 2", log());
                    // The grid's rows are then read from the database, where the exported records
                    // carry the TransactionID used for the log lookup below.
                    main.Grid.WorkWithDataFromDB = true;
                    var grid = TestSupport.ControlNamed<DataGridView>(main, "dgvResults");
                    // A function rather than a stored row, so the row is looked up again after
                    // each button, which may reload the grid.
                    Func<DataGridViewRow> first = () => grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["ProviderClaimID"].Value == "TCLM1001");
                    grid.ClearSelection();
                    first().Selected = true;
                    TestSupport.ControlNamed<Button>(main, "btnFindResponses").PerformClick();
                    grid.ClearSelection();
                    first().Selected = true;
                    // Registered before the click so the editor window that btnCrtRepFile opens is
                    // closed and does not block the test.
                    TestSupport.WhenWindowShown<FrmEdiEditor>(viewer => viewer.Close());
                    TestSupport.ControlNamed<Button>(main, "btnCrtRepFile").PerformClick();

                    // The compliance check let the file be sent: the exchange copies it to the partner.
                    var send = TestSupport.ControlNamed<Button>(main, "btnSendFile");
                    // Send is enabled only when the compliance check passed, so this asserts the
                    // check's result.
                    Assert.True(send.Enabled);
                    send.PerformClick();
                    // The request read from the database has no GS02; ISA15 is the partner's usage indicator.
                    var answer = TestSupport.X12Segments(Path.Combine(sent, "req1.277"));
                    // answer[0] is the ISA segment; element 15 is the usage indicator, taken from
                    // the partner's UsageIndicator 'T'.
                    Assert.Equal("T", answer[0][15]);
                    // Without a dependent the subscriber is the patient: no patient level.
                    Assert.DoesNotContain(answer, s => s[0] == "HL" && s[3] == "23" || s[0] == "NM1" && s[1] == "QC");
                    Assert.Equal("Record is sent", first().Cells["SendState"].ToolTipText);


                    // Log opens the TRANS_LOG records of the selected request.
                    grid.ClearSelection();
                    first().Selected = true;
                    // The log row takes the grid row's TransactionID, so btnLog finds exactly this
                    // one record.
                    TestSupport.Execute("INSERT INTO TRANS_LOG (PayloadID, TransactionID, TransactionType, TradingPartnerID)"
                        + " VALUES ('PAY-2', '" + first().Cells["TransactionID"].Value + "', '276', 'SUBMITTER1')");
                    TestSupport.ControlNamed<Button>(main, "btnLog").PerformClick();
                    // Single also asserts that exactly one log window is open; using closes it
                    // afterwards.
                    using (var view = Application.OpenForms.OfType<FrmViewTransLog>().Single())
                    {
                        Assert.Equal("PAY-2", TestSupport.ControlNamed<DataGridView>(view, "dgvLog").Rows.Cast<DataGridViewRow>().Single().Cells["PayloadID"].Value);
                    }
                }
            }
            finally
            {
                ExchangeOff();
            }
        }
    }
}
