using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace HIPAAClaimStatusResponder.DataImport
{
    /// <summary>
    /// Shows every imported header and detail row with its Success/Failed status.
    /// </summary>
    public class Frm276ExcelImportStatus : Form
    {
        public Frm276ExcelImportStatus(DataSet importedData)
        {
            Text = "Import Status";
            Size = new Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
            var tabs = new TabControl { Dock = DockStyle.Fill };
            foreach (DataTable table in importedData.Tables)
            {
                var page = new TabPage(table.TableName);
                var grid = new DataGridView
                {
                    Dock = DockStyle.Fill,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    DataSource = table
                };
                grid.CellFormatting += Grid_CellFormatting;
                page.Controls.Add(grid);
                tabs.TabPages.Add(page);
            }
            Controls.Add(tabs);
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var grid = (DataGridView)sender;
            if (grid.Columns[e.ColumnIndex].Name == "Status")
                e.CellStyle.ForeColor = (e.Value as string) == "Success" ? Color.Green : Color.Red;
        }
    }
}
