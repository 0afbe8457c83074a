// Stand-in for the maker's X12 parser library (namespaces Ediware and Ediware.ParserBase), which is
// not available. Written from its callers: a parser that reads an X12 interchange and raises one
// event per segment with the segment id and its elements.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Ediware
{
    /// <summary>
    /// One segment as read by the parser: the segment id (e.g. "NM1") and its elements, where
    /// element 1 (NM101) is at index 0.
    /// </summary>
    public class SegmentReadArrayEventArgs : EventArgs
    {
        public SegmentReadArrayEventArgs(string segment, List<Ediware.ParserBase.etElement> elements)
        {
            Segment = segment;
            Elements = elements ?? new List<Ediware.ParserBase.etElement>();
        }

        public string Segment { get; private set; }

        public List<Ediware.ParserBase.etElement> Elements { get; private set; }
    }
}

namespace Ediware.ParserBase
{
    /// <summary>
    /// One element of a segment. A composite element keeps its sub-element separators, e.g.
    /// "HC:99213" for SVC01.
    /// </summary>
    public class etElement
    {
        public etElement(string data)
        {
            DataAsString = data ?? "";
        }

        public string DataAsString { get; private set; }
    }

    /// <summary>
    /// Settings of a running parse. Setting Stop makes the parser stop before the next segment.
    /// </summary>
    public class X12ParserConfiguration
    {
        public bool Stop { get; set; }
    }

    /// <summary>
    /// Reads X12 text. The delimiters come from the ISA segment, which has a fixed length: the
    /// element separator is the character at index 3, the sub-element separator (ISA16) is at
    /// index 104 and the segment terminator at index 105. Line breaks after a terminator are
    /// skipped. A later ISA in the same text sets the delimiters again for its interchange.
    /// </summary>
    public class X12Parser
    {
        /// <summary>Length of an ISA segment including its terminator.</summary>
        public const int IsaLength = 106;

        private const int ElementSeparatorIndex = 3;
        private const int SubElementSeparatorIndex = 104;
        private const int SegmentTerminatorIndex = 105;
        private const int IsaElementCount = 16;

        public X12Parser()
        {
            Configuration = new X12ParserConfiguration();
            LastError = "";
        }

        public X12ParserConfiguration Configuration { get; private set; }

        public char ElementSeparator { get; private set; }

        public char SegmentTerminator { get; private set; }

        /// <summary>Why the last ParseFile or ParseText returned false; "" otherwise.</summary>
        public string LastError { get; private set; }

        /// <summary>Raised for each segment, in file order, until Configuration.Stop is set.</summary>
        public event EventHandler<SegmentReadArrayEventArgs> OnSegmentReadArray;

        /// <summary>
        /// Reads the file (a byte order mark selects its encoding) and parses it; see ParseText.
        /// I/O exceptions are not caught.
        /// </summary>
        public bool ParseFile(string fileName)
        {
            string text;
            using (var reader = new StreamReader(fileName, Encoding.Default, true))
            {
                text = reader.ReadToEnd();
            }
            return ParseText(text);
        }

        /// <summary>
        /// Returns false, with LastError set and no event raised, when the text does not start
        /// with a valid ISA segment (leading white space and a byte order mark are ignored).
        /// Otherwise raises OnSegmentReadArray for every segment and returns true, also when
        /// Configuration.Stop ends the reading early. Exceptions thrown by event handlers are not
        /// caught.
        /// </summary>
        public bool ParseText(string text)
        {
            LastError = "";
            text = text ?? "";

            int position = 0;
            while (position < text.Length && (text[position] == '\uFEFF' || char.IsWhiteSpace(text[position])))
            {
                position++;
            }

            string error;
            if (!ReadDelimiters(text, position, out error))
            {
                LastError = error;
                return false;
            }

            while (position < text.Length && !Configuration.Stop)
            {
                // Line breaks after a terminator, and empty segments, are skipped.
                char c = text[position];
                if (c == '\r' || c == '\n' || c == SegmentTerminator)
                {
                    position++;
                    continue;
                }

                // A new interchange can use other delimiters. If its ISA is not valid, the
                // delimiters of the previous interchange stay in use.
                if (IsIsaAt(text, position))
                {
                    ReadDelimiters(text, position, out error);
                }

                int end = text.IndexOf(SegmentTerminator, position);
                string segmentText;
                if (end < 0)
                {
                    // The last segment has no terminator: it is read up to the end of the text,
                    // unless only white space is left.
                    segmentText = text.Substring(position).TrimEnd();
                    position = text.Length;
                    if (segmentText.Length == 0) break;
                }
                else
                {
                    segmentText = text.Substring(position, end - position);
                    position = end + 1;
                }

                if (SegmentTerminator == '\n' && segmentText.EndsWith("\r"))
                {
                    segmentText = segmentText.Substring(0, segmentText.Length - 1);
                }
                if (segmentText.Length == 0) continue;

                RaiseSegment(segmentText);
            }

            return true;
        }

        private void RaiseSegment(string segmentText)
        {
            string[] parts = segmentText.Split(ElementSeparator);
            var elements = new List<etElement>(parts.Length - 1);
            for (int i = 1; i < parts.Length; i++)
            {
                elements.Add(new etElement(parts[i]));
            }

            var handler = OnSegmentReadArray;
            if (handler != null)
            {
                handler(this, new SegmentReadArrayEventArgs(parts[0], elements));
            }
        }

        private static bool IsIsaAt(string text, int position)
        {
            return string.CompareOrdinal(text, position, "ISA", 0, 3) == 0;
        }

        /// <summary>
        /// Takes the delimiters from the ISA segment that starts at position and checks that the
        /// segment splits into its 16 elements.
        /// </summary>
        private bool ReadDelimiters(string text, int position, out string error)
        {
            error = "";
            if (text.Length - position < 3 || !IsIsaAt(text, position))
            {
                error = "The data does not start with an ISA segment.";
                return false;
            }
            if (text.Length - position < IsaLength)
            {
                error = string.Format("The ISA segment is incomplete: it must be {0} characters long including the segment terminator, but only {1} characters are left.", IsaLength, text.Length - position);
                return false;
            }

            char elementSeparator = text[position + ElementSeparatorIndex];
            char subElementSeparator = text[position + SubElementSeparatorIndex];
            char segmentTerminator = text[position + SegmentTerminatorIndex];

            if (char.IsLetterOrDigit(elementSeparator) || char.IsLetterOrDigit(subElementSeparator) || char.IsLetterOrDigit(segmentTerminator)
                || elementSeparator == subElementSeparator || elementSeparator == segmentTerminator || subElementSeparator == segmentTerminator)
            {
                error = string.Format("The ISA segment does not define valid delimiters (element separator '{0}', sub-element separator '{1}', segment terminator '{2}').",
                    Printable(elementSeparator), Printable(subElementSeparator), Printable(segmentTerminator));
                return false;
            }

            string isa = text.Substring(position, SegmentTerminatorIndex);
            int count = isa.Split(elementSeparator).Length - 1;
            if (count != IsaElementCount)
            {
                error = string.Format("The ISA segment is not valid: it has {0} elements instead of {1} in its first {2} characters.", count, IsaElementCount, IsaLength);
                return false;
            }

            ElementSeparator = elementSeparator;
            SegmentTerminator = segmentTerminator;
            return true;
        }

        private static string Printable(char c)
        {
            switch (c)
            {
                case '\r': return "\\r";
                case '\n': return "\\n";
                case '\t': return "\\t";
                default: return c.ToString();
            }
        }
    }
}
