/*
 * Converts the remote-control journal query result into the SDK result, mapping its records
 * through JournalRecordMapper. The output always has a non-null record array, so callers never
 * need to check it for null.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Journal
{
    using Siemens.OptiClient.RemoteControlObjects;

    /// <summary>
    /// Representing an JournalQueryResultMapper
    /// </summary>
    public class JournalQueryResultMapper
    {
        /// <summary>
        /// Map to API object
        /// </summary>
        /// <param name="odcResult">odc result</param>
        /// <returns>Siemens journal query result</returns>
        internal static Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalQueryResult mapToAPIObject(JournalQueryResult odcResult)
        {
            if (odcResult != null)
            {    
                // A null record list becomes an empty array, while status and lastModified are
                // still copied from the source.
                if (odcResult.records != null)
                {
                    return new Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalQueryResult(odcResult.status, odcResult.lastModified, JournalRecordMapper.mapToAPIObject(odcResult.records));
                }
                else
                {
                    return new Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalQueryResult(odcResult.status, odcResult.lastModified, new Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalRecord[0]);
                }
            }
            else
            {
                // A missing result becomes status -1, lastModified 0 and no records, which is what
                // both the blocking and the callback paths receive.
                return new Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalQueryResult(-1, 0, new Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalRecord[0]);
            }
        }
    }
}
