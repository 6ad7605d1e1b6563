/*
 * Models an external conference participant, kept in a ConferenceUserDTO that is synced with the
 * virtual conference controller and the event broker. Each of the three constructors fills the
 * DTO, derives the member state, creates the per-member commands and subscribes to conference
 * events. UpdateCommands then sets which commands are shown and enabled, from the member state,
 * conference activity, licence, moderator rights and whether the own user is in the conference.
 * Drop, ConnectTo, Mute and Unmute return at once and run the controller call on a background
 * thread, which reports failures as error user items.
 */
using System;
using System.Windows.Forms;

using Siemens.Symphonia;
using Siemens.Symphonia.Services;
using EventBrokerWebService = Siemens.Symphonia.Services.EventBrokerWebService;
using Siemens.Symphonia.Services.VirtualConferenceControllerWebService;

using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Common.UserInfo;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.Forms;
using Siemens.Runtime;
using Siemens.Runtime.Threading;

using MessageBox = Siemens.OptiClient.Forms.MessageBox;

namespace Siemens.OptiClient.SharedServices.ConferenceService
{
	public class ExternalMember : Siemens.OptiClient.ConferenceService.ExternalMember
	{
		/// <summary>
		/// Save status of the member. Only ExternalMember_PropertyChanged changes it here, and only
		/// from Unchanged to Modified.
		/// </summary>
		internal enum SaveStates
		{
			Unchanged = -1,   
			Added = 0, 
			Modified = 1,
			Removed = 9
		}
        /// <summary>
        /// The enum's zero value is Added, so a new instance reads as Added until something assigns
        /// SaveState.
        /// </summary>
        internal SaveStates SaveState;

		Conference m_conference;							// the conference this member belongs to

		/// <summary>
		/// Sent to AddParticipantEx and RemoveParticipantEx. UpdateFromVccDto replaces it
		/// wholesale, and UpdateFromEventBrokerDto overwrites its fields in place.
		/// </summary>
		ConferenceUserDTO m_dto;

		ExternalMemberCommand m_commandDrop;
		ExternalMemberCommand m_commandConnect;
		ExternalMemberCommand m_commandDelete;
		ExternalMemberCommand m_commandMute;
		ExternalMemberCommand m_commandUnmute;

		ExternalMemberCommand m_commandShowError;
		ExternalMemberCommand m_commandShowConnecting;

		/// <summary>
		/// Own contact member whose ModeratorChanged event is followed. Assigned only through the
		/// MyOwn setter.
		/// </summary>
		ContactMember m_contactmemberMyOwn;

		/// <summary>
		/// Changed only through MyOwnInConference, which recomputes the commands when the value
		/// changes.
		/// </summary>
		bool m_bMyOwnInConference = false;

        /// <summary>
        /// Member id sent with mute and unmute calls and compared against the connection's user ids
        /// when deciding command rights.
        /// </summary>
        string m_sSymUserId = "";

