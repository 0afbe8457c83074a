using System;
using System.IO;
using System.Reflection;
using EDI_Exchange.Classes;
using HIPAAClaimStatus.Classes;
using HIPAAUtilities;
using Xunit;

namespace HIPAAClaimStatusResponder.Tests
{
    /// <summary>The command line and the EDI exchange (files in TestData/exch).</summary>
    public class ExchangeTests
    {
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "exch");

        private static long LogMark()
        {
            string log = LogCS.Instance.LogFilePath;
            return File.Exists(log) ? new FileInfo(log).Length : 0;
        }

        private static string LogSince(long mark)
        {
            using (var stream = new FileStream(LogCS.Instance.LogFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(mark, SeekOrigin.Begin);
                return new StreamReader(stream).ReadToEnd();
            }
        }

        private static void CommandLine(params string[] args)
        {
            typeof(Program).GetMethod("WorkWithCommandLine", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        [Fact]
        public void ComplianceCheckPassesAGood277AndReportsABrokenOne()
        {
            long mark = LogMark();
            var check = new ComplianceCheck();

            Assert.True(check.ProcessOutgoingFile(Path.Combine(Data, "good.277"), out bool goodError));
            Assert.False(goodError);
            Assert.False(check.ProcessOutgoingFile(Path.Combine(Data, "broken.277"), out bool brokenError));
            Assert.True(brokenError);

            string log = LogSince(mark);
            Assert.Contains("Compliance check of file good.277 passed.", log);
            Assert.Contains("SE01 is 17, but the number of segments in transaction set 0001 (ST to SE) is 16.", log);
            Assert.Contains("IEA02 '555000009' does not match ISA13 '555000001'.", log);
            Assert.Contains("Compliance check of file broken.277 failed.", log);
        }

        [Fact]
        public void CommandLineArgumentRules()
        {
            try
            {
                // Main joins the arguments and splits them on commas; a trailing DebugMode item
                // sets debug mode and is dropped, so the soap payload id stays the third item.
                var main = typeof(Program).Assembly.EntryPoint;
                Assert.Equal(-1, (int)main.Invoke(null, new object[] { new[] { "soap,", "in.276,", "P1,", "DebugMode:True" } }));
                Assert.True(LogUtil.DebugMode);
                Assert.True(LogUtil.MultipleProcessing);
                Assert.Equal("P1", LogUtil.PayloadId.Trim());

                // Behind the licence, too few items are logged as an error, which makes the exit code -1.
                TestSupport.Licensed();
                long mark = LogMark();
                CommandLine("soap,in.276,DebugMode:False");
                CommandLine("in.276");
                Assert.False(LogUtil.DebugMode);
                Assert.Equal(2, LogSince(mark).Split(new[] { "Not enough parameters in command." }, StringSplitOptions.None).Length - 1);
                Assert.True(LogUtil.ErrorsHappened);
            }
            finally
            {
                LogUtil.DebugMode = LogUtil.MultipleProcessing = false;
                LogUtil.PayloadId = LogUtil.WrittenAt = "";
            }
        }
    }
}
