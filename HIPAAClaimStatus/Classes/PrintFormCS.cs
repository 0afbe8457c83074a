/*
 * Shared base for the claim status print forms. It holds the record to print, the fonts and the
 * vertical cursor _segmentHeight, and it offers painting helpers for the title header, the
 * numbered index bar, grey bands, claim status codes and value positions. Subclasses implement the
 * IPrintForm print methods, call Initialize before painting, then call the helpers in page order;
 * each helper draws at the cursor and moves it down. A caller supplies either one record through
 * SetRecord or a keyed set through SetRecordSet, and each of these clears the other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using HIPAAUtilities;
using HIPAAUtilities.Print;
using DynamicArrayNamespace;

namespace HIPAAClaimStatus.Classes
{
  abstract class PrintFormCS : PrintForms, IPrintForm
  {
    /// <summary>
    /// Set only by SetRecordSet and cleared by SetRecord.
    /// </summary>
    protected Dictionary<Int64, String> _records;
    protected DynamicArray _record;
    protected readonly String _shortFileName;
    private bool mClaimsNewPage;

    public abstract DynamicArray CurrentRecord { get; }

    public abstract void BeginPrint(Object sender, PrintEventArgs e);

    public abstract void EndPrint(Object sender, PrintEventArgs e);

    public abstract void PrintPage(Object sender, PrintPageEventArgs e);

    public abstract void BeginPrint();

    public abstract Boolean PrintPage();

    public abstract void EndPrint();

    public Int32 ServiceLines { get; set; }

    public event EventHandler<RecordPrintedEventArgs> RecordIsPrinted;

    /// <summary>
    /// Vertical position of the next row in drawing units. The helpers draw at it and then advance
    /// it.
    /// </summary>
    protected Single _segmentHeight;

    protected Font _headerFont;
    protected Font _labelFont;
    protected Font _dataFont;
    protected Brush _blackBrush;

    protected PrintFormCS(String shortFileName)
      : base(RegistryCS.GetRegistryWrapper(), LogCS.Instance)
    {
      _shortFileName = shortFileName;
    }

    /// <summary>
    /// Both explicit overloads pass the surface to the base, so the same paint calls can draw to a
    /// System.Drawing Graphics or a PdfSharp XGraphics.
    /// </summary>
    void IPrintForm.SetGraphics(System.Drawing.Graphics gr)
    {
      base.SetGraphics(gr);
    }

    void IPrintForm.SetGraphics(PdfSharp.Drawing.XGraphics gr)
    {
      base.SetGraphics(gr);
    }

    /// <summary>
    /// Switching to a single record drops any record set. The given id is the number PaintIndex
    /// prints.
    /// </summary>
    public void SetRecord(DynamicArray record, Int64 currentID)
    {
      _record = record;
      _currentId = currentID;
      _records = null;
    }

    /// <summary>
    /// Switching to a set restarts numbering at 1 and disposes the single record, so CurrentRecord
    /// is null afterwards.
    /// </summary>
    public void SetRecordSet(Dictionary<Int64, String> records)
    {
      _records = records;
      _currentId = 1;
      if (_record != null)
      {
        _record.Dispose();
        _record = null;
      }
    }

    protected void Initialize()
    {
      // Fonts are made only once per print run; DisposeFonts releases them and clears the fields,
      // so the next run makes them again.
      if (_headerFont != null)
        return;

      _headerFont = new Font("Arial", 12, FontStyle.Bold);
      _labelFont = new Font("Arial", 8.7F, FontStyle.Regular);
      _dataFont = new Font("Arial", 8.7F, FontStyle.Bold);

      // Brushes.Black is a shared system brush, so DisposeFonts leaves it alone.
      _blackBrush = Brushes.Black;

      oPrinter.AddToX = 0.0F;
    }

    protected void DisposeFonts()
    {
      if (_headerFont != null)
        _headerFont.Dispose();
      if (_labelFont != null)
        _labelFont.Dispose();
      if (_dataFont != null)
        _dataFont.Dispose();
      _headerFont = _labelFont = _dataFont = null;
    }
    /// <summary>
    /// Number printed in the index bar.
    /// </summary>
    protected Int64 _currentId = 1;
    /// <summary>
    /// Index, starting at 1, of the next service line to print; PaintLineRequest keeps its place
    /// here across pages.
    /// </summary>
    protected Int32 _currentPosition = 1;
    protected void ResetVariables()
    {
      _currentPosition = 1;
    }

    /// <summary>
    /// Example: at 262, a 12-unit segment would reach 274, past 270, so the cursor goes back to 10
    /// and true is returned. At 250 it would reach 262, so false is returned and the cursor is
    /// unchanged.
    /// </summary>
    protected Boolean CheckForNewPage(Int32 segmentLength)
    {
      if (_segmentHeight + segmentLength > 270)
      {
        _segmentHeight = 10F;
        return true;
      }
      return false;

    }
    protected void DrawLabel(String text, Single xPos)
    {
      oPrinter.DrawString(text, _labelFont, PaintBrush, xPos, _segmentHeight);
    }

    protected void DrawText(String text, Single xPos)
    {
      oPrinter.DrawString(text, _dataFont, _blackBrush, xPos, _segmentHeight);
    }

    protected void PaintHeader(DynamicArray currentItem, String shortFileName, Boolean isResponse, Boolean isCA)
    {
      try
      {
        _segmentHeight = 10;

        if (mClaimsNewPage)
          return;

        // isCA takes precedence over isResponse. The longer acknowledgment title starts further
        // left, at 45 instead of 65.
        String status = isCA?  "Claim Acknowledgment"
                        : isResponse ? "Response" 
                        : "Request";
        Int32 xPos = isCA ? 45 : 65;
        using (Font titleFont = new Font("Arial", 16, FontStyle.Bold))
          oPrinter.DrawString("Claim Status "+ status + " Information", titleFont, PaintBrush, xPos, 6);
        using (Pen linePen = new Pen(PaintBrush, 1))
          oPrinter.DrawLine(linePen, 8, 15, 208, 15);
        // The title and rule sit at fixed positions, and the data rows start at 18.
        _segmentHeight = 18;

        if (shortFileName != "")
        {
          oPrinter.DrawString("Filename:", _labelFont, PaintBrush, 10, _segmentHeight);
          oPrinter.DrawString(shortFileName, _dataFont, _blackBrush, 40, _segmentHeight);
          _segmentHeight += 5;
        }

        oPrinter.DrawString("Trading Partner ID:", _labelFont, PaintBrush, 10, _segmentHeight);
        oPrinter.DrawString(currentItem.Field((int)HipaaRecordCS.HI_ISA06).StringValue, _dataFont, _blackBrush, 40, _segmentHeight);
        oPrinter.DrawString("Document Date:", _labelFont, PaintBrush, 110, _segmentHeight);
        // The date from HI_GS04 and the time from DD_GS05 are converted with the D4/ and MT codes
        // and shown together.
        oPrinter.DrawString(currentItem.Oconv("D4/", new Int32[] { (int)HipaaRecordCS.HI_GS04 }) + " " + currentItem.Oconv("MT", new Int32[] { (int)HipaaRecordCS.DD_GS05 }), _dataFont, _blackBrush, 142, _segmentHeight);
        _segmentHeight += 5;

        oPrinter.DrawString("Transaction ID:", _labelFont, PaintBrush, 10, _segmentHeight);
        oPrinter.DrawString(currentItem.Field((int)HipaaRecordCS.BHT03).StringValue, _dataFont, _blackBrush, 40, _segmentHeight);
        _segmentHeight += 5;

        // The outline starts at 5, so it also encloses the title drawn above the rows.
        oPrinter.DrawRectangle(DrawPen, 8, 5, 200, _segmentHeight - 5);
        _segmentHeight += 3;
      }
      catch (Exception ex)
      {
        LogCS.Instance.ErrorMessage(ex);
      }
    }
        /// <summary>
        /// Draws the record number between two bold bars and moves the cursor down 7. Request and
        /// response text is centred in a 40-unit box at x 85, while acknowledgment text is drawn
        /// from x 80 between wider-spaced bars.
        /// </summary>
        protected void PaintIndex(bool isResponse, bool isCA)
        {
            if (mClaimsNewPage)
                return;
            Single xPos = 30;
            Font indexFont = new Font("Arial", 12, FontStyle.Bold);
            if (isCA)
            {
              BoldLine(20, 55);
              BoldLine(138, 55);
              oPrinter.DrawString("Claim Acknowledgment   " + _currentId.ToString(), indexFont, _blackBrush, 50 + xPos, _segmentHeight);
            }
            else
            {
              BoldLine(15, 65);
              BoldLine(135, 65);
              String status = isResponse ? "Response " : "Request ";
              StringFormat format = new StringFormat() { Alignment = StringAlignment.Center };
              RectangleF CenterInRect = new RectangleF(55 + xPos, _segmentHeight, 40, 7);
              oPrinter.DrawString(status + _currentId.ToString(), indexFont, _blackBrush, CenterInRect, format);
            }
            indexFont.Dispose();
            _segmentHeight += 7;
        }

    /// <summary>
    /// Fills a bar 1.5 units high, starting 1.5 below the cursor, as a thick rule.
    /// </summary>
    private void BoldLine(Int32 start, Int32 length)
    {
      oPrinter.FillRectangle(_blackBrush, start, _segmentHeight + 1.5F, length, 1.5F);
    }

    /// <summary>
    /// Light grey fill with a DrawPen outline, spanning the 200-unit block width from x 8.
    /// </summary>
    protected void DrawGreyRectangle(Single yStart, Single height)
    {
      using (SolidBrush myBrush = new SolidBrush(Color.FromArgb(224, 224, 224)))
      {
        oPrinter.FillRectangle(myBrush, 8, yStart, 200, height);
      }

      oPrinter.DrawRectangle(DrawPen, 8, yStart, 200, height);
    }

    /// <summary>
    /// Returns without moving the cursor when both codes are empty. Otherwise it prints category
    /// and status, each as the code, ' - ' and the table text cut to 100 characters, on rows 5
    /// apart. An entity line goes 3 below the status when entity is set. The cursor is left on the
    /// last row drawn, so the caller must advance it.
    /// </summary>
    protected void PaintClaimStatus(String claimCategory, String claimStatus, String entity)
    {
      if (claimCategory == "" && claimStatus == "")
        return;

      _segmentHeight += 5;
      oPrinter.DrawString("a. Claims Category:", _labelFont, PaintBrush, 10, _segmentHeight);
      String code = claimCategory + " - " + DictionariesMethods.RefLookUpInDict(DictionariesCS.StatusCategory, claimCategory);
      if (code.Length > 1)
      {
        Int32 len = code.Length > 100 ? 100 : code.Length;
        oPrinter.DrawString(code.Substring(0, len), _dataFont, _blackBrush, 39, _segmentHeight);
      }
      _segmentHeight += 5;

      oPrinter.DrawString("b. Claims Status:", _labelFont, PaintBrush, 10, _segmentHeight);
      code = claimStatus + " - " + DictionariesMethods.RefLookUpInDict(DictionariesCS.ClaimStatusCode, claimStatus);
      if (code.Length > 1)
      {
        Int32 len = code.Length > 100 ? 100 : code.Length;
        oPrinter.DrawString(code.Substring(0, len), _dataFont, _blackBrush, 39, _segmentHeight);
      }
      if (entity != "")
      {
        _segmentHeight += 3;
        oPrinter.DrawString("Entity", _labelFont, PaintBrush, 14, _segmentHeight);
        oPrinter.DrawString(DictionariesMethods.RefLookUpInDict(DictionariesCS.EntityCode, entity), _dataFont, _blackBrush, 39, _segmentHeight);
      }
    }

        /// <summary>
        /// Returns the x position of a value placed after a label that starts at pos: 1.9 units per
        /// character up to 20 characters, 1.6 beyond that, capped at 80 past pos and never below
        /// minpos. Example: 'REF:' is 4 characters, so at pos 10 with minpos 23 it gives 17.6,
        /// raised to 23. A 30-character label at 110 gives 158.
        /// </summary>
        protected Single DefineRefPosition(String label, Single pos, Single minpos)
        {
           if (label == null || label.Length == 0)
              return pos;

           Single valueStart = label.Length > 20 ? pos + (label.Length * 1.6F): pos + (label.Length * 1.9F);
           if (valueStart > pos + 80) valueStart = pos + 80;
           return valueStart < minpos ? minpos : valueStart;
        }
  }
}
