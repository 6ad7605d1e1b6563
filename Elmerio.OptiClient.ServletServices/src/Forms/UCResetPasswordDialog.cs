/*
 * Implements a dialog that asks for an email address and posts it to the server's password-reset
 * endpoint. The designer builds the controls with the reset button disabled; each text change
 * validates the address and enables the button only for a parseable one. Clicking the button
 * builds the URL from the stored logon parameters, sends a JSON body with a blocking HTTP call,
 * and then closes the dialog with OK. Failures along the request path are only traced, so the
 * caller sees OK whether or not the server accepted the request.
 */
#region Using Directives

using System;
using System.Net.Http;
using System.Windows.Forms;
using System.Net.Mail;
using Siemens.Symphonia.Services;
using Siemens.OptiClient.Forms;
using Siemens.Runtime;

using Elmerio.OptiClient.ServletServices.Provider;
using System.Net.Http.Headers;
using Elmerio.OptiClient.ServletServices.MSGraphConnector;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Uri = System.Uri;

#endregion

namespace Elmerio.OptiClient.ServletServices.Forms
{
    /// <summary>
    /// UCResetPasswordDialog Form
    /// </summary>
    public partial class UCResetPasswordDialog : Dialog
    {
        #region Class Members

        /// <summary>
        /// Class Members
        /// </summary>
        private Elmerio.OptiClient.ServletServices.Provider.Trace Trace = new Trace("RPASD");


        /// <summary>
        /// Supplies the scheme, server and port for the reset URL; read only when the request is
        /// sent.
        /// </summary>
        LogonParameters _logonParameters = null;

        /// <summary>
        /// Static readonly, so each text is looked up once per type and then copied onto the
        /// controls in the constructor, replacing the designer's literal texts.
        /// </summary>
        private static readonly string l_sLabelTitleText = Lng.GetString(nameof(UCResetPasswordDialog), "LabelTitle.Text", @"Please fill in your email address to request a password reset.");
        private static readonly string l_sEmailText = Lng.GetString(nameof(UCResetPasswordDialog), "Email.Text", @"Email");
        private static readonly string l_sButtonResetMyPasswordText = Lng.GetString(nameof(UCResetPasswordDialog), "ButtonResetMyPassword.Text", @"Reset my password");
        private static readonly string l_sButtonCancelText = Lng.GetString(nameof(UCResetPasswordDialog), "ButtonCancel.Text", @"Cancel");

        /// <summary>
        /// Shown in labelWarning by textEmail_TextChanged whenever the typed text does not parse as
        /// an address.
        /// </summary>
        private static readonly string l_sInvalidEmail = Lng.GetString(nameof(UCResetPasswordDialog), "msgBoxErrorInvalid_Email.Text", @"The email address is invalid.");

        #endregion  //  Class Members

        #region Construction

        /// <summary>
        /// Create an instance of the UCResetPasswordDialog class.
        /// </summary>
        public UCResetPasswordDialog(LogonParameters logonParameters)
        {
            // Kept for SendRequestAsync, which builds the endpoint URL when the user clicks the
            // reset button.
            _logonParameters = logonParameters;

            InitializeComponent();
            labelTitle.Text = l_sLabelTitleText;
            labelEmail.Text = l_sEmailText;

            buttonResetPassword.Text = l_sButtonResetMyPasswordText;
            buttonCancel.Text = l_sButtonCancelText;

            // The dialog's caption reuses the reset button's text.
            this.Text = l_sButtonResetMyPasswordText;

        }//UCResetPasswordDialog

        #endregion //construction
        #region Event Handlers

        /// <summary>
        /// Reset password button click function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonResetPassword_Click(object sender, EventArgs e)
        {
            try
            {
                // The returned task is not awaited, but ExecuteHttpRequest blocks on the send, so
                // the HTTP exchange finishes before Close runs; an exception thrown inside the
                // async method is stored in that task and does not reach this catch.
                this.SendRequestAsync();

                this.Close(DialogResult.OK);

            }
            catch (Exception ex)
            {
                if (Trace.Active)
                    Trace.TW("Exception - " + ex.Message);
            }
        }//buttonResetPassword_Click

