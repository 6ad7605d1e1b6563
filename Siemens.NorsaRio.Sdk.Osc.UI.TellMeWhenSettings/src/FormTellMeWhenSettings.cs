/*
 * Shows a modal-style settings dialog for a contact named by the caller. The user picks a kind of
 * availability, an action and a time span, and the choices reach the caller through a
 * TellMeWhenSettingsCallback. The constructor sets the thread's UI culture, builds the localized
 * choice lists and fills the type box. OnLoad then fills the action and time boxes and selects the
 * first entry of each. The OK handler maps the selected texts back to enum values and minutes
 * before closing. OnClosed reports a cancel for any close that did not come through OK.
 */
using PridaLor.Logger;
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using TellMeWhenSettingsResources = Siemens.NorsaRio.Sdk.Osc.UI.TellMeWhenSettings.Properties.Resources;


namespace Siemens.NorsaRio.Sdk.Osc.UI.TellMeWhenSettings
{

    public class FormTellMeWhenSettings : Form
    {
        /// <summary>
        /// Set by the OK handler before it calls Close, so OnClosed can tell an accepted close from
        /// every other kind of close.
        /// </summary>
        private bool okPressed = false;

        /// <summary>
        /// These arrays hold localized display texts. The getters later compare the selected item
        /// against the same resource strings, so a list's text and its getter's comparisons must
        /// name the same resources.
        /// </summary>
        private String[] VoiceAvailabilities;
        private String[] PridaLorPresenceAvailabilities;
        private String[] OCSPresenceAvailabilities;
        private String[] STUPresenceAvailabilities;
        private String[] tellMeWhenActions;
        private String[] tellMeWhenTimeValues;
        private String locale;
        private String user;
        private IntegrationScenario integrationMode;
        /// <summary>
        /// The constructor always overwrites this initial value with its availabilityMode argument.
        /// </summary>
        private AvailabilitySelection availabilityMode = AvailabilitySelection.VoicePresenceAvailabilty;
        private TellMeWhenSettingsCallback callback;
        private object context;

        private System.ComponentModel.IContainer components = null;
        private Label labelTMWType;
        private Button buttonCancel;
        private Label labelTMWStatus;
        private ComboBox comboBoxTMWType;
        private Label labelTMWAction;
        private Label labelTMWTime;
        private Label labelTMWStatus2;
        private ComboBox comboBoxTMWAction;
        private ComboBox comboBoxTMWTime;
        private Button buttonOk;
        private ToolTip toolTip;
        private Label label_ContactName;
        private Label label_ForUserText;

        /// <summary>
        /// One logger instance, taken once and shared by all instances of the form.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Aliases share values with the first names, so PlaceCall and ACTION_CALLME are both 0,
        /// and Email, EMAILME and SEND_EMAIL are all 1. Comparing values treats them as equal, but
        /// ToString on such a value may return any of the names that share it.
        /// </summary>
        public enum ActionType
        {
            PlaceCall,
            Email,
            Popup,
            SendIM,
            BlinkingState,
            ACTION_CALLME = PlaceCall,
            ACTION_EMAILME = Email,
            ACTION_IMMESSAGEME = SendIM,
            POP_UP = Popup,
            SEND_EMAIL = Email,
            SEND_AN_IM = SendIM
        }

        /// <summary>
        /// VoiceAvailabilty is 0, PresenceAvailabilty is 1 and VoicePresenceAvailabilty is 2. ON
        /// equals 0, while AWAY and all both equal 2.
        /// </summary>
        public enum AvailabilitySelection
        {
            VoiceAvailabilty,
            PresenceAvailabilty,
            VoicePresenceAvailabilty,
            ON = VoiceAvailabilty,
            AWAY = VoicePresenceAvailabilty,
            all = VoicePresenceAvailabilty
        }

        public enum IntegrationScenario
        {
            PridaLor,
            OCS,
            STU,
            BUSINESS = PridaLor,
            ENTERPRISE = OCS,
            OPTSTANDARD = STU,
            OlkOnly = PridaLor
        }

