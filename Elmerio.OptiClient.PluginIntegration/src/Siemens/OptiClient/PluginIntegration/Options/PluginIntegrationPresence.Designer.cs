namespace Siemens.OptiClient.PluginIntegration.Options
{
    partial class PluginIntegrationPresence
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
            this.framePresenceConfiguration = new Siemens.OptiClient.Forms.Frame();
            this.numericUpDown1UpdateTime = new System.Windows.Forms.NumericUpDown();
            this.labelUpdateTime = new Siemens.OptiClient.Forms.Label();
            this.checkBoxUsePresenceSync = new Siemens.OptiClient.Forms.Checkbox();
            this.labelWarningNotesRestart = new Siemens.OptiClient.Forms.Label();
            this.framePresenceConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1UpdateTime)).BeginInit();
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
            // framePresenceConfiguration
            // 
            this.framePresenceConfiguration.Controls.Add(this.numericUpDown1UpdateTime);
            this.framePresenceConfiguration.Controls.Add(this.labelUpdateTime);
            this.framePresenceConfiguration.Controls.Add(this.checkBoxUsePresenceSync);
            this.framePresenceConfiguration.Location = new System.Drawing.Point(16, 16);
            this.framePresenceConfiguration.Name = "framePresenceConfiguration";
            this.framePresenceConfiguration.Size = new System.Drawing.Size(323, 78);
            this.framePresenceConfiguration.TabIndex = 2;
            this.framePresenceConfiguration.TabStop = false;
            this.framePresenceConfiguration.Text = "Presence Configuration";
            // 
            // numericUpDown1UpdateTime
            // 
            this.numericUpDown1UpdateTime.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.numericUpDown1UpdateTime.Location = new System.Drawing.Point(6, 42);
            this.numericUpDown1UpdateTime.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numericUpDown1UpdateTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown1UpdateTime.Name = "numericUpDown1UpdateTime";
            this.numericUpDown1UpdateTime.Size = new System.Drawing.Size(52, 20);
            this.numericUpDown1UpdateTime.TabIndex = 3;
            this.numericUpDown1UpdateTime.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.numericUpDown1UpdateTime.ValueChanged += new System.EventHandler(this.numericUpDown1UpdateTime_ValueChanged);
            // 
            // labelUpdateTime
            // 
            this.labelUpdateTime.AutoSize = true;
            this.labelUpdateTime.Location = new System.Drawing.Point(64, 44);
            this.labelUpdateTime.Name = "labelUpdateTime";
            this.labelUpdateTime.Size = new System.Drawing.Size(118, 13);
            this.labelUpdateTime.TabIndex = 5;
            this.labelUpdateTime.Text = "Update time in seconds";
            // 
            // checkBoxUsePresenceSync
            // 
            this.checkBoxUsePresenceSync.AutoSize = true;
            this.checkBoxUsePresenceSync.Checked = true;
            this.checkBoxUsePresenceSync.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUsePresenceSync.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxUsePresenceSync.Location = new System.Drawing.Point(6, 19);
            this.checkBoxUsePresenceSync.Name = "checkBoxUsePresenceSync";
            this.checkBoxUsePresenceSync.Size = new System.Drawing.Size(174, 18);
            this.checkBoxUsePresenceSync.TabIndex = 3;
            this.checkBoxUsePresenceSync.Text = "Use presence synchronization";
            this.checkBoxUsePresenceSync.UseVisualStyleBackColor = true;
            this.checkBoxUsePresenceSync.CheckedChanged += new System.EventHandler(this.checkBoxUsePresenceSync_CheckedChanged);
            // 
            // labelWarningNotesRestart
            // 
            this.labelWarningNotesRestart.AutoSize = true;
            this.labelWarningNotesRestart.Location = new System.Drawing.Point(16, 125);
            this.labelWarningNotesRestart.Name = "labelWarningNotesRestart";
            this.labelWarningNotesRestart.Size = new System.Drawing.Size(255, 13);
            this.labelWarningNotesRestart.TabIndex = 6;
            this.labelWarningNotesRestart.Text = "changes in this tab require IBM Notes to be restarted";
            this.labelWarningNotesRestart.Visible = false;
            // 
            // PluginIntegrationPresence
            // 
            this.Controls.Add(this.labelWarningNotesRestart);
            this.Controls.Add(this.framePresenceConfiguration);
            this.HelpContextId = 38180;
            this.Name = "PluginIntegationPresence";
            this.Text = "Presence";
            this.Controls.SetChildIndex(this.labelWarning, 0);
            this.Controls.SetChildIndex(this.labelAttention, 0);
            this.Controls.SetChildIndex(this.framePresenceConfiguration, 0);
            this.Controls.SetChildIndex(this.labelWarningNotesRestart, 0);
            this.framePresenceConfiguration.ResumeLayout(false);
            this.framePresenceConfiguration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1UpdateTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Siemens.OptiClient.Forms.Frame framePresenceConfiguration;
        private Siemens.OptiClient.Forms.Label labelUpdateTime;
        private Siemens.OptiClient.Forms.Checkbox checkBoxUsePresenceSync;
        private System.Windows.Forms.NumericUpDown numericUpDown1UpdateTime;
        private Siemens.OptiClient.Forms.Label labelWarningNotesRestart;
    }
}
