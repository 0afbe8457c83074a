// Stand-ins for the maker's database setup controls (HIPAAUtilities.Database), which are not
// available.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HIPAAUtilities.Database
{
    public class ConnectionPanelWithOracle : UserControl
    {
        public void LoadSettingsFromReg(RegistryUtil reg) { throw new NotImplementedException(); }
        public void SaveSettingsToReg(RegistryUtil reg) { throw new NotImplementedException(); }
        public bool CheckSettingsOnErrors(string databaseType) { throw new NotImplementedException(); }
        public void ChangeControlForDBType(string databaseType) { throw new NotImplementedException(); }
    }

    public class OracleSetupHelper
    {
        public OracleSetupHelper(DatabaseUtil db, Action<Dictionary<string, string>> fillOracleNames)
        {
        }

        public bool IsOracle { get; set; }

        public void CheckIfWeNeedToRefreshTree(string databaseType, Action refreshTrees) { throw new NotImplementedException(); }
    }

    public class FrmSQLErrors : Form
    {
        public FrmSQLErrors(string helpPath, string helpTopic)
        {
        }

        public string TextError { get; set; }
        public bool UncheckFields { get; private set; }
    }
}
