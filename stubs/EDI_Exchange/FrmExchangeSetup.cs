// Stand-in for the EDI exchange's setup window (EDI_Exchange.FrmExchangeSetup), which is not
// available: whether the exchange is used, its inbox, outbox and processed folders, and the
// autoprocess choices, all kept in the registry.
using System;
using System.Drawing;
using System.Windows.Forms;
using EDI_Exchange.Classes;
using EDI_Exchange.Integration;
using HIPAAUtilities;

namespace EDI_Exchange
{
    public class FrmExchangeSetup : Form
    {
        private readonly CheckBox chkUsed;
        private readonly TextBox txtInbox;
        private readonly TextBox txtOutbox;
        private readonly TextBox txtProcessed;
        private readonly CheckBox chkExportToDb;
        private readonly CheckBox chkCreateResponse;

        /// <param name="flag">Not used by this stand-in.</param>
        public FrmExchangeSetup(bool flag)
        {
            Text = "EDI Exchange Setup";
            ClientSize = new Size(560, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            RegistryUtil reg = RegistryUtil.GetRegistryWrapper();
            chkUsed = AddCheckBox(this, "chkUsed", "Use the EDI exchange", 12, EdiExchange.EdiExchangeIsUsed);
            txtInbox = AddFolder("txtInbox", "Inbox:", 44, EdiExchange.GetInboxDir());
            txtOutbox = AddFolder("txtOutbox", "Outbox:", 76, OutboxDir);
            txtProcessed = AddFolder("txtProcessed", "Processed files:", 108, ProcessedFileDir);

            var grpAutoprocess = new GroupBox { Text = "Autoprocess", Location = new Point(12, 140), Size = new Size(536, 74) };
            Controls.Add(grpAutoprocess);
            chkExportToDb = AddCheckBox(grpAutoprocess, "chkExportToDb", "Export requests to the database", 20, reg != null && reg.BooleanValue(EdiAutoprocess.ExportKey));
            chkCreateResponse = AddCheckBox(grpAutoprocess, "chkCreateResponse", "Create responses (277) in the outbox", 46, reg != null && reg.BooleanValue(EdiAutoprocess.ResponseKey));

            var btnSave = new Button { Name = "btnSave", Text = "Save", Location = new Point(392, 224), Size = new Size(75, 25) };
            btnSave.Click += BtnSave_Click;
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(473, 224), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            Controls.Add(btnSave);
            Controls.Add(btnCancel);
            AcceptButton = btnSave;
            CancelButton = btnCancel;
        }

        public static string ProcessedFileDir
        {
            get { return EdiExchange.GetProcessedFileDir(); }
        }

        public static string OutboxDir
        {
            get { return FileNames.DefaultOutbox.GetOutboxDir(); }
        }

        private static CheckBox AddCheckBox(Control parent, string name, string text, int y, bool value)
        {
            var box = new CheckBox { Name = name, Text = text, Location = new Point(12, y), AutoSize = true, Checked = value };
            parent.Controls.Add(box);
            return box;
        }

        private TextBox AddFolder(string name, string caption, int y, string value)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(12, y + 3), AutoSize = true });
            var box = new TextBox { Name = name, Text = value, Location = new Point(110, y), Size = new Size(400, 20) };
            var browse = new Button { Text = "...", Location = new Point(516, y - 1), Size = new Size(32, 22) };
            browse.Click += (s, e) =>
            {
                using (var dialog = new FolderBrowserDialog { SelectedPath = box.Text })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK) box.Text = dialog.SelectedPath;
                }
            };
            Controls.Add(box);
            Controls.Add(browse);
            return box;
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            RegistryUtil reg = RegistryUtil.GetRegistryWrapper();
            reg[EdiExchange.UsedKey] = chkUsed.Checked;
            reg[EdiExchange.InboxKey] = txtInbox.Text.Trim();
            reg[EdiExchange.OutboxKey] = txtOutbox.Text.Trim();
            reg[EdiExchange.ProcessedKey] = txtProcessed.Text.Trim();
            reg[EdiAutoprocess.ExportKey] = chkExportToDb.Checked;
            reg[EdiAutoprocess.ResponseKey] = chkCreateResponse.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
