namespace Siemens.OptiClient.PluginIntegration.Options
{
    partial class PluginIntegrationGeneral
    {
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.checkBoxEnablePlaybackofVoicemails = new Siemens.OptiClient.Forms.Checkbox();
            this.frameCommonOptions = new Siemens.OptiClient.Forms.Frame();
            this.checkBoxShowPridalorToolbarActionsWithText = new Siemens.OptiClient.Forms.Checkbox();
            this.labelWarningNotesRestart = new Siemens.OptiClient.Forms.Label();
            this.frameCommonOptions.SuspendLayout();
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
            // checkBoxEnablePlaybackofVoicemails
            // 
            this.checkBoxEnablePlaybackofVoicemails.AutoSize = true;
            this.checkBoxEnablePlaybackofVoicemails.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxEnablePlaybackofVoicemails.Location = new System.Drawing.Point(16, 16);
            this.checkBoxEnablePlaybackofVoicemails.Name = "checkBoxEnablePlaybackofVoicemails";
            this.checkBoxEnablePlaybackofVoicemails.Size = new System.Drawing.Size(244, 18);
            this.checkBoxEnablePlaybackofVoicemails.TabIndex = 3;
            this.checkBoxEnablePlaybackofVoicemails.Text = "Enable the playback of voicemails in Outlook";
            this.checkBoxEnablePlaybackofVoicemails.UseVisualStyleBackColor = true;
            // 
            // frameCommonOptions
            // 
            this.frameCommonOptions.Controls.Add(this.checkBoxShowPridalorToolbarActionsWithText);
            this.frameCommonOptions.Location = new System.Drawing.Point(16, 16);
            this.frameCommonOptions.Name = "frameCommonOptions";
            this.frameCommonOptions.Size = new System.Drawing.Size(318, 52);
            this.frameCommonOptions.TabIndex = 4;
            this.frameCommonOptions.TabStop = false;
            this.frameCommonOptions.Text = "Common Options";
            this.frameCommonOptions.Visible = false;
            // 
            // checkBoxShowPridalorToolbarActionsWithText
            // 
            this.checkBoxShowPridalorToolbarActionsWithText.AutoSize = true;
            this.checkBoxShowPridalorToolbarActionsWithText.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxShowPridalorToolbarActionsWithText.Location = new System.Drawing.Point(6, 19);
            this.checkBoxShowPridalorToolbarActionsWithText.Name = "checkBoxShowPridalorToolbarActionsWithText";
            this.checkBoxShowPridalorToolbarActionsWithText.Size = new System.Drawing.Size(233, 18);
            this.checkBoxShowPridalorToolbarActionsWithText.TabIndex = 3;
            this.checkBoxShowPridalorToolbarActionsWithText.Text = "Show PridaLor toolbar actions with text";
            this.checkBoxShowPridalorToolbarActionsWithText.UseVisualStyleBackColor = true;
            // 
            // labelWarningNotesRestart
            // 
            this.labelWarningNotesRestart.AutoSize = true;
            this.labelWarningNotesRestart.Location = new System.Drawing.Point(19, 83);
            this.labelWarningNotesRestart.Name = "labelWarningNotesRestart";
            this.labelWarningNotesRestart.Size = new System.Drawing.Size(255, 13);
            this.labelWarningNotesRestart.TabIndex = 9;
            this.labelWarningNotesRestart.Text = "changes in this tab require IBM Notes to be restarted";
            this.labelWarningNotesRestart.Visible = false;
            // 
            // PluginIntegrationGeneral
            // 
            this.Controls.Add(this.labelWarningNotesRestart);
            this.Controls.Add(this.frameCommonOptions);
            this.Controls.Add(this.checkBoxEnablePlaybackofVoicemails);
            this.HelpContextId = 38180;
            this.Name = "PluginIntegationGeneral";
            this.Size = new System.Drawing.Size(448, 348);
            this.Text = "General";
            this.Controls.SetChildIndex(this.labelWarning, 0);
            this.Controls.SetChildIndex(this.labelAttention, 0);
            this.Controls.SetChildIndex(this.checkBoxEnablePlaybackofVoicemails, 0);
            this.Controls.SetChildIndex(this.frameCommonOptions, 0);
            this.Controls.SetChildIndex(this.labelWarningNotesRestart, 0);
            this.frameCommonOptions.ResumeLayout(false);
            this.frameCommonOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Siemens.OptiClient.Forms.Checkbox checkBoxEnablePlaybackofVoicemails;
        private Siemens.OptiClient.Forms.Frame frameCommonOptions;
        private Siemens.OptiClient.Forms.Checkbox checkBoxShowPridalorToolbarActionsWithText;
        private Siemens.OptiClient.Forms.Label labelWarningNotesRestart;
    }
}
