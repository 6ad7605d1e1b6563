using System;
using System.Collections.Generic;

using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.EventBrokerService;
using Siemens.Symphonia.Services.EventBrokerWebService;

using Elmerio.OptiClient.ServletServices.ServletConnector;
using Elmerio.OptiClient.ServletServices.PresenceService;
using Elmerio.OptiClient.ServletServices.EventBrokerService;
using Elmerio.OptiClient.ServletServices.Provider;

namespace Elmerio.OptiClient.ServletServices.EventBrokerService
{
    /// <summary>
    /// Classe fornisce una connessione al ServletConnector per la gestione delle sottoscrizioni di tutti gli eventi standard (Presence, TellMeWhen, ecc.)
    /// </summary>
    internal class EventBrokerManagement : IEventBrokerService
    {
        /// <summary>
        /// Trace channel tag for this class. Every dispatch method checks Trace.Active before
        /// building its enter and leave messages.
        /// </summary>
        private Trace Trace = new Trace("EVBMN");

        /// <summary>
        /// Event class keys for watch-for-availability subscribers. Subscribers register under
        /// these exact strings, and the three TMW dispatchers look their handlers up by them.
        /// </summary>
        private const string TMWOBSERVATIONSETEVENT = "com.siemens.symphonia.tmw.generated.interf.TmwObservationSetEvent";
        private const string TMWCONDITIONMETEVENT = "com.siemens.symphonia.tmw.generated.interf.TmwConditionMetEvent";
        private const string TMWTIMEEXPIREDEVENT = "com.siemens.symphonia.tmw.generated.interf.TmwTimeExpiredEvent";

        // Booleano di stato di collegamento del servizio tramite la EventBroker di Symhonia
        private bool _connected = false;
        //Riferimento di classe al Servletconnector in utics
        private ServletConnectorService _servletConnectorService = null;

        // register event handlers
        private readonly System.Collections.Generic.Dictionary<string, List<EventHandler<EventBrokerEventArgs>>> m_dictionaryEventHandlers = new System.Collections.Generic.Dictionary<string, List<EventHandler<EventBrokerEventArgs>>>();
        // register subscription infos
        private readonly Dictionary<string, SubscriptionInfo> m_dictionarySubscriptions = new Dictionary<string, SubscriptionInfo>();

        /// <summary>
        /// Istanzia la connessione, attraverso un riferimento all' Istanza della classe Servletconnector.
        /// </summary>
        /// <param name="servletConnectorService">Riferimento all' Istanza della classe Servletconnector dove ritrovarsi le socket del OCScript</param>
        internal EventBrokerManagement(ServletConnectorService servletConnectorService)
        {
            // If this is null, no connector events are wired below and IsConnected falls back to
            // the locally stored flag.
            _servletConnectorService = servletConnectorService;

            // Handlers are attached once here and never detached in this class, so this instance
            // stays reachable from the connector for the connector's lifetime.
            if (servletConnectorService != null)
            {
                servletConnectorService.PresenceChanged += new EventHandler<PresenceChangedEventArgs>(ServletConnectorService_PresenceChanged);
                servletConnectorService.UserPresenceChanged += new EventHandler<UserPresenceChangedEventArgs>(ServletConnectorService_UserPresenceChanged);
                servletConnectorService.PresencePromptRequests += new EventHandler<PresencePromptRequestsEventArgs>(ServletConnectorService_PresencePromptRequests);
                servletConnectorService.PreferredDeviceChanged += new EventHandler<PreferredDeviceChangedEventArgs>(ServletConnectorService_PreferredDeviceChanged);
                servletConnectorService.DeviceListChanged += new EventHandler<DeviceListChangedEventArgs>(ServletConnectorService_DeviceListChanged);
                servletConnectorService.TellMeWhenObservationNotification += new EventHandler<TellMeWhenObservationNotificationEventArgs>(ServletConnectorService_TellMeWhenObservationNotification);
                servletConnectorService.TellMeWhenObservationRemoved += new EventHandler<TellMeWhenObservationRemovedEventArgs>(ServletConnectorService_TellMeWhenObservationRemoved);
                servletConnectorService.TellMeWhenObservationSet += new EventHandler<TellMeWhenObservationSetEventArgs>(ServletConnectorService_TellMeWhenObservationSet);
            }
        }
        /// <summary>
        /// Quando il "Device" cambia invoco i metodi di callback 
        /// </summary>
        private void ServletConnectorService_DeviceListChanged(object sender, Elmerio.OptiClient.ServletServices.ServletConnector.DeviceListChangedEventArgs e)
        {
            // Device list changes are delivered to subscribers of the "userservice" event class,
            // the same key used for preferred device changes.
            if (Trace.Active) Trace.TWE("ServletConnectorService_DeviceListChanged");

            // The handler list is copied under the lock and invoked outside it. A subscriber can
            // then call Subscribe or UnSubscribe from inside its callback without deadlocking or
            // changing the list being enumerated.
            List<EventHandler<EventBrokerEventArgs>> listEventHanlder = null;
            //recupero la lista dei metodi
            lock (m_dictionaryEventHandlers)
            {
                if (m_dictionaryEventHandlers.ContainsKey("userservice")) // evento relativo all'UserService
                {
                    // make a copy of the event handlers to prevent access to changed handlers
                    listEventHanlder = new List<EventHandler<EventBrokerEventArgs>>(m_dictionaryEventHandlers["userservice"]);
                }
            }

            //invoco i metodi di callback
            if (listEventHanlder != null && listEventHanlder.Count > 0 && e.DeviceListChanged != null && e.DeviceListChanged.DeviceModificationType != null)
            {
                //Prima di chiamare creo una struttura conforme alla Symphonia.
                foreach (EventHandler<EventBrokerEventArgs> eventHanlder in listEventHanlder)
                {
                    // A new args object is built for each handler, so subscribers never share one
                    // event instance.
                    eventHanlder(this, CreateDeviceEventBrokerEventArgs(e.DeviceListChanged));
                }
            }
            else if (listEventHanlder != null)
            {
                // This path runs when there is no modification type. It sends a
                // NamedDeviceListUpdateEvent instead of a create, delete or update event. With an
                // empty handler list the loop simply does nothing.
                foreach (EventHandler<EventBrokerEventArgs> eventHanlder in listEventHanlder)
                {
                    eventHanlder(this, UpdateNamedDeviceListEventBrokerEventArgs(e));
                }
            }

            if (Trace.Active) Trace.TWL("ServletConnectorService_DeviceListChanged");
        }

