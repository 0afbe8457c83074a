/*
 * Runs the program's database jobs against the test database and checks the stored rows, the
 * records read back and the state of the forms. Most facts first call TestSupport to choose the
 * database, the request fields and the license. They then drive the program in one of three ways:
 * directly, through non-public members reached by reflection, or through WinForms controls found
 * by name. Results are checked with SQL queries, with registry values and with log text taken from
 * the function WatchLog returns, which is only called after the work has run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DynamicArrayNamespace;
using HIPAABase.License;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using HIPAAUtilities;
using HIPAAClaimStatus;
using HIPAAUtilities.Database;
using HIPAAUtilities.Database.Wizard;
using Xunit;

namespace HIPAAClaimStatusResponder.Tests
{
    /// <summary>The database jobs, on the test database.</summary>
    public class DatabaseTests
    {
        /// <summary>
        /// Calls the program's non-public static WorkWithCommandLine by reflection, passing a
        /// one-element string array as its only argument. The command therefore takes the same path
        /// as program arguments. If the method is renamed or made public, GetMethod gives null and
        /// the Invoke call throws.
        /// </summary>
        private static void RunCommandLine(string command)
        {
            typeof(Program).GetMethod("WorkWithCommandLine", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new[] { command } });
        }

        /// <summary>
        /// Runs a non-public instance handler by name with a null sender and EventArgs.Empty, the
        /// pair a WinForms event handler takes. A handler with any other parameter list makes
        /// Invoke throw.
        /// </summary>
        private static void Invoke(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(target, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Searches every control below parent for the given name and casts the match. Single
        /// throws when no control or more than one control carries that name.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>Exports the test file as the main window does it (with the requests kept for the grid).</summary>
        private static void ExportTestFile()
        {
            TestSupport.UseTestDatabase();
            TestSupport.SelectAllRequestFields(true);
            TestSupport.Licensed();
            // Both flags are set, so Execute stores the requests and also keeps them.
            // RecordFromSqlGivesBackTheExportedRequest afterwards reads the parsed record from
            // HandlerCS.colCSI.
            var cmd = new Command276 { Path = TestSupport.DbTestFile("requests.276"), NeedToShowOnScreen = true, NeedToExportToDb = true };
            // Execute is only reached when Initialize returns true.
            Assert.True(cmd.Initialize());
            cmd.Execute();
        }

        [Fact]
        public void CommandLineExportStoresEveryRequestOfTheFile()
        {
            TestSupport.UseTestDatabase();
            TestSupport.SelectAllRequestFields();
            TestSupport.Licensed();
            string file = TestSupport.DbTestFile("requests.276");
            Func<string> log = TestSupport.WatchLog();

            // The command-line argument is the file path, then a comma and Y.
            RunCommandLine(file + ",Y");

            DataTable header = TestSupport.Query("SELECT * FROM EDI_ClaimStatusHeader ORDER BY ID");
            Assert.Equal(2, header.Rows.Count);
            DataRow first = header.Rows[0];
            Assert.Equal("DBTEST0001", first["TransactionID"]);
            Assert.Equal("CLM0001", first["TraceNumber"]);
            Assert.Equal("SUBMITTER01", first["TradingPartnerID"]);
            Assert.Equal("ACME HEALTH PLAN", first["PayerName"]);
            Assert.Equal("GOOD CLINIC", first["ProviderName"]);
            Assert.Equal("SMITH", first["SubscriberName"]);
            Assert.Equal("SUB001", first["SubscriberID"]);
            Assert.Equal(new DateTime(1970, 1, 1), first["SubscriberBirthDate"]);
            Assert.Equal("PAYERCLM1", first["PayerClaimNo"]);
            Assert.Equal("PAT001", first["PatientControlNo"]);
            // Assert.Equal compares the boxed values with Equals, so the column must come back as
            // a decimal: 150m would not equal a double 150.
            Assert.Equal(150m, first["ClaimCharges"]);
            Assert.Equal(new DateTime(2024, 1, 2), first["ServiceDateFrom"]);
            Assert.Equal(new DateTime(2024, 1, 3), first["ServiceDateTo"]);
            // The file's dates are in 2024, so comparing with DateTime.Today checks that
            // ProcessDate is the day of the export.
            Assert.Equal(DateTime.Today, first["ProcessDate"]);
            Assert.Equal(DBNull.Value, first["ResponseFlag"]);
            // The second claim's O'NEIL checks that an apostrophe in a name reaches the table
            // unchanged.
            Assert.Equal("O'NEIL", header.Rows[1]["SubscriberName"]);
            Assert.Equal(75.5m, header.Rows[1]["ClaimCharges"]);
            Assert.Contains("2 Claim Status Request Records have been exported to database", log());

            // One detail row per service line, linked to its claim's header row.
            DataTable lines = TestSupport.Query("SELECT * FROM EDI_ClaimStatusDetail ORDER BY ID");
            Assert.Equal(2, lines.Rows.Count);
            // Both service lines belong to the first claim, so every ClaimID must equal the first
            // header row's ID.
            Assert.All(lines.Rows.Cast<DataRow>(), l => Assert.Equal(first["ID"], l["ClaimID"]));
            // The seven columns of the first line are read in the order of the name array and
            // compared with the expected values as one sequence.
            Assert.Equal(new object[] { "HC", "99213", 150m, "1", new DateTime(2024, 1, 2), new DateTime(2024, 1, 3), "LINE1" },
                new[] { "ProcedureIDQual", "ProcedureID", "LineCharge", "QuantityOfUnits", "ServiceDateFrom", "ServiceDateTo", "LineItemControlNo" }.Select(c => lines.Rows[0][c]));
            Assert.Equal("36415", lines.Rows[1]["ProcedureID"]);
            Assert.Equal("2", lines.Rows[1]["QuantityOfUnits"]);
        }

        [Fact]
        public void RecordFromSqlGivesBackTheExportedRequest()
        {
            ExportTestFile();
            // The parsed request at index 1 of HandlerCS.colCSI, filled by ExportTestFile, is the
            // reference the stored record is checked against.
            var parsed = new DynamicArray(HandlerCS.colCSI[1]);

            DynamicArray stored = new SqlToArrayCS().RecordFromSQL("1");

            Assert.Equal("1", stored.ItemID);
            // Only the listed whole fields, the two single values and the two sub-values below are
            // compared; other fields of the record are not checked.
            foreach (int field in new[] { 1, 2, 12, 40, 43, 44, 47, 48, 58, 59, 63, 64, 65 })
            {
                Assert.Equal(parsed.Field(field).StringValue, stored.Field(field).StringValue);
            }
            Assert.Equal(parsed.Value(20, 2).StringValue, stored.Value(20, 2).StringValue);
            Assert.Equal(parsed.Value(30, 9).StringValue, stored.Value(30, 9).StringValue);
            // These two sub-values are checked against fixed text rather than against the parsed
            // record.
            Assert.Equal("PAYERCLM1", stored.SubValue(39, 1, 1).StringValue);
            Assert.Equal("1K", stored.SubValue(38, 1, 1).StringValue);
        }

        [Fact]
        public void AResponseOfTwoClaimsIsStoredAndReadBackClaimByClaim()
        {
            TestSupport.UseTestDatabase();
            TestSupport.SelectAllRequestFields(true);
            // The response carries two claims: multi-values 1 and 2 of fields 111 and 107 hold
            // each claim's status message and payment method. One write therefore gives two header
            // rows, read back below in ID order.
            var response = TestSupport.Response();
            response.Field(11).StringValue = "08";
            response.Field(12).StringValue = "RESP0001";
            response.TextValue(100, 2, 1, 1).StringValue = "A1";
            response.SubValue(111, 1, 1).StringValue = "FIRST MESSAGE";
            response.SubValue(111, 2, 1).StringValue = "SECOND MESSAGE";
            response.SubValue(107, 1, 1).StringValue = "CHK";
            response.SubValue(107, 2, 1).StringValue = "ACH";
            var export = new SqlExportCS(true);
            Assert.True(export.Initialize(""));
            // The write must return true; the version text 005010X212 is passed with an empty
            // string and false.
            Assert.True(export.WriteSQLClaimRecord(response, "", "005010X212", false));

            // The state is changed even when there is no response id to store.
            export.UpdateResponseInfoInRequest("RESP0001", RequestStatus.ResponseReceived, "");
            var rows = TestSupport.Query("SELECT * FROM EDI_ClaimStatusHeader ORDER BY ID").Rows.Cast<DataRow>().ToList();
            Assert.Equal(new object[] { "FIRST MESSAGE", "SECOND MESSAGE" }, rows.Select(r => r["StatusMessage"]));
            Assert.Equal(new object[] { "CHK", "ACH" }, rows.Select(r => r["PaymentMethod"]));
            // SendState is stored as the enum's int, so the enum is cast before comparing.
            Assert.All(rows, r => Assert.Equal((int)RequestStatus.ResponseReceived, r["SendState"]));

            // This time export.ClaimID, the id the write produced, is passed so that
            // GetResponsesFromSQLByResponseId can find the rows by it.
            export.UpdateResponseInfoInRequest("RESP0001", RequestStatus.ResponseReceived, export.ClaimID);
            // ClaimCharges become ID * 10 so each read-back value shows its row: IDs 1 and 2 give
            // 10 and 20.
            TestSupport.Execute("UPDATE EDI_ClaimStatusHeader SET ClaimCharges = ID * 10");
            DynamicArray stored = new SqlToArrayCS().GetResponsesFromSQLByResponseId(export.ClaimID);
            // The MR2 conversion formats multi-values 1 and 2 of field 65 with two decimals, so
            // the two claims give 10.00 and 20.00 in row order.
            Assert.Equal("10.00|20.00", stored.Oconv("MR2", 65, 1) + "|" + stored.Oconv("MR2", 65, 2));
        }

        [Fact]
        public void DatabaseModeListsRequestsByLimitAndPeriodWithLoadMore()
        {
            ExportTestFile();
            // An extra header row dated 2020 is added. The grid never shows it below, so the date
            // filter is expected to leave it out.
            TestSupport.Execute("INSERT INTO EDI_ClaimStatusHeader (TraceNumber, ProcessDate) VALUES ('OLD', '2020-01-01')");
            Registry276 reg = Registry276.GetRegistryWrapper();
            // A limit of 1 makes each page one request, which leaves Load More enabled while more
            // requests remain.
            reg["Limit"] = "1";
            reg["UseDate"] = true;
            reg["UseStatus"] = false;

            using (var grid = new CtrlManualProcessCSR(() => { }, new Button()))
            {
                // The checks that follow run straight after this setter, with no separate load
                // call.
                grid.WorkWithDataFromDB = true;
                var rows = Find<DataGridView>(grid, "dgvResults").Rows;
                Assert.Single(rows.Cast<DataGridViewRow>());
                Assert.Equal("CLM0001", rows[0].Cells["ProviderClaimID"].Value);
                Assert.True(Find<Button>(grid, "btnLoadMore").Enabled);

                // Afterwards the first grid row holds the second request with ID 2, so the next
                // page replaces the rows rather than adding to them. Load More turns off once no
                // further request is found.
                Invoke(grid, "BtnLoadMore_Click");

                Assert.Equal("CLM0002", rows[0].Cells["ProviderClaimID"].Value);
                Assert.Equal("2", rows[0].Cells["Id"].Value.ToString());
                Assert.False(Find<Button>(grid, "btnLoadMore").Enabled);
            }
        }

        [Fact]
        public void CreateTablesScriptsMakeTablesThatPassTheSetupTests()
        {
            TestSupport.UseTestDatabase();
            Registry276 reg = Registry276.GetRegistryWrapper();
            // Save Response and the source tables are switched on with fixed source table names,
            // so the test step also checks those two tables.
            reg["SaveResponse"] = true;
            reg["UseSourceTables"] = true;
            reg["UseClaimMasterTables"] = false;
            reg["ClaimStatusSourceHeader"] = "EDI_ClaimStatusSourceHeader";
            reg["ClaimStatusSourceDetail"] = "EDI_ClaimStatusSourceDetail";
            Func<string> log = TestSupport.WatchLog();

            using (var setup = new Frm276SQLSetup())
            {
                // The handlers run in the form's order: load, connect, select every field in the
                // four trees, test, then save.
                Invoke(setup, "FrmSqlSetupLoad");
                Invoke(setup, "CmdConnectionClick");
                foreach (TreeView tree in new[] { setup.tvwHeader, setup.tvwDetail, setup.tvwResponseHeader, setup.tvwResponseDetail })
                {
                    SQLSetupUtil.SelectAll(tree);
                }
                Invoke(setup, "CmdTest_Click");
                // The test step must leave the save button enabled; otherwise the save click below
                // would not represent a real run.
                Assert.True(setup.cmdSaveExport.Enabled);
                Invoke(setup, "CmdSaveExport_Click");

                // Without Save Response the payer, receiver and provider response fields go too.
                Find<CheckBox>(setup, "chkSaveResponse").Checked = false;
                Invoke(setup, "ChkSaveResponse_CheckStateChanged");
                // With Save Response off, payer and receiver response fields such as PayerContact
                // and ReceiverTotalAcceptedQty must be gone from the header tree.
                Assert.Empty(setup.tvwHeader.Nodes.Find("PayerContact", true));
                Assert.Empty(setup.tvwHeader.Nodes.Find("ReceiverTotalAcceptedQty", true));
            }

            string written = log();
            Assert.Contains("Claim Status Source Detail table verified", written);
            Assert.Contains("Setup checks okay!", written);
            Assert.True(reg.BooleanValue("Tested"));
            var detailMap = new Dictionary<string, string>();
            // Loads the saved SourceDetailFields setting into detailMap; the ProcedureId entry is
            // expected to map to a column of the same name.
            DatabaseUtil.LoadDictionary("SourceDetailFields", detailMap, true);
            Assert.Equal("ProcedureId", detailMap["ProcedureId"]);
            Assert.Contains("ReceiverSTC10TotalSubmittedCharges", reg.RegistryValue("ClaimFields"));
        }

        [Fact]
        public void SetCompanyChoosesTheCompanyReadCompanyReads()
        {
            TestSupport.UseTestDatabase();
            // Two companies are inserted, so the command line below has a second row, numbered 2,
            // to choose.
            TestSupport.Execute("INSERT INTO COMPANY_SETUP (SourceName, EntityType, SourceEntityID, SourceIDQual, SourceID, EDINO, Contact, Tel, Ext, Fax, FileID) VALUES "
                + "('FIRST PLAN', 'PR-Payer', 'PR', 'PI', '11111', 'EDI1', 'ANN', '5551112222', '12', '5551113333', 'F1'), "
                + "('SECOND PLAN', 'PR-Payer', 'PR', 'PI', '22222', 'EDI2', 'BOB', '5552223333', '', '', 'F2')");
            TestSupport.Licensed();
            Registry276 reg = Registry276.GetRegistryWrapper();
            var company = new CompanySetup(reg, LogCS.Instance);
            // Before a company is chosen, ReadCompany returns false, and OpenConnectionFailed is
            // checked separately so the false result is not a failed connection.
            Assert.False(company.ReadCompany(null, false));
            Assert.False(company.OpenConnectionFailed);

            // setcompany 2 stores 2 as CompanyID, which the next ReadCompany call uses.
            RunCommandLine("setcompany 2");

            Assert.Equal("2", reg.RegistryValue("CompanyID"));
            // company is disposed after the read; its properties are still read afterwards for the
            // comparison.
            using (company)
            {
                Assert.True(company.ReadCompany(null, false));
            }
            Assert.Equal(new[] { "SECOND PLAN", "PR-Payer", "PR", "PI", "22222", "EDI2", "BOB", "5552223333", "", "", "F2" },
                new[] { company.SourceName, company.EntityType, company.SourceEntityID, company.SourceIDQual, company.SourceID, company.EDINO,
                    company.Contact, company.Tel, company.Ext, company.Fax, company.FileID });
        }
        [Fact]
        public void WizardMakesTheTablesTestsTheFieldsAndStoresTheCompany()
        {
            TestSupport.UseTestDatabase(false);
            // The program's tables are dropped first so the wizard must create them; five of
            // ProgramTables are expected to exist at the end.
            foreach (string table in TestSupport.ProgramTables) TestSupport.Execute("DROP TABLE IF EXISTS " + table);
            Registry276 reg = Registry276.GetRegistryWrapper();
            // The stored source header and response header names are cleared so the wizard starts
            // without them.
            reg["ClaimStatusSourceHeader"] = null;
            reg["ResponseClaimHeader"] = null;
            TestSupport.Licensed();

            using (var setup = new Frm276SQLSetup())
            using (var wizard = new FrmSQLWizard(new List<DbTable>
                {
                    new DbTable("EDI_ClaimStatusHeader", "EDI_ClaimStatusHeader", "Claim Status Header", "ClaimHeader", "ClaimFields"),
                    new DbTable("EDI_ClaimStatusDetail", "EDI_ClaimStatusDetail", "Claim Status Details", "ClaimDetail", "ClaimDetailFields")
                }, (Func<bool, DatabaseUtil, bool>)Delegate.CreateDelegate(typeof(Func<bool, DatabaseUtil, bool>), setup, "CheckFieldsFunc"), null, true, true))
            {
                // as the setup's Wizard button joins them
                Invoke(setup, "FrmSqlSetupLoad");
                typeof(Frm276SQLSetup).GetField("_wizard", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(setup, wizard);
                wizard.SetCompanySetupConfigs(reg, LogCS.Instance, "companysetup.htm", DictionariesCS.EntityCode, false, false, true);
                wizard.SetOptions(new DbOption("HIPAAClaimStatusResponder", DbOption.AskAfterTab.Options,
                    (Action<bool, bool, bool>)Delegate.CreateDelegate(typeof(Action<bool, bool, bool>), setup, "AfterCheckOptions")));
                wizard.Show();
                // The Next button is found by its text; the same button reads Finish on the last
                // page.
                Button next = TestSupport.Descendants(wizard).OfType<Button>().Single(b => b.Text == "Next >");

                next.PerformClick();
                // The claim-master choice gives the wizard its tables under their own keys; Back, and the source tables are chosen.
                TestSupport.Descendants(wizard).OfType<RadioButton>().Single(r => r.Text.Contains("claim-master")).Checked = true;
                next.PerformClick();
                // Only the two claim status tables were passed in; the claim-master choice adds
                // the response tables after them under their own registry keys.
                Assert.Equal(new[] { "ResponseClaimHeader", "ResponseClaimDetail" }, wizard.Tables.Skip(2).Select(t => t.RegistryKey));
                TestSupport.Descendants(wizard).OfType<Button>().Single(b => b.Text == "< Back").PerformClick();
                TestSupport.Descendants(wizard).OfType<RadioButton>().Single(r => r.Text.Contains("source tables")).Checked = true;
                next.PerformClick();
                // Two more Next clicks reach the last page, where the button text becomes Finish.
                next.PerformClick();
                Assert.Equal("Finish", next.Text);
                foreach (var value in new Dictionary<string, string> { { "SourceName", "WIZARD PLAN" }, { "SourceID", "77777" }, { "EDINO", "WIZ" }, { "Contact", "EVE" } })
                {
                    // The company fields on the last page are filled by control name.
                    Find<Control>(wizard, value.Key).Text = value.Value;
                }
                next.PerformClick();
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
            }

            // Counts the program tables in the current schema, with names compared regardless of
            // case.
            Assert.Equal(5, TestSupport.Query("SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()").Rows.Cast<DataRow>()
                .Count(r => TestSupport.ProgramTables.Contains((string)r[0], StringComparer.OrdinalIgnoreCase)));
            Assert.True(reg.BooleanValue("UseSourceTables"));
            Assert.True(reg.BooleanValue("Tested"));
            Assert.Contains("SubscriberID", reg.RegistryValue("SourceHeaderFields"));
            using (var company = new CompanySetup(reg, LogCS.Instance))
            {
                // SourceEntityID PR and SourceIDQual PI were never typed in, so the wizard must
                // have supplied them when it stored the company.
                Assert.True(company.ReadCompany(null, true));
                Assert.Equal("WIZARD PLAN|PR|PI|77777|WIZ|EVE", string.Join("|", company.SourceName, company.SourceEntityID, company.SourceIDQual, company.SourceID, company.EDINO, company.Contact));
            }
        }

        [Fact]
        public void AFailedConnectionIsShownInTheGrid()
        {
            TestSupport.UseTestDatabase(false);
            // A wrong password makes the connection fail when the grid goes to database mode.
            Registry276.GetRegistryWrapper()["Password"] = "wrong";
            TestSupport.Licensed();
            try
            {
                using (var grid = new CtrlManualProcessCSR(() => { }, new Button()))
                {
                    grid.WorkWithDataFromDB = true;
                    // The failure must show up as the visible error label; an exception would fail
                    // the test.
                    Assert.True(Find<Label>(grid, "lblError").Visible);
                }
            }
            finally
            {
                // UseTestDatabase runs again even when an assertion fails, so later tests get the
                // database set up afresh.
                TestSupport.UseTestDatabase(false);
            }
        }
    }
}
