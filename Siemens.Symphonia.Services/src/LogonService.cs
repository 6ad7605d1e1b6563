/*
 * Logs a client on through discovered SOAP services and keeps its authentication statement
 * current. Start uses the DiscoveryService to find the logon endpoint. That is a passphrase login
 * service, with the older logon service as fallback, or a SPNEGO endpoint for Windows single
 * sign-on. Start also finds the authentication authority that renews statements, and the logon,
 * change and renewal methods later read the clients and addresses it stores. The first successful
 * non-test logon stores the statement, which records it in
 * Service.AuthenticationStatementDictionary, raises AuthenticationStatementChanged and starts a
 * static renewal timer shared by every instance. Each tick renews the statement, and after nine
 * renewals in a row or after a failure it logs on again with the remembered user and passphrase or
 * the Windows identity.
 */
using System;
using System.Timers;
using System.Web.Services.Protocols;
using System.Net;
using Siemens.Diagnostics;
using Siemens.Runtime;
using System.IdentityModel.Selectors;
using System.Security.Principal;
using Siemens.Symphonia.Services.Exceptions;
using Siemens.Symphonia.Services.LogonWebService;
using Siemens.Symphonia.Services.PassphraseLoginWebService;
using Siemens.Symphonia.Services.AuthenticationAuthorityWebService;
using Siemens.Symphonia.Services.SpnegoWebService;

namespace Siemens.Symphonia.Services
{
    internal class LogonService
    {
        /// <summary>
        /// Messages for a ServiceNotFoundException, raised when discovery reports success but
        /// returns no service for the requested name.
        /// </summary>
        private static readonly string l_sLogonServiceNotAvailable = Lng.GetString ("LogonService", "LogonServiceNotAvailable.Text", "LogonService is not available.");
        private static readonly string l_sSpnegoServiceNotAvailable = Lng.GetString ("LogonService", "SpnegoServiceNotAvailable.Text", "SpnegoService is not available.");
        private static readonly string l_sAuthenticationAuthorityServiceNotAvailable = Lng.GetString ("LogonService", "AuthenticationAuthorityServiceNotAvailable.Text", "AuthenticationAuthorityService is not available.");

        /// <summary>
        /// Client for the older logon service. Only GetLogonService creates it, so it stays null
        /// when Start picked the passphrase or SPNEGO route, until GetPassphrasePolicy looks the
        /// older service up.
        /// </summary>
        private Logon_Service m_LogonService;
        private PassphraseLogin_Service m_PassphraseLoginService;
        private AuthenticationAuthority_Service m_AuthenticationService;
        private SpnegoIaeAuthorizedService m_SpnegoService;
        /// <summary>
        /// Created only on the single sign-on path of Start. KerberosTicket returns an empty string
        /// while it is null.
        /// </summary>
        private KerberosSecurityTokenProvider m_KerberosSecurityTokenProvider;

        /// <summary>
        /// Scratch field that each lookup overwrites with the path part of its client's default URL
        /// before calling GetServiceSync. It holds no state between calls.
        /// </summary>
        string m_sServicename;
        private bool m_bUseHttps;
        /// <summary>
        /// Address and proxy of whichever logon endpoint Start selected: passphrase login, older
        /// logon, or SPNEGO. Every logon and change method copies it onto its client before
        /// calling.
        /// </summary>
        private ServiceParameter m_LogonServiceInfo;
        private ServiceParameter m_AuthenticationServiceInfo;
        private bool m_bSingleSignOn;
        private bool m_bPassphraseLogin;

        /// <summary>
        /// Stays true until the first successful non-test logon. Only that logon stores the
        /// statement, so later calls to Logon(user, passphrase, false) do not replace it
        /// themselves.
        /// </summary>
        bool m_bFirstLogon = true;
        string m_sAuthenticationStatement = "";
        /// <summary>
        /// The user name and passphrase are kept after a successful logon. The renewal timer uses
        /// them for a fresh logon, and the statement setter uses them to build the dictionary key.
        /// </summary>
        string m_sUserName = "";
        string m_sPassword = "";
        string m_sServer = "";
        int m_iPort;
        bool m_bUseStandardProxy;
        /// <summary>
        /// Static, so one timer and one renewal counter are shared by all instances. Its Elapsed
        /// handler is bound to whichever instance created it.
        /// </summary>
        static System.Timers.Timer m_tmrLogonRenew = null;
        /// <summary>
        /// Renewal counter. Values 1 to 9 make the next tick renew the statement, and anything
        /// outside that range makes the next tick do a full logon.
        /// </summary>
        static int m_iHoursLogonRenew = 1;
        /// <summary>
        /// Timer interval in milliseconds, read once per instance, with 3000000 (50 minutes) passed
        /// as the default.
        /// </summary>
        int m_iRenewTime = Registry.ReadInt32 (Registry.RegistryRoots.LocalMachine, "SOFTWARE\\Elmerio\\PridaLor", "RenewAuthenticationStatementTime", 3000000, false);
        /// <summary>
        /// Guards creation of the static timer in StartLogonRenewTimer.
        /// </summary>
        static object s_oLock = new object ();

