/*
 * Connects a client-side service wrapper to a server. It discovers endpoints through a
 * DiscoveryService, picks one ServiceParameter to call, and logs on through a LogonService. The
 * Init and Init1 overloads all lead to one of two full Init1 bodies: one stores the settings, runs
 * discovery and then logs on, the other logs on without discovery. Logon results are cached in
 * static dictionaries shared by every instance in the process, and the two logon paths hold one
 * static lock. When discovery finds nothing, a background thread repeats it with a growing delay,
 * and ErrorHandling and GetServiceInfo decide after a failed call whether to keep the endpoint,
 * switch to another or force a new logon. SOAP exceptions are parsed from their detail XML into
 * typed exceptions that carry user-facing problem and solution texts.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;

using Siemens.Symphonia.Services.Exceptions;
using Siemens.Runtime;

namespace Siemens.Symphonia.Services
{

  /// <summary>
  /// Each instance holds its own connection settings and selected endpoint. The logon cache, the
  /// failed-logon records and the last successful test logon are static, so every instance sees and
  /// changes them.
  /// </summary>
  public class Service
  {
    /// <summary>
    /// Server host passed to discovery and to LogonService.Start; each Init variant overwrites it.
    /// </summary>
    private string m_sServer = "";
    private int m_iPort = 4708;
    /// <summary>
    /// The user and password are kept trimmed. Joined together they form the key in the shared
    /// authentication dictionary unless single sign-on is on.
    /// </summary>
    private string m_sUser;
    private string m_sPassword;
    private bool m_bIsHttps = false;
    private bool m_bUseStandardProxy = false;
    /// <summary>
    /// The service name and search filter used by GetServiceToUse and the reconnect thread for
    /// discovery. Only the twelve-parameter Init1 sets them, so the logon-only Init1 path keeps
    /// whatever was stored before.
    /// </summary>
    private string m_sSearchFilter = "";
    private string m_sServiceName = "";
    private bool m_bSingleSignOn;
    private bool m_bUseWinAuth;
    /// <summary>
    /// Set by CleanUp. The reconnect thread reads it at the top of each attempt and again after its
    /// loop, and clears it once it has stopped.
    /// </summary>
    private bool m_bStopThread;
    /// <summary>
    /// When set, GetServiceToUse prefers the discovered endpoint whose URI equals this service's
    /// current ServiceInfo URI, so both instances use the same endpoint.
    /// </summary>
    private Service m_relatedService = null;

    /// <summary>
    /// Defines the current service info - URI / context / Type
    /// </summary>
    private ServiceParameter m_ServiceInfo = null;
    /// <summary>
    /// list of alive services, which will be reset every time a none working service is detected
    /// </summary>
    private System.Collections.Generic.List<ServiceParameter> m_ListServiceParameter = new System.Collections.Generic.List<ServiceParameter>();

    /// <summary>
    /// Serializes TestLogon and the full logon method across all instances. It is held during the
    /// network calls, so a slow server blocks logons in other instances too.
    /// </summary>
    static private object s_oLock = new object();
    /// <summary>
    /// Cached user agent string; empty means not obtained yet, so UserAgent and GetUserAgentValue
    /// try again.
    /// </summary>
    static private string m_sUserAgent = String.Empty;

    /// <summary>
    /// all authentication statements for connected services (available until is process is running)
    /// </summary>
    static private System.Collections.Generic.Dictionary<string, string> m_dictionaryAuthentications = new System.Collections.Generic.Dictionary<string, string>();
    /// <summary>
    /// Parameters whose logon failed with a logon-configuration error, mapped to that exception.
    /// TestLogon answers later calls with equal parameters from here without contacting the server;
    /// nothing in this class removes entries.
    /// </summary>
    static private System.Collections.Generic.Dictionary<LogonParameters, Exception> m_dictionaryLogonFailed = new System.Collections.Generic.Dictionary<LogonParameters, Exception>();
    /// <summary>
    /// Result of the last successful TestLogon, shared by all parameters. A non-forced TestLogon
    /// returns it when its cache key is already in the authentication dictionary.
    /// </summary>
    static private TestLogonResultArgs m_TestlogonResultArgs = null;
    /// <summary>
    /// Statement from this instance's most recent logon or cache hit; AuthenticationStatement
    /// returns it right after a lazy logon.
    /// </summary>
    private string m_sAuthenticationStatement = null;
    /// <summary>
    /// LogonService kept from this instance's first successful logon. Its change event feeds the
    /// shared dictionary, and its renew timer is stopped by SetFirstLogin and restarted on
    /// authorization errors.
    /// </summary>
    private LogonService m_serviceLogon = null;
    /// <summary>
    /// Created lazily by the Init variants and reused afterwards; the discovery and logon calls
    /// below expect it to be set.
    /// </summary>
    private DiscoveryService m_serviceDiscovery = null;
    private bool m_bConnected;
    /// <summary>
    /// Process-wide switch. When false, Init and the AuthenticationStatement getter return without
    /// logging on.
    /// </summary>
    private static bool m_bNewLoginAllowed = true;

    private Random m_Rnd = null;
    /// <summary>
    /// Reconnect thread of this instance. GetServiceToUse starts a new one only while this is null,
    /// and the thread sets it back to null when it ends.
    /// </summary>
    private Thread m_threadReconnect = null;
    /// <summary>
    /// Forces the next logon to contact the server even when the cache already has the key; cleared
    /// after a successful logon.
    /// </summary>
    private bool m_bNewLogin = false;
    /// <summary>
    /// Static scratch fields that ExtractNodeText fills while a SOAP exception is converted. The
    /// converter resets them at the start of each call.
    /// </summary>
    private static string m_sExceptionType = "";
    private static string m_sExceptionMessage = "";
    private static string m_sErrorCode = "";
    private static string m_sDetail = "";
    private static string m_sNodesText = "";

    #region Error text
    /// <summary>
    /// User-facing texts are looked up once, when the type initializes; {0} receives the server's
    /// message through String.Format where a caller formats them.
    /// </summary>
    private static readonly string l_sLogonConfErrorText = Lng.GetString("Service",
                                                                    "LogonConfErrorText.Text",
                                                                    "Your login parameter are not correct.#The following error was returned from the server:#[{0}]");

    private static readonly string l_sLogonConfSolutionText = Lng.GetString("Service",
                                                                        "LogonConfSolutionText.Text",
                                                                        "Please check your PridaLor provider login parameter (User and Password).");

    private static readonly string l_sLogonErrorText = Lng.GetString("Service",
                                                                    "LogonErrorText.Text",
                                                                    "The logon service is available but not all dependent services are ready.#The following error was returned from the server:#[{0}]");

    private static readonly string l_sLogonSolutionText = Lng.GetString("Service",
                                                                        "LogonSolutionText.Text",
                                                                        "New attempt is started, please wait a moment.");

    private static readonly string l_sNoLogonServiceErrorText = Lng.GetString("Service",
                                                                              "NoLogonServiceErrorText.Text",
                                                                              "No logon service of the PridaLor server available.");

    private static readonly string l_sNoLogonServiceSolutionText = Lng.GetString("Service",
                                                                                 "NoLogonServiceSolutionText.Text",
                                                                                 "Please check your PridaLor server. If all services are available - new attempt started.");

    private static readonly string l_sServerError =
      Lng.GetString("Service",
                    "ServerError.Text",
                    "The following error was returned from the server:#[{0}]");

    private static readonly string l_sServerErrorSolution =
      Lng.GetString("Service",
                    "ServerErrorSolution.Text",
                    "Please check the PridaLor Provider parameter (secure communication flag, server-address and port) and restart this application.");

    private static readonly string l_sServerConnectionError =
      Lng.GetString("Service",
                    "ServerConnectionWebExeptionError.Text",
                    "The PridaLor server is not accessible.#The following error has occured:#[{0}]");

    private static readonly string l_sServerConnectionSolutionError =
      Lng.GetString("Service",
                    "ServerConnectionSolutionError.Text",
                    "Please check your network / VPN configuration and check if the server and services are running - new attempt started.");

    private static readonly string l_sErrorText =
      Lng.GetString("Service",
                    "ErrorText.Text",
                    "The following error occured:#[{0}]");

    /// <summary>
    /// These texts pair with the server error codes of the same number in the SOAP exception
    /// converter. Codes 2106, 2109 and 2110 reuse the 2006, 2009 and 2010 texts.
    /// </summary>
    private static readonly string l_sLogonConfError2000 =
      Lng.GetString("Service",
                    "LogonConfError2000.Text",
                    "Invalid username name or password.");

    private static readonly string l_sLogonConfSolution2000 =
      Lng.GetString("Service",
                    "LogonConfSolution2000.Text",
                    "Please check your username and password");

    private static readonly string l_sLogonConfError2002 =
      Lng.GetString("Service",
                    "LogonConfError2002.Text",
                    "Passphrase must be changed.");

    private static readonly string l_sLogonConfSolution2002 =
      Lng.GetString("Service",
                    "LogonConfSolution2002.Text",
                    "Please change your password.");

    private static readonly string l_sLogonConfError2006 =
      Lng.GetString("Service",
                    "LogonConfError2006.Text",
                    "Your password has expired.");

    private static readonly string l_sLogonConfSolution2006 =
      Lng.GetString("Service",
                    "LogonConfSolution2006.Text",
                    "Please change your password.");

    private static readonly string l_sLogonConfError2009 =
      Lng.GetString("Service",
                    "LogonConfError2009.Text",
                    "Locked due to having exceeded maximum number of unsuccessful logon attempts.");

    private static readonly string l_sLogonConfSolution2009 =
      Lng.GetString("Service",
                    "LogonConfSolution2009.Text",
                    "Please try again later.");

    private static readonly string l_sLogonConfError2010 =
      Lng.GetString("Service",
                    "LogonConfError2010.Text",
                    "The account is locked.");

    private static readonly string l_sLogonConfSolution2010 =
      Lng.GetString("Service",
                    "LogonConfSolution2010.Text",
                    "Please inform your administrator.");

    private static readonly string l_sLogonBackendError =
      Lng.GetString("Service",
                    "LogonBackendError.Text",
                    "Problem with the connection to the authentication backend.");

    private static readonly string l_sLogonBackendSolution =
      Lng.GetString("Service",
                    "LogonBackendSolution.Text",
                    "Please inform your administrator. New attemp is started.");
    #endregion
    // NagleAlgorithm

    private bool m_bTempUseNagleAlgorithm = System.Net.ServicePointManager.UseNagleAlgorithm;

    // Get System User Agent
    [DllImport("urlmon.dll", CharSet = CharSet.Ansi)]
    private static extern int ObtainUserAgentString(int option, StringBuilder buffer, ref uint size);

    /// <summary>
    /// Raised when the authentication statement value has changed.
    /// </summary>
    public event EventHandler AuthenticationStatementChanged;

    /// <summary>
    /// Raised by the Connected setter just before ConnectedChanged, for the same change.
    /// </summary>
    [Obsolete("use ConnectedChange", false)]
    public event EventHandler ConnectionStateChanged;

    /// <summary>
    /// Raised when the service connection state is changed
    /// </summary>
    public event EventHandler ConnectedChanged;

    /// <summary>
    /// Constructor with a related service
    /// </summary>
    public Service(Service relatedService)
        : this()
    {
      // The related service and its ServiceInfo must be non-null here. The trace argument is built
      // before TWE checks whether tracing is active.
      TWE("Service _ctor", GetType().ToString() + " Related service: " + relatedService.ServiceInfo.URI);
      // Read only by GetServiceToUse to choose an endpoint; CleanUp drops the reference.
      m_relatedService = relatedService;

      TWL("Service _ctor", null);
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public Service()
    {
      TWE("Service _ctor", GetType().ToString());

      // The long tick count is cast to int, so only its low 32 bits seed the generator.
      m_Rnd = new Random( (int)DateTime.Now.Ticks );

      // Turns Nagle off for the whole process and saves the earlier value. The next instance saves
      // false again, so ResetNagleAlgorithm then restores false.
      SetNagleAlgorithm(false);

      // increase the default connection limit
      if (System.Net.ServicePointManager.DefaultConnectionLimit < 40)
      {
        // Grows the process-wide limit in steps of 10 while it is below 40. Starting from 2, the
        // first four instances raise it to 12, 22, 32 and 42; later instances leave it alone.
        System.Net.ServicePointManager.DefaultConnectionLimit += 10;
        TW("ServicePointManager.DefaultConnectionLimit was set to " + System.Net.ServicePointManager.DefaultConnectionLimit.ToString());
      }

      TWL("Service _ctor", null);
    }

    /// <summary>
    /// Returns the cached agent string, or asks urlmon for it once and caches it when the call
    /// succeeds.
    /// </summary>
    private static string GetUserAgentValue()
    {
      if (String.IsNullOrEmpty(m_sUserAgent))
      {
        // lg passes the buffer capacity in and receives the length written out; it starts equal to
        // the StringBuilder capacity.
        uint lg = 1024;
        StringBuilder b = new StringBuilder((int)lg);
        // A return value of 0 means success. On failure the cached agent stays empty, so the next
        // call tries again; so it does where there is no urlmon (not Windows).
        try
        {
        if (ObtainUserAgentString(0, b, ref lg) == 0)
        {
          m_sUserAgent = b.ToString();
        }
        }
        catch (DllNotFoundException) { }
      }
      return m_sUserAgent;
    }

    /// <summary>
    /// Throwing wrapper: on failure it rethrows the result's exception if there is one, else throws
    /// a plain Exception with the problem text. It ends in the discovery-then-logon Init1 with
    /// single sign-on, new login and Windows authentication off and reconnect on.
    /// </summary>
    public void Init(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, string sServiceName, string sSearchFilter)
    {
      ServiceResultArgs r = Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, sServiceName, sSearchFilter);
      if (!r.Successful)
      {
        if (r.Exception != null)
          throw r.Exception;

        throw new System.Exception(r.ProblemText);

      }
    }

    /// <summary>
    /// Like the wrapper above but passes bNewLogin through, so true clears the shared cache before
    /// logging on.
    /// </summary>
    public void Init(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, string sServiceName, string sSearchFilter, bool bNewLogin)
    {
      ServiceResultArgs r = Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, false, bNewLogin, sServiceName, sSearchFilter);
      if (r.Successful == false)
      {
        if (r.Exception != null)
          throw r.Exception;
        throw new System.Exception(r.ProblemText);
      }
    }

    /// <summary>
    /// Defaults single sign-on to false.
    /// </summary>
    public ServiceResultArgs Init1(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, string sServiceName, string sSearchFilter)
    {
      return Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, false, sServiceName, sSearchFilter);
    }

    /// <summary>
    /// Defaults new login to false.
    /// </summary>
    public ServiceResultArgs Init1(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn, string sServiceName, string sSearchFilter)
    {
      return Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, false, sServiceName, sSearchFilter);
    }

    /// <summary>
    /// Defaults StartReconnect to true, so an empty discovery starts the background reconnect
    /// thread.
    /// </summary>
    public ServiceResultArgs Init1(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn, bool bNewLogin, string sServiceName, string sSearchFilter)
    {
      return Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, bNewLogin, sServiceName, sSearchFilter, true);
    }

    /// <summary>
    /// Defaults Windows authentication to false and reaches the full body below.
    /// </summary>
    public ServiceResultArgs Init1(string sServer,
                               int iPort,
                               string sUser,
                               string sPassword,
                               bool bUseHttps,
                               bool bUseStandardProxy,
                               bool bUseSingleSignOn,
                               bool bNewLogin,
                               string sServiceName,
                               string sSearchFilter,
                               bool StartReconnect)
    {
      return Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, bNewLogin, sServiceName, sSearchFilter, StartReconnect, false);
    }
    /// <summary>
    /// Stores the settings, optionally forces a new login, runs discovery to choose ServiceInfo,
    /// and logs on only if discovery succeeded and new logins are allowed. Failures come back in
    /// the result rather than as exceptions.
    /// </summary>
    public ServiceResultArgs Init1(string sServer,
                               int iPort,
                               string sUser,
                               string sPassword,
                               bool bUseHttps,
                               bool bUseStandardProxy,
                               bool bUseSingleSignOn,
                               bool bNewLogin,
                               string sServiceName,
                               string sSearchFilter,
                               bool StartReconnect,
                               bool bUseWinAuth)
    {
      TWE("Init", "Server = '" + sServer + "' - Port = " + iPort.ToString() + " - User = '" + sUser + "' - UseHttps = " + bUseHttps.ToString() + " - UseStandardProxy = " + bUseStandardProxy.ToString() + "' - NewLogin = '" + bNewLogin.ToString() + "' - UseSingleSignOn = " + bUseSingleSignOn.ToString() + " - ServiceName = '" + sServiceName + "' - SearchFilter = '" + sSearchFilter + "' - UseWinAuth = '" + bUseWinAuth.ToString() + "'");
      // Created once per instance and reused by later Init calls, discovery and
      // LogonAndChangePassphrase.
      if (m_serviceDiscovery == null) m_serviceDiscovery = new DiscoveryService();
      // Trim is called on the service name, filter, user and password, so a null in any of them
      // throws NullReferenceException partway through storing the settings.
      m_sServiceName = sServiceName.Trim();
      m_sSearchFilter = sSearchFilter.Trim();
      m_sServer = sServer;
      m_iPort = iPort;
      m_sUser = sUser.Trim();
      m_sPassword = sPassword.Trim();
      m_bIsHttps = bUseHttps;
      m_bSingleSignOn = bUseSingleSignOn;
      m_bUseStandardProxy = bUseStandardProxy;
      m_bUseWinAuth = bUseWinAuth;

      // Clears the shared cache for every instance, not only this one, and drops this instance's
      // LogonService.
      if (bNewLogin)
      {
        SetFirstLogin();
      }
      ServiceResultArgs r = new ServiceResultArgs(false);

      // Discovery runs before logon. If it finds no endpoint, logon is skipped and the result
      // carries discovery's problem text, and with StartReconnect the background rediscovery has
      // already started.
      GetServiceResultArgs getServiceResultArgs = GetServiceToUse(null, StartReconnect);
      if (getServiceResultArgs.Successful)
      {
        // Checked only after discovery, so with new logins disabled ServiceInfo and Connected are
        // still updated.
        if (m_bNewLoginAllowed)
        {
          r = LogonToSymphonia(m_sUser, m_sPassword, bUseSingleSignOn, bUseWinAuth);
          TWL("Init", r);
          return r;
        }
        else
        {
          // r was created unsuccessful; this gives it the standby text and an empty solution.
          r.ChangeTo("No new login, system is in hibernate or standby mode", "");
          TWL("Init", r);
          return r;
        }
      }
      else
      {
        r.ChangeTo(getServiceResultArgs.ProblemText, getServiceResultArgs.SolutionText);
        TWL("Init", r);
        return r;
      }
    }

    /// <summary>
    /// Logs on without discovery through the seven-parameter Init1 below.
    /// </summary>
    public void Init(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bNewLogin)
    {
      TWE("Init", "Server = '" + sServer + "' - iPort = " + iPort.ToString() + " - User = '" + sUser + "' - UseHttps = " + bUseHttps.ToString() + " - UseStandardProxy = " + bUseStandardProxy.ToString() + "'");
      Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bNewLogin);
      TWL("Init1", null);
    }

    public ServiceResultArgs Init1(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bNewLogin)
    {
      TWE("Init1", "Server = '" + sServer + "' - Port = " + iPort.ToString() + " - User = '" + sUser + "' - UseHttps = " + bUseHttps.ToString() + " - UseStandardProxy = " + bUseStandardProxy.ToString() + "'");

      ServiceResultArgs r = Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, false, bNewLogin);

      TWL("Init1", r);
      return r;
    }

    /// <summary>
    /// Stores the server and credentials and logs on directly. No discovery runs, so ServiceInfo,
    /// Connected, the service name and the filter keep their earlier values.
    /// </summary>
    public ServiceResultArgs Init1(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn, bool bNewLogin)
    {
      TWE("Init1", "Server = '" + sServer + "' - Port = " + iPort.ToString() + " - User = '" + sUser + "' - UseHttps = " + bUseHttps.ToString() + " - UseStandardProxy = '" + bUseStandardProxy.ToString() + "' - SingleSignOn = '" + bUseSingleSignOn.ToString() + "' NewLogin = '" + bNewLogin.ToString() + "'");

      m_sServer = sServer;
      m_iPort = iPort;
      m_sUser = sUser.Trim();
      m_sPassword = sPassword.Trim();
      m_bIsHttps = bUseHttps;
      m_bUseStandardProxy = bUseStandardProxy;
      m_bSingleSignOn = bUseSingleSignOn;
      // Only the discovery service is created here; the logon method builds its own LogonService
      // on top of it.
      if (m_serviceDiscovery == null) m_serviceDiscovery = new DiscoveryService();

      if (bNewLogin)
      {
        SetFirstLogin();
      }

      if (m_bNewLoginAllowed)
      {
        ServiceResultArgs r = LogonToSymphonia(m_sUser, m_sPassword, bUseSingleSignOn);
        TWL("Init1", r);
        return r;
      }
      else
      {
        // Unlike the other Init1 body, this builds the result from the text alone, with no
        // solution text.
        ServiceResultArgs r = new ServiceResultArgs("No new login, system is in hibernate or standby mode");
        TWL("Init1", r);
        return r;
      }
    }

    /// <summary>
    /// Init without login.
    /// </summary>
    /// <param name="sServer"></param>
    /// <param name="iPort"></param>
    /// <param name="bUseHttps"></param>
    /// <param name="bUseStandardProxy"></param>
    /// <returns></returns>
    ///

    public ServiceResultArgs Init(string sServer, int iPort, bool bUseHttps, bool bUseStandardProxy)
    {
      // Stores only the endpoint settings and makes sure discovery exists. No discovery or logon
      // runs, so user, password, service name and filter are left unchanged.
      TWE("Init", "Server = '" + sServer + "' - Port = '" + iPort.ToString() + "' - UseHttps = '" + bUseHttps.ToString() + "' - UseStandardProxy = '" + bUseStandardProxy.ToString() + "'");
      ServiceResultArgs r = new ServiceResultArgs(false);
      try
      {
        m_sServer = sServer;
        m_iPort = iPort;
        m_bIsHttps = bUseHttps;
        m_bUseStandardProxy = bUseStandardProxy;

        if (m_serviceDiscovery == null)
          m_serviceDiscovery = new DiscoveryService();

        r.ChangeTo(true);
      }
      catch (Exception e)
      {
        Siemens.Diagnostics.Failure.DoException(e);
        r.ChangeTo(e);
      }
      TWL("Init1", r);
      return r;
    }
    /// <summary>
    /// Forces a server logon even when an earlier test logon succeeded. Parameters already recorded
    /// as failed still fail without a server call.
    /// </summary>
    public static TestLogonResultArgs NewLogon(LogonParameters parameters)
    {
      return TestLogon(parameters, true);
    }
    /// <summary>
    /// Lets the cached successful test result answer when its cache key is known.
    /// </summary>
    public static TestLogonResultArgs TestLogon(LogonParameters parameters)
    {
      return TestLogon(parameters, false);
    }

    /// <summary>
    /// Static test logon that uses a fresh LogonService on its own DiscoveryService, so no
    /// instance's endpoint or LogonService changes. The only state it touches is the shared test
    /// result and the failed-parameters dictionary. Server errors are turned into problem and
    /// solution texts.
    /// </summary>
    private static TestLogonResultArgs TestLogon(LogonParameters parameters, bool newLogon)
    {
      string m = "TestLogon";
      TWE(m, ("Server = '" +
               parameters.Server + "' - Port = '" + parameters.Port
               + "' - User = '" + parameters.UserId
               + "' - UseHttps = '" + parameters.UseHttps.ToString()
               + "' - UseStandardProxy = '" + parameters.UseStandardProxy.ToString()
               + "' - UseSingleSignOn = " + parameters.SingleSignOn.ToString()
        ));
      TestLogonResultArgs r = new TestLogonResultArgs(false);

      // Held for the whole test, including the network calls, so it waits for any logon running in
      // another instance.
      lock (s_oLock)
      {
        string sStatement;
        // Builds the same key as the instance logon, so a user cached by any instance counts here.
        if (parameters.SingleSignOn)
        {
          sStatement = System.Environment.UserDomainName + "\\" + System.Environment.UserName;
        }
        else
        {
          sStatement = parameters.UserId + parameters.Password;
        }
        if (newLogon)
        {
          TW("TestLogon - new Logon is needed");
        }
        else
        {
          // Short-circuits only when some instance has cached this key and some earlier test
          // succeeded. The returned object is that earlier shared result, not one built for these
          // parameters.
          if (m_dictionaryAuthentications.ContainsKey(sStatement))
          {
            if (m_TestlogonResultArgs != null)
            {
              TW("TestLogon - was already successful");
              return m_TestlogonResultArgs;
            }
          }
        }
        // Linear scan using LogonParameters.Equals. For example, a retry with the same wrong
        // password returns the stored exception at once, without a server call.
        foreach (LogonParameters key in m_dictionaryLogonFailed.Keys)
        {
          if (key.Equals(parameters))
          {
            r.ChangeTo(m_dictionaryLogonFailed[key]);
            TWL("TestLogon - other service has the same problem", "no TestLogon");
            return r;
          }
        }
        try
        {
          // A new DiscoveryService per test keeps test traffic apart from the instances' discovery
          // objects.
          LogonService serviceLogon = new LogonService(new DiscoveryService());
          r = serviceLogon.Start(parameters.Server,
            parameters.Port,
            parameters.UseHttps,
            parameters.UseStandardProxy,
            parameters.SingleSignOn);
          if (r.Successful)
          {
            TW("TestLogon parameters - UseWinAuth = '" + parameters.UseWinAuth + "'");
            // Single sign-on takes priority over Windows authentication, which in turn takes
            // priority over a plain user and password. The instance logon path passes false where
            // this one passes true.
            if (parameters.SingleSignOn)
            {
              r = serviceLogon.Logon(true);
            }
            else if (parameters.UseWinAuth)
            {
              r = serviceLogon.Logon(parameters.UserId, parameters.Password, true, "WindowsPassphrase");
            }
            else
            {
              r = serviceLogon.Logon(parameters.UserId, parameters.Password, true);
            }
            // Only successes are cached. A failed logon result is returned without being recorded
            // in the failed dictionary, which takes only converted SOAP errors.
            if (r.Successful)
            {
              TW("TestLogon was successful - AuthenticationStatement = '*'");
              m_TestlogonResultArgs = r;
            }
            TWL("TestLogon", r);
            return r;
          }
          else if (r.Exception is System.Net.WebException)
          {
            // The Start failure is classified by exception type in this order: web errors get the
            // connection texts, a missing logon service gets its own texts, SOAP errors are
            // converted, and anything else gets the generic error text.
            if (Diagnostics.Trace.Active)
            {
              TW("TestLogon - " + r.Exception.Message);
              Siemens.Diagnostics.Failure.DoStackTrace(r.Exception);
            }
            r.ChangeTo(String.Format(l_sServerConnectionError, r.Exception.Message),
              l_sServerConnectionSolutionError);
            TWL("TestLogon", r);
            return r;
          }
          else if (r.Exception is ServiceNotFoundException)
          {
            if (Diagnostics.Trace.Active)
            {
              TW("TestLogon - " + r.Exception.Message);
              Siemens.Diagnostics.Failure.DoStackTrace(r.Exception);
            }
            r.ChangeTo(r.Exception, l_sNoLogonServiceErrorText,
              l_sNoLogonServiceSolutionText);
            TWL("TestLoxgon", r);
            return r;
          }
          else if (r.Exception is System.Web.Services.Protocols.SoapException)
          {
            SoapException soapEx = r.Exception as System.Web.Services.Protocols.SoapException;
            if (Diagnostics.Trace.Active)
            {
              Siemens.Diagnostics.Failure.DoStackTrace(r.Exception);
            }
            // Converts the server's SOAP detail into a typed exception whose type and error code
            // choose the texts below.
            SymphoniaException sympEx = ConvertSoapException2SymphoniaException(soapEx);
            if (Diagnostics.Trace.Active)
            {
              TW("TestLogon - Error: " + sympEx.ToString());
            }
            // Only logon-configuration errors, such as bad credentials, a locked account or a
            // required password change, are remembered. Other errors may clear up on their own and
            // are retried on the next call.
            if (sympEx is SymphoniaLogonConfigurationException)
            {
              m_dictionaryLogonFailed.Add(parameters, sympEx);
              // The converter supplies its own texts only for some error codes; otherwise the
              // generic configuration text wraps the server's message.
              if (((SymphoniaLogonConfigurationException)sympEx).ProblemText.Length > 0)
              {
                r.ChangeTo((SymphoniaLogonConfigurationException)sympEx,
                  ((SymphoniaLogonConfigurationException)sympEx).ProblemText,
                  ((SymphoniaLogonConfigurationException)sympEx).SolutionText);
              }
              else
              {
                r.ChangeTo(sympEx,
                  String.Format(l_sLogonConfErrorText, sympEx.Message),
                  l_sLogonConfSolutionText);
              }
            }
            else
            {
              r.ChangeTo(sympEx,
                String.Format(l_sLogonErrorText, sympEx.Message),
                l_sLogonSolutionText);
            }
            TWL("TestLogon", r);
            return r;
          }
          else
          {
            if (Diagnostics.Trace.Active)
            {
              TW("TestLogon - " + r.Exception.Message);
              Siemens.Diagnostics.Failure.DoStackTrace(r.Exception);
            }
            r.ChangeTo(r.Exception, String.Format(l_sErrorText, r.Exception.Message), "");
            TWL("TestLogon", r);
            return r;
          }
        }
        catch (SoapException soapEx)
        {
          // Same mapping as the returned-result branch above, for SOAP exceptions thrown out of
          // Start or Logon instead of returned in r.
          if (Diagnostics.Trace.Active)
          {
            Siemens.Diagnostics.Failure.DoStackTrace(soapEx);
          }
          SymphoniaException sympEx = ConvertSoapException2SymphoniaException(soapEx);
          // The converter returns null when the detail is missing or cannot be parsed; the raw
          // SOAP exception is reported then.
          if (sympEx == null)
          {
            r.ChangeTo(soapEx);
            TWL("TestLogon", r);
            return r;
          }
          TW("TestLogon - Error: " + sympEx.ToString());
          if (sympEx is SymphoniaLogonConfigurationException)
          {
            m_dictionaryLogonFailed.Add(parameters, sympEx);
            if (((SymphoniaLogonConfigurationException)sympEx).ProblemText.Length > 0)
            {
              r.ChangeTo((SymphoniaLogonConfigurationException)sympEx,
                ((SymphoniaLogonConfigurationException)sympEx).ProblemText,
                ((SymphoniaLogonConfigurationException)sympEx).SolutionText);
            }
            else
            {
              r.ChangeTo(sympEx, String.Format(l_sLogonConfErrorText, sympEx.Message), l_sLogonConfSolutionText);
            }
          }
          else
          {
            r.ChangeTo(sympEx, String.Format(l_sLogonErrorText, sympEx.Message), l_sLogonSolutionText);
          }
          TWL("TestLogon", r);
          return r;
        }
        catch (Exception e)
        {
          // Any other exception is returned in r, so TestLogon reports failures through its
          // result.
          r.ChangeTo(e);
          return r;
        }
      }
    }

    /// <summary>
    /// Change the user's password
    /// </summary>
    /// <param name="UserId"></param>
    /// <param name="NewPassword"></param>
    /// <param name="OldPassword"></param>
    /// <returns></returns>
    public TestLogonResultArgs LogonAndChangePassphrase(string UserId, string NewPassword, string OldPassword)
    {
      // Uses the server settings and discovery service from the last Init and always starts
      // without single sign-on. It leaves the authentication cache and this instance's
      // LogonService unchanged.
      TWE("LogonAndChangePassphrase", "UserId = '" + UserId + "' - NewPassword = '*' - OldPassword = '*'");
      TestLogonResultArgs r = new TestLogonResultArgs(false);
      try
      {
        // m_serviceDiscovery is the one created by Init, so Init must run first.
        LogonService serviceLogon = new LogonService(m_serviceDiscovery);
        r = serviceLogon.Start(m_sServer, m_iPort, m_bIsHttps, m_bUseStandardProxy, false);
        if (r.Successful)
        {
          r = serviceLogon.LogonAndChangePassPhrase(UserId, NewPassword, OldPassword);
        }
      }
      catch (Exception ex)
      {
        r.ChangeTo(ex);
        Siemens.Diagnostics.Failure.DoDevelopmentRequest(ex, ex.Message);
      }
      TWE("LogonAndChangePassphrase", r);
      return r;
    }

    /// <summary>
    /// Forces the next logon to go to the server. Because the cache is shared, every other
    /// instance's next AuthenticationStatement read also misses and logs on again if new logins are
    /// allowed.
    /// </summary>
    public void SetFirstLogin()
    {
      TWE("SetFirstLogin", null);
      m_dictionaryAuthentications.Clear();
      m_bNewLogin = true;
      if (m_serviceLogon != null)
      {
        // The renew timer is stopped before the reference is dropped, so the old LogonService
        // stops renewing for this instance.
        m_serviceLogon.StopTimerLogonRenew();
        m_serviceLogon = null;
        TW("m_serviceLogon set to null");
      }
      TWL("SetFirstLogin", null);
    }

    // user authentication in Symphonia
    private ServiceResultArgs LogonToSymphonia(string sUser, string sPassword, bool bSingleSignOn)
    {
      // Overload for callers without Windows authentication.
      return LogonToSymphonia(sUser, sPassword, bSingleSignOn, false);
    }
    /// <summary>
    /// Logs on only when the shared cache lacks this key or a new login is pending; otherwise it
    /// copies the cached statement. After a server logon it stores the statement in the instance
    /// and the cache, and keeps and subscribes the LogonService when the key was new.
    /// </summary>
    private ServiceResultArgs LogonToSymphonia(string sUser, string sPassword, bool bSingleSignOn, bool bUseWinAuth)
    {
      TWE("LogonToSymphonia", "ServiceType = '" + GetType().ToString() + "' - User = '" + sUser + "' - SingleSignOn = " + bSingleSignOn.ToString() + "' - UseWinAuth = '" + bUseWinAuth.ToString() + "'");
      ServiceResultArgs r = new ServiceResultArgs(false);

      // Held for the whole lookup and logon, so two instances with the same user cannot both miss
      // the cache and add the same key.
      lock (s_oLock)
      {
        // we save authentication statement dependent from the User and Password
        string sStatement;
        if (bSingleSignOn)
        {
          sStatement = System.Environment.UserDomainName + "\\" + System.Environment.UserName;
        }
        else
        {
          sStatement = sUser + sPassword;
        }
        // Example: user "u" with password "p" gives key "up"; a second instance with the same
        // credentials finds "up" and skips the server.
        if (!m_dictionaryAuthentications.ContainsKey(sStatement) || m_bNewLogin)
        {
          // auth. statemnt not available - new logon to the Symphonia
          try
          {
            TW("No logon service instance found in internal dictionary - creating a new instance, or new login");
            // start a new instance of LogonService
            LogonService serviceLogon = new LogonService(m_serviceDiscovery);
            // Start must succeed before Logon is attempted; a failed Start leads to the texts
            // chosen below.
            r = serviceLogon.Start(m_sServer, m_iPort, m_bIsHttps, m_bUseStandardProxy, bSingleSignOn);
            if (r.Successful)
            {
              if (bSingleSignOn)
              {
                // A failed single sign-on logon returns its own result right away, before the
                // cache is changed or the new-login flag is cleared.
                TestLogonResultArgs rSso = serviceLogon.Logon(false);
                if (!rSso.Successful)
                {
                  return rSso;
                }
                m_sAuthenticationStatement = rSso.AutenticationStatement;
              }
              else
              {
                TestLogonResultArgs r0 = null;
                if (bUseWinAuth)
                {
                  r0 = serviceLogon.Logon(m_sUser, m_sPassword, false, "WindowsPassphrase");
                }
                else
                {
                  r0 = serviceLogon.Logon(m_sUser, m_sPassword, false);
                }
                if (r0.Successful)
                {
                  m_sAuthenticationStatement = r0.AutenticationStatement;
                }
                else
                {
                  return r0;
                }
              }
              // The key is present only when a new login was forced. The cache entry is then
              // overwritten, while m_serviceLogon and its subscription stay as they were.
              if (m_dictionaryAuthentications.ContainsKey(sStatement) && m_bNewLogin)
              {
                m_dictionaryAuthentications[sStatement] = serviceLogon.AuthenticationStatement;
                TW("New login, authentication statement updated");
              }
              else
              {
                // The outer test means this branch is reached only for an absent key, so the guard
                // always passes here.
                if (!m_dictionaryAuthentications.ContainsKey(sStatement))
                  m_dictionaryAuthentications.Add(sStatement, serviceLogon.AuthenticationStatement);
                m_serviceLogon = serviceLogon;
                // The handler keeps the cache and m_sAuthenticationStatement current whenever this
                // LogonService renews its statement.
                m_serviceLogon.AuthenticationStatementChanged += new EventHandler(LogonService_AuthenticationStatmentChanged);
                TW("Logon was successful - new instance was added to the internal dictionary");
              }
              // Cleared only after a successful logon, so a failed attempt leaves the next call
              // forcing a server logon again.
              m_bNewLogin = false;

              r.ChangeTo(true);
            }
            else
            {
              if (r.Exception != null)
              {
                // Exact type comparisons: only a plain WebException wrapping a plain
                // SocketException gets the unreachable-server texts, and other failures get the
                // generic server-error text.
                if (r.Exception.InnerException != null && r.Exception.GetType() == typeof(WebException)
                  && r.Exception.InnerException.GetType() == typeof(System.Net.Sockets.SocketException))
                {
                  r.ChangeTo(l_sServerConnectionError, l_sServerConnectionSolutionError);
                }
                else
                {
                  r.ChangeTo(string.Format(l_sServerError, r.Exception.Message), l_sServerConnectionSolutionError);
                }
              }
              else
              {
                r.ChangeTo(r.ProblemText, r.SolutionText);
              }
            }
          }
          catch (ServiceNotFoundException ex)
          {
            // Errors thrown inside the locked block become result texts, so callers get a failed
            // result rather than an exception.
            r.ChangeTo(ex.Message, l_sServerConnectionSolutionError);
          }
          catch (SoapException ex)
          {
            r.ChangeTo(String.Format(l_sServerError, ex.Message), l_sLogonConfSolutionText);
          }
          catch (Exception ex)
          {
            Siemens.Diagnostics.Failure.DoDevelopmentRequest(ex);
            r.ChangeTo(String.Format(l_sServerError, ex.Message), l_sLogonConfSolutionText);
          }
        }
        else
        {
          // Cache hit: no network call, and the result is success even if the cached statement has
          // expired on the server.
          TW("Authenticaten statement for user '" + sUser + "' already found in dictionary");
          m_sAuthenticationStatement = m_dictionaryAuthentications[sStatement];
          r.ChangeTo(true);
        }
      }
      TWL("LogonToSymphonia", r);
      return r;
    }
    /// <summary>
    /// gets any Symphonia service parameter depending the current used service name
    /// </summary>
    /// <returns>array with Symphonia service (server info + context + service type)</returns>
    public ServiceParameter[] GetServiceInfos(string sServiceName, string sSearchFilter)
    {
      // Returns only the array, which may be null or empty when discovery fails; the problem text
      // is traced but not returned.
      TWE("GetServiceInfos", "ServiceName = '" + sServiceName + "' - SearchFilter = '" + sSearchFilter + "'");
      GetServicesResultArgs r = GetServiceInfosEx(sServiceName, sSearchFilter);
      TWL("GetServiceInfos", r);
      return r.Services;
    }

    /// <summary>
    /// bSync true routes to GetServiceInfosSyncEx, which calls discovery GetServices with a true
    /// flag; false routes to GetServiceInfosEx, which calls GetServicesSync.
    /// </summary>
    public ServiceParameter[] GetServiceInfos(string sServiceName, string sSearchFilter, bool bSync)
    {
      TWE("GetServiceInfos", "ServiceName = '" + sServiceName + "' - SearchFilter = '" + sSearchFilter + "'");
      GetServicesResultArgs r;
      if (bSync)
      {
        r = GetServiceInfosSyncEx(sServiceName, sSearchFilter);
      }
      else
      {
        r = GetServiceInfosEx(sServiceName, sSearchFilter);
      }
      TWL("GetServiceInfos", r);
      return r.Services;
    }

    /// <summary>
    /// Needs m_serviceDiscovery from an Init call. Uses the stored server settings but the given
    /// name and filter.
    /// </summary>
    public GetServicesResultArgs GetServiceInfosEx(string sServiceName, string sSearchFilter)
    {
      TWE("GetServiceInfosEx", "ServiceName = '" + sServiceName + "' - SearchFilter = '" + sSearchFilter + "'");
      GetServicesResultArgs r = m_serviceDiscovery.GetServicesSync(m_sServer,
                                                               m_iPort,
                                                               m_bIsHttps,
                                                               m_bUseStandardProxy,
                                                               sServiceName,
                                                               sSearchFilter);
      // A null or empty list becomes a problem text, and Services is left as discovery returned
      // it, so callers still test it for null.
      if (r.Services == null || r.Services.Length < 1)
      {
        TW("No service found for '" + sServiceName + "'");
        r.ChangeTo("No service found for '" + sServiceName + "'", "");
      }
      TWL("GetServiceInfosEx", r);
      return r;
    }

    /// <summary>
    /// Same empty-list handling as GetServiceInfosEx, over discovery's GetServices with a true
    /// flag.
    /// </summary>
    public GetServicesResultArgs GetServiceInfosSyncEx(string sServiceName, string sSearchFilter)
    {
      TWE("GetServiceInfosEx", "ServiceName = '" + sServiceName + "' - SearchFilter = '" + sSearchFilter + "'");
      GetServicesResultArgs r = m_serviceDiscovery.GetServices(m_sServer,
                                                           m_iPort,
                                                           m_bIsHttps,
                                                           m_bUseStandardProxy,
                                                           sServiceName,
                                                           sSearchFilter,
                                                           true);
      if (r.Services == null || r.Services.Length < 1)
      {
        TW("No service found for '" + sServiceName + "'");
        r.ChangeTo("No service found for '" + sServiceName + "'", "");
      }
      TWL("GetServiceInfosEx", r);
      return r;
    }
    /// <summary>
    /// gets any Symphonia service parameter depending the current used service name
    /// </summary>
    /// <returns>array with Symphonia service (server info + context + service type)</returns>
    protected GetServicesResultArgs GetServices(string sServiceName, string sSearchFilter)
    {
      // Unlike the Ex variants, returns discovery's result unchanged, with no empty-list text.
      TWE("GetServiceInfos", "ServiceName = '" + sServiceName + "' - SearchFilter = '" + sSearchFilter + "'");
      GetServicesResultArgs args = m_serviceDiscovery.GetServices(m_sServer,
                                                              m_iPort,
                                                              m_bIsHttps,
                                                              m_bUseStandardProxy,
                                                              sServiceName,
                                                              sSearchFilter);

      TWL("GetServiceInfos", args);
      return args;
    }

    /// <summary>
    /// gets the server information (WCF URI's) from the Service Information Service
    /// </summary>
    /// <param name="serviceParameter">ServiceParameter object</param>
    /// <returns>GetServiceResultArgs object: return number of available WFC services</returns>
    /// <remarks>
    /// <ul>
    /// <li>GetServiceResultArgs.Successful true = (one or many) services available</li>
    /// <li>GetServiceResultArgs.Successful false = not any services available</li>
    /// </ul>
    /// </remarks>
    protected GetServiceResultArgs GetServiceToUse(ServiceParameter serviceParameter)
    {
      // Defaults to starting the reconnect thread when nothing is found.
      return GetServiceToUse(serviceParameter, true);
    }
    /// <summary>
    /// Drops the failed endpoint from the cached list, refills the list from discovery once it is
    /// empty, and then chooses one. With no endpoint it reports failure, in a list of one it takes
    /// that one, and among several it prefers the related service's endpoint or picks one at
    /// random. ServiceInfo is set to the choice, or to null when none remains.
    /// </summary>
    protected GetServiceResultArgs GetServiceToUse(ServiceParameter serviceParameter, bool StartReconnect)
    {
      GetServiceResultArgs r = new GetServiceResultArgs(serviceParameter);
      if (serviceParameter != null)
      {
        TWE("GetServiceToUse", "ServiceParameter = '" + serviceParameter.ToString() + "' - StartReconnect = " + StartReconnect.ToString());
      }
      else
      {
        TWE("GetServiceToUse", "ServiceParameter = 'null' - StartReconnect = " + StartReconnect.ToString());
      }
      // remove failed service from list
      if (serviceParameter != null)
      {
        // Remove relies on ServiceParameter equality. Example: list [A, B] with failed A leaves
        // [B], and the case-1 branch then picks B without contacting discovery.
        if (m_ListServiceParameter.Contains(serviceParameter))
          m_ListServiceParameter.Remove(serviceParameter);
      }
      // Discovery runs only when the list is empty, so endpoints that later went down stay in the
      // list until a call fails on them.
      if (m_ListServiceParameter.Count < 1)
      { // list is empty - get the new list from the Discovery Service
        // Set before rediscovery, so a switch after the list runs out raises a false-then-true
        // pair of connection events when a new endpoint is found.
        Connected = false;
        ServiceParameter[] foundServices = GetServiceInfosEx(m_sServiceName, m_sSearchFilter).Services;
        if (foundServices != null)
          m_ListServiceParameter.AddRange(foundServices);
      }

      switch (m_ListServiceParameter.Count)
      {
        case 0:
          TW("no service found from this service: " + m_sServiceName);
          r.ChangeTo("no service found from this service: " + m_sServiceName, "Service reconnect for this service is started!");
          Connected = false;
          serviceParameter = null;

          // if no service found > start the reconnect thread - every minute a new discovery to the server
          if (StartReconnect == true)
          {
            // At most one thread is started per instance while m_threadReconnect is non-null. The
            // thread fills neither the list nor ServiceInfo; the next call here rediscovers.
            if ((m_threadReconnect == null))
            {
              TW("Start ServiceReconnectThread for service: " + m_sServiceName);
              m_threadReconnect = new Thread(new ThreadStart(ServiceReconnectThread));
              m_threadReconnect.Name = "ServiceReconnect " + m_sServiceName;
              m_threadReconnect.IsBackground = true;
              m_threadReconnect.Start();
              m_bStopThread = false;
            }
          }
          break;
        case 1:
          serviceParameter = m_ListServiceParameter[0];
          Connected = true;
          r = new GetServiceResultArgs(serviceParameter);
          r.ChangeTo(true);
          TW("only one service found at this server: " + serviceParameter.URI);
          break;
        default:
          // Marks that the related service's endpoint was found, so the random pick is skipped.
          bool bRotateServices = false;
          if (m_relatedService != null)
          {
            TW("Related service is not null, looking for its URI in Service parameter list...");
            for (int n = 0; n < m_ListServiceParameter.Count; n++)
            {
              if (m_relatedService.ServiceInfo.URI == m_ListServiceParameter[n].URI)
              {
                TW("Related service found in Service parameter list: " + m_ListServiceParameter[n].URI);
                serviceParameter = m_ListServiceParameter[n];
                bRotateServices = true;
                break;
              }
            }
          }
          // found some services at this server - take a random one
          if (!bRotateServices)
          {
            // Next() is never negative, so the modulo gives a valid index. Example: with 3
            // endpoints, 7 % 3 = 1 picks the second.
            int idx = new Random((int)DateTime.Now.Ticks).Next() % m_ListServiceParameter.Count;
            serviceParameter = m_ListServiceParameter[idx];
          }
          Connected = true;
          r = new GetServiceResultArgs(serviceParameter);
          r.ChangeTo(true);
          TW("service found and select on this server: " + serviceParameter.URI);
          break;
      }
      // here we set the current service info as TCP address for communication
      ServiceInfo = serviceParameter;
      TWL("GetServiceToUse", r);
      return r;
    }

    /// <summary>
    /// Chooses the endpoint to use after a failed call. A null or web exception switches endpoints
    /// through GetServiceToUse, a thread abort or SOAP exception keeps the current one because the
    /// server answered, and any other exception returns null.
    /// </summary>
    protected ServiceParameter GetServiceInfo(Exception ex)
    {
      if (Diagnostics.Trace.Active)
      {
        TWE("GetServiceInfo", "Exception = '" + ex + "'");
      }

      if (ex == null)
      {
        TWL("GetServiceInfo", "Exception is null");
        // Passing the current ServiceInfo removes it from the list first. For example, with only
        // that endpoint left the list empties and discovery runs again.
        return GetServiceToUse(ServiceInfo).Service;
      }
      else if (ex is System.Net.WebException)
      {
        if (Diagnostics.Trace.Active)
        {
          Diagnostics.Failure.DoStackTrace(ex);
          TWL("GetServiceInfo", "Exception is a WebException");
        }
        // A web error means this endpoint could not be reached, so it is dropped and another
        // chosen.
        return GetServiceToUse(ServiceInfo).Service;
      }
      else if (ex is System.Threading.ThreadAbortException)
      {
        // An aborted thread says nothing about the endpoint, so it is kept.
        TWL("GetServiceInfo", "Exception is a ThreadAbortException");
        return ServiceInfo;
      }
      else if (ex is SoapException)
      {
        try
        {
          // Converted only for tracing; any error from the conversion is swallowed so the current
          // endpoint is still returned.
          SymphoniaException sympEx = ConvertSoapException2SymphoniaException(ex as SoapException);
          if (sympEx != null)
          {
            if (Diagnostics.Trace.Active)
            {
              Diagnostics.Failure.DoStackTrace(sympEx, sympEx.ToString());
            }
          }
        }
        catch
        {
        }
        TWL("GetServiceInfo", "Exception is a SoapException");
        return ServiceInfo;
      }
      else
      {
        if (Diagnostics.Trace.Active)
        {
          Diagnostics.Failure.DoStackTrace(ex);
          TWL("GetServiceInfo", "Exception is a other Exception");
        }
        // ErrorHandling stores this, so an unclassified exception leaves the instance with no
        // endpoint.
        return null;
      }
    }

    /// <summary>
    /// Result-based counterpart: it updates r in place and returns it. A SOAP authorization error
    /// clears the shared cache and marks this instance for a new logon, while other exceptions
    /// switch endpoints.
    /// </summary>
    protected ServiceResultArgs GetServiceInfo(ServiceResultArgs r)
    {
      if (Diagnostics.Trace.Active)
      {
        TWE("GetServiceInfo", "ServiceResultArgs = '" + r + "'");
      }

      // No exception means the call worked, so r is marked successful.
      if (r.Exception == null)
      {
        TWL("GetServiceInfo", "Exception is null");
        r.ChangeTo(true);
        return r;
      }
      else if (r.Exception is SoapException)
      {
        SymphoniaException sympEx = ConvertSoapException2SymphoniaException(r.Exception as SoapException);
        // An unparseable SOAP detail leaves r exactly as the caller passed it.
        if (sympEx == null)
        {
          TWL("GetServiceInfo", "Exception is a SoapException");
          return r;
        }
        if (Diagnostics.Trace.Active)
        {
          Diagnostics.Failure.DoStackTrace(sympEx, sympEx.ToString());
        }
        // Only authorization errors trigger re-authentication; other SOAP errors just replace r's
        // exception with the converted one.
        if (sympEx.ErrorType == SymphoniaException.ErrorTypes.AuthorizationException)
        {
          TW("Authorization Exception - will try to renew the Authentication Statement");
          // Clearing the shared cache makes every instance log on again on its next statement
          // read.
          m_dictionaryAuthentications.Clear();
          TW("Cleared m_dictionaryAuthentications");
          if (m_serviceLogon != null)
          {
            TW("m_serviceLogon not null");
            m_bNewLogin = true;
            TW("Set m_bNewLogin to true");
            m_serviceLogon.StopTimerLogonRenew();
            TW("Stopped Logon Renew timer");
            m_serviceLogon.StartLogonRenewTimer();
            TW("Started Logon Renew timer");
          }
          else
          {
            TW("m_serviceLogon is null");
          }
        }
        r.ChangeTo(sympEx);
        TWL("GetServiceInfo", "Exception is a SoapException");
      }
      else
      {
        if (Diagnostics.Trace.Active)
        {
          Diagnostics.Failure.DoStackTrace(r.Exception);
        }
        // Its result is unused because the outcome shows in Connected and ServiceInfo.
        GetServiceToUse(ServiceInfo);
        if (!this.Connected)
        {
          // Done is set only when switching left the instance without any endpoint.
          r.Done = true;
        }
        TWL("GetServiceInfo", "Exception is a other Exception");
      }
      return r;
    }
    /// <summary>
    /// Helper method to change the data communication algorithm
    /// </summary>
    /// <param name="value"></param>

    protected void SetNagleAlgorithm(bool value)
    {
      TWE("SetNagleAlgorithm", "value = '" + value.ToString() + "'");
      // Saves the value from just before this call, so after two calls ResetNagleAlgorithm
      // restores the value set by the first.
      m_bTempUseNagleAlgorithm = System.Net.ServicePointManager.UseNagleAlgorithm;
      System.Net.ServicePointManager.UseNagleAlgorithm = value;
      TWL("SetNagleAlgorithm", null);
    }

    protected void ResetNagleAlgorithm()
    {
      TWE("ResetNagleAlgorithm", null);
      // Restores the value saved by the latest SetNagleAlgorithm call, which the constructor makes
      // on every new instance.
      System.Net.ServicePointManager.UseNagleAlgorithm = m_bTempUseNagleAlgorithm;
      TWL("ResetNagleAlgorithm", null);
    }

    /// <summary>
    /// adapts the connection limit of the service point for the given URI
    /// </summary>
    /// <param name="sUri">service URI</param>
    public void SetConnectionPool(string sUri)
    {
      // remove query string
      if (sUri.IndexOf("?") > -1)
      {
        sUri = sUri.Substring(0, sUri.IndexOf("?"));
      }
      // ServicePointManager shares one ServicePoint per scheme, host and port, so these limits
      // affect every URI on that server.
      System.Net.ServicePoint servicePoint = System.Net.ServicePointManager.FindServicePoint(new System.Uri(sUri));
      // Example: with limit 2 and no open connections, the limit goes to 6 here; the second rule
      // is skipped; the third then lowers it to 4 because 6 > 0 + 5.
      if (servicePoint.ConnectionLimit < 6)
      {
        servicePoint.ConnectionLimit = 6;
        TW("ConnectionLimit was set to 6");
      }
      // Example: with limit 6 and 6 open connections, 6 < 7 raises it to 8, and the third rule
      // leaves it because 8 is not above 11.
      if (servicePoint.ConnectionLimit < servicePoint.CurrentConnections + 1)
      {
        servicePoint.ConnectionLimit = servicePoint.ConnectionLimit + 2;
        TW("ConnectionLimit was set to " + servicePoint.ConnectionLimit.ToString());
      }
      // The limit shrinks by 2 only while it is more than 5 above the open connections and above
      // 4, so repeated calls settle near the current load.
      if (servicePoint.ConnectionLimit > servicePoint.CurrentConnections + 5 && servicePoint.ConnectionLimit > 4)
      {
        servicePoint.ConnectionLimit = servicePoint.ConnectionLimit - 2;
        TW("ConnectionLimit was reduce to " + servicePoint.ConnectionLimit.ToString());
      }
      // Copies the process-wide idle time and Nagle setting onto this service point.
      servicePoint.MaxIdleTime = System.Net.ServicePointManager.MaxServicePointIdleTime;
      servicePoint.UseNagleAlgorithm = System.Net.ServicePointManager.UseNagleAlgorithm;
    }

    /// <summary>
    /// repeats the service discovery with a growing delay until a service is found or the thread is stopped
    /// </summary>
    private void ServiceReconnectThread()
    {
      try
      {
        // Repeats discovery until it returns at least one endpoint or m_bStopThread is seen at the
        // start of an attempt. Exceptions inside an attempt are reported and the loop keeps going.
        TWE("ServiceReconnectThread", "");
        int nAttempt = 1;
        int iBaseDelay = 3000;
        int iMaxDelay = 60000;
        Random rnd = new Random();
        ServiceParameter[] services = null;
        do
        {
          try
          {
            if (m_bStopThread)
            {
              break;
            }
            // The delay grows linearly with the attempt number and is scaled by a random factor in
            // [1, 2). Attempt 1 waits 3000 to 6000 ms, attempt 5 waits 15000 to 30000 ms, and from
            // attempt 20 the wait is always the 60000 ms cap.
            int iDelay = (int)(nAttempt++ * iBaseDelay * (rnd.NextDouble() + 1.0));
            TW("ServiceReconnectThread - delayTime = " + iDelay.ToString());
            // The trace above shows the value before the cap.
            if (iDelay > iMaxDelay)
            {
              iDelay = iMaxDelay;
            }
            // Sleeps in 100 ms slices, so the remainder is dropped: 4567 ms becomes 45 slices,
            // about 4500 ms. The stop flag is not read during the sleep.
            int iSteps = iDelay / 100;
            for (int nCnt = 0; nCnt < iSteps; nCnt++)
            {
              Thread.Sleep(100);
            }
            // If this throws, services keeps its earlier null, so the loop condition repeats the
            // attempt.
            services = GetServiceInfosEx(m_sServiceName, m_sSearchFilter).Services;
          }
          catch (Exception ex)
          {
            Siemens.Diagnostics.Failure.DoDevelopmentRequest(ex);
          }
        } while (services == null || services.Length < 1);

        // Reached when stopped, or when discovery succeeded but a stop was requested meanwhile.
        // The flag is cleared so a later thread starts fresh.
        if (m_bStopThread)
        {
          Connected = false;
          m_bStopThread = false;
          TW("Reconnect service unsuccessful for service: " + m_sServiceName);
        }
        else
        {
          // Only Connected changes. The found endpoints are not stored, so the next
          // GetServiceToUse call rediscovers them.
          Connected = true;
          TW("Reconnect service successful for service: " + m_sServiceName);
        }
        // Lets GetServiceToUse start a new thread after this one ends.
        m_threadReconnect = null;
        TWL("ServiceReconnectThread", null);
      }
      catch (Exception ex)
      {
        Siemens.Diagnostics.Failure.DoException(ex, "ServiceReconnectThread");
      }
    }


    /// <summary>
    /// Passes through the discovery service's static overload flag.
    /// </summary>
    public static bool IsServerOverloaded
    {
      get
      {
        return (Symphonia.Services.DiscoveryService.IsServerOverloaded);
      }
    }

    /// <summary>
    /// all authentication statements of the connected services
    /// </summary>
    internal static System.Collections.Generic.Dictionary<string, string> AuthenticationStatementDictionary
    {
      // Returns the live shared dictionary, not a copy, so changes by callers in the assembly
      // affect every instance.
      get { return m_dictionaryAuthentications; }
    }

    /// <summary>
    /// Reading this may log on over the network under the static lock. It returns null when
    /// credentials are missing without single sign-on, when new logins are disabled, or when the
    /// logon fails.
    /// </summary>
    public string AuthenticationStatement
    {
      get
      {
        // With single sign-on the key comes from the process account, so empty credentials are
        // allowed.
        if (string.IsNullOrEmpty(m_sUser) || string.IsNullOrEmpty(m_sPassword))
        {
          if (m_bSingleSignOn == false)
          {
            TW("get_AuthenticatioStatement - User or Password empty");
            return null;
          }
        }
        string sKey;
        if (m_bSingleSignOn)
        {
          sKey = System.Environment.UserDomainName + "\\" + System.Environment.UserName;
        }
        else
        {
          sKey = m_sUser + m_sPassword;
        }
        // The key must match the one the logon method builds, or every read would log on again.
        if (m_dictionaryAuthentications.ContainsKey(sKey))
        {
          return m_dictionaryAuthentications[sKey];
        }
        else if (!m_bNewLoginAllowed)
        {
          TW("***** AuthenticationStatement Key not found; no new login System is in suspend or hibernate mode!" + m_sUser);
          return null;
        }
        else if (m_bNewLoginAllowed)
        {
          TW("AuthenticationStatement Key not found; User part of the Key: " + m_sUser);
          // A lazy logon, for example after SetFirstLogin or an authorization error emptied the
          // cache; the new statement is returned from the instance field.
          if (LogonToSymphonia(m_sUser, m_sPassword, m_bSingleSignOn, m_bUseWinAuth).Successful == true)
          {
            TW("get_AuthenticatioStatement - new Authetication statement created");
            return m_sAuthenticationStatement;
          }
          else
          {
            TW("get_AuthenticatioStatement - craate new Authentication statement failed, return null");
            return null;
          }
        }
        else
        {
          TW("get_AuthenticatioStatement - No new login, system is in hibernate or standby mode, return null");
          return null;
        }
      }
    }

    /// <summary>
    /// Returns the first value the dictionary enumerates, or null when it is empty; with several
    /// users cached, which one comes first is not defined by Dictionary.
    /// </summary>
    public static string AuthenticationToken
    {
      get
      {
        foreach (string value in m_dictionaryAuthentications.Values)
        {
          return value;
        }
        return null;
      }
    }
    /// <summary>
    /// Returns <b>True</b> if connecting to the pridalor server is allowed, otherwise <b>false</b>.<br/>
    /// If the value is set to <b>False</b> it will prevents a login to the Symphonia Provider by the
    /// services (Phoneservice, Contactservice and so on)
    /// </summary>
    public static bool NewLoginAllowed
    {
      get
      {
        return m_bNewLoginAllowed;
      }
      set
      {
        m_bNewLoginAllowed = value;
      }
    }

    /// <summary>
    /// Set by GetServiceToUse and ErrorHandling; null when no endpoint is available.
    /// </summary>
    public ServiceParameter ServiceInfo
    {
      get
      {
        return (m_ServiceInfo);
      }
      set
      {
        m_ServiceInfo = value;
      }
    }

    /// <summary>
    /// Virtual so derived types can react. The setter raises events only on an actual change, the
    /// obsolete event first.
    /// </summary>
    public virtual bool Connected
    {
      get
      {
        return (m_bConnected);
      }
      set
      {
        // Prevents repeated events when GetServiceToUse assigns the same value several times in
        // one call.
        if (m_bConnected != value)
        {
          m_bConnected = value;
          OnConnectioStateChanged();
          OnConnectedChanged();
        }
      }
    }

    /// <summary>
    /// Write-only. Changing it changes the cache key that AuthenticationStatement looks up, so the
    /// next read may log on again.
    /// </summary>
    protected string User
    {
      set
      {
        m_sUser = value;
      }
    }

    /// <summary>
    /// Same effect on the cache key as User.
    /// </summary>
    protected string Password
    {
      set
      {
        m_sPassword = value;
      }
    }

    /// <summary>
    /// Fetches and caches the agent string on first use; an empty result is retried on the next
    /// read.
    /// </summary>
    public static String UserAgent
    {
      get
      {
        if (String.IsNullOrEmpty(m_sUserAgent))
        {
          m_sUserAgent = GetUserAgentValue();
        }
        return m_sUserAgent;
      }
    }

    /// <summary>
    /// Runs when the kept LogonService renews. It reads the new statement from m_serviceLogon
    /// rather than the sender, writes it to the shared cache and the instance, and then raises
    /// AuthenticationStatementChanged.
    /// </summary>
    void LogonService_AuthenticationStatmentChanged(object sender, EventArgs e)
    {
      TWE("LogonService_AuthenticationStatmentChanged", "User = '" + m_sUser + "' - AuthenticationStatement = '*'");
      string sKey;
      if (m_bSingleSignOn)
      {
        sKey = System.Environment.UserDomainName + "\\" + System.Environment.UserName;
      }
      else
      {
        sKey = m_sUser + m_sPassword;
      }
      // Adds the key if another path cleared the cache meanwhile, so the renewed statement is
      // available again.
      if (m_dictionaryAuthentications.ContainsKey(sKey))
      {
        m_dictionaryAuthentications[sKey] = m_serviceLogon.AuthenticationStatement;
      }
      else
      {
        m_dictionaryAuthentications.Add(sKey, m_serviceLogon.AuthenticationStatement);
      }
      // The instance copy keeps AuthenticationStatement's lazy-logon return value current too.
      m_sAuthenticationStatement = m_serviceLogon.AuthenticationStatement;
      if (AuthenticationStatementChanged != null)
      {
        AuthenticationStatementChanged(this, new EventArgs());
      }
      TWL("LogonService_AuthenticationStatmentChanged", null);
    }

    /// <summary>
    /// Puts an optional exception into r and then applies GetServiceInfo to r in place; the return
    /// value is the same object, so ignoring it loses nothing.
    /// </summary>
    protected void CheckServiceInfo(Exception ex, ServiceResultArgs r)
    {
      if (ex != null)
      {
        r.ChangeTo(ex);
      }
      GetServiceInfo(r);
    }


    /// <summary>
    /// Virtual raise point for the obsolete event; the Connected setter calls it before
    /// OnConnectedChanged.
    /// </summary>
    public virtual void OnConnectioStateChanged()
    {
      if (ConnectionStateChanged != null)
        ConnectionStateChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Virtual raise point for ConnectedChanged, called only on an actual change of Connected.
    /// </summary>
    public virtual void OnConnectedChanged()
    {
      if (ConnectedChanged != null)
        ConnectedChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Empties the shared cache for all instances without setting any instance's new-login flag;
    /// the next statement read logs on again because the key is missing.
    /// </summary>
    public static void ClearDictionaryAuthentication()
    {
      TWE("ClearDictionaryAuthentication", "");
      if (m_dictionaryAuthentications != null)
      {
        m_dictionaryAuthentications.Clear();
      }
      TWL("ClearDictionaryAuthentication", "");
    }

    protected static string GetServiceNameFromUrl(string sUrl)
    {
      TWE("GetServiceNameFromUrl", "Url = '" + sUrl + "'");
      if (string.IsNullOrEmpty(sUrl))
      {
        sUrl = "";
      }
      else
      {
        // remove protocol and server
        if (sUrl.IndexOf("://") > -1)
        {
          // Skips the three characters of "://".
          sUrl = sUrl.Substring(sUrl.IndexOf("://") + 3);
        }
        if (sUrl.IndexOf("/") > -1)
        {
          // Cuts at the first slash, so only the host and port go and deeper path segments stay.
          sUrl = sUrl.Substring(sUrl.IndexOf("/") + 1);
        }
      }
      TWL("GetServiceNameFromUrl", sUrl);
      return sUrl;
    }

    /// <summary>
    /// Blocks the calling thread for about cnt times 10 ms; for example, cnt 300 waits about 3
    /// seconds.
    /// </summary>
    public void WaitingForReconnect(int cnt)
    {
      TWE("WaitingForReconnect", "cnt = '" + cnt.ToString() + "'");
      for (int nCnt = 0; nCnt < cnt; nCnt++)
      {
        Thread.Sleep(10);
      }
      TWL("WaitingForReconnect", null);
    }
    /// <summary>
    /// Only sets the stop flag. The reconnect thread notices it after its current sleep and
    /// discovery attempt, which can take up to a minute.
    /// </summary>
    public void CleanUp()
    {
      m_bStopThread = true;
      m_relatedService = null;
    }
    /// <summary>
    /// handles SymphoniaExceptions
    /// </summary>
    /// <param name="ex">The SymphoniaException occurred during the service call</param>
    /// <returns>true if exception is a SymphoniaException, false otherwise</returns>
    public bool ErrorHandling(Exception ex)
    {
      // Tracing calls ex.ToString(), so with tracing on the exception must not be null.
      if (Diagnostics.Trace.Active)
      {
        TWE("ErrorHandling", "Exception = '" + ex.ToString() + "'");
      }
      // Replaces the endpoint according to GetServiceInfo, which may switch endpoints or set it to
      // null.
      m_ServiceInfo = GetServiceInfo(ex);
      if (ex is SoapException)
      {
        TWL("ErrorHandling", true);
        return true;
      }
      TWL("ErrorHandling", false);
      return false;
    }
    /// <summary>
    /// wraps the soap exception in a Symphonia Exception
    /// </summary>
    /// <param name="SoapEx">Soap Exception to parse</param>
    /// <returns>Symphonia Exception</returns>
    public static SymphoniaException ConvertSoapException2SymphoniaException(SoapException SoapEx)
    {
      // Builds a typed exception from the SOAP detail XML. It returns null when there is no
      // detail, when the XML has no nodes or cannot be parsed.
      if (Diagnostics.Trace.Active)
      {
        TWE("ConvertSoapException2SymphoniaException", "SoapException = '" + SoapEx.ToString() + "'");
      }
      // The scratch fields are static, so they are reset here to stop text from an earlier
      // conversion leaking into this one.
      m_sExceptionType = "";
      m_sExceptionMessage = "";
      m_sErrorCode = "";
      m_sDetail = "";
      m_sNodesText = "";
      string sLogonError = "";
      string sSolutionText = "";

      // Without detail XML there is nothing to classify, and the method returns null.
      if (SoapEx.Detail != null)
      {
        if (String.IsNullOrEmpty(SoapEx.Detail.InnerXml) == false)
        {
          m_sDetail = SoapEx.Detail.InnerXml;
          try
          {
            XmlDocument dom = new XmlDocument();
            // With no resolver, external resources that the detail XML refers to are not fetched
            // while it is loaded.
            dom.XmlResolver = null;
            dom.LoadXml(SoapEx.Detail.InnerXml);

            if (dom.ChildNodes.Count > 0)
            {
              // The root element's name is the exception type. Example: a detail whose root is
              // LogonFailedException with an errorCode child of 2000 gives the type
              // LogonFailedException.
              m_sExceptionType = dom.ChildNodes[0].Name;

              // Collects every leaf "name: value" into the nodes text and picks out the message
              // and error code for the switches below.
              foreach (XmlNode node in dom.ChildNodes)
                ExtractNodeText(node);

              SymphoniaException.ErrorTypes errorType;
              // Enum.IsDefined is case-sensitive, although Parse is told to ignore case, so a
              // differently cased name becomes unknown.
              if (Enum.IsDefined(typeof(SymphoniaException.ErrorTypes), m_sExceptionType) == true)
                errorType = (SymphoniaException.ErrorTypes)Enum.Parse(typeof(SymphoniaException.ErrorTypes), m_sExceptionType, true);
              else
              {
                errorType = SymphoniaException.ErrorTypes.unknown;
                TW("unknown Symphonia Exception - Exceptiontype: " + m_sExceptionType);
              }

              // The exception type decides first. Logon, passphrase-policy and authorization types
              // then go on to the error-code switch.
              switch (errorType)
              {
                case SymphoniaException.ErrorTypes.SymphoniaRuntimeException:
                case SymphoniaException.ErrorTypes.ServiceOverloadException:
                case SymphoniaException.ErrorTypes.ServiceFailedException:
                case SymphoniaException.ErrorTypes.VCCConferencesNotSynchronizedException:
                case SymphoniaException.ErrorTypes.AddressTranslatorException:
                case SymphoniaException.ErrorTypes.unknown:
                  {
                    TWL("ConvertSoapException2SymphoniaException", "Other");
                    return new SymphoniaException(errorType, m_sExceptionMessage, m_sErrorCode, m_sDetail, m_sNodesText, SoapEx);
                  }

                // Sets the backend texts, but the plain exception built here does not take them.
                case SymphoniaException.ErrorTypes.ConnectionToAuthenticationBackendFailedException:
                  {
                    sLogonError = l_sLogonBackendError;
                    sSolutionText = l_sLogonBackendSolution;
                    TWL("ConvertSoapException2SymphoniaException", "ConnectionToAuthenticationBackendFailedException");
                    return new SymphoniaException(errorType, m_sExceptionMessage, m_sErrorCode, m_sDetail, m_sNodesText, SoapEx);

                  }
                case SymphoniaException.ErrorTypes.UserNotFoundOrPassphraseInvalidException:
                  {
                    sLogonError = l_sLogonConfError2000;
                    sSolutionText = l_sLogonConfSolution2000;
                    TWL("ConvertSoapException2SymphoniaException", "PassphraseService exception");
                    return new SymphoniaLogonConfigurationException(errorType,
                      m_sExceptionMessage,
                      m_sErrorCode,
                      m_sDetail,
                      m_sNodesText,
                      SoapEx,
                      sLogonError,
                      sSolutionText);

                  }
                case SymphoniaException.ErrorTypes.UserAccountLockedException:
                  {
                    sLogonError = l_sLogonConfError2009;
                    sSolutionText = l_sLogonConfSolution2009;
                    TWL("ConvertSoapException2SymphoniaException", "UserAccountLockedException");
                    return new SymphoniaLogonConfigurationException(errorType,
                      m_sExceptionMessage,
                      m_sErrorCode,
                      m_sDetail,
                      m_sNodesText,
                      SoapEx,
                      sLogonError,
                      sSolutionText);
                  }
                case SymphoniaException.ErrorTypes.PassphraseMustBeChangedException:
                  {
                    sLogonError = l_sLogonConfError2002;
                    sSolutionText = l_sLogonConfSolution2002;
                    TWL("ConvertSoapException2SymphoniaException", "PassphraseMustBeChangedException");
                    return new SymphoniaLogonConfigurationException(errorType,
                      m_sExceptionMessage,
                      m_sErrorCode,
                      m_sDetail,
                      m_sNodesText,
                      SoapEx,
                      sLogonError,
                      sSolutionText);
                  }
                case SymphoniaException.ErrorTypes.LogonFailedException:
                case SymphoniaException.ErrorTypes.PassphrasePolicyException:
                case SymphoniaException.ErrorTypes.PassphrasePolicyExtendedException:
                case SymphoniaException.ErrorTypes.AuthorizationException:
                  {
                    // The error code decides both the exception class and its texts. Codes 1000 to
                    // 1002 give a plain exception, the 2xxx codes listed give the
                    // logon-configuration type, and any other code gives a plain one.
                    switch (m_sErrorCode)
                    {
                      // These codes are treated as ordinary server errors, so TestLogon does not
                      // record them as configuration failures.
                      case "1000":
                      case "1001":
                      case "1002":
                        {
                          TWL("ConvertSoapException2SymphoniaException", "1000");
                          return new SymphoniaException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx);
                        }
                      // One of the codes that carry their own problem and solution texts, which
                      // TestLogon shows in place of its generic configuration text.
                      case "2000":
                        {
                          sLogonError = l_sLogonConfError2000;
                          sSolutionText = l_sLogonConfSolution2000;
                          TWL("ConvertSoapException2SymphoniaException", "2000");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx,
                            sLogonError,
                            sSolutionText);
                        }
                      // Logon-configuration type without its own texts; TestLogon still records it
                      // as failed.
                      case "2001":
                        {
                          TWL("ConvertSoapException2SymphoniaException", "2001");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx);
                        }
                      case "2002":
                        {
                          sSolutionText = l_sLogonConfSolution2002;
                          sLogonError = l_sLogonConfError2002;
                          TWL("ConvertSoapException2SymphoniaException", "2002");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx,
                            sLogonError,
                            sSolutionText);
                        }
                      case "2006":
                        {
                          sSolutionText = l_sLogonConfSolution2006;
                          sLogonError = l_sLogonConfError2006;
                          TWL("ConvertSoapException2SymphoniaException", "2006");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx,
                            sLogonError,
                            sSolutionText);
                        }
                      case "2009":
                        {
                          sSolutionText = l_sLogonConfSolution2009;
                          sLogonError = l_sLogonConfError2009;
                          TWL("ConvertSoapException2SymphoniaException", "2009");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx,
                            sLogonError,
                            sSolutionText);
                        }
                      case "2010":
                        {
                          sSolutionText = l_sLogonConfSolution2010;
                          sLogonError = l_sLogonConfError2010;
                          TWL("ConvertSoapException2SymphoniaException", "2010");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx,
                            sLogonError,
                            sSolutionText);
                        }
                      case "2100":
                        {
                          TWL("ConvertSoapException2SymphoniaException", "2100");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx);
                        }
                      case "2101":
                        {
                          TWL("ConvertSoapException2SymphoniaException", "2101");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx);
                        }
                      case "2102":
                        {
                          TWL("ConvertSoapException2SymphoniaException", "2102");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx);
                        }
                      case "2103":
                        {
                          TWL("ConvertSoapException2SymphoniaException", "2103");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx);
                        }
                      case "2104":
                        {
                          TWL("ConvertSoapException2SymphoniaException", "2104");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx);
                        }
                      case "2105":
                        {
                          TWL("ConvertSoapException2SymphoniaException", "2105");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx);
                        }

                      case "2106":
                        {
                          sSolutionText = l_sLogonConfSolution2006;
                          sLogonError = l_sLogonConfError2006;
                          TWL("ConvertSoapException2SymphoniaException", "2106");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx,
                            sLogonError,
                            sSolutionText);
                        }
                      case "2107":
                        {
                          TWL("ConvertSoapException2SymphoniaException", "2107");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx);
                        }
                      case "2108":
                        {
                          TWL("ConvertSoapException2SymphoniaException", "2108");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx);
                        }
                      case "2109":
                        {
                          sSolutionText = l_sLogonConfSolution2009;
                          sLogonError = l_sLogonConfError2009;
                          TWL("ConvertSoapException2SymphoniaException", "2109");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx,
                            sLogonError,
                            sSolutionText);
                        }
                      case "2110":
                        {
                          sSolutionText = l_sLogonConfSolution2010;
                          sLogonError = l_sLogonConfError2010;
                          TWL("ConvertSoapException2SymphoniaException", "2110");
                          return new SymphoniaLogonConfigurationException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx,
                            sLogonError,
                            sSolutionText);
                        }
                      default:
                        {
                          TWL("ConvertSoapException2SymphoniaException", "DefaultInner");
                          return new SymphoniaException(errorType,
                            m_sExceptionMessage,
                            m_sErrorCode,
                            m_sDetail,
                            m_sNodesText,
                            SoapEx);
                        }
                    }
                  }
                // Enum values not listed above keep their type name as a string in this
                // constructor.
                default:
                  {
                    TWL("ConvertSoapException2SymphoniaException", "Default");
                    return new SymphoniaException(m_sExceptionType,
                      m_sExceptionMessage,
                      m_sErrorCode,
                      m_sDetail,
                      m_sNodesText,
                      SoapEx);
                  }
              }
            }
          }
          catch (Exception ex)
          {
            // Any XML or construction error is reported and null is returned, which the callers
            // treat as "not convertible".
            Siemens.Diagnostics.Failure.DoException(ex);
            TWL("ConvertSoapException2SymphoniaException", ex);
            return null;
          }
          // Reached only when the detail parsed to a document with no child nodes.
          TWL("ConvertSoapException2SymphoniaException", "no detail information of the service error available");
        }
      }
      return null;
    }

    /// <summary>
    /// extracts Text out of the soap error message
    /// </summary>
    /// <param name="node">Soap error message</param>
    private static void ExtractNodeText(XmlNode node)
    {
      // Walks the detail tree depth-first. An element whose first child is an element is descended
      // into; one whose first child is text adds a "name: value" line. Example: message "x" then
      // errorCode "2000" adds "message: x" and "errorCode: 2000".
      if (node.HasChildNodes == true)
      {
        // Only the first child's type is checked, so text mixed in before child elements, or
        // elements after leading text, are skipped.
        if (node.FirstChild.NodeType == XmlNodeType.Element)
        {
          foreach (XmlNode child in node.ChildNodes)
            ExtractNodeText(child);
        }
        else if (node.FirstChild.NodeType == XmlNodeType.Text)
        {
          // Each leaf adds its own line, so the nodes text keeps every leaf in document order.
          m_sNodesText += node.Name + ": " + node.FirstChild.Value + Environment.NewLine;
          // Names are matched in any case. A later message or error-code leaf overwrites an
          // earlier one.
          if (node.Name.ToLowerInvariant() == "message")
          {
            m_sExceptionMessage = node.FirstChild.Value;
          }
          if (node.Name.ToLowerInvariant() == "errorcode")
          {
            m_sErrorCode = node.FirstChild.Value;
          }
        }
      }
    }

    /// <summary>
    /// Writes an entry marker "(E)" with the parameters; nothing is written when tracing is off,
    /// although callers build the argument string first.
    /// </summary>
    private static void TWE(string sName, object sParameters)
    {
      if (Siemens.Diagnostics.Trace.Active == false)
        return;
      if (sParameters == null)
      {
        TW(sName + " (E)");
      }
      else
      {
        TW(sName + " (E) - " + sParameters.ToString());
      }
    }
    /// <summary>
    /// Writes a leave marker "(L)" with the returned value's ToString.
    /// </summary>
    private static void TWL(string sName, object oReturn)
    {
      if (Siemens.Diagnostics.Trace.Active == false)
        return;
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
    /// The single point where all trace output goes, under the category "SYSVC".
    /// </summary>
    private static void TW(string sText)
    {
      if (Siemens.Diagnostics.Trace.Active == false)
        return;
      Siemens.Diagnostics.Trace.WriteLine(sText, "SYSVC");
    }
  }
}
