/*
 * Keeps server-serialized lists of pending contact and group sync entries, each an id plus an
 * action letter. SetContactSync and SetGroupSync apply the same rules, each to its own list,
 * chosen by the DataRowAction of the changed row. A change records the id once with "C", a delete
 * drops a pending entry or rewrites it under the external id with "D", and an add marks an
 * existing entry "A". The lists have no setter but are returned by reference, so callers see and
 * can edit the live entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SharedServices.Params
{
	public class Synchronization
	{
		public class ContactInfo
		{
			private string m_sId = "";

			private string m_sAction = "";

			public ContactInfo()
			{
			}

			public ContactInfo(string sId, string sAction)
			{
				m_sId = sId;
				m_sAction = sAction;
			}

			[SerializeAttribute(StorageRelevancy.Server)]
			public string Id
			{
				get
				{
					return m_sId;
				}
				set
				{
					m_sId = value;
				}
			}

			[SerializeAttribute(StorageRelevancy.Server)]
			public string Action
			{
				get
				{
					return m_sAction;
				}
				set
				{
					m_sAction = value;
				}
			}
		}

		public class GroupInfo
		{
			private string m_sId = "";

			private string m_sAction = "";

			public GroupInfo()
			{
			}

			public GroupInfo(string sId, string sAction)
			{
				m_sId = sId;
				m_sAction = sAction;
			}

			[SerializeAttribute(StorageRelevancy.Server)]
			public string Id
			{
				get
				{
					return m_sId;
				}
				set
				{
					m_sId = value;
				}
			}

			[SerializeAttribute(StorageRelevancy.Server)]
			public string Action
			{
				get
				{
					return m_sAction;
				}
				set
				{
					m_sAction = value;
				}
			}
		}

		private List<ContactInfo> m_listContacts = new List<ContactInfo>();

		private List<GroupInfo> m_listGroups = new List<GroupInfo>();

		[SerializeAttribute(StorageRelevancy.Server)]
		public List<ContactInfo> Contacts
		{
			get
			{
				return m_listContacts;
			}
		}

		[SerializeAttribute(StorageRelevancy.Server)]
		public List<GroupInfo> Groups
		{
			get
			{
				return m_listGroups;
			}
		}

		/// <summary>
		/// Ids are matched with string ==, so case matters. A Change for an id that is already
		/// listed returns early and keeps its current action; for example an entry marked "A" stays
		/// "A" and does not become "C".
		/// </summary>
		internal void SetContactSync(string sCnt, string sExternalId, DataRowAction eDataRowAction)
		{
			switch (eDataRowAction)
			{
			case DataRowAction.Change:
				foreach (ContactInfo item in m_listContacts)
				{
					if (item.Id == sCnt)
					{
						return;
					}
				}
				m_listContacts.Add(new ContactInfo(sCnt, "C"));
				break;
			// Delete works in one pass. The entry for sCnt is removed when there is no external
			// id, and otherwise becomes ("X9","D") for external id "X9". An entry already holding
			// the external id ends the call, and with no match a new "D" entry is added only when
			// an external id is given. Each Remove inside the foreach is followed at once by
			// return, so the enumerator never advances over the changed list.
			case DataRowAction.Delete:
			{
				foreach (ContactInfo item2 in m_listContacts)
				{
					if (item2.Id == sCnt)
					{
						if (string.IsNullOrEmpty(sExternalId))
						{
							m_listContacts.Remove(item2);
							return;
						}
						item2.Id = sExternalId;
						item2.Action = "D";
						return;
					}
					if (item2.Id == sExternalId)
					{
						return;
					}
				}
				if (!string.IsNullOrEmpty(sExternalId))
				{
					m_listContacts.Add(new ContactInfo(sExternalId, "D"));
				}
				break;
			}
			// An entry that is already listed is switched to "A", whatever its action was.
			case DataRowAction.Add:
				foreach (ContactInfo item3 in m_listContacts)
				{
					if (item3.Id == sCnt)
					{
						item3.Action = "A";
						return;
					}
				}
				m_listContacts.Add(new ContactInfo(sCnt, "C"));
				break;
			}
		}

		/// <summary>
		/// Mirrors SetContactSync step for step on the group list, so a change to one rule belongs
		/// in both methods.
		/// </summary>
		internal void SetGroupSync(string sCnt, string sExternalId, DataRowAction eDataRowAction)
		{
			switch (eDataRowAction)
			{
			case DataRowAction.Change:
				foreach (GroupInfo item in m_listGroups)
				{
					if (item.Id == sCnt)
					{
						return;
					}
				}
				m_listGroups.Add(new GroupInfo(sCnt, "C"));
				break;
			case DataRowAction.Delete:
			{
				foreach (GroupInfo item2 in m_listGroups)
				{
					if (item2.Id == sCnt)
					{
						if (string.IsNullOrEmpty(sExternalId))
						{
							m_listGroups.Remove(item2);
							return;
						}
						item2.Id = sExternalId;
						item2.Action = "D";
						return;
					}
					if (item2.Id == sExternalId)
					{
						return;
					}
				}
				if (!string.IsNullOrEmpty(sExternalId))
				{
					m_listGroups.Add(new GroupInfo(sExternalId, "D"));
				}
				break;
			}
			case DataRowAction.Add:
				foreach (GroupInfo item3 in m_listGroups)
				{
					if (item3.Id == sCnt)
					{
						item3.Action = "A";
						return;
					}
				}
				m_listGroups.Add(new GroupInfo(sCnt, "C"));
				break;
			}
		}
	}
}
