/*
 * Holds the mailbox identifier list for the shared-services mailbox service and forwards add and
 * remove requests to that service. The service does the server work and then updates this list
 * through the internal Add, Remove and Clear wrappers. MailboxService must be assigned before any
 * request is made, because both request methods call it directly. The trace helpers write to
 * category "SSMBS".
 */
using Siemens.Diagnostics;
using Siemens.Symphonia.Services;
using Siemens.Runtime;

using m4n=Siemens.OptiClient.MailboxService;

namespace Siemens.OptiClient.SharedServices.MailboxService
	{
	class MailboxIdentifierManager : m4n.MailboxIdentifierManager
		{
		public MailboxIdentifierManager()
			{
			}

		internal MailboxService MailboxService
			{
			get { return m_serviceMailbox; }
			// Assigned by MailboxService's constructor right after it creates this manager.
			set { m_serviceMailbox = value; }
			}


		// Methods

		internal void AddMailboxIdentifier(m4n.MailboxIdentifier mailboxIdentifier)
			{
			Add(mailboxIdentifier);
			}

		internal void RemoveMailboxIdentifier(m4n.MailboxIdentifier mailboxIdentifier)
			{
			Remove(mailboxIdentifier);
			}

		internal void ClearMailboxIdentifiers()
			{
			Clear();
			}

		public override MailboxIdentifierResultArgs AddMailboxIdentifierRequest(string phoneNumber)
			{
			TWE("AddMailboxIdentifierRequest", "phoneNumber ='" + phoneNumber + "'");

			// Call internal method
			MailboxIdentifierResultArgs miraResult = m_serviceMailbox.AddAniIdentifier(phoneNumber);

			TWL("AddMailboxIdentifierRequest", miraResult.ToString());
			return miraResult;
			}

		public override ResultArgs RemoveMailboxIdentifierRequest(m4n.MailboxIdentifier mailboxidentifier)
			{
			// Calling ToString on the argument means a null identifier throws here.
			TWE("RemoveMailboxIdentifierRequest", "MailboxIdentifier = '" + mailboxidentifier.ToString() + "'");

			// cast from base-class-object to sub-class-object cause who does the work needs them
			MailboxIdentifier mailboxIdentifierRemove = mailboxidentifier as MailboxIdentifier;
			// Only this namespace's MailboxIdentifier carries the DTO that the server delete
			// needs. Any other type gets null back rather than a failed result.
			if(mailboxIdentifierRemove == null)
				{
				TWL("RemoveMailboxIdentifierRequest - no Identifier object!", false);
				return null;
				}

			// Call internal method
			ServiceResultArgs srResult = m_serviceMailbox.RemoveAniIdentifier(mailboxIdentifierRemove);

			// The list changes only if the server delete succeeded.
			TWL("RemoveMailboxIdentifierRequest", srResult.ToString());
			return srResult;
			}

		// helper

		private void TWE(string sName, string sParameters)
			{
			if(string.IsNullOrEmpty(sParameters))
				{ TW(sName + " (E)"); return; }
			TW(sName + " (E) - " + sParameters);
			}

		private void TWL(string sName, object oReturn)
			{
			if(oReturn == null)
				{ TW(sName + " (L)"); return; }
			TW(sName + " (L) - Return = " + oReturn.ToString());
			}

		private void TW(string sText)
			{
			if(!Trace.Active)
				return;
			Trace.WriteLine(sText, "SSMBS");
			}

		// member variable
		private MailboxService m_serviceMailbox;
		}
	}
