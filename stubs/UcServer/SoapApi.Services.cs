// Stand-in for the UC server's SOAP web services (discovery, logon and the services behind them) that the proxies of Siemens.Symphonia.Services call.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using AA = Siemens.Symphonia.Services.AuthenticationAuthorityWebService;
using AT = Siemens.Symphonia.Services.AddressTranslationWebService;
using ATR = Siemens.Symphonia.Services.AddressTranslatorWebService;
using C = Siemens.Symphonia.Services.ContactWebService;
using CF = Siemens.Symphonia.Services.ConferencingWebService;
using D1 = Siemens.Symphonia.Services.RemoteDiscoveryWebService;
using D2 = Siemens.Symphonia.Services.RemoteDiscoveryWebService2;
using EB = Siemens.Symphonia.Services.EventBrokerWebService;
using J = Siemens.Symphonia.Services.JournalFacadeWebService;
using LG = Siemens.Symphonia.Services.LicenseGrantingWebService;
using LW = Siemens.Symphonia.Services.LogonWebService;
using P = Siemens.Symphonia.Services.PresenceWebService31;
using PL = Siemens.Symphonia.Services.PassphraseLoginWebService;
using PT = Siemens.Symphonia.Services.PresenceTargetWebService;
using R = Siemens.Symphonia.Services.RulesWebService;
using TMW = Siemens.Symphonia.Services.TellMeWhenWebService;
using UP = Siemens.Symphonia.Services.UserPreferencesWebService;
using US = Siemens.Symphonia.Services.UserWebService;
using VC = Siemens.Symphonia.Services.VirtualConferenceControllerWebService;

namespace UcServer
{
    /// <summary>The handlers: each computes its reply from the state below.</summary>
    public partial class SoapApi
    {
        private const string TmwEvent = "com.siemens.symphonia.tmw.generated.interf.TmwConditionMetEvent";
        private const string VccEvent = "com.siemens.symphonia.virtualconferencecontroller.eventing.impl.VCCEventPublisherImpl";

        /// <summary>An event broker session: its user, subscriptions (class and filter by id) and the events not yet pulled.</summary>
        private class Session
        {
            public string User;
            public Dictionary<string, string[]> Subscriptions = new Dictionary<string, string[]>();
            public List<EB.EventDTO> Events = new List<EB.EventDTO>();
        }

        private class Presence
        {
            public int Status = 10; // available
            public string Note = "", Location = "", TimeZone = "";
            public HashSet<string> Watched = new HashSet<string>();
        }

        private const int Any = 1, Accepted = 2, Blocked = 3, Requested = 4; // PresenceManagement31.Permissions

        private readonly Dictionary<string, Presence> _presence = new Dictionary<string, Presence>();
        private readonly Dictionary<string, int> _acl = new Dictionary<string, int>();
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly List<TMW.ObservationData> _observations = new List<TMW.ObservationData>();
        private readonly Dictionary<string, UP.UserPreferencesDTO> _preferences = new Dictionary<string, UP.UserPreferencesDTO>();
        private readonly Dictionary<string, PT.PresenceTargetTableEntry[]> _targets = new Dictionary<string, PT.PresenceTargetTableEntry[]>();
        private readonly Dictionary<string, CF.ConferenceDataDTO> _conferences = new Dictionary<string, CF.ConferenceDataDTO>();
        private readonly Dictionary<string, VC.VirtualConferenceDTO> _virtualConferences = new Dictionary<string, VC.VirtualConferenceDTO>();
        private readonly Dictionary<string, US.DeviceListDTO> _devices = new Dictionary<string, US.DeviceListDTO>();
        private readonly Dictionary<string, List<US.ExternalIdentifierDTO>> _identifiers = new Dictionary<string, List<US.ExternalIdentifierDTO>>();

        /// <summary>The servlet side: the one user's rule profiles and journal are kept there.</summary>
        public ServletApi Servlet { get; set; }

