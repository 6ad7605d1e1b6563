/*
 * Bridges the servlet connector's journal events to the notification events of the inherited
 * journal service. The constructor starts a background thread that subscribes to added, deleted
 * and connected events, and checks for missed calls right away if already connected. An added
 * incoming entry of a missed-call type moves the shared Journal.LastUpdate forward and raises a
 * plain event, then a detailed event with a caller contact. Deleted entries raise one event
 * carrying their record ids. On each connection, ProcessMissedCalls fetches missed records,
 * reports those newer than Journal.LastUpdate, and advances that value so the same entries are not
 * reported on the next connection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.OptiClient.JournalService;
using Elmerio.OptiClient.ServletServices.ServletConnector;
using Elmerio.OptiClient.ServletServices.Provider;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.SharedServices;
using Siemens.Platform;
using Siemens.OptiClient.Plugins;
using Registry = Siemens.OptiClient.Runtime.Registry;
using Convert = System.Convert;

namespace Elmerio.OptiClient.ServletServices.JournalService
{
	/// <summary>
	/// Journal service backed by the servlet connector.
	/// </summary>
	internal class JournalService : Siemens.OptiClient.JournalService.JournalService
	{
        private static readonly string l_sDisconnectText = Lng.GetString("JournalService", "DisconnectText.Text", "JournalService is not connected");
        private static readonly string l_sDisconnectSolutionText = Lng.GetString("JournalService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
        private static readonly string l_sErrorServiceNoConnection = Lng.GetString("JournalService", "errorNoConnection.Text", "The connection to the server is down.");
        private static readonly string l_sConnectionProblemText = Lng.GetString("JournalService", "ConnectionProblemText.Text", "JournalService service has lost the connection to the PridaLor server.");
        private static readonly string l_sConference = Lng.GetString("JournalService", "ConferenceDisplayName.Text", "Conference");
        private static readonly bool s_bTraceJournalRecords = Registry.ReadInt32("SharedServices.TraceJournalRecords", 1) == 1;
        /// <summary>
        /// Used to reach ContactDirectoryService when building the caller contact for a detailed
        /// notification.
        /// </summary>
        private ServletServicesProvider m_provider = null;
        /// <summary>
        /// Source of journal events and of the JournalConnector; when null, Start registers nothing
        /// and GetJournalRecords returns null.
        /// </summary>
        private ServletConnectorService m_servletConnectorService = null;
        private Provider.Trace Trace = new Provider.Trace("SEJOU");

		/// <summary>
		/// Registration runs on a separate thread, so the constructor returns before the handlers
		/// are attached, and events raised in that gap are not handled here.
		/// </summary>
		internal JournalService(ServletServicesProvider provider, ServletConnectorService servletConnectorService)
			: base(provider, new JournalManager())
		{
            // Both fields must be assigned before the thread starts, because Start and the
            // handlers read them.
            m_servletConnectorService = servletConnectorService;
            m_provider = provider;
            System.Threading.Thread t = null;
			t = new System.Threading.Thread(new System.Threading.ThreadStart(Start));
			t.Start();
		}

        /// <summary>
        /// Yields null when there is no connector service, so every caller must check for null
        /// before use.
        /// </summary>
        private global::ServletConnector.net.pridalor.clientapi.ServletConnector.IJournalConnector JournalConnector
        {
            get
            {
                if (m_servletConnectorService != null)
                {
                    return m_servletConnectorService.JournalConnector;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the server's entries for the filter, or null when the connector is missing or
        /// any exception is thrown. Exceptions are only traced, never rethrown, so null is the sole
        /// failure signal for callers.
        /// </summary>
        internal global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.JournalEntry[] GetJournalRecords(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.JournalAction.SearchFilter filter)
        {
            if (Trace.Active)
                Trace.TWE("GetJournalRecords", "Type: {0}, ModRec: {1}", filter.Type.Value, filter.ModRec.Value);
            try
            {
                if(JournalConnector !=null)
                    return JournalConnector.GetJournalRecords(filter);
                else
                {
                    if(Trace.Active)
                        Trace.TW("GetJournalRecords: JournalConnector IS NULL.");

                }
            }
            catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException ex)
            {
                if (Trace.Active)
                    Trace.DoException(ex);
            }
            catch(Exception ex)
            {
                if (Trace.Active)
                    Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active)
                    Trace.TWL("GetJournalRecords");
            }
            // Reached on the null-connector path and after any caught exception.
            return null;
        }

		/// <summary>
		/// Thread entry point: attaches the event handlers, then handles an already-open connection
		/// directly. The Connected handler runs ProcessMissedCalls for later connections.
		/// </summary>
		private void Start()
		{
			try
			{
                Trace.TWE("JournalService Start");
				// register for events
                if (m_servletConnectorService != null)
                {
                    m_servletConnectorService.JournalAdded += new EventHandler<JournalAddedEventArgs>(m_servletConnectorService_JournalAdded);
                    m_servletConnectorService.JournalDeleted += new EventHandler<JournalDeletedEventArgs>(m_servletConnectorService_JournalDeleted);
                    m_servletConnectorService.Connected += new EventHandler(ServletConnectorService_Connected);
                    // The Connected handler only runs for connections that come up after it is
                    // attached, so an existing connection is processed here.
                    if(m_servletConnectorService.IsConnected)
                        ProcessMissedCalls(); 
                    
                }
			}
			catch(System.Threading.ThreadAbortException)
			{
				// Thread aborted... this can happen and is legal.
                Trace.TW("JournalService, Start: Thread Abort");
			}
			catch(Exception ex)
			{
				// Any other failure is reported and the thread ends, possibly with only some
				// handlers attached.
				Failure.DoException(ex);
			}
			finally
            {
                // Runs on every exit path, including aborts and failures.
                SystemInfo3.LogMemoryUsage("JournalService started");
                Trace.TWL("JournalService Start");
			}
		}

        /* Deleted journal records are signaled by this event.
         * It fires the journal received event with the ids of the deleted records.
        */ 
        private void m_servletConnectorService_JournalDeleted(object sender, JournalDeletedEventArgs e)
        {
            Trace.TWE("m_servletConnectorService_JournalDeleted", null);

            // A null or empty id list raises no event.
            if (e.JournalDeleted.RecordIds != null && e.JournalDeleted.RecordIds.Length != 0)
            {
                CreateJournalDeletedEventArgsWithArguments(e.JournalDeleted.RecordIds);
            }
            Trace.TWL("m_servletConnectorService_JournalDeleted", null);
        }

        private void CreateJournalDeletedEventArgsWithArguments(string[] recordIds)
        {
            // No contact or media type is set, and the time is the local receive time rather than
            // a server time.
            JournalReceivedEventArgs journalReceivedEventArgs = new JournalReceivedEventArgs(null, DateTime.Now, null, recordIds);
            OnJournalReceivedWithArgs(journalReceivedEventArgs);
        }

        // called when a journal record was added on the server
		private void m_servletConnectorService_JournalAdded(object sender, JournalAddedEventArgs e)
		{
            // Only incoming entries whose call type marks a missed call lead to notifications; all
            // other added entries are ignored apart from tracing.
            Trace.TWE("m_servletConnectorService_JournalAdded", null);
			// be sure we have a journal record and that is is a missed call
            if(e.JournalAdded.AddedEntry != null)
            {
                if (e.JournalAdded.AddedEntry.CallDirection.ToString() == "Incoming")
                {
                    bool showVMNotification = false;
                    // Read on every added entry, defaulting to 1, so voicemail notifications are
                    // on unless the registry value is set to something else.
                    showVMNotification = Registry.ReadInt32("ShowMissedVoiceMailNotification", 1) == 1;


                    // NotResponding and Busy always qualify; Redirected qualifies only when the
                    // media type is exactly "VM" and the voicemail flag is on.
                    if (e.JournalAdded.AddedEntry.CallType.ToString() == "NotResponding" || e.JournalAdded.AddedEntry.CallType.ToString() == "Busy" ||
                        (e.JournalAdded.AddedEntry.CallType.ToString() == "Redirected" && e.JournalAdded.AddedEntry.MediaType == "VM" && showVMNotification))
                    {
                        IParameterService parameterService1 = (IParameterService)PluginModel.GetInstance().ServiceManager.GetService(typeof(IParameterService));
                        SharedServicesParameters parameter1 = parameterService1.GetParameter(typeof(SharedServicesParameters)) as SharedServicesParameters;

                        var seconds = e.JournalAdded.AddedEntry.CreatedTime.Value;
                        // CreatedTime counts seconds since 1970-01-01, for example 86400 gives
                        // 1970-01-02 00:00. ToLocalTime treats this Unspecified value as UTC.
                        DateTime createdTime = new DateTime(1970, 1, 1).AddSeconds(seconds);
                        Trace.TW("New Missed call - DateTime: " + createdTime.ToLocalTime().ToString());

                        // update the parameters ... journal last update
                        parameter1.Journal.LastUpdate = (int)e.JournalAdded.AddedEntry.CreatedTime.Value;
                        // LastUpdate now holds this entry's seconds value as an int, which
                        // ProcessMissedCalls compares against on the next connection, so this call
                        // is not reported again.
                        Trace.TW("Missed Call Received");

                        // The plain event is raised first, followed by the detailed one for this
                        // entry, the same pairing ProcessMissedCalls produces at its end.
                        CreateJournalReceivedEventArgs();
                        CreateJournalReceivedEventArgsWithArguments(e.JournalAdded.AddedEntry);
                    }
                }
            }
            Trace.TWL("m_servletConnectorService_JournalAdded", null);
		}

        private void CreateJournalReceivedEventArgs()
        {
            // Carries no contact, time or record id.
            JournalReceivedEventArgs journalReceivedEventArgs = new JournalReceivedEventArgs();
            OnJournalReceived(journalReceivedEventArgs);
        }

        /// <summary>
        /// Uses only the first entry of CallerInfoB. A null entry, missing caller info, or an empty
        /// normalized number means no event is raised.
        /// </summary>
        private void CreateJournalReceivedEventArgsWithArguments(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.JournalEntry journalEntry)
        {            
            if (journalEntry != null && journalEntry.CallerInfoB != null && journalEntry.CallerInfoB.Length != 0)
            {
                global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.JournalEntry.PartyInfo caller = journalEntry.CallerInfoB[0];
                if (!(string.IsNullOrEmpty(caller.NormalizedNumber)))
                {
                    // A directory lookup happens only when the caller has a RefId; otherwise the
                    // caller info from the entry is used as is.
                    Siemens.OptiClient.Base.Contacts.Contact contact = null;
                    Siemens.OptiClient.Base.Contacts.Contact missedCaller = new Siemens.OptiClient.Base.Contacts.Contact();
                    missedCaller.Address = caller.NormalizedNumber;
                    if (!(string.IsNullOrEmpty(caller.RefId)))
                    {
                        contact = m_provider.ContactDirectoryService.SearchByContactId(caller.RefId, true);
                    }
                    // A directory hit supplies names, company, department, external id and image,
                    // while Address still comes from the normalized number.
                    if(contact != null)
                    {

                        missedCaller.FirstName = contact.FirstName;
                        missedCaller.LastName = contact.LastName;
                        missedCaller.Company = contact.Company;
                        missedCaller.Department = contact.Department;
                        missedCaller.ExternalId = contact.ExternalId;
                        missedCaller.Image = contact.Image;

                        // Each directory comm address is copied with id -1, keeping its
                        // description, user value, international value and format.
                        foreach (Siemens.OptiClient.Base.CommAddr commAddr in contact.CommAddrs)
                        {
                            missedCaller.AddCommAddr(new Siemens.OptiClient.Base.CommAddr(-1, commAddr.Descr, commAddr.UserValue, commAddr.InternationalValue, ((Siemens.Runtime.Uri)commAddr).Format));
                        }
                    }
                    else
                    {
                        // Without a directory match, the contact gets the caller's own names and
                        // one "tel" comm address built from the normalized number.
                        missedCaller.FirstName = caller.FirstName;
                        missedCaller.LastName = caller.LastName;
                        missedCaller.AddCommAddr(new Siemens.OptiClient.Base.CommAddr(caller.NormalizedNumber, "tel", String.Empty));
                    }

                    // Seconds since 1970-01-01, as in the added handler, but no local-time
                    // conversion is applied here.
                    long seconds = journalEntry.CreatedTime.Value;
                    DateTime createdTime = new DateTime(1970, 1, 1).AddSeconds(seconds);
                    string mediaType = journalEntry.MediaType;
                    // Carries the built contact, the server time, the media type and the entry's
                    // record id.
                    JournalReceivedEventArgs journalReceivedEventArgs = new JournalReceivedEventArgs(missedCaller, createdTime, mediaType, journalEntry.RecordId);
                    OnJournalReceivedWithArgs(journalReceivedEventArgs);
                }
            }
        }

        //if & whenever the client connects to the server he asks the server for any missed calls since the last check-up in order to re-create the missed call notifications"
        private void ProcessMissedCalls()
        {
            // Called from Start and from every Connected event; the shared Journal.LastUpdate
            // decides which missed entries count as new.
            Trace.TWE("ProcessMissedCalls", null);
            IParameterService parameterService = (IParameterService)PluginModel.GetInstance().ServiceManager.GetService(typeof(IParameterService));
            SharedServicesParameters parameter = parameterService.GetParameter(typeof(SharedServicesParameters)) as SharedServicesParameters;

            // Requests entries of the Missed filter type with ModRec -1.
            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.JournalEntry[] omMissedCalls = GetJournalRecords(new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.JournalAction.SearchFilter()
            {
                Type = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.JournalAction.FilterType.Missed,
                ModRec = -1,
            });
            // A null result, meaning failure, or an empty result leaves LastUpdate unchanged and
            // raises nothing.
            if (omMissedCalls != null && omMissedCalls.Length != 0)
            {
                int lastUpdate = parameter.Journal.LastUpdate;
                bool updateParameter = false;
                // Defaults to 5 when the registry holds no value.
                int maxMissedCalls = Convert.ToInt32(Registry.ReadInt32("MaxMissedCalls", 5));
                List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.JournalEntry> jNewMissedCalls = new List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.JournalEntry>();
                
                // Walks the array from its last element to its first, so the last element is
                // reported first. An entry is added while the list holds no more than
                // maxMissedCalls items, so up to maxMissedCalls + 1 entries are collected (6 with
                // the default). Nothing is collected when lastUpdate is 0.
                for (int i = omMissedCalls.Length - 1; i >= 0; i--)
                {
                    if (lastUpdate != 0)
                    {
                        if (lastUpdate < omMissedCalls[i].CreatedTime.Value)
                        {
                            // collect missed calls since the last update, limited by the configured maximum
                            if (!(jNewMissedCalls.Count > maxMissedCalls))
                                jNewMissedCalls.Add(omMissedCalls[i]);
                        }
                    }
                }
                //only report missed calls if 'old' parameter present
                foreach(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.JournalEntry missedCall in jNewMissedCalls)
                {
                    Trace.TW("New Missed call to DeviceA: " + missedCall.DeviceA + " from DeviceB: " + missedCall.DeviceB);
                    long seconds = missedCall.CreatedTime.Value;
                    DateTime createdTime = new DateTime(1970, 1, 1).AddSeconds(seconds);
                    Trace.TW("New Missed call - DateTime: " + createdTime.ToString());
                    // Raises one detailed event per collected entry, in the order they were
                    // collected.
                    CreateJournalReceivedEventArgsWithArguments(missedCall);
                }
                // lastUpdate rises with each accepted entry, so an entry counts only if it is
                // newer than every earlier accepted one. With a stored value of 100 and times
                // [300, 200, 400], 300 is accepted, then 200 is skipped, then 400 is accepted, and
                // LastUpdate ends at 400.
                foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.JournalEntry missedCall in omMissedCalls)
                {
                    if (lastUpdate != 0)
                    {
                        if (lastUpdate < missedCall.CreatedTime.Value)
                        {
                            long seconds = omMissedCalls[0].CreatedTime.Value;
                            DateTime createdTime = new DateTime(1970, 1, 1).AddSeconds(seconds);
                            Trace.TW("New Missed call - DateTime: " + createdTime.ToString());

                            // Keeps the local copy in step with the stored parameter, so later
                            // comparisons in this loop use the new value.
                            lastUpdate = (int)missedCall.CreatedTime.Value;
                            parameter.Journal.LastUpdate = (int)missedCall.CreatedTime.Value;
                            updateParameter = true;
                        }
                    }
                    else
                    {
                        // On first use (lastUpdate == 0), the newest entry's time is stored
                        // and the outer loop stops. The inner loop compares every entry
                        // and keeps the largest CreatedTime.
                        // No notification is raised in this branch.
                        foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.JournalEntry missedCallOld in omMissedCalls)
                        {
                            if (lastUpdate < missedCallOld.CreatedTime.Value)
                            {
                                lastUpdate = (int)missedCallOld.CreatedTime.Value;
                                parameter.Journal.LastUpdate = (int)missedCallOld.CreatedTime.Value;
                            }
                        }
                        break;
                    }
                }

                // The single plain event follows all detailed events and is raised only if some
                // entry was newer than the stored time.
                if (updateParameter)
                {
                    Trace.TW("New Missed call - send a message to create the toast");
                    JournalReceivedEventArgs journalReceivedEventArgs = new JournalReceivedEventArgs();
                    OnJournalReceived(journalReceivedEventArgs);
                    updateParameter = false;
                }
            }
            Trace.TWL("ProcessMissedCalls", null);
        }

        /// <summary>
        /// Runs on every connection or reconnection; the stored LastUpdate keeps already reported
        /// entries from being reported again.
        /// </summary>
        private void ServletConnectorService_Connected(object sender, EventArgs e)
        {
            ProcessMissedCalls();
        }
    }
}