        /// <summary>
        /// Metodo di creazione degli oggetti di ritorno UpdateNamedDeviceListEventBrokerEventArgs
        /// </summary>
        /// <param name="e">Parametro deviceList degli eventi di ritorno (Servlet)</param>
        /// <returns>ritorna la struttura Symphonia, UpdateNamedDeviceListEventBrokerEventArgs</returns>
        private EventBrokerEventArgs UpdateNamedDeviceListEventBrokerEventArgs(Elmerio.OptiClient.ServletServices.ServletConnector.DeviceListChangedEventArgs e)
        {
            // namedDeviceList receives only the device id. It stays null when the event or its
            // device is missing.
            NamedDeviceListUpdateEvent nDlUpdateEvent = new NamedDeviceListUpdateEvent();
            if (e.DeviceListChanged!=null && e.DeviceListChanged.Device!=null)
                nDlUpdateEvent.namedDeviceList = e.DeviceListChanged.Device.Id;
            else
                nDlUpdateEvent.namedDeviceList = null;

            nDlUpdateEvent.userIdentityDTO = null;
            return new EventBrokerEventArgs(nDlUpdateEvent);
        }

        /// <summary>
        /// Metodo di cretazione di una classe DeviceEvent
        /// </summary>
        private EventBrokerEventArgs CreateDeviceEventBrokerEventArgs(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserEvent.DeviceListChangedEvent deviceListChanged)
        {
            // The DTO is built before the switch, so every modification type carries the same
            // converted device.
            Siemens.Symphonia.Services.EventBrokerWebService.DeviceDTO deviceDTO = PridaLorWebService.CreateEventBrokerDeviceDTO(deviceListChanged.Device);
            switch (deviceListChanged.DeviceModificationType)
            {
                case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserEvent.DeviceModType.Added:
                    return new EventBrokerEventArgs(new Siemens.Symphonia.Services.EventBrokerWebService.DeviceCreateEvent()
                    {
                        deviceDTO = deviceDTO,
                        userIdentityDTO = null
                    });
                case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserEvent.DeviceModType.Deleted:
                    return new EventBrokerEventArgs(new Siemens.Symphonia.Services.EventBrokerWebService.DeviceDeleteEvent()
                    {
                        deviceDTO = deviceDTO,
                        userIdentityDTO = null
                    });
                case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserEvent.DeviceModType.Modified:
                    return new EventBrokerEventArgs(new Siemens.Symphonia.Services.EventBrokerWebService.DeviceUpdateEvent() 
                    {
                        deviceDTO = deviceDTO,
                        userIdentityDTO = null
                    });
            }

            // A modification type outside ADDED, REMOVED and CHANGED yields args wrapping null,
            // and handlers still receive it.
            return new EventBrokerEventArgs(null);
        }

