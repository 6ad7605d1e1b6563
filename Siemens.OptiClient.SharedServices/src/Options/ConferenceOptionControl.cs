/*
 * Options page with two dial-in/dial-out radio pairs, one for open conferences and one for
 * moderated conferences, backed by a Params.Conference object. The constructor builds the
 * controls, then checks one box in each pair from the object's two flags. ApplyChanges writes the
 * pair states back to the same object, so edits reach it only when ApplyChanges is called.
 */
using SiemensOptiClientSharedServices = Siemens.OptiClient.SharedServices;

namespace Siemens.OptiClient.SharedServices.Options
{
    public class ConferenceOptionControl
        : Serialization.OptionControl
    {
        private Forms.Frame frameDialInDefaultOpenConference;
        private Forms.Optionbox optionboxDialInDefaultOpenConference;
        private Forms.Optionbox optionboxDialOutDefaultOpenConference;
        private Forms.Frame frameDialInDefaultModeratedConference;
        private Forms.Optionbox optionboxDialInDefaultModeratedConference;
        private Forms.Optionbox optionboxDialOutDefaultModeratedConference;
        private Params.Conference m_param;

        public ConferenceOptionControl(Params.Conference param)
        {
            this.InitializeComponent();

            m_param = param;

            // Exactly one box per pair is checked here: true selects Dial-in and false selects
            // Dial-out.
            if (m_param.DialInDefaultOpenConference)
            {
                optionboxDialInDefaultOpenConference.Checked = true;
            }
            else
            {
                optionboxDialOutDefaultOpenConference.Checked = true;
            }

            if (m_param.DialInDefaultModeratedConference)
            {
                optionboxDialInDefaultModeratedConference.Checked = true;
            }
            else
            {
                optionboxDialOutDefaultModeratedConference.Checked = true;
            }
        }

        private void InitializeComponent()
        {
            this.frameDialInDefaultOpenConference = new Forms.Frame();
            this.optionboxDialInDefaultOpenConference = new Forms.Optionbox();
            this.optionboxDialOutDefaultOpenConference = new Forms.Optionbox();
            this.frameDialInDefaultModeratedConference = new Forms.Frame();
            this.optionboxDialInDefaultModeratedConference = new Forms.Optionbox();
            this.optionboxDialOutDefaultModeratedConference = new Forms.Optionbox();
            this.frameDialInDefaultOpenConference.SuspendLayout();
            this.frameDialInDefaultModeratedConference.SuspendLayout();
            this.SuspendLayout();
            //
            // frameDialInDefaultOpenConference
            //
            this.frameDialInDefaultOpenConference.Controls.Add(this.optionboxDialInDefaultOpenConference);
            this.frameDialInDefaultOpenConference.Controls.Add(this.optionboxDialOutDefaultOpenConference);
            this.frameDialInDefaultOpenConference.Location = new System.Drawing.Point(4, 4);
            this.frameDialInDefaultOpenConference.Name = "frameDialInDefaultOpenConference";
            this.frameDialInDefaultOpenConference.Size = new System.Drawing.Size(470, 100);
            this.frameDialInDefaultOpenConference.TabIndex = 0;
            this.frameDialInDefaultOpenConference.TabStop = false;
            this.frameDialInDefaultOpenConference.Text = "Dial-in/dial-out default setting for open conferences";
            //
            // optionboxDialInDefaultOpenConference
            //
            this.optionboxDialInDefaultOpenConference.Location = new System.Drawing.Point(8, 35);
            this.optionboxDialInDefaultOpenConference.Name = "optionboxDialInDefaultOpenConference";
            this.optionboxDialInDefaultOpenConference.Size = new System.Drawing.Size(454, 24);
            this.optionboxDialInDefaultOpenConference.TabIndex = 0;
            this.optionboxDialInDefaultOpenConference.Text = "Dial-in";
            this.optionboxDialInDefaultOpenConference.UseVisualStyleBackColor = true;
            //
            // optionboxDialOutDefaultOpenConference
            //
            this.optionboxDialOutDefaultOpenConference.Location = new System.Drawing.Point(8, 63);
            this.optionboxDialOutDefaultOpenConference.Name = "optionboxDialOutDefaultOpenConference";
            this.optionboxDialOutDefaultOpenConference.Size = new System.Drawing.Size(454, 24);
            this.optionboxDialOutDefaultOpenConference.TabIndex = 0;
            this.optionboxDialOutDefaultOpenConference.Text = "Dial-out";
            this.optionboxDialOutDefaultOpenConference.UseVisualStyleBackColor = true;
            //
            // frameDialInDefaultModeratedConference
            //
            this.frameDialInDefaultModeratedConference.Controls.Add(this.optionboxDialInDefaultModeratedConference);
            this.frameDialInDefaultModeratedConference.Controls.Add(this.optionboxDialOutDefaultModeratedConference);
            this.frameDialInDefaultModeratedConference.Location = new System.Drawing.Point(4, 120);
            this.frameDialInDefaultModeratedConference.Name = "frameDialInDefaultModeratedConference";
            this.frameDialInDefaultModeratedConference.Size = new System.Drawing.Size(470, 100);
            this.frameDialInDefaultModeratedConference.TabIndex = 0;
            this.frameDialInDefaultModeratedConference.TabStop = false;
            this.frameDialInDefaultModeratedConference.Text = "Dial-in/dial-out default setting for moderated conferences";
            //
            // optionboxDialInDefaultModeratedConference
            //
            this.optionboxDialInDefaultModeratedConference.Location = new System.Drawing.Point(8, 35);
            this.optionboxDialInDefaultModeratedConference.Name = "optionboxDialInDefaultModeratedConference";
            this.optionboxDialInDefaultModeratedConference.Size = new System.Drawing.Size(454, 24);
            this.optionboxDialInDefaultModeratedConference.TabIndex = 0;
            this.optionboxDialInDefaultModeratedConference.Text = "Dial-in";
            this.optionboxDialInDefaultModeratedConference.UseVisualStyleBackColor = true;
            //
            // optionboxDialOutDefaultModeratedConference
            //
            this.optionboxDialOutDefaultModeratedConference.Location = new System.Drawing.Point(8, 63);
            this.optionboxDialOutDefaultModeratedConference.Name = "optionboxDialOutDefaultModeratedConference";
            this.optionboxDialOutDefaultModeratedConference.Size = new System.Drawing.Size(454, 24);
            this.optionboxDialOutDefaultModeratedConference.TabIndex = 0;
            this.optionboxDialOutDefaultModeratedConference.Text = "Dial-out";
            this.optionboxDialOutDefaultModeratedConference.UseVisualStyleBackColor = true;
            //
            // ConferenceOptionControl
            //
            this.Controls.Add(this.frameDialInDefaultOpenConference);
            this.Controls.Add(this.frameDialInDefaultModeratedConference);
            this.EnabledMode = Serialization.EnabledModes.PHONE;
            this.HelpContextId = 63160;
            this.Name = "ConferenceOptionControl";
            this.Size = new System.Drawing.Size(478, 348);
            this.Text = "Conference";

            this.Controls.SetChildIndex(this.frameDialInDefaultModeratedConference, 0);
            this.Controls.SetChildIndex(this.frameDialInDefaultOpenConference, 0);
            this.frameDialInDefaultOpenConference.ResumeLayout(false);
            this.frameDialInDefaultModeratedConference.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public override void ApplyChanges()
        {
            // Only the Dial-in boxes are read, so a checked Dial-out box stores false.
            m_param.DialInDefaultOpenConference = optionboxDialInDefaultOpenConference.Checked;
            m_param.DialInDefaultModeratedConference = optionboxDialInDefaultModeratedConference.Checked;
        }
    }
}
