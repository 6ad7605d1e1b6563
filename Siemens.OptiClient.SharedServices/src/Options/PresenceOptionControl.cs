/*
 * Edits presence settings held in a Params.Presence object: the busy-call count, the away delay,
 * the subscription-request mode and whether requests are reciprocated. The constructor copies the
 * stored values into the controls, and ApplyChanges parses them back. An away delay of zero stands
 * for "disabled" in both directions.
 */
using System;

using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Forms;

using Siemens.OptiClient.SharedServices.Params;

using Siemens.Runtime;

namespace Siemens.OptiClient.SharedServices.Options
{
	public class PresenceOptionControl : OptionControl
	{
        private Frame frameAway;
        private Checkbox checkboxAwayEnabled;
        private Textbox textboxAway;
        private Label labelAway;
        private Frame framePrompting;
        private Optionbox optionboxPromptingAsk;
        private Optionbox optionboxPromptingBlock;
        private Optionbox optionboxPromptingAllow;
        private Frame frameReciprocateRequests;
        private Checkbox checkboxReciprocateRequests;
        private Textbox textboxBusyCalls;
        private Frame frameBusy;
        private Label labelBusyCalls;
        private Params.Presence m_param;

		public PresenceOptionControl(Params.Presence param)
		{
			InitializeComponent();
			m_param = param;

            textboxBusyCalls.Text = param.BusyCalls.ToString();
            // Any positive delay turns automatic away on. Setting Checked to true raises the
            // handler that enables the controls the designer left disabled.
            checkboxAwayEnabled.Checked = param.AwayDelay > 0;
            if (checkboxAwayEnabled.Checked)
            {
                textboxAway.Text = param.AwayDelay.ToString();
            }
            else
            {
                // With away off, the box shows 300 as a suggested value, which ApplyChanges
                // ignores while the checkbox stays unchecked.
                textboxAway.Text = "300";
            }

			checkboxReciprocateRequests.Checked = m_param.ReciprocateRequests;

            // A mode that matches no case leaves all three option boxes unchecked.
            switch (m_param.SubscriptionMode)
            {
                case Siemens.OptiClient.PresenceService.Roster.SubscriptionModes.Ask:
                    optionboxPromptingAsk.Checked = true;
                    break;
                case Siemens.OptiClient.PresenceService.Roster.SubscriptionModes.Allow:
                    optionboxPromptingAllow.Checked = true;
                    break;
                case Siemens.OptiClient.PresenceService.Roster.SubscriptionModes.Block:
                    optionboxPromptingBlock.Checked = true;
                    break;
            }
		}