        /// <summary>
        /// Quando il "PreferredDevice" cambia invoco i metodi di callback 
        /// </summary>
        private void ServletConnectorService_PreferredDeviceChanged(object sender, Elmerio.OptiClient.ServletServices.ServletConnector.PreferredDeviceChangedEventArgs e)
        {
            // Only the inbound preferred device is forwarded. Events without
            // PreferredDeviceSettings are dropped silently.
            if (Trace.Active) Trace.TWE("ServletConnectorService_PreferredDeviceChanged");

            List<EventHandler<EventBrokerEventArgs>> listEventHanlder = null;
            //recupero la lista dei metodi
            lock (m_dictionaryEventHandlers)
            {
                if (m_dictionaryEventHandlers.ContainsKey("userservice")) // evento relativo all'UserService
                {
                    // make a copy of the event handlers to prevent access to changed handlers
                    listEventHanlder = new List<EventHandler<EventBrokerEventArgs>>(m_dictionaryEventHandlers["userservice"]);
                }
            }

            //invoco i metodi di callback
            if (listEventHanlder != null && listEventHanlder.Count > 0 && e.PreferredDeviceChanged != null && e.PreferredDeviceChanged.PreferredDeviceSettings != null)
            {
                //Prima di chiamare creo una struttura conforme alla Symphonia.
                foreach (EventHandler<EventBrokerEventArgs> eventHanlder in listEventHanlder)
                {
                    eventHanlder(this, CreatePreferredDeviceChangeEventBrokerEventArgs(e.PreferredDeviceChanged));
                }
            }

            if (Trace.Active) Trace.TWL("ServletConnectorService_PreferredDeviceChanged");
        }

        /// <summary>
        /// Metodo di cretazione di una classe PreferredDeviceChangeEvent
        /// </summary>
        private EventBrokerEventArgs CreatePreferredDeviceChangeEventBrokerEventArgs(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserEvent.PreferredDeviceChangedEvent preferredDeviceChanged)
        {
            PreferredDeviceChangeEvent pdcEvent = new PreferredDeviceChangeEvent();
            // The caller has already checked that PreferredDeviceSettings is not null before this
            // is reached.
            pdcEvent.deviceDTO = PridaLorWebService.CreateEventBrokerDeviceDTO(preferredDeviceChanged.PreferredDeviceSettings.InBoundPreferredDevice);
            pdcEvent.userIdentityDTO = null;
            
            // The raw connector event is passed along with the converted one, so subscribers can
            // read fields the converted event lacks.
            return new EventBrokerEventArgs(pdcEvent, preferredDeviceChanged);
        }

        /// <summary>
        /// Quando è richiesta la modifica di presenza automatica invoco i metodi di callback 
        /// </summary>
        private void ServletConnectorService_PresencePromptRequests(object sender, Elmerio.OptiClient.ServletServices.ServletConnector.PresencePromptRequestsEventArgs e)
        {
            if (Trace.Active) Trace.TWE("ServletConnectorService_PresencePromptRequests");

            List<EventHandler<EventBrokerEventArgs>> listEventHanlder = null;
            //recupero la lista dei metodi
            lock (m_dictionaryEventHandlers)
            {
                // Prompt requests reach only subscribers of "V2PresencePromptingEvent".
                if (m_dictionaryEventHandlers.ContainsKey("V2PresencePromptingEvent")) // evento relativo alla presenza automatica
                {
                    // make a copy of the event handlers to prevent access to changed handlers
                    listEventHanlder = new List<EventHandler<EventBrokerEventArgs>>(m_dictionaryEventHandlers["V2PresencePromptingEvent"]);
                }
            }

            //invoco i metodi di callback
            if (listEventHanlder != null && listEventHanlder.Count > 0 && e.PresencePromptRequests != null && e.PresencePromptRequests.PromptRequests != null)
            {
                //Prima di chiamare creo una struttura conforme alla Symphonia.
                foreach (EventHandler<EventBrokerEventArgs> eventHanlder in listEventHanlder)
                {
                    // For each handler, one event is raised per prompt request. With 2 handlers
                    // and 3 requests, 6 calls are made: handler order first, then request order.
                    foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserEvent.PresencePromptRequests.PresenceDto promptRequest in e.PresencePromptRequests.PromptRequests)
                    {
                        eventHanlder(this, CreatePresencePromptingEventBrokerEventArgs(promptRequest));
                    }
                }
            }

            if (Trace.Active) Trace.TWL("ServletConnectorService_PresencePromptRequests");
        }

