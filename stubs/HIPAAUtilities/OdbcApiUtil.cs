// Stand-in for the maker's ODBC helper (HIPAAUtilities.OdbcApiUtil), which is not available.
using System;
using System.Data.Odbc;
using HIPAABase.Messages;

namespace HIPAAUtilities
{
    public static class OdbcApiUtil
    {
        /// <summary>
        /// Connects through the DSN (or, with none, through the driver and server of the connection
        /// settings) and checks that the driver is a MySQL or MariaDB one. Tells the user when not.
        /// </summary>
        public static bool CheckMySqlDriver(string dsn, string database, string user, string password)
        {
            DatabaseSettings settings = DatabaseSettings.GetCommonDatabaseSettings();
            settings.Type = DatabaseSettings.OdbcType;
            settings.DSN = dsn ?? "";
            settings.Database = database ?? "";
            settings.Username = user ?? "";
            settings.Password = password ?? "";
            try
            {
                using (var connection = new OdbcConnection(settings.ConnectionString()))
                {
                    connection.Open();
                    string driver = connection.Driver.ToLowerInvariant();
                    if (driver.Contains("myodbc") || driver.Contains("maodbc") || driver.Contains("mysql") || driver.Contains("mariadb"))
                    {
                        return true;
                    }
                    HIPAAMessageBox.ShowError("The ODBC driver " + connection.Driver + " is not a MySQL or MariaDB driver.", "ODBC Driver");
                    return false;
                }
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError("Can't connect through ODBC: " + LogUtil.MessageFromException(ex), "ODBC Driver");
                return false;
            }
        }
    }
}
