/*
 * Edits a contact's "presence" communication address inside a comm address form. The constructor
 * finds the contact's first address with format "presence" and picks a mode from the SymUserId
 * custom field. Without that field the user types the presence id into a textbox; with it, only an
 * activation checkbox is shown and the id comes from the field. ApplyChanges then adds, updates or
 * removes the address so that the contact matches the controls.
 */
using System;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.SharedServices.PresenceService
{
	public class PresenceCommAddrsControl : CommAddrsControl
	{
		private Contact m_contact;

		private string m_sSymId = "";

		private CommAddr m_commaddr;

		private Label labelUserId;

		private Checkbox checkboxActivate;

		private Textbox textboxUserId;

		public PresenceCommAddrsControl(string sFormat, string sCaption, Contact contact)
			: base(sFormat, sCaption)
		{
			InitializeComponent();
			m_contact = contact;
			if (m_contact == null)
			{
				Diagnostics.Failure.DoDevelopmentRequest("Contact not found");
				return;
			}
			// A missing field yields "", which selects the textbox mode below.
			m_sSymId = ((m_contact.CustomFields["SymUserId"] != null) ? m_contact.CustomFields["SymUserId"].ToLowerInvariant() : "");
			foreach (CommAddr commAddr in m_contact.CommAddrs)
			{
				if (commAddr.Format == "presence")
				{
					m_commaddr = commAddr;
					break;
				}
			}
			if (string.IsNullOrEmpty(m_sSymId))
			{
				if (m_commaddr != null)
				{
					textboxUserId.Text = m_commaddr.Address;
				}
				checkboxActivate.Visible = false;
			}
			else
			{
				// The checkbox starts checked exactly when a presence address already exists.
				checkboxActivate.Checked = (m_commaddr != null);
				labelUserId.Visible = false;
				textboxUserId.Visible = false;
			}
		}

		private void InitializeComponent()
		{
			this.labelUserId = new Siemens.OptiClient.Forms.Label();
			this.textboxUserId = new Siemens.OptiClient.Forms.Textbox();
			this.checkboxActivate = new Siemens.OptiClient.Forms.Checkbox();
			base.SuspendLayout();
			this.labelUserId.Location = new System.Drawing.Point(8, 8);
			this.labelUserId.Name = "labelUserId";
			this.labelUserId.Size = new System.Drawing.Size(140, 28);
			this.labelUserId.TabIndex = 0;
			this.labelUserId.Text = "Benutzerkennung:";
			this.textboxUserId.Location = new System.Drawing.Point(152, 12);
			this.textboxUserId.Name = "textboxUserId";
			this.textboxUserId.Size = new System.Drawing.Size(200, 20);
			this.textboxUserId.TabIndex = 1;
			this.checkboxActivate.Location = new System.Drawing.Point(152, 40);
			this.checkboxActivate.Name = "checkboxActivate";
			this.checkboxActivate.Size = new System.Drawing.Size(200, 28);
			this.checkboxActivate.TabIndex = 2;
			this.checkboxActivate.Text = "Aktiviert";
			base.Controls.Add(this.checkboxActivate);
			base.Controls.Add(this.textboxUserId);
			base.Controls.Add(this.labelUserId);
			base.Name = "PresenceCommAddrsControl";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public override bool ApplyChanges()
		{
			// Textbox mode: an empty box removes any existing address, text with no address
			// creates one that uses the lowercased text as both values, and text with an existing
			// address updates that address.
			if (string.IsNullOrEmpty(m_sSymId))
			{
				string text = textboxUserId.Text.ToLowerInvariant();
				if (string.IsNullOrEmpty(text))
				{
					if (m_commaddr != null)
					{
						m_contact.RemoveCommAddr(m_commaddr);
					}
				}
				else if (m_commaddr == null)
				{
					m_commaddr = new CommAddr(m_contact.Cnt, "PridaLor User Presence", text, text, "presence");
					m_commaddr.ShowImageOnContact = true;
					m_contact.AddCommAddr(m_commaddr);
				}
				else
				{
					m_commaddr.UserValue = textboxUserId.Text;
					m_commaddr.ShowImageOnContact = true;
					// The stored record is updated only for a contact whose Cnt is positive;
					// otherwise only the in-memory address changes.
					if (m_contact.Cnt > 0)
					{
						ContactManager.CommAddrs.Update(m_commaddr);
					}
				}
			}
			else if (checkboxActivate.Checked)
			{
				// Checkbox mode: when checked, an address is created from the SymUserId if none
				// exists; when unchecked, an existing address is removed. ApplyChanges reports
				// true on every path.
				if (m_commaddr == null)
				{
					m_commaddr = new CommAddr(m_contact.Cnt, "PridaLor User Presence", m_sSymId, m_sSymId, "presence");
					m_commaddr.ShowImageOnContact = true;
					m_contact.AddCommAddr(m_commaddr);
				}
			}
			else if (m_commaddr != null)
			{
				m_contact.RemoveCommAddr(m_commaddr);
			}
			return true;
		}
	}
}