        private DiscoveryService m_serviceDiscovery;
        public event System.EventHandler AuthenticationStatementChanged;

        /// <summary>
        /// All service lookups go through this DiscoveryService.
        /// </summary>
        public LogonService (DiscoveryService discoveryService)
        {
            m_serviceDiscovery = discoveryService;
        }

        /// <summary>
        /// Returns a failed result carrying the exception on the first lookup that fails. It
        /// returns success only when both the logon endpoint and the authentication authority were
        /// found.
        /// </summary>
        internal TestLogonResultArgs Start (string sServer, int iPort, bool bUseHttps, bool bUseStandardProxy, bool bSingleSignOn)
        {
            TWE ("Start", " Server = '" + sServer + "' - Port = '" + iPort.ToString () + "' - UseHttps = '" + bUseHttps.ToString () + "' - UseStandardProxy = '" + bUseStandardProxy.ToString () + "' - SingleSignOn = " + bSingleSignOn.ToString ());

            TestLogonResultArgs result = new TestLogonResultArgs (false);

            // These fields must be set before any lookup, because the helper lookups pass
            // m_bUseHttps, not their own bUseHttps parameter, to GetServiceSync. They also keep
            // server, port and proxy choice for the later lookup in GetPassphrasePolicy.
            m_bUseHttps = bUseHttps;
            m_bSingleSignOn = bSingleSignOn;
            m_sServer = sServer;
            m_iPort = iPort;
            m_bUseStandardProxy = bUseStandardProxy;

            GetServiceResultArgs logonServiceResult;

            // Without single sign-on the passphrase login service is tried first. If its lookup
            // fails or finds nothing, the older logon service is tried, and only that second
            // outcome is reported.
            if (!m_bSingleSignOn)
            {
                // Get LogonService
                logonServiceResult = GetPassphraseLoginService (sServer, iPort, bUseHttps, bUseStandardProxy);
                if (logonServiceResult.Successful && logonServiceResult.Service != null)
                {
                    m_bPassphraseLogin = true;
                    m_LogonServiceInfo = logonServiceResult.Service;
                }
                else
                {
                    logonServiceResult = GetLogonService (sServer, iPort, bUseHttps, bUseStandardProxy);
                    if (logonServiceResult.Successful && logonServiceResult.Service != null)
                    {
                        m_bPassphraseLogin = false;
                        m_LogonServiceInfo = logonServiceResult.Service;
                    }
                    else
                    {
                        // A successful lookup with no service becomes ServiceNotFoundException. An
                        // unsuccessful one passes on the discovery exception.
                        if (logonServiceResult.Successful && logonServiceResult.Service == null)
                        {
                            result.ChangeTo(new ServiceNotFoundException(l_sLogonServiceNotAvailable));
                            TWL("Start", result);
                            return result;
                        }
                        result.ChangeTo (logonServiceResult.Exception);
                        TWL("Start", result);
                        return result;
                    }

                    
                }
            }
            else
            {
                // The Kerberos provider targets the service principal "HTTP/" plus the server
                // name, using the process's default network credentials, and is used later when
                // the SPNEGO token is built.
                m_KerberosSecurityTokenProvider = new KerberosSecurityTokenProvider("HTTP/" + m_sServer, System.Security.Principal.TokenImpersonationLevel.Impersonation, System.Net.CredentialCache.DefaultNetworkCredentials);
                TW ("create instance of SpnegoService");

                m_SpnegoService = new SpnegoIaeAuthorizedService();
                m_SpnegoService.UserAgent = Service.UserAgent;
                m_sServicename = m_SpnegoService.Url.Substring (m_SpnegoService.Url.IndexOf ("://") + 3);
                m_sServicename = m_sServicename.Substring (m_sServicename.IndexOf ("/") + 1);

                // Get WebService
                logonServiceResult = m_serviceDiscovery.GetServiceSync (sServer, iPort, m_bUseHttps, bUseStandardProxy, m_sServicename, "");

                if (logonServiceResult.Successful)
                {
                    m_LogonServiceInfo = logonServiceResult.Service;

                    if (m_LogonServiceInfo == null)
                    {
                        result.ChangeTo(new ServiceNotFoundException(l_sSpnegoServiceNotAvailable));
                        TWL("Start", result);
                        return result;
                    }

                    m_LogonServiceInfo = logonServiceResult.Service;
                }
                else
                {
                    result.ChangeTo (logonServiceResult.Exception);
                    TWL("Start", result);
                    return result;
                }
            }

            // Get AuthenticationService
            TW ("create instance of AuthenticationService");
            // The authentication authority is looked up on both paths. LogonRenew_Elapsed needs
            // its address to renew statements.
            m_AuthenticationService = new AuthenticationAuthority_Service ();
            m_AuthenticationService.UserAgent = Service.UserAgent;
            m_sServicename = m_AuthenticationService.Url.Substring (m_AuthenticationService.Url.IndexOf ("://") + 3);
            m_sServicename = m_sServicename.Substring(m_sServicename.IndexOf ("/") + 1);

            // Get WebService
            logonServiceResult = m_serviceDiscovery.GetServiceSync (sServer, iPort, m_bUseHttps, bUseStandardProxy, m_sServicename, "");

            if (logonServiceResult.Successful)
            {
                m_AuthenticationServiceInfo = logonServiceResult.Service;

                // These two early returns skip the TWL trace that the other exits write.
                if (m_AuthenticationServiceInfo == null)
                {
                    result.ChangeTo(new ServiceNotFoundException(l_sAuthenticationAuthorityServiceNotAvailable));
                    return result;
                }
                m_AuthenticationServiceInfo = logonServiceResult.Service;
            }
            else
            {
                result.ChangeTo (logonServiceResult.Exception);
                return result;
            }

            result.ChangeTo(true);
            TWL("Start", result);
            return result;
        }

