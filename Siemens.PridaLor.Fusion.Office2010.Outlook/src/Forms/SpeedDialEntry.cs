/*
 * Resolves user-entered text into a contact: a display name, an email, phone numbers, a string for
 * a recent list and the OfferLyncCall flag. parseFromUI tries its sources in a fixed order and
 * stops at the first hit: a bare number when dialling, the UC contact array, the address resolver
 * outside cached mode, Outlook personal contacts, the cached nickname list, and finally Outlook
 * Check Names in cached mode. Results stay in instance state that callers read through the
 * properties, and Clear resets all of it. Static helpers split bracketed emails, test for phone
 * numbers and map address types.
 */
using PridaLor.Logger;
using Fusion4Office.Outlook.Common;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Redemption;
using CommunicationAddress = Siemens.NorsaRio.Sdk.Osc.Delegates.Common.CommunicationAddress;


namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Forms
{
    public class SpeedDialEntry
    {
        protected static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Filled by the branches of parseFromUI; Numbers hands out a fresh array copy, so callers
        /// cannot change this list.
        /// </summary>
        List<PhoneNumber> numbers = new List<PhoneNumber>();
        /// <summary>
        /// Result of the last successful Check Names resolution; CheckNames reuses it instead of
        /// resolving again while NewEntryInRecentList is set, and UsingCheckNames reports whether
        /// it exists.
        /// </summary>
        RDOAddressEntry checkNamesUser = null;
        RDOSession rdoSession;

        public SpeedDialEntry(RDOSession rdoSession)
        {
            this.rdoSession = rdoSession;
            // Calls Clear so that every output starts out null or empty and OfferLyncCall starts
            // out false.
            Clear();
        }

        /// <summary>
        /// Replaces the session used by CheckNames and the address resolver; any cached
        /// checkNamesUser is kept.
        /// </summary>
        public void SetSession(RDOSession session)
        {
            rdoSession = session;
        }

        public PhoneNumber[] Numbers
        {
            get { return numbers.ToArray(); }
        }

        public int Count
        {
            get { return numbers.Count; }
        }

        public bool UsingCheckNames
        {
            get { return checkNamesUser != null; }
        }

        public bool OfferLyncCall { get; private set; }
        public string NewEntryInRecentList { get; private set; }
        public string Name { get; private set; }
        public string Email { get; private set; }

        /// <summary>
        /// Adds at most one number per type: first the six business types, then the four home
        /// types, but only when fewer business types matched than the contact has phone addresses.
        /// For example, count 3 with Business, Home and HomeMobile gives found 1, so the home types
        /// are searched and three numbers result; count 2 with Business and BusinessMobile gives
        /// found 2 and skips them.
        /// </summary>
        void LoadPhoneNumbers(Contact contact)
        {
            int count = contact.getPhoneAddressCount();
            if (count <= 0)
                return;
            var found = 0;
            if (PhoneAdded(contact.getPhoneAddressList(), CommunicationAddress.AddressType.Business))
                found++;
            if (PhoneAdded(contact.getPhoneAddressList(), CommunicationAddress.AddressType.BusinessFax))
                found++;
            if (PhoneAdded(contact.getPhoneAddressList(), CommunicationAddress.AddressType.BusinessMobile))
                found++;
            if (PhoneAdded(contact.getPhoneAddressList(), CommunicationAddress.AddressType.BusinessPrimaryFax))
                found++;
            if (PhoneAdded(contact.getPhoneAddressList(), CommunicationAddress.AddressType.BusinessSecondary))
                found++;
            if (PhoneAdded(contact.getPhoneAddressList(), CommunicationAddress.AddressType.BusinessSecondaryFax))
                found++;
            if (found < count)  // Still not found --> search for the other type
            {
                PhoneAdded(contact.getPhoneAddressList(), CommunicationAddress.AddressType.Home);
                PhoneAdded(contact.getPhoneAddressList(), CommunicationAddress.AddressType.HomeFax);
                PhoneAdded(contact.getPhoneAddressList(), CommunicationAddress.AddressType.HomeMobile);
                PhoneAdded(contact.getPhoneAddressList(), CommunicationAddress.AddressType.HomeSecondary);
            }
        }

        /// <summary>
        /// Takes only the first address whose type matches; it prefers the normalized number, falls
        /// back to the raw number when that is blank, and maps the type through ConvertPhoneType.
        /// </summary>
        private bool PhoneAdded(List<PhoneAddress> phoneAddress, CommunicationAddress.AddressType type)
        {
            foreach (var address in phoneAddress)
            {
                if (address.getAddressType() == type)
                {
                    var num = address.getNormalizedNumber();
                    if (string.IsNullOrWhiteSpace(num))
                        num = address.getNumber();
                    numbers.Add(new PhoneNumber(ConvertPhoneType(type), num));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as one source matches; on false the number list is empty. Name and
        /// Email are nulled only on the final not-found path and not for blank text, and
        /// OfferLyncCall and NewEntryInRecentList keep earlier values unless a branch overwrites
        /// them, so call Clear between unrelated lookups.
        /// </summary>
        public bool parseFromUI(string text, Contact[] oscContacts, List<RDONickName> cachedContacts, OutlookContacts privateContacts, bool dial)
        {
            numbers.Clear();

            if (string.IsNullOrWhiteSpace(text))
                return false;

            string mail = string.Empty;
            String name = text;

            // mail holds the address found in the input: the whole text if it is a valid email,
            // otherwise the bracketed part, so 'A <u@d>' gives 'u@d'. Only the resolver branch
            // reads it.
            if (EmailUtils.IsValid(name))
                mail = name;
            else
                mail = checkNamesNameHasEmail(ref name);

            log.debug(string.Format("Checking for smtp address: {0} - name: {1}", mail, name));

            // A 'VOICE/' prefix, compared case-insensitively, is dropped only when the rest is a
            // phone number, so 'voice/+1 555' becomes '+1 555'; in any other case the text keeps
            // the prefix.
            name = text.Length >= 6 ? text.Substring(0, 6) : string.Empty;
            if (string.Compare(name, "VOICE/", true) == 0)
            {
                name = text.Substring(6);
                if (name.Length > 0 && isNumber(name))
                    text = name;
            }

            // A directly typed number is accepted only when dial is true, and it is always stored
            // as a Business number.
            if (dial && (isNumber(text)))
            {
                log.debug("This is a simple phone number");
                numbers.Add(new PhoneNumber(PhoneNumber.Types.Business, text));
                NewEntryInRecentList = text;
                return true;
            }

            if (oscContacts != null)
            {
                if (oscContacts != null) log.debug(string.Format("Looking in UC private contact list first - Total of private contats {0}", oscContacts.Length));
                foreach (var contact in oscContacts)
                {
                    string split, cname = resolveContactName(contact);

                    // A prefix match rewrites text to the contact's full form, with ' <email>'
                    // added when the contact has one, so the equality test below succeeds and the
                    // first contact whose name starts with the text wins; 'Ab' matching 'Abc, D'
                    // turns text into 'Abc, D <u@d>'. Text containing '@' must equal that full
                    // form exactly, and any other text must equal the name.
                    if (cname.StartsWith(text))
                    {
                        if (contact.getEmailAddressCount() < 1)
                            split = text = cname;
                        else
                            split = text = cname + " <" + contact.getEmailAddress(0).getAddress() + ">";


                    }
                    else if (text.Contains("@"))
                    {
                        if (contact.getEmailAddressCount() < 1)
                            continue;
                        split = cname + " <" + contact.getEmailAddress(0).getAddress() + ">";
                    }
                    else
                        split = cname;
                    if (text == split)
                    {
                        log.debug("Contact is from UC...");
                        Name = cname;
                        if (contact.getEmailAddressCount() > 0)
                            Email = contact.getEmailAddress(0).getAddress();
                        NewEntryInRecentList = split;
                        LoadPhoneNumbers(contact);
                        log.debug("Contact found");
                        return true;
                    }
                }
            }
            // Not found in user list --> search over all entries given mailbox from exchange
            if (!Cache.Instance.CachedMode)
            {
                // This lookup runs only for a valid email; when the factory result is not an
                // AbstractCommunicationAddressResolver, the as-cast yields null and the lookup is
                // skipped.
                if (EmailUtils.IsValid(mail))
                {
                    log.debug(String.Format("Searching address ({0}) over all UC contacts with Exchange fallback", mail));
                    ICommunicationAddress comminfo = null;
                    var resolver = (CommunicationAddressResolverFactory.getCommunicationAddressResolver(mail, rdoSession) as AbstractCommunicationAddressResolver);
                    if (resolver != null)
                    {
                        resolver.setRightClick(false);
                        comminfo = resolver.resolve(PhoneNumber.FindMode.All, true);
                    }
                    if (comminfo != null)
                    {
                        Name = comminfo.getName();
                        Email = comminfo.getEmailAddress();
                        numbers.AddRange(comminfo.getPhoneNumbers());
                        // The text is cut back to the part before any bracketed email, and that
                        // email is appended again only when the resolver returned a non-blank
                        // email, so 'A <u@d>' comes out as 'A <u@d>'.
                        var mail2 = SpeedDialEntry.checkNamesNameHasEmail(ref text);
                        if (!string.IsNullOrWhiteSpace(Email))
                        {
                            OfferLyncCall = true;
                            if (!text.EndsWith(" "))
                                text += " ";
                            text += "<" + mail2 + ">";
                        }
                        NewEntryInRecentList = text;
                        log.debug("Contact found in UC");
                        return true;
                    }
                }
            }
            if (privateContacts != null &&privateContacts.Items!= null)
            {
                log.debug(string.Format("Search in outlook personal contacts - Total of contacts: {0}", privateContacts.Items.Count));
                foreach (var e in privateContacts.Items)
                {
                    var c = e as Microsoft.Office.Interop.Outlook.ContactItem;
                    if (c != null)
                    {
                        // A personal contact matches on an exact full name, or when the typed text
                        // contains any of its three email addresses; the first match in Items
                        // order wins.
                        if ((c.FullName != null && c.FullName.Equals(text)) ||
                            (!string.IsNullOrWhiteSpace(c.Email1Address) && text.Contains(c.Email1Address)) ||
                            (!string.IsNullOrWhiteSpace(c.Email2Address) && text.Contains(c.Email2Address)) ||
                            (!string.IsNullOrWhiteSpace(c.Email3Address) && text.Contains(c.Email3Address)))
                        {
                            Name = c.FullName;
                            // ?? skips only null, so an empty Email1Address is chosen over a
                            // filled Email2Address.
                            Email = c.Email1Address ?? c.Email2Address ?? c.Email3Address;
                            numbers.AddRange(getPhoneNumbersFromMSOContactItem(c, true));
                            var mail3 = checkNamesNameHasEmail(ref text);
                            if (!string.IsNullOrWhiteSpace(Email))
                            {
                                OfferLyncCall = true;
                                if (!text.EndsWith(" "))
                                    text += " ";
                                text += "<" + mail3 + ">";
                            }
                            NewEntryInRecentList = text;
                            log.debug("Contact found");
                            return true;
                        }
                    }
                }
            }
            if (cachedContacts != null)
            {
                log.debug(string.Format("Looking in cached auto complete list - total of entries is {0}", cachedContacts.Count));
                foreach (var nickName in cachedContacts)
                {
                    if (nickName != null)
                    {
                        string xName = string.Empty;
                        string xEmail = string.Empty;

                        // The two properties are read in separate try blocks, so a failure on one
                        // still leaves the other usable; failed reads and null values both become
                        // empty strings, which can never match below.
                        try
                        {
                            xName = nickName.DisplayAs;
                        }
                        catch (Exception ex)
                        {
                            log.error("redemption exception (1): {0}", ex);
                        }

                        try
                        {
                            xEmail = nickName.SMTPAddress;
                        }
                        catch (Exception ex)
                        {
                            log.error("redemption exception (2): {0}", ex);
                        }

                        if (string.IsNullOrEmpty(xName))
                        {
                            xName = string.Empty;
                        }

                        if (string.IsNullOrEmpty(xEmail))
                        {
                            xEmail = string.Empty;
                        }

                        if ((xName.Length > 0 && xName.Equals(text)) ||
                            (xEmail.Length > 0 && text.Contains(xEmail)))
                        {
                            numbers.AddRange(getPhoneNumbersFromRDONickName(nickName, true));
                            Name = xName;
                            Email = xEmail;
                            var mail4 = checkNamesNameHasEmail(ref text);
                            if (!text.EndsWith(" "))
                                text += " ";
                            // Here the bracketed email is appended only when the typed text held
                            // one, and OfferLyncCall depends on the nickname's SMTP address rather
                            // than on that appended part.
                            NewEntryInRecentList = text + (string.IsNullOrWhiteSpace(mail4) ? "" : ("<" + mail4 + ">"));
                            if (!string.IsNullOrWhiteSpace(Email))
                                OfferLyncCall = true;
                            log.debug("Contact found");
                            return true;
                        }
                    }
                }
            }
            // CheckNames has already set Name, Email and NewEntryInRecentList, so this branch only
            // adds numbers: business, mobile, and the value read through the numeric property
            // index, stored as PagerRadio when it is not blank. A failure while reading that value
            // is logged, and the method still returns true.
            if (Cache.Instance.CachedMode && CheckNames(text))
            {
                log.debug(string.Format("Exceute Outlook Check Names routine to find out the contact: {0}", text));

                if (!string.IsNullOrWhiteSpace(checkNamesUser.BusinessTelephoneNumber))
                    numbers.Add(new PhoneNumber(PhoneNumber.Types.Business, checkNamesUser.BusinessTelephoneNumber));
                if (!string.IsNullOrWhiteSpace(checkNamesUser.MobileTelephoneNumber))
                    numbers.Add(new PhoneNumber(PhoneNumber.Types.BusinessMobile, checkNamesUser.MobileTelephoneNumber));
                try
                {
                    string strExtension = checkNamesUser[973668383].ToString();
                    if (!string.IsNullOrWhiteSpace(strExtension))
                        numbers.Add(new PhoneNumber(PhoneNumber.Types.PagerRadio, strExtension));
                }
                catch(Exception ex)
                {
                    log.error("Speed dial check names exception {0}", ex);
                }
                
                log.debug("Contact found");
                return true;
            }
            Name = null;
            Email = null;
            log.debug(string.Format("Contact {0} NOT found by Connect to procedures", text));
            return false;
        }

        /// <summary>
        /// Uses the display name, and when that is blank builds 'Last, Given' from the person's
        /// parts, so last 'Doe' and given 'Jo' give 'Doe, Jo'; with a blank given name only the
        /// last name is returned.
        /// </summary>
        public static string resolveContactName(Contact contact)
        {
            var contactName = contact.getPerson().getDisplayName();
            // Seen in cross domain scenario where display name is not informed, let's try to build the address manually
            if (string.IsNullOrWhiteSpace(contactName))
            {   
                contactName = contact.getPerson().getLastName();
                if (!string.IsNullOrWhiteSpace(contact.getPerson().getGivenName()))
                {
                    contactName += ", " + contact.getPerson().getGivenName();
                }
            }
            return contactName;
        }

        public static string checkNamesNameHasEmail(ref string name)
        {
            string mail = "";

            // The lazy pattern takes everything before the first '(' or '<' as the name and the
            // shortest following run that contains '@', up to '>' or ')', as the mail. 'A <u@d>'
            // sets name to 'A ', keeping the trailing space, and returns 'u@d'; without a match
            // the name is left as it is and the result is empty.
            var regex = new Regex(@"(.*?)[\(<](.*?@.*?)[>\)]");
            var match = regex.Match(name);
            if (match.Success)
            {
                name = match.Groups[1].Value;
                mail = match.Groups[2].Value;
            }
            return mail;
        }

        public bool CheckNames(string name)
        {
            try
            {
                // Resolves only when no earlier result is cached or NewEntryInRecentList is empty;
                // otherwise it keeps the previous checkNamesUser and only logs the name.
                if (string.IsNullOrEmpty(NewEntryInRecentList) ||
                    this.checkNamesUser == null)
                {
                    log.debug("Try to resolve by CheckNames: " + name);
                    var mail = checkNamesNameHasEmail(ref name);
                    log.debug("Adjusted name: " + name);
                    log.debug("Adjusted email: " + mail);

                    // The resolved entry's name can itself carry a bracketed address, so it is
                    // split again, and SMTPAddress is used only when the name held none.
                    // NewEntryInRecentList becomes 'name <mail>', or just the name when there is
                    // no mail.
                    checkNamesUser = rdoSession.AddressBook.ResolveName(name, true);
                    // Name may differ from what we entered
                    name = checkNamesUser.Name;
                    mail = checkNamesNameHasEmail(ref name);
                    if (mail == "")
                        mail = checkNamesUser.SMTPAddress;
                    Name = name;
                    Email = mail;
                    string n = name;
                    if (!string.IsNullOrEmpty(mail))
                    {
                        if (!n.EndsWith(" ")) n += " ";
                        n += "<" + mail + ">";
                    }
                    NewEntryInRecentList = n;
                }
                else
                {
                    log.debug("The name was already resolved by CheckNames: " + name);
                }
            }
            catch (Exception ex)
            {
                // Any failure clears checkNamesUser, so the method returns false; a COM exception
                // is logged as a likely cancel of the Check Names window.
                this.checkNamesUser = null;
                if (ex is System.Runtime.InteropServices.COMException)
                    log.debug("User has probably canceled Check Names window: " + ex.Message);
                else
                    log.warning("Unexpected Exception on ResolveName Window: " + ex.Message);
            }

            if (checkNamesUser != null)
            {
                log.debug("CheckNames succeeded " + name);
                log.debug("Name: " + checkNamesUser.Name + " Number: " + checkNamesUser.BusinessTelephoneNumber + " SMTP: " + checkNamesUser.SMTPAddress);
                return true;
            }

            return false;
        }

        public void Clear()
        {
            Name = null;
            Email = null;
            numbers.Clear();
            checkNamesUser = null;
            NewEntryInRecentList = null;
            OfferLyncCall = false;
        }

        /// <summary>
        /// Returns a list in every case: the business number first, the mobile number only when
        /// bFindAll; if the address entry cannot be read, the error is logged and whatever was
        /// gathered so far is returned.
        /// </summary>
        public static List<PhoneNumber> getPhoneNumbersFromRDONickName(RDONickName nickName, bool bFindAll)
        {
            List<PhoneNumber> numbers = new List<PhoneNumber>();

            try
            {
                string xNumber = nickName.GetAddressEntry().BusinessTelephoneNumber;

                if (!string.IsNullOrEmpty(xNumber))
                {
                    numbers.Add(new PhoneNumber(PhoneNumber.Types.Business, xNumber));
                }
                
                if (bFindAll)
                {
                    string xMobileNumber = nickName.GetAddressEntry().MobileTelephoneNumber;
                    
                    if (!string.IsNullOrEmpty(xMobileNumber))
                    {
                        numbers.Add(new PhoneNumber(PhoneNumber.Types.BusinessMobile, xMobileNumber));
                    }
                }
            }
            catch (Exception ex)
            {
                log.error("redemption exception: {0}", ex);
            }
            return numbers;
        }

        public static List<PhoneNumber> getPhoneNumbersFromMSOContactItem(Microsoft.Office.Interop.Outlook.ContactItem contact, bool bFindAll)
        {
            List<PhoneNumber> numbers = new List<PhoneNumber>();

            // The business number falls back to the second business number when the first is
            // empty; the mobile number is added only when bFindAll. Exceptions from the contact
            // are not caught here.
            string xNumber = contact.BusinessTelephoneNumber;

            if (string.IsNullOrEmpty(xNumber))
                xNumber = contact.Business2TelephoneNumber;

            if (!string.IsNullOrEmpty(xNumber))
            {
                numbers.Add(new PhoneNumber(PhoneNumber.Types.Business, xNumber));
            }
            
            if (bFindAll)
            {
                string xMobileNumber = contact.MobileTelephoneNumber;
                
                if (!string.IsNullOrEmpty(xMobileNumber))
                {
                    numbers.Add(new PhoneNumber(PhoneNumber.Types.BusinessMobile, xMobileNumber));
                }
            }
            return numbers;
        }

        public static PhoneNumber.Types ConvertPhoneType(CommunicationAddress.AddressType type)
        {
            switch (type)
            {
                // Types without a case, among them all home types that LoadPhoneNumbers tries, map
                // to Unknown.
                default:
                    return PhoneNumber.Types.Unknown;
                case CommunicationAddress.AddressType.Business:
                    return PhoneNumber.Types.Business;
                case CommunicationAddress.AddressType.BusinessFax:
                    return PhoneNumber.Types.BusinessFax;
                case CommunicationAddress.AddressType.BusinessMobile:
                    return PhoneNumber.Types.BusinessMobile;
                case CommunicationAddress.AddressType.BusinessPrimaryFax:
                    return PhoneNumber.Types.BusinessMobile;
                case CommunicationAddress.AddressType.BusinessSecondary:
                    return PhoneNumber.Types.PagerRadio;
                case CommunicationAddress.AddressType.BusinessSecondaryFax:
                    return PhoneNumber.Types.Business2;
            }
        }

        /// <summary>
        /// Accepts text like '1234@host' and cuts it to '1234' through the ref parameter; the part
        /// before '@' must parse as Int32, so a prefix too large for Int32 returns false and leaves
        /// the text unchanged. Text with no '@', or with '@' first, also returns false.
        /// </summary>
        public static bool isNumberEmail(ref string text)
        {
            if (text == null)
                return false;
            int pos = text.IndexOf('@');
            if (pos <= 0)
                return false;
            string tmp = text.Substring(0, pos);
            if (Int32.TryParse(tmp, out pos))
            {
                text = tmp;
                return true;
            }

            return false;
        }

        public static bool isEmail(string text)
        {
            if (text == null)
                return false;
            int pos = text.IndexOf('@');
            if (pos <= 0)
                return false;
            if (pos == text.Length - 1)
                return false;
            return true;
        }

        /// <summary>
        /// Accepts an optional leading '+' followed only by digits, whitespace, parentheses and
        /// hyphens, so '+1 (555) 12-34' is true and '555x' is false. An empty string or a lone '+'
        /// also returns true, and null throws.
        /// </summary>
        public static bool isNumber(string text)
        {
            int pos = 0;
            if (text.StartsWith("+"))
                pos++;
            while ((pos < text.Length) &&
                (char.IsDigit(text[pos]) ||
                char.IsWhiteSpace(text[pos]) ||
                text[pos] == '(' ||
                text[pos] == ')' ||
                text[pos] == '-'))
                    pos++;

            if (pos == text.Length)
                return true;

            return false;
        }
    }
}
