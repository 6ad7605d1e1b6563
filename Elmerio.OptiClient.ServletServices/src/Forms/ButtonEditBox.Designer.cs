using Elmerio.OptiClient.ServletServices.Properties;


namespace Elmerio.OptiClient.ServletServices.Forms
{
    partial class ButtonEditBox
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.phone = new System.Windows.Forms.TextBox();
            this.pictureLeft = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // phone
            // 
            this.phone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.phone.BackColor = System.Drawing.Color.White;
            this.phone.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.phone.Location = new System.Drawing.Point(10, 6);
            this.phone.Name = "phone";
            this.phone.Size = new System.Drawing.Size(107, 13);
            this.phone.TabIndex = 0;
            this.phone.KeyDown += new System.Windows.Forms.KeyEventHandler(this.phone_KeyDown);
            this.phone.MouseEnter += new System.EventHandler(this.ButtonEditBox_MouseHover);
            this.phone.MouseLeave += new System.EventHandler(this.ButtonEditBox_MouseLeave);
            this.phone.MouseHover += new System.EventHandler(this.ButtonEditBox_MouseHover);

            // 
            // pictureLeft
            // 
            this.pictureLeft.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.pictureLeft.BackgroundImage = Resources.Device_OfficePhone;
            this.pictureLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureLeft.Location = new System.Drawing.Point(0, 0);
            this.pictureLeft.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pictureLeft.MinimumSize = new System.Drawing.Size(22, 22);
            this.pictureLeft.Name = "pictureLeft";
            this.pictureLeft.Size = new System.Drawing.Size(27, 27);
            this.pictureLeft.TabIndex = 1;
            this.pictureLeft.TabStop = false;
            this.pictureLeft.MouseEnter += new System.EventHandler(this.ButtonEditBox_MouseHover);
            this.pictureLeft.MouseLeave += new System.EventHandler(this.ButtonEditBox_MouseLeave);
            this.pictureLeft.MouseHover += new System.EventHandler(this.ButtonEditBox_MouseHover);

            // 
            // ButtonEditBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = Resources.customBg;
            this.Controls.Add(this.phone);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ButtonEditBox";
            this.Size = new System.Drawing.Size(135, 27);
            this.MouseEnter += new System.EventHandler(this.ButtonEditBox_MouseHover);
            this.MouseLeave += new System.EventHandler(this.ButtonEditBox_MouseLeave);
            this.MouseHover += new System.EventHandler(this.ButtonEditBox_MouseHover);

            ((System.ComponentModel.ISupportInitialize)(this.pictureLeft)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox phone;
        private System.Windows.Forms.PictureBox pictureLeft;
    }
}
