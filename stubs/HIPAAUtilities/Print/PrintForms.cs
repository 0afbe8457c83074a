// Stand-ins for the maker's printing library (HIPAAUtilities.Print), which is not available.
using System;
using System.Collections.Generic;
using System.Drawing;
using DynamicArrayNamespace;
using PdfSharp.Drawing;

namespace HIPAAUtilities.Print
{
    public interface IPrintForm
    {
        void SetGraphics(Graphics g);
        void SetGraphics(XGraphics g);
    }

    public class RecordPrintedEventArgs : EventArgs
    {
    }

    public class PrinterPage
    {
        public float AddToX { get; set; }
        public void DrawString(string text, Font font, Brush brush, float x, float y) { throw new NotImplementedException(); }
        public void DrawString(string text, Font font, Brush brush, RectangleF layoutRect, StringFormat format) { throw new NotImplementedException(); }
        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2) { throw new NotImplementedException(); }
        public void DrawRectangle(Pen pen, float x, float y, float width, float height) { throw new NotImplementedException(); }
        public void FillRectangle(Brush brush, float x, float y, float width, float height) { throw new NotImplementedException(); }
    }

    public class PrintForms
    {
        protected PrinterPage oPrinter = new PrinterPage();
        protected int MaxPage;
        protected LogUtil log;

        protected PrintForms(RegistryUtil reg, LogUtil log)
        {
            this.log = log;
        }

        protected Brush PaintBrush { get; } = Brushes.Black;
        protected Pen DrawPen { get; } = Pens.Black;

        protected void SetGraphics(Graphics g) { throw new NotImplementedException(); }
        protected void SetGraphics(XGraphics g) { throw new NotImplementedException(); }
    }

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
    }

    public class CustomOptions
    {
        protected CustomOptions(RegistryUtil reg, string registryKey)
        {
        }

        protected virtual List<CustomOption> SetOptions()
        {
            return new List<CustomOption>();
        }
    }
}
