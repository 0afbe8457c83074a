// Stand-in for the EDI exchange's file checks (EDI_Exchange.Classes.ComplianceCheck and
// FileProcessor), which are not available. Both read the file with the X12 parser of
// EDIProcessor.cs: the compliance check of an outgoing file is the parser's envelope check (ISA/IEA,
// GS/GE, ST/SE, their counts and control numbers); FileProcessor reads a received 999.
using System;
using System.IO;
using Ediware;
using HIPAAUtilities;
using HIPAAUtilities.Wrappers.Logging;

namespace EDI_Exchange.Classes
{
    /// <summary>Parses a file with EDIProcessor, passing every segment to a callback.</summary>
    internal class X12FileReader : EDIProcessor
    {
        private readonly Action<SegmentReadArrayEventArgs> onSegment;

        /// <param name="transactionType">The ST01 the file must have; "" means any.</param>
        public X12FileReader(string transactionType, LogUtil log, Action<SegmentReadArrayEventArgs> onSegment)
            : base(transactionType, log)
        {
            this.onSegment = onSegment;
        }

        protected override void Parser_OnSegmentReadArray(object sender, SegmentReadArrayEventArgs e)
        {
            onSegment?.Invoke(e);
        }

        /// <summary>Element n of the segment (1 is the first), "" when missing.</summary>
        public static string Element(SegmentReadArrayEventArgs e, int n)
        {
            return n <= e.Elements.Count ? e.Elements[n - 1].DataAsString.Trim() : "";
        }

        /// <summary>GS06 of the file's first functional group without leading zeros, "" when there is none.</summary>
        public static string GroupControlNumber(string fileName)
        {
            string number = null;
            new X12FileReader("", null, e => { if (number == null && e.Segment == "GS") number = Element(e, 6).TrimStart('0'); }).Parse(fileName);
            return number ?? "";
        }
    }

    public class ComplianceCheck : IDisposable
    {
        /// <summary>
        /// True when the file to be sent is a well-formed X12 interchange; otherwise its errors are
        /// logged and errorHappened is set.
        /// </summary>
        public bool ProcessOutgoingFile(string fileName, out bool errorHappened)
        {
            LogUtil log = LogUtil.Current;
            string name = Path.GetFileName(fileName);
            try
            {
                var reader = new X12FileReader("", log, null);
                reader.Parse(fileName);
                errorHappened = reader.ErrorsInFile;
            }
            catch (Exception ex)
            {
                log?.ErrorMessage("Compliance check of file " + name + ": " + ex.Message);
                errorHappened = true;
            }
            log?.LogEvent("\tCompliance check of file " + name + (errorHappened ? " failed." : " passed."));
            return !errorHappened;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Reads the acknowledgments the trading partners send back.</summary>
    public static class FileProcessor
    {
        /// <summary>
        /// Reads a 999: the result of each transaction set (IK5) and of the group (AK9) is logged,
        /// and the TRANS_LOG record of the acknowledged response (matched by the group control
        /// number in AK1) is marked with it. result is the group's result ("Accepted", "Accepted
        /// with errors", "Partially accepted" or "Rejected"); false when the file is not a 999.
        /// </summary>
        public static bool ScanFile(string fileName, out string result)
        {
            LogUtil log = LogUtil.Current;
            string name = Path.GetFileName(fileName);
            string group = "", functionalId = "", transaction = "", groupStatus = "", included = "", accepted = "";
            result = "";
            try
            {
                var reader = new X12FileReader("999", log, e =>
                {
                    switch (e.Segment)
                    {
                        case "AK1":
                            functionalId = X12FileReader.Element(e, 1);
                            group = X12FileReader.Element(e, 2).TrimStart('0');
                            break;
                        case "AK2":
                            transaction = X12FileReader.Element(e, 2) + " (" + X12FileReader.Element(e, 1) + ")";
                            break;
                        case "IK5":
                            log?.LogEvent("\tTransaction set " + transaction + ": " + StatusText(X12FileReader.Element(e, 1)));
                            break;
                        case "AK9":
                            groupStatus = X12FileReader.Element(e, 1);
                            included = X12FileReader.Element(e, 2);
                            accepted = X12FileReader.Element(e, 4);
                            break;
                    }
                });
                reader.Parse(fileName);
                if (reader.ErrorsInFile) return false;
                if (groupStatus == "")
                {
                    log?.ErrorMessage("File " + name + " is not a valid 999: it has no AK9 segment.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                log?.ErrorMessage(ex);
                return false;
            }

            result = StatusText(groupStatus);
            log?.LogEvent("\t999 file " + name + ": functional group " + group + " (" + functionalId + ") " + result
                + ", " + accepted + " of " + included + " transaction set(s) accepted.");
            LogExchange.Open().LogEvent("999 file '" + fileName + "' received: group " + group + " " + result + ".");

            var db = new SqlToArrayExchange();
            try
            {
                if (db.WriteAcknowledgmentInTransLog(group, result, fileName))
                    log?.LogEvent("\tTRANS_LOG record of the response with group control number " + group + " is marked '" + result + "'.");
                else
                    log?.LogEvent("\tNo TRANS_LOG record has a response with group control number " + group + ".");
            }
            finally
            {
                db.CloseConnection();
            }
            return true;
        }

        private static string StatusText(string code)
        {
            switch (code)
            {
                case "A": return "Accepted";
                case "E": return "Accepted with errors";
                case "P": return "Partially accepted";
                default: return "Rejected";
            }
        }
    }
}
