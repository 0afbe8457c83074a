using System;
using System.IO;
using HIPAABase.License;
using Xunit;

// The program keeps its state in statics (settings, log, parsed records), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HIPAAClaimStatusResponder.Tests
{
    /// <summary>
    /// What the tests share: the licence a test makes, and a fresh folder for files.
    /// Each area may add its own members in a file of its own (the class is partial).
    /// </summary>
    internal static partial class TestSupport
    {
        /// <summary>Tests begin behind the licence check: only a test makes a licensed object.</summary>
        public static void Licensed()
        {
            Program.License = new ProgramLicense(true);
        }

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "hipaa_cs_tests", Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
