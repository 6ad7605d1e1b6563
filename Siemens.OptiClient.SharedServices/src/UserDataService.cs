/*
 * Keeps the user's list of named locations and mirrors every change into a command manager and the
 * stored Location preference. Invoking a location command checks it alone and passes its text to
 * the presence service as the user location. When the contact directory connects, the code
 * resolves the user's own contact from the contact manager or from a blocking directory search,
 * which runs on a background thread under a lock and a wait handle. It then starts a delayed
 * thread that connects the user management service with randomized, capped retries. One shared
 * status entry reports the component state on every path, and disconnecting removes it and
 * detaches the contact handlers.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.UserData;
using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.UserService;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.UserPreferencesService;
using Siemens.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.OptiClient.SharedServices.PresenceService;
using PublicDomain;

namespace Siemens.OptiClient.SharedServices
{
  internal class UserDataService : Siemens.OptiClient.UserData.UserDataService
  {
    private static String l_sSystemUsers = Lng.GetString("UserDataService", "labelSystemUsers.Text", "Systembenutzer");

    /// <summary>
    /// Holds one command per location; its contents follow _listLocation through the add and remove
    /// handlers.
    /// </summary>
    private UserDataCommandManager _userDataCommandManager = new UserDataCommandManager();
    /// <summary>
    /// Holds the same provider as m_provider; GetUserDisplayName and GetUserId read the connection
    /// parameters through this field.
    /// </summary>
    private SharedServicesProvider m_SharedService = null;

    // Error code: Lost connection and solution
    private static readonly String l_sLostServerError = Lng.GetString("UserDataService", "errorLostServer.Text", "Die Verbindung zum Virtual Directory Dienst ist unterbrochen.");
    private static readonly String l_sLostServerErrorSolution = Lng.GetString("UserDataService", "errorLostServer.Solution", "Überprüfen Sie die Netzwerkkonfiguration bzw. die Erreichbarkeit des Systems.");

    /// <summary>
    /// Format string for a location command's text; the location name fills its only placeholder.
    /// </summary>
    private static readonly string l_sUserDataCommandText = Lng.GetString("UserDataService", "UserDataCommand.Text", "Set {0} as location");
    private static readonly string l_sConnectionProblemText = Lng.GetString("UserDataService", "ConnectionProblemText.Text", "UserData service has lost the connection to the PridaLor server.");
    private static readonly string l_sDisconnectSolutionText = Lng.GetString("UserDataService", "DisconnectSolutionText.Text", "Reconnect for this service is started");

    private Siemens.OptiClient.SharedServices.Params.UserData _userDataParams;
    private List<string> _listLocation = new List<string>();

    private UserPresenceService _userPresenceService = null;
    private UserPreferencesService _userPreferencesService = null;

    private Contact m_OwnContact;
    private Contact m_contactSymphonia;
    private ContactDirectoryService m_symphoniaUserDirectoryService;
    private UserServiceManagement m_UserServiceManagement = null;
    private SharedServicesProvider m_provider = null;
    private StartDelegateThread m_StartDelegateThread = null;

    /// <summary>
    /// Single status entry shared by the start, retry and connection-change paths; it is added to
    /// the provider on connect and removed on disconnect.
    /// </summary>
    private InfoItem m_infoitemMain = new InfoItem("UserdateService", ComponentStates.Normal, "", "");
    /// <summary>
    /// True once the list holds ten or more entries; VerifyMaxItems recomputes it on every list
    /// change.
    /// </summary>
    private bool m_bLocationListFilled = false;

    private string m_sOwnTimeZone = String.Empty;
    /// <summary>
    /// Priority for the next created command, starting at 2. For example, three locations get 2, 3
    /// and 4 and leave 5 for the next one; removing a location decrements it.
    /// </summary>
    private int m_iCommandPriority = 2;
    /// <summary>
    /// Wait handle for the directory search in progress; it is set back to null after the wait, and
    /// the completion handler checks for null before signalling.
    /// </summary>
    private EventWaitHandle m_whThreadMain;
    /// <summary>
    /// Result slot written by the search-completed handler and read by the waiting search; it is
    /// cleared before each search.
    /// </summary>
    private Contact m_FoundContact;
    /// <summary>
    /// Serializes directory searches so the wait handle and result slot serve one search at a time.
    /// </summary>
    private object m_locker = new object();

    /// <summary>
    /// Order matters here: the stored locations are loaded before the list item handlers are
    /// attached, so those initial entries do not trigger preference rewrites. The time zone thread
    /// is only created here; Provider_Connected starts it.
    /// </summary>
    public UserDataService(SharedServicesProvider provider, UserPresenceService userPresenceService, UserPreferencesService userPreferencesService)
      : base(provider, String.Empty, String.Empty)
    {
      m_SharedService = provider;
      m_provider = provider;
      // Runs InitializeTimeZone on its own thread at below-normal priority once Start is called.
      m_StartDelegateThread = new StartDelegateThread("TimeZoneServiceStartDelegateThread", System.Threading.ThreadPriority.BelowNormal, 7500, new MethodDelegate(InitializeTimeZone), null);
      _userPresenceService = userPresenceService;
      _userPreferencesService = userPreferencesService;

      if (provider != null)
        _userDataParams = provider.Parameters.UserData;

      if (_userPresenceService != null)
      {
        _userPresenceService.OwnPresenceUserStatusUpdateEvent += new EventHandler<UserPresenceService.UserStatusUpdateEventArgs>(UserPresenceService_OwnPresenceUserStatusUpdateEvent);
      }

      if (_userPreferencesService != null)
      {
        _userPreferencesService.Connected += new EventHandler(UserPreferencesService_Connected);
        // An already connected preferences service will not raise Connected again, so the handler
        // is called directly with this as sender.
        if (_userPreferencesService.IsConnected)
          UserPreferencesService_Connected(this, new EventArgs());
      }

      _listLocation.ItemAdded += new List<string>.ItemEventHandler(Location_ItemAdded);
      _listLocation.ItemRemoved += new List<string>.ItemEventHandler(Location_ItemRemoved);
      provider.ContactDirectoryService.Connected += new EventHandler(Provider_Connected);
      provider.ContactDirectoryService.Disconnected += new EventHandler(Provider_Disconnected);

      // Sets the filled flag for the entries loaded above, because no list handler ran for them.
      VerifyMaxItems();
    }
    /// <summary>
    /// Merges locations into the list: startup-parameter entries are moved in first, then each
    /// stored preference value is added only if it is not already present. For example, parameter A
    /// and stored A, B give A, B.
    /// </summary>
    private void UserPreferencesService_Connected(object sender, EventArgs e)
    {
      this.TWE("UserPreferencesService_Connected", string.Empty);
      if (_userPreferencesService == null)
      {
        this.TWL("UserPreferencesService_Connected", _userPreferencesService);
        return;
      }
      KeyValuePair[] keyValuePairArray = null;
      // Only the first returned pair's values are used.
      keyValuePairArray = _userPreferencesService.Get("Location");
      this.SaveAndCleanUserDataParamsLocation();
      if (keyValuePairArray != null && keyValuePairArray.Length != 0 && keyValuePairArray[0].Values != null)
      {
        if (this._listLocation == null)
        {
          this.TWL("UserPreferencesService_Connected", _listLocation);
          return;
        }
        foreach (string str in keyValuePairArray[0].Values)
        {
          if (!this._listLocation.Contains(str))
          {
            this._listLocation.Add(str);
          }
        }
      }
      // Builds commands for every location only on the direct call from the constructor, before
      // the item handlers are attached; afterwards the add handler builds each command.
      if (sender == this)
        this.InitializeUserDataManager();
      this.TWL("UserPreferencesService_Connected", _userPreferencesService);
    }
    private void UserPresenceService_OwnPresenceUserStatusUpdateEvent(object sender, UserPresenceService.UserStatusUpdateEventArgs e)
    {
      Contact ownContact = m_OwnContact;
      if (ownContact == null)
        return;
    }

    /// <summary>
    /// Runs for each list addition after construction. It builds a command for the new location and
    /// checks it if its text matches the contact's current location, ignoring case. It then
    /// registers the command, advances the priority and rewrites the stored preference with the
    /// whole list.
    /// </summary>
    private void Location_ItemAdded(object sender, List<string>.ItemEventArgs e)
    {
      VerifyMaxItems();
      UserDataCommand userDataCommand = new UserDataCommand(e.Value, m_iCommandPriority, e.Value, String.Format(l_sUserDataCommandText, e.Value));
      userDataCommand.Invoked += new Command.InvokedEventHandler(UserDataCommand_Invoked);
      if (String.Equals(userDataCommand.Text, GetOwnCurrentLocation(), StringComparison.InvariantCultureIgnoreCase))
      {
        userDataCommand.ChangeChecked(true);
      }
      _userDataCommandManager.Add(userDataCommand);
      m_iCommandPriority++;
      UpdateUserPreferenceLocations();
    }

    /// <summary>
    /// Hands the manager a new command whose id is the removed value, then lowers the priority
    /// counter and rewrites the stored preference.
    /// </summary>
    private void Location_ItemRemoved(object sender, List<string>.ItemEventArgs e)
    {
      VerifyMaxItems();
      UserDataCommand userDataCommand = new UserDataCommand(e.Value, m_iCommandPriority, e.Value, "");
      _userDataCommandManager.Remove(userDataCommand);
      m_iCommandPriority--;
      UpdateUserPreferenceLocations();
    }

    /// <summary>
    /// Undoes Provider_Connected: it drops the status entry and detaches the directory-connected
    /// handler and the contact add and remove handlers.
    /// </summary>
    void Provider_Disconnected(object sender, EventArgs e)
    {
      TWE("provider_Disconnected", "");

      this.m_provider.RemoveInfoItem(this.m_infoitemMain);
      if (this.m_symphoniaUserDirectoryService != null)
      {
        this.m_symphoniaUserDirectoryService.Connected -= new EventHandler(this.symphoniaUserDirectoryService_Connected);
      }
      ContactManager.Contacts.Added -= new ContactEventHandler(this.Contacts_Added);
      ContactManager.Contacts.Removed -= new ContactEventHandler(this.Contacts_Removed);
      TWL("provider_Disconnected", null);
    }
    /// <summary>
    /// Looks up the contact directory plugin; if it is already connected, its handler runs at once,
    /// otherwise it runs on the directory's Connected event. The own contact is then resolved from
    /// what is available now, and the user management thread is started.
    /// </summary>
    void Provider_Connected(object sender, System.EventArgs e)
    {
      TWE("provider_Connected", "");

      m_symphoniaUserDirectoryService = PluginManager.GetService(typeof(ContactDirectoryService)) as ContactDirectoryService;
      if (m_symphoniaUserDirectoryService != null)
      {
        if (m_symphoniaUserDirectoryService.IsConnected)
        {
          symphoniaUserDirectoryService_Connected(m_symphoniaUserDirectoryService, new EventArgs());
        }
        else
        {
          m_symphoniaUserDirectoryService.Connected += new EventHandler(symphoniaUserDirectoryService_Connected);
        }
      }

      SetOwnContact();
      Start();

      TWL("provider_Connected", null);
    }

    /// <summary>
    /// Moves every startup-parameter location into the list and deletes it from the parameters. The
    /// entries are collected in a separate list first so the parameter collection is not modified
    /// while it is being iterated.
    /// </summary>
    private void SaveAndCleanUserDataParamsLocation()
    {
      TWE("SaveAndCleanUserDataParamsLocation()", String.Empty);
      List<string> oldItems = new List<string>();
      if (_userDataParams != null && _userDataParams.Location.Count > 0)
      {
        foreach (String item in _userDataParams.Location.Items)
        {
          _listLocation.Add(item);
          oldItems.Add(item);
        }

        foreach (String item in oldItems.Items)
        {
          _userDataParams.Location.Remove(item);
        }
      }

      TWL("SaveAndCleanUserDataParamsLocation()", null);
    }

    /// <summary>
    /// Replaces the stored Location preference with the whole current list. It reuses the first
    /// stored pair if one exists, deletes the key and saves the pair with its values set to all
    /// list items.
    /// </summary>
    private void UpdateUserPreferenceLocations()
    {
      if (_userPreferencesService == null)
        return;
      KeyValuePair[] keyValuePairArray = _userPreferencesService.Get("Location");
      KeyValuePair keyValuePair = null;
      if (keyValuePairArray != null && keyValuePairArray.Length != 0)
      {
        keyValuePair = keyValuePairArray[0];
      }
      else
      {
        keyValuePair = new KeyValuePair();
      }

      _userPreferencesService.Delete("Location");

      keyValuePair.Values = _listLocation.Items;
      keyValuePair.Key = "Location";

      _userPreferencesService.Save("Location", keyValuePair);
    }

    /// <summary>
    /// Reads the local standard time zone name, stores it and passes it to the presence service as
    /// an override; the user id object is used only in trace output.
    /// </summary>
    public override void SetOwnTimeZone()
    {
      TWE("SetOwnTimeZone", null);

      Siemens.Symphonia.Services.UserWebService.UserIdentityDTO userDTO = new Siemens.Symphonia.Services.UserWebService.UserIdentityDTO();

      m_sOwnTimeZone = PublicDomain.TzTimeZone.CurrentTimeZone.StandardName;
      userDTO.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;
      TW("UserId = " + userDTO.fullyQualifiedUserId);

      if (_userPresenceService != null)
      {
        _userPresenceService.OverrideUserTimeZone(m_sOwnTimeZone);
        TW("SetOwnTimeZone: UserId=[" + userDTO.fullyQualifiedUserId + "], OwnTimeZone=[" + m_sOwnTimeZone + "]");
        TWL("SetOwnTimeZone", userDTO);
      }
    }

    /// <summary>
    /// For example, 9 entries give false and 10 give true.
    /// </summary>
    private void VerifyMaxItems()
    {
      m_bLocationListFilled = _listLocation.Count > 9;
    }

    public override bool IsLocationListFilled()
    {
      return m_bLocationListFilled;
    }

    /// <summary>
    /// Builds one command per list entry, in list order, each with the next priority; unlike
    /// Location_ItemAdded, it checks no command and writes no preference.
    /// </summary>
    private void InitializeUserDataManager()
    {
      TWE("InitializeUserDataManager()", String.Empty);
      if (_listLocation != null && _listLocation.Count > 0)
      {
        foreach (String location in _listLocation.Items)
        {
          UserDataCommand userDataCommand = new UserDataCommand(location, m_iCommandPriority, location, String.Format(l_sUserDataCommandText, location));
          userDataCommand.Invoked += new Command.InvokedEventHandler(UserDataCommand_Invoked);
          _userDataCommandManager.Add(userDataCommand);
          m_iCommandPriority++;
        }
      }

      TWL("InitializeUserDataManager()", null);
    }

    /// <summary>
    /// Registers the status entry and then starts the delayed thread; if starting fails, the entry
    /// is marked Failed and the exception does not propagate.
    /// </summary>
    private void Start()
    {
      TWE("Start", "");
      m_provider.AddInfoItem(m_infoitemMain);
      try
      {
        m_StartDelegateThread.Start();

      }
      catch (Exception exp)
      {
        Failure.DoException(exp);
        m_infoitemMain.ChangeTo(ComponentStates.Failed, "TimeZoneService: Error creating the service: " + exp.Message);
      }

      TWL("Start", null);
    }

    /// <summary>
    /// Runs on the start thread and keeps trying to connect the user management service until it
    /// succeeds or the provider no longer asks to stay connected.
    /// </summary>
    private void InitializeTimeZone()
    {
      TWE("InitializeTimeZone", null);
      try
      {
        if (m_provider != null)
        {
          ServiceResultArgs start;
          // The delay before retry n is n times 3000 ms times a random factor in [0, 1), capped at
          // 60000 ms. The third retry waits up to 9000 ms, and the cap can first apply on the
          // 21st.
          int reconnectCounter = 1;
          int counterScaleFactor = 3000;
          int maxReconnectTime = 60000;
          Random rand = new Random();

          // initialize service
          do // retry connection
          {
            // Each attempt first detaches and cleans up the previous management object, so only
            // one instance stays subscribed.
            if (m_UserServiceManagement != null) // Cleanup original object at reconnect
            {
              m_UserServiceManagement.ConnectedChanged -= new EventHandler(UserServiceManagement_ConnectedChanged);
              m_UserServiceManagement.CleanUp();
              m_UserServiceManagement = null;
            }
            m_UserServiceManagement = new UserServiceManagement();
            start = m_UserServiceManagement.Start(m_provider.Parameters.Connection.Server,
                                                                    m_provider.Parameters.Connection.Port,
                                                                    m_provider.Parameters.Connection.Userid,
                                                                    m_provider.Parameters.Connection.PasswordDecrypt,
                                                                    m_provider.Parameters.Connection.UseHttps,
                                                                    m_provider.Parameters.Connection.UseStandardProxy,
                                                                    m_provider.Parameters.Connection.SingleSignOn);

            // if failed, wait until retry
            if (!start.Successful)
            {
              // Without KeepConnected, one failed attempt ends the loop with no delay.
              if (!m_provider.KeepConnected)
                break;

              int delayTime = (int)(reconnectCounter++ * counterScaleFactor * rand.NextDouble());

              if (delayTime > maxReconnectTime)
                delayTime = maxReconnectTime;//cap where it can't go any further

              TW("delayTime for reconnect = " + delayTime.ToString());
              // For example, a 9000 ms delay passes 900 to the wait.
              int delayCounter = delayTime / 10;
              m_UserServiceManagement.WaitingForReconnect(delayCounter);
            }
          } while (m_provider.KeepConnected && !start.Successful);
          // The connection-change handler is attached only to the instance that connected
          // successfully.
          if (start.Successful)
          {
            m_UserServiceManagement.ConnectedChanged += new EventHandler(UserServiceManagement_ConnectedChanged);
            IsConnected = true;
            m_infoitemMain.ChangeTo(ComponentStates.Normal, "", "");
          }
        }

      }
      catch (ThreadAbortException)
      {
        TW("InitializeTimeZone Thread Abort");
      }
      catch (Exception exp)
      {
        Failure.DoDevelopmentRequest(exp, "InitializeTimeZone");

        m_infoitemMain.ChangeTo(ComponentStates.Error, "UserDataService: couldn't start 'UserServiceManagement' service");
      }
      // Runs after success, failure and abort alike.
      SystemInfo3.LogMemoryUsage("UserDataService.InitializeTimeZone started");

      TWL("InitializeTimeZone", null);
    }

    /// <summary>
    /// Maps the management object's connection state to the status entry: connected gives Normal,
    /// otherwise Error with the lost-connection texts.
    /// </summary>
    void UserServiceManagement_ConnectedChanged(object sender, System.EventArgs e)
    {
      if (m_UserServiceManagement.Connected)
      {
        m_infoitemMain.ChangeTo(ComponentStates.Normal);	// Set the normal component state
      }
      else
      {
        m_infoitemMain.ChangeTo(ComponentStates.Error, l_sConnectionProblemText, l_sDisconnectSolutionText);
      }
    }

    private void ServiceStart1()
    {
      try
      {

        IsConnected = true;

      }
      catch (Exception ex)
      {
        if (Trace.Active)
        {
          Trace.WriteLine("UserDataService Error:" + ex.Message + "\n\n" + ex.StackTrace, "SSUDS");
        }

        // Update the Componentstate
        m_infoitemMain.ChangeTo(ComponentStates.Failed, l_sLostServerError, l_sLostServerErrorSolution);
      }
    }

    /// <summary>
    /// Resolves the own contact in order: exactly one contact-manager entry with the user id; else
    /// the cached directory result, searching once if none is cached; else a new contact that
    /// carries only the user id. Two or more matching entries count as none, and an empty user id
    /// leaves no contact.
    /// </summary>
    private void SetOwnContact()
    {
      if (!String.IsNullOrEmpty(this.GetUserId()))
      {
        Contact[] contactArray = ContactManager.Contacts.GetItemByCustomFields("SymUserId", this.GetUserId());
        if (contactArray.Length == 1)
        {
          m_OwnContact = contactArray[0];
        }
        else
        {
          m_OwnContact = null;
        }

        if (m_OwnContact == null)
        {
          // The directory search can block for up to ten seconds, so a cached result is reused.
          if (m_contactSymphonia == null)
          {
            m_contactSymphonia = SearchSymphoniaUser(GetUserId());
          }
          m_OwnContact = m_contactSymphonia;
        }

        if (m_OwnContact == null)
        {
          String sFirstName = "";
          String sLastName = "";
          // SearchSymphoniaUser may return null
          m_OwnContact = new Contact();
          m_OwnContact.CustomFields.Set("SymUserId", GetUserId());
          if (GetUserDomainName().Contains(","))
          {
            String[] sArray = GetUserDomainName().Split(',');
            if (sArray.Length > 0)
            {
              sLastName = sArray[0];
            }
            if (sArray.Length > 1)
            {
              sFirstName = sArray[1];
            }
          }
          else
          {
            String[] sArray = GetUserDomainName().Split(' ');
            if (sArray.Length > 0)
            {
              sLastName = sArray[sArray.Length - 1];
              for (Int32 i = 0; i < (sArray.Length - 1); i++)
              {
                sFirstName += sArray[i];
              }
            }
          }
        }
      }
      else
      {
        m_OwnContact = null;
      }
    }

    /// <summary>
    /// Runs on a background thread: it searches the directory, resolves the own contact with that
    /// result cached, then starts watching contact additions and removals. Exceptions are reported
    /// and not rethrown.
    /// </summary>
    private void InitSymphoniaUser()
    {
      TWE("InitSymphoniaUser", "thread started");
      try
      {
        m_contactSymphonia = SearchSymphoniaUser(GetUserId());
        SetOwnContact();

        ContactManager.Contacts.Added += new ContactEventHandler(Contacts_Added);
        ContactManager.Contacts.Removed += new ContactEventHandler(Contacts_Removed);

        TWL("InitSymphoniaUser", "Thread finish");
      }
      catch (Exception exp)
      {
        Failure.DoDevelopmentRequest(exp);
      }
    }

    /// <summary>
    /// Looks up a contact by user id while holding m_locker. It picks the directory whose
    /// lower-cased id matches a fixed name, subscribes to SearchCompleted, starts search id 1 and
    /// waits up to ten seconds for the handler to signal. It returns null on timeout, no result, a
    /// missing or unlicensed service, or any exception.
    /// </summary>
    private Contact SearchSymphoniaUser(string sUserId)
    {
      try
      {
        Monitor.Enter(m_locker);

        ContactDirectoryService directoryService = PluginManager.GetService(typeof(ContactDirectoryService)) as ContactDirectoryService;

        if (directoryService != null)
        {
          int iSearchID = 1;
          m_FoundContact = null;

          Siemens.OptiClient.DirectoryService.SearchFilter searchfilter = new Siemens.OptiClient.DirectoryService.SearchFilter(Siemens.OptiClient.DirectoryService.Operation.Or);
          Siemens.OptiClient.DirectoryService.SearchCriteria searchcriteria = new Siemens.OptiClient.DirectoryService.SearchCriteria(Siemens.OptiClient.DirectoryService.Operation.Or);
          searchcriteria[Siemens.OptiClient.DirectoryService.Criterions.SymUserId] = sUserId;
          searchfilter.Add(searchcriteria);

          if (directoryService.IsConnected && directoryService.IsLicensed)
          {
            Siemens.OptiClient.DirectoryService.Directory dirBookmarked = null;
            foreach (Siemens.OptiClient.DirectoryService.Directory dir in directoryService.Directories)
            {
              if (String.Compare(dir.Id.ToLower(), "svc-globalcontactlist") == 0)
              {
                dirBookmarked = dir;
                break;
              }
            }

            if (dirBookmarked != null)
            {
              // The handle is created before the search starts, so a completion raised during
              // Search can already signal it.
              m_whThreadMain = new EventWaitHandle(false, EventResetMode.ManualReset);
              if (m_FoundContact == null)
              {
                TW("SearchSymphoniaUser - Directory Service = " + directoryService.Id + " - Directory = " + dirBookmarked.Text + " - SID(" + iSearchID.ToString() + ")");
                directoryService.SearchCompleted += new EventHandler<Siemens.OptiClient.DirectoryService.SearchResultEventArgs>(DirectoryService_SearchCompleted);
                directoryService.Search(searchfilter, dirBookmarked, iSearchID);
              }

              // After a timeout the handle is dropped; a later completion then finds it null and
              // only stores its result.
              m_whThreadMain.WaitOne(10000, false);
              m_whThreadMain = null;

              if (m_FoundContact != null)
              {
                TW("SearchSymphoniaUser - User found = " + m_FoundContact.FullName);
                return m_FoundContact;
              }
            }
            else
            {
              TW("SearchSymphoniaUser - Symphonia Directory missing.");
            }
          }
        }
      }
      catch (ThreadAbortException)
      {
        TW("ThreadAbortException");
      }
      catch (Exception exp)
      {
        Failure.DoDevelopmentRequest(exp, "SearchSymphoniaUser");
      }
      finally
      {
        Monitor.Exit(m_locker);
      }
      TW("SearchSymphoniaUser - No User found ");
      return null;
    }

    /// <summary>
    /// Detaches itself so it runs once per subscription, stores the first returned contact unless
    /// the search was aborted, and releases the waiting search. Errors are only traced.
    /// </summary>
    private void DirectoryService_SearchCompleted(object sender, Siemens.OptiClient.DirectoryService.SearchResultEventArgs e)
    {
      try
      {
        if (sender != null)
        {
          Siemens.OptiClient.DirectoryService.DirectoryService directoryService = sender as Siemens.OptiClient.DirectoryService.DirectoryService;
          directoryService.SearchCompleted -= new EventHandler<Siemens.OptiClient.DirectoryService.SearchResultEventArgs>(DirectoryService_SearchCompleted);

          TW("DirectoryService_SearchCompleted - Directory Service = " + directoryService.Id + " - Results = " + e.Contacts.Length.ToString() + " - SID(" + e.SearchId.ToString() + ")");
          if (e.IsThreadAbort == false)
          {
            foreach (Contact contact in e.Contacts)
            {
              m_FoundContact = contact;
              break;
            }
          }

          if (m_whThreadMain != null) m_whThreadMain.Set();
        }
      }
      catch (Exception exp)
      {
        TW("DirectoryService_SearchCompleted - " + exp.Message);
      }
    }

    public override String GetUserDisplayName()
    {
      return m_SharedService.Parameters.Connection.SymUserId;
    }

    public override String GetUserDomainName()
    {
      return String.Empty;
    }

    /// <summary>
    /// Lower-cased for the contact lookups and custom fields; GetUserDisplayName returns the same
    /// id without changing its case.
    /// </summary>
    public override String GetUserId()
    {
      return m_SharedService.Parameters.Connection.SymUserId.ToLower();
    }

    /// <summary>
    /// Resolves the contact lazily on first use or after it has been cleared.
    /// </summary>
    public override Contact GetOwnContact()
    {
      if (m_OwnContact == null)
      {
        SetOwnContact();
      }
      return m_OwnContact;
    }

    /// <summary>
    /// Empty when no contact is set; otherwise the contact's Location field.
    /// </summary>
    public override String GetOwnCurrentLocation()
    {
      String sLocation = String.Empty;
      if (m_OwnContact != null)
      {
        sLocation = m_OwnContact.CustomFields["Location"];
      }
      return sLocation;
    }

    /// <summary>
    /// Ignores null or empty locations and calls made before a contact exists.
    /// </summary>
    public override void SetOwnCurrentLocation(String sCurrentLocation)
    {
      if (!String.IsNullOrEmpty(sCurrentLocation) && m_OwnContact != null)
      {
        m_OwnContact.CustomFields.Set("Location", sCurrentLocation);
      }
    }

    public override CommandManager UserDataManager
    {
      get
      {
        return _userDataCommandManager;
      }
    }

    public override List<String> Location
    {
      get { return _listLocation; }
    }

    /// <summary>
    /// Resolves the contact again when an entry with the own user id is removed, so it does not
    /// keep pointing at that entry.
    /// </summary>
    private void Contacts_Removed(object sender, ContactEventArgs e)
    {
      if (m_OwnContact != null && e.Contact.CustomFields["SymUserId"] == m_OwnContact.CustomFields["SymUserId"])
      {
        SetOwnContact();
      }
    }

    /// <summary>
    /// An added entry with the same user id changes what the contact-manager lookup finds, so
    /// resolution runs again.
    /// </summary>
    private void Contacts_Added(object sender, ContactEventArgs e)
    {
      if (m_OwnContact != null && e.Contact.CustomFields["SymUserId"] == m_OwnContact.CustomFields["SymUserId"])
      {
        SetOwnContact();
      }
    }

    /// <summary>
    /// Starts the directory search on a background thread because it can block for up to ten
    /// seconds; as a background thread, it does not keep the process alive.
    /// </summary>
    void symphoniaUserDirectoryService_Connected(object sender, System.EventArgs e)
    {
      TWE("symphoniaUserDirectoryService_Connected", "");

      Thread thread = new Thread(new ThreadStart(InitSymphoniaUser));
      thread.Name = "InitSymphoniaUser";
      thread.IsBackground = true;
      TW("Start Thread - InitSymphoniaUser");
      thread.Start();

      TWL("symphoniaUserDirectoryService_Connected", null);
    }

    /// <summary>
    /// Checks only the commands whose id matches the invoked one, ignoring case, and unchecks all
    /// others; when the invoked id is Add Location..., every command is unchecked. The invoked
    /// command's text is then set as the user location.
    /// </summary>
    private void UserDataCommand_Invoked(object sender, EventArgs e)
    {
      TWE("UserDataCommand_Invoked", sender.ToString());

      UserDataCommand userDataCommand = sender as UserDataCommand;
      if (userDataCommand == null ||
          _userPresenceService == null)
      {
        TWL("UserDataCommand_Invoked", "return");
        return;
      }

      foreach (UserDataCommand us in _userDataCommandManager.ItemsSorted)
      {
        if (String.Compare(us.Id, userDataCommand.Id, true) == 0 &&
            !userDataCommand.Id.Equals("Add Location..."))
        {
          TW("Active Rule Changed: id=[" + us.Id + "], display name=[" + us.Text + "]");
          us.ChangeChecked(true);
        }
        else
        {
          us.ChangeChecked(false);
        }
      }

      _userPresenceService.OverrideUserLocation(userDataCommand.Text);
      TW("Location:[" + userDataCommand.Text + "] set.");
      TWL("UserDataCommand_Invoked", sender);

    }

    #region TW, TWE, TWL
    /// <summary>
    /// Entry trace with optional parameters; TWL below traces the exit with an optional return
    /// value, and both write through TW.
    /// </summary>
    private void TWE(string sName, string sParameters)
    {
      if (String.IsNullOrEmpty(sParameters))
      {
        TW(sName + " (E)");
      }
      else
      {
        TW(sName + " (E) - " + sParameters);
      }
    }

    private void TWL(string sName, Object oReturn)
    {
      if (oReturn == null)
      {
        TW(sName + " (L)");
      }
      else
      {
        TW(sName + " (L) - Return = " + oReturn.ToString());
      }
    }

    /// <summary>
    /// Writes only while tracing is active, under a fixed category.
    /// </summary>
    private void TW(string sText)
    {
      if (Trace.Active == false)
      {
        return;
      }

      Trace.WriteLine(sText, "SSUDA");
    }

    #endregion
  }
}
