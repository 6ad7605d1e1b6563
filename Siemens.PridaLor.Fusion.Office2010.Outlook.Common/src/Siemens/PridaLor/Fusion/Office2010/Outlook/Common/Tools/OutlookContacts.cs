/*
 * Wraps the items of Outlook's default Contacts folder and looks up contacts in them. The Outlook
 * application comes from OutlookContext, so OutlookContext.setOutlookApplication has to be called
 * before an instance is built; otherwise loading fails and the items stay null. Items are fetched
 * once when the object is constructed, and Load(true) fetches them again. Each lookup method
 * filters the loaded items as ContactItem by email, phone or name fields, and returns null rather
 * than an empty array when nothing matches. The static GetSmtpAddress picks the first usable SMTP
 * address from a contact's three email slots, resolving Exchange entries through the session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class OutlookContacts
    {
        /// <summary>
        /// Static and shared by all instances, because the static GetSmtpAddress logs through it as
        /// well.
        /// </summary>
        protected static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Null until a folder has been loaded, and set back to null whenever a load fails; every
        /// lookup method returns null while it is null.
        /// </summary>
        private Outlook.Items items;

        /// <summary>
        /// Constructs the OutlookContacts wrapper, and pulls folder
        /// </summary>
        public OutlookContacts()
        {
            // Loading happens right away, so an instance created before the application is
            // registered ends up with null items until Load(true) is called.
            Load();
        }

        /// <summary>
        /// Loads items from Default Folder
        /// </summary>
        public void Load(bool force = false)
        {
            // only load once, if asked to force, it will
            if (items != null && !force)
                return;

            // Stays null if the chain below throws, which sends control to the failure branch.
            Outlook.MAPIFolder folder = null;

            try
            {
                // If no application was ever registered, getOutlookApplication returns null and
                // reading Session throws a NullReferenceException; the catch logs it, so the
                // constructor does not throw.
                folder = OutlookContext.getOutlookApplication().Session.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);
            }
            catch (Exception ex)
            {
                log.error("Caught an exception during get OLK session/folder", ex);
            }

            // A failed forced reload discards items loaded earlier, so after Load(true) fails the
            // instance behaves as if nothing had ever been loaded.
            if (folder == null)
            {
                this.items = null;
                return;
            }

            // The folder's Items collection is stored as it is, and each lookup enumerates it
            // again on every call.
            this.items = folder.Items;
        }

        /// <summary>
        /// Returns items loaded
        /// </summary>
        public Outlook.Items Items
        {
            // Can be null when no folder could be loaded, so callers must check before
            // enumerating.
            get { return this.items; }
        }

        /// <summary>
        /// Returns an array of <code>Outlook.ContactItem</code> found matching search criteria
        /// </summary>
        [Obsolete("Method is deprecated, not used anymore")]
        public Outlook.ContactItem[] GetByEmail(string email)
        {
            // Null here means "not loaded", and the same null is returned later for "no match", so
            // callers cannot tell the two apart.
            if (items == null) return null;

            if (String.IsNullOrWhiteSpace(email)) return null;

            IEnumerable<Outlook.ContactItem> query = from item in items.OfType<Outlook.ContactItem>()
                                                     where
                                                         item != null &&
                                                         (String.Compare(item.Email1Address, email, true) == 0 ||
                                                          String.Compare(item.Email2Address, email, true) == 0 ||
                                                          String.Compare(item.Email3Address, email, true) == 0)
                                                     select item;

            // The query is deferred, so Count() walks the folder once and ToArray walks it again;
            // no match gives null instead of an empty array.
            if (query.Count() == 0) return null;

            return query.ToArray();
        }

        /// <summary>
        /// Returns an array of <code>Outlook.ContactItem</code> found matching number
        /// </summary>
        [Obsolete("Method is deprecated, not used anymore")]
        public Outlook.ContactItem[] GetByPhoneNumber(string number)
        {
            if (items == null) return null;

            if (String.IsNullOrWhiteSpace(number)) return null;

            // Plain string equality with no normalisation, so "+1 555 0100" does not match a
            // stored "+15550100" or "(555) 0100". All ten phone fields are checked, which makes
            // this a superset of the category-specific methods below.
            IEnumerable<Outlook.ContactItem> query = from item in items.OfType<Outlook.ContactItem>()
                                                     where
                                                         item != null &&
                                                         (number == item.PrimaryTelephoneNumber ||
                                                          number == item.BusinessTelephoneNumber ||
                                                          number == item.Business2TelephoneNumber ||
                                                          number == item.MobileTelephoneNumber ||
                                                          number == item.CarTelephoneNumber ||
                                                          number == item.HomeTelephoneNumber ||
                                                          number == item.Home2TelephoneNumber ||
                                                          number == item.AssistantTelephoneNumber ||
                                                          number == item.CallbackTelephoneNumber ||
                                                          number == item.OtherTelephoneNumber)
                                                     select item;

            // Like the other lookups, the filter runs twice, once to count and once to build the
            // array.
            if (query.Count() == 0) return null;

            return query.ToArray();
        }

        /// <summary>
        /// Returns an array of <code>Outlook.ContactItem</code> found matching number
        /// </summary>
        [Obsolete("Method is deprecated, not used anymore")]
        public Outlook.ContactItem[] GetByBusinessPhoneNumber(string number)
        {
            if (items == null) return null;

            if (String.IsNullOrWhiteSpace(number)) return null;

            // Only the primary, business, second business and assistant numbers count as business
            // numbers here.
            IEnumerable<Outlook.ContactItem> query = from item in items.OfType<Outlook.ContactItem>()
                                                     where
                                                         item != null &&
                                                         (number == item.PrimaryTelephoneNumber ||
                                                          number == item.BusinessTelephoneNumber ||
                                                          number == item.Business2TelephoneNumber ||
                                                          number == item.AssistantTelephoneNumber)
                                                     select item;

            if (query.Count() == 0) return null;

            return query.ToArray();
        }

        /// <summary>
        /// Returns an array of <code>Outlook.ContactItem</code> found matching number
        /// </summary>
        [Obsolete("Method is deprecated, not used anymore")]
        public Outlook.ContactItem[] GetByMobileNumber(string number)
        {
            if (items == null) return null;

            if (String.IsNullOrWhiteSpace(number)) return null;

            // Car numbers are grouped with mobile numbers.
            IEnumerable<Outlook.ContactItem> query = from item in items.OfType<Outlook.ContactItem>()
                                                     where
                                                         item != null &&
                                                         (number == item.MobileTelephoneNumber ||
                                                          number == item.CarTelephoneNumber)
                                                     select item;

            if (query.Count() == 0) return null;

            return query.ToArray();
        }

        /// <summary>
        /// Returns an array of <code>Outlook.ContactItem</code> found matching number
        /// </summary>
        [Obsolete("Method is deprecated, not used anymore")]
        public Outlook.ContactItem[] GetByHomeNumber(string number)
        {
            if (items == null) return null;

            if (String.IsNullOrWhiteSpace(number)) return null;

            // Checks only the two home fields, by exact string equality.
            IEnumerable<Outlook.ContactItem> query = from item in items.OfType<Outlook.ContactItem>()
                                                     where
                                                         item != null &&
                                                         (number == item.HomeTelephoneNumber ||
                                                          number == item.Home2TelephoneNumber)
                                                     select item;

            if (query.Count() == 0) return null;

            return query.ToArray();
        }

        /// <summary>
        /// Returns an array of <code>Outlook.ContactItem</code> found matching number
        /// </summary>
        [Obsolete("Method is deprecated, not used anymore")]
        public Outlook.ContactItem[] GetByOtherNumber(string number)
        {
            if (items == null) return null;

            if (String.IsNullOrWhiteSpace(number)) return null;

            // Callback and other numbers form the remaining category, so together the four
            // category methods cover the same ten fields as GetByPhoneNumber.
            IEnumerable<Outlook.ContactItem> query = from item in items.OfType<Outlook.ContactItem>()
                                                     where
                                                         item != null &&
                                                         (number == item.CallbackTelephoneNumber ||
                                                          number == item.OtherTelephoneNumber)
                                                     select item;

            if (query.Count() == 0) return null;

            return query.ToArray();
        }

        /// <summary>
        /// Returns an array of <code>Outlook.ContactItem</code> found matching name
        /// </summary>
        [Obsolete("Method is deprecated, not used anymore")]
        public Outlook.ContactItem[] GetByName(string name)
        {
            if (items == null) return null;

            if (String.IsNullOrWhiteSpace(name)) return null;

            // The search text is upper-cased once and each field is upper-cased per item, so the
            // match is a case-insensitive substring test: "ann" becomes "ANN" and matches "Joanna"
            // as "JOANNA".
            name = name.ToUpper();

            IEnumerable<Outlook.ContactItem> query = from item in items.OfType<Outlook.ContactItem>()
                                                     where
                                                         item != null &&
                                                         (item.FullName.ToUpper().Contains(name) ||
                                                          item.Email1DisplayName.ToUpper().Contains(name) ||
                                                          item.Email2DisplayName.ToUpper().Contains(name) ||
                                                          item.Email3DisplayName.ToUpper().Contains(name) ||
                                                          item.FirstName.ToUpper().Contains(name) ||
                                                          item.LastName.ToUpper().Contains(name) ||
                                                          item.MiddleName.ToUpper().Contains(name) ||
                                                          item.NickName.ToUpper().Contains(name))
                                                     select item;

            if (query.Count() == 0) return null;

            return query.ToArray();
        }

        /// <summary>
        /// Given a contact, returns it's SMTP email address
        /// </summary>
        public static string GetSmtpAddress(Outlook.ContactItem contact)
        {
            // Stays null unless one of the three slots yields an address, and null is what callers
            // get when none does.
            string InternetAddress = null;

            if (contact == null)
                return null;

            // These start as null so that a slot whose read throws keeps a null type, which
            // matches neither "SMTP" nor "EX", and that slot is skipped.
            string e1 = null, e2 = null, e3 = null;
            string e1AddrType = null, e2AddrType = null, e3AddrType = null;

            // try to get the 3 possible addresses
            try
            {
                // The address and its type are read in the same try, so if reading the type
                // throws, the slot is skipped even when the address itself was read.
                e1 = contact.Email1Address;
                e1AddrType = contact.Email1AddressType;
            }
            catch (Exception e)
            {
                log.warning("exception getting contact address 1: " + e.Message);
            }

            try
            {
                e2 = contact.Email2Address;
                e2AddrType = contact.Email2AddressType;
            }
            catch (Exception e)
            {
                log.warning("exception getting contact address 2: " + e.Message);
            }

            try
            {
                e3 = contact.Email3Address;
                e3AddrType = contact.Email3AddressType;
            }
            catch (Exception e)
            {
                log.warning("exception getting contact address 3: " + e.Message);
            }

            // check to see which one is an SMTP email address
            // organization accounts (such as Exchange, etc) are not
            try
            {
                // Slots are tried in order 1, 2, 3 and the first non-null result wins. For
                // example, if slot 1 is "EX" and its resolution fails while slot 2 is "SMTP", slot
                // 2's address is returned. The type test is case-sensitive, so "smtp" would match
                // neither branch.
                if (InternetAddress == null)
                {
                    // check if well-formed SMTP address
                    if (e1AddrType == "SMTP")
                        InternetAddress = e1;
                    else if (e1AddrType == "EX") // if exchange type, then resolve to SMTP
                    {
                        try
                        {
                            // The stored address is turned into a recipient and resolved against
                            // the session's address book. If AddressEntry or GetExchangeUser
                            // yields null, the dereference throws and is caught just below,
                            // leaving this slot unresolved.
                            Outlook.Recipient rcp = contact.Application.Session.CreateRecipient(e1);
                            rcp.Resolve();
                            InternetAddress = rcp.AddressEntry.GetExchangeUser().PrimarySmtpAddress;
                        }
                        catch (Exception e)
                        {
                            // Only this slot is abandoned; the checks for slots 2 and 3 still run
                            // because InternetAddress is still null.
                            log.warning("exception getting exchange contact smtp address 1: " + e.Message);
                        }
                    }
                }

                // Reached with InternetAddress still null when slot 1 was neither type, its
                // resolution threw, or it produced a null address.
                if (InternetAddress == null)
                {
                    // check if well-formed SMTP address
                    if (e2AddrType == "SMTP")
                        InternetAddress = e2;
                    else if (e2AddrType == "EX") // if exchange type, then resolve to SMTP
                    {
                        try
                        {
                            // Same resolution as for slot 1, applied to the second address.
                            Outlook.Recipient rcp = contact.Application.Session.CreateRecipient(e2);
                            rcp.Resolve();
                            InternetAddress = rcp.AddressEntry.GetExchangeUser().PrimarySmtpAddress;
                        }
                        catch (Exception e)
                        {
                            log.warning("exception getting exchange contact smtp address 2: " + e.Message);
                        }
                    }
                }

                // The last chance; if slot 3 also fails, the method returns null.
                if (InternetAddress == null)
                {
                    // check if well-formed SMTP address
                    if (e3AddrType == "SMTP")
                        InternetAddress = e3;
                    else if (e3AddrType == "EX") // if exchange type, then resolve to SMTP
                    {
                        try
                        {
                            // Same resolution again, applied to the third address.
                            Outlook.Recipient rcp = contact.Application.Session.CreateRecipient(e3);
                            rcp.Resolve();
                            InternetAddress = rcp.AddressEntry.GetExchangeUser().PrimarySmtpAddress;
                        }
                        catch (Exception e)
                        {
                            log.warning("exception getting exchange contact smtp address 3: " + e.Message);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Catches anything that escapes the per-slot handlers, and the method still
                // returns whatever was found before the failure.
                log.error("exception resolving smtp address from contact: " + e.Message);
            }

            // Either a plain SMTP address taken from the contact or an Exchange user's primary
            // SMTP address, otherwise null.
            return InternetAddress;
        }
    }
}
