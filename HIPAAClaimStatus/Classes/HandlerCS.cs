/*
 * Turns the segments of an X12 claim status transaction into flat multivalued records, one per
 * claim trace, and hands each finished record to listeners. The segment handlers must be called in
 * file order. gstrLoopID records which loop the last segment opened, and each handler reads it to
 * decide where, or whether, to store data in gitemCSI. At each new HL level and at each repeated
 * TRN, Wrap_up_CSI closes the record built so far, and a new one starts from a copy saved at the
 * matching parent level. Closed records are numbered, announced through StatusIsReady and kept in
 * the static colCSI dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ediware.ParserBase;
using HIPAAUtilities;

using DynamicArrayNamespace;

namespace HIPAAClaimStatus.Classes
{
	/// <summary>
	/// Abstract; the handlers are virtual and share the per-instance loop state below, so one
	/// instance must see a transaction's segments in file order.
	/// </summary>
	abstract internal class HandlerCS : EDIProcessor
	{
		public delegate void StatusIsReadyEventHandler(object o, StatusIsReadyEventArgs e);

		/// <summary>
		/// Finished records keyed by record number, stored as serialized DynamicArray text; static,
		/// so all instances share it and Initialize clears it.
		/// </summary>
		public static Dictionary< long, string > colCSI = new Dictionary< long, string >();
		/// <summary>
		/// Static like colCSI and cleared with it in Initialize.
		/// </summary>
		public static Dictionary< long, string > colCSIResponses = new Dictionary< long, string >();

		public static long CurrentID = 0;
		public static DynamicArray CurrentItem;
		/// <summary>
		/// Written into each record's Version field by Wrap_up_CSI; when it equals 005010X364 the
		/// payer name loop is tracked as 2200A instead of 2100A.
		/// </summary>
		public static string version = "";

		/// <summary>
		/// Loop the parser is in, such as 2000A or 2220D; set by the HL, NM1, TRN and SVC handlers
		/// and read by the others to decide where a segment's data goes.
		/// </summary>
		protected string gstrLoopID;
		/// <summary>
		/// BHT elements by element number; slot 0 stays empty, so at most six elements fit.
		/// </summary>
		string[] BHT_Array;

		/// <summary>
		/// Record being built for the current claim trace; the HL and TRN handlers replace it with
		/// copies of the snapshots below.
		/// </summary>
		public DynamicArray gitemCSI;

		/// <summary>
		/// Interchange, group and BHT data; each later 2000A record starts as a copy of it.
		/// </summary>
		protected DynamicArray gitemHeader;
		/// <summary>
		/// Snapshots of gitemCSI taken when the first child of a level arrives, so sibling records
		/// can restart from the parent's data.
		/// </summary>
		protected DynamicArray gitemCSI_Source;
		protected DynamicArray gitemCSI_Receiver;
		protected DynamicArray gitemCSI_Provider;
		protected DynamicArray gitemCSI_Subscriber;
		/// <summary>
		/// Copy of the record at the first TRN of an HL level, reused as the base for each later
		/// TRN.
		/// </summary>
		protected DynamicArray mitemTRN;

		/// <summary>
		/// Number of 2000E levels seen under the current 2000D; the first one snapshots, later ones
		/// close the previous record.
		/// </summary>
		protected int mintChildLevelCounter;
		/// <summary>
		/// 1-based position of the current service line, advanced by SVC and used by REF and DTP at
		/// line level; TRN resets it.
		/// </summary>
		protected int LineCounter;
		/// <summary>
		/// TRN segments seen since the last HL.
		/// </summary>
		protected int mintTRN_Counter;
		
		DateTime _startTime;

		/// <summary>
		/// Passes the type and the shared LogCS logger to the base processor, then resets state.
		/// </summary>
		protected HandlerCS( string iType ) : base( iType, LogCS.Instance )
		{
			Initialize();
		}

		/// <summary>
		/// Resets per-file state; the static dictionaries are cleared too, which affects every
		/// instance.
		/// </summary>
		internal void Initialize()
		{
			gstrLoopID = "";
			BHT_Array = new string[ 7 ];
			RecordCounter = 0;

			HandlerCS.colCSI.Clear();
			HandlerCS.colCSIResponses.Clear();

			gitemCSI = new DynamicArray();
			gitemCSI_Source = new DynamicArray();
			gitemCSI_Receiver = new DynamicArray();
			gitemCSI_Provider = new DynamicArray();
			gitemCSI_Subscriber = new DynamicArray();
			gitemHeader = new DynamicArray();
			mitemTRN = new DynamicArray();
		}

		public int RecordCounter { get; set; }

		public string[] BhtArray
		{
			get
			{
				return BHT_Array;
			}
		}

		public DateTime StartTime
		{
			get => this._startTime;
			set => this._startTime = value;
		}

		public string ShortFileName { get; set; }

		public bool ClaimIsNotValid { get; set; }

		/// <summary>
		/// Rebuilds the header from the ISA, GS and ST arrays and writes the same values into
		/// gitemCSI. Dates and times go through Iconv into gitemCSI first, and the converted text
		/// is then copied to the header, so both hold the same internal form.
		/// </summary>
		protected virtual void StartTransactionSet()
		{
			// _startTime and the started date and time fields below all come from the clock during
			// this call.
			this._startTime = DateTime.Now;
			
			gitemHeader = new DynamicArray();
			// Each chained assignment stores one value in both the header and the current record;
			// array index n fills the field named for element n.
			gitemHeader.Field( (int) HipaaRecordCS.SourceFile ).StringValue = gitemCSI.Field( (int) HipaaRecordCS.SourceFile ).StringValue = ShortFileName;
			gitemHeader.Field( (int) HipaaRecordCS.HI_ISA05 ).StringValue = gitemCSI.Field( (int) HipaaRecordCS.HI_ISA05 ).StringValue = ISA_Array[ 5 ];
			gitemHeader.Field( (int) HipaaRecordCS.HI_ISA06 ).StringValue = gitemCSI.Field( (int) HipaaRecordCS.HI_ISA06 ).StringValue = ISA_Array[ 6 ].Trim();
			gitemHeader.Field( (int) HipaaRecordCS.HI_ISA07 ).StringValue = gitemCSI.Field( (int) HipaaRecordCS.HI_ISA07 ).StringValue = ISA_Array[ 7 ].Trim();
			gitemHeader.Field( (int) HipaaRecordCS.HI_ISA08 ).StringValue = gitemCSI.Field( (int) HipaaRecordCS.HI_ISA08 ).StringValue = ISA_Array[ 8 ].Trim();
			gitemHeader.Field( (int) HipaaRecordCS.HI_GS02 ).StringValue = gitemCSI.Field( (int) HipaaRecordCS.HI_GS02 ).StringValue = GS_Array[ 2 ];
			gitemHeader.Field( (int) HipaaRecordCS.HI_GS03 ).StringValue = gitemCSI.Field( (int) HipaaRecordCS.HI_GS03 ).StringValue = GS_Array[ 3 ];
			gitemCSI.Iconv( StringFunc.DateFormat( GS_Array[ 4 ], "D8" ), "D", (int) HipaaRecordCS.HI_GS04 );
			gitemCSI.Iconv( StringFunc.DateFormat( GS_Array[ 5 ], "TM" ), "MT", (int) HipaaRecordCS.DD_GS05 );
			gitemCSI.Iconv( DateTime.Now.Date.ToString( StringFunc.EngCulture ), "D", (int) HipaaRecordCS.DD_StartedDate );
			gitemCSI.Iconv( DateTime.Now.TimeOfDay.ToString(), "MT", (int) HipaaRecordCS.DD_StartedTime );
			gitemHeader.Field( (int) HipaaRecordCS.HI_GS04 ).StringValue = gitemCSI.Field( (int) HipaaRecordCS.HI_GS04 ).StringValue;
			gitemHeader.Field( (int) HipaaRecordCS.DD_GS05 ).StringValue = gitemCSI.Field( (int) HipaaRecordCS.DD_GS05 ).StringValue;
			gitemHeader.Field( (int) HipaaRecordCS.DD_StartedDate ).StringValue = gitemCSI.Field( (int) HipaaRecordCS.DD_StartedDate ).StringValue;
			gitemHeader.Field( (int) HipaaRecordCS.DD_StartedTime ).StringValue = gitemCSI.Field( (int) HipaaRecordCS.DD_StartedTime ).StringValue;
			// SecuritySegment packs envelope data: value 1 holds subvalues 1 to 8 from ISA01 to
			// ISA04, ISA09, ISA10, ISA13 and ISA14, value 2 holds GS06 and value 3 holds ST02.
			gitemCSI.SubValue( (int) HipaaRecordCS.SecuritySegment, 1, 1 ).StringValue = ISA_Array[ 1 ];
			gitemCSI.SubValue( (int) HipaaRecordCS.SecuritySegment, 1, 2 ).StringValue = ISA_Array[ 2 ];
			gitemCSI.SubValue( (int) HipaaRecordCS.SecuritySegment, 1, 3 ).StringValue = ISA_Array[ 3 ];
			gitemCSI.SubValue( (int) HipaaRecordCS.SecuritySegment, 1, 4 ).StringValue = ISA_Array[ 4 ];
			gitemCSI.SubValue( (int) HipaaRecordCS.SecuritySegment, 1, 5 ).StringValue = StringFunc.DateFormat( ISA_Array[ 9 ], "D6" );
			gitemCSI.SubValue( (int) HipaaRecordCS.SecuritySegment, 1, 6 ).StringValue = StringFunc.DateFormat( ISA_Array[ 10 ], "TM" );
			gitemCSI.SubValue( (int) HipaaRecordCS.SecuritySegment, 1, 7 ).StringValue = ISA_Array[ 13 ];
			gitemCSI.SubValue( (int) HipaaRecordCS.SecuritySegment, 1, 8 ).StringValue = ISA_Array[ 14 ];
			gitemCSI.Value( (int) HipaaRecordCS.SecuritySegment, 2 ).StringValue = GS_Array[ 6 ];
			gitemCSI.Value( (int) HipaaRecordCS.SecuritySegment, 3 ).StringValue = ST_Array[ 2 ];
			// Copied only after all three values are set, so the header gets the whole packed
			// field.
			gitemHeader.Field( (int) HipaaRecordCS.SecuritySegment ).StringValue = gitemCSI.Field( (int) HipaaRecordCS.SecuritySegment ).StringValue;

			// Checked after both records are filled; for a 5010 version, a mismatch between
			// X12Version and ST03 aborts by an exception this method does not catch.
			if ( X12Version.Contains( "5010" ) )
			{
				if ( ST_Array[ 3 ] != X12Version )
				{
					throw new ApplicationException( string.Format( "Transaction Type in GS_08 ({0}) is different from Transaction Type in ST_03 ({1}). Please check EDI file.", X12Version, ST_Array[ 3 ] ) );
				}
			}
		}

		/// <summary>
		/// Closes the last record of the transaction with transactionEnd set, then starts empty
		/// current and receiver records; the other snapshots are left as they are. Out-of-range
		/// errors are logged.
		/// </summary>
		protected virtual void SE_Handler_CS( List< etElement > Elements )
		{
			try
			{
				Wrap_up_CSI( true );

				gitemCSI = new DynamicArray();
				gitemCSI_Receiver = new DynamicArray();
			}
			catch ( ArgumentOutOfRangeException e )
			{
				this.log.ErrorMessage( e.Message );
			}
		}

		/// <summary>
		/// Stores elements 1-based, so Elements[0] goes to BHT_Array[1]. A segment with more than
		/// six elements overflows the array; the exception is logged, and BHT02 and BHT03 are then
		/// not stored.
		/// </summary>
		protected virtual void BHT_Handler_CS( List< etElement > Elements )
		{
			try
			{
				for ( int i = 1; i <= Elements.Count; i++ )
				{
					BHT_Array[ i ] = Elements[ i - 1 ].DataAsString;
				}

				gitemHeader.Field( (int) HipaaRecordCS.BHT02 ).StringValue = gitemCSI.Field( (int) HipaaRecordCS.BHT02 ).StringValue = this.BHT_Array[ 2 ];
				gitemHeader.Field( (int) HipaaRecordCS.BHT03 ).StringValue = gitemCSI.Field( (int) HipaaRecordCS.BHT03 ).StringValue = this.BHT_Array[ 3 ];
			}
			catch ( Exception e )
			{
				this.log.ErrorMessage( e.Message );
			}
		}

		/// <summary>
		/// Elements[0] is HL01, Elements[1] the parent HL02, Elements[2] the level code and
		/// Elements[3] the child code. Below 2000A, HL01 equal to HL02 + 1 means the level directly
		/// follows its parent, so the record so far is saved as that parent's base. Otherwise the
		/// level is a later sibling, so the previous record is closed and a new one starts from the
		/// saved base. Example: HL*4*3*22 saves gitemCSI_Provider; a later HL*6*3*22 has 6 != 3 +
		/// 1, so it closes the record and restarts from that copy.
		/// </summary>
		protected virtual void HL_Handler_CS( List< etElement > Elements )
		{
			try
			{
				// A new level restarts TRN counting, so its first TRN takes a fresh snapshot.
				mintTRN_Counter = 0;

				switch ( Elements[ 2 ].DataAsString )
				{
						#region Loop 2000A
						
					case "20":

						gstrLoopID = "2000A";
						
						// The first 2000A (HL01 of 1, leading zeros ignored) keeps building the
						// record already started; any later one closes it and restarts from the
						// header.
						string hl01 = Elements[0].DataAsString;
						if (hl01 == null || hl01.TrimStart(new [] {'0'}) != "1")
						{
							Wrap_up_CSI();

							// create a new CSI but keep the header
							gitemCSI = new DynamicArray( gitemHeader.StringValue );
						}

						break;

						#endregion

						#region Loop 2000B

					case "21":

						gstrLoopID = "2000B";

						if ( Int64.Parse( Elements[ 0 ].DataAsString ) != ( Int64.Parse( Elements[ 1 ].DataAsString ) + 1 ) )
						{
							Wrap_up_CSI();

							// create a new CSI but keep the header and Source (HL01 - 1) info loop 2000B HL01 = loop 2000A HL01 + 1 or loop 2000B HL02 = loop 2000A HL01
							gitemCSI = new DynamicArray( gitemCSI_Source.StringValue );
						}
						else
						{
							// Directly under its 2000A, the payer data becomes the base for later
							// receiver levels.
							gitemCSI_Source = new DynamicArray( gitemCSI.StringValue );
						}

						break;

						#endregion

						#region Loop 2000C

					case "19":

						gstrLoopID = "2000C";

						if ( Int64.Parse( Elements[ 0 ].DataAsString ) != ( Int64.Parse( Elements[ 1 ].DataAsString ) + 1 ) )
						{
							Wrap_up_CSI();

							gitemCSI = new DynamicArray( gitemCSI_Receiver.StringValue );
						}
						else
						{
							gitemCSI_Receiver = new DynamicArray( gitemCSI.StringValue );
						}

						break;

						#endregion

						#region Loop 2000D
					
					case "22":
					case "PT":

						gstrLoopID = "2000D";
						mintChildLevelCounter = 0;

						if ( Int64.Parse( Elements[ 0 ].DataAsString ) != ( Int64.Parse( Elements[ 1 ].DataAsString ) + 1 ) )
						{
							Wrap_up_CSI();

							// create a new CSI but keep the header, Source, Receiver, and Provider (HL01 - 1) info
							gitemCSI = new DynamicArray( gitemCSI_Provider.StringValue );
						}
						else
						{
							gitemCSI_Provider = new DynamicArray( gitemCSI.StringValue );
						}

						// An HL04 of 0 means no child levels follow, so the subscriber is marked
						// as the patient.
						if ( Elements[ 3 ].DataAsString == "0" )
						{
							gitemCSI.Field( (int) HipaaRecordCS.SubscriberIsPatient ).StringValue = "Y";
						}

						break;

						#endregion

						#region Loop 2000E

					case "23":

						gstrLoopID = "2000E";

						// The first child under this 2000D saves the subscriber data; each further
						// one closes the previous dependent's record and restarts from that copy.
						if ( mintChildLevelCounter != 0 )
						{
							Wrap_up_CSI();

							// create a new CSI but keep the header, Source, Receiver, Provider and Subscriber info
							gitemCSI = new DynamicArray( gitemCSI_Subscriber.StringValue );
						}
						else
						{
							gitemCSI_Subscriber = new DynamicArray( gitemCSI.StringValue );
						}

						mintChildLevelCounter++;
						break;

						#endregion
				}
			}
			catch ( ArgumentOutOfRangeException )
			{
			}
		}

		/// <summary>
		/// Stores a name only when the loop state suits the entity code in NM101, and moves
		/// gstrLoopID to the name loop so later PER, DMG and TRN segments are read in that context.
		/// Codes not listed are ignored.
		/// </summary>
		protected virtual void NM1_Handler_CS( List< etElement > elements )
		{
			int numElements = elements.Count;

			if (numElements <= 0) return;

			switch ( elements[ 0 ].DataAsString )
			{
				#region Information Source Name

				case "PR": // Payer (Information Source)
				case "AY": // Clearing House (Information Source)
				case "ACV": // Clearing House (Information Source)
					// Payer names are taken only straight after a 2000A HL; otherwise the segment
					// is dropped and the loop stays unchanged.
					if ( gstrLoopID != "2000A" ) return;

					gstrLoopID = version == "005010X364" ? "2200A" : "2100A";

					gitemCSI.Value( (int) HipaaRecordCS.PayerInfo, 1 ).StringValue = elements[ 0 ].DataAsString;

					if ( numElements > 2 ) gitemCSI.Value( (int) HipaaRecordCS.PayerInfo, 2 ).StringValue = elements[ 2 ].DataAsString;
					if ( numElements > 7 ) gitemCSI.Value( (int) HipaaRecordCS.PayerInfo, 3 ).StringValue = elements[ 7 ].DataAsString;
					if ( numElements > 8 ) gitemCSI.Value( (int) HipaaRecordCS.PayerInfo, 4 ).StringValue = elements[ 8 ].DataAsString;

					break;

				#endregion
				#region Information Receiver Name

				case "41": // Submitter (Information Receiver)
				case "40": // Receiver (Information Receiver)

					gstrLoopID = "2100B";

					// All elements go by position into ICR_Info values 1 to n, with the entity
					// code at value 1.
					for ( int i = 0; i < numElements; i++ )
						gitemCSI.Value( (int) HipaaRecordCS.ICR_Info, i + 1 ).StringValue = elements[ i ].DataAsString;

					break;

				#endregion
				#region Information Provider Name

				case "1P": // Provider (Information Provider)
				case "85": // Billing Provider (Information Provider)

					// Only the first provider name of the loop is saved.
					if ( gstrLoopID == "2100C" ) break;

					gstrLoopID = "2100C";

					for ( int i = 0; i < numElements; i++ )
						gitemCSI.Value( (int) HipaaRecordCS.IPR_Info, i + 1 ).StringValue = elements[ i ].DataAsString;

					break;

				#endregion
				#region Loop 2000D

				case "IL": // Insured or Subcriber (Subject of Information)
				case "QC": // Patient

					// Elements go by NM1 position: 3 last, 4 first, 5 middle, 7 suffix, 8
					// qualifier and 9 ID; NM106 is skipped. Outside 2000D or 2000E the name is
					// ignored.
					if ( gstrLoopID == "2000D" )
					{
						gstrLoopID = "2100D";

						if ( numElements > 2 ) gitemCSI.Field( (int) HipaaRecordCS.SubLastName ).StringValue = elements[ 2 ].DataAsString;
						if ( numElements > 3 ) gitemCSI.Field( (int) HipaaRecordCS.SubFirstName ).StringValue = elements[ 3 ].DataAsString;
						if ( numElements > 4 ) gitemCSI.Field( (int) HipaaRecordCS.SubMiddleName ).StringValue = elements[ 4 ].DataAsString;
						if ( numElements > 6 ) gitemCSI.Field( (int) HipaaRecordCS.SubSuffix ).StringValue = elements[ 6 ].DataAsString;
						if ( numElements > 7 ) gitemCSI.Field( (int) HipaaRecordCS.SubIDCodeQualifier ).StringValue = elements[ 7 ].DataAsString;
						if ( numElements > 8 ) gitemCSI.Field( (int) HipaaRecordCS.SubID ).StringValue = elements[ 8 ].DataAsString;
					}
					else if ( gstrLoopID == "2000E" )
					{
						gstrLoopID = "2100E";

						if ( numElements > 2 ) gitemCSI.Field( (int) HipaaRecordCS.DepLastName ).StringValue = elements[ 2 ].DataAsString;
						if ( numElements > 3 ) gitemCSI.Field( (int) HipaaRecordCS.DepFirstName ).StringValue = elements[ 3 ].DataAsString;
						if ( numElements > 4 ) gitemCSI.Field( (int) HipaaRecordCS.DepMiddleName ).StringValue = elements[ 4 ].DataAsString;
						if ( numElements > 6 ) gitemCSI.Field( (int) HipaaRecordCS.DepSuffix ).StringValue = elements[ 6 ].DataAsString;
						if ( numElements > 7 ) gitemCSI.Field( (int) HipaaRecordCS.DepIDCodeQualifier ).StringValue = elements[ 7 ].DataAsString;
						if ( numElements > 8 ) gitemCSI.Field( (int) HipaaRecordCS.DepID ).StringValue = elements[ 8 ].DataAsString;
					}

					break;

				#endregion
			}
		}

		/// <summary>
		/// Elements[0] is not read; a missing element ends the method through the swallowed
		/// exception, and whatever was stored before it stays.
		/// </summary>
		public virtual void PER_Handler_CS( List< etElement > Elements )
		{
			try
			{
				// Contacts are stored only while in the information source name loop: the contact
				// name, then up to three qualifier and number pairs.
				if ( gstrLoopID == "2100A" || gstrLoopID == "2200A" )
				{
					gitemCSI.Field( (int) HipaaRecordCS.PayerContactName ).StringValue = Elements[ 1 ].DataAsString;

					gitemCSI.Value( (int) HipaaRecordCS.PayerCommunicationNumberQualifier, 1 ).StringValue = Elements[ 2 ].DataAsString;
					gitemCSI.Value( (int) HipaaRecordCS.PayerCommunicationNumber, 1 ).StringValue = Elements[ 3 ].DataAsString;

					// A count of exactly 5 makes Elements[5] throw; the handler swallows that, so
					// the second qualifier is stored without a number.
					if ( Elements.Count >= 5 )
					{
						gitemCSI.Value( (int) HipaaRecordCS.PayerCommunicationNumberQualifier, 2 ).StringValue = Elements[ 4 ].DataAsString;
						gitemCSI.Value( (int) HipaaRecordCS.PayerCommunicationNumber, 2 ).StringValue = Elements[ 5 ].DataAsString;
					}

					if ( Elements.Count >= 7 )
					{
						gitemCSI.Value( (int) HipaaRecordCS.PayerCommunicationNumberQualifier, 3 ).StringValue = Elements[ 6 ].DataAsString;
						gitemCSI.Value( (int) HipaaRecordCS.PayerCommunicationNumber, 3 ).StringValue = Elements[ 7 ].DataAsString;
					}
				}
			}
			catch ( ArgumentOutOfRangeException )
			{
			}
		}

		/// <summary>
		/// Elements[0] is the date format code passed to DateFormat. The date is stored only while
		/// the loop is still 2000D or 2000E, before that level's NM1 moves it to 2100D or 2100E;
		/// otherwise the segment is ignored.
		/// </summary>
		public virtual void DMG_Handler_CS( List< etElement > Elements )
		{
			try
			{
				// SubDob
				if ( gstrLoopID == "2000D" )
				{
					gitemCSI.Iconv( StringFunc.DateFormat( Elements[ 1 ].DataAsString, Elements[ 0 ].DataAsString ), "D", (int) HipaaRecordCS.SubDob );
					gitemCSI.Field( (int) HipaaRecordCS.SubSex ).StringValue = Elements[ 2 ].DataAsString;
				}
				else if ( gstrLoopID == "2000E" )
				{
					gitemCSI.Iconv( StringFunc.DateFormat( Elements[ 1 ].DataAsString, Elements[ 0 ].DataAsString ), "D", (int) HipaaRecordCS.DepDob );
					gitemCSI.Field( (int) HipaaRecordCS.DepSex ).StringValue = Elements[ 2 ].DataAsString;
				}
			}
			catch ( ArgumentOutOfRangeException )
			{
			}
		}

		/// <summary>
		/// Each TRN starts one claim trace. The first after an HL saves the record into mitemTRN;
		/// each later one closes the previous trace's record and restarts from that copy, so traces
		/// under one subscriber share its name data. Example: with three TRNs under one 2000D, the
		/// first two records are closed here and the third at the next HL or SE.
		/// </summary>
		protected virtual void TRN_Handler_CS( List< etElement > Elements )
		{
			try
			{
				// Call Wrap_up_CSI if there is more than 1 TRN
				mintTRN_Counter++;

				if ( mintTRN_Counter > 1 )
				{
					Wrap_up_CSI();

					// A trace that follows service lines goes back to the claim loop, so its REF
					// and DTP segments are stored at claim level.
					if ( gstrLoopID == "2220D" ) gstrLoopID = "2200D";
					else if ( gstrLoopID == "2220E" ) gstrLoopID = "2200E";

					// continue with a copy of the data kept at the first TRN
					gitemCSI = new DynamicArray( mitemTRN.StringValue );
				}
				else
				{
					mitemTRN = new DynamicArray( gitemCSI.StringValue );
				}

				// The first TRN after a subscriber or dependent name moves into the claim loop.
				if ( gstrLoopID == "2100D" ) gstrLoopID = "2200D";
				else if ( gstrLoopID == "2100E" ) gstrLoopID = "2200E";

				if ( Elements.Count > 1 )
				{
					// TRN02 to TRN04 are stored as far as present; missing ones keep whatever the
					// copied record held.
					gitemCSI.Field( (int) HipaaRecordCS.TraceNumber ).StringValue = Elements[ 1 ].DataAsString;
					if ( Elements.Count > 2 )
					{
						gitemCSI.Field( (int) HipaaRecordCS.ClaimNumber ).StringValue = Elements[ 2 ].DataAsString;
						if ( Elements.Count > 3 )
						{
							gitemCSI.Field( (int) HipaaRecordCS.TraceValue ).StringValue = Elements[ 3 ].DataAsString;
						}
					}
				}

				// Service lines of the new trace are numbered from 1 again.
				LineCounter = 0;
			}
			catch ( ArgumentOutOfRangeException )
			{
			}
		}

		protected virtual void REF_Handler_CS( List< etElement > Elements )
		{
			// Segments with fewer than two elements are ignored, as are REFs outside the claim and
			// line loops.
			if ( Elements.Count < 2 )
				return;

			switch ( gstrLoopID )
			{
				case "2200D":
				case "2200E":
					// Appends at the next subvalue position: after two earlier claim REFs the
					// count is 2, so this pair goes to position 3. Both fields use the same
					// position, so they stay parallel.
					int countInfo = gitemCSI.Value( (int) HipaaRecordCS.DetailInfoQual, 1 ).count + 1;
					gitemCSI.SubValue( (int) HipaaRecordCS.DetailInfoQual, 1, countInfo ).StringValue = Elements[ 0 ].DataAsString; 
					gitemCSI.SubValue( (int) HipaaRecordCS.DetailInfoValue, 1, countInfo ).StringValue = Elements[ 1 ].DataAsString;
					break;

				case "2220D":
				case "2220E":
				
					if ( Elements[ 0 ].DataAsString == "FJ" || Elements[ 0 ].DataAsString == "6R" )
					{
						// Stored at the current service line's value position, so it relies on the
						// preceding SVC.
						gitemCSI.Value( (int) HipaaRecordCS.LineItemControlNumber, LineCounter ).StringValue = Elements[ 1 ].DataAsString;
					}

					if ( Elements[ 0 ].DataAsString == "XZ" )
					{
						gitemCSI.Value( (int) HipaaRecordCS.PharmacyPrescriptionNumber, LineCounter ).StringValue = Elements[ 1 ].DataAsString;
					}

					break;
			
			}
		}

		public virtual void AMT_Handler_CS( List< etElement > Elements )
		{
			try
			{
				// Only the T3 amount is kept, converted by Iconv with MR2 into ClaimChargeAmount;
				// other qualifiers are ignored.
				if ( Elements[ 0 ].DataAsString == "T3" )
				{
					gitemCSI.Iconv( Elements[ 1 ].DataAsString, "MR2", (int) HipaaRecordCS.ClaimChargeAmount );
				}
			}
			catch ( ArgumentOutOfRangeException )
			{
			}
		}

		/// <summary>
		/// Keeps only qualifiers 232 and 472. Elements[1] is the format code handed to DateFormat,
		/// and the result is split on a hyphen into a from part and a to part.
		/// </summary>
		public virtual void DTP_Handler_CS( List< etElement > Elements )
		{
			try
			{
				string dtpQualifier = Elements[ 0 ].DataAsString;

				if ( dtpQualifier != "232" && dtpQualifier != "472" )
				{
					return;
				}

				string date = StringFunc.DateFormat( Elements[ 2 ].DataAsString, Elements[ 1 ].DataAsString );

				switch ( gstrLoopID )
				{
					// At claim level the dates fill single claim fields; at line level they fill
					// the value for LineCounter.
					case "2200D":
					case "2200E":
					
						gitemCSI.Iconv( StringFunc.Range( date, 1, "-" ), "D", (int) HipaaRecordCS.ClaimServiceDateFrom );
						gitemCSI.Iconv( StringFunc.Range( date, 2, "-" ), "D", (int) HipaaRecordCS.ClaimServiceDateTo );
						break;

					case "2220D":
					case "2220E":
					
						gitemCSI.Iconv( StringFunc.Range( date, 1, "-" ), "D", (int) HipaaRecordCS.ServiceDateFrom, LineCounter );
						gitemCSI.Iconv( StringFunc.Range( date, 2, "-" ), "D", (int) HipaaRecordCS.ServiceDateTo, LineCounter );
						break;
				}
			}
			catch ( ArgumentOutOfRangeException )
			{
			}
		}

		/// <summary>
		/// Each SVC opens a new service line: the loop moves to line level and LineCounter
		/// advances, so the first SVC of a trace fills position 1.
		/// </summary>
		protected virtual void SVC_Handler_CS( List< etElement > Elements )
		{
			try
			{
				if ( gstrLoopID == "2200D" ) gstrLoopID = "2220D";
				if ( gstrLoopID == "2200E" ) gstrLoopID = "2220E";

				LineCounter++;

				// Composite separators become the Unidata.SVM mark, so each component lands in its
				// own subvalue.
				gitemCSI.Value( (int) HipaaRecordCS.LineProcedureCode, LineCounter ).StringValue = (Elements[ 0 ].DataAsString).Replace( ChParserSubElementSeparator, Convert.ToChar( Unidata.SVM ) );
				gitemCSI.Iconv( Elements[ 1 ].DataAsString, "MR2", (int) HipaaRecordCS.LineAmountTotal, LineCounter );

				if ( Elements.Count > 3 )
					gitemCSI.Value( (int) HipaaRecordCS.LineRevenueCode, LineCounter ).StringValue = Elements[ 3 ].DataAsString;

				if ( Elements.Count > 6 )
				{
					string unitCount = Elements[ 6 ].DataAsString;
					// An empty SVC07 becomes 1; when the segment ends before SVC07, the unit count
					// is left unset.
					if ("" == unitCount)
					{
						unitCount = "1";
					}
					gitemCSI.Value( (int) HipaaRecordCS.LineUnitCount, LineCounter ).StringValue = unitCount;
				}
			}
			catch ( ArgumentOutOfRangeException )
			{
			}
		}

		/// <summary>
		/// Closes gitemCSI as a finished record. A stop request is passed on to the parser and
		/// nothing is emitted, and nothing is emitted either when CheckLimits reports true for the
		/// current count. Otherwise the record gets the next number as its ItemID and the version,
		/// listeners are told, and its serialized text is stored. Any exception is logged and
		/// swallowed, so the caller carries on.
		/// </summary>
		protected virtual void Wrap_up_CSI( bool transactionEnd = false, bool resetClaimInfo = false )
		{
			if ( Stop )
			{
				parser.Configuration.Stop = true;
				return;
			}

			try
			{
				if ( CheckLimits( RecordCounter ) ) return;

				gitemCSI.ItemID = ( ++RecordCounter ).ToString();

                gitemCSI.Field((int)HipaaRecordCS.Version).StringValue = version;
                
				// Raised before the record is stored in colCSI, so listeners see it through
				// gitemCSI.
				InvokeStatusIsReady(new StatusIsReadyEventArgs(transactionEnd));

				// Removing first keeps Add from throwing when the key already exists.
				colCSI.Remove( RecordCounter );
				colCSI.Add( RecordCounter, gitemCSI.StringValue );
				
				// Clear out the detail fields before the next record
				gitemCSI.Field( (int) HipaaRecordCS.DetailInfoQual ).StringValue = "";
				gitemCSI.Field( (int) HipaaRecordCS.DetailInfoValue ).StringValue = "";
				// Fields 119 to 133 and, below, 100 to 110 are cleared after the stored copy was
				// taken, so colCSI keeps them but any record built from this object afterwards
				// does not.
				for ( int i = 119; i <= 133; i++ )
				{
					gitemCSI.Field( i ).StringValue = "";
				}

				// Now clear the fields used for each line
				for ( int i = 100; i <= 110; i++ )
				{
					gitemCSI.Field( i ).StringValue = "";
				}
			}
			catch ( Exception e )
			{
				LogCS.Instance.ErrorMessage( e );
			}
		}
		
		public event StatusIsReadyEventHandler StatusIsReady;

		public void InvokeStatusIsReady( StatusIsReadyEventArgs e )
		{
			// With no subscribers, nothing is raised and no error occurs.
			StatusIsReady?.Invoke( this, e );
		}
	}
}
