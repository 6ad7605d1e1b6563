using System.Drawing;
using Siemens.OptiClient.Forms;

namespace Elmerio.OptiClient.ServletServices.Forms
{
    partial class UCResetPasswordDialog
    {
        private System.ComponentModel.IContainer components = null;

        private Siemens.OptiClient.Forms.Label labelWarning;
        private Siemens.OptiClient.Forms.Button buttonCancel;
        private Siemens.OptiClient.Forms.Button buttonResetPassword;
        private Siemens.OptiClient.Forms.Textbox textEmail;
        private Siemens.OptiClient.Forms.Label labelEmail;
        private Siemens.OptiClient.Forms.Label labelTitle;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelWarning = new Siemens.OptiClient.Forms.Label();
            this.buttonCancel = new Siemens.OptiClient.Forms.Button();
            this.buttonResetPassword = new Siemens.OptiClient.Forms.Button();
            this.textEmail = new Siemens.OptiClient.Forms.Textbox();
            this.labelEmail = new Siemens.OptiClient.Forms.Label();
            this.labelTitle = new Siemens.OptiClient.Forms.Label();
            this.SuspendLayout();
            // 
            // labelWarning
            // 
            this.labelWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWarning.ForeColor = System.Drawing.Color.Red;
            this.labelWarning.Location = new System.Drawing.Point(21, 12);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(327, 16);
            this.labelWarning.TabIndex = 12;
            this.labelWarning.Text = "Warning";
            this.labelWarning.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Small;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonCancel.DragSize = new System.Drawing.Size(4, 4);
            this.buttonCancel.DropDownArrowColor = System.Drawing.Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(309, 140);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // buttonResetPassword
            // 
            this.buttonResetPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonResetPassword.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Small;
            this.buttonResetPassword.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonResetPassword.DragSize = new System.Drawing.Size(4, 4);
            this.buttonResetPassword.DropDownArrowColor = System.Drawing.Color.Black;
            this.buttonResetPassword.Enabled = false;
            this.buttonResetPassword.Location = new System.Drawing.Point(131, 140);
            this.buttonResetPassword.Name = "buttonResetPassword";
            this.buttonResetPassword.Size = new System.Drawing.Size(172, 24);
            this.buttonResetPassword.TabIndex = 6;
            this.buttonResetPassword.Text = "Reset my password";
            this.buttonResetPassword.Click += new System.EventHandler(this.buttonResetPassword_Click);
            // 
            // textEmail
            // 
            this.textEmail.Location = new System.Drawing.Point(127, 85);
            this.textEmail.MaxLength = 100;
            this.textEmail.Name = "textEmail";
            this.textEmail.Size = new System.Drawing.Size(244, 20);
            this.textEmail.TabIndex = 5;
            this.textEmail.TextChanged += new System.EventHandler(this.textEmail_TextChanged);
            // 
            // labelEmail
            // 
            this.labelEmail.Location = new System.Drawing.Point(21, 85);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(100, 20);
            this.labelEmail.TabIndex = 18;
            this.labelEmail.Text = "Email:";
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(21, 31);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(395, 20);
            this.labelTitle.TabIndex = 25;
            this.labelTitle.Text = "Please fill in your email address to request a password reset.";
            // 
            // UCResetPasswordDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonResetPassword);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelEmail);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.textEmail);
            this.MaximumSize = new System.Drawing.Size(421, 176);
            this.Name = "UCResetPasswordDialog";
            this.Size = new System.Drawing.Size(421, 176);
            this.Load += new System.EventHandler(this.DialogCredentialsDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }//class UCResetPasswordDialog 
}//namespace Elmerio.OptiClient.ServletServices.Forms