        private void Register()
        {
            // discovery: every service this server offers, at this server
            On<D2.ServiceDiscoveryRequest2>((r, u) => Serves(r.interfaceName.Replace('.', '/'))
                ? new[] { new D2.ServiceConnectorURI2 { connectorURI = "http://127.0.0.1:" + _port, guid = "1", serviceInterface = r.interfaceName } }
                : new D2.ServiceConnectorURI2[0], true);
            On<D1.ServiceDiscoveryRequest>((r, u) => Serves(r.interfaceName.Replace('.', '/'))
                ? new[] { new D1.ServiceConnectorURI { connectorURI = "http://127.0.0.1:" + _port, guid = "1", serviceInterface = r.interfaceName } }
                : new D1.ServiceConnectorURI[0], true);

            // logon and the authentication statement
            On<PL.LoginRequest>((r, u) => Login(r.userInfo, r.passphrase, r.loginType), true);
            On<PL.LoginAndChangePassphraseRequest>((r, u) =>
            {
                PL.LoginReply reply = Login(r.userInfo, r.oldPassphrase, r.loginType);
                _passwords[r.userInfo] = r.newPassphrase;
                return new PL.LoginAndChangePassphraseReply { statementToken = reply.statementToken, statementContent = reply.statementContent, loginType = reply.loginType };
            }, true);
            On<LW.LogonRequest>((r, u) => new LW.LogonReply { authenticationStatement = Login(r.userURI, r.passphrase, "SymPassphrase").statementToken }, true);
            On<AA.StatementRenewalRequest>((r, u) =>
            {
                string user;
                if (!_statements.TryGetValue(r.toBeRenewed ?? "", out user)) throw new SoapFault("AuthorizationException", "1000", "statement not valid");
                return new AA.StatementRenewalReply { authenticationStatement = Statement(user) };
            }, true);

            // presence
            On<P.SetUserPresenceStatusRequest>((r, u) => { SetPresence(r.presentity, r.userStatus); return new P.SetUserPresenceStatusReply(); });
            On<P.GetUserPresenceStatusRequest>((r, u) => (r.presentities ?? new string[0]).Select(id => new P.PresenceUserStatus { userId = id, userStatus = PresenceOf(id).Status }).ToArray());
            On<P.GetPresenceStatusRequest>((r, u) => (r.presentities ?? new string[0]).Select(id => PresenceStatus(id)).ToArray());
            On<P.SubscribeRequest>((r, u) => { PresenceOf(r.subscriber ?? u).Watched.Add(r.presentity); return new P.SubscribeReply(); });
            On<P.SubscribeListRequest>((r, u) => (r.presentities ?? new string[0]).Where(id => PresenceOf(r.subscriber ?? u).Watched.Add(id) || true).ToArray());
            On<P.UnsubscribeRequest>((r, u) => { PresenceOf(r.subscriber ?? u).Watched.Remove(r.presentity); return new P.UnsubscribeReply(); });
            On<P.GetDeploymentModeRequest>((r, u) => new P.GetDeploymentModeReply { deploymentMode = (int)Siemens.Symphonia.Services.PresenceService.PresenceManagement31.DeploymentMode.OSC_V2 }); // this server deploys OSC V2
            On<P.GetAggMediaPresenceStatusRequest>((r, u) => (r.presentities ?? new string[0]).Select(id => new P.PresenceAggMediaStatus
            {
                userId = id, aggMediaPresence = new[] { new P.PresenceMediaStatus { type = 0, status = PresenceOf(id).Status == 6 ? 3 : 1 } }
            }).ToArray());
            On<P.OverrideUserFreeFormNoteRequest>((r, u) => { PresenceOf(r.presentity).Note = r.value; return new P.OverrideUserFreeFormNoteReply(); });
            On<P.OverrideUserLocationRequest>((r, u) => { PresenceOf(r.presentity).Location = r.value; return new P.OverrideUserLocationReply(); });
            On<P.OverrideUserTimeZoneRequest>((r, u) => { PresenceOf(r.presentity).TimeZone = r.value; return new P.OverrideUserTimeZoneReply(); });
            On<P.GetUserLocationRequest>((r, u) => new P.GetUserLocationReply { result = new P.PresenceUserDataEntry { value = PresenceOf(r.presentity).Location } });
            On<P.GetUserTimeZoneRequest>((r, u) => new P.GetUserTimeZoneReply { result = new P.PresenceUserDataEntry { value = PresenceOf(r.presentity).TimeZone } });
            On<P.SetUserPreferenceMaxCallsRequest>((r, u) => new P.SetUserPreferenceMaxCallsReply());
            // the access list: a watcher's permission for a presentity (requested until decided)
            On<P.GetACLRequest>((r, u) => new P.GetACLReply { permission = Permission(r.presentity, r.watcher) });
            On<P.SetACLRequest>((r, u) => { _acl[r.presentity + "|" + r.watcher] = r.permission; return new P.SetACLReply(); });
            On<P.DeleteACLRequest>((r, u) => { _acl.Remove(r.presentity + "|" + r.watcher); return new P.DeleteACLReply(); });
            On<P.AcceptSubscriberRequest>((r, u) => { _acl[r.presentity + "|" + r.subscriber] = Accepted; return new P.AcceptSubscriberReply(); });
            On<P.BlockSubscriberRequest>((r, u) => { _acl[r.presentity + "|" + r.subscriber] = Blocked; return new P.BlockSubscriberReply(); });
            On<P.GetSubscriptionsForPresentityRequest>((r, u) => Subscriptions(r.permission).Where(x => x.presentity == r.presentity).ToArray());
            On<P.GetSubscriptionsBySubscriberRequest>((r, u) => Subscriptions(r.permission).Where(x => x.subscriber == r.subscriber).ToArray());

            // rules: the rule profiles of the servlet side's user
            On<R.GetAllRuleSetsRCRequest>((r, u) => Servlet.RuleProfiles(UserOf(r.user, u)).Select(p => RuleSet(p.Item1, p.Item2)).ToArray());
            On<R.GetActiveRuleSetRCRequest>((r, u) =>
            {
                var active = Servlet.RuleProfiles(UserOf(r.user, u)).FirstOrDefault(p => p.Item3);
                return new R.GetActiveRuleSetRCReply { activeRuleSetRef = active == null ? null : RuleSet(active.Item1, active.Item2) };
            });
            On<R.SetActiveRuleSetRCRequest>((r, u) =>
            {
                string user = UserOf(r.user, u);
                if (r.activeRuleSetRef == null || !Servlet.ActivateRuleProfile(user, r.activeRuleSetRef.id)) throw new SoapFault("ServiceFailedException", "4000", "no such rule set");
                Publish(user, "com.siemens.symphonia.rulescmp.RuleSetEvents", user, new EB.ActiveRuleSetChangedEvent { userId = user, ruleSetId = r.activeRuleSetRef.id });
                return new R.SetActiveRuleSetRCReply();
            });

            // tell me when: observations of the caller, fired by a presence change of the observed user
            On<TMW.SetObservationReq>((r, u) =>
            {
                TMW.ObservationData data = r.observationData;
                data.observationId = new TMW.ObservationId { observationId = Id("observation-") };
                data.observingUser = new TMW.ObservingUser { observingUser = u };
                _observations.Add(data);
                return new TMW.SetObservationReply { observationId = data.observationId };
            });
            On<TMW.ModifyObservationReq>((r, u) =>
            {
                int index = _observations.FindIndex(o => o.observationId.observationId == r.observationData.observationId.observationId && o.observingUser.observingUser == u);
                if (index < 0) throw new SoapFault("ServiceFailedException", "5000", "no such observation");
                r.observationData.observingUser = _observations[index].observingUser;
                _observations[index] = r.observationData;
                return new TMW.ModifyObservationReply { observationId = r.observationData.observationId };
            });
            On<TMW.DeleteObservationReq>((r, u) => new TMW.DeleteObservationReply
            {
                result = _observations.RemoveAll(o => o.observationId.observationId == r.observationId.observationId && o.observingUser.observingUser == u) > 0 ? "OK" : "NOT_FOUND"
            });
            On<TMW.GetObservationsReq>((r, u) => _observations.Where(o => o.observingUser.observingUser == (r.observingUser == null ? u : r.observingUser.observingUser)).ToArray());

            // event broker
            On<EB.SessionInitiationRequest>((r, u) =>
            {
                string id = Id("session-");
                _sessions[id] = new Session { User = u };
                return new EB.SessionInitiationReply { sessionId = id, leaseDuration = 300 };
            });
            On<EB.SessionRefreshRequest>((r, u) => new EB.SessionRefreshReply { refreshedSuccessfully = _sessions.ContainsKey(r.sessionId ?? "") });
            On<EB.SessionTerminationRequest>((r, u) => { _sessions.Remove(r.sessionId ?? ""); return new EB.SessionTerminationReply { sessionId = r.sessionId }; });
            On<EB.SubscribeRequest>((r, u) =>
            {
                string id = Id("subscription-");
                SessionOf(r.sessionId).Subscriptions[id] = new[] { r.eventClass, r.eventFilter };
                return new EB.SubscribeReply { subscriptionId = id };
            });
            On<EB.ModifySubscriptionRequest>((r, u) =>
            {
                string[] subscription;
                if (!SessionOf(r.sessionId).Subscriptions.TryGetValue(r.subscriptionId ?? "", out subscription)) throw new SoapFault("ServiceFailedException", "6001", "no such subscription");
                subscription[1] = r.eventFilter;
                return new EB.ModifySubscriptionReply();
            });
            On<EB.UnsubscribeRequest>((r, u) => { SessionOf(r.sessionId).Subscriptions.Remove(r.subscriptionId ?? ""); return new EB.UnsubscribeReply(); });
            On<EB.PullEventsRequest>((r, u) =>
            {
                Session session = SessionOf(r.sessionId);
                JournalChanges(session.User);
                var events = session.Events.ToArray();
                session.Events.Clear();
                return new EB.PullEventsReply { eventDTOs = events };
            });

            // contacts: the server's users are the directory
            On<C.FindContactByNameRequest>((r, u) => new C.FindContactByNameReply
            {
                contactList = Directory(id => Matches(id, r.lastName) && Matches(id, r.givenName), r.maxResults)
            });
            On<C.FindContactBySymUserRequest>((r, u) => new C.FindContactBySymUserReply { contacts = Directory(id => id == r.symUser, r.maxResults) });
            On<C.FindContactByIdRequest>((r, u) => new C.FindContactByIdReply { contactList = Directory(id => r.id != null && id == r.id.contactId, r.maxResults) });
            On<C.FindContactByEMailAddressRequest>((r, u) => new C.FindContactByEMailAddressReply
            {
                contactList = Directory(id => string.Equals(id + "@uc.local", r.EMailAddress, StringComparison.OrdinalIgnoreCase), r.maxResults)
            });
            On<C.FindContactByNumberRequest>((r, u) => new C.FindContactByNumberReply
            {
                contactList = Directory(id => r.phoneNumber != null && DevicesOf(null, id).devList.Any(d => d.address == (r.phoneNumber.normalizedValue ?? r.phoneNumber.value)), r.maxResults)
            });
            On<C.IsGroupingAvailableRequest>((r, u) => new C.IsGroupingAvailableReply { groupingAvailable = false });
            On<C.IsSharingAvailableRequest>((r, u) => new C.IsSharingAvailableReply { sharingAvailable = false });

            // journal: the servlet side's records of its user
            On<J.GetJournalRecordListRequest>((r, u) =>
            {
                var records = Servlet.JournalRecords(r.userID ?? u).Select(j => new J.JFJournalRecord
                {
                    recordId = (string)j["recordId"], createdTime = ((long)j["createdTime"]).ToString(), duration = (string)j["duration"],
                    deviceB = (string)j["deviceB"], intDevB = (string)j["deviceB"],
                    direction = new J.JFDirection { enumValue = JournalDirection(j) }, callType = new J.JFCallType { enumValue = JournalCallType(j) },
                    callerInfoB = new[] { new J.JFCallerInfo { displayName = (string)j["deviceB"] } }
                });
                if (r.maxResults > 0) records = records.Take(r.maxResults);
                return new J.GetJournalRecordListReply { journalRecordList = records.ToArray(), statusCode = 0, lastModified = DateTime.UtcNow.Ticks };
            });
            On<J.DeleteJournalRecordsRequest>((r, u) =>
            {
                int removed = Servlet.DeleteJournalRecords(r.userId ?? u, r.recordIds ?? new string[0]);
                return new J.DeleteJournalRecordsReply { jfDeleteJournalRecordsResponse = new J.JFDeleteJournalRecordsResponse { statusCode = removed > 0 ? 0 : 1 } };
            });
            On<J.EnableEventingRequest>((r, u) => new J.EnableEventingReply { jfJournalResponse = new J.JFJournalResponse() });
            On<J.DisableEventingRequest>((r, u) => new J.DisableEventingReply { jfJournalResponse = new J.JFJournalResponse() });

            // user preferences: one set of key/values a user and scope
            On<UP.ModifyOrCreateRequest>((r, u) =>
            {
                _preferences[u + "|" + r.preferences.scope] = r.preferences;
                return new UP.ModifyOrCreateReply();
            });
            On<UP.RetrieveRequest>((r, u) =>
            {
                UP.UserPreferencesDTO preferences;
                _preferences.TryGetValue(u + "|" + r.scope, out preferences);
                return new UP.RetrieveReply { result = preferences };
            });
            On<UP.DeleteRequest>((r, u) => { _preferences.Remove(u + "|" + r.scope); return new UP.DeleteReply(); });
            On<UP.DeleteScopeRequest>((r, u) =>
            {
                foreach (string key in _preferences.Keys.Where(k => k.EndsWith("|" + r.scope)).ToList()) _preferences.Remove(key);
                return new UP.DeleteScopeReply();
            });

            // presence target
            On<PT.SetPresenceTableRequest>((r, u) => { _targets[r.userid ?? u] = r.newPresenceTargetTable; return new PT.SetPresenceTargetTableReply { result = true }; });
            On<PT.GetPresenceTargetTableRequest>((r, u) =>
            {
                PT.PresenceTargetTableEntry[] table;
                return _targets.TryGetValue(r.userid ?? u, out table) ? table : new PT.PresenceTargetTableEntry[0];
            });

            // conferencing
            On<CF.CreateConferenceRequest>((r, u) =>
            {
                CF.ConferenceDataDTO data = r.data ?? new CF.ConferenceDataDTO();
                data.conferenceId = Id("conference-");
                data.creator = u;
                data.creationDate = DateTime.UtcNow.ToString("o");
                _conferences[data.conferenceId] = data;
                return new CF.CreateConferenceReply { data = data };
            });
            On<CF.GetConferenceRequest>((r, u) => new CF.GetConferenceReply { conference = ConferenceOf(r.conferenceId) });
            On<CF.DeleteConferenceRequest>((r, u) => { _conferences.Remove(ConferenceOf(r.conferenceId).conferenceId); return new CF.DeleteConferenceReply(); });
            On<CF.GetConferencesForUserRequest>((r, u) => _conferences.Values.Where(c => c.creator == (r.userId ?? u)).Select(c => new CF.ConferenceLightDTO()).ToArray());

            // virtual conferences (voice and web): kept as saved; their users hear of changes
            // a conference created gets an id of its own, whatever placeholder the client sent
            On<VC.CreateConferenceRequest>((r, u) => { r.virtualConference.id = null; return new VC.CreateConferenceReply { virtualConference = SaveConference(r.virtualConference, u) }; });
            On<VC.SaveConferenceRequest>((r, u) => new VC.SaveConferenceReply { saveConferenceStatus = 1, virtualConference = SaveConference(r.virtualConference, u) });
            On<VC.GetConferenceRequest>((r, u) => new VC.GetConferenceReply { virtualConference = VirtualConferenceOf(r.conferenceId) });
            // asked for templates (vccType 1) it gives the inactive ones, else the others
            On<VC.GetConferencesForUserRequest>((r, u) => _virtualConferences.Values.Where(c => (c.conferenceAttribute.creator == (r.userId ?? u)
                || (c.users ?? new VC.ConferenceUserDTO[0]).Any(x => x.userId == (r.userId ?? u))) && (c.conferenceAttribute.vccType == 1) == (r.vccType == 1)).ToArray());
            On<VC.StartConferenceRequest>((r, u) => { ConferenceEvent(VirtualConferenceOf(r.conferenceId), new EB.V2ConferenceStartedEvent { conferenceID = r.conferenceId, startTime = DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss") }); return new VC.StartConferenceReply { conferenceOk = true }; });
            On<VC.TerminateConferenceRequest>((r, u) => { ConferenceEvent(VirtualConferenceOf(r.conferenceId), new EB.V2ConferenceStoppedEvent { conferenceID = r.conferenceId }); return new VC.TerminateConferenceReply { conferenceTerminated = true }; });
            On<VC.DeleteConferenceRequest>((r, u) =>
            {
                VC.VirtualConferenceDTO conference = VirtualConferenceOf(r.conferenceId);
                _virtualConferences.Remove(conference.id);
                ConferenceEvent(conference, new EB.V2ConferenceDeletedEvent { conferenceID = conference.id, vccType = conference.conferenceAttribute.vccType });
                return new VC.DeleteConferenceReply { deleteConferenceOk = true };
            });

            // user devices: each user's devices, named device lists and preferred target
            On<US.GetDeviceListRequest>((r, u) => new US.GetDeviceListReply { deviceList = DevicesOf(r.userId, u) });
            On<US.CreateAssociatedDeviceRequest>((r, u) =>
            {
                US.DeviceDTO device = r.device;
                device.id = Id("device-");
                device.associated = true;
                US.DeviceListDTO list = DevicesOf(r.userId, u);
                list.devList = list.devList.Concat(new[] { device }).ToArray();
                return new US.CreateAssociatedDeviceReply { device = device };
            });
            On<US.UpdateDeviceRequest>((r, u) =>
            {
                US.DeviceListDTO list = DevicesOf(r.userId, u);
                int index = Array.FindIndex(list.devList, d => d.id == r.device.id);
                if (index < 0) throw new SoapFault("ServiceFailedException", "8000", "no such device");
                list.devList[index] = r.device;
                return new US.ServiceReply();
            });
            On<US.DeleteAssociatedDeviceRequest>((r, u) =>
            {
                US.DeviceListDTO list = DevicesOf(r.userId, u);
                list.devList = list.devList.Where(d => d.id != r.device.id).ToArray();
                return new US.ServiceReply();
            });
            On<US.SetPreferredDeviceRequest>((r, u) => { Prefer(DevicesOf(r.userId, u), r.device); return new US.ServiceReply(); });
            On<US.SetPreferredTargetRequest>((r, u) => { DevicesOf(r.userId, u).preferredTarget = r.target; return new US.ServiceReply(); });
            On<US.SetPreferredTargetAndDeviceRequest>((r, u) =>
            {
                US.DeviceListDTO list = DevicesOf(r.userId, u);
                list.preferredTarget = r.target;
                Prefer(list, r.device);
                return new US.ServiceReply();
            });
            On<US.CreateOrUpdateNamedDeviceListRequest>((r, u) =>
            {
                US.DeviceListDTO list = DevicesOf(r.userId, u);
                US.NamedDeviceListDTO named = r.namedDeviceList;
                if (string.IsNullOrEmpty(named.id)) named.id = Id("devicelist-");
                list.namedDeviceLists = list.namedDeviceLists.Where(n => n.id != named.id).Concat(new[] { named }).ToArray();
                return new US.ServiceReply();
            });
            On<US.DeleteNamedDeviceListRequest>((r, u) =>
            {
                US.DeviceListDTO list = DevicesOf(r.userId, u);
                list.namedDeviceLists = list.namedDeviceLists.Where(n => n.id != r.namedDeviceListId).ToArray();
                return new US.ServiceReply();
            });
            On<US.AddANIIdentifierRequest>((r, u) =>
            {
                var identifier = new US.ExternalIdentifierDTO { externalIdentifier = r.aniIdentifier, externalSystemIdentity = new US.IdentityDTO { id = "ANI-identifier" } };
                IdentifiersOf(r.userId, u).Add(identifier);
                return new US.AddANIIdentifierReply { externalIdentifier = identifier };
            });
            On<US.DeleteANIIdentifierRequest>((r, u) =>
            {
                IdentifiersOf(r.userId, u).RemoveAll(i => r.externalIdentifier != null && i.externalIdentifier == r.externalIdentifier.externalIdentifier);
                return new US.ServiceReply();
            });
            On<US.GetExternalIdentifiersRequest>((r, u) => new US.GetExternalIdentifiersReply { externalIdentifiers = IdentifiersOf(r.userId, u).ToArray() });

            // licences: this server grants none
            On<LG.StartLicenseSessionRequest>((r, u) => Refuse());
            On<LG.ExtendLicenseSessionRequest>((r, u) => Refuse());
            On<LG.GetLicensesBoundToUserRequest>((r, u) => Refuse());
            On<LG.RequestUserBoundLicenseRequest>((r, u) => Refuse());
            On<LG.RequestFloatingLicenseRequest>((r, u) => Refuse());
            On<LG.RequestMappedLicenseRequest>((r, u) => Refuse());
            On<LG.RequestSystemLicenseRequest>((r, u) => Refuse());

            // address translation: numbers are taken as they are, without spaces
            On<ATR.ConvertLocalToNormalizedNumberRequest>((r, u) => new ATR.ConvertLocalToNormalizedNumberReply
            {
                normalizednumber = new ATR.NormalizedNumber { normalizednumber = (r.localnumber ?? "").Replace(" ", "") }
            });
            On<AT.ConvertAddressRequest>((r, u) => new AT.ConvertAddressReply
            {
                result = new AT.Address { normalizedaddress = new AT.NormalizedAddress { normalizedaddress = (r.address ?? "").Replace(" ", "") } }
            });
        }

        private PL.LoginReply Login(string user, string password, string loginType)
        {
            string known;
            if (user == null || !_passwords.TryGetValue(user, out known) || known != password)
            {
                throw new SoapFault("UserNotFoundOrPassphraseInvalidException", "2000", "user not found or passphrase invalid");
            }
            return new PL.LoginReply
            {
                statementToken = Statement(user), loginType = loginType,
                statementContent = new PL.StatementContent { subjectIdentifier = user }
            };
        }

        private static object Refuse()
        {
            throw new SoapFault("ServiceFailedException", "3000", "no licence available");
        }

        private Presence PresenceOf(string user)
        {
            Presence presence;
            if (!_presence.TryGetValue(user ?? "", out presence)) _presence[user ?? ""] = presence = new Presence();
            return presence;
        }

        private int Permission(string presentity, string watcher)
        {
            int permission;
            return _acl.TryGetValue(presentity + "|" + watcher, out permission) ? permission : Requested;
        }

        /// <summary>Every subscription (a watcher's watched user) with the permission asked for, or all with Any.</summary>
        private IEnumerable<P.PresenceSubscriberPresentityStatus> Subscriptions(int permission)
        {
            return _presence.SelectMany(p => p.Value.Watched.Select(w => new P.PresenceSubscriberPresentityStatus { subscriber = p.Key, presentity = w, permission = Permission(w, p.Key) }))
                .Where(x => permission == Any || x.permission == permission).ToList();
        }

        private P.PresenceStatus PresenceStatus(string user)
        {
            Presence presence = PresenceOf(user);
            return new P.PresenceStatus { userId = user, userStatus = presence.Status, freeFormNote = presence.Note, location = presence.Location, timeZone = presence.TimeZone };
        }

        /// <summary>
        /// Stores the status; the user's watchers get the change, and observations waiting for it
        /// fire once (and end).
        /// </summary>
        private void SetPresence(string user, int status)
        {
            PresenceOf(user).Status = status;
            foreach (var watcher in _presence.Where(p => p.Value.Watched.Contains(user)).Select(p => p.Key).ToList())
            {
                P.PresenceStatus current = PresenceStatus(user);
                Publish(watcher, "V2PresenceStatusUpdateEvent", user, new EB.V2PresenceStatusUpdateEvent
                {
                    userId = user, userStatus = status, subscriber = watcher, freeFormNote = current.freeFormNote, location = current.location, timeZone = current.timeZone
                });
            }
            foreach (TMW.ObservationData o in _observations.Where(o => o.observedUser != null && o.observedUser.observedUser == user
                && o.observedUserState != null && o.observedUserState.observedUserState == status).ToList())
            {
                _observations.Remove(o);
                Publish(o.observingUser.observingUser, TmwEvent, user, new EB.TmwConditionMetEvent
                {
                    eventCause = "condition met", observationId = o.observationId.observationId, observedUser = user, observingUser = o.observingUser.observingUser
                });
            }
        }

        /// <summary>
        /// Queues the event in every session of the user that subscribed to its class (by full or
        /// short name) with a filter that names the user the event is about (or no filter).
        /// </summary>
        private void Publish(string user, string eventClass, string about, object content)
        {
            string shortName = eventClass.Substring(eventClass.LastIndexOf('.') + 1);
            foreach (Session session in _sessions.Values.Where(s => s.User == user))
            {
                if (session.Subscriptions.Values.Any(s => s[0] != null && s[0].EndsWith(shortName)
                    && (string.IsNullOrEmpty(s[1]) || !s[1].Contains("'") || s[1].Contains("'" + about + "'"))))
                {
                    session.Events.Add(new EB.EventDTO { eventClass = eventClass, content = content });
                }
            }
        }

        /// <summary>A new conference gets its id and creator; a saved one replaces the one with its id.</summary>
        private VC.VirtualConferenceDTO SaveConference(VC.VirtualConferenceDTO conference, string user)
        {
            bool created = string.IsNullOrEmpty(conference.id) || !_virtualConferences.ContainsKey(conference.id);
            if (string.IsNullOrEmpty(conference.id)) conference.id = Id("virtualconference-");
            if (conference.conferenceAttribute == null) conference.conferenceAttribute = new VC.ConferenceAttributeDTO();
            if (string.IsNullOrEmpty(conference.conferenceAttribute.creator)) conference.conferenceAttribute.creator = user;
            // the creator is always one of the conference's users, its moderator when not invited
            string creator = conference.conferenceAttribute.creator;
            var users = conference.users ?? new VC.ConferenceUserDTO[0];
            if (!users.Any(x => x.userId == creator))
                conference.users = users.Concat(new[] { new VC.ConferenceUserDTO { userId = creator, displayName = creator, role = "MODERATOR", vccType = conference.conferenceAttribute.vccType } }).ToArray();
            _virtualConferences[conference.id] = conference;
            if (created) ConferenceEvent(conference, new EB.V2ConferenceCreatedEvent());
            else ConferenceEvent(conference, new EB.V2ConferenceUpdatedEvent());
            return conference;
        }

        private VC.VirtualConferenceDTO VirtualConferenceOf(string conferenceId)
        {
            VC.VirtualConferenceDTO conference;
            if (!_virtualConferences.TryGetValue(conferenceId ?? "", out conference)) throw new SoapFault("ServiceFailedException", "7000", "no such conference");
            return conference;
        }

        /// <summary>
        /// The creator and the users of the conference hear of the change on the conference
        /// controller's topic (filtered by user), with the conference as kept here.
        /// </summary>
        private void ConferenceEvent(VC.VirtualConferenceDTO conference, dynamic content)
        {
            content.virtualConferenceDTO = JObject.FromObject(conference).ToObject<EB.VirtualConferenceDTO>();
            foreach (string user in new[] { conference.conferenceAttribute.creator }.Concat((conference.users ?? new VC.ConferenceUserDTO[0]).Select(x => x.userId)).Distinct())
            {
                Publish(user, VccEvent, user, content);
            }
        }

        /// <summary>A user's devices; a new user has one device, the office phone, preferred.</summary>
        private US.DeviceListDTO DevicesOf(US.UserIdentityDTO user, string caller)
        {
            string id = user == null || string.IsNullOrEmpty(user.fullyQualifiedUserId) ? caller : user.fullyQualifiedUserId;
            US.DeviceListDTO list;
            if (!_devices.TryGetValue(id, out list))
            {
                var office = new US.DeviceDTO { id = Id("device-"), name = "Office", address = "+4989700" + _devices.Count, assigned = true, preferable = true, preferred = true, registered = true };
                _devices[id] = list = new US.DeviceListDTO
                {
                    devList = new[] { office }, namedDeviceLists = new US.NamedDeviceListDTO[0], preferredTarget = new US.TargetDTO { id = office.id, type = 0 }
                };
            }
            return list;
        }

        private static void Prefer(US.DeviceListDTO list, US.DeviceDTO device)
        {
            if (device == null || !list.devList.Any(d => d.id == device.id)) throw new SoapFault("ServiceFailedException", "8000", "no such device");
            foreach (US.DeviceDTO d in list.devList) d.preferred = d.id == device.id;
        }

        private List<US.ExternalIdentifierDTO> IdentifiersOf(US.UserIdentityDTO user, string caller)
        {
            string id = user == null || string.IsNullOrEmpty(user.fullyQualifiedUserId) ? caller : user.fullyQualifiedUserId;
            List<US.ExternalIdentifierDTO> identifiers;
            if (!_identifiers.TryGetValue(id, out identifiers)) _identifiers[id] = identifiers = new List<US.ExternalIdentifierDTO>();
            return identifiers;
        }

        private Session SessionOf(string sessionId)
        {
            Session session;
            if (!_sessions.TryGetValue(sessionId ?? "", out session)) throw new SoapFault("ServiceFailedException", "6000", "no such session");
            return session;
        }

        private CF.ConferenceDataDTO ConferenceOf(string conferenceId)
        {
            CF.ConferenceDataDTO conference;
            if (!_conferences.TryGetValue(conferenceId ?? "", out conference)) throw new SoapFault("ServiceFailedException", "7000", "no such conference");
            return conference;
        }

        private static R.RuleSetRefRC RuleSet(string id, string name)
        {
            return new R.RuleSetRefRC { id = id, displayName = name };
        }

        private static string UserOf(R.RulesUserRC user, string caller)
        {
            return user == null || string.IsNullOrEmpty(user.userId) ? caller : user.userId;
        }

        private static bool Matches(string user, string part)
        {
            return string.IsNullOrEmpty(part) || part == "*" || user.IndexOf(part.Trim('*'), StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private C.BasicContactDTO[] Directory(Func<string, bool> match, int max)
        {
            return _passwords.Keys.Where(match).Take(max > 0 ? max : int.MaxValue).Select(id => new C.BasicContactDTO
            {
                id = new C.ContactId { contactId = id, directoryConnector = "global" },
                displayName = id, lastName = id, symIdentityOfContact = id
            }).ToArray();
        }
    }
}