        /// <summary>
        /// The first 23 names take values 0 to 22, and every later name is an alias of one of them.
        /// For example, LYNC_STATUS_ONLINE and OCSOnline are both 15, and Available and
        /// PridaLorAvailable are both 4.
        /// </summary>
        public enum PresenceStatus
        {
            PridaLorBusy,
            PridaLorInMeeting,
            PridaLorBeRightBack,
            PridaLorDoNotDisturb,
            PridaLorAvailable,
            PridaLorUnavailable,
            STUInMeeting,
            STUDoNotDisturb,
            STUOffline,
            STUActive,
            STUNotUsing,
            STUAway,
            STUMobile,
            STUActiveMobile,
            STUDontCare,
            OCSOnline,
            OCSIdleOnline,
            OCSBusy,
            OCSIdleBusy,
            OCSDoNotDisturb,
            OCSBeRightBack,
            OCSAway,
            OCSOffline,
            PRIDALOR_STATUS_BUSY = PridaLorBusy,
            PRIDALOR_STATUS_INMEETING = PridaLorInMeeting,
            PRIDALOR_STATUS_BERIGHTBACK = PridaLorBeRightBack,
            PRIDALOR_STATUS_NOINTERRUPTION = PridaLorDoNotDisturb,
            PRIDALOR_STATUS_AVAILABLE = PridaLorAvailable,
            PRIDALOR_STATUS_UNAVAILABLE = PridaLorUnavailable,
            XMPP_STATUS_INMEETING = STUInMeeting,
            XMPP_STATUS_DND = STUDoNotDisturb,
            XMPP_STATUS_OFFLINE = STUOffline,
            XMPP_STATUS_ACTIVE = STUActive,
            XMPP_STATUS_NOT_USING = STUNotUsing,
            XMPP_STATUS_AWAY = STUAway,
            XMPP_STATUS_MOBILE = STUMobile,
            XMPP_STATUS_ACTIVE_MOBILE = STUActiveMobile,
            XMPP_STATUS_DONTCARE = STUDontCare,
            LYNC_STATUS_ONLINE = OCSOnline,
            LYNC_STATUS_IDLEONLINE = OCSIdleOnline,
            LYNC_STATUS_BUSY = OCSBusy,
            LYNC_STATUS_IDLEBUSY = OCSIdleBusy,
            LYNC_STATUS_DND = OCSDoNotDisturb,
            LYNC_STATUS_BERIGHTBACK = OCSBeRightBack,
            LYNC_STATUS_AWAY = OCSAway,
            LYNC_STATUS_OFFLINE = OCSOffline,
            Available = PridaLorAvailable,
            BeRightBack = PridaLorBeRightBack,
            Busy = PridaLorBusy,
            DoNotDisturb = PridaLorDoNotDisturb,
            IsInAMeeting = PridaLorInMeeting,
            Unavailable = PridaLorUnavailable
        }

        public enum VoiceStatus
        {
            Available,
            Busy,
            Offline,
            VOICE_STATUS_AVAILABLE = Available,
            VOICE_STATUS_BUSY = Busy,
            VOICE_STATUS_OFFLINE = Offline,
            /// <summary>
            /// Idle is an alias of Offline, so the two cannot be told apart once stored.
            /// </summary>
            Idle = Offline
        }

        public FormTellMeWhenSettings(String user, String locale, IntegrationScenario integrationMode, AvailabilitySelection availabilityMode, TellMeWhenSettingsCallback callback, object context)
        {

            log.info("FormTellMeWhenSettings()");
            this.user = user;
            this.locale = locale;
            this.integrationMode = integrationMode;
            this.availabilityMode = availabilityMode;
            this.callback = callback;
            this.context = context;

            // The UI culture is set before any resource string is read. This lets the arrays below
            // and the ApplyResources calls in InitializeComponent resolve for that locale. The
            // change stays on the calling thread after the form closes. A name that is not a known
            // culture makes the CultureInfo constructor throw.
            if (locale != null)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(locale);
            }

            VoiceAvailabilities = new String[] {
                    TellMeWhenSettingsResources.VoiceAvailable,
                    TellMeWhenSettingsResources.VoiceBusy,
                    TellMeWhenSettingsResources.VoiceOffline
                    };

            PridaLorPresenceAvailabilities = new String[] {
                    TellMeWhenSettingsResources.PresencePridaLorAvailable,
                    TellMeWhenSettingsResources.PresencePridaLorUnavailable,
                    TellMeWhenSettingsResources.PresencePridaLorBusy,
                    TellMeWhenSettingsResources.PresencePridaLorInMeeting,
                    TellMeWhenSettingsResources.PresencePridaLorBeRightBack,
                    TellMeWhenSettingsResources.PresencePridaLorDoNotDisturb
                    };

