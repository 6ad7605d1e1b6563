/*
 * Defines one media state, UNKNOWN_MEDIA_STATE_UNKNOWN with id 9000, and the private constructor
 * keeps it the only instance.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

public class UnknownMediaState : MediaState
{
    public const int UNKNOWN_MEDIA_STATE_UNKNOWN_ID = 9000;

    public static UnknownMediaState UNKNOWN_MEDIA_STATE_UNKNOWN = new UnknownMediaState(9000, "UNKNOWN_MEDIA_STATE_UNKNOWN");

    private UnknownMediaState(int id, string name)
        : base(id, name)
    {
    }
}