        /// <summary>
        /// Metodo di cretazione di una classe V2PresencePromptingEvent
        /// </summary>
        private EventBrokerEventArgs CreatePresencePromptingEventBrokerEventArgs(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserEvent.PresencePromptRequests.PresenceDto promptRequest)
        {
            V2PresencePromptingEvent presencePromptingEvent = new V2PresencePromptingEvent();
            presencePromptingEvent.subscriber = promptRequest.Presenceuid;
            // The presentity is always empty here. Only the subscriber id comes from the prompt
            // request.
            presencePromptingEvent.presentity = String.Empty;

            return new EventBrokerEventArgs(presencePromptingEvent);
        }

        /// <summary>
        /// Quando un osservatore riceve una notifica invoco i metodi di callback 
        /// </summary>
        private void ServletConnectorService_TellMeWhenObservationNotification(object sender, Elmerio.OptiClient.ServletServices.ServletConnector.TellMeWhenObservationNotificationEventArgs e)
        {
            if (Trace.Active) Trace.TWE("ServletConnectorService_TellMeWhenObservationNotification");

            List<EventHandler<EventBrokerEventArgs>> listEventHanlder = null;
            //recupero la lista dei metodi
            lock (m_dictionaryEventHandlers)
            {
                // Condition-met notifications reach only subscribers of the condition-met class.
                if (m_dictionaryEventHandlers.ContainsKey(TMWCONDITIONMETEVENT)) // evento relativo al TMW
                {
                    // make a copy of the event handlers to prevent access to changed handlers
                    listEventHanlder = new List<EventHandler<EventBrokerEventArgs>>(m_dictionaryEventHandlers[TMWCONDITIONMETEVENT]);
                }
            }

            //invoco i metodi di callback
            if (listEventHanlder != null && listEventHanlder.Count > 0 && e.ObservationNotification !=null)
            {
                //Prima di chiamare creo una struttura conforme alla Symphonia.
                foreach (EventHandler<EventBrokerEventArgs> eventHanlder in listEventHanlder)
                {
                    eventHanlder(this, CreateTmwConditionMetEventBrokerEventArgs(e.ObservationNotification));
                }
            }

            if (Trace.Active) Trace.TWL("ServletConnectorService_TellMeWhenObservationNotification");
        }

        /// <summary>
        /// Metodo di cretazione di una classe TmwConditionMetEvent
        /// </summary>
        private EventBrokerEventArgs CreateTmwConditionMetEventBrokerEventArgs(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.TellMeWhenEvent.ObservationNotificationEvent observationNotificationEvent)
        {
            TmwConditionMetEvent tcme = new TmwConditionMetEvent();
            tcme.observationId = observationNotificationEvent.ObservationId;
            tcme.observedUser = observationNotificationEvent.Observed;
            tcme.observingUser = observationNotificationEvent.Observer;
            // The eventCause string is the only field that tells subscribers which TMW
            // notification produced this TmwConditionMetEvent.
            tcme.eventCause = "condition met";

            return new EventBrokerEventArgs(tcme);
        }

        /// <summary>
        /// Quando un osservatore è stato impostato invoco i metodi di callback 
        /// </summary>
        private void ServletConnectorService_TellMeWhenObservationSet(object sender, Elmerio.OptiClient.ServletServices.ServletConnector.TellMeWhenObservationSetEventArgs e)
        {
            if (Trace.Active) Trace.TWE("ServletConnectorService_TellMeWhenObservationSet");

            // The list starts empty rather than null because it merges handlers from two event
            // classes. A delegate registered under both classes is called twice.
            List<EventHandler<EventBrokerEventArgs>> listEventHanlder = new List<EventHandler<EventBrokerEventArgs>>();
            //recupero la lista dei metodi
            lock (m_dictionaryEventHandlers)
            {
                if (m_dictionaryEventHandlers.ContainsKey(TMWCONDITIONMETEVENT)) // evento relativo al TMW
                {
                    // make a copy of the event handlers to prevent access to changed handlers
                    listEventHanlder.AddRange(m_dictionaryEventHandlers[TMWCONDITIONMETEVENT]);
                }
                if (m_dictionaryEventHandlers.ContainsKey(TMWOBSERVATIONSETEVENT)) // evento relativo al TMW
                {
                    // make a copy of the event handlers to prevent access to changed handlers
                    listEventHanlder.AddRange(m_dictionaryEventHandlers[TMWOBSERVATIONSETEVENT]);
                }
            }

            //invoco i metodi di callback
            if (listEventHanlder.Count > 0 && e.ObservationSet != null)
            {
                //Prima di chiamare creo una struttura conforme alla Symphonia.
                foreach (EventHandler<EventBrokerEventArgs> eventHanlder in listEventHanlder)
                {
                    // The event is built for each handler inside the loop. A null Observation
                    // inside ObservationSet is not checked before conversion.
                    eventHanlder(this, CreateTmwSetEventBrokerEventArgs(e.ObservationSet));
                }
            }

            if (Trace.Active) Trace.TWL("ServletConnectorService_TellMeWhenObservationSet");
        }

