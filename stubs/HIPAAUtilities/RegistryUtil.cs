// Stand-in for the maker's settings library (HIPAAUtilities.RegistryUtil), which is not available.
// Settings are kept with Microsoft.Win32.Registry (Mono keeps it on disk) under
// HKEY_CURRENT_USER\Software\HIPAAClaimStatusResponder, one sub-key per section that AddItem names.
using System;
using System.Collections.Generic;
using DynamicArrayNamespace;
using HIPAABase;
using Microsoft.Win32;

namespace HIPAAUtilities
{
    public class RegistryUtil : RegistryBase, IRegistryCollection
    {
        public const string RootKey = @"Software\HIPAAClaimStatusResponder";
        private const string GeneralSection = "General";

        public static RegistryUtil _childInstance;

        private readonly Dictionary<string, string> sections = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static RegistryUtil GetRegistryWrapper()
        {
            return _childInstance;
        }

        /// <summary>The connection and general keys shared by the maker's programs.</summary>
        protected void CommonDatabaseKeys()
        {
            AddItem("Type", "Database Server", null);
            AddItem("Server", "Database Server", null);
            AddItem("DSN", "Database Server", null);
            AddItem("Driver", "Database Server", null);
            AddItem("Database", "Database Server", null);
            AddItem("Username", "Database Server", null);
            AddItem("Password", "Database Server", null);
            AddItem("Port", "Database Server", null);
            AddItem("Tested", "Database Server", null);
            AddItem("Log", "Options", null);
            AddItem("NeverCheckForUpdate", "Options", null);
            AddItem("CompanyID", "Options", null);
        }

        /// <summary>Registers a key in a section; a default value is written when the key is not set yet.</summary>
        protected void AddItem(string key, string section, object defaultValue)
        {
            sections[key] = section;
            if (defaultValue != null && !Exists(key)) this[key] = defaultValue;
        }

        private string SectionPath(string key)
        {
            string section;
            if (!sections.TryGetValue(key, out section)) section = GeneralSection;
            return RootKey + @"\" + section;
        }

        public override object this[string key]
        {
            get
            {
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(SectionPath(key)))
                {
                    return rk?.GetValue(key);
                }
            }
            set
            {
                using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(SectionPath(key)))
                {
                    if (value == null)
                    {
                        if (rk.GetValue(key) != null) rk.DeleteValue(key, false);
                    }
                    else
                    {
                        rk.SetValue(key, value.ToString());
                    }
                }
            }
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public string RegistryValue(string key)
        {
            return Convert.ToString(this[key]) ?? "";
        }

        public bool IsNullOrEmpty(string key)
        {
            return string.IsNullOrEmpty(RegistryValue(key));
        }

        public bool BooleanValue(string key)
        {
            bool result;
            return bool.TryParse(RegistryValue(key).Trim(), out result) && result;
        }

        public void SetFieldInArray(string key, DynamicArray value)
        {
            this[key] = value?.StringValue;
        }

        public DynamicArray GetFieldInArray(string key)
        {
            return new DynamicArray(RegistryValue(key));
        }
    }
}
