/*
 * Looks up contacts on the communications server by e-mail address, user ID, phone number or name,
 * and every lookup runs the same loop. Start must run first, so that the stored logon parameters
 * reach the base service. Before each request, PrepareServiceParameter makes sure a ServiceInfo is
 * held, and SetParameter points the web service at its URI and proxy and attaches the
 * authentication header. Each request carries the fixed decorator class and, when one is given,
 * the directory connector list. A request that throws is sent again only while GetServiceInfo,
 * told of the failure, reports it is not done.
 */
using System;
using System.Linq;
using Siemens.Symphonia.Services.ContactWebService;
using Siemens.Runtime;
using Siemens.Symphonia.Services;
using System.Collections.Concurrent;
using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.Diagnostics.Logging;

namespace Siemens.OptiClient.RemoteControlAdapter.Service
{
    /// <summary>
    /// Contact lookups against the communications server. Each find method repeats its call until
    /// the service answers, no service can be resolved, or the service lookup reports it is done, so a caller can block while
    /// the server is unreachable.
    /// </summary>
    public class ContactManagement : Siemens.Symphonia.Services.ContactService.ContactManagement, Siemens.Symphonia.Services.ContactService.IContactManagement
    {
        private static Siemens.Diagnostics.Logging.ILogger log = Siemens.Diagnostics.Logging.LoggerFactory.GetCurrentClassLogger("ACCAI");

        // Obtain Contactservice object
        Siemens.Symphonia.Services.ContactWebService.Contactservice_Service contactWebService;

        /// <summary>
        /// Put into decoratorClassOfContact of the ConnectionDTO in every request, whatever the
        /// lookup kind.
        /// </summary>
        private const string DECORATOR = "com.siemens.symphonia.contactservice.generated.interf.ExtendedContact";

        public ContactManagement()
        {
            // The find methods send through this reference, taken once at construction, while
            // SetParameter configures base.WebService before each request.
            contactWebService = base.WebService;
        }

        /// <summary>
        /// Hands the stored logon parameters to the base service and reports whether that was
        /// attempted without error; the find methods depend on the base service having been
        /// started.
        /// </summary>
        public bool Start()
        {
            try
            {
                Siemens.OptiClient.RemoteControlAdapter.Utils.UCLogonParams logonparams = Siemens.OptiClient.RemoteControlAdapter.Utils.UCLogonParams.getUCLogonParams();
                // With no logon parameters, base.Start is never called, a debug line is logged and
                // false is returned.
                if (logonparams != null)
                {
                    base.Start(logonparams.getServer(), logonparams.getPort(), logonparams.getUserId(), logonparams.getPassword(),
                        logonparams.getUseHttps(), logonparams.getUseStandardProxy(), logonparams.getSingleSignOn());
                    log.Debug("Successfully started PSS Contact Management Service.");
                    return true;
                }
                else
                {
                    log.Debug("Unable to start PSS Contact Management Service, logon parameters not avail.");
                }
            }
            catch (Exception ex)
            {
                // Any exception from reading the parameters or from base.Start is logged here and
                // becomes a false result rather than reaching the caller.
                log.Error("Error starting PSS Contact Management Service, Exception = ", ex);
            }
            return false;
        }     

