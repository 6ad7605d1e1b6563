/*
 * Implements IConnector by forwarding each call to the ServletConnectorRequest singleton and
 * converting between its protocol objects and the application's DTOs with DataMapper. The class is
 * a process-wide singleton reached through Instance, so its two DataCache fields are shared by
 * every caller. Conference reads go through GetConferenceCache, which returns a cached
 * ConferenceData or fetches one and stores it; UpdateConference writes the server's reply back
 * into that cache. Contact lookups for telephone numbers are cached the same way, keyed by email.
 * Pipe-related members return fixed values or do nothing, and DirectServerConnection reports true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PridaLor.Connector.Dto;
using static PridaLor.Connector.Dto.PresenceManagement31;
using PridaLor.Logger;

namespace PridaLor.Connector
{
    public sealed class ServletConnector : IConnector
    {
        /// <summary>
        /// Created when the type is initialized; with the private constructor this is the only
        /// instance, and Instance returns it.
        /// </summary>
        private static readonly ServletConnector _connector = new ServletConnector();
        private LogDispatcher log = LogDispatcher.Instance;

        #region Data Cache
        /// <summary>
        /// Holds protocol ConferenceData objects keyed by conference id; GetConferenceCache adds
        /// entries, and UpdateConferenceCache replaces only the entries the cache already holds.
        /// </summary>
        private readonly DataCache _getConferenceCache = new DataCache(5000.0);
        /// <summary>
        /// Holds contact lists keyed by the email passed to GetTelNumbers; only non-null server
        /// results are stored.
        /// </summary>
        private readonly DataCache _findContactsByEmailCache = new DataCache(300000.0);
        #endregion

        private ServletConnector()
        {
        }

        /// <summary>
        /// instance of this object
        /// </summary>
        public static ServletConnector Instance
        {
            get
            {
                return _connector;
            }
        }

        /// <summary>
        /// Returns whatever user string the request singleton reports; nothing is cached here.
        /// </summary>
        public string GetMySystemId()
        {
            return ServletConnectorRequest.Instance.GetMySystemUserString();
        }

        #region IConnector Members

        public bool DirectServerConnection
        {
            get { return true; }
        }

        #region Pipe
        /// <summary>
        /// IsPipeAvailable is always true here, so this equals IsServerAvailable, which is the
        /// request singleton's login state.
        /// </summary>
        public bool IsLogged
        {
            get { return IsPipeAvailable && IsServerAvailable; }
        }

        /// <summary>
        /// Empty, like DisconnectPipe below, which also does nothing whatever the value of kill.
        /// </summary>
        public void ConnectPipe()
        {
        }

        public void DisconnectPipe(bool kill = false)
        {
        }

        public bool IsPipeAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// Always null; configuration passed in through LocalConfiguration is not returned here.
        /// </summary>
        public Dictionary<string, byte[]> ExternalConfiguration
        {
            get
            {
                return null;
            }
        }

        private Dictionary<string, byte[]> _externalConfigurationData;
        /// <summary>
        /// Only the setter is public; the value is kept in _externalConfigurationData and can be
        /// read back only through the private getter.
        /// </summary>
        public Dictionary<string, byte[]> LocalConfiguration
        {
            private get
            {
                return _externalConfigurationData;
            }
            set
            {
                _externalConfigurationData = value;
            }
        }
        #endregion

        #region LoginServer

        /// <summary>
        /// connects to the server
        /// </summary>
        /// <param name="credentials">the server adress, port, userId and password</param>
        /// <param name="serverChanged">whether the server has changed</param>
        /// <returns>returns the result of the login</returns>
        public TestLogonResultArgs ConnectServer(LogonParameters credentials, bool serverChanged)
        {
            log.debug("start", new object[] { });
            TestLogonResultArgs r = null;
            // The scheme prefix is removed and the port appended, so a Server value of srv with
            // the https scheme in front and Port 8443 becomes srv:8443; the scheme choice travels
            // separately in UseHttps.
            string server = credentials.Server.Replace("https://","");
            server = server.Replace("http://", "");
            server += ":" + credentials.Port.ToString();
            string userId = credentials.UserId;               
            string password = credentials.Password;
            bool ssoLogin = credentials.SingleSignOn;
            bool https = credentials.UseHttps;

            // Single sign-on does not use the user id or password for the login itself; the result
            // still reports credentials.UserId exactly as given.
            if (ssoLogin)
            {               
                if (ServletConnectorRequest.Instance.LoginSSO(server, https, serverChanged))
                {
                    log.debug("Login success (SSO Login)", new object[] { });
                    r = new TestLogonResultArgs(true, userId);
                }
                else
                {
                    log.error("Login failed (SSO Login)", new object[] { });
                    r = new TestLogonResultArgs(false, userId);
                }
            }
            else if (ServletConnectorRequest.Instance.Login(server, userId, password, https, serverChanged))
            {
               // After a password login the server's user record is read back; success is reported
               // only when that record exists, and then with the server's UserId rather than the
               // one typed in.
               global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.User user = ServletConnectorRequest.Instance.GetUser();
                if (user != null)
                {
                    log.debug("Login success with the USERID " + user.UserId, new object[] { });                                      
                    r = new TestLogonResultArgs(true, user.UserId);
                }
                else
                {
                    log.error("Login failed with the USERID " + userId, new object[] { });
                    r = new TestLogonResultArgs(false, userId);
                }

            }
            else
            {
                // The login call itself failed, so GetUser is not called.
                log.error("Login failed with the USERID " + userId, new object[] { });
                r = new TestLogonResultArgs(false, userId);
            }

            // Never null, because every branch above assigns r.
            return r;
        }

        /// <summary>
        /// disconnect from server
        /// </summary>
        public void DisconnectServer()
        {
            // Ends the session held by the request singleton; the conference and contact caches
            // are not cleared.
            ServletConnectorRequest.Instance.Logout();
        }


        public bool IsServerAvailable
        {
            get
            {
                return ServletConnectorRequest.Instance.IsLogged();
            }
        }

        /// <summary>
        /// Defaults to false; in this class only ConnectionPoolingInterval reads it.
        /// </summary>
        public bool ForceNewServerConnection
        {
            get;
            set;
        }

        /// <summary>
        /// Only stores and returns connectionTimer, which starts as true; no member of this class
        /// reacts to it.
        /// </summary>
        public bool ConnectionTimer
        {
            get { return connectionTimer; }
            set { connectionTimer = value; }
        }

        private bool connectionTimer = true;
        public int ConnectionPoolingInterval
        {
            get
            {
                // Because IsLogged equals IsServerAvailable here, the result is 60000 when a new
                // connection is forced or the request singleton is not logged in, and 10000 when
                // it is logged in and nothing is forced.
                if (ForceNewServerConnection || !IsServerAvailable || !IsLogged)
                    return 60000;
                else
                    return 10000;
            }
        }
        #endregion

        #region ConferenceRelated
        /// <summary>
        /// returns a conference to a given conferenceId
        /// </summary>
        /// <param name="conferenceId">the conference id</param>
        public ConferenceDataDTO GetConference(string conferenceId)
        {
            log.debug("GetConference with the ID " + conferenceId, new object[] { });
            ConferenceDataDTO confdata = null;
            // The data comes from the conference cache when present, otherwise it is fetched from
            // the server and cached; a null here means the server had no such conference, and the
            // method returns a null DTO.
            global::net.pridalor.clientapi.ServletConnector.proto.ConferenceData confData =  GetConferenceCache(conferenceId);
            if (confData != null)
                confdata = DataMapper.mapConferenceDataToConferenceDataDTO(confData);
            else
                log.error("no conference with ID {0} found", new object[] { conferenceId });
            
            return confdata;
        }

        public ConferenceDataDTO GetActiveConference(string conferenceId, string userId)
        {
            log.debug("GetActiveConference with the ID " + conferenceId, new object[] { });
            ConferenceDataDTO confData = null;

            // The server is first asked for a snapshot; only when that is non-null is the
            // conference read, possibly from the cache.
            if (ServletConnectorRequest.Instance.SnapshotConference(conferenceId) != null)
            {
                log.debug("found a conference with ID " + conferenceId, new object[] { });
                confData = GetConference(conferenceId);
                if (confData != null)
                {
                    // The conference's own voice state is replaced by the matching user's state
                    // unless that state is 1306, in which case the value from GetConference stays.
                    // If no user matches userId, the state is left unchanged.
                    foreach (ConferenceUserDTO user in confData.users)
                    {
                        if (user.userId == userId)
                        {
                            if (user.voiceData.state == 1306)
                                break;

                            confData.voiceData.state = user.voiceData.state;
                            break;
                        }
                    }
                    log.debug("GetActiveConference with the ID " + conferenceId + ", STATE " + confData.voiceData.state, new object[] { });
                }
            }
            else
                log.debug("GetActiveConference with the ID " + conferenceId + ", not found", new object[] { });

            return confData;
        }

        public ConferenceDtoResultArgs GetConferenceEx(string conferenceId)
        {
            log.debug("GetConferenceEx with the ID " + conferenceId, new object[] { });
            ConferenceDtoResultArgs result = null;

            // Success depends only on whether GetConference found the conference; the failure
            // result carries no Dto and no problem text.
            ConferenceDataDTO confData = GetConference(conferenceId);
            if (confData != null)
                result = new ConferenceDtoResultArgs() { Dto = confData, Successful = true };
            else
                result = new ConferenceDtoResultArgs() { Successful = false };

            return result;
        }

        /// <summary>
        ///  get a parameter value to the given key
        /// </summary>
        /// <param name="sKeyName">the key to the value</param>
        /// <returns>returns the value to the given key or null if nothing was found with the key</returns>
        public string GetParameter(string sKeyName)
        {
            log.debug("GetParameter with the Key " + sKeyName, new object[] { });
            string sValue = null;

            // Only these two exact, case-sensitive keys are recognised; any other key, including
            // null, yields null without a server call.
            if (string.Compare(sKeyName, "entranceGracePeriod") == 0)
            {
                sValue = ServletConnectorRequest.Instance.GetEntranceGracePeriod();
            }
            else if (string.Compare(sKeyName, "ModConfRequiresDialoutModerator") == 0)
            {
                sValue = ServletConnectorRequest.Instance.GetModeratedConferenceRequiresDialoutModerator();
            }

            return sValue;
        }

        public DeviceListDTO GetDeviceList (UserIdentityDTO userId)
        {
            log.debug("GetDeviceList", new object[] { });
            // userId is not used; the list comes from a request call that takes no arguments.
            return DataMapper.mapDeviceToDeviceListDto(ServletConnectorRequest.Instance.GetDeviceList());
        }

        /// <summary>
        /// delete a conference by the id
        /// </summary>
        /// <param name="conferenceId">the id of the conference</param>
        /// <returns>the result of the deletion</returns>
        public ServiceResultArgs DeleteConferenceEx(string conferenceId)
        {
            log.debug("DeleteConferenceEx with the ID " + conferenceId, new object[] { });
            ServiceResultArgs result = new ServiceResultArgs();

            // Only Successful is set on the result, copied from the boolean the request returns.
            if (ServletConnectorRequest.Instance.DeleteConference(conferenceId))
                result.Successful = true;
            else
                result.Successful = false;

            return result;
        }

        public ServiceResultArgs DeleteOccurrence(string conferenceId, string recurrenceId, string sRequesterId)
        {
            log.debug("DeleteOccurrence with the ID " + conferenceId, new object[] { });
            ServiceResultArgs result = new ServiceResultArgs();

            // sRequesterId is not used; the conference and recurrence ids are passed to the
            // request unchanged.
            if (ServletConnectorRequest.Instance.DeleteConferenceOccurance(conferenceId, recurrenceId))
                result.Successful = true;
            else
                result.Successful = false;

            return result;
        }

        /// <summary>
        /// create a conference
        /// </summary>
        /// <param name="dtoConference">the conference</param>
        /// <returns>the created conference or the failure</returns>
        public ConferenceDtoResultArgs CreateConferenceEx(ConferenceDataDTO dtoConference)
        {
            log.debug("CreateConferenceEx", new object[] { });
            ConferenceDtoResultArgs result = null;

            // When the DTO names no creator, the current user's id is filled in before mapping; if
            // no user is returned, the creator stays null.
            if (dtoConference != null && string.IsNullOrEmpty(dtoConference.creator))
            {
                dtoConference.creator = ServletConnectorRequest.Instance.GetUser()?.UserId;
                global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.User user = ServletConnectorRequest.Instance.GetUser();
                if (user != null)
                {
                    log.debug("CreateConferenceEx set creator with the USERID " + user.UserId, new object[] { });
                    dtoConference.creator = user.UserId;
                }
            }

            global::net.pridalor.clientapi.ServletConnector.proto.ConferenceData confdata = DataMapper.mapConferenceDataDTOToConferenceData(dtoConference);
            // preventEmailNotification is passed alongside the mapped data. A null reply gives a
            // failed result with the text Validation failed, whatever the cause on the server.
            global::net.pridalor.clientapi.ServletConnector.proto.ConferenceData newconfdata = ServletConnectorRequest.Instance.CreateConference(confdata, dtoConference.preventEmailNotification);

            if (newconfdata != null)
            {
                log.debug("CreateConferenceEx successful created with the ID " + newconfdata.conferenceId, new object[] { });
                // The result is built from the server's reply, so it carries the id the server
                // assigned.
                result = DataMapper.mapConferenceDataToConferenceDtoResult(newconfdata);
            }
            else
            {
                log.error("CreateConferenceEx, failed to create", new object[] { });
                result = new ConferenceDtoResultArgs() { ProblemText = "Validation failed", Successful = false };
            }

            return result;
        }


        /// <summary>
        /// returns the link to the web conference
        /// </summary>
        /// <param name="conferenceId">the conference id </param>
        /// <param name="userId">the user id</param>
        /// <returns>the web conference link</returns>
        public GetWebConferenceLinkResultArgs GetWebConferenceLink(string conferenceId, string userId)
        {
            log.debug("GetWebConferenceLink with the ID " + conferenceId, new object[] { });
            // The result is always marked successful; the link is whatever the request returns for
            // the conference id, and userId is not used.
            return new GetWebConferenceLinkResultArgs() { WebConferenceLink = new GetWebConferenceLinkReply() { link = ServletConnectorRequest.Instance.GetFastviewerExecutableLink(conferenceId) }, Successful = true };
        }

        /// <summary>
        /// Add a web conference for a given conference
        /// </summary>
        /// <param name="conferenceId">the conference id </param>
        /// <param name="requesterId">the requester</param>
        /// <param name="webConference">the web conference data</param>
        public void AddWebConference(string conferenceId, string requesterId, WebDataDTO webConference)            
        {
            log.debug("AddWebConference with the ID " + conferenceId, new object[] { });
            // Only conferenceId is forwarded; requesterId and webConference are not used, and the
            // method has no way to report failure.
            ServletConnectorRequest.Instance.AddWebConference(conferenceId);
        }

        /// <summary>
        /// returns a conference user to a given conferenceId and userId
        /// </summary>
        /// <param name="conferenceId">the conferenceId</param>
        /// <param name="userId">the userId</param>
        public ConferenceUserDTO GetConferenceUser(string conferenceId, string userId)
        {
            log.debug("GetConferenceUser with the ID " + conferenceId, new object[] { });
            ConferenceUserDTO dtoConferenceUser = null;
            // The conference is read through GetConference, so the user list may come from the
            // cache; the result is null when either the conference or the user id is not found.
            ConferenceDataDTO conf = GetConference(conferenceId);

            if (conf != null)
            {
                foreach (ConferenceUserDTO cu in conf.users)
                {
                    if (cu.userId == userId)
                    {
                        dtoConferenceUser = cu;
                        break;
                    }
                }
            }

            return dtoConferenceUser;
        }

        /// <summary>
        /// update a conference
        /// </summary>
        /// <param name="dtoConference">the conference</param>
        /// <param name="requesterId">the requester</param>
        /// <returns>the updated conference or the failure</returns>
        public ConferenceDtoResultArgs UpdateConference(ConferenceDataDTO dtoConference, string requesterId)
        {
            log.debug("UpdateConference with the ID " + dtoConference.conferenceId, new object[] { });       
            ConferenceDtoResultArgs result = null;
            // The server copy, taken from the cache or freshly fetched and then cached, is given
            // to the mapper together with the DTO; it is null when the server does not know the
            // conference.
            global::net.pridalor.clientapi.ServletConnector.proto.ConferenceData confCache = GetConferenceCache(dtoConference.conferenceId);

            
            global::net.pridalor.clientapi.ServletConnector.proto.ConferenceData confData = DataMapper.mapConferenceDataDTOToConferenceData(dtoConference,confCache);           
            global::net.pridalor.clientapi.ServletConnector.proto.ConferenceData newconfData = ServletConnectorRequest.Instance.UpdateConference(confData,dtoConference.preventEmailNotification);

            if (newconfData != null)
            {
                // The server's reply replaces the cache entry so that later GetConference calls
                // see the change; UpdateConferenceCache replaces only an entry the cache still
                // holds and otherwise just logs.
                UpdateConferenceCache(dtoConference.conferenceId, newconfData);
                result = DataMapper.mapConferenceDataToConferenceDtoResult(newconfData);
            }
            else
            {
                log.error("UpdateConference, failed to update", new object[] { });
                // Failure sets Done as well as Successful=false, unlike the failure result of
                // CreateConferenceEx, which sets a problem text instead.
                result = new ConferenceDtoResultArgs() { Done = true, Successful = false };
            }

            return result;
        }
        /// <summary>
        /// update a ocurrence for a given conference
        /// </summary>
        /// <param name="conferenceId">the conference id</param>
        /// <param name="calenderData">the calendar data for the conference</param>
        /// <param name="recurrenceId">the recurrence id</param>
        /// <param name="requesterId">the requester</param>
        /// <returns>the updated conference or the failure</returns>
        public ConferenceDtoResultArgs UpdateOccurrence(string conferenceId, byte[] calenderData, string recurrenceId, string requesterId)
        {
            log.debug("UpdateOccurrence with the ID " + conferenceId, new object[] { });
            // Dto is null when the conference cannot be found; a failed result is returned then.
            // The whole conference is sent back with only the calendar data replaced;
            // recurrenceId is not used.
            ConferenceDataDTO dto = GetConferenceEx(conferenceId).Dto;
            if (dto == null)
                return new ConferenceDtoResultArgs() { Done = true, Successful = false };
            dto.recurrenceInfo.calendarData = calenderData;
            return UpdateConference(dto, requesterId);
        }

        /// <summary>
        /// adds a participant to a given conference
        /// </summary>
        /// <param name="conferenceId">the conference id</param>
        /// <param name="conferenceUser">the conference user</param>
        /// <returns>the added conference user</returns>
        public AddParticipantReply Addparticipant(string conferenceId, ConferenceUserDTO conferenceUser)
        {
            log.debug("Addparticipant with the ID " + conferenceId, new object[] { });
            AddParticipantReply conferenceUserReply = null;

            // Only conferenceId is sent to the server; conferenceUser is used afterwards to pick
            // the returned user. The reply is null if joining fails, and its user is null if that
            // user id is not in the conference.
            if (ServletConnectorRequest.Instance.JoinConference(conferenceId))
            {
                conferenceUserReply = new AddParticipantReply();
                conferenceUserReply.user = GetConferenceUser(conferenceId, conferenceUser.userId);
            }
            
            return conferenceUserReply;
        }

        public ConferenceLightDTO[] GetConferencesForUser(string conferenceId, string userId)
        {
            log.debug("GetConferencesForUser with the ID " + conferenceId, new object[] { });
            List<ConferenceLightDTO> conferencesForUser = new List<ConferenceLightDTO>();
            // userId is not used; the array always holds exactly one element, mapped from
            // GetConference's result even when that result is null.
            ConferenceLightDTO conf = DataMapper.mapConferenceDataDTOToConferenceLightDTO(GetConference (conferenceId));
            conferencesForUser.Add(conf);
            return conferencesForUser.ToArray();
        }

        public GetConferenceNotificationResultArgs GetConferenceNotification(int notificationType, int triggerType,
                                                                         string conferenceId, string userId,
                                                                         string locale, int[] mediaTypes)
        {
            log.debug("GetConferenceNotification with the ID " + conferenceId, new object[] { });
            // Only conferenceId and locale reach the server; notificationType, triggerType, userId
            // and mediaTypes are not used. The reply is always marked successful and carries just
            // the mail body under the given locale.
            global::net.pridalor.clientapi.ServletConnector.proto.MailContent mailContent = ServletConnectorRequest.Instance.GetMailContent(conferenceId, new string[] { locale }); 
            return new GetConferenceNotificationResultArgs() { ConferenceNotification = new GetConferenceNotificationReply() { conferenceId = conferenceId, notification = new NotificationDTO() { locale = locale, body = mailContent.body }}, Successful = true };
        }

        public GetConferenceOccurrenceNotificationResultArgs GetConferenceOccurrenceNotification(int notificationType, int triggerType, string conferenceId, string recurrenceId, string userId, string locale )
        {
            log.debug("GetConferenceOccurrenceNotification with the ID " + conferenceId, new object[] { });
            // The conference notification is reused, with a one-element array passed for the media
            // types that it ignores. Its id, locale and body are then copied into the occurrence
            // reply together with recurrenceId.
            GetConferenceNotificationResultArgs oriConfNotification = GetConferenceNotification(notificationType, triggerType, conferenceId, userId, locale, new int[1]);
            return new GetConferenceOccurrenceNotificationResultArgs() { ConferenceNotification = new GetConferenceOccurrenceNotificationReply() { conferenceId = oriConfNotification.ConferenceNotification.conferenceId, notification = new NotificationDTO() { locale = oriConfNotification.ConferenceNotification.notification.locale, body = oriConfNotification.ConferenceNotification.notification.body }, recurrenceId = recurrenceId }, Successful = true };
        }

        #endregion

        public List<string> GetLicenses()
        {
            log.debug("GetLicenses", new object[] { });
            List<string> licenceList = new List<string>();
            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.User user = ServletConnectorRequest.Instance.GetUser();
            if (user != null)
            {
                // Each profile of the current user counts as a license; with no user the result is
                // null rather than an empty list.
                licenceList.AddRange(user.Profiles);
                return licenceList;
            }
            return null;
        }

        public bool GetCallOutAllowed()
        {
            log.debug("GetCallOutAllowed", new object[] { });
            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.User user = ServletConnectorRequest.Instance.GetUser();
            if (user != null)
            {
                // Call-out is allowed unless the user record explicitly says false; no user at all
                // and an unset flag both give true.
                if (user.CalloutAllowed == null)
                    return true;
                return (bool)user.CalloutAllowed;
            }
            return true;
        }

        #region PresenceManagement
        public UserPresenceStatusResultArgs31 GetAvailablePresenceStates()
        {
            UserPresenceStatusResultArgs31 result = new UserPresenceStatusResultArgs31();
            // A null array gives an unsuccessful result with no states; Done is set in both cases.
            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.PresenceState[] states = ServletConnectorRequest.Instance.GetAvailablePresenceStates(true);
            if (states == null)
            {
                result.Successful = false;
                result.PresenceUserStates = null;
            }
            else
            {
                result.PresenceUserStates = new PresenceUserStatus[states.Length];
                for (int i = 0; i < states.Length; i++)
                {
                    int newStatus = -1;
                    // A state with no value is reported as -1; the result array keeps the server's
                    // order and length.
                    if (states[i].UserPresence.State != null)
                        newStatus = (int)states[i].UserPresence.State;
                    result.PresenceUserStates[i] = new PresenceUserStatus() { userStatus = newStatus };
                }
                result.Successful = true;
            }
            result.Done = true;
            return result;
        }

        public UserPresenceStatusResultArgs31 GetUserPresenceStatus(string sSubscriber, string[] presentities)
        {
            log.debug("GetUserPresenceStatus", new object[] { });       
            // Both arguments are ignored; the status is mapped from the current user record.
            return DataMapper.mapPresenceStateToUserPresenceStatusResultArgs31(ServletConnectorRequest.Instance.GetUser());
        }

        public ServiceResultArgs SetUserPresenceStatus(string sPresentity, UserStatus eUserStatus)
        {
            log.debug("SetUserPresenceStatus", new object[] { });
            ServiceResultArgs result = new ServiceResultArgs();
            // sPresentity is ignored; the enum is mapped to a protocol presence state, which is
            // set through the request singleton.
            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.PresenceState userPresence = DataMapper.mapUserStatusToPresenceState(eUserStatus);
            if (ServletConnectorRequest.Instance.SetPresenceState(userPresence)){
                result.Successful = true;
            }
            else
            {
                result.Successful = false;
            }
            result.Done = true;
            return result;
        }
        #endregion

        public GetTelNumbersResultArgs GetTelNumbers(string email)
        {
            log.debug("GetTelNumbers with the email " + email, new object[] { });
            List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact> cList = FindContactsByEmailCache(email);
            
            // Only the first contact is used. The array always has three slots, business with
            // phoneType 1, mobile with 2 and home with 3, and a slot is null when that number is
            // empty. For example, a contact with only a mobile number gives null, a type-2 entry,
            // null. An empty or null list gives null.
            if (cList != null && cList.Count > 0)
            {
                GetTelNumbersResultArgs result = new GetTelNumbersResultArgs();
                result.TelNumbers = new GetTelnumbersReply[]{
                     string.IsNullOrEmpty(cList[0].BusinessPhone) ? null : new GetTelnumbersReply() { phoneType = 1, phoneNumber = cList[0].BusinessPhone},
                     string.IsNullOrEmpty(cList[0].MobilePhone) ? null : new GetTelnumbersReply() { phoneType = 2, phoneNumber = cList[0].MobilePhone},
                     string.IsNullOrEmpty(cList[0].HomePhone) ? null : new GetTelnumbersReply() { phoneType = 3, phoneNumber = cList[0].HomePhone}
                };
                return result;
            }
            return null;
        }

        public void StartLyncAppSharing(string email)
        {
            // Only logs a debug entry; nothing is sent to the server.
            log.debug("StartLyncAppSharing with the ID " + email + " is not supported", new object[] { });
        }

        #region cache
        /// <summary>
        /// find a contact by email. if contact found result is stored in a local cache for less remote method call on
        /// </summary>
        /// <param name="email">the email of the contact</param>
        private List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact> FindContactsByEmailCache(string email)
        {
            log.debug("find contact with email " + email, new object[] { });
            List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact> cList = null;


            // A null entry counts as a miss, so each lookup of an unknown email goes to the server
            // again.
            if (_findContactsByEmailCache[email] != null)
            {
                log.debug("contact with email " + email + " found in cache", new object[] { });
                cList = (List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact>)_findContactsByEmailCache[email];
            }
            else
            {
                log.debug("find contact with email " + email + ", get from server", new object[] { });

                // The source list, field list, 1 and false are fixed search arguments; the email
                // is the only input that varies.
                cList = ServletConnectorRequest.Instance.FindContactsByEmail(email, new List<string> { "svc-globalcontactlist" }, new List<string> { "number", "number3" }, 1, false);
                // A non-null list is cached even when it is empty; GetTelNumbers treats an empty
                // list the same as a missing one.
                if (cList != null)
                {
                    log.debug("contact with email " + email + " found in server, adding to cache", new object[] { });
                    _findContactsByEmailCache.AddOrUpdate(email, cList);
                }
                else
                    log.warning("contact with email " + email + " not found", new object[] { });
            }

            return cList;
        }

        /// <summary>
        /// retrieves a Conference from servlet. if cesult is found, it is added to the cache
        /// </summary>
        /// <param name="conferenceId"> id of the conference </param>
        private global::net.pridalor.clientapi.ServletConnector.proto.ConferenceData GetConferenceCache(string conferenceId)
        {
            log.debug("GetConferenceCache with the ID " + conferenceId, new object[] { });
            global::net.pridalor.clientapi.ServletConnector.proto.ConferenceData confData = null;
            // As with contacts, a null entry is a miss; a conference the server does not return is
            // never cached, so every request for it reaches the server.
            if (_getConferenceCache[conferenceId] != null)
            {
                log.debug("GetConferenceCache with the ID " + conferenceId + ", using cache", new object[] { });
                confData = (global::net.pridalor.clientapi.ServletConnector.proto.ConferenceData)_getConferenceCache[conferenceId];
            }
            else
            {
                log.debug("GetConferenceCache with the ID " + conferenceId + ", get from server", new object[] { });
                confData = ServletConnectorRequest.Instance.GetConferenceById(conferenceId);
                if (confData != null)
                {
                    log.debug("GetConferenceCache with the ID " + conferenceId + ", adding to cache", new object[] { });
                    _getConferenceCache.AddOrUpdate(conferenceId, confData);
                }
                else
                    log.error("GetConferenceCache with the ID " + conferenceId + ", not found", new object[] { });
            }

            return confData;
        }

        /// <summary>
        /// update a connference in the cache
        /// </summary>
        /// <param name="conferenceId">the conference id</param>
        /// <param name="confData">the conference data</param>
        private void UpdateConferenceCache(string conferenceId, global::net.pridalor.clientapi.ServletConnector.proto.ConferenceData confData)
        {
            log.debug("UpdateConferenceCache with the ID " + conferenceId, new object[] { });
            // Null data is never written, and an id the cache does not hold is only logged, so
            // this method refreshes existing entries and never adds new ones.
            if (confData != null)
            {
                if (_getConferenceCache[conferenceId] != null)
                {
                    log.debug("UpdateConferenceCache with the ID " + conferenceId + ", updating to cache", new object[] { });
                    _getConferenceCache.AddOrUpdate(conferenceId, confData);
                }
                else
                    log.error("UpdateConferenceCache with the ID " + conferenceId + ", not found in the cache", new object[] { });
            }
            else
                log.error("UpdateConferenceCache with the ID " + conferenceId + ", no conference data found", new object[] { });
        }
        #endregion

        public bool GetWebRtcEnableScreenSharing()
        {
            log.debug("GetWebRtcEnableScreenSharing", new object[] { });
            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ConfigurationData config = ServletConnectorRequest.Instance.GetConfiguration();
            // Every call fetches the whole configuration again. The first entry whose lowercased
            // key matches decides the result through Convert.ToBoolean, and a missing
            // configuration, an empty entry list or an absent key gives false.
            if (config != null && config.ConfigEntries != null && config.ConfigEntries.Length > 0)
            {
                foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ConfigurationData.ConfigEntry cEntry in config.ConfigEntries)
                {
                    // Lowercasing the stored key lets a key such as WebRtc.EnableScreenSharing
                    // match the lowercase literal.
                    if (cEntry.Key.ToLower() == "webrtc.enablescreensharing")
                    {
                        bool screenSharingEnabled = System.Convert.ToBoolean(cEntry.Value);
                        if (screenSharingEnabled)
                            return true;
                        else
                            return false;
                    }
                }
            }
            return false;
        }

        public bool GetIsUCV11OrHigher()
        {
            log.debug("GetIsUCV11OrHigher", new object[] { });
            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ConfigurationData config = ServletConnectorRequest.Instance.GetConfiguration();
            // Same lookup as GetWebRtcEnableScreenSharing, with a different key; false when the
            // key is absent.
            if (config != null && config.ConfigEntries != null && config.ConfigEntries.Length > 0)
            {
                foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ConfigurationData.ConfigEntry cEntry in config.ConfigEntries)
                {
                    if (cEntry.Key.ToLower() == "isucv11orhigher")
                    {
                        bool isUCV11OrHigher = System.Convert.ToBoolean(cEntry.Value);
                        if (isUCV11OrHigher)
                            return true;
                        else
                            return false;
                    }
                }
            }
            return false;
        }

        public bool GetConferenceInviteHTMLMode()
        {
            log.debug("GetConferenceInviteHTMLMode", new object[] { });
            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ConfigurationData config = ServletConnectorRequest.Instance.GetConfiguration();
            // Same lookup again, for the invite HTML mode key.
            if (config != null && config.ConfigEntries != null && config.ConfigEntries.Length > 0)
            {
                foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ConfigurationData.ConfigEntry cEntry in config.ConfigEntries)
                {
                    if (cEntry.Key.ToLower() == "conference.invitehtmlmode")
                    {
                        bool inviteHTMLMode= System.Convert.ToBoolean(cEntry.Value);
                        if (inviteHTMLMode)
                            return true;
                        else
                            return false;
                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// No member of this class raises it except TriggerOnPutExternalConfiguration.
        /// </summary>
        public event EventHandler OnPutExternalConfiguration;
        /// <summary>
        /// Trigger to the OnPutExternalConfiguration
        /// </summary>
        public void TriggerOnPutExternalConfiguration(bool success)
        {
            // The sender is null, and HandledEventArgs starts with Handled equal to success, so
            // handlers read the outcome from Handled.
            if (OnPutExternalConfiguration != null)
                OnPutExternalConfiguration(null, new HandledEventArgs(success));
        }

        public event EventHandler ExternalConfigurationUpdated;
        /// <summary>
        /// Trigger to the OnExternalConfigurationUpdated
        /// </summary>
        public void TriggerExternalConfigurationUpdated()
        {
            // Raised with both sender and event args null, so handlers must not dereference
            // either.
            if (ExternalConfigurationUpdated != null)
                ExternalConfigurationUpdated(null, null);
        }
    }
}