            OCSPresenceAvailabilities = new String[] {
                    TellMeWhenSettingsResources.PresenceOCSOnline,
                    TellMeWhenSettingsResources.PresenceOCSAway,
                    TellMeWhenSettingsResources.PresenceOCSBeRightBack,
                    TellMeWhenSettingsResources.PresenceOCSBusy,
                    TellMeWhenSettingsResources.PresenceOCSDoNotDisturb,
                    TellMeWhenSettingsResources.PresenceOCSOffline
                    };

            STUPresenceAvailabilities = new String[] {
                    TellMeWhenSettingsResources.PresenceSTUActive,
                    TellMeWhenSettingsResources.PresenceSTUDoNotDisturb,
                    TellMeWhenSettingsResources.PresenceSTUInMeeting,
                    TellMeWhenSettingsResources.PresenceSTUAway,
                    TellMeWhenSettingsResources.PresenceSTUOffline
                    };

            tellMeWhenActions = new String[] {
                TellMeWhenSettingsResources.Popup,
                TellMeWhenSettingsResources.PlaceCall,
                TellMeWhenSettingsResources.EMail
            };

            tellMeWhenTimeValues = new String[] {
                TellMeWhenSettingsResources.Minutes15,
                TellMeWhenSettingsResources.Minutes30,
                TellMeWhenSettingsResources.Hour1,
                TellMeWhenSettingsResources.Hours4,
                TellMeWhenSettingsResources.Hours8,
                TellMeWhenSettingsResources.Day1,
                TellMeWhenSettingsResources.UntilEventHappens
            };

            // The controls exist only after InitializeComponent, so all calls that touch the combo
            // boxes must come after it. The first setAvailabilitySelection call is replaced by the
            // second one, which fills the type box from the caller's availabilityMode.
            InitializeComponent();
            setAvailabilitySelection(AvailabilitySelection.VoicePresenceAvailabilty);
            label_ContactName.Text = user;
            setIntegrationScenario(integrationMode);
            setAvailabilitySelection(availabilityMode);
        }

        private void setIntegrationScenario(IntegrationScenario integrationScenario)
        {
            this.integrationMode = integrationScenario;
        }

        /// <summary>
        /// Clears and refills the type box, then selects entry 0. For VoicePresenceAvailabilty the
        /// presence text is added first, so presence starts out selected.
        /// </summary>
        private void setAvailabilitySelection(AvailabilitySelection availabilitySelection)
        {
            comboBoxTMWType.Items.Clear();

            switch (availabilitySelection)
            {
                case AvailabilitySelection.PresenceAvailabilty:
                    comboBoxTMWType.Items.Add(TellMeWhenSettingsResources.PresenceAvailability);
                    break;

                case AvailabilitySelection.VoiceAvailabilty:
                    comboBoxTMWType.Items.Add(TellMeWhenSettingsResources.VoiceAvailability);
                    break;

                case AvailabilitySelection.VoicePresenceAvailabilty:
                    comboBoxTMWType.Items.Add(TellMeWhenSettingsResources.PresenceAvailability);
                    comboBoxTMWType.Items.Add(TellMeWhenSettingsResources.VoiceAvailability);
                    break;
            }

            comboBoxTMWType.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns presence only when the selected text equals the presence resource and voice in
        /// every other case. So VoicePresenceAvailabilty never comes out of this method, and the
        /// switch in buttonOk_Click covers both results. This relies on an item being selected,
        /// which setAvailabilitySelection and OnLoad ensure.
        /// </summary>
        private AvailabilitySelection getAvailabilitySelection()
        {

            if (comboBoxTMWType.SelectedItem.Equals(TellMeWhenSettingsResources.PresenceAvailability))
            {
                return AvailabilitySelection.PresenceAvailabilty;

            }
            else
            {
                return AvailabilitySelection.VoiceAvailabilty;
            }
        }

        /// <summary>
        /// A text that is neither PlaceCall nor EMail falls through to Popup, which is also entry 0
        /// of tellMeWhenActions.
        /// </summary>
        private ActionType getActionType()
        {
            if (comboBoxTMWAction.SelectedItem.Equals(TellMeWhenSettingsResources.PlaceCall))
            {
                return ActionType.PlaceCall;
            }
            else if (comboBoxTMWAction.SelectedItem.Equals(TellMeWhenSettingsResources.EMail))
            {
                return ActionType.Email;
            }
            else
            {
                return ActionType.Popup;
            }
        }

        /// <summary>
        /// Picks the available-style status of the stored integration scenario: PridaLorAvailable
        /// (4), OCSOnline (15) or STUActive (12). The default case covers integer values cast to
        /// IntegrationScenario that match none of the three.
        /// </summary>
        private PresenceStatus getPresenceStatus()
        {
            switch (integrationMode)
            {
                case IntegrationScenario.PridaLor:
                    return PresenceStatus.PridaLorAvailable;

                case IntegrationScenario.OCS:
                    return PresenceStatus.OCSOnline;

                case IntegrationScenario.STU:
                    return PresenceStatus.STUActive;

                default:
                    return PresenceStatus.PridaLorAvailable;
            }
        }


        private VoiceStatus getVoiceStatus()
        {
            return VoiceStatus.Available;

        } 


        /// <summary>
        /// The result is in minutes. For example, Hours4 gives 4 × 60 = 240 and Day1 gives 24 × 60
        /// = 1440. Any other text, such as UntilEventHappens, gives -1.
        /// </summary>
        private int getExpirationTime()
        {
            if (comboBoxTMWTime.SelectedItem.Equals(TellMeWhenSettingsResources.Minutes15))
            {
                return 15;
            }
            else if (comboBoxTMWTime.SelectedItem.Equals(TellMeWhenSettingsResources.Minutes30))
            {
                return 30;
            }

            else if (comboBoxTMWTime.SelectedItem.Equals(TellMeWhenSettingsResources.Hour1))
            {
                return 60;
            }

            else if (comboBoxTMWTime.SelectedItem.Equals(TellMeWhenSettingsResources.Hours4))
            {
                return 240;
            }

            else if (comboBoxTMWTime.SelectedItem.Equals(TellMeWhenSettingsResources.Hours8))
            {
                return 480;
            }

            else if (comboBoxTMWTime.SelectedItem.Equals(TellMeWhenSettingsResources.Day1))
            {
                return 1440;
            }
            else
            {
                return -1;
            }
        }


        /// <summary>
        /// Replaces the items that InitializeComponent loaded from the form's resources with the
        /// constructor's arrays, so that the getters' Equals checks match. Index 0 then selects
        /// Popup and the 15-minute span.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            log.info("OnLoad()");
            comboBoxTMWAction.Items.Clear();
            comboBoxTMWAction.Items.AddRange(tellMeWhenActions);

            comboBoxTMWTime.Items.Clear();
            comboBoxTMWTime.Items.AddRange(tellMeWhenTimeValues);

            comboBoxTMWType.SelectedIndex = 0;
            comboBoxTMWAction.SelectedIndex = 0;
            comboBoxTMWTime.SelectedIndex = 0;
        }

