/*
 * Lists the custom options for claim status records: four read a fixed field of the record by its
 * HipaaRecordCS index, and the service date option builds its text through GetServiceDate from the
 * claim's from and to dates.
 */
using System.Collections.Generic;
using DynamicArrayNamespace;
using HIPAAUtilities.Print;

namespace HIPAAClaimStatus.Classes {
	internal class CustomOptionsCS : CustomOptions {
		public CustomOptionsCS() : base( RegistryCS.GetRegistryWrapper(), "ImageID" ) {
		}

		protected override List< CustomOption > SetOptions() {

			var optionsList = new List< CustomOption >();

			optionsList.Add( new CustomOption( "Claim Status TRN - TRN_02", (int) HipaaRecordCS.TraceNumber ) );
			optionsList.Add( new CustomOption( "Subscriber ID - NM1_09", (int) HipaaRecordCS.SubID ) );
			optionsList.Add( new CustomOption( "Subscriber Last Name - NM1_03", (int) HipaaRecordCS.SubLastName ) );
			optionsList.Add( new CustomOption( "Dependent Last Name - NM1_03", (int) HipaaRecordCS.DepLastName ) );
			// Passed as a method, so the text is computed for each record rather than read from
			// one field.
			optionsList.Add( new CustomOption( "Service Date - DTP*472", GetServiceDate ) );

			return optionsList;
		}

		/// <summary>
		/// Shows from-to when both dates exist, only from when "to" is empty, and an empty string
		/// when "from" is empty.
		/// </summary>
		public string GetServiceDate( DynamicArray arr ) {

			// Only the stored from date is tested first, so a record with a to date but no from
			// date gives an empty string.
			if ( !string.IsNullOrEmpty( arr.Field( (int) HipaaRecordCS.ClaimServiceDateFrom ).StringValue ) ) {

				if ( !string.IsNullOrEmpty( arr.Field( (int) HipaaRecordCS.ClaimServiceDateTo ).StringValue ) ) {
				
					// Both dates go through the same "YYYYMMDD" output conversion and are joined
					// with a dash.
					return arr.Oconv( "YYYYMMDD", (int) HipaaRecordCS.ClaimServiceDateFrom ) + "-" + arr.Oconv( "YYYYMMDD", (int) HipaaRecordCS.ClaimServiceDateTo );
				}
				else  {
				
					return arr.Oconv( "YYYYMMDD", (int) HipaaRecordCS.ClaimServiceDateFrom );
				}
			}

			return string.Empty;
		}
	}
}
