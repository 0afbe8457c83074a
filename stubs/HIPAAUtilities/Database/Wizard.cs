// Stand-ins for the maker's database wizard (HIPAAUtilities.Database.Wizard), which is not
// available. The wizard steps through the connection, the program's options, the tables (the
// missing ones are created from the program's scripts, then the fields are tested) and the company.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HIPAABase;
using HIPAABase.Messages;

namespace HIPAAUtilities.Database.Wizard
{
    public class DbTable
    {
        /// <param name="registryKey">The registry key that keeps the table's name.</param>
        /// <param name="fieldsRegistryKey">The registry key that keeps the table's fields.</param>
        public DbTable(string tableName, string scriptName, string caption, string registryKey, string fieldsRegistryKey)
        {
            TableName = tableName;
            ScriptName = scriptName;
            Caption = caption;
            RegistryKey = registryKey;
            FieldsRegistryKey = fieldsRegistryKey;
        }

        public string TableName { get; private set; }
        public string ScriptName { get; private set; }
        public string Caption { get; private set; }
        public string RegistryKey { get; private set; }
        public string FieldsRegistryKey { get; private set; }
    }

    /// <summary>The program's database options: saving responses, and where automatic responses come from.</summary>
    public class DbOption
    {
        public enum AskAfterTab
        {
            Options
        }

        private readonly Action<bool, bool, bool> afterCheckOptions;

        /// <param name="afterCheckOptions">Called with (save responses, use source tables, use claim-master tables).</param>
        public DbOption(string programName, AskAfterTab askAfter, Action<bool, bool, bool> afterCheckOptions)
        {
            this.afterCheckOptions = afterCheckOptions;
        }

        internal void AfterCheckOptions(bool saveResponse, bool useSourceTables, bool useClaimTables)
        {
            afterCheckOptions?.Invoke(saveResponse, useSourceTables, useClaimTables);
        }
    }

    public class FrmSQLWizard : Form
    {
        private enum Step
        {
            Connection,
            Options,
            Tables,
            Company
        }

        private readonly List<Step> steps = new List<Step>();
        private readonly Dictionary<Step, Panel> pages = new Dictionary<Step, Panel>();
        private readonly Func<bool, DatabaseUtil, bool> checkFields;
        private int current;
        private RegistryUtil reg = RegistryUtil.GetRegistryWrapper();
        private string helpTopic = "Database_Setup.htm";
        private DbOption option;
        private SettingsDatabase db;

        private readonly Label lblTitle = new Label { Dock = DockStyle.Top, Height = 30, Font = new Font(FontFamily.GenericSansSerif, 11F, FontStyle.Bold) };
        private readonly Panel pnlPages = new Panel { Dock = DockStyle.Fill, Padding = new Padding(10) };
        private readonly Button btnBack = new Button { Text = "< Back", Width = 90 };
        private readonly Button btnNext = new Button { Text = "Next >", Width = 90 };

        private readonly ComboBox cboType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 190, Location = new Point(95, 0) };
        private readonly ConnectionPanelWithOracle pnlCon = new ConnectionPanelWithOracle { Location = new Point(0, 35), Size = new Size(300, 200) };

        private readonly CheckBox chkSaveResponse = new CheckBox { Text = "Save responses in the database", AutoSize = true, Location = new Point(0, 0) };
        private readonly RadioButton rbNoSource = new RadioButton { Text = "Responses are given by hand", AutoSize = true, Location = new Point(0, 40), Checked = true };
        private readonly RadioButton rbSource = new RadioButton { Text = "Find responses in the source tables", AutoSize = true, Location = new Point(0, 65) };
        private readonly RadioButton rbClaims = new RadioButton { Text = "Find responses in the claim-master tables", AutoSize = true, Location = new Point(0, 90) };

        private readonly ListBox lstTables = new ListBox { Dock = DockStyle.Fill };

