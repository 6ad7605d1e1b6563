/*
 * Shows a modal sign-in form that checks UC credentials against the servlet services provider and,
 * when required, changes the password in the same form. The form runs in one of two modes, chosen
 * by whether the new-password box is visible: a test mode that only verifies user id and password,
 * and a change mode that adds new and confirm fields. ButtonOK_Click holds both paths, and each
 * failure from the provider is reduced to an error code that selects a message and decides whether
 * the form stays open or closes with Cancel. Only a successful test or change reaches the end of
 * that handler, which stores the user id, password and save flag for the caller and closes with
 * OK. Callers read UserId, Password, SaveCredentials and WindowsAccountExpired after the form
 * closes.
 */
namespace Elmerio.OptiClient.ServletServices.Forms {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;
    using System.Drawing;

    using Siemens.OptiClient.Forms;
    using Siemens.OptiClient.Runtime;
    using Siemens.Symphonia.Services;
    using Elmerio.OptiClient.ServletServices.Provider;
    using System.Security.Principal;
    using MessageBox = Siemens.OptiClient.Forms.MessageBox;

    public class UCCredentialsDialog : Dialog {
        /// <summary>
        /// Each message text is looked up once, when the type is first initialized, from the
        /// DialogCredentialsDialog section; the switch statements in ButtonOK_Click choose among
        /// them by error code.
        /// </summary>
        private static readonly string l_sConfirmPasswordIsWrong = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "ConfirmPasswordIsWrong.Text", "The password confirmation is not correct.");
        private static readonly string l_sDialogCredentialsDialogText = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "DialogCredentialsDialog.Text", "Please provide your UC credentials.");
        private static readonly string l_sWrongCredentialsText = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "WrongCredentials.Text", "The provided UC credentials didn't work");
        private static readonly string l_sProvideUCCredentialsText = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "ProvideUCCredentials.Text", "Please provide your UC credentials");
        private static readonly string l_sEmptyPassword = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "EmptyPassword.Text", "The password field is empty.");
        private static readonly string l_sEmptyNewPassword = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "EmptyNewPassword.Text", "The new password field is empty.");
        private static readonly string l_sCheckPasswordPolicyFailed = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "CheckPasswordPolicyfailed.Text", "The password does not full fill the security requirements.");
        private static readonly string l_sGeneralUserError = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "GeneralUserError.Text", "Error while retrieving user data.");
        private static readonly string l_sMaximumNumberOfFailedAttemptsExceeded = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "MaximumNumberOfFailedAttemptsExceeded.Text", "Your account is disabled after too many failed login attempts. Please call your administrator to unlock the account.");
        private static readonly string l_sServerUnreachable = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "ServerUnreachable.Text", "Server is temporaly unavailable. Please try again later.");
        private static readonly string l_sUserMustChangePassword = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "UserMustChangePassword.Text", "The temporary password has expired. Please request a new password.");
        private static readonly string l_sSamePassword = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "SamePassword.Text", "Password was used recently. Please choose a different password");
        private static readonly string l_sSimilarPassword = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "SimilarPassword.Text", "The new password is too similar to the old one");
        private static readonly string l_sPasswordLength = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "PasswordLength.Text", "Password is either too short or too long. (Ask your administrator for details.)");
        private static readonly string l_sPasswordFewSpecialCharacters = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "PasswordFewSpecialCharacters.Text", "Password has too few special characters. (Ask your administrator for details.)");
        private static readonly string l_sPasswordFewUppercaselCharacters = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "PasswordFewUppercaselCharacters.Text", "Password has too few uppercase characters. (Ask your administrator for details.)");
        private static readonly string l_sPasswordToManyRepeatedCharacters = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "PasswordToManyRepeatedCharacters.Text", "Password has too many repeated characters. (Ask your administrator for details.)");
        private static readonly string l_sUniversalFailure = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "UniversalFailure.Text", "Unexpected error");
        private static readonly string l_sPasswordChanged = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "PasswordChanged.Text", "Password changed!");
        private static readonly string l_sPasswordExpired = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "PasswordExpired.Text", "Your password has expired; please change it.");
        private static readonly string l_sAccountDisabled = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "AccountDisabled.Text", "Your account was locked out. Please call your administrator to unlock the account.");
        private static readonly string l_sAccountLockedResetPassword = Siemens.Runtime.Lng.GetString("DialogCredentialsDialog", "AccountDisabled.Text", "Your account was locked out. To unlock your account you must reset your password.");


        /// <summary>
        /// Result fields, written at the end of a successful ButtonOK_Click and read by the caller
        /// through the public properties below.
        /// </summary>
        private string _sUserId;
        private string _sPassword;
        private bool _bSaveCredentials;
        /// <summary>
        /// Set only in test mode, when the server demands a password change for an account that
        /// this form cannot change (a domain-qualified id); the form then closes with Cancel.
        /// </summary>
        private bool _bWindowsAccountExpired;

        private Provider.Trace Trace = new Provider.Trace("SVLCS");
        private Siemens.OptiClient.Forms.Label labelUserId;
        private Siemens.OptiClient.Forms.Label labelPassword;
        private Siemens.OptiClient.Forms.Textbox textBoxPassword;
        private Siemens.OptiClient.Forms.Button buttonOK;
        private Siemens.OptiClient.Forms.Button buttonCancel;
        private Siemens.OptiClient.Forms.Label labelWarning;
        /// <summary>
        /// Source of the TestUCCredentials and ChangeUCPassword calls and of the Connection
        /// settings that decide whether credentials may be saved.
        /// </summary>
        private ServletServicesProvider _provider;
        private PictureBox pictureboxHiddenPassword;
        private PictureBox pictureboxShownPassword;
        private PictureBox pictureboxShownNewPassword;
        private PictureBox pictureboxHiddenNewPassword;
        private Siemens.OptiClient.Forms.Label labelNewPassword;
        private Siemens.OptiClient.Forms.Label labelConfirmPassword;
        private Siemens.OptiClient.Forms.Textbox textNewPassword;
        private Siemens.OptiClient.Forms.Textbox textConfirmPassword;
        private PictureBox pictureboxHiddenConfirmPassword;
        private PictureBox pictureboxShownConfirmPassword;
        private Siemens.OptiClient.Forms.Combobox comboboxUserId;
        private Siemens.Windows.Forms.Checkbox checkboxSaveCredentials;
        private Siemens.OptiClient.Forms.Label labelCurrentPassword;
        private UCResetPasswordDialog _dialogResetPasswordDialog = null;
        /// <summary>
        /// Passed unchanged to the reset-password form opened by buttonResetPassword_Click.
        /// </summary>
        private LogonParameters _logonParameters = null;
        private Siemens.OptiClient.Forms.Button buttonResetPassword;
        /// <summary>
        /// Decides whether the reset button is shown and whether an account-disabled error keeps
        /// this form open so the user can reset instead of giving up.
        /// </summary>
        private bool _bResetPasswordEnabled = false;
        private Siemens.OptiClient.Forms.Panel panelButtons;

        /// <summary>
        /// bChangePassword opens the form directly in change mode; otherwise bAddLoginSuggestions
        /// fills the user-id list. InitializeComponent must run first, because every step after it
        /// configures controls that it creates.
        /// </summary>
        public UCCredentialsDialog(bool bWrongCredentials, bool bChangePassword, bool bAddLoginSuggestions, LogonParameters logonParameters, bool bResetPasswordEnabled,  ServletServicesProvider provider) :
            base() {

            _provider = provider;
            _logonParameters = logonParameters;
            _bResetPasswordEnabled = bResetPasswordEnabled;
            InitializeComponent();
            if (_bResetPasswordEnabled) {
                buttonResetPassword.Visible = true;
            }
            else {
                buttonResetPassword.Visible = false;
            }

            _bSaveCredentials = false;
            _bWindowsAccountExpired = false;

            // When saving is allowed the checkbox is shown and pre-checked. Otherwise it stays
            // hidden and unchecked, so ButtonOK_Click always reads false from it.
            if (_provider.Parameters.Connection.AllowedToSaveCredentials) {
                checkboxSaveCredentials.Visible = true;
                _bSaveCredentials = true;
                checkboxSaveCredentials.Checked = true;
            }
            else {
                if (_bSaveCredentials) {
                    checkboxSaveCredentials.Checked = _bSaveCredentials;
                }
                else {
                    checkboxSaveCredentials.Checked = false;
                }
            }

            pictureboxHiddenConfirmPassword.Image = OptiClientSchema.LoadImage("hiddenPassword");
            pictureboxShownConfirmPassword.Image = OptiClientSchema.LoadImage("shownPassword");

            // Change mode at construction: the form grows to its tall size, the user id is locked
            // so the password is changed for the shown account, and the current-password label
            // replaces the plain password label at the same spot.
            if (bChangePassword) {
                labelWarning.Text = l_sPasswordExpired;
                Width = 460;
                Height = 252;
                textNewPassword.Visible = true;
                labelNewPassword.Visible = true;
                pictureboxHiddenNewPassword.Visible = true;
                pictureboxShownNewPassword.Visible = true;
                pictureboxShownNewPassword.Visible = false;
                comboboxUserId.Enabled = false;

                textConfirmPassword.Visible = true;
                labelConfirmPassword.Visible = true;
                pictureboxHiddenConfirmPassword.Visible = true;
                pictureboxShownConfirmPassword.Visible = true;
                pictureboxShownConfirmPassword.Visible = false;
                labelPassword.Visible = false;
                labelCurrentPassword.Visible = true;
            }
            else {
                // Test mode: the new and confirm controls stay hidden and are parked on row 0, and
                // the form uses the shorter 172 height. The test path of ButtonOK_Click moves them
                // back to their designer positions if it later switches to change mode.
                labelWarning.Text = l_sProvideUCCredentialsText;
                textNewPassword.Location = new Point(130, 0);
                labelNewPassword.Location = new Point(24, 0);
                pictureboxHiddenNewPassword.Location = new Point(332, 0);
                pictureboxShownNewPassword.Location = new Point(332, 0);
                textConfirmPassword.Location = new Point(130, 0);
                labelConfirmPassword.Location = new Point(24, 0);
                pictureboxHiddenConfirmPassword.Location = new Point(332, 0);
                pictureboxShownConfirmPassword.Location = new Point(332, 0);
                labelPassword.Visible = true;
                labelCurrentPassword.Visible = false;
                Width = 460;
                Height = 172;
                if (bAddLoginSuggestions) {
                    List<string> alternatives = Siemens.OptiClient.Runtime.Dns.GetNetworkSuffixes();
                    for (int i = 0; i < alternatives.Count; i++) {
                        comboboxUserId.Items.Add(Environment.UserName + "@" + alternatives[i]);
                        Trace.TW("adding suggestion \"" + Environment.UserName + "@" + alternatives[i] + "\"");
                        if (i == 0) {
                            Trace.TW("setting suggestion as default \"" + Environment.UserName + "@" + alternatives[i] + "\"");
                            comboboxUserId.Text = Environment.UserName + "@" + alternatives[i];
                        }
                    }
                    Trace.TW("adding suggestion \"" + WindowsIdentity.GetCurrent().Name + "\"");
                    comboboxUserId.Items.Add(WindowsIdentity.GetCurrent().Name);

                }
            }
        }

        /// <summary>
        /// Appends to the drop-down list without checking for duplicates and without changing the
        /// current text.
        /// </summary>
        public void AddLoginSuggestion(string sInput) {
            comboboxUserId.Items.Add(sInput);
        }

        

        /// <summary>
        /// ButtonOK_Click overwrites this from the checkbox before closing with OK, so a value set
        /// here before the form is shown does not survive a successful OK.
        /// </summary>
        public bool SaveCredentials {
            get {
                return _bSaveCredentials;
            }
            set {
                _bSaveCredentials = value;
            }
        }

        /// <summary>
        /// The getter falls back to the combobox text while no value has been stored, so it also
        /// returns what was typed if the form was cancelled. The setter inserts at position 0 and
        /// selects it, so setting the same value twice lists it twice.
        /// </summary>
        public string UserId {
            get {
                if (String.IsNullOrEmpty(_sUserId)) {
                    _sUserId = comboboxUserId.Text;
                }
                return _sUserId;
            }
            set {
                _sUserId = value;
                comboboxUserId.Items.Insert(0, _sUserId);
                comboboxUserId.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Stays null unless ButtonOK_Click completed successfully. After a password change it
        /// holds the new password.
        /// </summary>
        public string Password {
            get {
                return _sPassword;
            }
        }

        public bool WindowsAccountExpired {
            get {
                return _bWindowsAccountExpired;
            }
        }
        

        private bool CheckPasswordPolicy(string Password) {
            return true;
        }
        /// <summary>
        /// The mode is read from textNewPassword.Visible. In change mode, local checks run before
        /// the provider is called; in test mode, the credentials go straight to the provider. Every
        /// failure returns or closes early, so the code after both branches runs only on success.
        /// </summary>
        private void ButtonOK_Click(object sender, System.EventArgs e) {

            if (textNewPassword.Visible) {

                if (Trace.Active)
                    Trace.TW("UCCredentialsDialog: change password request");

                // Checks trim the input, so a password of spaces only counts as empty here even
                // though OnTextChanged already enabled OK for it.
                if (textBoxPassword.Text.Trim().Length < 1) {

                    if (Trace.Active)
                        Trace.TW("UCCredentialsDialog: empty password");

                    MessageBox.Show(l_sEmptyPassword, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxPassword.Focus();
                    return;
                }
                if (textNewPassword.Text.Trim().Length < 1) {
                    if (Trace.Active)
                        Trace.TW("UCCredentialsDialog: empty new password");

                    MessageBox.Show(l_sEmptyNewPassword, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textNewPassword.Focus();
                    return;
                }
                // Compared after trimming, so "abc" and " abc " count as the same password. The
                // provider below still receives the untrimmed texts.
                if (textNewPassword.Text.Trim().Equals(textBoxPassword.Text.Trim())) {

                    if (Trace.Active)
                        Trace.TW("UCCredentialsDialog: tried to set new password as old password");

                    MessageBox.Show(l_sSamePassword, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textNewPassword.Focus();
                    return;
                }

                // Focus goes back to the new-password box, not the confirm box, so both can be
                // retyped.
                if (!textNewPassword.Text.Trim().Equals(textConfirmPassword.Text.Trim())) {

                    if (Trace.Active)
                        Trace.TW("UCCredentialsDialog: confirm password is wrong");


                    MessageBox.Show(l_sConfirmPasswordIsWrong, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    textNewPassword.Focus();
                    return;
                }

                if (!(CheckPasswordPolicy(textNewPassword.Text.Trim()))) {

                    if (Trace.Active)
                        Trace.TW("UCCredentialsDialog: policy failed");


                    MessageBox.Show(l_sCheckPasswordPolicyFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    textNewPassword.Focus();
                    return;
                }
                try {
                    // On success, execution leaves the try block and falls through to the shared
                    // ending, which stores the credentials and closes with OK.
                    _provider.ChangeUCPassword(comboboxUserId.Text, textBoxPassword.Text, textNewPassword.Text);

                    // Copies the new password into the current-password box so that the shared
                    // ending stores the new password for the caller.
                    textBoxPassword.Text = textNewPassword.Text;

                    if (Trace.Active)
                        Trace.TW("UCCredentialsDialog: password changed");

                    MessageBox.Show(l_sPasswordChanged, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (ServletServicesProvider.LoginException _e) {
                    // could not send password change request
                    bool bPasswordChangeFunctionFailed = false;
                    // Lower-cased so that the lower-case case labels match regardless of how the
                    // server capitalizes the code.
                    string sLoginError = _e.LoginError.Trim().ToLowerInvariant();
                    // The greedy pattern takes everything from the first "_error" to the last
                    // underscore, and its dot matches any character. Example: "Change failed:
                    // _ERROR.USER-PASSWORDLENGTH_" becomes "change failed:
                    // _error.user-passwordlength_", whose group 1 is
                    // "_error.user-passwordlength_".
                    string errorPattern = @"(_error.+_)";
                    // if we got an error -text, catch the error-code
                    Match m = Regex.Match(sLoginError, errorPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    // Without a match, the whole lowered text becomes the switch key and normally
                    // lands in the default case.
                    if (m.Success)
                        sLoginError = m.Groups[1].ToString();

                    // Only general user error, maximum failed attempts, and account disabled (when
                    // reset is off) set the failure flag, which closes the form. Every other code
                    // leaves the form open for another attempt.
                    switch (sLoginError) {
                        case "_error.user-generalusererror_":

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());

                            MessageBox.Show(l_sGeneralUserError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            bPasswordChangeFunctionFailed = true;
                            break;

                        case "_error.user-maximumnumberoffailedattemptsexceeded_":

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());

                            MessageBox.Show(l_sWrongCredentialsText, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            bPasswordChangeFunctionFailed = true;
                            break;

                        case "_error.user-accountdisabled_":

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());
                            // With reset enabled, the method returns before the flag is set,
                            // keeping the form open so the user can press the reset button.
                            if (_bResetPasswordEnabled) {
                                MessageBox.Show(l_sAccountLockedResetPassword, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;

                            }
                            MessageBox.Show(l_sAccountDisabled, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            bPasswordChangeFunctionFailed = true;
                            break;

                        case "_error.user-useridorpasswordwrong_":

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());
                            MessageBox.Show(l_sWrongCredentialsText, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            break;

                        case "_error.user-passwordtofewuppercasecharacters_":

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());
                            MessageBox.Show(l_sPasswordFewUppercaselCharacters, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            break;

                        case "_error.user-passwordtoofewspecialcharacters_":

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());
                            MessageBox.Show(l_sPasswordFewSpecialCharacters, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            break;

                        case "_error.user-passwordtomanyrepeatedcharacters_":

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());
                            MessageBox.Show(l_sPasswordToManyRepeatedCharacters, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            break;

                        case "_error.user-passwordlength_":

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());
                            MessageBox.Show(l_sPasswordLength, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            break;

                        case "_error.user-passwordtoofewchangedcharacters_":

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());
                            MessageBox.Show(l_sSimilarPassword, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            break;

                        case "_error.user-passwordhistory_":

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());
                            MessageBox.Show(l_sSamePassword, MessageBoxButtons.OK, MessageBoxIcon.Error);
                          
                            break;

                        default:

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());
                            MessageBox.Show(l_sUniversalFailure, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                    }

                    // provide a dialog again, because password could not be changed
                    if (!bPasswordChangeFunctionFailed) {

                        // Policy and history errors end here: the form stays open with focus on
                        // the new password, and the old password is kept.
                        if (Trace.Active)
                            Trace.TW("UCCredentialsDialog: open dialog again");

                        textNewPassword.Focus();
                        return;
                    }
                    else {

                        // Closing with Cancel means the caller receives no stored credentials from
                        // this attempt.
                        if (Trace.Active)
                            Trace.TW("UCCredentialsDialog: won't retry changing the password");
                        Close(DialogResult.Cancel);
                        return;
                    }
                }
                catch (Exception ex) {
                    // Any other exception, raised anywhere in the try block, shows the
                    // server-unavailable message and is passed to the failure reporter. The form
                    // stays open. This catch follows the LoginException one because C# requires
                    // the more specific catch first.
                    MessageBox.Show(l_sServerUnreachable, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Siemens.Diagnostics.Failure.DoException(ex);
                    return;
                }
            }
            else {
                if (Trace.Active)
                    Trace.TW("UCCredentialsDialog: testing UC credentials");
                // A user id or password made only of spaces is rejected silently, with no message.
                if (textBoxPassword.Text.Trim().Length < 1 || comboboxUserId.Text.Trim().Length < 1) {

                    if (Trace.Active)
                        Trace.TW("UCCredentialsDialog: received empty user id or password");

                    return;
                }
                try {
                    // A normal return from this call counts as valid credentials and falls through
                    // to the shared ending.
                    _provider.TestUCCredentials(comboboxUserId.Text, textBoxPassword.Text);
                }
                catch (ServletServicesProvider.LoginException _e) {
                    // Same error-code extraction as in the change path: trimmed, lower-cased, then
                    // reduced to the greedy "_error..._" match.
                    string sLoginError = _e.LoginError.Trim().ToLowerInvariant();
                    string errorPattern = @"(_error.+_)";
                    // if we got an error -text, catch the error-code
                    Match m = Regex.Match(sLoginError, errorPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    if (m.Success)
                        sLoginError = m.Groups[1].ToString();

                    switch (sLoginError) {
                        case "_error.user-maximumnumberoffailedattemptsexceeded_":

                            if (Trace.Active)
                                Trace.TW("uccredentialsdialog: " + _e.LoginError.Trim());
                            MessageBox.Show(l_sWrongCredentialsText, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        // The form stays open with focus on the password, so the user can retype
                        // it.
                        case "_error.user-useridorpasswordwrong_":

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());
                            MessageBox.Show(l_sWrongCredentialsText, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            textBoxPassword.Focus();
                            return;

                        // Both expiry codes share one handler through the empty case label.
                        case "_error.passwordageexceeded_":

                        case "_error.user-passwordmustbechanged_":

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());

                            // provide password change option, otherwise change of the user's windows password has to be recommended.

                            if ((comboboxUserId.Text.IndexOf('@') == -1 || comboboxUserId.Text.ToLowerInvariant().EndsWith("@system"))
                                && comboboxUserId.Text.IndexOf('\\') == -1) { // if we logged in by @system or name only

                               
                                if (Trace.Active)
                                    Trace.TW("UCCredentialsDialog: preparing dialog for password change");
                                labelWarning.Text = l_sPasswordExpired;
                                MessageBox.Show(l_sPasswordExpired, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                Width = 460;
                                Height = 252;
                                // Restores the designer positions that the constructor moved to
                                // row 0 in test mode, so the new and confirm rows appear below the
                                // password row.
                                textNewPassword.Location = new Point(198, 117);
                                labelNewPassword.Location = new Point(24, 117);
                                pictureboxHiddenNewPassword.Location = new Point(332, 123);
                                pictureboxShownNewPassword.Location = new Point(332, 122);
                                textConfirmPassword.Location = new Point(198, 145);
                                labelConfirmPassword.Location = new Point(24, 145);
                                pictureboxHiddenConfirmPassword.Location = new Point(332, 151);
                                pictureboxShownConfirmPassword.Location = new Point(332, 150);
                                textNewPassword.Visible = true;
                                labelNewPassword.Visible = true;
                                pictureboxHiddenNewPassword.Visible = true;
                                pictureboxShownNewPassword.Visible = true;
                                pictureboxShownNewPassword.Visible = false;
                                comboboxUserId.Enabled = false;

                                textConfirmPassword.Visible = true;
                                labelConfirmPassword.Visible = true;
                                pictureboxHiddenConfirmPassword.Visible = true;
                                pictureboxShownConfirmPassword.Visible = true;
                                pictureboxShownConfirmPassword.Visible = false;
                                labelPassword.Visible = false;
                                labelCurrentPassword.Visible = true;

                                // OK stays disabled until OnTextChanged sees all four fields
                                // filled and the new and confirm texts equal. The next click then
                                // takes the change path, because the new-password box is now
                                // visible.
                                buttonOK.Enabled = false;

                               

                                textNewPassword.Focus();
                                return;

                            }
                            else {

                                // Windows password has to be changed.
                                if (Trace.Active)
                                    Trace.TW("UCCredentialsDialog: windows account expired -> do not show a dialog again until situation is changed");

                                // The flag is set before closing so that the caller can read
                                // WindowsAccountExpired once the form returns Cancel.
                                MessageBox.Show(l_sPasswordExpired, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                _bWindowsAccountExpired = true;
                                Close(DialogResult.Cancel);
                            }
                            break;

                        case "_error.user-accountdisabled_":

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());
                            
                            // As in the change path, with reset enabled the form stays open for
                            // the reset button. Otherwise the message is shown and the common
                            // return below keeps the form open too.
                            if (_bResetPasswordEnabled) {
                                MessageBox.Show(l_sAccountLockedResetPassword, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            MessageBox.Show(l_sAccountDisabled, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;

                        default:

                            if (Trace.Active)
                                Trace.TW("UCCredentialsDialog: " + _e.LoginError.Trim());
                            MessageBox.Show(l_sUniversalFailure, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                    }
                    // Every LoginException ends here or earlier, so the shared ending below never
                    // runs after a failed test.
                    return;
                }
                catch (Exception ex) {
                    MessageBox.Show(l_sServerUnreachable, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Siemens.Diagnostics.Failure.DoException(ex);
                    return;
                }
            }
            // Reached only after a successful test or a successful change. The change path has
            // already put the new password into textBoxPassword.
            _sUserId = comboboxUserId.Text;
            _sPassword = textBoxPassword.Text;
            _bSaveCredentials = checkboxSaveCredentials.Checked;

            Close(DialogResult.OK);
        }

        private void ButtonCancel_Click(object sender, System.EventArgs e) {
            if (Trace.Active)
                Trace.TW("UCCredentialsDialog: user clicked on cancel");
            Close(DialogResult.Cancel);
        }

        /// <summary>
        /// Wired to the three password boxes, which are the only controls whose edits re-evaluate
        /// OK. In change mode, OK needs the new and confirm texts to match exactly, untrimmed and
        /// case-sensitive. IsNullOrEmpty does not trim, so text made only of spaces still enables
        /// OK.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e) {

            if (textNewPassword.Visible == false) {
                if (String.IsNullOrEmpty(comboboxUserId.Text) || String.IsNullOrEmpty(textBoxPassword.Text)) {
                    buttonOK.Enabled = false;
                }
                else {
                    buttonOK.Enabled = true;
                }
            }
            else {
                if (String.IsNullOrEmpty(comboboxUserId.Text) || String.IsNullOrEmpty(textBoxPassword.Text) ||
                    String.IsNullOrEmpty(textNewPassword.Text) || String.IsNullOrEmpty(textConfirmPassword.Text) || !textNewPassword.Text.Equals(textConfirmPassword.Text)) {
                    buttonOK.Enabled = false;
                }
                else {
                    buttonOK.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Wired only to the current-password box. Enter calls the OK handler directly, even while
        /// OK is disabled, and that handler repeats its own checks.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e) {

            if (e.KeyCode == Keys.Enter && !String.IsNullOrEmpty(comboboxUserId.Text) && !String.IsNullOrEmpty(textBoxPassword.Text)) {
                ButtonOK_Click(buttonOK, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gives the user-id combobox focus when the form first loads.
        /// </summary>
        private void DialogCredentialsDialog_Load(object sender, EventArgs e) {
            comboboxUserId.Focus();
        }

        /// <summary>
        /// Each field has a hidden and a shown eye icon at the same spot, and exactly one of them
        /// is visible. Clicking either icon flips the masking and swaps which icon shows.
        /// </summary>
        private void textBoxPassword_TooglePasswordVisibility(object sender, MouseEventArgs e) {
            if (textBoxPassword.UseSystemPasswordChar) {
                textBoxPassword.UseSystemPasswordChar = false;
                pictureboxShownPassword.Visible = true;
                pictureboxHiddenPassword.Visible = false;
            }
            else {
                textBoxPassword.UseSystemPasswordChar = true;
                pictureboxShownPassword.Visible = false;
                pictureboxHiddenPassword.Visible = true;
            }
        }

        /// <summary>
        /// Same toggle as textBoxPassword_TooglePasswordVisibility, applied to the new-password box
        /// and its icon pair.
        /// </summary>
        private void textNewPassword_ToogleNewPasswordVisibility(object sender, MouseEventArgs e) {
            if (textNewPassword.UseSystemPasswordChar) {
                textNewPassword.UseSystemPasswordChar = false;
                pictureboxShownNewPassword.Visible = true;
                pictureboxHiddenNewPassword.Visible = false;
            }
            else {
                textNewPassword.UseSystemPasswordChar = true;
                pictureboxShownNewPassword.Visible = false;
                pictureboxHiddenNewPassword.Visible = true;
            }
        }

        /// <summary>
        /// Same toggle, applied to the confirm box and its icon pair.
        /// </summary>
        private void textNewPassword_ToogleConfirmPasswordVisibility(object sender, MouseEventArgs e) {
            if (textConfirmPassword.UseSystemPasswordChar) {
                textConfirmPassword.UseSystemPasswordChar = false;
                pictureboxShownConfirmPassword.Visible = true;
                pictureboxHiddenConfirmPassword.Visible = false;
            }
            else {
                textConfirmPassword.UseSystemPasswordChar = true;
                pictureboxShownConfirmPassword.Visible = false;
                pictureboxHiddenConfirmPassword.Visible = true;
            }
        }
        /// <summary>
        /// Opens the reset form modally with the stored logon parameters. Only an OK result opens
        /// the confirmation form, whose result is just traced. This form stays open either way.
        /// </summary>
        private void buttonResetPassword_Click(object sender, EventArgs e) {
            _dialogResetPasswordDialog = new UCResetPasswordDialog(_logonParameters);
            DialogResult result = _dialogResetPasswordDialog.ShowDialog();
            if (result == DialogResult.OK) {
                if (Trace.Active)
                    Trace.TW("UCCredentialsDialog: Open EmailSentMessageDialog window");
                UCEmailSentMessageDialog messageDialogWindow = new UCEmailSentMessageDialog();
                DialogResult resultEmailSentMessageDialog = messageDialogWindow.ShowDialog();
                if (resultEmailSentMessageDialog == DialogResult.OK) {
                    if (Trace.Active)
                        Trace.TW("UCCredentialsDialog: EmailSentMessageDialog Ok click");
                }
            }
        }
        
        /// <summary>
        /// Disposes the designer container, if one exists, when called with disposing set, then
        /// defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates the controls in their tall-form positions, with the new and confirm rows hidden
        /// and OK disabled. The checkbox and buttons sit in a panel docked to the bottom, so they
        /// follow the height that the constructor and the test path set. Password boxes accept up
        /// to 100 characters and the user id up to 255.
        /// </summary>
        private void InitializeComponent() {
            this.labelUserId = new Siemens.OptiClient.Forms.Label();
            this.labelPassword = new Siemens.OptiClient.Forms.Label();
            this.textBoxPassword = new Siemens.OptiClient.Forms.Textbox();
            this.labelWarning = new Siemens.OptiClient.Forms.Label();
            this.buttonOK = new Siemens.OptiClient.Forms.Button();
            this.buttonCancel = new Siemens.OptiClient.Forms.Button();
            this.pictureboxHiddenPassword = new System.Windows.Forms.PictureBox();
            this.pictureboxShownPassword = new System.Windows.Forms.PictureBox();
            this.pictureboxShownNewPassword = new System.Windows.Forms.PictureBox();
            this.pictureboxHiddenNewPassword = new System.Windows.Forms.PictureBox();
            this.labelNewPassword = new Siemens.OptiClient.Forms.Label();
            this.labelConfirmPassword = new Siemens.OptiClient.Forms.Label();
            this.textNewPassword = new Siemens.OptiClient.Forms.Textbox();
            this.textConfirmPassword = new Siemens.OptiClient.Forms.Textbox();
            this.pictureboxHiddenConfirmPassword = new System.Windows.Forms.PictureBox();
            this.pictureboxShownConfirmPassword = new System.Windows.Forms.PictureBox();
            this.comboboxUserId = new Siemens.OptiClient.Forms.Combobox();
            this.checkboxSaveCredentials = new Siemens.Windows.Forms.Checkbox();
            this.labelCurrentPassword = new Siemens.OptiClient.Forms.Label();
            this.buttonResetPassword = new Siemens.OptiClient.Forms.Button();
            this.panelButtons = new Siemens.OptiClient.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxHiddenPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxShownPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxShownNewPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxHiddenNewPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxHiddenConfirmPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxShownConfirmPassword)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelUserId
            // 
            this.labelUserId.Location = new System.Drawing.Point(24, 61);
            this.labelUserId.Name = "labelUserId";
            this.labelUserId.Size = new System.Drawing.Size(160, 20);
            this.labelUserId.TabIndex = 0;
            this.labelUserId.Text = "Kennung:";
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(24, 89);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(160, 20);
            this.labelPassword.TabIndex = 1;
            this.labelPassword.Text = "Kennwort:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(198, 89);
            this.textBoxPassword.MaxLength = 100;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(150, 20);
            this.textBoxPassword.TabIndex = 3;
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.OnTextChanged);
            this.textBoxPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // labelWarning
            // 
            this.labelWarning.Location = new System.Drawing.Point(21, 16);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(327, 40);
            this.labelWarning.TabIndex = 12;
            this.labelWarning.Text = "Warning";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Flat;
            this.buttonOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonOK.DragSize = new System.Drawing.Size(4, 4);
            this.buttonOK.DropDownArrowColor = System.Drawing.Color.Black;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(293, 2);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(70, 24);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Flat;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonCancel.DragSize = new System.Drawing.Size(4, 4);
            this.buttonCancel.DropDownArrowColor = System.Drawing.Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(369, 2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(70, 24);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // pictureboxHiddenPassword
            // 
            this.pictureboxHiddenPassword.BackgroundImage = global::Elmerio.OptiClient.ServletServices.Properties.Resources.HiddenPassword;
            this.pictureboxHiddenPassword.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureboxHiddenPassword.Location = new System.Drawing.Point(332, 95);
            this.pictureboxHiddenPassword.Name = "pictureboxHiddenPassword";
            this.pictureboxHiddenPassword.Size = new System.Drawing.Size(11, 8);
            this.pictureboxHiddenPassword.TabIndex = 7;
            this.pictureboxHiddenPassword.TabStop = false;
            this.pictureboxHiddenPassword.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxPassword_TooglePasswordVisibility);
            // 
            // pictureboxShownPassword
            // 
            this.pictureboxShownPassword.BackgroundImage = global::Elmerio.OptiClient.ServletServices.Properties.Resources.ShownPassword;
            this.pictureboxShownPassword.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureboxShownPassword.Location = new System.Drawing.Point(332, 94);
            this.pictureboxShownPassword.Name = "pictureboxShownPassword";
            this.pictureboxShownPassword.Size = new System.Drawing.Size(11, 9);
            this.pictureboxShownPassword.TabIndex = 8;
            this.pictureboxShownPassword.TabStop = false;
            this.pictureboxShownPassword.Visible = false;
            this.pictureboxShownPassword.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxPassword_TooglePasswordVisibility);
            // 
            // pictureboxShownNewPassword
            // 
            this.pictureboxShownNewPassword.BackgroundImage = global::Elmerio.OptiClient.ServletServices.Properties.Resources.ShownPassword;
            this.pictureboxShownNewPassword.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureboxShownNewPassword.Location = new System.Drawing.Point(332, 122);
            this.pictureboxShownNewPassword.Name = "pictureboxShownNewPassword";
            this.pictureboxShownNewPassword.Size = new System.Drawing.Size(11, 9);
            this.pictureboxShownNewPassword.TabIndex = 13;
            this.pictureboxShownNewPassword.TabStop = false;
            this.pictureboxShownNewPassword.Visible = false;
            this.pictureboxShownNewPassword.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textNewPassword_ToogleNewPasswordVisibility);
            // 
            // pictureboxHiddenNewPassword
            // 
            this.pictureboxHiddenNewPassword.BackgroundImage = global::Elmerio.OptiClient.ServletServices.Properties.Resources.HiddenPassword;
            this.pictureboxHiddenNewPassword.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureboxHiddenNewPassword.Location = new System.Drawing.Point(332, 123);
            this.pictureboxHiddenNewPassword.Name = "pictureboxHiddenNewPassword";
            this.pictureboxHiddenNewPassword.Size = new System.Drawing.Size(11, 8);
            this.pictureboxHiddenNewPassword.TabIndex = 14;
            this.pictureboxHiddenNewPassword.TabStop = false;
            this.pictureboxHiddenNewPassword.Visible = false;
            this.pictureboxHiddenNewPassword.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textNewPassword_ToogleNewPasswordVisibility);
            // 
            // labelNewPassword
            // 
            this.labelNewPassword.Location = new System.Drawing.Point(24, 117);
            this.labelNewPassword.Name = "labelNewPassword";
            this.labelNewPassword.Size = new System.Drawing.Size(160, 20);
            this.labelNewPassword.TabIndex = 17;
            this.labelNewPassword.Text = "New Password:";
            this.labelNewPassword.Visible = false;
            // 
            // labelConfirmPassword
            // 
            this.labelConfirmPassword.Location = new System.Drawing.Point(24, 145);
            this.labelConfirmPassword.Name = "labelConfirmPassword";
            this.labelConfirmPassword.Size = new System.Drawing.Size(160, 20);
            this.labelConfirmPassword.TabIndex = 18;
            this.labelConfirmPassword.Text = "Confirm new password:";
            this.labelConfirmPassword.Visible = false;
            // 
            // textNewPassword
            // 
            this.textNewPassword.Location = new System.Drawing.Point(198, 117);
            this.textNewPassword.MaxLength = 100;
            this.textNewPassword.Name = "textNewPassword";
            this.textNewPassword.Size = new System.Drawing.Size(150, 20);
            this.textNewPassword.TabIndex = 4;
            this.textNewPassword.UseSystemPasswordChar = true;
            this.textNewPassword.Visible = false;
            this.textNewPassword.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // textConfirmPassword
            // 
            this.textConfirmPassword.Location = new System.Drawing.Point(198, 145);
            this.textConfirmPassword.MaxLength = 100;
            this.textConfirmPassword.Name = "textConfirmPassword";
            this.textConfirmPassword.Size = new System.Drawing.Size(150, 20);
            this.textConfirmPassword.TabIndex = 5;
            this.textConfirmPassword.UseSystemPasswordChar = true;
            this.textConfirmPassword.Visible = false;
            this.textConfirmPassword.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // pictureboxHiddenConfirmPassword
            // 
            this.pictureboxHiddenConfirmPassword.BackgroundImage = global::Elmerio.OptiClient.ServletServices.Properties.Resources.HiddenPassword;
            this.pictureboxHiddenConfirmPassword.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureboxHiddenConfirmPassword.Location = new System.Drawing.Point(332, 151);
            this.pictureboxHiddenConfirmPassword.Name = "pictureboxHiddenConfirmPassword";
            this.pictureboxHiddenConfirmPassword.Size = new System.Drawing.Size(11, 8);
            this.pictureboxHiddenConfirmPassword.TabIndex = 19;
            this.pictureboxHiddenConfirmPassword.TabStop = false;
            this.pictureboxHiddenConfirmPassword.Visible = false;
            this.pictureboxHiddenConfirmPassword.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textNewPassword_ToogleConfirmPasswordVisibility);
            // 
            // pictureboxShownConfirmPassword
            // 
            this.pictureboxShownConfirmPassword.BackgroundImage = global::Elmerio.OptiClient.ServletServices.Properties.Resources.ShownPassword;
            this.pictureboxShownConfirmPassword.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureboxShownConfirmPassword.Location = new System.Drawing.Point(332, 150);
            this.pictureboxShownConfirmPassword.Name = "pictureboxShownConfirmPassword";
            this.pictureboxShownConfirmPassword.Size = new System.Drawing.Size(11, 9);
            this.pictureboxShownConfirmPassword.TabIndex = 20;
            this.pictureboxShownConfirmPassword.TabStop = false;
            this.pictureboxShownConfirmPassword.Visible = false;
            this.pictureboxShownConfirmPassword.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textNewPassword_ToogleConfirmPasswordVisibility);
            // 
            // comboboxUserId
            // 
            this.comboboxUserId.Cursor = System.Windows.Forms.Cursors.Default;
            this.comboboxUserId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboboxUserId.Location = new System.Drawing.Point(198, 59);
            this.comboboxUserId.MaxDropDownItems = 16;
            this.comboboxUserId.MaxLength = 255;
            this.comboboxUserId.Name = "comboboxUserId";
            this.comboboxUserId.Size = new System.Drawing.Size(150, 21);
            this.comboboxUserId.TabIndex = 1;
            // 
            // checkboxSaveCredentials
            // 
            this.checkboxSaveCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkboxSaveCredentials.AutoSize = true;
            this.checkboxSaveCredentials.Location = new System.Drawing.Point(0, 3);
            this.checkboxSaveCredentials.Name = "checkboxSaveCredentials";
            this.checkboxSaveCredentials.Size = new System.Drawing.Size(106, 17);
            this.checkboxSaveCredentials.TabIndex = 21;
            this.checkboxSaveCredentials.Text = "Save Credentials";
            this.checkboxSaveCredentials.UseVisualStyleBackColor = true;
            this.checkboxSaveCredentials.Visible = false;
            // 
            // labelCurrentPassword
            // 
            this.labelCurrentPassword.Location = new System.Drawing.Point(24, 89);
            this.labelCurrentPassword.Name = "labelCurrentPassword";
            this.labelCurrentPassword.Size = new System.Drawing.Size(160, 20);
            this.labelCurrentPassword.TabIndex = 22;
            this.labelCurrentPassword.Text = "Aktuelles Kennwort:";
            this.labelCurrentPassword.Visible = false;
            // 
            // buttonResetPassword
            // 
            this.buttonResetPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonResetPassword.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Flat;
            this.buttonResetPassword.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonResetPassword.DragSize = new System.Drawing.Size(4, 4);
            this.buttonResetPassword.DropDownArrowColor = System.Drawing.Color.Black;
            this.buttonResetPassword.Location = new System.Drawing.Point(158, 2);
            this.buttonResetPassword.Name = "buttonResetPassword";
            this.buttonResetPassword.Size = new System.Drawing.Size(129, 24);
            this.buttonResetPassword.TabIndex = 23;
            this.buttonResetPassword.Text = "Reset Password";
            this.buttonResetPassword.Click += new System.EventHandler(this.buttonResetPassword_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.checkboxSaveCredentials);
            this.panelButtons.Controls.Add(this.buttonResetPassword);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(2, 218);
            this.panelButtons.MinimumSize = new System.Drawing.Size(415, 32);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(456, 32);
            this.panelButtons.TabIndex = 24;
            // 
            // UCCredentialsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.labelCurrentPassword);
            this.Controls.Add(this.comboboxUserId);
            this.Controls.Add(this.pictureboxShownConfirmPassword);
            this.Controls.Add(this.pictureboxHiddenConfirmPassword);
            this.Controls.Add(this.labelConfirmPassword);
            this.Controls.Add(this.labelNewPassword);
            this.Controls.Add(this.pictureboxHiddenNewPassword);
            this.Controls.Add(this.pictureboxShownNewPassword);
            this.Controls.Add(this.pictureboxShownPassword);
            this.Controls.Add(this.pictureboxHiddenPassword);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.labelUserId);
            this.Controls.Add(this.textNewPassword);
            this.Controls.Add(this.textConfirmPassword);
            this.MinimumSize = new System.Drawing.Size(460, 160);
            this.Name = "UCCredentialsDialog";
            this.ShowInTaskbar = true;
            this.Size = new System.Drawing.Size(460, 252);
            this.Sizeable = true;
            this.Text = "UC Credentials";
            this.Load += new System.EventHandler(this.DialogCredentialsDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxHiddenPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxShownPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxShownNewPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxHiddenNewPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxHiddenConfirmPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxShownConfirmPassword)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
