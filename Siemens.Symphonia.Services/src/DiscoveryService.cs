using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.Symphonia.Services.RemoteDiscoveryWebService2;
using System.Net;
using System.Threading;
using System.Web.Services.Protocols;
using Siemens.Symphonia.Services.Exceptions;
using System.Timers;

// Namespaces of the called web service classes
using SSRDWS1 = Siemens.Symphonia.Services.RemoteDiscoveryWebService;
using SSRDWS2 = Siemens.Symphonia.Services.RemoteDiscoveryWebService2;

namespace Siemens.Symphonia.Services
{
    /// <summary>
    /// Class providing methods to discover Symphonia (web) services of a specific functional interface.
    /// </summary>
    internal class DiscoveryService
    {
        /// <summary>
        /// This state is static and shared by all instances in the process, so one overload report
        /// stops discovery everywhere until the timer fires.
        /// </summary>
        private static bool _bServerOverloaded = false;
        private static System.Timers.Timer _timerServerOverloaded = new System.Timers.Timer();

        private bool m_bUseHttps;
        private WebProxy m_WebProxy;
        private bool m_bUseStandardProxy = true;
        private readonly string l_sSolutionText = Lng.GetString("DiscoveryService", "GetServiceSolutionText.Text", "Please check the connectivity to your server.");

        private AutoResetEvent m_autoResetEventDiscoveryService;
        private static SoapException _soapException;
        private SSRDWS2.discoverService2CompletedEventArgs m_DiscoverService2CompletedEventArgs;

