/*
 * Wraps one process-wide IxdefenServletConnector together with the user, contact, call-control and
 * client sub-connectors it hands out, and offers conference, presence, contact and configuration
 * calls on top of them. Login or LoginSSO must succeed first: either one builds the connector on
 * first use or after a server change, takes the sub-connectors from it, signs in and opens the web
 * socket. Each wrapper checks that its sub-connector is set, forwards the call, logs any exception
 * and falls back to null, false or String.Empty. Callers therefore see failure only through that
 * return value. The caller's user id and the available presence states are cached on the singleton
 * after the first successful fetch. GetAvailablePresenceStates is the one wrapper that does not
 * catch exceptions.
 */
using PridaLor.Logger;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading;

namespace PridaLor.Connector
{
    public sealed class ServletConnectorRequest
    {
        /// <summary>
        /// Passed, with _clientVersion, to every IxdefenServletConnector that Login or LoginSSO
        /// creates.
        /// </summary>
        private static readonly String _clientName = "Extensions4Outlook";
        /// <summary>
        /// Set once in the static constructor from the file version of the executing assembly's
        /// file.
        /// </summary>
        private static readonly String _clientVersion;
        private static readonly ServletConnectorRequest _request;


        /// <summary>
        /// Null until Login or LoginSSO creates it, and set back to null by Logout and by a server
        /// change. The handler and the sub-connector fields below are taken from it when it is
        /// created.
        /// </summary>
        private IxdefenServletConnector _connector;
        /// <summary>
        /// Built from the connector at login; IsLogged asks it for the session state.
        /// </summary>
        private ServletConnectorEventHandler _handler;
        private IUserConnector _userConnector;
        private IContactConnector _contactConnector;
        private ICallControlConnector _callControlConnector;
        private IClientConnector _clientConnector;
        /// <summary>
        /// Cache filled by GetAvailablePresenceStates. It is fetched again only when forced or when
        /// it holds nothing.
        /// </summary>
        private PresenceState[] availablePresenceStates;
        /// <summary>
        /// User id cached by GetMySystemUserString once a GetUser call has returned a user.
        /// </summary>
        private String ucuser;
        private LogDispatcher log = LogDispatcher.Instance;

        private ServletConnectorRequest() { }

        /// <summary>
        /// The static constructor creates the single instance before Instance is first read, and
        /// the private constructor keeps other code from creating more.
        /// </summary>
        static ServletConnectorRequest()
        {
            _request = new ServletConnectorRequest();
            _clientVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }

        public static ServletConnectorRequest Instance
        {
            get
            {
                return _request;
            }
        }

        /// <summary>
        /// Delegates to the event handler built at login. Returns false when no handler exists yet
        /// or when the handler throws, and logs the result in either case.
        /// </summary>
        public bool IsLogged()
        {
            bool success = false;

            try
            {
                if (_handler != null)
                {
                    success = _handler.IsLogged();
                }
                else
                {
                    log.warning("IsLogged failed: Handler is null");
                }
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.verbose("IsLogged: " + success);
            }
            return success;
        }

