/*
 * Builds a clickable menu row from an optional left picture, a NewButton caption and an optional
 * right picture, and reports activation through ClickEvent with the row's ButtonExAction. A left
 * click on any part, or Enter, fires ClickEvent. The device layout also fires it on Space. Up and
 * Down arrows are forwarded to an owning MenuDialog as Shift+Tab and Tab. Leaving the control with
 * the mouse, or pressing Escape, starts a 500 ms one-shot timer. When the timer fires, the handler
 * moves to the UI thread and rechecks the cursor. If the cursor is still outside, it raises
 * ButtonExMouseLeaveEvent and then MouseOutOfMenuDialogEvent.
 */
using Siemens.OptiClient.PhoneControls;
using Siemens.Platform;
using Siemens.Symphonia.Services.RulesService;
using System;
using System.Drawing;
using System.Timers;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Siemens.Windows.Forms;

namespace Elmerio.OptiClient.ServletServices.Forms
{
    public class ButtonEx : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Raised from three places: a left mouse click, Return in ProcessCmdKey, and Enter or
        /// Space in ButtonEx_KeyDown. The args carry the current action, which is null if none was
        /// ever set.
        /// </summary>
        public event EventHandler<ButtonExEventArgs> ClickEvent;
        protected virtual void OnClickEvent(ButtonExEventArgs e)
        {
            if (ClickEvent != null)
            {
                ClickEvent(this, e);
            }
        }

        /// <summary>
        /// Raised only from the timer handler, right after ButtonExMouseLeaveEvent, with the
        /// timer's ElapsedEventArgs passed as the EventArgs.
        /// </summary>
        public event EventHandler MouseOutOfMenuDialogEvent;
        protected virtual void OnMouseOutOfMenuDialogEvent(EventArgs e)
        {
            if (MouseOutOfMenuDialogEvent != null)
            {
                MouseOutOfMenuDialogEvent(this, e);
            }
        }

        public event EventHandler<ButtonExEventArgs> ButtonExMouseHoverEvent;
        protected virtual void OnButtonExMouseHoverEvent(ButtonExEventArgs e)
        {
            if (ButtonExMouseHoverEvent != null)
            {
                ButtonExMouseHoverEvent(this, e);
            }
        }

        /// <summary>
        /// Raised only when the delayed cursor check finds the pointer outside the control.
        /// </summary>
        public event EventHandler<ButtonExEventArgs> ButtonExMouseLeaveEvent;
        protected virtual void OnButtonExMouseLeaveEvent(ButtonExEventArgs e)
        {
            if (ButtonExMouseLeaveEvent != null)
            {
                ButtonExMouseLeaveEvent(this, e);
            }
        }

        /// <summary>
        /// pictureLeft is created only by InitializeComponent, so it stays null in the device
        /// layout.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureLeft;
        private System.Windows.Forms.PictureBox pictureRight;
        private NewButton description;

        /// <summary>
        /// Stays null until SetButtonEx receives a non-null action; the menuDialog-only constructor
        /// never sets it.
        /// </summary>
        private ButtonExAction action;

        /// <summary>
        /// Its Elapsed event runs on a thread-pool thread, so the handler has to marshal back to
        /// the UI thread before touching the control.
        /// </summary>
        private readonly System.Timers.Timer _mouseLeaveTimerToClose;
        private readonly System.Object _lockBeforeClose = new System.Object();
        private System.Windows.Forms.Form _menuDialog = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the full layout but sets no action or caption, so callers call SetButtonEx before
        /// the row is useful.
        /// </summary>
        public ButtonEx(System.Windows.Forms.Form menuDialog)
        {
            _menuDialog = menuDialog;
            InitializeComponent();

            _mouseLeaveTimerToClose = new System.Timers.Timer();
            _mouseLeaveTimerToClose.Interval = 500;
            // AutoReset false makes each Start produce a single check 500 ms later instead of a
            // repeating one.
            _mouseLeaveTimerToClose.AutoReset = false;
            _mouseLeaveTimerToClose.Elapsed += new System.Timers.ElapsedEventHandler(MouseLeaveTimerToClose_Elapsed);
        }

