using System;
using System.Data;
using System.Reflection;
using Xunit;

namespace HIPAAClaimStatusResponder.Tests
{
    /// <summary>The database jobs (issue 4), on the test database.</summary>
    public class DatabaseTests
    {
        private static void RunCommandLine(string command)
        {
            typeof(Program).GetMethod("WorkWithCommandLine", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new[] { command } });
        }

        [Fact]
        public void CommandLineExportStoresEveryRequestOfTheFile()
        {
            TestSupport.UseTestDatabase();
            TestSupport.SelectAllRequestFields();
            TestSupport.Licensed();
            string file = TestSupport.DbTestFile("requests.276");
            Func<string> log = TestSupport.WatchLog();

            RunCommandLine(file + ",Y");

            DataTable header = TestSupport.Query("SELECT * FROM EDI_ClaimStatusHeader ORDER BY ID");
            Assert.Equal(2, header.Rows.Count);
            DataRow first = header.Rows[0];
            Assert.Equal("DBTEST0001", first["TransactionID"]);
            Assert.Equal("CLM0001", first["TraceNumber"]);
            Assert.Equal("SUBMITTER01", first["TradingPartnerID"]);
            Assert.Equal("ACME HEALTH PLAN", first["PayerName"]);
            Assert.Equal("GOOD CLINIC", first["ProviderName"]);
            Assert.Equal("SMITH", first["SubscriberName"]);
            Assert.Equal("SUB001", first["SubscriberID"]);
            Assert.Equal(new DateTime(1970, 1, 1), first["SubscriberBirthDate"]);
            Assert.Equal("PAYERCLM1", first["PayerClaimNo"]);
            Assert.Equal("PAT001", first["PatientControlNo"]);
            Assert.Equal(150m, first["ClaimCharges"]);
            Assert.Equal(new DateTime(2024, 1, 2), first["ServiceDateFrom"]);
            Assert.Equal(new DateTime(2024, 1, 3), first["ServiceDateTo"]);
            Assert.Equal(DateTime.Today, first["ProcessDate"]);
            Assert.Equal(DBNull.Value, first["ResponseFlag"]);
            Assert.Equal("O'NEIL", header.Rows[1]["SubscriberName"]);
            Assert.Equal(75.5m, header.Rows[1]["ClaimCharges"]);
            Assert.Contains("2 Claim Status Request Records have been exported to database", log());
        }
    }
}
