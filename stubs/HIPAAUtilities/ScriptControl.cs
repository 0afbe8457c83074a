// Stand-in for the maker's table script control (HIPAAUtilities.ScriptControl), which is not
// available.
using System;
using System.Windows.Forms;

namespace HIPAAUtilities
{
    public class ScriptControl : UserControl
    {
        public ScriptControl(string tableName, string tabCaption, string scriptName, Func<bool> sqlServerChecked, Func<bool> odbcChecked, Func<bool> oracleChecked, Func<bool> db2Checked, string fieldsRegistryKey, RegistryUtil reg)
        {
            TableName = tableName;
        }

        public ScriptControl(string tableName, string tabCaption, Func<bool> sqlServerChecked, Func<bool> odbcChecked, Func<bool> oracleChecked, Func<bool> db2Checked, string fieldsRegistryKey, RegistryUtil reg)
            : this(tableName, tabCaption, tableName, sqlServerChecked, odbcChecked, oracleChecked, db2Checked, fieldsRegistryKey, reg)
        {
        }

        public string TableName { get; private set; }
        public string SQLServerSuffix { get; set; }

        public void LoadScript(bool flag, string text)
        {
            throw new NotImplementedException();
        }
    }
}
