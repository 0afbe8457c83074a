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

    public static class FrmDelimiters
    {
        public static string GetSS()
        {
            throw new NotImplementedException();
        }
    }
}
