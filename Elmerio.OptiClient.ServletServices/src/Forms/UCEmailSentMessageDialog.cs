/*
 * A dialog that shows a localized message asking the user to check their mailbox after a request
 * was submitted. It closes with DialogResult.OK when its OK button is pressed.
 */
using Siemens.OptiClient.Forms;

namespace Elmerio.OptiClient.ServletServices.Forms
{
    public class UCEmailSentMessageDialog : Dialog
    {
        private Siemens.OptiClient.Forms.Button buttonOk;
        private Siemens.OptiClient.Forms.Label labelTitle;
        private Provider.Trace Trace = new Provider.Trace("EMSMD");
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The third argument is the fallback text used when no translation exists. It replaces the
        /// placeholder label text set by InitializeComponent.
        /// </summary>
        private static readonly string l_sEmailSentMessage = Siemens.Runtime.Lng.GetString("UCEmailSentMessageDialog", "EmailSentMessage.Text", "Your request has been submitted, please check your mailbox and follow the instructions. After your password has been reset, you may try to perform a new login.");

        public UCEmailSentMessageDialog()
        {
            InitializeComponent();
            this.labelTitle.Text = l_sEmailSentMessage;
        }
        /// <summary>
        /// Wired to buttonOk in InitializeComponent. It closes through the Dialog overload that
        /// takes a DialogResult.
        /// </summary>
        private void buttonResetPassword_Click(object sender, System.EventArgs e)
        {
            this.Close(System.Windows.Forms.DialogResult.OK);
        }

        /// <summary>
        /// Gives the OK button keyboard focus when the dialog loads. The button is also the
        /// AcceptButton, so Enter closes the dialog.
        /// </summary>
        private void UCEmailSentMessageDialog_Load(object sender, System.EventArgs e)
        {
            this.buttonOk.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.buttonOk = new Siemens.OptiClient.Forms.Button();
            this.labelTitle = new Siemens.OptiClient.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Standard;
            this.buttonOk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonOk.DragSize = new System.Drawing.Size(4, 4);
            this.buttonOk.DropDownArrowColor = System.Drawing.Color.Black;
            this.buttonOk.Location = new System.Drawing.Point(5, 147);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(87, 24);
            this.buttonOk.TabIndex = 6;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonResetPassword_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(26, 36);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(363, 89);
            this.labelTitle.TabIndex = 25;
            this.labelTitle.Text = "Your request...";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // UCEmailSentMessageDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelTitle);
            this.MaximumSize = new System.Drawing.Size(421, 176);
            this.Name = "UCEmailSentMessageDialog";
            this.ShowCloseButton = false;
            this.ShowHelpButton = false;
            this.Size = new System.Drawing.Size(421, 176);
            this.Load += new System.EventHandler(this.UCEmailSentMessageDialog_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
