/*
 * Holds the unread missed-call count that JournalInformationTask fills in and hands to its
 * listener.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Journal;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	public class JournalInformationTaskData
	{
		private int numberOfUnreadMissedCalls;

		public void setNumberOfUnreadMissedCalls(int numberOfUnreadMissedCalls)
		{
			this.numberOfUnreadMissedCalls = numberOfUnreadMissedCalls;
		}

		public int getNumberOfUnreadMissedCalls()
		{
			return this.numberOfUnreadMissedCalls;
		}
	}
}
