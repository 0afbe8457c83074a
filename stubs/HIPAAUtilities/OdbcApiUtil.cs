// Stand-in for the maker's ODBC helper (HIPAAUtilities.OdbcApiUtil), which is not available.
using System;

namespace HIPAAUtilities
{
    public static class OdbcApiUtil
    {
        public static bool CheckMySqlDriver(string dsn, string database, string user, string password)
        {
            throw new NotImplementedException();
        }
    }
}