        /// <summary>
        /// The getter is read when SOAP headers are built and when renewal is requested. Only code
        /// in this class can set the value.
        /// </summary>
        public string AuthenticationStatement
        {
            get
            {
                return m_sAuthenticationStatement;
            }
            private set
            {
                // An unchanged value does nothing. Setting the same statement twice therefore
                // updates the dictionary and raises the event only once.
                if (value != m_sAuthenticationStatement)
                {
                    // set the new statement
                    m_sAuthenticationStatement = value;

                    // add or update the dictonary with the new statement
                    string key = "";
                    // The dictionary key is the Windows domain and user for single sign-on.
                    // Otherwise it is the stored user name and passphrase joined together, so
                    // Logon must store them before it sets the statement.
                    if (m_bSingleSignOn)
                    {
                        key = Environment.UserDomainName + "\\" + Environment.UserName;
                        TWE("AuthenticationStatement", "Update the AuthenticationStatementDictionary using the SSO Key[" + key + "]");
                    }
                    else
                    {
                        key = m_sUserName + m_sPassword;
                        TWE("AuthenticationStatement", "Update the AuthenticationStatementDictionary using the User Name + Password Key[" + m_sUserName + "*****]");
                    }

                    if (Service.AuthenticationStatementDictionary.ContainsKey(key))
                    {
                        TWE("AuthenticationStatement", "Statement already exists in dictionary, only updated!");
                        Service.AuthenticationStatementDictionary[key] = m_sAuthenticationStatement;
                    }
                    else
                    {
                        TWE("AuthenticationStatement", "Statement doesn't exists in dictionary, add new statement!");
                        Service.AuthenticationStatementDictionary.Add(key, m_sAuthenticationStatement);
                    }
    
                    // notify event listener
                    if (AuthenticationStatementChanged != null)
                        AuthenticationStatementChanged (this, new System.EventArgs ());

                }
            }
        }

        /// <summary>
        /// A test logon only checks the credentials. A non-test logon also stores the statement and
        /// starts renewal, but only the first time. Transport errors (WebException) are rethrown,
        /// and every other error comes back inside a failed result.
        /// </summary>
        internal TestLogonResultArgs Logon (string sUser, string sPassword, bool bOnlyTest, string sLoginType)
        {
            TWE ("Logon", "User = '" + sUser + "' - Test logon = '" + bOnlyTest.ToString () + "' - Login Type = '" + sLoginType + "'");

            TestLogonResultArgs result = new TestLogonResultArgs (false);

            try
            {
                if (m_bPassphraseLogin)
                {
                    TW("Login over PassphraseLoginService");
                    LoginReply reply = null;
                    // The address and proxy are copied from m_LogonServiceInfo on every call,
                    // because GetPassphrasePolicy and the other methods point the same clients at
                    // other addresses.
                    m_PassphraseLoginService.Url = m_LogonServiceInfo.URI;
                    m_PassphraseLoginService.Proxy = m_LogonServiceInfo.Proxy;
             
                    var loginRequest = new LoginRequest();
                    loginRequest.userInfo = sUser;
                    loginRequest.passphrase = sPassword;
                    loginRequest.loginType = sLoginType;

                    reply = m_PassphraseLoginService.login(loginRequest);
                    // For the passphrase service, the subject and the login type come from the
                    // reply.
                    result = new TestLogonResultArgs(reply.statementToken, reply.statementContent.subjectIdentifier, reply.loginType, true);
                }
                else
                {
                    TW ("Login over LogonService");
                    Siemens.Symphonia.Services.LogonWebService.LogonReply reply = null;
                    m_LogonService.Url = m_LogonServiceInfo.URI;
                    m_LogonService.Proxy = m_LogonServiceInfo.Proxy;

                    var logonRequest = new Siemens.Symphonia.Services.LogonWebService.LogonRequest ();
                    logonRequest.userURI = sUser;
                    logonRequest.passphrase = sPassword;

                    reply = m_LogonService.logon(logonRequest);
                    // For the older service, the subject is the user name passed in and the login
                    // type is fixed, since its reply carries only the statement.
                    result = new TestLogonResultArgs(reply.authenticationStatement, sUser, "SymPassPhrase", false);
                }
            }
            catch (WebException e)
            {
                TW ("Error in Logon - " + e.Message);
                throw;
            }
            catch (SoapException e)
            {
                // A SOAP fault that cannot be converted is returned as it is. A converted one is
                // returned in the result whatever its error type.
                SymphoniaException symphoniaException =  Service.ConvertSoapException2SymphoniaException(e);
                if (symphoniaException == null)
                {
                    result.ChangeTo (e);
                    TWL ("Logon", result);
                    return result;
                }

                TWL("Logon", symphoniaException);
                switch (symphoniaException.ErrorType)
                {
                    case SymphoniaException.ErrorTypes.UserNotFoundOrPassphraseInvalidException:
                        result.ChangeTo(symphoniaException);
                        return result;
                    case SymphoniaException.ErrorTypes.ConnectionToAuthenticationBackendFailedException:
                        result.ChangeTo(symphoniaException);
                        return result;
                    default:
                        result.ChangeTo(symphoniaException);
                        return result;
                }
            }
            catch (Exception e)
            {
                TW ("Error in Logon - " + e.Message);
                result.ChangeTo (e);
                return result;
            }

            // Stored only after a successful call, so credentials that failed are never kept. This
            // has to come before the statement is set, because the setter builds its dictionary
            // key from these fields.
            m_sUserName = sUser;
            m_sPassword = sPassword;

            if (!bOnlyTest)
            {
                if (m_bFirstLogon)
                {
                    AuthenticationStatement = result.AutenticationStatement;
                    m_bFirstLogon = false;
                    // Stopping first disposes of the shared timer, so StartLogonRenewTimer creates
                    // a new one whose handler is bound to this instance.
                    StopTimerLogonRenew ();
                    StartLogonRenewTimer ();
                }
            }
            TWL("Logon", result);
            return result;
        }