        /// <summary>
        /// Close leads to OnClosed. Because okPressed is still false at that point, the cancel
        /// callback fires.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            this.Close();
        }

        /// <summary>
        /// The base class runs first, which raises the Closed event. The cancel callback then fires
        /// for any close without OK, including Escape through CancelButton and the title bar's
        /// close button.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if ((callback != null) && !okPressed)
            {
                callback.onTellMeWhenCancel();
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            log.info("buttonOk_Click()");
            // This flag must be set before Close is called, or OnClosed would also report a
            // cancel.
            okPressed = true;


            // The form is hidden before the callback runs, and it stays open until Close is called
            // at the end of this handler.
            this.Visible = false;
            if (callback != null)
            {
                // The compiler picks the callback overload from the static type of the status
                // argument, VoiceStatus or PresenceStatus.
                switch (getAvailabilitySelection())
                {
                    case AvailabilitySelection.VoiceAvailabilty:
                        callback.onTellMeWhenOk(context, getActionType(), getVoiceStatus(), getExpirationTime());
                        break;

                    case AvailabilitySelection.PresenceAvailabilty:
                        callback.onTellMeWhenOk(context, getActionType(), getPresenceStatus(), getExpirationTime());
                        break;
                }
                    
            }
            this.Close();
        }

        /// <summary>
        /// components owns the ToolTip, which was constructed with the container, so disposing
        /// components also disposes it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and applies texts, sizes and positions from the form's resource file
        /// for the current UI culture. All three combo boxes use DropDownList, so the user can pick
        /// only listed texts, which is what the getters' Equals checks depend on. Enter triggers OK
        /// through AcceptButton, and Escape triggers Cancel through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTellMeWhenSettings));
            this.labelTMWType = new Label();
            this.buttonCancel = new Button();
            this.labelTMWStatus = new Label();
            this.comboBoxTMWType = new ComboBox();
            this.labelTMWAction = new Label();
            this.labelTMWTime = new Label();
            this.labelTMWStatus2 = new Label();
            this.comboBoxTMWAction = new ComboBox();
            this.comboBoxTMWTime = new ComboBox();
            this.buttonOk = new Button();
            this.toolTip = new ToolTip(this.components);
            this.label_ContactName = new Label();
            this.label_ForUserText = new Label();
            this.SuspendLayout();

            resources.ApplyResources(this.labelTMWType, "labelTMWType");
            this.labelTMWType.Name = "labelTMWType";

            this.buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);

            resources.ApplyResources(this.labelTMWStatus, "labelTMWStatus");
            this.labelTMWStatus.Name = "labelTMWStatus";

            this.comboBoxTMWType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTMWType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxTMWType, "comboBoxTMWType");
            this.comboBoxTMWType.Name = "comboBoxTMWType";
            this.toolTip.SetToolTip(this.comboBoxTMWType, resources.GetString("comboBoxTMWType.ToolTip"));

            resources.ApplyResources(this.labelTMWAction, "labelTMWAction");
            this.labelTMWAction.Name = "labelTMWAction";

            resources.ApplyResources(this.labelTMWTime, "labelTMWTime");
            this.labelTMWTime.Name = "labelTMWTime";

            resources.ApplyResources(this.labelTMWStatus2, "labelTMWStatus2");
            this.labelTMWStatus2.Name = "labelTMWStatus2";

            this.comboBoxTMWAction.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTMWAction.FormattingEnabled = true;
            this.comboBoxTMWAction.Items.AddRange(new object[] {
                resources.GetString("comboBoxTMWAction.Items"),
                resources.GetString("comboBoxTMWAction.Items1"),
                resources.GetString("comboBoxTMWAction.Items2")});
            resources.ApplyResources(this.comboBoxTMWAction, "comboBoxTMWAction");
            this.comboBoxTMWAction.Name = "comboBoxTMWAction";
            this.toolTip.SetToolTip(this.comboBoxTMWAction, resources.GetString("comboBoxTMWAction.ToolTip"));

            this.comboBoxTMWTime.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTMWTime.FormattingEnabled = true;
            this.comboBoxTMWTime.Items.AddRange(new object[] {
                resources.GetString("comboBoxTMWTime.Items"),
                resources.GetString("comboBoxTMWTime.Items1"),
                resources.GetString("comboBoxTMWTime.Items2"),
                resources.GetString("comboBoxTMWTime.Items3"),
                resources.GetString("comboBoxTMWTime.Items4"),
                resources.GetString("comboBoxTMWTime.Items5"),
                resources.GetString("comboBoxTMWTime.Items6")});
            resources.ApplyResources(this.comboBoxTMWTime, "comboBoxTMWTime");
            this.comboBoxTMWTime.Name = "comboBoxTMWTime";
            this.toolTip.SetToolTip(this.comboBoxTMWTime, resources.GetString("comboBoxTMWTime.ToolTip"));

            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);

            this.toolTip.IsBalloon = true;

            resources.ApplyResources(this.label_ContactName, "label_ContactName");
            this.label_ContactName.Name = "label_ContactName";

            resources.ApplyResources(this.label_ForUserText, "label_ForUserText");
            this.label_ForUserText.Name = "label_ForUserText";

            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.label_ForUserText);
            this.Controls.Add(this.label_ContactName);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.comboBoxTMWTime);
            this.Controls.Add(this.comboBoxTMWAction);
            this.Controls.Add(this.labelTMWTime);
            this.Controls.Add(this.labelTMWAction);
            this.Controls.Add(this.comboBoxTMWType);
            this.Controls.Add(this.labelTMWStatus);
            this.Controls.Add(this.labelTMWStatus2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelTMWType);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FormTellMeWhenSettings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }


    /// <summary>
    /// Implemented by the caller that creates the dialog. After OK, exactly one onTellMeWhenOk
    /// overload is called; for any other close, onTellMeWhenCancel is called.
    /// </summary>
    public interface TellMeWhenSettingsCallback
    {
        /// <summary>
        /// Called for voice availability, with the caller's context object passed back unchanged.
        /// expirationTime is in minutes, or -1 for an open-ended span.
        /// </summary>
        void onTellMeWhenOk(object context, FormTellMeWhenSettings.ActionType actionType, FormTellMeWhenSettings.VoiceStatus voiceStatus, int expirationTime);
        void onTellMeWhenOk(object context, FormTellMeWhenSettings.ActionType actionType, FormTellMeWhenSettings.PresenceStatus presenceStatus, int expirationTime);
        void onTellMeWhenCancel();
    }

}