        #region INITIALIZE_COMPONENTS
        private void InitializeComponent()
		{
            this.frameAway = new global::Siemens.OptiClient.Forms.Frame();
            this.checkboxAwayEnabled = new global::Siemens.OptiClient.Forms.Checkbox();
            this.textboxAway = new global::Siemens.OptiClient.Forms.Textbox();
            this.labelAway = new global::Siemens.OptiClient.Forms.Label();
            this.framePrompting = new global::Siemens.OptiClient.Forms.Frame();
            this.optionboxPromptingAsk = new global::Siemens.OptiClient.Forms.Optionbox();
            this.optionboxPromptingBlock = new global::Siemens.OptiClient.Forms.Optionbox();
            this.optionboxPromptingAllow = new global::Siemens.OptiClient.Forms.Optionbox();
            this.frameReciprocateRequests = new global::Siemens.OptiClient.Forms.Frame();
            this.checkboxReciprocateRequests = new global::Siemens.OptiClient.Forms.Checkbox();
            this.textboxBusyCalls = new global::Siemens.OptiClient.Forms.Textbox();
            this.frameBusy = new global::Siemens.OptiClient.Forms.Frame();
            this.labelBusyCalls = new global::Siemens.OptiClient.Forms.Label();
            this.frameAway.SuspendLayout();
            this.framePrompting.SuspendLayout();
            this.frameReciprocateRequests.SuspendLayout();
            this.frameBusy.SuspendLayout();
            this.SuspendLayout();
            // 
            // frameAway
            // 
            this.frameAway.Controls.Add(this.checkboxAwayEnabled);
            this.frameAway.Controls.Add(this.textboxAway);
            this.frameAway.Controls.Add(this.labelAway);
            this.frameAway.Location = new System.Drawing.Point(4, 188);
            this.frameAway.Name = "frameAway";
            this.frameAway.Size = new System.Drawing.Size(468, 85);
            this.frameAway.TabIndex = 2;
            this.frameAway.TabStop = false;
            this.frameAway.Text = "Automatische Statusänderung An-/Abwesenheit";
            this.frameAway.Visible = false;
            // 
            // checkboxAwayEnabled
            // 
            this.checkboxAwayEnabled.Location = new System.Drawing.Point(8, 18);
            this.checkboxAwayEnabled.Name = "checkboxAwayEnabled";
            this.checkboxAwayEnabled.Size = new System.Drawing.Size(454, 28);
            this.checkboxAwayEnabled.TabIndex = 0;
            this.checkboxAwayEnabled.Text = "An-/Abwesenheitsstatus automatisch setzen";
            this.checkboxAwayEnabled.UseVisualStyleBackColor = true;
            this.checkboxAwayEnabled.CheckedChanged += new System.EventHandler(this.checkboxAwayEnabled_CheckedChanged);
            // 
            // textboxAway
            // 
            this.textboxAway.CharacterRestriction = Siemens.Windows.Forms.CharacterRestrictions.Numbers;
            this.textboxAway.Enabled = false;
            this.textboxAway.Location = new System.Drawing.Point(402, 56);
            this.textboxAway.Name = "textboxAway";
            this.textboxAway.Size = new System.Drawing.Size(60, 20);
            this.textboxAway.TabIndex = 2;
            this.textboxAway.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textboxAway.Visible = false;
            // 
            // labelAway
            // 
            this.labelAway.Enabled = false;
            this.labelAway.Location = new System.Drawing.Point(8, 50);
            this.labelAway.Name = "labelAway";
            this.labelAway.Size = new System.Drawing.Size(388, 28);
            this.labelAway.TabIndex = 1;
            this.labelAway.Text = "Wartezeit bis zur Abwesenheitsmeldung (Sek.):";
            // 
            // framePrompting
            // 
            this.framePrompting.Controls.Add(this.optionboxPromptingAsk);
            this.framePrompting.Controls.Add(this.optionboxPromptingBlock);
            this.framePrompting.Controls.Add(this.optionboxPromptingAllow);
            this.framePrompting.Location = new System.Drawing.Point(4, 4);
            this.framePrompting.Name = "framePrompting";
            this.framePrompting.Size = new System.Drawing.Size(468, 115);
            this.framePrompting.TabIndex = 0;
            this.framePrompting.TabStop = false;
            this.framePrompting.Text = "Verhalten bei Beobachtungsanfragen";
            // 
            // optionboxPromptingAsk
            // 
            this.optionboxPromptingAsk.Location = new System.Drawing.Point(8, 18);
            this.optionboxPromptingAsk.Name = "optionboxPromptingAsk";
            this.optionboxPromptingAsk.Size = new System.Drawing.Size(454, 28);
            this.optionboxPromptingAsk.TabIndex = 0;
            this.optionboxPromptingAsk.Text = "Zur Akzeptierung oder Ablehnung auffordern";
            this.optionboxPromptingAsk.UseVisualStyleBackColor = true;
            // 
            // optionboxPromptingBlock
            // 
            this.optionboxPromptingBlock.Location = new System.Drawing.Point(8, 82);
            this.optionboxPromptingBlock.Name = "optionboxPromptingBlock";
            this.optionboxPromptingBlock.Size = new System.Drawing.Size(454, 28);
            this.optionboxPromptingBlock.TabIndex = 2;
            this.optionboxPromptingBlock.Text = "Anfragen automatisch ablehnen";
            this.optionboxPromptingBlock.UseVisualStyleBackColor = true;
            // 
            // optionboxPromptingAllow
            // 
            this.optionboxPromptingAllow.Location = new System.Drawing.Point(8, 50);
            this.optionboxPromptingAllow.Name = "optionboxPromptingAllow";
            this.optionboxPromptingAllow.Size = new System.Drawing.Size(454, 28);
            this.optionboxPromptingAllow.TabIndex = 1;
            this.optionboxPromptingAllow.Text = "Anfragen automatisch akzeptieren";
            this.optionboxPromptingAllow.UseVisualStyleBackColor = true;

            // 
            // frameReciprocateRequests
            // 
            this.frameReciprocateRequests.Controls.Add(this.checkboxReciprocateRequests);
            this.frameReciprocateRequests.Location = new System.Drawing.Point(4, 128);
            this.frameReciprocateRequests.Name = "frameReciprocateRequests";
            this.frameReciprocateRequests.Size = new System.Drawing.Size(468, 49);
            this.frameReciprocateRequests.TabIndex = 1;
            this.frameReciprocateRequests.TabStop = false;
            this.frameReciprocateRequests.Text = "Anfragende Teilnehmer";
            // 
            // checkboxReciprocateRequests
            // 
            this.checkboxReciprocateRequests.Location = new System.Drawing.Point(8, 18);
            this.checkboxReciprocateRequests.Name = "checkboxReciprocateRequests";
            this.checkboxReciprocateRequests.Size = new System.Drawing.Size(454, 28);
            this.checkboxReciprocateRequests.TabIndex = 0;
            this.checkboxReciprocateRequests.Text = "Teilnehmer auch in eigene Beobachtungsliste aufnehmen";
            this.checkboxReciprocateRequests.UseVisualStyleBackColor = true;
            // 
            // textboxBusyCalls
            // 
            this.textboxBusyCalls.CharacterRestriction = Siemens.Windows.Forms.CharacterRestrictions.Numbers;
            this.textboxBusyCalls.Location = new System.Drawing.Point(402, 24);
            this.textboxBusyCalls.Name = "textboxBusyCalls";
            this.textboxBusyCalls.Size = new System.Drawing.Size(60, 20);
            this.textboxBusyCalls.TabIndex = 1;
            this.textboxBusyCalls.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // frameBusy
            // 
            this.frameBusy.Controls.Add(this.labelBusyCalls);
            this.frameBusy.Controls.Add(this.textboxBusyCalls);
            this.frameBusy.Location = new System.Drawing.Point(4, 284);
            this.frameBusy.Name = "frameBusy";
            this.frameBusy.Size = new System.Drawing.Size(468, 53);
            this.frameBusy.TabIndex = 3;
            this.frameBusy.TabStop = false;
            this.frameBusy.Text = "Automatische Statusermittlung";
            // 
            // labelBusyCalls
            // 
            this.labelBusyCalls.Location = new System.Drawing.Point(8, 18);
            this.labelBusyCalls.Name = "labelBusyCalls";
            this.labelBusyCalls.Size = new System.Drawing.Size(388, 28);
            this.labelBusyCalls.TabIndex = 0;
            this.labelBusyCalls.Text = "Anzahl der Anrufe für Besetzt:";
            // 
            // PresenceOptionControl
            // 
            this.Controls.Add(this.frameBusy);
            this.Controls.Add(this.framePrompting);
            this.Controls.Add(this.frameReciprocateRequests);
            this.Controls.Add(this.frameAway);
            this.HelpContextId = 63140;
            this.Name = "PresenceOptionControl";
            this.Size = new System.Drawing.Size(478, 348);
            this.Text = "Presence";
            this.frameAway.ResumeLayout(false);
            this.frameAway.PerformLayout();
            this.framePrompting.ResumeLayout(false);
            this.frameReciprocateRequests.ResumeLayout(false);
            this.frameBusy.ResumeLayout(false);
            this.frameBusy.PerformLayout();
            this.ResumeLayout(false);

		}
        #endregion