        private readonly ComboBox cboCompany = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300, Location = new Point(130, 0) };
        private readonly ComboBox cboEntityType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, Width = 300 };
        private readonly Dictionary<string, Control> companyFields = new Dictionary<string, Control>();

        /// <param name="checkFields">Tests the fields against the tables: (Oracle names in use, database) gives success.</param>
        /// <param name="x">The last three arguments are the maker's; this stand-in does not need them.</param>
        public FrmSQLWizard(List<DbTable> tables, Func<bool, DatabaseUtil, bool> checkFields, object x, bool a, bool b)
        {
            Tables = tables ?? new List<DbTable>();
            this.checkFields = checkFields;
            Text = "Database Setup Wizard";
            Size = new Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            var btnCancel = new Button { Text = "Cancel", Width = 90, DialogResult = DialogResult.Cancel };
            var btnHelp = new Button { Text = "Help", Width = 90 };
            btnBack.Click += (s, e) => ShowStep(current - 1);
            btnNext.Click += (s, e) => Next();
            btnHelp.Click += (s, e) => HelpBase.ShowHelp(this, helpTopic);
            buttons.Controls.AddRange(new Control[] { btnCancel, btnNext, btnBack, btnHelp });
            CancelButton = btnCancel;
            Controls.Add(pnlPages);
            Controls.Add(lblTitle);
            Controls.Add(buttons);

            cboType.Items.AddRange(new SettingsDatabase().GetDatabaseTypes());
            cboType.SelectedIndexChanged += (s, e) => pnlCon.ChangeControlForDBType(cboType.Text);
            AddPage(Step.Connection, new Label { Text = "Type:", Location = new Point(0, 3), AutoSize = true }, cboType, pnlCon);
            AddPage(Step.Options, chkSaveResponse, rbNoSource, rbSource, rbClaims);
            AddPage(Step.Tables, lstTables);
            AddPage(Step.Company, CompanyControls());

            steps.Add(Step.Connection);
            steps.Add(Step.Tables);
            Load += (s, e) => ShowStep(0);
        }

        /// <summary>The tables the wizard makes sure of; the options step may change them.</summary>
        public List<DbTable> Tables { get; private set; }

        /// <summary>Adds the company step, where the company that answers the requests is kept.</summary>
        public void SetCompanySetupConfigs(RegistryUtil reg, LogUtil log, string helpTopic, Dictionary<string, string> entityCodes, bool a, bool b, bool c)
        {
            this.reg = reg;
            if (!string.IsNullOrEmpty(helpTopic)) this.helpTopic = helpTopic;
            cboEntityType.Items.Clear();
            if (entityCodes != null)
            {
                foreach (KeyValuePair<string, string> code in entityCodes) cboEntityType.Items.Add(code.Key + "-" + code.Value);
            }
            if (!steps.Contains(Step.Company)) steps.Add(Step.Company);
        }

        /// <summary>Adds the options step before the tables.</summary>
        public void SetOptions(DbOption option)
        {
            this.option = option;
            if (!steps.Contains(Step.Options)) steps.Insert(steps.IndexOf(Step.Tables), Step.Options);
        }

        /// <summary>Opens the wizard at its company step alone.</summary>
        public static DialogResult ShowCompanySetup(IWin32Window owner, RegistryUtil reg, LogUtil log, string helpTopic, Dictionary<string, string> entityCodes)
        {
            using (var wizard = new FrmSQLWizard(null, null, null, false, false))
            {
                wizard.SetCompanySetupConfigs(reg, log, helpTopic, entityCodes, false, false, false);
                wizard.steps.RemoveAll(s => s != Step.Company);
                return wizard.ShowDialog(owner);
            }
        }

        private void AddPage(Step step, params Control[] controls)
        {
            var page = new Panel { Dock = DockStyle.Fill, Visible = false };
            page.Controls.AddRange(controls);
            pages[step] = page;
            pnlPages.Controls.Add(page);
        }

        private Control[] CompanyControls()
        {
            var controls = new List<Control> { new Label { Text = "Company:", Location = new Point(0, 3), AutoSize = true }, cboCompany };
            cboCompany.SelectedIndexChanged += (s, e) => ShowCompany();
            string[] captions = { "Name:", "Entity type:", "Entity ID code:", "ID qualifier:", "ID:", "EDI number:", "Contact:", "Phone:", "Extension:", "Fax:", "File ID:" };
            for (int i = 0; i < CompanySetup.Fields.Length; i++)
            {
                int y = 32 + i * 26;
                controls.Add(new Label { Text = captions[i], Location = new Point(0, y + 3), AutoSize = true });
                Control box = CompanySetup.Fields[i] == "EntityType" ? (Control)cboEntityType : new TextBox { Width = 300 };
                box.Name = CompanySetup.Fields[i];
                box.Location = new Point(130, y);
                companyFields[CompanySetup.Fields[i]] = box;
                controls.Add(box);
            }
            return controls.ToArray();
        }

        private void ShowStep(int index)
        {
            current = Math.Max(0, Math.Min(index, steps.Count - 1));
            Step step = steps[current];
            foreach (KeyValuePair<Step, Panel> page in pages) page.Value.Visible = page.Key == step;
            lblTitle.Text = "Step " + (current + 1) + " of " + steps.Count + ": " + Title(step);
            btnBack.Enabled = current > 0;
            btnNext.Text = current == steps.Count - 1 ? "Finish" : "Next >";
            if (step == Step.Connection) LoadConnection();
            if (step == Step.Options) LoadOptions();
            if (step == Step.Tables) ListTables();
            if (step == Step.Company) LoadCompanies();
        }

        private static string Title(Step step)
        {
            switch (step)
            {
                case Step.Connection: return "Database connection";
                case Step.Options: return "Options";
                case Step.Tables: return "Tables";
                default: return "Company";
            }
        }

        private void Next()
        {
            bool done;
            try
            {
                switch (steps[current])
                {
                    case Step.Connection: done = SaveConnection(); break;
                    case Step.Options: done = SaveOptions(); break;
                    case Step.Tables: done = MakeTables(); break;
                    default: done = SaveCompany(); break;
                }
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(LogUtil.MessageFromException(ex), Text);
                done = false;
            }
            if (!done) return;
            if (current == steps.Count - 1)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                ShowStep(current + 1);
            }
        }

        private void LoadConnection()
        {
            cboType.Text = reg.RegistryValue("Type");
            if (cboType.SelectedIndex < 0) cboType.SelectedIndex = cboType.Items.IndexOf(DatabaseSettings.OdbcType);
            pnlCon.LoadSettingsFromReg(reg);
        }

        /// <summary>Saves the connection settings and connects with them.</summary>
        private bool SaveConnection()
        {
            if (pnlCon.CheckSettingsOnErrors(cboType.Text)) return false;
            reg["Type"] = cboType.Text;
            pnlCon.SaveSettingsToReg(reg);
            reg["Tested"] = false;
            Release();
            db = new SettingsDatabase();
            if (!db.OpenDataConnection(true))
            {
                HIPAAMessageBox.ShowError("Can't connect to the database with these settings.", Text);
                return false;
            }
            return true;
        }

        private void LoadOptions()
        {
            chkSaveResponse.Checked = reg.BooleanValue("SaveResponse");
            rbSource.Checked = reg.BooleanValue("UseSourceTables");
            rbClaims.Checked = !rbSource.Checked && reg.BooleanValue("UseClaimMasterTables");
            rbNoSource.Checked = !rbSource.Checked && !rbClaims.Checked;
        }

        private bool SaveOptions()
        {
            option?.AfterCheckOptions(chkSaveResponse.Checked, rbSource.Checked, rbClaims.Checked);
            return true;
        }

        private bool TableExists(string tableName)
        {
            try
            {
                db.ExecuteCommand("SELECT * FROM " + tableName + " WHERE 1=0");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The tables to make sure of: the caller's and, with the company step, the company table.</summary>
        private IEnumerable<DbTable> AllTables
        {
            get
            {
                return steps.Contains(Step.Company)
                    ? Tables.Concat(new[] { new DbTable(CompanySetup.TableName, CompanySetup.TableName, "Companies", null, null) })
                    : Tables;
            }
        }

        private void ListTables()
        {
            lstTables.Items.Clear();
            foreach (DbTable table in AllTables)
            {
                string state = TableExists(table.TableName) ? "is there"
                    : ScriptControl.ReadScript(table.ScriptName, reg.RegistryValue("Type")) != null ? "will be created" : "is missing and there is no script for it";
                lstTables.Items.Add(table.Caption + ": " + table.TableName + " " + state);
            }
        }

        /// <summary>Creates the missing tables from their scripts, keeps their names, then tests the fields.</summary>
        private bool MakeTables()
        {
            var errors = new List<string>();
            foreach (DbTable table in AllTables.ToList())
            {
                if (!string.IsNullOrEmpty(table.RegistryKey) && reg.RegistryValue(table.RegistryKey) == "") reg[table.RegistryKey] = table.TableName;
                if (TableExists(table.TableName)) continue;
                string script = ScriptControl.ReadScript(table.ScriptName, reg.RegistryValue("Type"));
                if (script == null)
                {
                    errors.Add(table.TableName + ": there is no script for it.");
                    continue;
                }
                try
                {
                    ScriptControl.Run(db, script);
                }
                catch (Exception ex)
                {
                    errors.Add(table.TableName + ": " + LogUtil.MessageFromException(ex));
                }
            }
            ListTables();
            if (errors.Count > 0)
            {
                HIPAAMessageBox.ShowError("These tables could not be made:" + Environment.NewLine + string.Join(Environment.NewLine, errors), Text);
                return false;
            }
            if (checkFields != null && !checkFields(reg.RegistryValue("Type") == DatabaseSettings.OracleType, db))
            {
                HIPAAMessageBox.ShowWarning("The tables lack some of the fields. Add them, or uncheck them, and press Next again.", Text);
                return false;
            }
            return true;
        }

        private void LoadCompanies()
        {
            cboCompany.Items.Clear();
            cboCompany.Items.Add("New company");
            using (var company = new CompanySetup(reg, null))
            {
                DataTable table = company.ReadAll();
                if (table != null)
                {
                    foreach (DataRow row in table.Rows) cboCompany.Items.Add(row["ID"] + " - " + row["SourceName"]);
                }
            }
            string id = reg.RegistryValue(CompanySetup.CompanyIdKey);
            int index = cboCompany.Items.Cast<string>().ToList().FindIndex(i => i.StartsWith(id + " - "));
            cboCompany.SelectedIndex = id != "" && index > 0 ? index : Math.Min(1, cboCompany.Items.Count - 1);
        }

        private string CompanyId
        {
            get { return cboCompany.SelectedIndex > 0 ? cboCompany.Text.Split(' ')[0] : ""; }
        }

        private void ShowCompany()
        {
            using (var company = new CompanySetup(reg, null))
            {
                if (CompanyId != "") company.Read(CompanyId);
                var values = new Dictionary<string, string>
                {
                    { "SourceName", company.SourceName }, { "EntityType", company.EntityType }, { "SourceEntityID", CompanyId == "" ? "PR" : company.SourceEntityID },
                    { "SourceIDQual", CompanyId == "" ? "PI" : company.SourceIDQual }, { "SourceID", company.SourceID }, { "EDINO", company.EDINO },
                    { "Contact", company.Contact }, { "Tel", company.Tel }, { "Ext", company.Ext }, { "Fax", company.Fax }, { "FileID", company.FileID }
                };
                foreach (KeyValuePair<string, string> value in values) companyFields[value.Key].Text = value.Value;
            }
        }

        /// <summary>Saves the company shown (a new one is added) as the default company.</summary>
        private bool SaveCompany()
        {
            Dictionary<string, string> values = companyFields.ToDictionary(f => f.Key, f => f.Value.Text.Trim());
            if (values["SourceName"] == "" || values["SourceID"] == "" || values["EDINO"] == "")
            {
                HIPAAMessageBox.ShowWarning("Please fill in the company's name, ID and EDI number.", Text);
                return false;
            }
            using (var company = new CompanySetup(reg, null) { ID = CompanyId })
            {
                company.Save(values, reg);
            }
            return true;
        }

        private void Release()
        {
            db?.Release();
            db = null;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Release();
            base.OnFormClosed(e);
        }
    }
}