        /// <summary>
        /// Passes "ChooseByHeuristic" as the login type. The renewal timer uses this overload to
        /// log on again.
        /// </summary>
        internal TestLogonResultArgs Logon(string sUser, string sPassword, bool bOnlyTest)
        {
            TWE("Logon", "User = '" + sUser + "' - Test logon = '" + bOnlyTest.ToString() + "'");

            return Logon(sUser, sPassword, bOnlyTest, "ChooseByHeuristic");

        }

        /// <summary>
        /// Single sign-on logon. It needs the SPNEGO endpoint and the Kerberos provider from
        /// Start's single sign-on path, and unlike the passphrase logon it rethrows every error
        /// instead of returning a failed result.
        /// </summary>
        internal TestLogonResultArgs Logon (bool onlyTest)
        {
            TWE ("Logon (SSO)", "with windows credentials");

            TestLogonResultArgs result = new TestLogonResultArgs (false);

            // Set here as well, so that the statement setter and the renewal timer use the Windows
            // identity key and the single sign-on route after this call.
            m_bSingleSignOn = true;

            Siemens.Symphonia.Services.SpnegoWebService.LogonReply reply = null;

            try
            {
                m_SpnegoService.Url = m_LogonServiceInfo.URI;
                m_SpnegoService.Proxy = m_LogonServiceInfo.Proxy;
                // The client carries both the built SPNEGO token and the process's default
                // credentials on the request.
                m_SpnegoService.KerberosTicket = KerberosTicket(m_sServer);
                m_SpnegoService.Credentials = System.Net.CredentialCache.DefaultCredentials;

                var logonRequest = new Siemens.Symphonia.Services.SpnegoWebService.LogonRequest();
                reply = m_SpnegoService.logon(logonRequest);
                result = new TestLogonResultArgs(true);
            }
            catch (WebException e)
            {
                TW("Error in Logon with windows credentials - " + e.Message);
                throw;
            }
            catch (Exception e)
            {
                TW("Error in Logon with windows credentials - " + e.Message);
                throw;
            }

            TW ("Logon with windows credentials");

            // The first logon stores the statement even when onlyTest is true. When onlyTest is
            // true after the first logon, the result stays the one built from true alone, with no
            // statement.
            if (onlyTest == false || m_bFirstLogon == true)
            {
                if (m_bFirstLogon)
                {
                    AuthenticationStatement = reply.result;
                    result = new TestLogonResultArgs(reply.result, "ChooseByHeuristic", false);
                    m_bFirstLogon = false;
                    StopTimerLogonRenew();
                    StartLogonRenewTimer();
                }

                // On a first non-test logon both blocks run. The setter's equality check means the
                // statement is stored and announced once, while the timer is recreated twice.
                if (onlyTest == false)
                {
                    TWE ("Logon (SSO)", "onlyTest = " + onlyTest.ToString() + " set AuthenticationStatement with new Statement");
                    AuthenticationStatement = reply.result;
                    result = new TestLogonResultArgs(reply.result, "ChooseByHeuristic", false);
                    StopTimerLogonRenew();
                    StartLogonRenewTimer();
                }
            }

            TWL("Logon (SSO)", null);
            return result;
        }

