// Stand-in for the maker's database settings (HIPAAUtilities.DatabaseSettings), which are not
// available: the connection settings kept in the registry.
namespace HIPAAUtilities
{
    public class DatabaseSettings
    {
        public static bool Db2IsSupported { get; set; }
        public static bool OracleIsSupported { get; set; }

        public string Type { get; set; }
        public string Server { get; set; }
        public string DSN { get; set; }
        public string Database { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public static DatabaseSettings GetCommonDatabaseSettings()
        {
            RegistryUtil reg = RegistryUtil.GetRegistryWrapper();
            var settings = new DatabaseSettings();
            if (reg == null) return settings;
            settings.Type = reg.RegistryValue("Type");
            settings.Server = reg.RegistryValue("Server");
            settings.DSN = reg.RegistryValue("DSN");
            settings.Database = reg.RegistryValue("Database");
            settings.Username = reg.RegistryValue("Username");
            settings.Password = reg.RegistryValue("Password");
            return settings;
        }
    }
}
