// Stand-in for the maker's database settings (HIPAAUtilities.DatabaseSettings), which are not
// available: the connection settings kept in the registry and the connection string made from them.
using System.Data.Common;
using System.Data.Odbc;

namespace HIPAAUtilities
{
    public class DatabaseSettings
    {
        /// <summary>The database types as the setup shows them and the registry keeps them ("Type").</summary>
        public const string SqlServerType = "Microsoft SQL Server";
        public const string OdbcType = "ODBC (MySQL)";
        public const string OracleType = "Oracle";
        public const string Db2Type = "DB2";

        /// <summary>The ODBC driver used when neither a DSN nor a driver is set.</summary>
        public const string DefaultOdbcDriver = "MariaDB Unicode";

        public static bool Db2IsSupported { get; set; }
        public static bool OracleIsSupported { get; set; }

        public string Type { get; set; } = "";
        public string Server { get; set; } = "";
        public string Port { get; set; } = "";
        public string DSN { get; set; } = "";
        public string Driver { get; set; } = "";
        public string Database { get; set; } = "";
        public string Username { get; set; } = "";
        public string Password { get; set; } = "";

        public static DatabaseSettings GetCommonDatabaseSettings()
        {
            RegistryUtil reg = RegistryUtil.GetRegistryWrapper();
            var settings = new DatabaseSettings();
            if (reg == null) return settings;
            settings.Type = reg.RegistryValue("Type");
            settings.Server = reg.RegistryValue("Server");
            settings.Port = reg.RegistryValue("Port");
            settings.DSN = reg.RegistryValue("DSN");
            settings.Driver = reg.RegistryValue("Driver");
            settings.Database = reg.RegistryValue("Database");
            settings.Username = reg.RegistryValue("Username");
            settings.Password = reg.RegistryValue("Password");
            return settings;
        }

        /// <summary>
        /// The connection string for the type: ODBC through the DSN when one is set, otherwise
        /// DSN-less through the driver (MariaDB Unicode by default), the server and the port.
        /// </summary>
        public string ConnectionString()
        {
            if (Type == OdbcType)
            {
                var odbc = new OdbcConnectionStringBuilder();
                if (DSN != "")
                {
                    odbc.Dsn = DSN;
                }
                else
                {
                    odbc.Driver = Driver != "" ? Driver : DefaultOdbcDriver;
                    odbc["Server"] = Server != "" ? Server : "localhost";
                    if (Port != "") odbc["Port"] = Port;
                }
                if (Database != "") odbc["Database"] = Database;
                if (Username != "") odbc["Uid"] = Username;
                if (Password != "") odbc["Pwd"] = Password;
                return odbc.ConnectionString;
            }

            var builder = new DbConnectionStringBuilder();
            if (Type == SqlServerType)
            {
                builder["Data Source"] = Port != "" ? Server + "," + Port : Server;
                if (Database != "") builder["Initial Catalog"] = Database;
                if (Username == "")
                {
                    builder["Integrated Security"] = "SSPI";
                }
                else
                {
                    builder["User ID"] = Username;
                    builder["Password"] = Password;
                }
            }
            else if (Type == OracleType)
            {
                builder["Data Source"] = Server;
                builder["User Id"] = Username;
                builder["Password"] = Password;
            }
            else if (Type == Db2Type)
            {
                builder["Server"] = Port != "" ? Server + ":" + Port : Server;
                builder["Database"] = Database;
                builder["UID"] = Username;
                builder["PWD"] = Password;
            }
            return builder.ConnectionString;
        }
    }
}
