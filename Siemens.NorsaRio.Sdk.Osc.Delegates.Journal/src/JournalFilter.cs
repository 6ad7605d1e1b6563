/*
 * Record filters numbered 0 to 4; All, Called, Outgoing and Missed alias the FILTER_ values 1 to
 * 4.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Journal
{
    public enum JournalFilter
    {
        FILTER_UNKNOWN,
        FILTER_ALL_CALLS,
        FILTER_INCOMING_CALLS,
        FILTER_OUTGOING_CALLS,
        FILTER_MISSED_CALLS,
        All = FILTER_ALL_CALLS,
        Called = FILTER_INCOMING_CALLS,
        Outgoing = FILTER_OUTGOING_CALLS,
        Missed = FILTER_MISSED_CALLS,
    }
}
