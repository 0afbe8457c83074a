namespace HIPAAClaimStatusResponder
{
    partial class Frm276
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRun = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCompany = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExchange = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExcelImportSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImageNames = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExcelImport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCodeSets = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpMain = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.chkShowOnScreen = new System.Windows.Forms.CheckBox();
            this.chkPrintForms = new System.Windows.Forms.CheckBox();
            this.chkCreateImages = new System.Windows.Forms.CheckBox();
            this.chkExportToDb = new System.Windows.Forms.CheckBox();
            this.chkCreateResponse = new System.Windows.Forms.CheckBox();
            this.btnRun = new System.Windows.Forms.Button();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.menuStrip1.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuSetup,
            this.mnuImport,
            this.mnuCodeSets,
            this.mnuHelpMain});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(984, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpen,
            this.mnuRun,
            this.mnuExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Text = "&File";
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Text = "&Open 276 File...";
            this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
            this.mnuRun.Name = "mnuRun";
            this.mnuRun.Text = "&Run";
            this.mnuRun.Click += new System.EventHandler(this.btnRun_Click);
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Text = "E&xit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // mnuSetup
            // 
            this.mnuSetup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOptions,
            this.mnuDatabase,
            this.mnuCompany,
            this.mnuExchange,
            this.mnuExcelImportSetup,
            this.mnuImageNames});
            this.mnuSetup.Name = "mnuSetup";
            this.mnuSetup.Text = "&Setup";
            this.mnuOptions.Name = "mnuOptions";
            this.mnuOptions.Text = "&Options...";
            this.mnuOptions.Click += new System.EventHandler(this.mnuOptions_Click);
            this.mnuDatabase.Name = "mnuDatabase";
            this.mnuDatabase.Text = "&Database...";
            this.mnuDatabase.Click += new System.EventHandler(this.mnuDatabase_Click);
            this.mnuCompany.Name = "mnuCompany";
            this.mnuCompany.Text = "&Company...";
            this.mnuCompany.Click += new System.EventHandler(this.mnuCompany_Click);
            this.mnuExchange.Name = "mnuExchange";
            this.mnuExchange.Text = "&EDI Exchange...";
            this.mnuExchange.Click += new System.EventHandler(this.mnuExchange_Click);
            this.mnuExcelImportSetup.Name = "mnuExcelImportSetup";
            this.mnuExcelImportSetup.Text = "E&xcel Import Setup...";
            this.mnuExcelImportSetup.Click += new System.EventHandler(this.mnuExcelImportSetup_Click);
            this.mnuImageNames.Name = "mnuImageNames";
            this.mnuImageNames.Text = "&Image Names...";
            this.mnuImageNames.Click += new System.EventHandler(this.mnuImageNames_Click);
            // 
            // mnuImport
            // 
            this.mnuImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExcelImport});
            this.mnuImport.Name = "mnuImport";
            this.mnuImport.Text = "&Import";
            this.mnuExcelImport.Name = "mnuExcelImport";
            this.mnuExcelImport.Text = "&Excel/CSV...";
            this.mnuExcelImport.Click += new System.EventHandler(this.mnuExcelImport_Click);
            // 
            // mnuCodeSets
            // 
            this.mnuCodeSets.Name = "mnuCodeSets";
            this.mnuCodeSets.Text = "&Code Sets";
            // 
            // mnuHelpMain
            // 
            this.mnuHelpMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelp});
            this.mnuHelpMain.Name = "mnuHelpMain";
            this.mnuHelpMain.Text = "&Help";
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.mnuHelp.Text = "&Help Topics";
            this.mnuHelp.Click += new System.EventHandler(this.mnuHelp_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblFile);
            this.pnlTop.Controls.Add(this.txtFile);
            this.pnlTop.Controls.Add(this.chkShowOnScreen);
            this.pnlTop.Controls.Add(this.chkPrintForms);
            this.pnlTop.Controls.Add(this.chkCreateImages);
            this.pnlTop.Controls.Add(this.chkExportToDb);
            this.pnlTop.Controls.Add(this.chkCreateResponse);
            this.pnlTop.Controls.Add(this.btnRun);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 24);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(984, 64);
            this.pnlTop.TabIndex = 1;
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(8, 10);
            this.lblFile.Name = "lblFile";
            this.lblFile.Text = "276 File:";
            this.txtFile.Location = new System.Drawing.Point(70, 7);
            this.txtFile.Name = "txtFile";
            this.txtFile.ReadOnly = true;
            this.txtFile.Size = new System.Drawing.Size(780, 20);
            this.chkShowOnScreen.AutoSize = true;
            this.chkShowOnScreen.Location = new System.Drawing.Point(8, 38);
            this.chkShowOnScreen.Name = "chkShowOnScreen";
            this.chkShowOnScreen.Text = "Show on screen";
            this.chkPrintForms.AutoSize = true;
            this.chkPrintForms.Location = new System.Drawing.Point(140, 38);
            this.chkPrintForms.Name = "chkPrintForms";
            this.chkPrintForms.Text = "Print forms";
            this.chkCreateImages.AutoSize = true;
            this.chkCreateImages.Location = new System.Drawing.Point(250, 38);
            this.chkCreateImages.Name = "chkCreateImages";
            this.chkCreateImages.Text = "Create PDF images";
            this.chkExportToDb.AutoSize = true;
            this.chkExportToDb.Location = new System.Drawing.Point(390, 38);
            this.chkExportToDb.Name = "chkExportToDb";
            this.chkExportToDb.Text = "Export to database";
            this.chkCreateResponse.AutoSize = true;
            this.chkCreateResponse.Location = new System.Drawing.Point(530, 38);
            this.chkCreateResponse.Name = "chkCreateResponse";
            this.chkCreateResponse.Text = "Create response";
            this.btnRun.Location = new System.Drawing.Point(870, 5);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(100, 50);
            this.btnRun.Text = "Run";
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // pnlGrid
            // 
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGrid.AutoScroll = true;
            this.pnlGrid.Location = new System.Drawing.Point(0, 88);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(984, 573);
            this.pnlGrid.TabIndex = 2;
            // 
            // Frm276
            // 
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.pnlGrid);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Frm276";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HIPAA Claim Status Responder";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Frm276_HelpRequested);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuRun;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuSetup;
        private System.Windows.Forms.ToolStripMenuItem mnuOptions;
        private System.Windows.Forms.ToolStripMenuItem mnuDatabase;
        private System.Windows.Forms.ToolStripMenuItem mnuCompany;
        private System.Windows.Forms.ToolStripMenuItem mnuExchange;
        private System.Windows.Forms.ToolStripMenuItem mnuExcelImportSetup;
        private System.Windows.Forms.ToolStripMenuItem mnuImageNames;
        private System.Windows.Forms.ToolStripMenuItem mnuImport;
        private System.Windows.Forms.ToolStripMenuItem mnuExcelImport;
        private System.Windows.Forms.ToolStripMenuItem mnuCodeSets;
        private System.Windows.Forms.ToolStripMenuItem mnuHelpMain;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.CheckBox chkShowOnScreen;
        private System.Windows.Forms.CheckBox chkPrintForms;
        private System.Windows.Forms.CheckBox chkCreateImages;
        private System.Windows.Forms.CheckBox chkExportToDb;
        private System.Windows.Forms.CheckBox chkCreateResponse;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Panel pnlGrid;
    }
}
