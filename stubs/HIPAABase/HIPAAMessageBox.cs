// Stand-in for the maker's message box wrappers (HIPAABase.Messages.HIPAAMessageBox), which are not
// available. With no form visible (command-line mode, tests) the message goes to the log instead
// of a dialog, so nothing blocks.
using System.Windows.Forms;
using HIPAAUtilities;

namespace HIPAABase.Messages
{
    public static class HIPAAMessageBox
    {
        private static DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (!LogUtil.FormIsVisible)
            {
                LogUtil.Current?.LogEvent((string.IsNullOrEmpty(caption) ? "" : caption + ": ") + message);
                return buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
            }
            return MessageBox.Show(message, string.IsNullOrEmpty(caption) ? Application.ProductName : caption, buttons, icon);
        }

        public static void ShowError(string message, string caption)
        {
            Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowWarning(string message, string caption)
        {
            Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void ShowInformation(string message)
        {
            ShowInformation(message, "");
        }

        public static void ShowInformation(string message, string caption)
        {
            Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowSuccess(string message, string caption)
        {
            Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowConfirmation(string message, string caption, MessageBoxButtons buttons)
        {
            return Show(message, caption, buttons, MessageBoxIcon.Question);
        }
    }
}
