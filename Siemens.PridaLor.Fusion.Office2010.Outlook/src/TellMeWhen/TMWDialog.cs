using System;
using System.Windows.Forms;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.TellMeWhen
{
    /// <summary>
    /// Asks whether to be told when a colleague becomes available, how, and for how many minutes.
    /// Without the dialog being shown the defaults apply: a pop-up, for 60 minutes.
    /// </summary>
    class TMWDialog : Form
    {
        private readonly Label userLabel = new Label { Left = 10, Top = 10, Width = 300 };
        private readonly ComboBox notificationBox = new ComboBox { Left = 10, Top = 40, Width = 180, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly NumericUpDown expiresBox = new NumericUpDown { Left = 200, Top = 40, Width = 110, Minimum = 1, Maximum = 10080, Value = 60 };

        public TMWDialog()
        {
            Text = AddinResources.TellMeWhen;
            ClientSize = new System.Drawing.Size(320, 110);
            notificationBox.Items.AddRange(new object[] { NotificationType.NOTIFICATION_TYPE_POPUP, NotificationType.EMAIL, NotificationType.IM });
            notificationBox.SelectedIndex = 0;
            Button ok = new Button { Text = "OK", Left = 150, Top = 75, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Left = 235, Top = 75, DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => CreateTMW = true;
            Controls.AddRange(new Control[] { userLabel, notificationBox, expiresBox, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string UserName { get; set; }
        public string UserEmail { get; set; }
        public bool CreateTMW { get; set; }

        /// <summary>When the observation expires: the minutes chosen from now, in UTC as the SDK takes it.</summary>
        public string Expires { get { return DateTime.UtcNow.AddMinutes((double)expiresBox.Value).ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", System.Globalization.CultureInfo.InvariantCulture); } }

        public Notification getNotificationObject()
        {
            return new Notification((NotificationType)notificationBox.SelectedItem);
        }

        protected override void OnShown(EventArgs e)
        {
            userLabel.Text = UserName + " <" + UserEmail + ">";
            base.OnShown(e);
        }
    }
}
