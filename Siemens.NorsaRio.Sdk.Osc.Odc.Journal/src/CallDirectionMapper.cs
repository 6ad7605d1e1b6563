/*
 * Converts a remote-control call direction into the SDK journal call direction when journal
 * records are turned into API objects.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Journal
{
    using Siemens.OptiClient.RemoteControlObjects;

    /// <summary>
    /// Representing a CallDirectionMapper
    /// </summary>
    public class CallDirectionMapper
    {
        /// <summary>
        /// Map to API object
        /// </summary>
        /// <param name="odcCallDirection">odc call direction</param>
        /// <returns>Siemens call direction</returns>
        internal static Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallDirection mapToAPIObject(CallDirection odcCallDirection)
        {
            switch (odcCallDirection)
            {
                case CallDirection.INCOMING:
                    return Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallDirection.Incoming;
                case CallDirection.OUTGOING:
                    return Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallDirection.Outgoing;
                // Any source value other than INCOMING or OUTGOING becomes Internal, so an
                // unexpected direction is reported as internal instead of raising an error.
                default:
                    return Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallDirection.Internal;
            }
        }
    }
}
