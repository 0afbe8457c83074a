using System;
using System.Data;
using System.Windows.Forms;

namespace HIPAAClaimStatusResponder.DataImport
{
    /// <summary>
    /// Shows every imported request with its Success/Failed status; a request fails with any of
    /// its lines.
    /// </summary>
    public partial class Frm276ExcelImportStatus : Form
    {
        public Frm276ExcelImportStatus(DataSet importedData)
        {
            InitializeComponent();
            dgvStatus.DataSource = importedData.Tables[0];
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
