/*
 * Prints claim status response records page by page through System.Drawing printing, drawing
 * payer, receiver, provider, patient and claim boxes with their status codes, amounts and per-line
 * details. BeginPrint resets the position fields and builds the ordered list of segment painters.
 * Each PrintPage call runs Print_ClaimResponse, which draws the record header once and then calls
 * the painters in order until one reports that the page is full. A painter that runs out of room
 * stores where it stopped in resume fields such as _stcPos, _claimPos, _currentPosition,
 * _lineStcPos and the printed flags, so the next page continues from there. Every paint method
 * moves the shared vertical cursor _segmentHeight, mostly in rows of 5 units, and checks
 * CheckForNewPage with an estimated height before drawing a block.
 */
using Ediware;
using HIPAAUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace HIPAAClaimStatus.Classes
{
    /// <summary>
    /// Print form for claim status records; each PrintPage call draws one page, and the resume
    /// fields below carry progress from one page to the next.
    /// </summary>
    internal class PrintForm277 : PrintFormCS
    {
        /// <summary>
        /// Set to true in PaintClaim when a claim's line detail has to continue on another page,
        /// and cleared in Print_ClaimResponse once every segment of the record has completed.
        /// </summary>
        public bool mClaimsNewPage;
        /// <summary>
        /// Keeps PaintHeader and PaintIndex to once per record: it stays true across page breaks
        /// within a record and is cleared only after all segments of that record complete.
        /// </summary>
        private bool _claimStatusHeaderPrinted;
        /// <summary>
        /// Assigned only in BeginPrint, in the order payer, receiver, provider response, patient,
        /// claim; Print_ClaimResponse walks this list in that order.
        /// </summary>
        List<Print.PrintSegment> headerSegments;
        /// <summary>
        /// Shared by PaintReceiver, PaintProviderResponse, PaintSTC, PaintClaim and
        /// PaintLineResponse. It marks that the current box's heading is already drawn, so a
        /// resumed page goes straight to the repeating part; because it is shared, each user clears
        /// it when it finishes.
        /// </summary>
        bool _headerIsPrinted;
        /// <summary>
        /// Stays true while a line's status composites continue onto another page, so the line
        /// header row is not drawn twice; cleared when the line is done.
        /// </summary>
        bool _lineHeaderIsPrinted;
        /// <summary>
        /// The short file name goes to the base and is later passed to PaintHeader as
        /// _shortFileName.
        /// </summary>
        public PrintForm277(string shortFileName) : base(shortFileName) { }
        public PrintForm277() : base("") { }

        /// <summary>
        /// Exposes the single record field _record; Print_ClaimResponse uses it in preference to
        /// _records when it is set.
        /// </summary>
        public override DynamicArrayNamespace.DynamicArray CurrentRecord => _record;

        public override void BeginPrint(object sender, PrintEventArgs e) {  BeginPrint(); }

        public override void EndPrint(object sender, PrintEventArgs e) {  EndPrint(); }

        /// <summary>
        /// PrintPage() returns true when the job is finished, so HasMorePages is its negation.
        /// </summary>
        public override void PrintPage(object sender, PrintPageEventArgs e){  SetGraphics(e.Graphics);  e.HasMorePages = !PrintPage(); }

        /// <summary>
        /// Must run before the first PrintPage: it is the only place headerSegments is built.
        /// Without it, Any over a null list throws, the catch in Print_ClaimResponse logs it and
        /// printing ends.
        /// </summary>
        public override void BeginPrint()
        { ResetVariables();
            // Both status-composite resume indexes are 1-based, matching the field accessors used
            // below.
            _stcPos = _lineStcPos = 1;
            _headerIsPrinted = _claimStatusHeaderPrinted = false;
            // List order decides the drawing order on the page; Print_ClaimResponse stops at the
            // first segment whose Print returns false.
            headerSegments = new List<Print.PrintSegment>() {
                new Print.PrintSegment(PaintPayer), new Print.PrintSegment(PaintReceiver),
                new Print.PrintSegment(PaintProviderResponse), new Print.PrintSegment(PaintPatient),
                new Print.PrintSegment(PaintClaim)
            };
        }

        /// <summary>
        /// Set for each record from its version field: when it contains X214 the labels and layouts
        /// below switch to their alternate form, for example "Patient" instead of "Subscriber".
        /// </summary>
        bool _isCA;
        public override bool PrintPage() { return Print_ClaimResponse(); }

        public override void EndPrint() { }

        /// <summary>
        /// 1-based repetition index where PaintSTC resumes after a page break; it is reset to 1
        /// when a PaintSTC loop completes.
        /// </summary>
        private int _stcPos;
        /// <summary>
        /// Resume index for the status composites of the current claim line in PaintLineResponse,
        /// kept apart from _stcPos.
        /// </summary>
        private int _lineStcPos = 1;
        /// <summary>
        /// With _claimSTCPrinted below, records which phase of claim _claimPos is already on paper,
        /// so a resumed page skips the finished phases.
        /// </summary>
        bool _claimHeaderPrinted;
        bool _claimSTCPrinted;
        /// <summary>
        /// 1-based claim repetition where PaintClaim resumes; PaintLineResponse also writes it when
        /// it breaks a page.
        /// </summary>
        int _claimPos = 1;
        /// <summary>
        /// Returns true when printing is finished and false when another page is needed. With three
        /// records in _records: after record 1 completes, _currentId becomes 2 and false is
        /// returned; after record 3, _currentId equals Count, so positions reset to 1 and true ends
        /// the job.
        /// </summary>
        private bool Print_ClaimResponse()
        {
            // Initialize runs at the start of every page, before the record is read.
            try {  Initialize();
                // A preset _record wins; otherwise the record is built from the _records entry at
                // _currentId.
                var claimsItem = _record ?? new DynamicArrayNamespace.DynamicArray(_records[_currentId]);

                _isCA = claimsItem.Field((int)HipaaRecordCS.Version).StringValue.Contains("X214");

                if (!_claimStatusHeaderPrinted) {
                    // The header is painted only once per record, so continuation pages of the
                    // same record start directly with the segments.
                    PaintHeader(claimsItem, _shortFileName, true, _isCA);
                    PaintIndex(true, _isCA);
                    _claimStatusHeaderPrinted = true;
                }

                // Any stops at the first segment returning false, which means the page is full;
                // false goes back to PrintPage and HasMorePages becomes true.
                if (headerSegments.Any(headerSegment => !headerSegment.Print(claimsItem))) {  return false;  }

                mClaimsNewPage = false;   
                _claimStatusHeaderPrinted = false;   
                // When _records is null only the single _record is printed, and the method returns
                // true once its segments complete.
                if (_records != null) {
                    if (_currentId == _records.Count)
                    {   _currentId = 1;  _currentPosition = 1;  return true;  }

                // Moving to the next record always asks for a new page, and MaxPage is raised by
                // one per record boundary.
                _currentId++;   MaxPage += 1;   return false;
                }  return true;
            }  catch (Exception ex){  log.ErrorMessage(ex);  }
            // Reached only after an exception: the record index is reset, fonts are disposed and
            // true stops the print job.
            _currentId = 1;  DisposeFonts();  return true;
        }
                        
        /// <summary>
        /// Draws the payer box at the top of the record. It never calls CheckForNewPage and always
        /// returns true, even after a logged exception. y1 holds the box's top so the closing
        /// rectangle covers every row added below.
        /// </summary>
        private bool PaintPayer(DynamicArrayNamespace.DynamicArray claimItem)
        {
            try { var x1 = 10f;  var x3 = 110f;  var x4 = 130f;
                int contactPos;
                float y1 = _segmentHeight;  _segmentHeight += 1;
                oPrinter.DrawString("Payer:", _labelFont, PaintBrush, x1, _segmentHeight);

                oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.PayerInfo, 2).StringValue, _dataFont, _blackBrush, x1 + 13, _segmentHeight);
                // Lookup text plus ":"; when the lookup yields an empty string Desc is just ":"
                // and both the label and the ID value are skipped.
                string Desc = DictionariesMethods.RefLookUpInDict(DictionariesCS.IDCode, claimItem.Value((int)HipaaRecordCS.PayerInfo, 3).StringValue) + ":";
                if (Desc != ":") { oPrinter.DrawString(Desc, _labelFont, PaintBrush, x3, _segmentHeight);
                    // DefineRefPosition derives the value's x position from the label text and the
                    // two column positions x3 and x4.
                    oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.PayerInfo, 4).StringValue, _dataFont, _blackBrush, DefineRefPosition(Desc, x3, x4), _segmentHeight); }
                _segmentHeight += 5;
                // The contact block is drawn only when a contact name or any communication
                // qualifier is present; otherwise the box holds just the payer row.
                if (claimItem.Field((int)HipaaRecordCS.PayerContactName).StringValue != "" || claimItem.Field((int)HipaaRecordCS.PayerCommunicationNumberQualifier).StringValue != "") {
                    var x2 = 32f;
                    oPrinter.DrawString("Payer Contact:", _labelFont, PaintBrush, x1, _segmentHeight);
                    oPrinter.DrawString(claimItem.Field((int)HipaaRecordCS.PayerContactName).StringValue, _dataFont, _blackBrush, x2, _segmentHeight);
                    // Locate finds the ED qualifier in the qualifier list and returns its position
                    // in contactPos, which then indexes the matching value in
                    // PayerCommunicationNumber, since both fields are parallel lists.
                    if (claimItem.Field((int)HipaaRecordCS.PayerCommunicationNumberQualifier).Locate("ED", out contactPos, "AL")) {
                        oPrinter.DrawString("EDI Access No:", _labelFont, PaintBrush, x4, _segmentHeight);
                        oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.PayerCommunicationNumber, contactPos).StringValue, _dataFont, _blackBrush, 155, _segmentHeight); }
                    _segmentHeight += 5;
                    var Phone = "";
                    // The telephone number is formatted by StringFunc.Phone, and an EX entry is
                    // appended as an extension; with only an EX entry, Phone ends up as " Ext. "
                    // followed by the number.
                    if (claimItem.Field((int)HipaaRecordCS.PayerCommunicationNumberQualifier).Locate("TE", out contactPos, "AL")) { Phone = StringFunc.Phone(claimItem.Value((int)HipaaRecordCS.PayerCommunicationNumber, contactPos).StringValue); }
                    if (claimItem.Field((int)HipaaRecordCS.PayerCommunicationNumberQualifier).Locate("EX", out contactPos, "AL")) {  Phone += " Ext. " + claimItem.Value((int)HipaaRecordCS.PayerCommunicationNumber, contactPos).StringValue; }
                    oPrinter.DrawString("Tel:", _labelFont, PaintBrush, x1, _segmentHeight);
                    if (Phone != "") { oPrinter.DrawString(Phone, _dataFont, _blackBrush, 17, _segmentHeight); }
                    // Phone is cleared so the fax column never repeats the telephone text.
                    Phone = "";
                    if (claimItem.Field((int)HipaaRecordCS.PayerCommunicationNumberQualifier).Locate("FX", out contactPos, "AL")) {  Phone = StringFunc.Phone(claimItem.Value((int)HipaaRecordCS.PayerCommunicationNumber, contactPos).StringValue); }
                    oPrinter.DrawString("Fax:", _labelFont, PaintBrush, 60, _segmentHeight);
                    if (Phone != "") {   oPrinter.DrawString(Phone, _dataFont, _blackBrush, 70, _segmentHeight);  }
                      // The Email label is always drawn, even when no EM qualifier is found.
                      oPrinter.DrawString("Email:", _labelFont, PaintBrush, 100, _segmentHeight);
                   if (claimItem.Field((int)HipaaRecordCS.PayerCommunicationNumberQualifier).Locate("EM", out contactPos, "AL")) {   
                        oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.PayerCommunicationNumber, contactPos).StringValue, _dataFont, _blackBrush, 132, _segmentHeight);    }
                    _segmentHeight += 5;
                }

                // In the X214 layout, field 21 and the two dates in values 1 and 2 of field 22 add
                // two more rows to the payer box.
                if(_isCA)
                { DrawLabel("Transmission Receipt Control ID:", x1);  DrawText(claimItem.Field(21).StringValue, 60);   _segmentHeight += 5;

                    DrawLabel("Received Date:", x1);  DrawText(StringFunc.DateFormat(claimItem.Value(22,1).StringValue, "D8"), 40);
                    DrawLabel("Process Date:", x3);  DrawText(StringFunc.DateFormat(claimItem.Value(22, 2).StringValue, "D8"), 140);
                    _segmentHeight += 5;
                }

                // Box from x = 8 with width x3 + 90 = 200, the same frame width used by the other
                // boxes; 3 units of space follow.
                oPrinter.DrawRectangle(DrawPen, x1 - 2, y1, x3 + 90, _segmentHeight - y1);  _segmentHeight += 3;
            }  catch (Exception ex) {  log.ErrorMessage(ex);  }
            return true;
        }
                
        /// <summary>
        /// Draws the receiver box once, then the status repetitions of field 27 through PaintSTC.
        /// If PaintSTC runs out of room, false is returned with _headerIsPrinted still true, so the
        /// next page resumes with the remaining status boxes and no repeated heading.
        /// </summary>
        private bool PaintReceiver(DynamicArrayNamespace.DynamicArray claimItem)
        {
            try {
                if (!_headerIsPrinted) {
                    var x1 = 10f;  var x3 = 110f;  var x4 = 130f;  float y1 = _segmentHeight;  _segmentHeight += 1;
                    oPrinter.DrawString("Receiver:", _labelFont, PaintBrush, x1, _segmentHeight);

                    // Name parts 4, 5, 7 and 3 are joined with single spaces. Trim only removes
                    // outer blanks: parts "", "", "" and "ACME" give "ACME", but an empty middle
                    // part leaves a double space inside the name.
                    var Name = claimItem.Value((int)HipaaRecordCS.ICR_Info,4).StringValue + " " + claimItem.Value((int)HipaaRecordCS.ICR_Info,5).StringValue + " " +
                        claimItem.Value((int)HipaaRecordCS.ICR_Info,7).StringValue + " " + claimItem.Value((int)HipaaRecordCS.ICR_Info,3).StringValue;
                    Name = Name.Trim();
                    oPrinter.DrawString(Name, _dataFont, _blackBrush, x1 + 20, _segmentHeight);

                    string Desc = DictionariesMethods.RefLookUpInDict(DictionariesCS.IDCode, claimItem.Value((int)HipaaRecordCS.ICR_Info,8).StringValue) + ":";
                    if (Desc != ":") { oPrinter.DrawString(Desc, _labelFont, PaintBrush, x3, _segmentHeight);
                        oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.ICR_Info,9).StringValue, _dataFont, _blackBrush, DefineRefPosition(Desc, x3, x4), _segmentHeight); }
                    _segmentHeight += 5;
                    // PaintTRN draws field 26 as a Trace Number row and advances one row; an empty
                    // value adds nothing.
                    PaintTRN(claimItem.Field(26).StringValue);
                    if (_isCA)
                    {
                        // Quantities in field 28 and amounts in field 29 each take one row, and
                        // only when the field has text.
                        if (claimItem.Field(28).StringValue != "")
                        {   DrawLabel("Total Accepted Quantity:", x1);  DrawText(claimItem.Value(28, 1).StringValue, 50);
                            DrawLabel("Total Rejected Quantity:", 110);  DrawText(claimItem.Value(28, 2).StringValue, 150);  _segmentHeight += 5;
                        }

                        if (claimItem.Field(29).StringValue != "")
                        {   DrawLabel("Total Accepted Amount:", x1); DrawText(StringFunc.FormatC(claimItem.Value(29, 1).StringValue), 50);
                            DrawLabel("Total Rejected Amount:", 110); DrawText(StringFunc.FormatC(claimItem.Value(29, 2).StringValue), 150);  _segmentHeight += 5;
                        }
                    }

                    // The rectangle closes the header part only; each status repetition drawn by
                    // PaintSTC gets its own box.
                    oPrinter.DrawRectangle(DrawPen, x1 - 2, y1, x3 + 90, _segmentHeight - y1);  _headerIsPrinted = true;
                }

                // The 3-unit gap is added only after every status repetition has printed.
                if (!PaintSTC(claimItem, 27)) {  return false;   } _segmentHeight += 3;
            }  catch (Exception ex) {  log.ErrorMessage(ex);  }  _headerIsPrinted = false;  return true;
        }
        /// <summary>
        /// Draws one box per repetition of fieldIndex, starting at _stcPos, and returns false with
        /// _stcPos at the repetition that did not fit. When the loop completes, _stcPos returns to
        /// 1 and _headerIsPrinted is cleared so the owning box starts fresh next time.
        /// </summary>
        private bool PaintSTC(DynamicArrayNamespace.DynamicArray claimItem, int fieldIndex)
        {
            var x1 = 10f;  var x11 = 35f;  var x3 = 110f;  
            var x13 = 65f;  var x14 = 77f;  var x15 = 130f; var x16 = 165f;

            int stcCount = claimItem.Field(fieldIndex).count;
            for (int i = _stcPos; i <= stcCount; i++) {
                int maxCount = 0;
                // maxCount becomes the highest sub-value from 4 down to 2 that holds text; only
                // sub-values 2 up to maxCount are painted as status composites.
                for (int j = 4; j >= 2; j--) {
                    if (claimItem.SubValue(fieldIndex, i, j).StringValue != "")  { maxCount = j;  break; }
                }
                // Estimate is 6 plus 13 for each composite after the first; with maxCount = 3 that
                // is 6 + 2 × 13 = 32 units.
                if (CheckForNewPage(6 + (maxCount - 1) * 13))  { _stcPos = i;  return false; }

                float y1 = _segmentHeight;  _segmentHeight += 1;
                oPrinter.DrawString("Effective Date:", _labelFont, PaintBrush, x1, _segmentHeight);
                // Sub-value 1 of the repetition is the effective date, shown with the D4/
                // conversion.
                oPrinter.DrawString(claimItem.Oconv("D4/", fieldIndex, i, 1), _dataFont, _blackBrush, x11, _segmentHeight);
                if (_isCA) {  DrawLabel("Action:", x13);  string Action = "";
                    // Sub-value 5 maps U to Reject and WQ to Accept; any other code shows an empty
                    // action, the same mapping as GetActionDesc.
                    if      (claimItem.SubValue(fieldIndex, i, 5).StringValue == "U")  {  Action = "Reject";   }
                    else if (claimItem.SubValue(fieldIndex, i, 5).StringValue == "WQ")  {  Action = "Accept";  }
                    DrawText(Action, x14);

                    DrawLabel("Total Submitted Charges:", x15);  DrawText(StringFunc.FormatC(claimItem.SubValue(fieldIndex, i, 6).StringValue), x16 + 3);
                }

                // Each of sub-values 2 to maxCount is split into three text parts and handed to
                // PaintClaimStatus.
                for (int j = 2; j <= maxCount; j++) { PaintClaimStatus(claimItem.TextValue(fieldIndex, i, j, 1).StringValue,
                    claimItem.TextValue(fieldIndex, i, j, 2).StringValue,  claimItem.TextValue(fieldIndex, i, j, 3).StringValue); }
                _segmentHeight += 5;

                // Sub-value 8 is printed as a message only for fields 32 and 27; other field
                // indexes get no message.
                if (fieldIndex == 32) { PrintMessage(claimItem.SubValue(32, i, 8).StringValue); }
                if (fieldIndex == 27) { PrintMessage(claimItem.SubValue(27, i, 8).StringValue); }
                oPrinter.DrawRectangle(DrawPen, x1 - 2, y1, x3 + 90, _segmentHeight - y1);
            }  _stcPos = 1;  _headerIsPrinted = false;  return true;
        }
        
        /// <summary>
        /// Draws the provider box once, sizing it before drawing anything so a page break leaves
        /// nothing half drawn, then prints the status repetitions of field 32 through PaintSTC. A
        /// false return from PaintSTC keeps _headerIsPrinted true so the next page resumes at the
        /// status boxes.
        /// </summary>
        protected bool PaintProviderResponse(DynamicArrayNamespace.DynamicArray claimItem)
        {
            if (!_headerIsPrinted) { 
                var x1 = 10f; var x2 = 37f; var x3 = 110f; var x4 = 130f; var x5 = 50f;
                var x21 = 10f; var x23 = 50f; var x31 = 110f; var x33 = 150f;
              	// boxHeight sets both the page-break check and the grey rectangle height, so every
              	// optional row below must add its 5 units here. For example, with a trace number
              	// and 3 reference pairs: 6 + 5 + (3/2)*5 = 16.
              	int boxHeight = 6;
                var traceNumber = claimItem.Field(31).StringValue;
                if (traceNumber != "")  { boxHeight += 5; }
                bool showQuantities = false, showAmounts = false;
	            if (_isCA) {
                    // Integer division: 3 references give 1 extra row, because the first reference
                    // shares the trace number's row, as the loop below shows.
                    int refRows = claimItem.Value(33, 1).count / 2;
                    boxHeight += refRows * 5;
                    showQuantities = claimItem.Field(34).StringValue != "";
                    showAmounts = claimItem.Field(35).StringValue != "";
		            if (showQuantities)  boxHeight += 5; if (showAmounts)  boxHeight += 5;
	            }

                // Nothing has been drawn yet, and _headerIsPrinted is still false, so the whole
                // heading is redrawn on the next page.
                if (CheckForNewPage(boxHeight)) { return false; }
                // The grey background uses the precomputed height, so it matches the rows only
                // while the estimate above counts each of them.
                DrawGreyRectangle(_segmentHeight, boxHeight);
                _segmentHeight += 1;
                oPrinter.DrawString("Provider Name:", _labelFont, PaintBrush, x1, _segmentHeight);

                var Name = claimItem.Value((int)HipaaRecordCS.IPR_Info, 4).StringValue + " " + claimItem.Value((int)HipaaRecordCS.IPR_Info, 5).StringValue + " " +
                    claimItem.Value((int)HipaaRecordCS.IPR_Info, 7).StringValue + " " + claimItem.Value((int)HipaaRecordCS.IPR_Info, 3).StringValue;
                Name = Name.Trim();
                oPrinter.DrawString(Name, _dataFont, _blackBrush, x2, _segmentHeight);

                string Desc = DictionariesMethods.RefLookUpInDict(DictionariesCS.IDCode, claimItem.Value((int)HipaaRecordCS.IPR_Info, 8).StringValue) + ":";
                if (Desc != ":") { oPrinter.DrawString(Desc, _labelFont, PaintBrush, x3, _segmentHeight);
                    oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.IPR_Info, 9).StringValue, 
                        _dataFont, _blackBrush, DefineRefPosition(Desc, x3, x4), _segmentHeight); }
                _segmentHeight += 5;
                // addLine is false, so the trace number stays on the same row as the first
                // reference, which the loop draws in the right column.
                PaintTRN(traceNumber, false);
                  
                if (_isCA) {
                    var refCount = claimItem.Value(33, 1).count;
                    for (var idx = 1; idx <= refCount; idx++)
                    {
                        // Odd references go to the right column (offset 100) and even ones start a
                        // new row on the left. With 3 references: ref 1 is on the trace row at the
                        // right, refs 2 and 3 share the next row.
                        if (idx % 2 == 0) _segmentHeight += 5;
                        int columnOffset = 100 * (idx % 2);
                        // The REF qualifier is described through the REFCode dictionary, and the
                        // value sits in the same position of value 2 of field 33.
                        DrawLabel(DictionariesMethods.RefLookUpInDict(DictionariesCS.REFCode, (string)claimItem.SubValue(33, 1, idx)) + ":", columnOffset + x1);
                         DrawText(claimItem.SubValue(33, 2, idx).StringValue, columnOffset + x5);
                    }
                    _segmentHeight += 5;

                    if (showQuantities) { DrawLabel("Total Accepted Quantity:", x21);  DrawText(claimItem.Value(34, 1).StringValue, x23);
                        DrawLabel("Total Rejected Quantity:", x31);  DrawText(claimItem.Value(34, 2).StringValue, x33);  _segmentHeight += 5; }

                    if (showAmounts) { DrawLabel("Total Accepted Amount:", x21);  DrawText(StringFunc.FormatC(claimItem.Value(35, 1).StringValue), x23);
                        DrawLabel("Total Rejected Amount:", x31);  DrawText(StringFunc.FormatC(claimItem.Value(35, 2).StringValue), x33);  _segmentHeight += 5; }
                }  else { _segmentHeight += 5; }

                // Set only after the whole heading is drawn, so the next call skips straight to
                // PaintSTC.
                _headerIsPrinted = true;
            }

            // The 5-unit gap and the flag reset happen only after every status repetition has
            // printed.
            if (!PaintSTC(claimItem, 32)) {   return false;  }  _segmentHeight += 5;  _headerIsPrinted = false;  return true;
        }

        /// <summary>
        /// Draws a Trace Number row at the current height. Empty input draws nothing and does not
        /// move the cursor; addLine = false leaves the cursor on the same row for a caller that
        /// fills the rest of it.
        /// </summary>
        private void PaintTRN(string trnNumber, bool addLine = true)
        {
            if (trnNumber == "") {  return;  } var x1 = 10f; var x2 = 37f;
            oPrinter.DrawString("Trace Number:", _labelFont, PaintBrush, x1, _segmentHeight);
            oPrinter.DrawString(trnNumber, _dataFont, _blackBrush, x2, _segmentHeight);
            if (addLine)
            {  _segmentHeight += 5;  }
        }

        /// <summary>
        /// Draws the subscriber and optional dependent rows in one box, or returns false before
        /// drawing anything when the estimated height does not fit. Height example: subscriber DOB
        /// and a dependent with a DOB give 8 + 5 + 5 + 5 = 23 units.
        /// </summary>
        private bool PaintPatient(DynamicArrayNamespace.DynamicArray claimItem)
        {
            // The box starts one unit above the cursor, and 2 units of space follow it.
            float y1 = _segmentHeight - 1;
            var x1 = 10f;  var x3 = 110f;  var DOB = claimItem.Oconv("D4/", (int)HipaaRecordCS.SubDob);
            var patName = claimItem.Field((int)HipaaRecordCS.DepLastName).StringValue; var pDOB = claimItem.Oconv("D4/", (int)HipaaRecordCS.DepDob);
            var boxHeight = 8 + (DOB != "" ? 5 : 0) + (patName != "" ? 5 + (pDOB != "" ? 5 : 0) : 0);  
            // The same rows are labelled Patient in the X214 layout and Subscriber otherwise.
            var personLabel = _isCA ? "Patient" : "Subscriber";
            if (CheckForNewPage(boxHeight))  {  return false;  }
            oPrinter.DrawString(personLabel + " Name:", _labelFont, PaintBrush, x1, _segmentHeight);

            var Name = claimItem.Field((int)HipaaRecordCS.SubFirstName).StringValue +" "+ claimItem.Field((int)HipaaRecordCS.SubMiddleName).StringValue +" "+ 
                claimItem.Field((int)HipaaRecordCS.SubSuffix).StringValue +" "+ claimItem.Field((int)HipaaRecordCS.SubLastName).StringValue;
            Name = Name.Trim();
            oPrinter.DrawString(Name, _dataFont, _blackBrush, x1 + 32, _segmentHeight);

            // Name is reused for the ID qualifier label; an empty lookup leaves ":" and the ID is
            // skipped.
            Name = DictionariesMethods.RefLookUpInDict(DictionariesCS.IDCode, claimItem.Field((int)HipaaRecordCS.SubIDCodeQualifier).StringValue) + ":";
            if (Name != ":") { oPrinter.DrawString(Name, _labelFont, PaintBrush, x3, _segmentHeight);
                oPrinter.DrawString(claimItem.Field((int)HipaaRecordCS.SubID).StringValue, _dataFont, _blackBrush, DefineRefPosition(Name,x3, 42), _segmentHeight); }

            _segmentHeight += 5;
            // The DOB and sex row appears only when the subscriber DOB converts to non-empty text.
            if (DOB != "")
             {  oPrinter.DrawString(personLabel + " DOB:", _labelFont, PaintBrush, x1, _segmentHeight);
                oPrinter.DrawString(DOB, _dataFont, _blackBrush, 42, _segmentHeight);
                oPrinter.DrawString(personLabel + " Sex:", _labelFont, PaintBrush, x3, _segmentHeight);
                oPrinter.DrawString(DictionariesMethods.RefLookUpInDict(DictionariesCS.GenderCode, claimItem.Field((int)HipaaRecordCS.SubSex).StringValue), 
                    _dataFont, _blackBrush, 145, _segmentHeight); _segmentHeight += 5;
            }
            // The dependent block depends on the dependent's last name alone; its DOB row further
            // needs a converted dependent DOB.
            if (patName != "")
            {
                oPrinter.DrawString("Patient Name:", _labelFont, PaintBrush, x1, _segmentHeight);
                Name = claimItem.Field((int)HipaaRecordCS.DepFirstName).StringValue + " " + claimItem.Field((int)HipaaRecordCS.DepMiddleName).StringValue + " " +
                    claimItem.Field((int)HipaaRecordCS.DepSuffix).StringValue + " " + patName;
                Name = Name.Trim();
                oPrinter.DrawString(Name, _dataFont, _blackBrush, 42, _segmentHeight);

                Name = DictionariesMethods.RefLookUpInDict(DictionariesCS.IDCode, claimItem.Field((int)HipaaRecordCS.DepIDCodeQualifier).StringValue) + ":";
                if (Name != ":") { oPrinter.DrawString(Name, _labelFont, PaintBrush, x3, _segmentHeight);
                    oPrinter.DrawString(claimItem.Field((int)HipaaRecordCS.DepID).StringValue, _dataFont, _blackBrush, DefineRefPosition(Name, x3, 42), _segmentHeight); }

                _segmentHeight += 5;
                if (pDOB != "") {
                    oPrinter.DrawString("Patient DOB:", _labelFont, PaintBrush, x1, _segmentHeight);
                    oPrinter.DrawString(pDOB, _dataFont, _blackBrush, 42, _segmentHeight);
                    oPrinter.DrawString("Patient Sex:", _labelFont, PaintBrush, x3, _segmentHeight);
                    oPrinter.DrawString(DictionariesMethods.RefLookUpInDict(DictionariesCS.GenderCode,
                        claimItem.Field((int)HipaaRecordCS.DepSex).StringValue), _dataFont, _blackBrush, 145, _segmentHeight); _segmentHeight += 5;
                }
            }

            oPrinter.DrawRectangle(DrawPen, x1-2, y1, x3 + 90, _segmentHeight - y1);  _segmentHeight += 2;
            return true;
        }
        
        /// <summary>
        /// Maps U to Reject and WQ to Accept and returns an empty string for any other code.
        /// </summary>
        private string GetActionDesc(string code) {  switch (code) {
            case "U": return "Reject"; case "WQ": return "Accept"; default: return ""; }
        }
        /// <summary>
        /// Prints each claim of the record in three resumable phases: header with references,
        /// status block with totals and message, then line detail through PaintLineResponse. The
        /// phase flags and _claimPos survive a page break, so a resumed page continues at claim
        /// _claimPos with finished phases skipped. After the last claim all flags and positions
        /// return to their start.
        /// </summary>
        private bool PaintClaim(DynamicArrayNamespace.DynamicArray claimItem)
        {
            var x1 = 10f; var x3 = 110f; var x5 = 50f; var x11 = 40f; var x13 = 65f; var x21 = 100f;
            var x12 = 40f;

            // The number of claims is the repetition count of field 100.
            for (int i = _claimPos; i <= claimItem.Field(100).count; i++) {
                if (!_claimHeaderPrinted) {
                    int j, refCount;
                    refCount = claimItem.Value((int)HipaaRecordCS.DetailInfoQual, i).count;

                    var DOS = claimItem.Oconv("D4/", (int)HipaaRecordCS.ClaimServiceDateFrom, i);
                    // The title and the trace number take 11 units and reference pairs print two
                    // per row of 5, so 5 reference values need ceil(5/2) = 3 rows, 15 units, plus
                    // 5 when a service date exists.
                    var headerHeight = 11 + 5 * (int)Math.Ceiling(refCount / 2d) + (DOS != "" ? 5 : 0);
                    // Overflow leaves _claimPos at this claim with _claimHeaderPrinted still
                    // false, so the whole header is redrawn on the next page.
                    if (CheckForNewPage(headerHeight)) { _claimPos = i; return false; }
                    // The title sits above the box: y1 is taken after the title row.
                    oPrinter.DrawString($"Claim {i} Information", _headerFont, _blackBrush, 8, _segmentHeight);
                    _segmentHeight += 5;
                    var y1 = _segmentHeight;

                    _segmentHeight += 1;
                    oPrinter.DrawString("Trace Number:", _labelFont, PaintBrush, x1, _segmentHeight);
                    oPrinter.DrawString(claimItem.Value((int)HipaaRecordCS.TraceNumber, i).StringValue, _dataFont, _blackBrush, x12, _segmentHeight);
                    // Set here and cleared again before PaintLineResponse is called.
                    _headerIsPrinted = true;

                    // spot 0 starts a new row on the left and spot 1 goes 100 units to the right;
                    // 3 references fill rows as 1|2 then 3 on its own.
                    for (j = 1; j <= refCount; j++) { var spot = (j - 1) % 2;
                        if (spot == 0) { _segmentHeight += 5; }
                        var Desc = DictionariesMethods.RefLookUpInDict(DictionariesCS.REFCode, claimItem.SubValue((int)HipaaRecordCS.DetailInfoQual, i, j).StringValue) + ":";

                        oPrinter.DrawString(Desc, _labelFont, PaintBrush, (spot * x21) + x1, _segmentHeight);
                        oPrinter.DrawString(claimItem.SubValue((int)HipaaRecordCS.DetailInfoValue, i, j).StringValue, _dataFont, 
                            _blackBrush, DefineRefPosition(Desc, (spot * x21) + x1, (spot * x21) + x12), _segmentHeight);
                    }  _segmentHeight += 5;

                    if (DOS != "") {
                        oPrinter.DrawString("Service Date:", _labelFont, PaintBrush, x1, _segmentHeight);
                        // A non-empty end date is appended after " - " to form a range.
                        if (claimItem.Value((int)HipaaRecordCS.ClaimServiceDateTo, i).StringValue != "") { DOS += " - " + claimItem.Oconv("D4/", (int)HipaaRecordCS.ClaimServiceDateTo, i); }
                        oPrinter.DrawString(DOS, _dataFont, _blackBrush, x12, _segmentHeight);  _segmentHeight += 5;
                    }                        
                    oPrinter.DrawRectangle(DrawPen, x1-2, y1, x3 + 90, _segmentHeight - y1);  _segmentHeight += 5;
                    _claimHeaderPrinted = true;
                }

                if (!_claimSTCPrinted)
                {
                    // Payment method and date (fields 107 and 106) and check number and date
                    // (fields 109 and 108) each add one optional row.
                    var paymentMethod = claimItem.Value(107, i).StringValue; var paymentDate = claimItem.Oconv("D4/", 106, i);
                    var checkNumber = claimItem.Value(109, i).StringValue; var checkDate = claimItem.Oconv("D4/", 108, i);
                    var statusCount = claimItem.Value(100, i).count;
                    
                    // Estimate: 6 plus 13 for each status code, 5 for the payment row and 5 for the
                    // check row when they exist, 10 for the total rows and 5 for each message line.
                    var boxHeight = 16 + statusCount * 13 + StringFunc.Split(claimItem.SubValue(111, i, 1).StringValue, 96).Length * 5;
                    // These two additions match the optional payment and check rows drawn below.
                    if (paymentMethod != "" || paymentDate != "") { boxHeight += 5; }  if (checkNumber != "" || checkDate != "") { boxHeight += 5; }
                    // Overflow keeps _claimHeaderPrinted true, so the next page starts this claim
                    // at its status block.
                    if (CheckForNewPage(boxHeight)) { _claimPos = i; return false; }

                    var y1 = _segmentHeight;  _segmentHeight += 1;
                    // The X214 layout shows effective date, action and charged amount; the other
                    // layout shows charged and paid amounts and the effective date.
                    if (_isCA) {
                        DrawLabel("Effective Date:", x1); DrawText(claimItem.Oconv("D4/", 103, i, 1), 35);
                        DrawLabel("Action:", x13);
                        DrawText(GetActionDesc(claimItem.SubValue(110, i, 1).StringValue), 77);
                        DrawLabel("Charged Amount:", x1 + 120);
                        DrawText(StringFunc.FormatC(claimItem.Oconv("MR2", 104, i, 1)), x1 + 155);
                    }  else {
                        oPrinter.DrawString("Charged Amount:", _labelFont, PaintBrush, x1, _segmentHeight);
                        oPrinter.DrawString(StringFunc.FormatC(claimItem.Oconv("MR2", 104, i, 1)), _dataFont, _blackBrush, x11, _segmentHeight);

                        oPrinter.DrawString("Paid Amount:", _labelFont, PaintBrush, x3 - 30, _segmentHeight);
                        oPrinter.DrawString(StringFunc.FormatC(claimItem.Oconv("MR2", 105, i, 1)), _dataFont, _blackBrush, x5 + 55, _segmentHeight);
                        oPrinter.DrawString("Effective Date:", _labelFont, PaintBrush, x3 + 30, _segmentHeight);
                        oPrinter.DrawString(claimItem.Oconv("D4/", 103, i, 1), _dataFont, _blackBrush, x5 + 135, _segmentHeight);                             
                    }

                    if (paymentMethod != "" || paymentDate != "")  {
                        _segmentHeight += 5;
                        oPrinter.DrawString("Payment Method:", _labelFont, PaintBrush, x1, _segmentHeight);
                        oPrinter.DrawString(DictionariesMethods.RefLookUpInDict(DictionariesCS.PaymentMethod, paymentMethod), 
                            _dataFont, _blackBrush, x11, _segmentHeight);

                        oPrinter.DrawString("Pay/Adjudication Date:", _labelFont, PaintBrush, x3 + 30, _segmentHeight);
                        oPrinter.DrawString(paymentDate, _dataFont, _blackBrush, x5 + 135, _segmentHeight);
                    }

                    if (checkNumber != "" || checkDate != "") {
                        _segmentHeight += 5;
                        oPrinter.DrawString("Check/EFT No:", _labelFont, PaintBrush, x1, _segmentHeight);  
                        oPrinter.DrawString(checkNumber, _dataFont, _blackBrush, x11, _segmentHeight);

                        oPrinter.DrawString("Check/EFT Date:", _labelFont, PaintBrush, x3 + 30, _segmentHeight);
                        oPrinter.DrawString(checkDate, _dataFont, _blackBrush, x5 + 135, _segmentHeight);
                    }

                    // Status composites come from the parallel fields 100, 101 and 102 at value i,
                    // sub-value j.
                    for (int j = 1; j <= statusCount; j++) {
                        PaintClaimStatus(claimItem.TextValue(100, i, j, 1).StringValue, 
                            claimItem.TextValue(101, i, j, 1).StringValue, claimItem.TextValue(102, i, j, 1).StringValue); }
                    _segmentHeight += 5;

                    // Totals are read from fields 28 and 29 of the record, not indexed by i, so
                    // every claim box shows the same totals.
                    oPrinter.DrawString("Total Accepted Quantity:", _labelFont, PaintBrush, x1, _segmentHeight + 1);
                    oPrinter.DrawString(claimItem.Value(28,1).StringValue, _dataFont, _blackBrush, x5, _segmentHeight + 1);

                    oPrinter.DrawString("Total Rejected Quantity:", _labelFont, PaintBrush, x3, _segmentHeight + 1);
                    oPrinter.DrawString(claimItem.Value(28,2).StringValue, _dataFont, _blackBrush, x5 + 100, _segmentHeight + 1);

                    // The outline is redrawn from the same y1 here, after the next totals row and
                    // after the message, each time a little taller.
                    oPrinter.DrawRectangle(DrawPen, x1-2, y1, x3 + 90, _segmentHeight - y1);  _segmentHeight += 5;

                    oPrinter.DrawString("Total Accepted Amount:", _labelFont, PaintBrush, x1, _segmentHeight + 1);
                    oPrinter.DrawString(StringFunc.FormatC(claimItem.Oconv("MR2", 29, 1)), _dataFont, _blackBrush, x5, _segmentHeight + 1);

                    oPrinter.DrawString("Total Rejected Amount:", _labelFont, PaintBrush, x3, _segmentHeight + 1);
                    oPrinter.DrawString(StringFunc.FormatC(claimItem.Oconv("MR2", 29, 2)), _dataFont, _blackBrush, x5 + 100, _segmentHeight + 1);

                    oPrinter.DrawRectangle(DrawPen, x1-2, y1, x3 + 90, _segmentHeight - y1);  _segmentHeight += 5;

                    // The claim message is wrapped by PrintMessage at 96 characters per row.
                    PrintMessage(claimItem.SubValue(111, i, 1).StringValue);
                    oPrinter.DrawRectangle(DrawPen, x1 - 2, y1, x3 + 90, _segmentHeight - y1);  _claimSTCPrinted = true;
                }
                try
                {
                    // Cleared before the call so the line section draws its title; the finally
                    // clears it again even when PaintLineResponse throws.
                    _headerIsPrinted = false;
                    // On overflow both phase flags stay true, so the next page resumes with this
                    // claim's line detail. The finally clears _headerIsPrinted, so the line
                    // section title is repeated on the continuation page.
                    if (!PaintLineResponse(claimItem, i))   {
                        mClaimsNewPage = true;  MaxPage += 1;   return false;
                    }
                }  finally  {   _headerIsPrinted = false;  }
                // Both phases are cleared so the next claim starts with its header.
                _claimHeaderPrinted = false;   _claimSTCPrinted = false;
            }  _segmentHeight += 5;  _headerIsPrinted = false;  _claimHeaderPrinted = false;  _claimSTCPrinted = false;
            // Resume positions go back to 1 so the next record starts at its first status and
            // first claim.
            _stcPos = 1;  _claimPos = 1;    return true;
        }

        /// <summary>Print line information from the claim message</summary>
        private bool PaintLineResponse(DynamicArrayNamespace.DynamicArray claimItem, int claimIndex)
        {
            // A claim without procedure codes has no line section, and true lets PaintClaim move
            // on.
            if (claimItem.Value((int)HipaaRecordCS.LineProcedureCode, claimIndex).count == 0) return true;
            // Horizontal positions for the line layout; the outer frame starts at frameLeft with
            // width 200 and the inner line boxes at lineBoxLeft with width 195.
            var frameLeft = 8f;
            var lineBoxLeft = 13f;
            var lineNumberX = 9f;
            var labelX = 14f;
            var chargeLabelX = 51f;
            var chargeBoxLeft = 50f;
            var procedureX = 23f;
            var chargeX = 64f;
            var middleLabelX = 100f;
            var revCodeLabelX = 128f;
            var controlNumberX = 61f;
            var statementFromX = 55f;
            var revCodeBoxLeft = 127f;
            var unitsLabelX = 165f;
            var unitsX = 177f;
            var prescriptionBoxLeft = 110f;
            var eftDateX = 186f;
            var chargeAmountX = 71f;
            var eftDateLabelX = 159f;
            var chargeAmountLabelX = 48f;
            var actionCodeX = 31f;
            var paidAmountX = 118f;
            var statementToX = 142f;
            var revCodeX = 146f;

			// Header information
			if (!_headerIsPrinted) {  const int headerHeight = 39;  if (CheckForNewPage(headerHeight)) { _claimPos = claimIndex;  return false; }
				// The title font is created and disposed on each use. The 39-unit check covers
				// this 5-unit title plus one 34-unit line header, so the title never ends a page
				// on its own.
				using (var titleFont = new Font("Arial", 10, FontStyle.Bold)) { oPrinter.DrawString("Claim Line Status Information", titleFont, _blackBrush, 8, _segmentHeight); }
				_segmentHeight += 5;  _headerIsPrinted = true;
			}
			
            // Lines resume at _currentPosition, which a page break sets to the line that did not
            // fit.
            for (int lPos = _currentPosition; lPos <= claimItem.Value((int)HipaaRecordCS.LineProcedureCode, claimIndex).count; lPos++)
            {
                // y1 is the top of this line's frames on the current page; a line resumed on a new
                // page gets a new y1 there.
                var y1 = _segmentHeight; _segmentHeight += 1;
                if (!_lineHeaderIsPrinted) {
                    const int lineHeaderHeight = 34;
                    // The whole line header must fit; otherwise the claim and line positions are
                    // saved and nothing of this line is drawn.
                    if (CheckForNewPage(lineHeaderHeight))  {  _claimPos = claimIndex;  _currentPosition = lPos;  return false; }

                    oPrinter.DrawString(lPos.ToString(), _dataFont, _blackBrush, lineNumberX, _segmentHeight);
                    oPrinter.DrawString("Proc.:", _labelFont, PaintBrush, labelX, _segmentHeight);
                    // Unidata.TM separators in the procedure composite are shown as colons.
                    oPrinter.DrawString(claimItem.SubValue((int)HipaaRecordCS.LineProcedureCode, claimIndex, lPos).StringValue.Replace(Unidata.TM, ":"), 
                        _dataFont, _blackBrush, procedureX, _segmentHeight);
                    // Each field gets its own small box and the row as a whole gets a 195-wide
                    // box.
                    oPrinter.DrawRectangle(DrawPen, lineBoxLeft, _segmentHeight - 1, 37, 6);

                    oPrinter.DrawString("Charge:", _labelFont, PaintBrush, chargeLabelX, _segmentHeight);
                    oPrinter.DrawString(StringFunc.FormatC(claimItem.Oconv("MR2", (int)HipaaRecordCS.LineAmountTotal, claimIndex, lPos)), 
                        _dataFont, _blackBrush, chargeX, _segmentHeight);
                    oPrinter.DrawRectangle(DrawPen, chargeBoxLeft, _segmentHeight - 1, 38, 6);

                    oPrinter.DrawString("Rev Code:", _labelFont, PaintBrush, revCodeLabelX, _segmentHeight);
                    oPrinter.DrawString(claimItem.SubValue((int)HipaaRecordCS.LineRevenueCode, claimIndex, lPos).StringValue, _dataFont, _blackBrush, revCodeX, _segmentHeight);
                    oPrinter.DrawRectangle(DrawPen, revCodeBoxLeft, _segmentHeight - 1, 37, 6);

                    oPrinter.DrawString("Units:", _labelFont, PaintBrush, unitsLabelX, _segmentHeight);
                    oPrinter.DrawString(claimItem.SubValue((int)HipaaRecordCS.LineUnitCount, claimIndex, lPos).StringValue, _dataFont, _blackBrush, unitsX, _segmentHeight);
                    oPrinter.DrawRectangle(DrawPen, lineBoxLeft, _segmentHeight - 1, 195, 6);  
                    
                    // The statement date row is drawn only when a from date exists; the to date is
                    // optional within it.
                    if (claimItem.SubValue((int)HipaaRecordCS.ServiceDateFrom, claimIndex, lPos).StringValue != "")  {  _segmentHeight += 6;
                        oPrinter.DrawString("Line Statement From:", _labelFont, PaintBrush, labelX, _segmentHeight);
                        oPrinter.DrawString(claimItem.Oconv("D4/", (int)HipaaRecordCS.ServiceDateFrom, claimIndex, lPos), _dataFont, _blackBrush, statementFromX, _segmentHeight);

                        if (claimItem.SubValue((int)HipaaRecordCS.ServiceDateTo, claimIndex, lPos).StringValue != "") {
                            oPrinter.DrawString("Line Statement To:", _labelFont, PaintBrush, middleLabelX, _segmentHeight);
                            oPrinter.DrawString(claimItem.Oconv("D4/", (int)HipaaRecordCS.ServiceDateTo, claimIndex, lPos), _dataFont, _blackBrush, statementToX, _segmentHeight);
                        }
                        oPrinter.DrawRectangle(DrawPen, lineBoxLeft, _segmentHeight - 1, 195, 6);
                    }

                    // The prescription number is read with lPos as the value index, without
                    // claimIndex.
                    var prescriptionNo = claimItem.Value((int)HipaaRecordCS.PharmacyPrescriptionNumber, lPos).StringValue;
                    if (claimItem.SubValue((int)HipaaRecordCS.LineItemControlNumber, claimIndex, lPos).StringValue != "" || prescriptionNo != "") {  _segmentHeight += 6;
                        oPrinter.DrawString("Provider's Line Item Control No:", _labelFont, PaintBrush, labelX, _segmentHeight);
                        oPrinter.DrawString(claimItem.SubValue((int)HipaaRecordCS.LineItemControlNumber, claimIndex, lPos).StringValue, _dataFont, _blackBrush, controlNumberX, _segmentHeight);

                        oPrinter.DrawRectangle(DrawPen, prescriptionBoxLeft, _segmentHeight - 1, 98, 6);
                        oPrinter.DrawRectangle(DrawPen, lineBoxLeft, _segmentHeight - 1, 195, 6);

                        if (prescriptionNo != "") {
                            DrawLabel("Pharmacy Prescription No:", 111);
                            DrawText(prescriptionNo, 150);
                        }
                    }
                    // The final 6 units close the header rows; the flag keeps a resumed page from
                    // drawing the header again.
                    _segmentHeight += 6;    _lineHeaderIsPrinted = true;
                }

                // The composite count comes from field 120 for this claim and line.
                var lCount = claimItem.SubValue(120, claimIndex, lPos).count;
                // Status composites for this line resume from _lineStcPos, which is kept apart from
                // the _stcPos of PaintSTC and reset when the line is done.
                for (var lCatPos = _lineStcPos; lCatPos <= lCount; lCatPos++)
                {
                    var y2 = _segmentHeight;
                    var categoryCode1 = claimItem.TextValue(126, claimIndex, lPos, lCatPos).StringValue;
                    var categoryCode2 = claimItem.TextValue(130, claimIndex, lPos, lCatPos).StringValue;
                    var messageText = claimItem.TextValue(134, claimIndex, lPos, lCatPos).StringValue;
                    // The estimate counts message rows at 64 characters, while PrintMessage below
                    // wraps at its default of 96.
                    var messageLines = StringFunc.Split(messageText, 64);
                    
                    // subLevel always contains two colons, so it is never empty and the estimate
                    // always adds its 5 units.
                    var subLevel = claimItem.TextValue(135, claimIndex, lPos, lCatPos).StringValue + ":" + 
                        claimItem.TextValue(124, claimIndex, lPos, lCatPos).StringValue + ":" +
                        claimItem.TextValue(125, claimIndex, lPos, lCatPos).StringValue;

                    const int baseHeight = 15;
                    // Example: category 1 present, category 2 empty, a message of 2 rows: 15 + 15
                    // + 0 + 10 + 5 = 45 units.
                    if (CheckForNewPage(baseHeight + (categoryCode1 != "" ? 15 : 0) + (categoryCode2 != "" ? 15 : 0) + 
                        (messageText == "" ? 0 : messageLines.Length * 5) + (subLevel == "" ? 0 : 5)))
                    {
                        // Before leaving, both frames are closed around what was drawn of this
                        // line, and claim, line and composite positions are saved;
                        // _lineHeaderIsPrinted stays true so the next page continues with this
                        // composite.
                        oPrinter.DrawRectangle(DrawPen, lineBoxLeft, y1, 195, y2 - y1 - 1);  oPrinter.DrawRectangle(DrawPen, frameLeft, y1, 200, y2 - y1 - 1);
                        _claimPos = claimIndex;  _currentPosition = lPos;  _lineStcPos = lCatPos;  return false;
                    }
                    // y3 is the top of this composite's own box.
                    var y3 = _segmentHeight - 1;

                    oPrinter.DrawString("Check/EFT Date:", _labelFont, PaintBrush, eftDateLabelX, _segmentHeight);
                    oPrinter.DrawString(claimItem.Oconv("D4/", 123, claimIndex, lPos, lCatPos), _dataFont, _blackBrush, eftDateX, _segmentHeight);

                    oPrinter.DrawString("Action Code:", _labelFont, PaintBrush, labelX, _segmentHeight);
                    oPrinter.DrawString(claimItem.TextValue(135, claimIndex, lPos, lCatPos).StringValue, _dataFont, _blackBrush, actionCodeX, _segmentHeight);

                    oPrinter.DrawString("Charge Amount:", _labelFont, PaintBrush, chargeAmountLabelX, _segmentHeight);
                    oPrinter.DrawString(claimItem.Oconv("MR2", 124, claimIndex, lPos, lCatPos), _dataFont, _blackBrush, chargeAmountX, _segmentHeight);

                    oPrinter.DrawString("Paid Amount:", _labelFont, PaintBrush, middleLabelX, _segmentHeight);
                    oPrinter.DrawString(claimItem.Oconv("MR2", 125, claimIndex, lPos, lCatPos), 
                        _dataFont, _blackBrush, paidAmountX, _segmentHeight);

                    _segmentHeight += 5;

                    if (messageText != "") { PrintMessage(messageText); }
                    // The three category groups from fields 120, 126 and 130 are painted in that
                    // order, and each is skipped when its category code is empty.
                    PaintLineClaimStatus(claimItem.TextValue(120, claimIndex, lPos, lCatPos).StringValue, 
                        claimItem.TextValue(121, claimIndex, lPos, lCatPos).StringValue,
                        claimItem.TextValue(122, claimIndex, lPos, lCatPos).StringValue);

                    PaintLineClaimStatus(categoryCode1, claimItem.TextValue(127, claimIndex, lPos, lCatPos).StringValue, 
                        claimItem.TextValue(128, claimIndex, lPos, lCatPos).StringValue);

                    PaintLineClaimStatus(categoryCode2, claimItem.TextValue(131, claimIndex, lPos, lCatPos).StringValue, 
                        claimItem.TextValue(132, claimIndex, lPos, lCatPos).StringValue);

                    oPrinter.DrawRectangle(DrawPen, lineBoxLeft, y3, 195, _segmentHeight - y3 - 1);
                }
                // After the last composite both frames are closed and the line state is reset for
                // the next line.
                oPrinter.DrawRectangle(DrawPen, lineBoxLeft, y1, 195, _segmentHeight - y1); oPrinter.DrawRectangle(DrawPen, frameLeft, y1, 200, _segmentHeight - y1);
                _lineHeaderIsPrinted = false;  _lineStcPos = 1;
            }
            // The line has finished, so the next claim starts at its first line.
            _segmentHeight += 3;    _currentPosition = 1;   return true;
        }

        /// <summary>
        /// Adds 10 units for category and status, plus 5 when an entity code is given; an empty
        /// category draws nothing.
        /// </summary>
        private void PaintLineClaimStatus(string categoryCode, string statusCode, string entityCode)
        {
            if (categoryCode == "") {  return;  }
            var x1 = 15f;  var x2 = 45f;

            oPrinter.DrawString("a. Line Category:", _labelFont, PaintBrush, x1, _segmentHeight);
            var categorydesc = DictionariesMethods.RefLookUpInDict(DictionariesCS.StatusCategory, categoryCode);
            // Only the part of the category description before the first "-" is shown.
            oPrinter.DrawString(Unidata.Field(categorydesc, "-",1), _dataFont, _blackBrush, x2, _segmentHeight);
            _segmentHeight += 5;

            oPrinter.DrawString("b. Line Status:", _labelFont, PaintBrush, x1, _segmentHeight);
            categorydesc = DictionariesMethods.RefLookUpInDict(DictionariesCS.ClaimStatusCode, statusCode);
            oPrinter.DrawString(categorydesc, _dataFont, _blackBrush, x2, _segmentHeight); _segmentHeight += 5;

            if (entityCode != "") {
                oPrinter.DrawString("c. Entity:", _labelFont, PaintBrush, x1, _segmentHeight);
                oPrinter.DrawString(DictionariesMethods.RefLookUpInDict(DictionariesCS.EntityCode, 
                    entityCode), _dataFont, _blackBrush, x2, _segmentHeight);   _segmentHeight += 5;
            }
        }

        /// <summary>
        /// Empty or null messages draw nothing. Otherwise the label goes at x = 14 and each piece
        /// returned by StringFunc.Split takes its own 5-unit row at x = 30, so three pieces move
        /// the cursor by 15 units.
        /// </summary>
        private void PrintMessage(string Message, int linelength = 96)
        {
            if (string.IsNullOrEmpty(Message)) {  return;  }
            DrawLabel("Message:", 14);
            var msgLines = StringFunc.Split(Message, linelength);
            foreach (var msg in msgLines)
            {
                DrawText(msg, 30); _segmentHeight += 5;
            }
        }
    }
}
