namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    partial class WinFormPhoneNumberSelectionSmall
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// ListBox with phone numbers.
        /// </summary>
        private System.Windows.Forms.ListBox phoneNumberListBox;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.phoneNumberListBox = new System.Windows.Forms.ListBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // phoneNumberListBox
            // 
            this.phoneNumberListBox.FormattingEnabled = true;
            this.phoneNumberListBox.ItemHeight = 16;
            this.phoneNumberListBox.Location = new System.Drawing.Point(2, 3);
            this.phoneNumberListBox.Margin = new System.Windows.Forms.Padding(0);
            this.phoneNumberListBox.MinimumSize = new System.Drawing.Size(180, 84);
            this.phoneNumberListBox.Name = "phoneNumberListBox";
            this.phoneNumberListBox.Size = new System.Drawing.Size(180, 84);
            this.phoneNumberListBox.TabIndex = 0;
            this.phoneNumberListBox.SelectedIndexChanged += new System.EventHandler(this.phoneNumberListBox_SelectedIndexChanged);
            this.phoneNumberListBox.DoubleClick += new System.EventHandler(this.phoneNumberListBox_DoubleClick);
            this.phoneNumberListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.phoneNumberListBox_KeyDown);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(95, 91);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(86, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOK.Location = new System.Drawing.Point(3, 91);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(86, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // WinFormPhoneNumberSelectionSmall
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(243)))), ((int)(((byte)(244)))));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(184, 118);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.phoneNumberListBox);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "WinFormPhoneNumberSelectionSmall";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.WinFormPhoneNumberSelectionSmall_Deactivate);
            this.Load += new System.EventHandler(this.PhoneNumberSelection_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
