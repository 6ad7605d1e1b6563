/*
 * Ties one appointment window to the conference server. Open builds the command bar once and
 * records the start, end and subject. Each change that passes updateButtons then chooses which
 * buttons show. createConference writes the server's result into the item's body, location,
 * subject and user properties. The appended body text is also kept in a user property, which is
 * what lets removeConferenceFromBody strip exactly that text again. Close tears down in a fixed
 * order: command bar, item events, inspector events, then the item reference and the
 * InspectorClosed notification.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Redemption;
using Siemens.NorsaRio.Office.Common;
using Siemens.NorsaRio.Office.Resources;

namespace Siemens.NorsaRio.Office.Conference
{
    /// <summary>
    /// The wrapper's ties to Outlook: the item and inspector events, the conference command bar and
    /// the conference text in the appointment body.
    /// </summary>
    internal partial class InspectorWrapper
    {
        private const string EXCHANGE_ADDRESS_TYPE = "EX";
        /// <summary>
        /// Name of the user property that holds the text addBodyText appended, read back and
        /// deleted by removeConferenceFromBody.
        /// </summary>
        private const string CONFERENCE_TEXT_TAG = "ConferenceText";

        /* * * anchor: Event subscriptions * * */

        private void inspectorEventSubscriptions(bool subscribe)
        {
            // The cast to InspectorEvents_10_Event selects the Close event, since the inspector
            // interface also has a Close method of that name.
            if (subscribe)
                ((InspectorEvents_10_Event)inspector).Close += inspectorEvents_CloseEventHandler;
            else
                ((InspectorEvents_10_Event)inspector).Close -= inspectorEvents_CloseEventHandler;
        }

        private void itemEventSubscriptions(bool subscribe)
        {
            // With no item there is nothing to hook or unhook. That is why the close handler
            // unsubscribes before it clears outlookItem.
            if (outlookItem == null)
                return;
            if (subscribe)
            {
                ((ItemEvents_10_Event)outlookItem).Open += itemEvents_10_OpenEventHandler;
                ((ItemEvents_10_Event)outlookItem).Close += itemEvents_CloseEventHandler;
                ((ItemEvents_10_Event)outlookItem).Send += itemEvents_SendEventHandler;
                ((ItemEvents_10_Event)outlookItem).Write += itemEvents_10_WriteEventHandler;
                ((ItemEvents_10_Event)outlookItem).BeforeDelete += itemEvents_10_BeforeDeleteEventHandler;
            }
            else
            {
                ((ItemEvents_10_Event)outlookItem).Open -= itemEvents_10_OpenEventHandler;
                ((ItemEvents_10_Event)outlookItem).Close -= itemEvents_CloseEventHandler;
                ((ItemEvents_10_Event)outlookItem).Send -= itemEvents_SendEventHandler;
                ((ItemEvents_10_Event)outlookItem).Write -= itemEvents_10_WriteEventHandler;
                ((ItemEvents_10_Event)outlookItem).BeforeDelete -= itemEvents_10_BeforeDeleteEventHandler;
            }
        }

        /// <summary>
        /// The appointment's window opens: it gets the conference command bar (once), and the times
        /// and subject it opened with are kept to undo a change the server refuses.
        /// </summary>
        internal void itemEvents_10_OpenEventHandler(ref bool Cancel)
        {
            // The check-and-set runs under the lock, so a second Open event, even on another
            // thread, returns here. The bar and buttons are created only once.
            lock (eventLocker)
            {
                if (itemOpenEventAlreadyRun || outlookItem == null)
                    return;
                itemOpenEventAlreadyRun = true;
            }
            // These values are captured before anything else, so they describe the item as it
            // opened; createConference refreshes them after a successful save.
            _startTime = outlookItem.Start;
            _endTime = outlookItem.End;
            _subject = outlookItem.Subject;
            createToolBar();
            // createToolBar may leave cmdBar null; then no buttons exist, and updateButtons and
            // removeCmdBar also return early.
            if (cmdBar == null)
                return;
            oneClickConferenceButton = addButton(AddinResources.OneClickButton_Caption_Add, conferenceButton_CommandBarButtonEvents_ClickEventHandler);
            startConferenceButton = addButton(AddinResources.StartConferenceButton_Caption, startConferenceButton_CommandBarButtonEvents_ClickEventHandler);
            // Start and join share one handler, as do the web start and web join buttons.
            joinConferenceButton = addButton(AddinResources.JoinConferenceButton_Caption, startConferenceButton_CommandBarButtonEvents_ClickEventHandler);
            startWebConferenceButton = addButton(AddinResources.StartWebConferenceButton_Caption, startWebConferenceButton_CommandBarButtonEvents_ClickEventHandler);
            joinWebConferenceButton = addButton(AddinResources.JoinWebConferenceButton_Caption, startWebConferenceButton_CommandBarButtonEvents_ClickEventHandler);
            editConferenceButton = addButton(AddinResources.EditConferenceButton_Caption, editConferenceButton_CommandBarButtonEvents_ClickEventHandler);
            updateButtons();
        }

        private void inspectorEvents_CloseEventHandler()
        {
            log.debug("inspector closed : guid=" + getGuid.ToString());
            removeCmdBar();
            itemEventSubscriptions(false);
            inspectorEventSubscriptions(false);
            outlookItem = null;
            // Null-conditional: the notification is skipped when nobody subscribed.
            InspectorClosed?.Invoke(guid);
        }

        /* * * anchor: Command bar * * */

        private CommandBarButton addButton(string caption, _CommandBarButtonEvents_ClickEventHandler click)
        {
            // The last argument is Office's Temporary flag, so the button is not kept in Outlook's
            // saved command bars.
            var button = (CommandBarButton)cmdBar.Controls.Add(MsoControlType.msoControlButton, Missing.Value, Missing.Value, Missing.Value, true);
            button.Caption = caption;
            // Prefixing the guid makes every tag differ between inspectors and between the buttons
            // of this bar. Office ties Click events to buttons that share a tag.
            button.Tag = getGuid.ToString() + caption;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Shows the buttons that fit the appointment's conference and the user's part in it: the
        /// first one adds a conference, or deletes the one the appointment has.
        /// </summary>
        private void updateButtons()
        {
            if (cmdBar == null)
                return;
            // Runs before the isvisible_* flags below are read.
            compute_ribbon_visibility();
            bool deletes = isvisible_del_button;
            // One button serves both ways: when deleting is allowed its caption becomes the delete
            // text, otherwise the add text.
            oneClickConferenceButton.Caption = deletes ? AddinResources.OneClickButton_Caption_Delete : AddinResources.OneClickButton_Caption_Add;
            // Every button is also hidden when the group flag is off.
            oneClickConferenceButton.Visible = isvisible_group && (isvisible_add_button || deletes);
            startConferenceButton.Visible = isvisible_group && isvisible_start_button;
            joinConferenceButton.Visible = isvisible_group && isvisible_join_button;
            startWebConferenceButton.Visible = isvisible_group && isvisible_startweb_button;
            joinWebConferenceButton.Visible = isvisible_group && isvisible_joinweb_button;
            editConferenceButton.Visible = isvisible_group && isvisible_edit_button;
            enableButtons();
            // Set after enableButtons, so this value wins over whatever enableButtons gave the
            // edit button.
            editConferenceButton.Enabled = buttonEditIsEnabled();
        }

        private void removeCmdBar()
        {
            if (cmdBar == null)
                return;
            // Settings are saved while the bar still exists, before Delete. Each Click is unhooked
            // with the same handler it was added with.
            saveCommandBarSettings();
            oneClickConferenceButton.Click -= conferenceButton_CommandBarButtonEvents_ClickEventHandler;
            startConferenceButton.Click -= startConferenceButton_CommandBarButtonEvents_ClickEventHandler;
            joinConferenceButton.Click -= startConferenceButton_CommandBarButtonEvents_ClickEventHandler;
            startWebConferenceButton.Click -= startWebConferenceButton_CommandBarButtonEvents_ClickEventHandler;
            joinWebConferenceButton.Click -= startWebConferenceButton_CommandBarButtonEvents_ClickEventHandler;
            editConferenceButton.Click -= editConferenceButton_CommandBarButtonEvents_ClickEventHandler;
            cmdBar.Delete();
            // Clearing the field makes later updateButtons and removeCmdBar calls return early.
            cmdBar = null;
        }

        /* * * anchor: Conference creation * * */

        /// <summary>
        /// Creates the conference on the server and writes it into the appointment: the dial-in
        /// text into the body, the ids and options into the user properties and the data file.
        /// </summary>
        private void createConference(ConferenceFormData conferenceData, string managerEmail)
        {
            try
            {
                // Every later step uses this result; if the server call throws, the item is left
                // untouched.
                CreateConferenceResult result = conferenceManager.createConference(outlookItem, conferenceData, managerEmail);
                AppointmentUserPropertyManager.SetUserProperty(outlookItem, AppointmentUserPropertyManager.CONFERENCE_INVITATIONTEXT_LCID_IDENTIFIER_TAG, conferenceData.getInvitationTextLanguagesCSV());
                AppointmentUserPropertyManager.SetUserProperty(outlookItem, AppointmentUserPropertyManager.CONFERENCE_CALLOUT_IDENTIFIER_TAG, conferenceData.getCallOutOption().ToString());
                addBodyText(outlookItem, conferenceData, result);
                outlookItem.Subject = conferenceData.getConferenceTitle();
                AppointmentUserPropertyManager.addUccDataFile(outlookItem, Organizer);
                AppointmentUserPropertyManager.SaveAppointment(outlookItem);
                _startTime = outlookItem.Start;
                _endTime = outlookItem.End;
                _subject = outlookItem.Subject;
                updateButtons();
            }
            catch (NoOSCServerConnectionException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                log.error("Exception during createConference {0}", ex);
                SplashForm.Stop();
                MessageBox.Show(ex is createConferenceException ? AddinResources.CreateConferenceException_ErrorBoxTxt + "\n" + ex.Message
                                                                 : AddinResources.UnexpectedExceptionDuringCreateConference_ErrorBoxTxt,
                                AddinResources.OneClickConferenceForm_Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /* * * anchor: Mail body * * */

        /// <summary>
        /// Appends the server's dial-in text, once per invitation language, to the body and puts the
        /// dial-in numbers into the location. The text is kept on the item, so it can be taken out
        /// again (removeConferenceFromBody).
        /// </summary>
        private void addBodyText(AppointmentItem appointment, ConferenceFormData conferenceData, CreateConferenceResult result)
        {
            List<int> languages = conferenceData.getInvitationTextLanguages();
            // No chosen language falls back to the default one. For example, languages {1031,
            // 1033} append two texts in that order, while an empty list appends one text in the
            // default language.
            if (languages.Count == 0)
                languages = new List<int> { conferenceData.getDefaultLanguage() };
            conferenceText = "";
            foreach (int lcid in languages)
                conferenceText += createBodyTxt(appointment, result, conferenceData, lcid);
            appointment.Body = appointment.Body + conferenceText;
            string location = createLocationTxt(appointment, result);
            // An empty location text keeps the appointment's existing location.
            if (location.Length > 0)
                appointment.Location = location;
            AppointmentUserPropertyManager.SetUserProperty(appointment, CONFERENCE_TEXT_TAG, conferenceText);
        }

        private void removeConferenceFromBody(AppointmentItem appointment)
        {
            string text = AppointmentUserPropertyManager.GetUserProperty(appointment, CONFERENCE_TEXT_TAG) as string;
            // Only the exact stored text is removed; if the user edited it in the body, Replace
            // finds nothing and the body stays as it is. The property is deleted either way.
            if (!string.IsNullOrEmpty(text) && appointment.Body != null)
                appointment.Body = appointment.Body.Replace(text, "");
            AppointmentUserPropertyManager.DeleteUserProperty(appointment, CONFERENCE_TEXT_TAG);
            conferenceText = string.Empty;
        }

        /* * * anchor: Address book * * */

        private static List<string> GetSmtpOfRecipient(RDOSession session, RDOAddressEntry addressEntry)
        {
            var emails = new List<string>();
            // The list holds at most one address, and none when the entry has no SMTP address.
            if (!string.IsNullOrEmpty(addressEntry.SMTPAddress))
                emails.Add(addressEntry.SMTPAddress);
            return emails;
        }

        /// <summary>
        /// A recipient outside Exchange (an SMTP address or a contact): its address and the numbers
        /// the address book has for it.
        /// </summary>
        private static void fillExternalParticipant(RDOSession session, RDOAddressEntry addressEntry, ConferenceSettingsParticipant participant)
        {
            participant.setEMails(GetSmtpOfRecipient(session, addressEntry));
            var phones = new List<PhoneNumber>();
            // The business number goes in before the mobile one.
            if (!string.IsNullOrEmpty(addressEntry.BusinessTelephoneNumber))
                phones.Add(new PhoneNumber(PhoneNumber.PhoneType.business, addressEntry.BusinessTelephoneNumber));
            if (!string.IsNullOrEmpty(addressEntry.MobileTelephoneNumber))
                phones.Add(new PhoneNumber(PhoneNumber.PhoneType.mobile, addressEntry.MobileTelephoneNumber));
            participant.setTelNumber(phones);
            // The first number found becomes the selected one: the business number if present,
            // else the mobile, else "".
            participant.setSelectedNumber(phones.Count > 0 ? phones[0].getNumber() : "");
        }
    }
}
