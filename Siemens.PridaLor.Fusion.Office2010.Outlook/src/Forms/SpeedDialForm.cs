/*
 * Shows a small dialog where the user enters a name and presses OK to place a call. The profile's
 * nickname list is read once into static fields that every instance shares. InitNamesCache must
 * run before Dial, because it sets the session, the contacts and the combo items. Dial hands the
 * typed text to the entry for parsing. When a number comes back, Dial runs a call task with this
 * form as its listener and hides the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PridaLor.Logger;
using Redemption;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Forms
{
    /// <summary>
    /// "Connect to": the user types or picks a name from Outlook's auto-complete list (the
    /// Redemption nicknames) or the contacts, and the first number found for it is called.
    /// </summary>
    public class SpeedDialForm : Form, TaskExecutionListener
    {
        protected static LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Filled once by InitNamesCacheStatic and kept for the process; null means not yet read,
        /// which is how a later call knows to return early.
        /// </summary>
        private static List<RDONickName> nickNames;
        /// <summary>
        /// The Redemption session that shares Outlook's MAPI session, handed to each form's entry
        /// in InitNamesCache.
        /// </summary>
        private static RDOSession rdoSession;
        private readonly ComboBox nameBox = new ComboBox { Left = 10, Top = 10, Width = 260 };
        /// <summary>
        /// Holds the numbers parsed from the typed text; Dial reads its count and first number, and
        /// reset clears it.
        /// </summary>
        private readonly SpeedDialEntry entry = new SpeedDialEntry(null);
        /// <summary>
        /// Null until InitNamesCache runs; passed to the parser as the contacts to search.
        /// </summary>
        private OutlookContacts privateContacts;

        public SpeedDialForm(bool topMost)
        {
            Text = AddinResources.SpeedDialSearchCombo;
            TopMost = topMost;
            ClientSize = new System.Drawing.Size(360, 40);
            Button call = new Button { Text = "OK", Left = 280, Top = 9, Width = 70 };
            // Both a click and Enter, through AcceptButton below, reach Dial.
            call.Click += (s, e) => Dial();
            Controls.AddRange(new Control[] { nameBox, call });
            AcceptButton = call;
        }

        /// <summary>
        /// Reads the auto-complete list of the Outlook profile once for all forms.
        /// </summary>
        public static void InitNamesCacheStatic()
        {
            if (nickNames != null) return;
            rdoSession = RedemptionLoader.new_RDOSession();
            // Assigning Outlook's MAPIOBJECT makes the Redemption session use the profile Outlook
            // is already logged on to.
            rdoSession.MAPIOBJECT = OutlookContext.getOutlookApplication().Session.MAPIOBJECT;
            List<RDONickName> list = new List<RDONickName>();
            // The nicknames are copied into a local list and assigned to the field only at the
            // end, so if reading throws, nickNames stays null and the next call tries again.
            foreach (RDONickName nickName in rdoSession.GetNicknames())
            {
                list.Add(nickName);
            }
            nickNames = list;
        }

        public void InitNamesCache()
        {
            InitNamesCacheStatic();
            // Runs after the static read, so rdoSession is already set when the entry receives it.
            entry.SetSession(rdoSession);
            privateContacts = new OutlookContacts();
            // Cleared first, so calling this again does not add the display names twice.
            nameBox.Items.Clear();
            foreach (RDONickName nickName in nickNames)
            {
                nameBox.Items.Add(nickName.DisplayAs);
            }
        }

        public void reset()
        {
            nameBox.Text = string.Empty;
            entry.Clear();
        }

        /// <summary>
        /// Calls the first number found for the text; with none the form stays open.
        /// </summary>
        public void Dial()
        {
            // Nothing is dialed when parsing fails or yields no number; the form stays open with
            // the text, so the user can change it.
            if (!entry.parseFromUI(nameBox.Text, null, nickNames, privateContacts, true) || entry.Count == 0)
            {
                log.info("Speed dial found no number for " + nameBox.Text);
                return;
            }
            // Only the first parsed number is called: a name that resolves to two numbers dials
            // Numbers[0]. The form is the task's listener, so the three callbacks below only log
            // the outcome.
            new MakeCallTask(entry.Numbers[0].DialableNumber, this).run();
            // Hidden, not closed, so the same form and its loaded names can be shown again; reset
            // clears the previous text.
            Hide();
        }

        public void onExecutionSucceeded(object result)
        {
            log.info("Speed dial call started");
        }

        public void onExecutionFailed(Exception exception)
        {
            log.error("Speed dial call failed {0}", exception);
        }

        public void onExecutionStopped(int attempts)
        {
            log.warning("Speed dial call stopped after " + attempts + " attempts");
        }
    }
}
