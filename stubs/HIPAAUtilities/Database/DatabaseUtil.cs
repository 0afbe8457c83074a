// Stand-in for the maker's database library (HIPAAUtilities.Database.DatabaseUtil), which is not
// available.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using DynamicArrayNamespace;

namespace HIPAAUtilities.Database
{
    public class DatabaseUtil
    {
        public DbProviderFactory provider;

        protected DatabaseUtil(bool a, bool b, bool c)
        {
        }

        public static int RecordNo { get; set; }
        public static string RecordID { get; set; }

        public DbConnection CurrentConnection { get; set; }
        public bool IsOracle { get; set; }
        public string ServerType { get; set; }
        public Dictionary<string, string> DatabaseTypes { get; } = new Dictionary<string, string>();

        public virtual bool OpenDataConnection(bool closeConnection = false)
        {
            throw new NotImplementedException();
        }

        protected bool OpenDataConnectionWithOracle(LogUtil log, bool closeConnection)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fills the field to column map from the fields that the setup tree saved under the
        /// registry key (one field a position; the column has the field's name).
        /// </summary>
        public static void LoadDictionary(string registryKey, Dictionary<string, string> dictionary, bool flag)
        {
            RegistryUtil reg = RegistryUtil.GetRegistryWrapper();
            if (reg == null) return;
            DynamicArray fields = reg.GetFieldInArray(registryKey);
            for (int i = 1; i <= fields.Count(); i++)
            {
                string field = fields.Field(i).StringValue;
                if (field != "" && !dictionary.ContainsKey(field)) dictionary.Add(field, field);
            }
        }

        public int ExecuteCommand(string sql, bool flag = false)
        {
            throw new NotImplementedException();
        }

        public string GetLastID(bool tableHasPK, string tableName, string x = "")
        {
            throw new NotImplementedException();
        }

        protected void WriteInTableRow(DataTable table, DataRow row, Dictionary<string, string> fieldMap, string tableName, string methodName, string field, string value, LogUtil log, int line = 0)
        {
            throw new NotImplementedException();
        }

        protected string GetAllFields(Dictionary<string, string> fieldMap, string idField)
        {
            throw new NotImplementedException();
        }

        public void CloseConnection()
        {
            throw new NotImplementedException();
        }

        public void CloseSQLConnection()
        {
            throw new NotImplementedException();
        }

        public string DatePeriod(string column, DateTime from, DateTime to)
        {
            throw new NotImplementedException();
        }

        public string QuatName(string name)
        {
            throw new NotImplementedException();
        }

        public object[] GetDatabaseTypes()
        {
            throw new NotImplementedException();
        }
    }

    public class DbConnectionDisposeManager
    {
        private static readonly DbConnectionDisposeManager instance = new DbConnectionDisposeManager();

        public static DbConnectionDisposeManager GetInstance()
        {
            return instance;
        }

        public void CloseAndDisposeConnection()
        {
        }
    }
}
