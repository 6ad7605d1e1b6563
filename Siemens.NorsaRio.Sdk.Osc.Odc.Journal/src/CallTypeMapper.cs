/*
 * Converts the remote-control call type into the SDK journal call type for each journal record
 * handed to API callers. The conversion is a fixed one-to-one table of nine named cases, and every
 * other value falls back to Unknown.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Journal
{
    using Siemens.OptiClient.RemoteControlObjects;

    /// <summary>
    /// Representing CallTypeMapper Class
    /// </summary>
    public class CallTypeMapper
    {
        /// <summary>
        /// Map to API object
        /// </summary>
        /// <param name="odcCallType">odc call type</param>
        /// <returns>Siemens call type</returns>
        internal static Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallType mapToAPIObject(CallType odcCallType)
        {
            // Each case returns directly, so the order of the cases has no effect; adding a source
            // value only needs one more case here.
            switch (odcCallType)
            {
                case CallType.INT_NORMAL:
                    return Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallType.Internal;
                case CallType.INT_REDIRECTED:
                    return Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallType.InternalRedirected;
                case CallType.LOCAL:
                    return Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallType.Local;
                case CallType.LOCAL_CONFERENCE:
                    return Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallType.LocalConference;
                case CallType.PUBLIC_INCOMING:
                    return Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallType.PublicIncoming;
                case CallType.PUBLIC_OUTGOING:
                    return Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallType.PublicOutgoing;
                // PUBSIGNALED has no direction in its name but maps to the incoming signaled
                // variant.
                case CallType.PUBSIGNALED:
                    return Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallType.PublicIncomingSignaled;
                case CallType.QBE:
                    return Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallType.QBE;
                case CallType.QUEUE:
                    return Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallType.Queue;
                // Unlisted source values map to Unknown rather than throwing, so a record with an
                // unexpected type still reaches the caller.
                default:
                    return Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallType.Unknown;
            }
        }
    }
}
