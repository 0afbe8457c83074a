// Stand-ins for the maker's shared windows (HIPAAUtilities), which are not available.
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace HIPAAUtilities
{
    public class FrmHipaaPrintPreview : Form
    {
        private readonly LogUtil log;
        private readonly RegistryUtil reg;

        public FrmHipaaPrintPreview(LogUtil log, RegistryUtil reg)
        {
            this.log = log;
            this.reg = reg;
        }

        public PrintDocument Document { get; set; }
    }

    public class FrmViewTransLog : Form
    {
        public void SetFilterValues(string transactionId, string transactionType, string tradingPartnerId)
        {
            throw new NotImplementedException();
        }

        public void ShowResults()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>The delimiters used in created files, kept in the settings.</summary>
    public static class FrmDelimiters
    {
        /// <summary>The setting that holds the sub-element separator.</summary>
        public const string SubElementSeparatorKey = "SubElementSeparator";

        /// <summary>The saved sub-element separator, or ":" when none is saved.</summary>
        public static string GetSS()
        {
            string ss = RegistryUtil.GetRegistryWrapper()?.RegistryValue(SubElementSeparatorKey) ?? "";
            return ss == "" ? ":" : ss;
        }
    }
}
