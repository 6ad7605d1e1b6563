/*
 * Listens for license events. Null events and events that are not LicenseEvent are ignored. A
 * LicenseEvent is only written to the debug log, and no other action follows.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;

namespace PridaLor.Connector.RCA.EventListener
{

	internal class EventDispatcherLicense : Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing.EventDispatcher
	{
		private LogDispatcher log = LogDispatcher.Instance;

		public void dispatchEvent(Event evt)
		{
			if (evt == null)
				return;
			if (!(evt is LicenseEvent))
				return;
			LicenseEvent lEvt = evt as LicenseEvent;
			log.debug("Received a LicenseEvent: {0}", lEvt);
		}
	}
}
