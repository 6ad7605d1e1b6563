/*
 * Converts the SDK journal filter into the remote-control filter used by record queries and by
 * deletion by filter.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Journal
{
    using Siemens.OptiClient.RemoteControlObjects;

    /// <summary>
    /// Representing an JournalFilterMapper
    /// </summary>
    public class JournalFilterMapper
    {
        /// <summary>
        /// Map to OptiClient Object
        /// </summary>
        /// <param name="apiJournalFilter">api journal filter</param>
        /// <returns>odc journal filter</returns>
        internal static JournalFilter mapToODCObject(Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalFilter apiJournalFilter)
        {
            // Every branch of the switch assigns res, so this starting value is the same fallback
            // the default branch gives.
            JournalFilter res = JournalFilter.UNREAD;

            switch (apiJournalFilter)
            {
                case Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalFilter.All: res = JournalFilter.ALL; break;
                case Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalFilter.Called: res = JournalFilter.CALLED; break;
                case Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalFilter.Outgoing: res = JournalFilter.OUTGOING; break;
                case Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalFilter.Missed: res = JournalFilter.MISSED; break;
                // Any API filter other than the four named cases becomes UNREAD, for example a
                // value cast from an unlisted number.
                default: res = JournalFilter.UNREAD; break;
            }
            return res;
        }
    }
}
