// Stand-in for the maker's help launcher (HIPAABase.HelpBase), which is not available. The help
// file itself belongs to the Windows help viewer, a host program that is not rebuilt: when the
// file is there it is opened on the topic with the system's help viewer (under Mono the one
// MONO_HELP_VIEWER names), otherwise the user is told what is missing.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using HIPAABase.Messages;

namespace HIPAABase
{
    public class HelpBase
    {
        protected static string _helpPath = "";

        public static string HelpPath
        {
            get { return _helpPath; }
        }

        public static void ShowHelp(Control owner, string topic)
        {
            if (string.IsNullOrEmpty(_helpPath) || !File.Exists(_helpPath))
            {
                HIPAAMessageBox.ShowInformation("The help file '" + _helpPath + "' was not found, so the topic '" + topic + "' cannot be shown.", "Help");
                return;
            }
            try
            {
                Help.ShowHelp(owner, _helpPath, topic);
            }
            catch (Exception)
            {
                Process.Start(_helpPath);
            }
        }
    }
}
