/*
 * Routes each segment the parser reports for a 276 claim status request to the matching handler
 * inherited from HandlerCS, chosen by the segment identifier. Once Stop is set, the parser's own
 * Stop flag is raised and the segment is left unhandled. ST begins a transaction set and records
 * the X12 version for all handlers. ISA, IEA and any unlisted segment are ignored. Out-of-range
 * errors thrown while a handler reads elements are swallowed, so a malformed segment is skipped
 * without ending the callback.
 */
using HIPAAClaimStatus.Classes;
using System;

namespace HIPAAClaimStatusResponder.Classes
{
    internal class Handler276 : HandlerCS
    {
        public Handler276() : base("276") {}

        protected override void Parser_OnSegmentReadArray(object sender, Ediware.SegmentReadArrayEventArgs e)
        {
            // Checked before each segment, so nothing further is handled once a stop has been
            // requested.
            if (this.Stop)
            {
                parser.Configuration.Stop = true;
                return;
            }

            string segName = e.Segment;
            // A segment with fewer elements than its handler reads throws an out-of-range error.
            // That error is caught below and dropped, so that segment's data is simply not
            // recorded.
            try
            {
                switch (segName)
                {
                    case "ST":
                        {
                            StartTransactionSet();
                            // Done after StartTransactionSet. The version field is static on
                            // HandlerCS, so this value is shared by every handler instance.
                            HandlerCS.version = this.X12Version;
                            break;
                        }
                    case "SE":
                        {
                            SE_Handler_CS(e.Elements);
                            break;
                        }
                    case "BHT":
                        {
                            BHT_Handler_CS(e.Elements);
                            break;
                        }
                    case "HL":
                        {
                            HL_Handler_CS(e.Elements);
                            break;
                        }
                    case "NM1":
                        {
                            NM1_Handler_CS(e.Elements);
                            break;
                        }
                    case "TRN":
                        {
                            TRN_Handler_CS(e.Elements);
                            break;
                        }
                    case "REF":
                        {
                            REF_Handler_CS(e.Elements);
                            break;
                        }
                    case "PER":
                        {
                            PER_Handler_CS(e.Elements);
                            break;
                        }
                    case "DMG":
                        {
                            DMG_Handler_CS(e.Elements);
                            break;
                        }
                    case "DTP":
                        {
                            DTP_Handler_CS(e.Elements);
                            break;
                        }
                    case "AMT":
                        {
                            AMT_Handler_CS(e.Elements);
                            break;
                        }
                    case "SVC":
                        {
                            SVC_Handler_CS(e.Elements);
                            break;
                        }
                    // The interchange envelope segments match a case only so that they fall
                    // through with no action, like any segment not listed.
                    case "ISA":
                        break;
                    case "IEA":
                        break;
                }
            }
            catch (ArgumentOutOfRangeException)
            { }
            catch (IndexOutOfRangeException)
            { }
        }
    }
}
