/*
 * Event processor that adds nothing to AbstractEventProcessor's dispatcher fan-out.
 */
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing
{
    class BComEventProcessor : AbstractEventProcessor
    {
        public BComEventProcessor() { } //Default constructor 
    }
}