        /// <summary>
        /// Wraps the raw Kerberos request in a fixed SPNEGO header whose length fields are
        /// rewritten to fit this ticket, and returns the whole token as Base64. The targetPrincipal
        /// argument is not read, because the principal was fixed when the provider was created.
        /// </summary>
        private string KerberosTicket(string targetPrincipal)
        {
            if (m_KerberosSecurityTokenProvider == null)
                return string.Empty;

            var securityToken = m_KerberosSecurityTokenProvider.GetToken(TimeSpan.FromMinutes(1)) as System.IdentityModel.Tokens.KerberosRequestorSecurityToken;
            // The token request is fetched with a one-minute timeout.
            var ticket = securityToken.GetRequest();

            // Each length field holds two bytes, high byte first, so only the low 16 bits of each
            // length are written.
            int ticketLen = ticket.Length;
            var spnHi = (byte)((ticketLen >> 8) & 0xFF);
            var spnLo = (byte)(ticketLen & 0xFF);

            var header = new byte[]
                {
                    0x60, 0x82, 0x05, 0xE4,                          // [APPLICATION 0] IMPLICIT SEQUENCE
                    0x06, 0x06, 0x2B, 0x06, 0x01, 0x05, 0x05, 0x02,  // OID 1.3.6.1.5.5.2 (SPNEGO)
                    0xA0, 0x82, 0x05, 0xD8,                          // [0] HEADER (1496)
                    0x30, 0x82, 0x05, 0xD4, // [0] SEQUENCE (1492)
                    0xA0, 0x18, // [0] CONTEXT (18)
                    0x30, 0x16, //   SEQUENCE OF (18)
                    0x06, 0x09, // OID (9)
                    0x2A, 0x86, 0x48, 0x82, 0xF7, 0x12, 0x01, 0x02, 0x02, // 1.2.840.48018.1.2.2 (MS KRB5 - Microsoft Kerberos 5)
                    0x06, 0x09, // OID (9)
                    0x2A, 0x86, 0x48, 0x86, 0xF7, 0x12, 0x01, 0x02, 0x02, // 1.2.840.113554.1.2.2 (KRB5 - Kerberos 5) 
                    0xA2, 0x82, 0x05, 0xB6, //   [2] CONTEXT (1462)
                    0x04, 0x82, 0x05, 0xB2, //     OCTET STRING (1458) --> AP_REQ
                };

            // Set the length fields of the header according to the ticket length
            header[52] = spnHi;
            header[53] = spnLo;
            // Each outer length is the inner length plus the header bytes between the two fields.
            // For a 1458-byte ticket the fields become 1462, 1492, 1496 and 1508.
            ticketLen += 4;
            header[48] = (byte)((ticketLen >> 8) & 0xFF);
            header[49] = (byte)(ticketLen & 0xFF);
            ticketLen += 30;
            header[18] = (byte)((ticketLen >> 8) & 0xFF);
            header[19] = (byte)(ticketLen & 0xFF);
            ticketLen += 4;
            header[14] = (byte)((ticketLen >> 8) & 0xFF);
            header[15] = (byte)(ticketLen & 0xFF);
            ticketLen += 12;
            header[2] = (byte)((ticketLen >> 8) & 0xFF);
            header[3] = (byte)(ticketLen & 0xFF);

            // Merge the SPNEGO header with the Kerberos security token
            byte[] mechToken = new byte[header.Length + ticket.Length];
            // The header comes first and the ticket bytes follow it directly, so the longest
            // length written covers both.
            System.Buffer.BlockCopy(header, 0, mechToken, 0, header.Length);
            System.Buffer.BlockCopy(ticket, 0, mechToken, header.Length, ticket.Length);

            return System.Convert.ToBase64String(mechToken);
        }

        /// <summary>
        /// Creates the shared timer only when none exists. Otherwise it only re-enables the
        /// existing timer, keeping its interval and its handler's instance.
        /// </summary>
        internal void StartLogonRenewTimer ()
        {
            TWE ("StartLogonRenewTimer", "Intervall (ms): " + m_iRenewTime.ToString ());
            lock(s_oLock)
            {
                if (m_tmrLogonRenew == null)
                {
                    TW ("StartLogonRenewTimer: Create new Timer");
                    m_tmrLogonRenew = new System.Timers.Timer ();
                    // AutoReset stays on, but the handler turns the timer off while it works and
                    // back on at the end. The next interval is therefore counted from the end of
                    // each run.
                    m_tmrLogonRenew.AutoReset = true;
                    m_tmrLogonRenew.Interval = m_iRenewTime;
                    m_tmrLogonRenew.Elapsed += new ElapsedEventHandler (LogonRenew_Elapsed);
                }
                m_tmrLogonRenew.Enabled = true;
            }
            TWL ("StartLogonRenewTimer", null);
        }

