using System;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DynamicArrayNamespace;
using EDI_Exchange;
using EDI_Exchange.Classes;
using HIPAABase;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using HIPAAClaimStatusResponder.DataImport;
using HIPAAUtilities;
using HIPAAUtilities.Print;

namespace HIPAAClaimStatusResponder
{
    /// <summary>
    /// Main window: opens a 276 file, runs it with the checked actions and shows the requests in
    /// the grid control.
    /// </summary>
    public partial class Frm276 : Form
    {
        private readonly Registry276 _reg;
        private CtrlManualProcessCSR _ctrl;

        public static string FileName { get; private set; } = "";
        public static string ShortFileName { get; private set; } = "";
        /// <summary>
        /// This program offers automatic responses from the source tables.
        /// </summary>
        public static bool ShowAutoresponse { get; } = true;

        public Frm276()
        {
            InitializeComponent();
            // File > Run follows the Run button, which the grid disables after the file is moved.
            btnRun.EnabledChanged += (s, e) => mnuRun.Enabled = btnRun.Enabled;
            _reg = Registry276.GetRegistryWrapper();
            Help276.SetHelp();
            new DictionariesCS(mnuCodeSets);
            CreateGrid();
            LoadOutputMode();
        }

        /// <summary>
        /// The grid's response creator reads the database settings when it is created, so the grid
        /// is made anew after they change.
        /// </summary>
        private void CreateGrid()
        {
            if (_ctrl != null)
            {
                pnlGrid.Controls.Remove(_ctrl);
                _ctrl.Dispose();
            }
            _ctrl = new CtrlManualProcessCSR(ShowCompanySetup, btnRun) { Dock = DockStyle.Fill };
            // The panel scrolls when the window is smaller than the grid control's own layout.
            pnlGrid.AutoScrollMinSize = _ctrl.Size;
            pnlGrid.Controls.Add(_ctrl);
        }

        internal CtrlManualProcessCSR Grid
        {
            get { return _ctrl; }
        }

        #region Output mode
        private CheckBox[] OutputBoxes
        {
            get { return new[] { chkShowOnScreen, chkPrintForms, chkCreateImages, chkExportToDb, chkCreateResponse }; }
        }

        /// <summary>
        /// OutputMode keeps one character per action, in the order of OutputBoxes ("1" checked).
        /// </summary>
        private void LoadOutputMode()
        {
            string mode = _reg.RegistryValue("OutputMode");
            if (mode == "") mode = "1";
            for (int i = 0; i < OutputBoxes.Length; i++)
            {
                OutputBoxes[i].Checked = i < mode.Length && mode[i] == '1';
            }
        }

        private void SaveOutputMode()
        {
            string mode = "";
            foreach (CheckBox box in OutputBoxes)
            {
                mode += box.Checked ? "1" : "0";
            }
            _reg["OutputMode"] = mode;
        }
        #endregion

        #region File
        private void mnuOpen_Click(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.Filter = "EDI files (*.276;*.edi;*.txt;*.x12)|*.276;*.edi;*.txt;*.x12|All files (*.*)|*.*";
                dlg.InitialDirectory = _reg.RegistryValue("LastDirectory");
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                SetFile(dlg.FileName);
            }
        }

        internal void SetFile(string fileName)
        {
            FileName = fileName;
            ShortFileName = Path.GetFileName(fileName);
            _reg["LastDirectory"] = Path.GetDirectoryName(fileName);
            txtFile.Text = fileName;
            btnRun.Enabled = true;
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            SaveOutputMode();
            RunFile();
        }

