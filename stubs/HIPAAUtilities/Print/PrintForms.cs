// Stand-ins for the maker's printing library (HIPAAUtilities.Print), which is not available: the
// base of the printed forms, which draw in millimetres on a printer page or on a PDF page, writing
// a form into a PDF file, and the naming options of those PDF images.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DynamicArrayNamespace;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace HIPAAUtilities.Print
{
    /// <summary>
    /// A form that prints page by page onto a printer page or a PDF page.
    /// </summary>
    public interface IPrintForm
    {
        void SetGraphics(Graphics g);
        void SetGraphics(XGraphics g);

        void BeginPrint();

        /// <summary>Draws the next page; true when the form is finished, false when another page follows.</summary>
        bool PrintPage();

        void EndPrint();
    }

    public class RecordPrintedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The page a form draws on, in millimetres from the top left corner (the forms use x 8 to 208
    /// and y 5 to 270, which fits A4 and Letter): a System.Drawing Graphics (printing, preview) or
    /// a PDFsharp XGraphics (PDF). Pen widths are in hundredths of an inch, as on a printer page.
    /// A Graphics is drawn on in its device pixels: libgdiplus places text wrongly in other page units.
    /// </summary>
    public class PrinterPage
    {
        private const float MillimetresPerInch = 25.4f;

        private Graphics graphics;
        private XGraphics pdf;
        private float unitsPerMillimetreX;
        private float unitsPerMillimetreY;

        /// <summary>Millimetres added to every x position.</summary>
        public float AddToX { get; set; }

        internal void SetGraphics(Graphics g)
        {
            g.PageUnit = GraphicsUnit.Pixel;
            unitsPerMillimetreX = g.DpiX / MillimetresPerInch;
            unitsPerMillimetreY = g.DpiY / MillimetresPerInch;
            graphics = g;
            pdf = null;
        }

        internal void SetGraphics(XGraphics g)
        {
            LiberationFontResolver.Register();
            unitsPerMillimetreX = unitsPerMillimetreY = 72f / MillimetresPerInch;
            pdf = g;
            graphics = null;
        }

        public void DrawString(string text, Font font, Brush brush, float x, float y)
        {
            if (string.IsNullOrEmpty(text))
                return;
            if (graphics != null)
                graphics.DrawString(text, font, brush, X(x), Y(y));
            else
                pdf.DrawString(text, ToXFont(font), ToXBrush(brush), X(x), Y(y), XStringFormats.TopLeft);
        }

        public void DrawString(string text, Font font, Brush brush, RectangleF layoutRect, StringFormat format)
        {
            if (string.IsNullOrEmpty(text))
                return;
            var rect = new RectangleF(X(layoutRect.X), Y(layoutRect.Y), Width(layoutRect.Width), Height(layoutRect.Height));
            if (graphics != null)
            {
                graphics.DrawString(text, font, brush, rect, format);
                return;
            }

            XStringFormat xformat = format.Alignment == StringAlignment.Center ? XStringFormats.TopCenter
                : format.Alignment == StringAlignment.Far ? XStringFormats.TopRight
                : XStringFormats.TopLeft;
            pdf.DrawString(text, ToXFont(font), ToXBrush(brush), new XRect(rect.X, rect.Y, rect.Width, rect.Height), xformat);
        }

        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
        {
            if (graphics != null)
            {
                using (Pen devicePen = ToDevicePen(pen))
                    graphics.DrawLine(devicePen, X(x1), Y(y1), X(x2), Y(y2));
            }
            else
                pdf.DrawLine(ToXPen(pen), X(x1), Y(y1), X(x2), Y(y2));
        }

        public void DrawRectangle(Pen pen, float x, float y, float width, float height)
        {
            if (graphics != null)
            {
                using (Pen devicePen = ToDevicePen(pen))
                    graphics.DrawRectangle(devicePen, X(x), Y(y), Width(width), Height(height));
            }
            else
                pdf.DrawRectangle(ToXPen(pen), X(x), Y(y), Width(width), Height(height));
        }

        public void FillRectangle(Brush brush, float x, float y, float width, float height)
        {
            if (graphics != null)
                graphics.FillRectangle(brush, X(x), Y(y), Width(width), Height(height));
            else
                pdf.DrawRectangle(ToXBrush(brush), X(x), Y(y), Width(width), Height(height));
        }

        private float X(float millimetres)
        {
            return (millimetres + AddToX) * unitsPerMillimetreX;
        }

        private float Y(float millimetres)
        {
            return millimetres * unitsPerMillimetreY;
        }

        private float Width(float millimetres)
        {
            return millimetres * unitsPerMillimetreX;
        }

        private float Height(float millimetres)
        {
            return millimetres * unitsPerMillimetreY;
        }

        /// <summary>A pen of the same colour whose width (hundredths of an inch) is in device pixels.</summary>
        private Pen ToDevicePen(Pen pen)
        {
            var copy = (Pen)pen.Clone();
            copy.Width = pen.Width * graphics.DpiX / 100f;
            return copy;
        }

        private static XPen ToXPen(Pen pen)
        {
            // A hundredth of an inch is 0.72 point.
            return new XPen(XColor.FromArgb(pen.Color.ToArgb()), pen.Width * 0.72);
        }

        private static XBrush ToXBrush(Brush brush)
        {
            var solid = brush as SolidBrush;
            return new XSolidBrush(XColor.FromArgb(solid != null ? solid.Color.ToArgb() : Color.Black.ToArgb()));
        }

        /// <summary>The font by the name the form asked for (Arial), at the same size in points.</summary>
        private static XFont ToXFont(Font font)
        {
            return new XFont(font.OriginalFontName ?? font.Name, font.SizeInPoints, (XFontStyleEx)font.Style);
        }
    }

    /// <summary>
    /// PDFsharp has no fonts of its own on this system: every family the forms ask for (Arial) is
    /// drawn with Liberation Sans, which has Arial's metrics (Debian's fonts-liberation).
    /// </summary>
    internal class LiberationFontResolver : IFontResolver
    {
        private const string FontFolder = "/usr/share/fonts/truetype/liberation";

        public static void Register()
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new LiberationFontResolver();
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            string style = bold && italic ? "BoldItalic" : bold ? "Bold" : italic ? "Italic" : "Regular";
            return new FontResolverInfo("LiberationSans-" + style);
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(Path.Combine(FontFolder, faceName + ".ttf"));
        }
    }

    /// <summary>
    /// Base of the printed forms: the page they draw on (oPrinter) and the colour of their labels
    /// and frames, which Options chose for print (registry item "Print": Red or Black).
    /// </summary>
    public class PrintForms
    {
        protected PrinterPage oPrinter = new PrinterPage();
        /// <summary>Pages of the print so far; a form adds one each time it goes on to another page.</summary>
        protected int MaxPage = 1;
        protected LogUtil log;

        protected PrintForms(RegistryUtil reg, LogUtil log)
        {
            this.log = log;
            Color color = reg.RegistryValue("Print") == "Red" ? Color.Red : Color.Black;
            PaintBrush = new SolidBrush(color);
            DrawPen = new Pen(color, 1);
        }

        protected Brush PaintBrush { get; }
        protected Pen DrawPen { get; }

        protected void SetGraphics(Graphics g)
        {
            oPrinter.SetGraphics(g);
        }

        protected void SetGraphics(XGraphics g)
        {
            oPrinter.SetGraphics(g);
        }

        /// <summary>
        /// Writes every page of the form, from BeginPrint until PrintPage says it is finished,
        /// into a PDF file of Letter pages.
        /// </summary>
        public static void SaveAsPdf(IPrintForm form, string fileName)
        {
            using (var document = new PdfDocument())
            {
                form.BeginPrint();
                bool finished;
                do
                {
                    PdfPage page = document.AddPage();
                    page.Size = PdfSharp.PageSize.Letter;
                    using (XGraphics g = XGraphics.FromPdfPage(page))
                    {
                        form.SetGraphics(g);
                        finished = form.PrintPage();
                    }
                } while (!finished);
                form.EndPrint();
                document.Save(fileName);
            }
        }
    }

    /// <summary>
    /// One way to name the PDF image of a record: by a field of the record or by a value worked
    /// out from it.
    /// </summary>
    public class CustomOption
    {
        public CustomOption(string caption, int field)
        {
            Caption = caption;
            Field = field;
        }

        public CustomOption(string caption, Func<DynamicArray, string> valueGetter)
        {
            Caption = caption;
            ValueGetter = valueGetter;
        }

        public string Caption { get; private set; }
        public int Field { get; private set; }
        public Func<DynamicArray, string> ValueGetter { get; private set; }

        public string GetValue(DynamicArray record)
        {
            return ValueGetter != null ? ValueGetter(record) : record.Field(Field).StringValue;
        }
    }

    /// <summary>
    /// The naming options of PDF images (SetOptions). The caption of the chosen one is kept in the
    /// registry item given to the constructor, a name put before every file name in "CustomName",
    /// and whether the time is added to the name in "AddTimeStampToFileName".
    /// </summary>
    public class CustomOptions
    {
        private readonly RegistryUtil reg;
        private readonly string registryKey;
        private List<CustomOption> options;

        protected CustomOptions(RegistryUtil reg, string registryKey)
        {
            this.reg = reg;
            this.registryKey = registryKey;
        }

        protected virtual List<CustomOption> SetOptions()
        {
            return new List<CustomOption>();
        }

        public List<CustomOption> Options
        {
            get { return options ?? (options = SetOptions()); }
        }

        /// <summary>The chosen option; the first one while none is chosen.</summary>
        public CustomOption Selected
        {
            get
            {
                string caption = reg.RegistryValue(registryKey);
                return Options.Find(o => o.Caption == caption) ?? Options[0];
            }
            set { reg[registryKey] = value.Caption; }
        }

        public string CustomName
        {
            get { return reg.RegistryValue("CustomName"); }
            set { reg["CustomName"] = value; }
        }

        public bool AddTimeStampToFileName
        {
            get { return reg.BooleanValue("AddTimeStampToFileName"); }
            set { reg["AddTimeStampToFileName"] = value; }
        }

        /// <summary>
        /// The path of a record's PDF image in folder: CustomName, the chosen option's value and the
        /// time stamp, joined by "_" ("Image" when all are empty), characters a file name cannot
        /// hold replaced by "_"; "_2", "_3" ... is added while that file exists already.
        /// </summary>
        public string GetFilePath(DynamicArray record, string folder)
        {
            var parts = new List<string> { CustomName, Selected.GetValue(record) };
            if (AddTimeStampToFileName)
                parts.Add(DateTime.Now.ToString("yyyyMMddHHmmss"));
            string name = string.Join("_", parts.FindAll(p => !string.IsNullOrEmpty(p)));
            if (name == "")
                name = "Image";
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');

            string path = Path.Combine(folder, name + ".pdf");
            for (int i = 2; File.Exists(path); i++)
                path = Path.Combine(folder, name + "_" + i + ".pdf");
            return path;
        }
    }
}
