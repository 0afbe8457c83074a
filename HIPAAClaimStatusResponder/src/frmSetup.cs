/*
 * Loads program settings from a registry wrapper into the dialog's controls on Load and writes
 * them back on Save. When the EDI exchange is used, the constructor hides both folder pickers,
 * widens the two folder boxes and makes them read-only, and shows a link that opens the exchange
 * setup dialog, which then refills both boxes. Load binds the two code combo boxes first so that
 * stored default codes can be selected by value. The Move, Use default and Log check states decide
 * through CheckedChanged handlers which dependent controls are enabled, and most handlers log
 * exceptions instead of letting them escape.
 */
using System;
using System.Data;
using System.Windows.Forms;
using EDI_Exchange;
using EDI_Exchange.Classes;
using HIPAABase;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using HIPAAUtilities;

namespace HIPAAClaimStatusResponder
{
    public partial class frmSetup : Form
    {
        /// <summary>
        /// Settings store shared by Load, Save and GetFolderPath; an indexer result of null is
        /// treated as an unset key, which leaves the designer default in place.
        /// </summary>
        private readonly Registry276 _reg;
        /// <summary>
        /// Last folder picked in the browse dialog; GetFolderPath sets it and the click handlers
        /// assign its return value to it again.
        /// </summary>
        internal string FolderName;

        public frmSetup()
        {
            InitializeComponent();
            _reg = Registry276.GetRegistryWrapper();
            // In exchange mode the folders are owned by the exchange setup, so the box widths
            // absorb the hidden buttons: 5 + 586 and 80 + 511 both end at x = 591, where the
            // asterisks are moved.
            if (EdiExchange.EdiExchangeIsUsed)
            {
                lnkExchangeSetup.Visible = true;
                btnDirResFile.Visible = false;
                txtDirResFile.Width = 586;
                txtDirResFile.ReadOnly = true;
                txtDirResFile.Enabled = true;
                lblManDirResFile.Location = new System.Drawing.Point(591, lblManDirResFile.Location.Y);
                btnBrowse.Visible = false;
                txtMovedFileDir.Width = 511;
                txtMovedFileDir.ReadOnly = true;
                lblManProcessed.Location = new System.Drawing.Point(591, lblManProcessed.Location.Y);
            }

            // Delays are in milliseconds: the tip appears after 1 s and stays for 5 s.
            ToolTip toolTip = new ToolTip
            {
                AutoPopDelay = 5000,
                InitialDelay = 1000,
                ReshowDelay = 500,
                ShowAlways = true
            };
            toolTip.SetToolTip(chkReplaceSubscriberAndPatientInfo,
                "if Source tables have updated or corrected information , those values will flow into the 277");
            toolTip.SetToolTip(chkReplaceClaimServiceDates,
                "if Source tables have ServiceDateFrom or ServiceDateTo , those values will flow into the 277");
        }

