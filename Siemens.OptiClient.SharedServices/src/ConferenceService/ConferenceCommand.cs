/*
 * Wraps one conference action as a menu or button-bar command; each instance is bound to a
 * Conference and to one Predefined value chosen at construction. The constructor derives the
 * command's priority from that value through GetCommandPriority and picks the caption and tooltip
 * from the static localized strings. Invoke later switches on the same stored value and forwards
 * to the matching Conference method, returning its ResultArgs. Clear asks the user first, and
 * CopyPin writes the PIN to the clipboard itself. SetAvailable and SetEnabled let code in the same
 * assembly toggle the inherited visibility and enabled state between calls.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Siemens.Runtime;
using Siemens.Communication;
using Siemens.Diagnostics;
using Siemens.OptiClient.Config;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Forms;

using MessageBox = Siemens.OptiClient.Forms.MessageBox;

namespace Siemens.OptiClient.SharedServices.ConferenceService
{
    public class ConferenceCommand : ConnectionCommand
    {
        /// <summary>
        /// The numbers identify actions only; priority comes from the COMMAND_PRIORITY constants
        /// through GetCommandPriority, not from these values. No member uses 20 or 21, so an
        /// integer cast to either has no case in any switch here.
        /// </summary>
        internal enum Predefined { JoinConference = 10, Lock = 11, Unlock = 12, 
                                   Mute = 13, Unmute = 14, JoinWeb = 15, 
                                   Clear = 16, EditConf = 17, CopyPin = 18, 
                                   Create = 19, Save = 22, Start = 23, Delete = 24 };

        /// <summary>
        /// Several actions share a value: Lock and Unlock both use 3, and Mute all, Unmute all and
        /// JoinConference all use 4.
        /// </summary>
        internal const int COMMAND_PRIORITY_JOINWEB = 1;
        internal const int COMMAND_PRIORITY_COPYPIN = 2;
        internal const int COMMAND_PRIORITY_UNLOCK = 3;
        internal const int COMMAND_PRIORITY_LOCK = 3;
        internal const int COMMAND_PRIORITY_MUTEALL = 4;
        internal const int COMMAND_PRIORITY_UNMUTEALL = 4;
        internal const int COMMAND_PRIORITY_CLEAR = 5;
        internal const int COMMAND_PRIORITY_JOIN_CONFERENCE = 4;
        internal const int COMMAND_PRIORITY_EDIT_CONF = 6;
        internal const int COMMAND_PRIORITY_CREATE = 7;
        internal const int COMMAND_PRIORITY_SHOW_STATUS = 10;
        internal const int COMMAND_PRIORITY_SHOW_ERROR = 10;
        internal const int COMMAND_PRIORITY_MUTE = 11;
        internal const int COMMAND_PRIORITY_UNMUTE = 11;
        internal const int COMMAND_PRIORITY_DROP = 12;
        internal const int COMMAND_PRIORITY_CONNECT_TO = 12;
        internal const int COMMAND_PRIORITY_SAVE = 21;
        internal const int COMMAND_PRIORITY_START = 22;
        internal const int COMMAND_PRIORITY_DELETE = 23;

        //Button bar menu item text
        internal static string l_sClearText = Lng.GetString("ConferenceService.ConferenceCommand", "commandClear.Text", "Terminate");
        internal static string l_sClearTooltipText = Lng.GetString("ConferenceService.ConferenceCommand", "Command.Clear.ToolTipText","Clears the conference");

        internal static string l_sDeleteText = Lng.GetString("ConferenceService.ConferenceCommand", "commandDelete.Text", "Delete");
        internal static string l_sDeleteTooltipText = Lng.GetString("ConferenceService.ConferenceCommand", "commandDelete.ToolTipText", "Deletes the conference");

        internal static string l_sUnlockText = Lng.GetString("ConferenceService.ConferenceCommand", "command.Unlock.Text", "Unlock");
        internal static string l_sUnlockTooltipText = Lng.GetString("ConferenceService.ConferenceCommand", "commandUnlock.ToolTipText", "Unlocks the conference");

        internal static string l_sLockText = Lng.GetString("ConferenceService.ConferenceCommand", "commandLock.Text", "Lock");
        internal static string l_sLockTooltipText = Lng.GetString("ConferenceService.ConferenceCommand", "commandLock.ToolTipText", "Locks the conference");

        internal static string l_sJoinWebText = Lng.GetString("ConferenceService.ConferenceCommand", "commandJoinweb.Text", "Join web conference");
        internal static string l_sJoinWebTooltipText = Lng.GetString("ConferenceService.ConferenceCommand", "command.Joinweb.ToolTipText", "Join web conference");

        internal static string l_sMuteText = Lng.GetString("ConferenceService.ConferenceCommand", "commandMute.Text", "Mute all");
        internal static string l_sMuteTooltipText = Lng.GetString("ConferenceService.ConferenceCommand", "commandMute.ToolTipText", "Mutes all conference members except yourself");

        internal static string l_sUnmuteText = Lng.GetString("ConferenceService.ConferenceCommand", "commandUnmuteAll.Text", "Unmute all");
        internal static string l_sUnmuteTooltipText = Lng.GetString("ConferenceService.ConferenceCommand", "commandUnmute.ToolTipText", "Unmutes all conference members");

        internal static string l_sEditText = Lng.GetString("ConferenceService.ConferenceCommand", "commandShow.Text", "Show conference");
        internal static string l_sEditTooltipText = Lng.GetString("ConferenceService.ConferenceCommand", "Command.Show.ToolTipText","Shows the conference template");

        internal static string l_sCreateText = Lng.GetString("ConferenceService.ConferenceCommand", "commandCreate.Text", "Copy/Create conference");
        internal static string l_sCreateTooltipText = Lng.GetString("ConferenceService.ConferenceCommand", "Command.Create.ToolTipText", "Copy or create a conference from this template");

        internal static string l_sCopyPinText = Lng.GetString("ConferenceService.ConferenceCommand", "commandCopyPin.Text", "Copy PIN");
        /// <summary>
        /// The constructor fills {0} with the conference PIN through String.Format; the '#' is
        /// passed through unchanged.
        /// </summary>
        internal static string l_sCopyPinTooltipText = Lng.GetString("ConferenceService.ConferenceCommand", "Command.CopyPin.ToolTipText", "Conference PIN: {0}#Press here to copy the PIN to the clipboard");
        internal static string l_sCopyPinErrorText = Lng.GetString("ConferenceService.ConferenceCommand", "Command.CopyPin.ErrorText", "An error occured when trying to copy the PIN to the clipboard. Please retry...");

        /// <summary>
        /// These two are looked up under the ContactMemberCommand section rather than
        /// ConferenceCommand, so their translations live there.
        /// </summary>
        internal static string l_sJoinConferenceText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandJoinConference.Text", "Join conference");
        internal static string l_sJoinConferenceTooltipText = Lng.GetString("ConferenceService.ContactMemberCommand", "commandJoinConference.ToolTipText", "Joins you to this conference");

        //Confirmation messages
        internal static readonly string l_sConfirmationDropConference = Lng.GetString("CommAddrPanel", "ConfirmationDropConference", "Should the conference be terminated for all participants?");



        #region Private members

        /// <summary>
        /// Both fields are set once in the constructor and only read afterwards; Invoke uses them
        /// to choose the action and its target.
        /// </summary>
        private Conference m_conference;
        private Predefined m_ePredefined;

        #endregion

        #region Internal methods

        /// <summary>
        /// Every declared Predefined member has a case, so the throw fires only for an integer cast
        /// outside the declared set, for example (Predefined)20. The constructor calls this in its
        /// base initializer, so such a value fails before any field is assigned.
        /// </summary>
        internal static int GetCommandPriority(Predefined command)
        {
            int nCommandPriority;

            switch (command)
            {
                case Predefined.Lock:
                   nCommandPriority = ConferenceCommand.COMMAND_PRIORITY_LOCK;
                   break;
                case Predefined.Unlock:
                   nCommandPriority = ConferenceCommand.COMMAND_PRIORITY_UNLOCK;
                   break;
                case Predefined.Mute:
                   nCommandPriority = ConferenceCommand.COMMAND_PRIORITY_MUTEALL;
                   break;
                case Predefined.Unmute:
                   nCommandPriority = ConferenceCommand.COMMAND_PRIORITY_UNMUTEALL;
                   break;
                case Predefined.CopyPin:
                   nCommandPriority = ConferenceCommand.COMMAND_PRIORITY_COPYPIN;
                   break;
                case Predefined.JoinWeb:
                   nCommandPriority = ConferenceCommand.COMMAND_PRIORITY_JOINWEB;
                   break;
                case Predefined.Clear:
                   nCommandPriority = ConferenceCommand.COMMAND_PRIORITY_CLEAR;
                   break;
                case Predefined.EditConf:
                   nCommandPriority = ConferenceCommand.COMMAND_PRIORITY_EDIT_CONF;
                   break;
                case Predefined.Create:
                   nCommandPriority = ConferenceCommand.COMMAND_PRIORITY_CREATE;
                   break;
                case Predefined.Save:
                   nCommandPriority = ConferenceCommand.COMMAND_PRIORITY_SAVE;
                   break;
                case Predefined.Delete:
                   nCommandPriority = ConferenceCommand.COMMAND_PRIORITY_DELETE;
                   break;
                case Predefined.Start:
                   nCommandPriority = ConferenceCommand.COMMAND_PRIORITY_START;
                   break;
                case Predefined.JoinConference:
                   nCommandPriority = ConferenceCommand.COMMAND_PRIORITY_JOIN_CONFERENCE;
                   break;
                default:
                   throw new ArgumentException("Predefined command '" + command.ToString() + "' does not have a priority defined!");
            }
            return nCommandPriority;
        }


        /// <summary>
        /// Passes the enum name to the base as the identifier, so Predefined.CopyPin gives
        /// "CopyPin", along with empty caption and tooltip strings. The switch below then
        /// overwrites Text and TooltipText. For CopyPin the conference is read here, so it must be
        /// non-null at construction; the other values first use it in Invoke.
        /// </summary>
        internal ConferenceCommand(Conference conference, Predefined ePredefined)
            : base(ePredefined.ToString(), GetCommandPriority(ePredefined), "", "")
        {
            m_conference = conference;
            m_ePredefined = ePredefined;

            switch (ePredefined)
            {
                case Predefined.Clear:
                    Text = l_sClearText;
                    TooltipText = l_sClearTooltipText;
                    break;
                case Predefined.JoinConference:
                    Text = l_sJoinConferenceText;
                    TooltipText = l_sJoinConferenceTooltipText;
                    break;
                case Predefined.Delete:
                    Text = l_sDeleteText;
                    TooltipText = l_sDeleteTooltipText;
                    break;
                case Predefined.EditConf:
                    Text = l_sEditText;
                    TooltipText = l_sEditTooltipText;
                    break;
                case Predefined.Create:
                    Text = l_sCreateText;
                    TooltipText = l_sCreateTooltipText;
                    break;
                case Predefined.JoinWeb:
                    Text = l_sJoinWebText;
                    TooltipText = l_sJoinWebTooltipText;
                    break;
                case Predefined.Lock:
                    Text = l_sLockText;
                    TooltipText = l_sLockTooltipText;
                    break;
                case Predefined.Mute:
                    Text = l_sMuteText;
                    TooltipText = l_sMuteTooltipText;
                    break;
                case Predefined.Unlock:
                    Text = l_sUnlockText;
                    TooltipText = l_sUnlockTooltipText;
                    break;
                case Predefined.Unmute:
                    Text = l_sUnmuteText;
                    TooltipText = l_sUnmuteTooltipText;
                    break;
                case Predefined.CopyPin: 
                    Text = l_sCopyPinText;
                    // The PIN is captured now. With Pin "4711" and the default text, the tooltip
                    // becomes "Conference PIN: 4711#Press here to copy the PIN to the clipboard".
                    // Later changes to Pin do not update it, while Invoke reads Pin afresh.
                    TooltipText = String.Format(l_sCopyPinTooltipText, m_conference.Pin);
                    break;
                // A value with a priority but no caption case lands here. The command is still
                // built, keeping the empty text from the base call, after a development request is
                // raised.
                default:
                    Failure.DoDevelopmentRequest("Unknown predefined: " + ePredefined.ToString());
                    break;
            }
        }

        /// <summary>
        /// Gives code in this assembly a way to set the inherited Available property; it assigns
        /// the value without checking the command type.
        /// </summary>
        internal void SetAvailable(bool bAvailable)
        {
            Available = bAvailable;
        }

        /// <summary>
        /// Gives code in this assembly a way to set the inherited Enabled property, with no further
        /// logic.
        /// </summary>
        internal void SetEnabled(bool bEnabled)
        {
            Enabled = bEnabled;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Dispatches on the stored Predefined value. Most branches return the Conference call's
        /// ResultArgs unchanged; only Clear, CopyPin and the default build their own result.
        /// </summary>
        public override ResultArgs Invoke()
        {
            switch (m_ePredefined)
            {
                case Predefined.Mute:
                    return m_conference.Mute();

                case Predefined.Unmute:
                    return m_conference.Unmute();

                case Predefined.Lock:
                    return m_conference.Lock();

                case Predefined.Unlock:
                    return m_conference.Unlock();

                case Predefined.Clear:
                    // Modal Yes/No prompt; only Yes reaches Terminate. Answering No returns
                    // ResultArgs(true), so a declined termination is not reported as a failure.
                    DialogResult eResult = MessageBox.Show(l_sConfirmationDropConference,
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if(eResult == DialogResult.Yes)
                    {
                       return m_conference.Terminate();
                    }
                    return new ResultArgs(true);

                case Predefined.JoinWeb:
                    return m_conference.JoinWeb();

                case Predefined.EditConf:
                    return m_conference.EditConf(); 

                case Predefined.Create:
                    return m_conference.Create();

                case Predefined.Save:
                    return m_conference.SaveChanges();

                case Predefined.CopyPin:
                  // ExternalException, which the clipboard raises when it cannot be opened, is
                  // caught before the general Exception handler. C# rejects the reverse order
                  // because the specific catch would then be unreachable.
                  try
                  {
                     // Reads Pin at invocation time rather than the value captured in the tooltip.
                     // Clipboard.SetText throws ArgumentNullException for a null or empty string,
                     // and the general catch below handles it.
                     Clipboard.SetText(m_conference.Pin);
                  }
                  catch(System.Runtime.InteropServices.ExternalException eEx)
                  {
                     //An error occured when trying to copy the
                     //text to the clipboard; you can signal an 
                     //error to the user here.
                     if(Trace.Active)
                     {
                        // The development request is raised only while tracing is active; the user
                        // always gets the message box.
                        Failure.DoDevelopmentRequest(eEx, "Clipboard.SetText");
                     }
                     MessageBox.Show(l_sCopyPinErrorText, MessageBoxButtons.OK,MessageBoxIcon.Error);
                  }
                  catch (Exception ex)
                  {
                     //An error occured when trying to copy the
                     //text to the clipboard; you can signal an 
                     //error to the user here.
                     if (Trace.Active)
                     {
                        // Same handling as the ExternalException branch, for any other exception,
                        // such as a null or empty PIN or a call from a non-STA thread.
                        Failure.DoDevelopmentRequest(ex, "Clipboard.SetText");
                     }
                     MessageBox.Show(l_sCopyPinErrorText, MessageBoxButtons.OK, MessageBoxIcon.Error);
                  }

                  // Returns success even when copying failed; the error message box is the only
                  // signal to the user.
                  return new ResultArgs(true);

                case Predefined.JoinConference:
                    return m_conference.Join();

                default:
                    // Reached by any stored value without a case above. It raises a development
                    // request and returns ResultArgs(false) instead of throwing.
                    Failure.DoDevelopmentRequest("Unknown id: " + m_ePredefined.ToString());
                    return new ResultArgs(false);
            }
        }
        #endregion
    }
}
