/*
 * Sets the inherited help path to a file in the Help folder under the application's startup
 * directory.
 */
using HIPAABase;
using System.Windows.Forms;

namespace HIPAAClaimStatusResponder.Classes
{
    internal class Help276:HelpBase
    {
        public static void SetHelp()
        {
            _helpPath = Application.StartupPath + @"\Help\HIPAAClaimStatusResponder.chm";
        }
    }
}
