/*
 * Connects to a presence target server once the shared-services provider reports a connection, and
 * converts presence target entries between the client's PresenceTargetInfo form and the server's
 * PresenceTargetTableEntry form. The provider's Connected event starts m_StartDelegateThread,
 * which runs Start. Start registers m_Infoitem, waits for a usable license, then starts
 * m_StartServiceTaskThread, which runs StartServiceTask to create and connect
 * m_PresenceTargetManagement with retries. The Disconnected event undoes this through Stopp. The
 * read and write methods use the shared m_PresenceTargetManagement, so they work only after a
 * connect attempt has created it, and m_Infoitem carries the visible license and connection state
 * throughout.
 */
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.PresenceTargetService;
using Siemens.Runtime.Threading;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.EventBrokerService;
using Siemens.Symphonia.Services.EventBrokerWebService;
using Siemens.Symphonia.Services.PresenceTargetService;
using Siemens.Symphonia.Services.PresenceTargetWebService;
using System;
using System.Collections;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Siemens.Platform.Licensing;
using Siemens.Platform.Services;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;

namespace Siemens.OptiClient.SharedServices {
  /// <summary>
  /// Class to manage the symphonia server , test or abort services, receive updates (n,s,p) or events (e), present error messages.
  /// </summary>
  public class PresenceTargetService : Siemens.OptiClient.PresenceTargetService.PresenceTargetService {

    //------ beg --------------------------------     Infos       ---------------------------------
    #region infos

