using System;
using System.Text;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Common.UserInfo; // for UserInfoItem;
using Siemens.OptiClient.ConferenceService;

using Siemens.Collections.Generic;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.EventBrokerWebService; // for return types of EventBroker;
using System.Threading; // for ThreadPriority;
using Siemens.Runtime.Threading; // for StartDelegateThread;
using Ctm = Siemens.OptiClient.ConferenceService.ContactMember;
using Siemens.OptiClient.Forms; // for MessageBox;
using Siemens.Runtime; // for Lng;
using VccDto = Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO; // for VCC dto;
using EbDto = Siemens.Symphonia.Services.EventBrokerWebService.ConferenceUserDTO; // for EventBroker dto;
using Siemens.Diagnostics; // for Failure and Trace;

namespace Siemens.OptiClient.SharedServices.ConferenceService
{
	/// <summary>
	/// Wraps one contact in a conference and keeps a conference-server participant record (m_dto)
	/// in step with the member's role, dial-in flag and state. Each participant action runs on its
	/// own thread.
	/// </summary>
	internal class ContactMember : Ctm
	{
		//--------- (private) properties ---------

		private VccDto m_dto;   // main conference info;
		private Conference m_conference;  // store additional info ;

		// own commands of ContactMember;
		private ContactMemberCommand m_commandConnect;
		private ContactMemberCommand m_commandDelete;
		private ContactMemberCommand m_commandDrop;
		private ContactMemberCommand m_commandMute;
		private ContactMemberCommand m_commandUnmute;
		private ContactMemberCommand m_commandJoinConference;
		private ContactMemberCommand m_commandShowError;
		private ContactMemberCommand m_commandShowConnecting;
		private ContactMember m_contactmemberMyOwn;
		private bool m_bMyOwnInConference;

		private string m_sSymUserId = "";
		internal SaveStates SaveState;

		//--------- constructors ---------

		internal ContactMember(Conference conference, Contact contact)  // called by SSConferenceMembersManager.ContactMembersManagerCreateContactMember();
			: base(conference, contact)
		{
			this.m_conference = conference;
			// NewDto reads Contact and Uri from the base class, so it can only run after the base
			// constructor has set them.
			m_dto = NewDto();   // here m_dto.userId = contact.FullName; oder = Customfields["Sym"] => userId = lower(SymUserId);

			if (m_conference.Moderated)
			{
				this.DialIn = m_conference.ConferenceService.DialInDefaultModeratedConference;
			}
			else
			{
				this.DialIn = m_conference.ConferenceService.DialInDefaultOpenConference;
			}
			// The dial-in default is copied into the record by hand here. Setting DialIn does not
			// write m_dto.
			m_dto.isDialIn = this.DialIn;
			this.SymUserId = contact.CustomFields["SymUserId"];
			InitializeCommands();
		}


		internal ContactMember(Conference conference, Contact contact, VccDto dto)     // called by SSConferenceMembersManager.ContactMembersManagerCreateContactMember();
			: base(conference, contact)
		{
			this.m_conference = conference;
			// This constructor takes the server record as given, so role, dial-in and member state
			// all come from the server and not from the defaults.
			UpdateFromVccDto(dto, bFullUpdate: true);
			this.SymUserId = contact.CustomFields["SymUserId"];
			InitializeCommands();
		}

		internal ContactMember(Conference conference, Contact contact, EbDto dto)     // over namespace Siemens.Symphonia.Services.EventBrokerWebService called by SSConferenceMembersManager.IcmOnConferenceMemberMutedUnmuted();
			: base(conference, contact)
		{
			this.m_conference = conference;
			m_dto = NewDto();   // here m_dto.userId = contact.FullName; oder =Customfields["Sym"] => userId = SymUserId;
			this.SymUserId = contact.CustomFields["SymUserId"];
			// m_dto is created first so the userId check in UpdateFromEventBrokerDto has a value
			// to compare against. Without it the method would read a null record.
			UpdateFromEventBrokerDto(dto);
			InitializeCommands();
		}

		//--------- event handlers ---------

		void Conference_ActiveChanged(object sender, EventArgs e)
		{
			TW("ContactMember.Conference_ActiveChange: Member = " + this.ToString()); 	
			UpdateAvailableCommands();            
			ContactMember_MemberStateChanged(this, null);        
		}

		void Conference_MyOwnChanged(object sender, EventArgs e)
		{
			// The cast gives null when the conference's own member is not a ContactMember. The
			// MyOwn setter then only unhooks the old handler.
			MyOwn = m_conference.MyOwn as ContactMember;
		}


		ContactMember MyOwn
		{
			set
			{
				// Assigning the same member again returns early, so the handler is never attached
				// twice.
				if (m_contactmemberMyOwn == value)
					return;

				if (m_contactmemberMyOwn != null)
					m_contactmemberMyOwn.ModeratorChanged -= new EventHandler(MyOwn_ModeratorChanged);

				m_contactmemberMyOwn = value;

				if (m_contactmemberMyOwn != null)
				{
					m_contactmemberMyOwn.ModeratorChanged += new EventHandler(MyOwn_ModeratorChanged);
					// Called once straight away so the Delete command matches the current
					// moderator flag without waiting for the first change event.
					MyOwn_ModeratorChanged(m_contactmemberMyOwn, EventArgs.Empty);
				}
			}
		}

		void MyOwn_ModeratorChanged(object sender, EventArgs e)
		{
			// Only runs while m_contactmemberMyOwn is non-null, because the setter attaches this
			// handler only in that case.
			m_commandDelete.SetEnabled(m_contactmemberMyOwn.Moderator);
		}

		//--------- methods ---------

