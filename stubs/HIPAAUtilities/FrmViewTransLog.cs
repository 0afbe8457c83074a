// Stand-in for the maker's transaction log window (HIPAAUtilities.FrmViewTransLog), which is not
// available: the EDI exchange's TRANS_LOG records, filtered by transaction id, transaction type
// and trading partner.
using System;
using System.Drawing;
using System.Windows.Forms;
using EDI_Exchange.Classes;

namespace HIPAAUtilities
{
    public class FrmViewTransLog : Form
    {
        private readonly TextBox txtTransactionId;
        private readonly TextBox txtTransactionType;
        private readonly TextBox txtTradingPartnerId;
        private readonly DataGridView dgvLog;

        public FrmViewTransLog()
        {
            Text = "Transaction Log";
            ClientSize = new Size(800, 400);
            var filter = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34, Padding = new Padding(4) };
            txtTransactionId = AddFilter(filter, "Transaction ID:", 140);
            txtTransactionType = AddFilter(filter, "Type:", 50);
            txtTradingPartnerId = AddFilter(filter, "Trading partner:", 120);
            var btnShow = new Button { Name = "btnShow", Text = "Show", AutoSize = true };
            btnShow.Click += (s, e) => ShowResults();
            filter.Controls.Add(btnShow);
            dgvLog = new DataGridView { Name = "dgvLog", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells };
            Controls.Add(dgvLog);
            Controls.Add(filter);
            AcceptButton = btnShow;
        }

        private static TextBox AddFilter(Control parent, string caption, int width)
        {
            parent.Controls.Add(new Label { Text = caption, AutoSize = true, Margin = new Padding(3, 6, 0, 0) });
            var box = new TextBox { Width = width };
            parent.Controls.Add(box);
            return box;
        }

        public void SetFilterValues(string transactionId, string transactionType, string tradingPartnerId)
        {
            txtTransactionId.Text = transactionId;
            txtTransactionType.Text = transactionType;
            txtTradingPartnerId.Text = tradingPartnerId;
        }

        /// <summary>Fills the grid with the records that match the filter; an empty filter value matches every record.</summary>
        public void ShowResults()
        {
            var db = new SqlToArrayExchange();
            try
            {
                dgvLog.DataSource = db.ReadTransLog(txtTransactionId.Text.Trim(), txtTransactionType.Text.Trim(), txtTradingPartnerId.Text.Trim());
            }
            finally
            {
                db.CloseConnection();
            }
        }
    }
}
