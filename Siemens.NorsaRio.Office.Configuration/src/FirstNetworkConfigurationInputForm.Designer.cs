namespace Siemens.NorsaRio.Office.Configuration
{
    partial class FirstNetworkConfigurationInputForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirstNetworkConfigurationInputForm));
            this.groupBox_info = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox_UseHttps = new System.Windows.Forms.CheckBox();
            this.pictureBox_portNumber = new System.Windows.Forms.PictureBox();
            this.pictureBox_host = new System.Windows.Forms.PictureBox();
            this.maskedTextBox_Port = new System.Windows.Forms.MaskedTextBox();
            this.label_port = new System.Windows.Forms.Label();
            this.label_host = new System.Windows.Forms.Label();
            this.textBox_host = new System.Windows.Forms.TextBox();
            this.label_info_2 = new System.Windows.Forms.Label();
            this.groupBox_networkConfiguration = new System.Windows.Forms.GroupBox();
            this.checkBox_UseSSO = new System.Windows.Forms.CheckBox();
            this.checkBox_UseWinAuth = new System.Windows.Forms.CheckBox();
            this.pictureBox_password = new System.Windows.Forms.PictureBox();
            this.pictureBox_userID = new System.Windows.Forms.PictureBox();
            this.label_password = new System.Windows.Forms.Label();
            this.textBox_password = new System.Windows.Forms.TextBox();
            this.label_userID = new System.Windows.Forms.Label();
            this.textBox_userID = new System.Windows.Forms.TextBox();
            this.label_info_1 = new System.Windows.Forms.Label();
            this.button_apply = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.groupBox_info.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_portNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_host)).BeginInit();
            this.groupBox_networkConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_password)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_userID)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_info
            // 
            resources.ApplyResources(this.groupBox_info, "groupBox_info");
            this.groupBox_info.BackColor = System.Drawing.Color.White;
            this.groupBox_info.Controls.Add(this.groupBox1);
            this.groupBox_info.Controls.Add(this.label_info_2);
            this.groupBox_info.Controls.Add(this.groupBox_networkConfiguration);
            this.groupBox_info.Controls.Add(this.label_info_1);
            this.groupBox_info.Name = "groupBox_info";
            this.groupBox_info.TabStop = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.checkBox_UseHttps);
            this.groupBox1.Controls.Add(this.pictureBox_portNumber);
            this.groupBox1.Controls.Add(this.pictureBox_host);
            this.groupBox1.Controls.Add(this.maskedTextBox_Port);
            this.groupBox1.Controls.Add(this.label_port);
            this.groupBox1.Controls.Add(this.label_host);
            this.groupBox1.Controls.Add(this.textBox_host);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBox_UseHttps
            // 
            resources.ApplyResources(this.checkBox_UseHttps, "checkBox_UseHttps");
            this.checkBox_UseHttps.Name = "checkBox_UseHttps";
            this.checkBox_UseHttps.UseVisualStyleBackColor = true;
            this.checkBox_UseHttps.CheckedChanged += new System.EventHandler(this.checkBox_UseHttps_CheckedChanged);
            // 
            // pictureBox_portNumber
            // 
            resources.ApplyResources(this.pictureBox_portNumber, "pictureBox_portNumber");
            this.pictureBox_portNumber.Name = "pictureBox_portNumber";
            this.pictureBox_portNumber.TabStop = false;
            // 
            // pictureBox_host
            // 
            resources.ApplyResources(this.pictureBox_host, "pictureBox_host");
            this.pictureBox_host.Name = "pictureBox_host";
            this.pictureBox_host.TabStop = false;
            // 
            // maskedTextBox_Port
            // 
            resources.ApplyResources(this.maskedTextBox_Port, "maskedTextBox_Port");
            this.maskedTextBox_Port.Name = "maskedTextBox_Port";
            this.maskedTextBox_Port.TextChanged += new System.EventHandler(this.textBox_port_textChanged);
            this.maskedTextBox_Port.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maskedTextBox_Port_KeyPress);
            // 
            // label_port
            // 
            resources.ApplyResources(this.label_port, "label_port");
            this.label_port.BackColor = System.Drawing.Color.Transparent;
            this.label_port.Name = "label_port";
            // 
            // label_host
            // 
            resources.ApplyResources(this.label_host, "label_host");
            this.label_host.BackColor = System.Drawing.Color.Transparent;
            this.label_host.Name = "label_host";
            // 
            // textBox_host
            // 
            resources.ApplyResources(this.textBox_host, "textBox_host");
            this.textBox_host.Name = "textBox_host";
            this.textBox_host.TextChanged += new System.EventHandler(this.textBox_host_textChanged);
            // 
            // label_info_2
            // 
            resources.ApplyResources(this.label_info_2, "label_info_2");
            this.label_info_2.Name = "label_info_2";
            // 
            // groupBox_networkConfiguration
            // 
            resources.ApplyResources(this.groupBox_networkConfiguration, "groupBox_networkConfiguration");
            this.groupBox_networkConfiguration.Controls.Add(this.checkBox_UseSSO);
            this.groupBox_networkConfiguration.Controls.Add(this.checkBox_UseWinAuth);
            this.groupBox_networkConfiguration.Controls.Add(this.pictureBox_password);
            this.groupBox_networkConfiguration.Controls.Add(this.pictureBox_userID);
            this.groupBox_networkConfiguration.Controls.Add(this.label_password);
            this.groupBox_networkConfiguration.Controls.Add(this.textBox_password);
            this.groupBox_networkConfiguration.Controls.Add(this.label_userID);
            this.groupBox_networkConfiguration.Controls.Add(this.textBox_userID);
            this.groupBox_networkConfiguration.Name = "groupBox_networkConfiguration";
            this.groupBox_networkConfiguration.TabStop = false;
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
            this.checkBox_UseWinAuth.CheckedChanged += new System.EventHandler(this.checkBox_UseWinAuth_CheckedChanged);
            // 
            // pictureBox_password
            // 
            resources.ApplyResources(this.pictureBox_password, "pictureBox_password");
            this.pictureBox_password.Name = "pictureBox_password";
            this.pictureBox_password.TabStop = false;
            // 
            // pictureBox_userID
            // 
            resources.ApplyResources(this.pictureBox_userID, "pictureBox_userID");
            this.pictureBox_userID.Name = "pictureBox_userID";
            this.pictureBox_userID.TabStop = false;
            // 
            // label_password
            // 
            resources.ApplyResources(this.label_password, "label_password");
            this.label_password.BackColor = System.Drawing.Color.Transparent;
            this.label_password.Name = "label_password";
            // 
            // textBox_password
            // 
            resources.ApplyResources(this.textBox_password, "textBox_password");
            this.textBox_password.Name = "textBox_password";
            this.textBox_password.TextChanged += new System.EventHandler(this.textBox_password_textChanged);
            // 
            // label_userID
            // 
            resources.ApplyResources(this.label_userID, "label_userID");
            this.label_userID.BackColor = System.Drawing.Color.Transparent;
            this.label_userID.Name = "label_userID";
            // 
            // textBox_userID
            // 
            resources.ApplyResources(this.textBox_userID, "textBox_userID");
            this.textBox_userID.Name = "textBox_userID";
            this.textBox_userID.TextChanged += new System.EventHandler(this.textBox_userID_textChanged);
            // 
            // label_info_1
            // 
            resources.ApplyResources(this.label_info_1, "label_info_1");
            this.label_info_1.Name = "label_info_1";
            // 
            // button_apply
            // 
            resources.ApplyResources(this.button_apply, "button_apply");
            this.button_apply.Name = "button_apply";
            this.button_apply.UseVisualStyleBackColor = true;
            this.button_apply.Click += new System.EventHandler(this.button_apply_click);
            // 
            // button_cancel
            // 
            resources.ApplyResources(this.button_cancel, "button_cancel");
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_click);
            // 
            // FirstNetworkConfigurationInputForm
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.button_apply;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.button_cancel;
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_apply);
            this.Controls.Add(this.groupBox_info);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "FirstNetworkConfigurationInputForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.firstNetworkConfigurationInputForm_Load);
            this.groupBox_info.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_portNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_host)).EndInit();
            this.groupBox_networkConfiguration.ResumeLayout(false);
            this.groupBox_networkConfiguration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_password)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_userID)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_info;
        private System.Windows.Forms.Label label_info_1;
        private System.Windows.Forms.Label label_info_2;
        private System.Windows.Forms.Button button_apply;
        private System.Windows.Forms.GroupBox groupBox_networkConfiguration;
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.TextBox textBox_userID;
        private System.Windows.Forms.Label label_password;
        private System.Windows.Forms.TextBox textBox_password;
        private System.Windows.Forms.Label label_userID;
        private System.Windows.Forms.Label label_host;
        private System.Windows.Forms.TextBox textBox_host;
        private System.Windows.Forms.Label label_port;
        private System.Windows.Forms.MaskedTextBox maskedTextBox_Port;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pictureBox_password;
        private System.Windows.Forms.PictureBox pictureBox_userID;
        private System.Windows.Forms.PictureBox pictureBox_portNumber;
        private System.Windows.Forms.PictureBox pictureBox_host;
        private System.Windows.Forms.CheckBox checkBox_UseWinAuth;
        private System.Windows.Forms.CheckBox checkBox_UseSSO;
        private System.Windows.Forms.CheckBox checkBox_UseHttps;
    }
}
