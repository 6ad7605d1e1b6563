/*
 * Wraps one conference-member action (connect, join, drop, mute, unmute, delete, show error, show
 * connecting) as a command object bound to a single ContactMember. The constructor takes the
 * action's enum name and numeric priority from GetCommandPriority and hands them to the base
 * Command, then fills in localized text and tooltip. Invoke later runs the chosen action on the
 * stored member and returns its ResultArgs. Code elsewhere in the assembly can change
 * availability, enabled state and tooltip after construction through the internal setters.
 */
using System;


using Siemens.Diagnostics;
using Siemens.Runtime;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.Commands;

using Siemens.OptiClient.ConferenceService;

namespace Siemens.OptiClient.SharedServices.ConferenceService
{
    /// <summary>
    /// Instances can only be created inside this assembly, since the constructor is internal, and
    /// each is fixed to one member and one action for its lifetime.
    /// </summary>
    public class ContactMemberCommand : Siemens.OptiClient.Common.Commands.Command
    {
        /// <summary>
        /// Each value picks the priority, the localized text pair and the ContactMember call that
        /// Invoke makes. Both switches in this class and GetCommandPriority cover all eight values.
        /// </summary>
        internal enum Predefined
        {
            ConnectTo = 1,
            JoinConference = 2,
            Drop = 3,
            Mute = 4,
            Unmute = 5,
            Delete = 6,
            ShowError = 7,
            ShowConnecting = 8
        }

        /// <summary>
        /// Maps an action to the priority number passed to the base Command, for example Delete
        /// gives 23 and JoinConference gives 4. It is called from the constructor's base
        /// initializer, so any enum value without a case here throws ArgumentException before the
        /// command's fields are set.
        /// </summary>
        static internal int GetCommandPriority(Predefined command)
        {
            switch (command)
            {
                case Predefined.ConnectTo: return 12;
                case Predefined.Mute: return 11;
                case Predefined.Unmute: return 11;
                case Predefined.Drop: return 12;
                case Predefined.Delete: return 23;
                case Predefined.JoinConference: return 4;
                case Predefined.ShowError: return 10;
                case Predefined.ShowConnecting: return 10;
            }
            throw new ArgumentException("Predefined command '" + command.ToString() + "' does not have a priority defined!");
        }


        /// <summary>
        /// The base receives the enum name as the command name (for example "Mute"), the priority
        /// from GetCommandPriority and two empty strings. The switch below then replaces text and
        /// tooltip with the localized statics, read at the moment this constructor runs.
        /// </summary>
        internal ContactMemberCommand(ContactMember contactmember, Predefined ePredefined)
            : base(ePredefined.ToString(), GetCommandPriority(ePredefined), "", "")
        {
            m_contactmember = contactmember;
            m_ePredefined = ePredefined;

            switch (ePredefined)
            {
                case Predefined.Drop:
                    this.Text = l_sDropText;
                    this.TooltipText = l_sDropTooltipText;
                    break;

                case Predefined.ConnectTo:
                    this.Text = l_sConnectText;
                    this.TooltipText = l_sConnectTooltipText;
                    break;

                case Predefined.Delete:
                    this.Text = l_sDeleteText;
                    this.TooltipText = l_sDeleteTooltipText;
                    break;

                case Predefined.Mute:
                    this.Text = l_sMuteText;
                    this.TooltipText = l_sMuteTooltipText;
                    break;

                case Predefined.Unmute:
                    this.Text = l_sUnmuteText;
                    this.TooltipText = l_sUnmuteTooltipText;
                    break;

                case Predefined.JoinConference:
                    this.Text = l_sJoinConferenceText;
                    this.TooltipText = l_sJoinConferenceTooltipText;
                    break;

                case Predefined.ShowError:
                    this.Text = l_sShowErrorText;
                    this.TooltipText = l_sShowErrorTooltipText;
                    break;

                case Predefined.ShowConnecting:
                    this.Text = l_sShowConnectingText;
                    this.TooltipText = l_sShowConnectingTooltipText;
                    break;

                default: Siemens.Diagnostics.Failure.DoDevelopmentRequest("Unknown predefined: " + ePredefined.ToString()); break;
            }
        }

