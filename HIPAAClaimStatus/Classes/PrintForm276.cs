/*
 * Prints one claim status request record as a page layout: header, index bar, payer and receiver,
 * provider, subscriber or patient, claim references and dates, then the service lines. The print
 * event handlers call PrintPage, which runs Print_ClaimRequest. That method returns true once the
 * record is finished, so e.HasMorePages is set to its negation. When service lines overflow a
 * page, mClaimsNewPage is set and _currentPosition keeps the next line. On the following page this
 * class's sections are skipped and the lines resume from there. Every section draws at the shared
 * cursor _segmentHeight and advances it, so the layout depends on calling them in this order.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using HIPAAUtilities;
using HIPAAUtilities.Print;
using DynamicArrayNamespace;

namespace HIPAAClaimStatus.Classes
{
  internal class PrintForm276 : PrintFormCS
  {
    /// <summary>
    /// True while a record's service lines continue onto another page. While it is set, each Paint
    /// method in this class except PaintLineRequest returns at once, and PaintLineRequest leaves
    /// out its title.
    /// </summary>
    private bool mClaimsNewPage;

    public PrintForm276(string shortFileName) : base(shortFileName)
    { }

    public PrintForm276() : base("")
    { }

    /// <summary>
    /// Returns the record given by SetRecord; SetRecordSet disposes that record and sets it to
    /// null.
    /// </summary>
    public override DynamicArray CurrentRecord
    {
      get
      {
        return _record;
      }
    }

    /// <summary>
    /// The event handlers only forward to the parameterless methods, which do nothing for this
    /// form; fonts are made lazily by Initialize.
    /// </summary>
    public override void BeginPrint(object sender, PrintEventArgs e)
    {
      BeginPrint();
    }

    public override void EndPrint(object sender, PrintEventArgs e)
    {
      EndPrint();
    }

    /// <summary>
    /// Hands the event's Graphics to the base before painting. A true result from PrintPage means
    /// the record is done, so no further page is requested.
    /// </summary>
    public override void PrintPage(object sender, PrintPageEventArgs e)
    {
      SetGraphics(e.Graphics);
      e.HasMorePages = !PrintPage();
    }

    public override void BeginPrint()
    { }
    public override Boolean PrintPage()
    {
        return Print_ClaimRequest();
    }

    public override void EndPrint()
    {}
    /// <summary>
    /// Returns false when the same record needs another page, and true when the record is finished
    /// or painting threw.
    /// </summary>
    protected Boolean Print_ClaimRequest()
    {
        try
        {
            Initialize();
            PaintHeader(_record, _shortFileName, false, false);
            PaintIndex(false, false);

            // Payer (2000A.2000B NM1), 2100A.NM1
            PaintPayerAndReceiver(_record);

            // Provider (2100B NM1)
            PaintProvider(_record);

            // Patient (2100D NM1)
            PaintPatient(_record);

            // Claim (2200D REF*BLT)
            PaintClaim(_record);

            // A false result means the lines stopped at a page break. The flag makes the next call
            // skip the finished sections, and MaxPage grows by one for the extra page.
            if (!PaintLineRequest(_record))
            {
                mClaimsNewPage = true;
                MaxPage++;
                return false;
            }
            else
            {
                // Clearing the flag after a complete record lets the next record print all of its
                // sections.
                mClaimsNewPage = false;
            }
            return true;
        }
        catch (Exception ex)
        {
            log.ErrorMessage(ex);
        }
        // Reached only after an exception: the id counter, the continuation flag and the line
        // position are reset, the fonts are released and true ends printing rather than looping
        // on a failing page.
        _currentId = 1;
        mClaimsNewPage = false;
        ResetVariables();
        DisposeFonts();
        return true;
    }

    /// <summary>
    /// Draws the provider row on a grey band that starts 2 units above the cursor. The row holds
    /// the name built from IPR_Info values 4, 5, 7 and 3, then at x 110 the ID qualifier described
    /// through IDCode with value 9 beside it. The cursor then moves down 8.
    /// </summary>
    protected void PaintProvider(DynamicArray claimItem)
    {
        if (mClaimsNewPage)
            return;

        DrawGreyRectangle(_segmentHeight - 2, 6);	// Provider
        oPrinter.DrawString("Provider Name:", _labelFont, PaintBrush, 10, _segmentHeight);
        // Provider name
        String providerName = (claimItem.Value((int)HipaaRecordCS.IPR_Info, 4).StringValue + " " + 
                               claimItem.Value((int)HipaaRecordCS.IPR_Info, 5).StringValue + " " + 
                               claimItem.Value((int)HipaaRecordCS.IPR_Info, 7).StringValue + " " + 
                               claimItem.Value((int)HipaaRecordCS.IPR_Info, 3).StringValue).Trim();
        // The parts are joined with single spaces before Trim, and Trim drops only outer spaces.
        // With values 4 and 3 set and 5 and 7 empty, three spaces remain between the two parts.
        oPrinter.DrawString(providerName, _dataFont, _blackBrush, 37, _segmentHeight);
        String refNumRef = DictionariesMethods.RefLookUpInDict(DictionariesCS.IDCode, claimItem.Value((int)HipaaRecordCS.IPR_Info, 8).StringValue) + ":";
        // The lookup text plus ':' equals ':' only when the lookup returned an empty string. In
        // that case neither the qualifier label nor the ID is drawn.
        if (refNumRef != ":")
        {
          oPrinter.DrawString(refNumRef, _labelFont, PaintBrush, 110, _segmentHeight);
          oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.IPR_Info, 9).StringValue, _dataFont, _blackBrush, DefineRefPosition(refNumRef, 110, 130), _segmentHeight);
        }
        _segmentHeight += 8;
    }

    /// <summary>
    /// Draws a boxed block with payer data at x 10 and receiver data at x 110. Its rows are the
    /// names, then the ID qualifiers with their values, then an optional payer contact block. Any
    /// exception is logged and swallowed, so the later sections still print, but the outline box is
    /// then not drawn.
    /// </summary>
    protected void PaintPayerAndReceiver(DynamicArray claimItem)
    {
      if (mClaimsNewPage)
        return;
      try
      {
      // The block's top is saved before the cursor moves, so the box drawn at the end spans every
      // row.
      Single currentHeight = _segmentHeight;
      _segmentHeight++;
      oPrinter.DrawString("Payer:", _labelFont, PaintBrush, 10, _segmentHeight);
      oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.PayerInfo, 2).StringValue, _dataFont, _blackBrush, 23, _segmentHeight);
      oPrinter.DrawString("Receiver:", _labelFont, PaintBrush, 110, _segmentHeight);
      String receiver = (claimItem.Value((int)HipaaRecordCS.ICR_Info, 4).StringValue + " " + 
                         claimItem.Value((int)HipaaRecordCS.ICR_Info, 5).StringValue + " " + 
                         claimItem.Value((int)HipaaRecordCS.ICR_Info, 7).StringValue + " " + 
                         claimItem.Value((int)HipaaRecordCS.ICR_Info, 3).StringValue).Trim();
      oPrinter.DrawString(receiver, _dataFont, _blackBrush, 130, _segmentHeight);
      _segmentHeight += 5;

      String refNum = DictionariesMethods.RefLookUpInDict(DictionariesCS.IDCode, claimItem.Value((int)HipaaRecordCS.PayerInfo, 3).StringValue) + ":";
      if (refNum != ":")
      {
        oPrinter.DrawString(refNum, _labelFont, PaintBrush, 10, _segmentHeight);
        oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.PayerInfo, 4).StringValue, _dataFont, _blackBrush, DefineRefPosition(refNum, 10, 23), _segmentHeight);
      }
      refNum = DictionariesMethods.RefLookUpInDict(DictionariesCS.IDCode, claimItem.Value((int)HipaaRecordCS.ICR_Info, 8).StringValue) + ":";
      if (refNum != ":")
      {
        oPrinter.DrawString(refNum, _labelFont, PaintBrush, 110, _segmentHeight);
        oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.ICR_Info, 9).StringValue, _dataFont, _blackBrush, DefineRefPosition(refNum, 110, 130), _segmentHeight);
      }
      _segmentHeight += 5;

      // The contact block appears when either a contact name or any communication qualifier is
      // present.
      if (claimItem.Field((int)HipaaRecordCS.PayerContactName).StringValue != "" || claimItem.Field((int)HipaaRecordCS.PayerCommunicationNumberQualifier).StringValue != "")
	    {
        oPrinter.DrawString("Payer Contact:", _labelFont, PaintBrush, 10, _segmentHeight);
        oPrinter.DrawString(claimItem.Field((int)HipaaRecordCS.PayerContactName).StringValue, _dataFont, _blackBrush, 32, _segmentHeight);
        Int32 contactIndx;
        // Locate finds the position of a qualifier among the values of
        // PayerCommunicationNumberQualifier and returns it in contactIndx. That position then
        // selects the matching value of PayerCommunicationNumber, and the same pairing is used for
        // each qualifier below.
        if (claimItem.Field((int)HipaaRecordCS.PayerCommunicationNumberQualifier).Locate("ED", out contactIndx, "AL"))
	      {
          oPrinter.DrawString("EDI Access No:", _labelFont, PaintBrush, 130, _segmentHeight);
          oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.PayerCommunicationNumber, contactIndx).StringValue, _dataFont, _blackBrush, 155, _segmentHeight);
		    }
        _segmentHeight += 5;
        // phone, fax, email
        String phone = "";
	      if (claimItem.Field((int)HipaaRecordCS.PayerCommunicationNumberQualifier).Locate("TE", out contactIndx, "AL"))
          phone = StringFunc.Phone(claimItem.Value((int)HipaaRecordCS.PayerCommunicationNumber, contactIndx).StringValue);
	      // An EX entry appends ' Ext. ' and its number to whatever phone text was built from TE.
	      if (claimItem.Field((int)HipaaRecordCS.PayerCommunicationNumberQualifier).Locate("EX", out contactIndx, "AL"))
	        phone += " Ext. " + claimItem.Value((int)HipaaRecordCS.PayerCommunicationNumber, contactIndx).StringValue;
        // The Tel, Fax and Email labels are always drawn in this row; only their values depend on
        // which qualifiers are found.
        oPrinter.DrawString("Tel:", _labelFont, PaintBrush, 10, _segmentHeight);
	      if (phone != "")
          oPrinter.DrawString(phone, _dataFont, _blackBrush, 17, _segmentHeight);
        // phone is reused for the fax number, so it is cleared first.
        phone = "";
	      if (claimItem.Field((int)HipaaRecordCS.PayerCommunicationNumberQualifier).Locate("FX", out contactIndx, "AL"))
          phone = StringFunc.Phone(claimItem.Value((int)HipaaRecordCS.PayerCommunicationNumber, contactIndx).StringValue);
        oPrinter.DrawString("Fax:", _labelFont, PaintBrush, 60, _segmentHeight);
        if (phone != "")
          oPrinter.DrawString(phone, _dataFont, _blackBrush, 70, _segmentHeight);
        oPrinter.DrawString("Email:", _labelFont, PaintBrush, 100, _segmentHeight);
        if (claimItem.Field((int)HipaaRecordCS.PayerCommunicationNumberQualifier).Locate("EM", out contactIndx, "AL"))
          oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.PayerCommunicationNumber, contactIndx).StringValue, _dataFont, _blackBrush, 132, _segmentHeight);
        _segmentHeight += 5;
	    }
      
      // Box height is the distance the cursor moved since currentHeight, covering either two or
      // four rows.
      oPrinter.DrawRectangle(DrawPen, 8, currentHeight, 200, _segmentHeight - currentHeight);
      _segmentHeight += 3;
      }
      catch (Exception ex)
      {
        log.ErrorMessage(ex);
      }
    }
        /// <summary>
        /// Draws the subscriber rows and, when DepLastName is non-empty, the matching patient rows.
        /// All of them sit inside one box that starts a unit above the cursor, and each row
        /// advances the cursor by 5.
        /// </summary>
        protected void PaintPatient(DynamicArray claimItem)
        {

            if (mClaimsNewPage)
                return;
            Single currentHeight = _segmentHeight - 1;
            oPrinter.DrawString("Subscriber Name:", _labelFont, PaintBrush, 10, _segmentHeight);
            String patientName = (claimItem.Field((int)HipaaRecordCS.SubFirstName).StringValue + " " +
                                  claimItem.Field((int)HipaaRecordCS.SubMiddleName).StringValue + " " + 
                                  claimItem.Field((int)HipaaRecordCS.SubSuffix).StringValue + " " +
                                  claimItem.Field((int)HipaaRecordCS.SubLastName).StringValue).Trim();
            oPrinter.DrawString(patientName, _dataFont, _blackBrush, 42, _segmentHeight);
            String refNumRef = DictionariesMethods.RefLookUpInDict(DictionariesCS.IDCode, claimItem.Field((int)HipaaRecordCS.SubIDCodeQualifier).StringValue) + ":";
            if (refNumRef != ":")
            {
              oPrinter.DrawString(refNumRef, _labelFont, PaintBrush, 110, _segmentHeight);
              // Because minpos 42 is below the start at 110, the value position depends only on
              // the label length and the 80-unit cap.
              oPrinter.DrawString(claimItem.Field((int)HipaaRecordCS.SubID).StringValue, _dataFont, _blackBrush, DefineRefPosition(refNumRef, 110, 42), _segmentHeight);
            }
            _segmentHeight += 5;

            oPrinter.DrawString("Subscriber DOB:", _labelFont, PaintBrush, 10, _segmentHeight);
            oPrinter.DrawString(claimItem.Oconv("D4/", new Int32[] { (int)HipaaRecordCS.SubDob }), _dataFont, _blackBrush, 42, _segmentHeight);
            oPrinter.DrawString("Subscriber Sex:", _labelFont, PaintBrush, 110, _segmentHeight);
            oPrinter.DrawString(DictionariesMethods.RefLookUpInDict(DictionariesCS.GenderCode, claimItem.Field((int)HipaaRecordCS.SubSex).StringValue), _dataFont, _blackBrush, 145, _segmentHeight);
            _segmentHeight += 5;

            // The whole patient part depends on the dependent's last name alone; other dependent
            // fields set without it are not printed.
            if (claimItem.Field((int)HipaaRecordCS.DepLastName).StringValue!="")
            {
              oPrinter.DrawString("Patient Name:", _labelFont, PaintBrush, 10, _segmentHeight);
              patientName = (claimItem.Field((int)HipaaRecordCS.DepFirstName).StringValue + " " +
                             claimItem.Field((int)HipaaRecordCS.DepMiddleName).StringValue + " " +
                             claimItem.Field((int)HipaaRecordCS.DepSuffix).StringValue + " " +
                             claimItem.Field((int)HipaaRecordCS.DepLastName).StringValue).Trim();
              oPrinter.DrawString(patientName, _dataFont, _blackBrush, 42, _segmentHeight);
              refNumRef = DictionariesMethods.RefLookUpInDict(DictionariesCS.IDCode, claimItem.Field((int)HipaaRecordCS.DepIDCodeQualifier).StringValue) + ":";
              if (refNumRef != ":")
              {
                oPrinter.DrawString(refNumRef, _labelFont, PaintBrush, 110, _segmentHeight);
                oPrinter.DrawString(claimItem.Field((int)HipaaRecordCS.DepID).StringValue, _dataFont, _blackBrush, DefineRefPosition(refNumRef, 110, 42), _segmentHeight);
              }
              _segmentHeight += 5;

              oPrinter.DrawString("Patient DOB:", _labelFont, PaintBrush, 10, _segmentHeight);
              oPrinter.DrawString(claimItem.Oconv("D4/", new Int32[] { (int)HipaaRecordCS.DepDob }), _dataFont, _blackBrush, 42, _segmentHeight);
              oPrinter.DrawString("Patient Sex:", _labelFont, PaintBrush, 110, _segmentHeight);
              oPrinter.DrawString(DictionariesMethods.RefLookUpInDict(DictionariesCS.GenderCode, claimItem.Field((int)HipaaRecordCS.DepSex).StringValue), _dataFont, _blackBrush, 145, _segmentHeight);
              _segmentHeight += 5;
            }

            oPrinter.DrawRectangle(DrawPen, 8, currentHeight, 200, _segmentHeight - currentHeight);
            _segmentHeight += 3;
        }

        /// <summary>
        /// Draws the trace number, the REF detail pairs in two columns, and an optional row with
        /// service dates and submitted charges, all inside one box. The cursor ends 5 below the
        /// box.
        /// </summary>
        protected void PaintClaim(DynamicArray claimItem)
        {
          if (mClaimsNewPage)
            return;
          Single currentHeight = _segmentHeight - 1;
          oPrinter.DrawString("Trace Number:", _labelFont, PaintBrush, 10, _segmentHeight);
          oPrinter.DrawString(claimItem.Field((int)HipaaRecordCS.TraceNumber).StringValue, _dataFont, _blackBrush, 40, _segmentHeight);

          if (claimItem.Field((int)HipaaRecordCS.DetailInfoQual).StringValue != "")
          {
            // The number of subvalues in the first value of DetailInfoQual sets how many pairs
            // print, two per row. Odd i goes in column 0 at x 10 and starts a new row 5 lower;
            // even i goes in column 1 at x 110. With three pairs, pairs 1 and 2 share a row and
            // pair 3 starts the next.
            for (Int32 i = 1; i <= claimItem.Value((int)HipaaRecordCS.DetailInfoQual, 1).count; i++)
            {
              Int32 column = (i - 1) % 2;
              if (column == 0)
                _segmentHeight += 5;
              // Here the label is drawn even when the REFCode lookup is empty, and then it shows
              // only ':'.
              String refNum = DictionariesMethods.RefLookUpInDict(DictionariesCS.REFCode, claimItem.SubValue((int)HipaaRecordCS.DetailInfoQual, 1, i).StringValue) + ":";
              oPrinter.DrawString(refNum, _labelFont, PaintBrush, 10 + (column * 100), _segmentHeight);
              oPrinter.DrawString(claimItem.SubValue((int)HipaaRecordCS.DetailInfoValue, 1, i).StringValue, _dataFont, _blackBrush, DefineRefPosition(refNum, 10 + (column * 100), 40 + (column * 100)), _segmentHeight);
            }
          }
          _segmentHeight += 5;

          // Dates and charge share one row, drawn when either the from-date or the charge is
          // present. The to-date is appended after ' - ' only when it is set.
          if (claimItem.Field((int)HipaaRecordCS.ClaimServiceDateFrom).StringValue!="" || claimItem.Field((int)HipaaRecordCS.ClaimChargeAmount).StringValue!="")
          {
            oPrinter.DrawString("Service Date:", _labelFont, PaintBrush, 10, _segmentHeight);
            String SvcDate = claimItem.Oconv("D4/", new Int32[] { (int)HipaaRecordCS.ClaimServiceDateFrom });
            if (claimItem.Field((int)HipaaRecordCS.ClaimServiceDateTo).StringValue != "")
              SvcDate += " - " + claimItem.Oconv("D4/", new Int32[] { (int)HipaaRecordCS.ClaimServiceDateTo });
            oPrinter.DrawString(SvcDate, _dataFont, _blackBrush, 40, _segmentHeight);
            oPrinter.DrawString("Submitted Charges:", _labelFont, PaintBrush, 110, _segmentHeight);
            oPrinter.DrawString(claimItem.Oconv("MR2", new Int32[] { (int)HipaaRecordCS.ClaimChargeAmount }), _dataFont, _blackBrush, 152, _segmentHeight);
            _segmentHeight += 5;
          }

          oPrinter.DrawRectangle(DrawPen, 8, currentHeight, 200, _segmentHeight - currentHeight);
          _segmentHeight += 5;
        }

    /// <summary>
    /// Prints service lines from _currentPosition onward. It returns false when a page break
    /// interrupts them, and true when all are printed or the record has none. The title is drawn
    /// only on a record's first page.
    /// </summary>
    protected Boolean PaintLineRequest(DynamicArray claimItem)
    {
      if (claimItem.Field((int)HipaaRecordCS.LineProcedureCode).count == 0)
        return true;

      if (!mClaimsNewPage)
      {
        oPrinter.DrawString("Claim Line Information", _headerFont, _blackBrush, 8, _segmentHeight);
        _segmentHeight += 5;
      }

      // The number of LineProcedureCode values is the number of lines, and i counts from 1.
      for (Int32 i = _currentPosition; i <= claimItem.Field((int)HipaaRecordCS.LineProcedureCode).count; i++)
      {
        // A line needs at most 12 units. From a start h, the first row ends at h+7, the optional
        // second row at h+13, and the closing step back leaves h+12. When that would pass 270, the
        // index is saved and CheckForNewPage resets the cursor.
        if (CheckForNewPage(12))
        {
          _currentPosition = i;   // in this case start print from saved position
          return false;
        }

        Single currentHeight = _segmentHeight;
        _segmentHeight++;
        oPrinter.DrawString(i.ToString(), _dataFont, _blackBrush, 8, _segmentHeight);
        oPrinter.DrawString("Proc.:", _labelFont, PaintBrush, 14, _segmentHeight);
        // Subvalue marks inside a procedure code are shown as ':'.
        oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.LineProcedureCode, i).StringValue.Replace(Unidata.SVM, ":"), _dataFont, _blackBrush, 23, _segmentHeight);
        oPrinter.DrawRectangle(DrawPen, 13, _segmentHeight - 1, 49, 6);
        oPrinter.DrawString("Charge:", _labelFont, PaintBrush, 63, _segmentHeight);
        oPrinter.DrawString(StringFunc.FormatC(claimItem.Oconv("MR2", new Int32[] { (int)HipaaRecordCS.LineAmountTotal, i })), _dataFont, _blackBrush, 78, _segmentHeight);
        oPrinter.DrawRectangle(DrawPen, 62, _segmentHeight - 1, 49, 6);
        oPrinter.DrawString("Rev Code:", _labelFont, PaintBrush, 112, _segmentHeight);
        oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.LineRevenueCode, i).StringValue, _dataFont, _blackBrush, 130, _segmentHeight);
        oPrinter.DrawRectangle(DrawPen, 111, _segmentHeight - 1, 49, 6);
        oPrinter.DrawString("Units:", _labelFont, PaintBrush, 161, _segmentHeight);
        oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.LineUnitCount, i).StringValue, _dataFont, _blackBrush, 177, _segmentHeight);
        oPrinter.DrawRectangle(DrawPen, 160, _segmentHeight - 1, 48, 6);
        _segmentHeight += 6;

        // The second row appears when the line has a control number or a from-date.
        if (claimItem.Value((int)HipaaRecordCS.LineItemControlNumber, i).StringValue != "" || claimItem.Value((int)HipaaRecordCS.ServiceDateFrom, i).StringValue != "")
        {
          oPrinter.DrawString("Provider's Line Item Control No:", _labelFont, PaintBrush, 14, _segmentHeight);
          oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.LineItemControlNumber, i).StringValue, _dataFont, _blackBrush, 63, _segmentHeight);
          oPrinter.DrawRectangle(DrawPen, 13, _segmentHeight - 1, 113, 6);
          oPrinter.DrawString("Line Service Date:", _labelFont, PaintBrush, 127, _segmentHeight);
          String lineSvcDate = claimItem.Oconv("D4/", new Int32[] { (int)HipaaRecordCS.ServiceDateFrom, i });
          if (claimItem.Value((int)HipaaRecordCS.ServiceDateTo, i).StringValue != "")
            lineSvcDate += " - " + claimItem.Oconv("D4/", new Int32[] { (int)HipaaRecordCS.ServiceDateTo, i });
          oPrinter.DrawString(lineSvcDate, _dataFont, _blackBrush, 157, _segmentHeight);
          oPrinter.DrawRectangle(DrawPen, 13, _segmentHeight - 1, 195, 6);
          _segmentHeight += 6;
        }

        // Stepping back one unit makes the outer boxes end at h+6 or h+12, the bottom edge of the
        // last row's boxes. The added 0.5 leaves a gap before the next line.
        _segmentHeight--;
        oPrinter.DrawRectangle(DrawPen, 13, currentHeight, 195, _segmentHeight - currentHeight);
        oPrinter.DrawRectangle(DrawPen, 8, currentHeight, 200, _segmentHeight - currentHeight);
        _segmentHeight += 0.5F;
      }

      _segmentHeight += 3;
      // Resetting to 1 makes the next record start from its first line.
      _currentPosition = 1;
      return true;
    }
    }
}
