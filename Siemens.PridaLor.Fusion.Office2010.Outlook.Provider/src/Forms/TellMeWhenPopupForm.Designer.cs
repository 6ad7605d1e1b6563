namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider.Forms
{
    partial class TellMeWhenPopupForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.tmwPopupAppeared = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tmwPopupAction1 = new System.Windows.Forms.Button();
            this.tmwPopupAction2 = new System.Windows.Forms.Button();
            this.tmwPopupAction3 = new System.Windows.Forms.Button();
            this.tmwPopupButtonClose = new System.Windows.Forms.Button();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // tmwPopupAppeared
            // 
            this.tmwPopupAppeared.AutoSize = true;
            this.tmwPopupAppeared.Location = new System.Drawing.Point(-2, 62);
            this.tmwPopupAppeared.Name = "tmwPopupAppeared";
            this.tmwPopupAppeared.Size = new System.Drawing.Size(110, 13);
            this.tmwPopupAppeared.TabIndex = 2;
            this.tmwPopupAppeared.Text = "01.01.2011 03:00 PM";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(-5, 75);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(247, 10);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // tmwPopupAction1
            // 
            this.tmwPopupAction1.FlatAppearance.BorderSize = 0;
            this.tmwPopupAction1.Location = new System.Drawing.Point(56, 91);
            this.tmwPopupAction1.Name = "tmwPopupAction1";
            this.tmwPopupAction1.Size = new System.Drawing.Size(20, 20);
            this.tmwPopupAction1.TabIndex = 8;
            this.tmwPopupAction1.UseVisualStyleBackColor = true;
            this.tmwPopupAction1.Click += new System.EventHandler(this.tmwPopupAction1_Click);
            // 
            // tmwPopupAction2
            // 
            this.tmwPopupAction2.FlatAppearance.BorderSize = 0;
            this.tmwPopupAction2.Location = new System.Drawing.Point(30, 91);
            this.tmwPopupAction2.Name = "tmwPopupAction2";
            this.tmwPopupAction2.Size = new System.Drawing.Size(20, 20);
            this.tmwPopupAction2.TabIndex = 9;
            this.tmwPopupAction2.UseVisualStyleBackColor = true;
            this.tmwPopupAction2.Click += new System.EventHandler(this.tmwPopupAction2_Click);
            // 
            // tmwPopupAction3
            // 
            this.tmwPopupAction3.FlatAppearance.BorderSize = 0;
            this.tmwPopupAction3.Location = new System.Drawing.Point(5, 91);
            this.tmwPopupAction3.Name = "tmwPopupAction3";
            this.tmwPopupAction3.Size = new System.Drawing.Size(20, 20);
            this.tmwPopupAction3.TabIndex = 10;
            this.tmwPopupAction3.UseVisualStyleBackColor = true;
            this.tmwPopupAction3.Click += new System.EventHandler(this.tmwPopupAction3_Click);
            // 
            // tmwPopupButtonClose
            // 
            this.tmwPopupButtonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.tmwPopupButtonClose.FlatAppearance.BorderSize = 0;
            this.tmwPopupButtonClose.Location = new System.Drawing.Point(229, 0);
            this.tmwPopupButtonClose.Name = "tmwPopupButtonClose";
            this.tmwPopupButtonClose.Size = new System.Drawing.Size(20, 20);
            this.tmwPopupButtonClose.TabIndex = 11;
            this.tmwPopupButtonClose.UseVisualStyleBackColor = true;
            this.tmwPopupButtonClose.Click += new System.EventHandler(this.tmwPopupButtonClose_Click);
            // 
            // richTextBox
            // 
            this.richTextBox.BackColor = System.Drawing.SystemColors.Menu;
            this.richTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox.Location = new System.Drawing.Point(1, 16);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.Size = new System.Drawing.Size(223, 43);
            this.richTextBox.TabIndex = 16;
            this.richTextBox.Text = "Max Beispiel hat seine Rufverfügbarkeit auf Verfügbar geändert!";
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(82, 91);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(167, 21);
            this.comboBox1.TabIndex = 18;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // TellMeWhenPopupForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.ClientSize = new System.Drawing.Size(254, 122);
            this.ControlBox = false;
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.richTextBox);
            this.Controls.Add(this.tmwPopupButtonClose);
            this.Controls.Add(this.tmwPopupAction3);
            this.Controls.Add(this.tmwPopupAction2);
            this.Controls.Add(this.tmwPopupAction1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tmwPopupAppeared);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TellMeWhenPopupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.TellMeWhenPopupForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label tmwPopupAppeared;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button tmwPopupAction1;
        private System.Windows.Forms.Button tmwPopupAction2;
        private System.Windows.Forms.Button tmwPopupAction3;
        private System.Windows.Forms.Button tmwPopupButtonClose;
        private System.Windows.Forms.RichTextBox richTextBox;
        private System.Windows.Forms.ComboBox comboBox1;
    }
}
