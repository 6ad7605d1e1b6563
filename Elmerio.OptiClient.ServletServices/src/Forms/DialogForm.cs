/*
 * Wraps the platform dialog form with a balloon window style and a 150x100 client area. When Aero
 * is active, it makes the form 10 pixels taller at load time.
 */
using Siemens.OptiClient.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Windows.Forms;
using Siemens.Runtime;
using Siemens.OptiClient.PhoneControls;
using Siemens.Platform;

namespace Elmerio.OptiClient.ServletServices.Forms
{
    public class DialogForm : Siemens.OptiClient.Forms.DialogForm
    {
        /// <summary>
        /// Supplies a new Dialog so the form can also be built without one.
        /// </summary>
        public DialogForm() : this(new Dialog())
        {

        }

        private System.Drawing.Color _baseFontColorActive = System.Drawing.Color.White;

        private System.ComponentModel.IContainer components = null;

        public DialogForm(Dialog dialog)
            : base(dialog)
        {
            InitializeComponent();
            UpdateFormSize();
            SetDialogPosition(dialog);
        }

        private void SetDialogPosition(Dialog dialog)
        {
            if (dialog != null)
            {
            }
        }

        /// <summary>
        /// The base Load runs first, then the Aero height adjustment, so the extra height is added
        /// to whatever size exists at that point.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetDialogPosition(Dialog);
            SetFormSize();
        }

        private void SetFormSize()
        {
            // Example: a form 120 pixels tall becomes 130 when Aero is active and stays 120
            // otherwise.
            if (Siemens.Windows.Forms.WindowManager.IsAeroActive())
            {
                this.Height = this.Height + 10;
            }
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            //
            // Form
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(150, 100);
            this.Name = "DialogForm";
            this.WindowStyle = Siemens.Windows.Forms.WindowManager.WindowStyles.BalloonSharpEffect;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
