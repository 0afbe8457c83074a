// Stand-in for the maker's database library (HIPAAUtilities.Database.DatabaseUtil), which is not
// available. It connects with the settings kept in the registry: SQL Server through
// System.Data.SqlClient, ODBC (MySQL/MariaDB) through System.Data.Odbc, Oracle and DB2 through the
// provider registered under their invariant names, when one is installed.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using DynamicArrayNamespace;

namespace HIPAAUtilities.Database
{
    public class DatabaseUtil
    {
        /// <summary>The invariant names tried, in this order, for the types without a built-in provider.</summary>
        private static readonly Dictionary<string, string[]> ProviderNames = new Dictionary<string, string[]>
        {
            { DatabaseSettings.OracleType, new[] { "Oracle.ManagedDataAccess.Client", "Oracle.DataAccess.Client", "System.Data.OracleClient" } },
            { DatabaseSettings.Db2Type, new[] { "IBM.Data.DB2", "IBM.Data.Db2" } }
        };

        public DbProviderFactory provider;

        /// <summary>The flags are the maker's; this stand-in does not need them.</summary>
        protected DatabaseUtil(bool a, bool b, bool c)
        {
        }

        public static int RecordNo { get; set; }
        public static string RecordID { get; set; }

        public DbConnection CurrentConnection { get; set; }
        public bool IsOracle { get; set; }
        /// <summary>The database type of the open connection, as the registry keeps it.</summary>
        public string ServerType { get; set; } = "";

        /// <summary>The database types by short key (SQLServer, ODBC, Oracle, DB2).</summary>
        public Dictionary<string, string> DatabaseTypes { get; } = new Dictionary<string, string>
        {
            { "SQLServer", DatabaseSettings.SqlServerType },
            { "ODBC", DatabaseSettings.OdbcType },
            { "Oracle", DatabaseSettings.OracleType },
            { "DB2", DatabaseSettings.Db2Type }
        };

        /// <summary>The types the setup offers; Oracle and DB2 only where the program supports them.</summary>
        public object[] GetDatabaseTypes()
        {
            var types = new List<object> { DatabaseSettings.SqlServerType, DatabaseSettings.OdbcType };
            if (DatabaseSettings.OracleIsSupported) types.Add(DatabaseSettings.OracleType);
            if (DatabaseSettings.Db2IsSupported) types.Add(DatabaseSettings.Db2Type);
            return types.ToArray();
        }

        public virtual bool OpenDataConnection(bool closeConnection = false)
        {
            return OpenDataConnectionWithOracle(LogUtil.Current, closeConnection);
        }

        /// <summary>
        /// Opens a connection with the registry's settings, or keeps the open one unless
        /// closeConnection asks for a new one. Failures are logged and give false.
        /// </summary>
        protected bool OpenDataConnectionWithOracle(LogUtil log, bool closeConnection)
        {
            if (closeConnection)
            {
                CloseSQLConnection();
            }
            else if (CurrentConnection != null && CurrentConnection.State == ConnectionState.Open)
            {
                return true;
            }

            DatabaseSettings settings = DatabaseSettings.GetCommonDatabaseSettings();
            ServerType = settings.Type;
            IsOracle = settings.Type == DatabaseSettings.OracleType;
            try
            {
                provider = GetFactory(settings.Type, log);
                if (provider == null)
                {
                    return false;
                }
                DbConnection connection = provider.CreateConnection();
                connection.ConnectionString = settings.ConnectionString();
                connection.Open();
                CurrentConnection = connection;
                DbConnectionDisposeManager.GetInstance().Add(connection);
                return true;
            }
            catch (Exception ex)
            {
                if (ex is DllNotFoundException || ex.InnerException is DllNotFoundException)
                {
                    // a provider is registered, but the database's own client library is not installed
                    log?.ErrorMessage("No data provider for " + settings.Type + " is installed: the client library of "
                        + provider.GetType().Namespace + " is missing (" + (ex.InnerException ?? ex).Message + ").");
                }
                else
                {
                    log?.ErrorMessage("Can't connect to the database (" + settings.Type + "): " + LogUtil.MessageFromException(ex));
                }
                return false;
            }
        }

        private static DbProviderFactory GetFactory(string type, LogUtil log)
        {
            if (type == DatabaseSettings.SqlServerType) return SqlClientFactory.Instance;
            if (type == DatabaseSettings.OdbcType) return OdbcFactory.Instance;

            string[] names;
            if (!ProviderNames.TryGetValue(type, out names))
            {
                log?.ErrorMessage(type == "" ? "The database connection is not set up." : "Unknown database type '" + type + "'.");
                return null;
            }
            foreach (string name in names)
            {
                try
                {
                    return DbProviderFactories.GetFactory(name);
                }
                catch (Exception)
                {
                    // not registered under this name; try the next one
                }
            }
            log?.ErrorMessage("No data provider for " + type + " is installed (looked for " + string.Join(", ", names) + ").");
            return null;
        }

