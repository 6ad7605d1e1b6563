/*
 * Shows a small, always-on-top notice about an observed contact and offers up to three actions:
 * call, instant message and e-mail. Callers pass the name, state, phone numbers, IM and e-mail
 * addresses and the action provider through the setters before the form is shown, because the Load
 * handler reads them once. Load fills in the message template with the name and state in bold and
 * stamps the current time. It then shows only the buttons whose data exists, moving them into
 * slots that start beside the combo box. A click reads the action tag stored in the button's
 * AccessibleName and hands it to provideAction, which calls the provider. Media-state callbacks
 * swap the call and IM button images through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider.Forms
{
    public partial class TellMeWhenPopupForm : AbstractLifecycleDependendForm
    {
        /// <summary>
        /// lastPoint and leftMouseDown hold the drag state: mouseDown sets them, mouseMove reads
        /// them and mouseUp clears the flag.
        /// </summary>
        private Point lastPoint;
        private bool leftMouseDown = false;
        /// <summary>
        /// These tags are stored in each visible button's AccessibleName by Load and compared again
        /// in provideAction, so both places must use the same values.
        /// </summary>
        private const String ACTION_SEND_EMAIL = "EMAIL";
        private const String ACTION_MAKE_CALL = "CALL";
        private const String ACTION_CREATE_IM = "IM";
        /// <summary>
        /// Defaults to empty strings, so an unset name or state renders as a bare space instead of
        /// failing.
        /// </summary>
        private String userName = "";
        private String userState = "";
        /// <summary>
        /// While these are null, Load leaves the matching action button hidden.
        /// </summary>
        private String eMailAddress;
        private String imAddress;
        private List<PhoneNumber> phoneNumbers;
        private static LogDispatcher log = LogDispatcher.Instance;

        private ITellMeWhenPopupProvider tmwActionProvider;
        /// <summary>
        /// True selects the user-presence message template in Load; false selects the
        /// media-presence template.
        /// </summary>
        private bool userPresencePopUp = true;

        public void setUserPresencePopUp(bool userPresencePopUp)
        {
            this.userPresencePopUp = userPresencePopUp;
        }

        public TellMeWhenPopupForm()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the availability-dependent controls in step with isPridaLorAvailable. The e-mail
        /// button is left alone, matching Load, which always enables it. Visibility is not changed
        /// here.
        /// </summary>
        protected override void refresh()
        {
            tmwPopupAction1.Enabled = isPridaLorAvailable();
            tmwPopupAction2.Enabled = isPridaLorAvailable();
            comboBox1.Enabled = isPridaLorAvailable();
        }

        public void setEmailAddress(String eMail)
        {
            this.eMailAddress = eMail;
        }

        public void setPhoneNumbers(List<PhoneNumber> phoneNumbers) {
            this.phoneNumbers = phoneNumbers;
        }

        public void setIMAddress(String im)
        {
            this.imAddress = im;
        }

        public void setName(String name)
        {
            this.userName = name;
        }

        public void setState(String state)
        {
            this.userState = state;
        }

        public void onPresenceStateForUserChanged(String userId, UserPresenceState userPresenceState)
        {
            // PridaLorFusionOutlook needs no UserPresenceState, just media...
        }

        /// <summary>
        /// Starts from the default images (VoiceMediaPresence_1000, ImMediaPresence_2000), so a
        /// null array or one without a voice or IM state still resets both buttons. A found state's
        /// ID is appended to the resource name; an ID of 1000 picks VoiceMediaPresence_1000.
        /// Exceptions are logged and not rethrown.
        /// </summary>
        public void onMediaStateForUserChanged(String userId, MediaState[] mediaStates)
        {
            Bitmap voiceMediaPresenceImage = (Bitmap)AddinResources.ResourceManager.GetObject("VoiceMediaPresence_1000");
            Bitmap imMediaPresenceImage = (Bitmap)AddinResources.ResourceManager.GetObject("ImMediaPresence_2000");

            try
            {
                VoiceMediaState voiceMediaState = null;
                IMMediaState imMediaState = null;

                if (mediaStates != null)
                {
                    foreach (MediaState mediaState in mediaStates)
                    {
                        // Each slot is filled only once, so the first voice state and the first IM
                        // state in the array win; later ones of the same kind are ignored.
                        if (voiceMediaState == null)
                        {
                            voiceMediaState = mediaState as VoiceMediaState;
                        }

                        if (imMediaState == null)
                        {
                            imMediaState = mediaState as IMMediaState;
                        }
                    }
                }

                if (voiceMediaState != null)
                {
                    int mediaId = voiceMediaState.getID();
                    voiceMediaPresenceImage = (Bitmap)AddinResources.ResourceManager.GetObject("VoiceMediaPresence_" + mediaId);
                }

                if (imMediaState != null)
                {
                    int mediaId = imMediaState.getID();
                    imMediaPresenceImage = (Bitmap)AddinResources.ResourceManager.GetObject("ImMediaPresence_" + mediaId);
                }

                // These helpers marshal the updates onto the UI thread, so this callback may
                // arrive on any thread.
                changeVoiceMediaPresenceImage(voiceMediaPresenceImage);
                changeImMediaPresenceImage(imMediaPresenceImage);
            }
            catch (Exception e)
            {
                log.error("Exception in callBack: {0}", e);
            }
        }

        /// <summary>
        /// Without a provider, Load shows no action buttons and provideAction does nothing.
        /// </summary>
        public void setActionProvider(ITellMeWhenPopupProvider provider)
        {
            this.tmwActionProvider = provider;
        }

        private void TellMeWhenPopupForm_Load(System.Object sender, System.EventArgs e)
        {
            tmwPopupButtonClose.Image = AddinResources.TMW_Delete;

            richTextBox.Clear();

            String informationText = "";

            if (userPresencePopUp)
            {
                informationText = AddinResources.TellMeWhen_PopUp_Information_UserPresence;
            }
            else
            {
                informationText = AddinResources.TellMeWhen_PopUp_Information_MediaPresence;
            }

            // The template is split on single spaces, and only tokens exactly equal to %name or
            // %state are replaced. A token with punctuation attached, such as "%name,", is copied
            // literally. Each token gets a trailing space appended, which keeps the original
            // spacing.
            String[] parsedText = informationText.Split(' ');

            // The bold and regular fonts are built from the current selection font, so only the
            // style changes.
            Font richTextBoxFont = richTextBox.SelectionFont;

            richTextBox.SelectionFont = new Font(richTextBoxFont.FontFamily, richTextBoxFont.Size, FontStyle.Regular);

            foreach (String text in parsedText)
            {
                if (text.Equals("%name"))
                {
                    // SelectionFont must be set before AppendText so the inserted text takes the
                    // bold style; resetting it afterwards keeps the following words regular.
                    richTextBox.SelectionFont = new Font(richTextBoxFont.FontFamily, richTextBoxFont.Size, FontStyle.Bold);
                    richTextBox.AppendText(userName + " ");
                    richTextBox.SelectionFont = new Font(richTextBoxFont.FontFamily, richTextBoxFont.Size, FontStyle.Regular);
                }
                else if (text.Equals("%state"))
                {
                    richTextBox.SelectionFont = new Font(richTextBoxFont.FontFamily, richTextBoxFont.Size, FontStyle.Bold);
                    richTextBox.AppendText(userState + " ");
                    richTextBox.SelectionFont = new Font(richTextBoxFont.FontFamily, richTextBoxFont.Size, FontStyle.Regular);
                }
                else
                {
                    richTextBox.AppendText(text + " ");
                }
            }

            DateTime dateTime = DateTime.Now;

            // "{0:f}" gives the full date with short time in the current culture.
            tmwPopupAppeared.Text = String.Format("{0:f}", dateTime);

            // Everything is hidden first, and each button is shown again only when its data is
            // present.
            tmwPopupAction1.Visible = false;
            tmwPopupAction2.Visible = false;
            tmwPopupAction3.Visible = false;

            List<Button> buttonUsed = new List<Button>();

            // Slots are captured from the designer locations before anything moves, in the order
            // Action1, Action2, Action3 (x = 56, 30, 5). With only IM and e-mail available,
            // Action2 moves to x = 56 and Action3 to x = 30.
            Point[] buttonPosition = new Point[3];
            buttonPosition[0] = tmwPopupAction1.Location;
            buttonPosition[1] = tmwPopupAction2.Location;
            buttonPosition[2] = tmwPopupAction3.Location;

            comboBox1.Visible = false;
            if (this.tmwActionProvider != null)
            {
                if (this.phoneNumbers != null && this.phoneNumbers.Count > 0)
                {
                    tmwPopupAction1.Image = (Bitmap)AddinResources.ResourceManager.GetObject("VoiceMediaPresence_1000");
                    tmwPopupAction1.Visible = true;
                    // The enabled state follows isPridaLorAvailable here and is kept current by
                    // refresh.
                    tmwPopupAction1.Enabled = isPridaLorAvailable();
                    tmwPopupAction1.AccessibleName = ACTION_MAKE_CALL;

                    buttonUsed.Add(tmwPopupAction1);

                    // Entries read "TypeName: FormattedNumber". Numbers with an empty formatted
                    // number are skipped; if all are skipped, the call button still shows but the
                    // list stays empty, and provideAction returns without calling.
                    foreach (PhoneNumber phoneNumber in phoneNumbers) {
                        if (!String.IsNullOrEmpty(phoneNumber.FormattedNumber))
                        {
                            comboBox1.Items.Add(phoneNumber.TypeName + ": " + phoneNumber.FormattedNumber);
                        }
                    }
                    if (comboBox1.Items.Count > 0)
                    {
                        comboBox1.SelectedIndex = 0;
                    }
                    comboBox1.Enabled = isPridaLorAvailable();
                    comboBox1.Visible = true;
                    comboBox1.Refresh();
                }
                
                // A non-null but empty address still shows the button.
                if (imAddress != null)
                {
                    tmwPopupAction2.Image = (Bitmap)AddinResources.ResourceManager.GetObject("ImMediaPresence_2000");
                    tmwPopupAction2.Visible = true;
                    tmwPopupAction2.Enabled = isPridaLorAvailable();
                    tmwPopupAction2.AccessibleName = ACTION_CREATE_IM;

                    buttonUsed.Add(tmwPopupAction2);
                }
                if (eMailAddress != null)
                {
                    tmwPopupAction3.Image = AddinResources.CallControl_Email;
                    tmwPopupAction3.Visible = true;
                    tmwPopupAction3.Enabled = true;
                    tmwPopupAction3.AccessibleName = ACTION_SEND_EMAIL;

                    buttonUsed.Add(tmwPopupAction3);
                }
            }

            // At most three buttons can be added, so index stays within buttonPosition.
            int index = 0;
            foreach (Button button in buttonUsed)
            {
                button.Location = buttonPosition[index];
                index++;
            }
        }

        /// <summary>
        /// Dispatches on the tag taken from the clicked button. An unknown or null tag, or a
        /// missing provider, does nothing.
        /// </summary>
        private void provideAction(String action)
        {
            if (tmwActionProvider != null)
            {
                if (ACTION_SEND_EMAIL.Equals(action))
                {
                    tmwActionProvider.sendEmail(eMailAddress);
                }
                else if (ACTION_MAKE_CALL.Equals(action))
                {
                    String callnumber = null;
                    // SelectedItem is null when the list is empty or nothing is selected, and then
                    // no call is made.
                    callnumber = comboBox1.SelectedItem as String;
                    if (callnumber == null)
                    {
                        return;
                    }
                    // Cuts everything up to and including the first ": " that Load inserted. For
                    // example, "Work: 1234" has IndexOf 4 and a prefix length of 6, leaving
                    // "1234".
                    int callnumberPrefixLength = callnumber.IndexOf(": ") + 2;
                    callnumber = callnumber.Substring(callnumberPrefixLength, callnumber.Length - callnumberPrefixLength);
                    tmwActionProvider.makeCall(callnumber);
                }
                else if (ACTION_CREATE_IM.Equals(action))
                {
                    tmwActionProvider.createImSession(imAddress);
                }
            }
        }

        /// <summary>
        /// All three handlers are identical: the action comes from the clicked button's tag, not
        /// from which handler ran. The Visible check skips buttons that Load left hidden and
        /// untagged.
        /// </summary>
        private void tmwPopupAction3_Click(Object sender, System.EventArgs e)
        {
            Button buttonClicked = (Button)sender;
            if (buttonClicked.Visible)
            {
                this.provideAction(buttonClicked.AccessibleName);
            }
        }

        private void tmwPopupAction2_Click(Object sender, System.EventArgs e)
        {
            Button buttonClicked = (Button)sender;
            if (buttonClicked.Visible)
            {
                this.provideAction(buttonClicked.AccessibleName);
            }
        }

        private void tmwPopupAction1_Click(Object sender, System.EventArgs e)
        {
            Button buttonClicked = (Button)sender;
            if (buttonClicked.Visible)
            {
                this.provideAction(buttonClicked.AccessibleName);
            }
        }

        private void tmwPopupButtonClose_Click(System.Object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// When called off the UI thread, this re-invokes itself through Invoke, which blocks until
        /// the UI thread has set the image.
        /// </summary>
        private void changeVoiceMediaPresenceImage(Bitmap voiceMediaPresenceImage)
        {
            if (this.InvokeRequired)
            {
                ChangeVoiceMediaPresenceImage d = new ChangeVoiceMediaPresenceImage(changeVoiceMediaPresenceImage);
                this.Invoke(d, new object[] { voiceMediaPresenceImage });
            }
            else
            {
                tmwPopupAction1.Image = voiceMediaPresenceImage;
            }
        }

        private void changeImMediaPresenceImage(Bitmap imMediaPresenceImage)
        {
            if (this.InvokeRequired)
            {
                ChangeImMediaPresenceImage d = new ChangeImMediaPresenceImage(changeImMediaPresenceImage);
                this.Invoke(d, new object[] { imMediaPresenceImage });
            }
            else
            {
                tmwPopupAction2.Image = imMediaPresenceImage;
            }
        }

        /// <summary>
        /// These delegate types exist so the image setters can pass themselves to Invoke.
        /// </summary>
        private delegate void ChangeVoiceMediaPresenceImage(Bitmap voiceMediaPresenceImage);
        private delegate void ChangeImMediaPresenceImage(Bitmap imMediaPresenceImage);

        /// <summary>
        /// Records the press point in client coordinates; only the left button starts a drag.
        /// </summary>
        private void mouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.leftMouseDown = true;
                this.lastPoint = new Point(e.X, e.Y);
            }
        }

        private void mouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            this.leftMouseDown = false;
        }

        /// <summary>
        /// Shifts the form by the cursor's distance from the press point. A press at (10,10)
        /// followed by a move to (15,12) moves the form 5 right and 2 down. The cursor then sits at
        /// the press point again in client coordinates, so lastPoint never needs updating.
        /// </summary>
        private void mouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            if (this.leftMouseDown == true)
            {
                this.Location = new Point(this.Left - (this.lastPoint.X - e.X), this.Top - (this.lastPoint.Y - e.Y));
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