		private VccDto NewDto()
		{
			VccDto dto = new VccDto();
			// Every new member starts as a participant. GetAsDto is where a role of moderator is
			// sent, and only for internal users.
			dto.role = "PARTICIPANT";
			string sSymUserId = this.Contact.CustomFields["SymUserId"];
			if (String.IsNullOrEmpty(sSymUserId))
			{
				dto.type = 2;   // UserType.USERTYPE_EXTERNAL
				dto.userId = this.Contact.FullName;
			}
			else
			{
				dto.type = 1; // UserType.USERTYPE_INTERNAL
				// Internal users are identified by their lower-cased SymUserId. The same id is
				// compared again later against mutedBy and event-broker ids.
				dto.userId = sSymUserId.ToLowerInvariant();  // userId for com.siemens.ccm.sis.server.SessionDTO.getLocalId(userId) must always be lower case and with chars only;
			}

			// Only a tel-format Uri with an address becomes the call-out address. The server
			// accepts at most one call address per user.
			if (this.Uri != null && !String.IsNullOrEmpty(Uri.Address) && Uri.Format == "tel")
			{// maximum one call address per conference user; if a call address is defined in contact, this will be dialed;
				dto.callOutAddress = Uri.Address;
			}

			return dto;
		}

		/// <summary>
		/// The commands have to exist before the handlers below run, because each handler is called
		/// once right away and uses the command fields.
		/// </summary>
		private void InitializeCommands()
		{
			m_commandDelete = new ContactMemberCommand(this, ContactMemberCommand.Predefined.Delete);
			AddCommand(m_commandDelete);

			m_commandDrop = new ContactMemberCommand(this, ContactMemberCommand.Predefined.Drop);
			AddCommand(m_commandDrop);

			m_commandConnect = new ContactMemberCommand(this, ContactMemberCommand.Predefined.ConnectTo);
			AddCommand(m_commandConnect);

			m_commandMute = new ContactMemberCommand(this, ContactMemberCommand.Predefined.Mute);
			AddCommand(m_commandMute);

			m_commandUnmute = new ContactMemberCommand(this, ContactMemberCommand.Predefined.Unmute);
			AddCommand(m_commandUnmute);

			m_commandJoinConference = new ContactMemberCommand(this, ContactMemberCommand.Predefined.JoinConference);
			AddCommand(m_commandJoinConference);

			m_commandShowError = new ContactMemberCommand(this, ContactMemberCommand.Predefined.ShowError);
			AddCommand(m_commandShowError);

			m_commandShowConnecting = new ContactMemberCommand(this, ContactMemberCommand.Predefined.ShowConnecting);
			AddCommand(m_commandShowConnecting);

			m_conference.MyOwnChanged += new EventHandler(Conference_MyOwnChanged);
			// Each subscription is followed by a direct call, so the command states are correct
			// right after construction.
			Conference_MyOwnChanged(this, EventArgs.Empty);

			m_conference.ActiveChanged += new EventHandler(Conference_ActiveChanged);
			Conference_ActiveChanged(this, EventArgs.Empty);

			MemberStateChanged += new EventHandler(ContactMember_MemberStateChanged);
			ContactMember_MemberStateChanged(this, EventArgs.Empty);

			m_conference.JoinableChanged += new EventHandler(Conference_JoinableChanged);
			Conference_JoinableChanged(this, EventArgs.Empty);

			// The license handler is not called here, unlike the others. Conference_ActiveChanged
			// above already runs UpdateAvailableCommands.
			m_conference.ServiceConference.LicenseChanged += new EventHandler(ServiceConference_LicenseChanged);

			m_conference.MutedChanged += new EventHandler(Conference_MutedChanged);
		}

		private void ClearCommands()
		{
			// Only the license subscription is removed. The other conference handlers stay
			// attached to m_conference.
			m_conference.ServiceConference.LicenseChanged -= new EventHandler(ServiceConference_LicenseChanged);
		}

		void Conference_MutedChanged(object sender, EventArgs e)
		{
			UpdateCommands();
		}

		void ServiceConference_LicenseChanged(object sender, EventArgs e)
		{
			UpdateAvailableCommands();

		}

		void Conference_JoinableChanged(object sender, EventArgs e)
		{
			// In the connected states the commands are set by UpdateCommands, so this only changes
			// connect/join while the member is not on the call.
			if (MemberState == MemberStates.NoInformation || MemberState == MemberStates.Error)
			{
				m_commandConnect.SetEnabled(m_conference.AmIInConference() && m_conference.AmIModerator && !this.ItsMe && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);
				m_commandConnect.SetAvailable(m_conference.AmIInConference() && m_conference.AmIModerator && !this.ItsMe && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);

				m_commandJoinConference.SetEnabled(this.ItsMe && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference && (m_conference.AmIModerator || !m_conference.Locked));
				m_commandJoinConference.SetAvailable(this.ItsMe && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference && (m_conference.AmIModerator || !m_conference.Locked));
			}
		}

		void ContactMember_MemberStateChanged(object sender, EventArgs e)
		{
			UpdateCommands();
		}

