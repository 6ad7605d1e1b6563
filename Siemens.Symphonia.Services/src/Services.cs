namespace Siemens.Symphonia.Services
{
    // ***********************************************************************
    // 
    // Description:
    // This file contains several classes to manage the different 
    // Symphonia Services e.g. GenerateIds Service
    // All these classes are using the same process to get the service
    // 
    // What does needed:
    // Add a webreference at you project
    // Create own classes base on Service (externXYZService_Class.cs)
    // Here too the functions called by ever service
    // and new functions are added as defined by the service
    // 
    // ***********************************************************************

    namespace ContactService
    {
        using Siemens.Symphonia;

        using Siemens.Symphonia.Services.ContactConfigurationWebService;
        using Siemens.Runtime;
        using Siemens.Diagnostics;
        using System;
        using System.Net;

        using System.Collections.Generic;

        /// <summary>
        /// Manages a remote service. Provides access to the service.
        /// </summary>
        public class ContactConfigurationManagement : Service
        {
            private ContactserviceConfiguration_Service m_serviceContactConfiguration;

            string m_sServiceName;
            ServiceParameter m_ServiceInfo;

            PrivateContactDirectoryConnectorDTO[] m_adtoConnectorsPrivate;
            List<ServiceParameter> m_listServices = new List<ServiceParameter>();

            //#########################################
            //Start section for the used WebService Function
            //#########################################
            //

            /// <summary>
            /// interfaces to the Webservice functions
            /// </summary>
            public ContactConfigurationManagement()
            {
                m_serviceContactConfiguration = new ContactserviceConfiguration_Service();
                // Timeout is in milliseconds; the registry value overrides the default of 15000,
                // which is 15 seconds per SOAP request.
                m_serviceContactConfiguration.Timeout = Registry.ReadInt32(Siemens.Runtime.Registry.RegistryRoots.HK_LM, "SOFTWARE\\Elmerio\\PridaLor", "SoapRequestTimeout", 15000, false);
                m_serviceContactConfiguration.UserAgent = Service.UserAgent;

                // The service name is taken from the generated proxy's default URL and later used
                // to look up running instances of this service.
                m_sServiceName = GetServiceNameFromUrl(m_serviceContactConfiguration.Url);
            }

            public override void OnConnectedChanged()
            {
                // The cached private connectors belong to the previous connection; clearing them
                // before the base raises the change means the next GetPrivateContactConnectors
                // fetches them again from the newly connected server.
                if (base.Connected == true)
                {
                    m_adtoConnectorsPrivate = null;
                }
                base.OnConnectedChanged();
            }

            /// <summary>
            /// Start - Settings
            /// </summary>
            /// <param name="sServer">Name of the service provider (NameOrIP)</param>
            /// <param name="iPort">Port where the web service is running</param>
            /// <param name="sUser">Service user</param>
            /// <param name="sPassword">Service password</param>
            /// <param name="bUseHttps">must the service be accessible via HTTP or HTTPS</param>
            /// <param name="bUseStandardProxy">True = use a standard proxy, Azure is using an adapted. If Azure service is used, the standard is wrong</param>
            /// <returns></returns>
            public ServiceResultArgs Start(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool UseSingleSignOn)
            {
                //Init Parameter
                ServiceResultArgs reSRA = Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, UseSingleSignOn, m_sServiceName, "");

                //check result
                m_ServiceInfo = ServiceInfo;
                // m_ServiceInfo holds the instance in use, so that a later failure can drop it
                // from the candidate list and pick another.
                if (m_ServiceInfo == null)
                    reSRA.ChangeTo("no service found", "reconnect is started");
                else
                    SetParameter();

                return reSRA;
            }

            //***************************************************************
            /// <summary>          
            /// The Web Service method SetPrivateContactSystemDefault, it sets an invalid DecoratorClassOfContact for each instance of privateConnectorList if this DecoratorClassOfContact not valid. 
            /// </summary>
            /// <param name="connectionParameter">ConnectionDTO SOAP-Object</param>
            /// <param name="privateConnectorList">PrivateContactDirectoryConnectorDTO SOAP-Object-List</param>
            /// <returns>SetPrivateContactSystemDefaultReply</returns>
            private SetPrivateContactSystemDefaultReply SetPrivateContactSystemDefault(ConnectionDTO connectionParameter, PrivateContactDirectoryConnectorDTO[] privateConnectorList)
            {
                // privateConnectorList is dereferenced for the trace, so it has to be non-null
                // even when tracing is off.
                TWE("SetPrivateContactSystemDefault", "connectionParameter = '" + connectionParameter?.ToString() + "' - privateConnectorList '" + privateConnectorList.ToString() + "'");
                SetPrivateContactSystemDefaultReply reSPCSDR = null;
                try
                {
                    //Prepare the Servic Parameter
                    if (PrepareServiceParameter() == true)
                    {
                        SetPrivateContactSystemDefaultRequest spcsdr = new SetPrivateContactSystemDefaultRequest();
                        spcsdr.connectionParameter = connectionParameter;
                        spcsdr.privateConnectorList = privateConnectorList;
                        reSPCSDR = m_serviceContactConfiguration.setPrivateContactSystemDefault(spcsdr);
                    }
                }
                catch (Exception ex)
                {
                    // Every failure is logged and swallowed here; callers see only the null reply,
                    // never the exception.
                    Failure.DoStackTrace(ex);

                    //no service found, reconnect is started
                    m_ServiceInfo = GetServiceInfo(ex);
                    // Clearing ServiceInfo makes the next PrepareServiceParameter look for another
                    // instance before it sends the following call.
                    ServiceInfo = null;
                }
                TWL("SetPrivateContactSystemDefault", reSPCSDR);
                return reSPCSDR;
            }

            /// <summary>          
            /// The Web Service method SetPrivateContactSystemDefaultAsync, it sets an invalid DecoratorClassOfContact for each instance of privateConnectorList if this DecoratorClassOfContact not valid. 
            /// </summary>
            /// <param name="connectionParameter">ConnectionDTO SOAP-Object</param>
            /// <param name="privateConnectorList">PrivateContactDirectoryConnectorDTO SOAP-Object-List</param>           
            private void SetPrivateContactSystemDefaultAsync(ConnectionDTO connectionParameter, PrivateContactDirectoryConnectorDTO[] privateConnectorList)
            {
                // privateConnectorList is dereferenced for the trace, so it has to be non-null
                // even when tracing is off.
                TWE("SetPrivateContactSystemDefaultAsync", "connectionParameter = '" + connectionParameter?.ToString() + "' - privateConnectorList '" + privateConnectorList.ToString() + "'");
                try
                {
                    //Prepare the Service Parameter
                    if (PrepareServiceParameter() == true)
                    {
                        //Add request parameter
                        SetPrivateContactSystemDefaultRequest spcsdr = new SetPrivateContactSystemDefaultRequest();
                        spcsdr.connectionParameter = connectionParameter;
                        spcsdr.privateConnectorList = privateConnectorList;

                        //Execute Service
                        m_serviceContactConfiguration.setPrivateContactSystemDefaultAsync(spcsdr);
                    }
                }
                catch (Exception ex)
                {
                    Failure.DoStackTrace(ex);

                    //no service found, reconnect is started
                    m_ServiceInfo = GetServiceInfo(ex);
                    // Clearing ServiceInfo makes the next call look for another instance before it
                    // is sent.
                    ServiceInfo = null;
                }
                TWL("SetPrivateContactSystemDefaultAsync", null);
            }

            /// <summary>
            /// Gets the dtoConnectors attribute
            /// </summary>
            /// <returns></returns>
            public PrivateContactDirectoryConnectorDTO[] GetPrivateContactConnectors()
            {
                // Cached connectors are returned without a server call. Only a non-null reply is
                // cached, so a failed or empty call is retried on the next request.
                if (m_adtoConnectorsPrivate != null)
                    return m_adtoConnectorsPrivate;

                TWE("GetPrivateContactSystemDefault", null);
                PrivateContactDirectoryConnectorDTO[] adtoConnectors = null;
                try
                {
                    //Prepare the Servic Parameter
                    if (PrepareServiceParameter() == true)
                    {
                        //Create Connection Parameter for the different Services
                        ConnectionDTO oConnectionDTO = new ConnectionDTO();
                        // Every request states which contact decorator class the server should
                        // apply; the same class name is used for all connector queries here.
                        oConnectionDTO.decoratorClassOfContact = "com.siemens.symphonia.ContactConfigurationWebService.generated.interf.ExtendedContact";

                        GetPrivateContactSystemDefaultRequest grsd = new GetPrivateContactSystemDefaultRequest();
                        grsd.connectionParameter = oConnectionDTO;
                        adtoConnectors = m_serviceContactConfiguration.getPrivateContactSystemDefault(grsd);
                    }
                }
                catch (Exception ex)
                {
                    Failure.DoStackTrace(ex);

                    //no service found, reconnect is started
                    m_ServiceInfo = GetServiceInfo(ex);
                    // Clearing ServiceInfo makes the next call look for another instance before it
                    // is sent.
                    ServiceInfo = null;
                }

                TWL("GetPrivateContactSystemDefault", (adtoConnectors == null) ? null : adtoConnectors.Length.ToString());

                // A null reply must not overwrite the cache, or the null check above would keep
                // sending calls for data that had already been fetched.
                if (adtoConnectors != null)
                    m_adtoConnectorsPrivate = adtoConnectors;
                return adtoConnectors;
            }

            /// <summary>          
            /// The Web Service method GetPrivateContactSystemDefaultAsync returns an PrivateContactDirectoryConnector SOAP-Object-List. 
            /// In fact they returns the values of the properties for each instance of the returned objects. 
            /// With this function, you can access all directory connector infos in the request parameter if this request parameter contains a valid DecoratorClassOfContact. 
            /// </summary>
            /// <param name="connectionParameter">ConnectionDTO SOAP-Object</param>
            private void GetPrivateContactSystemDefaultAsync(ConnectionDTO connectionParameter)
            {
                TWE("GetPrivateContactSystemDefaultAsync", null);
                try
                {
                    //Prepare the Service Parameter
                    if (PrepareServiceParameter() == true)
                    {
                        //Add request parameter
                        GetPrivateContactSystemDefaultRequest grsd = new GetPrivateContactSystemDefaultRequest();
                        grsd.connectionParameter = connectionParameter;

                        //Execute Service
                        m_serviceContactConfiguration.getPrivateContactSystemDefaultAsync(grsd);
                    }
                }
                catch (Exception ex)
                {
                    Failure.DoStackTrace(ex);

                    //no service found, reconnect is started
                    m_ServiceInfo = GetServiceInfo(ex);
                    ServiceInfo = null;
                }

                TWL("GetPrivateContactSystemDefaultAsync", null);
            }

            //***************************************************************
            /// <summary>          
            /// The Web Service method getRegisteredGlobalDirectoryConnectors returns an array of registered GlobalDirectoryConnector.
            /// </summary>
            /// <returns>GlobalContactDirectoryConnectorDTO</returns>
            public GlobalContactDirectoryConnectorDTO[] GetRegisteredGlobalDirectoryConnectors()
            {
                TWE("GetRegisteredGlobalDirectoryConnectors", "");
                GlobalContactDirectoryConnectorDTO[] reGCDCD = null;
                try
                {
                    //Prepare the Servic Parameter
                    if (PrepareServiceParameter() == true)
                    {
                        //Create Connection Parameter for the different Services
                        ConnectionDTO oConnectionDTO = new ConnectionDTO();
                        oConnectionDTO.decoratorClassOfContact = "com.siemens.symphonia.ContactConfigurationWebService.generated.interf.ExtendedContact";
                        GetRegisteredGlobalDirectoryConnectorsRequest rgdc = new GetRegisteredGlobalDirectoryConnectorsRequest();
                        rgdc.connectionParameter = oConnectionDTO;
                        reGCDCD = m_serviceContactConfiguration.getRegisteredGlobalDirectoryConnectors(rgdc);
                    }
                }
                catch (Exception ex)
                {
                    Failure.DoStackTrace(ex);

                    //no service found, reconnect is started
                    m_ServiceInfo = GetServiceInfo(ex);
                    // Clearing ServiceInfo makes the next call look for another instance before it
                    // is sent.
                    ServiceInfo = null;
                }
                if (reGCDCD == null)
                    TWL("GetRegisteredGlobalDirectoryConnectors", null);
                else
                    TWL("GetRegisteredGlobalDirectoryConnectors", reGCDCD.ToString());
                return reGCDCD;
            }

            /// <summary>          
            /// The Web Service method getGlobalContactSystemDefault returns an GlobalContactSystemDefaultReply SOAP-Object. 
            /// </summary>
            /// <returns>GlobalContactDirectoryConnectorDTO</returns>
            public GlobalContactDirectoryConnectorDTO[] GetGlobalContactSystemDefault()
            {
                TWE("GetGlobalContactSystemDefault", "");
                GlobalContactDirectoryConnectorDTO[] reGCDCD = null;
                try
                {
                    //Prepare the Servic Parameter
                    if (PrepareServiceParameter() == true)
                    {
                        //Create Connection Parameter for the different Services
                        ConnectionDTO oConnectionDTO = new ConnectionDTO();
                        oConnectionDTO.decoratorClassOfContact = "com.siemens.symphonia.ContactConfigurationWebService.generated.interf.ExtendedContact";
                        //Add request parameter
                        GetGlobalContactSystemDefaultRequest ggcsd = new GetGlobalContactSystemDefaultRequest();
                        ggcsd.connectionParameter = oConnectionDTO;

                        //Execute Service
                        reGCDCD = m_serviceContactConfiguration.getGlobalContactSystemDefault(ggcsd);
                    }
                }
                catch (Exception ex)
                {
                    Failure.DoStackTrace(ex);

                    //no service found, reconnect is started
                    m_ServiceInfo = GetServiceInfo(ex);
                }

                if (reGCDCD == null)
                    TWL("GetGlobalContactSystemDefault", null);
                else
                    TWL("GetGlobalContactSystemDefault", reGCDCD.ToString());

                return reGCDCD;
            }

            #region private functions

            /// <summary>
            /// Prepare the function call
            /// </summary>
            /// <returns>true if service available</returns>
            private bool PrepareServiceParameter()
            {
                // Returns true only when a service instance is available. Either way the proxy is
                // pointed at the current instance again, because another call may have switched
                // ServiceInfo since the last request.
                bool rb = false;

                if (ServiceInfo == null)
                {
                    // With no current instance, one is requested first; SetParameter must not run
                    // on a failed search, since it reads ServiceInfo.URI.
                    if (GetServiceToUse(null).Successful == true)
                    {
                        SetParameter();
                        rb = true;
                    }
                    else
                    {
                        TW("no Contact Configuration Management service available, reconnect for this service is started");
                        rb = false;
                    }
                }
                else
                {
                    SetParameter();
                    rb = true;
                }
                return rb;
            }

            /// <summary>
            /// Set the service url and autentification
            /// </summary>
            private void SetParameter()
            {
                // The URL has to be set before SetConnectionPool, which is given the same URI so
                // that the pool settings match the endpoint actually called.
                m_serviceContactConfiguration.Url = ServiceInfo.URI;
                m_serviceContactConfiguration.Proxy = ServiceInfo.Proxy;

                SetConnectionPool(ServiceInfo.URI);

                string asStatement = AuthenticationStatement;
                // The header is replaced only when a statement exists; with an empty statement the
                // proxy keeps whatever header it already carries.
                if (string.IsNullOrEmpty(asStatement) == false)
                    m_serviceContactConfiguration.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication(asStatement);
            }

            /// <summary>
            /// give back the service
            /// </summary>
            /// <returns></returns>
            private ServiceParameter GetServiceInfo()
            {
                // Drops the instance that was just used from the candidate list and picks another
                // one at random. The list is fetched again only once every candidate has been
                // used, so repeated failures cycle through all known servers before any is
                // retried.
                ServiceParameter reSP = null;

                //device not connected
                Connected = false;

                //remove the last used
                if (m_ServiceInfo != null)
                {
                    // Remove does nothing when the instance is not in the list, so a service that
                    // was never listed leaves the candidates unchanged.
                    if (m_listServices.Count > 0)
                        m_listServices.Remove(m_ServiceInfo);
                }
                //if not service in the list, get new list
                if (m_listServices.Count < 1)
                    m_listServices.AddRange(GetServiceInfosEx(m_sServiceName, "").Services);

                //if more than one service, use randomzer to select on
                if (m_listServices.Count > 1)
                {
                    // Random.Next() is never negative, so the remainder always falls within 0 to
                    // Count - 1; for example, with three services and Next() = 10, index 10 % 3 =
                    // 1 is chosen.
                    int iSelect = (new Random((int)DateTime.Now.Ticks).Next()) % m_listServices.Count;
                    reSP = m_listServices[iSelect];

                    // Connected is set to false on entry and back to true only once an instance
                    // has been picked, so subscribers see the drop and the recovery as two
                    // changes.
                    Connected = true;

                    if (Trace.Active) Trace.WriteLine("service found and select on this server: " + reSP.URI, "SYCON");
                }
                else
                {
                    reSP = m_listServices[0];
                    Connected = true;
                    if (Trace.Active) Trace.WriteLine("only one service found at this server: " + reSP.URI, "SYCON");
                }
                return reSP;
            }

            /// <summary>
            /// Create SOAP header for Authentication
            /// </summary>
            /// <param name="AuthenticationStatement"></param>
            /// <returns></returns>
            private SoapHeaderAuthentication CreateSoapHeaderAuthentication(string AuthenticationStatement)
            {
                SoapHeaderAuthentication soapHeaderAuthentication = new SoapHeaderAuthentication();
                // The server reads the authentication statement from a header entry under this
                // fixed key.
                soapHeaderAuthentication.Key = "AUTHN_STATEMENT";
                soapHeaderAuthentication.Value = AuthenticationStatement;

                return soapHeaderAuthentication;
            }

            #endregion private functions

            /// <summary>
            /// interfaces to the Webservice functions, needed for unit tests
            /// </summary>
            protected ContactserviceConfiguration_Service WebService
            {
                // Exposes the generated proxy so that tests can inspect or replace its settings.
                get { return m_serviceContactConfiguration; }
            }

            #region diagnostics
            private void TWE(string sName, string sParameters)
            { if (string.IsNullOrEmpty(sParameters)) this.TW(sName + " (E)"); else this.TW(sName + " (E) - " + sParameters); }

            private void TWL(string sName, object oReturn)
            { if (oReturn == null) this.TW(sName + " (L)"); else this.TW(sName + " (L) - Return = " + oReturn.ToString()); }

            private void TW(string sText)
            {
                if (Trace.Active == false)
                    return;
                // Entries are written under the category SYCCM with a marker prefix, so they can
                // be filtered apart from the general SYCON output.
                Trace.WriteLine("######## " + sText, "SYCCM");
            }
            #endregion diagnostics
        }
    }


    namespace DomainLicenceService
    {
        using System;
        using System.Net;
        using System.Collections.Generic;

        using Siemens.Runtime;
        using Siemens.Diagnostics;

        using Siemens.Symphonia;

        using Siemens.Symphonia.Services.DomainLicenseWebService;



        public class DomainLicenceManagement : Service
        {
            DomainSoapWrapper_Service m_SymphoniaServiceDomainLicence;

            string m_sServiceName;
            ServiceParameter m_ServiceInfo;

            List<ServiceParameter> m_listServices = new List<ServiceParameter>();

            //Events
            public event findProfilesByUserCompletedEventHandler FindProfilesByUserCompleted;


            //#########################################
            //Start section for the used general functions
            //#########################################
            #region WebService Initialize

            /// <summary>
            /// interfaces to the Webservice functions
            /// </summary>
            public DomainLicenceManagement()
            {
                TWE("DomainLicenceServiceManagement._ctor", "");

                m_SymphoniaServiceDomainLicence = new DomainSoapWrapper_Service();
                m_SymphoniaServiceDomainLicence.Timeout = Registry.ReadInt32(Siemens.Runtime.Registry.RegistryRoots.HK_LM, "SOFTWARE\\Elmerio\\PridaLor", "SoapRequestTimeout", 15000, false);
                m_SymphoniaServiceDomainLicence.UserAgent = Service.UserAgent;

                m_SymphoniaServiceDomainLicence.findProfilesByUserCompleted += SymphoniaServiceDomainLicence_findProfilesByUserCompleted;


                m_sServiceName = Service.GetServiceNameFromUrl(m_SymphoniaServiceDomainLicence.Url);

                TWL("DomainLicenceServiceManagement._ctor", null);
            }

            /// <summary>
            /// Start - Settings
            /// </summary>
            /// <param name="sServer">Name of the service provider (NameOrIP)</param>
            /// <param name="iPort">Port where the web service is running</param>
            /// <param name="sUser">Service user</param>
            /// <param name="sPassword">Service password</param>
            /// <param name="bUseHttps">must the service be accessible via HTTP or HTTPS</param>
            /// <param name="bUseStandardProxy">True = use a standard proxy, Azure is using an adapted. If Azure service is used, the standard is wrong</param>
            /// <returns>ServiceResultArgs</returns>
            public ServiceResultArgs Start(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn)
            {
                // Without this argument Windows authentication is not used.
                return this.Start(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, false);
            }

            public ServiceResultArgs Start(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn, bool bUseWinAuth)
            {
                TWE("Start - DomainLicenseManagement", "Server = '" + sServer + "' - Port = " + iPort.ToString() + " - User = '" + sUser + "' - UseHttps = " + bUseHttps.ToString() + " - UseStandardProxy = " + bUseStandardProxy.ToString()
                                              + "' - UseWinAuth = '" + bUseWinAuth.ToString() + "'");

                // The same instance lookup as the contact service, with extra switches for Windows
                // authentication.
                ServiceResultArgs reSRA = Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, false, m_sServiceName, "", true, bUseWinAuth);

                //check result
                m_ServiceInfo = ServiceInfo;
                if (m_ServiceInfo == null)
                    reSRA.ChangeTo("no service found", "reconnect is started");
                else
                {
                    // The proxy is pointed at the found instance straight away, so the
                    // asynchronous call, which skips the lookup, has a valid endpoint.
                    m_SymphoniaServiceDomainLicence.Url = ServiceInfo.URI;
                    m_SymphoniaServiceDomainLicence.Proxy = ServiceInfo.Proxy;
                    if (!string.IsNullOrEmpty(AuthenticationStatement))
                    {
                        m_SymphoniaServiceDomainLicence.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();
                    }
                }

                TWL("Start - DomainLicenseManagement", reSRA);

                return reSRA;
            }
            #endregion WebService Initialize


            #region Service functions Definitions SDD

            #region FindProfilesByUserCompleted
            /// <summary>
            /// Raises the completion event again with this wrapper as the sender, so subscribers
            /// never deal with the generated proxy. Without subscribers, the result is dropped.
            /// </summary>
            private void SymphoniaServiceDomainLicence_findProfilesByUserCompleted(object sender, findProfilesByUserCompletedEventArgs e)
            {
                if (FindProfilesByUserCompleted != null)
                    FindProfilesByUserCompleted.Invoke(this, e);
            }

            #endregion
            #endregion Service functions Definitions SDD

            #region private functions
            private ServiceParameter GetServiceInfo()
            {
                ServiceParameter reSP = null;

                //device not connected
                Connected = false;

                //remove the last used
                if (m_ServiceInfo != null)
                {
                    if (m_listServices.Count > 0)
                        m_listServices.Remove(m_ServiceInfo);
                }
                //if not service in the list, get new list
                if (m_listServices.Count < 1)
                    m_listServices.AddRange(GetServiceInfosEx(m_sServiceName, "").Services);

                //if more than one service, use randomzer to select on
                if (m_listServices.Count > 1)
                {
                    int iSelect = (new Random((int)DateTime.Now.Ticks).Next()) % m_listServices.Count;
                    reSP = m_listServices[iSelect];

                    Connected = true;

                    TW("service found and select on this server: " + reSP.URI);
                }
                else
                {
                    reSP = m_listServices[0];
                    Connected = true;

                    TW("only one service found at this server: " + reSP.URI);
                }
                return reSP;
            }

            /// <summary>
            /// Create SOAP header for Authentication
            /// </summary>
            /// <returns></returns>
            private SoapHeaderAuthentication CreateSoapHeaderAuthentication()
            {
                SoapHeaderAuthentication soapHeaderAuthentication = new SoapHeaderAuthentication();
                soapHeaderAuthentication.Key = "AUTHN_STATEMENT";
                soapHeaderAuthentication.Value = AuthenticationStatement;

                return soapHeaderAuthentication;
            }


            /// <summary>
            /// With no exception, this only applies the current instance's URL, proxy and header.
            /// After a WebException, or when no instance is known, it switches to another server
            /// and returns null if none is left. Any other exception is reported and also yields
            /// null, with the exception stored in r.
            /// </summary>
            private DomainSoapWrapper_Service GetServiceToUse(Exception ex, ServiceResultArgs r)
            {
                if (ex != null)
                {
                    if (ex is WebException || m_ServiceInfo == null)
                    {
                        // The instance that failed is passed in, so the base can pick a different
                        // one.
                        m_ServiceInfo = base.GetServiceToUse(ServiceInfo).Service;
                        if (m_ServiceInfo == null)
                        {
                            r.ChangeTo(ex);
                            return null;
                        }
                    }
                    else
                    {
                        Failure.DoDevelopmentRequest(ex);

                        r.ChangeTo(ex);
                        return null;
                    }
                }

                m_SymphoniaServiceDomainLicence.Url = ServiceInfo.URI;
                m_SymphoniaServiceDomainLicence.Proxy = ServiceInfo.Proxy;

                if (!string.IsNullOrEmpty(AuthenticationStatement))
                {
                    m_SymphoniaServiceDomainLicence.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();
                }

                return m_SymphoniaServiceDomainLicence;
            }


            #endregion private functions


            #region SDD DomainLicence Functions
            public ProfileDtosResultArgs FindProfilesByUser(string applicationName, UserIdentitySoap user, string workingDomain)
            {
                // user is dereferenced for the trace, so a null user throws before any service
                // call.
                TWE("FindProfilesByUser", "ApplicationName = '" + applicationName + "' - User = '" + user.fullyQualifiedUserId + "' - WorkingDomain = " + workingDomain);
                ProfileSoapDTO[] fpr = null;
                ProfileDtosResultArgs r = new ProfileDtosResultArgs();

                // A null return means no instance is usable; r then already carries the failure,
                // and the call is skipped.
                if (GetServiceToUse(null, r) != null)
                {
                    try
                    {
                        //FindProfilesByUserRequests Function
                        FindProfilesByUserRequest fpubr = new FindProfilesByUserRequest();
                        fpubr.applicationName = applicationName;
                        fpubr.user = user;
                        fpubr.workingDomain = workingDomain;
                        fpr = m_SymphoniaServiceDomainLicence.findProfilesByUser(fpubr);

                        // r becomes successful only here, so every path that misses this line
                        // reports a failure below.
                        r.ChangeTo(fpr);
                    }
                    catch (Exception exSD)
                    {
                        // Switches servers for the next call but does not repeat this one; the
                        // caller gets the failed result.
                        GetServiceToUse(exSD, r);

                        //no service found, reconnect is started
                        ServiceInfo = null;
                    }
                }

                // A failure is traced either with its exception or, when the server returned a
                // problem text instead, with that text.
                if (!r.Successful)
                {
                    if (r.Exception != null)
                    {
                        TW("The following error occur the method FindProfilesByUser: " + r.Exception.Message);
                        Failure.DoStackTrace(r.Exception, r.Exception.Message);
                    }
                    else
                    {
                        TW("Error message received the method FindProfilesByUser: " + r.ProblemText);
                    }
                }

                TWL("FindProfilesByUser", fpr);
                return r;
            }

            public void FindProfilesByUserAsync(string applicationName, UserIdentitySoap user, string workingDomain)
            {
                TWE("FindProfilesByUserAsync", "ApplicationName = '" + applicationName + "' - User = '" + user.ToString() + "' - WorkingDomain = " + workingDomain);

                try
                {
                    // Uses m_ServiceInfo without a lookup, so Start must have found an instance
                    // first, or the null reference is caught and handled like a failed call.
                    m_SymphoniaServiceDomainLicence.Url = m_ServiceInfo.URI;
                    m_SymphoniaServiceDomainLicence.Proxy = m_ServiceInfo.Proxy;

                    if (!string.IsNullOrEmpty(AuthenticationStatement))
                    {
                        m_SymphoniaServiceDomainLicence.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();
                    }
                    //FindProfilesByUserAsync Function
                    FindProfilesByUserRequest fpubr = new FindProfilesByUserRequest();
                    fpubr.applicationName = applicationName;
                    fpubr.user = user;
                    fpubr.workingDomain = workingDomain;
                    m_SymphoniaServiceDomainLicence.findProfilesByUserAsync(fpubr);
                }
                catch (Exception ex)
                {
                    //Service Symphonia2 not found, other server found
                    if (Trace.Active) TW(ex.Message);

                    //Delete Server (SoapHeaderAuthentication) and set the next Server
                    this.ServiceInfo = null;
                    // The next server is chosen before rethrowing, so a retry by the caller goes
                    // to a different instance. The result itself arrives through
                    // FindProfilesByUserCompleted.
                    m_ServiceInfo = base.GetServiceInfo(ex);
                    throw ex;
                }
             
                TWL("FindProfilesByUserAsync", null);
            }
            #endregion

            #region ???*** Endregion for reason of tests
            /// <summary>
            /// interfaces to the Webservice functions, needed for unit tests
            /// </summary>
            protected DomainSoapWrapper_Service WebService
            {
                get { return m_SymphoniaServiceDomainLicence; }
            }




            #endregion ???*** Endregion for reason of tests





            #region diagnostics
            private void TWE(string sName, string sParameters)
            { if (string.IsNullOrEmpty(sParameters)) this.TW(sName + " (E)"); else this.TW(sName + " (E) - " + sParameters); }

            private void TWL(string sName, object oReturn)
            { if (oReturn == null) this.TW(sName + " (L)"); else this.TW(sName + " (L) - Return = " + oReturn.ToString()); }

            private void TW(string sText)
            {
                if (Trace.Active == false)
                    return;
                // Domain licence output is written under its own category, SYDOL.
                Trace.WriteLine(sText, "SYDOL");
            }
            #endregion diagnostics
        }
    }
}
