/*
 * Represents one UI action on an external conference member, such as connecting, muting or
 * deleting it. The Predefined kind fixes the command's name, its priority from GetCommandPriority,
 * and its localized text and tooltip. Invoke then dispatches on that kind to the matching method
 * of the member. The member's owner toggles availability, enabled state and tooltip through the
 * internal setters.
 */
using System;
using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.SharedServices.ConferenceService
{
    /// <summary>
    /// A command that processes requests for this external member from the UI.
    /// </summary>
    public class ExternalMemberCommand : Command
    {
        #region Enum ExternalMemberCommands

        /// <summary>
        /// Locally defined commands.
        /// </summary>
        internal enum Predefined
        {
            /// <summary>
            /// Values start at 1, so the seven kinds are numbered 1 to 7 in declaration order.
            /// </summary>
            ConnectTo = 1,
            Mute,
            Unmute,
            Drop,
            Delete,
            ShowError,
            ShowConnecting
        };

        #endregion // Enum ExternalMemberCommands


        #region Internal member variables

        /// <summary>
        /// The external member this command belongs to
        /// </summary>
        private ExternalMember                    m_externalmember        = null;

        /// <summary>
        /// Which predefined command
        /// </summary>
        private ExternalMemberCommand.Predefined  m_ePredefined;

        #endregion

        #region Public methods

        /// <summary>
        /// Maps each kind to the fixed priority number passed to the base Command: ShowError and
        /// ShowConnecting get 10, Mute and Unmute 11, ConnectTo and Drop 12, and Delete 23. A value
        /// outside the enum throws ArgumentException.
        /// </summary>
        internal static int GetCommandPriority(Predefined command)
        {
            switch (command)
            {
                case Predefined.ConnectTo:   return 12;
                case Predefined.Mute:        return 11;
                case Predefined.Unmute:      return 11;
                case Predefined.Drop:        return 12;
                case Predefined.Delete:      return 23;
                case Predefined.ShowError:   return 10;
                case Predefined.ShowConnecting: return 10;
                default: throw new ArgumentException("Predefined command '"+command+"' does not have a priority defined!");
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="externalmember">The member this command handles</param>
        /// <param name="ePredefined">The kind of command</param>
        internal ExternalMemberCommand(ExternalMember externalmember, Predefined ePredefined) : 
                base(ePredefined.ToString(), GetCommandPriority(ePredefined), "", "")
        {
            // GetCommandPriority runs in the base call before this body, so an undefined kind
            // throws there and no field is set. The base command is named after the enum value,
            // e.g. "ConnectTo", and starts with empty text and tooltip that the switch below fills
            // in.
            m_externalmember= externalmember;
            m_ePredefined   = ePredefined;

            // Each kind takes its text and tooltip from the static strings, which were resolved
            // when the type's static fields were initialized.
            switch (ePredefined)
            {
                case Predefined.Drop:
                {
                    this.Text                  = ExternalMemberCommand.l_sDropText;
                    this.TooltipText           = ExternalMemberCommand.l_sDropTooltipText;
                    break;
                }
                case Predefined.ConnectTo:
                {
                    this.Text                  = ExternalMemberCommand.l_sConnectText;
                    this.TooltipText           = ExternalMemberCommand.l_sConnectTooltipText;
                    break;
                }
                case Predefined.Delete:
                {
                    this.Text                  = ExternalMemberCommand.l_sDeleteText;
                    this.TooltipText           = ExternalMemberCommand.l_sDeleteTooltipText;
                    break;
                }
                case Predefined.Mute:
                {
                    this.Text                  = l_sMuteText;
                    this.TooltipText           = l_sMuteTooltipText;
                    break;
                }
                case Predefined.Unmute:
                {
                    this.Text                  = l_sUnmuteText;
                    this.TooltipText           = l_sUnmuteTooltipText;
                    break;
                }
                case Predefined.ShowError:
                {
                    this.Text                  = l_sShowErrorText;
                    this.TooltipText           = l_sShowErrorTooltipText;
                    break;
                }
                case Predefined.ShowConnecting:
                {
                    this.Text                  = l_sShowConnectingText;
                    this.TooltipText           = l_sShowConnectingTooltipText;
                    break;
                }
                default:
                {
                    Failure.DoDevelopmentRequest("Unknown predefined: "+ePredefined.ToString());
                    break;
                }
            }
        }

        /// <summary>
        /// Sets whether this command is available or not.
        /// </summary>
        /// <param name="bAvailable">True, the command is available.</param>		
        internal void SetAvailable(bool bAvailable)
        {
            // Only writes the inherited property; there is no check against the command's kind or
            // the member's state.
            this.Available = bAvailable;
        }

        /// <summary>
        /// Sets whether this command is enabled or not.
        /// </summary>
        /// <param name="bEnabled">True, the command is enabled.</param>		
        internal void SetEnabled(bool bEnabled)
        {
            this.Enabled = bEnabled;
        }

        /// <summary>
        /// Sets the TooltipText property
        /// </summary>
        /// <param name="sText">The new text</param>
        internal void SetToolTipText(string sText)
        {
            // Overrides the tooltip set by the constructor; a later command for the same kind
            // starts again from the static text.
            this.TooltipText = sText;
        }
        #endregion

        #region ICommand Members

        #region User methods

        /// <summary>
        /// Invokes this conference command
        /// </summary>
        /// <returns></returns>
        public override ResultArgs Invoke()
		{
            // Each kind except Delete is forwarded to the member method of the same name, and its
            // ResultArgs is returned unchanged. Delete instead goes to the conference's
            // ExternalMembersManager as a removal request, which needs the member to be a
            // MemberNew; any other runtime type makes the cast throw InvalidCastException.
            switch (m_ePredefined)
            {
                case Predefined.ConnectTo:
                    return m_externalmember.ConnectTo();
                case Predefined.Delete:
                    return ((Siemens.OptiClient.ConferenceService.MemberNew)m_externalmember).Conference.ExternalMembersManager.RemoveExternalMemberRequest(m_externalmember);
                case Predefined.Drop:
                    return m_externalmember.Drop();
                case Predefined.Mute:
                    return m_externalmember.Mute();
                case Predefined.Unmute:
                    return m_externalmember.Unmute();
                case Predefined.ShowError:
                    return m_externalmember.ShowError();
                case Predefined.ShowConnecting:
                    return m_externalmember.ShowConnecting();
                default:
                    return base.Invoke();
            }
 		}
	#endregion

    #endregion

        #region translation

        #region Texts
        /// <summary>
        /// Text and tooltip pairs for each kind, fetched once through Lng.GetString by section and
        /// key, with the English text passed as the last argument.
        /// </summary>
        internal static string l_sDropText                 = Siemens.Runtime.Lng.GetString("ConferenceService.ExternalMemberCommand", "commandDrop.Text", "Drop");
        internal static string l_sDropTooltipText          = Siemens.Runtime.Lng.GetString("ConferenceService.ExternalMemberCommand", "commandDrop.ToolTipText", "Drops this member from the conference");
        internal static string l_sConnectText              = Siemens.Runtime.Lng.GetString("ConferenceService.ExternalMemberCommand", "commandConnect.Text", "Connect member");
        internal static string l_sConnectTooltipText       = Siemens.Runtime.Lng.GetString("ConferenceService.ExternalMemberCommand", "commandConnect.ToolTipText", "Connects this member to the conference");
        internal static string l_sDeleteText               = Siemens.Runtime.Lng.GetString("ConferenceService.ExternalMemberCommand", "commandDelete.Text", "Delete");
        internal static string l_sDeleteTooltipText        = Siemens.Runtime.Lng.GetString("ConferenceService.ExternalMemberCommand", "commandDelete.ToolTipText", "Delete this member from the conference");
        internal static string l_sMuteText                 = Siemens.Runtime.Lng.GetString("ConferenceService.ExternalMemberCommand", "commandMute.Text", "Mute member");
        internal static string l_sMuteTooltipText          = Siemens.Runtime.Lng.GetString("ConferenceService.ExternalMemberCommand", "commandMute.ToolTipText", "Mutes this conference member");
        internal static string l_sUnmuteText               = Siemens.Runtime.Lng.GetString("ConferenceService.ExternalMemberCommand", "commandUnmute.Text", "Unmute member");
        internal static string l_sUnmuteTooltipText        = Siemens.Runtime.Lng.GetString("ConferenceService.ExternalMemberCommand", "commandUnmute.ToolTipText", "Unmutes this conference member");
        internal static string l_sShowErrorText            = Siemens.Runtime.Lng.GetString("ConferenceService.ExternalMemberCommand", "commandShowError.Text", "Show error message");
        internal static string l_sShowErrorTooltipText     = Siemens.Runtime.Lng.GetString("ConferenceService.ExternalMemberCommand", "commandShowError.ToolTipText", "Shows the error message");
        internal static string l_sShowConnectingText       = Siemens.Runtime.Lng.GetString("ConferenceService.ExternalMemberCommand", "commandShowConnecting.Text", "Show status message");
        internal static string l_sShowConnectingTooltipText= Siemens.Runtime.Lng.GetString("ConferenceService.ExternalMemberCommand", "commandShowConnecting.ToolTipText", "Connecting...");
        #endregion
        #endregion  // translation
    }
}