        private void FrmSetup_Load(object sender, EventArgs e)
        {
            try
            {
                // Must run before SelectedValue is assigned below, or there are no rows for the
                // stored codes to match.
                BindComboValues();

                txtDirResFile.Text = EdiExchange.EdiExchangeIsUsed
                    ? FileNames.DefaultOutbox.GetOutboxDir()
                    : _reg.RegistryValue("Outbox");
                // The processed-file radio button that ends up checked decides, through
                // ShowMovedFileDir, whether the move folder box and browse button are enabled.
                EdiCommands.SetProcessedFilesSettings(_reg,optDelete,optMove,optLeave);

                txtMovedFileDir.Text = EdiExchange.EdiExchangeIsUsed
                    ? EdiExchange.GetProcessedFileDir()
                    : _reg.RegistryValue("ProcessedFilesDir");
                // Any stored value other than "Red" selects Black; a missing key leaves both
                // buttons as the designer set them.
                if (_reg["Screen"] != null)
                {
                    if (_reg["Screen"].ToString() == "Red")
                    {
                        optScreenRed.Checked = true;
                    }
                    else
                    {
                        optScreenBlack.Checked = true;
                    }
                }
                if (_reg["Print"] != null)
                {
                    if (_reg["Print"].ToString() == "Red")
                    {
                        optPaperRed.Checked = true;
                    }
                    else
                    {
                        optPaperBlack.Checked = true;
                    }
                }
                // SelectedValue is matched against the item column, which holds the bare code
                // written by Save.
                if (_reg["CategoryDefault"] != null)
                {
                    cmbCategory.SelectedValue = _reg["CategoryDefault"];
                }
                if (_reg["StatusDefault"] != null)
                {
                    cmbStatus.SelectedValue = _reg["StatusDefault"];
                }
                if (_reg["UseDefault"] != null)
                {
                    // Only the exact string "Yes" checks the box; checking it raises
                    // ChkUseDefault_CheckedChanged, which enables the two combo boxes.
                    chkUseDefault.Checked = _reg["UseDefault"].ToString() == "Yes";
                }
                if (_reg["ReplaceSubscriberPatientInfo"] != null)
                {
                    // Convert.ToBoolean on a stored string other than "True" or "False" throws a
                    // FormatException, which skips every setting after this one.
                    chkReplaceSubscriberAndPatientInfo.Checked =
                        Convert.ToBoolean(_reg["ReplaceSubscriberPatientInfo"]);
                }
                if (_reg["ReplaceClaimServiceDates"] != null)
                {
                    chkReplaceClaimServiceDates.Checked = Convert.ToBoolean(_reg["ReplaceClaimServiceDates"]);
                }
                chkLog.Checked = _reg.BooleanValue("Log276");
                chkRecordsOnlyInLog.Checked = _reg.BooleanValue("RecordsOnlyInLog");
                // Mirrors ChkLog_CheckedChanged so the initial state follows the same rule.
                chkRecordsOnlyInLog.Enabled = chkLog.Checked;
                if (_reg["NeverCheckForUpdate"] != null)
                {
                    chkUpdate.Checked = Convert.ToBoolean(_reg["NeverCheckForUpdate"]);
                }
            }
            catch (Exception exception)
            {
                // Controls set before the failure keep their loaded values; the rest keep designer
                // defaults.
                LogCS.Instance.ErrorMessage(exception);
            }
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimmed first so a whitespace-only path counts as empty when Move is chosen.
                txtMovedFileDir.Text = txtMovedFileDir.Text.Trim();
                if (optMove.Checked && string.IsNullOrEmpty(txtMovedFileDir.Text))
                {
                    HIPAABase.Messages.HIPAAMessageBox.ShowWarning("Please select the directory to write move processed files",
                        "");
                    return;
                }
                txtDirResFile.Text = txtDirResFile.Text.Trim();
                // Nothing is saved unless a response folder is present; in exchange mode neither
                // folder is written here because the exchange setup holds them.
                if (txtDirResFile.Text != "")
                {
                    if (!EdiExchange.EdiExchangeIsUsed) _reg["Outbox"] = txtDirResFile.Text;
                    if (!EdiExchange.EdiExchangeIsUsed) _reg["ProcessedFilesDir"] = txtMovedFileDir.Text;
                    _reg["Log276"] = chkLog.Checked;
                    _reg["RecordsOnlyInLog"] = chkRecordsOnlyInLog.Checked;
                    // Applied to the running session as well as stored, so logging changes take
                    // effect without a restart.
                    HIPAAUtilities.LogUtil.WriteLog = chkLog.Checked;
                    LogCS.Instance.WithoutMessage = chkRecordsOnlyInLog.Checked;
                    EdiCommands.SaveProcessedFilesSettings(_reg,optDelete,optMove);
                    _reg["Screen"] = optScreenRed.Checked
                        ? "Red"
                        : "Black";
                    if (optPaperRed.Checked)
                        _reg["Print"] = "Red";
                    else
                        _reg["Print"] = "Black";

                    // The combo text has the form "code - description" from BindComboValues; only
                    // the part before the separator is kept so Load can find the row again by its
                    // item value.
                    _reg["CategoryDefault"] = Unidata.Field(cmbCategory.Text, "-", 1).Trim();
                    _reg["StatusDefault"] = Unidata.Field(cmbStatus.Text, "-", 1).Trim();
                    // Stored as "Yes"/"No" strings, unlike the boolean settings around it, because
                    // Load compares against "Yes".
                    _reg["UseDefault"] = chkUseDefault.CheckState == CheckState.Checked ? "Yes" : "No";
                    _reg["ReplaceSubscriberPatientInfo"] = chkReplaceSubscriberAndPatientInfo.Checked;
                    _reg["ReplaceClaimServiceDates"] = chkReplaceClaimServiceDates.Checked;
                    _reg["NeverCheckForUpdate"] = chkUpdate.Checked;
                    // Shown only after every write succeeded; an exception above skips the message
                    // and leaves the form open.
                    HIPAABase.Messages.HIPAAMessageBox.ShowInformation("Records Saved Successfully", "");
                    Close();
                }
                else
                {
                    // Reached when the response folder box is empty after trimming.
                    HIPAABase.Messages.HIPAAMessageBox.ShowWarning(
                        "Please select the directories to write response, move processed files and for new files", "");
                }
            }
            catch (Exception exception)
            {
                LogCS.Instance.ErrorMessage(exception);
            }
        }

        /// <summary>
        /// The dialog starts at the stored Outbox folder, or at the current directory when none is
        /// stored, for both callers. Returns "" on cancel and leaves FolderName unchanged then.
        /// </summary>
        protected string GetFolderPath(bool outbox)
        {
            using (FolderBrowserDialog folderDlg = new FolderBrowserDialog
            {
                SelectedPath = _reg["Outbox"] != null && (string) _reg["Outbox"] != ""
                    ? (string) _reg["Outbox"]
                    : Environment.CurrentDirectory
            })
            {
                if (folderDlg.ShowDialog(this) != DialogResult.OK)
                {
                    return "";
                }

                // A response folder is written to the registry as soon as the dialog is confirmed,
                // whether or not Save follows.
                if (outbox) _reg["Outbox"] = folderDlg.SelectedPath;
                FolderName = folderDlg.SelectedPath;
            }

            return FolderName;
        }

