using System;
using System.Text;
using System.Windows.Forms;
using Siemens.Runtime;
using Siemens.Windows.Forms;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.PhoneControls;
using Elmerio.OptiClient.PluginIntegration;

namespace Siemens.OptiClient.PluginIntegration.Options
{
    public class PluginIntegrationConference : Siemens.OptiClient.Serialization.OptionControl
    {
        private static readonly String l_sPluginIntegationConference = Lng.GetString("PluginIntegration", "PluginIntegationConference.Text", "Conference");
        private static readonly String l_sAudioConference = Lng.GetString("PluginIntegration", "frameAudioConference.Text", "Audio Conference");
        private static readonly String l_sVideoConference = Lng.GetString("PluginIntegration", "frameVideoConference.Text", "Video Conference");
        private static readonly String l_sWebConference = Lng.GetString("PluginIntegration", "frameWebConference.Text", "Web Conference");
        private static readonly String l_sAppointmentLocationField = Lng.GetString("PluginIntegration", "frameAppointmentLocationField.Text", "Appointment Location Field");
        private static readonly String l_sDialoutDefault = Lng.GetString("PluginIntegration", "checkBoxDialoutDefault.Text", "Dial-out default");
        private static readonly String l_sModeratedConference = Lng.GetString("PluginIntegration", "checkBoxModeratedConference.Text", "Moderated conference");
        private static readonly String l_sRecordName = Lng.GetString("PluginIntegration", "checkBoxRecordName.Text", "Record name");
        private static readonly String l_sAddVideoConference = Lng.GetString("PluginIntegration", "checkBoxAddVideoConference.Text", "Add video conference");
        private static readonly String l_sAddWebConference = Lng.GetString("PluginIntegration", "checkBoxAddWebConference.Text", "Add web conference");
        private static readonly String l_sDefaultInformation = Lng.GetString("PluginIntegration", "labelDefaultInformation.Text", "Default Information to be displayed"); 

        private readonly PluginIntegrationParameters m_param;
        private bool m_bRuntime;
        private static readonly String l_sConferenceNumberAndPIN = Lng.GetString("PluginIntegration", "ConferenceNumberAndPIN", "Conference Number And PIN");
        private static readonly String l_sConferencePIN = Lng.GetString("PluginIntegration", "ConferencePIN", "Conference PIN");
        private static readonly String l_sBlank= Lng.GetString("PluginIntegration", "Blank", "Blank");
         
	    internal IUserProfiles userProfiles
	    {
    		get
    		{
                if (_userProfiles==null)
                {
                    _userProfiles = (IUserProfiles)Siemens.OptiClient.Plugins.PluginManager.GetService(typeof(IUserProfiles));
                }
                return _userProfiles;
            }
	    }
        private IUserProfiles _userProfiles = null;
        public PluginIntegrationConference(PluginIntegrationParameters pParam, bool bRuntime)
        {
            m_param = pParam;
            m_bRuntime = bRuntime;

            EnabledMode = EnabledModes.LocalAndLoggedIn;

            InitializeComponent();

            Text = l_sPluginIntegationConference;
            frameAudioConference.Text = l_sAudioConference;
            frameVideoConference.Text = l_sVideoConference;
            frameWebConference.Text = l_sWebConference;
            frameAppointmentLocationField.Text = l_sAppointmentLocationField;
            checkBoxDialoutDefault.Text = l_sDialoutDefault;
            checkBoxModeratedConference.Text = l_sModeratedConference;
            checkBoxRecordName.Text = l_sRecordName;
            checkBoxAddVideoConference.Text = l_sAddVideoConference;
            checkBoxAddWebConference.Text = l_sAddWebConference;
            labelDefaultInformation.Text = l_sDefaultInformation;

            checkBoxRecordName.Checked = m_param.AudioConferenceRecordName;
            checkBoxModeratedConference.Checked = m_param.AudioConferenceModeratedConference;
            checkBoxDialoutDefault.Checked = m_param.AudioConferenceDialoutDefault;
            checkBoxAddVideoConference.Checked = m_param.AddVideoConference;
            checkBoxAddWebConference.Checked = m_param.AddWebConference;
            comboBoxDefaultInformation.DisplayMember = "Text";
            comboBoxDefaultInformation.ValueMember = "Value";
            var comboSource = new[] 
                {
                new { Text = l_sConferenceNumberAndPIN, Value = ((int)AppointmentLocationField.ConferenceNumberAndPIN).ToString() },
                new { Text = l_sConferencePIN, Value = ((int)AppointmentLocationField.ConferencePIN).ToString() },
                new { Text = l_sBlank, Value = ((int)AppointmentLocationField.Blank).ToString() }
                };   
            comboBoxDefaultInformation.DataSource = comboSource;
            comboBoxDefaultInformation.SelectedValue = ((int)m_param.afDefaultInformationDisplayed).ToString();
            if(OptiClient.InstallationType == OptiClient.TypeOfInstallation.Professional)
            {
                frameAppointmentLocationField.Visible = false;
                labelDefaultInformation.Visible = false;
                comboBoxDefaultInformation.Visible = false;
            }

            if (this.userProfiles != null)
            {
                if(this.userProfiles.EnableWebRTCScreenSharing)
                {
                   if(this.userProfiles.FindUserProfile("PERM-SCREENSHARE")|| 
                      ! Utils.getInstance().IsWebClientV10R5FR3OrHigher())
                   {
                	      	checkBoxAddVideoConference.Checked = true;
                	      	checkBoxAddWebConference.Checked = true;
                	      	frameVideoConference.Enabled = false;
                	      	frameWebConference.Enabled = false;
                   }
                }            	 
            }
        }

