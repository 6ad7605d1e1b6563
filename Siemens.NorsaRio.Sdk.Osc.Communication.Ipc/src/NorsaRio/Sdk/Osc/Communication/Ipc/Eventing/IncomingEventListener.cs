/*
 * Routes each Event from the event handler to the processor chosen by EventProcessorFactory's
 * runtime-type match; events without a registered processor are dropped.
 */
using Siemens.OptiClient.RemoteControlObjects;
using System.Runtime;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using PridaLor.Logger;


namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing
{
    internal class IncomingEventListener : EventListener
    {

        public void onEventReceived(Event evt)
        {
            EventProcessor eventProcessor = EventProcessorFactory.getProcessor((object)evt);
            if (eventProcessor != null)
            {               
                        eventProcessor.processEvent(evt);
                   
            }
        }
    }
}
