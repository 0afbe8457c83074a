/*
 * Database helper for claim status export that opens its connection through the base class's
 * Oracle-aware path. It holds two static maps, loaded from the "ClaimFields" and
 * "ClaimDetailFields" definitions, that translate field keys into column names. The maps are
 * shared by every instance: LoadCollections fills them, and IfKeyInDict calls it lazily.
 * CheckSettings and GetValue expect the maps to be loaded already. If they are not, GetValue
 * throws on the null claim map, and CheckSettings catches the same error, logs it and returns
 * false.
 */
using System.Collections.Generic;
using System.Data;
using System;
using DynamicArrayNamespace;
using HIPAABase;
using HIPAAUtilities;
using HIPAAUtilities.Database;

namespace HIPAAClaimStatus.Classes
{
    public class DatabaseCS : DatabaseUtil
    {
        #region Fields

        protected internal string ClaimStatusTableName;
        protected internal string StatusDetailsTableName;
        /// <summary>
        /// Static and shared across instances; each call to LoadCollections replaces both maps
        /// rather than merging into them.
        /// </summary>
        public static Dictionary<string, string> mDictClaimTable;
        public static Dictionary<string, string> mDictDetailTable;
        #endregion

        #region Constructor

        public DatabaseCS()
            : base(true, false, false)
        {

        }

        #endregion

        #region Public methods

        public override bool OpenDataConnection(bool closeConnection = false)
        {
            return base.OpenDataConnectionWithOracle(LogCS.Instance, closeConnection);
        }

        #endregion

        #region Public static methods

        private static void LoadDictionary(string nameOfTable, Dictionary<string, string> dictionary)
        {
            DatabaseUtil.LoadDictionary(nameOfTable, dictionary, false);
        }

        public static void LoadCollections()
        {
            // New dictionaries are created on every call, so reloading discards any earlier
            // entries.
            mDictClaimTable = new Dictionary<string, string>();
            LoadDictionary("ClaimFields", mDictClaimTable);

            mDictDetailTable = new Dictionary<string, string>();
            LoadDictionary("ClaimDetailFields", mDictDetailTable);
            // The ClaimID identity entry is added after loading; if the loaded detail fields
            // already contain a "ClaimID" key, Add throws.
            mDictDetailTable.Add("ClaimID", "ClaimID");
        }

        /// <summary>
        /// Loads the maps on first use. For example, a key mapped to column "CLM_ID" with suffix ","
        /// returns "CLM_ID,". An unmapped key returns "".
        /// </summary>
        public static string IfKeyInDict(string key, string suffix)
        {
            // Only the claim map is tested, but loading also fills the detail map as a side
            // effect.
            if (mDictClaimTable == null)
            {
                LoadCollections();
            }

            if (mDictClaimTable != null && mDictClaimTable.ContainsKey(key))
                return mDictClaimTable[key] + suffix;

            return "";
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Returns true only when both table names are non-empty and the claim map has at least two
        /// entries. Every failure is logged before returning false, including any exception thrown
        /// while reading the registry.
        /// </summary>
        protected bool CheckSettings()
        {
            try
            {
                RegistryCS reg = RegistryCS.GetRegistryWrapper();
                ClaimStatusTableName = reg.RegistryValue("ClaimHeader");
                if (ClaimStatusTableName == string.Empty)
                {
                    LogCS.Instance.ErrorMessage("Work with database: Name of Claim Status Header table is not set!");
                    return false;
                }

                StatusDetailsTableName = reg["ClaimDetail"].ToString();
                if (StatusDetailsTableName == string.Empty)
                {
                    LogCS.Instance.ErrorMessage("Work with database: Name of Claim Status Detail table is not set!");
                    return false;
                }

                // A claim map with zero or one mapped field fails; for example, a single "ClaimID"
                // mapping is not enough to export.
                if (mDictClaimTable.Count < 2)
                {
                    LogCS.Instance.ErrorMessage("No fields have been selected for export to database!");
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Makes two lookups, key to column name and then column in the row's table, and returns ""
        /// when either is missing. For example, a key mapped to "CLM_ID" against a row whose table
        /// lacks CLM_ID yields "". A DBNull cell also converts to "".
        /// </summary>
        public string GetValue(DataRow row, string field)
        {
            if (!mDictClaimTable.ContainsKey(field))
            {
                return "";
            }

            string columnName = mDictClaimTable[field];

            if (!row.Table.Columns.Contains(columnName))
            {
                return "";
            }

            return row[columnName].ToString();
        }

        #endregion
    }
}
