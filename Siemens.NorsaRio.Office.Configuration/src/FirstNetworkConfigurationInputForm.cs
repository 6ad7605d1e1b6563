/*
 * Collects the settings for a first-time server connection: host, port, user ID and password, plus
 * switches for Windows authentication, SSO and HTTPS. Each text field's TextChanged handler
 * records that its field was edited, then calls checkIfAllNeededInputIsAvailable. That method
 * enables Apply once all four fields have been edited or SSO is checked. Apply runs verifyErrors
 * and builds the OpenSOANetworkAccessData only when no field is reported empty; the caller reads
 * it through getOpenSOANetworkAccessData after the dialog closes with OK. Cancel consults the
 * registry and may ask a yes/no question before closing with Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using PridaLor.Logger;
using Siemens.NorsaRio.Office.Common;
using Siemens.NorsaRio.Office.Resources;

namespace Siemens.NorsaRio.Office.Configuration
{
    public partial class FirstNetworkConfigurationInputForm : System.Windows.Forms.Form
    {
        private LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Each flag becomes true on the first TextChanged of its field and is reset only by init,
        /// so clearing a field later does not disable Apply again; empty fields are caught by
        /// verifyErrors on click instead.
        /// </summary>
        private bool userID_textChanged;
        private bool host_textChanged;
        private bool port_textChanged;
        private bool password_textChanged;

        /// <summary>
        /// Stays null until a click on Apply passes validation; getOpenSOANetworkAccessData hands
        /// it out as is.
        /// </summary>
        private OpenSOANetworkAccessData openSOANetworkAccessData;

        public FirstNetworkConfigurationInputForm()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            try
            {
                // init runs before InitializeComponent so the thread's UI culture is already set
                // when ApplyResources loads the localized texts and layout. Apply starts disabled
                // until the TextChanged and CheckedChanged handlers enable it.
                init();
                InitializeComponent();
                Common.Util.ResetControlToCulture(this, Common.Util.OutlookUILang);
                button_apply.Enabled=false;
                log.verbose("FirstNetworkConfigurationInputForm created");
            }
            catch (Exception e)
            {
                log.error("constructor exception FirstNetworkConfigurationInputForm-1 {0}", e);
            }
        }

        public FirstNetworkConfigurationInputForm(string hostPar, int portPar, bool winAuth, bool useSSO, bool useHttps)
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            try
            {
                init();
                InitializeComponent();
                Common.Util.ResetControlToCulture(this, Common.Util.OutlookUILang);
                button_apply.Enabled=false;
                // The handlers are already wired here, so these assignments trigger them. When the
                // text changes, host and port mark their flags. A checked SSO box enables Apply at
                // once, and a checked HTTPS box rewrites the host and port set just above. User ID
                // and password are not prefilled, so without SSO their flags stay false until the
                // user edits both.
                this.textBox_host.Text = hostPar;
                this.maskedTextBox_Port.Text = portPar.ToString();
                this.checkBox_UseWinAuth.Checked = winAuth;
                this.checkBox_UseSSO.Checked = useSSO;
                this.checkBox_UseHttps.Checked = useHttps;
                log.verbose("FirstNetworkConfigurationInputForm created");
            }
            catch (Exception e)
            {
                log.error("constructor exception FirstNetworkConfigurationInputForm-2 {0}", e);
            }
        }

        private void init(){
            try
            {
                this.Icon = AddinResources.oc;
                System.Threading.Thread.CurrentThread.CurrentUICulture = Siemens.NorsaRio.Office.Common.Util.OutlookUILang;

                userID_textChanged = false;
                host_textChanged = false;
                port_textChanged = false;
                password_textChanged = false;
            }
            catch (Exception e)
            {
                log.error("{0}", e);
            }
        }

        private void firstNetworkConfigurationInputForm_Load(object sender, EventArgs e)
        {
        }

        private void button_cancel_click(object sender, System.EventArgs e)
        {
            log.debug("button_cancel_click");

            //ask the user for the permission to dismiss the network configuration dialog
            //ask only if before we didn't have the permission saved in the registry
            bool permission = RegistryWrapper.GetValueForSystem("Software\\PridaLor\\OutlookExtensions", "NetworkConfigurationDismissed", "", RegistryView.Registry32).ToString() == "1" ? true : false;

            // The machine-wide value in the 32-bit registry view is read first, and the user's
            // value only if that is not "1"; any other string means the question is asked.
            if (!permission)
                permission = RegistryWrapper.GetValueForUser("Software\\PridaLor\\OutlookExtensions", "NetworkConfigurationDismissed", "", RegistryView.Default).ToString() == "1" ? true : false;

            if (!permission)
            {
                // Only a No answer writes "1" under the user's key, so later cancels close without
                // asking. A Yes answer stores nothing and the question comes back next time.
                if (DialogResult.No == MessageBox.Show(this, AddinResources.DismissNetworkConfigQuestion, AddinResources.NetworkConfiguration, MessageBoxButtons.YesNo))
                    RegistryWrapper.SetValueForUser("Software\\PridaLor\\OutlookExtensions", "NetworkConfigurationDismissed", "1", RegistryValueKind.String, RegistryView.Default);
            }

            // The dialog closes with Cancel whatever the answer was. Escape also lands here
            // because this button is the form's CancelButton.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Visible = false;
            this.Close();
        }

        private void button_apply_click(object sender, System.EventArgs e)
        {
            log.debug("button_apply_click");

            // An empty result means every required field is filled. Otherwise the form stays open
            // and openSOANetworkAccessData keeps its previous value.
            string errorString =  verifyErrors();
            if (!String.IsNullOrEmpty(errorString))
            {
                MessageBox.Show(AddinResources.ConfigErrors+"\n"+errorString+"\n\n"+AddinResources.ConfigCheckEntries, AddinResources.MessageBoxCaptionProblem, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The port is passed on as the masked box's text, not as a number.
            openSOANetworkAccessData = new OpenSOANetworkAccessData(
                textBox_userID.Text,
                textBox_password.Text,
                textBox_host.Text,
                maskedTextBox_Port.Text,
                this.checkBox_UseWinAuth.Checked,
                this.checkBox_UseSSO.Checked,
                this.checkBox_UseHttps.Checked);
            log.verbose("{0}", openSOANetworkAccessData);

            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Every call first hides all four error icons. It then shows the icon of each empty
        /// required field and appends one "\n"-prefixed message for it. Example: with SSO off, user
        /// ID and password filled, host empty and port "7789", the result is "\n" +
        /// ConfigErrorHostEmpty and only the host icon is visible. With SSO checked, user ID and
        /// password are not checked at all.
        /// </summary>
        private string verifyErrors()
        {
            string ret = "";
            this.pictureBox_userID.Image = AddinResources.error;
            this.pictureBox_password.Image = AddinResources.error;
            this.pictureBox_host.Image = AddinResources.error;
            this.pictureBox_portNumber.Image = AddinResources.error;

            this.pictureBox_userID.Visible = false;
            this.pictureBox_password.Visible = false;
            this.pictureBox_host.Visible = false;
            this.pictureBox_portNumber.Visible = false;

            if(!this.checkBox_UseSSO.Checked)
            {
                if (String.IsNullOrEmpty(textBox_userID.Text))
                {
                    ret = ret + "\n" + AddinResources.ConfigCheckEntries;
                    this.pictureBox_userID.Visible = true;
                }
                if (String.IsNullOrEmpty(textBox_password.Text))
                {
                    ret = ret + "\n" + AddinResources.ConfigErrorPasswordEmpty;
                    this.pictureBox_password.Visible = true;
                }
            }
            if (String.IsNullOrEmpty(textBox_host.Text))
            {
                ret = ret + "\n" + AddinResources.ConfigErrorHostEmpty;
                this.pictureBox_host.Visible = true;
            }
            if (String.IsNullOrEmpty(this.maskedTextBox_Port.Text))
            {
                ret = ret + "\n" + AddinResources.ConfigErrorPortEmpty;
                this.pictureBox_portNumber.Visible = true;
            }

            return ret;
        }

        private void textBox_userID_textChanged(object sender, System.EventArgs e)
        {
            userID_textChanged = true;
            checkIfAllNeededInputIsAvailable();
        }

        private void textBox_host_textChanged(object sender, System.EventArgs e)
        {
            host_textChanged = true;
            checkIfAllNeededInputIsAvailable();
        }

        private void textBox_port_textChanged(object sender, System.EventArgs e)
        {
            port_textChanged = true;
            checkIfAllNeededInputIsAvailable();
        }

        private void textBox_password_textChanged(object sender, System.EventArgs e)
        {
            password_textChanged = true;
            checkIfAllNeededInputIsAvailable();
        }

        private void checkBox_UseWinAuth_CheckedChanged(object sender, System.EventArgs e)
        {
            // Checking Windows authentication greys out SSO, and checking SSO greys out Windows
            // authentication, so the UI never lets both be switched on together.
            checkBox_UseSSO.Enabled = !this.checkBox_UseWinAuth.Checked;
        }

        /// <summary>
        /// This method only ever enables Apply, never disables it. Once on, Apply stays on even if
        /// SSO is unchecked or a field is cleared.
        /// </summary>
        private void checkIfAllNeededInputIsAvailable()
        {
            //the button should be either enabled by using SSO (no input required) or by inputting all needed data
            if ((userID_textChanged && host_textChanged && port_textChanged && password_textChanged) || this.checkBox_UseSSO.Checked)
            {
                button_apply.Enabled = true;
                log.verbose("Not all input was provided. Disabled apply button.");
            }
        }

        /// <summary>
        /// Non-null only after Apply passed validation and the dialog closed with OK.
        /// </summary>
        public OpenSOANetworkAccessData getOpenSOANetworkAccessData()
        {
            return openSOANetworkAccessData;
        }

        private void checkBox_UseSSO_CheckedChanged(object sender, EventArgs e)
        {
            // Checking SSO disables the credential fields and Windows authentication, and the
            // input check then enables Apply immediately.
            this.textBox_userID.Enabled = this.textBox_password.Enabled = this.checkBox_UseWinAuth.Enabled = !this.checkBox_UseSSO.Checked;
            checkIfAllNeededInputIsAvailable();
        }

        private void checkBox_UseHttps_CheckedChanged(object sender, EventArgs e)
        {
            string hostname = this.textBox_host.Text;
            string portnumber = this.maskedTextBox_Port.Text;
            if (this.checkBox_UseHttps.Checked)
            {
                this.textBox_host.Text = hostname.Replace("http://", "https://");
                if (string.Compare(portnumber, "7789") == 0 || string.Compare(portnumber,"8443") == 0)
                    this.maskedTextBox_Port.Text = portnumber.Replace("7789", "8443");
            }
            else
            {
                this.textBox_host.Text = hostname.Replace("https://", "http://");
                if (string.Compare(portnumber, "7789") == 0 || string.Compare(portnumber, "8443") == 0)
                    this.maskedTextBox_Port.Text = portnumber.Replace("8443", "7789");
            }
        }

        /// <summary>
        /// Control characters such as Backspace stay allowed so the field can still be edited. Any
        /// other non-digit key is swallowed by setting Handled.
        /// </summary>
        private void maskedTextBox_Port_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Prevent user from entering not digit chararcters in the port text box
            e.Handled = !Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar);
        }       
    }
}
