/*
 * Scopes of a journal deletion, numbered 0 (DELETIONSCOPE_LIST) to 3 (Unknown).
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Journal
{
    public enum DeletionScope
    {
        DELETIONSCOPE_LIST ,
        DELETIONSCOPE_FILTER,
        DELETIONSCOPE_ALL,
        Unknown,
    }
}