        /// <summary>
        /// Runs the opened file with the checked actions; with "show on screen" the grid lists the
        /// requests when the file is ready.
        /// </summary>
        internal void RunFile()
        {
            var cmd = new Command276
            {
                Path = FileName,
                NeedToShowOnScreen = chkShowOnScreen.Checked,
                NeedToPrintForm = chkPrintForms.Checked,
                NeedToCreateImage = chkCreateImages.Checked,
                NeedToExportToDb = chkExportToDb.Checked,
                NeedToCreateResponse = chkCreateResponse.Checked
            };
            Cursor = Cursors.WaitCursor;
            try
            {
                if (cmd.Initialize())
                {
                    cmd.Execute();
                    if (cmd.NeedToPrintForm) PrintRequests();
                    if (cmd.NeedToCreateImage) CreateImages();
                }
                if (cmd.NeedToShowOnScreen)
                {
                    _ctrl.ShowRequests();
                    _ctrl.EnableButtonAtStart();
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Print forms: the parsed requests are previewed one after another as request forms and
        /// printed from the preview.
        /// </summary>
        private void PrintRequests()
        {
            var ids = HandlerCS.colCSI.Keys.ToList();
            if (ids.Count == 0) return;
            var form = new PrintForm276(ShortFileName);
            int index = 0;
            var document = new PrintDocument { DocumentName = ShortFileName };
            document.BeginPrint += (s, e) =>
            {
                index = 0;
                form.SetRecord(new DynamicArray(HandlerCS.colCSI[ids[0]]), ids[0]);
            };
            document.PrintPage += (s, e) =>
            {
                form.PrintPage(s, e);
                // A finished request is followed by the next one on a new page.
                if (!e.HasMorePages && ++index < ids.Count)
                {
                    form.SetRecord(new DynamicArray(HandlerCS.colCSI[ids[index]]), ids[index]);
                    e.HasMorePages = true;
                }
            };
            using (var preview = new FrmHipaaPrintPreview(LogCS.Instance, _reg))
            {
                preview.Document = document;
                preview.ShowDialog(this);
            }
        }

        /// <summary>
        /// Create images: each parsed request is written as a PDF of its request form into the
        /// outbox, named by the custom option chosen for images.
        /// </summary>
        private void CreateImages()
        {
            string outbox = EdiExchange.EdiExchangeIsUsed ? FileNames.DefaultOutbox.GetOutboxDir() : _reg.RegistryValue("Outbox");
            if (!Directory.Exists(outbox))
            {
                LogCS.Instance.ErrorMessage("The outbox folder '" + outbox + "' does not exist. Images are not created.");
                return;
            }
            var naming = new CustomOptionsCS();
            foreach (var request in HandlerCS.colCSI)
            {
                var record = new DynamicArray(request.Value);
                var form = new PrintForm276(ShortFileName);
                form.SetRecord(record, request.Key);
                string file = naming.GetFilePath(record, outbox);
                PrintForms.SaveAsPdf(form, file);
                LogCS.Instance.LogEvent("\tImage " + file + " was created.");
            }
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Setup, import and help
        private void mnuOptions_Click(object sender, EventArgs e)
        {
            using (var frm = new frmSetup())
            {
                frm.ShowDialog(this);
            }
        }

        private void mnuDatabase_Click(object sender, EventArgs e)
        {
            using (var frm = new Frm276SQLSetup())
            {
                frm.ShowDialog(this);
            }
            DatabaseCS.LoadCollections();
            CreateGrid();
            _ctrl.SetVisibleControls();
        }

        private void ShowCompanySetup()
        {
            HIPAAUtilities.Database.Wizard.FrmSQLWizard.ShowCompanySetup(this, _reg, LogCS.Instance, "companysetup.htm", DictionariesCS.EntityCode);
        }

        private void mnuCompany_Click(object sender, EventArgs e)
        {
            ShowCompanySetup();
        }

        private void mnuExchange_Click(object sender, EventArgs e)
        {
            using (var frm = new FrmExchangeSetup(false))
            {
                frm.ShowDialog(this);
            }
        }

        private void mnuExcelImportSetup_Click(object sender, EventArgs e)
        {
            using (var frm = new Frm276ExcelImportSetup())
            {
                frm.ShowDialog(this);
            }
        }

        private void mnuImageNames_Click(object sender, EventArgs e)
        {
            using (var frm = new FrmCustomOptions(new CustomOptionsCS()))
            {
                frm.ShowDialog(this);
            }
        }

        private void mnuExcelImport_Click(object sender, EventArgs e)
        {
            using (var frm = new Frm276ExcelImport())
            {
                frm.ShowDialog(this);
            }
            // The import window closes from the status window it shows modally, and Mono then leaves
            // this window disabled.
            Enabled = true;
        }

        private void mnuHelp_Click(object sender, EventArgs e)
        {
            HelpBase.ShowHelp(this, "main_window.htm");
        }

        private void Frm276_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            mnuHelp_Click(sender, EventArgs.Empty);
        }
        #endregion
    }
}
