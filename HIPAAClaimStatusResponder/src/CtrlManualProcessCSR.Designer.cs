namespace HIPAAClaimStatusResponder
{
    partial class CtrlManualProcessCSR
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grpResult = new System.Windows.Forms.GroupBox();
            this.btnLog = new System.Windows.Forms.Button();
            this.lblError = new System.Windows.Forms.Label();
            this.btnFindResponses = new System.Windows.Forms.Button();
            this.btnSendFile = new System.Windows.Forms.Button();
            this.btnReport = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnVEDIFile = new System.Windows.Forms.Button();
            this.btnMvProcFile = new System.Windows.Forms.Button();
            this.btnCrtRepFile = new System.Windows.Forms.Button();
            this.btnStartResp = new System.Windows.Forms.Button();
            this.dgvResults = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.grpSettings = new System.Windows.Forms.GroupBox();
            this.btnLoadMore = new System.Windows.Forms.Button();
            this.chkStatus = new System.Windows.Forms.CheckBox();
            this.btnApplyQuerySettings = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpQueryEnd = new System.Windows.Forms.DateTimePicker();
            this.dtpQueryStart = new System.Windows.Forms.DateTimePicker();
            this.chkPeriod = new System.Windows.Forms.CheckBox();
            this.txtLimit = new System.Windows.Forms.TextBox();
            this.chkLimit = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbDatabase = new System.Windows.Forms.RadioButton();
            this.rbFile = new System.Windows.Forms.RadioButton();
            this.lblWorkWith = new System.Windows.Forms.Label();
            this.Payer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Receiver = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Provider = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TradingPartnerID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProviderClaimID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Insured = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Amount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TransactionID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SendState = new System.Windows.Forms.DataGridViewImageColumn();
            this.ResponseID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResults)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.grpSettings.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpResult
            // 
            this.grpResult.Controls.Add(this.btnLog);
            this.grpResult.Controls.Add(this.lblError);
            this.grpResult.Controls.Add(this.btnFindResponses);
            this.grpResult.Controls.Add(this.btnSendFile);
            this.grpResult.Controls.Add(this.btnReport);
            this.grpResult.Controls.Add(this.btnRefresh);
            this.grpResult.Controls.Add(this.btnVEDIFile);
            this.grpResult.Controls.Add(this.btnMvProcFile);
            this.grpResult.Controls.Add(this.btnCrtRepFile);
            this.grpResult.Controls.Add(this.btnStartResp);
            this.grpResult.Controls.Add(this.dgvResults);
            this.grpResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.grpResult.ForeColor = System.Drawing.Color.Black;
            this.grpResult.Location = new System.Drawing.Point(3, 33);
            this.grpResult.Name = "grpResult";
            this.grpResult.Padding = new System.Windows.Forms.Padding(5, 5, 5, 45);
            this.grpResult.Size = new System.Drawing.Size(1252, 429);
            this.grpResult.TabIndex = 13;
            this.grpResult.TabStop = false;
            this.grpResult.Text = "List of Claim Results";
            // 
            // btnLog
            // 
            this.btnLog.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLog.Location = new System.Drawing.Point(958, 390);
            this.btnLog.Name = "btnLog";
            this.btnLog.Size = new System.Drawing.Size(49, 30);
            this.btnLog.TabIndex = 17;
            this.btnLog.Text = "Log";
            this.btnLog.UseVisualStyleBackColor = true;
            this.btnLog.Click += new System.EventHandler(this.btnLog_Click);
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.lblError.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblError.ForeColor = System.Drawing.Color.DarkRed;
            this.lblError.Location = new System.Drawing.Point(317, 66);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(340, 24);
            this.lblError.TabIndex = 16;
            this.lblError.Text = "Can't open connection to database!";
            this.lblError.Visible = false;
            // 
            // btnFindResponses
            // 
            this.btnFindResponses.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnFindResponses.Enabled = false;
            this.btnFindResponses.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnFindResponses.Location = new System.Drawing.Point(127, 390);
            this.btnFindResponses.Name = "btnFindResponses";
            this.btnFindResponses.Size = new System.Drawing.Size(150, 30);
            this.btnFindResponses.TabIndex = 15;
            this.btnFindResponses.Text = "Find Responses in DB";
            this.btnFindResponses.UseVisualStyleBackColor = true;
            this.btnFindResponses.Click += new System.EventHandler(this.BtnFindResponses_Click);
            // 
            // btnSendFile
            // 
            this.btnSendFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnSendFile.Enabled = false;
            this.btnSendFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnSendFile.Location = new System.Drawing.Point(812, 390);
            this.btnSendFile.Name = "btnSendFile";
            this.btnSendFile.Size = new System.Drawing.Size(140, 30);
            this.btnSendFile.TabIndex = 14;
            this.btnSendFile.Text = "Send Response File";
            this.btnSendFile.UseVisualStyleBackColor = true;
            this.btnSendFile.Click += new System.EventHandler(this.BtnSendFile_Click);
            // 
            // btnReport
            // 
            this.btnReport.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnReport.Enabled = false;
            this.btnReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnReport.Location = new System.Drawing.Point(433, 390);
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(120, 30);
            this.btnReport.TabIndex = 9;
            this.btnReport.Text = "View Report";
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Click += new System.EventHandler(this.BtnReport_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnRefresh.Enabled = false;
            this.btnRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnRefresh.Location = new System.Drawing.Point(1147, 390);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(100, 30);
            this.btnRefresh.TabIndex = 8;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.BtnRefresh_Click);
            // 
            // btnVEDIFile
            // 
            this.btnVEDIFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnVEDIFile.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnVEDIFile.Enabled = false;
            this.btnVEDIFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnVEDIFile.Location = new System.Drawing.Point(556, 390);
            this.btnVEDIFile.Name = "btnVEDIFile";
            this.btnVEDIFile.Size = new System.Drawing.Size(120, 30);
            this.btnVEDIFile.TabIndex = 7;
            this.btnVEDIFile.Text = "View EDI File ";
            this.btnVEDIFile.UseVisualStyleBackColor = true;
            this.btnVEDIFile.Click += new System.EventHandler(this.BtnVEDIFile_Click);
            // 
            // btnMvProcFile
            // 
            this.btnMvProcFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnMvProcFile.Enabled = false;
            this.btnMvProcFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnMvProcFile.Location = new System.Drawing.Point(679, 390);
            this.btnMvProcFile.Name = "btnMvProcFile";
            this.btnMvProcFile.Size = new System.Drawing.Size(130, 30);
            this.btnMvProcFile.TabIndex = 6;
            this.btnMvProcFile.Text = "Move Request File";
            this.btnMvProcFile.UseVisualStyleBackColor = true;
            this.btnMvProcFile.Click += new System.EventHandler(this.BtnMvProcFile_Click);
            // 
            // btnCrtRepFile
            // 
            this.btnCrtRepFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnCrtRepFile.Enabled = false;
            this.btnCrtRepFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnCrtRepFile.Location = new System.Drawing.Point(280, 390);
            this.btnCrtRepFile.Name = "btnCrtRepFile";
            this.btnCrtRepFile.Size = new System.Drawing.Size(150, 30);
            this.btnCrtRepFile.TabIndex = 5;
            this.btnCrtRepFile.Text = "Create Response File ";
            this.btnCrtRepFile.UseVisualStyleBackColor = true;
            this.btnCrtRepFile.Click += new System.EventHandler(this.BtnCrtRepFile_Click);
            // 
            // btnStartResp
            // 
            this.btnStartResp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnStartResp.Enabled = false;
            this.btnStartResp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnStartResp.Location = new System.Drawing.Point(4, 390);
            this.btnStartResp.Name = "btnStartResp";
            this.btnStartResp.Size = new System.Drawing.Size(120, 30);
            this.btnStartResp.TabIndex = 4;
            this.btnStartResp.Text = "Start Responses";
            this.btnStartResp.UseVisualStyleBackColor = true;
            this.btnStartResp.Click += new System.EventHandler(this.BtnStartRep_Click);
            // 
            // dgvResults
            // 
            this.dgvResults.AllowUserToAddRows = false;
            this.dgvResults.AllowUserToDeleteRows = false;
            this.dgvResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Payer,
            this.FileName,
            this.Receiver,
            this.Provider,
            this.TradingPartnerID,
            this.ProviderClaimID,
            this.Insured,
            this.Amount,
            this.Status,
            this.Id,
            this.TransactionID,
            this.SendState,
            this.ResponseID});
            this.dgvResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvResults.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvResults.Location = new System.Drawing.Point(5, 18);
            this.dgvResults.Name = "dgvResults";
            this.dgvResults.ReadOnly = true;
            this.dgvResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvResults.Size = new System.Drawing.Size(1242, 366);
            this.dgvResults.TabIndex = 0;
            this.dgvResults.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvResults_CellDoubleClick);
            this.dgvResults.SelectionChanged += new System.EventHandler(this.DgvResults_SelectionChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.grpSettings, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.grpResult, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1258, 575);
            this.tableLayoutPanel1.TabIndex = 14;
            // 
            // grpSettings
            // 
            this.grpSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.grpSettings.Controls.Add(this.btnLoadMore);
            this.grpSettings.Controls.Add(this.chkStatus);
            this.grpSettings.Controls.Add(this.btnApplyQuerySettings);
            this.grpSettings.Controls.Add(this.label1);
            this.grpSettings.Controls.Add(this.dtpQueryEnd);
            this.grpSettings.Controls.Add(this.dtpQueryStart);
            this.grpSettings.Controls.Add(this.chkPeriod);
            this.grpSettings.Controls.Add(this.txtLimit);
            this.grpSettings.Controls.Add(this.chkLimit);
            this.grpSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSettings.Location = new System.Drawing.Point(3, 468);
            this.grpSettings.Name = "grpSettings";
            this.grpSettings.Size = new System.Drawing.Size(1252, 104);
            this.grpSettings.TabIndex = 14;
            this.grpSettings.TabStop = false;
            this.grpSettings.Text = "Query Settings";
            // 
            // btnLoadMore
            // 
            this.btnLoadMore.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnLoadMore.Location = new System.Drawing.Point(688, 65);
            this.btnLoadMore.Name = "btnLoadMore";
            this.btnLoadMore.Size = new System.Drawing.Size(166, 30);
            this.btnLoadMore.TabIndex = 8;
            this.btnLoadMore.Text = "Load More Records";
            this.btnLoadMore.UseVisualStyleBackColor = true;
            this.btnLoadMore.Click += new System.EventHandler(this.BtnLoadMore_Click);
            // 
            // chkStatus
            // 
            this.chkStatus.AutoSize = true;
            this.chkStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chkStatus.Location = new System.Drawing.Point(12, 75);
            this.chkStatus.Name = "chkStatus";
            this.chkStatus.Size = new System.Drawing.Size(229, 20);
            this.chkStatus.TabIndex = 7;
            this.chkStatus.Text = "Show un-responded requests only";
            this.chkStatus.UseVisualStyleBackColor = true;
            // 
            // btnApplyQuerySettings
            // 
            this.btnApplyQuerySettings.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnApplyQuerySettings.Location = new System.Drawing.Point(875, 65);
            this.btnApplyQuerySettings.Name = "btnApplyQuerySettings";
            this.btnApplyQuerySettings.Size = new System.Drawing.Size(130, 30);
            this.btnApplyQuerySettings.TabIndex = 6;
            this.btnApplyQuerySettings.Text = "Apply changes";
            this.btnApplyQuerySettings.UseVisualStyleBackColor = true;
            this.btnApplyQuerySettings.Click += new System.EventHandler(this.BtnApplyQuerySettings_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(406, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "to";
            // 
            // dtpQueryEnd
            // 
            this.dtpQueryEnd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dtpQueryEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpQueryEnd.Location = new System.Drawing.Point(431, 47);
            this.dtpQueryEnd.Name = "dtpQueryEnd";
            this.dtpQueryEnd.Size = new System.Drawing.Size(100, 22);
            this.dtpQueryEnd.TabIndex = 4;
            // 
            // dtpQueryStart
            // 
            this.dtpQueryStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dtpQueryStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpQueryStart.Location = new System.Drawing.Point(300, 47);
            this.dtpQueryStart.Name = "dtpQueryStart";
            this.dtpQueryStart.Size = new System.Drawing.Size(100, 22);
            this.dtpQueryStart.TabIndex = 3;
            // 
            // chkPeriod
            // 
            this.chkPeriod.AutoSize = true;
            this.chkPeriod.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chkPeriod.Location = new System.Drawing.Point(12, 49);
            this.chkPeriod.Name = "chkPeriod";
            this.chkPeriod.Size = new System.Drawing.Size(289, 20);
            this.chkPeriod.TabIndex = 2;
            this.chkPeriod.Text = "Show records created during the period from";
            this.chkPeriod.UseVisualStyleBackColor = true;
            this.chkPeriod.CheckedChanged += new System.EventHandler(this.ChkPeriod_CheckedChanged);
            // 
            // txtLimit
            // 
            this.txtLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtLimit.Location = new System.Drawing.Point(300, 19);
            this.txtLimit.Name = "txtLimit";
            this.txtLimit.Size = new System.Drawing.Size(100, 22);
            this.txtLimit.TabIndex = 1;
            // 
            // chkLimit
            // 
            this.chkLimit.AutoSize = true;
            this.chkLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chkLimit.Location = new System.Drawing.Point(12, 20);
            this.chkLimit.Name = "chkLimit";
            this.chkLimit.Size = new System.Drawing.Size(277, 20);
            this.chkLimit.TabIndex = 0;
            this.chkLimit.Text = "Limit quantity of records to show at once to ";
            this.chkLimit.UseVisualStyleBackColor = true;
            this.chkLimit.CheckedChanged += new System.EventHandler(this.ChkLimit_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbDatabase);
            this.panel1.Controls.Add(this.rbFile);
            this.panel1.Controls.Add(this.lblWorkWith);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1252, 24);
            this.panel1.TabIndex = 9;
            // 
            // rbDatabase
            // 
            this.rbDatabase.AutoSize = true;
            this.rbDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbDatabase.ForeColor = System.Drawing.SystemColors.MenuText;
            this.rbDatabase.Location = new System.Drawing.Point(144, 3);
            this.rbDatabase.Name = "rbDatabase";
            this.rbDatabase.Size = new System.Drawing.Size(71, 17);
            this.rbDatabase.TabIndex = 2;
            this.rbDatabase.Text = "Database";
            this.rbDatabase.UseVisualStyleBackColor = true;
            // 
            // rbFile
            // 
            this.rbFile.AutoSize = true;
            this.rbFile.Checked = true;
            this.rbFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbFile.ForeColor = System.Drawing.SystemColors.MenuText;
            this.rbFile.Location = new System.Drawing.Point(86, 3);
            this.rbFile.Name = "rbFile";
            this.rbFile.Size = new System.Drawing.Size(45, 17);
            this.rbFile.TabIndex = 1;
            this.rbFile.TabStop = true;
            this.rbFile.Text = "File";
            this.rbFile.UseVisualStyleBackColor = true;
            this.rbFile.CheckedChanged += new System.EventHandler(this.RbFile_CheckedChanged);
            // 
            // lblWorkWith
            // 
            this.lblWorkWith.AutoSize = true;
            this.lblWorkWith.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblWorkWith.ForeColor = System.Drawing.SystemColors.MenuText;
            this.lblWorkWith.Location = new System.Drawing.Point(4, 4);
            this.lblWorkWith.Name = "lblWorkWith";
            this.lblWorkWith.Size = new System.Drawing.Size(69, 15);
            this.lblWorkWith.TabIndex = 0;
            this.lblWorkWith.Text = "Work with";
            // 
            // Payer
            // 
            this.Payer.HeaderText = "Payer";
            this.Payer.Name = "Payer";
            this.Payer.ReadOnly = true;
            this.Payer.Width = 160;
            // 
            // FileName
            // 
            this.FileName.HeaderText = "FileName";
            this.FileName.Name = "FileName";
            this.FileName.ReadOnly = true;
            // 
            // Receiver
            // 
            this.Receiver.HeaderText = "Receiver";
            this.Receiver.Name = "Receiver";
            this.Receiver.ReadOnly = true;
            this.Receiver.Width = 160;
            // 
            // Provider
            // 
            this.Provider.HeaderText = "Provider";
            this.Provider.Name = "Provider";
            this.Provider.ReadOnly = true;
            this.Provider.Width = 150;
            // 
            // TradingPartnerID
            // 
            this.TradingPartnerID.HeaderText = "TradingPartnerID";
            this.TradingPartnerID.Name = "TradingPartnerID";
            this.TradingPartnerID.ReadOnly = true;
            this.TradingPartnerID.Visible = false;
            // 
            // ProviderClaimID
            // 
            this.ProviderClaimID.HeaderText = "Provider's Claim ID";
            this.ProviderClaimID.Name = "ProviderClaimID";
            this.ProviderClaimID.ReadOnly = true;
            this.ProviderClaimID.Width = 160;
            // 
            // Insured
            // 
            this.Insured.HeaderText = "Insured";
            this.Insured.Name = "Insured";
            this.Insured.ReadOnly = true;
            this.Insured.Width = 120;
            // 
            // Amount
            // 
            this.Amount.HeaderText = "Amount";
            this.Amount.Name = "Amount";
            this.Amount.ReadOnly = true;
            // 
            // Status
            // 
            this.Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            // 
            // Id
            // 
            this.Id.HeaderText = "Id";
            this.Id.Name = "Id";
            this.Id.ReadOnly = true;
            this.Id.Visible = false;
            // 
            // TransactionID
            // 
            this.TransactionID.HeaderText = "Transaction ID";
            this.TransactionID.Name = "TransactionID";
            this.TransactionID.ReadOnly = true;
            this.TransactionID.Visible = false;
            // 
            // SendState
            // 
            this.SendState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.SendState.HeaderText = "S";
            this.SendState.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.SendState.Name = "SendState";
            this.SendState.ReadOnly = true;
            this.SendState.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SendState.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.SendState.Visible = false;
            this.SendState.Width = 20;
            // 
            // ResponseID
            // 
            this.ResponseID.HeaderText = "ResponseID";
            this.ResponseID.Name = "ResponseID";
            this.ResponseID.ReadOnly = true;
            this.ResponseID.Visible = false;
            // 
            // CtrlManualProcessCSR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CtrlManualProcessCSR";
            this.Size = new System.Drawing.Size(1258, 575);
            this.VisibleChanged += new System.EventHandler(this.CtrlManualProcessCSR_VisibleChanged);
            this.grpResult.ResumeLayout(false);
            this.grpResult.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResults)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.grpSettings.ResumeLayout(false);
            this.grpSettings.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grpResult;
        private System.Windows.Forms.Button btnSendFile;
        private System.Windows.Forms.Button btnReport;
        public System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnVEDIFile;
        private System.Windows.Forms.Button btnMvProcFile;
        private System.Windows.Forms.Button btnCrtRepFile;
        private System.Windows.Forms.Button btnStartResp;
        private System.Windows.Forms.DataGridView dgvResults;
        private System.Windows.Forms.Button btnFindResponses;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbDatabase;
        private System.Windows.Forms.RadioButton rbFile;
        private System.Windows.Forms.Label lblWorkWith;
        private System.Windows.Forms.GroupBox grpSettings;
        private System.Windows.Forms.CheckBox chkStatus;
        private System.Windows.Forms.Button btnApplyQuerySettings;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtpQueryEnd;
        private System.Windows.Forms.DateTimePicker dtpQueryStart;
        private System.Windows.Forms.CheckBox chkPeriod;
        private System.Windows.Forms.TextBox txtLimit;
        private System.Windows.Forms.CheckBox chkLimit;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Button btnLoadMore;
        private System.Windows.Forms.Button btnLog;
        private System.Windows.Forms.DataGridViewTextBoxColumn Payer;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Receiver;
        private System.Windows.Forms.DataGridViewTextBoxColumn Provider;
        private System.Windows.Forms.DataGridViewTextBoxColumn TradingPartnerID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProviderClaimID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Insured;
        private System.Windows.Forms.DataGridViewTextBoxColumn Amount;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn Id;
        private System.Windows.Forms.DataGridViewTextBoxColumn TransactionID;
        private System.Windows.Forms.DataGridViewImageColumn SendState;
        private System.Windows.Forms.DataGridViewTextBoxColumn ResponseID;
    }
}
