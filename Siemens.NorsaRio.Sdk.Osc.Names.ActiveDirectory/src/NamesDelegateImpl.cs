/*
 * Looks up people in the Active Directory domain of the account the process runs under and turns
 * matching entries into Contact objects. findContact takes one identifier, drops a leading "sip:"
 * and looks for an exact match, first among user objects and then among contact objects, returning
 * the first hit or null. findContacts matches the search text anywhere in several attributes and
 * returns every user or contact found. Both methods run their text through EscapeLdapFilterValue
 * before it enters a filter. Both map displayName, mail and four phone attributes into the same
 * Contact shape, and they log directory errors instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Text;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Names;
using PhoneAddress = Siemens.NorsaRio.Sdk.Osc.Delegates.Common.PhoneAddress;

namespace Siemens.NorsaRio.Sdk.Osc.Names.ActiveDirectory
{
    /// <summary>
    /// Holds no instance state, only the shared static logger, so every call builds and releases
    /// its own directory objects.
    /// </summary>
    public class NamesDelegateImpl : NamesDelegate
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Exact-match lookup for one identifier. Null or empty input throws before the try, so
        /// those exceptions reach the caller. Every directory failure and every miss ends in a null
        /// return.
        /// </summary>
        public Contact findContact(string uri)
        {
            log.info("findContact() Executing Active Directory Operation getContact(" + uri + ")");
            if (string.IsNullOrEmpty(uri))
            {
                if (uri == null)
                    throw new ArgumentNullException("URI must not be null.");
                throw new ArgumentException("URI must not be empty.");
            }
            // Declared outside the try so the finally block can dispose whichever searcher and
            // entry are current, including the pair created for the second query.
            DirectoryEntry rootEntry = null;
            DirectorySearcher mySearcher = null;
            try
            {
                // fix to manage uri that may have a "sip:" as prefix
                if (uri.Length > 4 && uri.StartsWith("sip:"))
                {
                    // "sip:abc" becomes "abc". The length check leaves a bare "sip:" unchanged, so
                    // it is searched literally. The stripped value is also used later as the
                    // ContactId.
                    uri = uri.Substring(4);
                }

                // These lists are filled only when an entry is found.
                List<PhoneAddress> phones = new List<PhoneAddress>();
                List<EmailAddress> emails = new List<EmailAddress>();

                // Escaping makes characters such as '*' and parentheses in the identifier match as
                // literal text instead of acting as wildcards or filter grouping.
                string filterValue = EscapeLdapFilterValue(uri);

                // First query for user
                string strFilter;
                // Equality match on name, mail or sAMAccountName among user objects. For "abc" the
                // filter is (&(ObjectClass=user)(|(name=abc)(mail=abc)(sAMAccountName=abc))).
                strFilter = string.Format("(&(ObjectClass={0})(|(name={1})(mail={1})(sAMAccountName={1})))", "user",
                    filterValue);

                // With a null user name and password and Secure authentication, the bind uses the
                // security context of the running process against its own domain.
                string domainName = Environment.UserDomainName;

                // This limits only what the SearchResult itself carries. The attributes read below
                // come through GetDirectoryEntry.
                string[] loadProperties = {"fullname"}; //We want only the fullname. 

                // load the domain into a director entry
                rootEntry = new DirectoryEntry("LDAP://" + domainName, null, null,
                    AuthenticationTypes.Secure);
                log.info("findContact() looking for= " + uri + ", domain=" + domainName + ", using filter=" +
                         strFilter);

                // search for users in domain
                mySearcher = new DirectorySearcher(rootEntry)
                {
                    SearchScope = SearchScope.Subtree,
                    ReferralChasing = ReferralChasingOption.All
                };
                mySearcher.PropertiesToLoad.AddRange(loadProperties);
                mySearcher.Filter = strFilter;
                // Subtree scope searches the whole domain tree, and referrals are followed.
                // FindOne yields the first match or null.
                SearchResult result = mySearcher.FindOne();

                // Fallback to contact objects. This filter also compares against displayName,
                // which the user query does not.
                if (result == null)
                {
                    // Second query for Contact
                    strFilter = string.Format(
                        "(&(ObjectClass={0})(|(name={1})(mail={1})(sAMAccountName={1})(displayName={1})))", "contact",
                        filterValue);
                    log.info("findContact() looking how for contact= " + uri + ", domain=" + domainName +
                             ", using filter=" + strFilter);

                    // The first pair is disposed here because the finally block only sees the
                    // objects assigned last.
                    mySearcher.Dispose();
                    rootEntry.Dispose();
                    // load the domain into a director entry
                    rootEntry = new DirectoryEntry("LDAP://" + domainName, null, null,
                        AuthenticationTypes.Secure);
                    log.info("findContact() looking for= " + uri + ", domain=" + domainName + ", using filter=" +
                             strFilter);

                    // search for users in domain
                    mySearcher = new DirectorySearcher(rootEntry)
                    {
                        SearchScope = SearchScope.Subtree,
                        ReferralChasing = ReferralChasingOption.All
                    };
                    mySearcher.PropertiesToLoad.AddRange(loadProperties);
                    mySearcher.Filter = strFilter;
                    result = mySearcher.FindOne();
                }

                // Still null when neither the user query nor the contact query matched.
                if (result != null)
                {
                    log.debug("findContact() found entry for: " + uri);

                    using DirectoryEntry userEntry = result.GetDirectoryEntry();

                    // Each attribute below is read the same way: only its first value is kept, and
                    // the result is null when the attribute is absent or has no values.
                    string displayName = null;
                    if (userEntry.Properties.Contains("displayName"))
                    {
                        PropertyValueCollection displayEmt = userEntry.Properties["displayName"];
                        if (displayEmt != null && displayEmt.Count > 0)
                        {
                            displayName = displayEmt[0].ToString();
                        }
                    }

                    // telephoneNumber becomes the business phone.
                    string phoneBusiness = null;
                    if (userEntry.Properties.Contains("telephoneNumber"))
                    {
                        PropertyValueCollection phoneBizEmt = userEntry.Properties["telephoneNumber"];
                        if (phoneBizEmt != null && phoneBizEmt.Count > 0)
                        {
                            phoneBusiness = phoneBizEmt[0].ToString();
                        }
                    }

                    string phoneMobile = null;
                    if (userEntry.Properties.Contains("mobile"))
                    {
                        PropertyValueCollection phoneMobEmt = userEntry.Properties["mobile"];
                        if (phoneMobEmt != null && phoneMobEmt.Count > 0)
                        {
                            phoneMobile = phoneMobEmt[0].ToString();
                        }
                    }

                    string phoneHome = null;
                    if (userEntry.Properties.Contains("homephone"))
                    {
                        PropertyValueCollection phoneHomeEmt = userEntry.Properties["homephone"];
                        if (phoneHomeEmt != null && phoneHomeEmt.Count > 0)
                        {
                            phoneHome = phoneHomeEmt[0].ToString();
                        }
                    }

                    string phoneOther = null;
                    // ipPhone is stored as the "Custom" phone with type OTHER.
                    if (userEntry.Properties.Contains("ipPhone"))
                    {
                        PropertyValueCollection phoneOtherEmt = userEntry.Properties["ipPhone"];
                        if (phoneOtherEmt != null && phoneOtherEmt.Count > 0)
                        {
                            phoneOther = phoneOtherEmt[0].ToString();
                        }
                    }

                    string email = null;
                    if (userEntry.Properties.Contains("mail"))
                    {
                        PropertyValueCollection emailEmt = userEntry.Properties["mail"];
                        if (emailEmt != null && emailEmt.Count > 0)
                        {
                            email = emailEmt[0].ToString();
                        }
                    }


                    log.info("findContact() found contact for " + uri + ": displayName=" + displayName +
                             ", business=" + phoneBusiness + ", mobile=" + phoneMobile + ", home=" +
                             phoneHome + ", other=" + phoneOther + ", email=" + email + ", using filter=" +
                             strFilter);

                    // Only non-empty values become addresses. They are added in the fixed order
                    // business, mobile, home, other, so the list can hold zero to four entries.
                    if (!string.IsNullOrEmpty(phoneBusiness))
                    {
                        phones.Add(new PhoneAddress(CommunicationAddress.AddressType.BIZ, "Business",
                            phoneBusiness));
                    }

                    if (!string.IsNullOrEmpty(phoneMobile))
                    {
                        phones.Add(new PhoneAddress(CommunicationAddress.AddressType.MOBILE, "Mobile",
                            phoneMobile));
                    }

                    if (!string.IsNullOrEmpty(phoneHome))
                    {
                        phones.Add(new PhoneAddress(CommunicationAddress.AddressType.HOME, "Home",
                            phoneHome));
                    }

                    if (!string.IsNullOrEmpty(phoneOther))
                    {
                        phones.Add(new PhoneAddress(CommunicationAddress.AddressType.OTHER, "Custom",
                            phoneOther));
                    }

                    if (!string.IsNullOrEmpty(email))
                    {
                        // The one email found is added with type ALL.
                        emails.Add(new EmailAddress(CommunicationAddress.AddressType.ALL, "All", email));
                    }

                    // The id is built from the caller's identifier (without "sip:"), not from any
                    // directory attribute. The remaining fields are filled with empty strings and
                    // nulls.
                    Contact contact = new Contact(new ContactId(uri, null), "", "", "", "", null,
                        new Person(displayName), null, null, emails, phones, null, null);
                    log.info("Found entry " + contact + " for URI=" + uri);
                    return contact;
                }
                else
                {
                    // No match falls through to the null return at the end.
                    log.info("No entry found for URI=" + uri);
                }
            }
            catch (Exception e)
            {
                // Binding and search failures land here and produce null, the same result as "not
                // found".
                log.error("Error accessing Active Directory: " + e, e);
            }
            finally
            {
                // The null-conditional calls cover failures that happen before either object was
                // created.
                mySearcher?.Dispose();
                rootEntry?.Dispose();
            }

            return null;
        }

        /// <summary>
        /// Returns every user and contact object whose name, display name, mail or account name
        /// contains the search text, searched like findContact in the domain of the running
        /// account. Returns an empty array when nothing matches or the lookup fails; throws only
        /// for null or empty input.
        /// </summary>
        public Contact[] findContacts(string searchString)
        {
            log.info("findContacts() Executing Active Directory Operation findContacts(" + searchString + ")");
            if (string.IsNullOrEmpty(searchString))
            {
                if (searchString == null)
                    throw new ArgumentNullException("Search string must not be null.");
                throw new ArgumentException("Search string must not be empty.");
            }

            // Created outside the try, so contacts collected before a failure partway through the
            // results are still returned.
            List<Contact> contacts = new List<Contact>();
            try
            {
                // The escaped text is wrapped in wildcards, so it matches anywhere in the value.
                string filterValue = EscapeLdapFilterValue(searchString);
                // Escaping comes before the wildcards are added, so a '*' typed by the caller
                // becomes \2a and only the outer wildcards act. For "ab" the filter tests
                // name=*ab*, displayName=*ab*, mail=*ab* and sAMAccountName=*ab* on user or
                // contact objects.
                string strFilter = string.Format(
                    "(&(|(ObjectClass=user)(ObjectClass=contact))(|(name=*{0}*)(displayName=*{0}*)(mail=*{0}*)(sAMAccountName=*{0}*)))",
                    filterValue);

                string domainName = Environment.UserDomainName;
                DirectoryEntry rootEntry = new DirectoryEntry("LDAP://" + domainName, null, null,
                    AuthenticationTypes.Secure);
                log.info("findContacts() looking for= " + searchString + ", domain=" + domainName + ", using filter=" +
                         strFilter);

                DirectorySearcher mySearcher = new DirectorySearcher(rootEntry)
                {
                    SearchScope = SearchScope.Subtree,
                    ReferralChasing = ReferralChasingOption.All
                };
                // With no PropertiesToLoad, the searcher's defaults apply. Values are read through
                // each result's DirectoryEntry anyway.
                mySearcher.Filter = strFilter;

                // FindAll returns every match in the subtree, each mapped independently into its
                // own Contact.
                foreach (SearchResult result in mySearcher.FindAll())
                {
                    DirectoryEntry entry = result.GetDirectoryEntry();

                    // Unlike findContact, the lookups here go through getFirstValue, which applies
                    // the same first-value, null-if-absent rule.
                    string displayName = getFirstValue(entry, "displayName");
                    string email = getFirstValue(entry, "mail");

                    List<PhoneAddress> phones = new List<PhoneAddress>();
                    List<EmailAddress> emails = new List<EmailAddress>();

                    // Same order and types as findContact: business, mobile, home, other.
                    string phone = getFirstValue(entry, "telephoneNumber");
                    if (!string.IsNullOrEmpty(phone))
                    {
                        phones.Add(new PhoneAddress(CommunicationAddress.AddressType.BIZ, "Business", phone));
                    }
                    phone = getFirstValue(entry, "mobile");
                    if (!string.IsNullOrEmpty(phone))
                    {
                        phones.Add(new PhoneAddress(CommunicationAddress.AddressType.MOBILE, "Mobile", phone));
                    }
                    phone = getFirstValue(entry, "homephone");
                    if (!string.IsNullOrEmpty(phone))
                    {
                        phones.Add(new PhoneAddress(CommunicationAddress.AddressType.HOME, "Home", phone));
                    }
                    phone = getFirstValue(entry, "ipPhone");
                    if (!string.IsNullOrEmpty(phone))
                    {
                        phones.Add(new PhoneAddress(CommunicationAddress.AddressType.OTHER, "Custom", phone));
                    }
                    if (!string.IsNullOrEmpty(email))
                    {
                        emails.Add(new EmailAddress(CommunicationAddress.AddressType.ALL, "All", email));
                    }

                    // Each entry is identified by its mail address, else by its account or name.
                    string contactId = email;
                    if (string.IsNullOrEmpty(contactId))
                    {
                        // The ?? falls back to name only when sAMAccountName is missing or has no
                        // values. If both are missing, the ContactId is built with null.
                        contactId = getFirstValue(entry, "sAMAccountName") ?? getFirstValue(entry, "name");
                    }

                    Contact contact = new Contact(new ContactId(contactId, null), "", "", "", "", null,
                        new Person(displayName), null, null, emails, phones, null, null);
                    log.info("findContacts() found entry " + contact + " for " + searchString);
                    // Contacts are added in the order FindAll returns them.
                    contacts.Add(contact);
                }
            }
            catch (Exception e)
            {
                log.error("Error accessing Active Directory: " + e, e);
            }

            // Empty when nothing matched or when the search failed before the first result.
            return contacts.ToArray();
        }

        /// <summary>
        /// The first value of an attribute of the entry, or null if it has none.
        /// </summary>
        private static string getFirstValue(DirectoryEntry entry, string name)
        {
            // Checking Contains before indexing, together with the Count guard, means an attribute
            // the entry lacks and one with no values both give null.
            if (entry.Properties.Contains(name))
            {
                PropertyValueCollection values = entry.Properties[name];
                if (values != null && values.Count > 0)
                {
                    // Only the first value of a multi-valued attribute is returned. Later values
                    // are ignored.
                    return values[0].ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Rewrites the five characters with special meaning in an LDAP filter value as a backslash
        /// followed by two hex digits. All other characters, including non-ASCII ones, are copied
        /// unchanged. For example, "a*(b)" becomes "a\2a\28b\29". Each character is handled once in
        /// a single pass, so the backslashes this method adds are never escaped again. A null value
        /// throws when its length is read.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            // The initial capacity is the input length. The builder grows when escapes lengthen
            // the text.
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                switch (ch)
                {
                    // The backslash has its own case, so a literal backslash in the input cannot
                    // combine with the following characters into an escape sequence.
                    case '\\':
                        escaped.Append("\\5c");
                        break;
                    case '*':
                        escaped.Append("\\2a");
                        break;
                    case '(':
                        escaped.Append("\\28");
                        break;
                    case ')':
                        escaped.Append("\\29");
                        break;
                    case '\0':
                        escaped.Append("\\00");
                        break;
                    default:
                        escaped.Append(ch);
                        break;
                }
            }

            return escaped.ToString();
        }
    }
}