        /// <summary>
        /// With the passphrase login service the change goes through LogonAndChangePassPhrase;
        /// otherwise it uses m_LogonService, which only GetLogonService creates, and authenticates
        /// with the current statement in the SOAP header.
        /// </summary>
        public void ChangePassPhrase (string sNewPassPhrase, string sOldPassPhrase)
        {
            TWE ("ChangePassPhrase", "OldPassPhrase = '*' - NewPassPhrase = '*'");

            try
            {
                if (m_bPassphraseLogin)
                {
                    // Uses the user name stored by the last successful logon. The statement
                    // returned by the combined call is not kept, so AuthenticationStatement is
                    // unchanged.
                    LogonAndChangePassPhrase (m_sUserName, sNewPassPhrase, sOldPassPhrase);
                    TWL ("ChangePassPhrase", null);
                    return;
                }
                m_LogonService.Url = m_LogonServiceInfo.URI;

                var soapHeaderAuthentication = new Siemens.Symphonia.Services.LogonWebService.SoapHeaderAuthentication();
                soapHeaderAuthentication.Key = "AUTHN_STATEMENT";
                soapHeaderAuthentication.Value = AuthenticationStatement;
                m_LogonService.SoapHeaderAuthenticationValue = soapHeaderAuthentication;

                var changePassphraseRequest = new Siemens.Symphonia.Services.LogonWebService.ChangePassphraseRequest();
                changePassphraseRequest.oldPassphrase = sOldPassPhrase;
                changePassphraseRequest.newPassphrase = sNewPassPhrase;

                m_LogonService.changePassphrase(changePassphraseRequest);
            }
            catch (WebException e)
            {
                TW ("Error in ChangePassPhrase - " + e.Message);
                throw;
            }
            catch (SoapException e)
            {
                TW ("Error in ChangePassPhrase - " + e.Message);
                throw;
            }
            catch (Exception e)
            {
                TW ("Error in ChangePassPhrase - " + e.Message);
                throw;
            }
            TWL ("ChangePassPhrase", null);
        }

        /// <summary>
        /// The combined logon and change does not store the returned statement, start renewal, or
        /// save the new passphrase. Both branches rethrow every error after tracing it.
        /// </summary>
        public TestLogonResultArgs LogonAndChangePassPhrase (string sUser, string sNewPassPhrase, string sOldPassPhrase )
        {
            TWE ("LogonAndChangePassPhrase", "User = '" + sUser + "' - OldPassPhrase = '*' - NewPassPhrase = '*'");

            var result = new TestLogonResultArgs (false);
            try
            {
                if (m_bPassphraseLogin)
                {
                    LoginAndChangePassphraseReply reply = null;
                    m_PassphraseLoginService.Url = m_LogonServiceInfo.URI;
                    m_PassphraseLoginService.Proxy = m_LogonServiceInfo.Proxy;
             
                    var loginAndChangePassphraseRequest = new LoginAndChangePassphraseRequest();
                    loginAndChangePassphraseRequest.userInfo = sUser;
                    loginAndChangePassphraseRequest.newPassphrase = sNewPassPhrase;
                    loginAndChangePassphraseRequest.oldPassphrase = sOldPassPhrase;
                    loginAndChangePassphraseRequest.loginType = "SymPassphrase";

                    reply = m_PassphraseLoginService.loginAndChangePassphrase(loginAndChangePassphraseRequest);
                    result = new TestLogonResultArgs(reply.statementToken, reply.statementContent.subjectIdentifier, reply.loginType, true);
                }
                else
                {
                    m_LogonService.Url = m_LogonServiceInfo.URI;
                    m_LogonService.Proxy = m_LogonServiceInfo.Proxy;

                    var loginAndChangePassphraseRequest = new LogonAndChangePassphraseRequest();
                    loginAndChangePassphraseRequest.userURI = sUser;
                    loginAndChangePassphraseRequest.newPassphrase = sNewPassPhrase;
                    loginAndChangePassphraseRequest.oldPassphrase = sOldPassPhrase;

                    result = new TestLogonResultArgs(m_LogonService.logonAndChangePassphrase(loginAndChangePassphraseRequest).authenticationStatement, sUser, "sympassphrase", false);
                }
            }
            catch (WebException e)
            {
                result.ChangeTo (e);
                TW ("Error in LogonAndChangePassPhrase - " + e.Message);
                throw;
            }
            catch (Exception e)
            {
                result.ChangeTo (e);
                TW ("Error in LogonAndChangePassPhrase - " + e.Message);
                throw;
            }
            TWL ("LogonAndChangePassPhrase", result);

            return result;
        }

        /// <summary>
        /// Only the older logon service answers this query. With the passphrase login service it
        /// is looked up here, and m_LogonServiceInfo keeps the passphrase service's address.
        /// </summary>
        public GetPassphrasePolicyReply GetPassphrasePolicy (string sUser)
        {
            TWE ("GetPassphrasePolicy", "User = '" + sUser + "'");

            GetPassphrasePolicyReply result = null;
            try
            {
                // GetLogonService overwrites m_LogonServiceInfo with the older service's address.
                // The saved value is restored so that later logons still go to the passphrase
                // service, and only this call uses the older address.
                ServiceParameter logonServiceInfo = m_LogonServiceInfo;
                if (m_bPassphraseLogin)
                {
                    GetServiceResultArgs logonServiceResult = GetLogonService (m_sServer, m_iPort, m_bUseHttps, m_bUseStandardProxy);
                    m_LogonServiceInfo = logonServiceInfo;
                    logonServiceInfo = logonServiceResult.Service;
                }
                m_LogonService.Url = logonServiceInfo.URI;
                m_LogonService.Proxy = logonServiceInfo.Proxy;

                var getPassphrasePolicyRequest = new GetPassphrasePolicyRequest();
                getPassphrasePolicyRequest.userURI = sUser;

                result = m_LogonService.getPassphrasePolicy(getPassphrasePolicyRequest);
            }
            catch (WebException e)
            {
                TW ("Error in GetPassphrasePolicy - " + e.Message);
                throw;
            }
            catch (Exception e)
            {
                TW ("Error in GetPassphrasePolicy - " + e.Message);
                throw;
            }
            TWL ("GetPassphrasePolicy", result);

            return result;
        }