        /// <summary>
        /// email validation function
        /// </summary>
        /// <param name="emailaddress"></param>
        /// <returns></returns>
        bool IsValidEmail(string emailaddress)
        {
            try
            {
                MailAddress m = new MailAddress(emailaddress);

                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }//IsValidEmail

        private async Task SendRequestAsync()
        {
            string requestParams = textEmail.Text;

            Uri uri = new Uri((_logonParameters.UseHttps ? "https" : "http") + @"://" + _logonParameters.Server + @":" + _logonParameters.Port.ToString() + @"/ixdefen-servlets/user/password/reset");


            await SendRequestToUC(uri, HttpMethod.Post, requestParams);
        }


        private async Task<ResponseResult> SendRequestToUC(Uri url, HttpMethod method, string content = null)
        {
            if (Trace.Active)
                Trace.TW("SendRequestToUC", "Enter");

            HttpResponseMessage resp = null;
            ResponseResult response = new ResponseResult();
            try
            {
                // ExecuteHttpRequest returns null when its send fails; reading StatusCode then
                // throws, the catch below traces it, and the ResponseResult comes back with its
                // default values.
                resp = ExecuteHttpRequest(resp, url, method, content);
                response.StatusCode = resp.StatusCode;
                if (Trace.Active)
                    Trace.TW("SendRequestToUC - result.StatusCode - " + response.StatusCode.ToString());

                response.Headers = resp.Headers;
                // Only the body read is awaited here; the request itself has already completed
                // synchronously.
                response.Content = await resp.Content.ReadAsStringAsync();


            }
            catch (Exception ex)
            {
                if (Trace.Active)
                    Trace.TW("SendRequestToUC - Error message - " + ex.Message);
            }

            if (Trace.Active)
                Trace.TW("SendRequestToUC", "Leave");

            return response;
        }

        private HttpResponseMessage ExecuteHttpRequest(HttpResponseMessage respMessage, Uri url, HttpMethod method, string content)
        {
            if (Trace.Active)
                Trace.TW("ExecuteHttpRequest", "Enter");

            // A new HttpClient is created for every request.
            HttpClient client = new HttpClient();

            HttpRequestMessage req = null;
            StringContent stringContent = null;

            try
            {
                req = new HttpRequestMessage(method, url);

                req.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));


                string jsonp = JsonConvert.SerializeObject(new
                {
                    data = content
                });

                stringContent = new StringContent(jsonp, System.Text.Encoding.UTF8, "application/json");
                req.Content = stringContent;

                // Adds a Prefer header asking for return=representation alongside the JSON Accept
                // header set above.
                req.Headers.Add("Prefer", "return=representation");

                // Result blocks the calling UI thread until the response arrives; failures surface
                // as an AggregateException, which the catch below traces before the method returns
                // the respMessage argument unchanged.
                respMessage = client.SendAsync(req).Result;


            }
            catch (Exception ex)
            {
                if (Trace.Active)
                    Trace.TW("Error - " + ex.Message);

            }
            finally
            {
                // Request and content are disposed once the send is over, while the response stays
                // open so the caller can still read its body.
                if (stringContent != null)
                {
                    stringContent.Dispose();
                }

                if (req != null)
                {
                    req.Dispose();
                }
            }

            if (Trace.Active)
                Trace.TW("ExecuteHttpRequest", "Leave");


            return respMessage;
        }


        /// <summary>
        /// Cancel button click function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            if (Trace.Active)
                Trace.TW("UCCredentialsDialog: user clicked on cancel");

            this.Close(DialogResult.Cancel);
        }//ButtonCancel_Click

        /// <summary>
        /// Key press event function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Enter triggers the reset only when the box is non-empty; it checks emptiness alone,
            // not the address format that decides whether the button is enabled.
            if (e.KeyCode == Keys.Return && !String.IsNullOrEmpty(textEmail.Text))
            {
                this.buttonResetPassword_Click(buttonResetPassword, System.EventArgs.Empty);

            }
        }//OnKeyDown

        /// <summary>
        /// on dialog load evnt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DialogCredentialsDialog_Load(object sender, EventArgs e)
        {
            //set focus  on  email text box on load 
            textEmail.Focus();
        }//DialogCredentialsDialog_Load

        /// <summary>
        /// email text changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textEmail_TextChanged(object sender, EventArgs e)
        {
            //set label visibility
            labelWarning.Visible = false;

            // Every edit hides the warning first, so it reappears only while the current text is
            // invalid.
            if (String.IsNullOrEmpty(textEmail.Text))
            {
                //set the reset button state 
                buttonResetPassword.Enabled = false;


            }
            else
            {

                if (!IsValidEmail(textEmail.Text))
                {
                    // An unparseable address shows the warning and keeps the button disabled until
                    // a later edit parses.
                    labelWarning.Text = l_sInvalidEmail;
                    labelWarning.Visible = true;
                    buttonResetPassword.Enabled = false;


                }
                else
                {
                    // Only a non-empty text that MailAddress accepts enables the reset button.
                    buttonResetPassword.Enabled = true;


                }
            }


        }//textEmail_TextChanged

        #endregion // Event Handlers

        #region Dispose

        /// <summary>
        /// Releases all resources used by this instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container only on an explicit Dispose, then lets
            // the base dialog clean up its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }//Dispose

        #endregion //dispose
       
    }//class UCResetPasswordDialog 
}//namespace Elmerio.OptiClient.ServletServices.Forms
