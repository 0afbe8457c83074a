/*
 * Configures the database connection and the tables and fields used for claim status requests,
 * responses and response sources, keeping everything in the `_reg` settings store. The constructor
 * loads stored settings into the controls, and Load fills the four field trees and re-checks the
 * stored field selections. Any edit sets `Dirty`, which blocks testing until "Save Connection
 * Information" writes the settings back. Only a saved connection can be tested, only a tested
 * connection (`chkConn`) lets the field test run, and only a passing field test enables saving the
 * field configuration. The wizard drives the same steps through the `CheckFieldsFunc` and
 * `AfterCheckOptions` callbacks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HIPAAClaimStatus;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using HIPAAUtilities;
using HIPAAUtilities.Database;
using RegistryUtil = HIPAAUtilities.RegistryUtil;
using OdbcApiUtil = HIPAAUtilities.OdbcApiUtil;
using HIPAAUtilities.Database.Wizard;

using HIPAABase;
using static HIPAAUtilities.LogUtil;
using HIPAABase.Messages;

namespace HIPAAClaimStatusResponder
{
    public partial class Frm276SQLSetup : Form
    {
        /// <summary>
        /// Accepts only word characters, dots, square brackets, double quotes, backticks, $, # and
        /// @, so a name like dbo.[EDI_ClaimStatusHeader] passes while one holding a space,
        /// semicolon or dash is rejected before it is pasted into a SELECT. Because of `*` the
        /// empty string also matches.
        /// </summary>
        private static readonly Regex TableNamePattern = new Regex(@"^[\w\.\[\]""`$#@]*$");

        private readonly Registry276 _reg;
        private readonly SqlFieldsCS _fields;
        /// <summary>
        /// Created in SetConnectionControls, which the constructor runs before LoadSettingsFromReg
        /// reads settings into it.
        /// </summary>
        private ConnectionPanelWithOracle _pnlCon;

        /// <summary>
        /// Built in the constructor with FillOracleNames as its callback;
        /// CboDatabaseType_SelectedIndexChanged asks it whether the trees need refilling, and
        /// CheckFieldsFunc sets its IsOracle flag.
        /// </summary>
        private readonly OracleSetupHelper _oracleSetup;

        public Button cmdHelp;
        public Button cmdCancel;
        public ImageList ImageList1;
        public ToolTip ToolTip1;
        public GroupBox Frame5;
        public Button cmdTest;
        public Button cmdSaveExport;
        public GroupBox Frame1;
        public ComboBox cboDatabaseType;
        public CheckBox chkConn;
        public Button cmdConnection;
        public Label Label5;
        public Button cmdSave;
        private GroupBox grpInfoSource;
        /// <summary>
        /// Backing field for Dirty. ChkSaveResponse_CheckStateChanged writes it directly, which
        /// skips the setter's side effects on the test and save buttons.
        /// </summary>
        private bool _dirty;
        public TextBox txtSourceDetail;
        public TextBox txtSourceHeader;
        public Label label1;
        public Label label4;
        private CheckBox chkUseResponse;
        private RadioButton rbDifResponseTables;
        private RadioButton rbUseResponseFields;
        private GroupBox groupBox2;
        private CheckBox chkSaveResponse;
        private LinkLabel linkCreateTablesP;
        public TextBox txtDetailName;
        public TextBox txtHeaderName;
        public Label Label7;
        public Label Label6;
        private TabControl tabControl1;
        private TabPage tabPageCS;
        public TreeView tvwDetail;
        public TreeView tvwHeader;
        public Label lblDetail;
        public Label lblHeader;
        private TabPage tabPageSource;
        public TreeView tvwResponseDetail;
        public TreeView tvwResponseHeader;
        public Label lblDetailSource;
        public Label lblHeaderSource;
        public Button cmdDetailNone;
        public Button cmdDetailAll;
        public Button cmdHeaderNone;
        public Button cmdHeaderAll;
        public Button CmdDetailSrcNone;
        public Button cmdDetailSrcAll;
        public Button cmdHeaderSrcNone;
        public Button cmdHeaderSrcAll;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        public GroupBox Frame3;
        private PictureBox pictureBox1;
        private Button btnWizard;
        /// <summary>
        /// When true, FormClosing turns the close into DialogResult.OK. Set by CmdSaveExport_Click
        /// and by both outcomes of BtnWizard_Click.
        /// </summary>
        private bool _closeWithOk;
        /// <summary>
        /// Non-null only while BtnWizard_Click runs the wizard; AfterCheckOptions dereferences it,
        /// so that callback only works during that dialog.
        /// </summary>
        private FrmSQLWizard _wizard;

        /// <summary>
        /// Ties button state to unsaved edits. Setting true disables Test Configuration, clears the
        /// on-screen tested flag and enables Save; setting false enables Test Configuration only if
        /// the connection is marked tested, and disables Save. Example: typing in the header table
        /// name sets Dirty, chkConn goes unchecked, and field testing stays blocked until the
        /// settings are saved and the connection tested again.
        /// </summary>
        protected bool Dirty
        {
            get => _dirty;
            set
            {
                _dirty = value;
                if (_dirty)
                {
                    cmdTest.Enabled = false;
                    chkConn.Checked = false;
                    cmdSave.Enabled = true;
                }
                else
                {
                    cmdTest.Enabled = chkConn.Checked;
                    cmdSave.Enabled = false;
                }

            }
        }

        /// <summary>
        /// The order matters: InitializeComponent must create Frame1 before SetConnectionControls
        /// adds the panel to it, and the panel must exist before LoadSettingsFromReg reads into it.
        /// Database types are added before loading so the stored type can select a matching item;
        /// if nothing got selected, the first type is chosen. These selections fire
        /// SelectedIndexChanged and mark the form dirty, which FrmSqlSetupLoad later undoes.
        /// </summary>
        public Frm276SQLSetup()
        {
            InitializeComponent();
            SetConnectionControls();

            _reg = Registry276.GetRegistryWrapper();
            _fields = new SqlFieldsCS(true);

            DatabaseCS databaseCs = new DatabaseCS();
            _oracleSetup = new OracleSetupHelper(databaseCs, FillOracleNames);

            cboDatabaseType.Items.AddRange(databaseCs.GetDatabaseTypes());

            LoadSettingsFromReg();
            if (cboDatabaseType.SelectedIndex == -1)
            {
                cboDatabaseType.SelectedIndex = 0;
            }

            _closeWithOk = false;
        }

        /// <summary>
        /// Adds alternative names for four charge fields to the dictionary the Oracle helper
        /// supplies. Keys come from nameof on SqlFieldsCS members, so renaming those members keeps
        /// the keys in step; each replacement is shorter, e.g. ReceiverSTC1TotalSubmittedCharges
        /// (33 characters) maps to ReceiverSTC1TotalCharges (24).
        /// </summary>
        private void FillOracleNames(Dictionary<string, string> oracleNames)
        {
            oracleNames.Add(nameof(SqlFieldsCS.ReceiverSTC1TotalSubmittedCharges), "ReceiverSTC1TotalCharges");
            oracleNames.Add(nameof(SqlFieldsCS.ReceiverSTC2TotalSubmittedCharges), "ReceiverSTC2TotalCharges");
            oracleNames.Add(nameof(SqlFieldsCS.ProviderSTC1TotalSubmittedCharges), "ProviderSTC1TotalCharges");
            oracleNames.Add(nameof(SqlFieldsCS.ProviderSTC2TotalSubmittedCharges), "ProviderSTC2TotalCharges");
        }

        /// <summary>
        /// Copies stored values into the controls; a missing key leaves the designer default in
        /// place, e.g. the header table name stays EDI_ClaimStatusHeader. It also runs after a
        /// cancelled wizard, so each step must tolerate a second call.
        /// </summary>
        private void LoadSettingsFromReg()
        {
            if (_reg["Type"] != null)
            {
                cboDatabaseType.Text = _reg["Type"].ToString();
            }

            _pnlCon.LoadSettingsFromReg(_reg);

            if (_reg["ClaimHeader"] != null)
            {
                txtHeaderName.Text = _reg["ClaimHeader"].ToString();
            }

            if (_reg["ClaimDetail"] != null)
            {
                txtDetailName.Text = _reg["ClaimDetail"].ToString();
            }

            chkSaveResponse.Checked = _reg.BooleanValue("SaveResponse");

            // When the auto-response option is hidden, the source group box is hidden and the
            // source tab removed; when shown, the tab is added back only if missing, keeping
            // repeated calls from adding it twice.
            if (Frm276.ShowAutoresponse)
            {
                rbUseResponseFields.Checked = _reg.BooleanValue("UseSourceTables");
                rbDifResponseTables.Checked = _reg.BooleanValue("UseClaimMasterTables");
                // The checkbox is derived from the two radio buttons. Changing it fires
                // ChkUseResponse_CheckedChanged, and the branch below then enables or disables the
                // dependent controls to match.
                chkUseResponse.Checked = rbDifResponseTables.Checked || rbUseResponseFields.Checked;

                if (chkUseResponse.Checked)
                {
                    EnableResponseOptions();
                }
                else
                {
                    DisableResponseOptions();
                }

                if (!tabControl1.TabPages.Contains(tabPageSource))
                {
                    tabControl1.TabPages.Add(tabPageSource);
                }
            }
            else
            {
                grpInfoSource.Visible = false;

                if (tabControl1.TabPages.Contains(tabPageSource))
                {
                    tabControl1.TabPages.Remove(tabPageSource);
                }
            }

            cmdTest.Enabled = false;
            if (_reg["Tested"] != null)
            {
                // A stored value that does not parse leaves tested as false.
                bool.TryParse(_reg["Tested"].ToString(), out bool tested);
                chkConn.Checked = tested;
                cmdTest.Enabled = true;
            }

            // Resets the flags set by the TextChanged and selection events above. The setter also
            // overrides the enabling just done: with Tested stored as "False", chkConn is
            // unchecked, so Test Configuration ends up disabled.
            Dirty = false;
        }

        private void SetConnectionControls()
        {
            _pnlCon = new ConnectionPanelWithOracle();
            Frame1.Controls.Add(_pnlCon);
            _pnlCon.Location = new Point(9, 65);
            _pnlCon.Size = new Size(300, 200);

            // Any edit in the connection panel marks the form dirty, so a changed connection must
            // be saved again before it can be tested.
            _pnlCon.TextChanged += delegate
            {
                Dirty = true;
            };
        }

        private void FrmSqlSetupLoad(object sender, EventArgs e)
        {
            FillTreeViewAndCheck();
            // Cleared after the trees are filled because the constructor's combo selection and
            // text loads have already set Dirty to true.
            Dirty = false;
        }

        private void FillTreeViewAndCheck()
        {
            // The trees are filled before CheckSelectedFields runs, since that step checks nodes
            // that must already exist.
            FillTreeViewReqRes();
            FillTreeViewSource();
            CheckSelectedFields();
        }

        /// <summary>
        /// Re-checks nodes from the stored field arrays, using the same keys that SaveFields
        /// writes. Which keys feed the two response trees depends on the selected mode; with
        /// neither radio button checked, those trees are left as they are.
        /// </summary>
        private void CheckSelectedFields()
        {
            SQLSetupUtil.CheckSelectedFieldsInTree(_reg,"ClaimFields", tvwHeader);

            SQLSetupUtil.CheckSelectedFieldsInTree(_reg,"ClaimDetailFields", tvwDetail);



            if (rbUseResponseFields.Checked)
            {
                SQLSetupUtil.CheckSelectedFieldsInTree(_reg,"SourceHeaderFields", tvwResponseHeader);

                SQLSetupUtil.CheckSelectedFieldsInTree(_reg,"SourceDetailFields", tvwResponseDetail);
            }
            else if (rbDifResponseTables.Checked)
            {
                SQLSetupUtil.CheckSelectedFieldsInTree(_reg,"ResponseClaimFields", tvwResponseHeader);

                SQLSetupUtil.CheckSelectedFieldsInTree(_reg,"ResponseClaimDetailFields", tvwResponseDetail);
            }
        }

        /// <summary>
        /// Passes the Save Response state so the request/response trees are built to match it.
        /// </summary>
        private void FillTreeViewReqRes()
        {
            _fields.FillTreeViewClaimHeader(tvwHeader, chkSaveResponse.Checked);
            _fields.FillTreeViewClaimDetail(tvwDetail, chkSaveResponse.Checked);
        }
        /// <summary>
        /// Fills the source trees for the selected mode only; with neither radio button checked,
        /// they keep their previous contents.
        /// </summary>
        private void FillTreeViewSource()
        {
            if (rbUseResponseFields.Checked)
            {
                _fields.FillTreeViewStoredCSHeader(tvwResponseHeader);
                _fields.FillTreeViewStoredCSDetail(tvwResponseDetail);
            }
            else if (rbDifResponseTables.Checked)
            {
                _fields.FillTreeViewResponseCMHeader(tvwResponseHeader);
                _fields.FillTreeViewResponseCMDetails(tvwResponseDetail);
            }
        }

        /// <summary>
        /// A null sender marks the call from CheckFieldsFunc, which skips the panel's own
        /// validation; a user click stops here when CheckSettingsOnErrors reports errors. The
        /// connection settings, table names and flags are written, and the source table names go
        /// under different keys for each mode. When auto-response is off, all four source-name keys
        /// are cleared and both mode flags set false. Any exception is shown in a message box, and
        /// the settings stay dirty.
        /// </summary>
        private void CmdSaveClick(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    if (_pnlCon.CheckSettingsOnErrors(cboDatabaseType.Text))
                    {
                        return;
                    }
                }

                _pnlCon.SaveSettingsToReg(_reg);

                _reg["Type"] = cboDatabaseType.Text.Trim();
                // Stores the on-screen tested flag. Because editing clears chkConn through Dirty,
                // saving after an edit stores false and forces a new connection test.
                _reg["Tested"] = chkConn.Checked;
                _reg["ClaimHeader"] = txtHeaderName.Text.Trim();
                _reg["ClaimDetail"] = txtDetailName.Text.Trim();
                _reg["SaveResponse"] = chkSaveResponse.Checked;

                if (chkUseResponse.Checked)
                {
                    _reg["UseSourceTables"] = rbUseResponseFields.Checked;
                    _reg["UseClaimMasterTables"] = rbDifResponseTables.Checked;

                    if (rbUseResponseFields.Checked)
                    {
                        _reg["ClaimStatusSourceHeader"] = txtSourceHeader.Text.Trim();
                        _reg["ClaimStatusSourceDetail"] = txtSourceDetail.Text.Trim();
                    }
                    else if (rbDifResponseTables.Checked)
                    {
                        _reg["ResponseClaimHeader"] = txtSourceHeader.Text.Trim();
                        _reg["ResponseClaimDetail"] = txtSourceDetail.Text.Trim();
                    }
                }
                else
                {
                    _reg["ClaimStatusSourceHeader"] = null;
                    _reg["ClaimStatusSourceDetail"] = null;

                    _reg["ResponseClaimHeader"] = null;
                    _reg["ResponseClaimDetail"] = null;

                    _reg["UseSourceTables"] = false;
                    _reg["UseClaimMasterTables"] = false;
                }

               // Allows Test Configuration again only if chkConn is still checked.
               Dirty = false;
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(ex.Message, "");
            }
        }

        /// <summary>
        /// Null passes through unchanged and so does an empty name. The ArgumentException thrown
        /// for a bad name is caught by the caller's per-table try and becomes a line of the result
        /// message.
        /// </summary>
        private static string CheckedTableName(string tableName)
        {
            if (tableName != null && !TableNamePattern.IsMatch(tableName))
            {
                throw new ArgumentException("Invalid table name: " + tableName);
            }

            return tableName;
        }

        /// <summary>
        /// DatabaseCS is built without any of the form's values, so the test runs against what was
        /// last saved; the Dirty guard stops a user from testing edits that are not yet in the
        /// store.
        /// </summary>
        private void CmdConnectionClick(object sender, EventArgs e)
        {
            if (Dirty)
            {
                HIPAAMessageBox.ShowError("You need to save the settings first before you test them", "Data Not Saved");
                return;
            }

            // Clears the tested state first, so every early return below leaves the connection
            // marked untested.
            chkConn.Checked = false;
            cmdTest.Enabled = false;

            if (txtHeaderName.Text == "")
            {
                HIPAAMessageBox.ShowWarning("You need to specify Claim Header Table name", "");
                return;
            }

            if (txtDetailName.Text == "")
            {
                HIPAAMessageBox.ShowWarning("You need to specify Claim Detail Table name", "");
                return;
            }

            DatabaseCS testDatabase = new DatabaseCS();
            try
            {
                string message;
                bool success = true;

                if (testDatabase.OpenDataConnection(false))
                {
                   message = "Success establishing connection";
                }
                else
                {
                    HIPAAMessageBox.ShowError("Error has occurred while establishing connection", "Error");
                    DisableTestedInRegistry();
                    testDatabase.CloseSQLConnection();
                    return;
                }

                // For the ODBC type, the stored DSN, database and credentials must also pass the
                // driver check; a failure resets the tested flags and ends the test.
                if (_reg.RegistryValue("Type") == testDatabase.DatabaseTypes["ODBC"] 
                    && !OdbcApiUtil.CheckMySqlDriver(_reg.RegistryValue("DSN"), 
                                                           _reg.RegistryValue("Database"),
                                                           _reg.RegistryValue("Username"),
                                                           _reg.RegistryValue("Password")))
                {
                    DisableTestedInRegistry();
                    testDatabase.CloseSQLConnection();
                    return;
                }

                // Each table is probed with WHERE 1=0, which returns no rows but fails if the
                // table cannot be queried. Every probe has its own try, so all failures gather
                // into one message. Example: header missing, detail present gives "Success
                // establishing connection", the header error, then "Claim Status Detail table
                // verified", with success false.
                try
                {
                    testDatabase.ExecuteCommand("SELECT * FROM " + CheckedTableName(txtHeaderName.Text) + " WHERE 1=0;", false);
                    message = message + Environment.NewLine + "Claim Status Header table verified";
                }
                catch (Exception err)
                {
                    message = message + Environment.NewLine + err.Message;
                    success = false;
                }

                try
                {
                    testDatabase.ExecuteCommand("SELECT * FROM " + CheckedTableName(txtDetailName.Text) + " WHERE 1=0;", false);
                    message = message + Environment.NewLine + "Claim Status Detail table verified";
                }
                catch (Exception err)
                {
                    message = message + Environment.NewLine + err.Message;
                    success = false;
                }

                // The source tables are probed only when automatic responses are turned on.
                if (chkUseResponse.Checked)
                {
                    try
                    {
                        testDatabase.ExecuteCommand("SELECT * FROM " + CheckedTableName(txtSourceHeader.Text) + " WHERE 1=0;", false);
                        message = message + Environment.NewLine + "Claim Status Source Header table verified";
                    }
                    catch (Exception err)
                    {
                        message = message + Environment.NewLine + err.Message;
                        success = false;
                    }

                    try
                    {
                        testDatabase.ExecuteCommand("SELECT * FROM " + CheckedTableName(txtSourceDetail.Text) + " WHERE 1=0;", false);
                        message = message + Environment.NewLine + "Claim Status Source Detail table verified";
                    }
                    catch (Exception err)
                    {
                        message = message + Environment.NewLine + err.Message;
                        success = false;
                    }
                }

                // Only a run in which every probe passed marks the connection tested, both on
                // screen and in the store.
                if (success)
                {
                    HIPAAMessageBox.ShowSuccess(message, "Success");
                    chkConn.Checked = true;
                    _reg["Tested"] = true;
                    cmdTest.Enabled = true;
                }
                else
                {
                    HIPAAMessageBox.ShowError(message, "Error");
                    DisableTestedInRegistry();
                }
            }
            catch (Exception err)
            {
                HIPAAMessageBox.ShowError(err.Message, err.GetType().ToString());
            }
            finally
            {
                // Runs on every exit, including the early returns that already closed the
                // connection.
                testDatabase.CloseSQLConnection();
            }
        }

        /// <summary>
        /// Clears both tested flags in the store; the form's checkbox is reset separately by the
        /// callers.
        /// </summary>
        private void DisableTestedInRegistry()
        {
            _reg["Tested"] = false;
            _reg["ResponseConnTested"] = false;
        }

        private void CboDatabaseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A type change marks the form dirty. The helper may refill and re-check the trees
            // through the callback, the panel switches its controls for the type, and the source
            // table names are adjusted.
            Dirty = true;
            _oracleSetup.CheckIfWeNeedToRefreshTree(cboDatabaseType.Text, 
                () => FillTreeViewAndCheck());

            _pnlCon.ChangeControlForDBType(cboDatabaseType.Text);


            SetSourceTableNames();
        }

        private void SetSourceTableNames()
        {
            // Oracle is detected by the substring "Oracle" anywhere in the selected type's text.
            bool isOracle = cboDatabaseType.Text.Contains("Oracle");

            CheckTableName(txtSourceHeader, "EDI_ClaimStatusSourceHeader", "EDI_CSSourceHeader", isOracle);
            CheckTableName(txtSourceDetail, "EDI_ClaimStatusSourceDetail", "EDI_CSSourceDetail", isOracle);
        }

        /// <summary>
        /// Only replaces a name that is empty or still the other mode's default, so custom names
        /// survive a type change. Example: switching to Oracle turns "EDI_ClaimStatusSourceHeader"
        /// into "EDI_CSSourceHeader", and back again, while "MyHeader" is left unchanged.
        /// </summary>
        private void CheckTableName(TextBox txtTable, string defaultName, string oracleName, bool isOracle)
        {
            bool IsNullOrDefault(string field, string compareTo) => string.IsNullOrEmpty(field) || field == compareTo;

            if (isOracle && IsNullOrDefault(txtTable.Text, defaultName))
            {
                txtTable.Text = oracleName;
            }
            else if (!isOracle && IsNullOrDefault(txtTable.Text, oracleName))
                 {
                txtTable.Text = defaultName;
            }
        }

        /// <summary>
        /// Each of the eight Select All/None handlers below applies SQLSetupUtil to its own tree;
        /// checking nodes fires that tree's AfterCheck handler.
        /// </summary>
        private void CmdHeaderAll_Click(object sender, EventArgs e)
        {
            SQLSetupUtil.SelectAll(tvwHeader);
        }

        private void CmdHeaderNone_Click(object sender, EventArgs e)
        {
            SQLSetupUtil.SelectNone(tvwHeader);
        }

        private void CmdDetailAll_Click(object sender, EventArgs e)
        {
            SQLSetupUtil.SelectAll(tvwDetail);
        }

        private void CmdDetailNone_Click(object sender, EventArgs e)
        {
            SQLSetupUtil.SelectNone(tvwDetail);
        }


        private void CmdHeaderSrcAll_Click(object sender, EventArgs e)
        {
            SQLSetupUtil.SelectAll(tvwResponseHeader);
        }

        private void CmdHeaderSrcNone_Click(object sender, EventArgs e)
        {
            SQLSetupUtil.SelectNone(tvwResponseHeader);
        }

        private void CmdDetailSrcAll_Click(object sender, EventArgs e)
        {
            SQLSetupUtil.SelectAll(tvwResponseDetail);
        }

        private void CmdDetailSrcNone_Click(object sender, EventArgs e)
        {
            SQLSetupUtil.SelectNone(tvwResponseDetail);
        }

        /// <summary>
        /// Writes the checked nodes of each tree under the keys CheckSelectedFields reads back. The
        /// response trees are saved only for the selected mode, and with neither mode selected
        /// their keys are left untouched.
        /// </summary>
        private void SaveFields()
        {
            _reg.SetFieldInArray("ClaimFields", SQLSetupUtil.CheckedNodesInArrays(tvwHeader));
            _reg.SetFieldInArray("ClaimDetailFields", SQLSetupUtil.CheckedNodesInArrays(tvwDetail));

            if (rbUseResponseFields.Checked)
            {
                _reg.SetFieldInArray("SourceHeaderFields", SQLSetupUtil.CheckedNodesInArrays(tvwResponseHeader));
                _reg.SetFieldInArray("SourceDetailFields", SQLSetupUtil.CheckedNodesInArrays(tvwResponseDetail));
            }
            else if (rbDifResponseTables.Checked)
            {
                _reg.SetFieldInArray("ResponseClaimFields", SQLSetupUtil.CheckedNodesInArrays(tvwResponseHeader));
                _reg.SetFieldInArray("ResponseClaimDetailFields", SQLSetupUtil.CheckedNodesInArrays(tvwResponseDetail));
            }

            // Disabling this button clears the unsaved-configuration warning in
            // FrmSQLSetup_FormClosing.
            cmdSaveExport.Enabled = false;
        }

        private void CmdTest_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the header tree must have a checked node; the detail and source trees may
                // be empty.
                if (!SQLSetupUtil.HasCheckedNodes(tvwHeader))
                {
                    HIPAAMessageBox.ShowWarning("You need to select the fields you want to export!", "");
                    return;
                }

                DatabaseCS testDatabase = new DatabaseCS();

                // Field testing requires a connection that passed CmdConnectionClick or the
                // wizard.
                if (!chkConn.Checked)
                {
                    HIPAAMessageBox.ShowWarning("Production connection is not tested!", "");
                    return;
                }

                if (!testDatabase.OpenDataConnection(false))
                {
                    HIPAAMessageBox.ShowError("Error has occurred while establishing connection", "Error");
                    return;
                }

                TestFields(testDatabase);
                testDatabase.CloseSQLConnection();
            }
            catch (Exception err)
            {
                HIPAAMessageBox.ShowError(err.Message, err.GetType().ToString());
            }
        }

        /// <summary>
        /// Returns true when every field checks out, or when the user chooses to uncheck the
        /// failing fields in the error dialog. It returns false when either claim table name is
        /// empty or the user declines. Errors from every tree are concatenated into one text. Save
        /// Field Configuration is enabled directly only on a clean pass.
        /// </summary>
        private bool TestFields(DatabaseUtil databaseToTest, bool showMessageIfSuccess = true)
        {
            var strErr = "";

            string tableName = txtHeaderName.Text;
            string tableNameD = txtDetailName.Text;
            string tableNameSource = txtSourceHeader.Text;
            string tableNameSourceD = txtSourceDetail.Text;
            string err;

            if (tableName == string.Empty)
            {
                HIPAAMessageBox.ShowWarning("You have not given the name of the Claim Header table. Aborting Test", "");
                return false;
            }

            if (tableNameD == string.Empty)
            {
                HIPAAMessageBox.ShowWarning("You have not given the name of the Claim Detail table. Aborting Test", "");
                return false;
            }

            // The labels above the trees are relabelled with the table names under test.
            lblHeader.Text = "Header Table: " + tableName;
            lblDetail.Text = "Detail Table: " + tableNameD;
            lblHeaderSource.Text = "Source Header Table: " + tableNameSource;
            lblDetailSource.Text = "Source Detail Table: " + tableNameSourceD;

            IEnumerable<string> badHeaderNodes = null;
            IEnumerable<string> badDetailNodes = null;

            badHeaderNodes = SQLSetupUtil.TestFields(databaseToTest, tvwHeader, tableName, out err);
            strErr += err;

            badDetailNodes = SQLSetupUtil.TestFields(databaseToTest, tvwDetail, tableNameD, out err);
            strErr += err;

            // Start as empty lists so UncheckBadNodes never gets null when no response mode is
            // selected.
            IEnumerable<string> badSourceHeaderNodes = new List<string>();
            IEnumerable<string> badSourceDetailNodes = new List<string>();

            // The source tables are tested only when a response mode is selected.
            if (rbUseResponseFields.Checked || rbDifResponseTables.Checked)
            {
                badSourceHeaderNodes = SQLSetupUtil.TestFields(databaseToTest, tvwResponseHeader, tableNameSource, out err);
                strErr += err;
                badSourceDetailNodes = SQLSetupUtil.TestFields(databaseToTest, tvwResponseDetail, tableNameSourceD, out err);
                strErr += err;
            }

            // Restores the normal cursor before any dialog appears.
            Cursor.Current = Cursors.Default;

            if (strErr == string.Empty)
            {
                if (showMessageIfSuccess)
                {
                    HIPAAMessageBox.ShowInformation("Setup checks okay!", "");
                }
                cmdSaveExport.Enabled = true;
                return true;
            }

            // Shows the combined error text with its help page; the user's choice comes back
            // through UncheckFields.
            FrmSQLErrors frmSQLErrors = new FrmSQLErrors(HelpBase.HelpPath, "Field_Errors.htm") {TextError = strErr};
            frmSQLErrors.ShowDialog(this);

            if (frmSQLErrors.UncheckFields)
            {
                SQLSetupUtil.UncheckBadNodes(tvwHeader, badHeaderNodes);
                SQLSetupUtil.UncheckBadNodes(tvwDetail, badDetailNodes);

                if (rbUseResponseFields.Checked || rbDifResponseTables.Checked)
                {
                    SQLSetupUtil.UncheckBadNodes(tvwResponseHeader, badSourceHeaderNodes);
                    SQLSetupUtil.UncheckBadNodes(tvwResponseDetail, badSourceDetailNodes);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Also wired to both source-table text boxes, so editing any of the three names marks the
        /// form dirty.
        /// </summary>
        private void TxtHeaderName_TextChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }

        private void TxtDetailName_TextChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }

        private void CmdSaveExport_Click(object sender, EventArgs e)
        {
            SaveFields();

            // Does not close the form; a later close reports OK.
            _closeWithOk = true;
        }

        private void ShowHelp()
        {
            HelpBase.ShowHelp(this, "Database_Setup.htm");
        }

        private void CmdHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void Frm276SQLSetup_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        /// <summary>
        /// An enabled Save Field Configuration button marks a tested or edited field selection that
        /// has not been saved. Answering anything but Yes cancels the close and keeps the form
        /// open.
        /// </summary>
        private void FrmSQLSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_closeWithOk)
            {
                DialogResult = DialogResult.OK;
            }

            if (cmdSaveExport.Enabled)
            {
                if (HIPAAMessageBox.ShowConfirmation("You have not saved your configuration. Are you sure?", "",
                        MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    {
                        e.Cancel = true;
                    }
                }
            }
        }


        /// <summary>
        /// Each of the four trees passes its check events to SelectChildren along with the Save
        /// Field Configuration button.
        /// </summary>
        private void TvwHeader_AfterCheck(object sender, TreeViewEventArgs e)
        {
            SQLSetupUtil.SelectChildren(e, cmdSaveExport);
        }

        private void TvwDetail_AfterCheck(object sender, TreeViewEventArgs e)
        {
            SQLSetupUtil.SelectChildren(e, cmdSaveExport);
        }

        private void LinkCreateTablesP_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Creating tables uses the stored settings, so unsaved edits block it; the link is
            // reset to unvisited so it looks unused.
            if (Dirty)
            {
                HIPAAMessageBox.ShowError("You need to save the settings first before creating the tables", "Data Not Saved");
                e.Link.Visited = false;
                return;
            }

            try
            {
                // Opens the table-creation form without blocking this one; the third argument is
                // true only when source tables are in use and auto-response is on.
                var frmCreateTables = new FrmCreateTablesCS(cboDatabaseType.Text, false, 
                    rbUseResponseFields.Checked && chkUseResponse.Checked, false);
                frmCreateTables.Show(this);
            }
            catch (Exception err)
            {
                HIPAAMessageBox.ShowError(err.Message, err.GetType().ToString());
            }
        }

        private void CmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
      
        /// <summary>
        /// CheckedChanged fires for both the radio being checked and the one being unchecked, so
        /// only the checked one acts. It loads fixed default names, converts them to the Oracle
        /// variants when needed, then refills and re-checks the source trees for this mode.
        /// </summary>
        private void RbUseResponseFields_CheckedChanged(object sender, EventArgs e)
        {
            if (rbUseResponseFields.Checked)
            {
                txtSourceHeader.Text = "EDI_ClaimStatusSourceHeader";
                txtSourceDetail.Text = "EDI_ClaimStatusSourceDetail";
                SetSourceTableNames();
                FillTreeViewSource();
                CheckSelectedFields();
                cmdSave.Enabled = true;
            }
        }

        /// <summary>
        /// Unlike the source-table mode, these default names are used for every database type with
        /// no Oracle variant.
        /// </summary>
        private void RbDifResponseTables_CheckedChanged(object sender, EventArgs e)
        {
            if (rbDifResponseTables.Checked)
            {
                txtSourceHeader.Text = "EDI_Claims";
                txtSourceDetail.Text = "EDI_ClaimDetail";
                FillTreeViewSource();
                CheckSelectedFields();
                cmdSave.Enabled = true;
            }
        }

        /// <summary>
        /// Save is enabled in both cases, but only turning the option on marks the form dirty;
        /// turning it off unchecks both radio buttons.
        /// </summary>
        private void ChkUseResponse_CheckedChanged(object sender, EventArgs e)
        {
            cmdSave.Enabled = true;

            if (chkUseResponse.Checked)
            {
                Dirty = true;
                EnableResponseOptions();
            }
            else
            {
                DisableResponseOptions();
            }
        }

        /// <summary>
        /// Loads the source names stored for the selected mode, falling back to the mode's
        /// defaults. With neither radio checked, as when the checkbox is first ticked, the text
        /// boxes keep their current text.
        /// </summary>
        private void EnableResponseOptions()
        {
            rbDifResponseTables.Enabled = true;
            rbUseResponseFields.Enabled = true;

            txtSourceHeader.Enabled = true;
            txtSourceDetail.Enabled = true;

            label1.Enabled = label4.Enabled = true;

            if (rbUseResponseFields.Checked)
            {
                txtSourceHeader.Text = _reg["ClaimStatusSourceHeader"] != null ? _reg["ClaimStatusSourceHeader"].ToString() : "EDI_ClaimStatusSourceHeader";
                txtSourceDetail.Text = _reg["ClaimStatusSourceDetail"] != null ? _reg["ClaimStatusSourceDetail"].ToString() : "EDI_ClaimStatusSourceDetail";
            }
            else if (rbDifResponseTables.Checked)
            {
                txtSourceHeader.Text = _reg["ResponseClaimHeader"] != null ? _reg["ResponseClaimHeader"].ToString() : "EDI_Claims";
                txtSourceDetail.Text = _reg["ResponseClaimDetail"] != null ? _reg["ResponseClaimDetail"].ToString() : "EDI_ClaimDetail";
            }
        }

        /// <summary>
        /// Unchecking both radio buttons fires their CheckedChanged handlers, which do nothing when
        /// unchecked, so the source trees are not refilled.
        /// </summary>
        private void DisableResponseOptions()
        {
            rbDifResponseTables.Enabled = false;
            rbUseResponseFields.Enabled = false;

            txtSourceHeader.Enabled = false;
            txtSourceDetail.Enabled = false;

            label1.Enabled = label4.Enabled = false;

            rbDifResponseTables.Checked = false;
            rbUseResponseFields.Checked = false;
        }

        /// <summary>
        /// Rebuilds the request/response trees for the new Save Response state; any exception from
        /// the rebuild is discarded and the flags below are still set. Writing _dirty directly, not
        /// Dirty, leaves the tested state alone. Example: with a tested connection, toggling Save
        /// Response keeps Test Configuration enabled.
        /// </summary>
        private void ChkSaveResponse_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                _fields.ShowTreeViewClaimHeaderResponse(chkSaveResponse.Checked);
                _fields.FillTreeViewClaimDetailsResponse(tvwDetail, chkSaveResponse.Checked);
                cmdTest.Enabled = chkConn.Checked;
            }
            catch(Exception)
            {
            }

            _dirty = true;
            cmdSave.Enabled = true;
        }

        private void TvwResponseHeader_AfterCheck(object sender, TreeViewEventArgs e)
        {
            SQLSetupUtil.SelectChildren(e, cmdSaveExport);
        }

        private void TvwResponseDetail_AfterCheck(object sender, TreeViewEventArgs e)
        {
            SQLSetupUtil.SelectChildren(e, cmdSaveExport);
        }

        private void BtnWizard_Click(object sender, EventArgs e)
        {
            try
            {
                // Each entry gives the table's name, its display text, and the store keys for the
                // table name and its field list.
                var listOfTables = new List<DbTable>
                {
                    new DbTable("EDI_ClaimStatusHeader", "EDI_ClaimStatusHeader", "Claim Status Header", "ClaimHeader", "ClaimFields"),
                    new DbTable("EDI_ClaimStatusDetail", "EDI_ClaimStatusDetail", "Claim Status Details", "ClaimDetail", "ClaimDetailFields")
                };

                // The wizard calls back into CheckFieldsFunc to test fields and into
                // AfterCheckOptions, via the option set below, when response options change.
                _wizard = new FrmSQLWizard(listOfTables, CheckFieldsFunc, null, true, true);
                _wizard.SetCompanySetupConfigs(_reg, LogCS.Instance, "companysetup.htm", DictionariesCS.EntityCode, false, false, true);

                var response = new DbOption("HIPAAClaimStatusResponder", DbOption.AskAfterTab.Options, AfterCheckOptions);
                _wizard.SetOptions(response);

                DialogResult result =_wizard.ShowDialog(this);


                // On OK the configuration was saved through the callbacks, so the export button is
                // disabled to avoid the unsaved-changes prompt and the form closes with OK.
                // Otherwise the controls and trees are reloaded from the store, which the
                // callbacks may have changed.
                if (result == DialogResult.OK)
                {
                    _closeWithOk = true;
                    cmdSaveExport.Enabled = false;
                    Close();
                }
                else
                {
                    LoadSettingsFromReg();
                    FillTreeViewAndCheck();
                    _closeWithOk = true;
                }

                // Released and cleared so AfterCheckOptions cannot act on a finished wizard.
                _wizard.Dispose();
                _wizard = null;

            }
            catch (Exception exception)
            {
                HIPAAMessageBox.ShowError(HIPAAUtilities.LogUtil.MessageFromException(exception), exception.GetType().ToString());
            }
        }

        /// <summary>
        /// Wizard callback for the response options. It first removes source tables added by an
        /// earlier call, found by their stored names, so repeated changes do not pile up
        /// duplicates. It then clears every source key and flag and rebuilds them from the chosen
        /// options. Checking a radio button runs its handler, which loads that mode's default names
        /// into the text boxes read afterwards, e.g. source tables chosen give
        /// EDI_ClaimStatusSourceHeader, or EDI_CSSourceHeader for Oracle.
        /// </summary>
        private void AfterCheckOptions(bool saveResponse, bool useSourceTables, bool useClaimTables)
        {
            //check when changing options multiple times
            if (_reg["ClaimStatusSourceHeader"] != null && _wizard.Tables.Exists(r => r.TableName == _reg["ClaimStatusSourceHeader"].ToString()))
            {
                _wizard.Tables.RemoveAll(r=>r.TableName ==_reg["ClaimStatusSourceHeader"].ToString());
                _wizard.Tables.RemoveAll(r => r.TableName == _reg["ClaimStatusSourceDetail"].ToString());
            }
         
            if (_reg["ResponseClaimHeader"] != null && _wizard.Tables.Exists(r => r.TableName == _reg["ResponseClaimHeader"].ToString()))
            {
                _wizard.Tables.RemoveAll(r => r.TableName == _reg["ResponseClaimHeader"].ToString());
                _wizard.Tables.RemoveAll(r => r.TableName == _reg["ResponseClaimDetail"].ToString());
            }

            _reg["ClaimStatusSourceHeader"] = null;
            _reg["ClaimStatusSourceDetail"] = null;
            _reg["SourceHeaderFields"] = null;
            _reg["SourceDetailFields"] = null;
            _reg["ResponseClaimHeader"] = null;
            _reg["ResponseClaimDetail"] = null;
            _reg["ResponseClaimFields"] = null;
            _reg["ResponseClaimDetailFields"] = null;
            _reg["UseSourceTables"] = false;
            _reg["UseClaimMasterTables"] = false;
            chkSaveResponse.Checked = saveResponse;

            if(!useSourceTables && !useClaimTables)
            {
                chkUseResponse.Checked = false;
            }

            if(useSourceTables)
            {
                chkUseResponse.Checked = true;
                rbUseResponseFields.Checked = true;

                _reg["UseSourceTables"] = useSourceTables;
                _reg["ClaimStatusSourceHeader"] = txtSourceHeader.Text;
                _reg["ClaimStatusSourceDetail"] = txtSourceDetail.Text;

                // Only the header name is checked, and it decides whether both the header and
                // detail tables are added.
                if (!_wizard.Tables.Exists(r => r.TableName == txtSourceHeader.Text))
                {
                    _wizard.Tables.Add(new DbTable(txtSourceHeader.Text, txtSourceHeader.Text, "Source Header", "ClaimStatusSourceHeader", "SourceHeaderFields"));
                    _wizard.Tables.Add(new DbTable(txtSourceDetail.Text, txtSourceDetail.Text, "Source Details", "ClaimStatusSourceDetail", "SourceDetailFields"));
                }
            }

            if(useClaimTables)
            {
                chkUseResponse.Checked = true;
                rbDifResponseTables.Checked = true;

                _reg["UseClaimMasterTables"] = useClaimTables;
                _reg["ResponseClaimHeader"] = txtSourceHeader.Text.Trim();
                _reg["ResponseClaimDetail"] = txtSourceDetail.Text.Trim();

                if (!_wizard.Tables.Exists(r => r.TableName == txtSourceHeader.Text))
                {
                    _wizard.Tables.Add(new DbTable(txtSourceHeader.Text, txtSourceHeader.Text, "Response Claim Header", "ResponseClaimHeader", "ResponseClaimFields"));
                    _wizard.Tables.Add(new DbTable(txtSourceDetail.Text, txtSourceDetail.Text, "Response Claim Details", "ResponseClaimDetail", "ResponseClaimDetailFields"));
                }
            }
        }

        /// <summary>
        /// Wizard callback given the wizard's open connection. It reloads the type and connection
        /// settings the wizard stored, refills the trees, and selects every field in all four
        /// before testing. On success it marks the connection tested and saves through CmdSaveClick
        /// with a null sender, which skips the panel's checks. On failure it opens the
        /// table-creation form. Field selections, minus any fields the user chose to uncheck, are
        /// saved in both cases, and the test result is returned.
        /// </summary>
        private bool CheckFieldsFunc(bool useOracleNames, DatabaseUtil db)
        {
            _oracleSetup.IsOracle = useOracleNames;

            if (_reg["Type"] != null)
            {
                cboDatabaseType.Text = _reg["Type"].ToString();
            }

            _pnlCon.LoadSettingsFromReg(_reg);
            FillTreeViewAndCheck();

           SQLSetupUtil.SelectAll(tvwHeader);
           SQLSetupUtil.SelectAll(tvwDetail);
           SQLSetupUtil.SelectAll(tvwResponseHeader);
           SQLSetupUtil.SelectAll(tvwResponseDetail);
           bool success = TestFields(db);

            if (success)
            {
                chkConn.Checked = true;
                CmdSaveClick(null, null);
            }
            else
            {
                loadAlterScript();
            }

            SaveFields();

            return success;
        }

        /// <summary>
        /// Opens the table-creation form for the current type without blocking this one, with only
        /// the last flag set, the combination CheckFieldsFunc uses when the field test fails.
        /// </summary>
        private void loadAlterScript()
        {
            var frmCreateTables = new FrmCreateTablesCS(cboDatabaseType.Text, false, false, true);
            frmCreateTables.Show(this);
        }
    }
}
