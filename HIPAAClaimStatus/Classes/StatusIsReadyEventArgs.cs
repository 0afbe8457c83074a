/*
 * Carries whether a finished record is the last of its transaction.
 */
using System;

namespace HIPAAClaimStatus.Classes
{
	public class StatusIsReadyEventArgs : EventArgs
	{
		public bool IsTransactionEnd;

		public StatusIsReadyEventArgs(bool isTransactionEnd)
		{
			IsTransactionEnd = isTransactionEnd;
		}
	}
}
