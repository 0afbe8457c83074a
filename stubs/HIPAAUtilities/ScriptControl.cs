// Stand-in for the maker's table script control (HIPAAUtilities.ScriptControl), which is not
// available. It shows the script of one table, read from Data/Scripts/<script>.sql beside the
// program (written for MySQL) and adapted to the checked database type, and runs it on the
// database of the connection settings.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HIPAABase.Messages;
using HIPAAUtilities.Database;

namespace HIPAAUtilities
{
    public class ScriptControl : UserControl
    {
        private readonly string scriptName;
        private readonly Func<bool> sqlServerChecked;
        private readonly Func<bool> odbcChecked;
        private readonly Func<bool> oracleChecked;
        private readonly Func<bool> db2Checked;
        private readonly TextBox txtScript;
        private readonly Button btnRun;

        /// <param name="fieldsRegistryKey">The registry key of the table's fields; the fields are chosen in Database setup, so it is only kept.</param>
        public ScriptControl(string tableName, string tabCaption, string scriptName, Func<bool> sqlServerChecked, Func<bool> odbcChecked, Func<bool> oracleChecked, Func<bool> db2Checked, string fieldsRegistryKey, RegistryUtil reg)
        {
            TableName = tableName;
            Text = tabCaption;
            this.scriptName = scriptName;
            this.sqlServerChecked = sqlServerChecked;
            this.odbcChecked = odbcChecked;
            this.oracleChecked = oracleChecked;
            this.db2Checked = db2Checked;

            txtScript = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9F) };
            btnRun = new Button { Text = "Create in the database", Dock = DockStyle.Bottom, Height = 30 };
            btnRun.Click += (s, e) => RunScript();
            Controls.Add(txtScript);
            Controls.Add(btnRun);
        }

        public ScriptControl(string tableName, string tabCaption, Func<bool> sqlServerChecked, Func<bool> odbcChecked, Func<bool> oracleChecked, Func<bool> db2Checked, string fieldsRegistryKey, RegistryUtil reg)
            : this(tableName, tabCaption, tableName, sqlServerChecked, odbcChecked, oracleChecked, db2Checked, fieldsRegistryKey, reg)
        {
        }

        public string TableName { get; private set; }

        /// <summary>Kept for the caller; this stand-in adapts its one script to every type.</summary>
        public string SQLServerSuffix { get; set; }

        /// <summary>The script shown, which is the one run.</summary>
        public string Script
        {
            get { return txtScript.Text; }
        }

        /// <summary>The database type of the checked option.</summary>
        private string CheckedType
        {
            get
            {
                if (sqlServerChecked()) return DatabaseSettings.SqlServerType;
                if (oracleChecked()) return DatabaseSettings.OracleType;
                if (db2Checked()) return DatabaseSettings.Db2Type;
                return DatabaseSettings.OdbcType;
            }
        }

        /// <summary>Shows the given text, or (useText false) the table's script for the checked type.</summary>
        public void LoadScript(bool useText, string text)
        {
            if (useText)
            {
                txtScript.Text = text;
                return;
            }
            string script = ReadScript(scriptName, CheckedType);
            btnRun.Enabled = script != null;
            txtScript.Text = script ?? "-- There is no script " + scriptName + ".sql in " + ScriptFolder;
        }

        private static string ScriptFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Scripts"); }
        }

        /// <summary>The script of that name (in any case) for the type, or null when there is none.</summary>
        internal static string ReadScript(string scriptName, string type)
        {
            string file = Directory.Exists(ScriptFolder)
                ? Directory.GetFiles(ScriptFolder, "*.sql").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), scriptName, StringComparison.OrdinalIgnoreCase))
                : null;
            return file == null ? null : Adapt(File.ReadAllText(file), type);
        }

        /// <summary>
        /// The MySQL script written for another type: its identity column, text and time types
        /// and, for Oracle, its string type; the MySQL table options are dropped.
        /// </summary>
        internal static string Adapt(string script, string type)
        {
            if (type == DatabaseSettings.OdbcType) return script;
            script = script.Replace(") DEFAULT CHARSET=latin1;", ");");
            if (type == DatabaseSettings.SqlServerType)
            {
                script = script.Replace("INT NOT NULL AUTO_INCREMENT", "INT IDENTITY(1,1) NOT NULL");
                return Regex.Replace(script, @"\bTEXT\b", "VARCHAR(MAX)");
            }
            script = script.Replace("INT NOT NULL AUTO_INCREMENT", "INT GENERATED BY DEFAULT AS IDENTITY NOT NULL");
            script = Regex.Replace(script, @"\bTEXT\b", "CLOB");
            if (type == DatabaseSettings.OracleType)
            {
                script = Regex.Replace(script, @"\bVARCHAR\(", "VARCHAR2(");
                script = Regex.Replace(script, @"\bTIME\b", "VARCHAR2(8)");
            }
            return script;
        }

        /// <summary>
        /// Runs the script shown, statement by statement, on the database of the connection
        /// settings; the result is shown to the user. Only a script for the type of those settings
        /// is run.
        /// </summary>
        public bool RunScript()
        {
            DatabaseSettings settings = DatabaseSettings.GetCommonDatabaseSettings();
            if (settings.Type != CheckedType)
            {
                HIPAAMessageBox.ShowWarning("The script is for " + CheckedType + ", but the database connection is " + (settings.Type == "" ? "not set up" : settings.Type) + ".", TableName);
                return false;
            }
            var db = new SettingsDatabase();
            try
            {
                if (!db.OpenDataConnection())
                {
                    HIPAAMessageBox.ShowError("Can't connect to the database.", TableName);
                    return false;
                }
                Run(db, Script);
                HIPAAMessageBox.ShowSuccess("The script of " + TableName + " has run.", TableName);
                return true;
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(LogUtil.MessageFromException(ex), TableName);
                return false;
            }
            finally
            {
                db.Release();
            }
        }

        /// <summary>Runs a script statement by statement; an error is thrown.</summary>
        internal static void Run(DatabaseUtil db, string script)
        {
            foreach (string statement in Statements(script))
            {
                db.ExecuteCommand(statement);
            }
        }

        /// <summary>The statements of a script: split after each ';' that ends a line, comment lines left out.</summary>
        private static IEnumerable<string> Statements(string script)
        {
            var lines = script.Replace("\r", "").Split('\n').Where(l => !l.TrimStart().StartsWith("--"));
            return Regex.Split(string.Join("\n", lines), @";[ \t]*(?:\n|$)")
                .Select(s => s.Trim()).Where(s => s.Length > 0);
        }
    }
}
