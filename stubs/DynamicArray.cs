// Stand-in for the maker's multi-value record library, which is not available.
// Written from the way this project's code calls it: a Pick-style record of fields (mark 254),
// values (253), sub-values (252) and texts (251), with 1-based positions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DynamicArrayNamespace
{
    /// <summary>
    /// A multi-value record. Positions are 1-based and grow on write: writing at position n pads
    /// with empty entries. Reading past the end gives "".
    /// Index rules: a position of 0 is read and written as 1 (HandlerCS writes service-line data
    /// at LineCounter, which is 0 before the first SVC). A negative position means "append" when
    /// writing (the entry after the last one, or 1 when empty) and reads as "".
    /// Writing "" past the end changes nothing, so clearing never makes a record longer.
    /// </summary>
    public class DynamicArray : IDisposable
    {
        public const char FieldMark = (char)254;
        public const char ValueMark = (char)253;
        public const char SubValueMark = (char)252;
        public const char TextMark = (char)251;

        /// <summary>The mark that separates the parts at each depth: field, value, sub-value, text.</summary>
        internal static readonly char[] Marks = { FieldMark, ValueMark, SubValueMark, TextMark };

        /// <summary>Internal day 0 (Pick convention): 31 December 1967.</summary>
        internal static readonly DateTime DayZero = new DateTime(1967, 12, 31);

        private List<string> fields = new List<string>();

        public DynamicArray()
        {
            ItemID = "";
        }

        public DynamicArray(string record) : this()
        {
            StringValue = record;
        }

        /// <summary>The whole record, fields joined by the field mark.</summary>
        public string StringValue
        {
            get
            {
                return string.Join(FieldMark.ToString(), fields);
            }
            set
            {
                fields = SplitParts(value, FieldMark);
            }
        }

        /// <summary>The record key; it is not part of StringValue.</summary>
        public string ItemID { get; set; }

        /// <summary>Number of fields (0 for an empty record).</summary>
        public int Count()
        {
            return fields.Count;
        }

        public void Dispose()
        {
            fields.Clear();
        }

        public override string ToString()
        {
            return StringValue;
        }

        public DynamicArrayElement Field(int field)
        {
            return new DynamicArrayElement(this, field);
        }

        public DynamicArrayElement Value(int field, int value)
        {
            return new DynamicArrayElement(this, field, value);
        }

        public DynamicArrayElement SubValue(int field, int value, int subValue)
        {
            return new DynamicArrayElement(this, field, value, subValue);
        }

        public DynamicArrayElement TextValue(int field, int value, int subValue, int text)
        {
            return new DynamicArrayElement(this, field, value, subValue, text);
        }

        /// <summary>
        /// Output conversion of the entry at 1 to 4 positions: "D4/" (MM/DD/YYYY), "YYYYMMDD",
        /// "MT" (HH:MM), "MR2" (cents to 123.45), "MR2-EDI" (cents to an X12 amount).
        /// </summary>
        public string Oconv(string conversion, params int[] position)
        {
            return OconvStr(Extract(CheckPosition(position)), conversion);
        }

        /// <summary>
        /// Input conversion of value into the entry at 1 to 4 positions: "D" (date to internal
        /// day), "MT" (time to seconds after midnight), "MR2" (amount to cents).
        /// A value that does not convert is stored as "".
        /// </summary>
        public void Iconv(string value, string conversion, params int[] position)
        {
            Replace(CheckPosition(position), IconvStr(value, conversion));
        }

        /// <summary>Output conversion of a value that is not in a record.</summary>
        public static string OconvStr(string value, string conversion)
        {
            return Conversions.Output(value, conversion);
        }

        /// <summary>Input conversion of a value that is not in a record.</summary>
        internal static string IconvStr(string value, string conversion)
        {
            return Conversions.Input(value, conversion);
        }

        /// <summary>The entry at the given positions, or "" when it does not exist.</summary>
        internal string Extract(int[] position)
        {
            int f = position[0] == 0 ? 1 : position[0];
            if (f < 0 || f > fields.Count)
            {
                return "";
            }

            string text = fields[f - 1];
            for (int depth = 1; depth < position.Length; depth++)
            {
                int index = position[depth] == 0 ? 1 : position[depth];
                if (index < 0 || text.Length == 0)
                {
                    return "";
                }
                text = Part(text, Marks[depth], index);
            }
            return text;
        }

        /// <summary>Writes the entry at the given positions, padding the record as needed.</summary>
        internal void Replace(int[] position, string newValue)
        {
            if (newValue == null)
            {
                newValue = "";
            }

            int f = position[0] == 0 ? 1 : position[0];
            if (f < 0)
            {
                f = fields.Count + 1;
            }
            if (f > fields.Count)
            {
                if (newValue.Length == 0)
                {
                    return;
                }
                while (fields.Count < f)
                {
                    fields.Add("");
                }
            }
            fields[f - 1] = ReplaceIn(fields[f - 1], position, 1, newValue);
        }

        private static string ReplaceIn(string text, int[] position, int depth, string newValue)
        {
            if (depth >= position.Length)
            {
                return newValue;
            }

            List<string> parts = SplitParts(text, Marks[depth]);
            int index = position[depth] == 0 ? 1 : position[depth];
            if (index < 0)
            {
                index = parts.Count + 1;
            }
            if (index > parts.Count)
            {
                if (newValue.Length == 0)
                {
                    return text;
                }
                while (parts.Count < index)
                {
                    parts.Add("");
                }
            }
            parts[index - 1] = ReplaceIn(parts[index - 1], position, depth + 1, newValue);
            return string.Join(Marks[depth].ToString(), parts);
        }

        /// <summary>Splits on a mark; an empty or null string has no parts.</summary>
        internal static List<string> SplitParts(string text, char mark)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new List<string>();
            }
            return new List<string>(text.Split(mark));
        }

        /// <summary>The index-th (1-based) part of text, or "".</summary>
        private static string Part(string text, char mark, int index)
        {
            int start = 0;
            for (int i = 1; i < index; i++)
            {
                int next = text.IndexOf(mark, start);
                if (next < 0)
                {
                    return "";
                }
                start = next + 1;
            }
            int end = text.IndexOf(mark, start);
            return end < 0 ? text.Substring(start) : text.Substring(start, end - start);
        }

        private static int[] CheckPosition(int[] position)
        {
            if (position == null || position.Length < 1 || position.Length > 4)
            {
                throw new ArgumentException("A position needs 1 to 4 indexes.", "position");
            }
            return position;
        }
    }

    /// <summary>
    /// One entry of a DynamicArray (a field, value, sub-value or text), bound to the record and
    /// its position: reading and writing StringValue go straight to the record.
    /// </summary>
    public class DynamicArrayElement
    {
        private readonly DynamicArray owner;
        private readonly int[] position;

        internal DynamicArrayElement(DynamicArray owner, params int[] position)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }
            this.owner = owner;
            this.position = position;
        }

        public string StringValue
        {
            get
            {
                return owner.Extract(position);
            }
            set
            {
                owner.Replace(position, value);
            }
        }

        /// <summary>
        /// Number of entries one level down: values of a field, sub-values of a value, texts of a
        /// sub-value (a text counts 1). 0 when the entry is empty.
        /// </summary>
        public int count
        {
            get
            {
                string text = StringValue;
                if (text.Length == 0)
                {
                    return 0;
                }
                if (position.Length >= DynamicArray.Marks.Length)
                {
                    return 1;
                }

                char mark = DynamicArray.Marks[position.Length];
                int n = 1;
                foreach (char c in text)
                {
                    if (c == mark)
                    {
                        n++;
                    }
                }
                return n;
            }
        }

        /// <summary>
        /// Looks for value among the entries one level down (values of a field, sub-values of a
        /// value, texts of a sub-value). Returns true with its 1-based position when found;
        /// otherwise false with the position where it would be inserted in ascending
        /// left-justified order ("AL"; any other order appends).
        /// The whole list is searched, so an unsorted list is still found.
        /// </summary>
        public bool Locate(string value, out int position, string order)
        {
            if (value == null)
            {
                value = "";
            }

            List<string> parts = this.position.Length >= DynamicArray.Marks.Length
                ? DynamicArray.SplitParts(StringValue, '\0')
                : DynamicArray.SplitParts(StringValue, DynamicArray.Marks[this.position.Length]);

            for (int i = 0; i < parts.Count; i++)
            {
                if (string.Equals(parts[i], value, StringComparison.Ordinal))
                {
                    position = i + 1;
                    return true;
                }
            }

            position = parts.Count + 1;
            if ((order ?? "").Trim().ToUpperInvariant() == "AL")
            {
                for (int i = 0; i < parts.Count; i++)
                {
                    if (string.CompareOrdinal(parts[i], value) > 0)
                    {
                        position = i + 1;
                        break;
                    }
                }
            }
            return false;
        }

        public override string ToString()
        {
            return StringValue;
        }

        public static explicit operator string(DynamicArrayElement element)
        {
            return element == null ? null : element.StringValue;
        }
    }

    /// <summary>The Pick conversion codes this project uses.</summary>
    internal static class Conversions
    {
        private static readonly CultureInfo English = CultureInfo.GetCultureInfo("en-US");

        /// <summary>Exact date layouts tried before the general parsers (US month/day order first).</summary>
        private static readonly string[] DateLayouts =
        {
            "yyyyMMdd", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK",
            "MM/dd/yyyy", "M/d/yyyy", "MM/dd/yyyy HH:mm:ss", "M/d/yyyy H:mm:ss", "M/d/yyyy h:mm:ss tt",
            "MM/dd/yyyy HH:mm", "M/d/yyyy h:mm tt", "MM-dd-yyyy", "MM/dd/yy", "M/d/yy"
        };

        internal static string Output(string value, string conversion)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            string code = (conversion ?? "").Trim().ToUpperInvariant();
            string text = value.Trim();

            if (code == "YYYYMMDD")
            {
                DateTime date;
                return TryDayToDate(text, out date) ? date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) : value;
            }
            if (code == "D4/")
            {
                DateTime date;
                return TryDayToDate(text, out date) ? date.ToString("MM'/'dd'/'yyyy", CultureInfo.InvariantCulture) : value;
            }
            if (code == "MT")
            {
                long seconds;
                if (!long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out seconds))
                {
                    return value;
                }
                seconds = ((seconds % 86400) + 86400) % 86400;
                return (seconds / 3600).ToString("00", CultureInfo.InvariantCulture) + ":" + (seconds / 60 % 60).ToString("00", CultureInfo.InvariantCulture);
            }
            int scale;
            bool edi;
            if (TryMaskedDecimal(code, out scale, out edi))
            {
                decimal number;
                if (!decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return value;
                }
                number = Math.Round(number, 0, MidpointRounding.AwayFromZero) / Pow10(scale);
                string layout = scale == 0 ? "0" : "0." + new string(edi ? '#' : '0', scale);
                return number.ToString(layout, CultureInfo.InvariantCulture);
            }
            return value;
        }

        internal static string Input(string value, string conversion)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "";
            }
            string code = (conversion ?? "").Trim().ToUpperInvariant();
            string text = value.Trim();

            if (code.StartsWith("D", StringComparison.Ordinal) || code == "YYYYMMDD")
            {
                DateTime date;
                if (!TryParseDate(text, out date))
                {
                    return "";
                }
                return ((int)(date.Date - DynamicArray.DayZero).TotalDays).ToString(CultureInfo.InvariantCulture);
            }
            if (code.StartsWith("MT", StringComparison.Ordinal))
            {
                TimeSpan time;
                if (!TryParseTime(text, out time))
                {
                    return "";
                }
                return ((long)time.TotalSeconds).ToString(CultureInfo.InvariantCulture);
            }
            int scale;
            bool edi;
            if (TryMaskedDecimal(code, out scale, out edi))
            {
                decimal number;
                if (!TryParseAmount(text, out number))
                {
                    return "";
                }
                return Math.Round(number * Pow10(scale), 0, MidpointRounding.AwayFromZero).ToString("0", CultureInfo.InvariantCulture);
            }
            return value;
        }

        private static bool TryDayToDate(string text, out DateTime date)
        {
            date = DateTime.MinValue;
            int day;
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out day))
            {
                return false;
            }
            try
            {
                date = DynamicArray.DayZero.AddDays(day);
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a date: ISO and US layouts first, then the current culture, then en-US and
        /// invariant general parsing. A time part is ignored.
        /// </summary>
        internal static bool TryParseDate(string text, out DateTime date)
        {
            if (DateTime.TryParseExact(text, DateLayouts, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date))
            {
                return true;
            }
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date)
                || DateTime.TryParse(text, English, DateTimeStyles.AllowWhiteSpaces, out date)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date);
        }

        /// <summary>
        /// Reads a time of day: "HH:mm", "HH:mm:ss", a TimeSpan string ("14:05:09.1234567"),
        /// "HHmm"/"HHmmss" digits, or a date and time (its time part is used).
        /// </summary>
        internal static bool TryParseTime(string text, out TimeSpan time)
        {
            time = TimeSpan.Zero;
            bool digitsOnly = text.Length > 0;
            foreach (char c in text)
            {
                digitsOnly &= c >= '0' && c <= '9';
            }
            if (digitsOnly && (text.Length == 4 || text.Length == 6))
            {
                int h = int.Parse(text.Substring(0, 2), CultureInfo.InvariantCulture);
                int m = int.Parse(text.Substring(2, 2), CultureInfo.InvariantCulture);
                int s = text.Length == 6 ? int.Parse(text.Substring(4, 2), CultureInfo.InvariantCulture) : 0;
                if (h > 23 || m > 59 || s > 59)
                {
                    return false;
                }
                time = new TimeSpan(h, m, s);
                return true;
            }
            if (text.IndexOf(':') >= 0 && text.IndexOf('/') < 0 && text.IndexOf(' ') < 0
                && TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out time)
                && time >= TimeSpan.Zero && time.TotalDays < 1)
            {
                return true;
            }
            DateTime moment;
            if (DateTime.TryParse(text, English, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out moment)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out moment)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out moment))
            {
                time = moment.TimeOfDay;
                return true;
            }
            return false;
        }

        /// <summary>Reads an amount such as "123.45", "-5", "$1,234.50" or "(12.00)".</summary>
        private static bool TryParseAmount(string text, out decimal number)
        {
            const NumberStyles styles = NumberStyles.Number | NumberStyles.AllowCurrencySymbol | NumberStyles.AllowParentheses | NumberStyles.AllowExponent;
            return decimal.TryParse(text, styles, English, out number)
                || decimal.TryParse(text, styles, CultureInfo.InvariantCulture, out number)
                || decimal.TryParse(text, styles, CultureInfo.CurrentCulture, out number);
        }

        /// <summary>"MR2" (scale 2), "MR0", "MR2-EDI" (scale 2, no trailing zeros).</summary>
        private static bool TryMaskedDecimal(string code, out int scale, out bool edi)
        {
            scale = 0;
            edi = false;
            if (!code.StartsWith("MR", StringComparison.Ordinal))
            {
                return false;
            }
            int i = 2;
            if (i < code.Length && char.IsDigit(code[i]))
            {
                scale = code[i] - '0';
                i++;
            }
            edi = code.IndexOf("EDI", i, StringComparison.Ordinal) >= 0;
            return true;
        }

        private static decimal Pow10(int scale)
        {
            decimal result = 1m;
            for (int i = 0; i < scale; i++)
            {
                result *= 10m;
            }
            return result;
        }
    }
}