        /// <summary>
        /// Metodo di cretazione di una classe TmwConditionMetEvent
        /// </summary>
        private EventBrokerEventArgs CreateTmwSetEventBrokerEventArgs(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.TellMeWhenEvent.ObservationSetEvent observationSetEvent)
        {
            // Observation-set notifications are also shaped as TmwConditionMetEvent. They are
            // distinguished only by eventCause "create".
            TmwConditionMetEvent tcme = new TmwConditionMetEvent();
            tcme.observationId = observationSetEvent.Observation.ObservationId;
            tcme.observedUser = observationSetEvent.Observation.Observed;
            tcme.observingUser = observationSetEvent.Observation.Observer;
            tcme.eventCause = "create";

            return new EventBrokerEventArgs(tcme);
        }

        /// <summary>
        /// Quando un osservatore è stato rimosso invoco i metodi di callback 
        /// </summary>
        private void ServletConnectorService_TellMeWhenObservationRemoved(object sender, Elmerio.OptiClient.ServletServices.ServletConnector.TellMeWhenObservationRemovedEventArgs e)
        {
            if (Trace.Active) Trace.TWE("ServletConnectorService_TellMeWhenObservationRemoved");

            // Removal notifications merge the time-expired and condition-met subscribers, in that
            // order. Time-expired handlers are called first.
            List<EventHandler<EventBrokerEventArgs>> listEventHanlder = new List<EventHandler<EventBrokerEventArgs>>();
            //recupero la lista dei metodi
            lock (m_dictionaryEventHandlers)
            {
                if (m_dictionaryEventHandlers.ContainsKey(TMWTIMEEXPIREDEVENT)) // evento relativo al TMW
                {
                    // make a copy of the event handlers to prevent access to changed handlers
                    listEventHanlder.AddRange(m_dictionaryEventHandlers[TMWTIMEEXPIREDEVENT]);
                }
                if (m_dictionaryEventHandlers.ContainsKey(TMWCONDITIONMETEVENT)) // evento relativo al TMW
                {
                    // make a copy of the event handlers to prevent access to changed handlers
                    listEventHanlder.AddRange(m_dictionaryEventHandlers[TMWCONDITIONMETEVENT]);
                }
            }

            //invoco i metodi di callback
            if (listEventHanlder.Count > 0 && e.ObservationRemoved != null)
            {
                //Prima di chiamare creo una struttura conforme alla Symphonia.
                foreach (EventHandler<EventBrokerEventArgs> eventHanlder in listEventHanlder)
                {
                    eventHanlder(this, CreateTmwRemovedEventBrokerEventArgs(e.ObservationRemoved));
                }
            }

            if (Trace.Active) Trace.TWL("ServletConnectorService_TellMeWhenObservationRemoved");
        }

        /// <summary>
        /// Metodo di cretazione di una classe TmwConditionMetEvent
        /// </summary>
        private EventBrokerEventArgs CreateTmwRemovedEventBrokerEventArgs(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.TellMeWhenEvent.ObservationRemovedEvent observationRemovedEvent)
        {
            TmwConditionMetEvent tcme = new TmwConditionMetEvent();
            tcme.observationId = observationRemovedEvent.ObservationId;
            tcme.observedUser = observationRemovedEvent.Observed;
            tcme.observingUser = observationRemovedEvent.Observer;
            // Every removal is reported with eventCause "time expired", whatever caused the
            // removal.
            tcme.eventCause = "time expired";

            return new EventBrokerEventArgs(tcme);
        }

