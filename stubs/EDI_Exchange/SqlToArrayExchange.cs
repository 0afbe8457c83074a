// Stand-in for the EDI exchange's data access (EDI_Exchange.Classes.SqlToArrayExchange), which is
// not available. The exchange keeps its data in the program's database (the connection settings of
// Database setup): the trading partners in TRADING_PARTNERS and one TRANS_LOG record per
// transaction it received. Their scripts are in Data/Scripts.
using System;
using System.Data;
using System.Data.Common;
using HIPAAUtilities;
using HIPAAUtilities.Database;

namespace EDI_Exchange.Classes
{
    public class SqlToArrayExchange : DatabaseUtil
    {
        public SqlToArrayExchange()
            : base(true, false, false)
        {
        }

        /// <summary>
        /// The partner with this interchange id and qualifier (and this application code, when
        /// the request and the partner have one); null when there is none or the database cannot be read.
        /// </summary>
        public TradingPartnerUtility ReadTradingPartnerSQLEx(string tradingPartnerId, string isaQualifier, string gs02)
        {
            DataTable table = Read("SELECT TradingPartnerID, ISAQualifier, GSID, Name, UsageIndicator, SentDir FROM TRADING_PARTNERS"
                + " WHERE TradingPartnerID = {0} AND ISAQualifier = {1} AND ({2} = '' OR GSID = {3} OR GSID IS NULL OR GSID = '')",
                (tradingPartnerId ?? "").Trim(), (isaQualifier ?? "").Trim(), (gs02 ?? "").Trim(), (gs02 ?? "").Trim());
            if (table == null || table.Rows.Count == 0) return null;
            DataRow row = table.Rows[0];
            return new TradingPartnerUtility
            {
                TradingPartnerID = row["TradingPartnerID"].ToString().Trim(),
                ISAQualifier = row["ISAQualifier"].ToString().Trim(),
                GSID = row["GSID"].ToString().Trim(),
                Name = row["Name"].ToString(),
                UsageIndicator = row["UsageIndicator"].ToString().Trim() == "T" ? "T" : "P",
                SentDir = row["SentDir"].ToString().Trim()
            };
        }

        /// <summary>
        /// Stores the response file, its group control number (for the 999 that will answer it) and
        /// the exit code in the TRANS_LOG record of the payload; false (and an error logged) when
        /// there is no such record.
        /// </summary>
        public bool WriteResponseAndExitCodeInTransLog(string payloadId, string responseFile, int exitCode)
        {
            try
            {
                int rows = Execute("UPDATE TRANS_LOG SET ResponseFile = {0}, ResponseControlNumber = {1}, ExitCode = {2} WHERE PayloadID = {3}",
                    responseFile, X12FileReader.GroupControlNumber(responseFile), exitCode, payloadId);
                if (rows == 0) LogUtil.Current?.ErrorMessage("There is no TRANS_LOG record with PayloadID '" + payloadId + "'.");
                return rows > 0;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>Marks the TRANS_LOG records whose response has this group control number with the 999's result.</summary>
        internal bool WriteAcknowledgmentInTransLog(string groupControlNumber, string result, string ackFile)
        {
            return Execute("UPDATE TRANS_LOG SET AckStatus = {0}, AckFile = {1} WHERE ResponseControlNumber = {2}",
                result, ackFile, groupControlNumber) > 0;
        }

        /// <summary>The TRANS_LOG records with these values; an empty value matches every record.</summary>
        internal DataTable ReadTransLog(string transactionId, string transactionType, string tradingPartnerId)
        {
            return Read("SELECT * FROM TRANS_LOG WHERE ({0} = '' OR TransactionID = {1}) AND ({2} = '' OR TransactionType = {3})"
                + " AND ({4} = '' OR TradingPartnerID = {5}) ORDER BY ID",
                transactionId, transactionId, transactionType, transactionType, tradingPartnerId, tradingPartnerId);
        }

        /// <summary>The rows the query gives, null (and the error logged) when it fails.</summary>
        private DataTable Read(string sql, params object[] values)
        {
            try
            {
                using (DbCommand command = Command(sql, values))
                {
                    if (command == null) return null;
                    var table = new DataTable();
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        table.Load(reader);
                    }
                    return table;
                }
            }
            catch (Exception ex)
            {
                LogUtil.Current?.ErrorMessage(ex);
                return null;
            }
        }

        /// <summary>The number of rows changed, -1 (and the error logged) when the command fails.</summary>
        private int Execute(string sql, params object[] values)
        {
            try
            {
                using (DbCommand command = Command(sql, values))
                {
                    return command == null ? -1 : command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                LogUtil.Current?.ErrorMessage(ex);
                return -1;
            }
        }

        /// <summary>DatabaseUtil's parameter command, on the connection of the settings (opened when needed); null when it cannot be opened.</summary>
        private DbCommand Command(string sql, object[] values)
        {
            return OpenDataConnection() ? ParameterCommand(sql, values) : null;
        }
    }
}
