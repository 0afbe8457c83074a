// Stand-in for the maker's string helper library, which is not available.
// Written from the way this project's code calls it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace HIPAAUtilities
{
    /// <summary>Formatting helpers for X12 dates, times, amounts, phone numbers and text.</summary>
    public static class StringFunc
    {
        private const string DateLayout = "MM'/'dd'/'yyyy";

        /// <summary>The en-US culture.</summary>
        public static CultureInfo EngCulture
        {
            get
            {
                return CultureInfo.GetCultureInfo("en-US");
            }
        }

        /// <summary>
        /// Turns an X12 date or time into a readable one, by its format qualifier:
        /// "D8" CCYYMMDD and "D6" YYMMDD give MM/dd/yyyy; "RD8" gives "from-to" in the same
        /// layout; "TM" HHMM or HHMMSS gives HH:mm or HH:mm:ss. Empty input gives ""; input that
        /// does not fit the format, or an unknown format, is returned unchanged.
        /// </summary>
        public static string DateFormat(string value, string format)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "";
            }
            string text = value.Trim();
            string code = (format ?? "").Trim().ToUpperInvariant();

            string result;
            switch (code)
            {
                case "D8":
                case "D6":
                    result = FormatOne(text, code);
                    break;
                case "RD8":
                    result = FormatRange(text);
                    break;
                case "TM":
                    result = FormatTime(text);
                    break;
                default:
                    result = null;
                    break;
            }
            return result ?? value;
        }

        /// <summary>
        /// The occurrence-th part of a range such as "from-to", trimmed. A value without the
        /// delimiter is a single date: occurrence 1 gives it and occurrence 2 gives "", so a
        /// one-day DTP fills only the "from" date.
        /// </summary>
        public static string Range(string value, int occurrence, string delimiter)
        {
            return Unidata.Field(value, delimiter, occurrence).Trim();
        }

        /// <summary>Ten digits (punctuation allowed) as (123) 456-7890; anything else unchanged.</summary>
        public static string Phone(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return value ?? "";
            }

            var digits = new StringBuilder();
            foreach (char c in value)
            {
                if (char.IsDigit(c))
                {
                    digits.Append(c);
                }
                else if ("()-. ".IndexOf(c) < 0)
                {
                    return value;
                }
            }
            if (digits.Length != 10)
            {
                return value;
            }
            string d = digits.ToString();
            return "(" + d.Substring(0, 3) + ") " + d.Substring(3, 3) + "-" + d.Substring(6);
        }

        /// <summary>
        /// An amount for printing, e.g. "1234.5" gives "$1,234.50" and "-12" gives "-$12.00".
        /// Empty input gives ""; text that is not a number is returned unchanged.
        /// </summary>
        public static string FormatC(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "";
            }
            decimal amount;
            if (!TryParseNumber(value.Trim(), false, out amount))
            {
                return value;
            }
            return amount.ToString("$#,##0.00;-$#,##0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Wraps text into lines of at most lineLength characters, breaking at spaces where it can
        /// and splitting longer words. Line breaks in the text are kept. Empty text gives no lines.
        /// </summary>
        public static string[] Split(string text, int lineLength)
        {
            var lines = new List<string>();
            if (string.IsNullOrEmpty(text))
            {
                return lines.ToArray();
            }
            if (lineLength < 1)
            {
                lineLength = 1;
            }

            string[] paragraphs = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            foreach (string paragraph in paragraphs)
            {
                string rest = paragraph.Trim();
                if (rest.Length == 0)
                {
                    if (paragraphs.Length > 1)
                    {
                        lines.Add("");
                    }
                    continue;
                }
                while (rest.Length > lineLength)
                {
                    int cut = rest.LastIndexOf(' ', lineLength);
                    if (cut <= 0)
                    {
                        lines.Add(rest.Substring(0, lineLength));
                        rest = rest.Substring(lineLength).TrimStart();
                    }
                    else
                    {
                        lines.Add(rest.Substring(0, cut).TrimEnd());
                        rest = rest.Substring(cut + 1).TrimStart();
                    }
                }
                if (rest.Length > 0)
                {
                    lines.Add(rest);
                }
            }
            return lines.ToArray();
        }

        /// <summary>
        /// A database number as plain text: invariant decimal point, no group separators, no
        /// trailing zeros ("123.4500" gives "123.45", "10.00" gives "10"). Text that is not a
        /// number is returned unchanged.
        /// </summary>
        public static string NumberFormat(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "";
            }
            decimal number;
            if (!TryParseNumber(value.Trim(), true, out number))
            {
                return value;
            }
            return number.ToString("0.############################", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a number. Text made by Double/Decimal.ToString() (NumberFormat) is tried in the
        /// current culture first; amounts from the record or the X12 data in the invariant one.
        /// </summary>
        private static bool TryParseNumber(string text, bool currentCultureFirst, out decimal number)
        {
            const NumberStyles styles = NumberStyles.Number | NumberStyles.AllowCurrencySymbol | NumberStyles.AllowExponent | NumberStyles.AllowParentheses;
            CultureInfo first = currentCultureFirst ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
            CultureInfo second = currentCultureFirst ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture;
            return decimal.TryParse(text, styles, first, out number)
                || decimal.TryParse(text, styles, second, out number);
        }

        /// <summary>One D8 or D6 value as MM/dd/yyyy, or null when it does not fit.</summary>
        private static string FormatOne(string text, string code)
        {
            if (!IsDigits(text))
            {
                return null;
            }

            if (code == "D6")
            {
                if (text.Length != 6)
                {
                    return null;
                }
                // YYMMDD: 00-49 are 2000-2049, 50-99 are 1950-1999.
                int yy = int.Parse(text.Substring(0, 2), CultureInfo.InvariantCulture);
                text = (yy < 50 ? "20" : "19") + text;
            }

            DateTime date;
            if (!DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return null;
            }
            return date.ToString(DateLayout, CultureInfo.InvariantCulture);
        }

        /// <summary>"from-to" of D8 values with each part formatted, or null when a part does not fit.</summary>
        private static string FormatRange(string text)
        {
            string[] parts = text.Split('-');
            if (parts.Length > 2)
            {
                return null;
            }
            string from = FormatOne(parts[0].Trim(), "D8");
            if (from == null)
            {
                return null;
            }
            if (parts.Length == 1 || parts[1].Trim().Length == 0)
            {
                return from;
            }
            string to = FormatOne(parts[1].Trim(), "D8");
            return to == null ? null : from + "-" + to;
        }

        /// <summary>HHMM as HH:mm; HHMMSS (with optional decimal seconds) as HH:mm:ss; else null.</summary>
        private static string FormatTime(string text)
        {
            if (!IsDigits(text) || (text.Length != 4 && (text.Length < 6 || text.Length > 8)))
            {
                return null;
            }
            int h = int.Parse(text.Substring(0, 2), CultureInfo.InvariantCulture);
            int m = int.Parse(text.Substring(2, 2), CultureInfo.InvariantCulture);
            if (h > 23 || m > 59)
            {
                return null;
            }
            string result = text.Substring(0, 2) + ":" + text.Substring(2, 2);
            if (text.Length >= 6)
            {
                int s = int.Parse(text.Substring(4, 2), CultureInfo.InvariantCulture);
                if (s > 59)
                {
                    return null;
                }
                result += ":" + text.Substring(4, 2);
            }
            return result;
        }

        private static bool IsDigits(string text)
        {
            if (text.Length == 0)
            {
                return false;
            }
            foreach (char c in text)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
