/*
 * Checks the printed forms for 276 requests and 277 responses: on-screen previews counted by page,
 * PDFs written by PrintForms.SaveAsPdf and read back as text, and the file names given to PDF
 * images. RunFile is the shared path for the tests that go through the main window. It writes a
 * 276 of two requests, applies the given settings for the run only, and returns the number of
 * pages that TestSupport.PreviewPages counted. The other tests fill a PrintForm276 or PrintForm277
 * directly with a DynamicArray record built by TestSupport. They then check page breaks, print
 * colour and content, including a second run after a failed one.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using HIPAAUtilities.Print;
using PdfSharp.Pdf.IO;
using Xunit;

namespace HIPAAClaimStatusResponder.Tests
{
    /// <summary>Printed forms and PDF images.</summary>
    public class PrintTests
    {
        /// <summary>Runs a 276 of two requests in the main window with the given actions; gives the pages a preview showed.</summary>
        private static int RunFile(string outputMode, string outbox)
        {
            TestSupport.Licensed();
            string file = Path.Combine(TestSupport.NewFolder(), "requests.276");
            File.WriteAllText(file, TestSupport.Requests276);
            // The settings last only for the using block: the output mode, the outbox, and naming
            // images by the subscriber ID taken from NM1_09.
            using (TestSupport.Settings("OutputMode", outputMode, "Outbox", outbox, "ImageID", "Subscriber ID - NM1_09"))
            using (var frm = new Frm276())
            {
                frm.SetFile(file);
                // PreviewPages runs the action and returns how many pages the preview it opened
                // showed.
                return TestSupport.PreviewPages(frm.RunFile);
            }
        }

        [Fact]
        public void ViewReportPreviewsTheSelectedResponse()
        {
            TestSupport.Licensed();
            // Both collections are shared statics; clearing them leaves only the request and
            // response stored under key 1 below.
            HandlerCS.colCSI.Clear();
            HandlerCS.colCSIResponses.Clear();
            // Key 1 is the record that the grid's only row, added below, stands for.
            HandlerCS.colCSI[1] = TestSupport.Request("SUB9", "DOE", 1).StringValue;
            var response = TestSupport.Response();
            // Six service lines with their statuses do not fit on the first page.
            for (int line = 2; line <= 6; line++)
            {
                response.SubValue(66, 1, line).StringValue = "HC" + DynamicArrayNamespace.DynamicArray.TextMark + "9921" + line;
                // Each line also gets a status, which takes extra space on the form.
                response.TextValue(120, 1, line, 1).StringValue = "F2";
            }
            HandlerCS.colCSIResponses[1] = response.StringValue;
            using (var frm = new Frm276())
            {
                frm.Show();
                var grid = (DataGridView)frm.Controls.Find("dgvResults", true).Single();
                var report = (Button)frm.Controls.Find("btnReport", true).Single();
                // A row is added, selected and the button enabled by hand, the state a run would
                // otherwise leave behind.
                grid.Rows.Add();
                grid.Rows[0].Selected = true;
                report.Enabled = true;

                // Six lines and their statuses need a second page.
                Assert.Equal(2, TestSupport.PreviewPages(report.PerformClick));
            }
        }

        [Fact]
        public void ResponseFormInAPdfHoldsTheResponseInTheColourChosenForPrint()
        {
            string pdf = Path.Combine(TestSupport.NewFolder(), "response.pdf");
            // Print colour Red stays in force while the form is built and saved.
            using (TestSupport.Settings("Print", "Red"))
            {
                var form = new PrintForm277("responses.277");
                form.SetRecord(TestSupport.Response(), 1);
                PrintForms.SaveAsPdf(form, pdf);
            }

            // PdfPageTexts returns one text per page; Single requires the whole response to fit on
            // one page.
            string text = TestSupport.PdfPageTexts(pdf).Single();
            foreach (string expected in new[] { "Claim Status Response Information", "Response 1", "ACME HEALTH PLAN",
                "CLEARING HOUSE INC", "GOOD CLINIC", "JOHN   DOE", "TRACE-SUB9", "A1 - ", "20 - ", "F1 - ", "65 - ", "$150.00", "$120.00", "HC:99213" })
                Assert.Contains(expected, text);
            using (var document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
            {
                // Reads the first page's unfiltered content stream as ASCII to look for drawing
                // operators.
                string content = System.Text.Encoding.ASCII.GetString(document.Pages[0].Contents.CreateSingleContent().Stream.UnfilteredValue);
                // In PDF content, "1 0 0 rg" sets red as the fill colour and "1 0 0 RG" sets red
                // as the stroke colour, so both text and lines follow the Red setting.
                Assert.Contains("1 0 0 rg", content);
                Assert.Contains("1 0 0 RG", content);
            }
        }

        [Fact]
        public void EachClaimPrintsItsOwnTraceNumberAndEveryLineStatusOnceAfterAFailedRun()
        {
            Registry276.GetRegistryWrapper();
            string pdf = Path.Combine(TestSupport.NewFolder(), "response.pdf");
            var form = new PrintForm277("responses.277");
            // A run that fails releases the fonts; the next run makes them again.
            form.SetRecordSet(new System.Collections.Generic.Dictionary<long, string>());
            // An empty record set gives the failed run; the saves below must still draw text
            // afterwards.
            PrintForms.SaveAsPdf(form, pdf);

            var response = TestSupport.Response();
            // Claim 2 gets its own trace number and category, so the printout must not repeat
            // claim 1's trace for it.
            response.Value(40, 2).StringValue = "TRACE-TWO";
            response.TextValue(100, 2, 1, 1).StringValue = "A1";
            // The statuses of the first claim's line run onto a second page.
            for (int status = 2; status <= 9; status++)
                response.TextValue(120, 1, 1, status).StringValue = "F2";
            form.SetRecord(response, 1);
            // Pages are drawn onto an 850 by 1100 bitmap through the same BeginPrint and PrintPage
            // calls a print job makes, looping while HasMorePages is set.
            using (var page = new System.Drawing.Bitmap(850, 1100))
            using (var graphics = System.Drawing.Graphics.FromImage(page))
            {
                var bounds = new System.Drawing.Rectangle(0, 0, 850, 1100);
                var args = new System.Drawing.Printing.PrintPageEventArgs(graphics, bounds, bounds, null);
                form.BeginPrint(null, null);
                int printed = 0;
                do { form.PrintPage(null, args); printed++; } while (args.HasMorePages);
                // The overflowing statuses give exactly two pages.
                Assert.Equal(2, printed);
            }
            // Saving after the bitmap run must start the pages afresh, so no label is drawn twice.
            PrintForms.SaveAsPdf(form, pdf);

            var pages = TestSupport.PdfPageTexts(pdf);
            var strings = pages.SelectMany(p => p.Split('\n')).ToList();
            Assert.Contains("TRACE-SUB9", strings);
            Assert.Contains("TRACE-TWO", strings);
            Assert.Contains("Claim 2 Information", strings);
            // Nine labels, one per status, so none were repeated across the page break or the
            // earlier run.
            Assert.Equal(9, strings.Count(t => t == "a. Line Category:"));
        }

        [Fact]
        public void PrintFormsPreviewsEveryParsedRequest()
        {
            // Two requests preview as two pages.
            Assert.Equal(2, RunFile("01000", TestSupport.NewFolder()));
        }

        [Fact]
        public void CreateImagesWritesOnePdfPerRequestNamedByTheChosenOption()
        {
            string outbox = TestSupport.NewFolder();
            // One PDF per request is written to the outbox, named by subscriber ID as RunFile's
            // ImageID setting asks.
            RunFile("00100", outbox);

            // Names are sorted because the directory order is not fixed.
            Assert.Equal(new[] { "SUB1.pdf", "SUB2.pdf" }, Directory.GetFiles(outbox).Select(Path.GetFileName).OrderBy(n => n));
            string smith = TestSupport.PdfPageTexts(Path.Combine(outbox, "SUB1.pdf")).Single();
            // Checks the first request's form for its heading, file name, payer, subscriber, trace
            // number, procedure and service date range.
            foreach (string expected in new[] { "Claim Status Request Information", "requests.276", "ACME HEALTH PLAN", "JOHN   SMITH", "TRACE001", "HC:99213", "03/01/2024 - 03/05/2024" })
                Assert.Contains(expected, smith);
            Assert.Contains("MARY   JONES", TestSupport.PdfPageTexts(Path.Combine(outbox, "SUB2.pdf")).Single());
        }

        [Fact]
        public void ARequestWithManyServiceLinesContinuesOnFurtherPages()
        {
            string pdf = Path.Combine(TestSupport.NewFolder(), "request.pdf");
            var form = new PrintForm276("requests.276");
            // Thirty service lines, too many for one page.
            form.SetRecord(TestSupport.Request("SUB1", "SMITH", 30), 1);
            PrintForms.SaveAsPdf(form, pdf);

            var pages = TestSupport.PdfPageTexts(pdf);
            Assert.Equal(2, pages.Count);
            Assert.Contains("HC:99201", pages[0]);
            // The page break falls before the last line.
            Assert.DoesNotContain("HC:99230", pages[0]);
            // The continuation page repeats the heading, then goes on with the lines only.
            Assert.Contains("Request 1", pages[1]);
            Assert.DoesNotContain("ACME HEALTH PLAN", pages[1]);
            Assert.DoesNotContain("HC:99201", pages[1]);
            Assert.Contains("HC:99230", pages[1]);
        }

        [Fact]
        public void CustomOptionsNameTheImages()
        {
            Registry276.GetRegistryWrapper();
            string folder = TestSupport.NewFolder();
            var record = TestSupport.Request("SUB1", "SMITH", 0);
            // Field 75 is given a value unlike the last name, so two of the options produce
            // different names.
            record.Field(75).StringValue = "SMITH JR";
            var naming = new CustomOptionsCS();
            // With no image ID, no custom name and no time stamp, each name comes only from the
            // selected option.
            using (TestSupport.Settings("ImageID", "", "CustomName", "", "AddTimeStampToFileName", "False"))
            {
                // Each option is selected in turn and the name it gives is collected; Select is
                // lazy, so this runs while Assert.Equal enumerates, still inside the settings
                // block.
                var names = naming.Options.Select(o => { naming.Selected = o; return Path.GetFileName(naming.GetFilePath(record, folder)); });
                // Five options, in the order Options lists them.
                Assert.Equal(new[] { "TRACE-SUB1.pdf", "SUB1.pdf", "SMITH.pdf", "SMITH JR.pdf", "20240301-20240305.pdf" }, names);
            }
        }
    }
}