        /// <summary>
        /// This function finds a contact via a specific contact email.
        /// </summary>
        /// <param name="email"></param>
        /// <param name="maxResults"></param>
        /// <param name="directoryConnectors"></param>
        /// <returns>Returns object decribing the result of the findContactByEmail service call.</returns>
        public Siemens.Symphonia.Services.ContactWebService.FindContactByEMailAddressReply findContactByEmail(string email, int maxResults, string[] directoryConnectors)
        {
            // Used only for the debug log: null connectors are written as the text Null, and for
            // example {"A", "B"} is written as A;B.
            string Dirs = "Null";
            if (directoryConnectors != null)
            {
                Dirs = String.Join(";", directoryConnectors);
            }

            log.Debug("Executing findContactByEmail(email = " + email + ", maxResults = " + maxResults + ", directoryConnectors = " + Dirs + ")");

            Siemens.Symphonia.Services.ContactWebService.FindContactByEMailAddressReply reply = null;

            // The name reads the other way round: the loop runs again while retry is false, so
            // setting it to true ends the loop.
            bool retry = false;
            do
            {
                try
                {
                    // Reset at the start of every pass; a pass where PrepareServiceParameter
                    // returns false ends the loop with no reply.
                    retry = false;

                    // When no service can be resolved, nothing is sent and the loop ends.
                    if (PrepareServiceParameter())
                    {
                        FindContactByEMailAddressRequest findContactByEMailAddressRequest = new FindContactByEMailAddressRequest();
                        ConnectionDTO connectionDTO = new ConnectionDTO();
                        connectionDTO.decoratorClassOfContact = DECORATOR;
                        // When the connectors are null, directoryConnectorList keeps whatever the
                        // new ConnectionDTO holds by default.
                        if (directoryConnectors != null)
                        {
                            connectionDTO.directoryConnectorList = directoryConnectors;
                        }
                        findContactByEMailAddressRequest.connectionParameter = connectionDTO;
                        findContactByEMailAddressRequest.EMailAddress = email; // email to find
                        findContactByEMailAddressRequest.maxResults = maxResults; // max number of results

                        // Sent through the reference captured in the constructor, after
                        // SetParameter has set the URL, proxy and header.
                        reply = contactWebService.findContactByEMailAddress(findContactByEMailAddressRequest);

                        // Once the call returns without throwing, the loop ends with whatever
                        // reply the service gave.
                        retry = true;
                    }
                    else
                    {
                        retry = true;
                    }
                }
                catch (Exception ex)
                {
                    // Only a throwing pass can repeat the loop: GetServiceInfo is told the attempt
                    // failed, and its Done decides. As long as it reports not done, the request is
                    // rebuilt and sent again, with no pause and no count of attempts.
                    retry = GetServiceInfo(new ServiceResultArgs(true)).Done;
                    log.Info("Received Exception executing findContactByEmail: " + (ex == null ? null : ex.ToString()));
                }
            } while (!retry);

            // Null when no service could be prepared, or when the first request threw and
            // GetServiceInfo then reported done.
            return reply;
        }

        public bool IsConnected
        {
            // Reads the connection flag kept by the base service.
            get { return Connected; }
        }

        /// <summary>
        /// The contacts of the e-mail address, as the contact card's callers ask for them.
        /// </summary>
        public BasicContactDTO[] FindContactByEmail(string email, int iMaxResults, string[] asDirectoryConnectors, bool bPrivate11)
        {
            Siemens.Symphonia.Services.ContactWebService.FindContactByEMailAddressReply reply = findContactByEmail(email, iMaxResults, asDirectoryConnectors);
            // A null reply from findContactByEmail gives null here, not an empty array.
            return reply == null ? null : reply.contactList;
        }

        /// <summary>
        /// This function finds a contact via sym user ID.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="maxResults"></param>
        /// <param name="directoryConnectors"></param>
        /// <returns>Returns object decribing the result of the findContactByUserId service call.</returns>
        public Siemens.Symphonia.Services.ContactWebService.FindContactBySymUserReply findContactByUserId(string userId, int maxResults, string[] directoryConnectors)
        {
            string Dirs = "Null";
            if (directoryConnectors != null)
            {
                Dirs = String.Join(";", directoryConnectors);
            }

            // The same null-to-"Null" and semicolon joining as in findContactByEmail feeds this
            // log line.
            log.Debug("Executing findContactByUserId(UserId = " + userId + ", maxResults = " + maxResults + ", directoryConnectors = " + Dirs + ")");

            Siemens.Symphonia.Services.ContactWebService.FindContactBySymUserReply reply = null;

            bool retry = false;
            do
            {
                try
                {
                    // Cleared on each pass so that only the branches below, or the catch, decide
                    // whether the loop ends.
                    retry = false;

                    if (PrepareServiceParameter())
                    {
                        FindContactBySymUserRequest findContactBySymUserRequest = new FindContactBySymUserRequest();
                        ConnectionDTO connectionDTO = new ConnectionDTO();
                        connectionDTO.decoratorClassOfContact = DECORATOR;
                        if (directoryConnectors != null)
                        {
                            connectionDTO.directoryConnectorList = directoryConnectors;
                        }
                        findContactBySymUserRequest.connectionParameter = connectionDTO;
                        findContactBySymUserRequest.symUser = userId; // Sym User ID
                        findContactBySymUserRequest.maxResults = maxResults; // max number of results

                        // Returning from this call ends the loop with its reply, as in
                        // findContactByEmail.
                        reply = contactWebService.findContactBySymUser(findContactBySymUserRequest);

                        retry = true;
                    }
                    else
                    {
                        retry = true;
                    }
                }
                catch (Exception ex)
                {
                    // A thrown call repeats the request only while GetServiceInfo, told of the
                    // failure, reports not done.
                    retry = GetServiceInfo(new ServiceResultArgs(true)).Done;
                    log.Info("Received Exception executing findContactByUserId: " + (ex == null ? null : ex.ToString()));
                }
            } while (!retry);

            // Null if the service could not be prepared or every attempt threw until
            // GetServiceInfo reported done.
            return reply;
        }