        /// <summary>
        /// A null LeftImg picks the device layout, which has no left picture and places the caption
        /// at x=5 instead of x=36.
        /// </summary>
        public ButtonEx(ButtonExAction Action, string Description, Image LeftImg, Image RightImg, bool autoSeparator = true, System.Windows.Forms.Form menuDialog = null)
        {
            if (LeftImg != null)
            {
                InitializeComponent();
            }
            else
            {
                InitializeDeviceComponent();
            }
            _menuDialog = menuDialog;
            // Runs after the layout is built because it writes to the picture and caption
            // controls.
            SetButtonEx(Action, Description, LeftImg, RightImg, autoSeparator);

            _mouseLeaveTimerToClose = new System.Timers.Timer();
            _mouseLeaveTimerToClose.Interval = 500;
            _mouseLeaveTimerToClose.AutoReset = false;
            _mouseLeaveTimerToClose.Elapsed += new System.Timers.ElapsedEventHandler(MouseLeaveTimerToClose_Elapsed);
            Utils.getInstance().EnableAccessibility(this);
        }

        public void SetButtonEx(ButtonExAction Action, string Description, Image LeftImg, Image RightImg, bool autoSeparator = true)
        {
            ViewManager vm = (ViewManager)Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(ViewManager));
            // A null Action keeps any previous action instead of clearing it.
            if (Action != null) action = Action;
            // This guard also keeps the code away from the null pictureLeft of the device layout,
            // because only a non-null LeftImg selects the layout that creates it.
            if (LeftImg != null)
            {
                pictureLeft.BackgroundImage = LeftImg;
            }

            // A null RightImg leaves the right picture in its current state; it starts hidden and
            // the code here only ever shows it.
            if (RightImg != null)
            {
                pictureRight.BackgroundImage = RightImg;
                pictureRight.Visible = true;
            }

