namespace HIPAAClaimStatusResponder
{
    partial class Frm277CreateResponse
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.grpRequest = new System.Windows.Forms.GroupBox();
            this.txtRequest = new System.Windows.Forms.TextBox();
            this.lblClaim = new System.Windows.Forms.Label();
            this.cmbClaim = new System.Windows.Forms.ComboBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.grpClaim = new System.Windows.Forms.GroupBox();
            this.lblCategory = new System.Windows.Forms.Label();
            this.cmbCategory = new System.Windows.Forms.ComboBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.cmbStatus = new System.Windows.Forms.ComboBox();
            this.lblEntity = new System.Windows.Forms.Label();
            this.cmbEntity = new System.Windows.Forms.ComboBox();
            this.lblEffective = new System.Windows.Forms.Label();
            this.dtpEffective = new System.Windows.Forms.DateTimePicker();
            this.lblCharged = new System.Windows.Forms.Label();
            this.txtCharged = new System.Windows.Forms.TextBox();
            this.lblPaid = new System.Windows.Forms.Label();
            this.txtPaid = new System.Windows.Forms.TextBox();
            this.grpLines = new System.Windows.Forms.GroupBox();
            this.dgvLines = new System.Windows.Forms.DataGridView();
            this.colLine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProcedure = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCharge = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colServiceDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEffective = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPaid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblLineCategory = new System.Windows.Forms.Label();
            this.cmbLineCategory = new System.Windows.Forms.ComboBox();
            this.lblLineStatus = new System.Windows.Forms.Label();
            this.cmbLineStatus = new System.Windows.Forms.ComboBox();
            this.lblLineEntity = new System.Windows.Forms.Label();
            this.cmbLineEntity = new System.Windows.Forms.ComboBox();
            this.lblLineEffective = new System.Windows.Forms.Label();
            this.dtpLineEffective = new System.Windows.Forms.DateTimePicker();
            this.lblLineCharge = new System.Windows.Forms.Label();
            this.txtLineCharge = new System.Windows.Forms.TextBox();
            this.lblLinePaid = new System.Windows.Forms.Label();
            this.txtLinePaid = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpRequest.SuspendLayout();
            this.grpClaim.SuspendLayout();
            this.grpLines.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLines)).BeginInit();
            this.SuspendLayout();
            // 
            // grpRequest
            // 
            this.grpRequest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpRequest.Controls.Add(this.txtRequest);
            this.grpRequest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpRequest.Location = new System.Drawing.Point(12, 12);
            this.grpRequest.Name = "grpRequest";
            this.grpRequest.Size = new System.Drawing.Size(836, 170);
            this.grpRequest.TabIndex = 0;
            this.grpRequest.TabStop = false;
            this.grpRequest.Text = "Request";
            // 
            // txtRequest
            // 
            this.txtRequest.BackColor = System.Drawing.SystemColors.Window;
            this.txtRequest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtRequest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRequest.Multiline = true;
            this.txtRequest.Name = "txtRequest";
            this.txtRequest.ReadOnly = true;
            this.txtRequest.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtRequest.TabIndex = 0;
            this.txtRequest.TabStop = false;
            // 
            // lblClaim
            // 
            this.lblClaim.AutoSize = true;
            this.lblClaim.Location = new System.Drawing.Point(12, 192);
            this.lblClaim.Name = "lblClaim";
            this.lblClaim.Size = new System.Drawing.Size(35, 13);
            this.lblClaim.TabIndex = 1;
            this.lblClaim.Text = "Claim:";
            // 
            // cmbClaim
            // 
            this.cmbClaim.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClaim.Location = new System.Drawing.Point(60, 189);
            this.cmbClaim.Name = "cmbClaim";
            this.cmbClaim.Size = new System.Drawing.Size(120, 21);
            this.cmbClaim.TabIndex = 2;
            this.cmbClaim.SelectedIndexChanged += new System.EventHandler(this.CmbClaim_SelectedIndexChanged);
            // 
            // btnFind
            // 
            this.btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFind.Location = new System.Drawing.Point(650, 187);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(198, 23);
            this.btnFind.TabIndex = 3;
            this.btnFind.Text = "Find in Source Tables";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.BtnFind_Click);
            // 
            // grpClaim
            // 
            this.grpClaim.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpClaim.Controls.Add(this.lblCategory);
            this.grpClaim.Controls.Add(this.cmbCategory);
            this.grpClaim.Controls.Add(this.lblStatus);
            this.grpClaim.Controls.Add(this.cmbStatus);
            this.grpClaim.Controls.Add(this.lblEntity);
            this.grpClaim.Controls.Add(this.cmbEntity);
            this.grpClaim.Controls.Add(this.lblEffective);
            this.grpClaim.Controls.Add(this.dtpEffective);
            this.grpClaim.Controls.Add(this.lblCharged);
            this.grpClaim.Controls.Add(this.txtCharged);
            this.grpClaim.Controls.Add(this.lblPaid);
            this.grpClaim.Controls.Add(this.txtPaid);
            this.grpClaim.Location = new System.Drawing.Point(12, 218);
            this.grpClaim.Name = "grpClaim";
            this.grpClaim.Size = new System.Drawing.Size(836, 108);
            this.grpClaim.TabIndex = 4;
            this.grpClaim.TabStop = false;
            this.grpClaim.Text = "Claim Status";
            // 
            // lblCategory
            // 
            this.lblCategory.AutoSize = true;
            this.lblCategory.Location = new System.Drawing.Point(10, 24);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(52, 13);
            this.lblCategory.TabIndex = 0;
            this.lblCategory.Text = "Category:";
            // 
            // cmbCategory
            // 
            this.cmbCategory.Location = new System.Drawing.Point(110, 21);
            this.cmbCategory.Name = "cmbCategory";
            this.cmbCategory.Size = new System.Drawing.Size(240, 21);
            this.cmbCategory.TabIndex = 1;
            this.cmbCategory.TextChanged += new System.EventHandler(this.ClaimStatus_Changed);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(370, 24);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(40, 13);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.Text = "Status:";
            // 
            // cmbStatus
            // 
            this.cmbStatus.Location = new System.Drawing.Point(470, 21);
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.Size = new System.Drawing.Size(350, 21);
            this.cmbStatus.TabIndex = 3;
            this.cmbStatus.TextChanged += new System.EventHandler(this.ClaimStatus_Changed);
            // 
            // lblEntity
            // 
            this.lblEntity.AutoSize = true;
            this.lblEntity.Location = new System.Drawing.Point(10, 52);
            this.lblEntity.Name = "lblEntity";
            this.lblEntity.Size = new System.Drawing.Size(36, 13);
            this.lblEntity.TabIndex = 4;
            this.lblEntity.Text = "Entity:";
            // 
            // cmbEntity
            // 
            this.cmbEntity.Location = new System.Drawing.Point(110, 49);
            this.cmbEntity.Name = "cmbEntity";
            this.cmbEntity.Size = new System.Drawing.Size(240, 21);
            this.cmbEntity.TabIndex = 5;
            this.cmbEntity.TextChanged += new System.EventHandler(this.ClaimStatus_Changed);
            // 
            // lblEffective
            // 
            this.lblEffective.AutoSize = true;
            this.lblEffective.Location = new System.Drawing.Point(370, 52);
            this.lblEffective.Name = "lblEffective";
            this.lblEffective.Size = new System.Drawing.Size(78, 13);
            this.lblEffective.TabIndex = 6;
            this.lblEffective.Text = "Effective Date:";
            // 
            // dtpEffective
            // 
            this.dtpEffective.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEffective.Location = new System.Drawing.Point(470, 49);
            this.dtpEffective.Name = "dtpEffective";
            this.dtpEffective.ShowCheckBox = true;
            this.dtpEffective.Size = new System.Drawing.Size(130, 20);
            this.dtpEffective.TabIndex = 7;
            this.dtpEffective.ValueChanged += new System.EventHandler(this.ClaimStatus_Changed);
            // 
            // lblCharged
            // 
            this.lblCharged.AutoSize = true;
            this.lblCharged.Location = new System.Drawing.Point(10, 80);
            this.lblCharged.Name = "lblCharged";
            this.lblCharged.Size = new System.Drawing.Size(88, 13);
            this.lblCharged.TabIndex = 8;
            this.lblCharged.Text = "Charged Amount:";
            // 
            // txtCharged
            // 
            this.txtCharged.Location = new System.Drawing.Point(110, 77);
            this.txtCharged.Name = "txtCharged";
            this.txtCharged.Size = new System.Drawing.Size(100, 20);
            this.txtCharged.TabIndex = 9;
            this.txtCharged.TextChanged += new System.EventHandler(this.ClaimStatus_Changed);
            // 
            // lblPaid
            // 
            this.lblPaid.AutoSize = true;
            this.lblPaid.Location = new System.Drawing.Point(370, 80);
            this.lblPaid.Name = "lblPaid";
            this.lblPaid.Size = new System.Drawing.Size(70, 13);
            this.lblPaid.TabIndex = 10;
            this.lblPaid.Text = "Paid Amount:";
            // 
            // txtPaid
            // 
            this.txtPaid.Location = new System.Drawing.Point(470, 77);
            this.txtPaid.Name = "txtPaid";
            this.txtPaid.Size = new System.Drawing.Size(100, 20);
            this.txtPaid.TabIndex = 11;
            this.txtPaid.TextChanged += new System.EventHandler(this.ClaimStatus_Changed);
            // 
            // grpLines
            // 
            this.grpLines.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLines.Controls.Add(this.dgvLines);
            this.grpLines.Controls.Add(this.lblLineCategory);
            this.grpLines.Controls.Add(this.cmbLineCategory);
            this.grpLines.Controls.Add(this.lblLineStatus);
            this.grpLines.Controls.Add(this.cmbLineStatus);
            this.grpLines.Controls.Add(this.lblLineEntity);
            this.grpLines.Controls.Add(this.cmbLineEntity);
            this.grpLines.Controls.Add(this.lblLineEffective);
            this.grpLines.Controls.Add(this.dtpLineEffective);
            this.grpLines.Controls.Add(this.lblLineCharge);
            this.grpLines.Controls.Add(this.txtLineCharge);
            this.grpLines.Controls.Add(this.lblLinePaid);
            this.grpLines.Controls.Add(this.txtLinePaid);
            this.grpLines.Location = new System.Drawing.Point(12, 332);
            this.grpLines.Name = "grpLines";
            this.grpLines.Size = new System.Drawing.Size(836, 258);
            this.grpLines.TabIndex = 5;
            this.grpLines.TabStop = false;
            this.grpLines.Text = "Service Lines";
            // 
            // dgvLines
            // 
            this.dgvLines.AllowUserToAddRows = false;
            this.dgvLines.AllowUserToDeleteRows = false;
            this.dgvLines.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvLines.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvLines.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colLine,
            this.colProcedure,
            this.colCharge,
            this.colServiceDate,
            this.colStatus,
            this.colEffective,
            this.colPaid});
            this.dgvLines.Location = new System.Drawing.Point(10, 20);
            this.dgvLines.MultiSelect = false;
            this.dgvLines.Name = "dgvLines";
            this.dgvLines.ReadOnly = true;
            this.dgvLines.RowHeadersVisible = false;
            this.dgvLines.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvLines.Size = new System.Drawing.Size(816, 150);
            this.dgvLines.TabIndex = 0;
            this.dgvLines.SelectionChanged += new System.EventHandler(this.DgvLines_SelectionChanged);
            // 
            // colLine
            // 
            this.colLine.FillWeight = 30F;
            this.colLine.HeaderText = "Line";
            this.colLine.Name = "colLine";
            // 
            // colProcedure
            // 
            this.colProcedure.HeaderText = "Procedure";
            this.colProcedure.Name = "colProcedure";
            // 
            // colCharge
            // 
            this.colCharge.FillWeight = 70F;
            this.colCharge.HeaderText = "Charge";
            this.colCharge.Name = "colCharge";
            // 
            // colServiceDate
            // 
            this.colServiceDate.FillWeight = 130F;
            this.colServiceDate.HeaderText = "Service Date";
            this.colServiceDate.Name = "colServiceDate";
            // 
            // colStatus
            // 
            this.colStatus.HeaderText = "Status";
            this.colStatus.Name = "colStatus";
            // 
            // colEffective
            // 
            this.colEffective.FillWeight = 80F;
            this.colEffective.HeaderText = "Effective Date";
            this.colEffective.Name = "colEffective";
            // 
            // colPaid
            // 
            this.colPaid.FillWeight = 70F;
            this.colPaid.HeaderText = "Paid";
            this.colPaid.Name = "colPaid";
            // 
            // lblLineCategory
            // 
            this.lblLineCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLineCategory.AutoSize = true;
            this.lblLineCategory.Location = new System.Drawing.Point(10, 182);
            this.lblLineCategory.Name = "lblLineCategory";
            this.lblLineCategory.Size = new System.Drawing.Size(52, 13);
            this.lblLineCategory.TabIndex = 1;
            this.lblLineCategory.Text = "Category:";
            // 
            // cmbLineCategory
            // 
            this.cmbLineCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbLineCategory.Location = new System.Drawing.Point(110, 179);
            this.cmbLineCategory.Name = "cmbLineCategory";
            this.cmbLineCategory.Size = new System.Drawing.Size(240, 21);
            this.cmbLineCategory.TabIndex = 2;
            this.cmbLineCategory.TextChanged += new System.EventHandler(this.LineStatus_Changed);
            // 
            // lblLineStatus
            // 
            this.lblLineStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLineStatus.AutoSize = true;
            this.lblLineStatus.Location = new System.Drawing.Point(370, 182);
            this.lblLineStatus.Name = "lblLineStatus";
            this.lblLineStatus.Size = new System.Drawing.Size(40, 13);
            this.lblLineStatus.TabIndex = 3;
            this.lblLineStatus.Text = "Status:";
            // 
            // cmbLineStatus
            // 
            this.cmbLineStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbLineStatus.Location = new System.Drawing.Point(470, 179);
            this.cmbLineStatus.Name = "cmbLineStatus";
            this.cmbLineStatus.Size = new System.Drawing.Size(350, 21);
            this.cmbLineStatus.TabIndex = 4;
            this.cmbLineStatus.TextChanged += new System.EventHandler(this.LineStatus_Changed);
            // 
            // lblLineEntity
            // 
            this.lblLineEntity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLineEntity.AutoSize = true;
            this.lblLineEntity.Location = new System.Drawing.Point(10, 208);
            this.lblLineEntity.Name = "lblLineEntity";
            this.lblLineEntity.Size = new System.Drawing.Size(36, 13);
            this.lblLineEntity.TabIndex = 5;
            this.lblLineEntity.Text = "Entity:";
            // 
            // cmbLineEntity
            // 
            this.cmbLineEntity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbLineEntity.Location = new System.Drawing.Point(110, 205);
            this.cmbLineEntity.Name = "cmbLineEntity";
            this.cmbLineEntity.Size = new System.Drawing.Size(240, 21);
            this.cmbLineEntity.TabIndex = 6;
            this.cmbLineEntity.TextChanged += new System.EventHandler(this.LineStatus_Changed);
            // 
            // lblLineEffective
            // 
            this.lblLineEffective.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLineEffective.AutoSize = true;
            this.lblLineEffective.Location = new System.Drawing.Point(370, 208);
            this.lblLineEffective.Name = "lblLineEffective";
            this.lblLineEffective.Size = new System.Drawing.Size(78, 13);
            this.lblLineEffective.TabIndex = 7;
            this.lblLineEffective.Text = "Effective Date:";
            // 
            // dtpLineEffective
            // 
            this.dtpLineEffective.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dtpLineEffective.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpLineEffective.Location = new System.Drawing.Point(470, 205);
            this.dtpLineEffective.Name = "dtpLineEffective";
            this.dtpLineEffective.ShowCheckBox = true;
            this.dtpLineEffective.Size = new System.Drawing.Size(130, 20);
            this.dtpLineEffective.TabIndex = 8;
            this.dtpLineEffective.ValueChanged += new System.EventHandler(this.LineStatus_Changed);
            // 
            // lblLineCharge
            // 
            this.lblLineCharge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLineCharge.AutoSize = true;
            this.lblLineCharge.Location = new System.Drawing.Point(10, 234);
            this.lblLineCharge.Name = "lblLineCharge";
            this.lblLineCharge.Size = new System.Drawing.Size(88, 13);
            this.lblLineCharge.TabIndex = 9;
            this.lblLineCharge.Text = "Charged Amount:";
            // 
            // txtLineCharge
            // 
            this.txtLineCharge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtLineCharge.Location = new System.Drawing.Point(110, 231);
            this.txtLineCharge.Name = "txtLineCharge";
            this.txtLineCharge.Size = new System.Drawing.Size(100, 20);
            this.txtLineCharge.TabIndex = 10;
            this.txtLineCharge.TextChanged += new System.EventHandler(this.LineStatus_Changed);
            // 
            // lblLinePaid
            // 
            this.lblLinePaid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLinePaid.AutoSize = true;
            this.lblLinePaid.Location = new System.Drawing.Point(370, 234);
            this.lblLinePaid.Name = "lblLinePaid";
            this.lblLinePaid.Size = new System.Drawing.Size(70, 13);
            this.lblLinePaid.TabIndex = 11;
            this.lblLinePaid.Text = "Paid Amount:";
            // 
            // txtLinePaid
            // 
            this.txtLinePaid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtLinePaid.Location = new System.Drawing.Point(470, 231);
            this.txtLinePaid.Name = "txtLinePaid";
            this.txtLinePaid.Size = new System.Drawing.Size(100, 20);
            this.txtLinePaid.TabIndex = 12;
            this.txtLinePaid.TextChanged += new System.EventHandler(this.LineStatus_Changed);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(692, 600);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(773, 600);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // Frm277CreateResponse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(860, 635);
            this.Controls.Add(this.grpRequest);
            this.Controls.Add(this.lblClaim);
            this.Controls.Add(this.cmbClaim);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.grpClaim);
            this.Controls.Add(this.grpLines);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(876, 600);
            this.Name = "Frm277CreateResponse";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Response";
            this.grpRequest.ResumeLayout(false);
            this.grpRequest.PerformLayout();
            this.grpClaim.ResumeLayout(false);
            this.grpClaim.PerformLayout();
            this.grpLines.ResumeLayout(false);
            this.grpLines.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLines)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox grpRequest;
        private System.Windows.Forms.TextBox txtRequest;
        private System.Windows.Forms.Label lblClaim;
        private System.Windows.Forms.ComboBox cmbClaim;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.GroupBox grpClaim;
        private System.Windows.Forms.Label lblCategory;
        private System.Windows.Forms.ComboBox cmbCategory;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ComboBox cmbStatus;
        private System.Windows.Forms.Label lblEntity;
        private System.Windows.Forms.ComboBox cmbEntity;
        private System.Windows.Forms.Label lblEffective;
        private System.Windows.Forms.DateTimePicker dtpEffective;
        private System.Windows.Forms.Label lblCharged;
        private System.Windows.Forms.TextBox txtCharged;
        private System.Windows.Forms.Label lblPaid;
        private System.Windows.Forms.TextBox txtPaid;
        private System.Windows.Forms.GroupBox grpLines;
        private System.Windows.Forms.DataGridView dgvLines;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLine;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProcedure;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCharge;
        private System.Windows.Forms.DataGridViewTextBoxColumn colServiceDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEffective;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPaid;
        private System.Windows.Forms.Label lblLineCategory;
        private System.Windows.Forms.ComboBox cmbLineCategory;
        private System.Windows.Forms.Label lblLineStatus;
        private System.Windows.Forms.ComboBox cmbLineStatus;
        private System.Windows.Forms.Label lblLineEntity;
        private System.Windows.Forms.ComboBox cmbLineEntity;
        private System.Windows.Forms.Label lblLineEffective;
        private System.Windows.Forms.DateTimePicker dtpLineEffective;
        private System.Windows.Forms.Label lblLineCharge;
        private System.Windows.Forms.TextBox txtLineCharge;
        private System.Windows.Forms.Label lblLinePaid;
        private System.Windows.Forms.TextBox txtLinePaid;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