        #region Code-behind

        private System.ComponentModel.IContainer components = null;
        private Siemens.OptiClient.Forms.Frame frameAudioConference;
        private Siemens.OptiClient.Forms.Checkbox checkBoxDialoutDefault;
        private Siemens.OptiClient.Forms.Checkbox checkBoxModeratedConference;
        private Siemens.OptiClient.Forms.Checkbox checkBoxRecordName;
        private Siemens.OptiClient.Forms.Frame frameVideoConference;
        private Siemens.OptiClient.Forms.Checkbox checkBoxAddVideoConference;
        private Siemens.OptiClient.Forms.Frame frameWebConference;
        private Siemens.OptiClient.Forms.Checkbox checkBoxAddWebConference;
        private Siemens.OptiClient.Forms.Frame frameAppointmentLocationField;
        private Siemens.OptiClient.Forms.Combobox comboBoxDefaultInformation;
        private Siemens.OptiClient.Forms.Label labelDefaultInformation;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.frameAudioConference = new Siemens.OptiClient.Forms.Frame();
            this.checkBoxDialoutDefault = new Siemens.OptiClient.Forms.Checkbox();
            this.checkBoxModeratedConference = new Siemens.OptiClient.Forms.Checkbox();
            this.checkBoxRecordName = new Siemens.OptiClient.Forms.Checkbox();
            this.frameVideoConference = new Siemens.OptiClient.Forms.Frame();
            this.checkBoxAddVideoConference = new Siemens.OptiClient.Forms.Checkbox();
            this.frameWebConference = new Siemens.OptiClient.Forms.Frame();
            this.checkBoxAddWebConference = new Siemens.OptiClient.Forms.Checkbox();
            this.frameAppointmentLocationField = new Siemens.OptiClient.Forms.Frame();
            this.comboBoxDefaultInformation = new Siemens.OptiClient.Forms.Combobox();
            this.labelDefaultInformation = new Siemens.OptiClient.Forms.Label();
            this.frameAudioConference.SuspendLayout();
            this.frameVideoConference.SuspendLayout();
            this.frameWebConference.SuspendLayout();
            this.frameAppointmentLocationField.SuspendLayout();
            this.SuspendLayout();
            //
            // labelWarning
            // 
            this.labelWarning.Location = new System.Drawing.Point(26, 330);
            // 
            // labelAttention
            // 
            this.labelAttention.Location = new System.Drawing.Point(-3, 324);
            // 
            // frameAudioConference
            // 
            this.frameAudioConference.Controls.Add(this.checkBoxDialoutDefault);
            this.frameAudioConference.Controls.Add(this.checkBoxModeratedConference);
            this.frameAudioConference.Controls.Add(this.checkBoxRecordName);
            this.frameAudioConference.Location = new System.Drawing.Point(16, 16);
            this.frameAudioConference.Name = "frameAudioConference";
            this.frameAudioConference.Size = new System.Drawing.Size(164, 94);
            this.frameAudioConference.TabIndex = 2;
            this.frameAudioConference.TabStop = false;
            this.frameAudioConference.Text = "Audio Conference";
            // 
            // checkBoxDialoutDefault
            // 
            this.checkBoxDialoutDefault.AutoSize = true;
            this.checkBoxDialoutDefault.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxDialoutDefault.Location = new System.Drawing.Point(13, 65);
            this.checkBoxDialoutDefault.Name = "checkBoxDialoutDefault";
            this.checkBoxDialoutDefault.Size = new System.Drawing.Size(97, 17);
            this.checkBoxDialoutDefault.TabIndex = 3;
            this.checkBoxDialoutDefault.Text = "Dial-out default";
            this.checkBoxDialoutDefault.UseVisualStyleBackColor = true;
            // 
            // checkBoxModeratedConference
            // 
            this.checkBoxModeratedConference.AutoSize = true;
            this.checkBoxModeratedConference.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxModeratedConference.Location = new System.Drawing.Point(13, 42);
            this.checkBoxModeratedConference.Name = "checkBoxModeratedConference";
            this.checkBoxModeratedConference.Size = new System.Drawing.Size(134, 17);
            this.checkBoxModeratedConference.TabIndex = 2;
            this.checkBoxModeratedConference.Text = "Moderated conference";
            this.checkBoxModeratedConference.UseVisualStyleBackColor = true;
            // 
            // checkBoxRecordName
            // 
            this.checkBoxRecordName.AutoSize = true;
            this.checkBoxRecordName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxRecordName.Location = new System.Drawing.Point(13, 19);
            this.checkBoxRecordName.Name = "checkBoxRecordName";
            this.checkBoxRecordName.Size = new System.Drawing.Size(92, 17);
            this.checkBoxRecordName.TabIndex = 1;
            this.checkBoxRecordName.Text = "Record Name";
            this.checkBoxRecordName.UseVisualStyleBackColor = true;
            // 
            // frameVideoConference
            // 
            this.frameVideoConference.Controls.Add(this.checkBoxAddVideoConference);
            this.frameVideoConference.Location = new System.Drawing.Point(186, 16);
            this.frameVideoConference.Name = "frameVideoConference";
            this.frameVideoConference.Size = new System.Drawing.Size(166, 45);
            this.frameVideoConference.TabIndex = 3;
            this.frameVideoConference.TabStop = false;
            this.frameVideoConference.Text = "Video Conference";
            // 
            // checkBoxAddVideoConference
            // 
            this.checkBoxAddVideoConference.AutoSize = true;
            this.checkBoxAddVideoConference.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxAddVideoConference.Location = new System.Drawing.Point(6, 19);
            this.checkBoxAddVideoConference.Name = "checkBoxAddVideoConference";
            this.checkBoxAddVideoConference.Size = new System.Drawing.Size(131, 17);
            this.checkBoxAddVideoConference.TabIndex = 4;
            this.checkBoxAddVideoConference.Text = "Add video conference";
            this.checkBoxAddVideoConference.UseVisualStyleBackColor = true;
            // 
            // frameWebConference
            // 
            this.frameWebConference.Controls.Add(this.checkBoxAddWebConference);
            this.frameWebConference.Location = new System.Drawing.Point(186, 67);
            this.frameWebConference.Name = "frameWebConference";
            this.frameWebConference.Size = new System.Drawing.Size(166, 43);
            this.frameWebConference.TabIndex = 4;
            this.frameWebConference.TabStop = false;
            this.frameWebConference.Text = "Web Conference";
            // 
            // checkBoxAddWebConference
            // 
            this.checkBoxAddWebConference.AutoSize = true;
            this.checkBoxAddWebConference.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxAddWebConference.Location = new System.Drawing.Point(6, 19);
            this.checkBoxAddWebConference.Name = "checkBoxAddWebConference";
            this.checkBoxAddWebConference.Size = new System.Drawing.Size(125, 17);
            this.checkBoxAddWebConference.TabIndex = 5;
            this.checkBoxAddWebConference.Text = "Add web conference";
            this.checkBoxAddWebConference.UseVisualStyleBackColor = true;
            // 
            // frameAppointmentLocationField
            // 
            this.frameAppointmentLocationField.Controls.Add(this.comboBoxDefaultInformation);
            this.frameAppointmentLocationField.Controls.Add(this.labelDefaultInformation);
            this.frameAppointmentLocationField.Location = new System.Drawing.Point(16, 127);
            this.frameAppointmentLocationField.Name = "frameAppointmentLocationField";
            this.frameAppointmentLocationField.Size = new System.Drawing.Size(336, 97);
            this.frameAppointmentLocationField.TabIndex = 5;
            this.frameAppointmentLocationField.TabStop = false;
            this.frameAppointmentLocationField.Text = "Appointment Location Field";
            // 
            // comboBoxDefaultInformation
            // 
            this.comboBoxDefaultInformation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comboBoxDefaultInformation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDefaultInformation.FormattingEnabled = true;
            this.comboBoxDefaultInformation.Location = new System.Drawing.Point(13, 53);
            this.comboBoxDefaultInformation.MaxDropDownItems = 3;
            this.comboBoxDefaultInformation.Name = "comboBoxDefaultInformation";
            this.comboBoxDefaultInformation.Size = new System.Drawing.Size(170, 21);
            this.comboBoxDefaultInformation.TabIndex = 1;
            // 
            // labelDefaultInformation
            // 
            this.labelDefaultInformation.AutoSize = true;
            this.labelDefaultInformation.Location = new System.Drawing.Point(10, 37);
            this.labelDefaultInformation.Name = "labelDefaultInformation";
            this.labelDefaultInformation.Size = new System.Drawing.Size(173, 13);
            this.labelDefaultInformation.TabIndex = 0;
            this.labelDefaultInformation.Text = "Default Information to be displayed:";
            // 
            // PluginIntegationConference
            // 
            this.Controls.Add(this.frameAppointmentLocationField);
            this.Controls.Add(this.frameWebConference);
            this.Controls.Add(this.frameVideoConference);
            this.Controls.Add(this.frameAudioConference);
            this.HelpContextId = 38180;
            this.Name = "PluginIntegationConference";
            this.Text = "Conference";
            this.Controls.SetChildIndex(this.labelWarning, 0);
            this.Controls.SetChildIndex(this.labelAttention, 0);
            this.Controls.SetChildIndex(this.frameAudioConference, 0);
            this.Controls.SetChildIndex(this.frameVideoConference, 0);
            this.Controls.SetChildIndex(this.frameWebConference, 0);
            this.Controls.SetChildIndex(this.frameAppointmentLocationField, 0);
            this.frameAudioConference.ResumeLayout(false);
            this.frameAudioConference.PerformLayout();
            this.frameVideoConference.ResumeLayout(false);
            this.frameVideoConference.PerformLayout();
            this.frameWebConference.ResumeLayout(false);
            this.frameWebConference.PerformLayout();
            this.frameAppointmentLocationField.ResumeLayout(false);
            this.frameAppointmentLocationField.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
#endregion

        #endregion

        public override void ApplyChanges()
        {
            m_param.AudioConferenceRecordName = checkBoxRecordName.Checked;
            m_param.AudioConferenceModeratedConference = checkBoxModeratedConference.Checked;
            m_param.AudioConferenceDialoutDefault = checkBoxDialoutDefault.Checked;
            m_param.AddVideoConference = checkBoxAddVideoConference.Checked;
            m_param.AddWebConference = checkBoxAddWebConference.Checked;
            m_param.afDefaultInformationDisplayed = (AppointmentLocationField)Int32.Parse(comboBoxDefaultInformation.SelectedValue.ToString());
            base.ApplyChanges();
        }
    }
}
