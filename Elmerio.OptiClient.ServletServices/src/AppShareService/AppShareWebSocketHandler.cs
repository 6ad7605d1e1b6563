/*
 * Keeps a native screen-sharing helper process running in the current Windows session and talks to
 * it over a local WebSocket. A background thread started by the singleton's constructor loops
 * until shutdown. When the helper is absent, the loop closes the socket, requests a restart, picks
 * a free port from 7979 upward and launches the helper with that port and a language code. When
 * the helper is present, the loop connects or sends a numbered keepalive. Incoming JSON is
 * dispatched by its command member and mostly forwarded to AppShareWebSocketEvent subscribers; bad
 * keepalive replies, loading failures and a 15-second loading watchdog lead to
 * requestKillProcessUCScreenSharingRunning. The _restarting, _connected and _processing flags are
 * shared between that thread, the socket callbacks and the timer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using WebSocketSharp;
using LitJson;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Diagnostics;

namespace Elmerio.OptiClient.ServletServices.AppShareService {
    class AppShareWebSocketHandler {
        private static AppShareWebSocketHandler _appShareWebSocketHandler;

        /// <summary>
        /// Role values; VIEWER is compared against the role member of apploading messages.
        /// </summary>
        public const string PRESENTER = "presenter";
        public const string VIEWER   =  "viewer";
        public const string UNKNOWN  =  "unknown";
        /// <summary>
        /// First port GetAvailablePort tries each time the helper is launched.
        /// </summary>
        private const int    DEFAULT_START_PORT = 7979;
        /// <summary>
        /// Milliseconds slept after each watchdog pass that finds the helper running; with a
        /// keepalive on every fourth such pass, keepalives go out about every 10 seconds.
        /// </summary>
        private const int _loopDelayUCScreenSharingAppThread = 2500;
        /// <summary>
        /// Milliseconds the loading watchdog timer waits; if no started or failure status stops it
        /// by then, the helper is restarted.
        /// </summary>
        private const int CheckUCSSAppLoadingDelay = 15000;

        private static void log(string sText) {
            if (Siemens.Diagnostics.Trace.Active) {
                Siemens.Diagnostics.Trace.WriteLine(sText, "APPSH");
            }
        }

        /// <summary>
        /// Receives the forwarded helper commands and the synthetic resetwcbuttons command;
        /// handlers get plain EventArgs and must cast them to AppShareWebSocketEventArgs to read
        /// command and json.
        /// </summary>
        public event EventHandler AppShareWebSocketEvent;

        /// <summary>
        /// Invokes handlers synchronously on the calling thread, which is either the watchdog
        /// thread or a WebSocket callback thread.
        /// </summary>
        protected virtual void OnAppShareWebSocketEvent(AppShareWebSocketEventArgs e) {
            if (AppShareWebSocketEvent != null) {
                AppShareWebSocketEvent(this, e);
            }
        }


        public event EventHandler FailureEvent;

        /// <summary>
        /// Raises the "resetwcbuttons" event first, then FailureEvent. Both are skipped when
        /// AppShareWebSocketEvent has no subscriber, and FailureEvent is also skipped when it has
        /// no subscriber of its own.
        /// </summary>
        protected virtual void OnFailureEvent(EventArgs e) {
            if (AppShareWebSocketEvent != null) {
                OnAppShareWebSocketEvent(new AppShareWebSocketEventArgs("resetwcbuttons", ""));
                if (FailureEvent != null) FailureEvent(this, e);
            }
        }


        /// <summary>
        /// Creates the single instance lazily; the first call also starts the watchdog thread, and
        /// with it the launch of the helper.
        /// </summary>
        public static AppShareWebSocketHandler getInstance() {
            if (_appShareWebSocketHandler == null) {
                _appShareWebSocketHandler = new AppShareWebSocketHandler();
            }

            return _appShareWebSocketHandler;
        }

        private Elmerio.OptiClient.ServletServices.Provider.Trace Trace = new Elmerio.OptiClient.ServletServices.Provider.Trace("APPSH");
        /// <summary>
        /// Guards creation, connection, sending and closing of _websocket; the socket callbacks
        /// below write the flags without taking it.
        /// </summary>
        private readonly object _locker = new object();
        private WebSocket _websocket = null;
        private bool _connected = false;
        /// <summary>
        /// True from a restart request until the watchdog's next connect attempt; while it is set,
        /// Send drops messages and further restart requests are ignored.
        /// </summary>
        private bool _restarting = false;
        private int _port = DEFAULT_START_PORT;
        /// <summary>
        /// Set before connecting, sending or closing, and cleared by any open, close, message or
        /// error callback and by Close; while it is set, Connect does nothing.
        /// </summary>
        private bool _processing = false;
        /// <summary>
        /// False only until the first connect attempt, so that first attempt raises no
        /// FailureEvent; only the watchdog assigns it, and only to true.
        /// </summary>
        private bool _sendFailureEvent = false;
        /// <summary>
        /// Id of the last keepalive sent; a valid reply echoes it in result_details. After 100000
        /// it wraps to 0.
        /// </summary>
        private int _keepAliveCounter = 0;
        private Thread _runningUCScreenSharingAppThread = null;
        private string _nativeUCScreenSharingAppPath;
        System.Timers.Timer _tmrCheckUCSSAppLoading = null;
        /// <summary>
        /// Time of the last cancel or init-page message; apploading failures within 3 seconds of it
        /// are ignored. Because it starts at construction time, failures in the first 3 seconds are
        /// ignored too.
        /// </summary>
        DateTime _lastCancelScreensharingTime = DateTime.Now;
        Siemens.OptiClient.Base.LimitedModeService.ILimitedModeService _limitedModeService = null;
        /// <summary>
        /// Resolves the helper path once, starts the watchdog thread and, when the plugin manager
        /// offers a limited-mode service, subscribes to its changes; the path is not read again
        /// afterwards.
        /// </summary>
        private AppShareWebSocketHandler() {
            log("AppShareWebSocketHandler constructing");
            _nativeUCScreenSharingAppPath = getInstallationPath();

            _runningUCScreenSharingAppThread = new Thread(new ThreadStart(ThreadKeepRunningUCScreenSharingApp));
            _runningUCScreenSharingAppThread.Name = "ThreadKeepRuningUCScreenSharingApp";
            _runningUCScreenSharingAppThread.Start();

            if (_limitedModeService == null) {
                _limitedModeService = Siemens.OptiClient.Plugins.PluginManager.GetService(typeof(Siemens.OptiClient.Base.LimitedModeService.ILimitedModeService)) as Siemens.OptiClient.Base.LimitedModeService.ILimitedModeService;
                if (_limitedModeService != null) {
                    _limitedModeService.LimitedModeChanged += LimitedModeService_LimitedModeChanged;
                }
            }
        }

        /// <summary>
        /// Reads the install directory from the registry, ensures a trailing separator and appends
        /// the executable name. It returns the empty string when the directory is not set; a start
        /// with an empty file name throws, so the watchdog logs the error and retries every 10
        /// seconds.
        /// </summary>
        internal static string getInstallationPath() {
            string sPath = Siemens.OptiClient.Runtime.Registry.Read("ScreenSharingApp",  "InstallDir", string.Empty);
            if (!string.IsNullOrEmpty(sPath)) {
                if (sPath.Substring(sPath.Length - 1) != "\\") sPath += "\\";
                sPath += "\\Elmerio.PridaLor.ScreenShare.exe";
            }
            else log("ScreenSharingAppPath: ERROR, missing ScreenSharingAppPath");

            log("ScreenSharingAppPath: " + sPath);
            return sPath;
        }
        /// <summary>
        /// Maps the runtime language id to the culture passed to the helper as LANG; for example
        /// "BR" gives "pt-BR", and any id not listed falls back to "en-US".
        /// </summary>
        private string LanguageParameter {
            get {
                switch (Siemens.Runtime.Lng.LngId) {
                    case "D": // Germany
                        return("de-DE");
                    case "F": // France
                        return("fr-FR");
                    case "E": // España
                        return("es-ES");
                    case "I": // Italy
                        return("it-IT");
                    case "P": // Portugal
                        return("pt-PT");
                    case "BR": // Brasil
                        return("pt-BR");
                    case "NL": // The Netherlands
                        return("nl-NL");
                    case "RU": // Russian Federation
                        return("ru-RU");
                    case "TR": // Turkei
                        return("tr-TR");
                    case "CH": // China
                        return("zh-CN");
                    case "CS": // Czech
                        return("cs-CZ");
                    case "CA": // Catalan
                        return("ca-ES");
                    default: // :GB - default is English  - the default of network-package
                        return("en-US");
                }
            }
        }

        // Loop that checks every 2.5 seconds to run native UCScreenSharing app if not yet running
        private void ThreadKeepRunningUCScreenSharingApp() {
            try {
                log("ThreadKeepRunningUCScreenSharingApp started");
                // Counts connected passes toward the next keepalive: passes 1 to 3 raise it to 2,
                // 3 and 4, pass 4 finds it at 4, sends, and resets it to 1.
                int iKeepAliveSkipCounter = 1;
                int iKeepAliveEveryXLoops = 4;
                if (iKeepAliveEveryXLoops < 2) iKeepAliveEveryXLoops = 2;
                // The loop runs until application shutdown; otherwise only a thread abort ends it.
                while (false == Siemens.OptiClient.Runtime.Application.ShutingDown) {
                    if (isProcessUCScreenSharingRunning()) {
                        if (_connected == false) {
                            log("ThreadKeepRunningUCScreenSharingApp: request to connect with nativeUCScreenSharingAppPath");
                            // Connect returns without connecting while _processing is set; the
                            // next pass retries because _connected is still false.
                            Connect();

                            // Every connect attempt after the first raises resetwcbuttons and
                            // FailureEvent after a one-second pause; both branches clear
                            // _restarting, which re-enables Send and restart requests.
                            if (_sendFailureEvent) {
                                Thread.Sleep(1000);
                                log("ThreadKeepRunningUCScreenSharingApp: send FailureEvent");
                                _restarting = false;
                                OnFailureEvent(new EventArgs());
                            }
                            else {
                                _restarting = false;
                                _sendFailureEvent = true;
                            }
                        }
                        else {
                            if (iKeepAliveSkipCounter >= iKeepAliveEveryXLoops) {
                                iKeepAliveSkipCounter = 1;
                                _keepAliveCounter++;
                                if (_keepAliveCounter > 100000) _keepAliveCounter = 0;
                                // Builds {"command" : "keepalive", "id" : "N"} by concatenation; N
                                // is a plain decimal number, so no escaping is needed.
                                string sJson = "{\"command\" : \"keepalive\", \"id\" : \"" + _keepAliveCounter.ToString() + "\"}";
                                Send(sJson);
                            }
                            else {
                                iKeepAliveSkipCounter++;
                            }
                        }
                        // Only this branch sleeps; the launch branch below pauses only when the
                        // start throws, so the check after a launch follows immediately.
                        Thread.Sleep(_loopDelayUCScreenSharingAppThread);
                    }
                    else {
                        // Close current connection, search for new port and start UCScreenSharing app, try again after 10s if failure to start
                        Close();
                        // GetAvailablePort first requests a restart, which sets _restarting and,
                        // outside limited mode, kills any helper instances left in this session.
                        _port = GetAvailablePort(DEFAULT_START_PORT);
                        log("ThreadKeepRunningUCScreenSharingApp: next free port: " + _port);
                        // Start UC ScreenSharing app
                        string sParameters = "port=" + this._port + " LANG=" + LanguageParameter;
                        if (Siemens.OptiClient.Runtime.Registry.ReadInt32("ScreenshareDebug", 0) == 1) {
                            log("ThreadKeepRunningUCScreenSharingApp, detected ScreenshareDebug activated");
                            sParameters += " DEBUG=1";
                        }
                        try {
                            log("ThreadKeepRunningUCScreenSharingApp: Starting, UCScreenSharingApp using parameters: " + _nativeUCScreenSharingAppPath + " " + sParameters);
                            Process proc = new Process();
                            proc.StartInfo.FileName = _nativeUCScreenSharingAppPath;
                            proc.StartInfo.Arguments = sParameters;
                            proc.Start();
                        }
                        catch (Exception e) {
                            // A failed start is retried on the next pass after this 10-second
                            // pause.
                            log("ThreadKeepRunningUCScreenSharingApp: Error to start UCScreenSharingApp, try again in 10s, error message: " + e.Message);
                            Thread.Sleep(10000);
                        }
                    }
                }
                log("ThreadKeepRunningUCScreenSharingApp ends");
            }
            catch (ThreadAbortException) {
                // A thread abort ends the loop with a log entry; other exceptions are not caught
                // here.
                log("ThreadKeepRunningUCScreenSharingApp aborted");
            }
        }
        /// <summary>
        /// Reports whether any helper process runs in this process's Windows session; instances in
        /// other sessions are ignored. Any exception during enumeration is logged and counts as not
        /// running, which makes the watchdog launch the helper.
        /// </summary>
        private bool isProcessUCScreenSharingRunning() {
            bool bOpenTokRunning = false;
            try {
                int processID = Process.GetCurrentProcess().SessionId;
                Process[] proclist1 = Process.GetProcessesByName("Elmerio.PridaLor.ScreenShare");
                var proclist = proclist1
                        .Where(c => c.SessionId == processID)
                        .ToArray();
                if (proclist.Length>0) return true;
            }
            catch (Exception e) {
                log("AppShareWebSocketHandler: isProcessUCScreenSharingRunning, Open Token failed for the process: UCScreenSharing error: " + e.Message);
            }
            if (bOpenTokRunning == false) {
                log("AppShareWebSocketHandler: isProcessUCScreenSharingRunning, did not found UCScreenSharing in current session ID: " + Process.GetCurrentProcess().SessionId);
            }
            return bOpenTokRunning;
        }
        private void LimitedModeService_LimitedModeChanged(object sender, EventArgs e) {
            log("LimitedModeService_LimitedModeChanged: " + _limitedModeService.LimitedMode.ToString());
            // Only the switch out of limited mode acts. If a restart is already pending,
            // requestKillProcessUCScreenSharingRunning would return at once, so the deferred kill
            // is done directly; otherwise the normal request closes the socket and kills the
            // helper.
            if (_limitedModeService.LimitedMode == false) {
                log("LimitedModeService_LimitedModeChanged: Request to Kill UCScreenSharing instances");
                if (_restarting) KillProcessUCScreenSharingRunning();
                else requestKillProcessUCScreenSharingRunning();
            }
        }
        /// <summary>
        /// Starts at most one restart until the watchdog clears _restarting. It closes the socket,
        /// then kills the helper only when a limited-mode service exists and limited mode is off;
        /// while limited mode is on, the kill is left to LimitedModeChanged. Once the helper is
        /// gone, the watchdog relaunches it on a freshly chosen port.
        /// </summary>
        public void requestKillProcessUCScreenSharingRunning() {
            if (_restarting) {
                log("AppShareWebSocketHandler: requestKillProcessUCScreenSharingRunning, kill all UCScreenSharing instances already called. Ignore it now");
                return;
            }
            _restarting = true;
            Close();
            
            // Subscribes lazily here because the service may have been unavailable when the
            // constructor ran.
            if (_limitedModeService == null) {
                _limitedModeService = Siemens.OptiClient.Plugins.PluginManager.GetService(typeof(Siemens.OptiClient.Base.LimitedModeService.ILimitedModeService)) as Siemens.OptiClient.Base.LimitedModeService.ILimitedModeService;
                if (_limitedModeService != null) {
                    _limitedModeService.LimitedModeChanged += LimitedModeService_LimitedModeChanged;
                }
            }
            
            if (_limitedModeService != null && _limitedModeService.LimitedMode == false) {
                KillProcessUCScreenSharingRunning();
            }
            else {
                log("AppShareWebSocketHandler: requestKillProcessUCScreenSharingRunning, will be performed automaticaly after to restore the connection");
            }
        }
        /// <summary>
        /// Kills each helper process in this session; an exception from any Kill ends the loop and
        /// is only logged.
        /// </summary>
        private void KillProcessUCScreenSharingRunning() {
            bool bOpenTokRunning = false;
            try {
                int processID = Process.GetCurrentProcess().SessionId;
                Process[] proclist2 = Process.GetProcessesByName("Elmerio.PridaLor.ScreenShare");
                Process[] proclist = proclist2
                        .Where(c => c.SessionId == processID)
                        .ToArray();
                if (proclist.Length > 0) {
                    foreach (Process proc in proclist) {
                        proc.Kill();
                    }
                    log("AppShareWebSocketHandler: KillProcessUCScreenSharingRunning, kill all UCScreenSharing instances in current session ID: " + Process.GetCurrentProcess().SessionId);
                    return;
                }
            }
            catch (Exception e) {
                log("AppShareWebSocketHandler: KillProcessUCScreenSharingRunning, Open Token failed for the process: UCScreenSharing error: " + e.Message);
            }
            if (bOpenTokRunning == false) {
                log("AppShareWebSocketHandler: KillProcessUCScreenSharingRunning, did not found UCScreenSharing in current session ID: " + Process.GetCurrentProcess().SessionId);
            }
        }
        /// <summary>
        /// Collects local ports at or above startingPort that are held by TCP connections, TCP
        /// listeners and UDP listeners, then returns the lowest free one; for example, with 7979
        /// and 7980 taken it returns 7981. It returns 0 when every port up to 65534 is taken, and
        /// the port it returns is only checked, not reserved.
        /// </summary>
        private int GetAvailablePort(int startingPort) {
            requestKillProcessUCScreenSharingRunning();
            List<int> portsInUse = new List<int>();
            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            TcpConnectionInformation[] tcpConnInfoArray = ipGlobalProperties.GetActiveTcpConnections();


            portsInUse.AddRange(tcpConnInfoArray
             .Where(n => n.LocalEndPoint.Port >= startingPort)
             .Select(n => n.LocalEndPoint.Port));

            IPEndPoint[] endPoints = ipGlobalProperties.GetActiveTcpListeners();
            portsInUse.AddRange(endPoints
             .Where(n => n.Port >= startingPort)
             .Select(n => n.Port));

            endPoints = ipGlobalProperties.GetActiveUdpListeners();
            portsInUse.AddRange(endPoints
             .Where(n => n.Port >= startingPort)
             .Select(n => n.Port));

            portsInUse.Sort();
            for (int i = startingPort; i < UInt16.MaxValue; i++)
                if (!portsInUse.Contains(i))
                    return i;

            return 0;
        }
        private void Connect() {
            log("AppShareWebSocketHandler Connect at port:" + this._port);
            if (_processing) return;
            lock (_locker) {
                if (_websocket == null) {
                    _websocket = new WebSocket("ws://localhost:" + _port + "", "ucsc-protocol");

                    _websocket.OnOpen += OnOpen;
                    _websocket.OnError += OnError;
                    _websocket.OnMessage += OnMessage;
                    _websocket.OnClose += OnClose;
                }
                else if (_websocket.ReadyState == WebSocketState.Open) {
                    log("AppShareWebSocketHandler Connect, websocket already opened on port: " + _port);
                    return;
                }

                _processing = true;
                _websocket.Connect();
            }
        }
        /// <summary>
        /// Drops the message while a restart is pending. Otherwise the text is parsed to read its
        /// command member, and text that is not JSON makes the parse throw to the caller. The
        /// message is sent only over an open, connected socket; when the socket is unusable, a
        /// restart is requested instead.
        /// </summary>
        public void Send(string json) {
            if (_restarting) {
                log("AppShareWebSocketHandler Send - restaring process, Send ignored:" + json);
                return;
            }
            lock (_locker) {
                var jsonString = GetJson(json);
                if(jsonString["command"].ToString() != "keepalive") log("AppShareWebSocketHandler Send:" + json);

                if (_websocket != null && _connected && _websocket.ReadyState == WebSocketState.Open) {
                    _processing = true; // IMPORTANT TO SET before send!
                    _websocket.Send(json);
                }
                else {
                    log("AppShareWebSocketHandler Send, connection problem detected to send:" + json);
                    if (jsonString["command"].ToString() != "keepalive" || jsonString["command"].ToString() != "keepaliveucapp") {
                        log("AppShareWebSocketHandler Send, request to restart the connection");
                        requestKillProcessUCScreenSharingRunning();
                    }
                }
            }
        }
        /// <summary>
        /// Closes and detaches the socket under the lock, then resets _processing and _connected
        /// even if closing threw, so the watchdog sees a disconnected state and reconnects or
        /// relaunches.
        /// </summary>
        private void Close() {
            log("AppShareWebSocketHandler Close");
            lock (_locker) {
                try {
                    if (_websocket != null) {
                        _processing = true;
                        _websocket.Close();
                        _websocket.OnOpen -= OnOpen;
                        _websocket.OnError -= OnError;
                        _websocket.OnMessage -= OnMessage;
                        _websocket.OnClose -= OnClose;
                        _websocket = null;
                    }
                }
                catch (Exception e) {
                    log("AppShareWebSocketHandler: Close, failed to close connection - UCScreenSharing error: " + e.Message);
                }
                _processing = false;
                _connected = false;
            }
        }

        /// <summary>
        /// Marks the link usable; the watchdog sends keepalives from its next pass on.
        /// </summary>
        private void OnOpen(object sender, EventArgs e) {
            log("AppShareWebSocketHandler OnOpen event received");
            _processing = false;
            _connected = true;
        }
        private void OnClose(object sender, CloseEventArgs e) {
            log("AppShareWebSocketHandler OnClose event received reason: " + e.Reason);
            _processing = false;
            _connected = false;
        }
        /// <summary>
        /// Dispatches each non-empty text message by its command member. Most commands are
        /// forwarded unchanged to AppShareWebSocketEvent; keepalive replies are only checked, and
        /// apploading and scrensharing also drive the loading watchdog timer. Unknown commands are
        /// logged, and parse errors or missing members end in the catch, where they are only
        /// logged.
        /// </summary>
        private void OnMessage(object sender, MessageEventArgs e) {
            try {
                // Any message, even one that cannot be parsed, clears _processing.
                _processing = false;
                if (!String.IsNullOrEmpty(e.Data)) {
                    var jsonString = GetJson(e.Data);
                    if (jsonString["command"].ToString()== "start") {
                        log("AppShareWebSocketHandler OnMessage - 'start' event received data: " + e.Data);
                        OnAppShareWebSocketEvent(new AppShareWebSocketEventArgs(jsonString["command"].ToString(), e.Data));
                    }
                    else if (jsonString["command"].ToString() == "keepalive") {
                        // A reply counts as valid only with result "success" and result_details
                        // equal to the last id sent; for example, after id 5 is sent, a reply
                        // carrying 4 restarts the helper.
                        if (jsonString["result"].ToString()!= "success" || jsonString["result_details"].ToString() != _keepAliveCounter.ToString()) {
                            log("AppShareWebSocketHandler OnMessage - error Unknow 'keepalive' event received data: " + e.Data);
                            requestKillProcessUCScreenSharingRunning();
                        }
                    }
                    else if (jsonString["command"].ToString() == "keepaliveucapp") {
                        log("AppShareWebSocketHandler OnMessage - 'keepaliveucapp' event received data: " + e.Data);
                        OnAppShareWebSocketEvent(new AppShareWebSocketEventArgs(jsonString["command"].ToString(), e.Data));
                    }
                    else if (jsonString["command"].ToString() == "apploading") {
                        // To watchdog that UCSSApp responded unspected request
                        log("AppShareWebSocketHandler OnMessage - 'apploading' event received data: " + e.Data);
                        OnAppShareWebSocketEvent(new AppShareWebSocketEventArgs(jsonString["command"].ToString(), e.Data));

                        // A viewer's starting status arms the watchdog. The timer is created once
                        // and reused, and calling Stop before Start restarts the full 15-second
                        // interval.
                        if (jsonString["value"]["role"].ToString() == VIEWER && jsonString["value"]["status"].ToString() == "starting") {
                            log("AppShareWebSocketHandler OnMessage - apploading starting, START monitor UCSSApp response for role=viewer");
                            if (_tmrCheckUCSSAppLoading != null) _tmrCheckUCSSAppLoading.Stop();
                            if (_tmrCheckUCSSAppLoading == null) {
                                _tmrCheckUCSSAppLoading = new System.Timers.Timer();
                                _tmrCheckUCSSAppLoading.Elapsed += CheckUCSSAppLoading_Elapsed;
                                _tmrCheckUCSSAppLoading.Interval = CheckUCSSAppLoadingDelay;
                            }
                            _tmrCheckUCSSAppLoading.Start();
                        }
                        else if (jsonString["value"]["status"].ToString() == "started") {
                            log("AppShareWebSocketHandler OnMessage - apploading started, STOP monitor UCSSApp response app loaded successful");
                            if (_tmrCheckUCSSAppLoading != null) _tmrCheckUCSSAppLoading.Stop();
                        }
                        else if (jsonString["value"]["status"].ToString() == "failure") {
                            // A failure within 3 seconds of a cancel or init-page message is
                            // ignored; a later one stops the watchdog and restarts the helper. For
                            // example, with a cancel at 0 s, a failure at 2 s is ignored and one
                            // at 4 s triggers a restart.
                            TimeSpan ts = DateTime.Now.Subtract(_lastCancelScreensharingTime);
                            if (ts.TotalSeconds < 3) {
                                log("AppShareWebSocketHandler OnMessage - apploading failure, ignored - the screensharing was cancelled or stopped.");
                            }
                            else {
                                log("AppShareWebSocketHandler OnMessage - apploading failure, STOP monitor UCSSApp and restart the connection.");
                                if (_tmrCheckUCSSAppLoading != null) _tmrCheckUCSSAppLoading.Stop();
                                requestKillProcessUCScreenSharingRunning();
                            }
                        }
                    }
                    else if (jsonString["command"].ToString() == "scrensharing") {
                        // To watchdog that UCSSApp responded unspected request
                        log("AppShareWebSocketHandler OnMessage - 'scrensharing' event received data: " + e.Data);
                        OnAppShareWebSocketEvent(new AppShareWebSocketEventArgs(jsonString["command"].ToString(), e.Data));

                        // The presenter side arms the same watchdog when sharing starts; a later
                        // apploading started or failure status stops it, or else it fires.
                        if (jsonString["value"].ToString() == "started") {
                            log("AppShareWebSocketHandler OnMessage - scrensharing started, START monitor UCSSApp response for role=presenter");
                            if (_tmrCheckUCSSAppLoading != null) _tmrCheckUCSSAppLoading.Stop();
                            if (_tmrCheckUCSSAppLoading == null) {
                                _tmrCheckUCSSAppLoading = new System.Timers.Timer();
                                _tmrCheckUCSSAppLoading.Elapsed += CheckUCSSAppLoading_Elapsed;
                                _tmrCheckUCSSAppLoading.Interval = CheckUCSSAppLoadingDelay;
                            }
                            _tmrCheckUCSSAppLoading.Start();
                        }
                        else if (jsonString["value"].ToString() == "cancelled") {
                            log("AppShareWebSocketHandler OnMessage - scrensharing cancelled, user decided to cancel screensharing");
                            // Recorded so that a failure reported right after the cancel is not
                            // taken as a fault.
                            _lastCancelScreensharingTime = DateTime.Now;
                        }
                    }
                    else if (jsonString["command"].ToString() == "loadinitpage") {
                        log("AppShareWebSocketHandler OnMessage - 'loadinitpage' event received data: " + e.Data);
                        OnAppShareWebSocketEvent(new AppShareWebSocketEventArgs(jsonString["command"].ToString(), e.Data));
                        // Loading the init page also opens the 3-second window in which apploading
                        // failures are ignored.
                        _lastCancelScreensharingTime = DateTime.Now;
                    }
                    else if (jsonString["command"].ToString() == "hide") {
                        log("AppShareWebSocketHandler OnMessage - 'hide' event received data: " + e.Data);
                        OnAppShareWebSocketEvent(new AppShareWebSocketEventArgs(jsonString["command"].ToString(), e.Data));
                    }
                    else if (jsonString["command"].ToString() == "show") {
                        log("AppShareWebSocketHandler OnMessage - 'show' event received data: " + e.Data);
                        OnAppShareWebSocketEvent(new AppShareWebSocketEventArgs(jsonString["command"].ToString(), e.Data));
                    }
                    else if (jsonString["command"].ToString() == "moderator") {
                        log("AppShareWebSocketHandler OnMessage - 'guestaccount' event received data: " + e.Data);
                        OnAppShareWebSocketEvent(new AppShareWebSocketEventArgs(jsonString["command"].ToString(), e.Data));
                    }
                    else if (jsonString["command"].ToString() == "guestaccount") {
                        log("AppShareWebSocketHandler OnMessage - 'guestaccount' event received data: " + e.Data);
                        OnAppShareWebSocketEvent(new AppShareWebSocketEventArgs(jsonString["command"].ToString(), e.Data));
                    }
                    else {
                        log("AppShareWebSocketHandler OnMessage - error Unknow event received data: " + e.Data);
                    }
                }
            }
            catch (Exception ex) {
                log("AppShareWebSocketHandler OnMessage, cannot parse JSON: " + e.Data + ", error message: " + ex.Message);
            }
        }

        /// <summary>
        /// Closes the socket without killing the helper; because the helper still runs and
        /// _connected is now false, the watchdog reconnects on its next pass.
        /// </summary>
        private void OnError(object sender, ErrorEventArgs e) {
            log("AppShareWebSocketHandler OnError event received message: " + e.Message);
            _processing = false;
            log("AppShareWebSocketHandler OnError - request to restart the connection");
            Close();
        }
        /// <summary>
        /// Runs on a thread-pool thread when no started or failure status arrived in time. It stops
        /// the timer so it fires only once, then restarts the helper.
        /// </summary>
        private void CheckUCSSAppLoading_Elapsed(object sender, EventArgs e) {
            if (_tmrCheckUCSSAppLoading != null) _tmrCheckUCSSAppLoading.Stop();
            log("AppShareWebSocketHandler CheckUCSSAppLoading_Elapsed - Error: The UCSSApp did not responde as expected in " + CheckUCSSAppLoadingDelay + "s. Request to restart it");
            requestKillProcessUCScreenSharingRunning();
        }

        /// <summary>
        /// Parses string input with LitJson; any other input gives null.
        /// </summary>
        private JsonData GetJson(object input) {
            if (input is string) {
                return JsonMapper.ToObject((string)input);
            }

            return null;
        }
    }
}
