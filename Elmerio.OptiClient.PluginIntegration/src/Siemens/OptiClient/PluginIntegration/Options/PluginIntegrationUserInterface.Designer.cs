namespace Siemens.OptiClient.PluginIntegration.Options
{
    using Siemens.OptiClient;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Siemens.OptiClient.PhoneControls;
    using Siemens.Runtime;
    using Elmerio.OptiClient.PluginIntegration;

    public class PluginIntegrationUserInterface : Serialization.OptionControl
    {

        #region Designer generated code

        private static readonly string l_sPluginIntegationUserInterface = Lng.GetString("PluginIntegration", "PluginIntegationUserInterface.Text", "User Interface");
        private static readonly string l_sConferenceUserInterface = Lng.GetString("PluginIntegration", "frameConferenceUserInterface.Text", "Conference User Interface");
        private static readonly string l_sUseDefaultConferencingOptions = Lng.GetString("PluginIntegration", "checkBoxCreateConferenceWithDefaultSettings.Text", "Create conference with default settings");
        private static readonly string l_sStandardLanguage = Lng.GetString("PluginIntegration", "frameStandardLanguage.Text", "Standard Language");
        private static readonly string l_sLanguage = Lng.GetString("PluginIntegration", "labelLanguage.Text", "Language");
        private static readonly string l_sInvitationText = Lng.GetString("PluginIntegration", "frameInvitationText.Text", "Invitation Text");

        private static readonly string l_sConferenceInvitationText = Lng.GetString("PluginIntegration", "frameConferenceInvitationText.Text", "Conference Invitation Text");

        private static readonly string l_sCatalan = Lng.GetString("PluginIntegration", "Catalan", "Catalan (Catalan)");
        private static readonly string l_sChinese = Lng.GetString("PluginIntegration", "ChineseSimplified", "Chinese Simplified");
        private static readonly string l_sCzech = Lng.GetString("PluginIntegration", "CzechRepublic", "Czech (Czech Republic)");
        private static readonly string l_sDutch = Lng.GetString("PluginIntegration", "DutchBelgium", "Dutch (Belgium)");
        private static readonly string l_sEnglish = Lng.GetString("PluginIntegration", "English", "English (United States)");
        private static readonly string l_sFrench = Lng.GetString("PluginIntegration", "French", "French (France)");
        private static readonly string l_sGerman = Lng.GetString("PluginIntegration", "German", "German (Germany)");
        private static readonly string l_sItalian = Lng.GetString("PluginIntegration", "Italian", "Italian (Italy)");
        private static readonly string l_sPortugueseBrazil = Lng.GetString("PluginIntegration", "PortugueseBrazil", "Portuguese (Brazil)");
        private static readonly string l_sPortuguesePortugal = Lng.GetString("PluginIntegration", "PortuguesePortugal", "Portuguese (Portugal)");
        private static readonly string l_sRussian = Lng.GetString("PluginIntegration", "Russian", "Russian (Russia)");
        private static readonly string l_sSpanish = Lng.GetString("PluginIntegration", "Spanish", "Spanish (Spain)");

        private static readonly string l_sPresenceConfiguration = Lng.GetString("PluginIntegration", "framePresenceConfiguration.Text", "Presence Configuration");
        private static readonly string l_sChangeUserPresenceSync = Lng.GetString("PluginIntegration", "ChangeUserPresence.Text", "Change user presence to ");
        private static readonly string l_sInAMeeting = Lng.GetString("PluginIntegration", "InAMeeting.Text", "In a meeting");

        private static readonly string l_sDefaultSettingsUCConference = Lng.GetString("PluginIntegration", "frameDefaultSettingsUCConference.Text", "Default settings for UC conference");
        private static readonly string l_sRequestUserName = Lng.GetString("PluginIntegration", "checkBoxRequestUserName.Text", "Request user name");
        private static readonly string l_sDialoutParticipants = Lng.GetString("PluginIntegration", "checkBoxDialoutParticipants.Text", "Dial out to participants");
        private static readonly string l_sModeratedConference = Lng.GetString("PluginIntegration", "checkBoxModeratedConference.Text", "Moderated conference");

        private Elmerio.OptiClient.PluginIntegration.PluginIntegrationParameters m_param;
        private Forms.Frame frameConferenceUserInterface;
        private Forms.Checkbox checkBoxUseDefaultConferencingOptions;
        private Forms.Frame frameStandardLanguage;
        private Windows.Forms.Combobox comboBoxLanguage;
        private Forms.Label labelLanguage;
        private Forms.Frame frameInvitationText;
        private Forms.Listbox listBoxInvitationText;
        private bool m_bRuntime;
        private Forms.Label labelUpdateTime;
        private Forms.Checkbox checkBoxUsePresenceSync;
        private Forms.Frame framePresenceConfiguration;
        private System.Windows.Forms.NumericUpDown numericUpDown1UpdateTime;
        private Forms.Frame frameAudioConference;
        private Forms.Checkbox checkBoxDialoutDefault;
        private Forms.Checkbox checkBoxModeratedConference;
        private Forms.Checkbox checkBoxRecordName;
        private Forms.Label labelOtherLanguage;
        private bool m_bReady = false;

        /// <summary>
        /// 	Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 	Constructor.
        /// </summary>
        public PluginIntegrationUserInterface(Elmerio.OptiClient.PluginIntegration.PluginIntegrationParameters pParam, bool bRuntime)
        {
            m_param = pParam;
            m_bRuntime = bRuntime;
            EnabledMode = Serialization.EnabledModes.EnabledGroup;
            
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Additional initializations.
            Text = l_sPluginIntegationUserInterface;

            framePresenceConfiguration.Text         = l_sPresenceConfiguration;
            checkBoxUsePresenceSync.Text            = l_sChangeUserPresenceSync + "\"" + l_sInAMeeting + "\"";
            frameAudioConference.Text               = l_sDefaultSettingsUCConference;
            checkBoxRecordName.Text                 = l_sRequestUserName;
            checkBoxModeratedConference.Text        = l_sModeratedConference;
            checkBoxDialoutDefault.Text             = l_sDialoutParticipants;

            frameConferenceUserInterface.Text = l_sConferenceUserInterface;
            checkBoxUseDefaultConferencingOptions.Text = l_sUseDefaultConferencingOptions;
            frameStandardLanguage.Text = l_sConferenceInvitationText;
            labelLanguage.Text = l_sStandardLanguage + ":";
            frameInvitationText.Text = l_sConferenceInvitationText;

            checkBoxUseDefaultConferencingOptions.Checked = m_param.UseDefaultConferencingOptions;

            checkBoxRecordName.Checked = m_param.AudioConferenceRecordName;
            checkBoxModeratedConference.Checked = m_param.AudioConferenceModeratedConference;
            checkBoxDialoutDefault.Checked = m_param.AudioConferenceDialoutDefault;
            checkBoxUsePresenceSync.Checked = m_param.UsePresenceSynchronization;
            numericUpDown1UpdateTime.Text = m_param.PresenceSynchronization.ToString();


            comboBoxLanguage.DisplayMember = "Text";
            comboBoxLanguage.ValueMember = "Value";
            listBoxInvitationText.DisplayMember = "Text";
            listBoxInvitationText.ValueMember = "Value";
            var cbItems = new[] {
                new { Text = l_sCatalan, Value = ((int)CalendarLanguage.ca).ToString()},
                new { Text = l_sChinese, Value = ((int)CalendarLanguage.zh).ToString()},
                new { Text = l_sCzech, Value = ((int)CalendarLanguage.cs).ToString()},
                new { Text = l_sDutch, Value = ((int)CalendarLanguage.nl).ToString()},
                new { Text = l_sEnglish, Value = ((int)CalendarLanguage.en).ToString()},
                new { Text = l_sFrench, Value = ((int)CalendarLanguage.fr).ToString()},
                new { Text = l_sGerman, Value = ((int)CalendarLanguage.de).ToString()},
                new { Text = l_sItalian, Value = ((int)CalendarLanguage.it).ToString()},
                new { Text = l_sPortugueseBrazil, Value = ((int)CalendarLanguage.pt_br).ToString()},
                new { Text = l_sPortuguesePortugal, Value = ((int)CalendarLanguage.pt).ToString()},
                new { Text = l_sRussian, Value = ((int)CalendarLanguage.ru).ToString()},
                new { Text = l_sSpanish, Value = ((int)CalendarLanguage.es).ToString()},
            };
            comboBoxLanguage.DataSource = cbItems;
            var cbItems2 = new[] {
                new { Text = l_sCatalan, Value = ((int)CalendarLanguage.ca).ToString()},
                new { Text = l_sChinese, Value = ((int)CalendarLanguage.zh).ToString()},
                new { Text = l_sCzech, Value = ((int)CalendarLanguage.cs).ToString()},
                new { Text = l_sDutch, Value = ((int)CalendarLanguage.nl).ToString()},
                new { Text = l_sEnglish, Value = ((int)CalendarLanguage.en).ToString()},
                new { Text = l_sFrench, Value = ((int)CalendarLanguage.fr).ToString()},
                new { Text = l_sGerman, Value = ((int)CalendarLanguage.de).ToString()},
                new { Text = l_sItalian, Value = ((int)CalendarLanguage.it).ToString()},
                new { Text = l_sPortugueseBrazil, Value = ((int)CalendarLanguage.pt_br).ToString()},
                new { Text = l_sPortuguesePortugal, Value = ((int)CalendarLanguage.pt).ToString()},
                new { Text = l_sRussian, Value = ((int)CalendarLanguage.ru).ToString()},
                new { Text = l_sSpanish, Value = ((int)CalendarLanguage.es).ToString()}
            };
            listBoxInvitationText.DataSource = cbItems2;

            // Combobox Standard Language
            comboBoxLanguage.SelectedValue = m_param.StandardLanguageAsInteger.ToString();

            // Listbox Invitation Text
            // Unselect
            ListBox.SelectedObjectCollection so = new ListBox.SelectedObjectCollection(listBoxInvitationText);
            so = listBoxInvitationText.SelectedItems;
            if (listBoxInvitationText.SelectedIndex != -1)
            {
                for (int i = so.Count - 1; i >= 0; i--)
                    listBoxInvitationText.SelectedItems.Remove(so[i]);
            }

            ListBox.ObjectCollection oc = new ListBox.ObjectCollection(listBoxInvitationText);
            oc = listBoxInvitationText.Items;
            for (int i = 0; i < m_param.arrEnabledLanguages.Length; i++)
            {
                for (int j = oc.Count - 1; j >= 0; j--)
                {
                    int iValue = 0;
                    if (int.TryParse(System.Text.RegularExpressions.Regex.Match(oc[j].ToString(), @"\d+").Value, out iValue))
                    {
                        if (iValue == (int)m_param.arrEnabledLanguages[i])
                        {
                            listBoxInvitationText.SelectedItems.Add(oc[j]);
                            break;
                        }
                    }
                }
            }

            switch (OptiClient.InstallationType)
            {
                case OptiClient.TypeOfInstallation.ClientSimple:
                    frameInvitationText.Visible = false;
                    listBoxInvitationText.Visible = false;
                    break;
            }

            if (Utils.getInstance().IsUCV11OrHigher())
            {
                checkBoxDialoutDefault.Hide();
            }

            m_bReady = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 	Required method for Designer support - do not modify
        /// 	the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            frameConferenceUserInterface = new Forms.Frame();
            checkBoxUseDefaultConferencingOptions = new Forms.Checkbox();
            frameStandardLanguage = new Forms.Frame();
            labelOtherLanguage = new Forms.Label();
            listBoxInvitationText = new Forms.Listbox();
            comboBoxLanguage = new Windows.Forms.Combobox();
            labelLanguage = new Forms.Label();
            frameInvitationText = new Forms.Frame();
            labelUpdateTime = new Forms.Label();
            checkBoxUsePresenceSync = new Forms.Checkbox();
            framePresenceConfiguration = new Forms.Frame();
            this.numericUpDown1UpdateTime = new System.Windows.Forms.NumericUpDown();
            frameAudioConference = new Forms.Frame();
            checkBoxDialoutDefault = new Forms.Checkbox();
            checkBoxModeratedConference = new Forms.Checkbox();
            checkBoxRecordName = new Forms.Checkbox();
            frameStandardLanguage.SuspendLayout();
            framePresenceConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1UpdateTime)).BeginInit();
            frameAudioConference.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelWarning
            // 
            this.labelWarning.Location = new System.Drawing.Point(30, 424);
            // 
            // labelAttention
            // 
            this.labelAttention.Location = new System.Drawing.Point(-3, 418);
            // 
            // frameConferenceUserInterface
            // 
            frameConferenceUserInterface.Location = new System.Drawing.Point(410, 383);
            frameConferenceUserInterface.Name = "frameConferenceUserInterface";
            frameConferenceUserInterface.Size = new System.Drawing.Size(401, 44);
            frameConferenceUserInterface.TabIndex = 2;
            frameConferenceUserInterface.TabStop = false;
            frameConferenceUserInterface.Text = "Conference User Interface";
            frameConferenceUserInterface.Visible = false;
            // 
            // checkBoxUseDefaultConferencingOptions
            // 
            checkBoxUseDefaultConferencingOptions.AutoSize = true;
            checkBoxUseDefaultConferencingOptions.Cursor = System.Windows.Forms.Cursors.Hand;
            checkBoxUseDefaultConferencingOptions.Location = new System.Drawing.Point(27, 88);
            checkBoxUseDefaultConferencingOptions.Name = "checkBoxUseDefaultConferencingOptions";
            checkBoxUseDefaultConferencingOptions.Size = new System.Drawing.Size(188, 18);
            checkBoxUseDefaultConferencingOptions.TabIndex = 3;
            checkBoxUseDefaultConferencingOptions.Text = "Use default conferencing options";
            checkBoxUseDefaultConferencingOptions.UseVisualStyleBackColor = true;
            // 
            // frameStandardLanguage
            // 
            frameStandardLanguage.Controls.Add(labelOtherLanguage);
            frameStandardLanguage.Controls.Add(this.listBoxInvitationText);
            frameStandardLanguage.Controls.Add(comboBoxLanguage);
            frameStandardLanguage.Controls.Add(labelLanguage);
            frameStandardLanguage.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            frameStandardLanguage.Location = new System.Drawing.Point(14, 228);
            frameStandardLanguage.Name = "frameStandardLanguage";
            frameStandardLanguage.Size = new System.Drawing.Size(378, 214);
            frameStandardLanguage.TabIndex = 3;
            frameStandardLanguage.TabStop = false;
            frameStandardLanguage.Text = "Conference Invitation Text";
            // 
            // labelOtherLanguage
            // 
            labelOtherLanguage.AutoSize = true;
            labelOtherLanguage.Location = new System.Drawing.Point(190, 21);
            labelOtherLanguage.Name = "labelOtherLanguage";
            labelOtherLanguage.Size = new System.Drawing.Size(94, 13);
            labelOtherLanguage.TabIndex = 5;
            labelOtherLanguage.Text = "Other Language:";
            // 
            // listBoxInvitationText
            // 
            this.listBoxInvitationText.FormattingEnabled = true;
            this.listBoxInvitationText.Location = new System.Drawing.Point(193, 37);
            this.listBoxInvitationText.Name = "listBoxInvitationText";
            this.listBoxInvitationText.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxInvitationText.Size = new System.Drawing.Size(162, 173);
            this.listBoxInvitationText.Sorted = true;
            this.listBoxInvitationText.TabIndex = 0;
            this.listBoxInvitationText.SelectedIndexChanged += new System.EventHandler(this.LanguageChanged);
            // 
            // comboBoxLanguage
            // 
            comboBoxLanguage.FormattingEnabled = true;
            comboBoxLanguage.Location = new System.Drawing.Point(9, 37);
            comboBoxLanguage.Name = "comboBoxLanguage";
            comboBoxLanguage.Size = new System.Drawing.Size(157, 21);
            comboBoxLanguage.TabIndex = 4;
            comboBoxLanguage.SelectedIndexChanged += new System.EventHandler(this.LanguageChanged);
            // 
            // labelLanguage
            // 
            labelLanguage.AutoSize = true;
            labelLanguage.Location = new System.Drawing.Point(6, 21);
            labelLanguage.Name = "labelLanguage";
            labelLanguage.Size = new System.Drawing.Size(111, 13);
            labelLanguage.TabIndex = 4;
            labelLanguage.Text = "Standard Language:";
            // 
            // frameInvitationText
            // 
            frameInvitationText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            frameInvitationText.Location = new System.Drawing.Point(398, 116);
            frameInvitationText.Name = "frameInvitationText";
            frameInvitationText.Size = new System.Drawing.Size(174, 229);
            frameInvitationText.TabIndex = 4;
            frameInvitationText.TabStop = false;
            frameInvitationText.Text = "Invitation Text";
            frameInvitationText.Visible = false;
            // 
            // labelUpdateTime
            // 
            labelUpdateTime.AutoSize = true;
            labelUpdateTime.Location = new System.Drawing.Point(199, 40);
            labelUpdateTime.Name = "labelUpdateTime";
            labelUpdateTime.Size = new System.Drawing.Size(128, 13);
            labelUpdateTime.TabIndex = 5;
            labelUpdateTime.Text = "Update time in seconds";
            labelUpdateTime.Visible = false;
            // 
            // checkBoxUsePresenceSync
            // 
            checkBoxUsePresenceSync.AutoSize = true;
            checkBoxUsePresenceSync.Checked = true;
            checkBoxUsePresenceSync.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBoxUsePresenceSync.Cursor = System.Windows.Forms.Cursors.Hand;
            checkBoxUsePresenceSync.Location = new System.Drawing.Point(13, 30);
            checkBoxUsePresenceSync.Name = "checkBoxUsePresenceSync";
            checkBoxUsePresenceSync.Size = new System.Drawing.Size(227, 18);
            checkBoxUsePresenceSync.TabIndex = 3;
            checkBoxUsePresenceSync.Text = "Change user presence to In a meeting";
            checkBoxUsePresenceSync.UseVisualStyleBackColor = true;
            // 
            // framePresenceConfiguration
            // 
            this.framePresenceConfiguration.Controls.Add(this.numericUpDown1UpdateTime);
            this.framePresenceConfiguration.Controls.Add(labelUpdateTime);
            this.framePresenceConfiguration.Controls.Add(checkBoxUsePresenceSync);
            this.framePresenceConfiguration.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.framePresenceConfiguration.Location = new System.Drawing.Point(14, 15);
            this.framePresenceConfiguration.Name = "framePresenceConfiguration";
            this.framePresenceConfiguration.Size = new System.Drawing.Size(323, 67);
            this.framePresenceConfiguration.TabIndex = 4;
            this.framePresenceConfiguration.TabStop = false;
            this.framePresenceConfiguration.Text = "Presence Configuration";
            // 
            // numericUpDown1UpdateTime
            // 
            this.numericUpDown1UpdateTime.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.numericUpDown1UpdateTime.Location = new System.Drawing.Point(205, 17);
            this.numericUpDown1UpdateTime.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown1UpdateTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1UpdateTime.Name = "numericUpDown1UpdateTime";
            this.numericUpDown1UpdateTime.Size = new System.Drawing.Size(52, 22);
            this.numericUpDown1UpdateTime.TabIndex = 3;
            this.numericUpDown1UpdateTime.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericUpDown1UpdateTime.Visible = false;
            // 
            // frameAudioConference
            // 
            frameAudioConference.Controls.Add(checkBoxDialoutDefault);
            frameAudioConference.Controls.Add(checkBoxModeratedConference);
            frameAudioConference.Controls.Add(checkBoxRecordName);
            frameAudioConference.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            frameAudioConference.Location = new System.Drawing.Point(14, 119);
            frameAudioConference.Name = "frameAudioConference";
            frameAudioConference.Size = new System.Drawing.Size(222, 94);
            frameAudioConference.TabIndex = 5;
            frameAudioConference.TabStop = false;
            frameAudioConference.Text = "Default settings for UC conference";
            // 
            // checkBoxDialoutDefault
            // 
            checkBoxDialoutDefault.AutoSize = true;
            checkBoxDialoutDefault.Cursor = System.Windows.Forms.Cursors.Hand;
            checkBoxDialoutDefault.Location = new System.Drawing.Point(13, 65);
            checkBoxDialoutDefault.Name = "checkBoxDialoutDefault";
            checkBoxDialoutDefault.Size = new System.Drawing.Size(151, 18);
            checkBoxDialoutDefault.TabIndex = 3;
            checkBoxDialoutDefault.Text = "Dial out to participants";
            checkBoxDialoutDefault.UseVisualStyleBackColor = true;
            // 
            // checkBoxModeratedConference
            // 
            checkBoxModeratedConference.AutoSize = true;
            checkBoxModeratedConference.Cursor = System.Windows.Forms.Cursors.Hand;
            checkBoxModeratedConference.Location = new System.Drawing.Point(13, 42);
            checkBoxModeratedConference.Name = "checkBoxModeratedConference";
            checkBoxModeratedConference.Size = new System.Drawing.Size(149, 18);
            checkBoxModeratedConference.TabIndex = 2;
            checkBoxModeratedConference.Text = "Moderated conference";
            checkBoxModeratedConference.UseVisualStyleBackColor = true;
            // 
            // checkBoxRecordName
            // 
            checkBoxRecordName.AutoSize = true;
            checkBoxRecordName.Cursor = System.Windows.Forms.Cursors.Hand;
            checkBoxRecordName.Location = new System.Drawing.Point(13, 19);
            checkBoxRecordName.Name = "checkBoxRecordName";
            checkBoxRecordName.Size = new System.Drawing.Size(130, 18);
            checkBoxRecordName.TabIndex = 1;
            checkBoxRecordName.Text = "Request user name";
            checkBoxRecordName.UseVisualStyleBackColor = true;
            // 
            // PluginIntegrationUserInterface
            // 
            this.Controls.Add(checkBoxUseDefaultConferencingOptions);
            this.Controls.Add(frameAudioConference);
            this.Controls.Add(frameInvitationText);
            this.Controls.Add(frameStandardLanguage);
            this.Controls.Add(frameConferenceUserInterface);
            this.Controls.Add(this.framePresenceConfiguration);
            this.HelpContextId = 38180;
            this.Name = "PluginIntegrationUserInterface";
            this.Size = new System.Drawing.Size(456, 447);
            this.Text = "User Interface";
            this.Controls.SetChildIndex(this.framePresenceConfiguration, 0);
            this.Controls.SetChildIndex(frameConferenceUserInterface, 0);
            this.Controls.SetChildIndex(frameStandardLanguage, 0);
            this.Controls.SetChildIndex(frameInvitationText, 0);
            this.Controls.SetChildIndex(frameAudioConference, 0);
            this.Controls.SetChildIndex(this.labelWarning, 0);
            this.Controls.SetChildIndex(this.labelAttention, 0);
            this.Controls.SetChildIndex(checkBoxUseDefaultConferencingOptions, 0);
            frameStandardLanguage.ResumeLayout(false);
            frameStandardLanguage.PerformLayout();
            this.framePresenceConfiguration.ResumeLayout(false);
            this.framePresenceConfiguration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1UpdateTime)).EndInit();
            frameAudioConference.ResumeLayout(false);
            frameAudioConference.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Designer generated code

        /// <summary>
        /// 	ApplyChanges.
        /// </summary>
        public override void ApplyChanges()
        {
            m_param.UseDefaultConferencingOptions = checkBoxUseDefaultConferencingOptions.Checked;

            m_param.AudioConferenceRecordName = checkBoxRecordName.Checked;
            m_param.AudioConferenceModeratedConference = checkBoxModeratedConference.Checked;
            m_param.AudioConferenceDialoutDefault = checkBoxDialoutDefault.Checked;
            m_param.PresenceSynchronization = int.Parse(numericUpDown1UpdateTime.Text);
            m_param.UsePresenceSynchronization = checkBoxUsePresenceSync.Checked;

            int iTmpLanguageValue = 0;
            if (int.TryParse(System.Convert.ToString(comboBoxLanguage.SelectedValue), out iTmpLanguageValue))
            {
                m_param.StandardLanguageAsInteger = iTmpLanguageValue;
            }

            // invitation text
            List<CalendarLanguage> iTmpLanguageValues = new List<CalendarLanguage>();
            ListBox.SelectedObjectCollection so = new ListBox.SelectedObjectCollection(listBoxInvitationText);
            so = listBoxInvitationText.SelectedItems;
            for (int i = so.Count - 1; i >= 0; i--)
            {
                int iValue = 0;
                if (int.TryParse(System.Text.RegularExpressions.Regex.Match(so[i].ToString(), @"\d+").Value, out iValue))
                {
                    iTmpLanguageValues.Add((CalendarLanguage)iValue);
                }
            }
            m_param.arrEnabledLanguages = iTmpLanguageValues.ToArray();
            base.ApplyChanges();
        }

        /// <summary>
        /// 	Language changed.
        /// </summary>
        private void LanguageChanged(object sender, System.EventArgs e)
        {
            if (!m_bReady) return;
            int iValue = 0;
            if (int.TryParse(comboBoxLanguage.SelectedValue.ToString(), out iValue))
            {
                ListBox.ObjectCollection oc = new ListBox.ObjectCollection(listBoxInvitationText);
                oc = listBoxInvitationText.Items;
                for (int j = oc.Count - 1; j >= 0; j--)
                {
                    int iTmpValue = 0;
                    if (int.TryParse(System.Text.RegularExpressions.Regex.Match(oc[j].ToString(), @"\d+").Value, out iTmpValue))
                    {
                        if (iTmpValue == iValue)
                        {
                            listBoxInvitationText.SelectedItems.Add(oc[j]);
                            break;
                        }
                    }
                }
            }
        }

        private void listBoxInvitationText_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!m_bReady) return;
            int iValue = 0;
            if (int.TryParse(System.Convert.ToString(comboBoxLanguage.SelectedValue), out iValue))
            {
                ListBox.ObjectCollection oc = new ListBox.ObjectCollection(listBoxInvitationText);
                oc = listBoxInvitationText.Items;
                for (int j = oc.Count - 1; j >= 0; j--)
                {
                    int iTmpValue = 0;
                    if (int.TryParse(System.Text.RegularExpressions.Regex.Match(oc[j].ToString(), @"\d+").Value, out iTmpValue))
                    {
                        if (iTmpValue == iValue)
                        {
                            listBoxInvitationText.SelectedItems.Add(oc[j]);
                            break;
                        }
                    }
                }
            }
        }
    }
}
