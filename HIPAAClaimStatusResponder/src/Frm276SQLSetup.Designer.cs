using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HIPAAClaimStatusResponder
{
    public partial class Frm276SQLSetup
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Frm276SQLSetup));
            this.cmdHelp = new Button();
            this.cmdCancel = new Button();
            this.ImageList1 = new ImageList(this.components);
            this.ToolTip1 = new ToolTip(this.components);
            this.Frame5 = new GroupBox();
            this.tabControl1 = new TabControl();
            this.tabPageCS = new TabPage();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblHeader = new Label();
            this.cmdDetailNone = new Button();
            this.lblDetail = new Label();
            this.cmdDetailAll = new Button();
            this.tvwHeader = new TreeView();
            this.cmdHeaderNone = new Button();
            this.tvwDetail = new TreeView();
            this.cmdHeaderAll = new Button();
            this.tabPageSource = new TabPage();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.lblHeaderSource = new Label();
            this.cmdHeaderSrcAll = new Button();
            this.cmdHeaderSrcNone = new Button();
            this.cmdDetailSrcAll = new Button();
            this.CmdDetailSrcNone = new Button();
            this.lblDetailSource = new Label();
            this.tvwResponseHeader = new TreeView();
            this.tvwResponseDetail = new TreeView();
            this.cmdTest = new Button();
            this.cmdSaveExport = new Button();
            this.Frame1 = new GroupBox();
            this.cboDatabaseType = new ComboBox();
            this.chkConn = new CheckBox();
            this.cmdConnection = new Button();
            this.Label5 = new Label();
            this.cmdSave = new Button();
            this.grpInfoSource = new GroupBox();
            this.txtSourceDetail = new TextBox();
            this.txtSourceHeader = new TextBox();
            this.label1 = new Label();
            this.label4 = new Label();
            this.chkUseResponse = new CheckBox();
            this.rbDifResponseTables = new RadioButton();
            this.rbUseResponseFields = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.chkSaveResponse = new CheckBox();
            this.linkCreateTablesP = new LinkLabel();
            this.txtDetailName = new TextBox();
            this.txtHeaderName = new TextBox();
            this.Label7 = new Label();
            this.Label6 = new Label();
            this.Frame3 = new GroupBox();
            this.pictureBox1 = new PictureBox();
            this.btnWizard = new Button();
            this.Frame5.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageCS.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabPageSource.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.Frame1.SuspendLayout();
            this.grpInfoSource.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.Frame3.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            // 
            // cmdHelp
            // 
            this.cmdHelp.BackColor = SystemColors.Control;
            this.cmdHelp.Cursor = Cursors.Default;
            this.cmdHelp.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.cmdHelp.ForeColor = SystemColors.ControlText;
            this.cmdHelp.Location = new Point(12, 647);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.RightToLeft = RightToLeft.No;
            this.cmdHelp.Size = new Size(73, 30);
            this.cmdHelp.TabIndex = 15;
            this.cmdHelp.Text = "Help";
            this.cmdHelp.UseVisualStyleBackColor = false;
            this.cmdHelp.Click += new System.EventHandler(this.CmdHelp_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.BackColor = SystemColors.Control;
            this.cmdCancel.Cursor = Cursors.Default;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.cmdCancel.ForeColor = SystemColors.ControlText;
            this.cmdCancel.Location = new Point(315, 647);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = RightToLeft.No;
            this.cmdCancel.Size = new Size(73, 30);
            this.cmdCancel.TabIndex = 14;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = false;
            this.cmdCancel.Click += new System.EventHandler(this.CmdCancel_Click);
            // 
            // ImageList1
            // 
            // The original "Open" and "Closed" images are not available: blank placeholders.
            this.ImageList1.Images.AddRange(new Image[] { new Bitmap(16, 16), new Bitmap(16, 16) });
            this.ImageList1.TransparentColor = Color.FromArgb(192, 192, 192);
            this.ImageList1.Images.SetKeyName(0, "Open");
            this.ImageList1.Images.SetKeyName(1, "Closed");
            // 
            // Frame5
            // 
            this.Frame5.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Frame5.BackColor = SystemColors.Control;
            this.Frame5.Controls.Add(this.tabControl1);
            this.Frame5.Controls.Add(this.cmdTest);
            this.Frame5.Controls.Add(this.cmdSaveExport);
            this.Frame5.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.Frame5.ForeColor = SystemColors.ControlText;
            this.Frame5.Location = new Point(394, 12);
            this.Frame5.Name = "Frame5";
            this.Frame5.RightToLeft = RightToLeft.No;
            this.Frame5.Size = new Size(725, 665);
            this.Frame5.TabIndex = 16;
            this.Frame5.TabStop = false;
            this.Frame5.Text = "Fields to be exported";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabPageCS);
            this.tabControl1.Controls.Add(this.tabPageSource);
            this.tabControl1.ItemSize = new Size(280, 19);
            this.tabControl1.Location = new Point(3, 16);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(719, 616);
            this.tabControl1.SizeMode = TabSizeMode.Fixed;
            this.tabControl1.TabIndex = 54;
            // 
            // tabPageCS
            // 
            this.tabPageCS.BackColor = SystemColors.Control;
            this.tabPageCS.Controls.Add(this.tableLayoutPanel1);
            this.tabPageCS.Location = new Point(4, 23);
            this.tabPageCS.Name = "tabPageCS";
            this.tabPageCS.Padding = new Padding(3);
            this.tabPageCS.Size = new Size(711, 589);
            this.tabPageCS.TabIndex = 0;
            this.tabPageCS.Text = "Claim Status Requests and Responses";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 131F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 131F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblHeader, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmdDetailNone, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblDetail, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmdDetailAll, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.tvwHeader, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cmdHeaderNone, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.tvwDetail, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.cmdHeaderAll, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(3, 3);
            this.tableLayoutPanel1.Margin = new Padding(1, 3, 3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
            this.tableLayoutPanel1.Size = new Size(705, 583);
            this.tableLayoutPanel1.TabIndex = 17;
            // 
            // lblHeader
            // 
            this.lblHeader.BackColor = SystemColors.Control;
            this.lblHeader.Cursor = Cursors.Default;
            this.lblHeader.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblHeader.ForeColor = SystemColors.ControlText;
            this.lblHeader.Location = new Point(3, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.RightToLeft = RightToLeft.No;
            this.lblHeader.Size = new Size(77, 17);
            this.lblHeader.TabIndex = 11;
            this.lblHeader.Text = "Header";
            // 
            // cmdDetailNone
            // 
            this.cmdDetailNone.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdDetailNone.BackColor = SystemColors.Control;
            this.cmdDetailNone.Cursor = Cursors.Default;
            this.cmdDetailNone.FlatStyle = FlatStyle.Popup;
            this.cmdDetailNone.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdDetailNone.ForeColor = SystemColors.ControlText;
            this.cmdDetailNone.Location = new Point(602, 552);
            this.cmdDetailNone.Name = "cmdDetailNone";
            this.cmdDetailNone.RightToLeft = RightToLeft.No;
            this.cmdDetailNone.Size = new Size(100, 28);
            this.cmdDetailNone.TabIndex = 16;
            this.cmdDetailNone.Text = "Select None";
            this.cmdDetailNone.UseVisualStyleBackColor = false;
            this.cmdDetailNone.Click += new System.EventHandler(this.CmdDetailNone_Click);
            // 
            // lblDetail
            // 
            this.lblDetail.BackColor = SystemColors.Control;
            this.lblDetail.Cursor = Cursors.Default;
            this.lblDetail.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblDetail.ForeColor = SystemColors.ControlText;
            this.lblDetail.Location = new Point(355, 0);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.RightToLeft = RightToLeft.No;
            this.lblDetail.Size = new Size(99, 18);
            this.lblDetail.TabIndex = 12;
            this.lblDetail.Text = "Detail";
            // 
            // cmdDetailAll
            // 
            this.cmdDetailAll.BackColor = SystemColors.Control;
            this.cmdDetailAll.Cursor = Cursors.Default;
            this.cmdDetailAll.FlatStyle = FlatStyle.Popup;
            this.cmdDetailAll.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdDetailAll.ForeColor = SystemColors.ControlText;
            this.cmdDetailAll.Location = new Point(353, 552);
            this.cmdDetailAll.Margin = new Padding(1, 3, 3, 3);
            this.cmdDetailAll.Name = "cmdDetailAll";
            this.cmdDetailAll.RightToLeft = RightToLeft.No;
            this.cmdDetailAll.Size = new Size(100, 28);
            this.cmdDetailAll.TabIndex = 15;
            this.cmdDetailAll.Text = "Select All";
            this.cmdDetailAll.UseVisualStyleBackColor = false;
            this.cmdDetailAll.Click += new System.EventHandler(this.CmdDetailAll_Click);
            // 
            // tvwHeader
            // 
            this.tvwHeader.BorderStyle = BorderStyle.FixedSingle;
            this.tvwHeader.CheckBoxes = true;
            this.tableLayoutPanel1.SetColumnSpan(this.tvwHeader, 2);
            this.tvwHeader.Dock = DockStyle.Fill;
            this.tvwHeader.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tvwHeader.LabelEdit = true;
            this.tvwHeader.Location = new Point(3, 21);
            this.tvwHeader.Name = "tvwHeader";
            this.tvwHeader.Size = new Size(346, 525);
            this.tvwHeader.TabIndex = 9;
            this.tvwHeader.AfterCheck += new TreeViewEventHandler(this.TvwHeader_AfterCheck);
            // 
            // cmdHeaderNone
            // 
            this.cmdHeaderNone.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdHeaderNone.BackColor = SystemColors.Control;
            this.cmdHeaderNone.Cursor = Cursors.Default;
            this.cmdHeaderNone.FlatStyle = FlatStyle.Popup;
            this.cmdHeaderNone.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdHeaderNone.ForeColor = SystemColors.ControlText;
            this.cmdHeaderNone.Location = new Point(249, 552);
            this.cmdHeaderNone.Name = "cmdHeaderNone";
            this.cmdHeaderNone.RightToLeft = RightToLeft.No;
            this.cmdHeaderNone.Size = new Size(100, 28);
            this.cmdHeaderNone.TabIndex = 14;
            this.cmdHeaderNone.Text = "Select None";
            this.cmdHeaderNone.UseVisualStyleBackColor = false;
            this.cmdHeaderNone.Click += new System.EventHandler(this.CmdHeaderNone_Click);
            // 
            // tvwDetail
            // 
            this.tvwDetail.BorderStyle = BorderStyle.FixedSingle;
            this.tvwDetail.CheckBoxes = true;
            this.tableLayoutPanel1.SetColumnSpan(this.tvwDetail, 2);
            this.tvwDetail.Dock = DockStyle.Fill;
            this.tvwDetail.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tvwDetail.LabelEdit = true;
            this.tvwDetail.Location = new Point(355, 21);
            this.tvwDetail.Name = "tvwDetail";
            this.tvwDetail.Size = new Size(347, 525);
            this.tvwDetail.TabIndex = 10;
            this.tvwDetail.AfterCheck += new TreeViewEventHandler(this.TvwDetail_AfterCheck);
            // 
            // cmdHeaderAll
            // 
            this.cmdHeaderAll.BackColor = SystemColors.Control;
            this.cmdHeaderAll.Cursor = Cursors.Default;
            this.cmdHeaderAll.FlatStyle = FlatStyle.Popup;
            this.cmdHeaderAll.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdHeaderAll.ForeColor = SystemColors.ControlText;
            this.cmdHeaderAll.Location = new Point(1, 552);
            this.cmdHeaderAll.Margin = new Padding(1, 3, 3, 3);
            this.cmdHeaderAll.Name = "cmdHeaderAll";
            this.cmdHeaderAll.RightToLeft = RightToLeft.No;
            this.cmdHeaderAll.Size = new Size(100, 28);
            this.cmdHeaderAll.TabIndex = 13;
            this.cmdHeaderAll.Text = "Select All";
            this.cmdHeaderAll.UseVisualStyleBackColor = false;
            this.cmdHeaderAll.Click += new System.EventHandler(this.CmdHeaderAll_Click);
            // 
            // tabPageSource
            // 
            this.tabPageSource.BackColor = SystemColors.Control;
            this.tabPageSource.Controls.Add(this.tableLayoutPanel2);
            this.tabPageSource.Location = new Point(4, 23);
            this.tabPageSource.Name = "tabPageSource";
            this.tabPageSource.Padding = new Padding(3);
            this.tabPageSource.Size = new Size(711, 589);
            this.tabPageSource.TabIndex = 2;
            this.tabPageSource.Text = "Claim Status Source Tables";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 133F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 133F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.lblHeaderSource, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.cmdHeaderSrcAll, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.cmdHeaderSrcNone, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.cmdDetailSrcAll, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.CmdDetailSrcNone, 3, 2);
            this.tableLayoutPanel2.Controls.Add(this.lblDetailSource, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.tvwResponseHeader, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tvwResponseDetail, 2, 1);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 18F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel2.Size = new Size(705, 583);
            this.tableLayoutPanel2.TabIndex = 21;
            // 
            // lblHeaderSource
            // 
            this.lblHeaderSource.BackColor = SystemColors.Control;
            this.lblHeaderSource.Cursor = Cursors.Default;
            this.lblHeaderSource.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblHeaderSource.ForeColor = SystemColors.ControlText;
            this.lblHeaderSource.Location = new Point(3, 0);
            this.lblHeaderSource.Name = "lblHeaderSource";
            this.lblHeaderSource.RightToLeft = RightToLeft.No;
            this.lblHeaderSource.Size = new Size(77, 17);
            this.lblHeaderSource.TabIndex = 11;
            this.lblHeaderSource.Text = "Header";
            // 
            // cmdHeaderSrcAll
            // 
            this.cmdHeaderSrcAll.BackColor = SystemColors.Control;
            this.cmdHeaderSrcAll.Cursor = Cursors.Default;
            this.cmdHeaderSrcAll.FlatStyle = FlatStyle.Popup;
            this.cmdHeaderSrcAll.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.cmdHeaderSrcAll.ForeColor = SystemColors.ControlText;
            this.cmdHeaderSrcAll.Location = new Point(3, 556);
            this.cmdHeaderSrcAll.Name = "cmdHeaderSrcAll";
            this.cmdHeaderSrcAll.RightToLeft = RightToLeft.No;
            this.cmdHeaderSrcAll.Size = new Size(127, 24);
            this.cmdHeaderSrcAll.TabIndex = 17;
            this.cmdHeaderSrcAll.Text = "Select All";
            this.cmdHeaderSrcAll.UseVisualStyleBackColor = false;
            this.cmdHeaderSrcAll.Click += new System.EventHandler(this.CmdHeaderSrcAll_Click);
            // 
            // cmdHeaderSrcNone
            // 
            this.cmdHeaderSrcNone.BackColor = SystemColors.Control;
            this.cmdHeaderSrcNone.Cursor = Cursors.Default;
            this.cmdHeaderSrcNone.FlatStyle = FlatStyle.Popup;
            this.cmdHeaderSrcNone.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.cmdHeaderSrcNone.ForeColor = SystemColors.ControlText;
            this.cmdHeaderSrcNone.Location = new Point(136, 556);
            this.cmdHeaderSrcNone.Name = "cmdHeaderSrcNone";
            this.cmdHeaderSrcNone.RightToLeft = RightToLeft.No;
            this.cmdHeaderSrcNone.Size = new Size(127, 24);
            this.cmdHeaderSrcNone.TabIndex = 18;
            this.cmdHeaderSrcNone.Text = "Select None";
            this.cmdHeaderSrcNone.UseVisualStyleBackColor = false;
            this.cmdHeaderSrcNone.Click += new System.EventHandler(this.CmdHeaderSrcNone_Click);
            // 
            // cmdDetailSrcAll
            // 
            this.cmdDetailSrcAll.BackColor = SystemColors.Control;
            this.cmdDetailSrcAll.Cursor = Cursors.Default;
            this.cmdDetailSrcAll.FlatStyle = FlatStyle.Popup;
            this.cmdDetailSrcAll.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.cmdDetailSrcAll.ForeColor = SystemColors.ControlText;
            this.cmdDetailSrcAll.Location = new Point(355, 556);
            this.cmdDetailSrcAll.Name = "cmdDetailSrcAll";
            this.cmdDetailSrcAll.RightToLeft = RightToLeft.No;
            this.cmdDetailSrcAll.Size = new Size(127, 24);
            this.cmdDetailSrcAll.TabIndex = 19;
            this.cmdDetailSrcAll.Text = "Select All";
            this.cmdDetailSrcAll.UseVisualStyleBackColor = false;
            this.cmdDetailSrcAll.Click += new System.EventHandler(this.CmdDetailSrcAll_Click);
            // 
            // CmdDetailSrcNone
            // 
            this.CmdDetailSrcNone.BackColor = SystemColors.Control;
            this.CmdDetailSrcNone.Cursor = Cursors.Default;
            this.CmdDetailSrcNone.FlatStyle = FlatStyle.Popup;
            this.CmdDetailSrcNone.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.CmdDetailSrcNone.ForeColor = SystemColors.ControlText;
            this.CmdDetailSrcNone.Location = new Point(488, 556);
            this.CmdDetailSrcNone.Name = "CmdDetailSrcNone";
            this.CmdDetailSrcNone.RightToLeft = RightToLeft.No;
            this.CmdDetailSrcNone.Size = new Size(127, 24);
            this.CmdDetailSrcNone.TabIndex = 20;
            this.CmdDetailSrcNone.Text = "Select None";
            this.CmdDetailSrcNone.UseVisualStyleBackColor = false;
            this.CmdDetailSrcNone.Click += new System.EventHandler(this.CmdDetailSrcNone_Click);
            // 
            // lblDetailSource
            // 
            this.lblDetailSource.BackColor = SystemColors.Control;
            this.lblDetailSource.Cursor = Cursors.Default;
            this.lblDetailSource.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblDetailSource.ForeColor = SystemColors.ControlText;
            this.lblDetailSource.Location = new Point(355, 0);
            this.lblDetailSource.Name = "lblDetailSource";
            this.lblDetailSource.RightToLeft = RightToLeft.No;
            this.lblDetailSource.Size = new Size(99, 18);
            this.lblDetailSource.TabIndex = 12;
            this.lblDetailSource.Text = "Detail";
            // 
            // tvwResponseHeader
            // 
            this.tvwResponseHeader.BorderStyle = BorderStyle.FixedSingle;
            this.tvwResponseHeader.CheckBoxes = true;
            this.tableLayoutPanel2.SetColumnSpan(this.tvwResponseHeader, 2);
            this.tvwResponseHeader.Dock = DockStyle.Fill;
            this.tvwResponseHeader.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tvwResponseHeader.LabelEdit = true;
            this.tvwResponseHeader.Location = new Point(3, 21);
            this.tvwResponseHeader.Name = "tvwResponseHeader";
            this.tvwResponseHeader.Size = new Size(346, 529);
            this.tvwResponseHeader.TabIndex = 9;
            this.tvwResponseHeader.AfterCheck += new TreeViewEventHandler(this.TvwResponseHeader_AfterCheck);
            // 
            // tvwResponseDetail
            // 
            this.tvwResponseDetail.BorderStyle = BorderStyle.FixedSingle;
            this.tvwResponseDetail.CheckBoxes = true;
            this.tableLayoutPanel2.SetColumnSpan(this.tvwResponseDetail, 2);
            this.tvwResponseDetail.Dock = DockStyle.Fill;
            this.tvwResponseDetail.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tvwResponseDetail.LabelEdit = true;
            this.tvwResponseDetail.Location = new Point(355, 21);
            this.tvwResponseDetail.Name = "tvwResponseDetail";
            this.tvwResponseDetail.Size = new Size(347, 529);
            this.tvwResponseDetail.TabIndex = 10;
            this.tvwResponseDetail.AfterCheck += new TreeViewEventHandler(this.TvwResponseDetail_AfterCheck);
            // 
            // cmdTest
            // 
            this.cmdTest.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmdTest.BackColor = SystemColors.Control;
            this.cmdTest.Cursor = Cursors.Default;
            this.cmdTest.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.cmdTest.ForeColor = SystemColors.ControlText;
            this.cmdTest.Location = new Point(10, 634);
            this.cmdTest.Name = "cmdTest";
            this.cmdTest.RightToLeft = RightToLeft.No;
            this.cmdTest.Size = new Size(145, 30);
            this.cmdTest.TabIndex = 53;
            this.cmdTest.Text = "Test Configuration";
            this.cmdTest.UseVisualStyleBackColor = false;
            this.cmdTest.Click += new System.EventHandler(this.CmdTest_Click);
            // 
            // cmdSaveExport
            // 
            this.cmdSaveExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdSaveExport.BackColor = SystemColors.Control;
            this.cmdSaveExport.Cursor = Cursors.Default;
            this.cmdSaveExport.Enabled = false;
            this.cmdSaveExport.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.cmdSaveExport.ForeColor = SystemColors.ControlText;
            this.cmdSaveExport.Location = new Point(529, 634);
            this.cmdSaveExport.Name = "cmdSaveExport";
            this.cmdSaveExport.RightToLeft = RightToLeft.No;
            this.cmdSaveExport.Size = new Size(193, 30);
            this.cmdSaveExport.TabIndex = 51;
            this.cmdSaveExport.Text = "Save Field Configuration";
            this.cmdSaveExport.UseVisualStyleBackColor = false;
            this.cmdSaveExport.Click += new System.EventHandler(this.CmdSaveExport_Click);
            // 
            // Frame1
            // 
            this.Frame1.BackColor = SystemColors.Control;
            this.Frame1.Controls.Add(this.cboDatabaseType);
            this.Frame1.Controls.Add(this.chkConn);
            this.Frame1.Controls.Add(this.cmdConnection);
            this.Frame1.Controls.Add(this.Label5);
            this.Frame1.Font = new Font("Arial", 9F, FontStyle.Bold);
            this.Frame1.ForeColor = SystemColors.ControlText;
            this.Frame1.Location = new Point(12, 93);
            this.Frame1.Name = "Frame1";
            this.Frame1.RightToLeft = RightToLeft.No;
            this.Frame1.Size = new Size(376, 277);
            this.Frame1.TabIndex = 35;
            this.Frame1.TabStop = false;
            this.Frame1.Text = "Manual Setup";
            // 
            // cboDatabaseType
            // 
            this.cboDatabaseType.BackColor = SystemColors.Window;
            this.cboDatabaseType.Cursor = Cursors.Default;
            this.cboDatabaseType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboDatabaseType.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cboDatabaseType.ForeColor = SystemColors.WindowText;
            this.cboDatabaseType.Location = new Point(8, 39);
            this.cboDatabaseType.Name = "cboDatabaseType";
            this.cboDatabaseType.RightToLeft = RightToLeft.No;
            this.cboDatabaseType.Size = new Size(361, 24);
            this.cboDatabaseType.TabIndex = 1;
            this.cboDatabaseType.SelectedIndexChanged += new System.EventHandler(this.CboDatabaseType_SelectedIndexChanged);
            // 
            // chkConn
            // 
            this.chkConn.BackColor = SystemColors.Control;
            this.chkConn.Cursor = Cursors.Default;
            this.chkConn.Enabled = false;
            this.chkConn.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.chkConn.ForeColor = SystemColors.ControlText;
            this.chkConn.Location = new Point(286, 132);
            this.chkConn.Name = "chkConn";
            this.chkConn.RightToLeft = RightToLeft.No;
            this.chkConn.Size = new Size(83, 17);
            this.chkConn.TabIndex = 39;
            this.chkConn.Text = "Checked";
            this.chkConn.UseVisualStyleBackColor = false;
            // 
            // cmdConnection
            // 
            this.cmdConnection.BackColor = SystemColors.Control;
            this.cmdConnection.Cursor = Cursors.Default;
            this.cmdConnection.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdConnection.ForeColor = SystemColors.ControlText;
            this.cmdConnection.Location = new Point(272, 82);
            this.cmdConnection.Name = "cmdConnection";
            this.cmdConnection.RightToLeft = RightToLeft.No;
            this.cmdConnection.Size = new Size(97, 25);
            this.cmdConnection.TabIndex = 38;
            this.cmdConnection.Text = "Test Connection";
            this.cmdConnection.UseVisualStyleBackColor = false;
            this.cmdConnection.Click += new System.EventHandler(this.CmdConnectionClick);
            // 
            // Label5
            // 
            this.Label5.BackColor = SystemColors.Control;
            this.Label5.Cursor = Cursors.Default;
            this.Label5.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Label5.ForeColor = SystemColors.ControlText;
            this.Label5.Location = new Point(8, 16);
            this.Label5.Name = "Label5";
            this.Label5.RightToLeft = RightToLeft.No;
            this.Label5.Size = new Size(97, 20);
            this.Label5.TabIndex = 48;
            this.Label5.Text = "Database Type";
            // 
            // cmdSave
            // 
            this.cmdSave.BackColor = SystemColors.Control;
            this.cmdSave.Cursor = Cursors.Default;
            this.cmdSave.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.cmdSave.ForeColor = SystemColors.ControlText;
            this.cmdSave.Location = new Point(91, 646);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.RightToLeft = RightToLeft.No;
            this.cmdSave.Size = new Size(218, 30);
            this.cmdSave.TabIndex = 36;
            this.cmdSave.Text = "Save Connection Information";
            this.cmdSave.UseVisualStyleBackColor = false;
            this.cmdSave.Click += new System.EventHandler(this.CmdSaveClick);
            // 
            // grpInfoSource
            // 
            this.grpInfoSource.Controls.Add(this.txtSourceDetail);
            this.grpInfoSource.Controls.Add(this.txtSourceHeader);
            this.grpInfoSource.Controls.Add(this.label1);
            this.grpInfoSource.Controls.Add(this.label4);
            this.grpInfoSource.Controls.Add(this.chkUseResponse);
            this.grpInfoSource.Controls.Add(this.rbDifResponseTables);
            this.grpInfoSource.Controls.Add(this.rbUseResponseFields);
            this.grpInfoSource.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.grpInfoSource.Location = new Point(12, 489);
            this.grpInfoSource.Name = "grpInfoSource";
            this.grpInfoSource.Size = new Size(376, 150);
            this.grpInfoSource.TabIndex = 37;
            this.grpInfoSource.TabStop = false;
            this.grpInfoSource.Text = "Claim Status Information Source";
            // 
            // txtSourceDetail
            // 
            this.txtSourceDetail.AcceptsReturn = true;
            this.txtSourceDetail.BackColor = SystemColors.Window;
            this.txtSourceDetail.Cursor = Cursors.IBeam;
            this.txtSourceDetail.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtSourceDetail.ForeColor = SystemColors.WindowText;
            this.txtSourceDetail.Location = new Point(59, 122);
            this.txtSourceDetail.MaxLength = 0;
            this.txtSourceDetail.Name = "txtSourceDetail";
            this.txtSourceDetail.RightToLeft = RightToLeft.No;
            this.txtSourceDetail.Size = new Size(233, 22);
            this.txtSourceDetail.TabIndex = 65;
            this.txtSourceDetail.TextChanged += new System.EventHandler(this.TxtHeaderName_TextChanged);
            // 
            // txtSourceHeader
            // 
            this.txtSourceHeader.AcceptsReturn = true;
            this.txtSourceHeader.BackColor = SystemColors.Window;
            this.txtSourceHeader.Cursor = Cursors.IBeam;
            this.txtSourceHeader.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtSourceHeader.ForeColor = SystemColors.WindowText;
            this.txtSourceHeader.Location = new Point(59, 94);
            this.txtSourceHeader.MaxLength = 0;
            this.txtSourceHeader.Name = "txtSourceHeader";
            this.txtSourceHeader.RightToLeft = RightToLeft.No;
            this.txtSourceHeader.Size = new Size(233, 22);
            this.txtSourceHeader.TabIndex = 64;
            this.txtSourceHeader.TextChanged += new System.EventHandler(this.TxtHeaderName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = SystemColors.Control;
            this.label1.Cursor = Cursors.Default;
            this.label1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.ForeColor = SystemColors.ControlText;
            this.label1.Location = new Point(8, 125);
            this.label1.Name = "label1";
            this.label1.RightToLeft = RightToLeft.No;
            this.label1.Size = new Size(41, 16);
            this.label1.TabIndex = 67;
            this.label1.Text = "Detail";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = SystemColors.Control;
            this.label4.Cursor = Cursors.Default;
            this.label4.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label4.ForeColor = SystemColors.ControlText;
            this.label4.Location = new Point(8, 97);
            this.label4.Name = "label4";
            this.label4.RightToLeft = RightToLeft.No;
            this.label4.Size = new Size(49, 16);
            this.label4.TabIndex = 66;
            this.label4.Text = "Header";
            // 
            // chkUseResponse
            // 
            this.chkUseResponse.AutoSize = true;
            this.chkUseResponse.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.chkUseResponse.Location = new Point(8, 19);
            this.chkUseResponse.Name = "chkUseResponse";
            this.chkUseResponse.Size = new Size(209, 20);
            this.chkUseResponse.TabIndex = 63;
            this.chkUseResponse.Text = "Create Response Automatically";
            this.chkUseResponse.UseVisualStyleBackColor = true;
            this.chkUseResponse.CheckedChanged += new System.EventHandler(this.ChkUseResponse_CheckedChanged);
            // 
            // rbDifResponseTables
            // 
            this.rbDifResponseTables.AutoSize = true;
            this.rbDifResponseTables.Font = new Font("Arial", 9.75F);
            this.rbDifResponseTables.Location = new Point(39, 67);
            this.rbDifResponseTables.Name = "rbDifResponseTables";
            this.rbDifResponseTables.Size = new Size(178, 20);
            this.rbDifResponseTables.TabIndex = 62;
            this.rbDifResponseTables.TabStop = true;
            this.rbDifResponseTables.Text = "Use Claim Master's tables";
            this.rbDifResponseTables.UseVisualStyleBackColor = true;
            this.rbDifResponseTables.CheckedChanged += new System.EventHandler(this.RbDifResponseTables_CheckedChanged);
            // 
            // rbUseResponseFields
            // 
            this.rbUseResponseFields.AutoSize = true;
            this.rbUseResponseFields.Font = new Font("Arial", 9.75F);
            this.rbUseResponseFields.Location = new Point(39, 45);
            this.rbUseResponseFields.Name = "rbUseResponseFields";
            this.rbUseResponseFields.Size = new Size(264, 20);
            this.rbUseResponseFields.TabIndex = 61;
            this.rbUseResponseFields.TabStop = true;
            this.rbUseResponseFields.Text = "Use Specific Claim Status Source Tables";
            this.rbUseResponseFields.UseVisualStyleBackColor = true;
            this.rbUseResponseFields.CheckedChanged += new System.EventHandler(this.RbUseResponseFields_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkSaveResponse);
            this.groupBox2.Controls.Add(this.linkCreateTablesP);
            this.groupBox2.Controls.Add(this.txtDetailName);
            this.groupBox2.Controls.Add(this.txtHeaderName);
            this.groupBox2.Controls.Add(this.Label7);
            this.groupBox2.Controls.Add(this.Label6);
            this.groupBox2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.groupBox2.Location = new Point(12, 376);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(376, 107);
            this.groupBox2.TabIndex = 38;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Tables to store Requests and Responses";
            // 
            // chkSaveResponse
            // 
            this.chkSaveResponse.AutoSize = true;
            this.chkSaveResponse.Location = new Point(246, 19);
            this.chkSaveResponse.Name = "chkSaveResponse";
            this.chkSaveResponse.Size = new Size(115, 17);
            this.chkSaveResponse.TabIndex = 58;
            this.chkSaveResponse.Text = "Save Response";
            this.chkSaveResponse.UseVisualStyleBackColor = true;
            this.chkSaveResponse.CheckStateChanged += new System.EventHandler(this.ChkSaveResponse_CheckStateChanged);
            // 
            // linkCreateTablesP
            // 
            this.linkCreateTablesP.Font = new Font("Arial", 9F, FontStyle.Bold);
            this.linkCreateTablesP.Location = new Point(243, 50);
            this.linkCreateTablesP.Name = "linkCreateTablesP";
            this.linkCreateTablesP.Size = new Size(125, 48);
            this.linkCreateTablesP.TabIndex = 57;
            this.linkCreateTablesP.TabStop = true;
            this.linkCreateTablesP.Text = "You can create the tables through a separate screen";
            this.linkCreateTablesP.TextAlign = ContentAlignment.MiddleLeft;
            this.linkCreateTablesP.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkCreateTablesP_LinkClicked);
            // 
            // txtDetailName
            // 
            this.txtDetailName.AcceptsReturn = true;
            this.txtDetailName.BackColor = SystemColors.Window;
            this.txtDetailName.Cursor = Cursors.IBeam;
            this.txtDetailName.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtDetailName.ForeColor = SystemColors.WindowText;
            this.txtDetailName.Location = new Point(4, 76);
            this.txtDetailName.MaxLength = 0;
            this.txtDetailName.Name = "txtDetailName";
            this.txtDetailName.RightToLeft = RightToLeft.No;
            this.txtDetailName.Size = new Size(233, 22);
            this.txtDetailName.TabIndex = 54;
            this.txtDetailName.Text = "EDI_ClaimStatusDetail";
            this.txtDetailName.TextChanged += new System.EventHandler(this.TxtDetailName_TextChanged);
            // 
            // txtHeaderName
            // 
            this.txtHeaderName.AcceptsReturn = true;
            this.txtHeaderName.BackColor = SystemColors.Window;
            this.txtHeaderName.Cursor = Cursors.IBeam;
            this.txtHeaderName.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtHeaderName.ForeColor = SystemColors.WindowText;
            this.txtHeaderName.Location = new Point(4, 32);
            this.txtHeaderName.MaxLength = 0;
            this.txtHeaderName.Name = "txtHeaderName";
            this.txtHeaderName.RightToLeft = RightToLeft.No;
            this.txtHeaderName.Size = new Size(233, 22);
            this.txtHeaderName.TabIndex = 53;
            this.txtHeaderName.Text = "EDI_ClaimStatusHeader";
            this.txtHeaderName.TextChanged += new System.EventHandler(this.TxtHeaderName_TextChanged);
            // 
            // Label7
            // 
            this.Label7.AutoSize = true;
            this.Label7.BackColor = SystemColors.Control;
            this.Label7.Cursor = Cursors.Default;
            this.Label7.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Label7.ForeColor = SystemColors.ControlText;
            this.Label7.Location = new Point(4, 60);
            this.Label7.Name = "Label7";
            this.Label7.RightToLeft = RightToLeft.No;
            this.Label7.Size = new Size(192, 16);
            this.Label7.TabIndex = 56;
            this.Label7.Text = "Claim Status Detail Table Name";
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.BackColor = SystemColors.Control;
            this.Label6.Cursor = Cursors.Default;
            this.Label6.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Label6.ForeColor = SystemColors.ControlText;
            this.Label6.Location = new Point(4, 16);
            this.Label6.Name = "Label6";
            this.Label6.RightToLeft = RightToLeft.No;
            this.Label6.Size = new Size(200, 16);
            this.Label6.TabIndex = 55;
            this.Label6.Text = "Claim Status Header Table Name";
            // 
            // Frame3
            // 
            this.Frame3.BackColor = SystemColors.Control;
            this.Frame3.Controls.Add(this.pictureBox1);
            this.Frame3.Controls.Add(this.btnWizard);
            this.Frame3.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.Frame3.ForeColor = SystemColors.ControlText;
            this.Frame3.Location = new Point(12, 12);
            this.Frame3.Name = "Frame3";
            this.Frame3.RightToLeft = RightToLeft.No;
            this.Frame3.Size = new Size(376, 83);
            this.Frame3.TabIndex = 39;
            this.Frame3.TabStop = false;
            this.Frame3.Text = "Wizard Setup";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = (Image)resources.GetObject("pictureBox1.BackgroundImage");
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Zoom;
            this.pictureBox1.Location = new Point(14, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(70, 57);
            this.pictureBox1.TabIndex = 68;
            this.pictureBox1.TabStop = false;
            // 
            // btnWizard
            // 
            this.btnWizard.Font = new Font("Arial", 9.75F, FontStyle.Bold);
            this.btnWizard.Location = new Point(110, 18);
            this.btnWizard.Name = "btnWizard";
            this.btnWizard.Size = new Size(259, 57);
            this.btnWizard.TabIndex = 67;
            this.btnWizard.Text = "Database Connection Wizard";
            this.btnWizard.UseVisualStyleBackColor = false;
            this.btnWizard.Click += new System.EventHandler(this.BtnWizard_Click);
            // 
            // Frm276SQLSetup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1131, 686);
            this.Controls.Add(this.Frame3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.grpInfoSource);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.Frame1);
            this.Controls.Add(this.Frame5);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdCancel);
            this.MinimumSize = new Size(900, 700);
            this.Name = "Frm276SQLSetup";
            this.ShowIcon = false;
            this.Text = "Database Server Setup for OLE/ODBC Connection";
            this.FormClosing += new FormClosingEventHandler(this.FrmSQLSetup_FormClosing);
            this.Load += new System.EventHandler(this.FrmSqlSetupLoad);
            this.HelpRequested += new HelpEventHandler(this.Frm276SQLSetup_HelpRequested);
            this.Frame5.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageCS.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tabPageSource.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.Frame1.ResumeLayout(false);
            this.grpInfoSource.ResumeLayout(false);
            this.grpInfoSource.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.Frame3.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
