/*
 * Adapts the base journal manager to the servlet journal's own item type, adding lookup by record
 * id and opening add, remove and update notifications to this assembly. Both lookups walk
 * base.Items in order and stop at the first match.
 */
namespace Elmerio.OptiClient.ServletServices.JournalService
{
	using Siemens.Runtime;
	using Siemens.Diagnostics;
	using Siemens.OptiClient.Base;
	using Siemens.OptiClient.Windows;
	using Siemens.OptiClient.Config;
	using Siemens.OptiClient.Serialization;
	using global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto;


	/// <summary>
	/// This class represents the journal manager. The journal manager provides all
	/// actual journal items that were retrieved from the phonesystem (PridaLor).
	/// </summary>
	public class JournalManager: Siemens.OptiClient.JournalService.JournalManager
	{
	  internal bool Add(JournalItem journalitemAdd)
	  {
	    return base.Add(journalitemAdd);
	  }

    internal void Remove(JournalItem journalitemRemove)
    {
      base.Remove(journalitemRemove);
    }

	  /// <summary>
	  /// Null entries are skipped, and null comes back when no item has the id, so callers must
	  /// check the result.
	  /// </summary>
	  internal JournalItem GetItemById(string sId)
	  {
	    foreach (JournalItem journalitem in base.Items)
	    {
		    if (journalitem != null)
		    {
          if (journalitem.RecordId == sId)
          {
            return journalitem;
          }
		    }
	    }

	    return null;
	  }

    internal bool ContainsRecordId(string sRecordId)
    {
      foreach (JournalItem journalitem in base.Items)
      {
        if (journalitem.RecordId == sRecordId)
        {
          return true;
        }
      }
      return false;
    }
	 
    /// <summary>
    /// These internal pass-throughs let code in this assembly raise the base class's update
    /// notifications.
    /// </summary>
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