    private static readonly string l_sDisconnectText = Siemens.Runtime.Lng.GetString("PresenceTargetService", "DisconnectText.Text", "PresenceTargetService is not connected");
    /// <summary>
    /// Being static readonly, each of these texts is looked up once per process and reused for
    /// every status change of m_Infoitem.
    /// </summary>
    private static readonly string l_sDisconnectSolutionText = Siemens.Runtime.Lng.GetString("PresenceTargetService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
    private static readonly string l_sConnectionProblemText = Siemens.Runtime.Lng.GetString("PresenceTargetService", "ConnectionProblemText.Text", "PresenceTargetService service has lost the connection to the PridaLor server.");
    private static readonly string l_presenceTargetCreateUpdateError = Siemens.Runtime.Lng.GetString("PresenceTargetService", "presenceTargetCreateUpdateError", "server error, can not create/update the presence target device/named device list.");
    private static readonly string l_presenceTargetRetrieveError = Siemens.Runtime.Lng.GetString("PresenceTargetService", "presenceTargetRetrieveError", "server error, can not get the presence target device/named device list.");

    /// <summary>
    /// Replaced on every connect attempt in StartServiceTask and null until the first one, so all
    /// server calls in this class depend on that task having run.
    /// </summary>
    private Symphonia.Services.PresenceTargetService.PresenceTargetManagement m_PresenceTargetManagement = null;

    /// <summary>
    /// Shared status item: Start adds it to the provider and Stopp removes it. Start and
    /// StartServiceTask change its state for license and connection results, and
    /// PresenceTargetManagement_ConnectedChanged changes it for later connection changes.
    /// </summary>
    private InfoItem m_Infoitem = new InfoItem("PresenceTargetService"
      , ComponentStates.Active
      , ""
      , ""
      );

    #endregion
    //------ end --------------------------------     Infos       ---------------------------------

    // -------- beg ------------------------------  public methods  --------------------------------
    #region public methods

    #region constructor 
    // -------- beg ------------------------------  constructor  -----------------------------------
    #region constructor 

    private SharedServicesProvider m_providerSharedService = null;
    /// <summary>
    /// Runs StartServiceTask. Only Start starts it, after the license check, and Stopp stops it.
    /// </summary>
    private StartDelegateThread m_StartServiceTaskThread = null;
    /// <summary>
    /// Runs Start whenever the provider reports Connected, and Stopp stops it.
    /// </summary>
    private StartDelegateThread m_StartDelegateThread = null;
    /// <summary>
    /// Translates presence status names to numeric ids and back for the conversion methods and
    /// GetStatusStringById.
    /// </summary>
    private Siemens.OptiClient.SharedServices.PresenceService.UserStatusService m_userStatusService = null;

    private bool m_bLicensed=false;
    /// <summary>
    /// Messages Start shows in m_Infoitem when no license can be obtained or its state is not
    /// usable.
    /// </summary>
    private static string
       l_sErrorNoLicensePluginText = Siemens.Runtime.Lng.GetString("PresenceTargetService", "errorNoLicensePlugin.Text", "Das Lizensierungsmodul konnte nicht gefunden werden."),
       l_sErrorNoLicensePluginSolution = Siemens.Runtime.Lng.GetString("PresenceTargetService", "errorNoLicensePlugin.Solution", "Fügen Sie das Lizensierungsmodul hinzu.");
    private static string
       l_sErrorNoLicenseText = Siemens.Runtime.Lng.GetString("PresenceTargetService", "errorNoLicense.Text", "Die Lizenz ist nicht verfügbar oder gültig.");

    /// <summary>
    /// The provider is cast with as, so a provider that is not a SharedServicesProvider leaves
    /// m_providerSharedService null. The event subscription then throws, and the catch reports it.
    /// Both threads are only created here, and their StartDelegateThread objects start nothing
    /// until an event does.
    /// </summary>
    public PresenceTargetService(Provider provider, Siemens.OptiClient.SharedServices.PresenceService.UserStatusService userStatusService) : base(provider, "", "") {
      TWE("PresenceTargetService._ctor", "");
      try {
        m_providerSharedService = provider as SharedServicesProvider;
        m_userStatusService = userStatusService;
        m_StartServiceTaskThread = new StartDelegateThread("PresenceTargetServiceStartServiceTaskThread",System.Threading.ThreadPriority.BelowNormal,5500, new Siemens.Runtime.Threading.MethodDelegate(StartServiceTask),null);
        m_StartDelegateThread = new StartDelegateThread("PresenceTargetServiceStartDelegateThread",System.Threading.ThreadPriority.BelowNormal,3000,new Siemens.Runtime.Threading.MethodDelegate(Start),null);
        m_providerSharedService.Connected += new EventHandler(ProviderSharedService_Connected);
        m_providerSharedService.Disconnected += new EventHandler(ProviderSharedService_Disconnected);
      }
      catch (Exception ex) {
        Diagnostics.Failure.DoException(ex);
      }
      TWL("PresenceTargetService._ctor", null);
    }

    /// <summary>
    /// Marks the service disconnected and stops both startup threads, so an interrupted license
    /// wait or reconnect loop does not keep running after the provider has gone.
    /// </summary>
    private void ProviderSharedService_Disconnected(object sender, EventArgs e) {

      TWE("ProviderSharedService_Disconnected", "");
      IsConnected = false;
      Stopp();
      TWL("ProviderSharedService_Disconnected", null);
    }

    /// <summary>
    /// Each provider connect restarts the whole sequence: license check first, then the server
    /// connection.
    /// </summary>
    private void ProviderSharedService_Connected(object sender, EventArgs e) {

      TWE("ProviderSharedService_Connected", "");
      m_StartDelegateThread.Start();
      TWL("ProviderSharedService_Connected", null);
    }

    /// <summary>
    /// Polls the license service until the license is Licensed or FeatureNotSupported, then hands
    /// off to StartServiceTask.
    /// </summary>
    private void Start() {
      TWE("PresenceTargetService, Start", "");
      bool bContinue = false;
      int iRepeat = 1, iBase = 3000, iMaxSleep = 60000;
      Random rand = new Random();
      try {
        // Registered before the license loop so that license errors set by ChangeTo are visible
        // while the loop is still waiting.
        m_providerSharedService.AddInfoItem(m_Infoitem);
        do {
          ILicenseService ls = Platform.Services.Service.GetService(typeof(ILicenseService)) as ILicenseService;
          if (ls != null) {
            License l = ls.RequestLicense("Siemens.OptiClient.SharedServicesProvider.PresenceService");
            if (l == null) {
              m_Infoitem.ChangeTo(ComponentStates.Error, l_sErrorNoLicensePluginText, l_sErrorNoLicensePluginSolution);
              TW("PresenceTargetService, Start - License == null");
            }
            else {
              // Both Licensed and FeatureNotSupported end the loop; any other state keeps
              // m_Infoitem in Error and tries again after the delay.
              switch (l.State) {
                case LicenseState.Licensed:
                  TW("PresenceTargetService, Start - Licensed");
                  bContinue = true;
                  break;
                case LicenseState.FeatureNotSupported:
                  m_Infoitem.ChangeTo(ComponentStates.Active, l_sErrorNoLicensePluginText, l_sErrorNoLicenseText);
                  TWL("PresenceTargetService, Start", "FeatureNotSupported");
                  bContinue = true;
                  break;
                default:
                  m_Infoitem.ChangeTo(ComponentStates.Error, l_sErrorNoLicensePluginText, l_sErrorNoLicenseText);
                  TWL("PresenceTargetService, Start", l_sErrorNoLicensePluginText + "(" + l.State.ToString() + ") - Waiting for the license state to change");
                  break;
              }
            }
            int delayTime;
            // The delay grows with each attempt and is randomised: on the third attempt iRepeat is
            // 3, so with NextDouble 0.5 the delay is 3 * 3000 * 0.5 = 4500 ms. This code runs
            // after every license check, including a successful one, so the first pass still waits
            // up to 3000 ms.
            delayTime = (int)(iRepeat++ * iBase * rand.NextDouble());
            // The 60000 ms cap can only apply once iRepeat reaches 21, since 20 * 3000 already
            // equals the cap before the random factor.
            if (delayTime > iMaxSleep) {
              delayTime = iMaxSleep;
            }
            TW("PresenceTargetService, Start - delayTime for try to get the license again (ms) = " + delayTime);
            // The wait is split into 100 ms sleeps, so 4500 ms becomes 45 sleeps and any remainder
            // under 100 ms is dropped.
            int loops = delayTime / 100;
            for (int i = 0; i < loops; i++)
              System.Threading.Thread.Sleep(100);
          }
        } while (!bContinue);
        // Started only after the loop ends, so no server connection is tried without a Licensed or
        // FeatureNotSupported result.
        m_StartServiceTaskThread.Start();
      }
      catch (Exception e) {
        Diagnostics.Failure.DoException(e);
      }
      TWL("PresenceTargetService, Start", null);
    }

    //------------- beg ---------------   private methods        -----------------------------------
    #region private methods
    private void Stopp() {
      TWE("Stopp", "");
      // Removing the item takes the component's state out of the provider's list until the next
      // Start adds it again.
      m_providerSharedService.RemoveInfoItem(m_Infoitem);

      IsConnected = false;
      m_StartServiceTaskThread.Stop();
      m_StartDelegateThread.Stop();
      TWL("Stopp", null);
    }

    // shared services services start task thread method
    private void StartServiceTask() {
      TWE("StartServiceTask", "");
      try {
        if (m_providerSharedService != null) {
          int iRepeat = 1, iBase = 3000, iMaxSleep = 60000;
          Random rand = new Random();
          ServiceResultArgs symphoniaResultArgs;
          do {
            // The previous instance is detached and cleaned up first, so a failed attempt's
            // handler cannot fire against the replacement.
            if (m_PresenceTargetManagement != null) {
              m_PresenceTargetManagement.ConnectedChanged -= new EventHandler(PresenceTargetManagement_ConnectedChanged);
              m_PresenceTargetManagement.CleanUp();
            }
            m_PresenceTargetManagement = null;
            m_PresenceTargetManagement = new Siemens.Symphonia.Services.PresenceTargetService.PresenceTargetManagement();
            symphoniaResultArgs = m_PresenceTargetManagement.Start(m_providerSharedService.Parameters.Connection.Server, m_providerSharedService.Parameters.Connection.Port, m_providerSharedService.Parameters.Connection.Userid, m_providerSharedService.Parameters.Connection.PasswordDecrypt, m_providerSharedService.Parameters.Connection.UseHttps, m_providerSharedService.Parameters.Connection.UseStandardProxy, m_providerSharedService.Parameters.Connection.SingleSignOn);

            if (!symphoniaResultArgs.Successful) {
              // Without KeepConnected, one failure ends the task and leaves the failed instance in
              // m_PresenceTargetManagement with IsConnected unchanged.
              if (!m_providerSharedService.KeepConnected)
                break;
              else {
                int delayTime;
                delayTime = (int)(iRepeat++ * iBase * rand.NextDouble());
                if (delayTime > iMaxSleep) {
                  delayTime = iMaxSleep;
                }
                m_Infoitem.ChangeTo(ComponentStates.Inactive, l_sDisconnectText, l_sDisconnectSolutionText);
                TW("delayTime for reconnect = " + delayTime);
                // The computed delay is divided by 10 before being passed on. For example, 4500 ms
                // becomes 450, and the wait itself is left to WaitingForReconnect.
                int loops = delayTime / 10;
                m_PresenceTargetManagement.WaitingForReconnect(loops);
              }
            }
          } while (m_providerSharedService.KeepConnected && !symphoniaResultArgs.Successful);


          if (symphoniaResultArgs.Successful) {
            // The handler is attached only after a successful start, so connection changes are
            // reported just for the live instance.
            m_PresenceTargetManagement.ConnectedChanged += new EventHandler(PresenceTargetManagement_ConnectedChanged);
            m_Infoitem.ChangeTo(ComponentStates.Active, "");
            IsConnected = true;
          }
        }
      }
      catch (System.Threading.ThreadAbortException) {
      }
      catch (Exception ex) {
        TW("StartServiceTask exception: " + ex.Message);
      }
      TWL("StartServiceTask", null);
    }

    private void PresenceTargetManagement_ConnectedChanged(object sender, EventArgs e) {
      // Reads Connected through the Service base type and maps it onto m_Infoitem: Active when
      // connected, otherwise Inactive with the connection-problem text.
      if (((Symphonia.Services.Service)m_PresenceTargetManagement).Connected) {
        m_Infoitem.ChangeTo(ComponentStates.Active);
      }
      else {
        m_Infoitem.ChangeTo(ComponentStates.Inactive, l_sConnectionProblemText, l_sDisconnectSolutionText);
      }
    }

    /// <summary>
    /// Converts every entry to the table form and writes the whole array for the current SymUserId
    /// in one call. Any failure, including a call made before StartServiceTask has created
    /// m_PresenceTargetManagement, is traced with its stack and rethrown as a generic Exception
    /// carrying only the localized message.
    /// </summary>
    public override void CreateUpdateTargetInfoForPresenceStates(PresenceTargetInfo[] presenceTargetDevicesList) {

      TWE("CreateUpdateTargetInfoForPresenceStates", "presenceTargetDeviceList = '" + presenceTargetDevicesList.ToString() + "'");
      ArrayList targetList = new ArrayList();
      try {
        foreach (PresenceTargetInfo presenceTargetInfoVar in presenceTargetDevicesList)
        {
          PresenceTargetTableEntry presenceTargetEntry = ConvertPresenceTargetInfoToPresenceTargetTableEntry(presenceTargetInfoVar);
          targetList.Add(presenceTargetEntry);
        }
        // ToArray with the element type builds a typed PresenceTargetTableEntry array, which the
        // cast then accepts.
        PresenceTargetTableEntry[] presenceTargetArray = (PresenceTargetTableEntry[])targetList.ToArray(typeof(PresenceTargetTableEntry));
        m_PresenceTargetManagement.SetPresenceTargetTable(m_providerSharedService.Parameters.Connection.SymUserId, presenceTargetArray);
      }
      catch (Exception e) {
        TW("PresenceTargetService.CreateUpdateTargetInfoForPresenceStates  exception: " + e.Message + "\n\n" + e.StackTrace);
        throw new Exception(l_presenceTargetCreateUpdateError);
      }
      TWL("CreateUpdateTargetInfoForPresenceStates", null);
    }

    /// <summary>
    /// Reads the table for the current SymUserId and converts each entry back. An empty table gives
    /// an empty array, and any failure is traced and rethrown with the localized retrieve message.
    /// </summary>
    public override PresenceTargetInfo[] GetTargetInfoForPresenceStates() {
      TWE("GetTargetInfoForPresenceStates", "");
      PresenceTargetInfo[] presenceTargetInfoArray = null;
      ArrayList presenceTargetArraylist = new ArrayList();
      try {
        PresenceTargetTableEntry[] presenceTargetTableEntry = m_PresenceTargetManagement.GetPresenceTargetTable(m_providerSharedService.Parameters.Connection.SymUserId);
        foreach (PresenceTargetTableEntry entry in presenceTargetTableEntry) {
          PresenceTargetInfo presenceTargetInfoVar = ConvertPresenceTargetTableEntryToToTargetInfo(entry);
          presenceTargetArraylist.Add(presenceTargetInfoVar);
        }
        presenceTargetInfoArray = (PresenceTargetInfo[])presenceTargetArraylist.ToArray(typeof(PresenceTargetInfo));
      }
      catch (Exception e) {
        TW("PresenceTargetService.GetTargetInfoForPresenceStates  exception: " + e.Message + "\n\n" + e.StackTrace);
        throw new Exception(l_presenceTargetRetrieveError);
      }
      TWL("GetTargetInfoForPresenceStates", presenceTargetInfoArray);
      return presenceTargetInfoArray;
    }

    private PresenceTargetTableEntry ConvertPresenceTargetInfoToPresenceTargetTableEntry(PresenceTargetInfo presenceTargetInfo) {
      TWE("ConvertPresenceTargetInfoToPresenceTargetTableEntry", "presenceTargetInfo = '" + presenceTargetInfo.ToString() + "'");
      PresenceTargetTableEntry presenceTargetEntry = new PresenceTargetTableEntry();
      presenceTargetEntry.deviceList = presenceTargetInfo.DeviceOrNamedDeviceListID;
      // The status name is turned into a numeric id by m_userStatusService;
      // ConvertPresenceTargetTableEntryToToTargetInfo does the reverse with GetStringById, so both
      // directions rely on the same status table.
      presenceTargetEntry.presenceValue = (int)this.m_userStatusService.GetStatusByString(presenceTargetInfo.UserPresenceStatus);
      presenceTargetEntry.status = presenceTargetInfo.UserServiceAction;
      presenceTargetEntry.targetType = presenceTargetInfo.TargetType;
      TWL("ConvertPresenceTargetInfoToPresenceTargetTableEntry", presenceTargetEntry);
      return presenceTargetEntry;
    }

    private PresenceTargetInfo ConvertPresenceTargetTableEntryToToTargetInfo(PresenceTargetTableEntry presenceTargetTableEntry) {
      TWE("ConvertPresenceTargetTableEntryToToTargetInfo", "presenceTargetTableEntry = '" + presenceTargetTableEntry.ToString() + "'");
      PresenceTargetInfo presenceTargetInfo = new PresenceTargetInfo();
      // Device list id, action and target type are copied unchanged; only the presence status is
      // translated from its id back to its name.
      presenceTargetInfo.DeviceOrNamedDeviceListID = presenceTargetTableEntry.deviceList;
      presenceTargetInfo.UserServiceAction = presenceTargetTableEntry.status;
      presenceTargetInfo.UserPresenceStatus = m_userStatusService.GetStringById(presenceTargetTableEntry.presenceValue);
      presenceTargetInfo.TargetType = presenceTargetTableEntry.targetType;
      TWL("ConvertPresenceTargetTableEntryToToTargetInfo", presenceTargetInfo);
      return presenceTargetInfo;
    }

    /// <summary>
    /// Delegates straight to m_userStatusService, the same lookup the read conversion uses.
    /// </summary>
    public override string GetStatusStringById(int statusId) {
      return this.m_userStatusService.GetStringById(statusId);
    }

    #endregion
    //------------- end ---------------   private methodes       -----------------------------------

    #endregion
    //  ---------------- end -------------------  constructor  -----------------------------------
    #endregion


    /// <summary>
    /// internal reference to hte Symphonia PresenceTargetService
    /// </summary>
    // -------- beg ------------------------------  internal properties  ---------------------------

    #region internal properties

    internal Symphonia.Services.PresenceTargetService.PresenceTargetManagement PresenceTargetManagement {
      // Returns whichever instance the latest connect attempt created, or null before any attempt.
      get { return m_PresenceTargetManagement; }
    }

    #endregion
    // -------- end ------------------------------  internal properties  ---------------------------

    // -------- beg ------------------------------  private Trase  --------------------------------
    #region Trase private
    private void TWE(string sName, string sParameters) {
      // Entry trace: for example, TWE("Stopp", "") writes "Stopp (E)", and a non-empty parameter
      // text is appended after " - ".
      if (String.IsNullOrEmpty(sParameters)) {
        TW(sName + " (E)");
      }
      else {
        TW(sName + " (E) - " + sParameters);
      }
    }
    private void TWL(string sName, object oReturn) {
      // Exit trace: a null return writes only "name (L)"; otherwise the value's ToString is
      // appended as "Return = ...".
      if (oReturn == null) {
        TW(sName + " (L)");
      }
      else {
        TW(sName + " (L) - Return = " + oReturn.ToString());
      }
    }

    private void TW(string sText) {
      // Tracing is checked at write time, so the message strings are still built by the callers
      // even when tracing is off.
      if (Diagnostics.Trace.Active == false)
        return;
      Diagnostics.Trace.WriteLine(sText, "SSPTS");
    }

    #endregion
    //-------- end  ------------------------------  private Trase --------------------------------
    #endregion
    // -------- end ------------------------------  public methodes ---------------------------

    public override bool PresenceLicense {
      get { return m_bLicensed; }
    }

  }
}