        static DiscoveryService()
        {
            // With AutoReset off, the timer clears the overload flag exactly once for each time
            // SetSystemOverloaded starts it.
            _timerServerOverloaded.AutoReset = false;
            _timerServerOverloaded.Elapsed += TimerServerOverloaded_Elapsed;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoveryService"/> class.
        /// </summary>
        internal DiscoveryService()
        {
        }

        public static bool IsServerOverloaded
        {
            get { return _bServerOverloaded; } 
        }

        #region Public Methods
        /// <summary>
        /// Dispatches the method call to get all registered web services hosted at the server.
        /// The connection goes through the standard HTTP proxy server (if registered at the host system).
        /// </summary>
        /// <param name="sServer">Specifies the (resolveable) server name or IP-address to the server</param>
        /// <param name="iPort">Specifies the TCP/IP listen port to the native Symphonia service</param>
        /// <param name="bUseHttps">Specifies whether the https:// protocol should be used</param>
        /// <param name="bUseStandardProxy">Specifies whether the standard proxy of the system should be used.</param>
        /// <param name="sServiceName">Specifies the unique name of the service interface name</param>
        /// <param name="sSearchFilter">Filter is applied to service's type property</param>
        /// <returns>An object of class RemoteServicesResult containing the result of the method call</returns>
        public GetServicesResultArgs GetServices(string sServer, int iPort, bool bUseHttps, bool bUseStandardProxy, string sServiceName, string sSearchFilter)
        {
            return  GetServices(sServer, iPort, bUseHttps, bUseStandardProxy, sServiceName, sSearchFilter, false);
        }

        /// <summary>
        /// Dispatches the method call to get all registered web services hosted at the server (synchronous mode)
        /// </summary>
        /// <param name="sServer">Specifies the (resolveable) server name or IP-address to the server</param>
        /// <param name="iPort">Specifies the TCP/IP listen port to the native Symphonia service</param>
        /// <param name="bUseHttps">Specifies whether the https:// protocol should be used</param>
        /// <param name="bUseStandardProxy">Specifies whether the standard proxy of the system should be used.</param>
        /// <param name="sServiceName">Specifies the unique name of the service interface name</param>
        /// <param name="sSearchFilter">Filter is applied to service's type property</param>
        /// <returns>An object of class RemoteServicesResult containing the result of the method call</returns>
        public GetServicesResultArgs GetServicesSync(string sServer, int iPort, bool bUseHttps, bool bUseStandardProxy, string sServiceName, string sSearchFilter)
        {
            return GetServices(sServer, iPort, bUseHttps, bUseStandardProxy, sServiceName, sSearchFilter, true);
        }


        /// <summary>
        /// Dispatches the method call to get all registered web services hosted at the server.
        /// The connection goes through the standard HTTP proxy server (if registered at the host system).
        /// </summary>
        /// <param name="sServer">Specifies the (resolveable) server name or IP-address to the server</param>
        /// <param name="iPort">Specifies the TCP/IP listen port to the native Symphonia service</param>
        /// <param name="bUseHttps">Specifies whether the https:// protocol should be used</param>
        /// <param name="bUseStandardProxy">Specifies whether the standard proxy of the system should be used.</param>
        /// <param name="sServiceName">Specifies the unique name of the service interface name</param>
        /// <param name="sSearchFilter">Filter is applied to service's type property</param>
        /// <param name="bSync">Specifies whether service should be called asynchronous (false) or synchronous (true)</param>
        /// <returns>An object of class GetServicesResultArgs containing the result of the method call</returns>
        internal GetServicesResultArgs GetServices(string sServer, int iPort, bool bUseHttps, bool bUseStandardProxy, string sServiceName, string sSearchFilter, bool bSync)
        {
            GetServicesResultArgs oResult = new GetServicesResultArgs();
            string sHttpProtokollId = "";
            List<ServiceParameter> listServiceParameter = new List<ServiceParameter>();

            // These fields are read later by AddServerToByPassList, so they must be set before
            // discovery starts. Because they are per-instance state, concurrent calls with
            // different settings interfere with each other.
            m_bUseHttps = bUseHttps;
            m_bUseStandardProxy = bUseStandardProxy;

            try
            {
                TWE("GetServices", "Server = '" + sServer + "' - Port = " + iPort.ToString() + " - ServiceName = '" + sServiceName + "' - SearchFilter = '" + sSearchFilter + "' - UseHttps = " + bUseHttps.ToString() + " - UseStandardProxy = " + bUseStandardProxy.ToString());

                if (bUseHttps)
                    sHttpProtokollId = DiscoveryParameter.HTTPS_PROTOCOL;
                else
                    sHttpProtokollId = DiscoveryParameter.HTTP_PROTOCOL;

                TW("Discover service: " + sServiceName);

                // Only the second discovery interface is used. DiscoverService keeps the older
                // request format, without a host field.
                oResult = DiscoverService2(sServer, iPort, sHttpProtokollId, sServiceName, sSearchFilter, bUseStandardProxy, bSync);

                TWL("GetServices", oResult);

                return oResult;
            }
            catch (Exception ex)
            {
                // Exceptions never leave this method. Callers always check the result's success
                // state instead.
                oResult.ChangeTo(ex);
            }

            TWL("GetServices", oResult);

            return oResult;
        }

        /// <summary>
        /// Dispatches the method call to get all registered web services hosted at the server.
        /// The connection goes through the standard HTTP proxy server (if registered at the host system).
        /// </summary>
        /// <param name="sServer">Specifies the (resolveable) server name or IP-address to the server</param>
        /// <param name="iPort">Specifies the TCP/IP listen port to the native Symphonia service</param>
        /// <param name="httpProtocolId">Specifies the http(s) protocol id 'http:' or 'https:'</param>
        /// <param name="sServiceName">Specifies the unique name of the service interface name</param>
        /// <param name="sSearchFilter">Filter is applied to service's type property</param>
        /// <param name="bUseStandardProxy">Specifies whether the standard proxy of the system should be used.</param>
        /// <returns>An object of class GetServicesResultArgs containing the result of the method call</returns>
        private GetServicesResultArgs DiscoverService(string sServer, int iPort, string httpProtocolId, string sServiceName, string sSearchFilter, bool bUseStandardProxy)
        {
            TWE("DiscoverService", "Server = '" + sServer + "' - Port = " + iPort.ToString() + " - ServiceName = '" + sServiceName + "' - Http protocol = " + httpProtocolId + "' - SearchFilter = '" + sSearchFilter + " - UseStandardProxy = " + bUseStandardProxy.ToString());

            List<ServiceParameter> listServiceParameter = new List<ServiceParameter>();
            GetServicesResultArgs oResult = new GetServicesResultArgs();

            try
            {
                SSRDWS1.Discovery_Service service = new SSRDWS1.Discovery_Service();
                service.UserAgent = Service.UserAgent;
                service.Url = httpProtocolId + "://" + sServer + ":" + iPort.ToString() + "/" + DiscoveryParameter.DISCOVERYSERVICENAME;
                
                if (!bUseStandardProxy)
                {
                    // Avoid using the internal Symphonia proxy server for forwarding files
                    if (m_WebProxy == null)
                        m_WebProxy = new WebProxy();

                    AddServerToByPassList(StripServer(service.Url));
                }

                // This enables the direct WebService connection
                service.Proxy = m_WebProxy;
                
                SSRDWS1.ServiceDiscoveryRequest sdr = new SSRDWS1.ServiceDiscoveryRequest();
                sdr.interfaceName = sServiceName.Replace("/", ".");
                sdr.protocol = httpProtocolId;

                if (sSearchFilter.Length > 0)
                    sdr.searchFilter = sSearchFilter;

                SSRDWS1.ServiceConnectorURI[] scuri = service.discoverService(sdr);
                int iCount = scuri.Length;

                TW(iCount.ToString() + " services found for '" + sServiceName + "'");

                foreach (SSRDWS1.ServiceConnectorURI uriResult in scuri)
                {
                    ServiceParameter sp = new ServiceParameter();

                    sp.isValid = true;
                    sp.ServiceGUID = uriResult.guid;
                    sp.ServiceName = uriResult.serviceInterface.Replace(".", "/");
                    sp.Protocoll = DiscoveryParameter.SYMPHONIA_PROTOCOL;

                    // Strip URI from protocol if it is HTTP by definition
                    if (uriResult.connectorURI.IndexOf("//") > -1)
                        sp.URI = uriResult.connectorURI.Substring(uriResult.connectorURI.IndexOf("//") + 2);
                    else
                        sp.URI = uriResult.connectorURI;

                    sp.URI = httpProtocolId + "://" + sp.URI + "/" + sp.ServiceName + "?GUID=" + sp.ServiceGUID;

                    // Setup proxy server settings
                   
                    // Avoid using the internal Symphonia proxy server for forwarding files
                    if (!bUseStandardProxy)
                    {
                        if (m_WebProxy == null)
                            m_WebProxy = new WebProxy();

                        AddServerToByPassList(StripServer(sp.URI));
                    }

                    sp.Proxy = m_WebProxy;

                    listServiceParameter.Add(sp);
                }

                oResult = new GetServicesResultArgs(listServiceParameter.ToArray());
            }
            catch (Exception ex)
            {
                oResult.ChangeTo(ex);
            }

            TWL("DiscoverService", oResult);
            return oResult;
        }

        /// <summary>
        /// Dispatches the method call to get all registered web services hosted at the server.
        /// The connection goes through the standard HTTP proxy server (if one is registered at
        /// the host system).
        /// </summary>
        /// <param name="sServer">Specifies the (resolvable) server name or IP-address to the server</param>
        /// <param name="iPort">Specifies the TCP/IP listen port to the native Symphonia service</param>
        /// <param name="httpProtocolId">Specifies the http(s) protocol id 'http:' or 'https:'</param>
        /// <param name="sServiceName">Specifies the unique name of the service interface name</param>
        /// <param name="sSearchFilter">Filter is applied to service's type property</param>
        /// <param name="bUseStandardProxy">Specifies whether the standard proxy of the system should be used.</param>
        /// <param name="bSync">Specifies whether should be called asynchronous (false) or synchronous (true)</param>
        /// <returns>An object of class GetServicesResultArgs containing the result of the method call</returns>
        private GetServicesResultArgs DiscoverService2(string sServer, int iPort, string httpProtocolId, string sServiceName, string sSearchFilter, bool bUseStandardProxy, bool bSync)
        {
            TWE("DiscoverService2", "Server = '" + sServer + "' - Port = " + iPort.ToString() + " - ServiceName = '" + sServiceName + "' - Http protocol = " + httpProtocolId + "' - SearchFilter = '" + sSearchFilter + "' - UseStandardProxy = '" + bUseStandardProxy.ToString() + "' - Sync = '" + bSync.ToString() + "'");

            List<ServiceParameter> listServiceParameter = new List<ServiceParameter>();
            GetServicesResultArgs oResult = new GetServicesResultArgs();

            // While the overload flag is set, every instance returns the stored overload SOAP
            // exception without contacting the server, until the static timer clears the flag.
            if (_bServerOverloaded)
            {
                oResult.ChangeTo(_soapException);

                TWL("DiscoverService2", "Server is overloaded! RETURNING.");

                return oResult;
            }

            try
            {
                SSRDWS2.RemoteDiscovery_Service service = new SSRDWS2.RemoteDiscovery_Service();
                service.UserAgent = Service.UserAgent;
                service.Url = httpProtocolId + "://" + sServer + ":" + iPort.ToString() + "/" + DiscoveryParameter.DISCOVERYSERVICENAME;

                service.discoverService2Completed += new SSRDWS2.discoverService2CompletedEventHandler(DiscoveryService_DiscoverService2Completed);

                if (!bUseStandardProxy)
                {
                    // Avoid using the internal Symphonia proxy server for forwarding files
                    if (m_WebProxy == null)
                        m_WebProxy = new WebProxy();

                    AddServerToByPassList(StripServer(service.Url));
                }

                // This enables the direct WebService connection
                service.Proxy = m_WebProxy;

                SSRDWS2.ServiceDiscoveryRequest2 sdr = new SSRDWS2.ServiceDiscoveryRequest2();
                sdr.host = sServer;
                // Interface names use "/" on this side and "." on the wire. Returned names are
                // turned back at the line that sets ServiceName.
                sdr.interfaceName = sServiceName.Replace("/", ".");
                sdr.protocol = httpProtocolId;

                // An empty filter is left out of the request, so the server applies no filter. A
                // null filter throws here and ends up as a failed result.
                if (sSearchFilter.Length > 0)
                    sdr.searchFilter = sSearchFilter;

                SSRDWS2.ServiceConnectorURI2[] scuri;

                if (bSync == true)
                {
                    // A synchronous call blocks the caller for at most 5000 ms. The async branch
                    // instead waits on the event for up to 20000 ms.
                    service.Timeout = 5000;
                    scuri = service.discoverService2(sdr);
                }
                else
                {


                    // Each async call gets a new event. Calls overlapping on one instance share
                    // this field and the stored completion arguments, so one call can wake up on
                    // another call's result.
                    m_autoResetEventDiscoveryService = new AutoResetEvent(false);

                    service.Timeout = 100000;
                    service.discoverService2Async(sdr);

                    // The completion handler only stores its result while this event is non-null,
                    // so it must exist before the async call starts. After 20000 ms the method
                    // returns even though the request may still run for up to the 100000 ms
                    // service timeout; the handler is then detached from this proxy object, so a
                    // late completion does not reach this instance.
                    if (m_autoResetEventDiscoveryService.WaitOne(20000, false) == false)
                    {
                        service.discoverService2Completed -= new SSRDWS2.discoverService2CompletedEventHandler(DiscoveryService_DiscoverService2Completed);
                        TW("DiscoveryService2 - Timeout of discoverService2Async call (20000ms)");
                        oResult.ChangeTo("Timeout of discoverService2Async call (20000ms)", l_sSolutionText);
                        return oResult;
                    }

                    m_autoResetEventDiscoveryService = null;

                    // Errors from the async call arrive in the event arguments instead of being
                    // thrown. They are thrown here so that they reach the overload check in the
                    // catch block below.
                    if (m_DiscoverService2CompletedEventArgs.Error == null)
                    {
                        scuri = m_DiscoverService2CompletedEventArgs.Result;
                        // The handler is detached on success and on timeout. On error it stays
                        // attached to this short-lived proxy object.
                        service.discoverService2Completed -= new SSRDWS2.discoverService2CompletedEventHandler(DiscoveryService_DiscoverService2Completed);
                    }
                    else
                    {
                        Siemens.Diagnostics.Failure.DoStackTrace(m_DiscoverService2CompletedEventArgs.Error, "m_DiscoverService2CompletedEventArgs.Error");
                        throw m_DiscoverService2CompletedEventArgs.Error;
                    }
                }

                int iCount = scuri.Length;

                TW(iCount.ToString() + " services found for '" + sServiceName + "'");

                foreach (SSRDWS2.ServiceConnectorURI2 uriResult in scuri)
                {
                    ServiceParameter sp = new ServiceParameter();

                    sp.isValid = true;
                    sp.ServiceGUID = uriResult.guid;
                    sp.ServiceName = uriResult.serviceInterface.Replace(".", "/");
                    sp.Protocoll = DiscoveryParameter.SYMPHONIA_PROTOCOL;

                    // Strip URI from protocol if it is HTTP by definition
                    if (uriResult.connectorURI.IndexOf("//") > -1)
                        sp.URI = uriResult.connectorURI.Substring(uriResult.connectorURI.IndexOf("//") + 2);
                    else
                        sp.URI = uriResult.connectorURI;

                    // Hard-coded workaround for TA #213783
                    if (sp.URI.Contains("192.168.128.16"))
                    {
                        sp.URI = sp.URI.Replace("192.168.128.16", "172.18.137.16");
                    }

                    sp.URI = httpProtocolId + "://" + sp.URI + "/" + sp.ServiceName + "?GUID=" + sp.ServiceGUID;

                    // Setup proxy server settings

                    // Avoid using the internal Symphonia proxy server for forwarding files
                    if (!bUseStandardProxy)
                    {
                        if (m_WebProxy == null)
                            m_WebProxy = new WebProxy();

                        // Each service host is added to the bypass list as well as the discovery
                        // host, so that later calls to the service also skip the system proxy.
                        AddServerToByPassList(StripServer(sp.URI));
                    }

                    // With the standard proxy this field is null, or holds a proxy built by an
                    // earlier call on this instance. Every service shares the one proxy object, so
                    // bypass entries add up across calls.
                    sp.Proxy = m_WebProxy;

                    listServiceParameter.Add(sp);
                }

                oResult = new GetServicesResultArgs(listServiceParameter.ToArray());
            }
            catch (Exception ex)
            {
                SoapException se = ex as SoapException;

                if (se !=null)
                {
                    SymphoniaException sex = Service.ConvertSoapException2SymphoniaException(se);

                    if (sex != null)
                    {
                        // Only a SOAP fault that converts to an overload error starts the pause.
                        // Other faults and transport errors are just returned to the caller.
                        if (sex.ErrorType == SymphoniaException.ErrorTypes.ServiceOverloadException)
                        {
                            // The exception is kept statically so that calls rejected during the
                            // pause return the same server error. It is stored before the flag is
                            // set, so no rejected call sees the flag without an exception to
                            // report.
                            _soapException = se;
                            SetSystemOverloaded();
                        }
                    }
                }

                oResult.ChangeTo(ex);           
            }

            // The stored completion arguments are cleared so that the next async call cannot read
            // this call's result. The early returns above skip this step and leave the old value
            // in place.
            m_DiscoverService2CompletedEventArgs = null;
            TWL("DiscoverService2", oResult);
            return oResult;
        }

        /// <summary>
        /// Event that occurs when the SymphoniaDiscovery web service has received and parsed a client request. It resumes from the sleeping blockade.
        /// </summary>
        private void DiscoveryService_DiscoverService2Completed(object sender, SSRDWS2.discoverService2CompletedEventArgs e)
        {
            // The completion is ignored when no event is present, which happens after a successful
            // wait has set the field to null.
            TW("DiscoverService2Completed - auto reset event received");

            if (m_autoResetEventDiscoveryService != null)
            {
                // Save the result of the web service call in member variable
                m_DiscoverService2CompletedEventArgs = e;

                // Resume running thread by setting the auto reset event
                m_autoResetEventDiscoveryService.Set();
            }

        }
        #endregion



        /// <summary>
        /// Dispatches the method call to get all registered web services hosted at the server.
        /// The connection goes through the standard HTTP proxy server (if registered at the host system).
        /// </summary>
        /// <param name="sServer">Specifies the (resolveable) server name or IP-address to the server</param>
        /// <param name="iPort">Specifies the TCP/IP listen port to the native Symphonia service</param>
        /// <param name="bUseHttps">Specifies whether the https:// protocol should be used</param>
        /// <param name="bUseStandardProxy">Specifies whether the standard proxy of the system should be used.</param>
        /// <param name="sServiceName">Specifies the unique name of the service interface name</param>
        /// <param name="sSearchFilter">Filter is applied to service's type property</param>
        /// <returns>An object of class RemoteServicesResult containing the result of the method call</returns>
        public GetServiceResultArgs GetService(string sServer, int iPort, bool bUseHttps, bool bUseStandardProxy, string sServiceName, string sSearchFilter)
        {
            return GetService(sServer, iPort, bUseHttps, bUseStandardProxy, sServiceName, sSearchFilter, false);
        }

        /// <summary>
        /// Dispatches the method call to get all registered web services hosted at the server (synchronous mode)
        /// </summary>
        /// <param name="sServer">Specifies the (resolveable) server name or IP-address to the server</param>
        /// <param name="iPort">Specifies the TCP/IP listen port to the native Symphonia service</param>
        /// <param name="bUseHttps">Specifies whether the https:// protocol should be used</param>
        /// <param name="bUseStandardProxy">Specifies whether the standard proxy of the system should be used.</param>
        /// <param name="sServiceName">Specifies the unique name of the service interface name</param>
        /// <param name="sSearchFilter">Filter is applied to service's type property</param>
        /// <returns>An object of class RemoteServicesResult containing the result of the method call</returns>
        public GetServiceResultArgs GetServiceSync(string sServer, int iPort, bool bUseHttps, bool bUseStandardProxy, string sServiceName, string sSearchFilter)
        {
            return GetService(sServer, iPort, bUseHttps, bUseStandardProxy, sServiceName, sSearchFilter, true);
        }


        /// <summary>
        /// Dispatches the method call to get all registered web services hosted at the server.
        /// The connection goes through the standard HTTP proxy server (if registered at the host system).
        /// </summary>
        /// <param name="sServer">Specifies the (resolveable) server name or IP-address to the server</param>
        /// <param name="iPort">Specifies the TCP/IP listen port to the native Symphonia service</param>
        /// <param name="bUseHttps">Specifies whether the https:// protocol should be used</param>
        /// <param name="bUseStandardProxy">Specifies whether the standard proxy of the system should be used.</param>
        /// <param name="sServiceName">Specifies the unique name of the service interface name</param>
        /// <param name="sSearchFilter">Filter is applied to service's type property</param>
        /// <param name="bSync">Specifies whether service should be called asynchronous (false) or synchronous (true)</param>
        /// <returns>An object of class GetServicesResultArgs containing the result of the method call</returns>
        internal GetServiceResultArgs GetService(string sServer, int iPort, bool bUseHttps, bool bUseStandardProxy, string sServiceName, string sSearchFilter, bool bSync)
        {
            TWE("GetService", "Server = '" + sServer + "' - Port = " + iPort.ToString() + " - ServiceName = '" + sServiceName + "' - SearchFilter = '" + sSearchFilter + "' - UseHttps = " + bUseHttps.ToString() + " - UseStandardProxy = " + bUseStandardProxy.ToString());

            GetServicesResultArgs GetServicesResult;

            if (bSync)
                GetServicesResult = GetServicesSync(sServer, iPort, bUseHttps, bUseStandardProxy, sServiceName, sSearchFilter);
            else
                GetServicesResult = GetServices(sServer, iPort, bUseHttps, bUseStandardProxy, sServiceName, sSearchFilter);

            // A failed lookup carries the same exception on to the single-service result,
            // including the overload fault during a pause.
            if (GetServicesResult.Successful == false)
            {
                GetServiceResultArgs oResultFailed = new GetServiceResultArgs(GetServicesResult.Exception);

                TWL("GetService", "Not successfull");
                return oResultFailed;
            }

            if (GetServicesResult.Services.Length < 1)
            {
                // An empty list is a failure for one service, while for several services it was
                // still a successful result.
                GetServiceResultArgs oResultFailed = new GetServiceResultArgs(new Exception());
                oResultFailed.ChangeTo("No service found at this server", "");

                TWL("GetService", oResultFailed);
                return oResultFailed;
            }

            if (GetServicesResult.Services.Length == 1)
            {
                GetServiceResultArgs oResult = new GetServiceResultArgs(GetServicesResult.Services[0]);
                oResult.ChangeTo(true);

                TWL("GetService", oResult);
                return oResult;
            }

            // If the service list has two or more entries, one is picked at random to spread
            // clients over several providers of the same interface. A Random created per call and
            // seeded from the clock can repeat its choice for calls made close together.
            Random oRand = new Random((int)DateTime.Now.Ticks);

            // Next() is never negative, so the modulo always gives a valid index from 0 to
            // Length-1.
            int iRand = oRand.Next() % GetServicesResult.Services.Length;

            // Unlike the single-service path, this result is not marked with ChangeTo(true). Its
            // success state is whatever the constructor gives.
            GetServiceResultArgs oGetServiceResultArgs = new GetServiceResultArgs(GetServicesResult.Services[iRand]);

         TWL("GetService", oGetServiceResultArgs);
         return oGetServiceResultArgs;
        }

        private static void TimerServerOverloaded_Elapsed(object sender, ElapsedEventArgs e)
        {
            _bServerOverloaded = false;
        
            if (Siemens.Diagnostics.Trace.Active)
                Trace.WriteLine("ServerOverloaded set to false.", "SYDCS");
        }

        private static void SetSystemOverloaded()
        {
            // The pause is random so that many clients do not retry at the same moment. It lies
            // between 240000 and 359999 ms, for example 240000 + 75000 = 315000 ms, about five
            // minutes.
            int iRecoveryTime = new Random().Next(120000) + 240000;

            // The timer does not auto-reset, so it fires once per overload report. Restarting it
            // while it is already running starts the interval again from that moment.
            _timerServerOverloaded.Interval = iRecoveryTime;
            _timerServerOverloaded.Start();

           _bServerOverloaded = true;

           if (Siemens.Diagnostics.Trace.Active)
               Trace.WriteLine("ServerOverloaded set to true. Recovery attempt in '" + iRecoveryTime.ToString() + "' ms.", "SYDCS");
        }    

        internal void AddServerToByPassList(string sServer)
        {
            // This depends on m_bUseStandardProxy having been set by GetServices before it is
            // called. When the flag is false, m_WebProxy must already exist, or BypassArrayList
            // throws.
            if (!m_bUseStandardProxy)
            {
                // Avoid using the internal Symphonia proxy server for forwarding files
                if (!m_WebProxy.BypassArrayList.Contains(sServer))
                {
                    ArrayList arrayListBypassServer = new ArrayList(m_WebProxy.BypassList);
                    arrayListBypassServer.Add(sServer);

                    TW("AddServerToByPassList - Server '" + sServer + "' added");

                    // The whole array is assigned again rather than appending to BypassArrayList,
                    // so the proxy takes in the new list in one step.
                    m_WebProxy.BypassList = (String[])arrayListBypassServer.ToArray(typeof(String));
                }
            }
        }

        internal string StripServer(string sServerUri)
        {
            string sServer = sServerUri.Substring(sServerUri.IndexOf("://") + 3);
            int iEnd = sServer.IndexOfAny(new char[] { ':', '/' });
            if (iEnd > -1)
                sServer = sServer.Substring(0, iEnd);

            return sServer;
        }

        #region Trace functions

        private void TWE(string sName, string sParameters)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                if (string.IsNullOrEmpty(sParameters))
                    TW(sName + " (E)");
                else
                    TW(sName + " (E) - " + sParameters);
            }
        }

        private void TWL(string sName, object oReturn)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                if (oReturn == null)
                    TW(sName + " (L)");
                else
                    TW(sName + " (L) - Return = " + oReturn.ToString());
            }
        }

        private void TW(string sText)
        {
            if (Siemens.Diagnostics.Trace.Active)
                Trace.WriteLine(sText, "SYDCS");
        }
        #endregion

    }
}
