using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HIPAAClaimStatus;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using HIPAAUtilities;
using HIPAAUtilities.Database;
using Xunit;

namespace HIPAAClaimStatusResponder.Tests
{
    /// <summary>The test database: MariaDB on this machine through ODBC, tables made by the program's scripts.</summary>
    internal static partial class TestSupport
    {
        public static readonly string[] ProgramTables =
        {
            "EDI_ClaimStatusHeader", "EDI_ClaimStatusDetail", "EDI_ClaimStatusSourceHeader", "EDI_ClaimStatusSourceDetail", "COMPANY_SETUP"
        };

        /// <summary>The database of env HIPAA_TEST_DB, by default hipaa_cs_test (user hipaa/hipaa).</summary>
        public static string TestDatabase
        {
            get
            {
                string name = Environment.GetEnvironmentVariable("HIPAA_TEST_DB");
                return string.IsNullOrEmpty(name) ? "hipaa_cs_test" : name;
            }
        }

        /// <summary>
        /// Points the connection settings at the test database (DSN-less ODBC, driver MariaDB
        /// Unicode, localhost) with the request tables under their default names, and, with
        /// createTables, drops the program's tables and creates them anew through Create Tables.
        /// </summary>
        public static void UseTestDatabase(bool createTables = true)
        {
            Registry276 reg = Registry276.GetRegistryWrapper();
            reg["Type"] = DatabaseSettings.OdbcType;
            reg["Server"] = "localhost";
            reg["Port"] = null;
            reg["DSN"] = null;
            reg["Driver"] = null;
            reg["Database"] = TestDatabase;
            reg["Username"] = "hipaa";
            reg["Password"] = "hipaa";
            reg["Tested"] = true;
            reg["ClaimHeader"] = "EDI_ClaimStatusHeader";
            reg["ClaimDetail"] = "EDI_ClaimStatusDetail";
            reg[CompanySetup.CompanyIdKey] = null;
            if (!createTables) return;

            foreach (string table in ProgramTables) Execute("DROP TABLE IF EXISTS " + table);
            using (var form = new FrmCreateTablesCS(DatabaseSettings.OdbcType, false))
            {
                Assert.Equal(5, Descendants(form).OfType<ScriptControl>().Count());
                foreach (ScriptControl script in Descendants(form).OfType<ScriptControl>())
                {
                    script.LoadScript(false, "");
                    Assert.True(script.RunScript(), "Create " + script.TableName);
                }
            }
        }

        /// <summary>Checks every request field in the program's trees and saves them as the field maps.</summary>
        public static void SelectAllRequestFields(bool responseFields = false)
        {
            var fields = new SqlFieldsCS(false);
            using (var header = new TreeView())
            using (var detail = new TreeView())
            {
                fields.FillTreeViewClaimHeader(header, responseFields);
                fields.FillTreeViewClaimDetail(detail, responseFields);
                SQLSetupUtil.SelectAll(header);
                SQLSetupUtil.SelectAll(detail);
                Registry276 reg = Registry276.GetRegistryWrapper();
                reg.SetFieldInArray("ClaimFields", SQLSetupUtil.CheckedNodesInArrays(header));
                reg.SetFieldInArray("ClaimDetailFields", SQLSetupUtil.CheckedNodesInArrays(detail));
                reg["SaveResponse"] = responseFields;
            }
            DatabaseCS.LoadCollections();
        }

        /// <summary>The field nodes (leaves) of a tree, in tree order.</summary>
        public static TreeNode[] FieldNodes(TreeView tree)
        {
            return AllNodes(tree.Nodes).Where(n => n.Nodes.Count == 0).ToArray();
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));
        }

        public static Control[] Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c))).ToArray();
        }

        private static string ConnectionString
        {
            get { return "Driver={MariaDB Unicode};Server=localhost;Database=" + TestDatabase + ";Uid=hipaa;Pwd=hipaa;"; }
        }

        /// <summary>Rows of the test database, read outside the program.</summary>
        public static DataTable Query(string sql)
        {
            using (var connection = new OdbcConnection(ConnectionString))
            using (var adapter = new OdbcDataAdapter(sql, connection))
            {
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        public static void Execute(string sql)
        {
            using (var connection = new OdbcConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new OdbcCommand(sql, connection)) command.ExecuteNonQuery();
            }
        }

        /// <summary>A copy of a TestData/db file in a new folder.</summary>
        public static string DbTestFile(string name)
        {
            string copy = Path.Combine(NewFolder(), name);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "db", name), copy);
            return copy;
        }

        /// <summary>What the log (the file README gives) got from now until the returned function is called.</summary>
        public static Func<string> WatchLog()
        {
            // The program's start makes its log, which message boxes write to while no form is visible.
            _ = LogCS.Instance;
            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HIPAAClaimStatusResponder", "HIPAAClaimStatusResponder.log");
            long start = File.Exists(log) ? new FileInfo(log).Length : 0;
            return () =>
            {
                using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    stream.Seek(start, SeekOrigin.Begin);
                    return new StreamReader(stream).ReadToEnd();
                }
            };
        }
    }
}
