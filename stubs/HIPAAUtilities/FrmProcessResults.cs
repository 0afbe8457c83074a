// Stand-in for the maker's process results window, which is not available: a read-only text
// window listing the messages of the last process.
using System.Drawing;
using System.Windows.Forms;

namespace HIPAAUtilities
{
    public class FrmProcessResults : Form
    {
        private readonly TextBox txtResults;

        public FrmProcessResults()
        {
            Text = "Process Results";
            Size = new Size(600, 400);
            txtResults = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false };
            Controls.Add(txtResults);
        }

        public void SetResults(string text)
        {
            txtResults.Text = text;
        }
    }
}