        public override void ApplyChanges()
		{
            // 1 is passed to Convert.ToInt as the fallback value.
            m_param.BusyCalls = Siemens.Runtime.Convert.ToInt(textboxBusyCalls.Text, 1);
            

			if (checkboxAwayEnabled.Checked)
			{
                m_param.AwayDelay = Siemens.Runtime.Convert.ToInt(textboxAway.Text, 300);
			}
			else
			{
                // Zero is what the constructor reads back as "away disabled".
                m_param.AwayDelay = 0;
			}
            // These checks are independent ifs; if no box is checked, SubscriptionMode keeps its
            // previous value.
            if (optionboxPromptingAsk.Checked)
            {
                m_param.SubscriptionMode = Siemens.OptiClient.PresenceService.Roster.SubscriptionModes.Ask;
            }
            if (optionboxPromptingAllow.Checked)
            {
                m_param.SubscriptionMode = Siemens.OptiClient.PresenceService.Roster.SubscriptionModes.Allow;
            }
            if (optionboxPromptingBlock.Checked)
            {
                m_param.SubscriptionMode = Siemens.OptiClient.PresenceService.Roster.SubscriptionModes.Block;
            }

			m_param.ReciprocateRequests = checkboxReciprocateRequests.Checked;
		}

        /// <summary>
        /// Ties the delay label and box to the checkbox, for both user clicks and the constructor's
        /// assignment.
        /// </summary>
        private void checkboxAwayEnabled_CheckedChanged(object sender, EventArgs e)
        {
            labelAway.Enabled = checkboxAwayEnabled.Checked;
            textboxAway.Enabled = checkboxAwayEnabled.Checked;
        }
    }
}
