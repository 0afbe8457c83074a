// Stand-ins for the maker's database setup controls (HIPAAUtilities.Database), which are not
// available: the connection fields of each database type, the switch to Oracle's column names and
// the window that lists the fields a table lacks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HIPAABase;
using HIPAABase.Messages;

namespace HIPAAUtilities.Database
{
    /// <summary>
    /// The connection fields, kept in the registry keys of the same names. Only the fields the
    /// chosen type uses are shown; TextChanged is raised on every edit.
    /// </summary>
    public class ConnectionPanelWithOracle : UserControl
    {
        private static readonly string[] Keys = { "DSN", "Driver", "Server", "Port", "Database", "Username", "Password" };
        private static readonly string[] Captions = { "DSN:", "ODBC driver:", "Server:", "Port:", "Database:", "User name:", "Password:" };

        /// <summary>The fields each type uses.</summary>
        private static readonly Dictionary<string, string[]> FieldsOfType = new Dictionary<string, string[]>
        {
            { DatabaseSettings.SqlServerType, new[] { "Server", "Port", "Database", "Username", "Password" } },
            { DatabaseSettings.OdbcType, Keys },
            { DatabaseSettings.OracleType, new[] { "Server", "Username", "Password" } },
            { DatabaseSettings.Db2Type, new[] { "Server", "Port", "Database", "Username", "Password" } }
        };

        private readonly Dictionary<string, Label> labels = new Dictionary<string, Label>();
        private readonly Dictionary<string, TextBox> boxes = new Dictionary<string, TextBox>();

        public ConnectionPanelWithOracle()
        {
            for (int i = 0; i < Keys.Length; i++)
            {
                var label = new Label { Text = Captions[i], AutoSize = false, Size = new Size(90, 20), TextAlign = ContentAlignment.MiddleLeft };
                var box = new TextBox { Name = "txt" + Keys[i], Size = new Size(190, 20), UseSystemPasswordChar = Keys[i] == "Password" };
                box.TextChanged += (s, e) => OnTextChanged(EventArgs.Empty);
                labels[Keys[i]] = label;
                boxes[Keys[i]] = box;
                Controls.Add(label);
                Controls.Add(box);
            }
            ChangeControlForDBType(DatabaseSettings.OdbcType);
        }

        public void LoadSettingsFromReg(RegistryUtil reg)
        {
            foreach (string key in Keys) boxes[key].Text = reg.RegistryValue(key);
        }

        public void SaveSettingsToReg(RegistryUtil reg)
        {
            foreach (string key in Keys) reg[key] = boxes[key].Text.Trim();
        }

        /// <summary>True (and the user told which) when a field the type needs is empty.</summary>
        public bool CheckSettingsOnErrors(string databaseType)
        {
            var missing = new List<string>();
            if (!FieldsOfType.ContainsKey(databaseType ?? ""))
            {
                missing.Add("database type");
            }
            else if (databaseType == DatabaseSettings.OdbcType)
            {
                if (Value("DSN") == "" && Value("Server") == "") missing.Add("DSN or server");
            }
            else
            {
                if (Value("Server") == "") missing.Add("server");
                if (databaseType != DatabaseSettings.OracleType && Value("Database") == "") missing.Add("database");
                if (databaseType == DatabaseSettings.OracleType && Value("Username") == "") missing.Add("user name");
            }
            if (missing.Count == 0) return false;
            HIPAAMessageBox.ShowWarning("Please fill in the " + string.Join(", ", missing) + ".", "Database Connection");
            return true;
        }

        /// <summary>Shows the fields the type uses, one under the other.</summary>
        public void ChangeControlForDBType(string databaseType)
        {
            string[] used;
            if (!FieldsOfType.TryGetValue(databaseType ?? "", out used)) used = Keys;
            int y = 0;
            foreach (string key in Keys)
            {
                bool visible = used.Contains(key);
                labels[key].Visible = boxes[key].Visible = visible;
                if (!visible) continue;
                labels[key].Location = new Point(0, y);
                boxes[key].Location = new Point(95, y);
                y += 26;
            }
        }

        private string Value(string key)
        {
            return boxes[key].Text.Trim();
        }
    }

    /// <summary>
    /// Oracle keeps names to 30 characters, so some columns have other names there: while the
    /// Oracle type is chosen, the setup trees map those fields to the Oracle names.
    /// </summary>
    public class OracleSetupHelper
    {
        private readonly DatabaseUtil db;
        private readonly Dictionary<string, string> oracleNames = new Dictionary<string, string>();
        private bool isOracle;

        public OracleSetupHelper(DatabaseUtil db, Action<Dictionary<string, string>> fillOracleNames)
        {
            this.db = db;
            fillOracleNames?.Invoke(oracleNames);
            IsOracle = false;
        }

        public bool IsOracle
        {
            get
            {
                return isOracle;
            }
            set
            {
                isOracle = value;
                if (db != null) db.IsOracle = value;
                SQLSetupUtil.ColumnNames = value ? oracleNames : null;
            }
        }

        /// <summary>Refreshes the trees when the chosen type turns Oracle on or off.</summary>
        public void CheckIfWeNeedToRefreshTree(string databaseType, Action refreshTrees)
        {
            bool oracle = (databaseType ?? "").Contains(DatabaseSettings.OracleType);
            if (oracle == IsOracle) return;
            IsOracle = oracle;
            refreshTrees?.Invoke();
        }
    }

    /// <summary>Lists the fields the tables lack; the user may have them unchecked.</summary>
    public class FrmSQLErrors : Form
    {
        private readonly TextBox txtErrors;

        public FrmSQLErrors(string helpPath, string helpTopic)
        {
            Text = "Field Errors";
            Size = new Size(560, 360);
            StartPosition = FormStartPosition.CenterParent;
            txtErrors = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var btnClose = new Button { Text = "Close", Width = 110, DialogResult = DialogResult.Cancel };
            var btnUncheck = new Button { Text = "Uncheck Fields", Width = 110, DialogResult = DialogResult.OK };
            var btnHelp = new Button { Text = "Help", Width = 110 };
            btnUncheck.Click += (s, e) => UncheckFields = true;
            btnHelp.Click += (s, e) => HelpBase.ShowHelp(this, helpTopic);
            buttons.Controls.AddRange(new Control[] { btnClose, btnUncheck, btnHelp });
            var hint = new Label { Dock = DockStyle.Top, Height = 36, Text = "The tables lack the columns of these fields. Uncheck Fields leaves them out of the field selection." };
            Controls.Add(txtErrors);
            Controls.Add(hint);
            Controls.Add(buttons);
            AcceptButton = btnUncheck;
            CancelButton = btnClose;
        }

        public string TextError
        {
            get { return txtErrors.Text; }
            set { txtErrors.Text = (value ?? "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine); }
        }

        /// <summary>True when the user chose to uncheck the fields.</summary>
        public bool UncheckFields { get; private set; }
    }
}
