using System;
using System.Windows.Forms;

namespace HIPAAClaimStatusResponder
{
    /// <summary>
    /// The response dialog for the request in HandlerCS.CurrentItem.
    /// </summary>
    public partial class Frm277CreateResponse : Form
    {
        private readonly bool _showAutoresponse;
        private readonly bool _workWithDataFromDb;

        public Frm277CreateResponse(bool showAutoresponse, bool workWithDataFromDb, bool x)
        {
            _showAutoresponse = showAutoresponse;
            _workWithDataFromDb = workWithDataFromDb;
            throw new NotImplementedException();
        }
    }
}
