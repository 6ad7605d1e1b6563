/*
 * Builds the dialog in code, fills it from ConferenceFormData and reads it back into a new
 * ConferenceFormData. Participant i is item i of the moderator list, so both lists must keep the
 * same order. The organizer comes from the ConferenceManager when no recipient is one.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Siemens.NorsaRio.Office.Resources;

namespace Siemens.NorsaRio.Office.Conference
{
    /// <summary>
    /// The conference dialog of an appointment: subject, conference options and the participants
    /// (checked ones are moderators). OK hands back the edited data (getConfigData).
    /// </summary>
    public class OneClickConferenceForm : Form
    {
        private readonly ConferenceFormData data;
        private readonly List<ConferenceSettingsParticipant> participants;
        private readonly TextBox subject = new TextBox { Dock = DockStyle.Top };
        private readonly CheckBox nameRecording = new CheckBox { Dock = DockStyle.Top, Text = AddinResources.conferenceDataBody_hasNameRecording };
        private readonly CheckBox moderated = new CheckBox { Dock = DockStyle.Top, Text = AddinResources.conferenceDataBody_isModerated };
        private readonly CheckBox video = new CheckBox { Dock = DockStyle.Top, Text = AddinResources.conferenceDataBody_VideoEnabled };
        private readonly CheckBox web = new CheckBox { Dock = DockStyle.Top, Text = AddinResources.conferenceDataBody_WebConferenceURL };
        private readonly CheckBox callOut = new CheckBox { Dock = DockStyle.Top, Text = AddinResources.conferenceDataBody_isDialOut };
        private readonly CheckedListBox moderators = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        /// <summary>
        /// A new conference lists the appointment's recipients (data holds them), an existing one
        /// the participants data holds.
        /// </summary>
        public OneClickConferenceForm(ConferenceFormData data, bool existingConference, bool dialOutModeratorRequired, AppointmentItem appointment, ConferenceManager conferenceManager)
        {
            this.data = data;
            participants = data.getAttendees();
            // No attendees in data means a new conference: participants are built from the
            // appointment's recipients, then the organizer is added if none of them is it.
            if (participants == null)
            {
                participants = new List<ConferenceSettingsParticipant>();
                foreach (Recipient recipient in data.getRecipients())
                    participants.Add(InspectorWrapper.CreateParticipant(recipient, appointment, dialOutModeratorRequired, Common.AddinUtil.GetAppointmentOwnershipCode(appointment), false));
                if (!participants.Exists(p => p.getIsOrganizer()))
                    conferenceManager.addOganizer(participants, appointment);
            }
            Text = AddinResources.OneClickConferenceForm_Text;
            subject.Text = data.getConferenceTitle();
            nameRecording.Checked = data.getNameRecording();
            moderated.Checked = data.getModeratedConference();
            video.Checked = data.getAddVideoConference();
            web.Checked = data.getAddWebConference();
            callOut.Checked = data.getCallOutOption();
            // The checked state of each item starts from the participant's moderator flag.
            foreach (ConferenceSettingsParticipant participant in participants)
                moderators.Items.Add(participant.getName(), participant.getIsModerator());

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            // WinForms docks controls from the end of this array to its start. ok sits lowest with
            // cancel above it, subject is the topmost box, and moderators, first in the array,
            // fills what is left.
            Controls.AddRange(new Control[] { moderators, new Label { Text = AddinResources.Role_Moderator, Dock = DockStyle.Top }, callOut, web, video, moderated, nameRecording, subject, cancel, ok });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Video and web conferences need their licences (PERM-VIDEO, PERM-WEB_CONFERENCE).
        /// </summary>
        public void checkLicensing(List<string> licenses)
        {
            // A null list disables both options. For example ["PERM-WEB_CONFERENCE"] leaves web
            // enabled, while video is disabled and unchecked.
            video.Enabled = licenses != null && licenses.Contains("PERM-VIDEO");
            web.Enabled = licenses != null && licenses.Contains("PERM-WEB_CONFERENCE");
            // Unchecking disabled options keeps getConfigData from returning an option without its
            // licence.
            if (!video.Enabled) video.Checked = false;
            if (!web.Enabled) web.Checked = false;
        }

        public ConferenceFormData getConfigData()
        {
            // The moderator flags are written back onto the participant objects by index, in list
            // order.
            for (int i = 0; i < participants.Count; i++)
                participants[i].setIsModerator(moderators.GetItemChecked(i));
            // The language settings are taken over from data unchanged; only the dialog's fields
            // and participants are new.
            return new ConferenceFormData(nameRecording.Checked, moderated.Checked, video.Checked, web.Checked, data.getDefaultLanguage(),
                data.getInvitationTextLanguages(), data.getAvailableLanguages(), subject.Text, participants, callOut.Checked);
        }

        /// <summary>
        /// The first address of the participant the conference is held for (a delegate's boss), or null.
        /// </summary>
        public string getManagerEmail()
        {
            // The first manager with at least one address is used, so a manager without addresses
            // is skipped.
            ConferenceSettingsParticipant manager = participants.Find(p => p.getIsManager() && p.getEMails() != null && p.getEMails().Count > 0);
            return manager == null ? null : manager.getEMails()[0];
        }
    }
}
