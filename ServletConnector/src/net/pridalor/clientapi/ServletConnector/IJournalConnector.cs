using System;
using System.Linq;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using Newtonsoft.Json;
using ServletConnector.Exceptions;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// What JournalConnector offers to the users of IxdefenServletConnector; one method a request.
    /// </summary>
    public interface IJournalConnector
    {
        void DeleteAllJournalRecords();

        void DeleteJournalRecord(string recordId);

        JournalEntry[] GetJournalRecordById(string recordId);

        JournalEntry[] GetJournalRecords(JournalAction.SearchFilter filter);

        JournalEntry[] GetJournalRecordsByContactIds(JournalAction.GetJournalEntriesByContactIds contactIdsFilter);
    }
}