        /// <summary>
        /// Logs into the server with user id and password
        /// </summary>
        public bool Login(String serverAddress, String userId, String password, bool https, bool serverChanged)
        {
            log.verbose("Login (E)");
            bool success = false;

            try
            {
                // On a server change the old web socket is closed and the references are dropped,
                // so the block below builds a fresh connector for the new address. Any exception
                // from closing is ignored so the reset still takes place.
                if (serverChanged)
                {
                    try
                    {
                        _connector.CloseWebSocket();
                    }
                    catch { }

                    _connector = null;
                    _handler = null;
                    _userConnector = null;
                    _callControlConnector = null;
                    _clientConnector = null;
                }

                // Built once and reused across later logins to the same server. The handler and
                // the sub-connectors all come from this one connector.
                if (_connector == null)
                {
                    IxdefenServletConnector.SslProtocolsType sslProtocols;
                    // The test is exact equality. Only when the process allows exactly TLS 1.0,
                    // 1.1 and 1.2 are all three offered; any other setting, for example Tls12
                    // alone or Tls11 | Tls12, limits the connector to TLS 1.2.
                    if (ServicePointManager.SecurityProtocol == (SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12))
                        sslProtocols = IxdefenServletConnector.SslProtocolsType.Tls | IxdefenServletConnector.SslProtocolsType.Tls11 | IxdefenServletConnector.SslProtocolsType.Tls12;
                    else sslProtocols = IxdefenServletConnector.SslProtocolsType.Tls12;

                    _connector = new IxdefenServletConnector(userId, serverAddress, (https ? IxdefenServletConnector.EncryptionType.Ssl : IxdefenServletConnector.EncryptionType.NoEncryption), _clientName, _clientVersion, sslProtocols, 300L);
                    _handler = new ServletConnectorEventHandler(_connector);
                    _userConnector = _connector.GetUserConnector();
                    _contactConnector = _connector.GetContactConnector();
                    _callControlConnector = _connector.GetCallControlConnector();
                    _clientConnector = _connector.GetClientConnector();
                }
                // Authentication runs before the web socket opens. If it throws, the socket is not
                // opened and false is returned, but the connector built above is kept for the next
                // attempt.
                _connector.GetAuthenticationConnector().AuthenticateByPassword(userId, password);
                _connector.OpenWebSocket();

                log.debug("Login successfully performed");
                success = true;
            }
            catch (AuthorizationException)
            {
                // A rejected login is logged without exception details; any other failure logs the
                // full exception text below.
                log.error("Login was not authorized");
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.verbose("Login (L)");
            }

            return success;
        }

        /// <summary>
        /// Signs in without sending a password. The connector setup matches Login, except that the
        /// connector is constructed with an empty user id.
        /// </summary>
        public bool LoginSSO(String serverAddress, bool https, bool serverChanged)
        {
            log.debug("LoginSSO (E)");
            bool success = false;

            try
            {

                // Same server-change reset as in Login: closing errors are ignored and the
                // references are cleared.
                if (serverChanged)
                {
                    try
                    {
                        _connector.CloseWebSocket();
                    }
                    catch { }

                    _connector = null;
                    _handler = null;
                    _userConnector = null;
                    _callControlConnector = null;
                    _clientConnector = null;
                }


                if (_connector == null)
                {
                    IxdefenServletConnector.SslProtocolsType sslProtocols;
                    // Same exact-match TLS selection as in Login.
                    if (ServicePointManager.SecurityProtocol == (SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12))
                        sslProtocols = IxdefenServletConnector.SslProtocolsType.Tls | IxdefenServletConnector.SslProtocolsType.Tls11 | IxdefenServletConnector.SslProtocolsType.Tls12;
                    else sslProtocols = IxdefenServletConnector.SslProtocolsType.Tls12;

                    _connector = new IxdefenServletConnector("", serverAddress, (https ? IxdefenServletConnector.EncryptionType.Ssl : IxdefenServletConnector.EncryptionType.NoEncryption), _clientName, _clientVersion, sslProtocols, 300L);
                    _handler = new ServletConnectorEventHandler(_connector);
                    _userConnector = _connector.GetUserConnector();
                    _contactConnector = _connector.GetContactConnector();
                    _callControlConnector = _connector.GetCallControlConnector();
                    _clientConnector = _connector.GetClientConnector();
                }

                // The returned user is discarded. If this request throws, for instance with an
                // AuthorizationException, the web socket is not opened and false is returned.
                _userConnector.GetUser();
                _connector.OpenWebSocket();
                // The caller is held for 500 ms after the web socket opens, before success is
                // reported.
                Thread.Sleep(500);

                log.debug("Login SSO successfully performed");
                success = true;
            }
            catch (AuthorizationException)
            {
                log.error("Login was not authorized");
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("LoginSSO (L)");
            }

            return success;
        }

        /// <summary>
        /// Logs out the currently logged user
        /// </summary>
        public bool Logout()
        {
            log.debug("Logout (E)");
            bool success = false;

            try
            {
                // If the server logout or the web socket close throws, _connector stays set and
                // false is returned.
                if (_connector != null)
                {
                    _connector.GetAuthenticationConnector().Logout();
                    _connector.CloseWebSocket();

                    // With the connector cleared, the next Login or LoginSSO builds a new one.
                    _connector = null;

                    success = true;
                    log.debug("Logout successfully performed");
                }
                else
                {
                    log.error("Logout failed: Connector is null");
                }
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("Logout (L)");
            }
            return success;
        }



