/*
 * Extends the base contact with a thread-safe set of group ids and with a way to copy another
 * contact's state onto this one. Every group-id member locks the list itself, ignores null or
 * empty ids, and keeps each id at most once. UpdateContact runs with eventing suspended. It copies
 * the plain fields and replaces the group ids, then reconciles the communication addresses by
 * their format and description pair.
 */
using System.Collections.Generic;

namespace Elmerio.OptiClient.ServletServices.ContactService
{
    internal class ContactEx : Siemens.OptiClient.Base.Contacts.Contact
    {
        /// <summary>
        /// Guarded by locking on itself in every accessor, and never holds duplicates, nulls or
        /// empty strings.
        /// </summary>
        private readonly List<string> m_groupIdList = new List<string>();

        /// <summary>
        /// Every instance is created with the domain contact type.
        /// </summary>
        public ContactEx()
            : base(Siemens.OptiClient.Base.Contacts.Contact.ContactType.Domain)
        {
        }

        public void AddGroupId(string groupId)
        {
            // Null or empty ids are ignored here, as in RemoveGroupId and HasGroupId.
            if (!string.IsNullOrEmpty(groupId))
            {
                lock (m_groupIdList)
                {
                    // The check keeps the list set-like, so adding "g1" twice stores it once.
                    if (!m_groupIdList.Contains(groupId))
                    {
                        m_groupIdList.Add(groupId);
                    }
                }
            }
        }

        public void RemoveGroupId(string groupId)
        {
            if (!string.IsNullOrEmpty(groupId))
            {
                lock (m_groupIdList)
                {
                    if (m_groupIdList.Contains(groupId))
                    {
                        m_groupIdList.Remove(groupId);
                    }
                }
            }
        }

        public bool HasGroupId(string groupId)
        {
            if (!string.IsNullOrEmpty(groupId))
            {
                lock (m_groupIdList)
                {
                    return m_groupIdList.Contains(groupId);
                }
            }
            // A null or empty id is never reported as a member.
            return false;
        }

        public List<string> GetGroupIdList()
        {
            lock (m_groupIdList)
            {
                // Returns a snapshot, so callers can iterate it without the lock and later changes
                // do not appear in it.
                return new List<string>(m_groupIdList);
            }
        }

        public void ClearGroupIdList()
        {
            lock (m_groupIdList)
            {
                m_groupIdList.Clear();
            }
        }

        public void UpdateContact(ContactEx sourceContact)
        {
            if (sourceContact != null)
            {
                // Property changes made below are grouped between this call and ResumeEventing at
                // the end.
                SuspendEventing();

                Address = sourceContact.Address;
                City = sourceContact.City;
                Company = sourceContact.Company;
                Country = sourceContact.Country;
                Department = sourceContact.Department;
                ExternalData = sourceContact.ExternalData;
                FirstName = sourceContact.FirstName;
                HomePage = sourceContact.HomePage;
                LastName = sourceContact.LastName;
                Name = sourceContact.Name;
                Notice = sourceContact.Notice;
                PictureId = sourceContact.PictureId;
                RoomNumber = sourceContact.RoomNumber;
                State = sourceContact.State;
                ZipCode = sourceContact.ZipCode;

                // The fields above are assigned unconditionally, but a null source image keeps the
                // current image.
                if (sourceContact.Image != null)
                {
                    Image = sourceContact.Image;
                }

                // Group ids are replaced wholesale rather than merged.
                ClearGroupIdList();
                foreach (var groupId in sourceContact.GetGroupIdList())
                {
                    AddGroupId(groupId);
                }

                // Loops over a copy because RemoveCommAddr changes CommAddrs during the loop. Any
                // existing address whose Format and Descr pair is absent from the source is
                // removed.
                foreach (var commAddrRemove in new List<Siemens.OptiClient.Base.CommAddr>(CommAddrs))
                {
                    bool match = false;
                    foreach (var commAddrNew in sourceContact.CommAddrs)
                    {
                        if (commAddrRemove.Format == commAddrNew.Format && commAddrRemove.Descr == commAddrNew.Descr)
                        {
                            match = true;
                            break;
                        }
                    }

                    if (!match)
                    {
                        RemoveCommAddr(commAddrRemove);
                    }
                }

                // A matched address keeps its object and takes only the source's UserValue. An
                // unmatched source address is added as a new CommAddr built from its fields.
                foreach (var commAddrNew in sourceContact.CommAddrs)
                {
                    bool match = false;
                    foreach (var commAddrOld in CommAddrs)
                    {
                        if (commAddrNew.Format == commAddrOld.Format && commAddrNew.Descr == commAddrOld.Descr)
                        {
                            match = true;
                            commAddrOld.UserValue = commAddrNew.UserValue;
                            break;
                        }
                    }

                    if (!match)
                    {
                        AddCommAddr(new Siemens.OptiClient.Base.CommAddr(-1, commAddrNew.Descr, commAddrNew.UserValue, commAddrNew.InternationalValue, commAddrNew.Format));
                    }
                }

                ResumeEventing();
            }
        }
    }
}
