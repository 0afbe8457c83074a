/*
 * Builds an X12 277 claim status response as one string for a 276 inquiry, then writes, sends or
 * files it. A caller runs Initialize_276 with "Setup" so the company record exists, then
 * Create_277_Header once, then one body method per inquiry record, then Create_277_Trailer, and
 * finally WriteToFile or SendFileResponse, and Move_Processed_File for the inquiry file. Every
 * segment goes into one StringBuilder. The builders share static counters, which number HL levels
 * and count segments for SE01, and static ID caches, which decide whether a receiver, provider or
 * subscriber level is opened again or reused. Body methods load each inquiry into a working
 * DynamicArray, and the segment builders read its numbered fields.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DynamicArrayNamespace;
using HIPAAClaimStatus.Classes;
using EDI_Exchange.Classes;
using HIPAAUtilities;
using HIPAAUtilities.CreateFiles;
using HIPAAUtilities.Data;
using HIPAABase;
using HIPAABase.Messages;

namespace HIPAAClaimStatusResponder.Classes
{

    /// <summary>
    /// Implements FileNames.ICreateString so WriteToFile can hand this instance to the file-name
    /// creator.
    /// </summary>
    public class Create277 : CreateEDI,FileNames.ICreateString
    {
        public static string StrOutFile = string.Empty;
        private readonly IRegistryCollection _reg;
        /// <summary>
        /// Static caches of the last receiver, billing provider and subscriber IDs written. The
        /// loop methods compare the current record with them to decide whether a new HL level is
        /// needed. Being static, they are shared by every instance and are cleared only by
        /// Create_277_Header.
        /// </summary>
        private static string InfoReceiver = string.Empty;
        private static string BillProvider = string.Empty;
        private static string Subscriber = string.Empty;
        /// <summary>
        /// Control number of the current interchange, made in Create_277_Header. IEA carries it
        /// unchanged, while GS and GE carry it without leading zeros.
        /// </summary>
        private static string mstrInterchangeID = string.Empty;
        /// <summary>
        /// Holds the whole interchange text. It stays null until Create_277_Header runs, so
        /// ResultString and WriteToFile need the header first.
        /// </summary>
        private StringBuilder TransactionSet;
        private readonly SqlToArray277 _sql;
		private FileNames.FileNameCreator _fc = new FileNames.FileNameCreator(FILE_TYPE);
        private string OutboxRoot;
        /// <summary>
        /// Set by GS_277 to the inquiry's ISA06 value. WriteToFile, Move_Processed_File and
        /// SendFileResponse use it to pick partner folders and to send the reply.
        /// </summary>
        public static string TradingPartnerID;
        public string ClaimID;
        /// <summary>
        /// Working copy of the current inquiry record. Body methods reload it per record and may
        /// write status fields 100 to 105 into it.
        /// </summary>
        private DynamicArray mitemInquiry;
        /// <summary>
        /// Company record read by Initialize_276("Setup"). The envelope, payer and STC builders
        /// read it, so that call must come before the header.
        /// </summary>
        private CompanySetup mitemCompany;
        static bool mbolSubEqPatient = false;
        /// <summary>
        /// Counts segments from ST onward for SE01. Each builder adds one when it emits a segment,
        /// and TrimSegment adds one only for a segment it keeps.
        /// </summary>
        static int mlngSegmentCounter = 0;
        /// <summary>
        /// Next HL number to hand out. The three fields below keep the HL numbers of the latest
        /// receiver, provider and subscriber levels, so child HL segments can name their parent.
        /// </summary>
        static int mlng_HL_Counter = 0;
        static int mlng_HL_Receiver = 0;
        static int mlng_HL_BillProv = 0;
        static int mlng_HL_Subscriber = 0;
        /// <summary>
        /// Number of claim-level status groups written since the header, one per value of field 100
        /// in each record.
        /// </summary>
        public static int ResponseCount = 0;
        /// <summary>
        /// Reset by the header and raised once by ST_277, so _st02 is "0001" in each interchange
        /// and SE02 repeats it.
        /// </summary>
        private int _stCounter;
        private string _st02;

        public DateTime DateToUse => DateTime.Now;

        public EDIVersion FileVersion
		{
			get
			{
				// Any version string without "5010" is reported as 4010.
				return HandlerCS.version.Contains("5010") ? EDIVersion.N005010 : EDIVersion.N004010;
			}
		}
		/// <summary>
		/// Explicit interface member returning the static TradingPartnerID that GS_277 sets.
		/// </summary>
		string FileNames.ICreateString.TradingPartnerID { get { return TradingPartnerID; } }
		private TradingPartnerUtility _tradingPartner = null;


        public string InterchangeID
        {
            get { return mstrInterchangeID;}
        }
        private const string FILE_TYPE = "277";

        public string ResultString
        {
            // Throws NullReferenceException if read before Create_277_Header has built the buffer.
            get {return TransactionSet.ToString();}
        }

        public Create277()
        {
            _reg = Registry276.GetRegistryWrapper();
            _sql = new SqlToArray277();
            mitemInquiry = new DynamicArray();
        }

        public string Initialize_276(string keyName)
        {
            UpdateDelimiters();

            // Only "Setup" and "Options 276" do any work; any other key returns "success" with
            // nothing loaded.
            if (keyName == "Setup")
            {
                using (var tempCompany = new CompanySetup(_reg, LogCS.Instance))
                {
                    // A failed read leaves mitemCompany unset, and the caller gets "error" after
                    // one of two messages, chosen by whether the database connection could be
                    // opened.
                    if (!tempCompany.ReadCompany(null, false))
                    {
                        if (tempCompany.OpenConnectionFailed)
                            LogCS.Instance.ErrorMessage("Can't read your company information. No meaningful EDI file can be created. Please check your database settings and try again.");
                        else
                            LogCS.Instance.ErrorMessage("You have not setup your company information. No meaningful EDI file can be created. Please do this first");
                        return "error";
                    }
                    mitemCompany = tempCompany;
                }
            }                
            else if (keyName == "Options 276")
            {
                // Only checks that a path is configured, not that the directory exists;
                // CheckOutbox checks both.
                GetOutboxRoot();
                if (string.IsNullOrEmpty(OutboxRoot))
                    return "You have not setup Directories for Response and Processed file. No action performed. Please do this first";
            }
            return "success";
        }

        private void GetOutboxRoot()
        {
			// With the EDI exchange in use the default outbox comes from FileNames; otherwise from
			// the "Outbox" registry value.
			OutboxRoot = EdiExchange.EdiExchangeIsUsed ? FileNames.DefaultOutbox.GetOutboxDir() : _reg.RegistryValue("Outbox");
        }

        /// <summary>
        /// Resets every counter and the name caches that decide when a new HL level opens, so each
        /// header starts a fresh interchange. ISA and GS are built before the counter reset, so
        /// they do not count toward SE01. The HL counter starts at 1 because the payer HL below
        /// takes number 1. Returns false, after logging, when the header could not be built.
        /// </summary>
        public bool Create_277_Header(DynamicArray InquiryRec)
        {
            try
            {
                if (!_sql.LoadSourceCollections())
                {
                    LogCS.Instance.LogEvent("Error loading Response Field Collections.");
                }
                // Builds a new buffer so nothing from a prior interchange survives. A failed load
                // above is only logged: a response typed by hand needs no source.
                TransactionSet = new StringBuilder();
                // The inquiry is loaded before ISA_277 and GS_277 because both read its ISA05,
                // ISA06 and GS02 fields, and GS_277 sets TradingPartnerID from it.
                mitemInquiry.StringValue = InquiryRec.StringValue;
                // Cleared so ISA_277 looks the partner up again; without the EDI exchange it stays
                // null.
                _tradingPartner = null;
                mstrInterchangeID = CreateUtil.CreateTickId();
                TransactionSet.Append(ISA_277());
                TransactionSet.Append(GS_277());
                ResponseCount = 0;
                mlngSegmentCounter = 0;
                mlng_HL_Counter = 1;
                mlng_HL_Receiver = 0;
                mlng_HL_BillProv = 0;
                mlng_HL_Subscriber = 0;
                _stCounter = 0;
                InfoReceiver = "";
                BillProvider = "";
                Subscriber = "";
                TransactionSet.Append(ST_277());
                TransactionSet.Append(BHT_277());
                // Payer level: HL number 1, no parent, level code 20, child code 1. Loop2000B
                // hardcodes "1" as its parent and depends on this numbering.
                TransactionSet.Append(HL_277(string.Empty, "20", "1"));
                TransactionSet.Append(NM1_277_Payer());
                TransactionSet.Append(PER_277_Payer());
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and turned into false; the buffer may then hold a
                // partial header.
                LogCS.Instance.ErrorMessage(ex);
                return false;
            }
        }

        public void Auto_Create_277_Body(DynamicArray InquiryRec, DataTable requests)
        {
            mitemInquiry.StringValue = InquiryRec.StringValue;
            // The subscriber-is-patient flag decides, in Loop2000D_2000E and NM1_277_Subscriber,
            // whether a separate patient level is written.
            mbolSubEqPatient = (mitemInquiry.Field((int)HipaaRecordCS.SubscriberIsPatient).StringValue == "Y");
            // A null table or null Rows makes the null-conditional comparison false, so it is
            // handled as not found.
            DataTable claims = _sql.FindClaims(InquiryRec);
            if (claims?.Rows?.Count > 0)
            {
                LogCS.Instance.LogEvent("Claim(s) found with ClaimID(s): " + string.Join(", ", _sql.ClaimIDs));
                LogCS.Instance.LogSummaryMessage("Claim(s) found with ClaimID(s): " + string.Join(", ", _sql.ClaimIDs));
                // i is the 1-based position of each found claim, passed to LoadStatus with the
                // claim ID from the row's first column. Each claim also adds a (trace number,
                // claim ID) row to requests, which therefore needs at least two columns.
                int i = 0;
                foreach (DataRow dataRow in claims.Rows)
                {
                    i++;
                    ClaimID = dataRow.ItemArray[0].ToString();
                    _sql.LoadStatus(mitemInquiry, dataRow, dataRow.ItemArray[0].ToString(), i);
                    requests.Rows.Add(mitemInquiry.Field((int)HipaaRecordCS.TraceNumber).StringValue, ClaimID);
                }
            }
            else
            {
                LogCS.Instance.LogEvent("Claim not found.");
                LogCS.Instance.LogSummaryMessage("Claim not found.");
                // The charge is the inquiry's claim charge amount or, when that is empty, the sum
                // of the line totals. Line totals that don't parse as double are skipped. For
                // "100" and "25.50" the sum is 125.5 before MR2-EDI formatting.
                string chargeAmount = mitemInquiry.Oconv("MR2-EDI", (int)HipaaRecordCS.ClaimChargeAmount);
                string paidAmount = "";
                double sum = 0;

                if (chargeAmount == "")
                {
                    for (int x = 1; x <= mitemInquiry.Field((int)HipaaRecordCS.LineAmountTotal).count; x++)
                    {
                        if (double.TryParse(mitemInquiry.Value((int)HipaaRecordCS.LineAmountTotal, x).StringValue, out double d))
                            sum = sum + d;
                    }
                    chargeAmount = DynamicArray.OconvStr(sum.ToString(), "MR2-EDI");
                }
                // For 4010, empty amounts become "0". paidAmount is only forced to "0" here, so for
                // 5010 it is passed as an empty string.
                if (HandlerCS.version.Contains("4010"))
                {
                    if (chargeAmount == "")
                        chargeAmount = "0";
                    paidAmount = "0";
                }

                // Writes a one-claim status into the working record: category A4 and status 35 in
                // fields 100 and 101, today's date in 103, charge in 104 and paid in 105.
                // STC_277_ClaimLevel reads these back.
                mitemInquiry.SubValue(100, 1, 1).StringValue = "A4";
                mitemInquiry.SubValue(101, 1, 1).StringValue = "35";
                mitemInquiry.Iconv(DateTime.Now.ToShortDateString(), "D", 103, 1);
                mitemInquiry.Iconv(chargeAmount, "MR2", 104, 1, 1);
                mitemInquiry.Iconv(paidAmount, "MR2", 105, 1, 1);

                requests.Rows.Add(mitemInquiry.Field((int)HipaaRecordCS.TraceNumber).StringValue, "Not Found");
                // The not-found reply is counted once, by Loop2200D_2200E, as its A4 entry.
            }
            // The loops run in HL order: receiver, billing provider, subscriber and patient, then
            // claim status. Each of the first three writes its level only when its cached ID
            // differs from this record's.
            Loop2000B();
            Loop2000C();
            Loop2000D_2000E();
            Loop2200D_2200E();
        }

        public void Create_277_Body(DynamicArray InquiryRec)
        {
            mitemInquiry.StringValue = InquiryRec.StringValue;
            mbolSubEqPatient = (mitemInquiry.Field((int)HipaaRecordCS.SubscriberIsPatient).StringValue == "Y");
            // An empty field 100 means the record carries no status. Registry defaults fill it
            // only when UseDefault is "Yes"; otherwise the record is dropped without a message and
            // no segments are written.
            if (mitemInquiry.Field(100).StringValue == "")
            {
                try
                {
                    // A missing registry key or any other error in this block reaches the catch,
                    // which logs and drops the record.
                    if (_reg["UseDefault"].ToString() == "Yes")
                    {
                        mitemInquiry.SubValue(100, 1, 1).StringValue = _reg["CategoryDefault"].ToString();
                        mitemInquiry.SubValue(101, 1, 1).StringValue = _reg["StatusDefault"].ToString();
                        if (mitemInquiry.Field(100).StringValue == "")
                        {
                            LogCS.Instance.ErrorMessage("No Status defaults are set up. Cannot process Response for claim no. " + mitemInquiry.Field((int)HipaaRecordCS.DetailInfoValue).StringValue + ". Record omitted", Application.ProductName);
                            return;
                        }
                        if (mitemInquiry.Field(101).StringValue == "")
                        {
                            LogCS.Instance.ErrorMessage("No Status defaults are set up. Cannot process Response for claim no. " + mitemInquiry.Field((int)HipaaRecordCS.DetailInfoValue).StringValue + ". Record omitted", Application.ProductName);
                            return;
                        }
                        // Field 103 is set only on this default path; a record that already had a
                        // status keeps its own date, and an empty one makes STC use today.
                        mitemInquiry.Iconv(DateTime.Today.Date.ToString(), "D", 103, 1);
                    }
                    else
                        return;
                }
                catch
                {
                    LogCS.Instance.ErrorMessage("No Status defaults are set up. Cannot process Response for claim no. " + mitemInquiry.Field((int)HipaaRecordCS.DetailInfoValue).StringValue + ". Record omitted", Application.ProductName);
                    return;
                }
            }
            Loop2000B();
            Loop2000C();
            Loop2000D_2000E();
            Loop2200D_2200E();
        }

        public void Create_277_Trailer()
        {
            // Must run once after all bodies. SE_277 adds itself to the segment count, and GE and
            // IEA repeat the interchange number.
            TransactionSet.Append(SE_277());
            TransactionSet.Append(GE_277());
            TransactionSet.Append(IEA_277());
        }

        private void Loop2000B()
        {
            // A new receiver level opens when no receiver is cached yet or ICR_Info value 9
            // differs; NM1_277_Receiver then caches the new ID. mlng_HL_Receiver is taken before
            // HL_277 raises the counter, so it holds this HL's own number.
            if ((InfoReceiver == "") || (InfoReceiver != mitemInquiry.Value((int)HipaaRecordCS.ICR_Info, 9).StringValue))
            {
                mlng_HL_Receiver = mlng_HL_Counter;
                // Parent "1" is the payer HL from the header; child code 1 marks that lower levels
                // follow.
                TransactionSet.Append(HL_277("1", "21", "1"));
                TransactionSet.Append(NM1_277_Receiver());
                // The status is built before TRN so an empty one can suppress both.
                // STC_277_Receiver returns before TrimSegment in that case, so nothing is counted.
                // TRN still precedes STC in the output.
                string statusSegment = STC_277_Receiver();
                if (!string.IsNullOrWhiteSpace(statusSegment))
                {
                    TransactionSet.Append(TRN_277());
                    TransactionSet.Append(statusSegment);
                }
            }
        }
        private void Loop2000C()
        {
            // Same pattern as Loop2000B, keyed on IPR_Info value 9, with the receiver HL as parent
            // and trace type "1" on its TRN.
            if ((BillProvider == "") || (BillProvider != mitemInquiry.Value((int)HipaaRecordCS.IPR_Info, 9).StringValue))
            {
                mlng_HL_BillProv = mlng_HL_Counter;
                TransactionSet.Append(HL_277(mlng_HL_Receiver.ToString(), "19", "1"));
                TransactionSet.Append(NM1_277_Provider());
                string statusSegment = STC_277_Provider();
                if (!string.IsNullOrWhiteSpace(statusSegment))
                {
                    TransactionSet.Append(TRN_277("1"));
                    TransactionSet.Append(statusSegment);
                }
            }
        }
        private void Loop2000D_2000E()
        {
            // Keyed on SubID. When the subscriber is the patient, the subscriber HL (level 22)
            // gets child code 0 and no patient level follows. Otherwise it gets child code 1 and a
            // patient HL (level 23) follows with the subscriber HL as parent. In 4010 a DMG
            // precedes each NM1.
            if ((Subscriber == "") || (Subscriber != mitemInquiry.Field((int)HipaaRecordCS.SubID).StringValue))
            {
                if (mbolSubEqPatient)
                {
                    mlng_HL_Subscriber = mlng_HL_Counter;
                    TransactionSet.Append(HL_277(mlng_HL_BillProv.ToString(), "22", "0"));
                    if (HandlerCS.version.Contains("4010"))
                        TransactionSet.Append(DMG_277_Subscriber());
                }
                else
                {
                    mlng_HL_Subscriber = mlng_HL_Counter;
                    TransactionSet.Append(HL_277(mlng_HL_BillProv.ToString(), "22", "1"));
                }
                TransactionSet.Append(NM1_277_Subscriber());
                if (!mbolSubEqPatient)
                {
                    TransactionSet.Append(HL_277(mlng_HL_Subscriber.ToString(), "23", "0"));
                    if (HandlerCS.version.Contains("4010"))
                        TransactionSet.Append(DMG_277_Patient());
                    TransactionSet.Append(NM1_277_Patient());
                }
            }
        }
        private void Loop2200D_2200E()
        {
            // One pass per value of field 100, each a claim status group. REF_277 returns "" for a
            // qualifier the claim lacks, so only present references appear.
            int TotIndex = mitemInquiry.Field(100).count;
            for (int X = 1; X <= TotIndex; X++)
            {
                TransactionSet.Append(TRN_277());
                TransactionSet.Append(STC_277_ClaimLevel(X));
                // 4010 writes the 1K, BLT and EA references; 5010 writes 1K, BLT, EJ, XZ, VV and
                // D9.
                if (HandlerCS.version.Contains("4010"))
                {
                    TransactionSet.Append(REF_277("1K", X));
                    TransactionSet.Append(REF_277("BLT", X));
                    TransactionSet.Append(REF_277("EA", X));
                }
                else
                {
                    TransactionSet.Append(REF_277("1K", X));
                    TransactionSet.Append(REF_277("BLT", X));
                    TransactionSet.Append(REF_277("EJ", X));
                    TransactionSet.Append(REF_277("XZ", X));
                    TransactionSet.Append(REF_277("VV", X));
                    TransactionSet.Append(REF_277("D9", X));
                }
                TransactionSet.Append(DTP_277_ClaimLevel(X));
                // Service lines come from field 120 value X. A line's STC is written only when its
                // subvalue is set. SVC, REF FJ and DTP are tried for every line, and TrimSegment
                // drops those that come out empty.
                int totLine = mitemInquiry.Value(120, X).count;
                for (int line = 1; line <= totLine; line++)
                {
                    TransactionSet.Append(SVC_277(X, line));
                    if (mitemInquiry.SubValue(120, X, line).StringValue != "")
                        TransactionSet.Append(STC_277_LineLevel(X, line));
                    TransactionSet.Append(REF_277_LineLevel(X, line));
                    TransactionSet.Append(DTP_277_LineLevel(X, line));
                }
                ResponseCount++;
            }
        }
        private string ISA_277()
        {
            // With the EDI exchange, the partner is looked up by the inquiry's ISA06, ISA05 and
            // GS02. It is kept in _tradingPartner for WriteToFile and Move_Processed_File;
            // otherwise it stays null from the header reset.
            if (EdiExchange.EdiExchangeIsUsed)
            {
                var exch = new SqlToArrayExchange();
                _tradingPartner = exch.ReadTradingPartnerSQLEx(mitemInquiry.Field((int)HipaaRecordCS.HI_ISA06).StringValue, mitemInquiry.Field((int)HipaaRecordCS.HI_ISA05).StringValue, mitemInquiry.Field((int)HipaaRecordCS.HI_GS02).StringValue);
                exch.CloseConnection();
            }

            return HIPAAUtilities.CreateFiles.EDIEnvelopeCreator.ISA(
                mitemCompany, _tradingPartner,
                HandlerCS.version.Contains("5010"),
                DateTime.Now, mstrInterchangeID,
                mitemInquiry.Field((int)HipaaRecordCS.HI_ISA05).StringValue,
                mitemInquiry.Field((int)HipaaRecordCS.HI_ISA06).StringValue);
        }

        private string GS_277()
        {
            // The inquiry's ISA06 becomes both the trading partner ID and GS03; GS02 is the
            // company EDI number.
            TradingPartnerID = mitemInquiry.Field((int)HipaaRecordCS.HI_ISA06).StringValue;
            string GSegment = "GS" + ES + "HN" + ES + mitemCompany.EDINO + ES + mitemInquiry.Field((int)HipaaRecordCS.HI_ISA06).StringValue + ES;
            GSegment = GSegment + String.Format("{0:yyyyMMdd}", DateTime.Today) + ES + String.Format("{0:HHmmss}", DateTime.Now) + ES;
            // GS06 is the interchange number without leading zeros, for example "000012345"
            // becomes "12345", matching GE02. The version code is 005010X212 or 004010X093A1.
            return HandlerCS.version.Contains("5010")
                ? GSegment + mstrInterchangeID?.TrimStart('0') + ES + "X" + ES + "005010X212" + ST
                : GSegment + mstrInterchangeID?.TrimStart('0') + ES + "X" + ES + "004010X093A1" + ST;
        }
        private string ST_277()
        {
            // ST is the first counted segment.
            mlngSegmentCounter++;
            _stCounter++;
            _st02 = _stCounter.ToString("0000");
            return HandlerCS.version.Contains("5010")
                ? "ST" + ES + FILE_TYPE + ES + _st02 + ES + "005010X212" + ST
                : "ST" + ES + FILE_TYPE + ES + _st02 + ST;
        }
        private string BHT_277()
        {
            // BHT03 echoes the inquiry's BHT03. 5010 fills BHT05 with hour and minute; 4010 leaves
            // it empty.
            string sn_3 = mitemInquiry.Field((int)HipaaRecordCS.BHT03).StringValue;
            string BHTSegment = HandlerCS.version.Contains("5010")
                ? "BHT" + ES + "0010" + ES + "08" + ES + sn_3 + ES + string.Format("{0:yyyyMMdd}", DateTime.Today) + ES + string.Format("{0:HHmm}", DateTime.Now) + ES + "DG" + ST
                : "BHT" + ES + "0010" + ES + "08" + ES + sn_3 + ES + string.Format("{0:yyyyMMdd}", DateTime.Today) + ES + ES + "DG" + ST;
            mlngSegmentCounter++;
            return BHTSegment;
        }
        /// <summary>
        /// Builds an HL segment with the next HL number, then raises both counters, so a caller
        /// needing this HL's number must read mlng_HL_Counter before the call. Level 23 omits the
        /// child code. Example: with the counter at 3, HL_277("2", "22", "1") gives HL, 3, 2, 22, 1
        /// and leaves the counter at 4.
        /// </summary>
        private string HL_277(string Parent, string Levelcode, string Childcode)
        {
            string Segment = "HL" + ES + mlng_HL_Counter.ToString() + ES + Parent + ES + Levelcode;
            if (Levelcode != "23")
                Segment = Segment + ES + Childcode + ST;
            else
                Segment = Segment + ST;
            mlngSegmentCounter++;
            mlng_HL_Counter++;
            return Segment;
        }
        private string NM1_277_Payer()
        {
            // Payer NM1 from the company source fields with entity type 2. MES(5) pads the empty
            // name parts before the ID qualifier, and TrimEnd drops trailing separators when
            // qualifier and ID are empty. It is counted directly.
            string sn_1 = mitemCompany.SourceEntityID;
            string sn_3 = mitemCompany.SourceName;
            string sn_8 = mitemCompany.SourceIDQual;
            string sn_9 = mitemCompany.SourceID;
            string NM1Segment = "NM1" + ES + sn_1 + ES + "2" + ES + sn_3 + MES(5) + sn_8 + ES + sn_9;
            NM1Segment = NM1Segment.TrimEnd(ChES) + ST;
            mlngSegmentCounter++;
            return NM1Segment;
        }
        private string PER_277_Payer()
        {
            string PERSegment = "PER" + ES + "IC" + ES + mitemCompany.Contact;
            // TE and EX pairs are added only when present. With no extension, two empty elements
            // take its place so a fax number keeps its position. Trailing separators are trimmed
            // before the terminator.
            if (mitemCompany.Tel != "")
                PERSegment = PERSegment + ES + "TE" + ES + mitemCompany.Tel;
            if (mitemCompany.Ext != "")
                PERSegment = PERSegment + ES + "EX" + ES + mitemCompany.Ext;
            else
                PERSegment = PERSegment + ES + ES;
            if (mitemCompany.Fax != "")
                PERSegment = PERSegment+ES +"FX"+ES+mitemCompany.Fax;
            PERSegment = PERSegment.TrimEnd(ChES);
            PERSegment = PERSegment + ST;
            mlngSegmentCounter++;
            return PERSegment;
        }
        private string NM1_277_Receiver()
        {
            string NM1Segment;
            // An empty value 4 selects entity type 2 with value 3 alone as the name. Otherwise
            // type 1 is used, with values 3, 4 and 5 as NM103 to NM105 and, in 4010 only, value 7
            // as NM107.
            if (mitemInquiry.Value((int)HipaaRecordCS.ICR_Info, 4).StringValue == "")
                NM1Segment = "NM1" + ES + "41" + ES + "2" + ES + mitemInquiry.Value((int)HipaaRecordCS.ICR_Info, 3).StringValue + MES(5);
            else
            {
                NM1Segment = "NM1" + ES + "41" + ES + "1" + ES + mitemInquiry.Value((int)HipaaRecordCS.ICR_Info, 3).StringValue + ES + mitemInquiry.Value((int)HipaaRecordCS.ICR_Info, 4).StringValue + ES + mitemInquiry.Value((int)HipaaRecordCS.ICR_Info, 5).StringValue + ES + ES;
                if (HandlerCS.version.Contains("4010"))
                    NM1Segment = NM1Segment + mitemInquiry.Value((int)HipaaRecordCS.ICR_Info, 7).StringValue + ES;
                else
                    NM1Segment = NM1Segment + ES;
            }
            // Values 8 and 9 give the ID qualifier and ID. Value 9 is cached in InfoReceiver for
            // Loop2000B's next comparison.
            NM1Segment = NM1Segment + mitemInquiry.Value((int)HipaaRecordCS.ICR_Info, 8).StringValue + ES + mitemInquiry.Value((int)HipaaRecordCS.ICR_Info, 9).StringValue;
            InfoReceiver = mitemInquiry.Value((int)HipaaRecordCS.ICR_Info, 9).StringValue;
            return TrimSegment(ref NM1Segment, 6);
        }
        private string NM1_277_Provider()
        {
            string NM1Segment;
            // Same layout as the receiver with entity 1P, but value 7 is written in every version.
            // BillProvider caches value 9 for Loop2000C.
            if (mitemInquiry.Value((int)HipaaRecordCS.IPR_Info, 4).StringValue == "")
                NM1Segment = "NM1" + ES + "1P" + ES + "2" + ES + mitemInquiry.Value((int)HipaaRecordCS.IPR_Info, 3).StringValue + MES(5);
            else
                NM1Segment = "NM1" + ES + "1P" + ES + "1" + ES + mitemInquiry.Value((int)HipaaRecordCS.IPR_Info, 3).StringValue + ES + mitemInquiry.Value((int)HipaaRecordCS.IPR_Info, 4).StringValue + ES + mitemInquiry.Value((int)HipaaRecordCS.IPR_Info, 5).StringValue + ES + ES + mitemInquiry.Value((int)HipaaRecordCS.IPR_Info, 7).StringValue + ES;
            NM1Segment = NM1Segment + mitemInquiry.Value((int)HipaaRecordCS.IPR_Info, 8).StringValue + ES + mitemInquiry.Value((int)HipaaRecordCS.IPR_Info, 9).StringValue;
            BillProvider = mitemInquiry.Value((int)HipaaRecordCS.IPR_Info, 9).StringValue;
            return TrimSegment(ref NM1Segment, 6);
        }

        private string NM1_277_Subscriber()
        {
            string NM1Segment = "NM1" + ES;
            // The entity code is IL except in 4010 when the subscriber is the patient, where QC is
            // used.
            if (mbolSubEqPatient)
            {
                NM1Segment += HandlerCS.version.Contains("5010")
                    ? "IL" + ES
                    : "QC" + ES;
            }
            else
            {
                NM1Segment += "IL" + ES;
            }

            // No first name selects entity type 2 with only the last name, padded by MES(5).
            if (mitemInquiry.Field((int)HipaaRecordCS.SubFirstName).StringValue == "")
                NM1Segment = NM1Segment + "2" + ES + mitemInquiry.Field((int)HipaaRecordCS.SubLastName).StringValue + MES(5);
            else
                NM1Segment = NM1Segment + "1" + ES + mitemInquiry.Field((int)HipaaRecordCS.SubLastName).StringValue + ES + mitemInquiry.Field((int)HipaaRecordCS.SubFirstName).StringValue + ES + mitemInquiry.Field((int)HipaaRecordCS.SubMiddleName).StringValue + ES + ES + mitemInquiry.Field((int)HipaaRecordCS.SubSuffix).StringValue + ES;
            // Counted directly rather than through TrimSegment. SubID is cached for
            // Loop2000D_2000E.
            NM1Segment = NM1Segment + mitemInquiry.Field((int)HipaaRecordCS.SubIDCodeQualifier).StringValue + ES + mitemInquiry.Field((int)HipaaRecordCS.SubID).StringValue + ST;
            Subscriber = mitemInquiry.Field((int)HipaaRecordCS.SubID).StringValue;
            mlngSegmentCounter++;
            return NM1Segment;
        }

        private string DTP_277_ClaimLevel(int claimIndex)
        {
            string DTPSegment = string.Empty;
            // With no begin date in field 63, no claim-level DTP is written. With an end date in
            // field 64, a range (RD8) is written; otherwise the single date in field 63.
            if (string.IsNullOrWhiteSpace(mitemInquiry.Value((int)HipaaRecordCS.ClaimServiceDateFrom, claimIndex).StringValue)) return DTPSegment;
            // The claim-level date qualifier is 472 in 5010 and 232 in 4010; the range form joins
            // the from and to dates with a hyphen.
            string qualifierCode = HandlerCS.version.Contains("5010")
                ? "472"
                : "232";
            if (!string.IsNullOrWhiteSpace(mitemInquiry.Value((int)HipaaRecordCS.ClaimServiceDateTo, claimIndex).StringValue))
            {
                DTPSegment = "DTP" + ES + qualifierCode + ES + "RD8" + ES +
                             mitemInquiry.Oconv("YYYYMMDD", (int)HipaaRecordCS.ClaimServiceDateFrom, claimIndex) + "-" +
                             mitemInquiry.Oconv("YYYYMMDD", (int)HipaaRecordCS.ClaimServiceDateTo, claimIndex);
                DTPSegment = TrimSegment(ref DTPSegment, 12);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(mitemInquiry.Value((int)HipaaRecordCS.ClaimServiceDateFrom, claimIndex).StringValue))
                {
                    DTPSegment = "DTP" + ES + qualifierCode + ES + "D8" + ES + mitemInquiry.Oconv("YYYYMMDD", (int)HipaaRecordCS.ClaimServiceDateFrom, claimIndex);
                }
                DTPSegment = TrimSegment(ref DTPSegment, 11);
            }
            return DTPSegment;
        }

        private string DTP_277_LineLevel(int claimIndex, int claimLineIndex)
        {
            string DTPSegment = string.Empty;
            // No line DTP without a from date. A to date makes it an RD8 range; otherwise a single
            // D8 date, always with qualifier 472.
            if (string.IsNullOrWhiteSpace(mitemInquiry.SubValue((int)HipaaRecordCS.ServiceDateFrom, claimIndex, claimLineIndex).StringValue)) return DTPSegment;
            if (string.IsNullOrWhiteSpace(mitemInquiry.SubValue((int)HipaaRecordCS.ServiceDateTo, claimIndex, claimLineIndex).StringValue))
            {
                DTPSegment = "DTP" + ES + "472" + ES + "D8" + ES + mitemInquiry.Oconv("YYYYMMDD", (int)HipaaRecordCS.ServiceDateFrom, claimIndex, claimLineIndex);
                // If Oconv yields an empty date, the trimmed "DTP*472*D8" is 10 characters, not
                // over 11, so it is dropped; any date character makes it 12 and it is kept.
                DTPSegment = TrimSegment(ref DTPSegment, 11);
            }
            else
            {
                DTPSegment = "DTP" + ES + "472" + ES + "RD8" + ES +
                             mitemInquiry.Oconv("YYYYMMDD", (int)HipaaRecordCS.ServiceDateFrom, claimIndex, claimLineIndex) + "-" +
                             mitemInquiry.Oconv("YYYYMMDD", (int)HipaaRecordCS.ServiceDateTo, claimIndex, claimLineIndex);
                DTPSegment = TrimSegment(ref DTPSegment, 12);
            }
            return DTPSegment;
        }

        private string SVC_277(int claimIndex, int claimLineIndex)
        {
            string SVCSegment = "SVC" + ES;
            // A present procedure code is written as a composite, with its text marks turned into
            // component separators. Without one, NU plus the revenue code is used.
            if (mitemInquiry.SubValue((int)HipaaRecordCS.LineProcedureCode, claimIndex, claimLineIndex).count > 0)
                SVCSegment = SVCSegment + mitemInquiry.SubValue((int)HipaaRecordCS.LineProcedureCode, claimIndex, claimLineIndex).StringValue.Replace(Unidata.TM, SS) + ES;
            else
            {
                SVCSegment = SVCSegment + "NU" + SS;
                SVCSegment = SVCSegment + (string)mitemInquiry.SubValue((int)HipaaRecordCS.LineRevenueCode, claimIndex, claimLineIndex) + ES;
            }
            // Then come LineAmountTotal and field 124 as MR2-EDI amounts, the revenue code again,
            // padding from MES(3) and the unit count; TrimSegment strips trailing empties.
            SVCSegment = SVCSegment + mitemInquiry.Oconv("MR2-EDI", (int)HipaaRecordCS.LineAmountTotal, claimIndex, claimLineIndex) + ES;
            SVCSegment = SVCSegment + mitemInquiry.Oconv("MR2-EDI", 124, claimIndex, claimLineIndex) + ES;
            SVCSegment = SVCSegment + mitemInquiry.SubValue((int)HipaaRecordCS.LineRevenueCode, claimIndex, claimLineIndex).StringValue + MES(3);
            SVCSegment = SVCSegment + mitemInquiry.SubValue((int)HipaaRecordCS.LineUnitCount, claimIndex, claimLineIndex).StringValue + ES;
            return TrimSegment(ref SVCSegment, 4);
        }

        private string NM1_277_Patient()
        {
            // The patient NM1 always uses QC and type 1 from the dependent fields: last, first,
            // middle, suffix, one empty element, then qualifier and ID.
            string NM1Segment = "NM1" + ES + "QC" + ES + "1" + ES + mitemInquiry.Field((int)HipaaRecordCS.DepLastName).StringValue + ES;
            NM1Segment = NM1Segment + mitemInquiry.Field((int)HipaaRecordCS.DepFirstName).StringValue + ES;
            NM1Segment = NM1Segment + mitemInquiry.Field((int)HipaaRecordCS.DepMiddleName).StringValue + ES;
            NM1Segment = NM1Segment + mitemInquiry.Field((int)HipaaRecordCS.DepSuffix).StringValue + ES + ES;
            NM1Segment = NM1Segment + mitemInquiry.Field((int)HipaaRecordCS.DepIDCodeQualifier).StringValue + ES;
            NM1Segment = NM1Segment + mitemInquiry.Field((int)HipaaRecordCS.DepID).StringValue;
            while (NM1Segment.EndsWith(ES))
                NM1Segment = NM1Segment.Substring(0, NM1Segment.Length - 1);
            // Kept only if longer than nine characters. With every name and ID empty, "NM1*QC*1"
            // has eight and is dropped.
            return TrimSegment(ref NM1Segment, 9);
        }
        private string DMG_277_Subscriber()
        {
            // The stored birth date is rendered with D4/ and reparsed by Convert.ToDateTime. An
            // empty or unparsable date throws, and the exception passes up through the body method
            // to its caller.
            string DMGSegment = "DMG" + ES + "D8" + ES + String.Format("{0:yyyyMMdd}", Convert.ToDateTime(mitemInquiry.Oconv("D4/", (int)HipaaRecordCS.SubDob))) + ES;
            DMGSegment = DMGSegment + mitemInquiry.Field((int)HipaaRecordCS.SubSex).StringValue;
            return TrimSegment(ref DMGSegment, 7);
        }
        private string DMG_277_Patient()
        {
            string DMGSegment = "DMG" + ES + "D8" + ES + String.Format("{0:yyyyMMdd}", Convert.ToDateTime(mitemInquiry.Oconv("D4/", (int)HipaaRecordCS.DepDob))) + ES;
            DMGSegment = DMGSegment + mitemInquiry.Field((int)HipaaRecordCS.DepSex).StringValue;
            return TrimSegment(ref DMGSegment, 7);
        }

        private string TRN_277(string traceTypeCode = "2")
        {
            // Every TRN carries the inquiry's trace number. With an empty one, "TRN*2" is five
            // characters and TrimSegment drops it.
            string Segment = "TRN" + ES + traceTypeCode + ES + mitemInquiry.Field((int)HipaaRecordCS.TraceNumber).StringValue;
            return TrimSegment(ref Segment, 6);
        }
        private string STC_277_ClaimLevel(int claimIndex)
        {
            string result = "";
            DateTime dt;
            // One STC per status position X under this claim. STC01 is category and status, plus
            // the first dash-delimited part of the company entity type when set. Dates from 103,
            // 106, 108 and amounts from 104, 105 are read at position 1, so every STC of a claim
            // repeats them.
            int totStatus = mitemInquiry.Value(100, claimIndex).count;
            for (int X = 1; X <= totStatus; X++)
            {
                string Segment = "STC" + ES;
                string STCSegment = mitemInquiry.TextValue(100, claimIndex, X, 1).StringValue + SS + mitemInquiry.TextValue(101, claimIndex, X, 1).StringValue;
                if (mitemCompany.EntityType != "")
                    STCSegment = STCSegment + SS + Unidata.Field(mitemCompany.EntityType, "-", 1);
                Segment = Segment + STCSegment + ES;
                if (mitemInquiry.SubValue(103, claimIndex, 1).StringValue != "")
                {
                    dt = Convert.ToDateTime(mitemInquiry.Oconv("D4/", 103, claimIndex, 1));
                    Segment = Segment + String.Format("{0:yyyyMMdd}", dt) + ES + ES;
                }
                else
                    Segment = Segment + String.Format("{0:yyyyMMdd}", DateTime.Now) + ES + ES;
                string chargeAmount = mitemInquiry.Oconv("MR2-EDI", 104, claimIndex, 1);
                string paidAmount = mitemInquiry.Oconv("MR2-EDI", 105, claimIndex, 1);
                // An empty paid amount becomes "0" in every version, so the 4010 check below only
                // ever changes chargeAmount.
                if (string.IsNullOrWhiteSpace(paidAmount)) paidAmount = "0";
                if (HandlerCS.version.Contains("4010"))
                {
                    if (chargeAmount == "")
                        chargeAmount = "0";
                    if (paidAmount == "")
                        paidAmount = "0";
                }
                // Charge and paid amounts follow as STC04 and STC05.
                Segment = Segment + chargeAmount + ES + paidAmount + ES;
                if (mitemInquiry.SubValue(106, claimIndex, 1).StringValue != "")
                {
                    dt = Convert.ToDateTime(mitemInquiry.Oconv("D4/", 106, claimIndex, 1));
                    Segment = Segment + String.Format("{0:yyyyMMdd}", dt) + ES;
                }
                else
                    Segment += ES;

                // The element after field 106's date is empty in 5010 and holds field 107 in 4010.
                if (HandlerCS.version.Contains("5010"))
                    Segment += ES;
                else
                    Segment = Segment + mitemInquiry.SubValue(107, claimIndex, 1).StringValue + ES;

                if (mitemInquiry.SubValue(108, claimIndex, 1).StringValue != "")
                {
                    dt = Convert.ToDateTime(mitemInquiry.Oconv("D4/", 108, claimIndex, 1));
                    Segment = Segment + String.Format("{0:yyyyMMdd}", dt) + ES;
                }
                else
                    Segment += ES;
                Segment = Segment + mitemInquiry.SubValue(109, claimIndex, 1).StringValue + ES;

                // The second and third status composites, from positions 2 and 3, are added only
                // when their category is set.
                if (mitemInquiry.TextValue(100, claimIndex, X, 2).StringValue != "")
                {
                    Segment = Segment + mitemInquiry.TextValue(100, claimIndex, X, 2).StringValue + SS + mitemInquiry.TextValue(101, claimIndex, X, 2).StringValue + ES;
                }
                if (mitemInquiry.TextValue(100, claimIndex, X, 3).StringValue != "")
                {
                    Segment = Segment + mitemInquiry.TextValue(100, claimIndex, X, 3).StringValue + SS + mitemInquiry.TextValue(101, claimIndex, X, 3).StringValue + ES;
                }
                // Each STC is counted by TrimSegment and the segments are concatenated, so one
                // string can hold several.
                result += TrimSegment(ref Segment, 4);
            }

            return result;
        }
        private string STC_277_LineLevel(int claimIndex, int claimLineIndex)
        {
            string result = "";
            // One STC per status in field 120 for this line, built like the claim-level STC from
            // fields 120 and 121.
            int totStatus = mitemInquiry.SubValue(120, claimIndex, claimLineIndex).count;
            for (int X = 1; X <= totStatus; X++)
            {
                string Segment = "STC" + ES;
                string STCSegment = mitemInquiry.TextValue(120, claimIndex, claimLineIndex, X).StringValue + SS + mitemInquiry.TextValue(121, claimIndex, claimLineIndex, X).StringValue;
                // If both code parts are empty, this status is skipped; segments already built by
                // earlier loop passes are kept.
                if (STCSegment == SS)
                    continue;                
                if (mitemCompany.EntityType != "")
                    STCSegment = STCSegment + SS + Unidata.Field(mitemCompany.EntityType, "-", 1);
                Segment = Segment + STCSegment + ES;
                try
                {
                    // The date comes from field 123 at position 1, or else today. A conversion
                    // failure is logged and today is used, so one bad date does not stop the
                    // response.
                    if (!string.IsNullOrWhiteSpace((string)mitemInquiry.TextValue(123, claimIndex, claimLineIndex, 1)))
                    {
                        DateTime dt = Convert.ToDateTime(mitemInquiry.Oconv("D4/", 123, claimIndex, claimLineIndex, 1));
                        Segment += string.Format("{0:yyyyMMdd}", dt);
                    }
                    else
                        Segment += string.Format("{0:yyyyMMdd}", DateTime.Now);
                }
                catch (Exception ex)
                {
                    LogCS.Instance.ErrorMessage(ex);
                    Segment += string.Format("{0:yyyyMMdd}", DateTime.Now);
                }
                // MES(8) pads the elements after the date. The extra composites from fields
                // 126/127 and 130/131 follow, each only when its first part is set.
                Segment += MES(8);
                if (!string.IsNullOrEmpty((string)mitemInquiry.TextValue(126, claimIndex, claimLineIndex, X)))
                {
                    STCSegment = mitemInquiry.TextValue(126, claimIndex, claimLineIndex, X).StringValue + SS + mitemInquiry.TextValue(127, claimIndex, claimLineIndex, X).StringValue;
                    if (STCSegment != SS)
                        Segment = Segment + STCSegment + ES;
                }
                if (!string.IsNullOrEmpty((string)mitemInquiry.TextValue(130, claimIndex, claimLineIndex, X)))
                {
                    STCSegment = mitemInquiry.TextValue(130, claimIndex, claimLineIndex, X).StringValue + SS + mitemInquiry.TextValue(131, claimIndex, claimLineIndex, X).StringValue;
                    if (STCSegment != SS)
                        Segment += STCSegment;
                }
                result += TrimSegment(ref Segment, 4);
            }

            return result;
        }

        private string STC_277_Receiver()
        {
            string result = "";
            string segment = "STC" + ES;
            // Receiver-level STC from field 140 values 1 to 3. If values 1 and 2 are both empty
            // the composite is only the separator, and nothing is written or counted. The date is
            // field 103 value 1, or today.
            string STCSegment = mitemInquiry.Value(140, 1).StringValue + SS + mitemInquiry.Value(140, 2).StringValue;
            if (STCSegment == SS)
                return string.Empty;
            if (!string.IsNullOrWhiteSpace(mitemInquiry.Value(140, 3).StringValue))
                STCSegment = STCSegment + SS + mitemInquiry.Value(140, 3).StringValue;
            segment = segment + STCSegment + ES;
            if (!string.IsNullOrWhiteSpace(mitemInquiry.Value(103, 1).StringValue))
            {
                DateTime dt = Convert.ToDateTime(mitemInquiry.Oconv("D4/", 103, 1));
                segment = segment + string.Format("{0:yyyyMMdd}", dt) + ES;
            }
            else
                segment = segment + string.Format("{0:yyyyMMdd}", DateTime.Now) + ES;

            result += TrimSegment(ref segment, 4);

            return result;
        }

        private string STC_277_Provider()
        {
            string result = "";
            string segment = "STC" + ES;
            // Same as STC_277_Receiver, from field 141.
            string STCSegment = mitemInquiry.Value(141, 1).StringValue + SS + mitemInquiry.Value(141, 2).StringValue;
            if (STCSegment == SS)
                return string.Empty;
            if (mitemInquiry.Value(141, 3).StringValue != "")
                STCSegment = STCSegment + SS + mitemInquiry.Value(141, 3).StringValue;
            segment = segment + STCSegment + ES;
            if (!string.IsNullOrWhiteSpace(mitemInquiry.Value(103, 1).StringValue))
            {
                DateTime dt = Convert.ToDateTime(mitemInquiry.Oconv("D4/", 103, 1));
                segment = segment + string.Format("{0:yyyyMMdd}", dt) + ES;
            }
            else
                segment = segment + string.Format("{0:yyyyMMdd}", DateTime.Now) + ES;

            result += TrimSegment(ref segment, 4);

            return result;
        }

        private string REF_277(string ID, int claimIndex)
        {
            int refIdX;
            // Finds the qualifier among the claim's DetailInfoQual subvalues; its position picks
            // the matching DetailInfoValue. A missing qualifier gives "" and no count.
            bool bolRefLocate = mitemInquiry.Value((int)HipaaRecordCS.DetailInfoQual, claimIndex).Locate(ID, out refIdX, "AL");
            if (!bolRefLocate) return "";
            string Segment = "REF" + ES + ID + ES + mitemInquiry.SubValue((int)HipaaRecordCS.DetailInfoValue, claimIndex, refIdX).StringValue;
            // With no value, "REF*1K" (six characters) and "REF*BLT" (seven) are not over 7 and
            // are dropped; "REF*1K*A", eight, is kept.
            return TrimSegment(ref Segment, 7);
        }
        private string REF_277_LineLevel(int claimIndex, int claimLineIndex)
        {
            // The line control number goes under qualifier FJ. "REF*FJ" with no value is six
            // characters and is dropped.
            string Segment = "REF" + ES + "FJ" + ES + mitemInquiry.SubValue((int)HipaaRecordCS.LineItemControlNumber, claimIndex, claimLineIndex).StringValue;
            return TrimSegment(ref Segment, 7);
        }

        private string SE_277()
        {
            // SE counts itself, so SE01 covers ST through SE. Example: a header of ST, BHT, HL,
            // NM1 and PER (5) plus ten body segments gives SE01 of 16.
            mlngSegmentCounter++;
            return "SE" + ES + mlngSegmentCounter.ToString() + ES + _st02 + ST;
        }
        private string GE_277()
        {
            // One transaction set per group and one group per interchange, since the header writes
            // a single GS and ST.
            return "GE" + ES + "1" + ES + mstrInterchangeID?.TrimStart('0') + ST;
        }
        private string IEA_277()
        {
            return "IEA" + ES + "1" + ES + mstrInterchangeID + ST;
        }

		public string WriteToFile(string shortFileName, string payloadID = "")
		{
			// OutboxRoot is filled only by Initialize_276("Options 276") or CheckOutbox. With the
			// EDI exchange, the partner's outbox for file type 277 replaces it.
			string dir = OutboxRoot;
			if (EdiExchange.EdiExchangeIsUsed)
				dir = FileNames.DefaultOutbox.GetOutboxDirForTP(TradingPartnerID,
					FILE_TYPE, _tradingPartner, payloadID);
			string companyFileId = mitemCompany.FileID;
			// With no name given, the file-name creator makes one from the company file ID, the
			// partner and this instance, the path goes through CheckFileName, and the file is
			// written directly. A given name goes to EdiExchange.WriteToFileResponse instead.
			if (string.IsNullOrEmpty(shortFileName))
			{
				shortFileName = _fc.CreateFileName(companyFileId, _tradingPartner, mitemCompany, this, FILE_TYPE);
				string filePath = CreateUtil.CheckFileName(dir + @"\" + shortFileName, FILE_TYPE);
				CreateUtil.WriteToFile(filePath, TransactionSet.ToString(), LogCS.Instance, "File is saved: ");
				return filePath;
			}
			else
			{
				return EdiExchange.WriteToFileResponse(dir, shortFileName, FILE_TYPE, TransactionSet.ToString(),
					mstrInterchangeID, mitemCompany, _tradingPartner, LogCS.Instance, out string _);
			}
		}

        public bool Move_Processed_File(string payloadID = "")
        {
            // Uses the file name and path held statically by Frm276.
            return Move_Processed_File(Frm276.ShortFileName, Frm276.FileName, payloadID);
        }

        public bool Move_Processed_File(string shortFileName, string path, string payloadID = "")
        {
            try
            {
                // Returns false for an empty name, no processed folder (after showing the setup
                // dialog), a missing source file, a source already in the processed folder, or a
                // declined overwrite. Exceptions are logged and also give false.
                if (shortFileName == "")
                    return false;

                // The processed folder is looked up for file type 276, the inquiry, not 277.
                string ProcessedFolder = EdiExchange.EdiExchangeIsUsed
                    ? EdiExchange.GetProcessedFileDirForTP(TradingPartnerID, "276", _tradingPartner, payloadID)
                    : _reg.RegistryValue("ProcessedFilesDir");
                if (string.IsNullOrEmpty(ProcessedFolder))
                {
                    HIPAAMessageBox.ShowWarning("You have not setup yet the Directory structure for files.", string.Empty);
                    var frm = new frmSetup();
                    frm.ShowDialog();
                    return false;
                }

                string fileInProcessedFolder = ProcessedFolder + @"\" + shortFileName;
                if (File.Exists(path))
                {
                    if (path == fileInProcessedFolder)
                    {
                        HIPAAMessageBox.ShowWarning("File " + shortFileName + " is already in Processed folder.",
                                                   string.Empty);
                        return false;
                    }
                    if (File.Exists(fileInProcessedFolder))
                    {
                        // On Yes the old copy is deleted first, since File.Move throws when the
                        // destination exists.
                        if (HIPAAMessageBox.ShowConfirmation("The file " + shortFileName + " exists in Processed folder. Do you want to overwrite it?",
                            "File exists", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            File.Delete(fileInProcessedFolder);
                            File.Move(path, fileInProcessedFolder);
                            return true;
                        }
                        HIPAAMessageBox.ShowInformation("File " + shortFileName + " was not moved.", string.Empty);
                        return false;
                    }
                    else
                    {
                        File.Move(path, fileInProcessedFolder);
                        return true;
                    }
                }
                else
                    HIPAAMessageBox.ShowWarning("Processed file does not exist in " + path, string.Empty);
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
            }
            return false;
        }

        public bool SendFileResponse(string fileName)
        {
            try
            {
                // An unset registry Type stops the send before any text is read.
                if (_reg.IsNullOrEmpty("Type"))
                {
                    LogCS.Instance.ErrorMessage("Please give SQL connection information");
                    return false;
                }

                // With no header built, empty text is sent. It is passed by ref, so any change
                // SendFileResponse makes lands in this local, not in TransactionSet.
                var fileText = TransactionSet == null ? "" : TransactionSet.ToString();

                return SendFile.SendFileResponse(TradingPartnerID, FILE_TYPE, fileName, ref fileText, mitemInquiry.Field((int)HipaaRecordCS.HI_ISA05).StringValue, mitemInquiry.Field((int)HipaaRecordCS.HI_GS02).StringValue, null);
            }
            catch (Exception ex)
            {
                LogCS.Instance.ErrorMessage(ex);
                return false;
            }
        }

        public bool CheckOutbox()
        {
            GetOutboxRoot();
            // Refreshes OutboxRoot and, unlike Initialize_276, also requires the directory to
            // exist.
            if (string.IsNullOrEmpty(OutboxRoot) || !Directory.Exists(OutboxRoot))
            {
                LogCS.Instance.ErrorMessage("You have not setup Directories for Response and Processed file. No action performed. Please do this first");
                return false;
            }
            return true;
        }

        public static void Finish()
        {
        }

        /// <summary>
        /// Trims trailing element separators. The segment is kept and counted only if it is then
        /// longer than Length; otherwise "" comes back uncounted. Each caller picks Length so a
        /// segment with nothing after its fixed codes is dropped. Instring itself is not changed.
        /// </summary>
        private string TrimSegment(ref string Instring, int Length)
        {
            string Result = Instring;

            Result = Result.TrimEnd(ChES);
            if (Result.Length > Length)
            {
                Result += ST;
                mlngSegmentCounter++;
            }
            else
            {
                Result = "";
            }
            return Result;
        }

        public bool CheckAutoResponseSettings()
        {
            // Returns the negation of CheckSource: true only when CheckSource reports false.
            if (_sql.CheckSource())
                return false;
            return true;
        }
    }
}
