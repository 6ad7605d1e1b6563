/*
 * Wraps the base journal manager for items of the derived JournalItem type, adding record-id
 * lookups and exposing add, remove and update notifications to this assembly.
 */
namespace Siemens.OptiClient.SharedServices.JournalService
{
	public class JournalManager : Siemens.OptiClient.JournalService.JournalManager
	{
		internal bool Add(JournalItem journalitemAdd)
		{
			return base.Add(journalitemAdd);
		}

		internal void Remove(JournalItem journalitemRemove)
		{
			base.Remove(journalitemRemove);
		}

        internal JournalItem GetItemById(string sId)
		{
			// Each base item is cast to JournalItem by the foreach; null entries are skipped, the
			// first match is returned, and null means no match.
			foreach (JournalItem item in base.Items)
			{
				if (item != null && item.RecordId == sId)
				{
					return item;
				}
			}
			return null;
		}

        internal bool ContainsRecordId(string sRecordId)
		{
			// Stops at the first matching RecordId; an empty list gives false.
			foreach (JournalItem item in base.Items)
			{
				if (item.RecordId == sRecordId)
				{
					return true;
				}
			}
			return false;
		}

		internal void OnUpdateStarted()
		{
			base.OnUpdateStarted();
		}

		internal void OnUpdateFinished()
		{
			base.OnUpdateFinished();
		}
	}
}