		internal void UpdateCommands()
		{
			// set commands ("Connect; JoinConference; Drop; ShowError; ShowConnecting") according to member state;
			switch (MemberState)
			{
				case MemberStates.NoInformation:
					// Only a moderator or the user themselves may change dial-in while the member
					// is not on the call.
					DialInChangable = ((m_conference.AmIModerator) || this.ItsMe);
					m_commandDrop.SetAvailable(false);
					// Connect is for calling out to someone else. It needs the local user to be in
					// the active conference as moderator, and a meet-me license.
					m_commandConnect.SetEnabled(m_conference.AmIInConference() && m_conference.AmIModerator && !this.ItsMe && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);
					m_commandConnect.SetAvailable(m_conference.AmIInConference() && m_conference.AmIModerator && !this.ItsMe && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);
					// Join is offered only on the user's own entry. In a locked conference only a
					// moderator may join.
					m_commandJoinConference.SetEnabled(this.ItsMe && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference && (m_conference.AmIModerator || !m_conference.Locked));
					m_commandJoinConference.SetAvailable(this.ItsMe && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference && (m_conference.AmIModerator || !m_conference.Locked));
					m_commandShowError.SetAvailable(false);
					m_commandShowConnecting.SetAvailable(false);
					break;
				case MemberStates.Error:
					DialInChangable = ((m_conference.AmIModerator) || this.ItsMe);
					m_commandDrop.SetAvailable(false);
					m_commandConnect.SetEnabled(m_conference.AmIInConference() && m_conference.AmIModerator && !this.ItsMe && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);
					m_commandConnect.SetAvailable(m_conference.AmIInConference() && m_conference.AmIModerator && !this.ItsMe && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);
					m_commandJoinConference.SetEnabled(this.ItsMe && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference && (m_conference.AmIModerator || !m_conference.Locked));
					m_commandJoinConference.SetAvailable(this.ItsMe && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference && (m_conference.AmIModerator || !m_conference.Locked));
					m_commandShowError.SetEnabled(m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);
					m_commandShowError.SetAvailable(m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);
					// The tooltip takes the server's status text, which is set before the Error
					// state in UpdateFromVccDto.
					m_commandShowError.SetToolTipText(base.StatusDescriptionText);
					m_commandShowConnecting.SetAvailable(false);
					break;
				case MemberStates.Pending:
					DialInChangable = false;
					m_commandConnect.SetAvailable(false);
					m_commandJoinConference.SetAvailable(false);
					m_commandDrop.SetAvailable(false);
					m_commandShowError.SetAvailable(false);
					m_commandShowConnecting.SetEnabled(m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);
					m_commandShowConnecting.SetAvailable(m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);
					break;
				case MemberStates.Waiting:
				case MemberStates.Connected:
				case MemberStates.UnMuted:
				case MemberStates.Muted:
					DialInChangable = false;
					m_commandConnect.SetAvailable(false);
					m_commandJoinConference.SetAvailable(false);
					// && binds tighter than ||, so ItsMe alone is enough to enable Drop. The user
					// can always drop themselves, even without a license or an active conference.
					m_commandDrop.SetEnabled(m_conference.AmIInConference() && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference && m_conference.AmIModerator || ItsMe);
					m_commandDrop.SetAvailable(m_conference.AmIInConference() && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference && m_conference.AmIModerator || ItsMe);
					m_commandShowError.SetAvailable(false);
					m_commandShowConnecting.SetAvailable(false);
					break;
				default:
					Failure.DoDevelopmentRequest("Unknown MemberState: " + MemberState);
					break;
			}

			// set commands ("Mute; Unmute") according to member state;
			TW("Setting mute/unmute commands for " + this.Text + " due to m_conference.Active = " + m_conference.Active.ToString() + "; m_conference.ServiceConference.LicenseMeetMeConference = " + m_conference.ServiceConference.LicenseMeetMeConference.ToString() + "; base.MemberState = " + base.MemberState.ToString() + "; m_conference.AmIModerator = " + m_conference.AmIModerator.ToString() + "; ItsMe = " + ItsMe.ToString() + "; m_conference.Muted = " + m_conference.Muted.ToString());
			// Mute and unmute are only offered in an active, licensed conference. Otherwise both
			// are hidden whatever the member state.
			if (m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference)
			{
				switch (MemberState)
				{
					case MemberStates.Connected:
					case MemberStates.Waiting:
						if ((m_conference.AmIModerator) || (this.ItsMe))
						{
							// contact is moderator; can mute anybody (incl. other mods); can mute self;
							m_commandMute.SetEnabled(m_conference.AmIInConference());
							m_commandMute.SetAvailable(true);
							m_commandUnmute.SetAvailable(false);
						}
						else
						{
							// contact is no mod; can only mute self;
							m_commandMute.SetEnabled(false);
							m_commandMute.SetAvailable(true);
							m_commandUnmute.SetAvailable(false);
						}
						break;
					case MemberStates.Muted:
					case MemberStates.UnMuted:
						// Muted and UnMuted both show Unmute. A non-moderator may unmute
						// themselves only while the conference itself is not muted.
						if ((m_conference.AmIModerator) || (this.ItsMe && !m_conference.Muted))
						{
							// contact is moderator OR member is self AND moderator did NOT mute this id; can unmute anybody (incl mods) / self;
							m_commandMute.SetAvailable(false);
							m_commandUnmute.SetAvailable(true);
							m_commandUnmute.SetEnabled(m_conference.AmIInConference());
						}
						else
						{
							// contact is member; cannot unmute anybody;
							m_commandMute.SetAvailable(false);
							m_commandUnmute.SetEnabled(false);
							m_commandUnmute.SetAvailable(true);
						}
						break;
					case MemberStates.NoInformation:
					case MemberStates.Pending:
					case MemberStates.Error:
						m_commandMute.SetAvailable(false);
						m_commandUnmute.SetAvailable(false);
						break;
					default:
						Failure.DoDevelopmentRequest("Unknown MemberState: " + MemberState);
						break;
				}
			}
			else
			{
				m_commandMute.SetAvailable(false);
				m_commandUnmute.SetAvailable(false);
			}
		}

		private void commandDelete_Invoked(object sender, InvokedEventArgs e)
		{
			// request Conference.ContactMembersManager to remove itself;
			m_conference.ContactMembersManager.RemoveContactMemberRequest(this); // this will place the ids into the old list of evtl. and set savestate to modified (; will result in RemoveMemberRequest remove conf member via VCC, too; called from confmgr (savestate, if conf existing with/- id     DeleteConferenceMemberCommand());

			// unregister events;
			m_conference.ServiceConference.LicenseChanged -= new EventHandler(ServiceConference_LicenseChanged);
		}

		// common methods;

