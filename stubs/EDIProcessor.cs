// Stand-in for the maker's EDI processing base class (HIPAAUtilities.EDIProcessor), which is not
// available. Written from its callers: it parses an X12 file, keeps the current ISA, GS and ST
// segments for the derived handler, passes every segment to it and checks the envelope counts and
// control numbers.
using System;
using System.IO;
using Ediware;
using Ediware.ParserBase;

namespace HIPAAUtilities
{
    public class EDIProcessor
    {
        private readonly string transactionType;
        private bool stop;
        private bool errorsInFile;
        private bool limitReported;
        private string tradingPartnerID = "";
        private string shortFileName = "";

        // Envelope state of the segment being read.
        private bool inInterchange;
        private bool inGroup;
        private bool inTransaction;
        private int groupCount;
        private int transactionCount;
        private int segmentCount;

        /// <summary>
        /// The current envelope segments, indexed like the standard: index n holds element n
        /// (ISA_Array[6] is ISA06) and index 0 holds the segment id. Missing elements are "".
        /// </summary>
        protected string[] ISA_Array = EmptyArray(17);
        protected string[] GS_Array = EmptyArray(9);
        protected string[] ST_Array = EmptyArray(4);

        /// <summary>GS08 of the current functional group, e.g. "005010X212" or "004010X093A1".</summary>
        protected string X12Version = "";

        protected LogUtil log;

        /// <summary>ISA16 of the current interchange.</summary>
        protected char ChParserSubElementSeparator = ':';

        protected X12Parser parser;

        /// <param name="transactionType">The expected ST01, e.g. "276"; empty means any.</param>
        protected EDIProcessor(string transactionType, LogUtil log)
        {
            this.transactionType = transactionType ?? "";
            this.log = log;
            parser = new X12Parser();
            parser.OnSegmentReadArray += Parser_SegmentRead;
        }

        /// <summary>Raised when Parse ends, also after a stop or a file that is not X12.</summary>
        public event EventHandler FinishParsing;

        /// <summary>Raised once per Parse, when CheckLimits first finds the limit reached.</summary>
        public event EventHandler MaxClaimQuantityExceeded;

        /// <summary>0 or less means no limit.</summary>
        public int MaxClaimsQuantity { get; set; }

        /// <summary>Setting it to true also tells a running parser to stop before the next segment.</summary>
        public bool Stop
        {
            get
            {
                return stop;
            }
            set
            {
                stop = value;
                if (value && parser != null)
                {
                    parser.Configuration.Stop = true;
                }
            }
        }

        /// <summary>True when the last Parse found the file is not X12 or its envelope is not valid.</summary>
        public bool ErrorsInFile
        {
            get { return errorsInFile; }
        }

        /// <summary>ISA06 (the interchange sender ID) of the parsed file, trimmed.</summary>
        public string TraidingPartnerID
        {
            get { return tradingPartnerID; }
        }