        private void BindComboValues()
        {
            try
            {
                int i = 0;
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add("item");
                dataTable.Columns.Add("value");
                // For each key K the new row gets K in "item" and "K - " plus its lookup text in
                // "value"; i is the index of the row just added.
                foreach (string key in DictionariesCS.StatusCategory.Keys)
                {
                    dataTable.Rows.Add();
                    dataTable.Rows[i]["item"] = key;
                    dataTable.Rows[i]["value"] = key + " - " +
                                                 DictionariesMethods.RefLookUpInDict(DictionariesCS.StatusCategory, key);
                    i++;
                }

                cmbCategory.DataSource = dataTable;
                // The list shows the combined text, while SelectedValue reads and writes the bare
                // code.
                cmbCategory.DisplayMember = dataTable.Columns["value"].ToString();
                cmbCategory.ValueMember = dataTable.Columns["item"].ToString();

                // Reset because i indexes rows of the new status table, not the category table.
                i = 0;
                DataTable dataTableStatus = new DataTable();
                dataTableStatus.Columns.Add("item");
                dataTableStatus.Columns.Add("value");
                foreach (string key in DictionariesCS.ClaimStatusCode.Keys)
                {
                    dataTableStatus.Rows.Add();
                    dataTableStatus.Rows[i]["item"] = key;
                    dataTableStatus.Rows[i]["value"] = key + " - " +
                                                       DictionariesMethods.RefLookUpInDict(
                                                           DictionariesCS.ClaimStatusCode, key);
                    i++;
                }

                cmbStatus.DataSource = dataTableStatus;
                cmbStatus.DisplayMember = dataTableStatus.Columns["value"].ToString();
                cmbStatus.ValueMember = dataTableStatus.Columns["item"].ToString();
            }
            catch (Exception exception)
            {
                LogCS.Instance.ErrorMessage(exception);
            }
        }

        /// <summary>
        /// The default codes can be edited only while defaults are in use; Save stores them either
        /// way.
        /// </summary>
        private void ChkUseDefault_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkUseDefault.Checked)
                {
                    cmbCategory.Enabled = true;
                    cmbStatus.Enabled = true;
                }
                else
                {
                    cmbCategory.Enabled = false;
                    cmbStatus.Enabled = false;
                }
            }
            catch (Exception exception)
            {
                LogCS.Instance.ErrorMessage(exception);
            }
        }

        private void BtnDirResFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancelling the dialog returns "", which leaves the current text.
                FolderName = GetFolderPath(true);
                if (FolderName != "") txtDirResFile.Text = FolderName;
            }
            catch (Exception exception)
            {
                LogCS.Instance.ErrorMessage(exception.Message);
            }
        }

        private void BtnDirProFile_Click(object sender, EventArgs e)
        {
            try
            {
                FolderName = GetFolderPath(false);
                if (FolderName != "") txtMovedFileDir.Text = FolderName;
            }
            catch (Exception exception)
            {
                LogCS.Instance.ErrorMessage(exception.Message);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception exception)
            {
                LogCS.Instance.ErrorMessage(exception.Message);
            }
        }

        /// <summary>
        /// The Help button and F1 open the same page.
        /// </summary>
        private void ShowHelp()
        {
            HelpBase.ShowHelp(this, "Othersetup.htm");
        }

        private void BtnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void FrmSetup_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        /// <summary>
        /// The move folder is editable and marked mandatory only while Move is checked; all three
        /// radio buttons call this, so any switch re-evaluates it.
        /// </summary>
        private void ShowMovedFileDir()
        {
            var optMoveChecked = optMove.Checked;
            txtMovedFileDir.Enabled = optMoveChecked;
            btnBrowse.Enabled = optMoveChecked;
            lblManProcessed.Visible = optMoveChecked;
        }

        private void OptLeave_CheckedChanged(object sender, EventArgs e)
        {
            ShowMovedFileDir();
        }

        private void OptMove_CheckedChanged(object sender, EventArgs e)
        {
            ShowMovedFileDir();
        }

        private void OptDelete_CheckedChanged(object sender, EventArgs e)
        {
            ShowMovedFileDir();
        }

        /// <summary>
        /// Modal; afterwards both boxes are refreshed from the exchange setup's static values
        /// whether or not anything was changed there.
        /// </summary>
        private void LnkExchangeSetup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                FrmExchangeSetup frmExchangeSetup = new FrmExchangeSetup(false);
                frmExchangeSetup.ShowDialog(this);
                txtMovedFileDir.Text = FrmExchangeSetup.ProcessedFileDir;
                txtDirResFile.Text = FrmExchangeSetup.OutboxDir;
            }
            catch (Exception exception)
            {
                LogCS.Instance.ErrorMessage(exception);
            }
        }

        /// <summary>
        /// Unchecking Log also clears the errors-only option, so pop-ups can't be suppressed while
        /// no log is kept.
        /// </summary>
        private void ChkLog_CheckedChanged(object sender, EventArgs e)
        {
            chkRecordsOnlyInLog.Enabled = chkLog.Checked;
            if (!chkLog.Checked)
            {
                chkRecordsOnlyInLog.Checked = false;
            }
        }
    }
}
