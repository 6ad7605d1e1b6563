/*
 * Keeps a local conference object in step with a remote virtual conference controller and turns
 * local edits back into requests to it. Server DTOs arrive through UpdateFromVccDto or
 * UpdateFromEventBrokerDto; these rewrite the properties and reconcile members and artefacts by
 * marking every entry removed and sweeping out what the DTO no longer lists. Join, start, mute,
 * lock, terminate, save and PIN work runs on background threads, so the public methods return
 * success as soon as a task is started. SaveChanges and RegeneratePin arm a ManualResetEvent that
 * Start waits on. UpdateCommands recomputes the command set after every relevant state change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;

using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.Runtime.Threading;

using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.UserInfo;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Forms;
using Siemens.Symphonia.Services;

using VccWebService = Siemens.Symphonia.Services.VirtualConferenceControllerWebService;
using VccService = Siemens.Symphonia.Services.VirtualConferenceControllerService;
using EbWebService = Siemens.Symphonia.Services.EventBrokerWebService;
using ATSService = Siemens.OptiClient.ConferenceService.AddressTranslatorService;
using Uri = System.Uri;

using Siemens.Symphonia.Services.VirtualConferenceControllerWebService;

namespace Siemens.OptiClient.SharedServices.ConferenceService
{
	/// <summary>
	/// Hands fresh contact, external and artefact managers to the base constructor, and each
	/// constructor casts them back into the m_manager fields. Those fields and the base properties
	/// therefore refer to the same manager objects. Code in this class uses either form
	/// interchangeably.
	/// </summary>
	public class Conference : Siemens.OptiClient.ConferenceService.Conference
	{
		#region enum SaveStates
		/// <summary>
		/// Tracks whether local properties differ from the last server DTO. UpdateFromVccDto resets
		/// it to Unchanged, and Conference_PropertyChanged moves it from Unchanged to Modified
		/// only, so any other value is left as it is by later edits.
		/// </summary>
		internal enum SaveStates
		{
			Unchanged = -1,
			Added = 0,
			Modified = 1,
			Removed = 9
		}
		#endregion enum SaveStates

		#region variables
		#region static strings
		/// <summary>
		/// Localized texts are fetched once when the type is initialized; the third argument is the
		/// fallback used when no translation exists.
		/// </summary>
		private static string l_sErrorConferenceTitleEmptyText = Lng.GetString("Conference", "errorTitleEmpty.Text", "Conference title can not be empty.");
		private static string l_sErrorDialOutHasNoPhoneNumber = Lng.GetString("Conference", "errorDialOutNoPhoneNumber", "At least one dial-out member has no phone number.");
		private static string l_sFeatureNotSupported = Lng.GetString("Conference", "errorFeatureNotSupported", "This feature is not supported yet.");
		/// <summary>
		/// Shown by Start when an ad hoc conference has more than 10 members; the threshold in the
		/// text matches the check there.
		/// </summary>
		private static string l_sConfirmLargeAdHocConference = Lng.GetString("Conference", "messageConfirmLargeAdHocConference", "You are going to start an Ad-Hoc-Conference with more than 10 participants.#Do you want to continue?");
		/// <summary>
		/// Returned by GetMemberProblemStatusText for every status code other than the two handled
		/// explicitly.
		/// </summary>
		private static string STATUS_USER_CANT_BE_REACHED = Lng.GetString("Conference", "StatusCantBeReached", "The user could not be reached.");
		private static string STATUS_USER_REJECTED_TO_JOIN = Lng.GetString("Conference", "StatusUserRejectedToJoin", "The user rejected to join the conference.");
		private static string STATUS_USER_JOIN_TIMEOUT = Lng.GetString("Conference", "StatusUserJoinTimeout", "The user didn't answer the join request for the conference.");
		#endregion static strings

		#region static const strings
		/// <summary>
		/// Heading for every server error item added through Provider.AddUserItem by the background
		/// tasks.
		/// </summary>
		private static string l_sServerErrorMessage = Lng.GetString("Conference", "ServerErrorMessage", "The server reports the following error:");
		/// <summary>
		/// Formatted with ProblemText and SolutionText only when the server supplies a solution;
		/// otherwise the tasks show ProblemText alone under the heading.
		/// </summary>
		private static string l_sSolution = Lng.GetString("Conference", "Solution", "{0}#Solution:#{1}");
		/// <summary>
		/// Paired with the next text as a warning when starting fails with a wrong or illegal
		/// state, which StartConferenceTask then treats as an already running conference.
		/// </summary>
		private static string l_sServerWarning = Lng.GetString("Conference", "ServerWarning", "This conference is already started.");
		private static string l_sServerConferenceStartedWarning = Lng.GetString("Conference", "ServerConferenceStartedWarning", "You cannot start it again, while it is running.");
		#endregion const strings

		#region SaveState
		/// <summary>
		/// Reset to Unchanged at the end of every accepted UpdateFromVccDto call, and raised to
		/// Modified by the Change*Request methods through Conference_PropertyChanged.
		/// </summary>
		internal SaveStates SaveState;
		#endregion SaveState

		#region private variables
		/// <summary>
		/// Set by every constructor; ConferenceCommand_Invoked replaces it with the instance from
		/// PluginManager before handling a command.
		/// </summary>
		private ConferenceService m_serviceConference;

		private ContactMembersManager m_managerContactMembers;
		private ExternalMembersManager m_managerExternalMembers;
		private ArtefactsManager m_managerArtefacts;

		/// <summary>
		/// Maps a web conference provider name to its numeric type.
		/// </summary>
		private Dictionary<string, int> m_listValidWebConferenceProviders = new Dictionary<string, int>();
		/// <summary>
		/// Refreshed from the service in UpdateFromVccDto whenever the DTO carries a web part, then
		/// searched by value to find the provider name for a type.
		/// </summary>
		private Dictionary<string, int> m_listAllWebConferenceProviders = new Dictionary<string, int>();

		// commands
		private ConferenceCommand m_commandLock;
		/// <summary>
		/// Each command field stays null until UpdateCommands first meets its creation condition;
		/// after that the same object is only toggled available or enabled.
		/// </summary>
		private ConferenceCommand m_commandUnlock;
		private ConferenceCommand m_commandMute;
		private ConferenceCommand m_commandUnmute;
		private ConferenceCommand m_commandJoinWeb;
		private ConferenceCommand m_commandClear;
		private ConferenceCommand m_commandDelete;
		private ConferenceCommand m_commandEdit;
		private ConferenceCommand m_commandCreate;
		private ConferenceCommand m_commandCopyPin;

		/// <summary>
		/// The last DTO accepted from the server, or a blank one from NewDto whose id is "new"
		/// until the conference exists remotely. GetAsDto reuses its web part, and SaveChangesTask
		/// reads its id and users.
		/// </summary>
		private VccWebService.VirtualConferenceDTO m_dto;
		/// <summary>
		/// Backing field of Locked; the setter refreshes commands on change.
		/// </summary>
		private bool m_bLocked;
		/// <summary>
		/// Backing field of AutostartWebPart; Join stores its web flag here directly without going
		/// through the setter.
		/// </summary>
		private bool m_bAutostartWeb;

        /// <summary>
        /// Created dormant in InitializeCommands, armed for one minute by
        /// StartAdhocConferenceCreatedTimer and disarmed by every UpdateCommands call.
        /// </summary>
        private System.Threading.Timer AdhocConferenceCreatedTimer;        

		/// <summary>
		/// Null means no save is pending. SaveChanges and RegeneratePin create it unsignaled, their
		/// tasks set it in a finally block, and Start waits on it and clears it after a successful
		/// save.
		/// </summary>
		private ManualResetEvent m_ManualResetEventConfSaved;
        /// <summary>
        /// Written by the save and PIN tasks before they signal the event, so Start reads it only
        /// after WaitOne has returned true.
        /// </summary>
        private bool m_bConfSavedSuccessfull;
		#endregion private variables

		#region events
		/// <summary>
		/// Raised by Create with the contacts of all current members.
		/// </summary>
		[EventPublication("conference://ConferenceManagement/Create")]
		public event EventHandler<ContactsEventArgs> ConferenceManagementCreate;
		/// <summary>
		/// Raised by EditConf when the conference can be changed, and by JoinWebTask when more than
		/// one web provider is available to choose from.
		/// </summary>
		[EventPublication("conference://ConferenceManagement/Change")]
		public event EventHandler<ConferenceEventArgs> ConferenceManagementChange;
		/// <summary>
		/// Raised by EditConf when the conference cannot be changed, so the conference is only
		/// shown.
		/// </summary>
		[EventPublication("conference://ConferenceManagement/View")]
		public event EventHandler<ConferenceEventArgs> ConferenceManagementView;
		#endregion events
		#endregion variables

		#region public variables
		/// <summary>
		/// "new" until the server assigns an id. It follows m_dto.id after each accepted
		/// UpdateFromVccDto, and StartConferenceTask sets it from the result of an ad hoc create.
		/// </summary>
		internal string Id = "new";
		#endregion public variables

		#region constructor
		/// <summary>
		/// Builds a new conference owned by the local user. The user's own contact is looked up by
		/// SymUserId and becomes both MyOwn and Creator, with moderator rights and dial-out, and is
		/// added as the first member. If the lookup fails, a development request is raised and
		/// MyOwn stays null, so AmIModerator reports false.
		/// </summary>
		internal Conference(ConferenceService serviceConference) : base(serviceConference, null, new ContactMembersManager(), new ExternalMembersManager(), new ArtefactsManager())
		{
			m_serviceConference = serviceConference;
			// NewDto also resets the Id field to "new", keeping both identifiers in step from the
			// start.
			m_dto = NewDto();

			m_managerContactMembers = base.ContactMembersManager as ContactMembersManager;
			m_managerExternalMembers = base.ExternalMembersManager as ExternalMembersManager;
			m_managerArtefacts = base.ArtefactsManager as ArtefactsManager;

			Contact contactMyOwn = serviceConference.Provider.GetContactBySymUserId(serviceConference.Provider.Parameters.Connection.SymUserId);
			if (contactMyOwn == null)
			{
				Failure.DoDevelopmentRequest("Own userid was not found as a contact");
			}
			else
			{
				ContactMember contactmemberCreator = new ContactMember(this, contactMyOwn);
				MyOwn = contactmemberCreator;
				Creator = contactmemberCreator;
				// The creator moderates and is called out instead of dialling in; Start and
				// StartConferenceTask rely on dial-out for the callout address.
				contactmemberCreator.ChangeModeratorRequest(true);
				contactmemberCreator.ChangeDialInRequest(false);

				// Adding the creator here means the first UpdateCommands call already sees one
				// member.
				m_managerContactMembers.AddContactMember(contactmemberCreator);
			}

			// Runs last so that the first UpdateCommands call sees MyOwn, Creator and the member
			// list.
			InitializeCommands();
		}

		/// <summary>
		/// Takes the creator from the caller and passes it to the base class; no member is added to
		/// the managers here.
		/// </summary>
		internal Conference(ConferenceService serviceConference, ContactMember contactmemberCreator) :base(serviceConference, contactmemberCreator, new ContactMembersManager(), new ExternalMembersManager(), new ArtefactsManager())
		{
			m_serviceConference = serviceConference;
			m_dto = NewDto();

			m_managerContactMembers = base.ContactMembersManager as ContactMembersManager;
			m_managerExternalMembers = base.ExternalMembersManager as ExternalMembersManager;
			m_managerArtefacts = base.ArtefactsManager as ArtefactsManager;

			InitializeCommands();
		}

		/// <summary>
		/// Starts from a blank DTO with id "new", so the id check in UpdateFromVccDto accepts any
		/// real id in the server DTO, and then applies that DTO in full.
		/// </summary>
		internal Conference(ConferenceService serviceConference, VccWebService.VirtualConferenceDTO dto) : base(serviceConference, null, new ContactMembersManager(), new ExternalMembersManager(), new ArtefactsManager())
		{
			m_serviceConference = serviceConference;
			m_dto = NewDto();

			m_managerContactMembers = base.ContactMembersManager as ContactMembersManager;
			m_managerExternalMembers = base.ExternalMembersManager as ExternalMembersManager;
			m_managerArtefacts = base.ArtefactsManager as ArtefactsManager;

			// The full update also sets the lock, mute and active state from the server before the
			// commands are first built.
			UpdateFromVccDto(dto, true);

			InitializeCommands();
		}
		#endregion constructor

        /// <summary>
        /// Builds the blank DTO of an unsaved conference: id "new", no start time, a 120 minute
        /// duration, no leader activation, an empty source id and email notification suppressed. It
        /// has no users and no web part, and it also resets the Id field.
        /// </summary>
        private Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO NewDto()
        {
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO vccdto = new VccWebService.VirtualConferenceDTO();
            vccdto.conferenceAttribute = new VccWebService.ConferenceAttributeDTO();
            vccdto.voiceConference = new VccWebService.VoiceConferenceDTO();

            vccdto.id ="new";
            Id = "new";
            vccdto.conferenceAttribute.startTimeInUTC = null;
            vccdto.conferenceAttribute.duration = 120;
            vccdto.conferenceAttribute.leaderActivationEnabled = false;
            vccdto.conferenceAttribute.sourceId = "";
            vccdto.conferenceAttribute.preventEmailNotification = true;

            return vccdto;
        }

        #region internal methods
        /// <summary>
        /// Applies a server DTO to the local state. An accepted DTO replaces m_dto; titles, flags,
        /// PIN and join option are copied, MyOwn and Creator are resolved, and then members and
        /// artefacts are reconciled by mark and sweep. bFullUpdate also applies lock, mute and the
        /// active state and passes the flag to each member. SaveState ends at Unchanged.
        /// </summary>
        internal void UpdateFromVccDto(VccWebService.VirtualConferenceDTO dto, bool bFullUpdate)
		{
			TWE("UpdateFromVccDto", null);
			
			// A null DTO, or one with an empty or "new" id, never replaces m_dto. DiscardChanges
			// therefore has no effect on a conference that has not yet been saved.
			if (dto == null || string.IsNullOrEmpty(dto.id) || dto.id == "new")
			{
				TWL("UpdateFromVccDto", "New DTO is invalid or does not contain an id");
				return;
			}
			// Once a real id is known, only DTOs for that id are accepted. For example, if
			// m_dto.id is "a1", a DTO with id "b2" is ignored; while m_dto.id is still "new", any
			// real id is accepted.
			if (string.IsNullOrEmpty(m_dto.id) == false && m_dto.id != "new")
			{
				if (dto.id != m_dto.id)
				{
					TWL("UpdateFromVccDto", "The ids of the dto does not match");
					return;
				}
			}

			m_dto = dto;
			Id = m_dto.id;

			Title = m_dto.conferenceAttribute.title;
			Description = m_dto.conferenceAttribute.description;
			Adhoc = m_dto.conferenceAttribute.adhoc;
			Moderated = m_dto.conferenceAttribute.leaderActivationEnabled;
			// A missing notification flag is treated as true, which matches the default set by
			// NewDto.
			if (m_dto.conferenceAttribute.preventEmailNotification.HasValue)
			{
				PreventServerEmailNotification = m_dto.conferenceAttribute.preventEmailNotification.Value;
			}
			else
			{
				PreventServerEmailNotification = true;
			}


			// Lock and mute come from the server only on a full update; the save and PIN tasks
			// pass false and keep the local lock and mute state.
			if (bFullUpdate == true)
			{
				Locked = m_dto.conferenceAttribute.isLocked;
				Muted = m_dto.voiceConference.isMuted;
			}
			RecordName = m_dto.voiceConference.mustRecordName;
			BridgeNumber = m_dto.voiceConference.bridgeNumber;
			Pin = m_dto.voiceConference.voiceConferencePin;
			// Only CALLOUT_PARTICIPANT_FIRST maps to JoinParticipant; any other call-out mode
			// becomes OnlyFirstParticipant. GetAsDto applies the reverse mapping.
			if (m_dto.voiceConference.callOutMode == VccWebService.ConferenceUserCallOutMode.CALLOUT_PARTICIPANT_FIRST)
			{
				JoinOption = JoinOptions.JoinParticipant;
			}
			else
			{
				JoinOption = JoinOptions.OnlyFirstParticipant;
			}

			// remove members before updating for change detection purposes
			foreach (ContactMember c in m_managerContactMembers.Items)
			{
				// Mark phase: every member starts as Removed. UpdateMember below sets the members
				// the DTO still lists back to Unchanged, and the sweep after it deletes the rest.
				c.SaveState = ContactMember.SaveStates.Removed;
			}
			foreach (ExternalMember e in m_managerExternalMembers.Items)
			{
				e.SaveState = ExternalMember.SaveStates.Removed;
			}
			// An existing MyOwn is kept. Otherwise it is searched for among the members by the
			// connection's SymUserId, and then built from the own contact plus the matching user
			// DTO.
			if (MyOwn != null)
			{
				TW("Own was not changed");
			}
			else
			{
				foreach (ContactMember c in m_managerContactMembers.Items)
				{
					if (c.SymUserId == m_serviceConference.Provider.Parameters.Connection.SymUserId)
					{
						MyOwn = c;
						break;
					}
				}
				if (MyOwn == null)
				{
					Contact contactMyOwn = m_serviceConference.Provider.GetContactBySymUserId(m_serviceConference.Provider.Parameters.Connection.SymUserId);
					if (contactMyOwn == null)
					{
						Failure.DoDevelopmentRequest("MyOwn was not found as Symphonia user");
					}
					else
					{
						foreach (VccWebService.ConferenceUserDTO userDto in m_dto.users)
						{
							if (userDto.userId == m_serviceConference.Provider.Parameters.Connection.SymUserId)
							{
								// An object built here is not yet in the manager; UpdateMember
								// adds it when it meets the matching user DTO in the loop below.
								ContactMember contactmember = new ContactMember(this, contactMyOwn, userDto);
								MyOwn = contactmember;
								break;
							}
						}
						// If the own user is not among the DTO users, MyOwn stays null and
						// AmIModerator reports false until a later update finds it.
						if (MyOwn == null)
						{
							TW("MyOwn was not found in the conference members");
						}
					}
				}
			}
			// The current creator is kept only when its contact's SymUserId custom field equals
			// the DTO creator id; otherwise it is resolved again.
			if ((Creator != null) && (Creator.Contact.CustomFields["SymUserId"] == m_dto.conferenceAttribute.creator))
			{
				TW("Creator was not changed");
			}
			else
			{
				// When the local user created the conference, Creator and MyOwn become the same
				// object, so changes made through either name reach both.
				if (MyOwn != null && MyOwn is ContactMember && ((ContactMember)MyOwn).SymUserId == m_dto.conferenceAttribute.creator)
				{
					Creator = ((ContactMember)MyOwn);
				}
				if (Creator == null)
				{
					foreach (ContactMember c in m_managerContactMembers.Items)
					{
						if (c.SymUserId == m_dto.conferenceAttribute.creator)
						{
							Creator = c;
							break;
						}
					}
				}
				if (Creator == null)
				{
					Contact contactCreator = m_serviceConference.Provider.GetContactBySymUserId(m_dto.conferenceAttribute.creator);
					if (contactCreator == null)
					{
						Failure.DoDevelopmentRequest("The Creator was not found as Symphonia user");
					}
					else
					{
						foreach (VccWebService.ConferenceUserDTO userDto in m_dto.users)
						{
							if (userDto.userId == m_dto.conferenceAttribute.creator)
							{
								ContactMember contactmember = new ContactMember(this, contactCreator, userDto);
								Creator = contactmember;
								break;
							}
						}
						// A creator who is not among the DTO users still gets a member object,
						// built from the contact alone and not added to the manager.
						if(Creator == null)
						{
							ContactMember contactmember = new ContactMember(this, contactCreator);
							Creator = contactmember;
						}
					}
				}
			}

            // Holds the local user's personal web conference URL; when it is not empty it takes
            // precedence over the conference-wide URL further down.
            string sAttendURL = "";
			if (m_dto.users != null)
			{
				foreach (VccWebService.ConferenceUserDTO userDto in m_dto.users)
				{
					// With bCreateIfNotExists true, a user DTO that matches no member yields a new
					// contact or external member, or adds the pending MyOwn or Creator object.
					UpdateMember(userDto, true, bFullUpdate);
					if (userDto.userId == m_serviceConference.Provider.Parameters.Connection.SymUserId)
					{
						sAttendURL = userDto.webConferenceURL;
					}
				}
			}

			// remove the members
			List<ContactMember> contactsToRemove = new List<ContactMember>();
			// Removals are collected first and applied after the loop, so the manager's collection
			// is not changed while it is being enumerated.
			foreach (ContactMember member in m_managerContactMembers.Items)
			{
				if (member.SaveState == ContactMember.SaveStates.Removed)
				{
					contactsToRemove.Add(member);
				}
			}
			foreach (ContactMember member in contactsToRemove)
			{
				m_managerContactMembers.RemoveContactMember(member);
			}
			List<ExternalMember> externalsToRemove = new List<ExternalMember>();
			foreach (ExternalMember member in m_managerExternalMembers.Items)
			{
				if (member.SaveState == ExternalMember.SaveStates.Removed)
				{
					externalsToRemove.Add(member);
				}
			}
			foreach (ExternalMember member in externalsToRemove)
			{
				m_managerExternalMembers.RemoveExternalMember(member);
			}

			// remove artefacts
			foreach (Artefact artefact in m_managerArtefacts.Items)
			{
				// Artefacts go through the same mark and sweep keyed by URL. With local URLs a and
				// b and DTO URLs b and c: a is marked and swept, b is unmarked, and c is created.
				artefact.SaveState = Artefact.SaveStates.Removed;
			}

			if (m_dto.conferenceAttribute.resourceURL != null)
			{
				foreach (string url in m_dto.conferenceAttribute.resourceURL)
				{
					bool bFound = false;
					foreach (Artefact artefact in m_managerArtefacts.Items)
					{
						if (artefact.Url == url)
						{
							artefact.SaveState = Artefact.SaveStates.Unchanged;
							bFound = true;
							break;
						}
					}

					// A DTO URL that matches no existing artefact becomes a new artefact added to
					// the manager.
					if (bFound == false)
					{
						Artefact newArtefact = new Artefact(this, url);
						m_managerArtefacts.AddArtefact(newArtefact);
					}
				}
			}

			List<Artefact> artefactsToRemove = new List<Artefact>();
			foreach (Artefact artefact in m_managerArtefacts.Items)
			{
				if (artefact.SaveState == Artefact.SaveStates.Removed)
				{
					artefactsToRemove.Add(artefact);
				}
			}
			foreach (Artefact artefact in artefactsToRemove)
			{
				m_managerArtefacts.RemoveArtefact(artefact);
			}

			// Web provider credentials are cleared on every accepted update and are not read from
			// the DTO here.
			WebProviderUserId = "";
			WebProviderPassword = "";
            // A missing web part, or a service type below 1, means no web conference. The marker
            // values "WebConfNone" and -1 are what GetAsDto, JoinWebTask and SaveChangesTask test
            // for.
            if (m_dto.webConference == null || m_dto.webConference.meetingSvcType < 1)
			{
				WebProvider = "WebConfNone";
				WebProviderType = -1;
				WebProviderAttendURL = "";
			}
			else
			{
				// Looks the type up by value. The loop does not break, so if two provider names
				// share one type, the name enumerated last wins.
				m_listAllWebConferenceProviders = m_serviceConference.GetAllWebConferenceProviders();
				if (m_listAllWebConferenceProviders.ContainsValue(m_dto.webConference.meetingSvcType))
				{
					WebProviderType = m_dto.webConference.meetingSvcType;
					// find the key for the value in the list of all providers
					foreach (KeyValuePair<string, int> oPair in m_listAllWebConferenceProviders)
					{
						if (oPair.Value == WebProviderType)
						{
							WebProvider = oPair.Key;
						}
					}
                    // Example: if the own user DTO carries a personal URL, that URL is used; if it
                    // is empty, the conference's webConferenceUrl is used instead.
                    if (string.IsNullOrEmpty(sAttendURL))
                    {
                        WebProviderAttendURL = m_dto.webConference.webConferenceUrl;
                    }
                    else
                    {
                        WebProviderAttendURL = sAttendURL;
                    }
				}
				else
				{
					// For an unknown type, WebProvider, WebProviderType and WebProviderAttendURL
					// keep their earlier values, while the credentials were already cleared above.
					TW("UpdateFromVccDto: webConferencingProviderType '" + m_dto.webConference.meetingSvcType.ToString()+ "' not found in list of possible providers!");

				}
			}


			// On a full update the active state follows the voice conference. CONFERENCE_ACTIVE
			// calls SetStateConnected(null), which stamps the start time with the current time;
			// any other state calls SetActive(false), which also clears Muted and Locked.
			if (bFullUpdate == true)
			{
				if (m_dto.voiceConference.state == VccWebService.ConferenceState.CONFERENCE_ACTIVE)
				{
					SetStateConnected(null);
				}
				else
				{
					SetActive(false);
				}
			}
			SaveState = SaveStates.Unchanged;

			TWL("UpdateFromVccDto", "");
		}

        /// <summary>
        /// Copies an event broker DTO field by field into the controller-service DTO, because the
        /// two web service proxies generate distinct types with the same shape. A null attribute or
        /// voice section in the event keeps the local section; other null sections clear it locally.
        /// Null user, journal or participant entries are skipped.
        /// </summary>
        internal void UpdateFromEventBrokerDto(EbWebService.VirtualConferenceDTO dtoEb)
        {
            TWE("UpdateFromEventBrokerDto", "");
            
            // A null event is only traced; m_dto and the local state stay as they are.
            if (dtoEb == null)
            {
                TWL("UpdateFromEventBrokerDto", "No valid EventDto");
                return;
            }
            // Compared with m_dto.id, so while the local conference is still "new", no event for a
            // real id can match and each such event is dropped.
            if (dtoEb.id != m_dto.id)
            {
                TWL("UpdateFromEventBrokerDto", "EventDto.Id does not match VccDto.Id");
                return;
            }

            if (dtoEb.conferenceAttribute == null)
            {
                // The existing local attribute section is kept, or created if missing, so the
                // UpdateFromVccDto call at the end never meets a null attribute section.
                m_dto.conferenceAttribute = m_dto.conferenceAttribute ?? new VccWebService.ConferenceAttributeDTO();
            }
            else
            {
                if (m_dto.conferenceAttribute == null)
                {
                    m_dto.conferenceAttribute = new VccWebService.ConferenceAttributeDTO();
                }

                m_dto.conferenceAttribute.adhoc = dtoEb.conferenceAttribute.adhoc;
                m_dto.conferenceAttribute.count = dtoEb.conferenceAttribute.count;
                m_dto.conferenceAttribute.creator = dtoEb.conferenceAttribute.creator;
                m_dto.conferenceAttribute.description = dtoEb.conferenceAttribute.description;
                m_dto.conferenceAttribute.duration = dtoEb.conferenceAttribute.duration;
                m_dto.conferenceAttribute.isLocked = dtoEb.conferenceAttribute.isLocked;
                m_dto.conferenceAttribute.leaderActivationEnabled = dtoEb.conferenceAttribute.leaderActivationEnabled;
                m_dto.conferenceAttribute.preventEmailNotification = dtoEb.conferenceAttribute.preventEmailNotification;
                m_dto.conferenceAttribute.message = dtoEb.conferenceAttribute.message;
                m_dto.conferenceAttribute.resourceURL = dtoEb.conferenceAttribute.resourceURL;
                m_dto.conferenceAttribute.sourceId = dtoEb.conferenceAttribute.sourceId;
                m_dto.conferenceAttribute.startTimeInUTC = dtoEb.conferenceAttribute.startTimeInUTC;
                m_dto.conferenceAttribute.title = dtoEb.conferenceAttribute.title;
                m_dto.conferenceAttribute.vccType = dtoEb.conferenceAttribute.vccType;
            }

            // Null users clear the local list. The final UpdateFromVccDto then has no users to
            // reconcile, so every member stays marked Removed and is swept away.
            if (dtoEb.users == null)
            {
                m_dto.users = null;
            }
            else
            {
                // Null entries are skipped, so the copied array can be shorter than the event's
                // array: three entries with one null yield two users.
                List<VccWebService.ConferenceUserDTO> listUsers = new List<VccWebService.ConferenceUserDTO>();
                foreach (EbWebService.ConferenceUserDTO uO in dtoEb.users)
                {
                    if (uO != null)
                    {
                        VccWebService.ConferenceUserDTO newUserOb = new VccWebService.ConferenceUserDTO();

                        newUserOb.callOutAddress = uO.callOutAddress;
                        newUserOb.displayName = uO.displayName;
                        newUserOb.invitationAddress = uO.invitationAddress;
                        newUserOb.isDialIn = uO.isDialIn;
                        newUserOb.isPermanentInvitee = uO.isPermanentInvitee;
                        newUserOb.locale = uO.locale;
                        newUserOb.message = uO.message;
                        newUserOb.mutedBy = uO.mutedBy;
                        newUserOb.permission = uO.permission;
                        newUserOb.role = uO.role;
                        newUserOb.state = uO.state;
                        newUserOb.type = uO.type;
                        newUserOb.userId = uO.userId;
                        newUserOb.vccType = uO.vccType;
                        newUserOb.voiceConferencePIN = uO.voiceConferencePIN;
                        newUserOb.webConferenceURL = uO.webConferenceURL;

                        listUsers.Add(newUserOb);
                    }
                    
                }
                m_dto.users = listUsers.ToArray();
            }

            // As with the attributes, a missing voice section keeps the local one, because
            // UpdateFromVccDto reads the voice fields without a null check.
            if (dtoEb.voiceConference == null)
            {
                m_dto.voiceConference = m_dto.voiceConference ?? new VccWebService.VoiceConferenceDTO();
            }
            else
            {
                if (m_dto.voiceConference == null)
                {
                    m_dto.voiceConference = new VccWebService.VoiceConferenceDTO();
                }

                m_dto.voiceConference.bridgeNumber = dtoEb.voiceConference.bridgeNumber;
                m_dto.voiceConference.callOutMode = dtoEb.voiceConference.callOutMode;
                m_dto.voiceConference.isDialIn = dtoEb.voiceConference.isDialIn;
                m_dto.voiceConference.isDialOut = dtoEb.voiceConference.isDialOut;
                m_dto.voiceConference.isMuted = dtoEb.voiceConference.isMuted;
                m_dto.voiceConference.message = dtoEb.voiceConference.message;
                m_dto.voiceConference.mustRecordName = dtoEb.voiceConference.mustRecordName;
                m_dto.voiceConference.state = dtoEb.voiceConference.state;
                m_dto.voiceConference.uri = dtoEb.voiceConference.uri;
                m_dto.voiceConference.voiceConferencePin = dtoEb.voiceConference.voiceConferencePin;
                m_dto.voiceConference.message = dtoEb.voiceConference.message;
                m_dto.voiceConference.message = dtoEb.voiceConference.message;

                // Journal entries and their participant lists are rebuilt entry by entry; null
                // entries are dropped and a null list stays null.
                if (dtoEb.voiceConference.journalState == null)
                {
                    m_dto.voiceConference.journalState = null;
                }
                else
                {
                    List<VccWebService.ConferenceStateDTO> listState = new List<VccWebService.ConferenceStateDTO>();

                    foreach (EbWebService.ConferenceStateDTO stO in dtoEb.voiceConference.journalState)
                    {
                        if (stO != null)
                        {
                            VccWebService.ConferenceStateDTO newStateOb = new VccWebService.ConferenceStateDTO();
                            newStateOb.actualEndTimeInUTC = stO.actualEndTimeInUTC;
                            newStateOb.actualNumberOfParticipants = stO.actualNumberOfParticipants;
                            newStateOb.actualStartTimeInUTC = stO.actualStartTimeInUTC;

                            if (stO.actualParticipants == null)
                            {
                                newStateOb.actualParticipants = null;
                            }
                            else
                            {
                                List<VccWebService.ParticipantUserDTO> listParticipants = new List<VccWebService.ParticipantUserDTO>();

                                foreach (EbWebService.ParticipantUserDTO paO in stO.actualParticipants)
                                {
                                    if (paO != null)
                                    {
                                        VccWebService.ParticipantUserDTO newParticipantOb = new VccWebService.ParticipantUserDTO();
                                        newParticipantOb.deviceId = paO.deviceId;
                                        newParticipantOb.endTimeInUTC = paO.endTimeInUTC;
                                        newParticipantOb.id = paO.id;
                                        newParticipantOb.startTimeInUTC = paO.startTimeInUTC;

                                        listParticipants.Add(newParticipantOb);
                                    }
                                }



                                newStateOb.actualParticipants = listParticipants.ToArray();
                            }

                            listState.Add(newStateOb);
                        }
                    }


                    m_dto.voiceConference.journalState = listState.ToArray();

                }



            }

            // A missing web part clears the local one, which makes the following UpdateFromVccDto
            // set the provider to "WebConfNone" and the type to -1.
            if (dtoEb.webConference == null)
            {
                m_dto.webConference = null;
            }
            else
            {
                if (m_dto.webConference == null)
                {
                    m_dto.webConference = new VccWebService.WebConferenceDTO();
                }

                m_dto.webConference.authenticationId = dtoEb.webConference.authenticationId;
                m_dto.webConference.authenticationPassword = dtoEb.webConference.authenticationPassword;
                m_dto.webConference.duration = dtoEb.webConference.duration;
                m_dto.webConference.meetingSvcFQHN = dtoEb.webConference.meetingSvcFQHN;
                m_dto.webConference.meetingSvcType = dtoEb.webConference.meetingSvcType;
                m_dto.webConference.message = dtoEb.webConference.message;
                m_dto.webConference.provider = dtoEb.webConference.provider;
                m_dto.webConference.startDatetimeInUTC = dtoEb.webConference.startDatetimeInUTC;
                m_dto.webConference.state = dtoEb.webConference.state;
                m_dto.webConference.webConferenceId = dtoEb.webConference.webConferenceId;
                m_dto.webConference.webConferenceUrl = dtoEb.webConference.webConferenceUrl;

                if (dtoEb.webConference.journalState == null)
                {
                    m_dto.webConference.journalState = null;
                }
                else
                {
                    List<VccWebService.ConferenceStateDTO> listState = new List<VccWebService.ConferenceStateDTO>();

                    foreach (EbWebService.ConferenceStateDTO stO in dtoEb.webConference.journalState)
                    {
                        if (stO != null)
                        {
                            VccWebService.ConferenceStateDTO newStateOb = new VccWebService.ConferenceStateDTO();
                            newStateOb.actualEndTimeInUTC = stO.actualEndTimeInUTC;
                            newStateOb.actualNumberOfParticipants = stO.actualNumberOfParticipants;
                            newStateOb.actualStartTimeInUTC = stO.actualStartTimeInUTC;

                            if (stO.actualParticipants == null)
                            {
                                newStateOb.actualParticipants = null;
                            }
                            else
                            {
                                List<VccWebService.ParticipantUserDTO> listParticipants = new List<VccWebService.ParticipantUserDTO>();

                                foreach (EbWebService.ParticipantUserDTO paO in stO.actualParticipants)
                                {
                                    if (paO != null)
                                    {
                                        VccWebService.ParticipantUserDTO newParticipantOb = new VccWebService.ParticipantUserDTO();
                                        newParticipantOb.deviceId = paO.deviceId;
                                        newParticipantOb.endTimeInUTC = paO.endTimeInUTC;
                                        newParticipantOb.id = paO.id;
                                        newParticipantOb.startTimeInUTC = paO.startTimeInUTC;

                                        listParticipants.Add(newParticipantOb);
                                    }
                                }

                                newStateOb.actualParticipants = listParticipants.ToArray();
                            }

                            listState.Add(newStateOb);
                        }
                    }

                    m_dto.webConference.journalState = listState.ToArray();
                }

                // The connector configuration is copied field by field into the existing local
                // object, or into a new one; a null configuration clears it.
                if (dtoEb.webConference.webConferenceConnectorConfiguration == null)
                {
                    m_dto.webConference.webConferenceConnectorConfiguration = null;
                }
                else
                {
                    if (m_dto.webConference.webConferenceConnectorConfiguration == null)
                    {
                        m_dto.webConference.webConferenceConnectorConfiguration = new WebConferenceConnectorConfigurationDTO();
                    }



                    m_dto.webConference.webConferenceConnectorConfiguration.enabled = dtoEb.webConference.webConferenceConnectorConfiguration.enabled;
                    m_dto.webConference.webConferenceConnectorConfiguration.fullyQualifiedHostName = dtoEb.webConference.webConferenceConnectorConfiguration.fullyQualifiedHostName;
                    m_dto.webConference.webConferenceConnectorConfiguration.id = dtoEb.webConference.webConferenceConnectorConfiguration.id;
                    m_dto.webConference.webConferenceConnectorConfiguration.name = dtoEb.webConference.webConferenceConnectorConfiguration.name;
                    m_dto.webConference.webConferenceConnectorConfiguration.password = dtoEb.webConference.webConferenceConnectorConfiguration.password;
                    m_dto.webConference.webConferenceConnectorConfiguration.userName = dtoEb.webConference.webConferenceConnectorConfiguration.userName;
                    m_dto.webConference.webConferenceConnectorConfiguration.version = dtoEb.webConference.webConferenceConnectorConfiguration.version;
                    m_dto.webConference.webConferenceConnectorConfiguration.webConferenceConnectorType = dtoEb.webConference.webConferenceConnectorConfiguration.webConferenceConnectorType;

                }



            }

            // Passes m_dto itself, so the id check always succeeds and a full update recomputes
            // members, artefacts and the active state. UpdateCommands then refreshes the commands
            // even when no setter along the way triggered a refresh.
            UpdateFromVccDto(m_dto, true);
            UpdateCommands();
            TWL("UpdateFromEventBrokerDto", "");
        }

		/// <summary>
		/// Finds a member by SymUserId, first among contact members and then among external
		/// members, updates it and sets it to Unchanged, which counts as surviving the sweep in
		/// UpdateFromVccDto. With bCreateIfNotExists it then adds the pending MyOwn or Creator
		/// object or creates a new member; with false an unknown user is ignored.
		/// </summary>
		internal void UpdateMember(VccWebService.ConferenceUserDTO vccdtoUser, bool bCreateIfNotExists, bool bFullUpdate)
		{
			foreach (ContactMember member in m_managerContactMembers.Items)
			{
				if (member.SymUserId == vccdtoUser.userId)
				{
					member.UpdateFromVccDto(vccdtoUser, bFullUpdate);
					member.SaveState = ContactMember.SaveStates.Unchanged;
					return;
				}
			}

			foreach (ExternalMember member in m_managerExternalMembers.Items)
			{
				if (member.SymUserId == vccdtoUser.userId)
				{
					member.UpdateFromVccDto(vccdtoUser, bFullUpdate);
					member.SaveState = ExternalMember.SaveStates.Unchanged;
					return;
				}
			}

			if (bCreateIfNotExists == false)
			{
				return;
			}

			// MyOwn and Creator can exist outside the manager after UpdateFromVccDto resolves
			// them, so they are reused here instead of creating a duplicate member for the same
			// user.
			ContactMember contactmemberMyOwn = MyOwn as ContactMember;
			if (contactmemberMyOwn != null)
			{
				if (contactmemberMyOwn.SymUserId == vccdtoUser.userId)
				{
					contactmemberMyOwn.UpdateFromVccDto(vccdtoUser, bFullUpdate);
					m_managerContactMembers.AddContactMember(contactmemberMyOwn);
					// The own member's dial-in flag affects whether the conference can be started,
					// so its changes trigger UpdateCommands.
					contactmemberMyOwn.DialInChanged += new EventHandler(contactmemberMyOwn_DialInChanged);
					return;
				}
			}

			ContactMember contactmemberCreator = Creator as ContactMember;
			if (contactmemberCreator != null)
			{
				if(contactmemberCreator.SymUserId == vccdtoUser.userId)
				{
					contactmemberCreator.UpdateFromVccDto(vccdtoUser, bFullUpdate);
					m_managerContactMembers.AddContactMember(contactmemberCreator);
					return;
				}
			}

			// Only USER entries get a contact lookup; other types, and users with no known
			// contact, become external members.
			if (vccdtoUser.type == VccWebService.ConferenceUserType.USER)
			{
				Contact contact = m_serviceConference.Provider.GetContactBySymUserId(vccdtoUser.userId);
				if (contact != null)
				{
					ContactMember contactmember = new ContactMember(this, contact, vccdtoUser);
					m_managerContactMembers.AddContactMember(contactmember);
					if (contactmember.ItsMe == true)
					{
						contactmember.DialInChanged += new EventHandler(contactmemberMyOwn_DialInChanged);
					}
					return;
				}
			}

			ExternalMember externalmember = new ExternalMember(this, vccdtoUser);
			m_managerExternalMembers.AddExternalMember(externalmember);
		}


        /// <summary>
        /// Same lookup order as the controller DTO version, but it has no MyOwn step and leaves
        /// SaveState untouched, because event updates are not part of a mark and sweep.
        /// </summary>
        internal void UpdateMember(EbWebService.ConferenceUserDTO ebdtoUser, bool bCreateIfNotExists)
        {
            foreach (ContactMember member in m_managerContactMembers.Items)
            {
                if (member.SymUserId == ebdtoUser.userId)
                {
                    member.UpdateFromEventBrokerDto(ebdtoUser);
                    return;
                }
            }

            foreach (ExternalMember member in m_managerExternalMembers.Items)
            {
                if (member.SymUserId == ebdtoUser.userId)
                {
                    member.UpdateFromEventBrokerDto(ebdtoUser);
                    return;
                }
            }

            if (bCreateIfNotExists == false)
            {
                return;
            }

            ContactMember contactmemberCreator = Creator as ContactMember;
            if (contactmemberCreator != null)
            {
                if (contactmemberCreator.SymUserId == ebdtoUser.userId)
                {
                    m_managerContactMembers.AddContactMember(contactmemberCreator);
                    return;
                }
            }

            if (ebdtoUser.type == VccWebService.ConferenceUserType.USER)
            {
                Contact contact = m_serviceConference.Provider.GetContactBySymUserId(ebdtoUser.userId);
                if (contact != null)
                {
                    ContactMember contactmember = new ContactMember(this, contact, ebdtoUser);
                    
                    // In a moderated conference a member who joins through an event does not get
                    // moderator rights.
                    if (Moderated == true)
                    {
                        contactmember.ChangeModeratorRequest(false);
                    }

                    m_managerContactMembers.AddContactMember(contactmember);
                    if (contactmember.ItsMe == true)
                    {
                        contactmember.DialInChanged += new EventHandler(contactmemberMyOwn_DialInChanged);
                    }
                    return;
                }
            }

            ExternalMember externalmember = new ExternalMember(this, ebdtoUser);
            m_managerExternalMembers.AddExternalMember(externalmember);
        }


		/// <summary>
		/// Refreshes commands when the local user's dial-in flag changes, because the conference
		/// can be started only if the moderator dials out.
		/// </summary>
		private void contactmemberMyOwn_DialInChanged(object sender, EventArgs e)
		{
			UpdateCommands();
		}

		/// <summary>
		/// Removes the first member with the given SymUserId, looking at contact members before
		/// external members. Each removal inside a loop is followed straight by return, so the
		/// enumeration never continues after the collection has changed.
		/// </summary>
		internal void RemoveMember(string sSymUserId)
		{
			foreach (ContactMember contactmember in m_managerContactMembers.Items)
			{
				if (contactmember.SymUserId == sSymUserId)
				{
					m_managerContactMembers.RemoveContactMember(contactmember);
					if (contactmember.ItsMe == true)
					{
						// Detaching a new delegate works because delegates with the same target
						// and method compare equal.
						contactmember.DialInChanged -= new EventHandler(contactmemberMyOwn_DialInChanged);
					}

					return;
				}
			}
			foreach (ExternalMember externalmember in m_managerExternalMembers.Items)
			{
				if (externalmember.SymUserId == sSymUserId)
				{
					m_managerExternalMembers.RemoveExternalMember(externalmember);
					return;
				}
			}
		}

		/// <summary>
		/// Recomputes the base flags and every conference command. A command is created and
		/// registered the first time its condition holds; after that only its availability and
		/// enabled state change. Callers include the setters, SetActive, license changes, own
		/// dial-in changes and updates from the event broker.
		/// </summary>
		private void UpdateCommands()
		{
			// Any state refresh cancels a pending ad hoc deactivation, so the one-minute timer
			// affects only a conference that stays unchanged.
			StopAdhocConferenceCreatedTimer(); // always

			if (Active == true)
			{
				Changable = false;
				Deletable = false;
				Joinable = true;
				Startable = false;
			}
			else
			{
				// Example for Startable: in a moderated conference, a moderator who dials out may
				// start it; the same moderator with DialIn set may not. In an unmoderated
				// conference anyone may start it.
				Changable = AmIModerator == true && Adhoc == false;
				// Deleting requires a server id in addition to moderator rights.
				Deletable = m_dto.id != "new" && AmIModerator == true;
				Joinable = false;
				Startable = Moderated == false || (AmIModerator == true && MyOwn != null && MyOwn.DialIn == false);
			}
			
			
			if(m_commandClear == null)
			{
				// Clear is offered only to a moderator of an active conference holding the meet-me
				// license. It is enabled only while the own member is ACTIVE, IN_QUEUE, RESERVED
				// or ON_HOLD.
				if (Active == true && AmIModerator == true && m_serviceConference.LicenseMeetMeConference)
				{
					bool bClearEnabled = ((ContactMember)MyOwn).MemberState == ContactMember.MemberStates.ACTIVE ||
										   ((ContactMember)MyOwn).MemberState == ContactMember.MemberStates.IN_QUEUE ||
										   ((ContactMember)MyOwn).MemberState == ContactMember.MemberStates.RESERVED || 
										   ((ContactMember)MyOwn).MemberState == ContactMember.MemberStates.ON_HOLD;

					m_commandClear = new ConferenceCommand(this, ConferenceCommand.Predefined.Clear);
					m_commandClear.SetAvailable(true);
					m_commandClear.SetEnabled(bClearEnabled);
					AddCommand(m_commandClear);
				}
			}
			else
			{
				bool bCondition = Active == true && AmIModerator == true && m_serviceConference.LicenseMeetMeConference;

				bool bClearEnabled = ((ContactMember)MyOwn).MemberState == ContactMember.MemberStates.ACTIVE ||
									   ((ContactMember)MyOwn).MemberState == ContactMember.MemberStates.IN_QUEUE ||
									   ((ContactMember)MyOwn).MemberState == ContactMember.MemberStates.RESERVED ||
									   ((ContactMember)MyOwn).MemberState == ContactMember.MemberStates.ON_HOLD;

				m_commandClear.SetAvailable(bCondition);
				m_commandClear.SetEnabled(bCondition && bClearEnabled);
			}

			// Delete follows the same rule as the Deletable flag, except that it also needs the
			// meet-me license and does not check the server id.
			if (m_commandDelete == null)
			{
				if (Active == false && AmIModerator == true && m_serviceConference.LicenseMeetMeConference)
				{
					m_commandDelete = new ConferenceCommand(this, ConferenceCommand.Predefined.Delete);
					m_commandDelete.SetAvailable(true);
					m_commandDelete.SetEnabled(true);
					AddCommand(m_commandDelete);
				}
			}
			else
			{
				m_commandDelete.SetAvailable(Active == false && AmIModerator == true && m_serviceConference.LicenseMeetMeConference);
				m_commandDelete.SetEnabled(Active == false && AmIModerator == true && m_serviceConference.LicenseMeetMeConference);
			}

			// Edit and Create depend only on the meet-me license, so a license change is enough to
			// add or toggle them.
			if (m_commandEdit == null)
			{
				if (m_serviceConference.LicenseMeetMeConference)
				{
					m_commandEdit = new ConferenceCommand(this, ConferenceCommand.Predefined.EditConf);
					AddCommand(m_commandEdit);
					m_commandEdit.SetAvailable(true);
					m_commandEdit.SetEnabled(true);
				}
			}
			else
			{
				m_commandEdit.SetAvailable(m_serviceConference.LicenseMeetMeConference);
				m_commandEdit.SetEnabled(m_serviceConference.LicenseMeetMeConference);
			}

			if (m_commandCreate == null)
			{
				if (m_serviceConference.LicenseMeetMeConference)
                {
					m_commandCreate = new ConferenceCommand(this, ConferenceCommand.Predefined.Create);
					AddCommand(m_commandCreate);
					m_commandCreate.SetAvailable(true);
					m_commandCreate.SetEnabled(true);
				}
			}
			else
			{
				m_commandCreate.SetAvailable(m_serviceConference.LicenseMeetMeConference);
				m_commandCreate.SetEnabled(m_serviceConference.LicenseMeetMeConference);
			}

            // Join Web is offered for an active conference that already has an attend URL, or when
            // a licensed moderator may add a web part. Example: active, no URL, web license and
            // moderator, with CanJoinWebConference true, makes it available.
            bool bJoinWebCondition = Active == true &&
                                        (!String.IsNullOrEmpty(WebProviderAttendURL) || 
                                            (m_serviceConference.LicenseWebConference == true && 
                                                AmIModerator == true &&  
                                                m_serviceConference.CanJoinWebConference()));

			if (m_commandJoinWeb == null)
			{
                if (bJoinWebCondition)
				{
					m_commandJoinWeb = new ConferenceCommand(this, ConferenceCommand.Predefined.JoinWeb);
					m_commandJoinWeb.SetAvailable(true);
					// Availability and enabled state differ: the command is visible as soon as the
					// condition holds, but usable only while the local user is in the conference.
					m_commandJoinWeb.SetEnabled(AmIInConference());
					AddCommand(m_commandJoinWeb);
				}
			}
			else
			{
                m_commandJoinWeb.SetAvailable(bJoinWebCondition);
                m_commandJoinWeb.SetEnabled(AmIInConference() && bJoinWebCondition);
			}
			
			if (m_commandCopyPin == null)
			{
				if (Active == true && m_serviceConference.LicenseMeetMeConference)
				{
					m_commandCopyPin = new ConferenceCommand(this, ConferenceCommand.Predefined.CopyPin);
					m_commandCopyPin.SetAvailable(true);
					m_commandCopyPin.SetEnabled(true);
					AddCommand(m_commandCopyPin);
				}
			}
			else
			{
				m_commandCopyPin.SetAvailable(Active == true && m_serviceConference.LicenseMeetMeConference);
				m_commandCopyPin.SetEnabled(Active == true && m_serviceConference.LicenseMeetMeConference);
			}

			// Lock and Unlock are available in complementary states of Locked, and both are
			// enabled only for a moderator who is in the active conference. Mute and Unmute follow
			// the same rule with Muted.
			if (m_commandLock == null)
			{
				if (Active == true && Locked == false)
				{
					m_commandLock = new ConferenceCommand(this, ConferenceCommand.Predefined.Lock);
					m_commandLock.SetAvailable(true);
					m_commandLock.SetEnabled(AmIModerator == true && AmIInConference() == true);
					AddCommand(m_commandLock);
				}
			}
			else
			{
				m_commandLock.SetAvailable(Active == true && Locked == false);
				m_commandLock.SetEnabled(Active == true && Locked == false && AmIModerator == true && AmIInConference() == true);
			}
			if (m_commandMute == null)
			{
				if (Active == true && Muted == false)
				{
					m_commandMute = new ConferenceCommand(this, ConferenceCommand.Predefined.Mute);
					m_commandMute.SetAvailable(true);
					m_commandMute.SetEnabled(AmIModerator == true && AmIInConference() == true);
					AddCommand(m_commandMute);
				}
			}
			else
			{
				m_commandMute.SetAvailable(Active == true && Muted == false);
				m_commandMute.SetEnabled(Active == true && Muted == false && AmIModerator == true && AmIInConference() == true);
			}

			// Unlock and Unmute are created on the first pass even when their condition is false.
			// If no command with the same id is registered yet, it is registered unavailable and
			// disabled, and later passes set its real state.
			if (m_commandUnlock == null)
			{
				m_commandUnlock = new ConferenceCommand(this, ConferenceCommand.Predefined.Unlock);
				if (Active == true && Locked == true)
				{
					m_commandUnlock.SetAvailable(true);
					m_commandUnlock.SetEnabled(AmIModerator == true && AmIInConference() == true);
				}
				if (CommandManager.ContainsKey(m_commandUnlock.Id) == false)
				{
					m_commandUnlock.SetAvailable(false);
					m_commandUnlock.SetEnabled(false);
					AddCommand(m_commandUnlock);
				}
			}
			else
			{
				m_commandUnlock.SetAvailable(Active == true && Locked == true);
				m_commandUnlock.SetEnabled(Active == true && Locked == true && AmIModerator == true && AmIInConference() == true);
			}
			if (m_commandUnmute == null)
			{
				m_commandUnmute = new ConferenceCommand(this, ConferenceCommand.Predefined.Unmute);
				if (Active == true && Muted == true)
				{
					m_commandUnmute.SetAvailable(true);
					m_commandUnmute.SetEnabled(AmIModerator == true && AmIInConference() == true);
				}
				if (CommandManager.ContainsKey(m_commandUnmute.Id) == false)
				{
					m_commandUnmute.SetAvailable(false);
					m_commandUnmute.SetEnabled(false);
					AddCommand(m_commandUnmute);
				}
			}
			else
			{
				m_commandUnmute.SetAvailable(Active == true && Muted == true);
				m_commandUnmute.SetEnabled(Active == true && Muted == true && AmIModerator == true && AmIInConference() == true);
			}

		}

		/// <summary>
		/// Wires the conference up after construction: event registration, the license subscription
		/// that Terminate removes, the dormant ad hoc timer, and the first command refresh.
		/// </summary>
		private void InitializeCommands()
		{
			EventInspector.Register(this);

			m_serviceConference.LicenseChanged += new EventHandler(m_serviceConference_LicenseChanged);

            // A due time and period of -1 leave the timer dormant until
            // StartAdhocConferenceCreatedTimer calls Change.
            AdhocConferenceCreatedTimer = new System.Threading.Timer(AdhocConferenceCreatedTimerCallback, null, -1, -1);

			UpdateCommands();
		}

		private void m_serviceConference_LicenseChanged(object sender, EventArgs e)
		{
			UpdateCommands();
		}

		private static bool IsWebAddress(string sUrl)
		{
			Uri uri;
			return Uri.TryCreate(sUrl, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
		}

		/// <summary>
		/// Opens the attend URL with the shell when a provider and URL are set. A Win32Exception is
		/// shown only for one specific error code and is otherwise swallowed; any other exception
		/// is shown to the user.
		/// </summary>
		private void commandJoinWeb_Invoked(object sender, InvokedEventArgs e)
		{
			if (WebProvider != "WebConfNone" && String.IsNullOrEmpty(WebProviderAttendURL) == false)
			{
				string sAttendURL = WebProviderAttendURL;
				if (IsWebAddress(sAttendURL) == false)
				{
					TW("commandJoinWeb_Invoked: web conference address is not a web address");
					return;
				}

				try
				{
					System.Diagnostics.Process.Start(sAttendURL);
				}
				catch (Win32Exception exW)
				{
					if (exW.ErrorCode == -2147467259)
					{
						Siemens.OptiClient.Forms.MessageBox.Show(exW.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}

				}
				catch (Exception ex)
				{
					Siemens.OptiClient.Forms.MessageBox.Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);

				}
			}

		}

		private void commandCreateWorkgroup_Invoked(object sender, InvokedEventArgs e)
		{


		}


		private void commandEdit_Invoked(object sender, InvokedEventArgs e)
		{
		}

		/// <summary>
		/// Dispatches on the command id. JoinWeb opens the attend URL under the same checks as
		/// commandJoinWeb_Invoked, and Clear makes its own command available and enabled again. Any
		/// exception, including one from the service lookup, goes to Failure.DoException.
		/// </summary>
		private void ConferenceCommand_Invoked(object sender, InvokedEventArgs e)
		{
			try
			{
				m_serviceConference = PluginManager.GetService(typeof(ConferenceService)) as ConferenceService;

				if (e.Command.Id == ConferenceCommand.Predefined.JoinWeb.ToString())
				{
                    if (WebProvider != "WebConfNone" && String.IsNullOrEmpty(WebProviderAttendURL) == false && IsWebAddress(WebProviderAttendURL))
                    {
                        string sAttendURL = WebProviderAttendURL;

                        try
                        {
                            System.Diagnostics.Process.Start(sAttendURL);
                        }
                        catch (Win32Exception exW)
                        {
                            if (exW.ErrorCode == -2147467259)
                            {
                                Siemens.OptiClient.Forms.MessageBox.Show(exW.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                        }
                        catch (Exception ex)
                        {
                            Siemens.OptiClient.Forms.MessageBox.Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        }
                    }
				}
				else if (e.Command.Id == ConferenceCommand.Predefined.Clear.ToString())
				{
					m_commandClear.SetAvailable(true);
					m_commandClear.SetEnabled(true);
				}
			}
			catch (Exception ex)
			{
				Failure.DoException(ex);
			}

		}

		#endregion internal methods

		#region join
		/// <summary>
		/// Joins without the web part.
		/// </summary>
		public override ResultArgs Join()
		{
            return Join(false);
		}

        /// <summary>
        /// Checks synchronously that the server is reachable and MyOwn is a contact member, stores
        /// the web flag, and hands the add-participant call to a background thread. A successful
        /// result only means the task was started; server errors later appear as user info items.
        /// </summary>
        public override ResultArgs Join(bool bWithWebPart)
        {
            TWE("Join", null);
            ServiceResultArgs result = new ServiceResultArgs(false);

            if (m_serviceConference.VirtualConferenceControllerManagement == null)
            {
                result.ChangeTo("Server is not available", "");
                TWL("Join", result);
                return result;
            }

            this.m_bAutostartWeb = bWithWebPart;

            ContactMember contactmember = MyOwn as ContactMember;
            if (contactmember == null)
            {
                result.ChangeTo("MyOwn is unknown", "");
                TWL("Join", result);
                Failure.DoDevelopmentRequest("Unknown MyOwn");

                return result;
            }

            result.ChangeTo(true);

            // The user DTO is built on the calling thread, before the background task starts.
            VccWebService.ConferenceUserDTO user = contactmember.GetAsDto(null);

            JoinMemberTaskDelegate taskJoinMember = new JoinMemberTaskDelegate(JoinMemberTask);
            StartDelegateThread threadSetMemberShip = new StartDelegateThread("JoinMemberTask", System.Threading.ThreadPriority.AboveNormal, 0, taskJoinMember, new object[] { user });
            threadSetMemberShip.Start();


            TWL("Join", result);
            return result;
        }

		/// <summary>
		/// Same flow as Join, but for a given member, which must be this assembly's ContactMember
		/// type; any other type gets "Convert not successful.".
		/// </summary>
		public override ResultArgs JoinContactMember(Siemens.OptiClient.ConferenceService.ContactMember contactmember)
		{
			TWE("JoinContactMember", null);
			ServiceResultArgs result = new ServiceResultArgs(false);

			if (m_serviceConference.VirtualConferenceControllerManagement == null)
			{
				result.ChangeTo("Server is not available", "");
				TWL("JoinContactMember", result);
				return result;
			}

			ContactMember contRealContactmember = contactmember as ContactMember;
			if (contRealContactmember == null)
			{
				result.ChangeTo("Convert not successful.", "");
				TWL("JoinContactMember", result);
				return result;
			}

			result.ChangeTo(true);

            VccWebService.ConferenceUserDTO user = contRealContactmember.GetAsDto(null);

            JoinMemberTaskDelegate taskJoinMember = new JoinMemberTaskDelegate(JoinMemberTask);
            StartDelegateThread threadSetMemberShip = new StartDelegateThread("JoinMemberTask", System.Threading.ThreadPriority.AboveNormal, 0, taskJoinMember, new object[] { user });
            threadSetMemberShip.Start();


			TWL("JoinContactMember", result);
			return result;
        }


        /// <summary>
        /// Runs on the background thread and reads Id at that time. A failed AddParticipantEx is
        /// shown as a server error, with the solution included when there is one, and exceptions go
        /// to Failure.DoException.
        /// </summary>
        private void JoinMemberTask(VccWebService.ConferenceUserDTO userDto)
        {
            TWE("JoinContactMemberTask", "");
            ServiceResultArgs result = new ServiceResultArgs(false);

            try
            {
                result = m_serviceConference.VirtualConferenceControllerManagement.AddParticipantEx(Id, userDto);
                if (result.Successful == false)
                {
                    if (String.IsNullOrEmpty(result.SolutionText))
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, result.ProblemText, null);
                    }
                    else
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, String.Format(l_sSolution, result.ProblemText, result.SolutionText), null);
                    }
                }
            }
            catch (Exception exx)
            {
                Failure.DoException(exx);
            }

            TWL("JoinMemberTask", result);
        }

		/// <summary>
		/// Same flow as JoinContactMember for external members; the user DTO comes from the
		/// external member itself.
		/// </summary>
		public override ResultArgs JoinExternalMember(Siemens.OptiClient.ConferenceService.ExternalMember externalmember)
		{
			TWE("JoinExternalMember", null);
			ServiceResultArgs result = new ServiceResultArgs(false);

			if (m_serviceConference.VirtualConferenceControllerManagement == null)
			{
				result.ChangeTo("Server is not available", "");
				TWL("JoinExternalMember", result);
				return result;
			}

			ExternalMember externalMember = externalmember as ExternalMember;
			if (externalMember == null)
			{
				result.ChangeTo("Convert not successful.", "");
				TWL("JoinExternalMember", result);
				return result;
			}

			result.ChangeTo(true);

            VccWebService.ConferenceUserDTO user = externalMember.GetAsDto();

            JoinMemberTaskDelegate taskJoinMember = new JoinMemberTaskDelegate(JoinMemberTask);
            StartDelegateThread threadSetMemberShip = new StartDelegateThread("JoinMemberTask", System.Threading.ThreadPriority.AboveNormal, 0, taskJoinMember, new object[] { user });
            threadSetMemberShip.Start();


            TWL("JoinExternalMember", result);
			return result;
		}
		#endregion join

		#region start
		/// <summary>
		/// Waits for a pending save, marks this client as initiator, and for a conference with no
		/// server id treats it as ad hoc. It confirms large conferences, checks the title, forces
		/// everyone to dial-out and requires phone numbers, then starts StartConferenceTask on a
		/// background thread.
		/// </summary>
		public override ResultArgs Start(string sCallOutAddress, bool bWithWebPart)
		{
			TWE("Start", "sCallOutAddress = '" + sCallOutAddress + "', bWithWebPart = " + bWithWebPart.ToString());
			ServiceResultArgs result = new ServiceResultArgs(false);

			try
			{
				if (m_ManualResetEventConfSaved != null)
				{ 
					// Waits at most 10 seconds for the save or PIN task. After a timeout, or a
					// save that failed, the event is not cleared, so the next Start checks the
					// same event and flag again until a new save replaces them.
					if (m_ManualResetEventConfSaved.WaitOne(10000, false) == false)
					{
						// timeout
						TW("Timeout when saving the conference");
						result.ChangeTo("Timeout when saving the conference, so they will not be started", "");
						TWL("Start", result);
						return result;
					}
					else
					{
						if (m_bConfSavedSuccessfull == true)
						{
							TW("Conference saved successful -> now start it");
						}
						else
						{
							TW("Conference NOT saved successful");
							result.ChangeTo("Conference NOT saved successful, so they will not be started", "");
							TWL("Start", result);
							return result;
						}
					}
					m_ManualResetEventConfSaved = null;
				}

			}
			catch(Exception ex)
			{
				// An exception while waiting is reported, but the start continues as if no save
				// were pending.
				Failure.DoDevelopmentRequest(ex);
			}

			Initiator = true;
			if (m_serviceConference.VirtualConferenceControllerManagement == null)
			{
				result.ChangeTo("Server is not available", "");
				TWL("Start", result);
				return result;
			}
			if (String.IsNullOrEmpty(Id) == true || Id == "new")
			{
				Adhoc = true;


				// Example: 11 members trigger the question. Any answer other than Yes returns a
				// successful result without starting anything.
				if (this.Members.Length > 10)
				{
					DialogResult dresShowForm = Siemens.OptiClient.Forms.MessageBox.Show(l_sConfirmLargeAdHocConference, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dresShowForm != System.Windows.Forms.DialogResult.Yes)
					{
						return new ResultArgs(true);
					}
					
				}
				
				if (String.IsNullOrEmpty(Title))
				{
					return new ResultArgs(l_sErrorConferenceTitleEmptyText);
				}

				// The title is trimmed and then checked again, so a title of only spaces is
				// rejected even though the first check passed.
				Title = Title.Trim();
				if (String.IsNullOrEmpty(Title))
				{
					return new ResultArgs(l_sErrorConferenceTitleEmptyText);
				}

				foreach (ExternalMember externalmember in ExternalMembersManager.Items)
				{
					// Each external member is switched to dial-out before its number is checked.
					// On the first member without a number the method returns, and the members
					// already switched stay switched.
					externalmember.ChangeDialInRequest(false);
					if (String.IsNullOrEmpty(externalmember.Tel))
					{
						return new ResultArgs(l_sErrorDialOutHasNoPhoneNumber);
					}
				}
				foreach (ContactMember contactmember in ContactMembersManager.Items)
				{
					// For contact members the result of the dial-out switch serves as the phone
					// number check.
					if(contactmember.ChangeDialInRequest(false).Successful == false)
					{
						return new ResultArgs(l_sErrorDialOutHasNoPhoneNumber);
					}
				}
			}

			StartConferenceTaskDelegate taskStartConference = new StartConferenceTaskDelegate(StartConferenceTask);
			StartDelegateThread threadSetMemberShip = new StartDelegateThread("StartConferenceTask", System.Threading.ThreadPriority.AboveNormal, 0, taskStartConference, new object[] { sCallOutAddress, bWithWebPart });
			threadSetMemberShip.Start();			
			
			result.ChangeTo(true);			
			
			TWL("Start", result);
			return result;
		}

		/// <summary>
		/// Background part of Start. An ad hoc conference is created first and its new Id is
		/// stored. A callout address turns the template into a preactive conference and saves the
		/// own user with that address. The conference is then started with voice-only or non-voice
		/// media, and a success sets the connected state.
		/// </summary>
		private void StartConferenceTask(string sCallOutAddress, bool bWithWebPart)
		{
			TWE("StartConferenceTask", "sCallOutAddress = '" + sCallOutAddress + "', bWithWebPart = " + bWithWebPart.ToString());

            try
            {
                // Preset to success, so a conference that is not ad hoc and has no callout address
                // goes straight to the start step.
                VccService.ConferenceDtoResultArgs result = new VccService.ConferenceDtoResultArgs();
                result.ChangeTo(true);

                if (Adhoc == true)
                {
                    result = m_serviceConference.VirtualConferenceControllerManagement.CreateConferenceEx(GetAsDto(false, true));
                    if (result.Successful == true)
                    {
                        Id = result.Dto.id;
                        if (bWithWebPart == true)
                        {
                            // Ad hoc conferences started with the web part are registered with the
                            // service by their new Id.
                            m_serviceConference.AddStartedAdHocWebConference(Id);
                        }
                    }
                }
                if (result.Successful == true)
                {
                    if (String.IsNullOrEmpty(sCallOutAddress) == false)
                    {
                        result = m_serviceConference.VirtualConferenceControllerManagement.CreateVirtualConferenceFromTemplateEx(Id);
                        if (result.Successful == true)
                        {
                            // If the own user is not among the template users, nothing is saved
                            // and the template result decides whether the start goes ahead.
                            result.Dto.conferenceAttribute.vccType = VccWebService.ConferenceUserVccType.CONFERENCE_PREACTIVE;

                            foreach (VccWebService.ConferenceUserDTO userDto in result.Dto.users)
                            {
                                if (userDto.userId == m_serviceConference.Provider.Parameters.Connection.SymUserId)
                                {
                                    userDto.callOutAddress = sCallOutAddress;
                                    result = m_serviceConference.VirtualConferenceControllerManagement.SaveConferenceUserEx(Id, userDto, VccWebService.ConferenceUserVccType.CONFERENCE_PREACTIVE);
                                    break;
                                }
                            }
                        }
                    }
                }

                if (result.Successful == true)
                {
                    ServiceResultArgs resultStart = new ServiceResultArgs(false);



                    // Set before the start call, so the flag reflects the request even if the
                    // start fails.
                    AutostartWebPart = bWithWebPart;

                    if (bWithWebPart == true)
                    {
                        resultStart = m_serviceConference.VirtualConferenceControllerManagement.StartConferenceWithMedia(Id, VccWebService.MediaType.MEDIA_SERVICE_ALL_EXCEPT_VOICE, m_serviceConference.Provider.Parameters.Connection.Userid);
                    }
                    else
                    {
                        resultStart = m_serviceConference.VirtualConferenceControllerManagement.StartConferenceWithMedia(Id, VccWebService.MediaType.MEDIA_SERVICE_VOICE_ONLY, m_serviceConference.Provider.Parameters.Connection.Userid);
                    }

                    if (resultStart.Successful == false)
                    {
                        // The match ignores case: "Wrong State" or "ILLEGAL STATE" both count as
                        // an already running conference. That case is reported as a warning and
                        // treated as success.
                        if (resultStart.ProblemText.ToLower().Contains("wrong state") || (resultStart.ProblemText.ToLower().Contains("illegal state")))
                        {
                            m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Warning, l_sServerWarning, l_sServerConferenceStartedWarning, null); 
							
							resultStart.ChangeTo(true); // solves the problem, that the Web Image is not shown 
                        }
						else
						{
							// Any other media start failure gets one more attempt with the plain
							// start call; only its result is judged below.
							resultStart = m_serviceConference.VirtualConferenceControllerManagement.StartConferenceEx(Id);
						}
                    }

                    if (resultStart.Successful == true)
                    {
                        SetStateConnected(null);
                    }
                    else
                    {
                        // The same state texts from the fallback start also count as an already
                        // running conference and mark it connected.
                        if (resultStart.ProblemText.ToLower().Contains("wrong state") || (resultStart.ProblemText.ToLower().Contains("illegal state")))
                        {
                            m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Warning, l_sServerWarning, l_sServerConferenceStartedWarning, null);
                            SetStateConnected(null);

                            resultStart.ChangeTo(true); // solves the problem, that the Web Image is not shown 
                        }
                        else if (String.IsNullOrEmpty(resultStart.SolutionText))
                        {
                            m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, resultStart.ProblemText, null);
                        }
                        else
                        {
                            m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, String.Format(l_sSolution, resultStart.ProblemText, resultStart.SolutionText), null);
                        }
                    }
                }
                else
                {
                    // Reached when the ad hoc create, the template step or the callout save
                    // failed.
                    if (String.IsNullOrEmpty(result.SolutionText))
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, result.ProblemText, null);
                    }
                    else
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, String.Format(l_sSolution, result.ProblemText, result.SolutionText), null);
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }

			TWL("StartConferenceTask", null);
        }
		
		#endregion start

		/// <summary>
		/// Does nothing when the state is unchanged. Deactivation also clears Muted and Locked, and
		/// the Locked setter refreshes commands before the final UpdateCommands call.
		/// </summary>
		internal void SetActive(bool bActive)
		{
			if (Active == bActive)
			{
				return;
			}
			Active = bActive;
			if (Active == false)
			{
				Muted = false;
				Locked = false;
			}
			UpdateCommands();
		}
		/// <summary>
		/// With no text the start time is the local current time. Otherwise fixed positions are
		/// read: 0-3 year, 4-5 month, 6-7 day, 9-10 hour, 11-12 minute, 13-14 second, with
		/// character 8 skipped, so the text needs at least 15 characters. Each field passes the
		/// current local value as the fallback argument, and the result is stamped as UTC.
		/// </summary>
		internal void SetStateConnected(string sStartTime)
		{		
			if (String.IsNullOrEmpty(sStartTime))
			{
				this.StartTime = System.DateTime.Now;
			}
			else
			{
				Int32 iYear = Siemens.Runtime.Convert.ToInt(sStartTime.Substring(0, 4), System.DateTime.Now.Year);
				Int32 iMonth = Siemens.Runtime.Convert.ToInt(sStartTime.Substring(4, 2), System.DateTime.Now.Month);
				Int32 iDay = Siemens.Runtime.Convert.ToInt(sStartTime.Substring(6, 2), System.DateTime.Now.Day);
				Int32 iHour = Siemens.Runtime.Convert.ToInt(sStartTime.Substring(9, 2), System.DateTime.Now.Hour);
				Int32 iMinute = Siemens.Runtime.Convert.ToInt(sStartTime.Substring(11, 2), System.DateTime.Now.Minute);
				Int32 iSecond = Siemens.Runtime.Convert.ToInt(sStartTime.Substring(13, 2), System.DateTime.Now.Second);

				this.StartTime = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond, System.DateTimeKind.Utc);
			}

			SetActive(true);
		}

		/// <summary>
		/// Attached only during a Change*Request assignment, so only local edits raise Unchanged to
		/// Modified.
		/// </summary>
		private void Conference_PropertyChanged(object sender, EventArgs e)
		{
			if (SaveState == SaveStates.Unchanged)
			{
				SaveState = SaveStates.Modified;
			}
		}

		internal ConferenceService ConferenceService
		{
			get
			{
				return m_serviceConference;
			}
		}

		#region mute/unmute
		/// <summary>
		/// Hands the server call to a background thread and returns success at once; the server
		/// result only appears later, as a user info item on failure. Unmute, Lock, Unlock and
		/// Terminate follow the same pattern.
		/// </summary>
		internal ResultArgs Mute()
		{
			TWE("Mute", "");
			ServiceResultArgs result = new ServiceResultArgs(false);
			if (m_serviceConference.VirtualConferenceControllerManagement == null)
			{
				result.ChangeTo("Server is not available", "");
				TWL("Mute", result);
				return result;
			}

			StartDelegateThread threadSetMemberShip = new StartDelegateThread("MuteConferenceTask", System.Threading.ThreadPriority.AboveNormal, 0, new MuteConferenceTaskDelegate(MuteConferenceTask), null);
			threadSetMemberShip.Start();			
			
			result.ChangeTo(true);			
			
			TWL("Mute", result);
			return result;
		}

		private void MuteConferenceTask()
        {
			TWE("MuteConferenceTask", "");
            // The server call is made before the try block; only the error reporting below is
            // inside it.
            ServiceResultArgs result = m_serviceConference.VirtualConferenceControllerManagement.MuteConferenceEx(Id);
            try
            {
                if (result.Successful == false)
                {
                    if (String.IsNullOrEmpty(result.SolutionText))
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, result.ProblemText, null);
                    }
                    else
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, String.Format(l_sSolution, result.ProblemText, result.SolutionText), null);
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }

			TWL("MuteConferenceTask", result);
        }

		internal ResultArgs Unmute()
		{
			TWE("Unmute", "");
			ServiceResultArgs result = new ServiceResultArgs(false);
			if (m_serviceConference.VirtualConferenceControllerManagement == null)
			{
				result.ChangeTo("Server is not available", "");
				TWL("Unmute", result);
				return result;
			}

			StartDelegateThread threadSetMemberShip = new StartDelegateThread("UnmuteConferenceTask", System.Threading.ThreadPriority.AboveNormal, 0, new UnmuteConferenceTaskDelegate(UnmuteConferenceTask), null);
			threadSetMemberShip.Start();			
			
			result.ChangeTo(true);		

			TWL("Unmute", result);
			return result;
		}

		private void UnmuteConferenceTask()
        {
			TWE("UnmuteConferenceTask", "");
            // Failures are shown with the solution text when the server supplies one.
            ServiceResultArgs result = m_serviceConference.VirtualConferenceControllerManagement.UnmuteConferenceEx(Id);
            try
            {
                if (result.Successful == false)
                {
                    if (String.IsNullOrEmpty(result.SolutionText))
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, result.ProblemText, null);
                    }
                    else
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, String.Format(l_sSolution, result.ProblemText, result.SolutionText), null);
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }

			TWL("UnmuteConferenceTask", result);
		}
		#endregion mute/unmute

		#region lock/unlock
		internal ResultArgs Lock()
		{
			TWE("Lock", "");
			ServiceResultArgs result = new ServiceResultArgs(false);
			if (m_serviceConference.VirtualConferenceControllerManagement == null)
			{
				result.ChangeTo("Server is not available", "");
				TWL("Lock", result);
				return result;
			}

			StartDelegateThread threadSetMemberShip = new StartDelegateThread("LockConferenceTask", System.Threading.ThreadPriority.AboveNormal, 0, new LockConferenceTaskDelegate(LockConferenceTask), null);
			threadSetMemberShip.Start();			
			
			result.ChangeTo(true);			
			
			TWL("Lock", result);
			return result;
		}

		private void LockConferenceTask()
		{
			TWE("LockConferenceTask", "");
            // Reads Id when the task runs, not when Lock was called.
            ServiceResultArgs result = m_serviceConference.VirtualConferenceControllerManagement.LockConferenceEx(Id);
            try
            {
                if (result.Successful == false)
                {
                    if (String.IsNullOrEmpty(result.SolutionText))
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, result.ProblemText, null);
                    }
                    else
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, String.Format(l_sSolution, result.ProblemText, result.SolutionText), null);
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }

			TWL("LockConferenceTask", result);
		}

		internal ResultArgs Unlock()
		{
			TWE("Unlock", "");
			ServiceResultArgs result = new ServiceResultArgs(false);
			if (m_serviceConference.VirtualConferenceControllerManagement == null)
			{
				result.ChangeTo("Server is not available", "");
				TWL("Unlock", result);
				return result;
			}

			StartDelegateThread threadSetMemberShip = new StartDelegateThread("UnlockConferenceTask", System.Threading.ThreadPriority.AboveNormal, 0, new UnlockConferenceTaskDelegate(UnlockConferenceTask), null);
			threadSetMemberShip.Start();			
			
			result.ChangeTo(true);		

			TWL("Unlock", result);
			return result;
		}

		private void UnlockConferenceTask()
		{
			TWE("UnlockConferenceTask", "");
            ServiceResultArgs result = m_serviceConference.VirtualConferenceControllerManagement.UnlockConferenceEx(Id);
            try
            {
                if (result.Successful == false)
                {
                    if (String.IsNullOrEmpty(result.SolutionText))
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, result.ProblemText, null);
                    }
                    else
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, String.Format(l_sSolution, result.ProblemText, result.SolutionText), null);
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }

			TWL("UnlockConferenceTask", result);
		}
		#endregion lock/unlock

		#region terminate
		/// <summary>
		/// Drops the license subscription first, even when the server is unavailable, so a
		/// terminated conference stops reacting to license changes.
		/// </summary>
		internal ResultArgs Terminate()
		{
			TWE("Terminate", "");
			m_serviceConference.LicenseChanged -= new EventHandler(m_serviceConference_LicenseChanged);
			ServiceResultArgs result = new ServiceResultArgs(false);
			if (m_serviceConference.VirtualConferenceControllerManagement == null)
			{
				result.ChangeTo("Server is not available", "");
				TWL("Terminate", result);
				return result;
			}

			StartDelegateThread threadSetMemberShip = new StartDelegateThread("TerminateConferenceTask", System.Threading.ThreadPriority.AboveNormal, 0, new TerminateConferenceTaskDelegate(TerminateConferenceTask), null);
			threadSetMemberShip.Start();			
			
			result.ChangeTo(true);		

			TWL("Terminate", result);
			return result;
		}

		private void TerminateConferenceTask()
		{
			TWE("TerminateConferenceTask", "");
            ServiceResultArgs result = m_serviceConference.VirtualConferenceControllerManagement.TerminateConferenceEx(Id);
            try
            {
                if (result.Successful == false)
                {
                    if (String.IsNullOrEmpty(result.SolutionText))
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, result.ProblemText, null);
                    }
                    else
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, String.Format(l_sSolution, result.ProblemText, result.SolutionText), null);
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
			TWL("TerminateConferenceTask", result);
		}
		#endregion terminate

		#region JoinWeb
		/// <summary>
		/// With a running web part and an attend URL, the browser is opened on the calling thread.
		/// A non-moderator gets only a trace and a failed result. Otherwise a moderator adds or
		/// starts the web part on a background thread through JoinWebTask.
		/// </summary>
		internal ResultArgs JoinWeb()
		{
			TWE("JoinWeb", "");
			ServiceResultArgs result = new ServiceResultArgs(false);

            if (WebProvider != "WebConfNone" && String.IsNullOrEmpty(WebProviderAttendURL) == false && m_dto.webConference.state == VccWebService.WebConferenceState.IN_CONFERENCE)
            {
                try
                {
                    if (IsWebAddress(WebProviderAttendURL))
                    {
                        result.ChangeTo(true);
                        System.Diagnostics.Process.Start(WebProviderAttendURL);
                    }
                    else
                    {
                        result.ChangeTo("The web conference address is not a valid web address", "");
                    }
                }
                catch (Win32Exception exW)
                {
                    // Only this one Win32 error code is copied into the result; for other codes
                    // the result stays failed with no text.
                    if (exW.ErrorCode == -2147467259)
                    {
                        result.ChangeTo(exW.Message, "");
                    }

                }
                catch (Exception ex)
                {
                    result.ChangeTo(ex.Message, "");
                }
			}
			else if (AmIModerator == false)
			{
				TW("JoinWeb cancelled due to missing moderator priviledges");
			}
			else
			{
				StartDelegateThread threadSetMemberShip = new StartDelegateThread("JoinWebTask", System.Threading.ThreadPriority.AboveNormal, 0, new JoinWebTaskDelegate(JoinWebTask), null);
				threadSetMemberShip.Start();

				result.ChangeTo(true);		
			}
			TWL("JoinWeb", result);
			return result;
		}

		/// <summary>
		/// A known provider type starts the web-only media of the existing web part. With no type,
		/// the valid providers are queried: more than one raises the change event so the user can
		/// pick one, exactly one is added directly, and none is only traced.
		/// </summary>
		private void JoinWebTask()
		{
			TWE("JoinWebTask", "");
            ServiceResultArgs result = new ServiceResultArgs(false);

            try
            {
                if (WebProviderType != -1)
                {
                    TW("JoinWebTask: starting web_only conference part");
                    result = m_serviceConference.VirtualConferenceControllerManagement.StartConferenceWithMedia(Id, VccWebService.MediaType.MEDIA_SERVICE_WEB_ONLY, m_serviceConference.Provider.Parameters.Connection.Userid);

                    if (result.Successful == true)
                    {
                        AutostartWebPart = true;
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(result.SolutionText))
                        {
                            m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, result.ProblemText, null);
                        }
                        else
                        {
                            m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, String.Format(l_sSolution, result.ProblemText, result.SolutionText), null);
                        }
                    }
                }
                else
                {
                    // get the list of available web providers
                    Dictionary<string, int> listWebProviders = m_serviceConference.GetValidWebConferenceProviders();

                    TW("JoinWebTask: " + listWebProviders.Count.ToString() + " WebProviders found");

                    // Stays a default pair unless exactly one provider exists, and it is used only
                    // in that branch.
                    KeyValuePair<string, int> defaultWebProvider = new KeyValuePair<string, int>();

                    if (listWebProviders.Count > 0)
                    {
                        if (listWebProviders.Count > 1)
                        {
                            // raise event to show form with provider selection and updated conference properties
                            ConferenceEventArgs CEvtArgs = new ConferenceEventArgs(this);
                            OnConferenceManagementChange(CEvtArgs);
                        }
                        else
                        {
                            // choose defaultWebProvider - only one is available
                            foreach (KeyValuePair<string, int> WebConPair in listWebProviders)
                            {
                                defaultWebProvider = WebConPair;
                                break;
                            }
                            TW("JoinWebTask: defaultWebProvider = " + defaultWebProvider.Key);
                            // add Symphonia Web Conference DTO to the running conference
                            result = AddWebPartToRunningConference(defaultWebProvider.Key, defaultWebProvider.Value) as ServiceResultArgs;
                        }
                    }
                    else
                    {
                        TW("JoinWebTask: no WebProviders found");
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }

			TWL("JoinWebTask", result);
		}

        /// <summary>
        /// Records the provider locally through the change requests, which can mark the conference
        /// Modified, then asks the server to add a 120 minute web part under the connection's user
        /// id with type EXTERNAL. On success the web part is flagged for autostart; failures go to
        /// the user as server errors.
        /// </summary>
        public override ResultArgs AddWebPartToRunningConference(string sWebConferenceProvider, int iWebConferenceProviderType)
        {

            ServiceResultArgs result = new ServiceResultArgs(false);
            VccWebService.WebConferenceDTO webConferenceDTO = new VccWebService.WebConferenceDTO();
            webConferenceDTO.webConferenceConnectorConfiguration = null;

            ChangeWebProviderTypeRequest(iWebConferenceProviderType);
            ChangeWebProviderRequest(sWebConferenceProvider);

            webConferenceDTO.duration = 120;
            webConferenceDTO.meetingSvcType = iWebConferenceProviderType;
            webConferenceDTO.provider = sWebConferenceProvider;
            // authenticationId and authenticationPassword are set by the web conference worker server for the provider


            result = m_serviceConference.VirtualConferenceControllerManagement.AddWebConference(
                                                                            Id,
                                                                            webConferenceDTO.duration,
                                                                            m_serviceConference.Provider.Parameters.Connection.Userid,
                                                                            "",
                                                                            VccWebService.ConferenceUserType.EXTERNAL,
                                                                            webConferenceDTO);


            if (result.Successful == true)
            {
                AutostartWebPart = true;
            }
            else
            {
                if (String.IsNullOrEmpty(result.SolutionText))
                {
                    m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, result.ProblemText, null);
                }
                else
                {
                    m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, String.Format(l_sSolution, result.ProblemText, result.SolutionText), null);
                }
            }

            return result;
        }

        #endregion JoinWeb

        #region RegeneratePin
        /// <summary>
        /// Arms m_ManualResetEventConfSaved like a save does, so Start waits for it. The PIN task
        /// signals the event when it ends.
        /// </summary>
        public ResultArgs RegeneratePin()
        {
            TWE("RegeneratePin", "");
			VccService.ConferenceDtoResultArgs result = new VccService.ConferenceDtoResultArgs();
            if (m_serviceConference.VirtualConferenceControllerManagement == null)
            {
                result.ChangeTo("Server is not available", "");
                TWL("RegeneratePin", result);
                return result;
            }

			// A fresh unsignaled event replaces any earlier one, so a following Start waits for
			// this PIN task.
			m_ManualResetEventConfSaved = new ManualResetEvent(false);
			m_bConfSavedSuccessfull = false;

			StartDelegateThread threadSetMemberShip = new StartDelegateThread("RenegeratePinTask", System.Threading.ThreadPriority.AboveNormal, 0, new RegeneratePinPinTaskDelegate(RegeneratePinPinTask), null);
			threadSetMemberShip.Start();

			result.ChangeTo(true);

            TWL("RegeneratePin", result);
            return result;
        }

        /// <summary>
        /// Creates the conference first when it has no server id, applying the result with a
        /// partial update. It then asks for a numeric PIN only when Pin is empty:
        /// ChangePinRequest("") leads to a server PIN, while a non-empty value is kept as is.
        /// </summary>
        private void RegeneratePinPinTask()
        {
			TWE("RegeneratePinPinTask", "");
			VccService.ConferenceDtoResultArgs result = new VccService.ConferenceDtoResultArgs(); 
            try
            {
                if (String.IsNullOrEmpty(m_dto.id) || m_dto.id == "new")
                {
                    result = m_serviceConference.VirtualConferenceControllerManagement.CreateConferenceEx(GetAsDto(false, false));
                    if (result.Successful == true && result.Dto != null)
                    {
                        UpdateFromVccDto(result.Dto, false);
                    }
                }
                if (String.IsNullOrEmpty(Pin))
                {
                    string PIN = m_serviceConference.VirtualConferenceControllerManagement.RegenerateAccessCode(Id, VccWebService.UserAccountType.NUMERIC_VOICE_ACCOUNT);
                    if (String.IsNullOrEmpty(PIN) == false)
                    {
                        Pin = PIN;
                    }
                }
				// Saved only when the conference exists on the server, i.e. a needed create succeeded.
				m_bConfSavedSuccessfull = !String.IsNullOrEmpty(m_dto.id) && m_dto.id != "new";
				TWL("RegeneratePinPinTask", result);
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
				TWL("RegeneratePinPinTask", result);
            }
            finally
            {
                // Always signalled, including after exceptions, so a waiting Start never blocks
                // for the full timeout because of this task.
                m_ManualResetEventConfSaved.Set();
            }
        }


        #endregion RegeneratePin

        #region save changes
        /// <summary>
        /// Validates the title and dial-out phone numbers on the calling thread, arms the save
        /// event and starts SaveChangesTask. The returned success means only that the save was
        /// started.
        /// </summary>
        public override ResultArgs SaveChanges()
		{
			TWE("SaveChanges", "");
			VccService.ConferenceDtoResultArgs result = new VccService.ConferenceDtoResultArgs();
			if (m_serviceConference.VirtualConferenceControllerManagement == null)
			{
				result.ChangeTo("Server is not available", "");
				TWL("SaveChanges", result);
				return result;
			}
			if (String.IsNullOrEmpty(Title))
			{
				return new ResultArgs(l_sErrorConferenceTitleEmptyText);
			}
			Title = Title.Trim();
			if (String.IsNullOrEmpty(Title))
			{
				return new ResultArgs(l_sErrorConferenceTitleEmptyText);
			}

			foreach (ExternalMember externalmember in ExternalMembersManager.Items)
			{
				// Only dial-out external members need a number; an external member who dials in
				// may have none.
				if (externalmember.DialIn == false && String.IsNullOrEmpty(externalmember.Tel))
				{
					return new ResultArgs(l_sErrorDialOutHasNoPhoneNumber);
				}
			}

			m_ManualResetEventConfSaved = new ManualResetEvent(false);
			m_bConfSavedSuccessfull = false;

			StartDelegateThread threadSetMemberShip = new StartDelegateThread("SaveChangesTask", System.Threading.ThreadPriority.AboveNormal, 0, new SaveChangesTastDelegate(SaveChangesTask), null);
			threadSetMemberShip.Start();			
			
			result.ChangeTo(true);			

			TWL("SaveChanges", result);
			return result;
		}

		/// <summary>
		/// Creates the conference when it has no server id. Otherwise it ensures a PIN, removes the
		/// server web part if the local provider was cleared, and saves. A valid returned DTO is
		/// applied with a partial update and sets the success flag that Start checks.
		/// </summary>
		private void SaveChangesTask()
		{
			TWE("SaveChangesTask", "");
			VccService.ConferenceDtoResultArgs result = new VccService.ConferenceDtoResultArgs(); 
            try
            {
                if (String.IsNullOrEmpty(m_dto.id) || m_dto.id == "new")
                {
                    result = m_serviceConference.VirtualConferenceControllerManagement.CreateConferenceEx(GetAsDto(false, false));

                }
                else
                {
					if (String.IsNullOrEmpty(Pin))
					{
						string PIN = m_serviceConference.VirtualConferenceControllerManagement.RegenerateAccessCode(Id, VccWebService.UserAccountType.NUMERIC_VOICE_ACCOUNT);
						if (String.IsNullOrEmpty(PIN) == false)
						{
							Pin = PIN;
						}
					}

					// Example: the server DTO still holds a web part, but the user chose no
					// provider (type -1), so the web part is deleted before saving. If that delete
					// fails, the save is skipped.
					if ((m_dto.webConference != null) && (WebProviderType == -1))
                    {
                        VccService.DeleteWebConferenceResultArgs deleteResult = m_serviceConference.VirtualConferenceControllerManagement.DeleteWebConference(Id, ((ContactMember)this.MyOwn).SymUserId, VccWebService.ConferenceUserType.USER);
                        if (deleteResult.Successful == false)
                        {
                            if (String.IsNullOrEmpty(deleteResult.SolutionText))
                            {
                                m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, deleteResult.ProblemText, null);
                            }
                            else
                            {
                                m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, String.Format(l_sSolution, deleteResult.ProblemText, deleteResult.SolutionText), null);
                            }

                            TWL("SaveChangesTask", deleteResult);
                            // Returning inside the try still runs the finally block, so a waiting
                            // Start wakes with the success flag still false.
                            return;
                        }
                    }
					


                    result = m_serviceConference.VirtualConferenceControllerManagement.SaveConferenceEx(GetAsDto(false, false));
                }


                if (result.Successful == true)
                {
                    if (result.Dto == null || String.IsNullOrEmpty(result.Dto.id))
                    {
						// A success without a usable DTO leaves the success flag false, so Start
						// will not proceed.
						result.ChangeTo("The returned DTO was invalid.", "");
                    }
                    else
                    {
						if (result.Dto.users == null || result.Dto.users.Length < 1)
						{
							Failure.DoStackTrace("We have a problem, that there are no users in the conferenceDTO");
							// An empty user list in the reply is replaced by the users previously
							// known, so the partial update does not sweep every member away.
							result.Dto.users = m_dto.users;
						}
                        UpdateFromVccDto(result.Dto, false);

						m_bConfSavedSuccessfull = true;
					}
                }
                else
                {
                    if (String.IsNullOrEmpty(result.SolutionText))
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, result.ProblemText, null);
                    }
                    else
                    {
                        m_serviceConference.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, String.Format(l_sSolution, result.ProblemText, result.SolutionText), null);
                    }
					m_bConfSavedSuccessfull = false;
				}


				TWL("SaveChangesTask", result);
				return;
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
				TWL("SaveChangesTask", result);
				return;
			}
			finally
			{
				// Signalled on every path, so Start's wait ends as soon as this task finishes.
				m_ManualResetEventConfSaved.Set();
			}
		}
		#endregion save changes

		#region edit
		/// <summary>
		/// Chooses between the edit and view events according to Changable, which UpdateCommands
		/// keeps false while the conference is active or ad hoc. It always returns success.
		/// </summary>
		internal ResultArgs EditConf()
		{
			TWE("EditConf", "");
			// raise event
			ServiceResultArgs result = new ServiceResultArgs(true);

			if (Changable)
			{
				ConferenceEventArgs CEvtArgs = new ConferenceEventArgs(this);
				OnConferenceManagementChange(CEvtArgs);
			}
			else
			{
				ConferenceEventArgs CEvtArgs = new ConferenceEventArgs(this);
				OnConferenceManagementView(CEvtArgs);
			}

			TWL("EditConf", result);

			return result;
		}
		#endregion edit

		#region create
		/// <summary>
		/// Collects the contact of every member into an array and raises the create event with it;
		/// the result is always successful.
		/// </summary>
		internal ResultArgs Create()
		{
			TWE("Create", "");			
			
			ServiceResultArgs result = new ServiceResultArgs(true);

			ArrayList alist = new ArrayList(); // needed for event
			foreach (Siemens.OptiClient.ConferenceService.Member cmember in Members)
			{
				alist.Add(cmember.Contact);
			}

			ContactsEventArgs CEvtArgs = new ContactsEventArgs((Contact[])alist.ToArray(typeof(Contact)));

			OnConferenceManagementCreate(CEvtArgs);
			
			TWL("Create", result);

			return result;
		}
		#endregion create

		#region ChangeXXRequest
		/// <summary>
		/// Each Change*Request attaches the property-changed handler only for its own assignment,
		/// so only these edits mark the conference Modified. Here the PIN change then runs
		/// RegeneratePin, which arms the save event that Start waits on.
		/// </summary>
		public override ResultArgs ChangePinRequest(string sPin)
		{
			PinChanged += new EventHandler(Conference_PropertyChanged);
			Pin = sPin;
			RegeneratePin();
			PinChanged -= new EventHandler(Conference_PropertyChanged);
			return new ResultArgs(true);
		}

		public override ResultArgs ChangeTitleRequest(string sTitle)
		{
			// Trimming comes first, so a title of only spaces is rejected and the stored title has
			// no surrounding spaces.
			sTitle = sTitle.Trim();
			if (String.IsNullOrEmpty(sTitle))
			{
				return new ResultArgs(l_sErrorConferenceTitleEmptyText);
			}

			TitleChanged += new EventHandler(Conference_PropertyChanged);
			Title = sTitle;
			TitleChanged -= new EventHandler(Conference_PropertyChanged);
			return new ResultArgs(true);
		}
		public override ResultArgs ChangeDescriptionRequest(string sDescription)
		{
			DescriptionChanged += new EventHandler(Conference_PropertyChanged);
			Description = sDescription;
			DescriptionChanged -= new EventHandler(Conference_PropertyChanged);
			return new ResultArgs(true);
		}
		/// <summary>
		/// Switching moderation on removes moderator rights from every contact member except the
		/// creator; switching it off makes every contact member a moderator. External members are
		/// not changed here.
		/// </summary>
		public override ResultArgs ChangeModeratedRequest(bool bModerated)
		{
			if (bModerated == true)
			{
				foreach (ContactMember contactmember in m_managerContactMembers.Items)
				{
					if (contactmember != this.Creator)
					{
						contactmember.ChangeModeratorRequest(false);
					}
				}
			}
			else
			{
				// everybody can moderate
				foreach (ContactMember contactmember in m_managerContactMembers.Items)
				{
					contactmember.ChangeModeratorRequest(true);
				}
			}

			ModeratedChanged += new EventHandler(Conference_PropertyChanged);
			Moderated = bModerated;
			ModeratedChanged -= new EventHandler(Conference_PropertyChanged);
			return new ResultArgs(true);
		}
		public override ResultArgs ChangeAdhocRequest(bool bAdhoc)
		{
			AdhocChanged += new EventHandler(Conference_PropertyChanged);
			Adhoc = bAdhoc;
			AdhocChanged -= new EventHandler(Conference_PropertyChanged);
			return new ResultArgs(true);
		}
		public override ResultArgs ChangeRecordNameRequest(bool bRecordName)
		{
			RecordNameChanged += new EventHandler(Conference_PropertyChanged);
			RecordName = bRecordName;
			RecordNameChanged -= new EventHandler(Conference_PropertyChanged);
			return new ResultArgs(true);
		}

		public override ResultArgs ChangePreventServerEmailNotificationRequest(bool bPreventServerEmailNotification)
		{
			PreventServerEmailNotificationChanged += new EventHandler(Conference_PropertyChanged);
			PreventServerEmailNotification = bPreventServerEmailNotification;
			PreventServerEmailNotificationChanged -= new EventHandler(Conference_PropertyChanged);
			return new ResultArgs(true);
		}

		/// <summary>
		/// After the assignment, Join Web is enabled only when a provider is chosen, a URL is set
		/// and the web license is present.
		/// </summary>
		public override ResultArgs ChangeWebProviderAttendURLRequest(string sURL)
		{
			WebProviderAttendURLChanged += new EventHandler(Conference_PropertyChanged);
			WebProviderAttendURL = sURL;
			WebProviderAttendURLChanged -= new EventHandler(Conference_PropertyChanged);
            if (m_commandJoinWeb != null)
            {
                m_commandJoinWeb.SetEnabled(WebProvider != "WebConfNone" && String.IsNullOrEmpty(WebProviderAttendURL) == false && m_serviceConference.LicenseWebConference);
            }
			return new ResultArgs(true);
		}

		public override ResultArgs ChangeWebProviderPasswordRequest(string sPassword)
		{
			WebProviderPasswordChanged += new EventHandler(Conference_PropertyChanged);
			WebProviderPassword = sPassword;
			WebProviderPasswordChanged -= new EventHandler(Conference_PropertyChanged);
			return new ResultArgs(true);
		}

		public override ResultArgs ChangeWebProviderRequest(string sProvider)
		{
			WebProviderChanged += new EventHandler(Conference_PropertyChanged);
			WebProvider = sProvider;
			WebProviderChanged -= new EventHandler(Conference_PropertyChanged);
			return new ResultArgs(true);
		}

		public override ResultArgs ChangeWebProviderTypeRequest(int iType)
		{
			WebProviderTypeChanged += new EventHandler(Conference_PropertyChanged);
			WebProviderType = iType;
			WebProviderTypeChanged -= new EventHandler(Conference_PropertyChanged);
			return new ResultArgs(true);
		}

		public override ResultArgs ChangeWebProviderUserIDRequest(string sID)
		{
			WebProviderUserIdChanged += new EventHandler(Conference_PropertyChanged);
			WebProviderUserId = sID;
			WebProviderUserIdChanged -= new EventHandler(Conference_PropertyChanged);
			return new ResultArgs(true);
		}
		#endregion ChangeXXRequest

        #region GetAsDto
        /// <summary>
        /// Builds a new DTO from the local properties. The preactive flag sets vccType on the
        /// conference and on every user, the ad hoc flag sets the adhoc attribute, a web part is
        /// included only for a chosen provider type, and count equals the number of users. For
        /// example, three contact members and two external members give a count of 5.
        /// </summary>
        private VccWebService.VirtualConferenceDTO GetAsDto(bool bSaveAsPreactive, bool bSaveAsAdhoc)
        {
            VccWebService.VirtualConferenceDTO vcdto = new VccWebService.VirtualConferenceDTO();
            vcdto.conferenceAttribute = new VccWebService.ConferenceAttributeDTO();
            vcdto.id = Id;
            vcdto.conferenceAttribute.title = Title;
            vcdto.conferenceAttribute.description = Description;

            if (bSaveAsPreactive == true)
            {
                vcdto.conferenceAttribute.vccType = VccWebService.ConferenceUserVccType.CONFERENCE_PREACTIVE;
            }
            else
            {
                vcdto.conferenceAttribute.vccType = VccWebService.ConferenceUserVccType.CONFERENCE_INACTIVE;
            }

            vcdto.conferenceAttribute.adhoc = bSaveAsAdhoc;

            if (Creator != null && Creator is ContactMember)
            {
                vcdto.conferenceAttribute.creator = ((ContactMember)Creator).SymUserId;
            }
            vcdto.conferenceAttribute.leaderActivationEnabled = Moderated;
            vcdto.conferenceAttribute.preventEmailNotification = PreventServerEmailNotification;
            vcdto.conferenceAttribute.sourceId = "";
            vcdto.conferenceAttribute.startTimeInUTC = null;
            vcdto.conferenceAttribute.duration = 120; //default duration


            vcdto.voiceConference = new VccWebService.VoiceConferenceDTO();

			vcdto.voiceConference.voiceConferencePin = Pin;

            vcdto.voiceConference.bridgeNumber = BridgeNumber;
            vcdto.voiceConference.mustRecordName = RecordName;
            if (JoinOption == JoinOptions.JoinParticipant)
            {
                vcdto.voiceConference.callOutMode = VccWebService.ConferenceUserCallOutMode.CALLOUT_PARTICIPANT_FIRST;
            }
            else
            {
                vcdto.voiceConference.callOutMode = VccWebService.ConferenceUserCallOutMode.CALLOUT_ONLY_FIRST_PARTICIPANT;
            }
            vcdto.voiceConference.isDialIn = true;
            vcdto.voiceConference.isDialOut = true;

            if (WebProviderType != -1)
            {
                // An unchanged provider type reuses the server's web part with its existing
                // settings; a new type gets a fresh 120 minute web part whose connector type
                // equals the service type.
                if (m_dto.webConference != null && m_dto.webConference.meetingSvcType == WebProviderType)
                {
                    vcdto.webConference = m_dto.webConference;
                }
                else
                {
                    vcdto.webConference = new VccWebService.WebConferenceDTO();
                    vcdto.webConference.duration = 120;
                    vcdto.webConference.meetingSvcType = WebProviderType;
                    vcdto.webConference.webConferenceConnectorConfiguration = new VccWebService.WebConferenceConnectorConfigurationDTO();
                    vcdto.webConference.webConferenceConnectorConfiguration.webConferenceConnectorType = WebProviderType;
                    // sophonia worker server chooses the connector only with meetingSvcType 
                }
            }
            else
            {
                vcdto.webConference = null;
            }

            List<VccWebService.ConferenceUserDTO> listUsers = new List<VccWebService.ConferenceUserDTO>();
            foreach (ContactMember contactmember in ContactMembersManager.Items)
            {
                VccWebService.ConferenceUserDTO user;
                if (bSaveAsAdhoc == true && contactmember == Creator)
                {
                    user = contactmember.GetAsDto(null);
                }
                else
                {
                    user = contactmember.GetAsDto(null);
                }
                // Set vccType of memebers to the conference vccType when conference is saved
                user.vccType = vcdto.conferenceAttribute.vccType; 
                // Without leader activation every external member is sent as MODERATOR, but a
                // contact member only when its SymUserId is empty.
                if (Moderated == false && String.IsNullOrEmpty(contactmember.SymUserId) == true)
                {
                    user.role = "MODERATOR"; //every member may has the MODERATOR role when there is no leader activation
                }
                listUsers.Add(user);
            }
            foreach (ExternalMember externalmember in ExternalMembersManager.Items)
            {
                VccWebService.ConferenceUserDTO user = externalmember.GetAsDto();
                // Set vccType of memebers to the conference vccType when conference is saved
                user.vccType = vcdto.conferenceAttribute.vccType;  
                if (Moderated == false)
                {
                    user.role = "MODERATOR"; //every member may has the MODERATOR role when there is no leader activation
                }
                listUsers.Add(user);
            }
            vcdto.users = listUsers.ToArray();
			vcdto.conferenceAttribute.count = vcdto.users.Length;
            List<string> resourceUrl = new List<string>();
            foreach (Artefact artefacts in ArtefactsManager.Items)
            {
                resourceUrl.Add(artefacts.Url);
            }
            // Artefact URLs are sent in the manager's order; UpdateFromVccDto matches them back by
            // URL.
            vcdto.conferenceAttribute.resourceURL = resourceUrl.ToArray();
            return vcdto;
        }
        #endregion GetAsDto

        /// <summary>
        /// Restores the local properties and members from the last server DTO by reapplying it with
        /// a partial update, but only while the conference can be changed. For an unsaved
        /// conference the id check in UpdateFromVccDto ignores the call.
        /// </summary>
        public override ResultArgs DiscardChanges()
		{
			if (Changable == true)
			{
				// writing m_dto to the member variables using UpdateFromVccDto
				UpdateFromVccDto(m_dto, false);
			}
			return new ResultArgs(true);
		}

		/// <summary>
		/// Trace helpers: TWE writes an entry line, TWL an exit line with the return value when
		/// there is one, and TW writes nothing unless tracing is active.
		/// </summary>
		private void TWE(string sName, string sParameters)
		{
			if (String.IsNullOrEmpty(sParameters))
			{
				TW(sName + " (E)");
			}
			else
			{
				TW(sName + " (E) - " + sParameters);
			}
		}
		private void TWL(string sName, object oReturn)
		{
			if(oReturn == null)
			{
				TW(sName + " (L)");
			}
			else
			{
				TW(sName + " (L) - Return = " + oReturn.ToString());
			}
		}
		private void TW(string sText)
		{
			if (Siemens.Diagnostics.Trace.Active == false)
			{
				return;
			}
			Siemens.Diagnostics.Trace.WriteLine(sText, "SSCSC");
		}

		private void EventBroker_UserJoined(VccWebService.ConferenceUserDTO vccdtoUser)
		{
		}

		#region JoinMember JoinExternalMember

		/// <summary>
		/// Always wraps the contact in a new member object and passes it on to JoinContactMember.
		/// </summary>
		public override ResultArgs JoinMember(Contact contact)
		{
			ContactMember member = new ContactMember(this, contact);
			return JoinContactMember(member);
		}

		/// <summary>
		/// Normalizes the number to international form when the translator returns a usable
		/// address, prefers a directory contact with that number, and otherwise joins an external
		/// member for the number.
		/// </summary>
		public override ResultArgs JoinMember(string sTel)
		{
			if (m_serviceConference.Provider.AddressTranslatorService != null)
			{
				// try to convert to international
				UriResultArgs result = m_serviceConference.Provider.AddressTranslatorService.ConvertToInternational(sTel, ATSService.InputModes.OutlookUI);
				if (result.Successful && result.Uri != null && String.IsNullOrEmpty(result.Uri.Address) == false)
				{
					sTel = result.Uri.Address;
				}
			}

			if (m_serviceConference.Provider.ContactDirectoryService != null)
			{
				Contact contactFound = m_serviceConference.Provider.ContactDirectoryService.FindContactByPhoneNumber(sTel);
				if (contactFound != null)
				{
					return JoinMember(contactFound);
				}
			}

			ExternalMember member = GetExternalMember(sTel);
			return JoinExternalMember(member);
		}

		/// <summary>
		/// Returns the external member whose Tel equals the number exactly, or else a new member
		/// that is not added to the manager here.
		/// </summary>
		internal ExternalMember GetExternalMember(string sTel)
		{
			TWE("GetExternalMember", "");

			foreach (ExternalMember member in m_managerExternalMembers.Items)
			{
                if (member.Tel == sTel)
                {
                    TWL("GetExternalMember", member);
                    return member;
                }
			}
                
            ExternalMember newMember = new ExternalMember(this, sTel, sTel, "");
			TWL("GetExternalMember", newMember);
			return newMember;
		}
		#endregion JoinMember JoinExternalMember

		/// <summary>
		/// False while MyOwn is unknown, which disables every moderator-only command in
		/// UpdateCommands.
		/// </summary>
		internal bool AmIModerator
		{
			get
			{
				if (MyOwn == null)
				{
					return false;
				}
				return MyOwn.Moderator;
			}
		}
		
		public override ResultArgs ChangeJoinOptionRequest(JoinOptions eJoinOption)
		{
			JoinOptionChanged += new EventHandler(Conference_PropertyChanged);
			JoinOption = eJoinOption;
			JoinOptionChanged -= new EventHandler(Conference_PropertyChanged);
			return new ResultArgs(true);
		}

		/// <summary>
		/// Updates the member with the given SymUserId. When it is the local user, the conference
		/// and every other member refresh their commands, because the Clear command reads the own
		/// member state. An unknown id raises a development request.
		/// </summary>
		internal void SetMemberState(string sId, Siemens.OptiClient.ConferenceService.Member.MemberStates eMemberState)
		{
			foreach (ContactMember contactmember in m_managerContactMembers.Items)
			{
				if (contactmember.SymUserId == sId)
				{
					contactmember.SetMemberState(eMemberState);
					if (contactmember.ItsMe == true)
					{
						UpdateCommands();
						foreach (ContactMember member in m_managerContactMembers.Items)
						{
							if (member != contactmember)
							{
								member.UpdateCommands();
							}
						}
						foreach (ExternalMember member in m_managerExternalMembers.Items)
						{
							member.UpdateCommands();
						}
					}
					return;
				}
			}
			foreach (ExternalMember externalmember in m_managerExternalMembers.Items)
			{
				if (externalmember.SymUserId == sId)
				{
					externalmember.SetMemberState(eMemberState);
					return;
				}
			}
			Failure.DoDevelopmentRequest("UserId was not found in ConferenceMembers");
		}
        
        /// <summary>
        /// Finds the member with the given SymUserId in the same order as SetMemberState and raises
        /// a development request when none matches.
        /// </summary>
        internal void SetMemberStatusDescriptionText(string sId, string sStatusDescriptionText)
        {
            foreach (ContactMember contactmember in m_managerContactMembers.Items)
            {
                if (contactmember.SymUserId == sId)
                {
                    contactmember.ChangeStatusDescriptionTextRequest(sStatusDescriptionText);
                    return;
                }
            }
            foreach (ExternalMember externalmember in m_managerExternalMembers.Items)
            {
                if (externalmember.SymUserId == sId)
                {
                    externalmember.ChangeStatusDescriptionTextRequest(sStatusDescriptionText);
                    return;
                }
            }
            Failure.DoDevelopmentRequest("UserId was not found in ConferenceMembers");
        }


		/// <summary>
		/// Setting the same value does nothing; a real change refreshes commands because Lock and
		/// Unlock depend on it.
		/// </summary>
		internal bool Locked
		{
			get
			{
				return m_bLocked;
			}
			set
			{
				if (m_bLocked == value)
				{
					return;
				}
				m_bLocked = value;
				UpdateCommands();
			}
		}
		/// <summary>
		/// Commands are refreshed before the base class handles the change, since Changable depends
		/// on Adhoc.
		/// </summary>
		protected override void OnAdhocChanged()
		{
			this.UpdateCommands();
			base.OnAdhocChanged();
		}

		/// <summary>
		/// Refreshes commands only on a real change, because Mute and Unmute depend on Muted.
		/// </summary>
		internal void SetMuted(bool bMuted)
		{
			if (Muted == bMuted)
			{
				return;
			}
			Muted = bMuted;
			UpdateCommands();
		}

		public bool AutostartWebPart
		{
			get
			{
				return m_bAutostartWeb;
			}
			set
			{
				if (m_bAutostartWeb == value)
				{
					return;
				}
				m_bAutostartWeb = value;
				//NOTE: there is no UpdateCommands() because the commands are not modified by this property.
			}
		}
		/// <summary>
		/// Join Web depends on the attend URL, so commands are refreshed before the base class
		/// handles the change.
		/// </summary>
		protected override void OnWebProviderAttendURLChanged()
		{
			this.UpdateCommands();
			base.OnWebProviderAttendURLChanged();
		}
		/// <summary>
		/// Nearly every command depends on Active, so a change refreshes them first.
		/// </summary>
		protected override void OnActiveChanged()
		{
			this.UpdateCommands();
			base.OnActiveChanged();
		}

		/// <summary>
		/// The handler is skipped when no subscriber is attached, so these raises never throw on an
		/// empty event.
		/// </summary>
		private void OnConferenceManagementChange(ConferenceEventArgs e)
		{
			if (ConferenceManagementChange != null)
			{
				ConferenceManagementChange(this, e);
			}
		}

		private void OnConferenceManagementCreate(ContactsEventArgs e)
		{
			if (ConferenceManagementCreate != null)
			{
				ConferenceManagementCreate(this, e);
			}
		}

		private void OnConferenceManagementView(ConferenceEventArgs e)
		{
			if (ConferenceManagementView != null)
			{
				ConferenceManagementView(this, e);
			}
		}

        //sets the active state back to not active if the conference is not joined in 1 minute
        internal void StartAdhocConferenceCreatedTimer()
        {
            if (AdhocConferenceCreatedTimer != null)
            {
                 // Fires once after 60000 ms (one minute); a period of -1 disables repeats, and
                 // any UpdateCommands call cancels it beforehand.
                 AdhocConferenceCreatedTimer.Change(60000, -1);
            }
        }

        internal void StopAdhocConferenceCreatedTimer()
        {
            if (AdhocConferenceCreatedTimer != null)
            {
                // Setting both the due time and the period to -1 disarms the timer without
                // disposing it, so it can be armed again.
                AdhocConferenceCreatedTimer.Change(-1, -1);
            }
        }

        /// <summary>
        /// Runs on a thread pool thread; deactivating also clears Muted and Locked and refreshes
        /// the commands on that thread.
        /// </summary>
        private void AdhocConferenceCreatedTimerCallback(object state)
        {
            StopAdhocConferenceCreatedTimer();
            SetActive(false);
        }


		/// <summary>
		/// Maps a member status code to user text: two codes have their own message, and every
		/// other value, including unknown ones, reads as not reachable.
		/// </summary>
		internal string  GetMemberProblemStatusText(int VCCStatus)
		{
			switch (VCCStatus)
			{
				case (int)CONFERENCE_IN_USE_STATE.USER_REJECTED_TO_JOIN:
					return STATUS_USER_REJECTED_TO_JOIN;
				case (int)CONFERENCE_IN_USE_STATE.USER_JOIN_TIMEOUT:
					return STATUS_USER_JOIN_TIMEOUT;
				default:
					return STATUS_USER_CANT_BE_REACHED;
			}
			
	
		}

		public void RemoveAdHocTimer()
		{
			// used to solve on AdHoc Conferences the set member status text of the newly created starter/Para user
			AdhocConferenceCreatedTimer = null;
		}
		#region thread tasks
		/// <summary>
		/// Signatures match the task methods; the object arrays given to StartDelegateThread must
		/// follow the parameter order, for example StartConferenceTask receives the callout address
		/// first and the web flag second.
		/// </summary>
		private delegate void JoinMemberTaskDelegate(VccWebService.ConferenceUserDTO userDto);
		private delegate void JoinWebTaskDelegate();
		private delegate void LockConferenceTaskDelegate();
		private delegate void MuteConferenceTaskDelegate();
		private delegate void RegeneratePinPinTaskDelegate();
		private delegate void SaveChangesTastDelegate();
		private delegate void StartConferenceTaskDelegate(string sCallOutAddress, bool bWithWebPart);
		private delegate void TerminateConferenceTaskDelegate();
		private delegate void UnlockConferenceTaskDelegate();
		private delegate void UnmuteConferenceTaskDelegate();
		#endregion thread tasks		
    }
}