        /// <summary>
        /// Quando lo stato della presenza di un corrispondente cambia invoco i metodi di callback 
        /// </summary>
        private void ServletConnectorService_UserPresenceChanged(object sender, Elmerio.OptiClient.ServletServices.ServletConnector.UserPresenceChangedEventArgs e)
        {
            if (Trace.Active) Trace.TWE("ServletConnectorService_UserPresenceChanged");

            List<EventHandler<EventBrokerEventArgs>> listEventHanlder = null;
            //recupero la lista dei metodi
            lock (m_dictionaryEventHandlers)
            {
                // Contact presence and own presence both dispatch to
                // "V2PresenceStatusUpdateEvent". Subscribers cannot tell the two sources apart by
                // event class.
                if (m_dictionaryEventHandlers.ContainsKey("V2PresenceStatusUpdateEvent")) // evento relativo alla presenza automatica
                {
                    // make a copy of the event handlers to prevent access to changed handlers
                    listEventHanlder = new List<EventHandler<EventBrokerEventArgs>>(m_dictionaryEventHandlers["V2PresenceStatusUpdateEvent"]);
                }
            }

            //invoco i metodi di callback
            if (listEventHanlder != null && listEventHanlder.Count > 0 && e.UserPresenceChanged != null && e.UserPresenceChanged.Type != null && e.UserPresenceChanged.Type == global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserEvent.EventType.STATE_CHANGED &&
                e.UserPresenceChanged.NewState != null && e.UserPresenceChanged.NewState.UserPresence != null && e.UserPresenceChanged.NewState.UserPresence.State != null)
            {
                //Prima di chiamare creo una struttura conforme alla Symphonia.
                foreach (EventHandler<EventBrokerEventArgs> eventHanlder in listEventHanlder)
                {
                    // Only STATE_CHANGED events that carry a user presence state are forwarded.
                    // The nullable State is unwrapped with .Value only after the null check above.
                    eventHanlder(this, CreatePresenceStatusEventBrokerEventArgs(e.UserPresenceChanged.NewState.UserPresence.State.Value, e.UserPresenceChanged.NewState.DevicePresence, e.UserPresenceChanged.NewState.ImPresence, e.UserPresenceChanged.Presenceuid));
                }
            }

            if (Trace.Active) Trace.TWL("ServletConnectorService_UserPresenceChanged");
        }

        /// <summary>
        /// Metodo di creazione di una classe V2PresenceStatusUpdateEvent
        /// </summary>
        private EventBrokerEventArgs CreatePresenceStatusEventBrokerEventArgs(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState presenceState, global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.DevicePresenceState? devicePresenceState, global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ImPresenceState? imPresenceState, string sUserId)
        {
            // Se lo stato viene interpretato come nullo, ovvero scollegato, utilizziamo lo stato telefonico
            V2PresenceStatusUpdateEvent presenceStatus = null;

            presenceStatus = new V2PresenceStatusUpdateEvent();
            presenceStatus.userId = sUserId;
            // The presence state is mapped to a status value and stored as an int. Device and IM
            // presence are combined separately into the media status.
            presenceStatus.userStatus = (int)PresenceHelper.GetStatusByPresenceState(presenceState);

            presenceStatus.mediaStatus = PresenceHelper.GetPresenceMediaStatus(devicePresenceState, imPresenceState);

            return new EventBrokerEventArgs(presenceStatus);
        }

        /// <summary>
        /// Quando il proprio stato della presenza cambia nel Server, invoco i metodi di callback 
        /// </summary>
        private void ServletConnectorService_PresenceChanged(object sender, Elmerio.OptiClient.ServletServices.ServletConnector.PresenceChangedEventArgs e)
        {
            if (Trace.Active) Trace.TWE("ServletConnectorService_PresenceChanged");

            List<EventHandler<EventBrokerEventArgs>> listEventHanlder = null;
            //recupero la lista dei metodi
            lock (m_dictionaryEventHandlers)
            {
                // This uses the same key and filtering as contact presence, except the Type is
                // compared against the ContactEvent enumeration.
                if (m_dictionaryEventHandlers.ContainsKey("V2PresenceStatusUpdateEvent")) // evento relativo alla presenza automatica
                {
                    // make a copy of the event handlers to prevent access to changed handlers
                    listEventHanlder = new List<EventHandler<EventBrokerEventArgs>>(m_dictionaryEventHandlers["V2PresenceStatusUpdateEvent"]);
                }
            }

            //invoco i metodi di callback
            if (listEventHanlder != null && listEventHanlder.Count > 0 && e.PresenceChanged != null && e.PresenceChanged.Type != null && e.PresenceChanged.Type == global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactEvent.EventType.STATE_CHANGED &&
                e.PresenceChanged.NewState != null && e.PresenceChanged.NewState.UserPresence != null && e.PresenceChanged.NewState.UserPresence.State != null)
            {
                //Prima di chiamare creo una struttura conforme alla Symphonia.
                foreach (EventHandler<EventBrokerEventArgs> eventHanlder in listEventHanlder)
                {
                    eventHanlder(this, CreatePresenceStatusEventBrokerEventArgs(e.PresenceChanged.NewState.UserPresence.State.Value, e.PresenceChanged.NewState.DevicePresence, e.PresenceChanged.NewState.ImPresence, e.PresenceChanged.Presenceuid));
                }
            }

            if (Trace.Active) Trace.TWL("ServletConnectorService_PresenceChanged");
        }

