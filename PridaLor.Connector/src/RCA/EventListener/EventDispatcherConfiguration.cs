/*
 * Handles configuration events from the remote control connection. It ignores null events, events
 * that are not ConfigurationEvent, and events for any plugin other than OutlookCalendarPlugin. A
 * reply to a PUT either clears the local configuration and raises OnPutExternalConfiguration with
 * true, or only logs an error. Any other event has its plugin configuration parsed by RCAClient,
 * stored there, and then announced through ExternalConfigurationUpdated.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using System.Collections.Generic;

namespace PridaLor.Connector.RCA.EventListener
{
    internal class EventDispatcherConfiguration : Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing.EventDispatcher
    {
        private LogDispatcher log = LogDispatcher.Instance;

        public void dispatchEvent(Event evt)
        {
            if (evt == null)
                return;
            if (!(evt is ConfigurationEvent))
                return;
            ConfigurationEvent cEvt = evt as ConfigurationEvent;
            log.debug("Received a ConfigurationEvent: {0}", cEvt.pluginName);
            if (cEvt.pluginName == "OutlookCalendarPlugin")
            {
                if (cEvt.replyingToPUT)
                {
                    if (cEvt.putSucceeded)
                    {
                        // The local configuration is cleared before the event is raised, so
                        // handlers already see it reset.
                        ResolveConnector.Instance.LocalConfiguration = null;
                        ResolveConnector.Instance.TriggerOnPutExternalConfiguration(true);
                    }
                    else
                    {
                        // On a failed PUT no event is raised; only this error is logged.
                        log.error("put external configuration failed {0}", cEvt.pluginName);
                    }
                    // A PUT reply never falls through to parse pluginConfiguration, even if it
                    // carries one.
                    return;
                }

                if (cEvt.pluginConfiguration != null)
                {
                    Dictionary<string, byte[]> props = RCAClient.ParseExternalConfiguration(cEvt.pluginConfiguration);
                    // The parsed settings are stored before the update event fires, so listeners
                    // run after the store.
                    RCAClient.Instance.SetExternalConfiguration(props);
                    ResolveConnector.Instance.TriggerExternalConfigurationUpdated();
                }
                else
                {
                    // Without configuration data nothing is stored and no update event is raised.
                    log.warning("null pluginConfiguration in event data");
                }
            }
        }

    }
}