        /// <summary>
        /// The header carries the current statement, so it must be built just before a call, as
        /// LogonRenew_Elapsed does before asking for renewal.
        /// </summary>
        private  Siemens.Symphonia.Services.AuthenticationAuthorityWebService.SoapHeaderAuthentication CreateSoapHeaderAuthentication ()
        {
            Siemens.Symphonia.Services.AuthenticationAuthorityWebService.SoapHeaderAuthentication soapHeaderAuthentication = new Siemens.Symphonia.Services.AuthenticationAuthorityWebService.SoapHeaderAuthentication();
            soapHeaderAuthentication.Key = "AUTHN_STATEMENT";
            soapHeaderAuthentication.Value = AuthenticationStatement;
            return soapHeaderAuthentication;
        }

        /// <summary>
        /// Disposes of the shared timer and clears the field, so a later StartLogonRenewTimer
        /// creates a new one. It does nothing when no timer exists.
        /// </summary>
        internal void StopTimerLogonRenew ()
        {
            TWE ("StopTimerLogonRenew", null);
            if (m_tmrLogonRenew != null)
            {
                m_tmrLogonRenew.Stop ();
                m_tmrLogonRenew.Enabled = false;
                m_tmrLogonRenew.Elapsed -= new ElapsedEventHandler (LogonRenew_Elapsed);
                m_tmrLogonRenew.Dispose ();
                m_tmrLogonRenew = null;
            }
            TWL ("StopTimerLogonRenew", null);
        }

        /// <summary>
        /// Runs on a timer thread. The counter decides between renewal and a full logon. For
        /// example, after a logon the counter is 1, nine successful renewals take it to 10, and the
        /// tenth tick logs on again and resets it to 1.
        /// </summary>
        private void LogonRenew_Elapsed (object sender, ElapsedEventArgs e)
        {
            try
            {
                TWE ("LogonRenew_Elapsed", null);
                if (m_tmrLogonRenew != null)
                {
                    // Turned off while the renewal runs, so a slow call does not overlap the next
                    // tick.
                    m_tmrLogonRenew.Enabled = false;
                }

                var statementRenewalRequest = new StatementRenewalRequest();

                if (m_iHoursLogonRenew > 9 || m_iHoursLogonRenew < 1)
                {
                    TWE ("LogonRenew_Elapsed", "m_iHoursLogonRenew > 9 will try a new logon");
                    TestLogonResultArgs sParameter;

                    if (m_bSingleSignOn)
                    {
                        TWE ("LogonRenew_Elapsed", "logon for SSO");
                        sParameter = Logon(false);
                        // The statement is set here because Logon stores it only on the first
                        // logon, and m_bFirstLogon is already false when the timer runs.
                        AuthenticationStatement = sParameter.AutenticationStatement;
                    }
                    else
                    {
                        TWE ("LogonRenew_Elapsed", "normal logon");
                        sParameter = Logon (m_sUserName, m_sPassword, false);
                        AuthenticationStatement = sParameter.AutenticationStatement;
                    }

                    TW ("New logon for user '" + m_sUserName + "' was got");

                    m_iHoursLogonRenew = 1;
                }
                else
                {
                    try
                    {
                        m_AuthenticationService.Url = m_AuthenticationServiceInfo.URI;
						m_AuthenticationService.Proxy = m_AuthenticationServiceInfo.Proxy;

                        m_AuthenticationService.SoapHeaderAuthenticationValue = this.CreateSoapHeaderAuthentication();

                        statementRenewalRequest.toBeRenewed = AuthenticationStatement;

                        var statementReply = m_AuthenticationService.renewStatement(statementRenewalRequest);
                        AuthenticationStatement = statementReply.authenticationStatement;

                        TW ("New Authentication statement for user '" + m_sUserName + "' was got - m_iHoursLogonRenew=" + m_iHoursLogonRenew.ToString());
                        m_iHoursLogonRenew++;
                    }
                    catch (Exception exc)
                    {
                        TW("Error in LogonRenew - " + exc.Message);

                        // If renewal fails, it logs on again with the stored user name and
                        // passphrase, or the Windows identity, and resets the counter to 1. An
                        // error from that logon reaches the outer handler.
                        if (m_bSingleSignOn)
                        {
                            AuthenticationStatement = Logon(false).AutenticationStatement;
                        }
                        else
                        {
                            TestLogonResultArgs sParameter = Logon(m_sUserName, m_sPassword, false);
                            AuthenticationStatement = sParameter.AutenticationStatement;
                        }

                        TW("User '" + m_sUserName + "' is logged in");
                        m_iHoursLogonRenew = 1;
                    }
                }
                if (m_tmrLogonRenew != null)
                {
                    TW ("Restart LogOnRenewTimer. Interval (ms): " + m_tmrLogonRenew.Interval.ToString ());
                    // Restores the normal interval, which the failure path may have cut to 30000
                    // ms.
                    m_tmrLogonRenew.Interval = m_iRenewTime;
                    m_tmrLogonRenew.Enabled = true;
                }
            }
            catch (Exception exc)
            {
                Failure.DoDevelopmentRequest (exc);
                if (m_tmrLogonRenew != null)
                {
                    TW ("LogonRenew failed, new Logon in (ms): 30000");
                    // After any failure that escapes, it retries in 30 seconds. The counter is set
                    // to 0 so that the retry does a full logon instead of a renewal.
                    m_tmrLogonRenew.Interval = 30000;
                    m_iHoursLogonRenew = 0;
                    m_tmrLogonRenew.Enabled = true;
                }
            }
            TWL ("LogonRenew_Elapsed", null);
        }

