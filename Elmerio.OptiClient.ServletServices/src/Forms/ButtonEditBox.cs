/*
 * A phone-number entry box with hover shading. Pressing Enter checks the trimmed text with Utils.
 * A valid number is written into the action's result, and ClickEvent is raised carrying that
 * action. An invalid number turns the text orange-red, and Escape clears the box. The constructor
 * sets the optional action and the initial number.
 */
using System;
using System.Windows.Forms;
using Siemens.OptiClient.Plugins.Providers;

using Siemens.OptiClient.PhoneControls;

using Elmerio.OptiClient.ServletServices.Provider;
using System.Drawing;


namespace Elmerio.OptiClient.ServletServices.Forms
{
    public partial class ButtonEditBox : UserControl
    {
        /// <summary>
        /// Used only when the constructor gets a null Action. Otherwise the caller's instance
        /// replaces it, so results are written onto the caller's own object.
        /// </summary>
        private ButtonExAction action = new ButtonExAction();

        /// <summary>
        /// InitializeComponent must run first because it creates the phone text box that the next
        /// lines write to. A null or empty number leaves the box empty.
        /// </summary>
        public ButtonEditBox(ButtonExAction Action, string selectedPhoneNumber)
        {
            InitializeComponent();
            if (Action != null) action = Action;
            if (!string.IsNullOrEmpty(selectedPhoneNumber)) phone.Text = selectedPhoneNumber;
            else phone.Text = string.Empty;
        }

        /// <summary>
        /// Raised only from phone_KeyDown, and only after a non-empty number passes the
        /// phone-number check.
        /// </summary>
        public event EventHandler<ButtonExEventArgs> ClickEvent;

        protected virtual void OnClickEvent(ButtonExEventArgs e)
        {
            if (ClickEvent != null)
            {
                ClickEvent(this, e);
            }
        }

        #region MouseEvents

        /// <summary>
        /// The designer wires this to MouseEnter and MouseHover of the control, the text box and
        /// the picture. Both the control and the text box are shaded so the borderless box blends
        /// in.
        /// </summary>
        private void ButtonEditBox_MouseHover(object sender, EventArgs e)
        {
            this.BackColor = Color.Gainsboro;
            phone.BackColor = Color.Gainsboro;
        }

        /// <summary>
        /// Restores the white background set in the designer.
        /// </summary>
        private void ButtonEditBox_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = Color.White;
            phone.BackColor = Color.White;
        }


        #endregion

        #region Keyboard Events

        /// <summary>
        /// The colour is reset to black on every key, so a red mark from a rejected number clears
        /// as soon as the user types again.
        /// </summary>
        private void phone_KeyDown(object sender, KeyEventArgs e)
        {
            phone.ForeColor = System.Drawing.Color.Black;
            if (e.KeyCode == Keys.Return)
            {
                string number = phone.Text.Trim();

                if (!string.IsNullOrEmpty(number))
                {
                    if (Utils.getInstance().IsPhoneNumber(number))
                    {
                        ButtonExEventArgs b = new ButtonExEventArgs();
                        // The same action instance is reused, so each valid Enter overwrites its
                        // result before the event is raised. Without an Action it is a device entry.
                        action.result = number;
                        b.action = action;
                        OnClickEvent(b);
                    }
                    else
                    {
                        // The number is rejected: no event is raised and the text stays for
                        // editing.
                        phone.ForeColor = System.Drawing.Color.OrangeRed;
                    }
                }
            }

            if (e.KeyCode == Keys.Escape)
            {
                phone.Text = "";
            }
            
        }
        #endregion

    }
}
