// Stand-in for the maker's company and trading partner records (HIPAAUtilities.CompanySetup,
// TradingPartnerUtility, EDIVersion), which are not available. The companies are rows of the
// COMPANY_SETUP table (Data/Scripts/COMPANY_SETUP.sql); the registry's CompanyID names the default.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using HIPAAUtilities.Database;

namespace HIPAAUtilities
{
    public enum EDIVersion
    {
        N004010,
        N005010
    }

    public class TradingPartnerUtility
    {
    }

    public class CompanySetup : IDisposable
    {
        public const string TableName = "COMPANY_SETUP";
        /// <summary>The registry key of the default company's ID.</summary>
        public const string CompanyIdKey = "CompanyID";

        /// <summary>The columns of COMPANY_SETUP besides ID, which are also the property names.</summary>
        internal static readonly string[] Fields =
        {
            "SourceName", "EntityType", "SourceEntityID", "SourceIDQual", "SourceID", "EDINO", "Contact", "Tel", "Ext", "Fax", "FileID"
        };

        private readonly IRegistryCollection reg;
        private readonly LogUtil log;
        private SettingsDatabase db;

        public CompanySetup(IRegistryCollection reg, LogUtil log)
        {
            this.reg = reg;
            this.log = log;
        }

        public string ID { get; internal set; } = "";
        public string EDINO { get; internal set; } = "";
        public string SourceEntityID { get; internal set; } = "";
        public string SourceName { get; internal set; } = "";
        public string SourceIDQual { get; internal set; } = "";
        public string SourceID { get; internal set; } = "";
        public string Contact { get; internal set; } = "";
        public string Tel { get; internal set; } = "";
        public string Ext { get; internal set; } = "";
        public string Fax { get; internal set; } = "";
        public string EntityType { get; internal set; } = "";
        public string FileID { get; internal set; } = "";

        /// <summary>True when the last read failed on the database (connection or table), not on a missing company.</summary>
        public bool OpenConnectionFailed { get; private set; }

        /// <summary>
        /// Reads the default company: the one SetID chose or, when none was chosen, the only one
        /// in the table. False when it is not there (or several are and none was chosen); with
        /// logErrors the reason is logged too. connection: an open one to use, or null.
        /// </summary>
        public bool ReadCompany(DbConnection connection, bool logErrors)
        {
            OpenConnectionFailed = false;
            string error;
            if (!Open(connection))
            {
                OpenConnectionFailed = true;
                error = "Can't connect to the database to read the company.";
            }
            else
            {
                try
                {
                    string id = reg.RegistryValue(CompanyIdKey);
                    DataTable table = Select(id);
                    if (table.Rows.Count == 1)
                    {
                        Fill(table.Rows[0]);
                        return true;
                    }
                    error = id != "" ? "The default company (ID " + id + ") is not in " + TableName + "."
                        : table.Rows.Count == 0 ? "No company is set up." : "Several companies are set up; choose the default one with 'setcompany <id>'.";
                }
                catch (Exception ex)
                {
                    OpenConnectionFailed = true;
                    error = "Can't read the company: " + LogUtil.MessageFromException(ex);
                }
            }
            if (logErrors) log?.ErrorMessage(error);
            return false;
        }

        /// <summary>Makes the company with this ID the default one, when it is in the table.</summary>
        public static void SetID(RegistryUtil reg, LogUtil log, string id)
        {
            int number;
            if (!int.TryParse(id, out number))
            {
                log.ErrorMessage("'" + id + "' is not a company ID.");
                return;
            }
            using (var company = new CompanySetup(reg, log))
            {
                if (!company.Open(null))
                {
                    log.ErrorMessage("Can't connect to the database to set the default company.");
                    return;
                }
                try
                {
                    if (company.Select(number.ToString()).Rows.Count == 0)
                    {
                        log.ErrorMessage("There is no company with ID " + id + " in " + TableName + ".");
                        return;
                    }
                }
                catch (Exception ex)
                {
                    log.ErrorMessage("Can't read the companies: " + LogUtil.MessageFromException(ex));
                    return;
                }
            }
            reg[CompanyIdKey] = number.ToString();
            log.LogEvent("The default company is now the one with ID " + number + ".");
        }

        /// <summary>The companies (ID and name), to choose from.</summary>
        internal DataTable ReadAll()
        {
            return Open(null) ? Select("") : null;
        }

        /// <summary>Reads the company with this ID into the properties.</summary>
        internal bool Read(string id)
        {
            if (!Open(null)) return false;
            DataTable table = Select(id);
            if (table.Rows.Count == 0) return false;
            Fill(table.Rows[0]);
            return true;
        }

        /// <summary>Inserts the company (ID "") or updates it, and makes it the default one.</summary>
        internal void Save(IDictionary<string, string> values, RegistryUtil registry)
        {
            if (!Open(null)) throw new InvalidOperationException("No connection with the database.");
            var args = new List<object>();
            string sql;
            if (ID == "")
            {
                var markers = new List<string>();
                foreach (string field in Fields)
                {
                    markers.Add("{" + args.Count + "}");
                    args.Add(values[field]);
                }
                sql = "INSERT INTO " + TableName + " (" + string.Join(", ", Fields) + ") VALUES (" + string.Join(", ", markers) + ")";
            }
            else
            {
                var sets = new List<string>();
                foreach (string field in Fields)
                {
                    sets.Add(field + " = {" + args.Count + "}");
                    args.Add(values[field]);
                }
                args.Add(int.Parse(ID));
                sql = "UPDATE " + TableName + " SET " + string.Join(", ", sets) + " WHERE ID = {" + (args.Count - 1) + "}";
            }
            using (DbCommand command = db.ParameterCommand(sql, args.ToArray()))
            {
                command.ExecuteNonQuery();
            }
            if (ID == "") ID = db.GetLastID(true, TableName);
            Read(ID);
            registry[CompanyIdKey] = ID;
        }

        private bool Open(DbConnection connection)
        {
            if (db == null) db = new SettingsDatabase();
            if (connection != null && connection.State == ConnectionState.Open)
            {
                db.UseConnection(connection);
                return true;
            }
            return db.OpenDataConnection();
        }

        private DataTable Select(string id)
        {
            string sql = "SELECT * FROM " + TableName + (id != "" ? " WHERE ID = {0}" : "") + " ORDER BY ID";
            using (DbCommand command = id != "" ? db.ParameterCommand(sql, int.Parse(id)) : db.ParameterCommand(sql))
            using (DbDataReader reader = command.ExecuteReader())
            {
                var table = new DataTable(TableName);
                table.Load(reader);
                return table;
            }
        }

        private void Fill(DataRow row)
        {
            string Value(string column) => row.Table.Columns.Contains(column) ? Convert.ToString(row[column]).Trim() : "";
            ID = Value("ID");
            SourceName = Value("SourceName");
            EntityType = Value("EntityType");
            SourceEntityID = Value("SourceEntityID");
            SourceIDQual = Value("SourceIDQual");
            SourceID = Value("SourceID");
            EDINO = Value("EDINO");
            Contact = Value("Contact");
            Tel = Value("Tel");
            Ext = Value("Ext");
            Fax = Value("Fax");
            FileID = Value("FileID");
        }

        /// <summary>Closes the connection; the company read stays readable.</summary>
        public void Dispose()
        {
            db?.Release();
            db = null;
        }
    }
}
