/*
 * Holds an ordered list of contacts, built from URIs or Contact objects, and classifies it as
 * empty, single or multiple so the tasks can branch on how many contacts were resolved. Null
 * contacts are ignored when added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class ContactList

    {
        public enum ContentInfo { EMPTY_CONTACTS, SINGLE_CONTACT, MULTIPLE_CONTACTS };

        private List<Contact> contactsField;

        public ContactList()
        {
            contactsField = new List<Contact>();
        }

        public void addContact(String uri)
        {
            contactsField.Add(new Contact(uri));
        }

        public void addContact(Contact contact)
        {
            if (contact != null)
            {
                contactsField.Add(contact);
            }

        }

        /// <summary>
        /// Returns null for an index at or past the end. A negative index still reaches the list
        /// indexer, which throws ArgumentOutOfRangeException.
        /// </summary>
        public Contact getContact(int index)
        {
            if (index < contactsField.Count)
            {
                return contactsField[index];
            }

            return null;
        }

        public ContentInfo getContentInfo()
        {
            if (contactsField == null || contactsField.Count == 0) { return ContentInfo.EMPTY_CONTACTS; }
            if (contactsField.Count == 1) { return ContentInfo.SINGLE_CONTACT; }
            return ContentInfo.MULTIPLE_CONTACTS;
        }

        public int getCount()
        {
            return contactsField.Count;
        }

        /// <summary>
        /// Joins each contact's ToString with ", " inside "ContactList{...}"; for example, two
        /// contacts give "ContactList{a, b}" and none gives "ContactList{}".
        /// </summary>
        public override String ToString()
        {

            StringBuilder sb = new StringBuilder();

            int size = contactsField.Count;

            sb.Append("ContactList{");

            for (int i = 0; i < size; i++)
            {
                sb.Append(getContact(i).ToString());
                if (i < size - 1)
                {
                    sb.Append(", ");
                }
            }

            sb.Append("}");

            return sb.ToString();
        }
    }
}
