// Stand-ins for the maker's EDI file creation library (HIPAAUtilities.CreateFiles), which is not
// available.
using System;

namespace HIPAAUtilities.CreateFiles
{
    public class CreateEDI
    {
        protected string ES = "*";
        protected string ST = "~";
        protected string SS = ":";
        protected char ChES = '*';

        protected void UpdateDelimiters() { throw new NotImplementedException(); }

        protected string MES(int count)
        {
            return new string(ChES, count);
        }
    }

    public static class EDIEnvelopeCreator
    {
        public static string ISA(CompanySetup company, TradingPartnerUtility tp, bool is5010, DateTime date, string interchangeControlNumber, string receiverQualifier, string receiverId) { throw new NotImplementedException(); }
    }
}

namespace HIPAAUtilities.Data
{
    public static class CreateUtil
    {
        public static string CreateTickId() { throw new NotImplementedException(); }
        public static string CheckFileName(string path, string fileType) { throw new NotImplementedException(); }
        public static void WriteToFile(string fileName, string text, LogUtil log, string message) { throw new NotImplementedException(); }
    }

    public static class SendFile
    {
        public static bool SendFileResponse(string tradingPartnerId, string fileType, string fileName, ref string fileText, string isaQualifier, string gs02, object x)
        {
            if (EDI_Exchange.Classes.EdiExchange.EdiExchangeIsUsed)
            {
                return EDI_Exchange.Classes.EdiExchange.SendToTradingPartner(tradingPartnerId, fileType, fileName, isaQualifier, gs02);
            }
            throw new NotImplementedException();
        }
    }
}