        /// <summary>
        /// Returns, if conferenceId is found, a conference with SnapshotType == Full
        /// </summary>
        /// <param name="conferenceId">The conference id</param>
        /// <returns>A conference with type Full</returns>
        public net.pridalor.clientapi.ServletConnector.proto.ConferenceData GetConferenceById(String conferenceId)
        {
            log.debug("GetConferenceById (E)");


            try
            {
                // Null is returned both when call control is unavailable and when the server call
                // throws. The finally block logs the exit line in every case, including after the
                // early return.
                if (_callControlConnector != null)
                {
                    return _callControlConnector.GetConferenceById(conferenceId, true);
                }
                else log.error("GetConferenceById: CallControl connector IS NULL.");
            }
            catch (IxdefenServletConnectorException oe)
            {
                log.error(oe.ToString());
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("GetConferenceById (L)");
            }



            return null;
        }


        /// <summary>
        /// Returns, if conferenceId is found, a conference with SnapshotType == Full
        /// </summary>
        /// <param name="conferenceId">The conference id</param>
        /// <returns>A conference with type Full</returns>
        public net.pridalor.clientapi.ServletConnector.proto.ConferenceData SnapshotConference(String conferenceId)
        {
            log.debug("SnapshotConference (E)");


            try
            {
                // Same pattern as GetConferenceById, through the SnapshotConference call. Null
                // again covers a missing connector and any error.
                if (_callControlConnector != null)
                {
                    return _callControlConnector.SnapshotConference(conferenceId, true);
                }
                else log.error("SnapshotConference: CallControl connector IS NULL.");
            }
            catch (IxdefenServletConnectorException oe)
            {
                log.error(oe.ToString());
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("SnapshotConference (L)");
            }



            return null;
        }

        /// <summary>
        /// Ruft alle Konferenzen ab die auf dem Server erstellt sind.
        /// </summary>
        /// <returns>Liste aller Konferenzen die auf dem Server erstellt sind.</returns>
        public List<net.pridalor.clientapi.ServletConnector.proto.ConferenceData> GetAllConferences()
        {
            log.debug("GetAllConferences (E)");

            try
            {
                // A null result means no call-control connector or an error, not an empty server
                // list.
                if (_callControlConnector != null)
                {
                    return _callControlConnector.GetAllConferences();
                }
                else log.error("GetAllConferences: CallControl connector IS NULL.");
            }
            catch (IxdefenServletConnectorException oe)
            {
                log.error(oe.ToString());
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("GetAllConferences (L)");
            }

            return null;
        }

        /// <summary>
        /// Returns the list of all scheduled conferences.
        /// </summary>
        public List<net.pridalor.clientapi.ServletConnector.proto.ConferenceData> GetScheduledConferences()
        {
            log.debug("GetScheduledConferences (E)");

            try
            {
                // As with GetAllConferences, null stands for a missing connector or a failed call.
                if (_callControlConnector != null)
                {
                    return _callControlConnector.GetScheduledConferences();
                }
                else log.error("GetScheduledConferences: CallControl connector IS NULL.");
            }
            catch (IxdefenServletConnectorException oe)
            {
                log.error(oe.ToString());
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("GetScheduledConferences (L)");
            }

            return null;
        }

        /// <summary>
        /// Erstellt eine neue Konferenz.
        /// </summary>
        /// <param name="conferenceData">Parameter für die zu erstellende Konferenz.</param>
        public net.pridalor.clientapi.ServletConnector.proto.ConferenceData CreateConference(net.pridalor.clientapi.ServletConnector.proto.ConferenceData conferenceData, bool preventEMailNotification = false)
        {
            log.debug("CreateConference (E)");

            try
            {
                // preventEMailNotification is forwarded unchanged. The conference as returned by
                // the server is passed back, or null on failure.
                if (_callControlConnector != null)
                {
                    return _callControlConnector.CreateConference(conferenceData, preventEMailNotification);
                }
                else log.error("CreateConference: CallControl connector IS NULL.");
            }
            catch (IxdefenServletConnectorException oe)
            {
                log.error(oe.ToString());
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("CreateConference (L)");
            }

            return null;
        }

