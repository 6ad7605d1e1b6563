/*
 * Shows a modal error dialog for a failed operation, with an error sign, the product name as title
 * and a message built from a caller text plus a localized text chosen by exception type. The
 * exception overload builds, shows and disposes the form inside a delegate passed to
 * ThreadHelper's runInBackground. The private constructor fixes the thread's UI culture, builds
 * the controls and picks the icon from the connector flag in Registry. The string-only overload
 * skips this form and uses a standard message box on the caller's thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Properties;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Forms
{
	public class ReportSdkProblemForm : Form
	{
        /// <summary>
        /// One static logger shared by every instance and both static overloads.
        /// </summary>
        protected static LogDispatcher log = LogDispatcher.Instance;

        private IContainer components;

        private Button buttonOk;

        private Label labelErrorMessage;

        private PictureBox pictureErrorSign;

        /// <summary>
        /// Private, so instances are only created inside the exception overload's delegate.
        /// </summary>
        private ReportSdkProblemForm() {
            log.info("Creating form", new object[0]);
            // Set before InitializeComponent so resources read while the controls are built use
            // the add-in culture on the thread that runs the constructor.
            Thread.CurrentThread.CurrentUICulture = AddinResources.Culture;
            InitializeComponent();
            Util.ResetControlToCulture(this, Util.ThisAddinCulture);
            if (Registry.IsPridaLorUcConnector)
            {
                base.Icon = AddinResources.new_icon;
            }
            else
            {
                base.Icon = AddinResources.new_fusion;
            }
            base.Text = GlobalResources.ProductName;
            this.pictureErrorSign.Image = AddinResources.ErrorSign;
        }

        public static void ShowErrorDialog(string information, System.Exception e) {
            log.info("Show Error Dialog: information=" + information + ",  Exception=" + e?.Message, new object[0]);
            // Creation, ShowDialog and Dispose all run in this delegate, so the form is used only
            // on the thread that runs it.
            ThreadHelper.getInstance().runInBackground("ErrorWindow", delegate
            {
                ReportSdkProblemForm reportSdkProblemForm = new ReportSdkProblemForm();
                if (e != null)
                {
                    string text = "";
                    // The tests run in order and the first match wins, so a type matching several
                    // tests gets the earliest message; an SDKException matching none of the types
                    // above gets the generic SDK text, and any other exception gets the system
                    // text.
                    if (e is SDKRequestClientException)
                    {
                        text = Properties.Resources.SDKRequestClientException_Message;
                    }
                    else if (e is Email2NumberException)
                    {
                        text = "Could not find a suitable number to dial for this e-mail";
                    }
                    else if (e is SDKNotAuthorizedException)
                    {
                        text = Properties.Resources.SDKNotAuthorizedException_Message;
                    }
                    else if (e is SDKRequestFailedException)
                    {
                        text = Properties.Resources.SDKRequestFailedException_Message;
                    }
                    else if (e is SDKRequestTimedoutException)
                    {
                        // The timeout text varies with the same connector flag that chooses the
                        // window icon.
                        if (Registry.IsPridaLorUcConnector)
                        {
                            text = Properties.Resources.SDKRequestTimedoutAdd_ins_Exception_Message;
                        }
                        else
                        {
                            text = Properties.Resources.SDKRequestTimedoutException_Message;
                        }
                    }
                    else if (e is SDKServiceNotFoundException)
                    {
                        text = Properties.Resources.SDKServiceNotFoundException_Message;
                    }
                    else if (e is SDKUnsupportedOperationException)
                    {
                        text = Properties.Resources.SDKUnsupportedOperationException_Message;
                    }
                    else if (e is SDKRuntimeException)
                    {
                        text = Properties.Resources.SDKRuntimeException_Message;
                    }
                    else if (e is SDKException)
                    {
                        text = Properties.Resources.SDKException_Message;
                    }
                    else
                    {
                        text = Properties.Resources.SystemException_Message ;
                    }
                    // With information "Call failed", the label reads "Call failed:", a line
                    // break, a blank line, a carriage return, then the chosen text.
                    reportSdkProblemForm.labelErrorMessage.Text = information + ":\n\n\r" + text;
                }
                else
                {
                    // A null exception leaves only the caller's text, with no separator.
                    reportSdkProblemForm.labelErrorMessage.Text = information;
                }
                reportSdkProblemForm.ShowDialog();
                // ShowDialog does not dispose the form when it closes, so it is disposed once the
                // dialog returns.
                reportSdkProblemForm.Dispose();
            });
        }

        public static void ShowErrorDialog(string errorMessage) {
            log.info("Show Error Dialog: " + errorMessage, new object[0]);
            // Hand shows the standard error icon.
            MessageBox.Show(errorMessage, GlobalResources.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            buttonOk = new Button();
            labelErrorMessage = new Label();
            pictureErrorSign = new PictureBox();
            ((ISupportInitialize)pictureErrorSign).BeginInit();
            SuspendLayout();
            // 
            // buttonOk
            // 
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.FlatStyle = FlatStyle.System;
            buttonOk.Font = new Font("Tahoma", 8.25f);
            buttonOk.ImeMode = ImeMode.NoControl;
            buttonOk.Location = new Point(294, 107);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 12;
            buttonOk.Text = "OK";
            buttonOk.UseVisualStyleBackColor = true;
            // 
            // labelErrorMessage
            // 
            labelErrorMessage.FlatStyle = FlatStyle.System;
            labelErrorMessage.Font = new Font("Tahoma", 8.25f);
            labelErrorMessage.ImeMode = ImeMode.NoControl;
            labelErrorMessage.Location = new Point(63, 9);
            labelErrorMessage.Name = "labelErrorMessage";
            labelErrorMessage.Size = new Size(306, 95);
            labelErrorMessage.TabIndex = 13;
            labelErrorMessage.Text = "Error message";
            // 
            // pictureErrorSign
            // 
            pictureErrorSign.Location = new Point(13, 9);
            pictureErrorSign.Name = "pictureErrorSign";
            pictureErrorSign.Size = new Size(32, 32);
            pictureErrorSign.TabIndex = 14;
            pictureErrorSign.TabStop = false;
            // 
            // ReportSdkProblemForm
            // 
            AcceptButton = buttonOk;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(381, 142);
            Controls.Add(pictureErrorSign);
            Controls.Add(labelErrorMessage);
            Controls.Add(buttonOk);
            Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ReportSdkProblemForm";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ReportSdkProblemForm";
            ((ISupportInitialize)pictureErrorSign).EndInit();
            ResumeLayout(false);

        }
	}
}
