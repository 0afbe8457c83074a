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

        /// <summary>
        /// Shows an X12 file one segment per line in a window where it can be edited and saved
        /// (Save As gives back the new names).
        /// </summary>
        public static void ShowEditor(IWin32Window owner, ref string fileName, ref string shortFileName, string helpTopic, LogUtil log)
        {
            string local = (fileName ?? "").Replace('\\', System.IO.Path.DirectorySeparatorChar);
            if (!System.IO.File.Exists(local))
            {
                log?.ErrorMessage("File '" + fileName + "' does not exist.");
                return;
            }
            using (var frm = new FrmEdiEditor(local, log))
            {
                frm.ShowDialog(owner);
                if (frm.FileName != local)
                {
                    fileName = frm.FileName;
                    shortFileName = System.IO.Path.GetFileName(frm.FileName);
                }
            }
        }
    }

    /// <summary>The EDI viewer: the segments of a file, one a line, with Save, Save As and Close.</summary>
    public class FrmEdiEditor : Form
    {
        private readonly LogUtil log;
        private readonly TextBox txtSegments;

        public FrmEdiEditor(string fileName, LogUtil log)
        {
            this.log = log;
            FileName = fileName;
            Text = "EDI File - " + System.IO.Path.GetFileName(fileName);
            Size = new System.Drawing.Size(800, 600);
            StartPosition = FormStartPosition.CenterParent;
            txtSegments = new TextBox
            {
                Name = "txtSegments",
                Multiline = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Dock = DockStyle.Fill,
                Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F),
                Text = SegmentLines(System.IO.File.ReadAllText(fileName))
            };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var btnClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            var btnSaveAs = new Button { Text = "Save As..." };
            var btnSave = new Button { Name = "btnSave", Text = "Save" };
            btnSave.Click += (s, e) => Save(FileName);
            btnSaveAs.Click += BtnSaveAs_Click;
            buttons.Controls.AddRange(new Control[] { btnClose, btnSaveAs, btnSave });
            Controls.Add(txtSegments);
            Controls.Add(buttons);
            CancelButton = btnClose;
            Shown += (s, e) => txtSegments.Select(0, 0);
        }

        /// <summary>The file shown; Save As changes it.</summary>
        public string FileName { get; private set; }

        /// <summary>
        /// One segment a line, each with its terminator. The terminator is the character after
        /// ISA16 (position 106); a file without an ISA is split on "~".
        /// </summary>
        public static string SegmentLines(string text)
        {
            text = text.Replace("\r", "").Replace("\n", "");
            string terminator = text.StartsWith("ISA") && text.Length > 105 ? text.Substring(105, 1) : "~";
            var lines = new System.Text.StringBuilder();
            foreach (string segment in text.Split(new[] { terminator }, StringSplitOptions.RemoveEmptyEntries))
            {
                lines.Append(segment).Append(terminator).Append(Environment.NewLine);
            }
            return lines.ToString();
        }

        private void Save(string fileName)
        {
            try
            {
                System.IO.File.WriteAllText(fileName, txtSegments.Text);
                FileName = fileName;
                Text = "EDI File - " + System.IO.Path.GetFileName(fileName);
                log?.LogEvent("File is saved: " + fileName);
            }
            catch (Exception ex)
            {
                log?.ErrorMessage(ex);
            }
        }

        private void BtnSaveAs_Click(object sender, EventArgs e)
        {
            using (var dlg = new SaveFileDialog { FileName = System.IO.Path.GetFileName(FileName), InitialDirectory = System.IO.Path.GetDirectoryName(FileName) })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK) Save(dlg.FileName);
            }
        }
    }
}