		internal ResultArgs Drop() // called by ContactMemberCommand.OnInvoked() && SSCM.commandDrop_Invoked(); does not call SSCM.RemoveContactMemberRequest(this)!
		{
			TWE("Drop", "");
			ServiceResultArgs ra = new ServiceResultArgs(false);
			// A null controller means the server cannot be reached, so no thread is started and
			// the failure is returned at once.
			if (m_conference.ConferenceService.VirtualConferenceControllerManagement == null)
			{
				ra.ChangeTo("Server is not available", "");
			}
			else
			{
				StartDelegateThread task = new StartDelegateThread("DropTask", ThreadPriority.BelowNormal, 0, new DropTaskDelegate(DropTask), null);
				task.Start();
				ra.ChangeTo(true);
			}
			TWL("Drop", ra);
			return ra;
		}

		delegate void DropTaskDelegate();

		private void DropTask() // called by DropTaskDel/Drop();
		{
			TWE("DropTask", "");
			// The remove call is made outside the try block. Only the reporting of its result is
			// protected against exceptions.
			ServiceResultArgs ra = m_conference.ConferenceService.VirtualConferenceControllerManagement.RemoveParticipantEx(m_conference.Id, m_dto);
			try
			{
				if (!ra.Successful)
				{
					if (String.IsNullOrEmpty(ra.SolutionText))
					{
						// Without a solution text only the problem text is shown. Otherwise both
						// go through l_sSolution, where "#" in the resource text marks the line
						// breaks.
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Warning, l_sServerErrorMessage, ra.ProblemText);
					}
					else
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Warning, l_sServerErrorMessage, string.Format(l_sSolution, ra.ProblemText, ra.SolutionText));
					}
				}
			}
			catch (Exception e)
			{
				Failure.DoException(e);
			}
			TWL("DropTask", ra);
		}

		internal ResultArgs ConnectTo()
		{
			TWE("ConnectTo", "");
			ServiceResultArgs ra = new ServiceResultArgs(false);
			if (m_conference.ConferenceService.VirtualConferenceControllerManagement == null)
			{
				ra.ChangeTo("Server is not available", "");
			}
			else
			{
				StartDelegateThread task = new StartDelegateThread("ConnectToTask", ThreadPriority.BelowNormal, 0, new ConnectToTaskDelegate(ConnectToTask), null);
				task.Start();
				ra.ChangeTo(true);
			}
			TWL("ConnectTo", ra);
			return ra;
		}

		delegate void ConnectToTaskDelegate();

		private void ConnectToTask()
		{
			TWE("ConnectToTask", "");
			// ConnectToTask and JoinConferenceTask send the same AddParticipantEx request. The
			// only difference is which command makes it available.
			ServiceResultArgs ra = m_conference.ConferenceService.VirtualConferenceControllerManagement.AddParticipantEx(m_conference.Id, m_dto);
			try
			{
				if (!ra.Successful)
				{
					if (String.IsNullOrEmpty(ra.SolutionText))
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Warning, l_sServerErrorMessage, ra.ProblemText);
					}
					else
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Warning, l_sServerErrorMessage, string.Format(l_sSolution, ra.ProblemText, ra.SolutionText));
					}
				}
			}
			catch (Exception exc)
			{
				Failure.DoException(exc);
			}
			TWL("ConnectToTask", ra);
		}

		internal ResultArgs JoinConference()
		{
			TWE("JoinConference", "");
			ServiceResultArgs ra = new ServiceResultArgs(false);
			if (m_conference.ConferenceService.VirtualConferenceControllerManagement == null)
			{
				ra.ChangeTo("Server is not available", "");
			}
			else
			{
				StartDelegateThread task = new StartDelegateThread("JoinConferenceTask", ThreadPriority.BelowNormal, 0, new JoinConferenceTaskDelegate(JoinConferenceTask), null);
				task.Start();
				ra.ChangeTo(true);
			}
			TWL("JoinConference", ra);
			return ra;
		}

		delegate void JoinConferenceTaskDelegate();

		private void JoinConferenceTask()
		{
			TWE("JoinConferenceTask", "");
			ServiceResultArgs ra = m_conference.ConferenceService.VirtualConferenceControllerManagement.AddParticipantEx(m_conference.Id, m_dto);
			try
			{
				if (!ra.Successful)
				{
					if (String.IsNullOrEmpty(ra.SolutionText))
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Warning, l_sServerErrorMessage, ra.ProblemText);
					}
					else
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Warning, l_sServerErrorMessage, string.Format(l_sSolution, ra.ProblemText, ra.SolutionText));
					}
				}
			}
			catch (Exception exc)
			{
				Failure.DoException(exc);
			}
			TWL("JoinConferenceTask", ra);
		}

		internal ResultArgs Mute()
		{
			TWE("Mute", "");
			ServiceResultArgs ra = new ServiceResultArgs(false);
			if (m_conference.ConferenceService.VirtualConferenceControllerManagement == null)
			{
				ra.ChangeTo("Server is not available", "");
			}
			else
			{
				StartDelegateThread task = new StartDelegateThread("MuteTask", ThreadPriority.BelowNormal, 0, new MuteTaskDelegate(MuteTask), null);
				task.Start();
				ra.ChangeTo(true);
			}
			TWL("Mute", ra);
			return ra;
		}

		delegate void MuteTaskDelegate();

		private void MuteTask()
		{
			TWE("MuteTask", "");
			// Mute and unmute address the participant by SymUserId, while add and remove send the
			// whole m_dto.
			ServiceResultArgs ra = m_conference.ConferenceService.VirtualConferenceControllerManagement.MuteParticipantEx(m_conference.Id, SymUserId);
			try
			{
				if (!ra.Successful)
				{
					if (String.IsNullOrEmpty(ra.SolutionText))
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Warning, l_sServerErrorMessage, ra.ProblemText);
					}
					else
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Warning, l_sServerErrorMessage, string.Format(l_sSolution, ra.ProblemText, ra.SolutionText));
					}
				}
			}
			catch (Exception exc)
			{
				Failure.DoException(exc);
			}
			TWL("MuteTask", ra);
		}

		internal ResultArgs Unmute()
		{
			TWE("Unmute", "");
			ServiceResultArgs ra = new ServiceResultArgs(false);
			if (m_conference.ConferenceService.VirtualConferenceControllerManagement == null)
			{
				ra.ChangeTo("Server is not available", "");
			}
			else
			{
				StartDelegateThread task = new StartDelegateThread("UnmuteTask", ThreadPriority.BelowNormal, 0, new UnmuteTaskDelegate(UnmuteTask), null);
				task.Start();
				ra.ChangeTo(true);
			}
			TWL("Unmute", ra);
			return ra;
		}

		delegate void UnmuteTaskDelegate();

		private void UnmuteTask()
		{
			TWE("UnmuteTask", "");
			ServiceResultArgs ra = m_conference.ConferenceService.VirtualConferenceControllerManagement.UnmuteParticipantEx(m_conference.Id, SymUserId);
			try
			{
				if (!ra.Successful)
				{
					if (String.IsNullOrEmpty(ra.SolutionText))
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Warning, l_sServerErrorMessage, ra.ProblemText);
					}
					else
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Warning, l_sServerErrorMessage, string.Format(l_sSolution, ra.ProblemText, ra.SolutionText));
					}
				}
			}
			catch (Exception exc)
			{
				Failure.DoException(exc);
			}
			TWL("UnmuteTask", ra);
		}

		internal ResultArgs ShowError()
		{
			TWE("ShowError", "");
			// ShowError blocks on a modal box, so it has to be called on the UI thread, unlike the
			// network tasks.
			MessageBox.Show(String.Format(l_sErrorMessage, this.Contact.FullName, this.StatusDescriptionText), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			TWL("ShowError", "");
			return new ResultArgs(true);
		}

		internal ResultArgs ShowConnecting()
		{
			TWE("ShowConnecting", "");
			MessageBox.Show(String.Format(l_sStatusMessage, this.Contact.FullName, m_commandShowConnecting.TooltipText), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			TWL("ShowConnecting", "");
			return new ResultArgs(true);
		}

		public override ResultArgs ChangeUriRequest(Siemens.Runtime.Uri uri)
		{
			this.Uri = uri;
			return new ResultArgs(true);
		}

		private static string l_sErrorAddContactNoPhoneText = Lng.GetString("Conference.ContactMembersManager", "errorAddContactNoPhone.Text", "The given contact does not have a phone number.");

		public override ResultArgs ChangeDialInRequest(bool bDialIn) // Overrides Siemens.OptiClient.ConferenceService.ContactMember.ChangeDialInRequests();
		{
			// check whether contact has a tel uri or a tel address if required by the new value;
			if (bDialIn == false)
			{
				// Switching dial-in off means the server has to call the contact, so at least one
				// phone address is required first.
				bool bFound = false;
				foreach (CommAddr ca in this.Contact.CommAddrs)
				{
					if (ca.IsPhoneAddress())
					{
						bFound = true;
						break;
					}
				}
				if (!bFound)
				{
					return new ResultArgs(l_sErrorAddContactNoPhoneText);
				}
			}
			// set value in member and register the hanging on DialInChanged event;
			this.DialInChanged += new EventHandler(ContactMember_PropertyChanged);
			this.DialIn = bDialIn;
			this.DialInChanged -= new EventHandler(ContactMember_PropertyChanged);
			return new ResultArgs(true);
		}

		private static string l_sCreatorMustBeModerator = Lng.GetString("ConferenceService", "ContactMember.errorCreatorMustBeModerator.Text", "The role of the creator can not be changed.");
		private static string l_sExternalUserCantBeModerator = Lng.GetString("ConferenceService", "ContactMember.errorExternalUserCantBeModerator.Text", "The role of an external member can not be changed.");

		public override ResultArgs ChangeModeratorRequest(bool bModerator)  // Overrides Siemens.OptiClient.ConferenceService.ContactMember.ChangeModeratorRequests();
		{
			// check if not a moderator doesn't change the role of the creator;
			if (!bModerator && m_conference.Creator == this)
			{
				return new ResultArgs(l_sCreatorMustBeModerator);
			}
			// check if an external contact can not change a role to a moderator;
			if (String.IsNullOrEmpty(this.Contact.CustomFields["SymUserId"]))
			{
				return new ResultArgs(l_sExternalUserCantBeModerator);
			}
			// set value in member and register the hanging on ModeratorChanged event;
			this.ModeratorChanged += new EventHandler(ContactMember_PropertyChanged);
			this.Moderator = bModerator;
			this.ModeratorChanged -= new EventHandler(ContactMember_PropertyChanged);
			return new ResultArgs(true);
		}

		void ContactMember_PropertyChanged(object sender, EventArgs e)
		{
			// Only Unchanged moves to Modified. Added and Removed must keep their state so they
			// are still saved as an insert or a delete.
			if (SaveState == SaveStates.Unchanged)
			{
				SaveState = SaveStates.Modified;
			}
		}

		// ---------------------------------------------
		// these methods are needed to synchronize the data in Vcc and ContactMember object;

		internal void UpdateFromVccDto(VccDto dto, bool bFullUpdate)  // called by ContactMember.ContactMember() and SSConferenceManager.HookUpOldConferenceToVcc();
		{
			// The record is kept by reference, so GetAsDto and UpdateFromEventBrokerDto change
			// this same object.
			m_dto = dto;
			this.Moderator = (m_dto.role == "MODERATOR");
			this.DialIn = m_dto.isDialIn;
			// store the contact's address matching the call out address as uri;
			foreach (CommAddr commaddr in this.Contact.CommAddrs)
			{
				// There is no break, so when several addresses match, the last one becomes the
				// Uri.
				if (dto.callOutAddress == commaddr.Address)
				{
					this.Uri = commaddr;
				}
			}


			if (bFullUpdate)
			{
				// set member state corresponding to state in dto;
				{
					switch (m_dto.state)
					{
						case 2: // ConferenceUserDTO.IN_CONFERENCE ... on call;
							// An empty mutedBy means the member is on the call and not muted.
							if (!String.IsNullOrEmpty(m_dto.mutedBy))
							{  // muted; event is already unregistered;
								// Muted by their own id is shown as UnMuted, which keeps Unmute
								// available to the member themselves. Muted by anyone else is
								// shown as Muted.
								if (m_dto.mutedBy == m_dto.userId)
								{  // muted by self => contact was muted by self; or devices of user has been muted by self;
									this.MemberState = MemberStates.UnMuted;
								}
								else
								{  // muted by other => contact was muted by own other device or by a moderator ;
									this.MemberState = MemberStates.Muted;
								}
							}
							else
							{
								this.MemberState = MemberStates.Connected;
							}
							break;
						case 1: // COMPLETED => contact called IVN; 
							this.MemberState = MemberStates.NoInformation;
							break;
						case 4: // NOT_PRESENT => contact is not on call, does not accept call, ..., no matter why;
							this.MemberState = MemberStates.Pending;
							break;
						case 5: // ERROR;
						case 6: // CALLED_OUT; 
						case 7: // CALLED_BACK; 
								// member already on call and the contact is on another call => we need to update the text even if we don't change the state;
							this.ChangeStatusDescriptionTextRequest(m_conference.GetMemberProblemStatusText(m_dto.state));
							this.MemberState = MemberStates.Error;
							break;
						default:
							this.MemberState = MemberStates.NoInformation;
							break;
					}
				}
			}
		}

		internal bool MyOwnInConference
		{
			get
			{
				return m_bMyOwnInConference;
			}
			set
			{
				if (m_bMyOwnInConference == value)
				{
					return;
				}
				m_bMyOwnInConference = value;
				// A change in this flag reruns the command update. Setting the same value again
				// does nothing.
				ContactMember_MemberStateChanged(null, EventArgs.Empty);
			}
		}

		internal void UpdateFromEventBrokerDto(EbDto ebdto) // called by SSConfMembMgr.EvtHdlOnConfMemberMutedUnmuted() to sync with changes during muting/unmuting;
		{
			TWE("UpdateFromEventBrokerDto", "");
			if (ebdto == null)
			{
				TWL("UpdateFromEventBrokerDto", "No valid EventDto");
				return;
			}
			// An event for another user is ignored. An empty local userId accepts any event.
			if (!string.IsNullOrEmpty(m_dto.userId) && ebdto.userId != m_dto.userId)
			{
				TWL("UpdateFromEventBrokerDto", "EventDto.userId '" + ebdto.userId + "' does not match VccDto.userId '" + m_dto.userId + "'");
				return;
			}
			// update all fields of the dto;
			m_dto.callOutAddress = ebdto.callOutAddress;
			m_dto.displayName = ebdto.displayName;
			m_dto.invitationAddress = ebdto.invitationAddress;
			m_dto.isDialIn = ebdto.isDialIn;
			m_dto.isPermanentInvitee = ebdto.isPermanentInvitee;
			m_dto.locale = ebdto.locale;
			m_dto.message = ebdto.message;
			m_dto.mutedBy = ebdto.mutedBy;
			m_dto.permission = ebdto.permission;
			m_dto.role = ebdto.role;
			m_dto.state = ebdto.state;
			m_dto.type = ebdto.type;
			m_dto.userId = ebdto.userId;
			m_dto.vccType = ebdto.vccType;
			m_dto.voiceConferencePIN = ebdto.voiceConferencePIN;
			m_dto.webConferenceURL = ebdto.webConferenceURL;
			m_dto.callOutAddress = ebdto.callOutAddress;
			// Sends the merged record through the full update so role, dial-in, Uri and member
			// state all follow the event.
			UpdateFromVccDto(m_dto, bFullUpdate: true); // full update, so that the moderator status is synchronized, too;
		}

		public VccDto GetAsDto(string sDeviceId)  // called by ConferenceService.CreateOrUpdateConference;
		{
			VccDto dto = new VccDto();

			if (m_dto != null)
			{
				// When m_dto exists it is not copied: the fields set below also change the
				// member's own record.
				dto = m_dto;
			}

			// Without this flag, participants who are not dial-in would be removed from the server
			// when they leave.
			dto.isPermanentInvitee = true; // otherwise members with role participant and isDialIn = false will be deleted from vcc if they leave the conf;
			if (String.IsNullOrEmpty(SymUserId))  // external user => type = 2 (UserType.USERTYPE_EXTERNAL), 
			{
				dto.type = 2;   // UserType.USERTYPE_EXTERNAL
				dto.userId = this.Contact.FullName;
				dto.displayName = this.Contact.FullName;
				dto.role = "PARTICIPANT"; // only internal users can be moderators;
			}
			else
			{
				dto.type = 1; // UserType.USERTYPE_INTERNAL
				dto.userId = SymUserId.ToLowerInvariant();
				if (this.Moderator)
				{
					dto.role = "MODERATOR";
				}
				else
				{
					dto.role = "PARTICIPANT";
				}
			}
			// External contacts get an email invitation. Internal users get no invitation address.
			if (String.IsNullOrEmpty(SymUserId))
			{
				// An empty device id means there is no SIP device, so a phone number is used.
				// Otherwise the device id is the call-out address.
				if (string.IsNullOrEmpty(sDeviceId))
				{  // external contact or internal user without SIP device for dial out => we normally take phone numbers; 
					if (this.Uri != null && !String.IsNullOrEmpty(this.Uri.Address) && this.Uri.Format == "tel")
					{  // uri has been set via drag&drop => is used as dial out address; if there is no such contact, the standard phone number is used as call out address;
						dto.callOutAddress = this.Uri.Address;
					}
					else
					{  // get a usual phone number as call-out address;
						dto.callOutAddress = GetPhoneNumber();
					}
					dto.invitationAddress = GetEmailAddress();
				}
				else
				{  // external contact, but because the client is a SIP client we want dial out via sip uri;
					dto.callOutAddress = sDeviceId;
					dto.invitationAddress = GetEmailAddress();
				}
			}
			else
			{
				if (string.IsNullOrEmpty(sDeviceId))
				{  // external contact or internal user without SIP device for dial out => we normally take phone numbers; 
					if (this.Uri != null && !String.IsNullOrEmpty(this.Uri.Address) && this.Uri.Format == "tel")
					{  // uri has been set via drag&drop => is used as dial out address; if there is no such contact, the standard phone number is used as call out address;
						dto.callOutAddress = this.Uri.Address;
					}
					else
					{  // don't set any call-out for internal contacts if there is no sip address;
						// An internal user without a tel Uri or a SIP device gets an empty
						// call-out address. GetPhoneNumber is never used for them.
						dto.callOutAddress = "";
					}
					dto.invitationAddress = "";
				}
				else
				{  // internal contact with a SIP client as a call out source => tel number is ignored; sip address is needed;
					dto.callOutAddress = sDeviceId;
					dto.invitationAddress = "";
				}
			}
			if (this.DialIn)
			{  // contact can be reached via the VCC; this is needed for VCC conferences;
				dto.isDialIn = true;
			}
			else
			{
				dto.isDialIn = false;
			}
			// store type of conference: closed or open voice conference; not content sharing or audio only;
			if (m_conference.Active)
			{
				dto.vccType = 2; // ConferenceDTO.CLOSED_VOICE_CONFERNECE;
			}
			else
			{
				dto.vccType = 1; // ConferenceDTO.OPEN_VOICE_CONFERNECE;
			}
			return dto;
		}//public VccDto GetAsDto(string sDeviceId)

		/// <summary> 
		/// returns the phone number of a given contact: first the tel uri, then the predefined phone usages in a fixed order; 
		/// if there is no phone number, the sip address is returned;
		/// </summary>
		private string GetPhoneNumber()
		{
			string sSipAddress = "";
			string sCallOutAddress = "";
			// define all possible call out values as local const;
			string sPreferredLoc = string.Empty;
			string sPreferredHome = string.Empty;
			string sPreferredAvailable = string.Empty;
			string sPreferredMobile = string.Empty;
			string sPreferredDefault = string.Empty;
			string sFaxPreferredLoc = string.Empty;
			string sFaxPreferredHome = string.Empty;
			string sFaxPreferredDefault = string.Empty;
			string sMobile_2 = string.Empty;

			// if this CM has a phone uri, return; if not we search in the uris of the contact;
			if (this.Uri != null && !String.IsNullOrEmpty(this.Uri.Address) && this.Uri.Format == "tel")
			{
				return this.Uri.Address;
			}
			foreach (CommAddr commaddr in this.Contact.CommAddrs)
			{
				if (commaddr.Format == "tel")
				{
					// Usages are compared with the lower-cased enum name. A usage stored in any
					// other casing never matches.
					if (commaddr.Usage == CommAddr.PredefinedUsages.PreferredLoc.ToString().ToLower())
					{
						if (String.IsNullOrEmpty(commaddr.InternationalValue))
						{
							// The international form is preferred. The user-entered value is used
							// only when no international form exists.
							sPreferredLoc = commaddr.UserValue;
						}
						else
						{
							sPreferredLoc = commaddr.InternationalValue;
						}
					}
					else if (commaddr.Usage == CommAddr.PredefinedUsages.PreferredHome.ToString().ToLower())
					{
						if (String.IsNullOrEmpty(commaddr.InternationalValue))
						{
							sPreferredHome = commaddr.UserValue;
						}
						else
						{
							sPreferredHome = commaddr.InternationalValue;
						}
					}
					else if (commaddr.Usage == CommAddr.PredefinedUsages.PreferredAvailable.ToString().ToLower())
					{
						if (String.IsNullOrEmpty(commaddr.InternationalValue))
						{
							sPreferredAvailable = commaddr.UserValue;
						}
						else
						{
							sPreferredAvailable = commaddr.InternationalValue;
						}
					}
					else if (commaddr.Usage == CommAddr.PredefinedUsages.PreferredMobile.ToString().ToLower())
					{
						if (String.IsNullOrEmpty(commaddr.InternationalValue))
						{
							sPreferredMobile = commaddr.UserValue;
						}
						else
						{
							sPreferredMobile = commaddr.InternationalValue;
						}
					}
					else if (commaddr.Usage == CommAddr.PredefinedUsages.PreferredDefault.ToString().ToLower())
					{
						if (String.IsNullOrEmpty(commaddr.InternationalValue))
						{
							sPreferredDefault = commaddr.UserValue;
						}
						else
						{
							sPreferredDefault = commaddr.InternationalValue;
						}
					}
					else if (commaddr.Usage == CommAddr.PredefinedUsages.FaxPreferredLoc.ToString().ToLower())
					{
						if (String.IsNullOrEmpty(commaddr.InternationalValue))
						{
							sFaxPreferredLoc = commaddr.UserValue;
						}
						else
						{
							sFaxPreferredLoc = commaddr.InternationalValue;
						}
					}
					else if (commaddr.Usage == CommAddr.PredefinedUsages.FaxPreferredHome.ToString().ToLower())
					{
						if (String.IsNullOrEmpty(commaddr.InternationalValue))
						{
							sFaxPreferredHome = commaddr.UserValue;
						}
						else
						{
							sFaxPreferredHome = commaddr.InternationalValue;
						}
					}
					else if (commaddr.Usage == CommAddr.PredefinedUsages.FaxPreferredDefault.ToString().ToLower())
					{
						if (String.IsNullOrEmpty(commaddr.InternationalValue))
						{
							sFaxPreferredDefault = commaddr.UserValue;
						}
						else
						{
							sFaxPreferredDefault = commaddr.InternationalValue;
						}
					}
					else if (commaddr.Usage == CommAddr.PredefinedUsages.Mobile2.ToString().ToLower())
					{
						if (String.IsNullOrEmpty(commaddr.InternationalValue))
						{
							sMobile_2 = commaddr.UserValue;
						}
						else
						{
							sMobile_2 = commaddr.InternationalValue;
						}
					}
				}
				{// in case the format is SIP take the last SIP address a user has;
					// This check runs for every address, not only the tel ones. Because each SIP
					// address overwrites the last, the final one wins.
					if (commaddr.Format == "sip")
					{
						if (String.IsNullOrEmpty(commaddr.InternationalValue))
						{
							sSipAddress = commaddr.UserValue;
						}
						else
						{
							sSipAddress = commaddr.InternationalValue;
						}
					}
				}
			}
			// fill the return value with the first phone number a user has; if there is no such number return the sip address;
			if (!String.IsNullOrEmpty(sPreferredLoc))
			{
				sCallOutAddress = sPreferredLoc;
			}
			else if (!String.IsNullOrEmpty(sPreferredHome))
			{
				sCallOutAddress = sPreferredHome;
			}
			else if (!String.IsNullOrEmpty(sPreferredAvailable))
			{
				sCallOutAddress = sPreferredAvailable;
			}
			else if (!String.IsNullOrEmpty(sPreferredMobile))
			{
				sCallOutAddress = sPreferredMobile;
			}
			else if (!String.IsNullOrEmpty(sPreferredDefault))
			{
				sCallOutAddress = sPreferredDefault;
			}
			else if (!String.IsNullOrEmpty(sFaxPreferredLoc))
			{
				sCallOutAddress = sFaxPreferredLoc;
			}
			else if (!String.IsNullOrEmpty(sFaxPreferredHome))
			{
				sCallOutAddress = sFaxPreferredHome;
			}
			else if (!String.IsNullOrEmpty(sFaxPreferredDefault))
			{
				sCallOutAddress = sFaxPreferredDefault;
			}
			else if (!String.IsNullOrEmpty(sMobile_2))
			{
				sCallOutAddress = sMobile_2;
			}
			else
			{
				sCallOutAddress = sSipAddress;
			}
			// By this point sCallOutAddress already falls back to the SIP address, so this branch
			// only repeats that result.
			if (String.IsNullOrEmpty(sCallOutAddress))
			{
				return sSipAddress;
			}
			return sCallOutAddress;
		}//GetPhoneNumber()

		/// <summary> returns the first e-mail address of a given contact; </summary>
		private string GetEmailAddress()
		{
			foreach (CommAddr commaddr in this.Contact.CommAddrs)
			{
				// Returns the first mailto address found, or "" when the contact has none.
				if (commaddr.Format == "mailto")
				{
					if (string.IsNullOrEmpty(commaddr.InternationalValue))
					{
						return commaddr.UserValue;
					}
					return commaddr.InternationalValue;
				}
			}
			return "";
		}//GetEmailAddress()

		internal string SymUserId
		{
			get { return m_sSymUserId; }
			private set
			{
				// Null or empty values are ignored, so the id stays "" for external contacts and a
				// set id is never cleared.
				if (string.IsNullOrEmpty(value))
				{
					return;
				}
				m_sSymUserId = value;
			}
		}

		// wrapper methods;
		internal void SetMemberState(Siemens.OptiClient.ConferenceService.Member.MemberStates eMemberState) // state of member as in member state enum;
		{
			MemberState = eMemberState;
		}

		internal bool ItsMe // identifies this conf member as own user;
		{
			get
			{
				// External members have an empty SymUserId, so they would count as "me" if the
				// connection's id were also empty.
				return (SymUserId == this.m_conference.ConferenceService.Provider.Parameters.Connection.SymUserId);
			}
		}

		// helper methods;

		private void UpdateAvailableCommands()
		{
			// set conf specific commands;                  
			if (m_commandDelete != null)
			{
				// Delete is offered only while the conference is inactive, so a participant cannot
				// be removed from a running call.
				m_commandDelete.SetAvailable(!m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);
			}
			ContactMember_MemberStateChanged(this, null);
		}

		public override void UnregisterEvents() // base class just removes m_member==this; control has to unregister events itself;
		{
			// The license handler is removed before the base class releases the member.
			ClearCommands();
			base.UnregisterEvents();
		}

		private void TWE(string sName, string sParameters)
		{
			if (String.IsNullOrEmpty(sParameters))
			{
				this.TW(sName + " (E)");
			}
			else
			{
				this.TW(sName + " (E) - " + sParameters);
			}
		}

		private void TWL(string sName, object oReturn)
		{
			if (oReturn == null)
			{
				this.TW(sName + " (L)");
			}
			else
			{
				this.TW(sName + " (L) - Return = " + oReturn.ToString());
			}
		}

		private void TW(string sText)
		{
			if (!Trace.Active)
				return;
			Trace.WriteLine(sText, "SSCCM");
		}

		// common lng files;
		private static string l_sErrorMessage = Lng.GetString("ConferenceService", "ContactMember.errorMessage.Text", "The server reported the following status when trying to reach the member '{0}':#{1}");
		private static string l_sStatusMessage = Lng.GetString("ConferenceService", "ContactMember.statusMessage.Text", "The server reported the following status for the member '{0}':#{1}");
		private static string l_sServerErrorMessage = Lng.GetString("ConferenceService", "ContactMember.ServerErrorMessage", "The server reports the following error:");
		private static string l_sSolution = Lng.GetString("ConferenceService", "ContactMember.Solution", "{0}#Solution:#{1}");

		internal enum SaveStates : int
		{
			/// <summary>
			/// The numeric values are part of the enum's definition. Keep them as they are if they
			/// are stored or compared anywhere.
			/// </summary>
			Unchanged = -1,
			Added = 0,
			Modified = 1,
			Removed = 9,
		}
	}//ContactMember

}//namespace
