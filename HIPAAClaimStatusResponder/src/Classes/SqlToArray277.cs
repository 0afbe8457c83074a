/*
 * Reads claim status answers from a SQL database for an incoming claim status request held in a
 * DynamicArray, and writes them back into that array. On construction, registry settings choose
 * claim-master tables or source tables, and two dictionaries are loaded that map logical field
 * keys to the real column names of the header and detail tables; claim-master wins if both
 * settings are on. FindClaims checks the settings and required mappings, queries the header table
 * by claim number and then by subscriber, drops duplicate rows and fills ClaimIDs. LoadStatus is
 * then called for a found header row and its ID: it reads that claim's detail rows and copies
 * status codes, amounts, dates, procedure data, REF identifiers and, optionally, subscriber and
 * patient data into numbered fields. Both queries share the inherited command and adapter, so each
 * clears the parameters before adding its own, and each closes the connection in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DynamicArrayNamespace;
using HIPAAClaimStatus.Classes;
using HIPAAUtilities;

namespace HIPAAClaimStatusResponder.Classes
{
    /// <summary>
    /// Builds on SqlToArrayCS, using its _command, _adapter, connection helpers and the
    /// ClaimStatusTableName and StatusDetailsTableName properties that the settings checks below
    /// assign.
    /// </summary>
    internal class SqlToArray277 : SqlToArrayCS
    {
        /// <summary>
        /// Registry wrapper that every setting is read from, through its indexer, BooleanValue or
        /// RegistryValue.
        /// </summary>
        private readonly Registry276 _reg = Registry276.GetRegistryWrapper();
        /// <summary>
        /// Result of the last FindClaims call, with duplicate rows removed; its rows can be passed
        /// as headerRow to LoadStatus.
        /// </summary>
        public DataTable FoundResponses;
        /// <summary>
        /// First-column value of each unique row from the last search; it is only assigned when
        /// rows were found, so after an empty search it keeps its earlier value.
        /// </summary>
        public string[] ClaimIDs;
        /// <summary>
        /// Set once in Initialize; _useSourceTables is only evaluated when this is false, so at
        /// most one of the two flags is true.
        /// </summary>
        private bool _useCMTables;
        private bool _useSourceTables;

        public SqlToArray277()
        {
            Initialize();
        }

        /// <summary>
        /// Same as the default constructor but hands the database object to the base class before
        /// the registry is read.
        /// </summary>
        public SqlToArray277(DatabaseCS db)
            : base(db)
        {
            Initialize();
        }

        /// <summary>
        /// Map logical keys such as "ClaimNo" or "ClaimStatusCategory" to column names in the
        /// header and detail tables; both stay null when neither table source is enabled at
        /// construction.
        /// </summary>
        private Dictionary<string, string> mDictResponseHeaderTable;
        private Dictionary<string, string> mDictResponseDetailTable;
        /// <summary>
        /// Fallbacks written when a claim or service line carries no status category; Initialize
        /// sets them to "A1" and "0" when the registry has no value.
        /// </summary>
        private string DefaultStatusCategory;
        private string DefaultStatus;
        /// <summary>
        /// Convert.ToBoolean turns a null setting into false, so these options are off unless set.
        /// </summary>
        private bool ReplaceSubscriberAndPatientInfo;
        private bool ReplaceClaimServiceDates;

        /// <summary>
        /// The order matters: claim-master tables are tried first and source tables only when they
        /// are off, which is how claim-master takes precedence when both settings are on.
        /// </summary>
        private void Initialize()
        {
            _useCMTables = LoadCollectionsResponse();
            if (!_useCMTables)
            {
                _useSourceTables = LoadCollectionsSource();
            }
            DefaultStatusCategory = _reg["CategoryDefault"]?.ToString() ?? "A1";
            DefaultStatus = _reg["StatusDefault"]?.ToString() ?? "0";
            ReplaceSubscriberAndPatientInfo = Convert.ToBoolean(_reg["ReplaceSubscriberPatientInfo"]);
            ReplaceClaimServiceDates = Convert.ToBoolean(_reg["ReplaceClaimServiceDates"]);
        }

        /// <summary>
        /// Returns false and leaves both dictionaries untouched when the setting is off; otherwise
        /// it replaces both with freshly loaded mappings for the claim-master header and detail
        /// tables.
        /// </summary>
        private bool LoadCollectionsResponse()
        {
            if (!_reg.BooleanValue("UseClaimMasterTables"))
            {
                return false;
            }
            mDictResponseHeaderTable = new Dictionary<string, string>();
            HIPAAUtilities.Database.DatabaseUtil.LoadDictionary("ResponseClaimFields", mDictResponseHeaderTable, true);
            mDictResponseDetailTable = new Dictionary<string, string>();
            HIPAAUtilities.Database.DatabaseUtil.LoadDictionary("ResponseClaimDetailFields", mDictResponseDetailTable, true);
            return true;
        }

        /// <summary>
        /// Mirror of LoadCollectionsResponse for the source tables, loading the SourceHeaderFields
        /// and SourceDetailFields mappings.
        /// </summary>
        private bool LoadCollectionsSource()
        {
            if (!_reg.BooleanValue("UseSourceTables"))
            {
                return false;
            }
            mDictResponseHeaderTable = new Dictionary<string, string>();
            HIPAAUtilities.Database.DatabaseUtil.LoadDictionary("SourceHeaderFields", mDictResponseHeaderTable, true);
            mDictResponseDetailTable = new Dictionary<string, string>();
            HIPAAUtilities.Database.DatabaseUtil.LoadDictionary("SourceDetailFields", mDictResponseDetailTable, true);
            return true;
        }

        /// <summary>
        /// Runs CheckSource first, which reads the settings again and may reload the dictionaries
        /// and table names, then reloads according to the flags fixed in Initialize. Returns false
        /// when neither source was enabled at construction.
        /// </summary>
        public bool LoadSourceCollections()
        {
            if (!CheckSource())
            {
                return false;
            }
            if (_useCMTables)
            {
                return LoadCollectionsResponse();
            }
            if (!_useSourceTables)
            {
                return false;
            }
            return LoadCollectionsSource();
        }

        /// <summary>
        /// Finds claims related to the provided 276 instance.
        /// We first search for claimNo, and if no results are found, we search using Subscriber.
        /// All further filtering done in GetClaimIdsFromDataTable
        /// </summary>
        /// <param name="StatusRequest">276 instance</param>
        /// <returns>List of IDs related to the given 276 status</returns>
        public DataTable FindClaims(DynamicArray StatusRequest)
        {
            // Short-circuit order matters: CheckFields inspects the dictionary that CheckSource
            // has just reloaded, and the connection is opened only when both checks pass.
            if (!CheckSource() || !CheckFields() || !OpenConnection(false))
            {
                return null;
            }
            try
            {
                // A new table on every call, so rows from an earlier search never carry over.
                FoundResponses = new DataTable();

                // First we search based off of claimNo
                var dbQuery = ConstructQueryFindClaims(StatusRequest, true);
                // A null or blank query means the request had no provider ID or no claim number,
                // so the claim-number search is skipped and the subscriber search runs.
                if (!string.IsNullOrWhiteSpace(dbQuery))
                {
                    _command.CommandText = dbQuery;
                    _adapter.SelectCommand = _command;
                    // FillSchema sets up the table's columns from the query's schema before Fill
                    // loads the rows.
                    _adapter.FillSchema(FoundResponses, SchemaType.Mapped);
                    _adapter.Fill(FoundResponses);

                    // A hit by claim number ends the search; the subscriber search only runs when
                    // this one finds nothing.
                    if (FoundResponses.Rows.Count > 0)
                    {
                        GetClaimIDsFromDataTable(FoundResponses);
                        return FoundResponses;
                    }
                }

                // If that fails, we search based off of Subscriber
                dbQuery = ConstructQueryFindClaims(StatusRequest, false);
                _command.CommandText = dbQuery;
                _adapter.SelectCommand = _command;
                _adapter.FillSchema(FoundResponses, SchemaType.Mapped);
                _adapter.Fill(FoundResponses);

                if (FoundResponses.Rows.Count > 0)
                {
                    GetClaimIDsFromDataTable(FoundResponses);
                }
                // An empty table means the search ran but matched nothing, while null means a
                // check, the connection or the query failed.
                return FoundResponses;
            }
            catch (Exception exception)
            {
                // Any failure is logged and reported as null; the finally block still closes the
                // connection.
                LogCS.Instance.ErrorMessage(exception);
                return null;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Reads the registry on every call rather than using the flags from Initialize. On
        /// success, the check that ran has set both table names and reloaded the dictionaries.
        /// </summary>
        public bool CheckSource()
        {
            if (!(_reg.BooleanValue("UseSourceTables") || _reg.BooleanValue("UseClaimMasterTables")))
            {
                LogCS.Instance.ErrorMessage("Source for Response information was not defined by user. " + Environment.NewLine + "Please choose the source in Database Setup");
                return false;
            }

            // Each check returns true when its own source is not enabled. If both options are
            // set, claim-master tables take precedence, as in Initialize, so the source check is
            // skipped and its table names do not replace the claim-master ones.
            return CheckSettings837() && (_reg.BooleanValue("UseClaimMasterTables") || CheckSettingsSource());
        }

        /// <summary>
        /// Does nothing and succeeds when claim-master tables are off; otherwise it takes the
        /// header and detail table names from the registry and reloads the claim-master mappings.
        /// </summary>
        protected bool CheckSettings837()
        {
            if (!_reg.BooleanValue("UseClaimMasterTables"))
            {
                return true;
            }
            try
            {
                ClaimStatusTableName = _reg.RegistryValue("ResponseClaimHeader");
                if (ClaimStatusTableName == string.Empty)
                {
                    LogCS.Instance.ErrorMessage("Work with response: Name of Claim Header table is not set!");
                    return false;
                }

                StatusDetailsTableName = _reg["ResponseClaimDetail"].ToString();
                if (StatusDetailsTableName == string.Empty)
                {
                    LogCS.Instance.ErrorMessage("Work with response: Name of Claim Detail table is not set!");
                    return false;
                }

                // LoadCollectionsResponse only returns false when the claim-master setting is off,
                // which was already tested above, so this normally just reloads the mappings.
                if (!LoadCollectionsResponse() || mDictResponseHeaderTable == null)
                {
                    LogCS.Instance.ErrorMessage("SQL Setup is not finished. No fields have been selected for import");
                    return false;
                }

                // Fewer than two mapped header fields is treated as no selection at all; for
                // example, a single mapped column fails here.
                if (mDictResponseHeaderTable.Count < 2)
                {
                    LogCS.Instance.ErrorMessage("No fields have been selected for import from a database!");
                    return false;
                }
            }
            catch (Exception exception)
            {
                LogCS.Instance.ErrorMessage(exception);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same checks as CheckSettings837, but for the source header and detail tables and the
        /// source field mappings.
        /// </summary>
        protected bool CheckSettingsSource()
        {
            if (!_reg.BooleanValue("UseSourceTables"))
            {
                return true;
            }
            try
            {
                ClaimStatusTableName = _reg.RegistryValue("ClaimStatusSourceHeader");
                if (ClaimStatusTableName == string.Empty)
                {
                    LogCS.Instance.ErrorMessage("Work with response: Name of Claim Header table is not set!");
                    return false;
                }
                StatusDetailsTableName = _reg["ClaimStatusSourceDetail"].ToString();
                if (StatusDetailsTableName == string.Empty)
                {
                    LogCS.Instance.ErrorMessage("Work with response: Name of Claim Detail table is not set!");
                    return false;
                }                           
                if (!LoadCollectionsSource() || mDictResponseHeaderTable == null)
                {
                    LogCS.Instance.ErrorMessage("No fields have been selected for import from a database!");
                    return false;
                }

                if (mDictResponseHeaderTable.Count < 2)
                {
                    LogCS.Instance.ErrorMessage("No fields have been selected for import from a database!");
                    return false;
                }
            }
            catch (Exception exception)
            {
                LogCS.Instance.ErrorMessage(exception);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns one message line naming the table and the missing key, or an empty string, so
        /// concatenating all results is empty only when every key is mapped.
        /// </summary>
        private string CheckFieldInCollection(string fieldName)
        {
            if (!mDictResponseHeaderTable.ContainsKey(fieldName))
            {
                return ClaimStatusTableName + " needs to contain field " + fieldName + Environment.NewLine;
            }
            return "";
        }

        /// <summary>
        /// Collects every missing header mapping into one logged message instead of stopping at the
        /// first. The required keys differ by source, for example ProviderID against BillProvID and
        /// ClaimCharges against Amount.
        /// </summary>
        private bool CheckFields()
        {
            var sb = new StringBuilder();

            if (_useSourceTables)
            {
                sb.Append(CheckFieldInCollection("ClaimNo"));
                sb.Append(CheckFieldInCollection("ProviderID"));
                sb.Append(CheckFieldInCollection("SubscriberID"));
                sb.Append(CheckFieldInCollection("MedicalRecordNo"));
                sb.Append(CheckFieldInCollection("BillType"));
                sb.Append(CheckFieldInCollection("ClaimCharges"));
                sb.Append(CheckFieldInCollection("ServiceDateFrom"));
                sb.Append(CheckFieldInCollection("ServiceDateTo"));
                sb.Append(CheckFieldInCollection("DependentID"));                
            }

            if (_useCMTables)
            {
                sb.Append(CheckFieldInCollection("ClaimNo"));
                sb.Append(CheckFieldInCollection("BillProvID"));
                sb.Append(CheckFieldInCollection("SubscriberID"));
                sb.Append(CheckFieldInCollection("MedicalRecordNumber"));
                sb.Append(CheckFieldInCollection("TypeOfBill"));
                sb.Append(CheckFieldInCollection("Amount"));
                sb.Append(CheckFieldInCollection("ServiceDateFrom"));
                sb.Append(CheckFieldInCollection("ServiceDateTo"));
            }
            if (sb.Length != 0)
            {
                LogCS.Instance.ErrorMessage(sb.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a SELECT on the header table whose column names come from the header dictionary
        /// and whose values are bound as parameters. Returns null when the provider ID is blank,
        /// or, depending on withClaimNo, when no claim number or no subscriber ID is found. Every
        /// other condition is added only when the request holds a value for it.
        /// </summary>
        private string ConstructQueryFindClaims(DynamicArray StatusRequest, bool withClaimNo)
        {
            var subscriberIdNumber = string.Empty;
            var claimNo = string.Empty;
            // The provider ID is required in both modes, because it is always added as a
            // condition.
            var providerId = StatusRequest.Value((int)HipaaRecordCS.IPR_Info, 9).StringValue;
            if (string.IsNullOrWhiteSpace(providerId))
            {
                LogCS.Instance.LogEvent("No ProviderId found in Request");
                return null;
            }

            int I;
            // The command is shared, so earlier parameters must go; with ODBC's positional markers
            // a leftover parameter would bind to the wrong "?".
            _command.Parameters.Clear();
            // Each condition below is appended in the same order as its AddParameter call, which
            // keeps ODBC's positional binding aligned.
            var stringBuilder = new StringBuilder("SELECT * " + "FROM  " + ClaimStatusTableName + " WHERE ");

            if (withClaimNo)
            {
                claimNo = null;
                if (StatusRequest.Value((int)HipaaRecordCS.DetailInfoQual, 1).Locate("D9", out I, "AL"))
                {
                    claimNo = StatusRequest.SubValue((int)HipaaRecordCS.DetailInfoValue, 1, I).StringValue;
                }

                // Only for claim-master tables, a missing D9 falls back to the EJ value as the
                // claim number; with source tables EJ is instead used further down as a patient
                // control number filter.
                if (_useCMTables && string.IsNullOrWhiteSpace(claimNo))
                {
                    if (StatusRequest.Value((int)HipaaRecordCS.DetailInfoQual, 1).Locate("EJ", out I, "AL"))
                    {
                        claimNo = StatusRequest.SubValue((int)HipaaRecordCS.DetailInfoValue, 1, I).StringValue;
                    }
                }

                if (string.IsNullOrWhiteSpace(claimNo))
                {
                    LogCS.Instance.LogEvent("No Claim Number found in Request");
                    return null;
                }

                stringBuilder.Append(mDictResponseHeaderTable["ClaimNo"] + " = " + AddParameter("@ClaimNo", claimNo));
            }
            else
            {
                subscriberIdNumber = StatusRequest.Field((int)HipaaRecordCS.SubID).StringValue;
                if (string.IsNullOrWhiteSpace(subscriberIdNumber))
                {
                    LogCS.Instance.LogEvent("No Subscriber found in Request");
                    return null;
                }

                stringBuilder.Append(mDictResponseHeaderTable["SubscriberID"] + " = " + AddParameter("@SubscriberID", subscriberIdNumber));
            }

            // Append common values to query
            var providerIdKey = _useCMTables ? "BillProvID" : "ProviderID";
            // The provider condition is added in both modes; only the dictionary key naming its
            // column differs between the two table sources.
            stringBuilder.Append(" AND " + mDictResponseHeaderTable[providerIdKey] + " = " + AddParameter("@ProviderID", providerId));

            // An EA qualifier adds a medical record number condition, skipped when the matching
            // value is blank.
            if (StatusRequest.Value((int)HipaaRecordCS.DetailInfoQual, 1).Locate("EA", out I, "AL"))
            {
                var med_record_No = StatusRequest.SubValue((int)HipaaRecordCS.DetailInfoValue, 1, I).StringValue;
                if (!string.IsNullOrWhiteSpace(med_record_No))
                {
                    var key = _useCMTables ? "MedicalRecordNumber" : "MedicalRecordNo";
                    stringBuilder.Append(" AND " + mDictResponseHeaderTable[key] + " = " + AddParameter("@MedicalRecordNo", med_record_No));
                }
            }

            // A BLT qualifier adds a bill type condition, using TypeOfBill or BillType depending
            // on the source.
            if (StatusRequest.Value((int)HipaaRecordCS.DetailInfoQual, 1).Locate("BLT", out I, "AL"))
            {
                var type_of_bill = StatusRequest.SubValue((int)HipaaRecordCS.DetailInfoValue, 1, I).StringValue;
                if (!string.IsNullOrWhiteSpace(type_of_bill))
                {
                    var key = _useCMTables ? "TypeOfBill" : "BillType";
                    stringBuilder.Append(" AND " + mDictResponseHeaderTable[key] + " = " + AddParameter("@BillType", type_of_bill));
                }
            }

            if (_useSourceTables)
            {
                if (StatusRequest.Value((int)HipaaRecordCS.DetailInfoQual, 1).Locate("EJ", out I, "AL"))
                {
                    var pat_account_No = StatusRequest.SubValue((int)HipaaRecordCS.DetailInfoValue, 1, I).StringValue;
                    if (!string.IsNullOrWhiteSpace(pat_account_No))
                    {
                        stringBuilder.Append(" AND " + mDictResponseHeaderTable["PatientControlNo"] + " = " + AddParameter("@PatientControlNo", pat_account_No));
                    }
                }
            }

            // The raw field only decides whether to filter; the value that is bound is the field
            // after Oconv with "MR2".
            var field65 = StatusRequest.Field((int)HipaaRecordCS.ClaimChargeAmount).StringValue;
            if (!string.IsNullOrWhiteSpace(field65))
            {
                var key = _useCMTables ? "Amount" : "ClaimCharges";
                stringBuilder.Append(" AND " + mDictResponseHeaderTable[key] + "  = " + AddParameter("@ClaimAmount", StatusRequest.Oconv("MR2", (int)HipaaRecordCS.ClaimChargeAmount)));
            }

            // Service dates are bound after Oconv with "D4/", and each date condition is added
            // only when its field is non-blank.
            var claim_from = StatusRequest.Field((int)HipaaRecordCS.ClaimServiceDateFrom).StringValue;
            if (!string.IsNullOrWhiteSpace(claim_from))
            {
                stringBuilder.Append(" AND  " + mDictResponseHeaderTable["ServiceDateFrom"] + " = " + AddParameter("@ServiceDateFrom", StatusRequest.Oconv("D4/", (int)HipaaRecordCS.ClaimServiceDateFrom)));
            }
            var claim_to = StatusRequest.Field((int)HipaaRecordCS.ClaimServiceDateTo).StringValue;
            if (!string.IsNullOrWhiteSpace(claim_to))
            {
                stringBuilder.Append(" AND " + mDictResponseHeaderTable["ServiceDateTo"] + " = " + AddParameter("@ServiceDateTo", StatusRequest.Oconv("D4/", (int)HipaaRecordCS.ClaimServiceDateTo)));
            }

            // The dependent ID condition applies only to source tables.
            if (_useSourceTables)
            {
                var dependent_id = StatusRequest.Field((int)HipaaRecordCS.DepID).StringValue;
                if (!string.IsNullOrWhiteSpace(dependent_id))
                {
                    stringBuilder.Append(" AND " + mDictResponseHeaderTable["DependentID"] + " =  " + AddParameter("@DependentID", dependent_id));
                }
            }

            var query = stringBuilder.ToString();
            // Values are bound as parameters, so the logged text shows only parameter names or "?"
            // markers, not the request data.
            LogCS.Instance.LogEvent("\t\tQuery to find Claim(s) : " + query);
            return query;
        }

        /// <summary>
        /// Wraps a value in single quotes and doubles any embedded single quote, so it's becomes
        /// 'it''s'; a null value gives ''.
        /// </summary>
        private string Quote(string fieldValue)
        {
            return "'" + fieldValue?.Replace("'", "''") + "'";
        }

        /// <summary>
        /// This returns the parameter's marker so it can be placed straight into the SQL text: its
        /// name, or "?" for ODBC, which binds markers by position in the order they are added. A
        /// null value is sent as DBNull.
        /// </summary>
        private string AddParameter(string name, object value)
        {
            var parameter = _command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            _command.Parameters.Add(parameter);
            // For example, AddParameter("@ClaimNo", "123") puts "@ClaimNo" into the SQL for a
            // SqlCommand, but "?" for an OdbcCommand.
            return _command is System.Data.Odbc.OdbcCommand ? "?" : name;
        }

        /// <summary>
        /// Creates ClaimIDs array from the given DataTable, which is the result of a claim search on Claim Master tables
        /// We filter duplicates here
        /// </summary>
        private int GetClaimIDsFromDataTable(DataTable foundResponses)
        {
            // Keys the dictionary by every column except the first, joined with commas; the first
            // row with a given key is kept and later rows with the same key are removed from the
            // table. For example, rows with IDs 5 and 9 whose other columns match leave only row
            // 5, and ClaimIDs becomes { "5" }.
            var uniqueClaimDic = new Dictionary<string, string>();
            // Loops over a copied list, so rows can be removed from the table inside the loop
            // without disturbing the enumeration.
            foreach (var dr in foundResponses.Rows.Cast<DataRow>().ToList())
            {
                // Convert all DbNull values to null
                var rowElements = dr.ItemArray.Skip(1) // Skip the ClaimID as it is most often unique
                    .Select(x => ConvertFromDBValToString(x)).ToArray();
                // string.Join writes null as an empty string, so a DBNull and an empty string in
                // the same column produce the same key.
                string csv = string.Join(",", rowElements);
                if (uniqueClaimDic.ContainsKey(csv))
                {
                    foundResponses.Rows.Remove(dr);
                }
                else
                {
                    // The first column is taken as the claim ID of the row that is kept.
                    uniqueClaimDic[csv] = dr.ItemArray[0].ToString();
                }
            }

            // ClaimIDs is only replaced when at least one row remains.
            if (uniqueClaimDic.Any())
            {
                // Insert first column into a list, which is the ClaimID
                ClaimIDs = uniqueClaimDic.Select(x => x.Value).ToArray();
            }
            return uniqueClaimDic.Count;
        }

        /// <summary>
        /// Treats both a null reference and DBNull as null; any other value becomes its ToString
        /// result.
        /// </summary>
        public static string ConvertFromDBValToString(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return null;
            }
            return value.ToString();
        }

        /// <summary>
        /// Writes one claim's status answer into StatusRequest at value position headerRowIndex. It
        /// reads the claim's detail rows by ID and writes line-level statuses, then claim-level
        /// statuses either from headerRow or from defaults, then REF identifiers, receiver and
        /// billing provider statuses and, optionally, subscriber and patient data. Returns false
        /// when the connection cannot be opened or any step throws, for example when a dictionary
        /// key is not mapped.
        /// </summary>
        public bool LoadStatus(DynamicArray StatusRequest, DataRow headerRow, string ID, int headerRowIndex = 1)
        {
            var noLineStatus = false;
            try
            {
                // Response fields are cleared only for the first claim, so later calls with higher
                // indexes add to what earlier calls wrote.
                if (headerRowIndex == 1)
                {
                    ClearResponseFields(StatusRequest);
                }

                if (!OpenConnection(false))
                {
                    return false;
                }
                _command.Parameters.Clear();
                // The detail table is filtered on a literal ClaimID column, not on a column taken
                // from the detail dictionary.
                var claimStatusQuery = "SELECT * FROM " + StatusDetailsTableName + " WHERE ClaimID = " + AddParameter("@ClaimID", ID);
                _command.CommandText = claimStatusQuery;
                _adapter.SelectCommand = _command;

                var responseDetailDataTable = new DataTable();
                _adapter.FillSchema(responseDetailDataTable, SchemaType.Mapped);
                _adapter.Fill(responseDetailDataTable);

                // Concatenates every line's category; a blank result, which includes having no
                // detail rows at all, means no line carries a status.
                var allCategories = "";
                for (var serviceLine = 0; serviceLine < responseDetailDataTable.Rows.Count; serviceLine++)
                {
                    allCategories = allCategories + responseDetailDataTable.Rows[serviceLine][mDictResponseDetailTable["ClaimStatusCategory"]];
                }

                if (allCategories.Trim().Length == 0)
                {
                    LogCS.Instance.LogEvent("No Status information found on the service line level for claim ID: " + ID);
                    noLineStatus = true;
                }
                else
                {
                    // serviceLine counts from 1 because it is the value position in the array; the
                    // matching table row is serviceLine - 1.
                    for (var serviceLine = 1; serviceLine <= responseDetailDataTable.Rows.Count; serviceLine++)
                    {
                        var row = responseDetailDataTable.Rows[serviceLine - 1];
                        // A line without a category gets the default category and status in fields
                        // 120 and 121 and skips everything else, including its amounts, procedure
                        // codes and dates.
                        if (string.IsNullOrEmpty(row[mDictResponseDetailTable["ClaimStatusCategory"]].ToString()))
                        {
                            LogCS.Instance.LogEvent($"Claim Line has no Status information for Claim ID: {ID}. Applying defaults");
                            StatusRequest.TextValue(120, headerRowIndex, serviceLine, 1).StringValue = DefaultStatusCategory;
                            StatusRequest.TextValue(121, headerRowIndex, serviceLine, 1).StringValue = DefaultStatus;
                            continue;
                        }
                        // The array's order fixes the offset R: 0 for category, 1 for status and 2
                        // for entity.
                        string[] statusKeys = { "ClaimStatusCategory", "ClaimStatus", "ClaimStatusEntity" };
                        // Claim-master tables hold up to three status groups per line and source
                        // tables up to six.
                        int groupCount = _useCMTables ? 3 : 6;
                        for (var group = 1; group <= groupCount; group++)
                        {
                            // Column key for the current group: group 1 uses the base name;
                            // claim-master numbers from 2, so group 2 is "ClaimStatus2", while
                            // source tables number from 1, so group 2 is "ClaimStatus1" and group
                            // 6 is "ClaimStatus5".
                            string GetLineFieldKey(string baseKey)
                            {
                                if (_useCMTables)
                                {
                                    return (group == 1) ? baseKey : $"{baseKey}{group}";
                                }
                                return (group == 1) ? baseKey : $"{baseKey}{group - 1}";
                            }

                            int repetition = 0, position = 0;
                            int R;
                            if (_useCMTables)
                            {
                                repetition = 1;
                                position = group;
                            }
                            else
                            {
                                // In source tables, groups 1 to 3 go to repetition 1 and groups 4
                                // to 6 go to repetition 2, with position restarting at 1. For example,
                                // group 5 gives repetition = 2 and position = 2.
                                repetition = (group <= 3) ? 1 : 2;
                                position = (group <= 3) ? group : group - 3;
                            }

                            // Group 1 is always written; a later group is written only when its
                            // own category column is non-empty, and otherwise its three fields are
                            // left untouched.
                            var process = true;
                            if (group > 1)
                            {
                                var keyRef = GetLineFieldKey("ClaimStatusCategory");
                                var fieldRef = mDictResponseDetailTable[keyRef];
                                process = !string.IsNullOrEmpty(row[fieldRef].ToString());
                            }

                            if (process)
                            {
                                for (R = 0; R < statusKeys.Length; R++)
                                {
                                    var key = GetLineFieldKey(statusKeys[R]);
                                    var fieldRef = mDictResponseDetailTable[key];
                                    // position chooses the target block (1 goes to 120, 2 to 126, 3 to
                                    // 130), and R adds 0, 1 or 2 for category, status and entity.
                                    // For example, position = 2 writes fields 126, 127 and 128.
                                    if (position == 1)
                                    {
                                        StatusRequest.TextValue(120 + R, headerRowIndex, serviceLine, repetition).StringValue = row[fieldRef].ToString();
                                    }
                                    else if (position == 2)
                                    {
                                        StatusRequest.TextValue(126 + R, headerRowIndex, serviceLine, repetition).StringValue = row[fieldRef].ToString();
                                    }
                                    else if (position == 3)
                                    {
                                        StatusRequest.TextValue(130 + R, headerRowIndex, serviceLine, repetition).StringValue = row[fieldRef].ToString();
                                    }
                                }
                            }
                        }
                        // The effective date goes to field 123 through the "D" input conversion
                        // and the paid amount to field 125 through "MR2".
                        StatusRequest.Iconv(row[mDictResponseDetailTable["EffectiveDate"]].ToString(), "D", 123, headerRowIndex, serviceLine);
                        StatusRequest.Iconv(row[mDictResponseDetailTable["PaidAmount"]].ToString(), "MR2", 125, headerRowIndex, serviceLine);
                        var procQualKey = _useCMTables ? "ProcedureQual" : "ProcedureIDQual";
                        // The procedure qualifier fills sub-value 1 and the procedure code
                        // sub-value 2 of the line's procedure field.
                        StatusRequest.TextValue((int)HipaaRecordCS.LineProcedureCode, headerRowIndex, serviceLine, 1).StringValue = row[mDictResponseDetailTable[procQualKey]].ToString();
                        var procCodeKey = _useCMTables ? "ProcedureCode" : "ProcedureId";
                        StatusRequest.TextValue((int)HipaaRecordCS.LineProcedureCode, headerRowIndex, serviceLine, 2).StringValue = row[mDictResponseDetailTable[procCodeKey]].ToString();
                        // Modifier1 to Modifier4 go to sub-values 3 to 6, trimmed of trailing
                        // spaces; a blank modifier leaves its sub-value unchanged.
                        for (var i = 1; i <= 4; i++)
                        {
                            if (!string.IsNullOrEmpty(row[mDictResponseDetailTable["Modifier" + i]].ToString()))
                            {
                                StatusRequest.TextValue((int)HipaaRecordCS.LineProcedureCode, headerRowIndex, serviceLine, i + 2).StringValue = row[mDictResponseDetailTable["Modifier" + i]].ToString().TrimEnd();
                            }
                        }
                        var amountKey = _useCMTables ? "Amount" : "LineCharge";
                        // The same line charge column fills both the line amount total and field
                        // 124.
                        StatusRequest.Iconv(row[mDictResponseDetailTable[amountKey]].ToString(), "MR2", (int)HipaaRecordCS.LineAmountTotal, headerRowIndex, serviceLine);
                        StatusRequest.Iconv(row[mDictResponseDetailTable[amountKey]].ToString(), "MR2", 124, headerRowIndex, serviceLine);
                        StatusRequest.SubValue((int)HipaaRecordCS.LineRevenueCode, headerRowIndex, serviceLine).StringValue = row[mDictResponseDetailTable["RevenueCode"]].ToString();
                        var quantityKey = _useCMTables ? "Quantity" : "QuantityOfUnits";
                        StatusRequest.SubValue((int)HipaaRecordCS.LineUnitCount, headerRowIndex, serviceLine).StringValue = row[mDictResponseDetailTable[quantityKey]].ToString();
                        var lineKey = _useCMTables ? "LineID" : "LineItemControlNo";
                        StatusRequest.SubValue((int)HipaaRecordCS.LineItemControlNumber, headerRowIndex, serviceLine).StringValue = row[mDictResponseDetailTable[lineKey]].ToString();
                        StatusRequest.Iconv(row[mDictResponseDetailTable["ServiceDateFrom"]].ToString(), "D", (int)HipaaRecordCS.ServiceDateFrom, headerRowIndex, serviceLine);
                        StatusRequest.Iconv(row[mDictResponseDetailTable["ServiceDateTo"]].ToString(), "D", (int)HipaaRecordCS.ServiceDateTo, headerRowIndex, serviceLine);
                    }
                    responseDetailDataTable.Dispose();
                }
                // Defaults are applied only when the header has no category and no line had one;
                // otherwise the header's own status groups are copied.
                if (headerRow[mDictResponseHeaderTable["ClaimStatusCategory"]].ToString() == "" & noLineStatus)
                {
                    LogCS.Instance.LogEvent($"Claim with ID: {ID} has no Status information. Applying defaults");
                    StatusRequest.TextValue(100, headerRowIndex, 1, 1).StringValue = DefaultStatusCategory;
                    StatusRequest.TextValue(101, headerRowIndex, 1, 1).StringValue = DefaultStatus;
                    // The default effective date in field 103 is today's date passed through the
                    // "D" input conversion.
                    StatusRequest.Iconv(DateTime.Now.ToShortDateString(), "D", 103, headerRowIndex);
                }
                else
                {
                    // The same grouping as for lines, but every group writes to fields 100 to 102,
                    // with repetition and position choosing the slot; for example, source group 5
                    // writes category, status and entity to fields 100, 101 and 102 at
                    // (headerRowIndex, 2, 2).
                    string[] statusKeys = { "ClaimStatusCategory", "ClaimStatus", "ClaimStatusEntity" };
                    int groupCount = _useCMTables ? 3 : 6;
                    for (var group = 1; group <= groupCount; group++)
                    {
                        string GetHeaderFieldKey(string baseKey)
                        {
                            if (_useCMTables)
                            {
                                return (group == 1) ? baseKey : $"{baseKey}{group}";
                            }
                            return (group == 1) ? baseKey : $"{baseKey}{group - 1}";
                        }

                        int repetition = 0, position = 0;
                        if (_useCMTables)
                        {
                            repetition = 1;
                            position = group;
                        }
                        else
                        {
                            repetition = (group <= 3) ? 1 : 2;
                            position = (group <= 3) ? group : group - 3;
                        }

                        var process = true;
                        if (group > 1)
                        {
                            var keyRef = GetHeaderFieldKey("ClaimStatusCategory");
                            var fieldRef = mDictResponseHeaderTable[keyRef];
                            process = !string.IsNullOrEmpty(headerRow[fieldRef].ToString());
                        }

                        if (process)
                        {
                            for (var R = 0; R < statusKeys.Length; R++)
                            {
                                var key = GetHeaderFieldKey(statusKeys[R]);
                                var fieldRef = mDictResponseHeaderTable[key];
                                StatusRequest.TextValue(100 + R, headerRowIndex, repetition, position).StringValue = headerRow[fieldRef].ToString();
                            }
                        }
                    }

                    // Claim-level dates and amounts fill fields 103 to 106 and 108, with the check
                    // number in 109; these indexer lookups throw when a key is not mapped, which
                    // the catch turns into a false result.
                    StatusRequest.Iconv(headerRow[mDictResponseHeaderTable["EffectiveDate"]].ToString(), "D", 103, headerRowIndex, 1);
                    var chargeKey = _useCMTables ? "Amount" : "ClaimCharges";
                    StatusRequest.Iconv(headerRow[mDictResponseHeaderTable[chargeKey]].ToString(), "MR2", 104, headerRowIndex, 1);
                    StatusRequest.Iconv(headerRow[mDictResponseHeaderTable["PaidAmount"]].ToString(), "MR2", 105, headerRowIndex, 1);
                    StatusRequest.Iconv(headerRow[mDictResponseHeaderTable["AdjudicationDate"]].ToString(), "D", 106, headerRowIndex, 1);
                    StatusRequest.Iconv(headerRow[mDictResponseHeaderTable["PaidDate"]].ToString(), "D", 108, headerRowIndex, 1);
                    StatusRequest.SubValue(109, headerRowIndex, 1).StringValue = headerRow[mDictResponseHeaderTable["CheckNo"]].ToString();

                    // Claim service dates are replaced only when the option is on, the column is
                    // mapped and its value is non-blank; TryGetValue keeps an unmapped column from
                    // throwing.
                    if (ReplaceClaimServiceDates)
                    {
                        if (mDictResponseHeaderTable.TryGetValue("ServiceDateFrom", out string claimServiceDateFrom) && !string.IsNullOrWhiteSpace(headerRow[claimServiceDateFrom].ToString()))
                        {
                            StatusRequest.Iconv(headerRow[claimServiceDateFrom].ToString(), "D", (int)HipaaRecordCS.ClaimServiceDateFrom, headerRowIndex);
                        }

                        if (mDictResponseHeaderTable.TryGetValue("ServiceDateTo", out string claimServiceDateTo) && !string.IsNullOrWhiteSpace(headerRow[claimServiceDateTo].ToString()))
                        {
                            StatusRequest.Iconv(headerRow[claimServiceDateTo].ToString(), "D", (int)HipaaRecordCS.ClaimServiceDateTo, headerRowIndex);
                        }
                    }
                }

                // REF data
                WriteClaimInfoREF(StatusRequest, headerRow, "D9", "ClaimNo", headerRowIndex);
                // Writes the claim number (D9), payer claim number (1K) and bill type (BLT), and
                // for source tables also EJ and XZ, into the detail qualifier and value lists.
                WriteClaimInfoREF(StatusRequest, headerRow, "1K", _useCMTables ? "PayerClaimControlNumber" : "PayerClaimNo", headerRowIndex);
                WriteClaimInfoREF(StatusRequest, headerRow, "BLT", _useCMTables ? "TypeOfBill" : "BillType", headerRowIndex);
                if(_useSourceTables)
                {
                    WriteClaimInfoREF(StatusRequest, headerRow, "EJ", "PatientControlNo", headerRowIndex);
                    WriteClaimInfoREF(StatusRequest, headerRow, "XZ", "PharmacyPrescriptionNo", headerRowIndex);
                }

                // Field 140 holds the receiver status as values 1 to 3; status and entity are
                // written only when a category was written, so the three stay together.
                if (FieldStringInArrayIfDataExists(headerRow, "ReceiverStatusCategory", StatusRequest.Value(140, 1)))
                {
                    FieldStringInArrayIfDataExists(headerRow, "ReceiverStatus", StatusRequest.Value(140, 2));
                    FieldStringInArrayIfDataExists(headerRow, "ReceiverStatusEntity", StatusRequest.Value(140, 3));
                }

                // The billing provider status goes to field 141 under the same rule as the
                // receiver status.
                if (FieldStringInArrayIfDataExists(headerRow, "BillProvStatusCategory", StatusRequest.Value(141, 1)))
                {
                    FieldStringInArrayIfDataExists(headerRow, "BillProvStatus", StatusRequest.Value(141, 2));
                    FieldStringInArrayIfDataExists(headerRow, "BillProvStatusEntity", StatusRequest.Value(141, 3));
                }

                // Each subscriber or patient field is overwritten only when the database has a
                // non-blank value for it; otherwise the request's own value stays.
                if (ReplaceSubscriberAndPatientInfo)
                {
                    FieldStringInArrayIfDataExists(headerRow, _useCMTables ? "SubscriberLast" : "SubscriberName", StatusRequest.Field((int)HipaaRecordCS.SubLastName));
                    FieldStringInArrayIfDataExists(headerRow, _useCMTables ? "SubscriberFirst" : "SubscriberFirstName", StatusRequest.Field((int)HipaaRecordCS.SubFirstName));
                    FieldStringInArrayIfDataExists(headerRow, _useCMTables ? "SubscriberMiddle" : "SubscriberMiddleName", StatusRequest.Field((int)HipaaRecordCS.SubMiddleName));
                    FieldStringInArrayIfDataExists(headerRow, "SubscriberSuffix", StatusRequest.Field((int)HipaaRecordCS.SubSuffix));
                    // The ID is written only after its qualifier was written, keeping the
                    // qualifier and ID paired.
                    if (FieldStringInArrayIfDataExists(headerRow, _useCMTables ? "SubscriberIDType" : "SubscriberIDQual", StatusRequest.Field((int)HipaaRecordCS.SubIDCodeQualifier)))
                    {
                        FieldStringInArrayIfDataExists(headerRow, "SubscriberID", StatusRequest.Field((int)HipaaRecordCS.SubID));
                    }
                    FieldStringInArrayIfDataExists(headerRow, "SubscriberSex", StatusRequest.Field((int)HipaaRecordCS.SubSex));

                    var subscriberDobKey = _useCMTables ? "SubscriberDOB" : "SubscriberBirthDate";
                    // Unlike the helper calls above, this lookup uses the indexer, so an unmapped
                    // birth date key throws and LoadStatus returns false.
                    var birthDate = headerRow[mDictResponseHeaderTable[subscriberDobKey]].ToString();
                    if (!string.IsNullOrWhiteSpace(birthDate))
                    {
                        StatusRequest.Iconv(birthDate, "D", (int)HipaaRecordCS.SubDob);
                    }

                    // Patient data is written only when the request does not mark the subscriber
                    // as the patient with "Y".
                    if (StatusRequest.Field((int)HipaaRecordCS.SubscriberIsPatient).StringValue != "Y")
                    {
                        FieldStringInArrayIfDataExists(headerRow, _useCMTables ? "PatientLast" : "DependentName", StatusRequest.Field((int)HipaaRecordCS.DepLastName));
                        FieldStringInArrayIfDataExists(headerRow, _useCMTables ? "PatientFirst" : "DependentFirstName", StatusRequest.Field((int)HipaaRecordCS.DepFirstName));
                        FieldStringInArrayIfDataExists(headerRow, _useCMTables ? "PatientMiddle" : "DependentMiddleName", StatusRequest.Field((int)HipaaRecordCS.DepMiddleName));
                        FieldStringInArrayIfDataExists(headerRow, _useCMTables ? "PatientSuffix" : "DependentSuffix", StatusRequest.Field((int)HipaaRecordCS.DepSuffix));
                        if (FieldStringInArrayIfDataExists(headerRow, _useCMTables ? "PatientIDType" : "DependentIDQual", StatusRequest.Field((int)HipaaRecordCS.DepIDCodeQualifier)))
                        {
                            FieldStringInArrayIfDataExists(headerRow, _useCMTables ? "PatientID" : "DependentID", StatusRequest.Field((int)HipaaRecordCS.DepID));
                        }

                        var patientDobKey = _useCMTables ? "PatientDOB" : "DependentBirthDate";
                        var patientBirthDate = headerRow[mDictResponseHeaderTable[patientDobKey]].ToString();
                        if (!string.IsNullOrWhiteSpace(patientBirthDate))
                        {
                            StatusRequest.Iconv(patientBirthDate, "D", (int)HipaaRecordCS.DepDob);
                        }

                        FieldStringInArrayIfDataExists(headerRow, _useCMTables ? "PatientSex" : "DependentSex", StatusRequest.Field((int)HipaaRecordCS.DepSex));
                    }
                }

                return true;
            }
            catch (Exception exception)
            {
                // Exceptions are logged and reported as false; the finally block closes the
                // connection on every path, including the early return after a failed open.
                LogCS.Instance.ErrorMessage(exception);
                return false;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Empties fields 100 to 130 inclusive, plus the detail qualifier and value lists that
        /// WriteClaimInfoREF fills again; fields above 130, such as 140 and 141, are not touched.
        /// </summary>
        private void ClearResponseFields(DynamicArray StatusRequest)
        {
            for (var j = 100; j <= 130; j++)
            {
                StatusRequest.Field(j).StringValue = string.Empty;
            }
            StatusRequest.Field((int)HipaaRecordCS.DetailInfoQual).StringValue = string.Empty;
            StatusRequest.Field((int)HipaaRecordCS.DetailInfoValue).StringValue = string.Empty;
        }

        /// <summary>
        /// Finds the specific column in the database by using mDictResponseHeaderTable, 
        /// and if exists and has valid data, writes the data to dynamic array.
        /// </summary>
        /// <param name="dataRow">DataRow which contains data from the Database</param>
        /// <param name="columnName">Column name to be used</param>
        /// <param name="dynamicArrayElement">Dynamic array element, which is the value of Request.Field stream by index</param>
        /// <returns>True if data was written to the dynamic array element</returns>
        private bool FieldStringInArrayIfDataExists(DataRow dataRow, string columnName, DynamicArrayElement dynamicArrayElement)
        {
            // Each failed condition, whether there is no dictionary, no mapping, no such column in
            // the row's table or a blank value, returns false without writing, so the target keeps
            // its earlier content.
            if (mDictResponseHeaderTable is object && mDictResponseHeaderTable.ContainsKey(columnName))
            {
                string databaseColumn = mDictResponseHeaderTable[columnName];
                if (dataRow.Table.Columns.Contains(databaseColumn))
                {
                    string fieldValue = dataRow[databaseColumn].ToString();
                    if (!string.IsNullOrWhiteSpace(fieldValue))
                    {
                        dynamicArrayElement.StringValue = fieldValue;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sets a REF pair for one claim: when the qualifier is already in the qualifier list, its
        /// value at the same position is replaced; otherwise qualifier and value are both written
        /// at index -1, the same index in each list so the pair stays matched.
        /// </summary>
        private void WriteClaimInfoREF(DynamicArray claim, DataRow row, string qual, string fieldName, int claimIndex)
        {
            string fieldValue = null;
            // An unmapped field name or a blank database value leaves both lists unchanged.
            if (mDictResponseHeaderTable.TryGetValue(fieldName, out var databaseColumn))
            {
                fieldValue = row[databaseColumn].ToString();
            }
            if (!string.IsNullOrWhiteSpace(fieldValue))
            {
                int i;
                if (claim.Value((int)HipaaRecordCS.DetailInfoQual, claimIndex).Locate(qual, out i, "AL"))
                {
                    claim.SubValue((int)HipaaRecordCS.DetailInfoValue, claimIndex, i).StringValue = fieldValue;
                }
                else
                {
                    claim.SubValue((int)HipaaRecordCS.DetailInfoQual, claimIndex, -1).StringValue = qual;
                    claim.SubValue((int)HipaaRecordCS.DetailInfoValue, claimIndex, -1).StringValue = fieldValue;
                }
            }
        }
    }
}
