/*
 * Dialog that shows one tab per table-creation script, each tab hosting a ScriptControl. Four
 * radio buttons choose the database dialect, and each ScriptControl reads that choice through
 * delegates over the buttons' Checked state. The constructor builds the controls and then selects
 * a button from the databaseType string. The form's Load event and every radio click then reload
 * all scripts. Three flags decide which tables get tabs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HIPAAClaimStatus.Classes;
using HIPAAUtilities;

using HIPAABase.Messages;

namespace HIPAAClaimStatus
{
    #region Form Declaration

    /// <summary>
    /// The Form for Creating the Tables and inserting into a database
    /// </summary>
    public class FrmCreateTablesCS : Form
    {
        #region Private Members

        /// <summary>
        /// Filled once by CreateRequestControls in the constructor; LoadScripts iterates it, so it
        /// must exist before the Load event fires.
        /// </summary>
        private List<ScriptControl> scriptControls; 

        #endregion

        #region Form Members

        /// <summary>Required designer variable.</summary>
        private IContainer components = null;
        public Button cmdHelp;
        public Button cmdCancel;
        public ToolTip ToolTip1;
        public GroupBox grpDB;
        public RadioButton optDB2;
        public RadioButton optOracle;
        public RadioButton optSQLServer;
        public RadioButton optMySQL;
        private TabControl tabControl1;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes the Form and selects the database that will be used.
        /// </summary>
        /// <param name="databaseType">
        /// Database that will used.
        /// </param>
        /// <param name="createEntities">
        /// If true, the script to create Entities will be loaded too.
        /// </param>
        public FrmCreateTablesCS(string databaseType, bool createEntities, 
            bool useSourceTable = true, bool loadOnlyAlterScript = false)
        {
            // Must run first, because CreateRequestControls adds pages to tabControl1 and the
            // radio buttons must exist before one is checked.
            InitializeComponent();
            CreateRequestControls(createEntities, useSourceTable, loadOnlyAlterScript);
            // Tests run in order and Contains is case-sensitive. Null or empty, or any value
            // containing "Server", picks SQL Server, so "DB2 Server" still picks SQL Server.
            // "Oracle" picks Oracle, "oracle" falls through to MySQL/Generic, and scripts load
            // later in the Load handler.
            if (string.IsNullOrEmpty(databaseType) || databaseType.Contains("Server"))
                optSQLServer.Checked = true;
            else if (databaseType.Contains("Oracle"))
                optOracle.Checked = true;
            else if (databaseType.Contains("DB2"))
                optDB2.Checked = true;
            else
                optMySQL.Checked = true;
        }

        #endregion

        #region Form Methods

        private void CreateRequestControls(bool createEntities, bool useSourceTable, bool loadOnlyAlterScript)
        {
            // The delegates read Checked each time they are invoked, so a control sees the current
            // selection whenever its script loads, not the one at construction.
            Func<bool> sqlChecked = () => optSQLServer.Checked;
            Func<bool> odbcChecked = () => optMySQL.Checked;
            Func<bool> oracleChecked = () => optOracle.Checked;
            Func<bool> db2Checked = () => optDB2.Checked;

            // Only the controls backed by a field-list name receive the registry wrapper; the
            // others get null for both the list name and the registry.
            var reg = RegistryCS.GetRegistryWrapper();
            scriptControls = new List<ScriptControl>();
            // This mode yields a single tab and ignores the other two flags.
            if (loadOnlyAlterScript)
            {
                scriptControls.Add(new ScriptControl("EDI_Claims", "Claim Header", "EDI_Claims_AlterField",
                    sqlChecked, odbcChecked, oracleChecked, db2Checked, null, null));
            }
            else
            {
                scriptControls.Add(new ScriptControl("EDI_ClaimStatusHeader", "Claim Status Header",
                                                     "Edi_ClaimStatusHeader", sqlChecked, odbcChecked, oracleChecked,
                                                     db2Checked, "ClaimFields", reg));
                scriptControls.Add(new ScriptControl("EDI_ClaimStatusDetail", "Claim Status Details",
                                                     "Edi_ClaimStatusDetail", sqlChecked, odbcChecked, oracleChecked,
                                                     db2Checked, "ClaimDetailFields", reg));

                // The tab count ranges from 3 (header, detail, company setup) to 10: source tables
                // add 2 and entities add 5.
                if (useSourceTable)
                {
                    scriptControls.Add(new ScriptControl("EDI_ClaimStatusSourceHeader", "Claim Status Source Header",
                                                         "Edi_ClaimStatusSourceHeader", sqlChecked, odbcChecked,
                                                         oracleChecked, db2Checked, "SourceHeaderFields", reg));

                    scriptControls.Add(new ScriptControl("EDI_ClaimStatusSourceDetail", "Claim Status Source Details",
                                                         "Edi_ClaimStatusSourceDetail", sqlChecked, odbcChecked, oracleChecked,
                                                         db2Checked, "SourceDetailFields", reg));
                }
                
                if (createEntities)
                {
                    scriptControls.Add(new ScriptControl("StoredPatient", "Patients", "StoredPatient",
                        sqlChecked, odbcChecked, oracleChecked, db2Checked, null, null));
                    scriptControls.Add(new ScriptControl("StoredProvider", "Providers", "StoredProvider",
                        sqlChecked, odbcChecked, oracleChecked, db2Checked, null, null));
                    scriptControls.Add(new ScriptControl("StoredReceiver", "Receivers", "StoredReceiver",
                        sqlChecked, odbcChecked, oracleChecked, db2Checked, null, null));
                    scriptControls.Add(new ScriptControl("StoredSource", "Sources", "StoredSource",
                        sqlChecked, odbcChecked, oracleChecked, db2Checked, null, null));
                    scriptControls.Add(new ScriptControl("StoredPayer", "Stored Payers", "StoredPayer",
                        sqlChecked, odbcChecked, oracleChecked, db2Checked, null, null));
                }

                // Uses a different ScriptControl overload that has no separate script-name
                // argument.
                scriptControls.Add(new ScriptControl("COMPANY_SETUP", "CompanySetup", sqlChecked, odbcChecked,
                    oracleChecked, db2Checked, null, null)); 
            }

            // An exception shows an error box, and the tabs added before the failure stay on the
            // form.
            try
            {
                foreach (ScriptControl control in scriptControls)
                {
                    TabPage tabPage = new TabPage(control.TableName);
                    tabControl1.TabPages.Add(tabPage);

                    tabPage.BackColor = SystemColors.Control;
                    // Copies the form's font rather than the tab control's own font.
                    tabPage.Font = Font;
                    tabPage.Controls.Add(control);
                    // Docking after the control is added makes it fill the whole page.
                    control.Dock = DockStyle.Fill;
                }
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(LogUtil.MessageFromException(ex), "");
            } 
        }
        
        /// <summary>
        /// All four radio buttons share this handler, so any click reloads every tab for the newly
        /// checked dialect.
        /// </summary>
        private void OptDb_Click(object sender, EventArgs e)
        {
            LoadScripts();
        }

        /// <summary>
        /// Sets the suffix on every pass before LoadScript, so each reload uses the same suffix
        /// whichever dialect is chosen.
        /// </summary>
        private void LoadScripts()
        {
            foreach (ScriptControl control in scriptControls)
            {
                control.SQLServerSuffix = "SQLServer";
                control.LoadScript(false, "");
            }
        }
        
        /// <summary>
        /// F1 and the Help button both open the same help topic through ShowHelp.
        /// </summary>
        private void FrmCreateTablesCS_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        private void CmdHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
        
        private void ShowHelp()
        {
            HIPAABase.HelpBase.ShowHelp(this, "Creating_the_Tables.htm");
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel, so a modal caller receives
        /// Cancel.
        /// </summary>
        private void CmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FrmCreateTablesCS_Load(object sender, EventArgs e)
        {
            LoadScripts();
        }

        #endregion

        #region Clean up any resources being used.

        /// <summary>
        /// Disposes the designer container holding the tooltip, then lets the base form dispose its
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } 

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor.
        /// The Forms designer might not be able to load this method if it
        /// was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.grpDB = new System.Windows.Forms.GroupBox();
            this.optDB2 = new System.Windows.Forms.RadioButton();
            this.optOracle = new System.Windows.Forms.RadioButton();
            this.optSQLServer = new System.Windows.Forms.RadioButton();
            this.optMySQL = new System.Windows.Forms.RadioButton();
            this.grpDB.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdHelp
            // 
            this.cmdHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdHelp.BackColor = System.Drawing.SystemColors.Control;
            this.cmdHelp.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdHelp.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdHelp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdHelp.Location = new System.Drawing.Point(10, 495);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdHelp.Size = new System.Drawing.Size(104, 30);
            this.cmdHelp.TabIndex = 10;
            this.cmdHelp.Text = "&Help";
            this.cmdHelp.UseVisualStyleBackColor = false;
            this.cmdHelp.Click += new System.EventHandler(this.CmdHelp_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCancel.Location = new System.Drawing.Point(804, 495);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCancel.Size = new System.Drawing.Size(104, 30);
            this.cmdCancel.TabIndex = 12;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = false;
            this.cmdCancel.Click += new System.EventHandler(this.CmdCancel_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tabControl1.Location = new System.Drawing.Point(10, 40);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(899, 449);
            this.tabControl1.TabIndex = 13;
            // 
            // grpDB
            // 
            this.grpDB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDB.BackColor = System.Drawing.SystemColors.Control;
            this.grpDB.Controls.Add(this.optDB2);
            this.grpDB.Controls.Add(this.optOracle);
            this.grpDB.Controls.Add(this.optSQLServer);
            this.grpDB.Controls.Add(this.optMySQL);
            this.grpDB.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpDB.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grpDB.Location = new System.Drawing.Point(500, 1);
            this.grpDB.Name = "grpDB";
            this.grpDB.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.grpDB.Size = new System.Drawing.Size(405, 37);
            this.grpDB.TabIndex = 34;
            this.grpDB.TabStop = false;
            this.grpDB.Text = "Database";
            // 
            // optDB2
            // 
            this.optDB2.AutoSize = true;
            this.optDB2.BackColor = System.Drawing.SystemColors.Control;
            this.optDB2.Cursor = System.Windows.Forms.Cursors.Default;
            this.optDB2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optDB2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optDB2.Location = new System.Drawing.Point(353, 13);
            this.optDB2.Name = "optDB2";
            this.optDB2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optDB2.Size = new System.Drawing.Size(50, 20);
            this.optDB2.TabIndex = 19;
            this.optDB2.TabStop = true;
            this.optDB2.Text = "DB2";
            this.optDB2.UseVisualStyleBackColor = false;
            this.optDB2.Click += new System.EventHandler(this.OptDb_Click);
            // 
            // optOracle
            // 
            this.optOracle.AutoSize = true;
            this.optOracle.BackColor = System.Drawing.SystemColors.Control;
            this.optOracle.Cursor = System.Windows.Forms.Cursors.Default;
            this.optOracle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optOracle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optOracle.Location = new System.Drawing.Point(283, 13);
            this.optOracle.Name = "optOracle";
            this.optOracle.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optOracle.Size = new System.Drawing.Size(63, 20);
            this.optOracle.TabIndex = 18;
            this.optOracle.TabStop = true;
            this.optOracle.Text = "Oracle";
            this.optOracle.UseVisualStyleBackColor = false;
            this.optOracle.Click += new System.EventHandler(this.OptDb_Click);
            // 
            // optSQLServer
            // 
            this.optSQLServer.AutoSize = true;
            this.optSQLServer.BackColor = System.Drawing.SystemColors.Control;
            this.optSQLServer.Cursor = System.Windows.Forms.Cursors.Default;
            this.optSQLServer.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optSQLServer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optSQLServer.Location = new System.Drawing.Point(5, 13);
            this.optSQLServer.Name = "optSQLServer";
            this.optSQLServer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optSQLServer.Size = new System.Drawing.Size(148, 20);
            this.optSQLServer.TabIndex = 14;
            this.optSQLServer.TabStop = true;
            this.optSQLServer.Text = "Microsoft SQL Server";
            this.optSQLServer.UseVisualStyleBackColor = false;
            this.optSQLServer.Click += new System.EventHandler(this.OptDb_Click);
            // 
            // optMySQL
            // 
            this.optMySQL.AutoSize = true;
            this.optMySQL.BackColor = System.Drawing.Color.Transparent;
            this.optMySQL.Cursor = System.Windows.Forms.Cursors.Default;
            this.optMySQL.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optMySQL.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optMySQL.Location = new System.Drawing.Point(159, 13);
            this.optMySQL.Name = "optMySQL";
            this.optMySQL.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optMySQL.Size = new System.Drawing.Size(118, 20);
            this.optMySQL.TabIndex = 15;
            this.optMySQL.TabStop = true;
            this.optMySQL.Text = "MySQL/Generic";
            this.optMySQL.UseVisualStyleBackColor = false;
            this.optMySQL.Click += new System.EventHandler(this.OptDb_Click);
            // 
            // FrmCreateTablesCS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(919, 534);
            this.Controls.Add(this.grpDB);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.tabControl1);
            this.Name = "FrmCreateTablesCS";
            this.Padding = new System.Windows.Forms.Padding(10, 40, 10, 45);
            this.ShowIcon = false;
            this.Text = "Create SQL Tables";
            this.Load += new System.EventHandler(this.FrmCreateTablesCS_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FrmCreateTablesCS_HelpRequested);
            this.grpDB.ResumeLayout(false);
            this.grpDB.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
        #endregion
}
