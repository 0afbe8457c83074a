/*
 * Two xunit tests of the program's start. The first calls the assembly's entry point with a file
 * argument and no license set up. It expects exit code -1, the no-license message in the log, no
 * processing line and the file left where it was. The second calls TestSupport.Licensed first,
 * then builds the main form and checks its grid's parent and its top menu order.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HIPAABase.License;
using HIPAAClaimStatusResponder;
using Xunit;

namespace HIPAAClaimStatusResponder.Tests
{
    public class StartTests
    {
        [Fact]
        public void CommandLineWithoutLicenseProcessesNothingAndExitsMinusOne()
        {
            // The random name keeps runs apart. The content is never read, so any text will do.
            string file = Path.Combine(Path.GetTempPath(), "start_test_" + Path.GetRandomFileName() + ".276");
            File.WriteAllText(file, "not read");
            // The log is watched before Main runs, so the returned function gives only what this
            // run writes.
            var log = TestSupport.WatchLog();

            var main = typeof(Frm276).Assembly.EntryPoint;
            // Main gets one argument, the path followed by ",Y". It is called by reflection with a
            // null target because it is static, and the int cast takes its exit code.
            int exitCode = (int)main.Invoke(null, new object[] { new[] { file + ",Y" } });

            Assert.Equal(-1, exitCode);
            string written = log();
            Assert.Contains(ProgramLicense.NoLicenseMessage, written);
            Assert.DoesNotContain("Processing of '", written);
            // The file has to still be there, so nothing moved or deleted it.
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void MainWindowOpensBehindTheLicense()
        {
            TestSupport.Licensed();
            using (var frm = new Frm276())
            {
                Assert.NotNull(frm.Grid);
                // Single fails if no control or several controls are named pnlGrid. Contains
                // checks the panel's direct children only.
                Assert.Contains(frm.Grid, frm.Controls.Find("pnlGrid", true).Single().Controls.Cast<Control>());
                // "&" marks a mnemonic key in menu text, so it is stripped before comparing. The
                // Cast throws if a top item is not a ToolStripMenuItem.
                var menu = frm.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Select(m => m.Text.Replace("&", "")).ToList();
                Assert.Equal(new[] { "File", "Setup", "Import", "Code Sets", "Help" }, menu);
            }
        }
    }
}
