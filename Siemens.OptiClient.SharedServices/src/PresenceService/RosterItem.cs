/*
 * A roster entry backed by a user presence service. On creation it resolves its contact by
 * SymUserId. It refreshes its permission from the service's ACL, asks the contact directory to add
 * the user back when reciprocating, and forwards permission changes to the service. SetPermission
 * and SetSubscription let this assembly set the inherited state directly.
 */
using Siemens.OptiClient.PresenceService;
using Siemens.Runtime;
using Siemens.Symphonia.Services.PresenceService;


namespace Siemens.OptiClient.SharedServices.PresenceService
{
	public class RosterItem : Siemens.OptiClient.PresenceService.RosterItem
	{
		private UserPresenceService m_servicePresence;

		public RosterItem(UserPresenceService servicePresence, string sId, string sText)
			: base(servicePresence, sId, sText)
		{
			m_servicePresence = servicePresence;
			base.Contact = m_servicePresence.Provider.GetContactBySymUserId(sId);
		}

		internal void SetPermission(Permissions ePermission)
		{
			base.Permission = ePermission;
		}

		internal void SetSubscription(Subscriptions eSubscription)
		{
			base.Subscription = eSubscription;
		}

		public override Permissions RefreshPermission(string sUserId)
		{
			PermissionResultArgs31 allow = m_servicePresence.GetAcl(sUserId);
			if (allow.Successful)
			{
				// The permission is cast to int and mapped: -1 to None, 0 to Deny, 1 to Allow and
				// 2 to Blocked. Any other number stores None, and a failed lookup returns None
				// without touching the stored permission.
				switch ((int)allow.Permission)
				{
				case -1:
					SetPermission(Permissions.None);
					return Permissions.None;
				case 0:
					SetPermission(Permissions.Deny);
					return Permissions.Deny;
				case 1:
					SetPermission(Permissions.Allow);
					return Permissions.Allow;
				case 2:
					SetPermission(Permissions.Blocked);
					return Permissions.Blocked;
				}
				SetPermission(Permissions.None);
				return Permissions.None;
			}
			return Permissions.None;
		}

		public override bool Reciprocate()
		{
			// Without a contact directory service nothing is added and false is returned.
			if (m_servicePresence.Provider.ContactDirectoryService != null)
			{
				return m_servicePresence.Provider.ContactDirectoryService.AddNewContactToLocalContactListBySymUserId(base.Id);
			}
			return false;
		}

		public override ResultArgs ChangePermission(Permissions ePermission)
		{
			// Only Allow, Deny and None are sent to the service; Blocked or any other value fails
			// at once with a false ResultArgs.
			switch (ePermission)
			{
			case Permissions.Allow:
				return m_servicePresence.ChangePermission(this, Permissions.Allow);
			case Permissions.Deny:
				return m_servicePresence.ChangePermission(this, Permissions.Deny);
			case Permissions.None:
				return m_servicePresence.ChangePermission(this, Permissions.None);
			default:
				return new ResultArgs(false);
			}
		}
	}
}