        /// <summary>
        /// Fills the field to column map from the fields a setup tree saved under the registry key
        /// (see SQLSetupUtil.CheckedNodesInArrays): the field is the last part of value 1, the
        /// column is value 2 or, when that is empty, the field itself.
        /// </summary>
        public static void LoadDictionary(string registryKey, Dictionary<string, string> dictionary, bool flag)
        {
            RegistryUtil reg = RegistryUtil.GetRegistryWrapper();
            if (reg == null) return;
            DynamicArray fields = reg.GetFieldInArray(registryKey);
            for (int i = 1; i <= fields.Count(); i++)
            {
                string field = SQLSetupUtil.FieldOfPath(fields.Value(i, 1).StringValue);
                string column = fields.Value(i, 2).StringValue;
                if (field != "" && !dictionary.ContainsKey(field)) dictionary.Add(field, column != "" ? column : field);
            }
        }

        /// <summary>
        /// Runs a statement on the connection (opened when needed) and gives the rows affected.
        /// With handleErrors an error is logged and -1 returned; otherwise it is thrown.
        /// </summary>
        public int ExecuteCommand(string sql, bool handleErrors = false)
        {
            try
            {
                if ((CurrentConnection == null || CurrentConnection.State != ConnectionState.Open) && !OpenDataConnection())
                {
                    throw new InvalidOperationException("No connection with the database.");
                }
                using (DbCommand command = CurrentConnection.CreateCommand())
                {
                    command.CommandText = sql;
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                if (!handleErrors) throw;
                LogUtil.Current?.ErrorMessage(LogUtil.MessageFromException(ex) + Environment.NewLine + sql);
                return -1;
            }
        }

        /// <summary>
        /// The id of the row just inserted on this connection: the server's last identity when
        /// the table has a key, otherwise (or when that gives nothing) the highest id.
        /// </summary>
        public string GetLastID(bool tableHasPK, string tableName, string idField = "")
        {
            if (idField == "") idField = "ID";
            string maxSql = "SELECT MAX(" + QuatName(idField) + ") FROM " + tableName;
            string identitySql = null;
            if (tableHasPK)
            {
                if (ServerType == DatabaseSettings.OdbcType) identitySql = "SELECT LAST_INSERT_ID()";
                else if (ServerType == DatabaseSettings.SqlServerType) identitySql = "SELECT @@IDENTITY";
                else if (ServerType == DatabaseSettings.Db2Type) identitySql = "SELECT IDENTITY_VAL_LOCAL() FROM SYSIBM.SYSDUMMY1";
            }
            try
            {
                string id = identitySql != null ? Scalar(identitySql) : "";
                if (id == "" || id == "0") id = Scalar(maxSql);
                return id;
            }
            catch (Exception ex)
            {
                LogUtil.Current?.ErrorMessage("Can't read the id of the new row of table " + tableName + ": " + LogUtil.MessageFromException(ex));
                return "";
            }
        }

        /// <summary>
        /// A command on the open connection whose values go as parameters: {0}, {1}... in the SQL
        /// stand for the values, written with the connected type's parameter marker.
        /// </summary>
        internal DbCommand ParameterCommand(string sql, params object[] values)
        {
            DbCommand command = CurrentConnection.CreateCommand();
            var markers = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = (IsOracle ? ":p" : "@p") + i;
                parameter.Value = values[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
                markers[i] = ServerType == DatabaseSettings.SqlServerType || IsOracle ? parameter.ParameterName : "?";
            }
            command.CommandText = string.Format(CultureInfo.InvariantCulture, sql, markers);
            return command;
        }

        private string Scalar(string sql)
        {
            using (DbCommand command = CurrentConnection.CreateCommand())
            {
                command.CommandText = sql;
                return Convert.ToString(command.ExecuteScalar(), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Writes the value of a field into its mapped column of the row, converted to the column's
        /// type; "" is stored as NULL. Unmapped fields are skipped; a value the column does not take
        /// is logged with the table, method, field and line.
        /// </summary>
        protected void WriteInTableRow(DataTable table, DataRow row, Dictionary<string, string> fieldMap, string tableName, string methodName, string field, string value, LogUtil log, int line = 0)
        {
            string column;
            if (fieldMap == null || !fieldMap.TryGetValue(field, out column) || !table.Columns.Contains(column))
            {
                return;
            }
            try
            {
                row[column] = ColumnValue(table.Columns[column].DataType, value);
            }
            catch (Exception ex)
            {
                log?.ErrorMessage("Value '" + value + "' of field " + field + " can't be written to column " + column + " of table " + tableName
                    + " (" + methodName + (line > 0 ? ", line " + line : "") + "): " + ex.Message);
            }
        }

        private static object ColumnValue(Type type, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return DBNull.Value;
            }
            if (type == typeof(string))
            {
                return value;
            }
            if (type == typeof(DateTime))
            {
                DateTime date;
                if (!Conversions.TryParseDate(value, out date)) throw new FormatException("not a date");
                return date;
            }
            if (type == typeof(TimeSpan))
            {
                TimeSpan time;
                if (!Conversions.TryParseTime(value, out time)) throw new FormatException("not a time");
                return time;
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>The id field and the mapped columns, for a SELECT list: "ID, col1, col2".</summary>
        protected string GetAllFields(Dictionary<string, string> fieldMap, string idField)
        {
            var columns = new List<string> { idField };
            columns.AddRange(fieldMap.Values.Where(c => !columns.Contains(c, StringComparer.OrdinalIgnoreCase)).Distinct(StringComparer.OrdinalIgnoreCase));
            return string.Join(", ", columns);
        }

        public void CloseConnection()
        {
            CloseSQLConnection();
        }

        public void CloseSQLConnection()
        {
            if (CurrentConnection == null) return;
            DbConnectionDisposeManager.GetInstance().Remove(CurrentConnection);
            CurrentConnection.Dispose();
            CurrentConnection = null;
        }

        /// <summary>
        /// A filter on a date column for the days from..to (both whole days), with the dates
        /// written the way the connected type reads them.
        /// </summary>
        public string DatePeriod(string column, DateTime from, DateTime to)
        {
            string start = from.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            string end = to.Date.AddDays(1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (IsOracle)
            {
                start = "DATE '" + start + "'";
                end = "DATE '" + end + "'";
            }
            else if (ServerType == DatabaseSettings.SqlServerType)
            {
                start = "'" + start.Replace("-", "") + "'";
                end = "'" + end.Replace("-", "") + "'";
            }
            else
            {
                start = "'" + start + "'";
                end = "'" + end + "'";
            }
            string name = QuatName(column);
            return name + " >= " + start + " AND " + name + " < " + end;
        }

        /// <summary>Quotes a table or column name for the connected type.</summary>
        public string QuatName(string name)
        {
            if (string.IsNullOrEmpty(name) || "`[\"".IndexOf(name[0]) >= 0) return name;
            if (ServerType == DatabaseSettings.SqlServerType) return "[" + name + "]";
            if (ServerType == DatabaseSettings.OdbcType) return "`" + name + "`";
            return "\"" + name.ToUpperInvariant() + "\"";
        }
    }

    /// <summary>The database of the registry's settings, for the stand-ins that work on it themselves.</summary>
    internal sealed class SettingsDatabase : DatabaseUtil
    {
        private bool borrowed;

        public SettingsDatabase()
            : base(true, false, false)
        {
        }

        /// <summary>Works on a connection someone else opened (and will close).</summary>
        public void UseConnection(DbConnection connection)
        {
            CurrentConnection = connection;
            ServerType = DatabaseSettings.GetCommonDatabaseSettings().Type;
            IsOracle = ServerType == DatabaseSettings.OracleType;
            borrowed = true;
        }

        /// <summary>Closes the connection, unless it was borrowed.</summary>
        public void Release()
        {
            if (borrowed) CurrentConnection = null;
            else CloseSQLConnection();
        }
    }

    /// <summary>Keeps the connections that are open, so the program can close them all when it ends.</summary>
    public class DbConnectionDisposeManager
    {
        private static readonly DbConnectionDisposeManager instance = new DbConnectionDisposeManager();
        private readonly List<DbConnection> connections = new List<DbConnection>();

        public static DbConnectionDisposeManager GetInstance()
        {
            return instance;
        }

        internal void Add(DbConnection connection)
        {
            lock (connections)
            {
                connections.RemoveAll(c => c.State == ConnectionState.Closed);
                connections.Add(connection);
            }
        }

        internal void Remove(DbConnection connection)
        {
            lock (connections) connections.Remove(connection);
        }

        public void CloseAndDisposeConnection()
        {
            DbConnection[] open;
            lock (connections)
            {
                open = connections.ToArray();
                connections.Clear();
            }
            foreach (DbConnection connection in open)
            {
                try
                {
                    connection.Dispose();
                }
                catch (Exception)
                {
                    // the program is ending; a connection that fails to close is left to the server
                }
            }
        }
    }
}
