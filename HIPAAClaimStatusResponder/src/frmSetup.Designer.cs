using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HIPAAClaimStatusResponder
{
    public partial class frmSetup : Form
    {
        private IContainer components;
        public GroupBox gbDocumentColor;
        private CheckBox chkLog;
        private GroupBox gbDirectories;
        private Label lblManDirResFile;
        private Button btnBrowse;
        private Button btnDirResFile;
        private TextBox txtMovedFileDir;
        private TextBox txtDirResFile;
        private Label lblDirResFile;
        public ComboBox cmbCategory;
        public ComboBox cmbStatus;
        private GroupBox gbLog;
        private Button btnHelp;
        private Button btnCancel;
        private Label lblMandatoryFields;
        private Button btnSave;
        private CheckBox chkUpdate;
        private GroupBox gbUpdate;
        private GroupBox gbProcessed;
        private RadioButton optDelete;
        private RadioButton optMove;
        private RadioButton optLeave;
        public GroupBox gbDefaults;
        public Label lblStatusCategory;
        public Label lblClaimStatus;
        public CheckBox chkUseDefault;
        private GroupBox gbScreen;
        private RadioButton optScreenBlack;
        private RadioButton optScreenRed;
        private GroupBox gbPaper;
        private RadioButton optPaperRed;
        private RadioButton optPaperBlack;
        private Label lblManProcessed;
        private LinkLabel lnkExchangeSetup;
        private CheckBox chkRecordsOnlyInLog;
        public CheckBox chkReplaceSubscriberAndPatientInfo;
        public CheckBox chkReplaceClaimServiceDates;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(frmSetup));
            this.gbDocumentColor = new GroupBox();
            this.gbScreen = new GroupBox();
            this.optScreenBlack = new RadioButton();
            this.optScreenRed = new RadioButton();
            this.gbPaper = new GroupBox();
            this.optPaperRed = new RadioButton();
            this.optPaperBlack = new RadioButton();
            this.chkLog = new CheckBox();
            this.gbDirectories = new GroupBox();
            this.lblManDirResFile = new Label();
            this.btnDirResFile = new Button();
            this.txtDirResFile = new TextBox();
            this.lblDirResFile = new Label();
            this.btnBrowse = new Button();
            this.txtMovedFileDir = new TextBox();
            this.cmbCategory = new ComboBox();
            this.cmbStatus = new ComboBox();
            this.gbLog = new GroupBox();
            this.chkRecordsOnlyInLog = new CheckBox();
            this.btnHelp = new Button();
            this.btnCancel = new Button();
            this.lblMandatoryFields = new Label();
            this.btnSave = new Button();
            this.chkUpdate = new CheckBox();
            this.gbUpdate = new GroupBox();
            this.gbProcessed = new GroupBox();
            this.lblManProcessed = new Label();
            this.optDelete = new RadioButton();
            this.optMove = new RadioButton();
            this.optLeave = new RadioButton();
            this.gbDefaults = new GroupBox();
            this.chkReplaceSubscriberAndPatientInfo = new CheckBox();
            this.chkUseDefault = new CheckBox();
            this.lblStatusCategory = new Label();
            this.lblClaimStatus = new Label();
            this.lnkExchangeSetup = new LinkLabel();
            this.chkReplaceClaimServiceDates = new CheckBox();
            this.gbDocumentColor.SuspendLayout();
            this.gbScreen.SuspendLayout();
            this.gbPaper.SuspendLayout();
            this.gbDirectories.SuspendLayout();
            this.gbLog.SuspendLayout();
            this.gbUpdate.SuspendLayout();
            this.gbProcessed.SuspendLayout();
            this.gbDefaults.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbDocumentColor
            // 
            this.gbDocumentColor.BackColor = SystemColors.Control;
            this.gbDocumentColor.Controls.Add(this.gbScreen);
            this.gbDocumentColor.Controls.Add(this.gbPaper);
            this.gbDocumentColor.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold,
                GraphicsUnit.Point, 0);
            this.gbDocumentColor.ForeColor = SystemColors.ControlText;
            this.gbDocumentColor.Location = new Point(468, 178);
            this.gbDocumentColor.Name = "gbDocumentColor";
            this.gbDocumentColor.RightToLeft = RightToLeft.No;
            this.gbDocumentColor.Size = new Size(232, 88);
            this.gbDocumentColor.TabIndex = 6;
            this.gbDocumentColor.TabStop = false;
            this.gbDocumentColor.Text = "Document Color";
            // 
            // gbScreen
            // 
            this.gbScreen.Controls.Add(this.optScreenBlack);
            this.gbScreen.Controls.Add(this.optScreenRed);
            this.gbScreen.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.gbScreen.Location = new Point(14, 15);
            this.gbScreen.Name = "gbScreen";
            this.gbScreen.Size = new Size(95, 67);
            this.gbScreen.TabIndex = 0;
            this.gbScreen.TabStop = false;
            this.gbScreen.Text = "On Screen";
            // 
            // optScreenBlack
            // 
            this.optScreenBlack.AutoSize = true;
            this.optScreenBlack.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.optScreenBlack.Location = new Point(11, 37);
            this.optScreenBlack.Name = "optScreenBlack";
            this.optScreenBlack.Size = new Size(55, 19);
            this.optScreenBlack.TabIndex = 1;
            this.optScreenBlack.TabStop = true;
            this.optScreenBlack.Text = "Black";
            this.optScreenBlack.UseVisualStyleBackColor = true;
            // 
            // optScreenRed
            // 
            this.optScreenRed.AutoSize = true;
            this.optScreenRed.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.optScreenRed.ForeColor = Color.Red;
            this.optScreenRed.Location = new Point(11, 18);
            this.optScreenRed.Name = "optScreenRed";
            this.optScreenRed.Size = new Size(48, 19);
            this.optScreenRed.TabIndex = 0;
            this.optScreenRed.TabStop = true;
            this.optScreenRed.Text = "Red";
            this.optScreenRed.UseVisualStyleBackColor = true;
            // 
            // gbPaper
            // 
            this.gbPaper.Controls.Add(this.optPaperRed);
            this.gbPaper.Controls.Add(this.optPaperBlack);
            this.gbPaper.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.gbPaper.Location = new Point(120, 15);
            this.gbPaper.Name = "gbPaper";
            this.gbPaper.Size = new Size(95, 67);
            this.gbPaper.TabIndex = 1;
            this.gbPaper.TabStop = false;
            this.gbPaper.Text = "On Paper";
            // 
            // optPaperRed
            // 
            this.optPaperRed.AutoSize = true;
            this.optPaperRed.ForeColor = Color.Red;
            this.optPaperRed.Location = new Point(12, 19);
            this.optPaperRed.Name = "optPaperRed";
            this.optPaperRed.Size = new Size(48, 19);
            this.optPaperRed.TabIndex = 0;
            this.optPaperRed.TabStop = true;
            this.optPaperRed.Text = "Red";
            this.optPaperRed.UseVisualStyleBackColor = true;
            // 
            // optPaperBlack
            // 
            this.optPaperBlack.AutoSize = true;
            this.optPaperBlack.Location = new Point(12, 38);
            this.optPaperBlack.Name = "optPaperBlack";
            this.optPaperBlack.Size = new Size(55, 19);
            this.optPaperBlack.TabIndex = 1;
            this.optPaperBlack.TabStop = true;
            this.optPaperBlack.Text = "Black";
            this.optPaperBlack.UseVisualStyleBackColor = true;
            // 
            // chkLog
            // 
            this.chkLog.AutoSize = true;
            this.chkLog.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.chkLog.Location = new Point(6, 20);
            this.chkLog.Name = "chkLog";
            this.chkLog.Size = new Size(208, 19);
            this.chkLog.TabIndex = 0;
            this.chkLog.Text = "Keep a log of every file processed";
            this.chkLog.UseVisualStyleBackColor = true;
            this.chkLog.CheckedChanged += new System.EventHandler(this.ChkLog_CheckedChanged);
            // 
            // gbDirectories
            // 
            this.gbDirectories.Controls.Add(this.lblManDirResFile);
            this.gbDirectories.Controls.Add(this.btnDirResFile);
            this.gbDirectories.Controls.Add(this.txtDirResFile);
            this.gbDirectories.Controls.Add(this.lblDirResFile);
            this.gbDirectories.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold,
                GraphicsUnit.Point, 0);
            this.gbDirectories.ForeColor = Color.Black;
            this.gbDirectories.Location = new Point(12, 103);
            this.gbDirectories.Name = "gbDirectories";
            this.gbDirectories.Size = new Size(688, 69);
            this.gbDirectories.TabIndex = 2;
            this.gbDirectories.TabStop = false;
            this.gbDirectories.Text = "Response Files";
            // 
            // lblManDirResFile
            // 
            this.lblManDirResFile.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold,
                GraphicsUnit.Point, 0);
            this.lblManDirResFile.ForeColor = Color.Red;
            this.lblManDirResFile.Location = new Point(535, 34);
            this.lblManDirResFile.Name = "lblManDirResFile";
            this.lblManDirResFile.Size = new System.Drawing.Size(14, 18);
            this.lblManDirResFile.TabIndex = 2;
            this.lblManDirResFile.Text = "*";
            // 
            // btnDirResFile
            // 
            this.btnDirResFile.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold,
                GraphicsUnit.Point, 0);
            this.btnDirResFile.Image = (Image) resources.GetObject("btnDirResFile.Image");
            this.btnDirResFile.Location = new Point(556, 32);
            this.btnDirResFile.Name = "btnDirResFile";
            this.btnDirResFile.Size = new System.Drawing.Size(49, 31);
            this.btnDirResFile.TabIndex = 3;
            this.btnDirResFile.UseVisualStyleBackColor = true;
            this.btnDirResFile.Click += new System.EventHandler(this.BtnDirResFile_Click);
            // 
            // txtDirResFile
            // 
            this.txtDirResFile.Enabled = false;
            this.txtDirResFile.Font = new Font("Microsoft Sans Serif", 9.75f);
            this.txtDirResFile.Location = new Point(5, 37);
            this.txtDirResFile.Name = "txtDirResFile";
            this.txtDirResFile.Size = new System.Drawing.Size(529, 22);
            this.txtDirResFile.TabIndex = 1;
            // 
            // lblDirResFile
            // 
            this.lblDirResFile.AutoSize = true;
            this.lblDirResFile.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.lblDirResFile.Location = new Point(4, 18);
            this.lblDirResFile.Name = "lblDirResFile";
            this.lblDirResFile.Size = new System.Drawing.Size(185, 15);
            this.lblDirResFile.TabIndex = 0;
            this.lblDirResFile.Text = "Directory to write Response Files";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold,
                GraphicsUnit.Point, 0);
            this.btnBrowse.Image = (Image) resources.GetObject("btnBrowse.Image");
            this.btnBrowse.Location = new Point(556, 33);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(49, 31);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.BtnDirProFile_Click);
            // 
            // txtMovedFileDir
            // 
            this.txtMovedFileDir.Enabled = false;
            this.txtMovedFileDir.Font = new Font("Microsoft Sans Serif", 9.75f);
            this.txtMovedFileDir.Location = new Point(80, 38);
            this.txtMovedFileDir.Name = "txtMovedFileDir";
            this.txtMovedFileDir.Size = new System.Drawing.Size(454, 22);
            this.txtMovedFileDir.TabIndex = 2;
            // 
            // cmbCategory
            // 
            this.cmbCategory.BackColor = SystemColors.Window;
            this.cmbCategory.Cursor = Cursors.Default;
            this.cmbCategory.Enabled = false;
            this.cmbCategory.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular,
                GraphicsUnit.Point, 0);
            this.cmbCategory.ForeColor = SystemColors.WindowText;
            this.cmbCategory.Location = new Point(7, 59);
            this.cmbCategory.Name = "cmbCategory";
            this.cmbCategory.RightToLeft = RightToLeft.No;
            this.cmbCategory.Size = new Size(368, 21);
            this.cmbCategory.TabIndex = 2;
            // 
            // cmbStatus
            // 
            this.cmbStatus.BackColor = SystemColors.Window;
            this.cmbStatus.Cursor = Cursors.Default;
            this.cmbStatus.Enabled = false;
            this.cmbStatus.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular,
                GraphicsUnit.Point, 0);
            this.cmbStatus.ForeColor = SystemColors.WindowText;
            this.cmbStatus.Location = new Point(7, 99);
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.RightToLeft = RightToLeft.No;
            this.cmbStatus.Size = new Size(368, 21);
            this.cmbStatus.TabIndex = 4;
            // 
            // gbLog
            // 
            this.gbLog.Controls.Add(this.chkRecordsOnlyInLog);
            this.gbLog.Controls.Add(this.chkLog);
            this.gbLog.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold,
                GraphicsUnit.Point, 204);
            this.gbLog.ForeColor = Color.Black;
            this.gbLog.Location = new Point(468, 272);
            this.gbLog.Name = "gbLog";
            this.gbLog.Size = new Size(232, 77);
            this.gbLog.TabIndex = 3;
            this.gbLog.TabStop = false;
            this.gbLog.Text = "Log";
            // 
            // chkRecordsOnlyInLog
            // 
            this.chkRecordsOnlyInLog.AutoSize = true;
            this.chkRecordsOnlyInLog.BackColor = Color.Transparent;
            this.chkRecordsOnlyInLog.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.chkRecordsOnlyInLog.Location = new Point(6, 45);
            this.chkRecordsOnlyInLog.Name = "chkRecordsOnlyInLog";
            this.chkRecordsOnlyInLog.Size = new Size(230, 19);
            this.chkRecordsOnlyInLog.TabIndex = 3;
            this.chkRecordsOnlyInLog.Text = "Record errors only to log. No Pop-ups";
            this.chkRecordsOnlyInLog.UseVisualStyleBackColor = false;
            // 
            // btnHelp
            // 
            this.btnHelp.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point,
                0);
            this.btnHelp.Location = new Point(12, 418);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(100, 30);
            this.btnHelp.TabIndex = 9;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point,
                0);
            this.btnCancel.Location = new Point(600, 418);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 30);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // lblMandatoryFields
            // 
            this.lblMandatoryFields.AutoSize = true;
            this.lblMandatoryFields.Font = new Font("Microsoft Sans Serif", 8.25f,
                FontStyle.Regular,
                GraphicsUnit.Point, 0);
            this.lblMandatoryFields.ForeColor = Color.Red;
            this.lblMandatoryFields.Location = new Point(557, 2);
            this.lblMandatoryFields.Name = "lblMandatoryFields";
            this.lblMandatoryFields.Size = new System.Drawing.Size(140, 13);
            this.lblMandatoryFields.TabIndex = 0;
            this.lblMandatoryFields.Text = "* Indicates Mandatory Fields";
            // 
            // btnSave
            // 
            this.btnSave.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point,
                0);
            this.btnSave.Location = new Point(494, 418);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(100, 30);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // chkUpdate
            // 
            this.chkUpdate.AutoSize = true;
            this.chkUpdate.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.chkUpdate.Location = new Point(6, 18);
            this.chkUpdate.Name = "chkUpdate";
            this.chkUpdate.Size = new Size(151, 19);
            this.chkUpdate.TabIndex = 0;
            this.chkUpdate.Text = "Never check for update";
            this.chkUpdate.UseVisualStyleBackColor = true;
            // 
            // gbUpdate
            // 
            this.gbUpdate.Controls.Add(this.chkUpdate);
            this.gbUpdate.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold,
                GraphicsUnit.Point, 204);
            this.gbUpdate.ForeColor = Color.Black;
            this.gbUpdate.Location = new Point(295, 178);
            this.gbUpdate.Name = "gbUpdate";
            this.gbUpdate.Size = new Size(167, 43);
            this.gbUpdate.TabIndex = 4;
            this.gbUpdate.TabStop = false;
            this.gbUpdate.Text = "Update";
            // 
            // gbProcessed
            // 
            this.gbProcessed.Controls.Add(this.lblManProcessed);
            this.gbProcessed.Controls.Add(this.optDelete);
            this.gbProcessed.Controls.Add(this.optMove);
            this.gbProcessed.Controls.Add(this.optLeave);
            this.gbProcessed.Controls.Add(this.txtMovedFileDir);
            this.gbProcessed.Controls.Add(this.btnBrowse);
            this.gbProcessed.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold,
                GraphicsUnit.Point, 204);
            this.gbProcessed.Location = new Point(12, 13);
            this.gbProcessed.Name = "gbProcessed";
            this.gbProcessed.Size = new Size(688, 87);
            this.gbProcessed.TabIndex = 1;
            this.gbProcessed.TabStop = false;
            this.gbProcessed.Text = "Processed Files";
            // 
            // lblManProcessed
            // 
            this.lblManProcessed.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold,
                GraphicsUnit.Point, 0);
            this.lblManProcessed.ForeColor = Color.Red;
            this.lblManProcessed.Location = new Point(533, 35);
            this.lblManProcessed.Name = "lblManProcessed";
            this.lblManProcessed.Size = new System.Drawing.Size(14, 18);
            this.lblManProcessed.TabIndex = 3;
            this.lblManProcessed.Text = "*";
            // 
            // optDelete
            // 
            this.optDelete.AutoSize = true;
            this.optDelete.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.optDelete.Location = new Point(6, 59);
            this.optDelete.Name = "optDelete";
            this.optDelete.Size = new Size(61, 19);
            this.optDelete.TabIndex = 5;
            this.optDelete.Text = "Delete";
            this.optDelete.UseVisualStyleBackColor = true;
            this.optDelete.CheckedChanged += new System.EventHandler(this.OptDelete_CheckedChanged);
            // 
            // optMove
            // 
            this.optMove.AutoSize = true;
            this.optMove.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.optMove.Location = new Point(6, 39);
            this.optMove.Name = "optMove";
            this.optMove.Size = new Size(68, 19);
            this.optMove.TabIndex = 1;
            this.optMove.Text = "Move to";
            this.optMove.UseVisualStyleBackColor = true;
            this.optMove.CheckedChanged += new System.EventHandler(this.OptMove_CheckedChanged);
            // 
            // optLeave
            // 
            this.optLeave.AutoSize = true;
            this.optLeave.Checked = true;
            this.optLeave.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.optLeave.Location = new Point(6, 19);
            this.optLeave.Name = "optLeave";
            this.optLeave.Size = new Size(105, 19);
            this.optLeave.TabIndex = 0;
            this.optLeave.TabStop = true;
            this.optLeave.Text = "Leave in Place";
            this.optLeave.UseVisualStyleBackColor = true;
            this.optLeave.CheckedChanged += new System.EventHandler(this.OptLeave_CheckedChanged);
            // 
            // gbDefaults
            // 
            this.gbDefaults.BackColor = SystemColors.Control;
            this.gbDefaults.Controls.Add(this.chkReplaceClaimServiceDates);
            this.gbDefaults.Controls.Add(this.chkReplaceSubscriberAndPatientInfo);
            this.gbDefaults.Controls.Add(this.chkUseDefault);
            this.gbDefaults.Controls.Add(this.cmbStatus);
            this.gbDefaults.Controls.Add(this.cmbCategory);
            this.gbDefaults.Controls.Add(this.lblStatusCategory);
            this.gbDefaults.Controls.Add(this.lblClaimStatus);
            this.gbDefaults.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold,
                GraphicsUnit.Point, 0);
            this.gbDefaults.ForeColor = SystemColors.ControlText;
            this.gbDefaults.Location = new Point(12, 218);
            this.gbDefaults.Name = "gbDefaults";
            this.gbDefaults.RightToLeft = RightToLeft.No;
            this.gbDefaults.Size = new Size(450, 194);
            this.gbDefaults.TabIndex = 5;
            this.gbDefaults.TabStop = false;
            this.gbDefaults.Text = "Defaults";
            // 
            // chkReplaceSubscriberAndPatientInfo
            // 
            this.chkReplaceSubscriberAndPatientInfo.BackColor = SystemColors.Control;
            this.chkReplaceSubscriberAndPatientInfo.Cursor = Cursors.Default;
            this.chkReplaceSubscriberAndPatientInfo.Font = new Font("Microsoft Sans Serif", 9f,
                FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.chkReplaceSubscriberAndPatientInfo.ForeColor = SystemColors.ControlText;
            this.chkReplaceSubscriberAndPatientInfo.Location = new Point(6, 131);
            this.chkReplaceSubscriberAndPatientInfo.Name = "chkReplaceSubscriberAndPatientInfo";
            this.chkReplaceSubscriberAndPatientInfo.RightToLeft = RightToLeft.No;
            this.chkReplaceSubscriberAndPatientInfo.Size = new Size(436, 21);
            this.chkReplaceSubscriberAndPatientInfo.TabIndex = 6;
            this.chkReplaceSubscriberAndPatientInfo.Text =
                "Replace Subscriber and Patient Information with values from Status Source";
            this.chkReplaceSubscriberAndPatientInfo.UseVisualStyleBackColor = false;
            // 
            // chkUseDefault
            // 
            this.chkUseDefault.BackColor = SystemColors.Control;
            this.chkUseDefault.Cursor = Cursors.Default;
            this.chkUseDefault.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.chkUseDefault.ForeColor = SystemColors.ControlText;
            this.chkUseDefault.Location = new Point(7, 21);
            this.chkUseDefault.Name = "chkUseDefault";
            this.chkUseDefault.RightToLeft = RightToLeft.No;
            this.chkUseDefault.Size = new Size(319, 21);
            this.chkUseDefault.TabIndex = 0;
            this.chkUseDefault.Text = "Use default values in case no claim status is provided.";
            this.chkUseDefault.UseVisualStyleBackColor = false;
            this.chkUseDefault.CheckedChanged += new System.EventHandler(this.ChkUseDefault_CheckedChanged);
            // 
            // lblStatusCategory
            // 
            this.lblStatusCategory.AutoSize = true;
            this.lblStatusCategory.BackColor = SystemColors.Control;
            this.lblStatusCategory.Cursor = Cursors.Default;
            this.lblStatusCategory.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.lblStatusCategory.ForeColor = SystemColors.ControlText;
            this.lblStatusCategory.Location = new Point(7, 43);
            this.lblStatusCategory.Name = "lblStatusCategory";
            this.lblStatusCategory.RightToLeft = RightToLeft.No;
            this.lblStatusCategory.Size = new System.Drawing.Size(127, 15);
            this.lblStatusCategory.TabIndex = 1;
            this.lblStatusCategory.Text = "Claim Status Category";
            // 
            // lblClaimStatus
            // 
            this.lblClaimStatus.AutoSize = true;
            this.lblClaimStatus.BackColor = SystemColors.Control;
            this.lblClaimStatus.Cursor = Cursors.Default;
            this.lblClaimStatus.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.lblClaimStatus.ForeColor = SystemColors.ControlText;
            this.lblClaimStatus.Location = new Point(7, 83);
            this.lblClaimStatus.Name = "lblClaimStatus";
            this.lblClaimStatus.RightToLeft = RightToLeft.No;
            this.lblClaimStatus.Size = new System.Drawing.Size(76, 15);
            this.lblClaimStatus.TabIndex = 3;
            this.lblClaimStatus.Text = "Claim Status";
            // 
            // lnkExchangeSetup
            // 
            this.lnkExchangeSetup.AutoSize = true;
            this.lnkExchangeSetup.BackColor = Color.Transparent;
            this.lnkExchangeSetup.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.lnkExchangeSetup.LinkArea = new System.Windows.Forms.LinkArea(60, 18);
            this.lnkExchangeSetup.Location = new Point(18, 180);
            this.lnkExchangeSetup.Name = "lnkExchangeSetup";
            this.lnkExchangeSetup.Size = new Size(235, 32);
            this.lnkExchangeSetup.TabIndex = 7;
            this.lnkExchangeSetup.TabStop = true;
            this.lnkExchangeSetup.Text =
                "*Processed and Response Files Folders \r\n  need to be set in EDI Exchange Setup";
            this.lnkExchangeSetup.UseCompatibleTextRendering = true;
            this.lnkExchangeSetup.Visible = false;
            this.lnkExchangeSetup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkExchangeSetup_LinkClicked);
            // 
            // chkReplaceClaimServiceDates
            // 
            this.chkReplaceClaimServiceDates.BackColor = SystemColors.Control;
            this.chkReplaceClaimServiceDates.Cursor = Cursors.Default;
            this.chkReplaceClaimServiceDates.Font = new Font("Microsoft Sans Serif", 9f,
                FontStyle.Regular,
                GraphicsUnit.Point, 204);
            this.chkReplaceClaimServiceDates.ForeColor = SystemColors.ControlText;
            this.chkReplaceClaimServiceDates.Location = new Point(6, 158);
            this.chkReplaceClaimServiceDates.Name = "chkReplaceClaimServiceDates";
            this.chkReplaceClaimServiceDates.RightToLeft = RightToLeft.No;
            this.chkReplaceClaimServiceDates.Size = new Size(436, 21);
            this.chkReplaceClaimServiceDates.TabIndex = 6;
            this.chkReplaceClaimServiceDates.Text =
                "Replace Claim Service Dates with values from Status Source";
            this.chkReplaceClaimServiceDates.UseVisualStyleBackColor = false;
            // 
            // frmSetup
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(708, 460);
            this.MaximizeBox = false;
            this.Name = "frmSetup";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Program Setup";
            this.Controls.Add(this.gbUpdate);
            this.Controls.Add(this.lnkExchangeSetup);
            this.Controls.Add(this.lblMandatoryFields);
            this.Controls.Add(this.gbProcessed);
            this.Controls.Add(this.gbDocumentColor);
            this.Controls.Add(this.gbDirectories);
            this.Controls.Add(this.gbDefaults);
            this.Controls.Add(this.gbLog);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Load += new System.EventHandler(this.FrmSetup_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FrmSetup_HelpRequested);
            this.gbDocumentColor.ResumeLayout(false);
            this.gbScreen.ResumeLayout(false);
            this.gbScreen.PerformLayout();
            this.gbPaper.ResumeLayout(false);
            this.gbPaper.PerformLayout();
            this.gbDirectories.ResumeLayout(false);
            this.gbDirectories.PerformLayout();
            this.gbLog.ResumeLayout(false);
            this.gbLog.PerformLayout();
            this.gbUpdate.ResumeLayout(false);
            this.gbUpdate.PerformLayout();
            this.gbProcessed.ResumeLayout(false);
            this.gbProcessed.PerformLayout();
            this.gbDefaults.ResumeLayout(false);
            this.gbDefaults.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
