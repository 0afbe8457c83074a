using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using HIPAAUtilities;
using HIPAAUtilities.CreateFiles;
using HIPAAUtilities.Database;

namespace HIPAAClaimStatusResponder.Tests
{
    /// <summary>What the response tests share: the settings, the dialogs the code opens, the segments of a file.</summary>
    internal static partial class TestSupport
    {
        /// <summary>
        /// The test database with one company and the source tables (every field mapped; a 277
        /// header needs them), an outbox and a processed folder in a new folder (returned), no
        /// default status, the default delimiters.
        /// </summary>
        public static string UseResponseSettings()
        {
            UseTestDatabase();
            Execute("INSERT INTO COMPANY_SETUP (SourceName, EntityType, SourceEntityID, SourceIDQual, SourceID, EDINO, Contact, Tel, FileID)"
                + " VALUES ('ACME HEALTH PLAN', 'PR-Payer', 'PR', 'PI', '12345', 'ACMEPAYER', 'CLAIMS DESK', '8005551234', 'ACME')");
            string dir = NewFolder();
            Directory.CreateDirectory(Path.Combine(dir, "outbox"));
            Directory.CreateDirectory(Path.Combine(dir, "processed"));
            Registry276 reg = Registry276.GetRegistryWrapper();
            reg["Outbox"] = Path.Combine(dir, "outbox");
            reg["ProcessedFilesDir"] = Path.Combine(dir, "processed");
            reg["OutputMode"] = "10000";
            reg["UseDefault"] = "No";
            reg["UseSourceTables"] = true;
            reg["UseClaimMasterTables"] = false;
            reg["ClaimStatusSourceHeader"] = "EDI_ClaimStatusSourceHeader";
            reg["ClaimStatusSourceDetail"] = "EDI_ClaimStatusSourceDetail";
            var fields = new SqlFieldsCS(false);
            using (var header = new TreeView())
            using (var detail = new TreeView())
            {
                fields.FillTreeViewStoredCSHeader(header);
                fields.FillTreeViewStoredCSDetail(detail);
                SQLSetupUtil.SelectAll(header);
                SQLSetupUtil.SelectAll(detail);
                reg.SetFieldInArray("SourceHeaderFields", SQLSetupUtil.CheckedNodesInArrays(header));
                reg.SetFieldInArray("SourceDetailFields", SQLSetupUtil.CheckedNodesInArrays(detail));
            }
            reg["SaveResponse"] = false;
            reg["ReplaceSubscriberPatientInfo"] = false;
            reg["ReplaceClaimServiceDates"] = false;
            reg["ProcessedFilesAction"] = null;
            reg["EdiExchangeIsUsed"] = false;
            reg[EdiDelimiters.ElementKey] = null;
            reg[EdiDelimiters.SubElementKey] = null;
            reg[EdiDelimiters.SegmentKey] = null;
            return dir;
        }

        /// <summary>A copy of a TestData/resp file in the given folder.</summary>
        public static string RespTestFile(string name, string dir)
        {
            string copy = Path.Combine(dir, name);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "resp", name), copy);
            return copy;
        }

        /// <summary>Runs action on the window T once the code under test shows it (modally).</summary>
        public static void WhenWindowShown<T>(Action<T> action) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        public static T ControlNamed<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>The segments of an X12 file, each split into its elements, with the delimiters its ISA gives.</summary>
        public static List<string[]> X12Segments(string file)
        {
            string text = File.ReadAllText(file).Replace("\r", "").Replace("\n", "");
            char element = text[3];
            char terminator = text[105];
            return text.Split(new[] { terminator }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split(element)).ToList();
        }

        public static string[] X12Segment(List<string[]> segments, string id, int occurrence = 1)
        {
            return segments.Where(s => s[0] == id).Skip(occurrence - 1).First();
        }
    }
}