        /// <summary>
        /// Builds a member from user-entered text, phone and e-mail. The member gets a locally
        /// generated id because no server DTO exists yet.
        /// </summary>
        internal ExternalMember(Conference conference, string sText, string sTel, string sEmail) :
            base(conference, sText, sTel, sEmail)
		{
            m_conference = conference;

            // A Guid without dashes is 32 hex characters. A dash goes in at 16 first and then at
            // 6, so the first insert does not shift the second; the result has 34 characters.
            // Keeping 26 gives 6 hex, dash, 10 hex, dash, 8 hex.
            string sSymUserId = System.Guid.NewGuid().ToString().Replace("-", "");
            sSymUserId = sSymUserId.Insert(16, "-");
            sSymUserId = sSymUserId.Insert(6, "-");
            m_sSymUserId = sSymUserId.Substring(0, 26);

            m_dto = NewDto();

			m_dto.displayName = sText;
			m_dto.callOutAddress = sTel;
			m_dto.invitationAddress = sEmail;
			m_dto.type = 2;
			m_dto.role = "PARTICIPANT";

			InitializeCommands();

			// Calling the handler straight after subscribing sets the delete command for the
			// current moderator state, not only on a later change.
			m_conference.CreatorChanged += new EventHandler(Conference_CreatorChanged);
			Conference_CreatorChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Builds a member from a controller DTO. Tel gets the reduced form of callOutAddress. Text
		/// falls back to the raw callOutAddress, then to the anonymous label, when no display name
		/// is given.
		/// </summary>
		internal ExternalMember(Conference conference, ConferenceUserDTO dto) :
			base(conference, dto.displayName, Siemens.Communication.E164AdressTranslator.Reduce(dto.callOutAddress, true), dto.invitationAddress)
		{
			m_conference = conference;

			m_dto = dto;
			m_sSymUserId = m_dto.userId;

			if (string.IsNullOrEmpty(this.Text))
			{
				if (!string.IsNullOrEmpty(m_dto.callOutAddress))
				{
					this.Text = m_dto.callOutAddress;
				}
				else
				{
                    this.Text = ANONYMOUS_USER;
				}
			}

			DialIn = dto.isDialIn;

			// The state is derived before any command exists. InitializeCommands then evaluates
			// all commands once against it.
			UpdateState();
			InitializeCommands();

			m_conference.CreatorChanged += new EventHandler(Conference_CreatorChanged);
			Conference_CreatorChanged(this, EventArgs.Empty);
		}

        /// <summary>
        /// Builds a member from an event broker DTO by copying it into a fresh controller DTO.
        /// </summary>
        internal ExternalMember(Conference conference, EventBrokerWebService.ConferenceUserDTO dto) :
            base(conference, "", "", "")
        {
            m_conference = conference;

            // not initialised yet
            m_dto = NewDto();

            // m_dto.userId is still empty here, so the id check in UpdateFromEventBrokerDto is
            // skipped and every field is copied.
            UpdateFromEventBrokerDto(dto);

            if (!string.IsNullOrEmpty(m_dto.displayName))
            {
                this.Text = m_dto.displayName;
            }
            else if (!string.IsNullOrEmpty(m_dto.callOutAddress))
            {
                this.Text = m_dto.callOutAddress;
            }
            else
            {
                this.Text = ANONYMOUS_USER;
            }

            Tel = m_dto.callOutAddress;
            Email = m_dto.invitationAddress;

            DialIn = dto.isDialIn;

            UpdateState();
            InitializeCommands();

            m_conference.CreatorChanged += new EventHandler(Conference_CreatorChanged);
            Conference_CreatorChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Presets the role and type that every externally created DTO carries.
        /// </summary>
        private ConferenceUserDTO NewDto()
        {
            ConferenceUserDTO dto = new ConferenceUserDTO();
            dto.role = "PARTICIPANT";
            dto.type = 2;

            return dto;
        }

		/// <summary>
		/// Creates the seven commands and registers them with the base class. It then wires
		/// conference and member events so that every relevant change re-runs UpdateCommands. The
		/// handlers are called once right away to set the initial availability.
		/// </summary>
		private void InitializeCommands()
		{
			m_commandDelete = new ExternalMemberCommand(this, ExternalMemberCommand.Predefined.Delete);
            AddCommand(m_commandDelete);

			m_commandDrop = new ExternalMemberCommand(this, ExternalMemberCommand.Predefined.Drop);
            AddCommand(m_commandDrop);

			m_commandConnect = new ExternalMemberCommand(this, ExternalMemberCommand.Predefined.ConnectTo);
            AddCommand(m_commandConnect);

			m_commandMute = new ExternalMemberCommand(this, ExternalMemberCommand.Predefined.Mute);
            AddCommand(m_commandMute);

			m_commandUnmute = new ExternalMemberCommand(this, ExternalMemberCommand.Predefined.Unmute);
            AddCommand(m_commandUnmute);

			m_commandShowError = new ExternalMemberCommand(this, ExternalMemberCommand.Predefined.ShowError);
            AddCommand(m_commandShowError);

			m_commandShowConnecting = new ExternalMemberCommand(this, ExternalMemberCommand.Predefined.ShowConnecting);
            AddCommand(m_commandShowConnecting);

			m_conference.ActiveChanged += new EventHandler(Conference_ActiveChanged);
			Conference_ActiveChanged(this, EventArgs.Empty);

			base.MemberStateChanged += new EventHandler(ExternalMember_MemberStateChanged);
			ExternalMember_MemberStateChanged(this, EventArgs.Empty);

            // A licence change reuses the ActiveChanged handler, because delete availability and
            // most command rules depend on LicenseMeetMeConference as well as on Active.
            m_conference.ServiceConference.LicenseChanged += new EventHandler(Conference_ActiveChanged);

            m_conference.MutedChanged += new EventHandler(Conference_MutedChanged);
        }

        void Conference_MutedChanged(object sender, EventArgs e)
        {
            UpdateCommands();
        }

		/// <summary>
		/// Delete is enabled only when the conference has an own member and that member is a
		/// moderator. The null check covers a conference with no own member.
		/// </summary>
		void Conference_CreatorChanged(object sender, EventArgs args)
		{
            m_commandDelete.SetEnabled((m_conference.MyOwn != null) && m_conference.MyOwn.Moderator);
		}

		void Conference_MyOwnChanged(object sender, EventArgs args)
		{
			this.MyOwn = (m_conference.MyOwn as ContactMember);
		}

		/// <summary>
		/// Moves the ModeratorChanged subscription from the old member to the new one. The equality
		/// check prevents a double subscription when the same member is set again.
		/// </summary>
		private ContactMember MyOwn
		{
			set
			{
				if (m_contactmemberMyOwn == value)
				{
					return;
				}

				if (m_contactmemberMyOwn != null)
				{
					m_contactmemberMyOwn.ModeratorChanged -= new EventHandler(MyOwn_ModeratorChanged);
				}

				m_contactmemberMyOwn = value;

				if (m_contactmemberMyOwn != null)
				{
					m_contactmemberMyOwn.ModeratorChanged += new EventHandler(MyOwn_ModeratorChanged);
					MyOwn_ModeratorChanged(m_contactmemberMyOwn, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Keeps delete enablement equal to the own member's moderator flag. Only runs while
		/// m_contactmemberMyOwn is non-null, because the setter subscribes only then.
		/// </summary>
		void MyOwn_ModeratorChanged(object sender, EventArgs args)
		{
			m_commandDelete.SetEnabled(m_contactmemberMyOwn.Moderator);
		}

		internal bool MyOwnInConference
		{
			get
			{
				return m_bMyOwnInConference;
			}
			// Same value returns early, so commands are recomputed only on a real change.
			set
			{
				if (m_bMyOwnInConference == value)
				{
					return;
				}

				m_bMyOwnInConference = value;

				ExternalMember_MemberStateChanged(null, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Members can be deleted only while the conference is not active and the MeetMe licence is
		/// present. The rest of the commands are then recomputed.
		/// </summary>
		void Conference_ActiveChanged(object sender, EventArgs args)
		{
            m_commandDelete.SetAvailable(!m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);

            ExternalMember_MemberStateChanged(this, null);
		}

		void ExternalMember_MemberStateChanged(object sender, EventArgs e)
		{
			UpdateCommands();
		}

		/// <summary>
		/// Runs in two passes. The first, by member state, sets Drop, Connect, ShowError,
		/// ShowConnecting and DialInChangable. The second sets Mute and Unmute, only for an active,
		/// licensed conference. Example: a Passive member, viewed by a moderator who is in an
		/// active licensed conference, gets Connect shown and enabled, DialInChangable true, and
		/// Drop, ShowError, ShowConnecting, Mute and Unmute hidden.
		/// </summary>
		internal void UpdateCommands()
		{
			switch (MemberState)
			{
				case MemberStates.Passive:
					DialInChangable = m_conference.AmIModerator;

					m_commandDrop.SetAvailable(false);
					m_commandConnect.SetAvailable(m_conference.AmIInConference() && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference && m_conference.AmIModerator);
					m_commandConnect.SetEnabled(m_conference.AmIInConference() && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference && m_conference.AmIModerator);
					m_commandShowError.SetAvailable(false);
					m_commandShowConnecting.SetAvailable(false);
					break;
				// The ShowError tooltip takes StatusDescriptionText, which UpdateState sets just
				// before switching to Failed.
				case MemberStates.Failed:
					DialInChangable = m_conference.AmIModerator;

					m_commandDrop.SetAvailable(false);
					m_commandConnect.SetAvailable(m_conference.AmIInConference() && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference && m_conference.AmIModerator);
					m_commandConnect.SetEnabled(m_conference.AmIInConference() && m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference && m_conference.AmIModerator);
					m_commandShowError.SetAvailable(m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);
					m_commandShowError.SetEnabled(m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);
					m_commandShowError.SetToolTipText(StatusDescriptionText);
					m_commandShowConnecting.SetAvailable(false);
					break;
				// Dial-in is locked while connecting. ShowConnecting displays its tooltip text,
				// which this method does not set.
				case MemberStates.Initiating:
					m_commandConnect.SetAvailable(false);
					m_commandDrop.SetAvailable(false);
					DialInChangable = false;
					m_commandShowError.SetAvailable(false);
					m_commandShowConnecting.SetEnabled(m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);
					m_commandShowConnecting.SetAvailable(m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference);
					break;
				// For a connected member, Drop needs an active licensed conference with the own
				// user in it. The viewer must also be a moderator, or this member's SymUserId must
				// equal the connection's Userid.
				case MemberStates.Listening:
				case MemberStates.ListeningMuted:
				case MemberStates.Speaking:
				case MemberStates.SpeakingMuted:
					m_commandConnect.SetAvailable(false);

                                        m_commandDrop.SetEnabled(m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference
                                                                 && m_conference.AmIInConference() && (m_conference.AmIModerator || (SymUserId == m_conference.ConferenceService.Provider.Parameters.Connection.Userid)));
                                        m_commandDrop.SetAvailable(m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference
                                                                 && m_conference.AmIInConference() && (m_conference.AmIModerator || (SymUserId == m_conference.ConferenceService.Provider.Parameters.Connection.Userid)));

					DialInChangable = false;
					m_commandShowError.SetAvailable(false);
					m_commandShowConnecting.SetAvailable(false);
					break;
				default:
					// An unknown state raises a development request and leaves the first-pass
					// commands unchanged.
					Failure.DoDevelopmentRequest("Unknown MemberState: " + MemberState.ToString());
					break;
			}

            TW("Setting mute/unmute commands for " + Text
                + " due to m_conference.Active = " + m_conference.Active.ToString()
                + "; m_conference.ServiceConference.LicenseMeetMeConference = " + m_conference.ServiceConference.LicenseMeetMeConference.ToString()
                + "; base.MemberState = " + MemberState.ToString()
                + "; m_conference.AmIModerator = " + m_conference.AmIModerator.ToString()
                + "; SymUserId = " + SymUserId
                + "; m_conference.Muted = " + m_conference.Muted.ToString());

            // Outside an active licensed conference, both mute commands are hidden whatever the
            // member state.
            if (m_conference.Active && m_conference.ServiceConference.LicenseMeetMeConference)
            {
                switch (MemberState)
                {
                    case MemberStates.Listening:
                    case MemberStates.Speaking:
                        // Moderators, or a member matching the connection's SymUserId, get Mute
                        // enabled while the own user is in the conference. Everyone else sees Mute
                        // but disabled. Unmute stays hidden until the member is muted.
                        if (m_conference.AmIModerator || SymUserId == m_conference.ConferenceService.Provider.Parameters.Connection.SymUserId)
                        {
                            m_commandMute.SetEnabled(m_conference.AmIInConference());
                            m_commandMute.SetAvailable(true);
                            m_commandUnmute.SetAvailable(false);
                        }
                        else
                        {
                            m_commandMute.SetEnabled(false);
                            m_commandMute.SetAvailable(true);
                            m_commandUnmute.SetAvailable(false);
                        }
                        break;
                    case MemberStates.ListeningMuted:
                    case MemberStates.SpeakingMuted:
                        // Mirrors the unmuted case: Unmute is shown, and enabled for moderators or
                        // the matching member only while the own user is in the conference.
                        if (m_conference.AmIModerator || SymUserId == m_conference.ConferenceService.Provider.Parameters.Connection.SymUserId)
                        {
                            m_commandMute.SetAvailable(false);
                            m_commandUnmute.SetEnabled(m_conference.AmIInConference());
                            m_commandUnmute.SetAvailable(true);
                        }
                        else
                        {
                            m_commandMute.SetAvailable(false);
                            m_commandUnmute.SetEnabled(false);
                            m_commandUnmute.SetAvailable(true);
                        }
                        break;
                    case MemberStates.Passive:
                    case MemberStates.Failed:
                    case MemberStates.Initiating:
                        m_commandMute.SetAvailable(false);
                        m_commandUnmute.SetAvailable(false);
                        break;
                    default:
                        Failure.DoDevelopmentRequest("Unknown MemberState: " + MemberState.ToString());
                        break;
                }
            }
            else
            {
                m_commandMute.SetAvailable(false);
                m_commandUnmute.SetAvailable(false);
            }
		}

		/// <summary>
		/// Hands removal of this member to the conference's external member manager.
		/// </summary>
		private void commandDelete_Invoked(object sender, InvokedEventArgs args)
		{
			m_conference.ExternalMembersManager.RemoveExternalMemberRequest(this);
		}

		/// <summary>
		/// Success here only means the background task was started. The server result surfaces
		/// later as a user item from DropTask. Without controller management, the call returns a
		/// failure and starts nothing.
		/// </summary>
		internal ResultArgs Drop()
		{
			TWE("Drop", "");

			ServiceResultArgs result = new ServiceResultArgs(false);

			if (m_conference.ConferenceService.VirtualConferenceControllerManagement == null)
			{
				result.ChangeTo("Server is not available", "");
			}
			else
			{
			    var dropTaskDelegate = new DropTaskDelegate(DropTask);

				// The controller call runs on a BelowNormal-priority thread, so Drop returns
				// without waiting for the server.
				var st = new StartDelegateThread("DropTask", System.Threading.ThreadPriority.BelowNormal, 0, dropTaskDelegate, null);
				st.Start();

				result.ChangeTo(true);											// everything ok
			}	

			TWL("Drop", result);
			return result;
		}

		private delegate void DropTaskDelegate();
		/// <summary>
		/// Removes the participant by sending the whole DTO. The controller call sits before the
		/// try, so only failures while posting the user item reach Failure.DoException.
		/// </summary>
		private void DropTask()
		{
			TWE("DropTask", "");

			ServiceResultArgs result;
			result = m_conference.ConferenceService.VirtualConferenceControllerManagement.RemoveParticipantEx(m_conference.Id, m_dto);

			try
			{
				if (!result.Successful)
				{
					// With a solution text, l_sSolution puts problem and solution together.
					// Problem "Busy" and solution "Retry" give "Busy#Solution:#Retry".
					if (string.IsNullOrEmpty(result.SolutionText))
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, result.ProblemText);
					}
					else
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, string.Format(l_sSolution, result.ProblemText, result.SolutionText));
					}
				}
			}
			catch (Exception exception)
			{
				Failure.DoException(exception);
			}

			TWL("DropTask", result);
		}

		/// <summary>
		/// Same pattern as Drop, but ConnectToTask asks the controller to add this member's DTO to
		/// the conference.
		/// </summary>
		internal ResultArgs ConnectTo()
		{
			TWE("ConnectTo", "");

			ServiceResultArgs result = new ServiceResultArgs(false);

			if (m_conference.ConferenceService.VirtualConferenceControllerManagement == null)
			{
				result.ChangeTo("Server is not available", "");
			}
			else
			{
				ConnectToTaskDelegate connectToTaskDelegate = new ConnectToTaskDelegate(ConnectToTask);

				StartDelegateThread st = new StartDelegateThread("ConnectToTask", System.Threading.ThreadPriority.BelowNormal, 0, connectToTaskDelegate, null);
				st.Start();

				result.ChangeTo(true);											// everything ok
			}

			TWL("ConnectTo", result);
			return result;
		}

		private delegate void ConnectToTaskDelegate();
		/// <summary>
		/// Adds the participant on the background thread and reports a failed result as an error
		/// user item, formatted as in DropTask.
		/// </summary>
		private void ConnectToTask()
		{
			TWE("ConnectToTask", "");

			ServiceResultArgs result;
			result = m_conference.ConferenceService.VirtualConferenceControllerManagement.AddParticipantEx(m_conference.Id, m_dto);

			try
			{
				if (!result.Successful)
				{
					if (string.IsNullOrEmpty(result.SolutionText))
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, result.ProblemText);
					}
					else
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, string.Format(l_sSolution, result.ProblemText, result.SolutionText));
					}
				}
			}
			catch (Exception exception)
			{
				Failure.DoException(exception);
			}

			TWL("ConnectToTask", result);
		}

		/// <summary>
		/// Same pattern as Drop. The task sends only SymUserId, not the DTO.
		/// </summary>
		internal ResultArgs Mute()
		{
			TWE("Mute", "");

			ServiceResultArgs result = new ServiceResultArgs(false);

			if (m_conference.ConferenceService.VirtualConferenceControllerManagement == null)
			{
				result.ChangeTo("Server is not available", "");
			}
			else
			{
				
				MuteTaskDelegate muteTaskDelegate = new MuteTaskDelegate(MuteTask);

				StartDelegateThread st = new StartDelegateThread("MuteTask", System.Threading.ThreadPriority.BelowNormal, 0, muteTaskDelegate, null);
				st.Start();

				result.ChangeTo(true);											// everything ok
			}	

			TWL("Mute", result);
			return result;
		}

		private delegate void MuteTaskDelegate();
		private void MuteTask()
		{
			TWE("MuteTask", "");

			ServiceResultArgs result;
			result = m_conference.ConferenceService.VirtualConferenceControllerManagement.MuteParticipantEx(m_conference.Id, SymUserId);

			try
			{
				if (!result.Successful)
				{
					if (string.IsNullOrEmpty(result.SolutionText))
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, result.ProblemText);
					}
					else
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, string.Format(l_sSolution, result.ProblemText, result.SolutionText));
					}
				}
			}
			catch (Exception exception)
			{
				Failure.DoException(exception);
			}

			TWL("MuteTask", result);
		}

		/// <summary>
		/// Same pattern as Mute, calling UnmuteParticipantEx with SymUserId.
		/// </summary>
		internal ResultArgs Unmute()
		{
			TWE("Unmute", "");

			ServiceResultArgs result = new ServiceResultArgs(false);

			if (m_conference.ConferenceService.VirtualConferenceControllerManagement == null)
			{
                result.ChangeTo("Server is not available", "");
			}
			else
			{
				
				UnmuteTaskDelegate unmuteTaskDelegate = new UnmuteTaskDelegate(UnmuteTask);

				StartDelegateThread st = new StartDelegateThread("UnmuteTask", System.Threading.ThreadPriority.BelowNormal, 0, unmuteTaskDelegate, null);
				st.Start();

				result.ChangeTo(true);											// everything ok
			}	

			TWL("Unmute", result);
			return result;
		}

		private delegate void UnmuteTaskDelegate();
		private void UnmuteTask()
		{
			TWE("UnmuteTask", "");

			ServiceResultArgs result;
			result = m_conference.ConferenceService.VirtualConferenceControllerManagement.UnmuteParticipantEx(m_conference.Id, SymUserId);

			try
			{
				if (!result.Successful)
				{
					if (string.IsNullOrEmpty(result.SolutionText))
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, result.ProblemText);
					}
					else
					{
						m_conference.ConferenceService.Provider.AddUserItem(UserInfoItem.InfoStates.Error, l_sServerErrorMessage, string.Format(l_sSolution, result.ProblemText, result.SolutionText));
					}
				}
			}
			catch (Exception exception)
			{
				Failure.DoException(exception);
			}

			TWL("UnmuteTask", result);
		}

		/// <summary>
		/// Shows the member's name and current status description, and always reports success.
		/// </summary>
		internal ResultArgs ShowError()
		{
			TWE("ShowError", "");

			MessageBox.Show(string.Format(l_sErrorMessage, Text, StatusDescriptionText), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

			TWL("ShowError", "");
			return new ResultArgs(true);
		}

		/// <summary>
		/// The shown status is the ShowConnecting command's tooltip text.
		/// </summary>
		internal ResultArgs ShowConnecting()
		{
			TWE("ShowConnecting", "");

			MessageBox.Show(string.Format(l_sStatusMessage, Text, m_commandShowConnecting.TooltipText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

			TWL("ShowConnecting", "");
			return new ResultArgs(true);
		}

		/// <summary>
		/// The change handlers are attached only for these three assignments. Any change event
		/// raised here marks the member Modified, while later updates from server DTOs leave
		/// SaveState alone.
		/// </summary>
		public override ResultArgs ChangeToRequest(string sText, string sTel, string sEmail)
		{
			TextChanged += new EventHandler(ExternalMember_PropertyChanged);
			TelChanged += new EventHandler(ExternalMember_PropertyChanged);
			EmailChanged += new EventHandler(ExternalMember_PropertyChanged);

			Text = sText;
			Tel = sTel;
			Email = sEmail;

			TextChanged -= new EventHandler(ExternalMember_PropertyChanged);
			TelChanged -= new EventHandler(ExternalMember_PropertyChanged);
			EmailChanged -= new EventHandler(ExternalMember_PropertyChanged);

			return new ResultArgs(true);
		}

		/// <summary>
		/// Turning dial-in off needs a phone address among the contact's addresses; otherwise an
		/// error text is returned and DialIn is not changed. Turning dial-in on needs no check.
		/// </summary>
		public override ResultArgs ChangeDialInRequest(bool bDialIn)
		{
			bool bInBook = false;

			if (!bDialIn)
			{
				foreach (CommAddr commAddr in Contact.CommAddrs)
				{
					if (commAddr.IsPhoneAddress())
					{
						bInBook = true;
						break;
					}
				}

				if (!bInBook)
				{
					return new ResultArgs(l_sErrorAddContactNoPhoneText);
				}
			}

			DialInChanged += new EventHandler(ExternalMember_PropertyChanged);

			DialIn = bDialIn;

			DialInChanged -= new EventHandler(ExternalMember_PropertyChanged);

			return new ResultArgs(true);
		}

		/// <summary>
		/// Only Unchanged moves to Modified. Added and Removed are kept, so editing a new member
		/// leaves it Added.
		/// </summary>
		private void ExternalMember_PropertyChanged(object sender, EventArgs args)
		{
			if (SaveState == SaveStates.Unchanged)
			{
				SaveState = SaveStates.Modified;
			}
		}

		/// <summary>
		/// Takes over the given DTO object itself, not a copy, and resets the id from it. Text
		/// falls back from display name to callOutAddress to the anonymous label. With bFullUpdate
		/// false, MemberState is left as it was.
		/// </summary>
		internal void UpdateFromVccDto(ConferenceUserDTO dtoUser, bool bFullUpdate)
		{
			m_dto = dtoUser;

			m_sSymUserId = m_dto.userId;

            if (string.IsNullOrEmpty(m_dto.displayName))
			{
				if (string.IsNullOrEmpty(m_dto.callOutAddress))
				{
                    Text = ANONYMOUS_USER;
				}
				else
				{
					Text = m_dto.callOutAddress;
				}
			}
			else
			{
				Text = m_dto.displayName;
			}

			Tel = m_dto.callOutAddress;
			Email = m_dto.invitationAddress;
			
			DialIn = m_dto.isDialIn;

			if (bFullUpdate)
			{
				UpdateState();
			}
		}

		/// <summary>
		/// Maps the DTO's numeric state to a MemberState. In state 2, mutedBy equal to the member's
		/// own userId gives ListeningMuted, another mutedBy gives SpeakingMuted, and none gives
		/// Listening. State 4 is Initiating, 5 to 7 are Failed, and anything else is Passive.
		/// Speaking is never set here.
		/// </summary>
		private void UpdateState()
		{
			switch (m_dto.state)
			{
				case 2:
					if (!string.IsNullOrEmpty(m_dto.mutedBy))
					{
						if (m_dto.mutedBy == m_dto.userId)
						{
							MemberState = MemberStates.ListeningMuted;
						}
						else 
						{
							MemberState = MemberStates.SpeakingMuted;
						}
					}
					else
					{
						MemberState = MemberStates.Listening;
					}
					break;
				case 4:
					MemberState = MemberStates.Initiating;
					break;
				case 5:
				case 6:
				case 7:
					// The status text is set before the state, so the UpdateCommands triggered by
					// the state change already puts the new text into the ShowError tooltip.
					ChangeStatusDescriptionTextRequest(m_conference.GetMemberProblemStatusText(m_dto.state));
					MemberState = MemberStates.Failed;
					break;
				default:
					MemberState = MemberStates.Passive;
					break;
			}
		}

		/// <summary>
		/// Copies an event broker DTO field by field into the existing DTO, then applies it with a
		/// full update. A null DTO, or one whose userId differs from a known own id, is ignored.
		/// </summary>
		internal void UpdateFromEventBrokerDto(EventBrokerWebService.ConferenceUserDTO ebdto)
		{
			TWE("UpdateFromEventBrokerDto", "");

			if (ebdto == null)
			{
				TWL("UpdateFromEventBrokerDto", "No valid EventDto");
				return;
			}

			// The mismatch check applies only once an id is known. An empty id, as in the event
			// broker constructor, accepts any incoming id.
			if (!string.IsNullOrEmpty(m_dto.userId))
			{
				if (ebdto.userId != m_dto.userId)
				{
                    TWL("UpdateFromEventBrokerDto", "EventDto.userId does not match VccDto.userId");
					return;
				}
			}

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

			UpdateFromVccDto(m_dto, true);
		}

        /// <summary>
        /// Builds a fresh DTO from the current properties for sending to the server. It is marked
        /// as a permanent invitee, and vccType follows whether the conference is active. State and
        /// mutedBy are not carried over.
        /// </summary>
        internal ConferenceUserDTO GetAsDto()
		{
			ConferenceUserDTO dto = new ConferenceUserDTO();

            dto.isPermanentInvitee = true;
			dto.type = 2;
			dto.userId = SymUserId;

			dto.displayName = this.Text;
			dto.role = "PARTICIPANT";
			dto.callOutAddress = this.Tel;
			dto.invitationAddress = this.Email;
            dto.isDialIn = this.DialIn;

			if (m_conference.Active)
			{
				dto.vccType = (int)ConferenceUserDTO.EVCCType.vccTypeActive;
			}
			else
			{
				dto.vccType = (int)ConferenceUserDTO.EVCCType.vccTypePassive;
			}

			return dto;
		}

		internal string SymUserId
		{
			get { return m_sSymUserId; }
		}

        /// <summary>
        /// Sets the member state directly, without going through a DTO.
        /// </summary>
        internal void SetMemberState(MemberStates eMemberState)
        {
            MemberState = eMemberState;
        }

		/// <summary>
		/// Writes an entry trace line: "Drop (E)" with no parameters, otherwise the parameters
		/// after a dash.
		/// </summary>
		private void TWE(string sName, string sParameters)
		{
			if (string.IsNullOrEmpty(sParameters))
			{
				TW(sName + " (E)");
			}
			else
			{
				TW(sName + " (E) - " + sParameters);
			}
		}

		/// <summary>
		/// Writes a leave trace line. A null return gives "Name (L)"; otherwise the value's
		/// ToString follows "Return =".
		/// </summary>
		private void TWL(string sName, object oReturn)
		{
			if (oReturn == null)
			{
				TW(sName + " (L)");
			}
			else
			{
				TW(sName + " (L) - Return = " + oReturn.ToString());
			}
		}

		/// <summary>
		/// Writes nothing when tracing is off; otherwise writes under the category SSCEM.
		/// </summary>
		private void TW(string sText)
		{
			if (!Trace.Active)
			{
				return;
			}

			Trace.WriteLine(sText, "SSCEM");
		}

		/// <summary>
		/// Localized texts with built-in defaults. In the format strings, {0} is the member's name
		/// and {1} its status.
		/// </summary>
		static string l_sErrorMessage			= Lng.GetString("ConferenceService", "ExternalMember.errorMessage.Text",		"The server reported the following status when trying to reach the member '{0}':#{1}");
		static string l_sStatusMessage			= Lng.GetString("ConferenceService", "ExternalMember.statusMessage.Text",		"The server reported the following status for the member '{0}':#{1}");
		static string l_sErrorAddContactNoPhoneText = Lng.GetString("ConferenceService", "ExternalMember.errorNoPhoneMessage.Text",	"The external contact does not have a phone number.");
		static string l_sServerErrorMessage = Lng.GetString("ConferenceService", "ExternalMember.ServerErrorMessage", "The server reports the following error:");
		static string l_sSolution = Lng.GetString("ConferenceService", "ExternalMember.Solution", "{0}#Solution:#{1}");
        /// <summary>
        /// Display text used when a member has neither a display name nor a call-out address.
        /// </summary>
        static string ANONYMOUS_USER = Lng.GetString("ExternalMember", "userAnonymous", "anonymous");
    }
}