        /// <summary>
        /// Ritorna lo stato di collegamento ai servizi di Servletconnector.
        /// </summary>
        public bool IsConnected
        {
            // While a connector is present, its state wins and the setter below has no visible
            // effect.
            get
            {
                if (_servletConnectorService != null)
                {
                    return _servletConnectorService.IsConnected;
                }
                else
                    return _connected;
            }

            set { _connected = value; }
        }

        /// <summary>
        /// Esegue la sottoscrizione
        /// </summary>
        /// <param name="sEventClass"></param>
        /// <param name="clientEvent"></param>
        /// <returns></returns>
        public string Subscribe(string sEventClass, string sFilter, EventHandler<EventBrokerEventArgs> clientEvent)
        {
            // The subscription id returned is always an empty string. The filter is only traced
            // and is never stored or applied to dispatch.
            if (Trace.Active) Trace.TWE("Subscribe", "sEventClass = '" + sEventClass + "' - sFilter = '" + sFilter + "' - clientEvent = '" + clientEvent.ToString() + "'");
            string sResult = string.Empty;

            // Lock order is handlers, then subscriptions. Code that takes both locks should keep
            // this order to avoid deadlock.
            lock (m_dictionaryEventHandlers)
            {
                if (m_dictionaryEventHandlers.ContainsKey(sEventClass))
                {
                    // Registering the same delegate twice for a class is ignored. Delegates
                    // compare by target and method, so it is called once per event.
                    if (!m_dictionaryEventHandlers[sEventClass].Contains(clientEvent))
                    {
                        m_dictionaryEventHandlers[sEventClass].Add(clientEvent);

                        lock (m_dictionarySubscriptions)
                        {
                            // Every stored SubscriptionInfo with a matching class gets the new
                            // handler's description recorded.
                            foreach (SubscriptionInfo item in m_dictionarySubscriptions.Values)
                            {
                                if (item.EventClass == sEventClass)
                                {
                                    item.AddEventHandler(clientEvent);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For the first handler of a class, a new list is created. A class key exists
                    // only while at least one handler is registered.
                    List<EventHandler<EventBrokerEventArgs>> listEventHandlers = new List<EventHandler<EventBrokerEventArgs>>();
                    listEventHandlers.Add(clientEvent);
                    m_dictionaryEventHandlers.Add(sEventClass, listEventHandlers);

                    lock (m_dictionarySubscriptions)
                    {
                        foreach (SubscriptionInfo item in m_dictionarySubscriptions.Values)
                        {
                            if (item.EventClass == sEventClass)
                            {
                                item.AddEventHandler(clientEvent);
                            }
                        }
                    }
                }
            }

            if (Trace.Active) Trace.TWL("Subscribe");
            return sResult;
        }

        /// <summary>
        /// Esegue la sottoscrizione avanzata (con parametri di ritorno)
        /// </summary>
        /// <param name="sEventClass"></param>
        /// <param name="clientEvent"></param>
        /// <returns></returns>
        public SubscribeResultArgs SubscribeEx(string sEventClass, string sFilter, EventHandler<EventBrokerEventArgs> clientEvent)
        {
            SubscribeResultArgs subscribeResultArgs = new SubscribeResultArgs(false);
            try
            {
                // The returned id is ignored. Success means only that Subscribe did not throw.
                string strSubScriptionId = this.Subscribe(sEventClass, sFilter, clientEvent);
                subscribeResultArgs.ChangeTo(true);
            }
            catch (Exception ex)
            {
                // Exceptions are reported through the result object instead of being rethrown.
                subscribeResultArgs.ChangeTo(ex);
                if (Trace.Active) Trace.DoException(ex);
            }
            return subscribeResultArgs;
        }

        /// <summary>
        /// Esegue la rimozione delle sottoscrizioni
        /// </summary>
        /// <param name="subscriptionId"></param>
        /// <param name="eventClass"></param>
        /// <param name="clientEvent"></param>
        /// <param name="lastSubscription"></param>
        public void UnSubscribe(string sSubscriptionId, string sEventClass, EventHandler<EventBrokerEventArgs> clientEvent, bool bLastSubscription)
        {
            if (Trace.Active) Trace.TWE("UnSubscribe", "SubscriptionId = '" + sSubscriptionId + "' - EventClass = '" + sEventClass + "' - ClientEvent = '" + clientEvent.ToString() + "' - LastSubscription = '" + bLastSubscription + "'");

            try
            {
                // Handlers are removed only when bLastSubscription is true. Otherwise the call
                // only traces, and the handler keeps receiving events.
                if (bLastSubscription)
                {
                    lock (m_dictionaryEventHandlers)
                    {
                        if (m_dictionaryEventHandlers.ContainsKey(sEventClass))
                        {
                            if (m_dictionaryEventHandlers[sEventClass].Contains(clientEvent))
                            {
                                m_dictionaryEventHandlers[sEventClass].Remove(clientEvent);

                                if (m_dictionaryEventHandlers[sEventClass].Count == 0)
                                {
                                    // Dropping the empty class key makes the dispatchers'
                                    // ContainsKey checks fail, so no copy is made for that class.
                                    m_dictionaryEventHandlers.Remove(sEventClass);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }

            if (Trace.Active) Trace.TWL("UnSubscribe");
        }

        /// <summary>
        /// This removes stored subscription info only. Registered handlers are untouched. A missing
        /// key is a no-op.
        /// </summary>
        public void RemoveRegisteredSubscriptionsKey(string sCombinedKey)
        {
            lock (m_dictionarySubscriptions)
            {
                if (m_dictionarySubscriptions.ContainsKey(sCombinedKey))
                {
                    m_dictionarySubscriptions.Remove(sCombinedKey);
                }
            }
        }

        /// <summary>
        /// Esegue la modifica delle sottoscrizioni senza smontare le socket esistenti
        /// </summary>
        /// <param name="subscriptionId"></param>
        /// <param name="filter"></param>
        public void ModifySubscription(string sSubscriptionId, string sFilter)
        {
            // This always throws, so callers must unsubscribe and subscribe again to change a
            // filter.
            throw new InvalidOperationException("Method ModifySubscription is not supported on ServletServices!");
        }

        /// <summary>
        /// Interna
        /// </summary>
        internal class SubscriptionInfo
        {
            //fields
            private string m_sEventClass;
            private string m_sFilter;
            private string m_sResult;
            private List<string> m_listTargetMethods = new List<string>();

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="sEventClass"></param>
            /// <param name="sFilter"></param>
            /// <param name="sResult"></param>
            public SubscriptionInfo(string sEventClass, string sFilter, string sResult)
            {
                m_sEventClass = sEventClass;
                m_sFilter = sFilter;
                m_sResult = sResult;
            }

            /// <summary>
            /// Gets the event class.
            /// </summary>
            /// <value>The eventclass.</value>
            public string EventClass
            {
                get { return m_sEventClass; }
            }

            /// <summary>
            /// Gets the filter.
            /// </summary>
            /// <value>The filter.</value>
            public string Filter
            {
                get { return m_sFilter; }
            }

            /// <summary>
            /// Gets the result.
            /// </summary>
            /// <value>The result.</value>
            public string Result
            {
                get { return m_sResult; }
            }

            /// <summary>
            /// Gets the target methods.
            /// </summary>
            /// <value>The target methods.</value>
            public string[] TargetMethods
            {
                get { return m_listTargetMethods.ToArray(); }
            }

            /// <summary>
            /// Adds the EventHandler.
            /// </summary>
            /// <param name="eventhandlerMethod">The eventhandler method.</param>
            public void AddEventHandler(EventHandler<EventBrokerEventArgs> eventhandlerMethod)
            {
                // A null handler is recorded as the literal "NULL" so TargetMethods keeps one
                // entry per added handler.
                if (eventhandlerMethod == null)
                {
                    m_listTargetMethods.Add("NULL");
                }
                else
                {
                    string strTargetMethod = "";

                    if (eventhandlerMethod.Method == null)
                    {
                        strTargetMethod += "NULL";
                    }
                    else
                    {
                        // MethodInfo.ToString gives a return type prefix. For "Void
                        // OnEvent(System.Object, ...)" the first five characters are stripped,
                        // leaving "OnEvent(System.Object, ...)".
                        strTargetMethod = eventhandlerMethod.Method.ToString();

                        if (strTargetMethod.ToLowerInvariant().StartsWith("void "))
                        {
                            strTargetMethod = strTargetMethod.Remove(0, 5);
                        }
                    }

                    if (eventhandlerMethod.Target == null)
                    {
                        // Static handlers have no Target and are recorded as "NULL.OnEvent(...)".
                        // Instance handlers are prefixed with their target's ToString.
                        strTargetMethod = "NULL." + strTargetMethod;
                    }
                    else
                    {
                        strTargetMethod = eventhandlerMethod.Target.ToString() + "." + strTargetMethod;
                    }

                    m_listTargetMethods.Add(strTargetMethod);
                }
            }
        }
    }
}
