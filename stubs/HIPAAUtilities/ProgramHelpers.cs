// Stand-ins for the maker's start-up helpers (HIPAAUtilities), which are not available. This
// program keeps its settings under one key from the start, stores no hashed passwords and has no
// DPI settings to apply, so there is nothing for them to migrate or change here.
using System.Windows.Forms;

namespace HIPAAUtilities
{
    public static class RegistryMigrationWrapper
    {
        public static void CheckIfRegistryUsingTopLevel()
        {
        }
    }

    public static class HandlingPBKDF2
    {
        public static void MigrateIfNecessary()
        {
        }
    }

    public static class ProgramUtil
    {
        public static void SetDefaultAppSettings(LogUtil log)
        {
            if (LogUtil.FormIsVisible)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
            }
        }
    }

    public static class HDPIWrapper
    {
        public static void SetHDPI()
        {
        }
    }
}
