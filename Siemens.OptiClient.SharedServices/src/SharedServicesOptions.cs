/*
 * Edits the connection settings (login, password, single sign-on, server, port and HTTPS) as an
 * option page, backed by a SharedServicesParameters object. The constructor copies the stored
 * Connection values into the widgets and records the starting user id and password. RuntimeChanged
 * then either locks the page for runtime use or, when not at runtime, derives server, HTTPS and
 * port from the Credentials values. ValidateChanges flags empty fields and, at runtime, raises the
 * restart event when the credentials differ from the last accepted ones. ApplyChanges writes the
 * widgets back, encrypting the password and mirroring port, HTTPS and URL into Credentials.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Siemens.Runtime;

using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.SharedServices.Params;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.SharedServices.Options;

namespace Siemens.OptiClient.SharedServices
{
	/// <summary>
	/// Администрирование параметров сервера.
	/// </summary>
	public class SharedServicesOptions : OptionControl
	{
		#region Language

		static readonly string l_sErrorWrongPassword = Lng.GetString("SharedServicesOptions", "errorWrongPassword.Text", "Die Kennwortwiederholung ist fehlerhaft.");		
		static readonly string l_sErrorEmptyUserId = Lng.GetString("SharedServicesOptions", "errorEmptyUserId.Text", "The User Id is empty.");
        static readonly string l_sErrorWrongServer = Lng.GetString("SharedServicesOptions", "errorWrongServer.Text", "The server configuration is missing.");
		static readonly string l_sInformationChangePassword = Lng.GetString("SharedServicesOptions", "informationChangePassword.Text", "You must change the password of the Basic Communication Provider configuration.");
		static readonly string l_sErrorEmptyPassword = Lng.GetString("SharedServicesOptions", "errorEmptyPassword.Text", "The Password is empty.");
        static readonly string l_sChangePassword = Lng.GetString("SharedServicesOptions", "ChangePassword.Text", "Change Password is not available!");
        static readonly string l_sErrorWrongPort = Lng.GetString("SharedServicesOptions", "errorWrongPort.Text", "The port configuration is missing.");

		#endregion

		/// <summary>
		/// Вызывается при изменении учётных данных пользователя.
		/// </summary>
		[EventPublication("sharedservices://Provider/Restart")]
		public event EventHandler onSharedServicesProviderPasswordChanged;

		/// <summary>
		/// Windows Forms Component.
		/// </summary>
		private IContainer components;

		private ErrorProvider errorProvtextBoxServer;
		private ErrorProvider errorProvtextBoxPort;
		private ErrorProvider errorProvtextBoxUserId;
		private ErrorProvider errorProvtextBoxPassword;

		/// <summary>
		/// Set when the user id box is entered; no shown method reads it.
		/// </summary>
		private string m_sUserId;
				
        /// <summary>
        /// Stored parameters shared by every handler: widgets load from it, and ApplyChanges writes
        /// back to its Connection and Credentials.
        /// </summary>
        SharedServicesParameters m_SharedServicesparametersParameters; 

		/// <summary>
		/// Passed on unchanged to ChangePasswordDialog in buttonChangePassword_Click.
		/// </summary>
		private Params.Credentials paramCredentials = null;
		private Params.Connection paramConnection = null;

		private Siemens.OptiClient.Forms.Frame groupBoxLogin;
		private Siemens.OptiClient.Forms.Button buttonChangePassword;
		private Siemens.OptiClient.Forms.Checkbox checkboxSSO;
		private Siemens.OptiClient.Forms.Textbox textBoxPassword;
		private Siemens.OptiClient.Forms.Label labelPassword;
		private Siemens.OptiClient.Forms.Textbox textBoxUserId;
		private Siemens.OptiClient.Forms.Label labelUserId;
		private Siemens.OptiClient.Forms.Frame groupBoxServer;
		private Siemens.OptiClient.Forms.Checkbox checkBoxHttps;
		private Siemens.OptiClient.Forms.Textbox textBoxPort;
		private Siemens.OptiClient.Forms.Textbox textBoxServer;
		private Siemens.OptiClient.Forms.Label labelPort;
		private Siemens.OptiClient.Forms.Label labelServer;
		private Siemens.OptiClient.Forms.Frame groupBoxContacts;
		private Siemens.OptiClient.Forms.Button buttonClearCache;
		/// <summary>
		/// Last accepted user id; ValidateChanges compares the box with it to decide whether the
		/// credentials changed.
		/// </summary>
		private string old_user;
		private System.Windows.Forms.PictureBox pictureboxShownPassword;
		private System.Windows.Forms.PictureBox pictureboxHiddenPassword;
		/// <summary>
		/// Last accepted password text, used with old_user in the same comparison.
		/// </summary>
		private string old_password;
		/// <summary>
		/// False while the password box holds the stored decrypted password; true once the first
		/// focus has cleared it for fresh input.
		/// </summary>
		private bool bPasswordChanged;

		/// <summary>
		/// Initializes a new instance of the <see cref="SharedServicesOptions"/> class.
		/// </summary>
        /// <param name="SharedServicesparametersParameters">The stored shared services parameters.</param>
		/// <param name="m_paramCredentials">The credentials parameters.</param>
		/// <param name="m_paramConnection">The connection parameters.</param>
        public SharedServicesOptions(SharedServicesParameters SharedServicesparametersParameters, 
            Params.Credentials m_paramCredentials,
            Params.Connection m_paramConnection)
		{
			InitializeComponent();

			// The live Change Password availability check is hooked up only outside runtime; at
			// runtime RuntimeChanged sets the button state once.
			if (!Runtime)
			{
				textBoxUserId.TextChanged += new EventHandler(textBoxUserId_TextChanged);
			}

            // Copy stored info into widgets
            m_SharedServicesparametersParameters = SharedServicesparametersParameters;

            // Password is already encrypted upon load.  Decrypt it here.
            textBoxPassword.Text = m_SharedServicesparametersParameters.Connection.PasswordDecrypt;
            textBoxServer.Text = m_SharedServicesparametersParameters.Connection.Server;
            textBoxPort.Text = m_SharedServicesparametersParameters.Connection.Port.ToString();
            textBoxUserId.Text = m_SharedServicesparametersParameters.Connection.Userid;
            checkBoxHttps.Checked = m_SharedServicesparametersParameters.Connection.UseHttps;
            checkboxSSO.Checked = m_SharedServicesparametersParameters.Connection.SingleSignOn;
			
			DialogMode = OptionDialogMode.UserOption;

			// Baseline for ValidateChanges: the restart event fires only if the user id or
			// password later differs from these.
			old_user = textBoxUserId.Text;
			old_password = textBoxPassword.Text;
			RuntimeChanged += new EventHandler(SharedServicesOptions_RuntimeChanged);

			// Registers the instance with the event broker, which sees the
			// EventPublication-attributed event declared above.
			EventBroker.EventInspector.Register(this);

			paramCredentials = m_paramCredentials;
			paramConnection = m_paramConnection;
			bPasswordChanged = false;
            // Stays disabled until the switch to runtime enables it in
            // SharedServicesOptions_RuntimeChanged.
            buttonClearCache.Enabled = false;
		}

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.groupBoxLogin = new Siemens.OptiClient.Forms.Frame();
            this.pictureboxHiddenPassword = new System.Windows.Forms.PictureBox();
            this.pictureboxShownPassword = new System.Windows.Forms.PictureBox();
            this.buttonChangePassword = new Siemens.OptiClient.Forms.Button();
            this.checkboxSSO = new Siemens.OptiClient.Forms.Checkbox();
            this.textBoxPassword = new Siemens.OptiClient.Forms.Textbox();
            this.labelPassword = new Siemens.OptiClient.Forms.Label();
            this.textBoxUserId = new Siemens.OptiClient.Forms.Textbox();
            this.labelUserId = new Siemens.OptiClient.Forms.Label();
            this.groupBoxServer = new Siemens.OptiClient.Forms.Frame();
            this.checkBoxHttps = new Siemens.OptiClient.Forms.Checkbox();
            this.textBoxPort = new Siemens.OptiClient.Forms.Textbox();
            this.textBoxServer = new Siemens.OptiClient.Forms.Textbox();
            this.labelPort = new Siemens.OptiClient.Forms.Label();
            this.labelServer = new Siemens.OptiClient.Forms.Label();
            this.groupBoxContacts = new Siemens.OptiClient.Forms.Frame();
            this.buttonClearCache = new Siemens.OptiClient.Forms.Button();
            this.groupBoxLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxHiddenPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxShownPassword)).BeginInit();
            this.groupBoxServer.SuspendLayout();
            this.groupBoxContacts.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxLogin
            // 
            this.groupBoxLogin.Controls.Add(this.pictureboxHiddenPassword);
            this.groupBoxLogin.Controls.Add(this.pictureboxShownPassword);
            this.groupBoxLogin.Controls.Add(this.buttonChangePassword);
            this.groupBoxLogin.Controls.Add(this.checkboxSSO);
            this.groupBoxLogin.Controls.Add(this.textBoxPassword);
            this.groupBoxLogin.Controls.Add(this.labelPassword);
            this.groupBoxLogin.Controls.Add(this.textBoxUserId);
            this.groupBoxLogin.Controls.Add(this.labelUserId);
            this.groupBoxLogin.Location = new System.Drawing.Point(4, 4);
            this.groupBoxLogin.Name = "groupBoxLogin";
            this.groupBoxLogin.Size = new System.Drawing.Size(468, 113);
            this.groupBoxLogin.TabIndex = 0;
            this.groupBoxLogin.TabStop = false;
            this.groupBoxLogin.Text = "Login Parameters";
            // 
            // pictureboxHiddenPassword
            // 
            this.pictureboxHiddenPassword.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureboxHiddenPassword.Image = global::Siemens.OptiClient.Forms.OptiClientSchema.LoadImage("hiddenPassword");
            this.pictureboxHiddenPassword.Location = new System.Drawing.Point(307, 82);
            this.pictureboxHiddenPassword.Name = "pictureboxHiddenPassword";
            this.pictureboxHiddenPassword.Size = new System.Drawing.Size(12, 8);
            this.pictureboxHiddenPassword.TabIndex = 7;
            this.pictureboxHiddenPassword.TabStop = false;
            this.pictureboxHiddenPassword.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxPassword_TooglePasswordVisibility);
            // 
            // pictureboxShownPassword
            // 
            this.pictureboxShownPassword.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureboxShownPassword.Image = global::Siemens.OptiClient.Forms.OptiClientSchema.LoadImage("shownPassword");
            this.pictureboxShownPassword.Location = new System.Drawing.Point(307, 81);
            this.pictureboxShownPassword.Name = "pictureboxShownPassword";
            this.pictureboxShownPassword.Size = new System.Drawing.Size(12, 8);
            this.pictureboxShownPassword.TabIndex = 6;
            this.pictureboxShownPassword.TabStop = false;
            this.pictureboxShownPassword.Visible = false;
            this.pictureboxShownPassword.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxPassword_TooglePasswordVisibility);
            // 
            // buttonChangePassword
            // 
            this.buttonChangePassword.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Tab_Style;
            this.buttonChangePassword.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonChangePassword.DragSize = new System.Drawing.Size(4, 4);
            this.buttonChangePassword.DropDownArrowColor = System.Drawing.Color.Black;
            this.buttonChangePassword.Location = new System.Drawing.Point(329, 74);
            this.buttonChangePassword.Name = "buttonChangePassword";
            this.buttonChangePassword.Size = new System.Drawing.Size(134, 24);
            this.buttonChangePassword.TabIndex = 0;
            this.buttonChangePassword.Text = "Change Password...";
            this.buttonChangePassword.Click += new System.EventHandler(this.buttonChangePassword_Click);
            // 
            // checkboxSSO
            // 
            this.checkboxSSO.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkboxSSO.Location = new System.Drawing.Point(10, 17);
            this.checkboxSSO.Name = "checkboxSSO";
            this.checkboxSSO.Size = new System.Drawing.Size(451, 28);
            this.checkboxSSO.TabIndex = 1;
            this.checkboxSSO.Text = "Use the Windows logon (SSO)";
            this.checkboxSSO.UseVisualStyleBackColor = false;
            this.checkboxSSO.CheckedChanged += new System.EventHandler(this.checkboxSSO_CheckedChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(173, 75);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(150, 20);
            this.textBoxPassword.TabIndex = 5;
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.GotFocus += new System.EventHandler(this.textBoxPassword_GotFocus);
            this.textBoxPassword.LostFocus += new System.EventHandler(this.textBoxPassword_LostFocus);
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(4, 70);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(155, 28);
            this.labelPassword.TabIndex = 4;
            this.labelPassword.Text = "Password:";
            // 
            // textBoxUserId
            // 
            this.textBoxUserId.Location = new System.Drawing.Point(173, 47);
            this.textBoxUserId.MaxLength = 255;
            this.textBoxUserId.Name = "textBoxUserId";
            this.textBoxUserId.Size = new System.Drawing.Size(150, 20);
            this.textBoxUserId.TabIndex = 3;
            this.textBoxUserId.Enter += new System.EventHandler(this.textBoxUserId_Enter);
            // 
            // labelUserId
            // 
            this.labelUserId.Location = new System.Drawing.Point(4, 42);
            this.labelUserId.Name = "labelUserId";
            this.labelUserId.Size = new System.Drawing.Size(155, 28);
            this.labelUserId.TabIndex = 2;
            this.labelUserId.Text = "Login:";
            // 
            // groupBoxServer
            // 
            this.groupBoxServer.Controls.Add(this.checkBoxHttps);
            this.groupBoxServer.Controls.Add(this.textBoxPort);
            this.groupBoxServer.Controls.Add(this.textBoxServer);
            this.groupBoxServer.Controls.Add(this.labelPort);
            this.groupBoxServer.Controls.Add(this.labelServer);
            this.groupBoxServer.Location = new System.Drawing.Point(4, 123);
            this.groupBoxServer.Name = "groupBoxServer";
            this.groupBoxServer.Size = new System.Drawing.Size(468, 116);
            this.groupBoxServer.TabIndex = 1;
            this.groupBoxServer.TabStop = false;
            this.groupBoxServer.Text = "Server Communication Parameters";
            // 
            // checkBoxHttps
            // 
            this.checkBoxHttps.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxHttps.Location = new System.Drawing.Point(11, 19);
            this.checkBoxHttps.Name = "checkBoxHttps";
            this.checkBoxHttps.Size = new System.Drawing.Size(303, 28);
            this.checkBoxHttps.TabIndex = 1;
            this.checkBoxHttps.Text = "Secure Communication over HTTPS";
            this.checkBoxHttps.UseVisualStyleBackColor = false;
            this.checkBoxHttps.CheckedChanged += new System.EventHandler(this.checkBoxHttps_CheckedChanged);
            // 
            // textBoxPort
            // 
            this.textBoxPort.CharacterRestriction = Siemens.Windows.Forms.CharacterRestrictions.NumericOnly;
            this.textBoxPort.Location = new System.Drawing.Point(173, 86);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(150, 20);
            this.textBoxPort.TabIndex = 5;
            // 
            // textBoxServer
            // 
            this.textBoxServer.Location = new System.Drawing.Point(173, 55);
            this.textBoxServer.MaxLength = 260;
            this.textBoxServer.Name = "textBoxServer";
            this.textBoxServer.Size = new System.Drawing.Size(150, 20);
            this.textBoxServer.TabIndex = 3;
            // 
            // labelPort
            // 
            this.labelPort.Location = new System.Drawing.Point(8, 81);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(150, 28);
            this.labelPort.TabIndex = 4;
            this.labelPort.Text = "Port:";
            // 
            // labelServer
            // 
            this.labelServer.Location = new System.Drawing.Point(8, 50);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new System.Drawing.Size(150, 28);
            this.labelServer.TabIndex = 2;
            this.labelServer.Text = "Server:";
            // 
            // groupBoxContacts
            // 
            this.groupBoxContacts.Controls.Add(this.buttonClearCache);
            this.groupBoxContacts.Location = new System.Drawing.Point(4, 245);
            this.groupBoxContacts.Name = "groupBoxContacts";
            this.groupBoxContacts.Size = new System.Drawing.Size(468, 55);
            this.groupBoxContacts.TabIndex = 2;
            this.groupBoxContacts.TabStop = false;
            this.groupBoxContacts.Text = "Contacts";
            this.groupBoxContacts.Visible = false;
            // 
            // buttonClearCache
            // 
            this.buttonClearCache.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Tab_Style;
            this.buttonClearCache.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonClearCache.DragSize = new System.Drawing.Size(4, 4);
            this.buttonClearCache.DropDownArrowColor = System.Drawing.Color.Black;
            this.buttonClearCache.Location = new System.Drawing.Point(326, 19);
            this.buttonClearCache.Name = "buttonClearCache";
            this.buttonClearCache.Size = new System.Drawing.Size(134, 24);
            this.buttonClearCache.TabIndex = 0;
            this.buttonClearCache.Text = "Clear Cache";
            this.buttonClearCache.Click += new System.EventHandler(this.buttonClearCache_Click);
            // 
            // SharedServicesOptions
            // 
            this.Controls.Add(this.groupBoxContacts);
            this.Controls.Add(this.groupBoxServer);
            this.Controls.Add(this.groupBoxLogin);
            this.EnabledMode = Siemens.OptiClient.Serialization.EnabledModes.RequiresOnline;
            this.HelpContextId = 63110;
            this.Name = "SharedServicesOptions";
            this.Size = new System.Drawing.Size(478, 308);
            this.Text = "Verbindung";
            this.VisibleChanged += new System.EventHandler(this.SharedServicesOptions_VisibleChanged);
            this.Controls.SetChildIndex(this.labelWarning, 0);
            this.Controls.SetChildIndex(this.labelAttention, 0);
            this.Controls.SetChildIndex(this.groupBoxLogin, 0);
            this.Controls.SetChildIndex(this.groupBoxServer, 0);
            this.Controls.SetChildIndex(this.groupBoxContacts, 0);
            this.groupBoxLogin.ResumeLayout(false);
            this.groupBoxLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxHiddenPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxShownPassword)).EndInit();
            this.groupBoxServer.ResumeLayout(false);
            this.groupBoxServer.PerformLayout();
            this.groupBoxContacts.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void SharedServicesOptions_VisibleChanged(object sender, EventArgs e)
		{
			// Each show or hide puts the box back into masked mode, so a revealed password never
			// stays visible.
			if (!textBoxPassword.UseSystemPasswordChar)
			{
				textBoxPassword.UseSystemPasswordChar = true;

				pictureboxShownPassword.Visible = false;
				pictureboxHiddenPassword.Visible = true;
			}

			// Restore password if password is alreday bean erased.
			if (string.IsNullOrEmpty(textBoxPassword.Text.Trim()))
			{
				// An emptied box is refilled from the stored password, and the flag is reset so
				// the next focus clears it again.
				textBoxPassword.Text = m_SharedServicesparametersParameters.Connection.PasswordDecrypt;
				bPasswordChanged = false;
			}
		}

		/// <summary>
		/// Запускается после перехода во время выполнения.
		/// </summary>
		/// <param name="sender">Источник события</param>
		/// <param name="e">Параметры события</param>
		private void SharedServicesOptions_RuntimeChanged( object sender, EventArgs e )
		{
			if( Runtime )
			{
				groupBoxServer.Enabled = false;

                // The Change Password button is not touched here; its state is decided just below.
                this.DisableAllInBoxLoginExceptPassword();

				// At runtime the button is enabled only for a non-empty stored user id with no
				// backslash that either has no '@' or ends with "@system". Example: "jdoe" enables
				// it, "jdoe@corp" and "dom\jdoe" disable it. This test is case-sensitive and
				// ignores AllowChangePassword and the SSO box, unlike textBoxUserId_TextChanged.
				if ((!string.IsNullOrEmpty(m_SharedServicesparametersParameters.Connection.Userid)) &&
					(m_SharedServicesparametersParameters.Connection.Userid.IndexOf('@') == -1 ||
					m_SharedServicesparametersParameters.Connection.Userid.EndsWith("@system")) &&
					m_SharedServicesparametersParameters.Connection.Userid.IndexOf('\\') == -1)
				{
					// Enable Change Password option
					buttonChangePassword.Enabled = true;
				}
				else
				{
					// Disable Change Password option
					buttonChangePassword.Enabled = false;
				}
                buttonClearCache.Enabled = true;
                // Unsubscribes itself, so the runtime setup runs only once.
                this.RuntimeChanged -= new EventHandler(SharedServicesOptions_RuntimeChanged);
            }
            else
            {
                // UseDefaultServer is set to true at the end of this block, so the derivation from
                // Credentials runs at most once.
                if (!m_SharedServicesparametersParameters.Credentials.UseDefaultServer)
                {
                    // Group 1 captures "http" or "https" and group 2 everything after "://"; the
                    // text is lowercased first, so the scheme comparison below is exact.
                    Match url = Regex.Match(m_SharedServicesparametersParameters.Credentials.RulesView.ToLowerInvariant().Trim(), @"(http(?:s|))://(.+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
                    if (url.Success)
                    {
                        // Spaces and slashes are stripped from both ends, so a trailing '/' in the
                        // view URL does not end up in the server name.
                        m_SharedServicesparametersParameters.Connection.Server = url.Groups[2].ToString().Trim(' ', '/');
                        if (url.Groups[1].ToString().Equals("https"))
                        {
                            m_SharedServicesparametersParameters.Connection.UseHttps = m_SharedServicesparametersParameters.Credentials.UseHttps = true;
                        }
                        else
                        {
                            m_SharedServicesparametersParameters.Connection.UseHttps = m_SharedServicesparametersParameters.Credentials.UseHttps = false;
                        }
                    }
                    else
                    {
                        // With no usable URL, the URL is rebuilt the other way, from the current
                        // HTTPS flag and server.
                        m_SharedServicesparametersParameters.Credentials.RulesView = (m_SharedServicesparametersParameters.Credentials.UseHttps ? "https" : "http") + "://" + m_SharedServicesparametersParameters.Connection.Server.Trim();
                    }
                    try
                    {
                        // int.Parse throws on null, empty, non-numeric or out-of-range text. Any
                        // such failure falls back to 8443 with HTTPS or 7789 without, and that
                        // value is written back to RulesPort.
                        m_SharedServicesparametersParameters.Connection.Port = int.Parse(m_SharedServicesparametersParameters.Credentials.RulesPort);
                    }
                    catch
                    {
                        m_SharedServicesparametersParameters.Connection.Port = m_SharedServicesparametersParameters.Credentials.UseHttps ? 8443 : 7789;
                        m_SharedServicesparametersParameters.Credentials.RulesPort = m_SharedServicesparametersParameters.Connection.Port.ToString();
                    }
                    m_SharedServicesparametersParameters.Credentials.UseDefaultServer = true;

                    // Password is already encrypted upon load.  Decrypt it here.
                    textBoxPassword.Text = m_SharedServicesparametersParameters.Connection.PasswordDecrypt;
                    // Reloads every widget, because the derivation above may have changed server,
                    // port and HTTPS.
                    textBoxServer.Text = m_SharedServicesparametersParameters.Connection.Server;
                    textBoxPort.Text = m_SharedServicesparametersParameters.Connection.Port.ToString();
                    textBoxUserId.Text = m_SharedServicesparametersParameters.Connection.Userid;
                    checkBoxHttps.Checked = m_SharedServicesparametersParameters.Connection.UseHttps;
                    checkboxSSO.Checked = m_SharedServicesparametersParameters.Connection.SingleSignOn;

                }
				
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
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
		/// Проверяет правильность заполнения дополнительных опций.
		/// </summary>
		/// <param name="validateInformation">Если значение свойства AddErrorMessage равно false, то вывод сообщения об ошибки не является необходимым. Если значение свойства SuppressMessages равно true, то отрисовку необходимо производить не стандартным образом. Если значение свойства ClearErrors равно true, то все сообщения об ошибках необходимо убрать.</param>
		public override void ValidateChanges( ValidateInformation validateInformation )
		{
			// Starts true only if the user id or password changed; any failed check below clears
			// it, so the restart event needs both a change and no errors.
			bool valid = textBoxUserId.Text != old_user || 
				textBoxPassword.Text != old_password;

			// With single sign-on, user id and password are not needed, so any earlier error marks
			// on them are cleared and their providers dropped.
			if (checkboxSSO.Checked)
			{
				//SSO Authentication
				if (errorProvtextBoxUserId != null)
				{
					errorProvtextBoxUserId.SetError(textBoxUserId, "");
					errorProvtextBoxUserId = null;
				}

				if (errorProvtextBoxPassword != null)
				{
					errorProvtextBoxPassword.SetError(textBoxPassword, "");
					errorProvtextBoxPassword = null;
				}
			}
			else
			{
				// Legacy Authentication
				if (textBoxUserId.Text.Trim() == String.Empty)
				{
					if (errorProvtextBoxUserId == null)
					{
						errorProvtextBoxUserId = new ErrorProvider();
					}
					errorProvtextBoxUserId.SetError(textBoxUserId, l_sErrorEmptyUserId);
					validateInformation.AddErrorMessage(l_sErrorEmptyUserId);
					// Each failing check takes focus in turn, so when several fields fail, the
					// last one checked (port) ends up focused.
					textBoxUserId.Focus();
					valid = false;
				}
				else if (errorProvtextBoxUserId != null)
				{
					errorProvtextBoxUserId.SetError(textBoxUserId, "");
					errorProvtextBoxUserId = null;
				}
			
				// An empty box passes when a stored password exists; ApplyChanges then keeps the
				// stored one.
				if (textBoxPassword.Text.Length < 1 && m_SharedServicesparametersParameters.Connection.PasswordDecrypt.Length < 1)
				{
					if (errorProvtextBoxPassword == null)
					{
						errorProvtextBoxPassword = new ErrorProvider();
					}
					errorProvtextBoxPassword.SetError(textBoxPassword, l_sErrorEmptyPassword);
					validateInformation.AddErrorMessage(l_sErrorEmptyPassword);
					textBoxPassword.Focus();
					valid = false;
				}
				else if (errorProvtextBoxPassword != null)
				{
					errorProvtextBoxPassword.SetError(textBoxPassword, "");
				}
			}
			// Server and port are required whether or not single sign-on is on.
			if (textBoxServer.Text.Length < 1)
			{
				if (errorProvtextBoxServer == null)
				{
					errorProvtextBoxServer = new ErrorProvider();
				}
				errorProvtextBoxServer.SetError(textBoxServer, l_sErrorWrongServer);
				validateInformation.AddErrorMessage(l_sErrorWrongServer);
				textBoxServer.Focus();
				valid = false;
			}
			else if (errorProvtextBoxServer != null)
			{
				errorProvtextBoxServer.SetError(textBoxServer, "");
			}
			// The port box accepts only digits, so this catches only an empty entry.
			if (textBoxPort.Text.Length < 1)
			{
				if (errorProvtextBoxPort == null)
				{
					errorProvtextBoxPort = new ErrorProvider();
				}
				errorProvtextBoxPort.SetError(textBoxPort, l_sErrorWrongPort);
				validateInformation.AddErrorMessage(l_sErrorWrongPort);
				textBoxPort.Focus();
				valid = false;
			}
			else if (errorProvtextBoxPort != null)
			{
				errorProvtextBoxPort.SetError(textBoxPort, "");
			}


			base.ValidateChanges(validateInformation);
				
			// The baseline is updated before raising the event, so validating the same values
			// again does not fire it twice.
			if (Runtime && valid)
			{
				old_user = textBoxUserId.Text;
				old_password = textBoxPassword.Text;
				onSharedServicesProviderPasswordChanged(this, new Siemens.OptiClient.SharedServices.Options.ChangePasswordEventArgs(textBoxUserId.Text, textBoxPassword.Text));
			}
		}

		/// <summary>
		/// Сохраняет дополнительные опции.
		/// </summary>
		public override void ApplyChanges()
		{
			// Typed text is encrypted and Base64-encoded before being stored.
			if (textBoxPassword.Text.Length > 0)
			{
				// If password changed, enryppt it prior saving it
				m_SharedServicesparametersParameters.Connection.Password = Siemens.Runtime.Convert.ToBase64(StringCipher.Encrypt(textBoxPassword.Text));
			}
			else if ( m_SharedServicesparametersParameters.Connection.Password.Length > 0)
			{
				// If the stored value decrypts without throwing, it is kept as is. If decryption
				// throws, the stored Base64 value is decoded, encrypted and encoded again.
				try
				{
					// Check if already encrypted for we don't encrypt it again !
					StringCipher.Decrypt(Siemens.Runtime.Convert.FromBase64(m_SharedServicesparametersParameters.Connection.Password));
				}
				catch
				{
					m_SharedServicesparametersParameters.Connection.Password = Siemens.Runtime.Convert.ToBase64(StringCipher.Encrypt(Siemens.Runtime.Convert.FromBase64(m_SharedServicesparametersParameters.Connection.Password)));
				}
			}


			m_SharedServicesparametersParameters.Connection.Server = textBoxServer.Text.Trim();
			// Passes 7789, the same value used as the non-HTTPS default in RuntimeChanged.
			m_SharedServicesparametersParameters.Connection.Port = Siemens.Runtime.Convert.ToInt(textBoxPort.Text, 7789);
			m_SharedServicesparametersParameters.Connection.Userid = textBoxUserId.Text.Trim();
			m_SharedServicesparametersParameters.Connection.UseHttps = checkBoxHttps.Checked;
			m_SharedServicesparametersParameters.Connection.SingleSignOn = checkboxSSO.Checked;

			// Mirroring into Credentials keeps RulesPort, UseHttps and RulesView consistent with
			// Connection, which the non-runtime branch of RuntimeChanged reads.
			m_SharedServicesparametersParameters.Credentials.RulesPort = m_SharedServicesparametersParameters.Connection.Port.ToString();
			m_SharedServicesparametersParameters.Credentials.UseHttps = m_SharedServicesparametersParameters.Connection.UseHttps;
			m_SharedServicesparametersParameters.Credentials.RulesView = (m_SharedServicesparametersParameters.Connection.UseHttps ? "https" : "http") + "://" + m_SharedServicesparametersParameters.Connection.Server;

			base.ApplyChanges();
		}

		public void Options_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Single sign-on disables manual credential entry, then reruns the availability check,
		/// which disables Change Password while SSO is checked.
		/// </summary>
		private void checkboxSSO_CheckedChanged(object sender, EventArgs e)
		{
			this.textBoxUserId.Enabled = !checkboxSSO.Checked;
			this.textBoxPassword.Enabled = !checkboxSSO.Checked;

			// Update Change Password button availabity
			this.textBoxUserId_TextChanged(textBoxUserId, System.EventArgs.Empty);
		}

		private void checkBoxHttps_CheckedChanged(object sender, EventArgs e)
		{
			// The port is swapped only when it holds the other scheme's default. Example: 7789
			// becomes 8443 when HTTPS is checked, but a custom 9000 is left alone.
			if (checkBoxHttps.Checked && textBoxPort.Text == "7789")
			{
				textBoxPort.Text = "8443";
			}
			else if (!checkBoxHttps.Checked && textBoxPort.Text == "8443")
			{
				textBoxPort.Text = "7789";
			}
		}

		private void buttonChangePassword_Click(object sender, EventArgs e)
		{
			// Change Password
			Siemens.Symphonia.Services.LogonParameters m_paramLogon = new Siemens.Symphonia.Services.LogonParameters();
			m_paramLogon.Password = textBoxPassword.Text.Trim();
			m_paramLogon.Port = Siemens.Runtime.Convert.ToInt(textBoxPort.Text.Trim());
			m_paramLogon.Server = textBoxServer.Text.Trim();
			m_paramLogon.UseHttps = checkBoxHttps.Checked;
			m_paramLogon.UserId = textBoxUserId.Text.Trim();
			
			// The dialog takes the current, unsaved widget values; the port text is parsed with 0
			// as the second argument.
			ChangePasswordDialog m_fChangePassword = new ChangePasswordDialog(textBoxServer.Text.Trim(), Siemens.Runtime.Convert.ToInt(textBoxPort.Text.Trim(), 0), textBoxUserId.Text.Trim(), checkBoxHttps.Checked, false, paramCredentials, paramConnection);
			if (m_fChangePassword.ShowDialog(this) == DialogResult.OK)
			{
				// The new password only goes into the box; it is stored when ApplyChanges runs.
				textBoxPassword.Text = m_fChangePassword.NewPassword;
			}
			m_fChangePassword = null;
		}

		private void textBoxUserId_Enter(object sender, EventArgs e)
		{
			m_sUserId = textBoxUserId.Text.Trim();
		}

		private void textBoxUserId_TextChanged(object sender, System.EventArgs e)
		{
			string m_sNewUserId = textBoxUserId.Text.Trim();
			// Change Password needs AllowChangePassword, SSO off, a non-empty id without a
			// backslash, and either no '@' or an ending of "@system" in any case. Example:
			// "Admin@SYSTEM" enables it, "a@b" does not.
			if (m_SharedServicesparametersParameters.Connection.AllowChangePassword && !checkboxSSO.Checked &&
				m_sNewUserId != string.Empty &&
				(m_sNewUserId.IndexOf('@') == -1 || m_sNewUserId.ToLowerInvariant().EndsWith("@system")) &&
				m_sNewUserId.IndexOf('\\') == -1)
			{
				// Enable Change Password option
				buttonChangePassword.Enabled = true;
			}
			else
			{
				// Disable Change Password option
				buttonChangePassword.Enabled = false;
			}
		}

        /// <summary>
        /// Leaves buttonChangePassword alone so RuntimeChanged can set it separately.
        /// </summary>
        private void DisableAllInBoxLoginExceptPassword()
        {
            // SSO checkbox
            checkboxSSO.Enabled = false;

            // Password
            textBoxPassword.Enabled = false;
            labelPassword.Enabled = false;

            // User Id
            textBoxUserId.Enabled = false;
            labelUserId.Enabled = false;
   		}

        private void buttonClearCache_Click(object sender, EventArgs e)
        {
            // If no directory service is registered with the plugin manager, the click does
            // nothing.
            DirectoryService.DirectoryService m_eService = PluginManager.GetService(typeof(DirectoryService.DirectoryService)) as DirectoryService.DirectoryService;
            if (m_eService != null)
            {
                m_eService.ClearContactCaches();
            }
        }

		private void textBoxPassword_TooglePasswordVisibility(object sender, MouseEventArgs e)
		{
			// Until the first focus has cleared the box, it holds the stored decrypted password;
			// blocking the toggle keeps that value from being revealed.
			if (!bPasswordChanged)
			{
				return;
			}

			// An empty or blank box is never unmasked; a click on it re-masks instead.
			if (textBoxPassword.UseSystemPasswordChar && !string.IsNullOrEmpty(textBoxPassword.Text.Trim()))
			{
				textBoxPassword.UseSystemPasswordChar = false;

				pictureboxShownPassword.Visible = true;
				pictureboxHiddenPassword.Visible = false;
			}
			else
			{
				textBoxPassword.UseSystemPasswordChar = true;

				pictureboxShownPassword.Visible = false;
				pictureboxHiddenPassword.Visible = true;
			}
		}

		private void textBoxPassword_GotFocus(object sender, EventArgs e)
		{
			// The first focus empties the box for fresh input; the flag keeps later focus events
			// from wiping what was typed.
			if (!bPasswordChanged) {
				bPasswordChanged = true;
				textBoxPassword.Text = "";
			}
		}

		private void textBoxPassword_LostFocus(object sender, EventArgs e)
		{
			// Leaving the box empty restores the stored password, masking, icons and flag to their
			// starting state.
			if (string.IsNullOrEmpty(textBoxPassword.Text.Trim()))
			{
				textBoxPassword.UseSystemPasswordChar = true;

				pictureboxShownPassword.Visible = false;
				pictureboxHiddenPassword.Visible = true;

				bPasswordChanged = false;
				textBoxPassword.Text = m_SharedServicesparametersParameters.Connection.PasswordDecrypt;
			}
		}

	} // Class SharedServicesOptions

} // Namespace