        /// <summary>
        /// This function finds a contact via a specific phone number.
        /// </summary>
        /// <param name="number"></param>
        /// <param name="maxResults"></param>
        /// <param name="directoryConnectors"></param>
        /// <returns>Returns object decribing the result of the findContactByNumber service call.</returns>
        public Siemens.Symphonia.Services.ContactWebService.FindContactByNumberReply findContactByNumber(string number, int maxResults, string[] directoryConnectors)
        {
            string Dirs = "Null";
            if (directoryConnectors != null)
            {
                Dirs = String.Join(";", directoryConnectors);
            }

            log.Debug("Executing findContactByNumber(Number = " + number + ", maxResults = " + maxResults + ", directoryConnectors = " + Dirs + ")");

            Siemens.Symphonia.Services.ContactWebService.FindContactByNumberReply reply = null;

            bool retry = false;
            do
            {
                try
                {
                    retry = false;

                    if (PrepareServiceParameter())
                    {
                        FindContactByNumberRequest findContactByNumberRequest = new FindContactByNumberRequest();
                        ConnectionDTO connectionDTO = new ConnectionDTO();
                        connectionDTO.decoratorClassOfContact = DECORATOR;
                        if (directoryConnectors != null)
                        {
                            connectionDTO.directoryConnectorList = directoryConnectors;
                        }
                        // The number is copied unchanged into value, normalizedValue and name; no
                        // normalizing happens here.
                        PhoneDTO phoneDTO = new PhoneDTO();
                        phoneDTO.value = number;
                        phoneDTO.normalizedValue = number;
                        phoneDTO.name = number;
                        findContactByNumberRequest.connectionParameter = connectionDTO;
                        findContactByNumberRequest.phoneNumber = phoneDTO;
                        findContactByNumberRequest.maxResults = maxResults; // max number of results

                        // Returning from this call ends the loop with its reply.
                        reply = contactWebService.findContactByNumber(findContactByNumberRequest);

                        retry = true;
                    }
                    else
                    {
                        retry = true;
                    }
                }
                catch (Exception ex)
                {
                    // Same rule as the other lookups: only a thrown call can repeat the request,
                    // and GetServiceInfo's Done decides whether it does.
                    retry = GetServiceInfo(new ServiceResultArgs(true)).Done;
                    log.Info("Received Exception executing findContactByNumber: " + (ex == null ? null : ex.ToString()));
                }
            } while (!retry);

            return reply;
        }

