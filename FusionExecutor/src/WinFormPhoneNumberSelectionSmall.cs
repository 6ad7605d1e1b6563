/*
 * Shows a small borderless, always-on-top list of phone numbers, each labelled with its address
 * type, and reports the user's choice to an IPhoneNumberSelectionCallback. OK, Enter or a
 * double-click passes the raw number of the selected entry to callback.executeSelected and closes
 * the form, while Cancel closes it and calls cancelSelection. Escape and losing focus only close
 * the form, without notifying the callback. List positions match positions in the given address
 * list, because the Load handler adds exactly one item per address in order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Executor.Properties;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public partial class WinFormPhoneNumberSelectionSmall : Form
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        private List<PhoneAddress> phoneAddressList;
        private IPhoneNumberSelectionCallback callback;

        /// <summary>
        /// Constructor - remember phone address list
        /// </summary>
        /// <param name="phoneAddressList">Address list with phonenumbers</param>
        /// <param name="okButtonText">text from command line argument '–p'</param>
        public WinFormPhoneNumberSelectionSmall(List<PhoneAddress> phoneAddressList, string okButtonText, IPhoneNumberSelectionCallback callback)
        {
            // Kept for index lookups in executeSelected, so it must not change while the form is
            // shown.
            this.phoneAddressList = phoneAddressList;
            this.callback = callback;

            InitializeComponent();

            // Set after InitializeComponent, because the designer code assigns fixed "OK" and
            // "Cancel" texts that would otherwise overwrite these.
            this.buttonOK.Text = okButtonText;
            this.buttonCancel.Text = Resources.CancelButtonText;
        }

        /// <summary>
        /// Collect phone numbers from phone dictonary list
        /// Add to listBox
        /// Select first number
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhoneNumberSelection_Load(object sender, EventArgs e)
        {
            log.info("PhoneNumberSelection_Load" + e);

            // Add phone numbers to listbox
            foreach (PhoneAddress address in phoneAddressList)
            {
                // Remove any spaces from phone number
                string strippedPhoneNumber = address.getNumber().Replace(" ", "");
                // The shown text has a type label and no spaces, but executeSelected returns
                // getNumber() unchanged, so the callback may receive spaces.
                phoneNumberListBox.Items.Add(getFormatedAddressType(address) + strippedPhoneNumber);
            }
            // Select first number
            if (phoneAddressList.Count != 0)
            {
                // Preselecting the first entry lets Enter or OK act at once; an empty list leaves
                // SelectedIndex at -1.
                phoneNumberListBox.SelectedIndex = 0;
            }

            // Calculate ListBox width
            int maxWidth = 0;
            // Each item is measured in the list box font and the widest one, rounded by
            // Convert.ToInt32, sets the width. For example, 120.4 and 150.6 give a width of 151,
            // and an empty list gives 0.
            for (int i = 0; i < phoneNumberListBox.Items.Count; i++)
            {
                int itemWidth = Convert.ToInt32(phoneNumberListBox.CreateGraphics().MeasureString(phoneNumberListBox.Items[i].ToString(), phoneNumberListBox.Font).Width);
                if (itemWidth > maxWidth)
                {
                    maxWidth = itemWidth;
                }
            }
            phoneNumberListBox.Width = maxWidth;

            phoneNumberListBox.Show();
        }

        private void phoneNumberListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            log.info("phoneNumberListBox_SelectedIndexChanged" + e);
        }

        private void phoneNumberListBox_DoubleClick(object sender, EventArgs e)
        {
            log.info("phoneNumberListBox_DoubleClick" + e);
            this.executeSelected();
        }

        /// <summary>
        /// Execute on return button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void phoneNumberListBox_KeyDown(object sender, KeyEventArgs e)
        {
            log.info("textBox_number_KeyDown: " + e.KeyCode.ToString());

            if (e.KeyCode == Keys.Enter)
            {
                this.executeSelected();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape closes without calling the callback, so the caller sees neither a
                // selection nor a cancel.
                this.Hide();
                Close();
            }
        }

        /// <summary>
        /// Check if no element is selected 
        /// </summary>
        private void executeSelected()
        {
            //Get index and phone number of selected phone number
            int selectedIndex = this.phoneNumberListBox.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected, and the bounds check turns that, or
            // any index past the list, into null, so nothing happens.
            string selectedPhone = (selectedIndex >= 0 && selectedIndex < phoneAddressList.Count) ? phoneAddressList[selectedIndex].getNumber() : null;
            if (selectedPhone != null)
            {
                log.info("executeSelected(): using selected item: " + selectedPhone);
                // The form is hidden before the callback runs and closed only after it returns.
                this.Hide();
                this.callback.executeSelected(selectedPhone);
                Close();
            }
            else
            {
                log.info("executeSelected(): no item selected");
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            log.info("buttonCancel_Click(): closing window");
            this.Hide();
            this.Close();
            // Cancel is the only path that reports a cancel to the callback.
            if (this.callback != null)
            {
                callback.cancelSelection();
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            log.info("buttonOK_Click() executing selected item");
            this.executeSelected();
        }

        private void WinFormPhoneNumberSelectionSmall_Deactivate(object sender, EventArgs e)
        {
            log.info("WinFormPhoneNumberSelectionSmall_Deactivate(): closing window");
            // Clicking outside the form deactivates it and closes it without a callback, in the
            // same way as Escape.
            this.Close();
        }

        /// <summary>
        /// Returns phone address type as configured in CCP-RP AddressType
        /// </summary>
        /// <param name="address">Phone address</param>
        /// <returns></returns>
        private string getFormatedAddressType(PhoneAddress address)
        {
            
            // Maps each address type to its localised label plus ": ". Custom and
            // UseAsPreferredCall share one label, and any other value gets no prefix.
            switch (address.getAddressType())
            {
                case CommunicationAddress.AddressType.AllType:
                    return Resources.AllPhoneNameText + ": ";
                case CommunicationAddress.AddressType.NoAddressType:
                    return Resources.NoAddressPhoneNameText + ": ";
                case CommunicationAddress.AddressType.Unknown:
                    return Resources.UnknownPhoneNameText + ": ";
                case CommunicationAddress.AddressType.Business:
                    return Resources.BusinessPhoneNameText + ": ";
                case CommunicationAddress.AddressType.Business2:
                    return Resources.Business2PhoneNameText + ": ";
                case CommunicationAddress.AddressType.Home:
                    return Resources.HomePhoneNameText + ": ";
                case CommunicationAddress.AddressType.Home2:
                    return Resources.Home2PhoneNameText + ": ";
                case CommunicationAddress.AddressType.Mobile:
                    return Resources.MobilePhoneNameText + ": ";
                case CommunicationAddress.AddressType.Mobile2:
                    return Resources.Mobile2PhoneNameText + ": ";
                case CommunicationAddress.AddressType.Private:
                    return Resources.PrivatePhoneNameText + ": ";
                case CommunicationAddress.AddressType.Private2:
                    return Resources.Private2PhoneNameText + ": ";
                case CommunicationAddress.AddressType.Custom:
                case CommunicationAddress.AddressType.UseAsPreferredCall:
                    return Resources.CustomPhoneNameText + ": ";
                default:
                    return "";
            }
        }
    }
}
