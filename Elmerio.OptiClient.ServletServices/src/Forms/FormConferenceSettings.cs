/*
 * Builds a form in code: a list of each participant's display name and chosen number, a title box
 * and an OK button. Exactly one of the callback's two methods runs per form. OK sets the answered
 * flag before closing, so the FormClosed handler reports cancel only when the window was closed
 * some other way.
 */
namespace Elmerio.OptiClient.ServletServices.Forms
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Siemens.OptiClient.PhoneControls;

    /// <summary>
    /// Lists the participants picked for a conference with a title; OK and Cancel are told to the callback.
    /// </summary>
    internal class FormConferenceSettings : Form
    {
        private readonly ConferenceSettingsParticipant[] _participants;
        private readonly ConferenceSettingsCallback _callback;
        private readonly TextBox _textTitle = new TextBox { Dock = DockStyle.Top };
        private bool _bAnswered = false;

        internal FormConferenceSettings(object conference, ConferenceSettingsParticipant[] participants, ConferenceSettingsCallback callback)
        {
            // A null participant array becomes an empty one, so neither the list nor
            // onConferenceOk ever gets null.
            _participants = participants ?? new ConferenceSettingsParticipant[0];
            _callback = callback;

            ListBox list = new ListBox { Dock = DockStyle.Fill };
            list.Items.AddRange(_participants.Select(p => (object)(p.Participant.DisplayName + " " + p.SelectedPhoneNumber)).ToArray());
            Button buttonOk = new Button { Text = "OK", Dock = DockStyle.Bottom };
            // _bAnswered has to be set before Close, because Close raises FormClosed and that
            // handler checks the flag.
            buttonOk.Click += (sender, e) => { _bAnswered = true; _callback.onConferenceOk(_textTitle.Text, _participants, string.Empty); Close(); };
            Controls.Add(list);
            Controls.Add(_textTitle);
            Controls.Add(buttonOk);
            FormClosed += (sender, e) => { if (!_bAnswered) _callback.onConferenceCancel(); };
        }
    }
}