        /// <summary>
        /// Lets code in this assembly flip the base Available flag, for example as the member's
        /// state changes, without rebuilding the command.
        /// </summary>
        internal void SetAvailable(bool bAvailable)
        {
            this.Available = bAvailable;
        }

        internal void SetEnabled(bool bEnabled)
        {
            this.Enabled = bEnabled;
        }


        /// <summary>
        /// Replaces the localized tooltip set by the constructor with caller-supplied text.
        /// </summary>
        internal void SetToolTipText(string sText)
        {
            this.TooltipText = sText;
        }

        /// <summary>
        /// Seven actions are forwarded directly to the matching method on the stored member. Delete
        /// instead casts the member to MemberNew and goes through its conference's
        /// ContactMembersManager, so removal passes through that manager's request handling rather
        /// than the member itself.
        /// </summary>
        public override ResultArgs Invoke()
        {
            switch (m_ePredefined)
            {
                case Predefined.ConnectTo:
                    return m_contactmember.ConnectTo();

                case Predefined.Drop:
                    return m_contactmember.Drop();

                case Predefined.Delete:
                    return ((MemberNew)m_contactmember).Conference.ContactMembersManager.RemoveContactMemberRequest(m_contactmember);

                case Predefined.Mute:
                    return m_contactmember.Mute();

                case Predefined.Unmute:
                    return m_contactmember.Unmute();

                case Predefined.JoinConference:
                    return m_contactmember.JoinConference();

                case Predefined.ShowError:
                    return m_contactmember.ShowError();

                case Predefined.ShowConnecting:
                    return m_contactmember.ShowConnecting();
            }

            // Reached only if m_ePredefined matches none of the cases above; a development request
            // is raised and the base Command's Invoke result is returned.
            Siemens.Diagnostics.Failure.DoDevelopmentRequest("Command Invoke for '" + m_ePredefined.ToString() + "' not overriden");
            return base.Invoke();
        }



        /// <summary>
        /// Both fields are set once in the constructor and read by Invoke.
        /// </summary>
        private ContactMember m_contactmember;
        private Predefined m_ePredefined;

        #region Localized strings
        /// <summary>
        /// Each string is looked up once, when the type is initialized, by section, key and English
        /// fallback. The fields are not readonly, so reassigning one affects only commands
        /// constructed afterwards.
        /// </summary>
        internal static string l_sDropText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandDrop.Text", "Drop");
        internal static string l_sDropTooltipText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandDrop.ToolTipText", "Drops this member from the conference");

        internal static string l_sConnectText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandConnect.Text", "Connect member");
        internal static string l_sConnectTooltipText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandConnect.ToolTipText", "Connects this member to the conference");

        internal static string l_sDeleteText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandDelete.Text", "Delete");
        internal static string l_sDeleteTooltipText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandDelete.ToolTipText", "Delete this member from the conference");

        internal static string l_sMuteText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandMute.Text", "Mute member");
        internal static string l_sMuteTooltipText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandMute.ToolTipText", "Mutes this conference member");

        internal static string l_sUnmuteText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandUnmute.Text", "Unmute member");
        internal static string l_sUnmuteTooltipText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandUnmute.ToolTipText", "Unmutes this conference member");

        internal static string l_sJoinConferenceText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandJoinConference.Text", "Join conference");
        internal static string l_sJoinConferenceTooltipText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandJoinConference.ToolTipText", "Joins you to this conference");

        internal static string l_sShowErrorText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandShowError.Text", "Show error message");
        internal static string l_sShowErrorTooltipText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandShowError.ToolTipText", "Shows the error message");

        internal static string l_sShowConnectingText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandShowConnecting.Text", "Show status message");
        internal static string l_sShowConnectingTooltipText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandShowConnecting.ToolTipText", "Connecting...");
        #endregion
    }
}
