/*
 * Adds nothing to AbstractEventProcessor; each instance keeps its own dispatcher list and forwards
 * events to it unchanged.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;



namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing
{
    class CallControlEventProcessor : AbstractEventProcessor
    {
        public CallControlEventProcessor() { } //Default constructor
    }
}