        /// <summary>
        /// Aktualisiert die Konferenz.
        /// </summary>
        /// <param name="conferenceData">Parameter für die zu aktualisierende Konferenz.</param>
        public net.pridalor.clientapi.ServletConnector.proto.ConferenceData UpdateConference(net.pridalor.clientapi.ServletConnector.proto.ConferenceData conferenceData, bool preventEMailNotification = false)
        {
            log.debug("UpdateConference (E)");

            try
            {
                // Returns the server's version of the updated conference, or null when the
                // connector is missing or the call throws.
                if (_callControlConnector != null)
                {
                    return _callControlConnector.UpdateConference(conferenceData, preventEMailNotification);
                }
                else log.error("UpdateConference: CallControl connector IS NULL.");
            }
            catch (IxdefenServletConnectorException oe)
            {
                log.error(oe.ToString());
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("UpdateConference (L)");
            }

            return null;
        }



        public bool UpdateConferenceOccurance(String conferenceId, String recurrenceId, byte[] calendarData)
        {
            log.debug("UpdateConferenceOccurance (E)");
            bool success = false;

            try
            {
                // True is reported only when the call returns without throwing. The calendar bytes
                // are forwarded exactly as given.
                if (_callControlConnector != null)
                {
                    _callControlConnector.UpdateConferenceOccurance(conferenceId, recurrenceId, calendarData);
                    success = true;
                    log.debug("UpdateConferenceOccurance successfully performed");
                }
                else log.error("UpdateConferenceOccurance: CallControl connector IS NULL.");
            }
            catch (IxdefenServletConnectorException oe)
            {
                log.error(oe.ToString());
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("UpdateConferenceOccurance (L)");
            }

            return success;
        }

