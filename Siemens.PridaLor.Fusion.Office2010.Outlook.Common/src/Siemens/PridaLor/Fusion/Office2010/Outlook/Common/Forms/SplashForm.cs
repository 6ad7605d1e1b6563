/*
 * Shows a borderless splash window with a message and a loading image on a thread of its own, and
 * closes it when told to or after a time limit. ShowSplashScreen stores the text and delay in
 * static fields and, if no form exists yet, starts a background thread whose ShowForm waits out
 * the delay, gives up if Stop was called meanwhile, then builds the form and runs a message loop
 * for it. The constructor queues a thread-pool watcher that polls the shared _stop flag, then
 * calls CloseForm. CloseForm marshals onto the form's thread to close it and reset the static
 * state.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using PridaLor.Logger;

using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Forms
{
    public class SplashForm : Form
    {
        #region Delegates
        private delegate void CloseDelegate();
        #endregion
        #region Private declarations
        protected static LogDispatcher log = LogDispatcher.Instance;

        private static SplashForm _splashForm;
        private static bool _stop = false;

        private static string _text;
        private static int _delay;
        #endregion
        #region Controls
        private IContainer components;
        private Label Message;
        private PictureBox Loading;
        #endregion
        #region Controls & Methods

        /// <summary>
        /// Default constructor
        /// </summary>
        public SplashForm()
        {
            InitializeComponent();

            Util.ResetControlToCulture(this, Util.ThisAddinCulture);

            StartPosition = FormStartPosition.Manual;

            // Centres the form on the primary screen and raises it by 80 pixels; for a 1920x1080
            // screen and the 347x99 form, Top = (1080-99)/2-80 = 410 and Left = (1920-347)/2 =
            // 786.
            Top = (Screen.PrimaryScreen.Bounds.Height - Height) / 2 - 80;
            Left = (Screen.PrimaryScreen.Bounds.Width - Width) / 2;

            Loading.Image = AddinResources.loading;
            // Replaces the designer's default label text with the text stored by ShowSplashScreen
            // before this form was constructed.
            Message.Text = _text;

            // The watcher runs on a pool thread so that its polling does not block this form's
            // message loop.
            ThreadPool.QueueUserWorkItem
            (
                o =>
                {
                    CheckProcessBackground();
                }
            );
        }

        /// <summary>
        /// Show the splash screen with the specified text
        /// </summary>
        /// <param name="text">the text to display</param>
        /// <param name="delay">milliseconds to delay the screen opening</param>
        public static void ShowSplashScreen(string text, int delay = 0)
        {
            _text = text;
            _delay = delay;
            // These fields are updated even when a form is already showing; an existing form keeps
            // its label, since _text is read only in the constructor.
            _stop = false;

            if (_splashForm != null)
            {
                return;
            }

            //http://msdn.microsoft.com/en-us/library/system.windows.forms.form.activate.aspx
            //You cannot force a new window to the foreground from another process. So it must be done within creating thread.
            //Starting a second thread for the form showing.
            try
            {
                var t = new Thread(ShowForm);
                t.SetApartmentState(ApartmentState.MTA);
                // A background thread does not keep the process alive after the foreground threads
                // end.
                t.IsBackground = true;
                t.Start();
            }
            catch (Exception ex)
            {
                log.error("Error while initializing thread {0}", ex);
            }
        }
        /// <summary>
        /// Stop the form opening
        /// </summary>
        public static void Stop()
        {
            // Blocks the caller for 500 ms before raising the flag; a ShowForm still in its delay
            // that wakes after this returns without creating a form.
            Thread.Sleep(500);
            _stop = true;
        }
        /// <summary>
        /// Run the splash screen form
        /// </summary>
        private static void ShowForm()
        {
            if (_delay > 0)
            {
                Thread.Sleep(_delay);
            }

            if (_stop)
            {
                return;
            }

            try
            {
                // Assigned before Application.Run so CloseForm can reach the form; Run blocks this
                // thread until the form closes.
                _splashForm = new SplashForm();
                Application.Run(_splashForm);
            }
            catch (Exception ex)
            {
                log.error("Error while running application {0}", ex);
            }
        }
        /// <summary>
        /// Close the dialog
        /// </summary>
        public static void CloseForm()
        {
            // Make sure it is still valid.
            if (_splashForm == null)
            {
                return;
            }

            // Close the form on the form's thread.
            if (_splashForm.InvokeRequired)
            {
                // Invoke waits until CloseFormInternal has run on the form's thread, which is the
                // case when the watcher thread calls this.
                _splashForm.Invoke((MethodInvoker)delegate
                {
                    CloseFormInternal();
                });
                return;
            }

            _splashForm.Invoke(new CloseDelegate(CloseFormInternal));
        }
        /// <summary>
        /// Close the splash screen from itself.
        /// </summary>
        private static void CloseFormInternal()
        {
            try
            {
                // Closing the form ends Application.Run in ShowForm; clearing the fields lets a
                // later ShowSplashScreen create a new form.
                _splashForm.Close();
                _splashForm = null;
                _stop = false;
                _text = null;
            }
            catch (Exception x)
            {
                log.error("Error while close form internal {0}", x);
            }
        }
        private void drawBorder()
        {
            try
            {
                using (Pen customBorder = new Pen(Color.LightGray))
                {
                    using (Graphics formGraphics = CreateGraphics())
                    {
                        // Uses Width-1 and Height-1 because DrawRectangle also fills the right and
                        // bottom edge pixels; for 347x99 the outline spans pixels 0..346 and
                        // 0..98.
                        formGraphics.DrawRectangle(customBorder, new Rectangle(0, 0, Width - 1, Height - 1));
                    }
                }
            }
            catch (Exception ex)
            {
                log.error("Error while draws a rectangle {0}", ex);
            }
        }
        /// <summary>
        /// Method to run a background thread that monitors if the Dialog
        /// should close.
        /// </summary>
        private void CheckProcessBackground()
        {
            var timer = Stopwatch.StartNew();

            try
            {
                // Ends when Stop sets the flag or after 30000 ms, so at 50 ms per poll the loop
                // runs at most about 600 times before the form is closed.
                while (!_stop && timer.ElapsedMilliseconds < 30000)
                    Thread.Sleep(50);
            }
            catch (Exception ex)
            {
                log.error("Error while and sleep {0}", ex);
            }

            try
            {
                timer.Stop();
                CloseForm();
            }
            catch (Exception ex)
            {
                log.error("Error while close form {0}", ex);
            }
        }
        private void WebCollaborationSplash_Activated(object sender, EventArgs e)
        {
            //set the form to be "always in focus"
            TopMost = true;
        }
        private void WebCollaborationSplash_Paint(object sender, PaintEventArgs e)
        {
            // Redraws the light grey border on every paint, since the form has no border style of
            // its own.
            drawBorder();
        }

        /// <summary>
        /// Dispose of any controls that required.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.Message.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Message.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Message.Location = new System.Drawing.Point(12, 16);
            this.Message.Name = "Message";
            this.Message.Size = new System.Drawing.Size(323, 26);
            this.Message.TabIndex = 0;
            this.Message.Text = "Starting Web Collaboration...";
            this.Message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Loading.BackColor = System.Drawing.Color.White;
            this.Loading.Location = new System.Drawing.Point(110, 45);
            this.Loading.Name = "Loading";
            this.Loading.Size = new System.Drawing.Size(128, 34);
            this.Loading.TabIndex = 1;
            this.Loading.TabStop = false;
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
        #endregion
    }
}