            SetButtonExDescription(Description);
        }

        /// <summary>
        /// Called off the UI thread, it queues itself with BeginInvoke and returns before the
        /// update happens. The width only grows, never shrinks. Example, full layout with the right
        /// picture visible: caption at x=36 with width 170 needs 36+170+20=226, which is more than
        /// 187, so Width becomes 226. A caption width of 64 needs only 120, so Width stays 187.
        /// </summary>
        public void SetButtonExDescription(string Description)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SetButtonExDescriptionDelegate(SetButtonExDescription), new object[] { Description });
            }
            else
            {
                // A null or empty description keeps the old text (initially "Unknow"), but the
                // width check below still runs.
                if (!string.IsNullOrEmpty(Description)) this.description.Text = Description;

                if (pictureRight.Visible)
                {
                    if (this.Width < (this.description.Width + this.description.Location.X + 20)) this.Width = this.description.Width + this.description.Location.X + 20;
                }
                else
                {
                    if (this.Width < (this.description.Width + this.description.Location.X + 5)) this.Width = this.description.Width + this.description.Location.X + 5;
                }
            }
        }


        /// <summary>
        /// Legge le sequenze di tasti, 
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Arrow keys move focus through the owning MenuDialog, Down as "{TAB}" and Up as
            // "+{TAB}". Returning true consumes the key even when there is no MenuDialog.
            if (keyData == Keys.Down)
            {
                if (_menuDialog != null)
                {
                    // Any other Form type gets no forwarding, but the arrow key is still
                    // swallowed.
                    if (_menuDialog is MenuDialog)
                    {
                        var menuDialog = (_menuDialog as MenuDialog);
                        menuDialog.SendKeyViaSearchForContact("{TAB}");
                    }
                }
                return true;
            }
            if (keyData == Keys.Up)
            {
                if (_menuDialog != null)
                {
                    if (_menuDialog is MenuDialog)
                    {
                        var menuDialog = (_menuDialog as MenuDialog);
                        menuDialog.SendKeyViaSearchForContact("+{TAB}");
                    }
                }
                return true;
            }
            // Returning true consumes Return here, so it does not also reach ButtonEx_KeyDown and
            // raise a second click.
            if (keyData == Keys.Return)
            {
                ButtonExEventArgs e = new ButtonExEventArgs();
                e.action = action;
                OnClickEvent(e);
                return true;
            }
            // Escape is not consumed, so it falls through to base processing after the close timer
            // starts.
            if (keyData == Keys.Escape)
            {
                _mouseLeaveTimerToClose.Start();
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Solo il clic sinistro genera l'evento
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonEx_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            // A right or middle click on any part of the row does nothing.
            if (e.Button == MouseButtons.Left)
            {
                ButtonExEventArgs args = new ButtonExEventArgs();
                args.action = action;

                OnClickEvent(args);
            }
        }

        /// <summary>
        /// Colora di grigio lo sfondo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonEx_MouseHover(object sender, EventArgs e)
        {
            // Wired to both MouseEnter and MouseHover, so the highlight shows as soon as the
            // pointer enters.
            this.BackColor = System.Drawing.Color.Gainsboro;
        }

        /// <summary>
        /// Se esci, riporta il colore bianco allo sfondo omogeneo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonEx_MouseLeave(object sender, EventArgs e)
        {
            // MouseLeave also fires when the pointer moves between the child controls. The
            // screen-rectangle test starts the timer only when the pointer has really left the
            // whole row. For example, with the row at screen x 100..287, a pointer at x=150 on the
            // caption starts nothing, but a pointer at x=300 does.
            this.BackColor = System.Drawing.Color.White;

            if (!this.RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position))
            {
                _mouseLeaveTimerToClose.Start();
            }
        }

        /// <summary>
        /// A new ToolTip is created on each call. The tip is set on the caption too because the
        /// caption covers part of the row's surface.
        /// </summary>
        internal void SetHotkeyToolTip(string p)
        {
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this, p);
            toolTip1.SetToolTip(this.description, p);
        }

        private delegate void MouseLeaveTimerToClose_ElapsedDelegate(object sender, ElapsedEventArgs e);
        /// <summary>
        /// Checks the cursor again on the UI thread after the delay. If the pointer came back
        /// within the 500 ms, no event is raised. The IsDisposed test covers a row disposed while
        /// the timer was pending.
        /// </summary>
        private void MouseLeaveTimerToClose_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MouseLeaveTimerToClose_ElapsedDelegate(MouseLeaveTimerToClose_Elapsed), new object[] { sender, e });
            }
            else
            {
                lock (_lockBeforeClose)
                {
                    if ((this != null) &&
                        (!this.IsDisposed))
                        if (!this.RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position))
                        {
                            ButtonExEventArgs args = new ButtonExEventArgs();
                            args.action = action;
                            // The leave event is raised before MouseOutOfMenuDialogEvent, so its
                            // subscribers see it first.
                            OnButtonExMouseLeaveEvent(args);

                            OnMouseOutOfMenuDialogEvent(e);
                        }
                }
            }
        }

        /// <summary>
        /// Qui le tastiere devono uscire dal buttonEx, e fare azioni da burattinaio.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonEx_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Wired only in the device layout, on both the caption and the control.
            if (e.KeyCode == Keys.Escape)
            {
                _mouseLeaveTimerToClose.Start();
            }

            if ((e.KeyCode == Keys.Enter) ||
                (e.KeyCode == Keys.Space))
            {
                ButtonExEventArgs args = new ButtonExEventArgs();
                args.action = action;

                OnClickEvent(args);
            }
        }

        delegate void SetButtonExDescriptionDelegate(string Description);

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Full layout: a 26x26 left picture at (2,2), the caption at x=36, and a hidden 17x17
        /// right picture at x=167 anchored right, all in a 187x30 row. Each child gets the same
        /// mouse handlers, so the whole surface acts as one button. No KeyDown handler is attached
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureRight = new System.Windows.Forms.PictureBox();
            this.pictureLeft = new System.Windows.Forms.PictureBox();
            this.description = new NewButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureRight
            // 
            this.pictureRight.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.pictureRight.BackgroundImage = global::Elmerio.OptiClient.ServletServices.Properties.Resources._checked;
            this.pictureRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureRight.Location = new System.Drawing.Point(167, 6);
            this.pictureRight.Margin = new System.Windows.Forms.Padding(4);
            this.pictureRight.MinimumSize = new System.Drawing.Size(17, 17);
            this.pictureRight.Name = "pictureRight";
            this.pictureRight.Size = new System.Drawing.Size(17, 17);
            this.pictureRight.TabIndex = 1;
            this.pictureRight.TabStop = false;
            this.pictureRight.Visible = false;
            this.pictureRight.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ButtonEx_MouseClick);
            this.pictureRight.MouseEnter += new System.EventHandler(this.ButtonEx_MouseHover);
            this.pictureRight.MouseLeave += new System.EventHandler(this.ButtonEx_MouseLeave);
            this.pictureRight.MouseHover += new System.EventHandler(this.ButtonEx_MouseHover);
            // 
            // pictureLeft
            // 
            this.pictureLeft.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pictureLeft.BackgroundImage = global::Elmerio.OptiClient.ServletServices.Properties.Resources._checked;
            this.pictureLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureLeft.Location = new System.Drawing.Point(2, 2);
            this.pictureLeft.Margin = new System.Windows.Forms.Padding(4);
            this.pictureLeft.Name = "pictureLeft";
            this.pictureLeft.Size = new System.Drawing.Size(26, 26);
            this.pictureLeft.TabIndex = 0;
            this.pictureLeft.TabStop = false;
            this.pictureLeft.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ButtonEx_MouseClick);
            this.pictureLeft.MouseEnter += new System.EventHandler(this.ButtonEx_MouseHover);
            this.pictureLeft.MouseLeave += new System.EventHandler(this.ButtonEx_MouseLeave);
            this.pictureLeft.MouseHover += new System.EventHandler(this.ButtonEx_MouseHover);
            // 
            // description
            // 
            this.description.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.description.AutoSize = true;
            this.description.BackColor = System.Drawing.Color.Transparent;
            this.description.FlatAppearance.BorderSize = 0;
            this.description.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.description.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.description.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.description.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.description.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.description.Location = new System.Drawing.Point(36, 1);
            this.description.Margin = new System.Windows.Forms.Padding(0);
            this.description.Name = "description";
            this.description.Size = new System.Drawing.Size(64, 27);
            this.description.TabIndex = 0;
            this.description.Text = "Unknow";
            this.description.UseVisualStyleBackColor = false;
            this.description.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ButtonEx_MouseClick);
            this.description.MouseEnter += new System.EventHandler(this.ButtonEx_MouseHover);
            this.description.MouseLeave += new System.EventHandler(this.ButtonEx_MouseLeave);
            this.description.MouseHover += new System.EventHandler(this.ButtonEx_MouseHover);
            // 
            // ButtonEx
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.description);
            this.Controls.Add(this.pictureRight);
            this.Controls.Add(this.pictureLeft);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ButtonEx";
            this.Size = new System.Drawing.Size(187, 30);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ButtonEx_MouseClick);
            this.MouseEnter += new System.EventHandler(this.ButtonEx_MouseHover);
            this.MouseLeave += new System.EventHandler(this.ButtonEx_MouseLeave);
            this.MouseHover += new System.EventHandler(this.ButtonEx_MouseHover);
            ((System.ComponentModel.ISupportInitialize)(this.pictureRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLeft)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Device layout: no left picture and a caption at (5,1). It adds KeyDown handling for
        /// Escape, Enter and Space on both the caption and the control.
        /// </summary>
        private void InitializeDeviceComponent()
        {
            this.pictureRight = new System.Windows.Forms.PictureBox();
            this.description = new NewButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureRight)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureRight
            // 
            this.pictureRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureRight.BackgroundImage = global::Elmerio.OptiClient.ServletServices.Properties.Resources._checked;
            this.pictureRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureRight.Location = new System.Drawing.Point(167, 4);
            this.pictureRight.Margin = new System.Windows.Forms.Padding(4);
            this.pictureRight.MinimumSize = new System.Drawing.Size(17, 17);
            this.pictureRight.Name = "pictureRight";
            this.pictureRight.Size = new System.Drawing.Size(17, 17);
            this.pictureRight.TabIndex = 1;
            this.pictureRight.TabStop = false;
            this.pictureRight.Visible = false;
            this.pictureRight.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ButtonEx_MouseClick);
            this.pictureRight.MouseEnter += new System.EventHandler(this.ButtonEx_MouseHover);
            this.pictureRight.MouseLeave += new System.EventHandler(this.ButtonEx_MouseLeave);
            this.pictureRight.MouseHover += new System.EventHandler(this.ButtonEx_MouseHover);
            // 
            // description
            // 
            this.description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.description.AutoSize = true;
            this.description.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.description.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.description.Location = new System.Drawing.Point(5, 1);
            this.description.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.description.Name = "description";
            this.description.Size = new System.Drawing.Size(51, 13);
            this.description.TabIndex = 0;
            this.description.Text = "Unknow";
            this.description.FlatAppearance.BorderSize = 0;
            this.description.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.description.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.description.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.description.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ButtonEx_MouseClick);
            this.description.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ButtonEx_KeyDown);
            this.description.MouseEnter += new System.EventHandler(this.ButtonEx_MouseHover);
            this.description.MouseLeave += new System.EventHandler(this.ButtonEx_MouseLeave);
            this.description.MouseHover += new System.EventHandler(this.ButtonEx_MouseHover);
            // 
            // ButtonEx
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            // AutoSize lets the row grow to fit its caption, on top of the manual widening in
            // SetButtonExDescription.
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.description);
            this.Controls.Add(this.pictureRight);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Name = "ButtonEx";
            this.Size = new System.Drawing.Size(187, 27);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ButtonEx_KeyDown);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ButtonEx_MouseClick);
            this.MouseEnter += new System.EventHandler(this.ButtonEx_MouseHover);
            this.MouseLeave += new System.EventHandler(this.ButtonEx_MouseLeave);
            this.MouseHover += new System.EventHandler(this.ButtonEx_MouseHover);
            ((System.ComponentModel.ISupportInitialize)(this.pictureRight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Bundles what a row does when chosen. The rules constructor stores a profile, the
    /// type-and-result constructor stores a string result, and the parameterless constructor marks
    /// a device action with neither.
    /// </summary>
    public class ButtonExAction
    {
        public ButtonExType type { get; set; }
        public RuleProfileArgs profile { get; set; }
        public string result { get; set; }


        public ButtonExAction(RuleProfileArgs profile)
        {
            this.type = ButtonExType.rules;
            this.profile = profile;
        }

        public ButtonExAction(ButtonExType Type, string result)
        {
            this.type = Type;
            this.result = result;

        }

        public ButtonExAction()
        {
            this.type = ButtonExType.device;
        }
    }

    /// <summary>
    /// Carries the clicked row's action to ClickEvent and leave-event subscribers; the action is
    /// assigned after construction.
    /// </summary>
    public class ButtonExEventArgs : System.EventArgs
    {
        public ButtonExAction action { get; set; }

        public ButtonExEventArgs()
        {

        }
    }
}
