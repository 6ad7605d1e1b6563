/*
 * Inherits registration and snapshot-based dispatch from AbstractEventProcessor without adding
 * members.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing
{
    class ConferenceEventProcessor : AbstractEventProcessor
    {
        public ConferenceEventProcessor() { }
    }
}