        /// <summary>
        /// This function finds a contact via givenname, middlename and lastname.
        /// </summary>
        /// <param name="givenName"></param>
        /// <param name="middleName"></param>
        /// <param name="lastName"></param>
        /// <param name="maxResults"></param>
        /// <param name="directoryConnectors"></param>
        /// <returns>Returns object decribing the result of the findContactByName service call.</returns>
        public Siemens.Symphonia.Services.ContactWebService.FindContactByNameReply findContactByName (string givenName, string middleName, string lastName, int maxResults, string[] directoryConnectors)
        {
            string Dirs = "Null";
            if (directoryConnectors != null)
            {
                Dirs = String.Join(";", directoryConnectors);
            }

            // All three name parts are logged and sent as given, null or empty ones included.
            log.Debug("Executing findContactByName(Given Name = " + givenName + ", Middle Name = " + middleName + ", Last Name = " + lastName + ", maxResults = " + maxResults + ", directoryConnectors = " + Dirs + ")");

            Siemens.Symphonia.Services.ContactWebService.FindContactByNameReply reply = null;

            bool retry = false;
            do
            {
                try
                {
                    retry = false;

                    if (PrepareServiceParameter())
                    {
                        FindContactByNameRequest findContactByNameRequest = new FindContactByNameRequest();
                        ConnectionDTO connectionDTO = new ConnectionDTO();
                        connectionDTO.decoratorClassOfContact = DECORATOR;
                        if (directoryConnectors != null)
                        {
                            connectionDTO.directoryConnectorList = directoryConnectors;
                        }
                        findContactByNameRequest.connectionParameter = connectionDTO;
                        findContactByNameRequest.maxResults = maxResults;
                        findContactByNameRequest.givenName = givenName;
                        findContactByNameRequest.middleName = middleName;
                        findContactByNameRequest.lastName = lastName;

                        // Returning from this call ends the loop with its reply.
                        reply = contactWebService.findContactByName(findContactByNameRequest);

                        retry = true;
                    }
                    else
                    {
                        retry = true;
                    }
                }
                catch (Exception ex)
                {
                    // A thrown call is retried only while GetServiceInfo, told of the failure,
                    // reports not done.
                    retry = GetServiceInfo(new ServiceResultArgs(true)).Done;
                    log.Info("Received Exception executing findContactByName: " + (ex == null ? null : ex.ToString()));
                }
            } while (!retry);

            return reply;
        }

        /// <summary>
        /// Returns true only when a ServiceInfo is available, either already held or obtained
        /// through GetServiceToUse, and the web service has been configured from it. A false result
        /// makes the caller stop and return no reply.
        /// </summary>
        private bool PrepareServiceParameter()
        {
            bool returnValue = false;
            // A ServiceInfo already held is reused as it is; GetServiceToUse is asked for one only
            // when none is held.
            if (ServiceInfo == null)
            {
                if (GetServiceToUse(null).Successful)
                {
                    // Runs only after GetServiceToUse reported success, since SetParameter reads
                    // ServiceInfo.
                    SetParameter();
                    returnValue = true;
                }
                else
                {
                    log.Debug("No Presence service available, reconnect for this service is started");
                    returnValue = false;
                }
            }
            else
            {
                // Runs on every call, so the URL, proxy, connection pool and header are applied
                // again before each request.
                SetParameter();
                returnValue = true;
            }
            return returnValue;
        }

        private void SetParameter()
        {
            // Reads ServiceInfo directly, so PrepareServiceParameter calls this only after finding
            // a ServiceInfo held or after GetServiceToUse succeeded.
            base.WebService.Url = ServiceInfo.URI;
            base.WebService.Proxy = ServiceInfo.Proxy;
            SetConnectionPool(ServiceInfo.URI);
            string authStatement = base.AuthenticationStatement;
            // With a null or empty statement the header property is not written, so any header set
            // on an earlier pass stays in place.
            if (!String.IsNullOrEmpty(authStatement))
            {
                WebService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication(authStatement);
            }
        }

        private SoapHeaderAuthentication CreateSoapHeaderAuthentication(string AuthenticationStatement)
        {
            // Puts the statement under the fixed key AUTHN_STATEMENT.
            return new SoapHeaderAuthentication()
            {
                Key = "AUTHN_STATEMENT",
                Value = AuthenticationStatement
            };
        }

        public override void OnConnectedChanged()
        {
            // Only forwards to the base class, with no added handling.
            base.OnConnectedChanged();
        }

        public override void OnConnectioStateChanged()
        {
            // Only forwards to the base class, with no added handling.
            base.OnConnectioStateChanged();
        }
    }
}
