/*
 * Shows a Windows Forms dialog for editing the add-in configuration:
 * ConfigurationManager.Instance.LastLoadedConfiguration fills the controls, then license strings
 * and login state hide tabs or lock options. On OK, verifyErrors checks the inputs and
 * getChangedOptions builds a new ConfigurationData from the controls into
 * modifiedConfigurationData. SaveModifiedConfiguration then writes and reloads it, testing
 * credentials first when connection settings changed or the add-in is not logged on. The
 * ResolveConnector connection timer is switched off at the end of construction and switched back
 * on by the OK path, Cancel and FormClosing.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Diagnostics;

using Siemens.NorsaRio.Office.Common;

using PridaLor.Connector;
using PridaLor.Logger;
using System.IO;

namespace Siemens.NorsaRio.Office.Configuration
{
	/// <summary>
	/// Configuration dialog; configurationData is the loaded baseline and modifiedConfigurationData
	/// is built only when OK is pressed.
	/// </summary>
	public class PridaLorConfiguration : Form
	{
		LogDispatcher log;
		/// <summary>
		/// Factor between the stored execution delay, in milliseconds, and the seconds shown in
		/// textBox_executionDelay.
		/// </summary>
		private const int MILLISECONDS = 1000;
		private ConfigurationData configurationData;
		/// <summary>
		/// Stays null until getChangedOptions succeeds, and is set back to null when it throws;
		/// SaveModifiedConfiguration saves nothing while it is null.
		/// </summary>
		private ConfigurationData modifiedConfigurationData;

		/// <summary>
		/// LCID that was selected in comboBox_invitationTextLanguage before the latest change, so
		/// comboBox_CheckedChanged can show the row of the old default again in the language grid.
		/// </summary>
		private int previousDefaultLanguage;

		/// <summary>
		/// Set on KeyDown and read on the KeyPress that follows it, to drop non-digit characters
		/// typed into the execution delay box.
		/// </summary>
		private bool NumberEntered;

		private IContainer components;
		private System.Windows.Forms.Button button_cancel;
		private System.Windows.Forms.Button button_ok;
		private System.Windows.Forms.TabControl tabControl_Configuration;
		private System.Windows.Forms.TabPage tabPage_Network;
		private System.Windows.Forms.TabPage tabPage_AudioVideoConference;
		private System.Windows.Forms.TabPage tabPage_Presence;
		private System.Windows.Forms.GroupBox groupBox_presenceConfiguration;
		private System.Windows.Forms.CheckBox checkBox_UsePresence;
		private System.Windows.Forms.Label label_executionDelay;
		private System.Windows.Forms.TextBox textBox_executionDelay;
		private System.Windows.Forms.TabPage tabPage_UserInterface;
		private System.Windows.Forms.GroupBox groupBox_conferenceUI;
		private System.Windows.Forms.CheckBox checkBox_OneClickConference;
		private System.Windows.Forms.GroupBox groupBox_networkAccess;
		private System.Windows.Forms.TextBox textBox_userID;
		private System.Windows.Forms.Label label_password;
		private System.Windows.Forms.TextBox textBox_password;
		private System.Windows.Forms.Label label_userID;
		private System.Windows.Forms.GroupBox groupBox_networkConfiguration;
		private System.Windows.Forms.Label label_portNumber;
		private System.Windows.Forms.TextBox textBox_host;
		private System.Windows.Forms.Label label_host;
		private System.Windows.Forms.MaskedTextBox textBox_portNumber;
		private System.Windows.Forms.GroupBox groupBox_conferencingConfiguration;
		private System.Windows.Forms.CheckBox checkBox_moderatedConference;
		private System.Windows.Forms.CheckBox checkBox_nameRecording;
		private System.Windows.Forms.PictureBox pictureBox_userID;
		private System.Windows.Forms.PictureBox pictureBox_portNumber;
		private System.Windows.Forms.PictureBox pictureBox_host;
		private System.Windows.Forms.PictureBox pictureBox_password;
		private System.Windows.Forms.PictureBox pictureBox_executionDelay;
		private System.Windows.Forms.GroupBox groupBox_videoConferencing;
		private System.Windows.Forms.CheckBox checkBox_addVideoConference;
		private System.Windows.Forms.ToolTip toolTip_Description;
		private System.Windows.Forms.GroupBox groupBox_invitationText;
		private System.Windows.Forms.Label label_invitationTextLanguage;
		private System.Windows.Forms.ComboBox comboBox_invitationTextLanguage;
		private System.Windows.Forms.CheckBox checkBox_UseWinAuth;
		private System.Windows.Forms.GroupBox groupBox_standardLanguage;
		private System.Windows.Forms.DataGridView dataGridView_language;
		private System.Windows.Forms.CheckBox checkBox_dialOutDefault;
		private System.Windows.Forms.CheckBox checkBox_UseSSO;
		private System.Windows.Forms.GroupBox groupBox_DialOption;
		private System.Windows.Forms.ComboBox comboBox_DialOption;
		private System.Windows.Forms.Label label_DialOption;
		private System.Windows.Forms.TabPage tabPage_About;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label labelAboutVersion;
		private System.Windows.Forms.Label labelAboutProduct;
		private System.Windows.Forms.LinkLabel linkAboutHelp;
		private System.Windows.Forms.Label labelAboutCopyright;
		private System.Windows.Forms.DataGridViewTextBoxColumn column_language;
		private System.Windows.Forms.DataGridViewTextBoxColumn column_lcid;
		private System.Windows.Forms.DataGridViewCheckBoxColumn column_include;
		private System.Windows.Forms.CheckBox checkBox_UseHttps;
		private System.Windows.Forms.GroupBox groupBox_webConference;
		private System.Windows.Forms.CheckBox checkBox_addWebConference;
		private Label labelPermissionPresence;
		private Label labelPermissionConference;
		#region constructors

		public PridaLorConfiguration()
		{
			log = LogDispatcher.Instance;
			// The wait cursor stays until the end of the constructor, covering the configuration
			// load and any server calls made while the controls are filled.
			Cursor.Current = Cursors.WaitCursor;
			configurationData = ConfigurationManager.Instance.LastLoadedConfiguration;
			modifiedConfigurationData = null;
			
			if (configurationData != null)
			{
				log.debug("try to create new PridaLorConfiguration dialog with ConfigurationBean : " +
				          configurationData.ToString());
			}
			else
			{
				log.warning("try to create new PridaLorConfiguration dialog with empty ConfigurationBean ");
			}

			InitializeComponent();
			// Applies the Outlook UI language to the controls created by InitializeComponent, so
			// it must run after that call.
			Common.Util.ResetControlToCulture(this, Common.Util.OutlookUILang);
			labelPermissionConference.Text = string.Empty;
			labelPermissionPresence.Text = string.Empty;
			// Placeholder only: addComponentValues replaces it with the stored delay whenever
			// configurationData is not null.
			textBox_executionDelay.Text = "60"; // default execution delay in seconds
			Icon = Resources.AddinResources.oc;
			// Without a direct server connection the network tab is removed, and verifyErrors also
			// skips its host, port and credential checks.
			if (!ResolveConnector.Instance.DirectServerConnection)
			{
				tabControl_Configuration.TabPages.Remove(tabPage_Network);
			}

			// Values are loaded before addEventHandlers runs, so the logging handlers attached
			// there do not fire for the initial values. Handlers wired in InitializeComponent
			// (HTTPS, SSO, WinAuth, language combo) do fire during loading.
			addComponentValues();
			addEventHandlers();

			if (configurationData != null)
			{
				// With Licenses null the null-conditional gives null, and the "!= true" tests
				// below treat null the same as a missing permission.
				bool? hasPresencePermission = configurationData.Licenses?.Contains("PERM-PRESENCE");
				bool? hasConferencePermission = configurationData.Licenses?.Contains("PERM-PLANNED_CONFERENCE");

				// The presence tab is removed when the permission is missing or nobody is logged
				// on. The red About-tab message appears only in the logged-on case.
				if (hasPresencePermission != true || !AddinUtil.IsLogged())
				{
					log.debug("no presence permission or not logged in");
					tabControl_Configuration.TabPages.Remove(tabPage_Presence);

					if (AddinUtil.IsLogged() && hasPresencePermission != true)
					{
						labelPermissionPresence.Text = Resources.AddinResources.MissingPermissionPresence;
					}
				}


				// Without conference permission or login, both conference-related tabs and the
				// invitation-language grid are removed. The About label tells apart "not
				// connected" from "missing permission".
				if (hasConferencePermission != true || !AddinUtil.IsLogged())
				{
					log.debug("no conference permission or not logged in");
					tabControl_Configuration.TabPages.Remove(tabPage_AudioVideoConference);
					tabControl_Configuration.TabPages.Remove(tabPage_UserInterface);
					groupBox_invitationText.Visible = false;
					if (!AddinUtil.IsLogged())
					{
						labelPermissionConference.Text = Resources.AddinResources.NoConnectionToServer;
					}
					else
					{
						labelPermissionConference.Text = Resources.AddinResources.MissingPermissionConference;
					}
				}

				// When screen sharing is enabled, the video and web conference groups are hidden.
				// addComponentValues has already checked both boxes in that case, so the hidden
				// options are still saved as true.
				if (ConfigurationManager.Instance.WebRtcEnableScreenSharing)
				{
					log.debug("checkbox should not be visible, WebRTC Screen Sharing is enabled.");
					groupBox_videoConferencing.Hide();
					checkBox_addVideoConference.Hide();
					groupBox_webConference.Hide();
					checkBox_addWebConference.Hide();
				}

				// Web Conference
				if (configurationData.Licenses == null || !configurationData.Licenses.Contains("PERM-WEB_CONFERENCE"))
				{
					log.debug("removing tabPage_WebConference - no license");
					// The license checks run after addComponentValues, so they override stored
					// values: here a stored true is cleared and cannot be set again.
					checkBox_addWebConference.Enabled = false;
					checkBox_addWebConference.Checked = false;
				}

				// Video
				if (configurationData.Licenses == null || !configurationData.Licenses.Contains("PERM-VIDEO"))
				{
					log.debug("removing groupBox_videoConferencing - no license");
					checkBox_addVideoConference.Enabled = false;
					checkBox_addVideoConference.Checked = false;
				}

				// Open Conferences
				if (configurationData.Licenses == null ||
				    !configurationData.Licenses.Contains("PERM-OPEN_CONFERENCE"))
				{
					log.debug("disabling open conference - no license");
					// Without the open-conference license, moderated conferences are forced on and
					// locked, whatever value was stored.
					checkBox_moderatedConference.Checked = true;
					checkBox_moderatedConference.Enabled = false;
				}
			}
			else
			{
				log.error("no plugin config available");
			}

			// fill in About tab
			labelAboutProduct.Text = "PridaLor Extensions for MS Outlook";
			labelAboutVersion.Text = Resources.AddinResources.Configuration_Version + " " + AddinUtil.getAssemblyFileVersion();
			labelAboutCopyright.Text = AddinUtil.getAssemblyCopyrightNotice();

			Cursor.Current = Cursors.Default;
			log.debug("stop connection timer");
			// Pauses the connection timer while the dialog is open; button_cancel_Click, the OK
			// path and FormClosing switch it back on.
			ResolveConnector.Instance.ConnectionTimer = false;
		}

		#endregion

		#region interface

		/// <summary>
		/// Returns the data built by the last successful getChangedOptions call, or null if OK was
		/// never pressed or the input could not be parsed.
		/// </summary>
		public ConfigurationData getModifiedConfigurationData()
		{
			return modifiedConfigurationData;
		}

		#endregion

		#region event handling

		private bool CheckIfNumericKey(Keys K)
		{
			// Backspace, the top-row digits and the numeric keypad digits count as numeric; any
			// other key, including Delete and the arrow keys, does not.
			if (K == Keys.Back
				|| (K >= Keys.D0 && K <= Keys.D9)
				|| (K >= Keys.NumPad0 && K <= Keys.NumPad9))
			{
				return true;
			}

			return false;
		}

		private void button_cancel_Click(object sender, EventArgs e)
		{
			log.debug("button_cancel_click");
			log.debug("restart connection timer");
			// Switches the timer back on before closing; FormClosing does the same again, which
			// has no further effect.
			ResolveConnector.Instance.ConnectionTimer = true;
			DialogResult = DialogResult.Cancel;
			Visible = false;
			Close();
		}

		private void button_ok_Click(object sender, EventArgs e)
		{
			log.debug("button_ok_Click");

			// An empty string means every check passed; otherwise each problem adds a line that
			// begins with a newline.
			string errors = verifyErrors();

			if (!string.IsNullOrEmpty(errors))
			{
				MessageBox.Show(Resources.AddinResources.ConfigErrors + "\n" +
				                errors + "\n\n" + Resources.AddinResources.ConfigCheckEntries,
					Resources.AddinResources.MessageBoxCaptionProblem, MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}

			// If building the data throws, a message is shown and modifiedConfigurationData is
			// null; saving then returns false.
			getChangedOptions();

			// Takes the major version from the host Outlook version string, so "16.0.1234" gives
			// 16. Above 12 the dialog saves the settings itself and stays open if saving fails,
			// for example after Abort in the retry prompt. At 12 or below it closes with OK
			// without saving, leaving the data to be read through getModifiedConfigurationData.
			if (int.Parse(AddinUtil.OutlookInstance.Version.Split('.')[0]) > 12)
			{
				if (SaveModifiedConfiguration())
				{
					log.debug("restart connection timer");
					ResolveConnector.Instance.ConnectionTimer = true;
					DialogResult = DialogResult.OK;
					Close();
					return;
				}
			}
			else
			{
				log.debug("restart connection timer");
				ResolveConnector.Instance.ConnectionTimer = true;
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private string verifyErrors()
		{
			string errors = "";

			// Every call resets all five markers to the error image and hides them, so only the
			// fields that fail this run show an icon.
			pictureBox_userID.Image = Resources.AddinResources.error;
			pictureBox_password.Image = Resources.AddinResources.error;
			pictureBox_host.Image = Resources.AddinResources.error;
			pictureBox_portNumber.Image = Resources.AddinResources.error;
			pictureBox_executionDelay.Image = Resources.AddinResources.error;

			pictureBox_userID.Visible = false;
			pictureBox_password.Visible = false;
			pictureBox_host.Visible = false;
			pictureBox_portNumber.Visible = false;
			pictureBox_executionDelay.Visible = false;

			// Network fields are checked only for a direct server connection, which matches
			// removing the network tab in the constructor.
			if (ResolveConnector.Instance.DirectServerConnection)
			{
				// With single sign-on the user ID and password boxes are disabled (see
				// checkBox_UseSSO_CheckedChanged), so empty values are accepted.
				if (!checkBox_UseSSO.Checked)
				{
					if (string.IsNullOrEmpty(textBox_userID.Text))
					{
						errors += "\n" + Resources.AddinResources.ConfigCheckEntries;
						pictureBox_userID.Visible = true;
					}

					if (string.IsNullOrEmpty(textBox_password.Text))
					{
						errors += "\n" + Resources.AddinResources.ConfigErrorPasswordEmpty;
						pictureBox_password.Visible = true;
					}
				}

				if (string.IsNullOrEmpty(textBox_host.Text))
				{
					errors += "\n" + Resources.AddinResources.ConfigErrorHostEmpty;
					pictureBox_host.Visible = true;
				}

				if (string.IsNullOrEmpty(textBox_portNumber.Text))
				{
					errors += "\n" + Resources.AddinResources.ConfigErrorPortEmpty;
					pictureBox_portNumber.Visible = true;
				}
			}

			// presence checks
			if (checkBox_UsePresence.Checked)
			{
				// Only the exact text "0" (after trimming) is flagged here. Empty or non-numeric
				// text passes and then fails later in int.Parse inside getChangedOptions.
				if (textBox_executionDelay.Text.Trim() == "0")
				{
					errors += "\n" + Resources.AddinResources.ConfigErrorTimeZero;
					pictureBox_executionDelay.Visible = true;
				}
			}

			return errors;
		}

		private void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			// Every checkbox that uses this shared handler re-applies the rule that single sign-on
			// can be chosen only while Windows authentication is off.
			checkBox_UseSSO.Enabled = !checkBox_UseWinAuth.Checked;
			CheckBox checkBox = (CheckBox)sender;
			log.debug(checkBox.Name + " change : " + checkBox.CheckState);
		}

		private void checkBox_CheckedChangedUsePresence(object sender, EventArgs e)
		{
			checkBox_CheckedChanged(sender, e);

			CheckBox checkBox = (CheckBox)sender;
			// The delay box can be edited only while presence is on; addComponentValues applies
			// the same rule to the loaded value.
			bool checkBoxUsePresence = convertCheckState(checkBox);
			textBox_executionDelay.Enabled = checkBoxUsePresence;
			log.debug("textBox_executionDelay.Enabled=" + checkBoxUsePresence);
		}

		private void password_Changed(object sender, EventArgs e)
		{
			log.debug("Password changed...");
		}

		private void maskedTextBox_CheckedChanged(object sender, EventArgs e)
		{
			MaskedTextBox maskedTextBox = (MaskedTextBox)sender;
			log.debug(maskedTextBox.Name + " change : " + maskedTextBox.Text);
		}

		private void textBox_CheckedChanged(object sender, EventArgs e)
		{
			TextBox textBox = (TextBox)sender;
			log.debug(textBox.Name + " change : " + textBox.Text);
		}

		private void comboBox_CheckedChanged(object sender, EventArgs e)
		{
			ComboBox comboBox = (ComboBox) sender;
			log.debug(comboBox.Name + " change : " + comboBox.Text);

			// Check if standard Lcid has changed
			if ((((CultureInfo) comboBox_invitationTextLanguage.SelectedItem).LCID != previousDefaultLanguage) &&
			    ((((CultureInfo) comboBox_invitationTextLanguage.SelectedItem).LCID != 0)))
			{
				foreach (DataGridViewRow dataGridViewRow in dataGridView_language.Rows)
				{
					// Cells[1] holds the LCID and Cells[2] the include flag. For example, changing
					// the default from 1031 to 1033 shows row 1031 again, ticked, and ticks and
					// hides row 1033, so the default language is always included.
					if (previousDefaultLanguage == (int) dataGridViewRow.Cells[1].Value)
					{
						dataGridViewRow.Cells[2].Value = true;
						dataGridViewRow.Visible = true;
					}
					else if (((CultureInfo) comboBox_invitationTextLanguage.SelectedItem).LCID ==
					         (int) dataGridViewRow.Cells[1].Value)
					{
						dataGridViewRow.Cells[2].Value = true;
						dataGridViewRow.Visible = false;
					}
				}
			}
			
			// Stored after the swap so the next change knows which row to show again.
			previousDefaultLanguage = ((CultureInfo) comboBox_invitationTextLanguage.SelectedItem).LCID;
		}


		private void checkBox_addWebConference_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = (CheckBox) sender;
			log.debug(checkBox.Name + " change : " + checkBox.CheckState);

			// The result of convertCheckState is not used here; the handler only logs the new
			// state.
			convertCheckState(checkBox);
		}


		private void comboBox_DialOptionChanged(object sender, EventArgs e)
		{
			ComboBox comboBox = (ComboBox) sender;
			log.debug(comboBox.Name + " change : " + comboBox.Text);
		}
		#endregion

		#region helper methods

		private void textBox_executionDelay_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyDown sees the key code before KeyPress sees the character, so this flag decides
			// whether the character that follows is accepted.
			NumberEntered = CheckIfNumericKey(e.KeyCode);
		}

		private void textBox_executionDelay_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Setting Handled stops the character from being inserted into the text box.
			if (NumberEntered == false)
				e.Handled = true;
		}

		private bool convertCheckState(CheckBox checkBox)
		{
			// Checked maps to true. Unchecked and Indeterminate both map to false.
			bool checkBoxEnabled = false;

			if (checkBox.CheckState == CheckState.Checked)
			{
				checkBoxEnabled = true;
			}

			return checkBoxEnabled;
		}


		private void addEventHandlers()
		{
			// Called after addComponentValues so these handlers only log changes the user makes.
			checkBox_nameRecording.CheckedChanged += checkBox_CheckedChanged;
			checkBox_moderatedConference.CheckedChanged += checkBox_CheckedChanged;
			checkBox_OneClickConference.CheckedChanged += checkBox_CheckedChanged;
			checkBox_addWebConference.CheckedChanged += checkBox_addWebConference_CheckedChanged;

			textBox_userID.TextChanged += textBox_CheckedChanged;
			textBox_password.TextChanged += password_Changed;
			textBox_host.TextChanged += textBox_CheckedChanged;
			textBox_portNumber.TextChanged += maskedTextBox_CheckedChanged;

			checkBox_UsePresence.CheckedChanged += checkBox_CheckedChangedUsePresence;
			textBox_executionDelay.TextChanged += textBox_CheckedChanged;
			comboBox_DialOption.TextChanged += comboBox_DialOptionChanged;
			
		}

		private void addComponentValues()
		{
			try
			{
				if (configurationData != null)
				{
					log.debug("addComponentValues to PridaLorConfiguration Form : " + configurationData.ToString());

					textBox_userID.Text = configurationData.OscUser;
					// The password is decrypted for display; getChangedOptions passes the box text
					// back to the ConfigurationData constructor.
					textBox_password.Text = configurationData.DecryptedPassword();
                    textBox_host.Text = configurationData.Host;
					// Host and port are filled before the HTTPS box is checked. Its designer-wired
					// handler then rewrites the loaded scheme and swaps a 7789 or 8443 port to
					// match.
					textBox_portNumber.Text = configurationData.Port.ToString();

					checkBox_UseWinAuth.Checked = configurationData.UseWinAuth;
					checkBox_UseSSO.Checked = configurationData.UseSSO;
					checkBox_UseHttps.Checked = configurationData.UseHttps;
					// The Enabled tests see the designer defaults here, because the license checks
					// that disable these boxes run later in the constructor.
					if (checkBox_nameRecording.Enabled)
					{
						checkBox_nameRecording.Checked = configurationData.NameRecording;
					}

					if (checkBox_moderatedConference.Enabled)
					{
						checkBox_moderatedConference.Checked = configurationData.ModeratedConference;
					}

					if (checkBox_addWebConference.Enabled)
					{
						// On WebRTC S&S we want to set this option to true, means enabled for conference service!
						checkBox_addWebConference.Checked = ConfigurationManager.Instance.WebRtcEnableScreenSharing || configurationData.AddWebConference;
					}

					if (checkBox_addVideoConference.Enabled)
					{
						// On WebRTC S&S we want to set this option to true, means enabled for conference service!
						checkBox_addVideoConference.Checked = ConfigurationManager.Instance.WebRtcEnableScreenSharing || configurationData.AddVideoConference;
					}

					// The position of each item is the stored DialOption value: 0, 1 and 2 select
					// these three entries in this order.
					comboBox_DialOption.Items.Add(new ComboboxItem(Resources.AddinResources.DialOptionNumberPin, dialoption.None));
					comboBox_DialOption.Items.Add(new ComboboxItem(Resources.AddinResources.DialOptionPin, dialoption.NumberOrPin));
					comboBox_DialOption.Items.Add(new ComboboxItem(Resources.AddinResources.DialOptionBlank, dialoption.Empty));

					// A negative stored value selects the first entry. An index of 3 or more
					// throws, and the catch at the end skips the rest of the loading.
					if (configurationData.DialOption >= 0)
					{
						comboBox_DialOption.SelectedIndex = configurationData.DialOption;
					}
					else
					{
						comboBox_DialOption.SelectedIndex = 0;
					}

					// Check which languages are available
					comboBox_invitationTextLanguage.DisplayMember = "DisplayName";
					comboBox_invitationTextLanguage.ValueMember = "LCID";

					List<int> availableLanguagesFromServer = configurationData.AvailableLanguages;
					List<CultureInfo> availableLcids;
					// With no server list, the cultures compiled into the add-in are offered
					// instead. Each server LCID becomes a CultureInfo, and an LCID unknown to .NET
					// throws, which ends the loading in the catch below.
					if (availableLanguagesFromServer == null || availableLanguagesFromServer.Count == 0)
					{
						availableLcids = AddinUtil.CompiledCultures(true);
					}
					else
					{
						availableLcids = availableLanguagesFromServer.ConvertAll(lcid => new CultureInfo(lcid));
					}

					foreach (CultureInfo cultureInfo in availableLcids)
					{
						comboBox_invitationTextLanguage.Items.Add(cultureInfo);
					}

					// Select the default Lcid, otherwise the UI culture, otherwise english, otherwise the first language
					int defaultLcid = configurationData.DefaultLcid;
					if (defaultLcid != 0)
					{
						// A new CultureInfo matches an existing item by CultureInfo equality. A
						// default not in the list leaves SelectedItem null, which the checks below
						// detect.
						comboBox_invitationTextLanguage.SelectedItem = new CultureInfo(defaultLcid);
						previousDefaultLanguage = defaultLcid;
					}
					if (comboBox_invitationTextLanguage.SelectedItem == null)
					{
						comboBox_invitationTextLanguage.SelectedItem = Thread.CurrentThread.CurrentUICulture;
						previousDefaultLanguage = Thread.CurrentThread.CurrentUICulture.LCID;

						if (comboBox_invitationTextLanguage.SelectedItem == null)
						{
							comboBox_invitationTextLanguage.SelectedItem = new CultureInfo(1033);
							previousDefaultLanguage = 1033;
						}

						// Last fallback: the first entry of the sorted combo list. With an empty
						// list nothing is selected, and getChangedOptions will fail when it reads
						// SelectedItem.
						if (comboBox_invitationTextLanguage.SelectedItem == null && comboBox_invitationTextLanguage.Items.Count > 0)
						{
							comboBox_invitationTextLanguage.SelectedIndex = 0;
							previousDefaultLanguage = ((CultureInfo) comboBox_invitationTextLanguage.SelectedItem).LCID;
						}
					}
					
					
					// Add data to datagridview
					foreach (CultureInfo cultureInfo in availableLcids)
					{
						// Every row starts unticked with a bool in Cells[2], which
						// getChangedOptions later unboxes as bool.
						dataGridView_language.Rows.Add(cultureInfo.DisplayName, cultureInfo.LCID, false);
					}

					// Check which languages that are allowed to be selected
					List<int> allowedLcids = configurationData.InvitationLcids;
					// A null list only logs; a null or empty list leaves every row unticked apart
					// from the default handled below.
					if (allowedLcids == null)
					{
						log.debug("No invitation text languages...");
					}
					else if (allowedLcids.Count > 0)
					{
						foreach (DataGridViewRow dataGridViewRow in dataGridView_language.Rows)
						{
							if (allowedLcids.Contains((int) dataGridViewRow.Cells[1].Value))
							{
								dataGridViewRow.Cells[2].Value = true;
							}
						}
					}

					if (defaultLcid != 0)
					{
						foreach (DataGridViewRow dataGridViewRow in dataGridView_language.Rows)
						{
							// Same rule as comboBox_CheckedChanged: the default language is always
							// ticked and hidden so it cannot be unticked.
							if (defaultLcid == (int) dataGridViewRow.Cells[1].Value)
							{
								// If the value set, force it to true (and hide it)
								dataGridViewRow.Cells[2].Value = true;
								dataGridViewRow.Visible = false;
							}
						}
					}

					// Sorts by display name. The LCID is read from Cells[1] and not from the row
					// order, so sorting does not affect what is saved.
					dataGridView_language.Sort(dataGridView_language.Columns[0], ListSortDirection.Ascending);

					//call-out display
					if (AddinUtil.IsLogged())
					{
						// Dial-out is offered only when the server allows it: the stored choice is
						// kept only if allowed, and the user may change it only if the
						// configuration also allows that.
						bool calloutAllowed = ResolveConnector.Instance.GetCallOutAllowed();
						checkBox_dialOutDefault.Checked = calloutAllowed && configurationData.CallOut;
						checkBox_dialOutDefault.Enabled = calloutAllowed && configurationData.CallOutUserControllable;
					}
					else
					{
						checkBox_dialOutDefault.Checked = false;
						checkBox_dialOutDefault.Enabled = false;
					}

					// presence options
					checkBox_UsePresence.Checked = configurationData.UsePresence;
					textBox_executionDelay.Enabled = configurationData.UsePresence;
					int seconds = configurationData.ExecutionDelay;
					// Integer division truncates: 60000 shows as 60, and 1500 shows as 1.
					seconds = seconds / MILLISECONDS;
					textBox_executionDelay.Text = seconds.ToString();

					// conference
					checkBox_OneClickConference.Checked = configurationData.OneClickConference;
				}
				else
				{
					log.error("no configurationData available");
				}
			}
			catch (Exception e)
			{
				// Any failure while loading leaves the remaining controls at their designer or
				// earlier values, and the dialog still opens.
				log.error("an Exception occurs during getChangedOptions {0}", e);
			}
		}

		private void getChangedOptions()
		{
			log.debug("try to get the modified options");

			try
			{
				// Seconds to milliseconds: 60 becomes 60000. Empty or non-numeric text throws, and
				// the catch below clears modifiedConfigurationData.
				int executionDelay = int.Parse(textBox_executionDelay.Text);
				executionDelay = executionDelay * MILLISECONDS;

				// The masked port box must parse as an int; an empty box throws here as well.
				int port = int.Parse(textBox_portNumber.Text);

				List<int> lcids = new List<int>();
				foreach (DataGridViewRow dataGridViewRow in dataGridView_language.Rows)
				{
					// Hidden rows count too, so the default language row, which is always ticked,
					// is always included in lcids.
					if (((bool) dataGridViewRow.Cells[2].Value))
					{
						lcids.Add((int) dataGridViewRow.Cells[1].Value);
					}
				}

				// Values with no control in this dialog (SymUserId, LoginType, Licenses,
				// CallOutUserControllable) are copied unchanged from configurationData.
				modifiedConfigurationData = new ConfigurationData(
					textBox_host.Text,
					port,
					textBox_userID.Text,
					configurationData.SymUserId,
					textBox_password.Text,
					checkBox_UseWinAuth.Checked,
					checkBox_UseSSO.Checked,
					checkBox_UseHttps.Checked,
					executionDelay,
					checkBox_UsePresence.Checked,
					checkBox_nameRecording.Checked,
					checkBox_moderatedConference.Checked,
					checkBox_addVideoConference.Checked,
					checkBox_OneClickConference.Checked,
					checkBox_addWebConference.Checked,
					((CultureInfo) comboBox_invitationTextLanguage.SelectedItem).LCID,
					lcids,
                    checkBox_dialOutDefault.Checked,
					configurationData.LoginType,
					configurationData.Licenses,
					configurationData.CallOutUserControllable,
					(int) ((ComboboxItem)comboBox_DialOption.SelectedItem).Value
				);
                
				log.debug("new modifiedConfigurationData : " + modifiedConfigurationData);
			}
			catch (Exception e)
			{
				log.error("an Exception occurs during getChangedOptions {0}", e);
				modifiedConfigurationData = null;
				// The caller goes on to SaveModifiedConfiguration, which finds null and returns
				// false, so the dialog stays open after this warning on newer Outlook versions.
				MessageBox.Show(Resources.AddinResources.ConfigCheckEntries,
					Resources.AddinResources.MessageBoxCaptionProblem, MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
		}

		public bool SaveModifiedConfiguration()
		{
			bool configurationSaved = false;
            bool connectionSuccessful = false;
			string failMessageText = string.Empty;
            

			try
			{
				if (modifiedConfigurationData != null)
				{
					// Credentials are tested when the connection settings changed, or when a
					// direct connection is configured but not logged on. Otherwise the settings
					// are written straight away.
					bool serverChange = checkIfServerChange();
					// test authorization with modified configuration
					if (serverChange || (!OpenSOANetworkAccess.IsLogged() && ResolveConnector.Instance.DirectServerConnection))
					{
						if (serverChange)
						{
							log.debug("the PridaLor server changed from : " + configurationData.Host + " to : " +
							          modifiedConfigurationData.Host);
						}
						else
						{
							log.debug("Trying to logon, even with no change on server, because plugin is not logged on yet");
						}
						
						// The web conference flag is cleared before testing. Because
						// modifiedConfigurationData is passed by ref, testCredentials may replace
						// the object, and this flag is whatever that object holds.
						modifiedConfigurationData.AddWebConference = false;
						log.info("clear the old Web conference settings, because of the PridaLor Server has changed");

						DialogResult retry = DialogResult.Retry;
						try
						{
							// Any exception leaves connectionSuccessful false and keeps its
							// message for the prompt below.
							connectionSuccessful = OpenSOANetworkAccess.testCredentials(ref modifiedConfigurationData, serverChange);
						}
						catch (NoOSCServerConnectionException ex)
						{
							failMessageText = ex.Message;
						}
						catch (Exception ex)
						{
							failMessageText = ex.Message;
						}
						
						if (!connectionSuccessful)
						{
							// Each Retry re-runs the test with the same data. Abort or Ignore
							// leaves the loop: Abort saves nothing and returns false, while Ignore
							// falls through to the save below.
							while ((connectionSuccessful == false) &&
							       (retry == DialogResult.Retry))
							{
								retry = MessageBox.Show(failMessageText,
									Resources.AddinResources.MessageBoxCaptionProblem, MessageBoxButtons.AbortRetryIgnore,
									MessageBoxIcon.Error);

								if (retry != DialogResult.Retry)
									break;

								log.info("user asked for retrying settings, loading configuration dialog again");
								Cursor.Current = Cursors.WaitCursor;
								configurationSaved = false;
							
								try
								{
									connectionSuccessful = OpenSOANetworkAccess.testCredentials(ref modifiedConfigurationData, serverChange);
								}
								catch (NoOSCServerConnectionException ex)
								{
									failMessageText = ex.Message;
								}
								catch (Exception ex)
								{
									failMessageText = ex.Message;
								}
                            
								Cursor.Current = Cursors.Default;
							
							}
						}

						// save new configuration if authorization was successful or user don't care if it's failed
						if (connectionSuccessful || (retry == DialogResult.Ignore))
						{
							ConfigurationManager.Instance.writeConfiguration(modifiedConfigurationData);
							ConfigurationManager.Instance.ReloadConfiguration();
							log.debug("saveOptions : " + modifiedConfigurationData);
							if (connectionSuccessful)
							{
								// reinitialize all configured plugins with a new thread
								log.info("try to restart all configured plugins after modify the configuration");
								// Refresh runs on a background MTA thread, so the UI thread is not
								// blocked and the thread does not keep the process alive.
								Thread refreshThread = new Thread(AddinModule.RefreshAll);
								refreshThread.SetApartmentState(ApartmentState.MTA);
								refreshThread.IsBackground = true;
								refreshThread.Start();
							}
							configurationSaved = true;
						}
					}
					else
					{
						// Does not require a test for the connection
						log.debug("the PridaLor server does not changed during configuration action");
						// Nothing relevant to the connection changed, so the settings are written
						// and the plugins are refreshed without testing credentials.
						ConfigurationManager.Instance.writeConfiguration(modifiedConfigurationData);
						ConfigurationManager.Instance.ReloadConfiguration();
						log.debug("saveOptions : " + modifiedConfigurationData);
						// reinitialize all configured plugins with a new thread
						log.info("try to restart all configured plugins after modify the configuration");
						Thread refreshThread = new Thread(AddinModule.RefreshAll);
						refreshThread.SetApartmentState(ApartmentState.MTA);
						refreshThread.IsBackground = true;
						refreshThread.Start();
						configurationSaved = true;
					}
				}
				else
				{
					log.warning("no modifiedConfigurationData available");
				}
			}
			catch (Exception e)
			{
				// A failure here logs and returns false, so the dialog stays open.
				log.error("an Exception occurs during SaveModifiedConfiguration {0}", e);
			}

			return configurationSaved;
		}

		private bool checkIfServerChange()
		{
			bool serverChange = false;

			try
			{
				// If either configuration or either host is null, the result is "no change"; a
				// test then happens only when the add-in is not logged on.
				if (configurationData == null)
				{
					return serverChange;
				}

				if (modifiedConfigurationData == null)
				{
					return serverChange;
				}

				if (modifiedConfigurationData.Host == null)
				{
					return serverChange;
				}

				if (configurationData.Host == null)
				{
					return serverChange;
				}

				// Host, port, user, decrypted password, Windows authentication and SSO decide
				// whether a change counts. Options such as presence, language or dial-out never
				// trigger a credential test.
				if (!string.Equals(configurationData.Host, modifiedConfigurationData.Host) ||
				    !configurationData.Port.Equals(modifiedConfigurationData.Port) ||
				    !string.Equals(configurationData.OscUser, modifiedConfigurationData.OscUser) ||
				    !string.Equals(configurationData.DecryptedPassword(), modifiedConfigurationData.DecryptedPassword()) ||
				    !configurationData.UseWinAuth.Equals(modifiedConfigurationData.UseWinAuth) ||
				    !configurationData.UseSSO.Equals(modifiedConfigurationData.UseSSO)
				)
				{
					serverChange = true;
				}
			}
			catch (Exception e)
			{
				log.error("an Exception occurs during checkIfServerChange {0}", e);
			}

			return serverChange;
		}

		private void textBox_executionDelay_Leave(object sender, EventArgs e)
		{
			try
			{
				// Leaving the box empty writes "0", so the error icon appears and the box holds a
				// value that int.Parse can read.
				if (string.IsNullOrEmpty(textBox_executionDelay.Text))
				{
					textBox_executionDelay.Text = "0";
				}

				if (textBox_executionDelay.Text.Trim() == "0")
				{
					pictureBox_executionDelay.Image = Resources.AddinResources.error;
					pictureBox_executionDelay.Visible = true;
				}
				else
				{
					pictureBox_executionDelay.Visible = false;
				}
			}
			catch (Exception ex)
			{
				log.error("Exception during textBox_executionDelay_Leave: {0}", ex);
			}
		}

		private void radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton radioButton = (RadioButton) sender;
			log.debug(radioButton.Name + " change : " + radioButton.Checked);
		}

		/// <summary>
		/// Runs on every close, including Cancel and the window close box. Any result other than OK
		/// is turned into Cancel.
		/// </summary>
		private void PridaLorConfiguration_FormClosing(object sender, FormClosingEventArgs e)
		{
			log.debug("restart connection timer");
			ResolveConnector.Instance.ConnectionTimer = true;
			if (DialogResult != DialogResult.OK)
			{
				DialogResult = DialogResult.Cancel;
			}
		}

		private void checkBox_UseSSO_CheckedChanged(object sender, EventArgs e)
		{
			// Single sign-on disables Windows authentication and the credential boxes.
			// checkBox_CheckedChanged disables SSO while Windows authentication is checked, so the
			// two choices exclude each other.
			checkBox_UseWinAuth.Enabled =
			textBox_userID.Enabled =
			textBox_password.Enabled = !checkBox_UseSSO.Checked;
		}

		private void linkAboutHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			var language = "en-US"; // english is the default.
			var culture = Thread.CurrentThread.CurrentUICulture;
			// LCID 7 or 1031 selects the German help file; every other UI culture gets
			// "help.en-US.pdf".
			if (culture.LCID == 7 || culture.LCID == 1031)
			{
				language = "de-DE";
			}

			var helpFile = Path.Combine(ConfigurationManager.Instance.PluginInstallationFolder, "help." + language + ".pdf");
			try
			{
				// Starting a path opens the file through its shell file association; a missing
				// file or a missing viewer is only logged.
				Process.Start(helpFile);
			}
			catch
			{
				log.error("could not start help file: " + helpFile);
			}
		}
		#endregion

		private void checkBox_UseHttps_CheckedChanged(object sender, EventArgs e)
		{
			var hostPart = textBox_host.Text;
			var portPart = textBox_portNumber.Text;

			if (checkBox_UseHttps.Checked)
			{
				textBox_host.Text = hostPart.Replace("http://", "https://");

				if ((string.Compare(portPart, "7789") == 0) || (string.Compare(portPart, "8443") == 0))
				{
					textBox_portNumber.Text = portPart.Replace("7789", "8443");
				}
			}
			else
			{
				textBox_host.Text = hostPart.Replace("https://", "http://");

				if ((string.Compare(portPart, "7789") == 0) || (string.Compare(portPart, "8443") == 0))
				{
					textBox_portNumber.Text = portPart.Replace("8443", "7789");
				}
			}
		}

		private void textBox_portNumber_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only digits and control characters such as Backspace get through; everything else is
			// dropped before it reaches the masked box.
			e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds the tooltip created by InitializeComponent, so it is disposed
			// together with the form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PridaLorConfiguration));
			this.button_cancel = new System.Windows.Forms.Button();
			this.button_ok = new System.Windows.Forms.Button();
			this.tabControl_Configuration = new System.Windows.Forms.TabControl();
			this.tabPage_Network = new System.Windows.Forms.TabPage();
			this.groupBox_networkConfiguration = new System.Windows.Forms.GroupBox();
			this.checkBox_UseHttps = new System.Windows.Forms.CheckBox();
			this.pictureBox_host = new System.Windows.Forms.PictureBox();
			this.pictureBox_portNumber = new System.Windows.Forms.PictureBox();
			this.textBox_host = new System.Windows.Forms.TextBox();
			this.label_host = new System.Windows.Forms.Label();
			this.textBox_portNumber = new System.Windows.Forms.MaskedTextBox();
			this.label_portNumber = new System.Windows.Forms.Label();
			this.groupBox_networkAccess = new System.Windows.Forms.GroupBox();
			this.pictureBox_userID = new System.Windows.Forms.PictureBox();
			this.pictureBox_password = new System.Windows.Forms.PictureBox();
			this.checkBox_UseSSO = new System.Windows.Forms.CheckBox();
			this.checkBox_UseWinAuth = new System.Windows.Forms.CheckBox();
			this.textBox_userID = new System.Windows.Forms.TextBox();
			this.textBox_password = new System.Windows.Forms.TextBox();
			this.label_userID = new System.Windows.Forms.Label();
			this.label_password = new System.Windows.Forms.Label();
			this.tabPage_AudioVideoConference = new System.Windows.Forms.TabPage();
			this.groupBox_webConference = new System.Windows.Forms.GroupBox();
			this.checkBox_addWebConference = new System.Windows.Forms.CheckBox();
			this.groupBox_DialOption = new System.Windows.Forms.GroupBox();
			this.comboBox_DialOption = new System.Windows.Forms.ComboBox();
			this.label_DialOption = new System.Windows.Forms.Label();
			this.groupBox_videoConferencing = new System.Windows.Forms.GroupBox();
			this.checkBox_addVideoConference = new System.Windows.Forms.CheckBox();
			this.groupBox_conferencingConfiguration = new System.Windows.Forms.GroupBox();
			this.checkBox_dialOutDefault = new System.Windows.Forms.CheckBox();
			this.checkBox_moderatedConference = new System.Windows.Forms.CheckBox();
			this.checkBox_nameRecording = new System.Windows.Forms.CheckBox();
			this.tabPage_Presence = new System.Windows.Forms.TabPage();
			this.groupBox_presenceConfiguration = new System.Windows.Forms.GroupBox();
			this.pictureBox_executionDelay = new System.Windows.Forms.PictureBox();
			this.checkBox_UsePresence = new System.Windows.Forms.CheckBox();
			this.label_executionDelay = new System.Windows.Forms.Label();
			this.textBox_executionDelay = new System.Windows.Forms.TextBox();
			this.tabPage_UserInterface = new System.Windows.Forms.TabPage();
			this.groupBox_standardLanguage = new System.Windows.Forms.GroupBox();
			this.label_invitationTextLanguage = new System.Windows.Forms.Label();
			this.comboBox_invitationTextLanguage = new System.Windows.Forms.ComboBox();
			this.groupBox_invitationText = new System.Windows.Forms.GroupBox();
			this.dataGridView_language = new System.Windows.Forms.DataGridView();
			this.column_language = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.column_lcid = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.column_include = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.groupBox_conferenceUI = new System.Windows.Forms.GroupBox();
			this.checkBox_OneClickConference = new System.Windows.Forms.CheckBox();
			this.tabPage_About = new System.Windows.Forms.TabPage();
			this.labelPermissionConference = new System.Windows.Forms.Label();
			this.labelPermissionPresence = new System.Windows.Forms.Label();
			this.labelAboutCopyright = new System.Windows.Forms.Label();
			this.linkAboutHelp = new System.Windows.Forms.LinkLabel();
			this.labelAboutVersion = new System.Windows.Forms.Label();
			this.labelAboutProduct = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.toolTip_Description = new System.Windows.Forms.ToolTip(this.components);
			this.tabControl_Configuration.SuspendLayout();
			this.tabPage_Network.SuspendLayout();
			this.groupBox_networkConfiguration.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_host)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_portNumber)).BeginInit();
			this.groupBox_networkAccess.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_userID)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_password)).BeginInit();
			this.tabPage_AudioVideoConference.SuspendLayout();
			this.groupBox_webConference.SuspendLayout();
			this.groupBox_DialOption.SuspendLayout();
			this.groupBox_videoConferencing.SuspendLayout();
			this.groupBox_conferencingConfiguration.SuspendLayout();
			this.tabPage_Presence.SuspendLayout();
			this.groupBox_presenceConfiguration.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_executionDelay)).BeginInit();
			this.tabPage_UserInterface.SuspendLayout();
			this.groupBox_standardLanguage.SuspendLayout();
			this.groupBox_invitationText.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_language)).BeginInit();
			this.groupBox_conferenceUI.SuspendLayout();
			this.tabPage_About.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// button_cancel
			// 
			resources.ApplyResources(this.button_cancel, "button_cancel");
			this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.UseVisualStyleBackColor = true;
			this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
			// 
			// button_ok
			// 
			resources.ApplyResources(this.button_ok, "button_ok");
			this.button_ok.Name = "button_ok";
			this.button_ok.UseVisualStyleBackColor = true;
			this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
			// 
			// tabControl_Configuration
			// 
			resources.ApplyResources(this.tabControl_Configuration, "tabControl_Configuration");
			this.tabControl_Configuration.Controls.Add(this.tabPage_Network);
			this.tabControl_Configuration.Controls.Add(this.tabPage_AudioVideoConference);
			this.tabControl_Configuration.Controls.Add(this.tabPage_Presence);
			this.tabControl_Configuration.Controls.Add(this.tabPage_UserInterface);
			this.tabControl_Configuration.Controls.Add(this.tabPage_About);
			this.tabControl_Configuration.Name = "tabControl_Configuration";
			this.tabControl_Configuration.SelectedIndex = 0;
			// 
			// tabPage_Network
			// 
			this.tabPage_Network.Controls.Add(this.groupBox_networkConfiguration);
			this.tabPage_Network.Controls.Add(this.groupBox_networkAccess);
			resources.ApplyResources(this.tabPage_Network, "tabPage_Network");
			this.tabPage_Network.Name = "tabPage_Network";
			this.tabPage_Network.UseVisualStyleBackColor = true;
			// 
			// groupBox_networkConfiguration
			// 
            resources.ApplyResources(this.groupBox_networkConfiguration, "groupBox_networkConfiguration");
            this.groupBox_networkConfiguration.Controls.Add(this.checkBox_UseHttps);
            this.groupBox_networkConfiguration.Controls.Add(this.pictureBox_host);
			this.groupBox_networkConfiguration.Controls.Add(this.pictureBox_portNumber);
			this.groupBox_networkConfiguration.Controls.Add(this.textBox_host);
			this.groupBox_networkConfiguration.Controls.Add(this.label_host);
			this.groupBox_networkConfiguration.Controls.Add(this.textBox_portNumber);
			this.groupBox_networkConfiguration.Controls.Add(this.label_portNumber);
			this.groupBox_networkConfiguration.Name = "groupBox_networkConfiguration";
			this.groupBox_networkConfiguration.TabStop = false;
			// 
			// checkBox_UseHttps
			// 
			resources.ApplyResources(this.checkBox_UseHttps, "checkBox_UseHttps");
			this.checkBox_UseHttps.Name = "checkBox_UseHttps";
			this.checkBox_UseHttps.UseVisualStyleBackColor = true;
			this.checkBox_UseHttps.CheckedChanged += new System.EventHandler(this.checkBox_UseHttps_CheckedChanged);
			// 
			// pictureBox_host
			// 
            resources.ApplyResources(this.pictureBox_host, "pictureBox_host");
            this.pictureBox_host.Name = "pictureBox_host";
			this.pictureBox_host.TabStop = false;
			// 
			// pictureBox_portNumber
			// 
            resources.ApplyResources(this.pictureBox_portNumber, "pictureBox_portNumber");
            this.pictureBox_portNumber.Name = "pictureBox_portNumber";
			this.pictureBox_portNumber.TabStop = false;
			// 
			// textBox_host
			// 
			resources.ApplyResources(this.textBox_host, "textBox_host");
			this.textBox_host.Name = "textBox_host";
			// 
			// label_host
			// 
			resources.ApplyResources(this.label_host, "label_host");
			this.label_host.Name = "label_host";
			// 
			// textBox_portNumber
			// 
			resources.ApplyResources(this.textBox_portNumber, "textBox_portNumber");
			this.textBox_portNumber.Name = "textBox_portNumber";
			this.textBox_portNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_portNumber_KeyPress);
			// 
			// label_portNumber
			// 
			resources.ApplyResources(this.label_portNumber, "label_portNumber");
			this.label_portNumber.Name = "label_portNumber";
			// 
			// groupBox_networkAccess
			// 
			resources.ApplyResources(this.groupBox_networkAccess, "groupBox_networkAccess");
			this.groupBox_networkAccess.Controls.Add(this.pictureBox_userID);
			this.groupBox_networkAccess.Controls.Add(this.pictureBox_password);
			this.groupBox_networkAccess.Controls.Add(this.checkBox_UseSSO);
			this.groupBox_networkAccess.Controls.Add(this.checkBox_UseWinAuth);
			this.groupBox_networkAccess.Controls.Add(this.textBox_userID);
			this.groupBox_networkAccess.Controls.Add(this.textBox_password);
			this.groupBox_networkAccess.Controls.Add(this.label_userID);
			this.groupBox_networkAccess.Controls.Add(this.label_password);
			this.groupBox_networkAccess.Name = "groupBox_networkAccess";
			this.groupBox_networkAccess.TabStop = false;
			// 
			// pictureBox_userID
			// 
			resources.ApplyResources(this.pictureBox_userID, "pictureBox_userID");
			this.pictureBox_userID.Name = "pictureBox_userID";
			this.pictureBox_userID.TabStop = false;
			// 
			// pictureBox_password
			// 
			resources.ApplyResources(this.pictureBox_password, "pictureBox_password");
			this.pictureBox_password.Name = "pictureBox_password";
			this.pictureBox_password.TabStop = false;
			// 
			// checkBox_UseSSO
			// 
			resources.ApplyResources(this.checkBox_UseSSO, "checkBox_UseSSO");
			this.checkBox_UseSSO.Name = "checkBox_UseSSO";
			this.checkBox_UseSSO.UseVisualStyleBackColor = true;
			this.checkBox_UseSSO.CheckedChanged += new System.EventHandler(this.checkBox_UseSSO_CheckedChanged);
			// 
			// checkBox_UseWinAuth
			// 
			resources.ApplyResources(this.checkBox_UseWinAuth, "checkBox_UseWinAuth");
			this.checkBox_UseWinAuth.Name = "checkBox_UseWinAuth";
			this.checkBox_UseWinAuth.UseVisualStyleBackColor = true;
			this.checkBox_UseWinAuth.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// textBox_userID
			// 
			resources.ApplyResources(this.textBox_userID, "textBox_userID");
			this.textBox_userID.Name = "textBox_userID";
			// 
			// textBox_password
			// 
			resources.ApplyResources(this.textBox_password, "textBox_password");
			this.textBox_password.Name = "textBox_password";
			// 
			// label_userID
			// 
			resources.ApplyResources(this.label_userID, "label_userID");
			this.label_userID.Name = "label_userID";
			// 
			// label_password
			// 
			resources.ApplyResources(this.label_password, "label_password");
			this.label_password.Name = "label_password";
			// 
			// tabPage_AudioVideoConference
			// 
			this.tabPage_AudioVideoConference.Controls.Add(this.groupBox_webConference);
			this.tabPage_AudioVideoConference.Controls.Add(this.groupBox_DialOption);
			this.tabPage_AudioVideoConference.Controls.Add(this.groupBox_videoConferencing);
			this.tabPage_AudioVideoConference.Controls.Add(this.groupBox_conferencingConfiguration);
			resources.ApplyResources(this.tabPage_AudioVideoConference, "tabPage_AudioVideoConference");
			this.tabPage_AudioVideoConference.Name = "tabPage_AudioVideoConference";
			this.tabPage_AudioVideoConference.UseVisualStyleBackColor = true;
			// 
			// groupBox_webConference
			// 
			resources.ApplyResources(this.groupBox_webConference, "groupBox_webConference");
			this.groupBox_webConference.Controls.Add(this.checkBox_addWebConference);
			this.groupBox_webConference.Name = "groupBox_webConference";
			this.groupBox_webConference.TabStop = false;
			// 
			// checkBox_addWebConference
			// 
			resources.ApplyResources(this.checkBox_addWebConference, "checkBox_addWebConference");
			this.checkBox_addWebConference.Name = "checkBox_addWebConference";
			this.toolTip_Description.SetToolTip(this.checkBox_addWebConference, resources.GetString("checkBox_addWebConference.ToolTip"));
			this.checkBox_addWebConference.UseVisualStyleBackColor = true;
			// 
			// groupBox_DialOption
			// 
			resources.ApplyResources(this.groupBox_DialOption, "groupBox_DialOption");
			this.groupBox_DialOption.Controls.Add(this.comboBox_DialOption);
			this.groupBox_DialOption.Controls.Add(this.label_DialOption);
			this.groupBox_DialOption.Name = "groupBox_DialOption";
			this.groupBox_DialOption.TabStop = false;
			// 
			// comboBox_DialOption
			// 
			this.comboBox_DialOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_DialOption.FormattingEnabled = true;
			resources.ApplyResources(this.comboBox_DialOption, "comboBox_DialOption");
			this.comboBox_DialOption.Name = "comboBox_DialOption";
			// 
			// label_DialOption
			// 
			resources.ApplyResources(this.label_DialOption, "label_DialOption");
			this.label_DialOption.Name = "label_DialOption";
			// 
			// groupBox_videoConferencing
			// 
			resources.ApplyResources(this.groupBox_videoConferencing, "groupBox_videoConferencing");
			this.groupBox_videoConferencing.Controls.Add(this.checkBox_addVideoConference);
			this.groupBox_videoConferencing.Name = "groupBox_videoConferencing";
			this.groupBox_videoConferencing.TabStop = false;
			// 
			// checkBox_addVideoConference
			// 
			resources.ApplyResources(this.checkBox_addVideoConference, "checkBox_addVideoConference");
			this.checkBox_addVideoConference.Name = "checkBox_addVideoConference";
			this.toolTip_Description.SetToolTip(this.checkBox_addVideoConference, resources.GetString("checkBox_addVideoConference.ToolTip"));
			this.checkBox_addVideoConference.UseVisualStyleBackColor = true;
			// 
			// groupBox_conferencingConfiguration
			// 
			resources.ApplyResources(this.groupBox_conferencingConfiguration, "groupBox_conferencingConfiguration");
			this.groupBox_conferencingConfiguration.Controls.Add(this.checkBox_dialOutDefault);
			this.groupBox_conferencingConfiguration.Controls.Add(this.checkBox_moderatedConference);
			this.groupBox_conferencingConfiguration.Controls.Add(this.checkBox_nameRecording);
			this.groupBox_conferencingConfiguration.Name = "groupBox_conferencingConfiguration";
			this.groupBox_conferencingConfiguration.TabStop = false;
			// 
			// checkBox_dialOutDefault
			// 
			resources.ApplyResources(this.checkBox_dialOutDefault, "checkBox_dialOutDefault");
			this.checkBox_dialOutDefault.Name = "checkBox_dialOutDefault";
			this.toolTip_Description.SetToolTip(this.checkBox_dialOutDefault, resources.GetString("checkBox_dialOutDefault.ToolTip"));
			this.checkBox_dialOutDefault.UseVisualStyleBackColor = true;
			// 
			// checkBox_moderatedConference
			// 
			resources.ApplyResources(this.checkBox_moderatedConference, "checkBox_moderatedConference");
			this.checkBox_moderatedConference.Name = "checkBox_moderatedConference";
			this.toolTip_Description.SetToolTip(this.checkBox_moderatedConference, resources.GetString("checkBox_moderatedConference.ToolTip"));
			this.checkBox_moderatedConference.UseVisualStyleBackColor = true;
			// 
			// checkBox_nameRecording
			// 
			resources.ApplyResources(this.checkBox_nameRecording, "checkBox_nameRecording");
			this.checkBox_nameRecording.Name = "checkBox_nameRecording";
			this.toolTip_Description.SetToolTip(this.checkBox_nameRecording, resources.GetString("checkBox_nameRecording.ToolTip"));
			this.checkBox_nameRecording.UseVisualStyleBackColor = true;
			// 
			// tabPage_Presence
			// 
			this.tabPage_Presence.Controls.Add(this.groupBox_presenceConfiguration);
			resources.ApplyResources(this.tabPage_Presence, "tabPage_Presence");
			this.tabPage_Presence.Name = "tabPage_Presence";
			this.tabPage_Presence.UseVisualStyleBackColor = true;
			// 
			// groupBox_presenceConfiguration
			// 
			resources.ApplyResources(this.groupBox_presenceConfiguration, "groupBox_presenceConfiguration");
			this.groupBox_presenceConfiguration.Controls.Add(this.pictureBox_executionDelay);
			this.groupBox_presenceConfiguration.Controls.Add(this.checkBox_UsePresence);
			this.groupBox_presenceConfiguration.Controls.Add(this.label_executionDelay);
			this.groupBox_presenceConfiguration.Controls.Add(this.textBox_executionDelay);
			this.groupBox_presenceConfiguration.Name = "groupBox_presenceConfiguration";
			this.groupBox_presenceConfiguration.TabStop = false;
			// 
			// pictureBox_executionDelay
			// 
			resources.ApplyResources(this.pictureBox_executionDelay, "pictureBox_executionDelay");
			this.pictureBox_executionDelay.Name = "pictureBox_executionDelay";
			this.pictureBox_executionDelay.TabStop = false;
			// 
			// checkBox_UsePresence
			// 
			resources.ApplyResources(this.checkBox_UsePresence, "checkBox_UsePresence");
			this.checkBox_UsePresence.Name = "checkBox_UsePresence";
			this.toolTip_Description.SetToolTip(this.checkBox_UsePresence, resources.GetString("checkBox_UsePresence.ToolTip"));
			this.checkBox_UsePresence.UseVisualStyleBackColor = true;
			// 
			// label_executionDelay
			// 
			resources.ApplyResources(this.label_executionDelay, "label_executionDelay");
			this.label_executionDelay.Name = "label_executionDelay";
			this.toolTip_Description.SetToolTip(this.label_executionDelay, resources.GetString("label_executionDelay.ToolTip"));
			// 
			// textBox_executionDelay
			// 
			resources.ApplyResources(this.textBox_executionDelay, "textBox_executionDelay");
			this.textBox_executionDelay.Name = "textBox_executionDelay";
			this.toolTip_Description.SetToolTip(this.textBox_executionDelay, resources.GetString("textBox_executionDelay.ToolTip"));
			this.textBox_executionDelay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_executionDelay_KeyDown);
			this.textBox_executionDelay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_executionDelay_KeyPress);
			this.textBox_executionDelay.Leave += new System.EventHandler(this.textBox_executionDelay_Leave);
			// 
			// tabPage_UserInterface
			// 
			this.tabPage_UserInterface.Controls.Add(this.groupBox_standardLanguage);
			this.tabPage_UserInterface.Controls.Add(this.groupBox_invitationText);
			this.tabPage_UserInterface.Controls.Add(this.groupBox_conferenceUI);
			resources.ApplyResources(this.tabPage_UserInterface, "tabPage_UserInterface");
			this.tabPage_UserInterface.Name = "tabPage_UserInterface";
			this.tabPage_UserInterface.UseVisualStyleBackColor = true;
			// 
			// groupBox_standardLanguage
			// 
			resources.ApplyResources(this.groupBox_standardLanguage, "groupBox_standardLanguage");
			this.groupBox_standardLanguage.Controls.Add(this.label_invitationTextLanguage);
			this.groupBox_standardLanguage.Controls.Add(this.comboBox_invitationTextLanguage);
			this.groupBox_standardLanguage.Name = "groupBox_standardLanguage";
			this.groupBox_standardLanguage.TabStop = false;
			// 
			// label_invitationTextLanguage
			// 
			resources.ApplyResources(this.label_invitationTextLanguage, "label_invitationTextLanguage");
			this.label_invitationTextLanguage.Name = "label_invitationTextLanguage";
			// 
			// comboBox_invitationTextLanguage
			// 
			this.comboBox_invitationTextLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_invitationTextLanguage.FormattingEnabled = true;
			resources.ApplyResources(this.comboBox_invitationTextLanguage, "comboBox_invitationTextLanguage");
			this.comboBox_invitationTextLanguage.Name = "comboBox_invitationTextLanguage";
			this.comboBox_invitationTextLanguage.Sorted = true;
			this.toolTip_Description.SetToolTip(this.comboBox_invitationTextLanguage, resources.GetString("comboBox_invitationTextLanguage.ToolTip"));
			this.comboBox_invitationTextLanguage.SelectedIndexChanged += new System.EventHandler(this.comboBox_CheckedChanged);
			// 
			// groupBox_invitationText
			// 
			resources.ApplyResources(this.groupBox_invitationText, "groupBox_invitationText");
			this.groupBox_invitationText.Controls.Add(this.dataGridView_language);
			this.groupBox_invitationText.Name = "groupBox_invitationText";
			this.groupBox_invitationText.TabStop = false;
			// 
			// dataGridView_language
			// 
			this.dataGridView_language.AllowUserToAddRows = false;
			this.dataGridView_language.AllowUserToDeleteRows = false;
			this.dataGridView_language.AllowUserToResizeColumns = false;
			this.dataGridView_language.AllowUserToResizeRows = false;
			resources.ApplyResources(this.dataGridView_language, "dataGridView_language");
			this.dataGridView_language.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridView_language.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridView_language.BackgroundColor = System.Drawing.Color.White;
			this.dataGridView_language.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView_language.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.column_language,
            this.column_lcid,
            this.column_include});
			this.dataGridView_language.Name = "dataGridView_language";
			this.dataGridView_language.RowHeadersVisible = false;
			this.dataGridView_language.RowTemplate.Height = 24;
			// 
			// column_language
			// 
			resources.ApplyResources(this.column_language, "column_language");
			this.column_language.Name = "column_language";
			this.column_language.ReadOnly = true;
			this.column_language.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// column_lcid
			// 
			resources.ApplyResources(this.column_lcid, "column_lcid");
			this.column_lcid.Name = "column_lcid";
			this.column_lcid.ReadOnly = true;
			// 
			// column_include
			// 
			resources.ApplyResources(this.column_include, "column_include");
			this.column_include.Name = "column_include";
			this.column_include.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// groupBox_conferenceUI
			// 
			resources.ApplyResources(this.groupBox_conferenceUI, "groupBox_conferenceUI");
			this.groupBox_conferenceUI.Controls.Add(this.checkBox_OneClickConference);
			this.groupBox_conferenceUI.Name = "groupBox_conferenceUI";
			this.groupBox_conferenceUI.TabStop = false;
			// 
			// checkBox_OneClickConference
			// 
			resources.ApplyResources(this.checkBox_OneClickConference, "checkBox_OneClickConference");
			this.checkBox_OneClickConference.Name = "checkBox_OneClickConference";
			this.toolTip_Description.SetToolTip(this.checkBox_OneClickConference, resources.GetString("checkBox_OneClickConference.ToolTip"));
			this.checkBox_OneClickConference.UseVisualStyleBackColor = true;
			// 
			// tabPage_About
			// 
			this.tabPage_About.Controls.Add(this.labelPermissionPresence);
			this.tabPage_About.Controls.Add(this.labelPermissionConference);
			this.tabPage_About.Controls.Add(this.labelAboutCopyright);
			this.tabPage_About.Controls.Add(this.linkAboutHelp);
			this.tabPage_About.Controls.Add(this.labelAboutVersion);
			this.tabPage_About.Controls.Add(this.labelAboutProduct);
			this.tabPage_About.Controls.Add(this.pictureBox1);
			resources.ApplyResources(this.tabPage_About, "tabPage_About");
			this.tabPage_About.Name = "tabPage_About";
			this.tabPage_About.UseVisualStyleBackColor = true;
			// 
			// labelPermissionConference
			// 
			resources.ApplyResources(this.labelPermissionConference, "labelPermissionConference");
			this.labelPermissionConference.ForeColor = System.Drawing.Color.Firebrick;
			this.labelPermissionConference.Name = "labelPermissionConference";
			// 
			// labelPermissionPresence
			// 
			resources.ApplyResources(this.labelPermissionPresence, "labelPermissionPresence");
			this.labelPermissionPresence.ForeColor = System.Drawing.Color.Firebrick;
			this.labelPermissionPresence.Name = "labelPermissionPresence";
			// 
			// labelAboutCopyright
			// 
			resources.ApplyResources(this.labelAboutCopyright, "labelAboutCopyright");
			this.labelAboutCopyright.Name = "labelAboutCopyright";
			// 
			// linkAboutHelp
			// 
			resources.ApplyResources(this.linkAboutHelp, "linkAboutHelp");
			this.linkAboutHelp.Name = "linkAboutHelp";
			this.linkAboutHelp.TabStop = true;
			this.linkAboutHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkAboutHelp_LinkClicked);
			// 
			// labelAboutVersion
			// 
			resources.ApplyResources(this.labelAboutVersion, "labelAboutVersion");
			this.labelAboutVersion.Name = "labelAboutVersion";
			// 
			// labelAboutProduct
			// 
			resources.ApplyResources(this.labelAboutProduct, "labelAboutProduct");
			this.labelAboutProduct.Name = "labelAboutProduct";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::Siemens.NorsaRio.Office.Configuration.Properties.Resources.elmerio_harmonize;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// toolTip_Description
			// 
			this.toolTip_Description.AutomaticDelay = 50;
			this.toolTip_Description.AutoPopDelay = 5000;
			this.toolTip_Description.InitialDelay = 50;
			this.toolTip_Description.IsBalloon = true;
			this.toolTip_Description.ReshowDelay = 10;
			// 
			// PridaLorConfiguration
			// 
			this.AcceptButton = this.button_ok;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.button_cancel;
			this.Controls.Add(this.tabControl_Configuration);
			this.Controls.Add(this.button_cancel);
			this.Controls.Add(this.button_ok);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.HelpButton = true;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PridaLorConfiguration";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PridaLorConfiguration_FormClosing);
			this.tabControl_Configuration.ResumeLayout(false);
			this.tabPage_Network.ResumeLayout(false);
			this.groupBox_networkConfiguration.ResumeLayout(false);
			this.groupBox_networkConfiguration.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_host)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_portNumber)).EndInit();
			this.groupBox_networkAccess.ResumeLayout(false);
			this.groupBox_networkAccess.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_userID)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_password)).EndInit();
			this.tabPage_AudioVideoConference.ResumeLayout(false);
			this.groupBox_webConference.ResumeLayout(false);
			this.groupBox_webConference.PerformLayout();
			this.groupBox_DialOption.ResumeLayout(false);
			this.groupBox_DialOption.PerformLayout();
			this.groupBox_videoConferencing.ResumeLayout(false);
			this.groupBox_videoConferencing.PerformLayout();
			this.groupBox_conferencingConfiguration.ResumeLayout(false);
			this.groupBox_conferencingConfiguration.PerformLayout();
			this.tabPage_Presence.ResumeLayout(false);
			this.groupBox_presenceConfiguration.ResumeLayout(false);
			this.groupBox_presenceConfiguration.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_executionDelay)).EndInit();
			this.tabPage_UserInterface.ResumeLayout(false);
			this.groupBox_standardLanguage.ResumeLayout(false);
			this.groupBox_standardLanguage.PerformLayout();
			this.groupBox_invitationText.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_language)).EndInit();
			this.groupBox_conferenceUI.ResumeLayout(false);
			this.groupBox_conferenceUI.PerformLayout();
			this.tabPage_About.ResumeLayout(false);
			this.tabPage_About.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
