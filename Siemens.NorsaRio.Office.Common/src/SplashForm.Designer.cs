namespace Siemens.NorsaRio.Office.Common
{
    public partial class SplashForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label Message;
        private System.Windows.Forms.PictureBox Loading;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Message = new System.Windows.Forms.Label();
            this.Loading = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.Loading)).BeginInit();
            this.SuspendLayout();
            // 
            // Message
            // 
            this.Message.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Message.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Message.Location = new System.Drawing.Point(12, 16);
            this.Message.Name = "Message";
            this.Message.Size = new System.Drawing.Size(323, 26);
            this.Message.TabIndex = 0;
            this.Message.Text = "Starting Web Collaboration...";
            this.Message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Loading
            // 
            this.Loading.BackColor = System.Drawing.Color.White;
            this.Loading.Location = new System.Drawing.Point(110, 45);
            this.Loading.Name = "Loading";
            this.Loading.Size = new System.Drawing.Size(128, 34);
            this.Loading.TabIndex = 1;
            this.Loading.TabStop = false;
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(347, 99);
            this.ControlBox = false;
            this.Controls.Add(this.Loading);
            this.Controls.Add(this.Message);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "WebCollaborationSplash";
            this.TransparencyKey = System.Drawing.Color.Gainsboro;
            this.Activated += new System.EventHandler(this.WebCollaborationSplash_Activated);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WebCollaborationSplash_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.Loading)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
