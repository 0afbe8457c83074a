/*
 * Helpers for the print and response tests. They give a fixed 276 interchange of two requests and
 * a Settings scope that sets registry values and puts them back on Dispose. PreviewPages reads the
 * page count of a print preview from the Application.Idle event, and PdfPageTexts collects the
 * strings each PDF page draws. Request builds a parsed request as a DynamicArray, and Response
 * starts from a Request with no service lines and adds status fields to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DynamicArrayNamespace;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using HIPAAUtilities;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;

namespace HIPAAClaimStatusResponder.Tests
{
    internal static partial class TestSupport
    {
        /// <summary>Two requests of one 276 file: SMITH (SUB1, a claim with one service line) and JONES (SUB2).</summary>
        public const string Requests276 =
            "ISA*00*          *00*          *ZZ*SUBMITTER      *ZZ*RECEIVER       *240315*1200*^*00501*000000001*0*T*:~" +
            "GS*HR*SUBMITTER*RECEIVER*20240315*1200*1*X*005010X212~ST*276*0001*005010X212~BHT*0010*13*BHT0001*20240315*1200~" +
            "HL*1**20*1~NM1*PR*2*ACME HEALTH PLAN*****PI*12345~HL*2*1*21*1~NM1*41*2*CLEARING HOUSE INC*****46*X67E~" +
            "HL*3*2*19*1~NM1*1P*2*GOOD CLINIC*****XX*1234567893~" +
            "HL*4*3*22*0~DMG*D8*19800101*M~NM1*IL*1*SMITH*JOHN****MI*SUB1~TRN*1*TRACE001~REF*BLT*111~AMT*T3*150~" +
            "DTP*472*RD8*20240301-20240305~SVC*HC:99213*50*****1~DTP*472*D8*20240301~" +
            "HL*5*3*22*0~DMG*D8*19750505*F~NM1*IL*1*JONES*MARY****MI*SUB2~TRN*1*TRACE002~AMT*T3*80~DTP*472*D8*20240302~" +
            "SE*24*0001~GE*1*1~IEA*1*000000001~";

        /// <summary>Sets registry items for the time of a test; Dispose puts the earlier values back.</summary>
        public static IDisposable Settings(params string[] keysAndValues)
        {
            RegistryUtil reg = Registry276.GetRegistryWrapper();
            var earlier = new Dictionary<string, object>();
            // Arguments come in pairs, a key at an even index and its value at the next one. An
            // odd count throws on the last key.
            for (int i = 0; i < keysAndValues.Length; i += 2)
            {
                earlier[keysAndValues[i]] = reg[keysAndValues[i]];
                reg[keysAndValues[i]] = keysAndValues[i + 1];
            }
            // Nothing is restored until Dispose, so the result belongs in a using block. Each key
            // gets back exactly the object read before it was set, including null.
            return new Restore(() =>
            {
                foreach (var item in earlier)
                    reg[item.Key] = item.Value;
            });
        }

        /// <summary>
        /// Dispose runs the captured action every time it is called.
        /// </summary>
        private class Restore : IDisposable
        {
            private readonly Action restore;
            public Restore(Action restore) { this.restore = restore; }
            public void Dispose() { restore(); }
        }

        /// <summary>Runs open, which shows a print preview; the page count it shows ("Page 1 of 2") is taken and the preview closed.</summary>
        public static int PreviewPages(Action open)
        {
            // Stays -1 when no visible preview appeared before open returned.
            int pages = -1;
            // Idle fires from the message loop of the modal preview, so the handler finds the
            // preview only once it is showing.
            EventHandler idle = (s, e) =>
            {
                var preview = Application.OpenForms.OfType<FrmHipaaPrintPreview>().FirstOrDefault(f => f.Visible);
                if (preview == null) return;
                // The one label of the one tool strip reads like "Page 1 of 2". Its last word,
                // "2", gives 2. int.Parse throws if that word is not a number.
                pages = int.Parse(preview.Controls.OfType<ToolStrip>().Single().Items.OfType<ToolStripLabel>().Single().Text.Split(' ').Last());
                // Closing ends the modal loop, which lets open return.
                preview.Close();
            };
            Application.Idle += idle;
            // The finally block unhooks the handler even when open throws, so later idle events in
            // other tests do not run it.
            try { open(); }
            finally { Application.Idle -= idle; }
            return pages;
        }

        /// <summary>The text of each page of a PDF, read from the strings its content draws.</summary>
        public static List<string> PdfPageTexts(string file)
        {
            // Import mode opens the file for reading its pages.
            using (PdfDocument document = PdfReader.Open(file, PdfDocumentOpenMode.Import))
            {
                // One string per page, in page order, with that page's strings joined by newlines
                // in content order.
                return document.Pages.Cast<PdfPage>()
                    .Select(page => string.Join("\n", Strings(ContentReader.ReadContent(page))))
                    .ToList();
            }
        }

        /// <summary>
        /// Walks the content tree recursively. A string gives its value, an operator gives the
        /// strings among its operands, a sequence gives those of its items, and anything else gives
        /// nothing.
        /// </summary>
        private static IEnumerable<string> Strings(CObject content)
        {
            if (content is CString text)
                return new[] { text.Value };
            if (content is COperator op)
                return op.Operands.SelectMany(Strings);
            if (content is CSequence sequence)
                return sequence.SelectMany(Strings);
            return Enumerable.Empty<string>();
        }

        /// <summary>A request as the parser keeps it (payer, receiver, provider, subscriber, claim) with the given service lines.</summary>
        public static DynamicArray Request(string subscriberId, string lastName, int lines)
        {
            var r = new DynamicArray();
            r.Field((int)HipaaRecordCS.HI_ISA06).StringValue = "TP0001";
            r.Field((int)HipaaRecordCS.BHT03).StringValue = "BHT0001";
            r.Value((int)HipaaRecordCS.PayerInfo, 2).StringValue = "ACME HEALTH PLAN";
            r.Value((int)HipaaRecordCS.ICR_Info, 3).StringValue = "CLEARING HOUSE INC";
            r.Value((int)HipaaRecordCS.IPR_Info, 3).StringValue = "GOOD CLINIC";
            r.Field(31).StringValue = "PTRN-" + subscriberId;
            r.Field((int)HipaaRecordCS.TraceNumber).StringValue = "TRACE-" + subscriberId;
            r.Field((int)HipaaRecordCS.SubLastName).StringValue = lastName;
            r.Field((int)HipaaRecordCS.SubFirstName).StringValue = "JOHN";
            r.Field((int)HipaaRecordCS.SubID).StringValue = subscriberId;
            // Dates go through Iconv with code "D" and amounts with "MR2", not as plain strings,
            // so they are kept in the form those conversions produce.
            r.Iconv("20240301", "D", (int)HipaaRecordCS.ClaimServiceDateFrom);
            r.Iconv("20240305", "D", (int)HipaaRecordCS.ClaimServiceDateTo);
            r.Iconv("150.00", "MR2", (int)HipaaRecordCS.ClaimChargeAmount);
            // A lines value of 0 gives a claim with no service line. Line i is written at value
            // position i.
            for (int i = 1; i <= lines; i++)
            {
                // The qualifier and code are split by a sub-value mark. For example, i=1 gives HC
                // and 99201, and i=2 gives HC and 99202.
                r.Value((int)HipaaRecordCS.LineProcedureCode, i).StringValue = "HC" + DynamicArray.SubValueMark + (99200 + i);
                r.Iconv("50.00", "MR2", (int)HipaaRecordCS.LineAmountTotal, i);
                r.Value((int)HipaaRecordCS.LineUnitCount, i).StringValue = "1";
            }
            return r;
        }

        /// <summary>A response to Request: statuses of the provider and of the claim and its service line.</summary>
        public static DynamicArray Response()
        {
            // With 0 lines, no service line values come from the request.
            var r = Request("SUB9", "DOE", 0);
            r.Field(13).StringValue = "005010X212";
            // TextValue takes four positions: field, value, sub-value and text. So (32,1,2,1) and
            // (32,1,2,2) are two texts inside one sub-value.
            r.Iconv("20240310", "D", 32, 1, 1);
            r.TextValue(32, 1, 2, 1).StringValue = "A1";
            r.TextValue(32, 1, 2, 2).StringValue = "20";
            r.TextValue(100, 1, 1, 1).StringValue = "F1";
            r.TextValue(101, 1, 1, 1).StringValue = "65";
            r.Iconv("150.00", "MR2", 104, 1, 1);
            r.Iconv("120.00", "MR2", 105, 1, 1);
            // The code here sits one level deeper, at sub-value (66,1,1), so HC and 99213 are
            // split by the text mark instead of the sub-value mark Request uses.
            r.SubValue(66, 1, 1).StringValue = "HC" + DynamicArray.TextMark + "99213";
            r.TextValue(120, 1, 1, 1).StringValue = "F2";
            r.TextValue(121, 1, 1, 1).StringValue = "88";
            return r;
        }
    }
}