        /// <summary>
        /// Reads the file and calls Parser_OnSegmentReadArray for every segment, then raises
        /// FinishParsing. Exceptions from reading the file or from the segment handler are not
        /// caught; FinishParsing is not raised then.
        /// </summary>
        public void Parse(string fileName)
        {
            errorsInFile = false;
            limitReported = false;
            tradingPartnerID = "";
            shortFileName = Path.GetFileName(fileName ?? "");
            ISA_Array = EmptyArray(17);
            GS_Array = EmptyArray(9);
            ST_Array = EmptyArray(4);
            X12Version = "";
            inInterchange = inGroup = inTransaction = false;
            groupCount = transactionCount = segmentCount = 0;
            parser.Configuration.Stop = stop;

            if (!parser.ParseFile(fileName))
            {
                ReportError("The file is not a valid X12 file. " + parser.LastError);
            }
            else if (!parser.Configuration.Stop)
            {
                CheckEnvelopeClosed();
            }

            var handler = FinishParsing;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Called for every segment; the envelope arrays are already updated at ISA, GS and ST.</summary>
        protected virtual void Parser_OnSegmentReadArray(object sender, SegmentReadArrayEventArgs e)
        {
        }

        /// <summary>
        /// True when MaxClaimsQuantity is set and recordCounter has reached it; the first time in
        /// a parse MaxClaimQuantityExceeded is raised.
        /// </summary>
        protected bool CheckLimits(int recordCounter)
        {
            if (MaxClaimsQuantity <= 0 || recordCounter < MaxClaimsQuantity) return false;

            if (!limitReported)
            {
                limitReported = true;
                var handler = MaxClaimQuantityExceeded;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
            return true;
        }

        private void Parser_SegmentRead(object sender, SegmentReadArrayEventArgs e)
        {
            CheckEnvelope(e);
            Parser_OnSegmentReadArray(sender, e);
        }

        #region Envelope
        private void CheckEnvelope(SegmentReadArrayEventArgs e)
        {
            switch (e.Segment)
            {
                case "ISA":
                    CloseOpenInterchange("a new ISA segment");
                    ISA_Array = ToArray(e, 17);
                    tradingPartnerID = ISA_Array[6].Trim();
                    if (ISA_Array[16].Length > 0) ChParserSubElementSeparator = ISA_Array[16][0];
                    inInterchange = true;
                    groupCount = 0;
                    break;

                case "GS":
                    if (!inInterchange) ReportError("A GS segment is outside of an interchange (no ISA segment before it).");
                    CloseOpenGroup("a new GS segment");
                    GS_Array = ToArray(e, 9);
                    X12Version = GS_Array[8].Trim();
                    inGroup = true;
                    groupCount++;
                    transactionCount = 0;
                    break;

                case "ST":
                    if (!inGroup) ReportError("An ST segment is outside of a functional group (no GS segment before it).");
                    CloseOpenTransaction("a new ST segment");
                    ST_Array = ToArray(e, 4);
                    if (transactionType.Length > 0 && ST_Array[1] != transactionType)
                    {
                        ReportError(string.Format("Transaction set {0} has type ST01 '{1}', but only '{2}' can be processed.", ST_Array[2], ST_Array[1], transactionType));
                    }
                    inTransaction = true;
                    transactionCount++;
                    segmentCount = 1;
                    break;

                case "SE":
                    if (!inTransaction)
                    {
                        ReportError("An SE segment has no ST segment before it.");
                        break;
                    }
                    segmentCount++;
                    CheckCount("SE01", Element(e, 0), segmentCount, "the number of segments in transaction set " + ST_Array[2] + " (ST to SE)");
                    CheckControlNumber("SE02", Element(e, 1), "ST02", ST_Array[2]);
                    inTransaction = false;
                    break;

                case "GE":
                    CloseOpenTransaction("the GE segment");
                    if (!inGroup)
                    {
                        ReportError("A GE segment has no GS segment before it.");
                        break;
                    }
                    CheckCount("GE01", Element(e, 0), transactionCount, "the number of transaction sets in functional group " + GS_Array[6]);
                    CheckControlNumber("GE02", Element(e, 1), "GS06", GS_Array[6]);
                    inGroup = false;
                    break;

                case "IEA":
                    CloseOpenGroup("the IEA segment");
                    if (!inInterchange)
                    {
                        ReportError("An IEA segment has no ISA segment before it.");
                        break;
                    }
                    CheckCount("IEA01", Element(e, 0), groupCount, "the number of functional groups in interchange " + ISA_Array[13]);
                    CheckControlNumber("IEA02", Element(e, 1), "ISA13", ISA_Array[13]);
                    inInterchange = false;
                    break;

                default:
                    if (inTransaction)
                    {
                        segmentCount++;
                    }
                    else if (e.Segment != "TA1")
                    {
                        ReportError(string.Format("The {0} segment is outside of a transaction set (ST/SE).", e.Segment));
                    }
                    break;
            }
        }

        /// <summary>Reports the envelopes still open at the end of the file.</summary>
        private void CheckEnvelopeClosed()
        {
            CloseOpenInterchange("the end of the file");
        }

        private void CloseOpenInterchange(string reachedAt)
        {
            CloseOpenGroup(reachedAt);
            if (inInterchange)
            {
                ReportError(string.Format("The IEA segment of interchange {0} is missing: {1} was reached first.", ISA_Array[13], reachedAt));
                inInterchange = false;
            }
        }

        private void CloseOpenGroup(string reachedAt)
        {
            CloseOpenTransaction(reachedAt);
            if (inGroup)
            {
                ReportError(string.Format("The GE segment of functional group {0} is missing: {1} was reached first.", GS_Array[6], reachedAt));
                inGroup = false;
            }
        }

        private void CloseOpenTransaction(string reachedAt)
        {
            if (inTransaction)
            {
                ReportError(string.Format("The SE segment of transaction set {0} is missing: {1} was reached first.", ST_Array[2], reachedAt));
                inTransaction = false;
            }
        }

        private void CheckCount(string elementName, string value, int expected, string description)
        {
            int count;
            if (!int.TryParse(value.Trim(), out count))
            {
                ReportError(string.Format("{0} '{1}' is not a number; it must be {2}, {3}.", elementName, value, description, expected));
            }
            else if (count != expected)
            {
                ReportError(string.Format("{0} is {1}, but {2} is {3}.", elementName, count, description, expected));
            }
        }

        private void CheckControlNumber(string elementName, string value, string openingName, string openingValue)
        {
            if (value.Trim() != openingValue.Trim())
            {
                ReportError(string.Format("{0} '{1}' does not match {2} '{3}'.", elementName, value, openingName, openingValue));
            }
        }
        #endregion

        private void ReportError(string message)
        {
            errorsInFile = true;
            if (log == null) return;
            log.ErrorMessage("File " + shortFileName + ": " + message);
        }

        private static string Element(SegmentReadArrayEventArgs e, int index)
        {
            return index < e.Elements.Count ? e.Elements[index].DataAsString : "";
        }

        /// <summary>Segment id at index 0, element n at index n, padded with "" to minLength.</summary>
        private static string[] ToArray(SegmentReadArrayEventArgs e, int minLength)
        {
            string[] result = EmptyArray(Math.Max(minLength, e.Elements.Count + 1));
            result[0] = e.Segment;
            for (int i = 0; i < e.Elements.Count; i++)
            {
                result[i + 1] = e.Elements[i].DataAsString;
            }
            return result;
        }

        private static string[] EmptyArray(int length)
        {
            string[] result = new string[length];
            for (int i = 0; i < length; i++)
            {
                result[i] = "";
            }
            return result;
        }
    }
}
