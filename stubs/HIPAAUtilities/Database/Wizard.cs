// Stand-ins for the maker's database wizard (HIPAAUtilities.Database.Wizard), which is not
// available.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HIPAAUtilities.Database.Wizard
{
    public class DbTable
    {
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

    public class DbOption
    {
        public enum AskAfterTab
        {
            Options
        }

        public DbOption(string programName, AskAfterTab askAfter, Action<bool, bool, bool> afterCheckOptions)
        {
        }
    }

    public class FrmSQLWizard : Form
    {
        public FrmSQLWizard(List<DbTable> tables, Func<bool, DatabaseUtil, bool> checkFields, object x, bool a, bool b)
        {
            Tables = tables;
        }

        public List<DbTable> Tables { get; private set; }

        public void SetCompanySetupConfigs(RegistryUtil reg, LogUtil log, string helpTopic, Dictionary<string, string> entityCodes, bool a, bool b, bool c) { throw new NotImplementedException(); }
        public void SetOptions(DbOption option) { throw new NotImplementedException(); }
    }
}
