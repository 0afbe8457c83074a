// Stand-ins for the maker's shared windows (HIPAAUtilities), which are not available.
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace HIPAAUtilities
{
    /// <summary>
    /// Print preview of Document, a page at a time, with page navigation and Print (to the printer
    /// kept in the registry item "PrinterName"). Mono's PrintDocument.Print refuses to start while
    /// no printer is installed, so the preview raises the document's own print events onto Letter
    /// page images itself and previews without a printer.
    /// </summary>
    public class FrmHipaaPrintPreview : Form
    {
        private const int PageWidth = 850;
        private const int PageHeight = 1100;

        private readonly LogUtil log;
        private readonly RegistryUtil reg;
        private readonly System.Collections.Generic.List<System.Drawing.Bitmap> pages = new System.Collections.Generic.List<System.Drawing.Bitmap>();
        private readonly PictureBox picPage = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = System.Drawing.Color.Gray };
        private readonly ToolStripLabel lblPage = new ToolStripLabel();
        private int currentPage;

        public FrmHipaaPrintPreview(LogUtil log, RegistryUtil reg)
        {
            this.log = log;
            this.reg = reg;
            Text = "Print Preview";
            Size = new System.Drawing.Size(700, 860);
            StartPosition = FormStartPosition.CenterParent;
            var tools = new ToolStrip();
            tools.Items.Add("Print", null, (s, e) => PrintDocument());
            tools.Items.Add("Previous", null, (s, e) => ShowPage(currentPage - 1));
            tools.Items.Add("Next", null, (s, e) => ShowPage(currentPage + 1));
            tools.Items.Add(lblPage);
            tools.Items.Add("Close", null, (s, e) => Close());
            Controls.Add(picPage);
            Controls.Add(tools);
        }

        public PrintDocument Document { get; set; }

        /// <summary>Each time the window is shown the pages of the current Document are drawn anew.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                MakePages();
                ShowPage(0);
            }
        }

        private void MakePages()
        {
            picPage.Image = null;
            foreach (var page in pages)
                page.Dispose();
            pages.Clear();
            if (Document == null)
                return;
            try
            {
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                Type type = typeof(PrintDocument);
                var printArgs = new PrintEventArgs();
                type.GetMethod("OnBeginPrint", flags).Invoke(Document, new object[] { printArgs });
                if (printArgs.Cancel)
                    return;
                var bounds = new System.Drawing.Rectangle(0, 0, PageWidth, PageHeight);
                PrintPageEventArgs pageArgs;
                do
                {
                    var page = new System.Drawing.Bitmap(PageWidth, PageHeight);
                    page.SetResolution(100, 100);
                    pages.Add(page);
                    using (var g = System.Drawing.Graphics.FromImage(page))
                    {
                        g.Clear(System.Drawing.Color.White);
                        // Each page's handler gets the whole Letter page as both its margin and
                        // page bounds, gets null page settings, and no QueryPageSettings event is
                        // raised. System.Drawing's PrintDocument.Print does otherwise: it raises
                        // QueryPageSettings before every page, then passes the page settings and
                        // margin bounds set in from the page edges by the margins.
                        pageArgs = new PrintPageEventArgs(g, bounds, bounds, null);
                        type.GetMethod("OnPrintPage", flags).Invoke(Document, new object[] { pageArgs });
                    }
                } while (pageArgs.HasMorePages && !pageArgs.Cancel);
                type.GetMethod("OnEndPrint", flags).Invoke(Document, new object[] { printArgs });
            }
            catch (Exception ex)
            {
                log.ErrorMessage(ex.InnerException ?? ex);
            }
        }

        private void ShowPage(int index)
        {
            if (index < 0 || index >= pages.Count)
                return;
            currentPage = index;
            picPage.Image = pages[index];
            lblPage.Text = "Page " + (index + 1) + " of " + pages.Count;
        }

        private void PrintDocument()
        {
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                HIPAABase.Messages.HIPAAMessageBox.ShowWarning("No printers installed!", "");
                return;
            }
            try
            {
                if (!reg.IsNullOrEmpty("PrinterName"))
                    Document.PrinterSettings.PrinterName = reg.RegistryValue("PrinterName");
                using (var dlg = new PrintDialog { Document = Document })
                {
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                        return;
                }
                reg["PrinterName"] = Document.PrinterSettings.PrinterName;
                Document.PrintController = new StandardPrintController();
                Document.Print();
            }
            catch (Exception ex)
            {
                log.ErrorMessage(ex);
            }
        }
    }

    /// <summary>The delimiters used in created files, kept in the settings.</summary>
    public static class FrmDelimiters
    {
        /// <summary>The saved sub-element separator, or ":" when none is saved.</summary>
        public static string GetSS()
        {
            return HIPAAUtilities.CreateFiles.EdiDelimiters.SubElement;
        }
    }
}
