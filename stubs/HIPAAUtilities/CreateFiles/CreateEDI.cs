// Stand-ins for the maker's EDI file creation library (HIPAAUtilities.CreateFiles), which is not
// available: the delimiters and the ISA envelope of created X12 files, control numbers, file
// writing, and the sending of a response (which needs the EDI exchange).
using System;
using System.IO;
using System.Text;
using EDI_Exchange.Classes;

namespace HIPAAUtilities.CreateFiles
{
    /// <summary>
    /// Base of the file creators: the delimiters a created file is written with.
    /// </summary>
    public class CreateEDI
    {
        protected string ES = EdiDelimiters.DefaultElement;
        protected string ST = EdiDelimiters.DefaultSegment;
        protected string SS = EdiDelimiters.DefaultSubElement;
        protected char ChES = EdiDelimiters.DefaultElement[0];

        /// <summary>Reads the delimiters from the settings; a delimiter not set keeps its default.</summary>
        protected void UpdateDelimiters()
        {
            ES = EdiDelimiters.Element;
            SS = EdiDelimiters.SubElement;
            ST = EdiDelimiters.Segment;
            ChES = ES[0];
        }

        /// <summary>count element separators in a row.</summary>
        protected string MES(int count)
        {
            return new string(ChES, count);
        }
    }

    /// <summary>
    /// The delimiters of created files, kept in the settings under these keys (FrmDelimiters.GetSS
    /// reads the same sub-element key): element separator "*", sub-element separator ":" and
    /// segment terminator "~" when not set.
    /// </summary>
    public static class EdiDelimiters
    {
        public const string ElementKey = "ElementSeparator";
        public const string SubElementKey = "SubElementSeparator";
        public const string SegmentKey = "SegmentTerminator";
        public const string DefaultElement = "*";
        public const string DefaultSubElement = ":";
        public const string DefaultSegment = "~";

        public static string Element
        {
            get { return Read(ElementKey, DefaultElement); }
        }

        public static string SubElement
        {
            get { return Read(SubElementKey, DefaultSubElement); }
        }

        public static string Segment
        {
            get { return Read(SegmentKey, DefaultSegment); }
        }

        private static string Read(string key, string defaultValue)
        {
            string value = RegistryUtil.GetRegistryWrapper()?.RegistryValue(key) ?? "";
            return value == "" ? defaultValue : value.Substring(0, 1);
        }
    }

    public static class EDIEnvelopeCreator
    {
        /// <summary>
        /// The ISA segment (106 characters with its terminator) of a file from the company (ISA06 is
        /// its EDI number, qualifier ZZ) to the receiver, version 00501 or 00401; ISA15 is the trading
        /// partner's usage indicator, "P" without one.
        /// </summary>
        public static string ISA(CompanySetup company, TradingPartnerUtility tp, bool is5010, DateTime date, string interchangeControlNumber, string receiverQualifier, string receiverId)
        {
            string es = EdiDelimiters.Element;
            string usage = string.IsNullOrEmpty(tp?.UsageIndicator) ? "P" : tp.UsageIndicator;
            var isa = new StringBuilder("ISA");
            isa.Append(es).Append("00");
            isa.Append(es).Append(Fixed("", 10));
            isa.Append(es).Append("00");
            isa.Append(es).Append(Fixed("", 10));
            isa.Append(es).Append("ZZ");
            isa.Append(es).Append(Fixed(company?.EDINO, 15));
            isa.Append(es).Append(Fixed(string.IsNullOrWhiteSpace(receiverQualifier) ? "ZZ" : receiverQualifier, 2));
            isa.Append(es).Append(Fixed(receiverId, 15));
            isa.Append(es).Append(date.ToString("yyMMdd"));
            isa.Append(es).Append(date.ToString("HHmm"));
            // In 5010 ISA11 is the repetition separator; in 4010 it is the standards identifier.
            isa.Append(es).Append(is5010 ? "^" : "U");
            isa.Append(es).Append(is5010 ? "00501" : "00401");
            isa.Append(es).Append(Fixed((interchangeControlNumber ?? "").Trim().PadLeft(9, '0'), 9));
            isa.Append(es).Append("0");
            isa.Append(es).Append(usage);
            isa.Append(es).Append(EdiDelimiters.SubElement);
            isa.Append(EdiDelimiters.Segment);
            return isa.ToString();
        }

        /// <summary>value cut or padded with spaces to length characters.</summary>
        private static string Fixed(string value, int length)
        {
            value = (value ?? "").Trim();
            return value.Length > length ? value.Substring(0, length) : value.PadRight(length);
        }
    }
}

namespace HIPAAUtilities.Data
{
    public static class CreateUtil
    {
        private static readonly object lockObj = new object();
        private static long lastTickId;

        /// <summary>
        /// A 9-digit interchange control number from the clock (seconds), never 0 and never the
        /// same twice in one run.
        /// </summary>
        public static string CreateTickId()
        {
            lock (lockObj)
            {
                long id = DateTime.Now.Ticks / TimeSpan.TicksPerSecond % 1000000000;
                if (id <= lastTickId) id = lastTickId + 1;
                if (id > 999999999) id = 1;
                lastTickId = id;
                return id.ToString("000000000");
            }
        }

        /// <summary>
        /// path with the extension fileType, made free when a file of that name exists: "a.277"
        /// becomes "a_1.277", then "a_2.277".
        /// </summary>
        public static string CheckFileName(string path, string fileType)
        {
            string extension = "." + fileType;
            string stem = path.EndsWith(extension, StringComparison.OrdinalIgnoreCase)
                ? path.Substring(0, path.Length - extension.Length)
                : path;
            string name = stem + extension;
            for (int i = 1; File.Exists(LocalPath(name)); i++)
            {
                name = stem + "_" + i + extension;
            }
            return name;
        }

        /// <summary>Writes text into fileName (its folder is made when missing) and logs message with the name.</summary>
        public static void WriteToFile(string fileName, string text, LogUtil log, string message)
        {
            string local = LocalPath(fileName);
            string dir = Path.GetDirectoryName(local);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(local, text);
            log?.LogEvent(message + fileName);
        }

        /// <summary>The program builds paths with backslashes; here they become this system's separator.</summary>
        internal static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }

    public static class SendFile
    {
        /// <summary>
        /// Sends a created response to the trading partner through the EDI exchange. Without the
        /// exchange nothing is sent: the log says so and the result is false.
        /// </summary>
        public static bool SendFileResponse(string tradingPartnerId, string fileType, string fileName, ref string fileText, string isaQualifier, string gs02, object x)
        {
            if (!EdiExchange.EdiExchangeIsUsed)
            {
                LogUtil.Current?.LogEvent("\tFile " + fileName + " was not sent: the EDI exchange is not in use.");
                return false;
            }
            return EdiExchange.SendToTradingPartner(tradingPartnerId, fileType, fileName, isaQualifier, gs02);
        }
    }
}
