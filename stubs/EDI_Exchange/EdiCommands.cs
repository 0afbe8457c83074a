// Stand-in for the maker's EDI command helpers (EDI_Exchange.Classes.EdiCommands), which are not
// available: the processed-file choice (leave, move, delete) and the EDI file viewer.
using System;
using System.Windows.Forms;
using HIPAAUtilities;

namespace EDI_Exchange.Classes
{
    public static class EdiCommands
    {
        public enum ProcessedFilesAction
        {
            Leave,
            Move,
            Delete
        }

        private const string ActionKey = "ProcessedFilesAction";

        public static ProcessedFilesAction GetProcessedFilesAction(RegistryUtil reg)
        {
            ProcessedFilesAction action;
            return Enum.TryParse(reg.RegistryValue(ActionKey), out action) ? action : ProcessedFilesAction.Leave;
        }

        public static void SetProcessedFilesSettings(RegistryUtil reg, RadioButton optDelete, RadioButton optMove, RadioButton optLeave)
        {
            ProcessedFilesAction action = GetProcessedFilesAction(reg);
            optDelete.Checked = action == ProcessedFilesAction.Delete;
            optMove.Checked = action == ProcessedFilesAction.Move;
            optLeave.Checked = action == ProcessedFilesAction.Leave;
        }

        public static void SaveProcessedFilesSettings(RegistryUtil reg, RadioButton optDelete, RadioButton optMove)
        {
            reg[ActionKey] = (optDelete.Checked ? ProcessedFilesAction.Delete : optMove.Checked ? ProcessedFilesAction.Move : ProcessedFilesAction.Leave).ToString();
        }

        public static void ShowEditor(IWin32Window owner, ref string fileName, ref string shortFileName, string helpTopic, LogUtil log)
        {
            throw new NotImplementedException();
        }
    }
}