        /// <summary>
        /// Ruft den Link zu der fastviewer.exe ab
        /// </summary>
        /// <returns>link als String</returns>
        internal String GetFastviewerExecutableLink(String conferenceId)
        {
            log.debug("GetFastviewerExecutableLink (E)");

            try
            {
                // Unlike the conference getters, failure here yields String.Empty rather than
                // null. A missing connector is logged only at debug level.
                if (_callControlConnector != null)
                {
                    return _callControlConnector.GetFastviewerExecutableLink(conferenceId);
                }
                else
                {
                    log.debug("GetFastviewerExecutableLink: CallControl connector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException oe)
            {
                log.error(oe.ToString());
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("GetFastviewerExecutableLink (L)");
            }

            return String.Empty;
        }

        /// <summary>
        /// Löscht die angegebene Konferenz.
        /// </summary>
        /// <param name="conferenceId">Die ID der Konferenz.</param>
        public bool DeleteConference(String conferenceId)
        {
            log.debug("DeleteConference (E)");
            bool success = false;
            try
            {
                // Every exception, including IxdefenServletConnectorException, goes to the single
                // catch below and results in false.
                if (_callControlConnector != null)
                {
                    _callControlConnector.DeleteConference(conferenceId);
                    success = true;
                    log.debug("DeleteConference successfully performed");
                }
                else log.error("DeleteConference: CallControl connector IS NULL.");
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("DeleteConference (L)");
            }

            return success;
        }

        /// <summary>
        /// Löscht die angegebene Konferenz oder ein bestimmtes Vorkommen einer Serientermins.
        /// </summary>
        /// <param name="conferenceId">Die Konferenz-ID.</param>
        /// <param name="recurrenceId">Die Vorkommen-ID.</param>
        public bool DeleteConferenceOccurance(String conferenceId, String recurrenceId)
        {
            log.debug("DeleteConferenceOccurance (E)");
            bool success = false;

            try
            {
                // True only when the server call completes without an exception. A missing
                // connector or any failure gives false.
                if (_callControlConnector != null)
                {
                    _callControlConnector.DeleteConferenceOccurance(conferenceId, recurrenceId);
                    success = true;
                    log.debug("DeleteConferenceOccurance successfully performed");
                }
                else log.error("DeleteConferenceOccurance: CallControl connector IS NULL.");
            }
            catch (IxdefenServletConnectorException oe)
            {
                log.error(oe.ToString());
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("DeleteConferenceOccurance (L)");
            }

            return success;
        }

        /// <summary>
        /// Joins a conference as moderator.
        /// </summary>
        /// <param name="conferenceId">Die ID der Konferenz.</param>
        /// <returns>true if successful; false on error</returns>
        public bool JoinConference(String conferenceId)
        {
            log.debug("JoinConference (E)");
            bool success = false;

            try
            {
                // All failures, whatever their type, are caught by one handler and reported as
                // false.
                if (_callControlConnector != null)
                {
                    _callControlConnector.JoinConference(conferenceId);
                    success = true;
                    log.debug("JoinConference successfully performed");
                }
                else log.error("JoinConference: CallControl connector IS NULL.");
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("JoinConference (L)");
            }

            return success;
        }

        /// <summary>
        /// Adds a web conference to an existing conference
        /// </summary>
        /// <param name="conferenceId">Die ID der Konferenz.</param>
        /// <returns>true if successful; false on error</returns>
        public bool AddWebConference(String conferenceId)
        {
            log.debug("AddWebConference (E)");
            bool success = false;

            try
            {
                // Returns true only when the call completes. A missing connector or any exception
                // yields false.
                if (_callControlConnector != null)
                {
                    _callControlConnector.AddWebConference(conferenceId);
                    success = true;
                    log.debug("AddWebConference successfully performed");
                }
                else log.error("AddWebConference: CallControl connector IS NULL.");
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("AddWebConference (L)");
            }

            return success;
        }

        /// <summary>
        /// Gets the mail content for the conference
        /// </summary>
        /// <param name="conferenceId">The conference id</param>
        /// <param name="locales">The desired laguages</param>
        public net.pridalor.clientapi.ServletConnector.proto.MailContent GetMailContent(String conferenceId, string[] locales)
        {
            log.debug("GetMailContent (E)");

            try
            {
                if (_callControlConnector != null)
                {
                    // The locales array is passed through unchanged, with the second argument
                    // fixed to false on every call made from here.
                    return _callControlConnector.GetMailContent(conferenceId, false, locales);
                }
                else log.error("GetMailContent: CallControl connector IS NULL.");
            }
            catch (IxdefenServletConnectorException oe)
            {
                log.error(oe.ToString());
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("GetMailContent (L)");
            }



            return null;
        }


        public String GetEntranceGracePeriod()
        {
            log.debug("GetEntranceGracePeriod (E)");

            try
            {
                // The server returns this value as a string. String.Empty signals a missing
                // connector or an error, not a value from the server.
                if (_callControlConnector != null)
                {
                    return _callControlConnector.GetEntranceGracePeriod();
                }
                else
                {
                    log.debug("GetEntranceGracePeriod: CallControl connector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException oe)
            {
                log.error(oe.ToString());
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("GetEntranceGracePeriod (L)");
            }

            return string.Empty;
        }


        public String GetModeratedConferenceRequiresDialoutModerator()
        {
            log.debug("GetModeratedConferenceRequiresDialoutModerator (E)");

            try
            {
                // Same fallback as GetEntranceGracePeriod: String.Empty when the connector is
                // missing or the call fails.
                if (_callControlConnector != null)
                {
                    return _callControlConnector.GetModeratedConferenceRequiresDialoutModerator();
                }
                else
                {
                    log.debug("GetModeratedConferenceRequiresDialoutModerator: CallControl connector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException oe)
            {
                log.error(oe.ToString());
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("GetModeratedConferenceRequiresDialoutModerator (L)");
            }

            return string.Empty;
        }

        public Device[] GetDeviceList()
        {
            log.debug("GetDeviceList (E)");

            try
            {
                // Returns the device array from the user connector, or null when no user connector
                // exists yet or the call throws.
                if (_userConnector != null)
                {
                    return _userConnector.GetDeviceList();
                }
                else
                {
                    log.error("GetDeviceList: User connector IS NULL.");
                }
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("GetDeviceList (L)");
            }

            return null;
        }

        public User GetUser()
        {
            log.debug("GeUser (E)");

            try
            {
                // Null when the user connector is missing or the call throws.
                // GetMySystemUserString relies on that null to leave its cache empty.
                if (_userConnector != null)
                {
                    return _userConnector.GetUser();
                }
                else
                {
                    log.error("GetUser: User connector IS NULL.");
                }
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("GetUser (L)");
            }

            return null;
        }

        /// <summary>
        /// Returns the cached user id, fetching it through GetUser on first use. A null result from
        /// GetUser leaves the cache empty, so the next call tries again.
        /// </summary>
        public String GetMySystemUserString()
        {
            if (ucuser != null)
                return ucuser;
            else
            {
                try
                {
                    User u = GetUser();
                    if (u != null)
                    {
                        ucuser = u.UserId;
                        return ucuser;
                    }
                }
                catch (Exception e)
                {
                    ucuser = null;
                    log.error(e.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Ruft alle verfügbaren Präsenzzustände ab
        /// </summary>
        /// <param name="force">Wenn "force == false", dann wird der Zwischenspeicher verwendet (falls möglich)</param>
        public PresenceState[] GetAvailablePresenceStates(bool force)
        {
            // Fetches again when forced or when nothing usable is cached (null or zero states).
            // Without a user connector the current cache, possibly null, is returned unchanged.
            // Nothing is caught here, so a failing fetch propagates to the caller.
            if (force || availablePresenceStates == null || availablePresenceStates.Length < 1)
            {
                if (_userConnector != null)
                {
                    availablePresenceStates = _userConnector.GetAvailablePresenceStates();
                }
            }
            return availablePresenceStates;
        }

        public bool SetPresenceState(PresenceState userPresenceState)
        {
            log.debug("SetPresenceState (E)");
            bool success = false;

            try
            {
                if (_userConnector != null)
                {
                    bool stateFound = false;
                    // Checks the state against the cached list, fetching it on first use. Matching
                    // compares only UserPresence.State, and the caller's object, not the matched
                    // entry, is sent to the server.
                    foreach (PresenceState presenceState in GetAvailablePresenceStates(false))
                    {
                        if (presenceState.UserPresence.State == userPresenceState.UserPresence.State)
                        {
                            stateFound = true;
                            break;
                        }
                    }
                    if (stateFound)
                    {
                        _userConnector.SetPresenceState(userPresenceState);
                        success = true;
                        log.debug("SetPresenceState successfully performed");
                    }
                    else
                    {
                        log.error("SetPresenceState: presence state not found");
                    }
                }
                else
                {
                    log.error("SetPresenceState: User connector IS NULL.");
                }
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("SetPresenceState (L)");
            }

            return success;
        }

        public List<Contact> FindContactsByEmail(String email, List<String> connectorIds, List<String> properties, int limit, bool lookup = false)
        {
            log.debug("FindContactsByEmail (E)");

            try
            {
                // All arguments, including limit and lookup, are forwarded unchanged.
                if (_contactConnector != null)
                {
                    return _contactConnector.FindContactsByEmail(email, connectorIds, properties, limit, lookup);
                }
                else
                {
                    log.debug("FindContactsByEmail: Contact connector IS NULL.");

                }
            }
            catch (NoContentException)
            {
                // An empty result is logged only at debug level. The method still returns null,
                // the same value used for errors and for a missing connector.
                log.debug("FindContactsByEmail: returned NO CONTENT");
            }
            catch (IxdefenServletConnectorException oe)
            {
                log.error(oe.ToString());
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("FindContactsByEmail (L)");
            }

            return null;
        }

        public ConfigurationData GetConfiguration()
        {
            log.debug("GetConfiguration (E)");

            try
            {
                // Returns null when the client connector is missing or the call throws.
                if (_clientConnector != null)
                {
                    return _clientConnector.GetConfiguration();
                }
                else
                {
                    log.error("GetConfiguration: Client connector IS NULL.");
                }
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
            finally
            {
                log.debug("GetConfiguration (L)");
            }

            return null;
        }
    }
}
