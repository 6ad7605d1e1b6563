/*
 * Wraps a web service client proxy for a contact directory service and offers blocking lookups by
 * id, name, user identity, phone number and update id, plus asynchronous variants whose
 * completions are re-raised as this class's own events. The constructor sets the proxy timeout,
 * user agent and completion handlers, and Start initializes the base Service and applies the
 * selected endpoint through SetParameter. Every lookup first calls PrepareServiceParameter, which
 * selects an endpoint again when the base ServiceInfo has been cleared, then builds a request with
 * a ConnectionDTO and calls the proxy. Apart from thread aborts, which most lookups trace and
 * return from, an exception in the request step sets ServiceInfo to null, so the lookup reports no
 * result and the next call reselects. A private cache keyed by contact id is filled by one name
 * search and read by one id lookup when their bPrivate11 flag is set.
 */
namespace Siemens.Symphonia.Services.ContactService
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Symphonia.Services.ContactWebService;


	/// <summary>
	/// Class Service ContactManagement
	/// </summary>
	///
	/// Description:
	///    Instance used for the interaction with the compact contact Web service.
	/// <para>
	/// ETel (English translation): Instanz für das Zusammenspiel mit dem compact Contact Web Service.
	/// </para>
	/// <para>Project: UC Server</para>
	public class ContactManagement : Service
    {
        #region Members

        /// <summary>
        /// Property key sent in ConnectionDTO.properties by the two FindContactByName overloads,
        /// paired with m_iSoapRequestTimeout as a decimal string, so the service receives the same
        /// timeout that the proxy uses locally.
        /// </summary>
        private const string CLIENT_PROXY_TIMEOUT = "ClientProxyTimeout";


        /// <summary>
        /// Candidate endpoints used only by the parameterless GetServiceInfo, which removes the
        /// current endpoint from this list, refills the list from GetServiceInfosEx once it is
        /// empty and picks one entry at random.
        /// </summary>
        private List<ServiceParameter> m_listServices = new List<ServiceParameter>();
        /// <summary>
        /// One proxy instance shared by all lookups of this object; SetParameter rewrites its Url,
        /// Proxy and authentication header before each request, so callers working on the same
        /// ContactManagement share these settings.
        /// </summary>
        private ContactWebService.Contactservice_Service m_contactService;
        /// <summary>
        /// Service name taken from the proxy's default Url in the constructor; Start passes it to
        /// Init1, and GetServiceInfo passes it to GetServiceInfosEx when it refills the candidate
        /// list.
        /// </summary>
        private string m_sServiceName;
        /// <summary>
        /// Copy of the base ServiceInfo taken in Start, later replaced by the value
        /// GetServiceInfo(exception) returns after a failed request; the parameterless
        /// GetServiceInfo uses it to drop the current endpoint from m_listServices.
        /// </summary>
        private ServiceParameter m_ServiceInfo;
        /// <summary>
        /// Request timeout read once in the constructor; it is applied to the proxy Timeout and
        /// sent to the service as the ClientProxyTimeout property by the FindContactByName
        /// overloads.
        /// </summary>
        private int m_iSoapRequestTimeout;
        /// <summary>
        /// Contacts returned by FindContactByName when its bPrivate11 is true, keyed by contact id,
        /// with a later entry for the same id replacing the earlier one. It is read only by the
        /// three-argument FindContactByIdAndConnector when its bPrivate11 is true, and nothing here
        /// removes entries.
        /// </summary>
        private Dictionary<string, ContactWebService.BasicContactDTO> m_dictionaryCachePrivate = new Dictionary<string,ContactWebService.BasicContactDTO>();


        #endregion


        /// <summary>
        /// Ctor
        /// </summary>
        public ContactManagement()
        {
            // Reads the timeout from the LocalMachine registry hive, with 15000 passed as the
            // fallback argument. For example, when that fallback is used, both the proxy Timeout
            // and the ClientProxyTimeout property sent by the name searches become 15000.
            m_iSoapRequestTimeout = Siemens.Runtime.Registry.ReadInt32(Runtime.Registry.RegistryRoots.LocalMachine, @"SOFTWARE\Elmerio\PridaLor", @"SoapRequestTimeout", 15000);

            // Checking Trace.Active here avoids building the message when tracing is off; TW
            // checks it again, so this only saves the string concatenation.
            if (Siemens.Diagnostics.Trace.Active)
            {
                TW("ContactManagement ctor - SoapRequestTimeout: " + m_iSoapRequestTimeout);
            }

            // The proxy is created once and reused for the lifetime of this object; Start and
            // SetParameter later point it at the selected endpoint.
            m_contactService = new Siemens.Symphonia.Services.ContactWebService.Contactservice_Service();
            m_contactService.Timeout = m_iSoapRequestTimeout;
            m_contactService.UserAgent = Service.UserAgent;

            // Each proxy completion event goes to a private handler that re-raises it as the
            // matching public event with this object as sender. Only the id, name, number,
            // grouping and sharing completions are wired, so those are the asynchronous results a
            // subscriber can receive.
            m_contactService.findContactByIdCompleted += new ContactWebService.findContactByIdCompletedEventHandler(m_contactService_findContactByIdCompleted);
            m_contactService.findContactByNameCompleted += new ContactWebService.findContactByNameCompletedEventHandler(m_contactService_findContactByNameCompleted);
            m_contactService.findContactByNumberCompleted += new ContactWebService.findContactByNumberCompletedEventHandler(m_contactService_findContactByNumberCompleted);
            m_contactService.isGroupingAvailableCompleted += new ContactWebService.isGroupingAvailableCompletedEventHandler(m_contactService_isGroupingAvailableCompleted);
            m_contactService.isSharingAvailableCompleted += new ContactWebService.isSharingAvailableCompletedEventHandler(m_contactService_isSharingAvailableCompleted);
            // Taken from the default Url before Start runs, because Start hands this name to Init1
            // to find the service.
            m_sServiceName = Service.GetServiceNameFromUrl(m_contactService.Url);
        }

        /// <summary>
        /// Initializes the base Service with the connection settings, the service name from the
        /// constructor and an empty string, then applies the found endpoint to the proxy. The
        /// returned result comes from Init1 and is only changed when no service was found.
        /// </summary>
        public ServiceResultArgs Start(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn)
        {
            ServiceResultArgs serviceResult = Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, m_sServiceName, "");

            // Stored so that the parameterless GetServiceInfo can later exclude this endpoint when
            // it chooses another.
            m_ServiceInfo = base.ServiceInfo;

            if (m_ServiceInfo == null)
            {
                // With no endpoint applied, the base ServiceInfo is still null, so the next
                // lookup's PrepareServiceParameter tries GetServiceToUse before sending anything.
                serviceResult.ChangeTo("no service found", "reconnect is started");
            }
            else
            {
                // Applies URL, web proxy, connection pool and authentication header right away;
                // PrepareServiceParameter repeats this before each request.
                SetParameter();
            }


            return serviceResult;
        }


        /// <summary>
        /// Gives derived classes the shared proxy; the Url, Proxy and, when an authentication
        /// statement exists, the SOAP header set through it are overwritten by SetParameter on the
        /// next lookup.
        /// </summary>
        protected ContactWebService.Contactservice_Service WebService
        {
            get
            {
                return m_contactService;
            }
        }

        /// <summary>
        /// Handler if isSharingAvailable completed.
        /// </summary>
        /// <param name="sender">Sender as object</param>
        /// <param name="e">EventArgs as isSharingAvailableCompletedEventArgs</param>
        private void m_contactService_isSharingAvailableCompleted(object sender, ContactWebService.isSharingAvailableCompletedEventArgs e)
        {
            // Forwards the proxy's completion with this object as sender and the event args
            // unchanged; with no subscribers the result is dropped. The four handlers below follow
            // the same pattern for their operations.
            if (IsSharingAvailableCompleted != null)
            {
                IsSharingAvailableCompleted(this, e);
            }
        }

        /// <summary>
        /// Handler if isGroupingAvailable completed.
        /// </summary>
        /// <param name="sender">Sender as object</param>
        /// <param name="e">EventArgs as isGroupingAvailableCompletedEventArgs</param>
        private void m_contactService_isGroupingAvailableCompleted(object sender, ContactWebService.isGroupingAvailableCompletedEventArgs e)
        {
            if (IsGroupingAvailableCompleted != null)
            {
                IsGroupingAvailableCompleted(this, e);
            }
        }

        /// <summary>
        /// Handler if FindContactByNumberAsync completed.
        /// </summary>
        /// <param name="sender">Sender as object</param>
        /// <param name="e">EventArgs as findContactByNumberCompletedEventArgs</param>
        private void m_contactService_findContactByNumberCompleted(object sender, Siemens.Symphonia.Services.ContactWebService.findContactByNumberCompletedEventArgs e)
        {
            // Raised when the call started by FindContactByNumberAsync completes; subscribers of
            // FindContactByNumberCompleted get the proxy's event args as they are.
            if (FindContactByNumberCompleted != null)
            {
                FindContactByNumberCompleted(this, e);
            }
        }

        /// <summary>
        /// Handler if FindContactByName completed.
        /// </summary>
        /// <param name="sender">Sender as object</param>
        /// <param name="e">EventArgs as findContactByNameCompletedEventArgs</param>
        private void m_contactService_findContactByNameCompleted(object sender, Siemens.Symphonia.Services.ContactWebService.findContactByNameCompletedEventArgs e)
        {
            if (FindContactByNameCompleted != null)
            {
                FindContactByNameCompleted(this, e);
            }
        }

        /// <summary>
        /// Handler if FindContactById completed.
        /// </summary>
        /// <param name="sender">Sender as object</param>
        /// <param name="e">EventArgs as findContactByIdCompletedEventArgs</param>
        private void m_contactService_findContactByIdCompleted(object sender, Siemens.Symphonia.Services.ContactWebService.findContactByIdCompletedEventArgs e)
        {
            // Raised when the call started by FindContactByIdAsync completes and passed on to
            // FindContactByIdCompleted.
            if (FindContactByIdCompleted != null)
            {
                FindContactByIdCompleted(this, e);
            }
        }

        /// <summary>
        /// Selects an endpoint from m_listServices. It clears Connected, removes the endpoint held
        /// in m_ServiceInfo, refills the list from GetServiceInfosEx when it is empty, picks one
        /// entry and sets Connected again. The chosen value is only returned; this method assigns
        /// it to no field.
        /// </summary>
        private ServiceParameter GetServiceInfo()
        {
            ServiceParameter result = null;

            // Connected is cleared first and set again only after a candidate is picked, so an
            // exception during the refill leaves it false.
            base.Connected = false;

            if (m_ServiceInfo != null)
            {
                if (m_listServices.Contains(m_ServiceInfo))
                {
                    m_listServices.Remove(m_ServiceInfo);
                }
            }


            // The list is refilled only when it is empty, so candidates are used up one removal at
            // a time before the service is asked for a new list.
            if (m_listServices.Count < 1)
            {
                m_listServices.AddRange(GetServiceInfosEx(m_sServiceName, "").Services);
            }


            // Random choice among several candidates. For example, with three entries and
            // random.Next() returning 10, the index is 10 % 3 = 1, the second entry; Next() is
            // never negative, so the index lies in 0..Count-1.
            if (m_listServices.Count > 1)
            {
                // The seed is DateTime.Now.Ticks cast to int, which keeps only its low 32 bits; a
                // new generator is created on each call.
                Random random = new Random((int)DateTime.Now.Ticks);
                int selectedSrv = random.Next() % m_listServices.Count;

                result = m_listServices[selectedSrv];
                base.Connected = true;

                TW("service found and select on this server: " + result.URI);
            }
            else
            {
                // Reached with a single candidate; if the refill returned no services the list is
                // empty, and indexing element 0 throws ArgumentOutOfRangeException.
                result = m_listServices[0];
                base.Connected = true;
                TW("only one service found at this server: " + result.URI);
            }

            return result;
        }

        /// <summary>
        /// Builds the header from the current AuthenticationStatement; used by the lookups that
        /// assign the header again after PrepareServiceParameter.
        /// </summary>
        private SoapHeaderAuthentication CreateSoapHeaderAuthentication()
        {
            return CreateSoapHeaderAuthentication(AuthenticationStatement);
        }

        private SoapHeaderAuthentication CreateSoapHeaderAuthentication(string sAuthenticationStatement)
        {
            // The header is a key/value pair with the fixed key AUTHN_STATEMENT; the statement is
            // passed through unchanged, whatever string the caller gives.
            SoapHeaderAuthentication result = new SoapHeaderAuthentication();

            result.Key = "AUTHN_STATEMENT";
            result.Value = sAuthenticationStatement;

            return result;
        }

        /// <summary>
        /// Makes sure the proxy targets an endpoint before a request. If the base ServiceInfo is
        /// null, at start-up or after a failed request cleared it, GetServiceToUse(null) selects
        /// one and SetParameter applies it; otherwise the existing ServiceInfo is applied again. It
        /// returns false only when selection fails, and callers then skip the request and report no
        /// result.
        /// </summary>
        private bool PrepareServiceParameter()
        {
            bool result = false;

            if (ServiceInfo == null)
            {
                GetServiceResultArgs serviceParameter = GetServiceToUse(null);

                // SetParameter reads the base ServiceInfo, so this branch depends on
                // GetServiceToUse having set it whenever Successful is true.
                if (serviceParameter.Successful)
                {
                    SetParameter();
                    result = true;
                }
                else
                {
                    TW("no Contact service available, reconnect for this service is started");
                    result = false;
                }
            }
            else
            {
                SetParameter();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Applies the base ServiceInfo to the proxy: endpoint Url, web proxy, the connection pool
        /// for that URI and, if an authentication statement exists, a new SOAP header. When the
        /// statement is null or empty, the header from an earlier call stays on the proxy.
        /// ServiceInfo must be non-null when this runs.
        /// </summary>
        private void SetParameter()
        {
            m_contactService.Url = ServiceInfo.URI;
            m_contactService.Proxy = ServiceInfo.Proxy;

            SetConnectionPool(ServiceInfo.URI);

            String sAuthenticationStatement = AuthenticationStatement;
            if (!string.IsNullOrEmpty(sAuthenticationStatement))
            {
                m_contactService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication(sAuthenticationStatement);
            }
        }

        /// <summary>
        /// Blocking lookup by a ContactId; only contactId and directoryConnector are copied into a
        /// new request with the ExtendedContact decorator. It returns the reply's contactList, or
        /// null when no service is available, the call throws or the reply is null. With tracing
        /// on, a null contactID throws before the try; with tracing off it fails inside the try and
        /// is handled like a failed request.
        /// </summary>
        public Siemens.Symphonia.Services.ContactWebService.BasicContactDTO[] FindContactById1(Siemens.Symphonia.Services.ContactWebService.ContactId contactID)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                TWE("FindContactById", "Id = '" + contactID.contactId + "' Directory = '" + contactID.directoryConnector + "'");
            }


            Siemens.Symphonia.Services.ContactWebService.FindContactByIdReply cSResult = null;

            try
            {
                // When preparation fails the request is skipped, cSResult stays null and the
                // method returns null after a leave trace.
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter = new Symphonia.Services.ContactWebService.ConnectionDTO();
                    // The decorator class name selects the contact representation the service
                    // returns; the id, number and user identity lookups send ExtendedContact,
                    // while the two FindContactByName overloads send StandardContact.
                    connectionParameter.decoratorClassOfContact = "com.siemens.symphonia.contactservice.generated.interf.ExtendedContact";

                    Siemens.Symphonia.Services.ContactWebService.FindContactByIdRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactByIdRequest();
                    cFind.id = new Siemens.Symphonia.Services.ContactWebService.ContactId();
                    cFind.id.contactId = contactID.contactId;
                    cFind.connectionParameter = connectionParameter;
                    cFind.id.directoryConnector = contactID.directoryConnector;
                    cSResult = m_contactService.findContactById(cFind);
                }
            }
            catch (System.Threading.ThreadAbortException threadAbortException)
            {
                TWL("FindContactById ThreadAbortException", null);
                return null;
            }
            catch (Exception exception)
            {
                // A failure in the request step passes the exception to GetServiceInfo(exception)
                // and clears the base ServiceInfo, so the next call's PrepareServiceParameter
                // selects an endpoint again; cSResult stays null and the method returns null
                // below.
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }


            if (cSResult != null && cSResult.contactList != null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    try
                    {
                        Int32 iCount = cSResult.contactList.Length;

                        // The trace summary is the count followed by id=lastName pairs joined by
                        // commas. For example, contacts with ids 7 and 9 and last names A and B
                        // give "2 contacts were found = '7=A,9=B'".
                        StringBuilder sb = new StringBuilder("" + iCount + " contacts were found = '");

                        foreach (Siemens.Symphonia.Services.ContactWebService.BasicContactDTO contact in cSResult.contactList)
                        {
                            sb.Append(contact.id.contactId + "=" + contact.lastName);
                            sb.Append(",");
                        }
                        // The trailing comma is removed only when at least one contact was
                        // appended; an empty list gives "0 contacts were found = ''".
                        if (cSResult.contactList.Length > 0)
                        {
                            sb.Remove(sb.Length - 1, 1);
                        }
                        sb.Append("'");

                        TWL("FindContactById", sb);
                    }
                    catch (System.Threading.ThreadAbortException threadAbortException)
                    {
                        TWL("FindContactById ThreadAbortException", null);
                        return null;
                    }
                    catch (Exception exception)
                    {
                        // A failure while building the trace, such as a contact with a null id, is
                        // reported and traced but does not discard the reply, which is still
                        // returned below.
                        Diagnostics.Failure.DoDevelopmentRequest(exception, "FindContactById: Exception when trace");
                        TWL("FindContactById", "Exception when trace");
                    }
                }


                return cSResult.contactList;
            }
            else
            {
                TWL("FindContactById", null);


                // Both branches return null: the outer condition already failed, so either the
                // reply or its contactList is null, and the branches only tell these cases apart.
                if (cSResult == null)
                {
                    return null;
                }
                else
                {
                    return cSResult.contactList;
                }
            }
        }

        /// <summary>
        /// Beide Parameter muessen gefuellt sein
        /// </summary>
        public Siemens.Symphonia.Services.ContactWebService.BasicContactDTO[] FindContactByIdAndConnector(string sContactID, string sConnector)
        {
            // Unlike the other lookups, a failed PrepareServiceParameter here returns null at once
            // with a leave trace instead of falling through to the result checks.
            if (Siemens.Diagnostics.Trace.Active)
            {
                TWE("FindContactByIdAndConnector", "Id = [" + sContactID + "]");
            }


            Siemens.Symphonia.Services.ContactWebService.FindContactByIdReply cSResult = null;

            try
            {
                // Url, Proxy and the connection pool are set through PrepareServiceParameter.
                if (!PrepareServiceParameter())
                {
                    TWL("FindContactByIdAndConnector", null);
                    return null;
                }


                // SetParameter inside PrepareServiceParameter already installs a header from the
                // same statement when it is non-empty, so this builds a second header with equal
                // content.
                if (!String.IsNullOrEmpty(base.AuthenticationStatement))
                {
                    m_contactService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();
                }


                Siemens.Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter = new Symphonia.Services.ContactWebService.ConnectionDTO();
                connectionParameter.decoratorClassOfContact = "com.siemens.symphonia.contactservice.generated.interf.ExtendedContact";


                Siemens.Symphonia.Services.ContactWebService.FindContactByIdRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactByIdRequest();
                cFind.id = new Siemens.Symphonia.Services.ContactWebService.ContactId();
                cFind.id.contactId = sContactID;
                cFind.connectionParameter = connectionParameter;
                cFind.id.directoryConnector = sConnector;
                cSResult = m_contactService.findContactById(cFind);
            }
            catch (System.Threading.ThreadAbortException threadAbortException)
            {
                TWL("FindContactByIdAndConnector ThreadAbortException", null);
                return null;
            }
            catch (Exception exception)
            {
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }


            if (cSResult != null && cSResult.contactList != null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    try
                    {
                        Int32 iCount = cSResult.contactList.Length;

                        StringBuilder sb = new StringBuilder("" + iCount + " contacts were found = '");

                        foreach (Siemens.Symphonia.Services.ContactWebService.BasicContactDTO contact in cSResult.contactList)
                        {
                            sb.Append(contact.id.contactId + "=" + contact.lastName);
                            sb.Append(",");
                        }
                        if (cSResult.contactList.Length > 0)
                        {
                            sb.Remove(sb.Length - 1, 1);
                        }
                        sb.Append("'");

                        TWL("FindContactByIdAndConnector", sb);
                    }
                    catch (System.Threading.ThreadAbortException threadAbortException)
                    {
                        TWL("FindContactByIdAndConnector ThreadAbortException", null);
                        return null;
                    }
                    catch (Exception exception)
                    {
                        Diagnostics.Failure.DoDevelopmentRequest(exception, "FindContactByIdAndConnector: Exception when trace");
                        TWL("FindContactByIdAndConnector", "Exception when trace");
                    }
                }


                return cSResult.contactList;
            }
            else
            {
                TWL("FindContactByIdAndConnector", null);


                if (cSResult == null)
                {
                    return null;
                }
                else
                {
                    return cSResult.contactList;
                }
            }
        }

        /// <summary>
        /// Adds a cache shortcut: with bPrivate11 true and sContactId already cached by
        /// FindContactByName, a one-element array from the cache is returned without a service call
        /// or trace. Otherwise it works like the two-argument overload, except that a thread abort
        /// reaches the general catch, which clears ServiceInfo, and a failed preparation falls
        /// through to return null. A null sContactId with bPrivate11 true throws
        /// ArgumentNullException from the dictionary.
        /// </summary>
        public Siemens.Symphonia.Services.ContactWebService.BasicContactDTO[] FindContactByIdAndConnector(string sContactId, string sConnector, Boolean bPrivate11)
        {
            if (bPrivate11)
            {
                if (m_dictionaryCachePrivate.ContainsKey(sContactId))
                {
                    return new BasicContactDTO[] { m_dictionaryCachePrivate[sContactId] };
                }
            }
            if (Siemens.Diagnostics.Trace.Active)
            {
                TWE("FindContactByIdAndConnector", "ContactId = '" + sContactId + "' - Connector = '" + sConnector + "'");
            }


            Siemens.Symphonia.Services.ContactWebService.FindContactByIdReply cSResult = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter = new Symphonia.Services.ContactWebService.ConnectionDTO();
                    connectionParameter.decoratorClassOfContact = "com.siemens.symphonia.contactservice.generated.interf.ExtendedContact";

                    Siemens.Symphonia.Services.ContactWebService.FindContactByIdRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactByIdRequest();
                    cFind.id = new Siemens.Symphonia.Services.ContactWebService.ContactId();
                    cFind.id.contactId = sContactId;
                    cFind.connectionParameter = connectionParameter;
                    cFind.id.directoryConnector = sConnector;
                    cSResult = m_contactService.findContactById(cFind);
                }
            }
            catch (Exception exception)
            {
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }


            if (cSResult != null && cSResult.contactList != null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    try
                    {
                        Int32 iCount = cSResult.contactList.Length;

                        StringBuilder sb = new StringBuilder("" + iCount + " contacts were found = '");

                        foreach (Siemens.Symphonia.Services.ContactWebService.BasicContactDTO contact in cSResult.contactList)
                        {
                            sb.Append(contact.id.contactId + "=" + contact.lastName);
                            sb.Append(",");
                        }
                        if (cSResult.contactList.Length > 0)
                        {
                            sb.Remove(sb.Length - 1, 1);
                        }
                        sb.Append("'");

                        TWL("FindContactByIdAndConnector", sb);
                    }
                    catch (Exception exception)
                    {
                        Diagnostics.Failure.DoDevelopmentRequest(exception, "FindContactByIdAndConnector: Exception when trace");
                        TWL("FindContactByIdAndConnector", "Exception when trace");
                    }
                }


                return cSResult.contactList;
            }
            else
            {
                TWL("FindContactByIdAndConnector", null);


                if (cSResult == null)
                {
                    return null;
                }
                else
                {
                    return cSResult.contactList;
                }
            }
        }


        /// <summary>
        /// Starts the asynchronous id search; the reply arrives through the proxy's
        /// findContactByIdCompleted event and is re-raised as FindContactByIdCompleted. No
        /// directoryConnector is set on the request, and only exceptions thrown while starting the
        /// call reach the catch below.
        /// </summary>
        private void FindContactByIdAsync(string id, int iMaxResults)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("FindContactByIdAsync (E)", "SYCMS");
            }

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter = new Siemens.Symphonia.Services.ContactWebService.ConnectionDTO();
                    connectionParameter.decoratorClassOfContact = "com.siemens.symphonia.contactservice.generated.interf.ExtendedContact";

                    Siemens.Symphonia.Services.ContactWebService.FindContactByIdRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactByIdRequest();
                    cFind.id = new Siemens.Symphonia.Services.ContactWebService.ContactId();
                    cFind.id.contactId = id;
                    // Among the id requests only this one sets maxResults; the blocking id lookups
                    // leave it unset.
                    cFind.maxResults = iMaxResults;
                    cFind.connectionParameter = connectionParameter;
                    m_contactService.findContactByIdAsync(cFind);
                }
            }
            catch (Exception exception)
            {
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }

            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("FindContactByIdAsync (L)", "SYCMS");
            }
        }

        /// <summary>
        /// Name search that, with bPrivate11 true, also stores every returned contact in
        /// m_dictionaryCachePrivate for the three-argument FindContactByIdAndConnector. The
        /// directory connector list and the timeout property are sent with the StandardContact
        /// decorator. All result handling sits in a try whose catch reports a development request
        /// and returns null, so a failure while caching, such as a contact with a null id, makes
        /// the method return null.
        /// </summary>
        public BasicContactDTO[] FindContactByName(string givenName, string middleName, string lastName, int iMaxResults, string[] asDirectoryConnectors, bool bPrivate11)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                TWE("FindContactByName", "GivenName = '" + givenName + "' - MiddleName = '" + middleName + "' - LastName = '" + lastName + "' - MaxResults = " + iMaxResults);
            }


            FindContactByNameReply cSResult = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter = new Symphonia.Services.ContactWebService.ConnectionDTO();
                    connectionParameter.decoratorClassOfContact = "com.siemens.symphonia.contactservice.generated.interf.StandardContact";
                    connectionParameter.directoryConnectorList = asDirectoryConnectors;
                    // One property is sent: ClientProxyTimeout with the local timeout as text. For
                    // example, a timeout of 15000 is sent as "15000".
                    connectionParameter.properties = new Property[] { new Property() };
                    connectionParameter.properties[0].key = CLIENT_PROXY_TIMEOUT;
                    connectionParameter.properties[0].value = m_iSoapRequestTimeout.ToString();


                    Siemens.Symphonia.Services.ContactWebService.FindContactByNameRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactByNameRequest();
                    cFind.givenName = givenName;
                    cFind.middleName = middleName;
                    cFind.lastName = lastName;
                    cFind.maxResults = iMaxResults;

                    cFind.connectionParameter = connectionParameter;
                    cSResult = m_contactService.findContactByName(cFind);
                }
            }
            catch (System.Threading.ThreadAbortException threadAbortException)
            {
                TWL("FindContactByName ThreadAbortException", null);
                return null;
            }
            catch (Exception exception)
            {
                if (!(exception is System.Threading.ThreadAbortException))
                {
                    m_ServiceInfo = this.GetServiceInfo(exception);
                }
                ServiceInfo = null;
            }

            try
            {
                if (cSResult != null && cSResult.contactList != null)
                {
                    if (bPrivate11)
                    {
                        foreach (Siemens.Symphonia.Services.ContactWebService.BasicContactDTO contact in cSResult.contactList)
                        {
                            // Insert or replace by contact id, so the cache keeps the contact from
                            // the most recent reply that contained that id; Add alone would throw
                            // on an id that is already present.
                            if (m_dictionaryCachePrivate.ContainsKey(contact.id.contactId))
                            {
                                m_dictionaryCachePrivate[contact.id.contactId] = contact;
                            }
                            else
                            {
                                m_dictionaryCachePrivate.Add(contact.id.contactId, contact);
                            }
                        }
                    }

                    if (Siemens.Diagnostics.Trace.Active)
                    {
                        try
                        {
                            Int32 iCount = cSResult.contactList.Length;

                            StringBuilder sb = new StringBuilder("" + iCount + " contacts were found = '");

                            foreach (Siemens.Symphonia.Services.ContactWebService.BasicContactDTO contact in cSResult.contactList)
                            {
                                sb.Append(contact.id.contactId + "=" + contact.lastName);
                                sb.Append(",");
                            }
                            if (cSResult.contactList.Length > 0)
                            {
                                sb.Remove(sb.Length - 1, 1);
                            }
                            sb.Append("'");

                            TWL("FindContactByName", sb);
                        }
                        catch (System.Threading.ThreadAbortException threadAbortException)
                        {
                            TWL("FindContactByName ThreadAbortException", null);
                            return null;
                        }
                        catch (Exception exception)
                        {
                            Diagnostics.Failure.DoDevelopmentRequest(exception, "FindContactByName: Exception when trace");
                            TWL("FindContactByName", "Exception when trace");
                        }
                    }


                    return cSResult.contactList;
                }
                else
                {
                    TWL("FindContactByName", null);

                    if (cSResult == null)
                    {
                        return null;
                    }
                    else
                    {
                        return cSResult.contactList;
                    }
                }
            }
            catch (Exception oException)
            {
                // Any exception from caching, from the trace path outside its own try, or from the
                // result checks ends here and yields null; this catch does not clear ServiceInfo.
                Siemens.Diagnostics.Failure.DoDevelopmentRequest(oException, "FindContactByName");

                return null;
            }
        }


        /// <summary>
        /// The same name search without the cache; it also assigns the authentication header again
        /// after PrepareServiceParameter. There is no outer catch around the result handling, which
        /// here consists only of null checks and a guarded trace.
        /// </summary>
        public BasicContactDTO[] FindContactByName(string givenName, string middleName, string lastName, int iMaxResults, string[] sDirectoryConnectors)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                TWE("FindContactByName", "GivenName = '" + givenName + "' - MiddleName = '" + middleName + "' - LastName = '" + lastName + "' - MaxResults = " + iMaxResults);
            }


            FindContactByNameReply cSResult = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    if (!String.IsNullOrEmpty(base.AuthenticationStatement))
                    {
                        m_contactService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();
                    }

                    Siemens.Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter = new Symphonia.Services.ContactWebService.ConnectionDTO();
                    connectionParameter.decoratorClassOfContact = "com.siemens.symphonia.contactservice.generated.interf.StandardContact";
                    connectionParameter.directoryConnectorList = sDirectoryConnectors;
                    connectionParameter.properties = new Property[] { new Property() };
                    connectionParameter.properties[0].key = CLIENT_PROXY_TIMEOUT;
                    connectionParameter.properties[0].value = m_iSoapRequestTimeout.ToString();


                    Siemens.Symphonia.Services.ContactWebService.FindContactByNameRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactByNameRequest();
                    cFind.givenName = givenName;
                    cFind.middleName = middleName;
                    cFind.lastName = lastName;
                    cFind.maxResults = iMaxResults;

                    cFind.connectionParameter = connectionParameter;
                    cSResult = m_contactService.findContactByName(cFind);
                }
            }
            catch (System.Threading.ThreadAbortException threadAbortException)
            {
                TWL("FindContactByName ThreadAbortException", null);
                return null;
            }
            catch (Exception exception)
            {
                if (!(exception is System.Threading.ThreadAbortException))
                {
                    m_ServiceInfo = this.GetServiceInfo(exception);
                }
                ServiceInfo = null;
            }


            if (cSResult != null && cSResult.contactList != null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    try
                    {
                        Int32 iCount = cSResult.contactList.Length;

                        StringBuilder sb = new StringBuilder("" + iCount + " contacts were found = '");

                        foreach (Siemens.Symphonia.Services.ContactWebService.BasicContactDTO contact in cSResult.contactList)
                        {
                            sb.Append(contact.id.contactId + "=" + contact.lastName);
                            sb.Append(",");
                        }
                        if (cSResult.contactList.Length > 0)
                        {
                            sb.Remove(sb.Length - 1, 1);
                        }
                        sb.Append("'");

                        TWL("FindContactByName", sb);
                    }
                    catch (System.Threading.ThreadAbortException threadAbortException)
                    {
                        TWL("FindContactByName ThreadAbortException", null);
                        return null;
                    }
                    catch (Exception exception)
                    {
                        Diagnostics.Failure.DoDevelopmentRequest(exception, "FindContactByName: Exception when trace");
                        TWL("FindContactByName", "Exception when trace");
                    }
                }


                return cSResult.contactList;
            }
            else
            {
                TWL("FindContactByName", null);


                if (cSResult == null)
                {
                    return null;
                }
                else
                {
                    return cSResult.contactList;
                }
            }
        }

        /// <summary>
        /// Name search across a caller-supplied list of directory connectors, with the
        /// ExtendedContact decorator and no timeout property. The list is converted with ToArray
        /// inside the try, so a null list throws there, is handled like a failed request, clears
        /// ServiceInfo and yields null.
        /// </summary>
        public BasicContactDTO[] FindContactByNameAndConnector(string givenName, string middleName, string lastName, int iMaxResults, List<string> sDirectoryConnectorList)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                TWE("FindContactByNameAndConnector", "GivenName = '" + givenName + "' - MiddleName = '" + middleName + "' - LastName = '" + lastName + "' - MaxResults = " + iMaxResults);
            }


            FindContactByNameReply cSResult = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    if (!String.IsNullOrEmpty(base.AuthenticationStatement))
                    {
                        m_contactService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();
                    }

                    Siemens.Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter = new Symphonia.Services.ContactWebService.ConnectionDTO();
                    connectionParameter.decoratorClassOfContact = "com.siemens.symphonia.contactservice.generated.interf.ExtendedContact";
                    connectionParameter.directoryConnectorList = sDirectoryConnectorList.ToArray();


                    Siemens.Symphonia.Services.ContactWebService.FindContactByNameRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactByNameRequest();
                    cFind.givenName = givenName;
                    cFind.middleName = middleName;
                    cFind.lastName = lastName;
                    cFind.maxResults = iMaxResults;
                    cFind.connectionParameter = connectionParameter;
                    cSResult = m_contactService.findContactByName(cFind);
                }
            }
            catch (System.Threading.ThreadAbortException threadAbortException)
            {
                TWL("FindContactByNameAndConmnector ThreadAbortException", null);
                return null;
            }
            catch (Exception exception)
            {
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }


            if (cSResult != null && cSResult.contactList != null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    try
                    {
                        Int32 iCount = cSResult.contactList.Length;

                        StringBuilder sb = new StringBuilder("" + iCount + " contacts were found = '");

                        foreach (Siemens.Symphonia.Services.ContactWebService.BasicContactDTO contact in cSResult.contactList)
                        {
                            sb.Append(contact.id.contactId + "=" + contact.lastName);
                            sb.Append(",");
                        }
                        if (cSResult.contactList.Length > 0)
                        {
                            sb.Remove(sb.Length - 1, 1);
                        }
                        sb.Append("'");

                        TWL("FindContactByNameAndConmnector", sb);
                    }
                    catch (System.Threading.ThreadAbortException threadAbortException)
                    {
                        TWL("FindContactByNameAndConmnector ThreadAbortException", null);
                        return null;
                    }
                    catch (Exception exception)
                    {
                        Diagnostics.Failure.DoDevelopmentRequest(exception, "FindContactByNameAndConmnector: Exception when trace");
                        TWL("FindContactByNameAndConmnector", "Exception when trace");
                    }
                }


                return cSResult.contactList;
            }
            else
            {
                TWL("FindContactByNameAndConmnector", null);


                if (cSResult == null)
                {
                    return null;
                }
                else
                {
                    return cSResult.contactList;
                }
            }
        }


        /// <summary>
        /// Sends the same request as FindContactByNameAndConnector but does not assign the header
        /// again; it relies on SetParameter having installed it during PrepareServiceParameter.
        /// </summary>
        public BasicContactDTO[] FindContactByNameAndConnector1(string givenName, string middleName, string lastName, int iMaxResults, List<string> sDirectoryConnectorList)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                TWE("FindContactByNameAndConnector1", "GivenName = '" + givenName + "' - MiddleName = '" + middleName + "' - LastName = '" + lastName + "' - MaxResults = " + iMaxResults);
            }


            FindContactByNameReply cSResult = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter = new Symphonia.Services.ContactWebService.ConnectionDTO();
                    connectionParameter.decoratorClassOfContact = "com.siemens.symphonia.contactservice.generated.interf.ExtendedContact";
                    connectionParameter.directoryConnectorList = sDirectoryConnectorList.ToArray();

                    Siemens.Symphonia.Services.ContactWebService.FindContactByNameRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactByNameRequest();
                    cFind.givenName = givenName;
                    cFind.middleName = middleName;
                    cFind.lastName = lastName;
                    cFind.maxResults = iMaxResults;
                    cFind.connectionParameter = connectionParameter;
                    cSResult = m_contactService.findContactByName(cFind);
                }
            }
            catch (System.Threading.ThreadAbortException threadAbortException)
            {
                TWL("FindContactByNameAndConmnector1 ThreadAbortException", null);
                return null;
            }
            catch (Exception exception)
            {
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }


            if (cSResult != null && cSResult.contactList != null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    try
                    {
                        Int32 iCount = cSResult.contactList.Length;

                        StringBuilder sb = new StringBuilder("" + iCount + " contacts were found = '");

                        foreach (Siemens.Symphonia.Services.ContactWebService.BasicContactDTO contact in cSResult.contactList)
                        {
                            sb.Append(contact.id.contactId + "=" + contact.lastName);
                            sb.Append(",");
                        }
                        if (cSResult.contactList.Length > 0)
                        {
                            sb.Remove(sb.Length - 1, 1);
                        }
                        sb.Append("'");

                        TWL("FindContactByNameAndConmnector1", sb);
                    }
                    catch (System.Threading.ThreadAbortException threadAbortException)
                    {
                        TWL("FindContactByNameAndConmnector1 ThreadAbortException", null);
                        return null;
                    }
                    catch (Exception exception)
                    {
                        Diagnostics.Failure.DoDevelopmentRequest(exception, "FindContactByNameAndConmnector1: Exception when trace");
                        TWL("FindContactByNameAndConmnector1", "Exception when trace");
                    }
                }


                return cSResult.contactList;
            }
            else
            {
                TWL("FindContactByNameAndConmnector1", null);


                if (cSResult == null)
                {
                    return null;
                }
                else
                {
                    return cSResult.contactList;
                }
            }
        }


        /// <summary>
        /// Starts an asynchronous name search whose result arrives through
        /// FindContactByNameCompleted; the request carries no directory connector list and no
        /// timeout property.
        /// </summary>
        private void FindContactByNameAsync(string givenName, string middleName, string lastName, int iMaxResults)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("FindContactByNameAsync (E)", "SYCMS");
            }

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter = new Siemens.Symphonia.Services.ContactWebService.ConnectionDTO();
                    connectionParameter.decoratorClassOfContact = "com.siemens.symphonia.contactservice.generated.interf.ExtendedContact";

                    Siemens.Symphonia.Services.ContactWebService.FindContactByNameRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactByNameRequest();
                    cFind.givenName = givenName;
                    cFind.middleName = middleName;
                    cFind.lastName = lastName;
                    cFind.maxResults = iMaxResults;
                    cFind.connectionParameter = connectionParameter;
                    m_contactService.findContactByNameAsync(cFind);
                }
            }
            catch (Exception exception)
            {
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }

            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("FindContactByNameAsync (L)", "SYCMS");
            }
        }

        /// <summary>
        /// Looks up contacts by a user identity string in the single directory connector
        /// svc-globalcontactlist, and the reply's list is read from contacts rather than
        /// contactList. The format check only reports a development request; the query still runs.
        /// Exceptions outside the inner try, such as a null sSymUser failing at Contains, go to
        /// DoException and end at the final return null.
        /// </summary>
        public BasicContactDTO[] FindContactBySymUser(string sSymUser, int iMaxResults)
        {
            try
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    TWE("FindContactBySymUser", "SymUser = '" + sSymUser + "' - MaxResults = " + iMaxResults);
                }


                if (sSymUser.Contains(" ") || !sSymUser.Contains("@"))
                {
                    // For example, "user@host" passes, while "user host@x" and "userhost" both
                    // cause the report.
                    Siemens.Diagnostics.Failure.DoDevelopmentRequest("Parameter SymUser has not the format for SymUser. It contains blank or not a @");
                }


                FindContactBySymUserReply cSResult = null;

                try
                {
                    if (PrepareServiceParameter())
                    {
                        Siemens.Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter = new Symphonia.Services.ContactWebService.ConnectionDTO();
                        connectionParameter.decoratorClassOfContact = "com.siemens.symphonia.contactservice.generated.interf.ExtendedContact";
                        List<String> directoryConnectors = new List<string>();
                        // Blocking user identity lookups always search this one connector; callers
                        // cannot pass another.
                        directoryConnectors.Add("svc-globalcontactlist");
                        connectionParameter.directoryConnectorList = directoryConnectors.ToArray();

                        Siemens.Symphonia.Services.ContactWebService.FindContactBySymUserRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactBySymUserRequest();
                        cFind.symUser = sSymUser;
                        cFind.maxResults = iMaxResults;                        
                        cFind.connectionParameter = connectionParameter;
                        cSResult = m_contactService.findContactBySymUser(cFind);
                    }
                }
                catch (System.Threading.ThreadAbortException threadAbortException)
                {
                    TWL("FindContactBySymUser ThreadAbortException", null);
                    return null;
                }
                catch (Exception exception)
                {
                    m_ServiceInfo = this.GetServiceInfo(exception);
                    ServiceInfo = null;
                }


                if (cSResult != null && cSResult.contacts != null)
                {
                    if (Siemens.Diagnostics.Trace.Active)
                    {
                        try
                        {
                            Int32 iCount = cSResult.contacts.Length;

                            StringBuilder sb = new StringBuilder("" + iCount + " contacts were found = '");

                            foreach (Siemens.Symphonia.Services.ContactWebService.BasicContactDTO contact in cSResult.contacts)
                            {
                                sb.Append(contact.id.contactId + "=" + contact.lastName);
                                sb.Append(",");
                            }
                            if (cSResult.contacts.Length > 0)
                            {
                                sb.Remove(sb.Length - 1, 1);
                            }
                            sb.Append("'");

                            TWL("FindContactBySymUser", sb);
                        }
                        catch (Exception exception)
                        {
                            Diagnostics.Failure.DoDevelopmentRequest(exception, "FindContactBySymUser: Exception when trace");
                            TWL("FindContactBySymUser", "Exception when trace");
                        }
                    }


                    return cSResult.contacts;
                }
                else
                {
                    // Both branches return null, since either the reply or its contacts array is
                    // null here; they differ only in their trace text.
                    if (cSResult == null)
                    {
                        TWL("FindContactBySymUser", null);
                        return null;
                    }
                    else
                    {
                        TWL("FindContactBySymUser", "reply.contacts");
                        return cSResult.contacts;
                    }
                }
            }
            catch (System.Threading.ThreadAbortException threadAbortException)
            {
                TWL("FindContactBySymUser ThreadAbortException", null);
                return null;
            }
            catch (Exception exception)
            {
                Siemens.Diagnostics.Failure.DoException(exception);
            }


            return null;
        }

        /// <summary>
        /// Asynchronous form of FindContactBySymUser that sends no directory connector list. Its
        /// format check sits outside any try, so a null sSymUser throws NullReferenceException to
        /// the caller. No completion handler for this operation is wired in the constructor.
        /// </summary>
        private void FindContactBySymUserAsync(string sSymUser, int iMaxResults)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                TWE("FindContactBySymUserAsync", "SymUser = '" + sSymUser + "' - MaxResults = " + iMaxResults);
            }


            if (sSymUser.Contains(" ") || !sSymUser.Contains("@"))
            {
                Siemens.Diagnostics.Failure.DoDevelopmentRequest("Parameter SymUser has not the format for SymUser. It contains blank or not a @");
            }


            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter = new Siemens.Symphonia.Services.ContactWebService.ConnectionDTO();
                    connectionParameter.decoratorClassOfContact = "com.siemens.symphonia.contactservice.generated.interf.ExtendedContact";

                    Siemens.Symphonia.Services.ContactWebService.FindContactBySymUserRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactBySymUserRequest();
                    cFind.symUser = sSymUser;
                    cFind.maxResults = iMaxResults;                    
                    cFind.connectionParameter = connectionParameter;
                    m_contactService.findContactBySymUserAsync(cFind);
                }
            }
            catch (System.Threading.ThreadAbortException threadAbortException)
            {
                TW("FindContactBySymUserAsync ThreadAbortException");
            }
            catch (Exception exception)
            {
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }

            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("FindContactBySymUserAsync (L)", "SYCMS");
            }
        }

        /// <summary>
        /// Lookup by phone number that sends the PhoneDTO as given. The entry trace builds its text
        /// before any try and whether or not tracing is on, so a null dtoPhone throws
        /// NullReferenceException to the caller. Results follow the same null rules as the id
        /// lookups.
        /// </summary>
        public Siemens.Symphonia.Services.ContactWebService.BasicContactDTO[] FindContactByNumber(Siemens.Symphonia.Services.ContactWebService.PhoneDTO dtoPhone)
        {
            TWE("FindContactByNumber", "dtoPhone.NormalizedValue =  '" + dtoPhone.normalizedValue + "' - dtoPhone.Value = '" + dtoPhone.value + "'");


            Siemens.Symphonia.Services.ContactWebService.FindContactByNumberReply cSResult = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter = new Siemens.Symphonia.Services.ContactWebService.ConnectionDTO();
                    connectionParameter.decoratorClassOfContact = "com.siemens.symphonia.contactservice.generated.interf.ExtendedContact";

                    Siemens.Symphonia.Services.ContactWebService.FindContactByNumberRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactByNumberRequest();
                    cFind.phoneNumber = dtoPhone;
                    cFind.connectionParameter = connectionParameter;
                    cSResult = m_contactService.findContactByNumber(cFind);
                }
            }
            catch (System.Threading.ThreadAbortException threadAbortException)
            {
                TWL("FindContactByNumber ThreadAbortException", null);
                return null;
            }
            catch (Exception exception)
            {
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }


            if (cSResult != null && cSResult.contactList != null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    try
                    {
                        Int32 iCount = cSResult.contactList.Length;

                        StringBuilder sb = new StringBuilder("" + iCount + " contacts were found = '");

                        foreach (Siemens.Symphonia.Services.ContactWebService.BasicContactDTO contact in cSResult.contactList)
                        {
                            sb.Append(contact.id.contactId + "=" + contact.lastName);
                            sb.Append(",");
                        }
                        if (cSResult.contactList.Length > 0)
                        {
                            sb.Remove(sb.Length - 1, 1);
                        }
                        sb.Append("'");

                        TWL("FindContactByNumber", sb);
                    }
                    catch (System.Threading.ThreadAbortException threadAbortException)
                    {
                        TWL("FindContactByNumber ThreadAbortException", null);
                        return null;
                    }
                    catch (Exception exception)
                    {
                        Diagnostics.Failure.DoDevelopmentRequest(exception, "FindContactByNumber: Exception when trace");
                        TWL("FindContactByNumber", "Exception when trace");
                    }
                }


                return cSResult.contactList;
            }
            else
            {
                if (cSResult == null)
                {
                    TWL("FindContactByNumber", null);
                    return null;
                }
                else
                {
                    TWL("FindContactByNumber", "reply.contactLis");
                    return cSResult.contactList;
                }
            }
        }

        /// <summary>
        /// Number lookup restricted to caller-supplied directory connectors. A null phoneNumber
        /// throws at the entry trace, while a null list throws inside the try and is handled as a
        /// failed request.
        /// </summary>
        public Siemens.Symphonia.Services.ContactWebService.BasicContactDTO[] FindContactByNumberAndConnector(Siemens.Symphonia.Services.ContactWebService.PhoneDTO phoneNumber, List<string> sDirectoryConnectorList)
        {
            TWE("FindContactByNumberAndConnector", "phoneNumber.normalizedValue = " + phoneNumber.normalizedValue);


            Siemens.Symphonia.Services.ContactWebService.FindContactByNumberReply cSResult = null;

            try
            {
                if (PrepareServiceParameter())
                {

                    Siemens.Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter = new Symphonia.Services.ContactWebService.ConnectionDTO();
                    connectionParameter.decoratorClassOfContact = "com.siemens.symphonia.contactservice.generated.interf.ExtendedContact";
                    connectionParameter.directoryConnectorList = sDirectoryConnectorList.ToArray();

                    Siemens.Symphonia.Services.ContactWebService.FindContactByNumberRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactByNumberRequest();
                    cFind.phoneNumber = phoneNumber;
                    cFind.connectionParameter = connectionParameter;
                    cSResult = m_contactService.findContactByNumber(cFind);
                }
            }
            catch (System.Threading.ThreadAbortException threadAbortException)
            {
                TWL("FindContactByNumberAndConnector ThreadAbortException", null);
                return null;
            }
            catch (Exception exception)
            {
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }


            // The reply and its contactList are checked separately only to give each case its own
            // trace text; both return null.
            if (cSResult == null)
            {
                TWL("FindContactByNumberAndConnector", "reply == null");
                return null;
            }

            if (cSResult.contactList == null)
            {
                TWL("FindContactByNumberAndConnector", "reply.ContactList == null");
                return null;
            }

            if (Siemens.Diagnostics.Trace.Active)
            {
                try
                {
                    Int32 iCount = cSResult.contactList.Length;

                    StringBuilder sb = new StringBuilder("" + iCount + " contacts were found = '");

                    foreach (Siemens.Symphonia.Services.ContactWebService.BasicContactDTO contact in cSResult.contactList)
                    {
                        sb.Append(contact.id.contactId + "=" + contact.lastName);
                        sb.Append(",");
                    }
                    if (cSResult.contactList.Length > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                    }
                    sb.Append("'");

                    TWL("FindContactByNumberAndConnector", sb);
                }
                catch (System.Threading.ThreadAbortException threadAbortException)
                {
                    TWL("FindContactByNumberAndConnector ThreadAbortException", null);
                    return null;
                }
                catch (Exception exception)
                {
                    Diagnostics.Failure.DoDevelopmentRequest(exception, "FindContactByNumberAndConnector: Exception when trace");
                    TWL("FindContactByNumberAndConnector", "Exception when trace");
                }
            }


            return cSResult.contactList;
        }


        /// <summary>
        /// Starts an asynchronous number lookup whose result arrives through
        /// FindContactByNumberCompleted; a thread abort while starting it only writes a leave
        /// trace.
        /// </summary>
        private void FindContactByNumberAsync(Siemens.Symphonia.Services.ContactWebService.PhoneDTO phoneNumber)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("FindContactByNumberAsync (E)", "SYCMS");
            }

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter = new Siemens.Symphonia.Services.ContactWebService.ConnectionDTO();
                    connectionParameter.decoratorClassOfContact = "com.siemens.symphonia.contactservice.generated.interf.ExtendedContact";

                    Siemens.Symphonia.Services.ContactWebService.FindContactByNumberRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactByNumberRequest();
                    cFind.phoneNumber = phoneNumber;
                    cFind.connectionParameter = connectionParameter;
                    m_contactService.findContactByNumberAsync(cFind);
                }
            }
            catch (System.Threading.ThreadAbortException threadAbortException)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    Siemens.Diagnostics.Trace.WriteLine("FindContactByNumberAsync ThreadAbortException(L)", "SYCMS");
                }
                return;
            }
            catch (Exception exception)
            {
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }

            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("FindContactByNumberAsync (L)", "SYCMS");
            }
        }

        /// <summary>
        /// Asks the service for changes after updateId using a caller-built ConnectionDTO, which
        /// must not be null because the entry trace reads it outside any try. The whole reply is
        /// returned, so the caller gets the delta list together with its surrounding info. On
        /// failure the exception goes to CheckServiceInfo instead of GetServiceInfo, and
        /// m_ServiceInfo is left unchanged.
        /// </summary>
        public FindContactByUpdateIdReply FindContactByUpdateId(Symphonia.Services.ContactWebService.ConnectionDTO connectionParameter, Int64 updateId, Int32 maxResults)
        {
            TWE("FindContactByUpdateId", "Connectionparameter =  '" + connectionParameter.decoratorClassOfContact + "' - updateId = '" + updateId + "' - maxResults = '" + maxResults + "'");


            Siemens.Symphonia.Services.ContactWebService.FindContactByUpdateIdReply cSResult = null;

            // Starts as a failure and becomes successful only after the call returns, so
            // CheckServiceInfo receives it as a failure when the call throws.
            ServiceResultArgs serviceResult = new ServiceResultArgs(false);

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.ContactWebService.FindContactByUpdateIdRequest cFind = new Siemens.Symphonia.Services.ContactWebService.FindContactByUpdateIdRequest();
                    cFind.connectionParameter = connectionParameter;
                    cFind.maxResults = maxResults;
                    cFind.updateId = updateId;
                    cSResult = m_contactService.findContactByUpdateId(cFind);

                    serviceResult.ChangeTo(true);
                }
            }
            catch (System.Threading.ThreadAbortException threadAbortException)
            {
                TWL("FindContactByUpdateId ThreadAbortException", null);
                return null;
            }
            catch (Exception exception)
            {
                CheckServiceInfo(exception, serviceResult);
                ServiceInfo = null;
            }


            // A reply without contactsDeltaInfo or without a deltaList is treated as "nothing
            // found".
            if (cSResult == null || cSResult.contactsDeltaInfo == null || cSResult.contactsDeltaInfo.deltaList == null)
            {
                TWL("FindContactByUpdateId", null);
                return null;
            }
            else
            {
                // For example, a reply with 25 deltas writes the leave trace
                // "FindContactByUpdateId (L) - Return = 25".
                TWL("FindContactByUpdateId", cSResult.contactsDeltaInfo.deltaList.Length.ToString());
                return cSResult;
            }
        }

        /// <summary>
        /// Returns true only when a reply arrived and its groupingAvailable flag is set; a failed
        /// preparation or any exception, a thread abort included, yields false, and the exception
        /// also clears ServiceInfo.
        /// </summary>
        public bool IsGroupingAvailable()
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("IsGroupingAvailable (E)", "SYCMS");
            }

            Siemens.Symphonia.Services.ContactWebService.IsGroupingAvailableReply cSResult = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.ContactWebService.IsGroupingAvailableRequest cFind = new Siemens.Symphonia.Services.ContactWebService.IsGroupingAvailableRequest();
                    cSResult = m_contactService.isGroupingAvailable(cFind);
                }
            }
            catch (Exception exception)
            {
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }

            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("IsGroupingAvailable (L)", "SYCMS");
            }


            return cSResult != null && cSResult.groupingAvailable;
        }

        /// <summary>
        /// Starts the asynchronous check; the answer arrives through IsGroupingAvailableCompleted.
        /// </summary>
        private void IsGroupingAvailableAsync()
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("IsGroupingAvailableAsync (E)", "SYCMS");
            }

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.ContactWebService.IsGroupingAvailableRequest cFind = new Siemens.Symphonia.Services.ContactWebService.IsGroupingAvailableRequest();
                    m_contactService.isGroupingAvailableAsync(cFind);
                }
            }
            catch (Exception exception)
            {
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }

            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("IsGroupingAvailableAsync (L)", "SYCMS");
            }
        }

        /// <summary>
        /// Works like IsGroupingAvailable: false unless a reply arrived with sharingAvailable set,
        /// and any exception clears ServiceInfo.
        /// </summary>
        public bool IsSharingAvailable()
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("IsSharingAvailable (E)", "SYCMS");
            }

            Siemens.Symphonia.Services.ContactWebService.IsSharingAvailableReply cSResult = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.ContactWebService.IsSharingAvailableRequest cFind = new Siemens.Symphonia.Services.ContactWebService.IsSharingAvailableRequest();
                    cSResult = m_contactService.isSharingAvailable(cFind);
                }
            }
            catch (Exception exception)
            {
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }

            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("IsSharingAvailable (L)", "SYCMS");
            }


            return cSResult != null && cSResult.sharingAvailable;
        }

        /// <summary>
        /// Starts the asynchronous check; the answer arrives through IsSharingAvailableCompleted.
        /// </summary>
        private void IsSharingAvailableAsync()
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("IsSharingAvailableAsync (E)", "SYCMS");
            }

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.ContactWebService.IsSharingAvailableRequest cFind = new Siemens.Symphonia.Services.ContactWebService.IsSharingAvailableRequest();
                    m_contactService.isSharingAvailableAsync(cFind);
                }
            }
            catch (Exception exception)
            {
                m_ServiceInfo = this.GetServiceInfo(exception);
                ServiceInfo = null;
            }

            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("IsSharingAvailableAsync (L)", "SYCMS");
            }
        }

        /// <summary>
        /// Formats one contact as text: the display name, a presence line, one line per phone, fax,
        /// email and SIP address (or a placeholder when a list is null or empty), and finally the
        /// chat address.
        /// </summary>
        private static string ToText(Siemens.Symphonia.Services.ContactWebService.BasicContactDTO dtoContact)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(dtoContact.displayName);


            // The presence text has four outcomes. A property AppSpecificPresenceInfo with value
            // "1" marks presence; then an empty symIdentityOfContact turns that into NO SYMUSERID
            // FOR PRESENCE, while a set identity without presence gives NO PRESENCE FOR SYMUSER.
            // For example, a set identity with the property "1" keeps With Presence.
            String sPresence = "      No Presence";
            if (dtoContact.decoratorSpecificProperties != null)
            {
                foreach (Siemens.Symphonia.Services.ContactWebService.Property prop in dtoContact.decoratorSpecificProperties)
                {
                    // Any matching property with value "1" sets presence; a later property with
                    // another value does not reset it.
                    if (prop.key == "AppSpecificPresenceInfo")
                        if (prop.value.ToString() == "1")
                            sPresence = "      With Presence";
                }
            }
            // These checks compare against the exact padded literals, so the leading spaces must
            // stay identical to those in the assignments above.
            if (String.IsNullOrEmpty(dtoContact.symIdentityOfContact))
            {
                if (sPresence != "      No Presence")
                    sPresence = "      NO SYMUSERID FOR PRESENCE";
            }
            else
            {
                if (sPresence == "      No Presence")
                    sPresence = "      NO PRESENCE FOR SYMUSER";
            }
            sb.AppendLine(sPresence);

            if ((dtoContact.phoneList != null) && (dtoContact.phoneList.Length > 0))
            {
                foreach (Siemens.Symphonia.Services.ContactWebService.PhoneDTO dto in dtoContact.phoneList)
                {
                    // Each address prints as prefix.name=value(normalizedValue), for example "
                    // tel.office=100(+100)".
                    sb.AppendLine("   tel." + dto.name + "=" + dto.value + "(" + dto.normalizedValue + ")");
                }
            }
            else
            {
                sb.AppendLine("      no tel commaddrs");
            }

            if ((dtoContact.faxList != null) && (dtoContact.faxList.Length > 0))
            {
                foreach (Siemens.Symphonia.Services.ContactWebService.FaxDTO dto in dtoContact.faxList)
                {
                    sb.AppendLine("   fax." + dto.name + "=" + dto.value + "(" + dto.normalizedValue + ")");
                }
            }
            else
            {
                sb.AppendLine("      no fax commaddrs");
            }
            if ((dtoContact.emailList != null) && (dtoContact.emailList.Length > 0))
            {
                foreach (Siemens.Symphonia.Services.ContactWebService.EmailDTO dto in dtoContact.emailList)
                {
                    sb.AppendLine("   mailto." + dto.name + "=" + dto.value + "(" + dto.normalizedValue + ")");
                }
            }
            else
            {
                sb.AppendLine("      no mail commaddrs");
            }
            if ((dtoContact.sipList != null) && (dtoContact.sipList.Length > 0))
            {
                foreach (Siemens.Symphonia.Services.ContactWebService.SipDTO dto in dtoContact.sipList)
                {
                    sb.AppendLine("   sip." + dto.name + "=" + dto.value + "(" + dto.normalizedValue + ")");
                }
            }
            else
            {
                sb.AppendLine("      no sip commaddrs");
            }
            String sChat = "      no chat address";
            if (dtoContact.decoratorSpecificProperties != null)
            {
                foreach (Siemens.Symphonia.Services.ContactWebService.Property prop in dtoContact.decoratorSpecificProperties)
                {
                    // The last ImAddress property with a non-empty value wins; a null or empty one
                    // leaves the text already set.
                    if (prop.key == "ImAddress")
                        if (prop.value != null)
                            if (!String.IsNullOrEmpty(prop.value.ToString()))
                                sChat = "   chat=" + prop.value;
                }
            }
            sb.AppendLine(sChat);

            return sb.ToString();
        }

        /// <summary>
        /// Formats a group as its name followed by one indented line per member contact id, or a
        /// placeholder when it has none.
        /// </summary>
        private static string ToText(Siemens.Symphonia.Services.ContactWebService.ContactGroupDTO dtoGroup)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(dtoGroup.name);

            if ((dtoGroup.contactIds != null) && (dtoGroup.contactIds.Length > 0))
            {
                foreach (Siemens.Symphonia.Services.ContactWebService.ContactId contactID in dtoGroup.contactIds)
                {
                    sb.AppendLine("   " + contactID.contactId);
                }
            }
            else
            {
                sb.AppendLine("      no group members");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Entry trace: for names other than the three listed it first writes a SERVERAUFRUF line,
        /// then increments iCount and writes the name with E and the count, plus the parameters
        /// when present. For example, with iCount at 2, a FindContactByNumber entry writes
        /// "SERVERAUFRUF FindContactByNumber" and then "FindContactByNumber (E3) - ...", both with
        /// the TW prefix.
        /// </summary>
        private void TWE(string sName, string sParameters)
        {
            if (!Siemens.Diagnostics.Trace.Active)
                return;

            if (sName != "FindContactByName" && sName != "FindContactBySymUser" && sName != "GetContactGroupList")
            {
                TW("SERVERAUFRUF " + sName);
            }
            // Counts only entries made while tracing is active, since the method returns earlier
            // otherwise; the counter is shared by all entry traces of this instance and never
            // reset.
            iCount++;

            if (String.IsNullOrEmpty(sParameters))
            {
                TW(sName + " (E" + iCount + ")");
            }
            else
            {
                TW(sName + " (E" + iCount + ") - " + sParameters);
            }
        }
        /// <summary>
        /// Entry sequence number for TWE; it starts at 0, so the first traced entry reads E1.
        /// </summary>
        private int iCount = 0;

        /// <summary>
        /// Leave trace; oReturn is appended by string concatenation, so a StringBuilder contributes
        /// its text. For example, TWL("X", "reply == null") writes "X (L) - Return = reply ==
        /// null", and a null oReturn writes only "X (L)".
        /// </summary>
        private void TWL(string sName, Object oReturn)
        {
            if (!Siemens.Diagnostics.Trace.Active)
                return;

            if (oReturn == null)
            {
                TW(sName + " (L)");
            }
            else
            {
                TW(sName + " (L) - Return = " + oReturn);
            }
        }

        /// <summary>
        /// Lines written here get the ######## prefix and the SYCMS category; the direct
        /// Trace.WriteLine calls in the asynchronous and availability methods use the same category
        /// without the prefix.
        /// </summary>
        private void TW(string sText)
        {
            if (!Siemens.Diagnostics.Trace.Active)
                return;

            Siemens.Diagnostics.Trace.WriteLine("######## " + sText, "SYCMS");
        }

        /// <summary>
        /// Public completion events raised by the private handlers; subscribers receive this object
        /// as sender and the proxy's event args unchanged.
        /// </summary>
        public event ContactWebService.findContactByIdCompletedEventHandler FindContactByIdCompleted;
        public event ContactWebService.findContactByNameCompletedEventHandler FindContactByNameCompleted;
        public event ContactWebService.findContactByNumberCompletedEventHandler FindContactByNumberCompleted;
        public event ContactWebService.isGroupingAvailableCompletedEventHandler IsGroupingAvailableCompleted;
        public event ContactWebService.isSharingAvailableCompletedEventHandler IsSharingAvailableCompleted;
    }
}