        /// <summary>
        /// Creates a new passphrase login client on each call and sets its timeout from the
        /// registry, with 15000 ms passed as the default. It stores the lookup result in
        /// m_LogonServiceInfo whenever discovery succeeds, even when no service was found.
        /// </summary>
        private GetServiceResultArgs GetPassphraseLoginService (string sServer, int iPort, bool bUseHttps, bool bUseStandardProxy)
        {
            TWE ("GetPassphraseLoginService", " Server = '" + sServer + "' - Port = '" + iPort.ToString () + "' - UseHttps = '" + bUseHttps.ToString () + "' - UseStandardProxy = '" + bUseStandardProxy.ToString () + "'");
            TW ("create instance of PassphraseLoginWebService");
            m_PassphraseLoginService = new PassphraseLogin_Service ();
            m_PassphraseLoginService.UserAgent = Service.UserAgent;
            m_PassphraseLoginService.Timeout = Registry.ReadInt32 (Registry.RegistryRoots.LocalMachine, "SOFTWARE\\Elmerio\\PridaLor", "SoapRequestTimeout", 15000, false);
            TW ("PassphraseLoginWebService instance created");
            m_sServicename = m_PassphraseLoginService.Url.Substring (m_PassphraseLoginService.Url.IndexOf ("://") + 3);
            m_sServicename = m_sServicename.Substring (m_sServicename.IndexOf ("/") + 1);

            GetServiceResultArgs result = m_serviceDiscovery.GetServiceSync (sServer, iPort, m_bUseHttps, bUseStandardProxy, m_sServicename, "");

            if (result.Successful)
            {
                m_LogonServiceInfo = result.Service;
            }

            TWL ("GetPassphraseLoginService", result);
            return result;
        }

        /// <summary>
        /// Same sequence as GetPassphraseLoginService, but for the older logon client.
        /// GetPassphrasePolicy relies on it creating m_LogonService and on it overwriting
        /// m_LogonServiceInfo.
        /// </summary>
        private GetServiceResultArgs GetLogonService (string sServer, int iPort, bool bUseHttps, bool bUseStandardProxy)
        {
            TWE ("GetLogonService", " Server = '" + sServer + "' - Port = '" + iPort.ToString () + "' - UseHttps = '" + bUseHttps.ToString () + "' - UseStandardProxy = '" + bUseStandardProxy.ToString () + "'");
            TW ("create instance of LogonWebService");
            m_LogonService = new Logon_Service ();
            m_LogonService.UserAgent = Service.UserAgent;
            m_LogonService.Timeout = Registry.ReadInt32 (Registry.RegistryRoots.LocalMachine, "SOFTWARE\\Elmerio\\PridaLor", "SoapRequestTimeout", 15000, false);
            TW ("LogonWebService instance created");
            m_sServicename = m_LogonService.Url.Substring (m_LogonService.Url.IndexOf ("://") + 3);
            m_sServicename = m_sServicename.Substring (m_sServicename.IndexOf ("/") + 1);

            GetServiceResultArgs result = m_serviceDiscovery.GetServiceSync (sServer, iPort, m_bUseHttps, bUseStandardProxy, m_sServicename, "");

            if (result.Successful)
            {
                m_LogonServiceInfo = result.Service;
            }

            TWL ("GetLogonService", result);
            return result;
        }

        /// <summary>
        /// Traces a method entry as "(E)", followed by the parameter text when there is any.
        /// </summary>
        private void TWE (string sName, string sParameters)
        {
            if (Trace.Active == false)
                return;

            if (String.IsNullOrEmpty (sParameters) == true)
            {
                TW(sName + " (E)");
            }
            else
            {
                TW(sName + " (E) - " + sParameters);
            }
        }

        /// <summary>
        /// Traces a method exit as "(L)", followed by the return value's ToString when it is not
        /// null.
        /// </summary>
        private void TWL(string sName, object oReturn)
        {
            if (Trace.Active == false)
                return;

            if (oReturn == null)
            {
                TW(sName + " (L)"  );
            }
            else
            {
                TW(sName + " (L) - Return = " + oReturn.ToString()  );
            }
        }

        /// <summary>
        /// Writes nothing unless tracing is active. Each line gets the class prefix and the "SYLOS"
        /// category.
        /// </summary>
        private void TW (string sText)
        {
            if (Trace.Active == false)
                return;

            Trace.WriteLine ("Services.LogonService - " + sText, "SYLOS");
        }

    }
}
