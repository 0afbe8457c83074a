/*
 * Drives the 276 main window, the Options form and the Code Sets and Help menus through their own
 * controls, the way a user would, and checks what they show, save or log. Controls are looked up
 * by name anywhere in a form's tree with Find, and CheckActions sets the five action boxes before
 * RunFile is called. The tests share static state: HandlerCS.colCSI collects the parsed requests,
 * and the Options theory writes settings that later tests read. That is why the theory ends by
 * setting the processed-file choice and logging again. Every test calls TestSupport.Licensed
 * before it opens a form.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EDI_Exchange.Classes;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using Xunit;

namespace HIPAAClaimStatusResponder.Tests
{
    /// <summary>The main window's run of a 276, Options, Code Sets and Help.</summary>
    public class ParseWindowTests
    {
        /// <summary>
        /// Searches every nested control (the true argument), and Single needs exactly one match,
        /// so a missing or duplicated name fails the test here instead of passing on a null.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Ticks only the named boxes and clears the rest of the five, so boxes left ticked by an
        /// earlier test or by saved settings cannot add actions to the run.
        /// </summary>
        private static void CheckActions(Frm276 frm, params string[] checkedBoxes)
        {
            foreach (string box in new[] { "chkShowOnScreen", "chkPrintForms", "chkCreateImages", "chkExportToDb", "chkCreateResponse" })
            {
                Find<CheckBox>(frm, box).Checked = checkedBoxes.Contains(box);
            }
        }

        [Fact]
        public void RunShowsOneGridRowPerRequest()
        {
            TestSupport.Licensed();
            using (var frm = new Frm276())
            {
                // X12 wraps the 5010 request set in an envelope carrying that version code;
                // WriteFile saves it to disk and SetFile points the window at it before any run.
                frm.SetFile(ParseTests.WriteFile(ParseTests.X12("005010X212", ParseTests.Requests5010)));
                CheckActions(frm, "chkShowOnScreen");

                frm.RunFile();

                var grid = Find<DataGridView>(frm.Grid, "dgvResults");
                // Skips the grid's placeholder new row, so the count is of parsed requests only.
                var rows = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
                Assert.Equal(5, rows.Count);
                var cells = rows[0].Cells;
                // Reads the named columns of the first row in a fixed order and joins them with
                // bars, so one assertion checks all seven values and their order.
                Assert.Equal("ACME HEALTH PLAN|BILLING SERVICE INC|HAPPY CLINIC|SUBMITTER01|CLAIM001|SMITH|150.50",
                    string.Join("|", new[] { "Payer", "Receiver", "Provider", "TradingPartnerID", "ProviderClaimID", "Insured", "Amount" }.Select(c => cells[c].Value)));
                Assert.Equal("CLAIM005|SUNSHINE INSURANCE|1234.56", rows[4].Cells["ProviderClaimID"].Value + "|" + rows[4].Cells["Payer"].Value + "|" + rows[4].Cells["Amount"].Value);
                // After a show-on-screen run only Start Responses is on; nothing has been answered
                // yet, so creating a response file and viewing a report stay off.
                Assert.True(Find<Button>(frm.Grid, "btnStartResp").Enabled);
                Assert.False(Find<Button>(frm.Grid, "btnCrtRepFile").Enabled);
                Assert.False(Find<Button>(frm.Grid, "btnReport").Enabled);
            }
        }

        [Fact]
        public void RunWithNoActionCheckedIsRefused()
        {
            TestSupport.Licensed();
            using (var frm = new Frm276())
            {
                string file = ParseTests.WriteFile(ParseTests.X12("005010X212", ParseTests.Requests5010));
                frm.SetFile(file);
                // Called with no names, so every action box ends up cleared.
                CheckActions(frm);
                // Emptied first, so the empty check below proves that the refused run parsed
                // nothing.
                HandlerCS.colCSI.Clear();

                // LogOf runs the given call and returns the text it logged.
                string log = ParseTests.LogOf(frm.RunFile);

                Assert.Contains("No action is selected for file or directory!", log);
                Assert.Empty(HandlerCS.colCSI);
                // The refused run must leave the input file where it was.
                Assert.True(File.Exists(file));
            }
        }

        /// <summary>Options saves and reloads what it shows; the processed file then follows its choice.</summary>
        [Theory]
        [InlineData("optMove")]
        [InlineData("optDelete")]
        [InlineData("optLeave")]
        public void OptionsAreSavedAndTheProcessedFileFollowsTheirChoice(string choice)
        {
            TestSupport.Licensed();
            new DictionariesCS();
            string dir = TestSupport.NewFolder();
            string processed = Path.Combine(dir, "processed");
            // The first form sets every option to a value that depends on choice, so each case of
            // the theory saves a different combination before btnSave is clicked.
            using (var frm = new frmSetup())
            {
                frm.Show();
                Find<TextBox>(frm, "txtDirResFile").Text = Path.Combine(dir, "outbox");
                Find<TextBox>(frm, "txtMovedFileDir").Text = processed;
                Find<RadioButton>(frm, choice).Checked = true;
                // Screen and paper colours are set opposite to each other in each case, so a
                // reload that mixed up the two settings would fail.
                Find<RadioButton>(frm, choice == "optMove" ? "optScreenRed" : "optScreenBlack").Checked = true;
                Find<RadioButton>(frm, choice == "optMove" ? "optPaperBlack" : "optPaperRed").Checked = true;
                Find<CheckBox>(frm, "chkUseDefault").Checked = true;
                Find<ComboBox>(frm, "cmbCategory").SelectedValue = choice == "optMove" ? "A2" : "F1";
                Find<ComboBox>(frm, "cmbStatus").SelectedValue = choice == "optMove" ? "20" : "65";
                foreach (string box in new[] { "chkLog", "chkRecordsOnlyInLog", "chkReplaceSubscriberAndPatientInfo", "chkReplaceClaimServiceDates", "chkUpdate" })
                {
                    // These five boxes are on only for optLeave, so across the three cases each
                    // box is saved both ticked and cleared.
                    Find<CheckBox>(frm, box).Checked = choice == "optLeave";
                }
                Find<Button>(frm, "btnSave").PerformClick();
            }
            // A fresh form must show what the first one saved, which proves the values reached the
            // settings and did not just stay on the closed form.
            using (var frm = new frmSetup())
            {
                frm.Show();
                Assert.Equal(Path.Combine(dir, "outbox") + "|" + processed, Find<TextBox>(frm, "txtDirResFile").Text + "|" + Find<TextBox>(frm, "txtMovedFileDir").Text);
                Assert.True(Find<RadioButton>(frm, choice).Checked);
                Assert.Equal(choice == "optMove", Find<RadioButton>(frm, "optScreenRed").Checked);
                Assert.Equal(choice != "optMove", Find<RadioButton>(frm, "optPaperRed").Checked);
                Assert.True(Find<CheckBox>(frm, "chkUseDefault").Checked);
                Assert.Equal(choice == "optMove" ? "A2|20" : "F1|65", Find<ComboBox>(frm, "cmbCategory").SelectedValue + "|" + Find<ComboBox>(frm, "cmbStatus").SelectedValue);
                foreach (string box in new[] { "chkLog", "chkRecordsOnlyInLog", "chkReplaceSubscriberAndPatientInfo", "chkReplaceClaimServiceDates", "chkUpdate" })
                {
                    Assert.Equal(choice == "optLeave", Find<CheckBox>(frm, box).Checked);
                }
                // A processed folder browsed for (the dialog's first folder), then the form closed unsaved.
                if (choice == "optLeave")
                {
                    // WhileDialog clicks Browse; while the folder dialog is open, the callback
                    // selects its first tree node and presses OK.
                    TestSupport.WhileDialog<Form>(Find<Button>(frm, "btnBrowse").PerformClick, dialog =>
                    {
                        TreeView folders = TestSupport.Descendants(dialog).OfType<TreeView>().Single();
                        folders.SelectedNode = folders.Nodes[0];
                        TestSupport.Descendants(dialog).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    });
                    // The text box now holds the browsed folder, but the form is closed without
                    // Save, so the check after the block shows the change was not stored.
                    Assert.NotEqual(processed, Find<TextBox>(frm, "txtMovedFileDir").Text);
                }
                frm.Close();
            }
            // The response folder stays as saved.
            Assert.Equal(Path.Combine(dir, "outbox"), Registry276.GetRegistryWrapper().RegistryValue("Outbox"));

            // Without "show on screen" the run ends by leaving, moving or deleting the file.
            string file = ParseTests.WriteFile(ParseTests.X12("005010X212", ParseTests.Requests5010), dir);
            // Command276 runs without the window; printing is asked for but showing on screen is
            // not, so the run ends by applying the saved processed-file choice.
            var cmd = new Command276 { Path = dir, NeedToPrintForm = true };
            Assert.True(cmd.Initialize());
            cmd.Execute();

            // All five requests are parsed whatever the choice.
            Assert.Equal(5, HandlerCS.colCSI.Count);
            // The input stays only for optLeave, and a copy appears in the processed folder only
            // for optMove; with optDelete both checks expect no file.
            Assert.Equal(choice == "optLeave", File.Exists(file));
            Assert.Equal(choice == "optMove", File.Exists(Path.Combine(processed, "requests.276")));

            // The tests after this one find the file left in place and the log written.
            EdiCommands.SaveProcessedFilesSettings(Registry276.GetRegistryWrapper(), new RadioButton(), new RadioButton());
            // chkLog was saved cleared in the move and delete cases, so logging is turned back on
            // for the tests that read the log.
            HIPAAUtilities.LogUtil.WriteLog = true;
        }

        [Fact]
        public void CodeSetsMenuListsEveryCodeList()
        {
            TestSupport.Licensed();
            using (var frm = new Frm276())
            {
                var menu = frm.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "&Code Sets");
                // One menu item for each of the 14 code lists.
                Assert.Equal(14, menu.DropDownItems.Count);

                menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Claim Status Category Codes").PerformClick();

                // The list opens as a separate form, so it is found among the application's open
                // forms by its title.
                var list = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Claim Status Category Codes");
                // The list's grid has exactly one row per entry of the StatusCategory dictionary.
                Assert.Equal(DictionariesCS.StatusCategory.Count, list.Controls.OfType<DataGridView>().Single().Rows.Count);
                // Closed here, because disposing the main window in the using block is not relied
                // on to close it.
                list.Close();
            }
        }

        [Fact]
        public void HelpMenuOpensTheMainWindowTopic()
        {
            TestSupport.Licensed();
            using (var frm = new Frm276())
            {
                var help = frm.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "&Help");

                // The first Help item logs the topic it opens; the quoted page name must appear in
                // that log.
                Assert.Contains("'main_window.htm'", ParseTests.LogOf(() => help.DropDownItems[0].PerformClick()));
            }
        }
    }
}
