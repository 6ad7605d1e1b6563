/*
 * Passes lifecycle events to ConnectionListener. Null events and events that are not
 * LifecycleEvent are dropped.
 */
using PridaLor.Connector.RCA.Lifecycle;
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;

namespace PridaLor.Connector.RCA.EventListener
{
	/*
     * This is a listener for LifecycleEvents.
     */
	internal class EventDispatcherLifecycle : Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing.EventDispatcher
	{
		private LogDispatcher log = LogDispatcher.Instance;

		public void dispatchEvent(Event evt)
		{
			if (evt == null)
				return;
			if (!(evt is LifecycleEvent))
				return;
			// With a dynamic argument, the dispatch_event_dynamically call is bound at runtime
			// against the event's concrete type.
			dynamic l = evt;
			try
			{
				ConnectionListener.dispatch_event_dynamically(l);
			}
			catch
			{
				// Every exception from the dispatch is caught here, not only binding failures, and
				// each gets this same warning.
				log.warning("Received an unknown type of event: cannot dispatch.");
			}
		}
	}
}
