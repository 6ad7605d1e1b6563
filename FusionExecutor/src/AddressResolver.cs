using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Names;
using Siemens.NorsaRio.Sdk.Osc.Executor.Properties;
using Microsoft.Win32;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public static class AddressResolver
    {
        /* ###########################################################################################################
         * static members for use by any thread
         ###########################################################################################################*/

        private static LogDispatcher log = LogDispatcher.Instance;

        private static readonly string REGVAL_LYNCPATH = "InstallationDirectory";
        private static readonly string REGKEY_LYNCPATH_2013 = "SOFTWARE\\Microsoft\\Office\\15.0\\Lync";
        private static readonly string REGKEY_LYNCPATH_2013_365 = "SOFTWARE\\Microsoft\\Office\\15.0\\Lync\\InstallRoot";
        private static readonly string REGVAL_LYNCPATH_2013_365 = "Path";

        public static string getPhoneNameText(CommunicationAddress.AddressType addressType)
        {
            switch (addressType)
            {
                case CommunicationAddress.AddressType.BUSINESS:
                    return Resources.BusinessPhoneNameText;
                case CommunicationAddress.AddressType.BUSINESS2:
                    return Resources.Business2PhoneNameText;
                case CommunicationAddress.AddressType.HOME:
                    return Resources.HomePhoneNameText;
                case CommunicationAddress.AddressType.HOME2:
                    return Resources.Home2PhoneNameText;
                case CommunicationAddress.AddressType.PRIVATE:
                    return Resources.PrivatePhoneNameText;
                case CommunicationAddress.AddressType.PRIVATE2:
                    return Resources.Private2PhoneNameText;
                case CommunicationAddress.AddressType.MOBILE:
                    return Resources.MobilePhoneNameText;
                case CommunicationAddress.AddressType.MOBILE2:
                    return Resources.Mobile2PhoneNameText;
                case CommunicationAddress.AddressType.ALL:
                    return Resources.AllPhoneNameText;
                case CommunicationAddress.AddressType.CUSTOM:
                    return Resources.CustomPhoneNameText;
                case CommunicationAddress.AddressType.FAX:
                    return Resources.NoAddressPhoneNameText;
            }
            return Resources.UnknownPhoneNameText;
        }

        public static ContactList getContacts(String address, bool enableConference)
        {
            ContactList initialContactList;
            ContactList outContactList = new ContactList();

            initialContactList = initContactList(address, enableConference);

            for (int i = 0; i < initialContactList.getCount(); i++)
            {
                Contact contact = fillContactData(initialContactList.getContact(i).getContactId().getId());
                if (contact != null)
                {
                    outContactList.addContact(contact);
                }
            }

            return outContactList;
        }

        private static ContactList initContactList(String address, bool enableConference)
        {
            String[] contactArray = null;
            ContactList contactList = new ContactList();

            log.debug("getContactList(argAddress=" + address + ")");

            if (!String.IsNullOrEmpty(address))
            {
                bool first = false;
                while (address.Contains(";phone-context=dialstring"))
                {
                    if (first)
                    {
                        address.Insert(0, ",");
                    }
                    int pos = address.IndexOf(";phone-context=dialstring");
                    address = address.Remove(pos, 25);
                    first = true;
                }

                if (address.StartsWith("Contacts="))
                {
                    address = address.Substring(10, address.Length - 11);
                    contactArray = address.Split(new string[] { ">,<" }, System.StringSplitOptions.RemoveEmptyEntries);
                }
                else if (address.StartsWith("CN="))
                {
                    contactArray = getSametimeContacts(address);
                }
                else if (address.StartsWith("<interoperation>"))
                {
                    contactArray = getPridaLorContacts(address);
                }
                else if ((address.Contains("\n\n")) & ((enableConference) == (true)))
                {
                    log.info("getContactList-enableConference:true WITH /N/N");

                    String pattern = "\n\n";
                    String[] nn_seperator = new String[] { pattern };
                    contactArray = address.Split(nn_seperator, System.StringSplitOptions.None);
                    log.info("getContactList-more the one contact!!!!");
                }
                else if ((address.Contains("\n") & enableConference) && checkContactPhoneView(address))
                {
                    log.info("getContactList-enableConference:true WITH /N");
                    //the outlook with n is split with \n no commission, so first we should check if there is more then one address input from outlook, like '\n',
                    //At least 2 \n ,that means there are at least 2 contact addresses.


                    string pattern = "\n";
                    string[] n_seperator = new string[] { pattern };
                    //get all the "\n"
                    int nCounter = 0;

                    foreach (var c in address)
                    {
                        if (c == '\n')
                        {
                            nCounter++;
                        }
                    }

                    // because the String i get from outlook contains too many useless tap , so i have to split the text and remove the tap point
                    // And then add the name again. 
                    if (nCounter >= 2)
                    {
                        // The start part of the address.
                        // Because the first part is name, the second part is useless

                        var nameposition = address.IndexOf('\n');
                        if (nameposition >= 0)
                        {
                            log.info("getContactList-more the one contact!!!!");
                            //the useful part of the address
                            string useful_address = address.Substring(nameposition + 1, address.Length - (nameposition + 1));
                            //the name part of the address

                            string name = address.Substring(0, nameposition + 1);

                            contactArray = useful_address.Split(n_seperator, System.StringSplitOptions.None);

                            int m = 0;
                            foreach (string a in contactArray)
                            {
                                contactArray[m] = a.Insert(0, name);
                                log.info("getContactList-more contactArray:" + contactArray[m]);
                                m++;
                            }
                        }

                    }
                    else
                    {
                        log.info("getContactList-enableConference:false");
                        contactArray = address.Split(';');
                    }
                }
                else
                {
                    contactArray = address.Split(';');
                }

                foreach (String postAddress in contactArray)
                {
                    String contactAddress = postAddress;

                    /* skip our addon params */
                    if (contactAddress.StartsWith("phone-context"))
                    {
                        log.info("skipping address entry: " + postAddress);
                        continue;
                    }

                    int pos = postAddress.IndexOf(";phone-context");
                    if (pos >= 0)
                    {
                        contactAddress = postAddress.Substring(0, pos);
                    }

                    if (contactAddress.Length > 0)
                    {
                        log.info("using address entry: " + contactAddress);
                        contactList.addContact(contactAddress);
                    }
                }
            }

            return contactList;
        }

        private static String[] getPridaLorContacts(String address)
        {
            String pattern1 = "<contact>";
            String pattern2 = "</contact>";

            int pos1 = 0;
            int pos2 = 0;

            String[] contactArray = { };
            ArrayList contactList = new ArrayList();

            if (address.Contains(pattern1))
            {
                while (pos2 < address.Length)
                {
                    pos1 = address.IndexOf(pattern1, pos1);
                    pos2 = address.IndexOf(pattern2, pos2);

                    if (pos1 < 0 || pos2 < 0)
                        break;

                    String contact = address.Substring(pos1, pos2 - pos1 + pattern2.Length);
                    log.debug("Found PridaLor Address=" + contact);

                    contactList.Add(contact);
                    pos1 = pos2 + 1;
                    pos2 = pos1 + 1;
                }

                contactArray = (String[])contactList.ToArray(typeof(string));
            }

            return contactArray;
        }

        private static Contact fillContactData(String contact)
        {
            log.debug("fillContactData(contact="+contact+")");

            double telNbrSimple = 0.0f;
            List<PhoneAddress> phoneAddresses = new List<PhoneAddress>();
            List<EmailAddress> emailAddresses = new List<EmailAddress>();//discarded after Outlook2013 refactoring - not used in Contact constructor
            List<IMAddress> imAddresses = new List<IMAddress>();//discarded after Outlook2013 refactoring - not used in Contact constructor

            if (String.IsNullOrEmpty(contact))
            {
                log.warning("fillContactData() No or empty contact provided.");
                return null;
            }

            if(contact.StartsWith("+"))
            {
                log.info("fillContactData() Using provided number with leading plus: " + contact);
                string address = contact;

                phoneAddresses.Add(new PhoneAddress(CommunicationAddress.AddressType.UNKNOWN, "", address));//"Unknown" means that the delegate has no further knowledge about this address
                return new Contact(contact, null, null, null, null, phoneAddresses);
            }
            //split "-" from contact
            string contactValueTrimmed = contact.Replace("-", "");

            if (Double.TryParse(contactValueTrimmed, out telNbrSimple))
            {
                string address = contactValueTrimmed.Trim();

                log.info("fillContactData() Using provided number: " + address);

                phoneAddresses.Add(new PhoneAddress(CommunicationAddress.AddressType.UNKNOWN, "", address));//"Unknown" means that the delegate has no further knowledge about this address
                return new Contact(contact, null, null, null, null, phoneAddresses);
            }
            else if (contact.StartsWith("tel:"))
            {
                Uri uri = new Uri(contact);
                string address = uri.LocalPath;

                long number;
                if (long.TryParse(address, out number)) // if 'address' is numeric do not normalize
                {
                   address += ";normalize=false";
                }

                log.info("fillContactData() Tel: using provided number: " + address);

                phoneAddresses.Add(new PhoneAddress(CommunicationAddress.AddressType.UNKNOWN, "", address));//"Unknown" means that the delegate has no further knowledge about this address
                
                string addressNoTel = address;
                if (addressNoTel.EndsWith(";"))
                {
                    addressNoTel = addressNoTel.Remove(addressNoTel.Length - 1);
                }
                return new Contact(contact, addressNoTel, null, null, null, phoneAddresses);
            }
            else if (contact.StartsWith("callto:"))
            {
                Uri uri = new Uri(contact);
                string address = uri.LocalPath;

                log.info("fillContactData() Callto: using provided number: " + address);

                phoneAddresses.Add(new PhoneAddress(CommunicationAddress.AddressType.UNKNOWN, "", address));//"Unknown" means that the delegate has no further knowledge about this address
                return new Contact(contact, null, null, null, null, phoneAddresses);
            }
            else if (contact.StartsWith("<contact>"))
            {
 
                return getPridaLorContactData(contact);
            }
            else if (contact.Contains(": ") && checkOutlook2013Contact(contact))
            {
                return getOutlook2013ContactData(contact);
            }
            else if (contact.Contains(": "))
            {
                return getOutlookContactData(contact);
            }
            else if (contact.Contains("+") || checkOutlook2010Contact(contact))
            {
                return getOutlook2010ContactData(contact);
            }
            else
            {
                try
                {
                    List<NamesDelegate> namesDelegates = NamesDelegateFactory.getInstances();
                    bool isLync2013_2016 = isLync2013();

                    foreach (NamesDelegate namesDelegate in namesDelegates)
                    {
                        String namesDelegateName = namesDelegate.GetType().ToString();

                        log.info("fillContactData() Calling Names Delegate: " + namesDelegateName);

                        if (namesDelegateName == "Siemens.NorsaRio.Sdk.Osc.Names.Moc.NamesDelegateImpl" && isLync2013_2016)
                        {
                            continue;
                        }
                        else if (namesDelegateName == "Siemens.NorsaRio.Sdk.Osc.Names.Lync.NamesDelegateImpl" && !isLync2013_2016)
                        {
                            continue;
                        }
                        else if (namesDelegateName == "Siemens.NorsaRio.Sdk.Osc.Names.ActiveDirectory.NamesDelegateImpl")
                        {
                            log.warning("active directory fallback delegate is not supported anymore");
                        }

                        Contact foundContact = namesDelegate.findContact(contact);
                        if (null != foundContact)
                        {
                            log.info("fillContactData() Using Contact Data returned from Names Delegate: " + foundContact);
                            return foundContact;
                        }
                        else
                        {
                            log.info("fillContactData() Received no result using Names Delegate: " + namesDelegate.GetType().ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.info("fillContactData() Unable to retrieve contact data, Excpetion=" + ex);
                }
            }

            return null;
        }

        private static bool checkOutlook2013Contact(String contact)
        {
            if (contact.StartsWith(Resources.OutlookFullNameField))
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }

        private static bool checkContactPhoneView(String contact)
        {
            if (contact.Contains(Resources.OutlookFullNameField + ":"))
            {
                return false;
            }
            else if (contact.Contains(Resources.OutlookFullNameField))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static bool checkOutlook2010Contact(String contact)
        {
            if (contact.Contains(Resources.OutlookFullNameField))
            {
                return true;
            }
            if (contact.Contains(Resources.Outlook2010FieldBusinessPhone))
            {
                return true;
            }
            if (contact.Contains(Resources.Outlook2010FieldHomePhone))
            {
                return true;
            }
            if (contact.Contains(Resources.Outlook2010FieldMobilePhone))
            {
                return true;
            }
            return false;
        }

        private static Contact getOutlookContactData(String contact)
        {
            int pos = 0;
            int len = contact.Length;
            String number = "";
            bool done = false;
            CommunicationAddress.AddressType numberType = CommunicationAddress.AddressType.UNKNOWN;
            List<PhoneAddress> phoneAddresses = new List<PhoneAddress>();

            do
            {
                if (contact.Contains(": +"))
                {
                    pos = contact.IndexOf(": +", pos);
                }
                else if (contact.Contains(": "))
                {
                    pos = contact.IndexOf(": ", pos);
                }
                if (pos < 0)
                {
                    done = true;
                    continue;
                }
                if (contact.Contains(": "))
                {
                    pos += 2;
                }

                while (pos < len && !done)
                {
                    string tmp = contact.Substring(pos, 1);
                    pos++;

                    switch (tmp)
                    {
                        case "0":
                        case "1":
                        case "2":
                        case "3":
                        case "4":
                        case "5":
                        case "6":
                        case "7":
                        case "8":
                        case "9":
                        case "+":
                        case "(":
                        case ")":
                        case " ":
                        case "-":
                        case "/":
                            number = number + tmp;
                            break;
                        default:
                            done = true;
                            break;
                    }
                }
                String outlFields = contact.Substring(0, pos);
                int skipPos = 0;

                //remove last new line char
                if (outlFields.EndsWith("\n"))
                {
                    outlFields = outlFields.Remove(outlFields.Length - 1);
                }
                skipPos = Math.Max(outlFields.LastIndexOf("\n"), 0);
                outlFields = outlFields.Substring(skipPos, outlFields.Length - skipPos);

                String tmpField = outlFields;
                numberType = CommunicationAddress.AddressType.UNKNOWN;
                //Business phone
                if (tmpField.Contains(Resources.OutlookFieldBusinessPhone))
                {
                    numberType = CommunicationAddress.AddressType.BUSINESS;
                }
                //Home phone
                else if (tmpField.Contains(Resources.OutlookFieldHomePhone))
                {
                    numberType = CommunicationAddress.AddressType.HOME;
                }
                //Mobile phone
                else if (tmpField.Contains(Resources.OutlookFieldMobilePhone))
                {
                    numberType = CommunicationAddress.AddressType.MOBILE;
                }
                //Business fax
                else if (tmpField.Contains(Resources.OutlookFieldBusFaxPhone))
                {
                    numberType = CommunicationAddress.AddressType.FAX;
                }

                log.debug("Found Number: " + number);

                //if phone address is valid -> add to address list
                if ((numberType != CommunicationAddress.AddressType.UNKNOWN) && (numberType != CommunicationAddress.AddressType.FAX))
                {
                    phoneAddresses.Add(new PhoneAddress(numberType, "", number));
                }

                number = "";
                done = false;
            }
            while (!done);

            String name = null;
            int endOfLine = contact.IndexOf("\n");
            log.info("getOutlookContactData() check the index of name:"+endOfLine.ToString());
            if (endOfLine != -1)
            {
                name = contact.Substring(0, endOfLine);
                
                log.info("getOutlookContactData() name:" + name);
                
            }

            if (phoneAddresses.Count > 0)
            {
                return new Contact(Resources.UnknownContact, name, null, null, null, phoneAddresses);
            }

            return null;
        }

        private static Contact getOutlook2010ContactData(String contact)
        {
            List<PhoneAddress> phoneAddresses = new List<PhoneAddress>();
            String name = null;
            bool fieldsFound = false;
            int fullNamePos = 0xFF;
            int busPhonePos = 0xFF;
            int homePhonePos = 0xFF;
            int mobilePhonePos = 0xFF;
            String bus = null;
            String home = null;
            String mobile = null;

            try
            {
                for (int pos = 0; ; pos++)
                {
                    int tokenEnd = contact.IndexOf("\t");
                    if (tokenEnd != -1)
                    {
                        String field = contact.Substring(0, tokenEnd);
                        if (field.Equals(Resources.OutlookFullNameField))
                        {
                            fullNamePos = pos;
                            fieldsFound = true;
                            log.info("getOutlook2010ContactData() Token found=" + contact);
                        }
                        if (field.Equals(Resources.Outlook2010FieldBusinessPhone))
                        {
                            busPhonePos = pos;
                            fieldsFound = true;
                            log.info("getOutlook2010ContactData() Token found=" + contact);
                        }
                        if (field.Equals(Resources.Outlook2010FieldHomePhone))
                        {
                            homePhonePos = pos;
                            fieldsFound = true;
                            log.info("getOutlook2010ContactData() Token found=" + contact);
                        }
                        if (field.Equals(Resources.Outlook2010FieldMobilePhone))
                        {
                            mobilePhonePos = pos;
                            fieldsFound = true;
                            log.info("getOutlook2010ContactData() Token found=" + contact);
                        }
                        if (contact.StartsWith("\n"))
                        {
                            break;
                        }
                        contact = contact.Remove(0, tokenEnd + 1);
                    }
                    else
                    {
                        break;
                    }
                }
                int valueStart = contact.IndexOf("\n");
                if (valueStart != -1)
                {
                    log.info("getOutlook2010ContactData() endofLine found");
                    String contactData = contact.Substring(valueStart + 1, contact.Length - 1);
                    log.info("getOutlook2010ContactData() fields=" + contactData);
                    if (fieldsFound)
                    {
                        for (int pos = 0; pos < 10; pos++)
                        {
                            int tabPos = contactData.IndexOf("\t");
                            if ((tabPos == -1) && (contactData.Length != 0))
                            {
                                tabPos = contactData.Length;
                            }
                            if (pos == fullNamePos)
                            {
                                if (tabPos != -1)
                                {
                                    name = contactData.Substring(0, tabPos);
                                    log.info("getOutlook2010ContactData() name=" + name);
                                }
                            }
                            else if (pos == busPhonePos)
                            {
                                if (tabPos != -1)
                                {
                                    bus = contactData.Substring(0, tabPos);
                                    if (bus.Length != 0)
                                    {
                                        log.info("getOutlook2010ContactData() bus number=" + bus);
                                        phoneAddresses.Add(new PhoneAddress(CommunicationAddress.AddressType.BUSINESS, "", bus));
                                    }
                                }
                            }
                            else if (pos == homePhonePos)
                            {
                                if (tabPos != -1)
                                {
                                    home = contactData.Substring(0, tabPos);
                                    if (home.Length != 0)
                                    {
                                        log.info("getOutlook2010ContactData() home number=" + home);
                                        phoneAddresses.Add(new PhoneAddress(CommunicationAddress.AddressType.HOME, "", home));
                                    }
                                }
                            }
                            else if (pos == mobilePhonePos)
                            {
                                if (tabPos != -1)
                                {
                                    mobile = contactData.Substring(0, tabPos);
                                    if (mobile.Length != 0)
                                    {
                                        log.info("getOutlook2010ContactData() mobile number=" + mobile);
                                        phoneAddresses.Add(new PhoneAddress(CommunicationAddress.AddressType.MOBILE, "", mobile));
                                    }
                                }
                            }
                            if ((tabPos == -1) && (contactData.Length == 0))
                            {
                                break;
                            }
                            contactData = contactData.Remove(0, tabPos + 1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.info("getOutlook2010ContactData() Unable to get contact name at outlook, Exception=" + ex);
            }

            if (phoneAddresses.Count > 0)
            {
                return new Contact(Resources.UnknownContact, name, null, null, null, phoneAddresses); 
            }

            return null;
        }

        private static bool isDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if ((c < '0' || c > '9') && (c != '+' && c != ' ' && c != '-' && c != '(' && c != ')'))
                    return false;
            }

            return true;
        }

        private static Contact getOutlook2013ContactData(String contact)
        {
            List<PhoneAddress> phoneAddresses = new List<PhoneAddress>();
            String bus = null;
            bool lastLine = false;
            string tempName = null;
            try
            {
                // get the number of "\n" from the contact which combined by a name and 2 phone number canbe combined with TAB,
                // so that can help us calculate the address number input from outlook
                int n = 0;
                n = contact.Split('\n').Length - 1;

                // like: "<name>\n<number>\n<number>"
                // get contact data

                for (int pos = 0; pos <= n; pos++)
                {
                   
                    // May receive empty contact
                    // There are three possible cases 
                    // 1. text like " \r\n", 2. text like " \r", 3. empty text
                    // Because case 3 - whether the ending portion is "\n" or "\r\n". So check the content length is zero or not. 

                    int valueStart = contact.IndexOf("\n");
                    if(valueStart != -1 || contact.Length !=0 )
                    {
                        //find name and numbers separated by tap.
                        if (valueStart != -1)
                        {
                            bus = contact.Substring(0, valueStart);
                        }
                        else
                        {
                            bus = contact;
                            lastLine = true;
                        }
                        
                        // This is the First line. See here is the name. Find the name and Get out. 
                        if (bus.StartsWith(Resources.OutlookFullNameField+":"))
                        {
                            tempName = bus.Remove(0, Resources.OutlookFullNameField.Length + 1);
                        }
                        
                        // The "empty" and name will key out. Choose the number 
                        if (isDigitsOnly(bus))
                        {
                            log.info("getOutlook2013ContactData() found=" + bus);
                            phoneAddresses.Add(new PhoneAddress(CommunicationAddress.AddressType.BUSINESS, "", bus));
                        }

                        //If reaches the last line, break out. 
                        if (contact.StartsWith("\n") || lastLine)
                        {
                            break;
                        }

                        contact = contact.Remove(0, valueStart + 1);
                    }
                }
            }
            catch (Exception ex)
            {
                log.info("getOutlook2013ContactData() Unable to get contact name at outlook, Exception=" + ex);
            }

            if (phoneAddresses.Count > 0)
            {
                return new Contact(Resources.UnknownContact, tempName, null, null, null, phoneAddresses); //name
            }

            return null;
        }

        private static String[] getSametimeContacts(String address)
        {
            int pos1 = 0;
            int pos2 = 0;

            String[] contactArray;
            ArrayList contactList = new ArrayList();

            if (address.Contains("::"))
            {
                while (pos2 < address.Length)
                {
                    pos1 = address.IndexOf("CN=", pos1);
                    pos2 = address.IndexOf("::", pos2);

                    if (pos1 < 0 || pos2 < 0)
                        break;

                    String contact = address.Substring(pos1, pos2 - pos1);
                    log.debug("Found Sametime Address=" + contact);

                    contactList.Add(contact);
                    pos1 = pos2 + 1;
                    pos2 = pos1 + 1;
                }
                contactArray = (String[])contactList.ToArray(typeof(string));
            }        
            else if (address.Contains(";"))
            {
                contactArray = address.Split(';');
            }
            else
            {
                String[] cnSeparator = new String[]{"CN="};
                String[] cnList = address.Split(cnSeparator,StringSplitOptions.RemoveEmptyEntries);
                contactArray = new string[cnList.Length];
                for(int i = 0 ; i < cnList.Length ; i++)
                {
                    
                    contactArray[i] = "CN=" + cnList[i];
                    log.debug("Found Sametime Address=" + contactArray[i]);

                }
            }

            return contactArray;
        }

        private static Contact getPridaLorContactData(String contact)
        {
            String name = Resources.UnknownContact;
            String number = "";
            String value = "";
            String format = "";
            String type = "";
            String email = "";
            CommunicationAddress.AddressType numberType = CommunicationAddress.AddressType.UNKNOWN;
            List<EmailAddress> emailAddresses = new List<EmailAddress>();
            List<PhoneAddress> phoneAddresses = new List<PhoneAddress>();

            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.LoadXml(contact);

            XmlElement root = xml.SelectSingleNode("contact") as XmlElement;
            XmlNode node = root.SelectSingleNode("firstname");
            if (node != null)
            {
                name = node.InnerText;
                if(!String.IsNullOrEmpty(name))
                {
                    name += " ";
                }
            }
            node = root.SelectSingleNode("name");
            if (node != null)
            {
                name += node.InnerText;
            }

            log.debug("Found Contact Name: " + name);

            XmlNodeList comAddresses = root.SelectNodes("commaddr");
            if (comAddresses != null && phoneAddresses != null)
            {
                foreach (XmlNode comAddress in comAddresses)
                {
                    XmlNode node1 = comAddress.SelectSingleNode("format");
                    XmlNode node2 = comAddress.SelectSingleNode("usage");
                    XmlNode node3 = comAddress.SelectSingleNode("uservalue");
                    number = "";

                    if (node1 != null && node2 != null && node3 != null)
                    {
                        format = node1.InnerText.ToLower();
                        type = node2.InnerText.ToLower();
                        value = node3.InnerText;
                        if (!String.IsNullOrEmpty(format) && !String.IsNullOrEmpty(type) && !String.IsNullOrEmpty(value))
                        {
                            log.debug("Found Format: " + format + ", Type: " + type + ", Value: " + value);

                            if(format.StartsWith("tel") && !type.StartsWith("fax"))
                            {
                                number = value;
                                switch (type)
                                {
                                    case "phonebusiness1":
                                        numberType = CommunicationAddress.AddressType.BUSINESS;
                                        break;

                                    case "phonebusiness2":
                                        numberType = CommunicationAddress.AddressType.BUSINESS2;
                                        break;

                                    case "phonemobile1":
                                        numberType = CommunicationAddress.AddressType.MOBILE;
                                        break;

                                    case "phonemobile2":
                                        numberType = CommunicationAddress.AddressType.MOBILE2;
                                        break;

                                    case "phoneprivate1":
                                        numberType = CommunicationAddress.AddressType.PRIVATE;
                                        break;

                                    case "phoneprivate2":
                                        numberType = CommunicationAddress.AddressType.PRIVATE2;
                                        break;

                                    default:
                                        numberType = CommunicationAddress.AddressType.UNKNOWN;
                                        break;
                                }
                            }
                            else if (format.StartsWith("mailto") && type.StartsWith("emailbusiness1"))
                            {
                                email = value;
                            }
                            else if (format.StartsWith("mailto") && type.StartsWith("emailbusiness2") && String.IsNullOrEmpty(email))
                            {
                                email = value;
                            }
                        }
                    }
                    if (!String.IsNullOrEmpty(number))
                    {
                        phoneAddresses.Add(new PhoneAddress(numberType, "", number));
                    }
                }
            }

            if (!String.IsNullOrEmpty(email))
            {
                emailAddresses.Add(new EmailAddress(CommunicationAddress.AddressType.UNKNOWN, "", email));
            }

            if (phoneAddresses.Count > 0)
            {
                return new Contact(email, name, null, null, emailAddresses, phoneAddresses);
            }

            return null;
        }

        private static bool isLync2013()
        {
            
            String lyncPath = null;
            try
            {
                lyncPath = readRegistry(Registry.LocalMachine, @"Software\Siemens\NorsaRio\AppIntegration\Lync", "InstalledLyncType");
                if (!string.IsNullOrWhiteSpace(lyncPath))
                {
                    if (lyncPath == "lync2013" || lyncPath == "lync2016" || lyncPath == "unknown")
                        return true;
                }

                lyncPath = readRegistry(Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);
                if (lyncPath == null)
                {
                    lyncPath = readRegistry(Registry.LocalMachine, REGKEY_LYNCPATH_2013_365, REGVAL_LYNCPATH_2013_365);
                }
                if (lyncPath != null)
                {
                    return true;
                }

                if (lyncPath == null && IsOS64())
                {
                    lyncPath = readRegistry64(Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);
                    if (lyncPath == null)
                    {
                        lyncPath = readRegistry64(Registry.LocalMachine, REGKEY_LYNCPATH_2013_365, REGVAL_LYNCPATH_2013_365);
                    }
                    if (lyncPath != null)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        public static string readRegistry(RegistryKey regKey, string subKey, string keyName)
        {
            string ret = null;
            try
            {
                RegistryKey key = regKey.OpenSubKey(subKey);
                if (null == key)
                    return null;
                RegistryValueKind kind = key.GetValueKind(keyName);
                switch (kind)
                {
                    case RegistryValueKind.Binary:
                        byte[] binvalue = (byte[])key.GetValue(keyName);
                        if (binvalue.Length > 0)
                            ret = Convert.ToString(binvalue[0]);
                        break;

                    case RegistryValueKind.DWord:
                        ret = key.GetValue(keyName).ToString();
                        break;

                    case RegistryValueKind.ExpandString:
                    case RegistryValueKind.String:
                        ret = (string)key.GetValue(keyName);
                        break;

                    case RegistryValueKind.MultiString:
                        string[] multi = (string[])key.GetValue(keyName);
                        if (multi.Length > 0)
                            ret = multi[0];
                        break;

                    case RegistryValueKind.QWord:
                        ulong qwordValue = (ulong)key.GetValue(keyName);
                        ret = qwordValue.ToString();
                        break;

                    default:
                        break;
                }
            }
            catch (System.Exception)
            {
            }

            return ret;
        }

        /// <summary>
        /// Read 64bit registry on 32bit os
        /// </summary>
        /// <param name="regKey">Registry.Current_User or Registry.Local_Machine</param>
        /// <param name="subKey"></param>
        /// <param name="keyName"></param>
        /// <returns></returns>
        public static string readRegistry64(RegistryKey regKey, string subKey, string keyName)
        {
            string ret = null;
            RegistryHive regHive = RegistryHive.LocalMachine;
            try
            {
                if (Registry.LocalMachine == regKey)
                {
                    regHive = RegistryHive.LocalMachine;
                }
                else if (Registry.CurrentUser == regKey)
                {
                    regHive = RegistryHive.CurrentUser;
                }

                RegistryKey baseKey = RegistryKey.OpenBaseKey(regHive, RegistryView.Registry64);

                using (RegistryKey key = baseKey.OpenSubKey(subKey, false))
                {
                    if (null == key)
                    {
                        return null;
                    }

                    RegistryValueKind kind = key.GetValueKind(keyName);

                    switch (kind)
                    {
                        case RegistryValueKind.Binary:
                            byte[] binvalue = (byte[])key.GetValue(keyName);
                            if (binvalue.Length > 0)
                                ret = Convert.ToString(binvalue[0]);
                            break;

                        case RegistryValueKind.DWord:
                            ret = key.GetValue(keyName).ToString();
                            break;

                        case RegistryValueKind.ExpandString:
                        case RegistryValueKind.String:
                            ret = (string)key.GetValue(keyName);
                            break;

                        case RegistryValueKind.MultiString:
                            string[] multi = (string[])key.GetValue(keyName);
                            if (multi.Length > 0)
                                ret = multi[0];
                            break;

                        case RegistryValueKind.QWord:
                            ulong qwordValue = (ulong)key.GetValue(keyName);
                            ret = qwordValue.ToString();
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (System.Exception)
            {
                return ret;
            }

            return ret;
        }

        public static bool IsOS64()
        {
            bool is64 = false;
            try
            {
                if (Environment.Is64BitOperatingSystem)
                {
                    log.debug("Is64BitOperatingSystem, sysWOW64: " + Environment.GetEnvironmentVariable("SysWOW64"));
                    is64 = true;
                }
                else
                {
                    log.debug("system32: " + Environment.GetEnvironmentVariable("system32"));
                    is64 = false;
                }
            }
            catch (System.Exception exception)
            {
                log.debug("Exception isOS64: {0}", exception);
            }
            return is64;
        }
    }
}
