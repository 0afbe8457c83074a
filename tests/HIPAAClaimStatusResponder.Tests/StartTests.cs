using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HIPAABase.License;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder;
using Xunit;

namespace HIPAAClaimStatusResponder.Tests
{
    public class StartTests
    {
        [Fact]
        public void CommandLineWithoutLicenseProcessesNothingAndExitsMinusOne()
        {
            string file = Path.Combine(Path.GetTempPath(), "start_test_" + Path.GetRandomFileName() + ".276");
            File.WriteAllText(file, "not read");
            string log = LogCS.Instance.LogFilePath;
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;

            var main = typeof(Frm276).Assembly.EntryPoint;
            int exitCode = (int)main.Invoke(null, new object[] { new[] { file + ",Y" } });

            Assert.Equal(-1, exitCode);
            string written;
            using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(before, SeekOrigin.Begin);
                written = new StreamReader(stream).ReadToEnd();
            }
            Assert.Contains(ProgramLicense.NoLicenseMessage, written);
            Assert.DoesNotContain("Processing of '", written);
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void MainWindowOpensBehindTheLicense()
        {
            TestSupport.Licensed();
            using (var frm = new Frm276())
            {
                Assert.NotNull(frm.Grid);
                Assert.Contains(frm.Grid, frm.Controls.Find("pnlGrid", true).Single().Controls.Cast<Control>());
                var menu = frm.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Select(m => m.Text.Replace("&", "")).ToList();
                Assert.Equal(new[] { "File", "Setup", "Import", "Code Sets", "Help" }, menu);
            }
        }
    }
}
