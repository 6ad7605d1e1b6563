// Stand-in for Office Communicator's CommunicatorAPI type library (Interop.CommunicatorAPI): the Messenger object of a running Communicator.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using Microsoft.Win32;

namespace CommunicatorAPI
{
    /// <summary>
    /// The running Communicator as its automation object sees it. Every instance in a process shares
    /// one state: the signed-in user and the contact list, read once from the file that
    /// COMMUNICATOR_CONTACTS names (default: %APPDATA%\Microsoft\Communicator\Contacts.xml):
    /// <code>
    /// &lt;communicator signinName="me@example.com" status="ONLINE"&gt;
    ///   &lt;contact signinName="alice@example.com" friendlyName="Alice" email="alice@example.com"
    ///            work="+4989700" mobile="+49170700" home="" custom="" status="BUSY" /&gt;
    /// &lt;/communicator&gt;
    /// </code>
    /// Like the real client it marks itself as running under HKCU\Software\IM Providers\Communicator.
    /// </summary>
    public class MessengerClass : IMessengerAdvanced, IMessengerContactResolution
    {
        private const string SERVICE_ID = "{83D4679F-B6D7-4a24-93C2-21A6BD3E6A8C}";

        private static readonly object stateLock = new object();
        private static MessengerContact self;
        private static List<MessengerContact> contacts;

        public MessengerClass()
        {
            lock (stateLock)
            {
                if (self == null)
                {
                    load();
                }
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\IM Providers\\Communicator"))
            {
                key.SetValue("UpAndRunning", 2, RegistryValueKind.DWord);
            }
        }

        public MISTATUS MyStatus
        {
            get { return self.status; }
        }

        public string MySigninName
        {
            get { return self.signinName; }
        }

        public string MyServiceId
        {
            get { return SERVICE_ID; }
        }

        public object MyContacts
        {
            get
            {
                lock (stateLock)
                {
                    return new MessengerContacts(new List<MessengerContact>(contacts));
                }
            }
        }

        /// <summary>
        /// Signs the user in with the stored credentials: an offline user goes online.
        /// </summary>
        public void AutoSignin()
        {
            if (self.status == MISTATUS.MISTATUS_OFFLINE)
            {
                self.status = MISTATUS.MISTATUS_ONLINE;
                self.availability = 3500;
            }
        }

        /// <summary>
        /// Returns the contact with the sign-in name (compared without case, a leading "sip:"
        /// ignored), the own contact included, or null when there is none.
        /// </summary>
        public object GetContact(string bstrSigninName, string bstrServiceId)
        {
            string name = stripSip(bstrSigninName);
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Sign-in name must not be empty.");
            }
            lock (stateLock)
            {
                if (string.Equals(self.signinName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return self;
                }
                foreach (MessengerContact contact in contacts)
                {
                    if (string.Equals(contact.signinName, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return contact;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the contact whose e-mail (ADDRESS_TYPE_SMTP) or display name
        /// (ADDRESS_TYPE_DISPLAY_NAME) is the address and returns its sign-in name. An address no
        /// contact has fails with a COMException, as the real call does.
        /// </summary>
        public string ResolveContact(ADDRESS_TYPE AddressType, CONTACT_RESOLUTION_TYPE ResolutionType, string bstrAddress)
        {
            lock (stateLock)
            {
                List<MessengerContact> all = new List<MessengerContact>(contacts);
                all.Add(self);
                foreach (MessengerContact contact in all)
                {
                    string value = AddressType == ADDRESS_TYPE.ADDRESS_TYPE_SMTP ? contact.email : contact.friendlyName;
                    if (!string.IsNullOrEmpty(value) && string.Equals(value, bstrAddress, StringComparison.OrdinalIgnoreCase))
                    {
                        return contact.signinName;
                    }
                }
            }
            throw new COMException("The address " + bstrAddress + " could not be resolved.", unchecked((int)0x80004005));
        }

        private static string stripSip(string address)
        {
            if (address != null && address.StartsWith("sip:", StringComparison.OrdinalIgnoreCase))
            {
                return address.Substring(4);
            }
            return address;
        }

        private static void load()
        {
            string file = Environment.GetEnvironmentVariable("COMMUNICATOR_CONTACTS");
            if (string.IsNullOrEmpty(file))
            {
                file = Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft"), "Communicator"), "Contacts.xml");
            }

            MessengerContact me = new MessengerContact();
            me.isSelf = true;
            me.serviceId = SERVICE_ID;
            List<MessengerContact> list = new List<MessengerContact>();

            if (File.Exists(file))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(file);
                XmlElement root = doc.DocumentElement;
                me.signinName = root.GetAttribute("signinName");
                me.friendlyName = root.GetAttribute("friendlyName");
                me.email = root.GetAttribute("email");
                me.status = parseStatus(root.GetAttribute("status"));
                foreach (XmlNode node in root.SelectNodes("contact"))
                {
                    XmlElement element = (XmlElement)node;
                    MessengerContact contact = new MessengerContact();
                    contact.serviceId = SERVICE_ID;
                    contact.signinName = element.GetAttribute("signinName");
                    contact.friendlyName = element.GetAttribute("friendlyName");
                    contact.email = element.GetAttribute("email");
                    contact.workPhone = attributeOrNull(element, "work");
                    contact.homePhone = attributeOrNull(element, "home");
                    contact.mobilePhone = attributeOrNull(element, "mobile");
                    contact.customPhone = attributeOrNull(element, "custom");
                    contact.status = parseStatus(element.GetAttribute("status"));
                    list.Add(contact);
                }
            }
            else
            {
                // No stored account: the user is known by the Windows account name and offline.
                me.signinName = Environment.UserName;
                me.friendlyName = Environment.UserName;
            }

            contacts = list;
            self = me;
        }

        private static string attributeOrNull(XmlElement element, string name)
        {
            string value = element.GetAttribute(name);
            return string.IsNullOrEmpty(value) ? null : value;
        }

        private static MISTATUS parseStatus(string status)
        {
            if (string.IsNullOrEmpty(status))
            {
                return MISTATUS.MISTATUS_OFFLINE;
            }
            return (MISTATUS)Enum.Parse(typeof(MISTATUS), "MISTATUS_" + status.ToUpperInvariant());
        }
    }

    /// <summary>
    /// A snapshot of the contact list.
    /// </summary>
    internal class MessengerContacts : IMessengerContacts
    {
        private readonly List<MessengerContact> items;

        internal MessengerContacts(List<MessengerContact> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public object Item(int Index)
        {
            return items[Index];
        }
    }
}
