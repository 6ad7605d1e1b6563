/*
 * Sends journal queries and deletions through the shared WebRequestHandler under "journal" paths
 * and turns the JSON replies into JournalEntry arrays. Each method traces entry and exit in a
 * finally block. The query methods keep the raw JSON in a variable outside the try, so both the
 * exit trace and the JsonException message can show it. Malformed JSON is rethrown as
 * IxdefenServletConnectorException. The two filtered queries map no-content and not-modified
 * outcomes to an empty array.
 */
using System;
using System.Linq;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

using Newtonsoft.Json;
using ServletConnector.Exceptions;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    public class JournalConnector : IJournalConnector
    {
        private readonly WebRequestHandler _reqHandler;

        public JournalConnector(WebRequestHandler reqHandler)
        {
            _reqHandler = reqHandler;
        }

        /// <summary>
        /// Sends DELETE to the journal root path with no body and no id, whereas
        /// DeleteJournalRecord appends /id/ and the record id.
        /// </summary>
        public void DeleteAllJournalRecords()
        {
            Logger.Trace(">>> DeleteAllJournalRecords");

            try
            {
                _reqHandler.TriggerDeleteRequestStringResponse("journal", null /* no data */);
            }
            finally
            {
                Logger.Trace("<<< DeleteAllJournalRecords");
            }
        }

        public void DeleteJournalRecord(string recordId)
        {
            Logger.Trace(">>> DeleteJournalRecord <{0}>", recordId);

            try
            {
                _reqHandler.TriggerDeleteRequestStringResponse("journal/id/" + recordId, null /* no data */);
            }
            finally
            {
                Logger.Trace("<<< DeleteJournalRecord <{0}>", recordId);
            }
        }

        /// <summary>
        /// Returns whatever array the JSON holds for the id, which may have several entries, or
        /// null when the body is the JSON null. Unlike the filtered queries, no-content and
        /// not-modified outcomes are not caught here, so they reach the caller.
        /// </summary>
        public JournalEntry[] GetJournalRecordById(string recordId)
        {
            Logger.Trace(">>> GetJournalRecordById <{0}>", recordId);
            string json = "";
            try
            {
                json = _reqHandler.TriggerGetRequestStringResponse("journal/id/" + recordId);
                var journalEntries = JsonConvert.DeserializeObject<JournalEntry[]>(json);

                return journalEntries;
            }
            catch (JsonException ex)
            {
                var msg = string.Format("JsonException occured when trying to deserialize <{0}> to JournalEntry[]: <{1}>",
                    json, ex.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, ex);
            }
            finally
            {
                Logger.Trace("<<< GetJournalRecordById <{0}> -> <{1}>", recordId, json);
            }
        }

        public JournalEntry[] GetJournalRecords(JournalAction.SearchFilter filter)
        {
            Logger.Trace(">>> GetJournalRecords");
            // A null filter is replaced by one with FilterType.All and ModRec -1, so callers may
            // pass null to get the default query.
            if (filter == null)
            {
                filter = new JournalAction.SearchFilter
                {
                    Type = JournalAction.FilterType.All,
                    ModRec = -1,
                };
            }
            var json = "";
            try
            {
                json = _reqHandler.TriggerPostRequestStringResponse("journal/", filter);
                var journalEntries = JsonConvert.DeserializeObject<JournalEntry[]>(json);

                return journalEntries;
            }
            catch (JsonException ex)
            {
                var msg = string.Format("JsonException occured when trying to deserialize <{0}> to JournalEntry[]: <{1}>",
                    json, ex.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, ex);
            }
            catch (NoContentException)
            {
                // No content and not modified both come back as an empty array, so callers cannot
                // tell the two outcomes apart from the result.
                return new JournalEntry[0];
            }
            catch (NotModifiedException)
            {
                return new JournalEntry[0];
            }
            finally
            {
                Logger.Trace("<<< GetJournalRecords -> <{0}>", json);
            }
        }

        public JournalEntry[] GetJournalRecordsByContactIds(JournalAction.GetJournalEntriesByContactIds contactIdsFilter)
        {
            Logger.Trace(">>> GetJournalRecordsByContactIds");
            // A null filter is rejected before any request is sent, unlike GetJournalRecords,
            // which substitutes a default.
            if (contactIdsFilter == null)
            {
                throw new ArgumentException("Parameter must not be null", "contactIdsFilter");
            }
            var json = "";
            try
            {
                json = _reqHandler.TriggerPostRequestStringResponse("journal/filter/contactid", contactIdsFilter);
                var journalEntries = JsonConvert.DeserializeObject<JournalEntry[]>(json);

                return journalEntries;
            }
            catch (JsonException ex)
            {
                var msg = string.Format("JsonException occured when trying to deserialize <{0}> to JournalEntry[]: <{1}>",
                    json, ex.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, ex);
            }
            catch (NoContentException)
            {
                return new JournalEntry[0];
            }
            catch (NotModifiedException)
            {
                return new JournalEntry[0];
            }
            finally
            {
                Logger.Trace("<<< GetJournalRecordsByContactIds -> <{0}>", json);
            }
        }

        /// <summary>
        /// One NLog logger shared by all instances, used for the Trace lines and the Warn messages.
        /// </summary>
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
