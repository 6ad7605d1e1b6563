/*
 * Keeps a local call journal in step with a server-side journal. The constructor checks the
 * columns of a local DataTable and loads its rows into the journal manager. It then hooks the
 * connect and disconnect events of either the contact directory service or, when that is null, the
 * provider. On connect, a background thread starts the journal facade, retrying with randomized
 * delays, and subscribes to event broker journal events filtered by user. It then asks the server
 * to create entries and reads the record list changed since the stored last-update time. Add and
 * delete events and the read list all change the manager and the DataTable together. Address
 * lookups are cached in a dictionary that item creation and URI requests share.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;

using System.Windows.Forms;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.ComponentInfo;

using Siemens.OptiClient.Runtime;

using Siemens.Diagnostics;

using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.JournalFacadeService;
using Siemens.Symphonia.Services.JournalFacadeWebService;
using Siemens.Symphonia.Services.EventBrokerService;


using ResultArgs = Siemens.Runtime.ResultArgs;
using JournalAddedEvent = Siemens.Symphonia.Services.EventBrokerWebService.JournalAddedEvent;
using JournalDeletedEvent = Siemens.Symphonia.Services.EventBrokerWebService.JournalDeletedEvent;

namespace Siemens.OptiClient.SharedServices.JournalService
{
    /// <summary>
    /// Derives from the platform journal service base and hands it a new JournalManager, which the
    /// constructor reads back through the JournalManager property as the concrete type.
    /// </summary>
    internal class JournalService : Siemens.OptiClient.JournalService.JournalService
    {
        #region variables
            /// <summary>
            /// Supplies connection parameters, the KeepConnected flag, the persisted last-update
            /// time and the info item list.
            /// </summary>
            private SharedServicesProvider m_provider;
            /// <summary>
            /// Null until the first start attempt. StartJournal replaces it on every attempt, so
            /// other methods check it for null and Connected before use.
            /// </summary>
            private JournalFacadeManagement m_managementJournalFacade;

            /// <summary>
            /// Backs MaxRecords only; the record list request in ReadJournalItems passes its own
            /// count of 250.
            /// </summary>
            private int m_iMaxResults = 20;

            private bool m_bNormalize;
            private EventBrokerService m_serviceEventBroker;
            /// <summary>
            /// Created only after the facade started successfully and cleared again in Stopp, so a
            /// restart builds a new handler.
            /// </summary>
            private EventHandler<EventBrokerEventArgs> m_EventBrokerEventHandler;
            /// <summary>
            /// When non-null, its Connected and Disconnected events drive Start and Stopp instead
            /// of the provider's events.
            /// </summary>
            private SharedServices.ContactDirectoryService m_ContactDirectoryService;

            /// <summary>
            /// The persisted UserCall table. It stays null when the column check in the constructor
            /// fails, and Init and Start then return early.
            /// </summary>
            private DataTable m_datatableJournal;
            private JournalManager m_managerJournal;

            /// <summary>
            /// Registered with the provider, which shows its state; Start re-adds it after Stopp
            /// removed it.
            /// </summary>
            private InfoItem m_infoitemMain = new InfoItem("SSJNS", Siemens.OptiClient.Common.ComponentInfo.ComponentStates.Connected, "", "");
        #endregion

        #region subset text   
            /// <summary>
            /// Localized texts; the third argument is the fallback shown when no translation
            /// exists.
            /// </summary>
            private static readonly string l_sDisconnectText = Siemens.Runtime.Lng.GetString("JournalService", "DisconnectText.Text", "JournalService is not connected");
            private static readonly string l_sDisconnectSolutionText = Siemens.Runtime.Lng.GetString("JournalService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
            private static readonly string l_sErrorServiceNoConnection = Siemens.Runtime.Lng.GetString("JournalService", "errorNoConnection.Text", "The connection to the server is down.");
            private static readonly string l_sConnectionProblemText = Siemens.Runtime.Lng.GetString("JournalService", "ConnectionProblemText.Text", "JournalService service has lost the connection to the PridaLor server.");

            /// <summary>
            /// Replaces the conference placeholder display name in records read through the journal
            /// facade.
            /// </summary>
            private static readonly string l_sConference = Siemens.Runtime.Lng.GetString("JournalService", "ConferenceDisplayName.Text", "Conference");
        #endregion

        #region trace
            /// <summary>
            /// Read once per process; a missing registry value counts as 1, so record dumping is on
            /// unless the value is set to something else.
            /// </summary>
            private static readonly bool s_bTraceJournalRecords = Siemens.OptiClient.Runtime.Registry.ReadInt32("SharedServices.TraceJournalRecords", 1) == 1;
        #endregion 

        /// <summary>
        /// Lookup cache keyed by normalized address. It holds the single contact found, or an empty
        /// CommAddr when zero or several were found, so repeated requests for that address stop at
        /// the cache check instead of querying the lookup service again.
        /// </summary>
        Dictionary<string, CommAddr> m_dictionaryCommAddr = new Dictionary<string, CommAddr>();
        /// <summary>
        /// True between Start and Stopp. ReadJournalItems stops mid-loop and JournalItemUriRequest
        /// refuses work when it is false.
        /// </summary>
        private bool m_bProviderConnected;

        #region constructors
        /// <summary>
        /// Base construction happens first, so JournalManager already exists when the table rows
        /// are loaded into it.
        /// </summary>
        internal JournalService(SharedServicesProvider provider, EventBrokerService serviceEventBroker, SharedServices.ContactDirectoryService contactDirectoryService)
            : base(provider, new JournalManager())
        {
            m_provider = provider;
            m_managerJournal = this.JournalManager as JournalManager;

            m_provider.AddInfoItem(m_infoitemMain);

            //	Check and set required journal fields first
            TW("Checking/Creating database structure for journal items");
            // On failure it returns before the event hooks below, leaving the table null and no
            // Connected handler attached, so this instance never starts talking to the server.
            if (CheckJournalDatatable("UserCall") == false)
            {
                Failure.DoFailure("Required DataTable UserCall not checked successfull");
                return;
            }

            m_datatableJournal = Data.GetTable( "UserCall" );

            //	Add all records from database
            TW("Adding all journal items from database");
            // Rows that fail conversion come back as null and are skipped rather than stopping the
            // load.
            foreach( DataRow datarow in m_datatableJournal.Rows )
            {
                JournalItem journalItem = GetJournalItemFromDataRow( datarow );
                if( journalItem != null )
                {
                    m_managerJournal.Add( journalItem );
                }
            }
            TW("Identifying all journal items");
            IdentifyJournalItems();
            TW("All records from database are loaded and identified");

            m_serviceEventBroker = serviceEventBroker;
            m_ContactDirectoryService = contactDirectoryService;

            // Only one source drives connect and disconnect: the directory service when given,
            // otherwise the provider.
            if (contactDirectoryService == null)
            {
                provider.Connected += new EventHandler(Provider_Connected);
                provider.Disconnected += new EventHandler(Provider_Disconnected);
            }
            else
            {
                contactDirectoryService.Connected += new EventHandler(Provider_Connected);
                contactDirectoryService.Disconnected += new EventHandler(Provider_Disconnected);
            }

            // A registry value of exactly 1 turns normalizing on; a missing value gives false.
            m_bNormalize = Siemens.OptiClient.Runtime.Registry.ReadInt32("SharedServicesProvider.Normalize", 0) == 1;

            TWL("JournalService (ctor)", null);
        }
        #endregion

        #region internals
        /// <summary>
        /// Each NeedColumn call ensures a column of the given type and returns false on failure,
        /// and the first failure ends the check. The columns match those GetJournalItemFromDataRow
        /// and JournalItem.SetDataRow work with. An exception is reported and also gives false.
        /// </summary>
        private bool CheckJournalDatatable(string TableName)
        {
            try
            {
                if (Trace.Active)
                {
                    TWE("CheckJournalDatatable", "Checking required Datatable " + TableName);
                }
                if (!Data.NeedTable(TableName))
                {
                    return false;
                }
                if (!Data.NeedColumn(TableName, "RecordId", typeof(string)))
                {
                    return false;
                }
                if (!Data.NeedColumn(TableName, "Dat", typeof(DateTime)))
                {
                    return false;
                }
                if (!Data.NeedColumn(TableName, "Format", typeof(string)))
                {
                    return false;
                }
                if (!Data.NeedColumn(TableName, "Id", typeof(string)))
                {
                    return false;
                }
                if (!Data.NeedColumn(TableName, "InternationalId", typeof(string)))
                {
                    return false;
                }
                if (!Data.NeedColumn(TableName, "Txt", typeof(string)))
                {
                    return false;
                }
                if (!Data.NeedColumn(TableName, "TimeAlerting", typeof(int)))
                {
                    return false;
                }
                if (!Data.NeedColumn(TableName, "TimeConnected", typeof(int)))
                {
                    return false;
                }
                if (!Data.NeedColumn(TableName, "Direction", typeof(string)))
                {
                    return false;
                }
                if (!Data.NeedColumn(TableName, "MediaType", typeof(int)))
                {
                    return false;
                }
                if (!Data.NeedColumn(TableName, "Note", typeof(string)))
                {
                    return false;
                }
                if (!Data.NeedColumn(TableName, "Viewed", typeof(bool)))
                {
                    return false;
                }
                if (!Data.NeedColumn(TableName, "LineId", typeof(string)))
                {
                    return false;
                }
                if (!Data.NeedColumn(TableName, "LineTxt", typeof(string)))
                {
                    return false;
                }

                TWL("CheckJournalDatatable", true);

                return true;
            }
            catch (Exception exeption)
            {
                Failure.DoException(exeption, "Datatable " + TableName + " was checked unsuccessfull");
                return false;
            }
        }

        /// <summary>
        /// IsConnected is cleared before Stopp so users of the base class see the disconnect before
        /// the facade is marked down.
        /// </summary>
        private void Provider_Disconnected(object sender, EventArgs e)
        {
            TWE("Provider_Disconnected", "");
            IsConnected = false;
            Stopp();
            TWL("Provider_Disconnected", null);
        }

        /// <summary>
        /// IsConnected is not set here; StartJournal sets it only after the server journal was
        /// read.
        /// </summary>
        private void Provider_Connected(object sender, EventArgs e)
        {
            TWE("Provider_Connected", "");
            Start();
            TWL("Provider_Connected", null);
        }

        /// <summary>
        /// A no-op when the table could not be set up in the constructor.
        /// </summary>
        internal void Init()
        {
            TWE("Init", "");
            if (m_datatableJournal == null)
            {
                return;
            }
            IdentifyJournalItems();

            TWL("Init", null);

        }

        /// <summary>
        /// The connected flag is set before the table check, so it is true even when no journal
        /// thread starts.
        /// </summary>
        private void Start()
        {
            TWE("Start", "");

            m_provider.AddInfoItem(m_infoitemMain);

            m_bProviderConnected = true;

            if (m_datatableJournal == null)
            {
                return;
            }

            //	Get journal records from Jfws and/or Ebws service
            Thread threadJournal = new Thread(new ThreadStart(this.StartJournal));
            threadJournal.Name = "SharedServices.JournalService.Start-Thread";
            threadJournal.IsBackground = true;
            threadJournal.Start();

            TWL("Start", null);
        }

        /// <summary>
        /// Reverses Start: removes the info item, clears the connected flag so a running
        /// ReadJournalItems loop stops, and marks the facade down.
        /// </summary>
        private void Stopp()
        {
            TWE("Stopp", "");

            m_provider.RemoveInfoItem(m_infoitemMain);

            m_bProviderConnected = false;

            // The Disconnected state is only applied while the application is not shutting down.
            if (!Siemens.OptiClient.Runtime.Application.ShutingDown)
            {
                m_infoitemMain.ChangeTo(ComponentStates.Disconnected, l_sErrorServiceNoConnection);
            }

            if (m_managementJournalFacade != null)
            {
                m_managementJournalFacade.Connected = false;
            }
            // Drops the handler reference; the next successful StartJournal creates a new one.
            m_EventBrokerEventHandler = null;

            TWE("Stopp", null);
        }

        /// <summary>
        /// When a connection reports a connected duration of at least -1, marks every unviewed
        /// journal item whose international id equals the remote address as viewed.
        /// </summary>
        private void ConnectionManager_ConnectionRemoved(object sender, ConnectionEventArgs e)
        {
            if (e.Connection.DurationConnected >= -1)
            {
                string szUri = e.Connection.Remote.Uri.Address;

                foreach (JournalItem item in m_managerJournal.Items)
                {
                    if (item.InternationalId == szUri && !item.Viewed)
                    {
                        item.SetViewedRequest(true);
                    }
                }
            }
        }

        /// <summary>
        /// Retries starting the journal facade until it succeeds or the provider stops asking to
        /// stay connected. On success it wires events, subscribes, requests entry creation and
        /// reads the journal; failures only end the thread after reporting.
        /// </summary>
        private void StartJournal()
        {
            try
            {
                ServiceResultArgs resultargsLast;

                int iCount = 1;
                int iStandardDelay = 3000; //	3s
                int iMaximumDelay = 60000; // 60s

                Random randomDelay = new Random();

                TWE("StartJournal", null);

                do
                {
                    // The old facade is unhooked and cleaned up before a new one is built, so a
                    // failed attempt cannot later raise ConnectedChanged into this service.
                    if (m_managementJournalFacade != null)
                    {
                        m_managementJournalFacade.ConnectedChanged -= new EventHandler(ManagementJournal_ConnectedChanged);
                        m_managementJournalFacade.CleanUp();
                        m_managementJournalFacade = null;
                    }

                    m_managementJournalFacade = new JournalFacadeManagement();

                    resultargsLast = m_managementJournalFacade.Start(
                        m_provider.Parameters.Connection.Server,
                        m_provider.Parameters.Connection.Port,
                        m_provider.Parameters.Connection.Userid,
                        m_provider.Parameters.Connection.PasswordDecrypt,
                        m_provider.Parameters.Connection.UseHttps,
                        m_provider.Parameters.Connection.UseStandardProxy,
                        m_provider.Parameters.Connection.SingleSignOn);

                    if (!resultargsLast.Successful)
                    {
                        // Without KeepConnected there is no retry; resultargsLast stays
                        // unsuccessful, so the setup block below is skipped.
                        if (!m_provider.KeepConnected)
                        {
                            break;
                        }

                        m_infoitemMain.ChangeTo(ComponentStates.Warning, l_sDisconnectText, l_sDisconnectSolutionText);

                        // The delay grows with the attempt count and is scaled by a random factor
                        // in [0,1). For example, with a count of 4 and a random 0.5 it is 4 * 3000
                        // * 0.5 = 6000. From the 21st attempt the range passes 60000, and values
                        // above that are capped.
                        int iDelayTime = (int)(iCount++ * iStandardDelay * randomDelay.NextDouble());
                        if (iDelayTime > iMaximumDelay)
                        {
                            iDelayTime = iMaximumDelay;
                        }

                        TW("delayTime for reconnect = " + iDelayTime);

                        // The facade wait receives a tenth of the computed delay, for example 600
                        // for a delay of 6000.
                        int iWaitingTime = iDelayTime / 10;
                        m_managementJournalFacade.WaitingForReconnect(iWaitingTime);    //  brings to wait without output to log
                    }
                }
                while (m_provider.KeepConnected && !resultargsLast.Successful);

                // Reached with success only; after the break or with KeepConnected off, the thread
                // ends here without subscribing.
                if (resultargsLast.Successful)
                {
                    m_managementJournalFacade.ConnectedChanged += new EventHandler(ManagementJournal_ConnectedChanged);

                    m_EventBrokerEventHandler = new EventHandler<EventBrokerEventArgs>(EventBrokerService_JournalEvent);

                    // Eventing is enabled on the facade before subscribing, so server events for
                    // this user can be delivered to the broker subscription.
                    m_managementJournalFacade.EnableEventingEx(m_provider.Parameters.Connection.SymUserId);

                    // Single quotes are doubled for the filter expression, so an id like O'Hara
                    // becomes 'O''Hara'; a null id gives an empty string.
                    string szUserId = (m_provider.Parameters.Connection.SymUserId ?? "").Replace("'", "''");
                    string szFilter = "UserId IN ('" + szUserId + "')";

                    m_serviceEventBroker.Subscribe("Journal", szFilter, m_EventBrokerEventHandler);

                    TW("Subscribed for journal events, Filter: " + szFilter);

                    // A failure here only moves the info item to Warning; reading the journal
                    // still follows.
                    JournalResponseResultArgs responseresultargsLast = m_managementJournalFacade.CreateJournalEntries(
                        m_provider.Parameters.Connection.SymUserId, "", true);

                    if (!responseresultargsLast.Successful)
                    {
                        m_infoitemMain.ChangeTo(ComponentStates.Warning,
                            "create journalentries failed");
                    }

                    // Reads the journal changed since the stored last-update time before the
                    // service reports itself connected.
                    ReadJournalItems();
                    m_infoitemMain.ChangeTo(ComponentStates.Connected);
                    IsConnected = true;
                }
            }
            catch (ThreadAbortException)
            {
                TW("StartJournal ThreadAbortException");
            }
            catch (Exception exception)
            {
                Failure.DoException(exception);
            }

            SystemInfo3.LogMemoryUsage("JournalService started");

            TWL("StartJournal", null);
        }

        /// <summary>
        /// Mirrors the facade's connection state into the info item: Connected, or Warning with the
        /// lost-connection texts.
        /// </summary>
        private void ManagementJournal_ConnectedChanged(object sender, EventArgs e)
        {
            if (m_managementJournalFacade.Connected)
            {
                m_infoitemMain.ChangeTo(ComponentStates.Connected);
                return;
            }
            m_infoitemMain.ChangeTo(ComponentStates.Warning, l_sConnectionProblemText, l_sDisconnectSolutionText);

        }


        #region	call journal
        private void IdentifyJournalItems()
        {
        }

        /// <summary>
        /// Dispatches on the runtime type of the event payload; any other payload type is reported
        /// as a development request.
        /// </summary>
        internal void EventBrokerService_JournalEvent(object sender, EventBrokerEventArgs e)
        {
            JournalAddedEvent journalAddedEvent = e.EventDto as JournalAddedEvent;
            if (journalAddedEvent != null)
            {
                EventBrokerService_JournalItemAddedEvent(journalAddedEvent);
                return;
            }

            JournalDeletedEvent journalDeletedEvent = e.EventDto as JournalDeletedEvent;
            if (journalDeletedEvent != null)
            {
                EventBrokerService_JournalItemsDeletedEvent(journalDeletedEvent);
                return;
            }

            Failure.DoDevelopmentRequest( "Unknown type in EventBrokerService_JournalEvent" );
        }

        /// <summary>
        /// Converts a broker add event into a journal item, rejecting records without an id and ids
        /// already present.
        /// </summary>
        private void EventBrokerService_JournalItemAddedEvent(JournalAddedEvent e)
        {
            if (Trace.Active)
            {
                TWE("EventBrokerService_JournalItemAddedEvent", "RecordId = '" + e.journalRecord.recordId + "'");
            }

            if (string.IsNullOrEmpty(e.journalRecord.recordId))
            {
                Failure.DoFailure( "journal record without recordid found." );
                TWL( "EventBrokerService_JournalItemAddedEvent", "journal record without recordid found." );
                return;
            }

            // Duplicate ids are ignored, because the same record can arrive both here and through
            // ReadJournalItems.
            if (m_managerJournal.ContainsRecordId(e.journalRecord.recordId))
            {
                TWL("EventBrokerService_JournalItemAddedEvent", "journal record is already in journal.");
                return;
            }

            JournalItem journalItem = GetJournalItemFromEbwsJournalRecord(e.journalRecord);
            if (journalItem != null)
            {
                // A connected call (duration above -1) marks earlier unviewed items for the same
                // party as viewed. The party matches by InternationalId when the new item has one,
                // otherwise by LocalId when only that is set. For example, a new answered call
                // from id X clears the unviewed flag of an earlier missed call from X.
                if (journalItem.DurationConnected > -1)
                {
                    foreach (JournalItem aktuelItem in m_managerJournal.Items)
                    {
                        if (aktuelItem.Viewed)
                        {
                        }
                        else if (!string.IsNullOrEmpty(journalItem.InternationalId) && aktuelItem.InternationalId == journalItem.InternationalId ||
                            (!string.IsNullOrEmpty(journalItem.LocalId) && string.IsNullOrEmpty(journalItem.InternationalId) && aktuelItem.LocalId == journalItem.LocalId))
                        {
                            aktuelItem.SetViewedRequest(true);
                        }
                    }
                }

                // The item goes into the manager even when SetDataRow refuses the row; only the
                // row addition depends on SetDataRow.
                m_managerJournal.Add(journalItem);

                DataRow datarow = m_datatableJournal.NewRow();
                if (journalItem.SetDataRow(datarow))
                {
                    m_datatableJournal.Rows.Add(datarow);
                }
            }

            TWL("EventBrokerService_JournalItemAddedEvent", null);
        }

        /// <summary>
        /// Scope 1 removes the listed record ids. Scopes 2 and 3 both empty the whole journal, and
        /// any other scope is only reported while tracing.
        /// </summary>
        private void EventBrokerService_JournalItemsDeletedEvent(JournalDeletedEvent e)
        {
            int iScope = e.scope;

            switch (iScope)
            {
                case 1:
                    StringBuilder stringbuilderRecordIds;
                    if (Trace.Active)
                    {
                        //  trace - recordIds
                        stringbuilderRecordIds = new StringBuilder();
                        // Builds a semicolon list for the trace; ids a and b give "a;b".
                        foreach (string szRecordId in e.recordIds)
                        {
                            stringbuilderRecordIds.Append(szRecordId);
                            stringbuilderRecordIds.Append(";");
                        }
                        if (stringbuilderRecordIds.Length > 0)
                        {
                            stringbuilderRecordIds.Remove(stringbuilderRecordIds.Length - 1, 1);    //	delete last ";"
                        }
                        if (Trace.Active)
                        {
                            TWE("EventBrokerService_JournalItemsDeletedEvent", "Scope = 1 - RecordIds = " + stringbuilderRecordIds.ToString());
                        }
                    }

                    if (e.recordIds.Length > 0)
                    {
                        // OnUpdateStarted and OnUpdateFinished bracket the batch so listeners can
                        // handle the removals as one update.
                        m_managerJournal.OnUpdateStarted();
                        foreach (string szRecordId in e.recordIds)
                        {
                            JournalItem journalitem = m_managerJournal.GetItemById( szRecordId);
                            if (journalitem != null)
                            {
                                if (journalitem.DataRow != null)
                                {
                                    // DataRow.Delete drops a row that was only added, and
                                    // otherwise marks it Deleted until changes are accepted.
                                    journalitem.DataRow.Delete();
                                }
                                m_managerJournal.Remove(journalitem);
                            }
                        }
                        m_managerJournal.OnUpdateFinished();
                    }

                    break;
                case 2:
                    if (Trace.Active)
                    {
                        TWE("EventBrokerService_JournalItemsDeletedEvent", "Scope = 2");
                    }

                    m_managerJournal.OnUpdateStarted();

                    // Always takes the first item, since Remove shifts the remaining items down
                    // until the list is empty.
                    while (m_managerJournal.Items.Length > 0)
                    {
                        JournalItem journalitem = m_managerJournal.Items[0] as JournalItem;

                        if (journalitem != null)
                        {
                            if (journalitem.DataRow != null)
                            {
                                journalitem.DataRow.Delete();
                            }
                            m_managerJournal.Remove(journalitem);
                        }
                    }

                    m_managerJournal.OnUpdateFinished();

                    break;
                case 3:
                    if (Trace.Active)
                    {
                        TWE("EventBrokerService_JournalItemsDeletedEvent", "Scope = 3");
                    }

                    m_managerJournal.OnUpdateStarted();

                    while (m_managerJournal.Items.Length > 0)
                    {
                        JournalItem journalitem = m_managerJournal.Items[0] as JournalItem;

                        if (journalitem != null)
                        {
                            if (journalitem.DataRow != null)
                            {
                                journalitem.DataRow.Delete();
                            }
                            m_managerJournal.Remove(journalitem);
                        }
                    }

                    m_managerJournal.OnUpdateFinished();
                    break;
                default:
                    if (Trace.Active)
                    {
                        Failure.DoDevelopmentRequest("Unknown scope = " + e.scope);
                    }
                    break;
            }
            
            TWL("EventBrokerService_JournalItemsDeletedEvent", null);
        }

        /// <summary>
        /// Fetches records since the stored last-update time and merges them with the manager. New
        /// records are converted and added, known ones get their local id refreshed, and local
        /// items absent from the reply are removed.
        /// </summary>
        internal void ReadJournalItems()
        {
            try
            {
                TWE("ReadJournalItems", null);

                // Returns without a request when the facade is missing or down, or the provider
                // should not stay connected.
                if (m_managementJournalFacade == null || !m_managementJournalFacade.Connected || !m_provider.KeepConnected)
                {
                    TWL("ReadJournalItems", null);
                    return;
                }

                GetJournalRecordListReply getjournalrecordlistreply = null;

                JFJournalFilter jfjournalfilter = new JFJournalFilter();
                jfjournalfilter.enumValue = "ALL";

                // Asks for all journal kinds, starting from the stored last-update time, with at
                // most 250 records, for the configured user.
                getjournalrecordlistreply = m_managementJournalFacade.GetJournalRecordList("", 0, m_provider.Parameters.Journal.LastUpdate, jfjournalfilter, 250, m_provider.Parameters.Connection.SymUserId);

                if (getjournalrecordlistreply != null &&
                    getjournalrecordlistreply.journalRecordList != null)
                {
                    // Updated before processing; GetJournalItemFromJournalRecord may raise it
                    // further to the newest created time it parses.
                    m_provider.Parameters.Journal.LastUpdate = (int)(getjournalrecordlistreply.lastModified);

                    // Snapshot of the current items; every item matched in the reply is taken out,
                    // and whatever remains is deleted afterwards. For example, with local A, B, C
                    // and a reply of B, D, item D is added while A and C are removed.
                    List<Siemens.OptiClient.JournalService.JournalItem> journalitemsDelete = new List<Siemens.OptiClient.JournalService.JournalItem>(m_managerJournal.Items.Clone() as Siemens.OptiClient.JournalService.JournalItem[]);
                    //  find new and unknown journal items; a journal item can be changed during last session
                    List<JournalItem> journalitemsAdd = new List<JournalItem>();

                    foreach (JFJournalRecord record in getjournalrecordlistreply.journalRecordList)
                    {
                        // On a disconnect during the loop it returns at once; items gathered so
                        // far are not added to the manager and no deletions run, while rows
                        // already added to the table stay.
                        if (!m_bProviderConnected)
                        {
                            TWL("ReadJournalItems", "SharedServicesProvider not connected") ;
                            return;
                        }

                        if (string.IsNullOrEmpty(record.recordId))
                        {
                            Failure.DoFailure("journal record without recordid found.");
                        }
                        else
                        {
                            JournalItem journalitem = m_managerJournal.GetItemById(record.recordId);

                            if (journalitem != null)
                            {
                                journalitemsDelete.Remove(journalitem);

                                // A known item is not rebuilt; only its local id may change.
                                UpdateLocalIdField(record);

                                continue;
                            }

                            journalitem = GetJournalItemFromJfwsJournalRecord(record);
                            if (journalitem != null)
                            {
                                // The row is created first, and the item is queued for the manager
                                // only when SetDataRow accepted the row.
                                DataRow datarow = m_datatableJournal.NewRow();
                                if (journalitem.SetDataRow(datarow))
                                {
                                    m_datatableJournal.Rows.Add(datarow);

                                    journalitemsAdd.Add(journalitem);
                                }
                            }
                        }
                    }

                    if (journalitemsAdd.Count > 0)
                    {
                        m_managerJournal.OnUpdateStarted();
                        foreach (JournalItem journalitem in journalitemsAdd)
                        {
                            m_managerJournal.Add(journalitem);
                        }
                        m_managerJournal.OnUpdateFinished();
                    }

                    // Removes items the reply did not contain, deleting each item's row as well.
                    if (journalitemsDelete.Count > 0)
                    {
                        TW(journalitemsDelete.Count + " item(s) to remove from call journal");
                        m_managerJournal.OnUpdateStarted();
                        foreach (JournalItem journalitem in journalitemsDelete)
                        {
                            if (journalitem.DataRow != null)
                            {
                                journalitem.DataRow.Delete();
                            }
                            m_managerJournal.Remove(journalitem);
                        }
                        m_managerJournal.OnUpdateFinished();
                    }
                }
            }
            catch (Exception exception)
            {
                Failure.DoDevelopmentRequest(exception);
            }
            TWL("ReadJournalItems", null);
        }

        /// <summary>
        /// Picks deviceB, else intDevB, else an empty string as the local id. It returns true only
        /// when that differs case-insensitively from the item's current LocalId and
        /// SetLocalIdRequest accepts the change.
        /// </summary>
        private bool UpdateLocalIdField(JFJournalRecord jFJournalRecord)
        {
            //	extract intDevB or deviceB as localId-field
            string device_is_intDevB = jFJournalRecord.intDevB;
            string device_is_deviceB = jFJournalRecord.deviceB;
            string szLocalId = string.IsNullOrEmpty(device_is_deviceB) ? string.IsNullOrEmpty(device_is_intDevB) ? "" : device_is_intDevB : device_is_deviceB;

            //	get journal item and compare field, change when necessary
            JournalItem journalitemLastRead = m_managerJournal.GetItemById(jFJournalRecord.recordId);
            if (journalitemLastRead != null &&
                string.Compare(szLocalId, journalitemLastRead.LocalId, true) != 0 &&
                journalitemLastRead.SetLocalIdRequest(szLocalId))
            {
                return true;
            }

            return false;
        }
        #endregion


        #region JournalItem
        /// <summary>
        /// Takes the display name from the first callerInfoB entry, mapping the conference
        /// placeholder (any letter case) to the localized text, and passes the record's fields to
        /// the shared builder.
        /// </summary>
        private JournalItem GetJournalItemFromJfwsJournalRecord(JFJournalRecord record)
        {
            if (s_bTraceJournalRecords)
            {
                Trace.WriteObject(record, "SSJFS");
            }
            string szDisplayName = "";
            if (record.callerInfoB != null &&
                record.callerInfoB.Length > 0)
            {
                szDisplayName = record.callerInfoB[0].displayName ?? "";
                if (szDisplayName.ToUpper() == "$CONFERENCE$")
                {
                    szDisplayName = l_sConference;
                }
            }
            return GetJournalItemFromJournalRecord(record.recordId, record.createdTime, record.direction.enumValue, record.duration, record.intDevB, record.deviceB, szDisplayName, record.callType.enumValue);
        }

        /// <summary>
        /// Same as the journal facade variant but for broker records; the display name is not
        /// mapped and may stay null.
        /// </summary>
        private JournalItem GetJournalItemFromEbwsJournalRecord(Siemens.Symphonia.Services.EventBrokerWebService.JFJournalRecord record)
        {
            if (s_bTraceJournalRecords)
            {
                Trace.WriteObject(record, "SSJFS");
            }
            string szDisplayName = "";
            if (record.callerInfoB != null &&
                record.callerInfoB.Length > 0)
            {
                szDisplayName = record.callerInfoB[0].displayName;
            }
            return GetJournalItemFromJournalRecord(record.recordId, record.createdTime, record.direction.enumValue, record.duration, record.intDevB, record.deviceB, szDisplayName, record.callType.enumValue);
        }

        /// <summary>
        /// Builds a JournalItem from raw record strings. It returns null when the created time
        /// cannot be parsed or the direction is neither IN nor OU.
        /// </summary>
        private JournalItem GetJournalItemFromJournalRecord(string sRecordId, string sCreatedTime, string sDirectionEnumValue, string sDuration,
            string sIntDevB, string sDeviceB, string sDisplayName, string sCallTypeEnumValue)
        {
            DateTime dateTimeCreated = new DateTime();
            int iMediaType = 0;
            int iTimeConnected = 0;

            //	get uri, id and line from IntDevB and DeviceB
            string szUri = string.IsNullOrEmpty(sIntDevB) ? string.IsNullOrEmpty(sDeviceB) ? "" : sDeviceB : sIntDevB;
            string szId = string.IsNullOrEmpty(sDeviceB) ? string.IsNullOrEmpty(sIntDevB) ? "" : sIntDevB : sDeviceB;

            string sNormalAddress = "";
            // An address without a scheme is treated as the "tel" format.
            Siemens.Runtime.Uri sraUri = new Siemens.Runtime.Uri(szUri, "tel", "");
            string sNormalFormat = sraUri.Format;

            string sText = null;
            CommAddr caContact = null;

            //	calculate connect state from Duration and CallType
            string sMode = null;

            try
            {
                // Created time is seconds since the Unix epoch in UTC, so "86400" gives 1970-01-02
                // 00:00 UTC. A null, non-numeric or overflowing value lands in the catch.
                long longCreatedTime = long.Parse(sCreatedTime);
                dateTimeCreated = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(longCreatedTime);

                // Keeps LastUpdate at the newest created time seen; the value is narrowed to int.
                if (longCreatedTime > m_provider.Parameters.Journal.LastUpdate)
                {
                    m_provider.Parameters.Journal.LastUpdate = (int)(longCreatedTime);
                }

                if (Trace.Active)
                {
                    TWE("GetJournalItemFromJournalRecord", "RecordId = '" + sRecordId + "' - CreatedTimeSecondsSince1970 = '" + sCreatedTime + "' - CreatedTimeUTC = '" + dateTimeCreated.ToString() + "' - DirectionEnumValue = '" + sDirectionEnumValue + "' - Duration = '" + sDuration +
                        "' - IntDevB = '" + sIntDevB + "' - DeviceB = '" + sDeviceB + "' - DisplayName = '" + sDisplayName + "' - CallTypeEnumValue = '" + sCallTypeEnumValue + "'");
                }
            }
            catch
            {
                if (Trace.Active)
                {
                    TWE("GetJournalItemFromJournalRecord", "RecordId = '" + sRecordId + "' - CreatedTime = '" + sCreatedTime + "' - DirectionEnumValue = '" + sDirectionEnumValue + "' - Duration = '" + sDuration +
                        "' - IntDevB = '" + sIntDevB + "' - DeviceB = '" + sDeviceB + "' - DisplayName = '" + sDisplayName + "' - CallTypeEnumValue = '" + sCallTypeEnumValue + "'");
                }
                Failure.DoFailure("CreatedTime of journal record can not be parsed", sCreatedTime);
                return null;
            }

            // The duration defaults to 0 when not numeric. Busy, blocked and no-reply types force
            // -1, which marks the call as not connected.
            iTimeConnected = Siemens.Runtime.Convert.ToInt(sDuration, 0);
            switch (sCallTypeEnumValue)
            {
                case "BY":      //  Busy, Busy notification
                    iTimeConnected = -1;
                    break;
                case "IB":      //  Blocked incoming calls, Rejection notification
                    iTimeConnected = -1;
                    break;
                case "NR":      //  No reply, Rejection notification
                    iTimeConnected = -1;
                    break;
                case "CF":
                    break;
                case "ES":
                    break;
                case "RE":
                    break;
                case "PI":
                    break;
                case "PN":      //  Personal Note
                    break;
                case "UN":      //  Vanished entry, Delete notification
                    break;
                default:
                    if (Trace.Active)
                    {
                        Failure.DoDevelopmentRequest("Unknown record.calltype: " + sCallTypeEnumValue);
                    }
                    break;
            }

            // Maps direction to the "I" and "O" modes used by stored rows; any other direction
            // drops the record.
            switch (sDirectionEnumValue)
            {
                case "IN":
                    sMode = "I";
                    break;
                case "OU":
                    sMode = "O";
                    break;
                case "UN":
                    if (!System.Diagnostics.Debugger.IsAttached &&
                        Trace.Active)
                    {
                        Failure.DoDevelopmentRequest("Unknown direction = '" + sDirectionEnumValue + "'");
                    }
                    return null;
                default:
                    if (Trace.Active)
                    {
                        Failure.DoDevelopmentRequest("Unknown direction = '" + sDirectionEnumValue + "'");
                    }
                    return null;
            }
            

            // Only incoming calls that were not connected start unviewed. An IN call with type NR
            // gives -1 and is unviewed, while an OU call with NR counts as viewed.
            bool bViewed = !(sMode == "I" && iTimeConnected < 0);

            // Only non-tel addresses and tel numbers starting with "+" count as normalized. A tel
            // like "123" leaves the normal address empty, which skips the cache lookup.
            if ((sraUri.Format != "tel") ||
                (sraUri.Format == "tel" && sraUri.Address.StartsWith("+")))
            {
                sNormalAddress = sraUri.Address;
            }

            //	add data if found in "buffer dictionary"
            if (!string.IsNullOrEmpty(sNormalAddress) &&
                m_dictionaryCommAddr.ContainsKey(sNormalAddress))
            {
                caContact = m_dictionaryCommAddr[sNormalAddress];
                sText = caContact.Text;
            }

            // The record's display name is used only when no cached contact supplied the text.
            if (sText == null && sDisplayName != null)
            {
                sText = sDisplayName;   //  else short cut is missing
            }

            if (Trace.Active)
            {
                TWL("GetJournalItemFromJournalRecord", "RecordId = '" + sRecordId + "'");
            }

            // Records from the server carry no note, line id or line text, and media type 0.
            return new JournalItem(
                sRecordId,
                dateTimeCreated,
                sMode,
                iMediaType,
                iTimeConnected,
                sNormalFormat,
                sNormalAddress,
                szId,
                sText,
                "",
                bViewed,
                "",
                "",
                caContact);
        }

        /// <summary>
        /// Rebuilds an item from a stored row, using defaults for missing values; the time
        /// connected defaults to -1. Media type is read from the TimeAlerting column. Any exception
        /// is reported and gives null.
        /// </summary>
        private JournalItem GetJournalItemFromDataRow( DataRow datarow )
        {
            try
            {
                string sRecordId = Siemens.Data.Convert.ToString( datarow, "RecordId", "" );
                DateTime dateTimeCreation = Siemens.Data.Convert.ToDateTime( datarow, "Dat", DateTime.Now );

                string sMode = Siemens.Data.Convert.ToString( datarow, "Direction", "" );
                string sFormat = Siemens.Data.Convert.ToString( datarow, "Format", "" );
                string sUri = Siemens.Data.Convert.ToString( datarow, "InternationalId", "" );
                string szId = Siemens.Data.Convert.ToString( datarow, "Id", "" );
                string szLineId = Siemens.Data.Convert.ToString( datarow, "LineId", "" );
                string szLineTxt = Siemens.Data.Convert.ToString( datarow, "LineTxt", "" );
                string szNote = Siemens.Data.Convert.ToString( datarow, "Note", "" );
                bool bViewed = Siemens.Data.Convert.ToBoolean( datarow, "Viewed", false );

                int iMediaType = Siemens.Data.Convert.ToInt32( datarow, "TimeAlerting", 0 );
                int iTimeConnected = Siemens.Data.Convert.ToInt32( datarow, "TimeConnected", -1 );

                string sText = Siemens.Data.Convert.ToString( datarow, "Txt", "" );

                CommAddr caContact = null;

                //	add data if found in "buffer dictionary"
                if( !string.IsNullOrEmpty( sUri ) &&
                    m_dictionaryCommAddr.ContainsKey( sUri ) )
                {
                    caContact = m_dictionaryCommAddr[ sUri ];
                    sText = caContact.Text;
                }

                return new JournalItem(
                    datarow,
                    sRecordId,
                    dateTimeCreation,
                    sMode,

                    iMediaType,
                    iTimeConnected,
                    sFormat,
                    sUri,
                    szId,

                    sText,
                    szNote,
                    bViewed,

                    szLineId,
                    szLineTxt,
                    caContact );
            }
            catch( Exception exception )
            {
                Failure.DoException( exception );
            }

            return null;
        }

        #endregion
        #endregion

        #region properties
        public override int MaxRecords
        {
            get
            {
                return m_iMaxResults;
            }
            set
            {
                m_iMaxResults = value;
            }
        }

        /// <summary>
        /// Exposes the current facade, which may be null or replaced by a later start attempt.
        /// </summary>
        internal JournalFacadeManagement JournalFacadeManagement
        {
            get
            {
                return m_managementJournalFacade;
            }
        }
        #endregion

        #region interface ICallJournal
        /// <summary>
        /// Looks up the contact for an item's address. It returns true only when the lookup service
        /// finds exactly one contact, which is then attached and cached; every other path returns
        /// false.
        /// </summary>
        public override ResultArgs JournalItemUriRequest(Siemens.OptiClient.JournalService.JournalItem journalitem)
        {
            try
            {
                //  check parameters
                if (journalitem == null)
                {
                    return new ResultArgs(false);
                }
                JournalItem jn = journalitem as JournalItem;
                if (jn == null)
                {
                    return new ResultArgs(false);
                }

                TWE("JournalItemUriRequest", "");
                if (!m_bProviderConnected)
                {
                    TWL("JournalItemUriRequest", "SharedServicesProvider not connected");
                    return new ResultArgs(false);
                }

                // get normalized address
                Siemens.Runtime.Uri uri = new Siemens.Runtime.Uri(jn.InternationalId, "tel", "");

                // Non-normalized addresses are rejected: a tel without "+", or another format with
                // an empty address.
                if ((uri.Format == "tel" && !uri.Address.StartsWith("+")) ||
                    (uri.Format != "tel" && string.IsNullOrEmpty(uri.Address)))
                {
                    // uri not normalized, return false - no handling for Ignore-State
                    return new ResultArgs(false);
                }

                // A cached entry is attached but reported as false, so true marks only a fresh
                // single match.
                if (m_dictionaryCommAddr.ContainsKey(uri.Address))
                {
                    jn.SetCommAddr(m_dictionaryCommAddr[uri.Address]);
                    return new ResultArgs(false);
                }

                TW("Searching the contact for the uri '" + uri.ToString() + "'");

                // The lookup service is resolved from the plugin service manager on each request.
                Siemens.OptiClient.ILookup.ILookup ilookup = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(Siemens.OptiClient.ILookup.ILookup)) as Siemens.OptiClient.ILookup.ILookup;
                if (ilookup == null)
                {
                    TWL("JournalItemUriRequest", "No LookupService was found");
                    return new ResultArgs(false);
                }

                //	find matching item in contactservice (former: directoryservice)
                CommAddr[] caResult = ilookup.GetCommAddrsForUri(uri, true);

                if (caResult == null)
                {
                    TW("No CommAddrs were found by the LookupService");
                }
                else
                {
                    // Zero or several matches cache an empty CommAddr for the address, so later
                    // requests stop at the cache check; one match is attached and cached.
                    switch (caResult.Length)
                    {
                        case 0:
                            TW("No contact was found by LookupService for " + uri.ToString());
                            m_dictionaryCommAddr.Add(uri.Address, new CommAddr(uri.Address, "", ""));
                            TWL("JournalItemUriRequest", "false - No CommAddr were found");
                            break;
                        case 1:
                            TW("One contact was found by LookupService for " + uri.ToString());
                            jn.SetCommAddr(caResult[0]);
                            m_dictionaryCommAddr.Add(uri.Address, caResult[0]);
                            TWL("JournalItemUriRequest", "true - One CommAddr was found");
                            return new ResultArgs(true);
                        default:
                            TW("Multiple contacts were found by LookupService for " + uri.ToString());
                            m_dictionaryCommAddr.Add(uri.Address, new CommAddr(uri.Address, "", ""));
                            TWL("JournalItemUriRequest", "false - Multiple CommAddr were found");
                            break;
                    }
                }
            }
            catch (Exception exceptionCatched)
            {
                Failure.DoException(exceptionCatched);
            }
            return new ResultArgs(false);
        }

        /// <summary>
        /// When the facade is connected it sends an asynchronous delete by record ids and changes
        /// nothing locally. Otherwise it removes the items and their rows directly. Each path
        /// returns a ResultArgs of false.
        /// </summary>
        public override ResultArgs JournalItemsDeleteRequest(Siemens.OptiClient.JournalService.JournalItem[] ajournalitemsDelete)
        {
            try
            {
                //	check parameters
                if (ajournalitemsDelete == null || ajournalitemsDelete.Length < 1)
                {
                    return new ResultArgs(false);
                }

                if (m_managementJournalFacade != null &&
                    m_managementJournalFacade.Connected)
                {
                    List<string> liststringRecordIds = new List<string>();
                    // The foreach casts each element to this namespace's JournalItem, so an
                    // element of another JournalItem type throws and ends in the catch.
                    foreach (JournalItem journalitem in ajournalitemsDelete)
                    {
                        liststringRecordIds.Add(journalitem.RecordId);
                    }

                    ResultArgs resultargs = m_managementJournalFacade.DeleteJournalRecordsAsyncEx("", liststringRecordIds.ToArray(), m_provider.Parameters.Connection.SymUserId);

                    if (resultargs.Successful)
                    {
                        //	ok
                    }
                }
                else
                {
                    m_managerJournal.OnUpdateStarted();
                    foreach (JournalItem journalitem in ajournalitemsDelete)
                    {
                        m_managerJournal.Remove(journalitem);
                        if (journalitem.DataRow != null)
                        {
                            journalitem.DataRow.Delete();
                        }
                    }
                    m_managerJournal.OnUpdateFinished();
                }
            }
            catch (Exception exceptionCatched)
            {
                Failure.DoException(exceptionCatched);
            }

            return new ResultArgs(false);
        }
        #endregion     

        #region trace
        /// <summary>
        /// Writes an entry marker "(E)" with optional parameters, only while tracing is active.
        /// </summary>
        private void TWE(string sName, string sParameters)    //  write entry custom tracing
        {
            if (!Trace.Active)
            {
                return;
            }
            if (string.IsNullOrEmpty(sParameters))
            {
                TW(sName + " (E)");
                return;
            }
            TW(sName + " (E) - " + sParameters);
        }

        /// <summary>
        /// Writes a leave marker "(L)" with the return value's text when one is given.
        /// </summary>
        private void TWL(string sName, object oReturn)    //  write leave custom tracing
        {
            if (!Trace.Active)
            {
                return;
            }
            if (oReturn == null)
            {
                TW(sName + " (L)");
                return;
            }
            TW(sName + " (L) - Return = " + oReturn.ToString());
        }

        /// <summary>
        /// Every trace line of this service goes through here under one category.
        /// </summary>
        private void TW(string sText)      //  write custom tracing
        {
            if (!Trace.Active)
            {
                return;
            }
            Trace.WriteLine(sText, "SSJFS");
        }
        #endregion
    }
}
