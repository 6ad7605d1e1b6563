/*
 * Builds SDK journal records from remote-control records, singly or as arrays. Caller infos, call
 * type and direction go through CallerInfoMapper, CallTypeMapper and CallDirectionMapper, and the
 * remaining fields are copied unchanged. A null array becomes an empty one, so journal query
 * results and record-added events always get an array back.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Journal
{
    using Siemens.OptiClient.RemoteControlObjects;

    /// <summary>
    /// Representing an JournalRecordMapper
    /// </summary>
    public class JournalRecordMapper
    {
        /// <summary>
        /// Map to API Object
        /// </summary>
        /// <param name="odcJournalRecord">odc journal record</param>
        /// <returns>Siemens journal record object</returns>
        internal static Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalRecord mapToAPIObject(JournalRecord odcJournalRecord)
        {
            // The arguments are positional and must keep the order of the JournalRecord
            // constructor; swapping deviceB and deviceC, for example, would compile but mix them
            // up. A null source record throws NullReferenceException, while a null caller info
            // array becomes an empty array.
            return new Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalRecord(CallerInfoMapper.mapToAPIObject(odcJournalRecord.callerInfoB),
				CallerInfoMapper.mapToAPIObject(odcJournalRecord.callerInfoC),
				odcJournalRecord.callGroupId,
				odcJournalRecord.callId,
				CallTypeMapper.mapToAPIObject(odcJournalRecord.callType),
				odcJournalRecord.createdTime,
				odcJournalRecord.deviceA,
				odcJournalRecord.deviceB,
				odcJournalRecord.deviceC,
				CallDirectionMapper.mapToAPIObject(odcJournalRecord.direction),
				odcJournalRecord.duration,
				odcJournalRecord.recordId,
				odcJournalRecord.intDevB,
				odcJournalRecord.intDevC);
        }

        /// <summary>
        /// Map to API Object
        /// </summary>
        /// <param name="odcJournalRecords">odc journal records object</param>
        /// <returns>Siemens journal records object</returns>
        internal static Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalRecord[] mapToAPIObject(JournalRecord[] odcJournalRecords)
        {
            if (odcJournalRecords != null)
            {
                // For this one-dimensional array GetLength(0) equals Length; for three source
                // records, for example, the result has three slots filled at indices 0 to 2.
                int length = odcJournalRecords.GetLength(0);
                Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalRecord[] res = new Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalRecord[length];
                for (int i = 0; i < length; ++i)
                {
                    // Each element goes through the single-record overload, so a null element
                    // throws NullReferenceException there.
                    res[i] = mapToAPIObject(odcJournalRecords[i]);
                }
                return res;
            }
            else
            {
                // An empty array stands in for null, so callers can always iterate the result.
                return new Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalRecord[0];
            }
        }        
    }
}
