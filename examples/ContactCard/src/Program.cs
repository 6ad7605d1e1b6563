/*
 * Plays the host side of the IM provider: it creates the provider object, prints its
 * authentication info and client, and looks a contact up by address. The lookup answer arrives on
 * this same object, which implements the callback interface and signals an event that Main waits
 * on for up to 15 seconds. Then the object advises itself as the contact's event sink and starts a
 * chat or audio conversation. It waits the given seconds while presence changes are printed, and
 * shuts the provider down.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using UCCollaborationLib;

namespace ContactCard
{
    /// <summary>
    /// Outlook's part: creates the IM provider's class, asks for its client, looks a contact up,
    /// subscribes to its presence and starts a conversation with it.
    /// Arguments: e-mail address [mode: chat|audio] [seconds to wait for presence changes].
    /// </summary>
    public class Program : _IContactsAndGroupsCallback, _IContactEvents
    {
        private const string Version = "16.0.0.0";
        private readonly ManualResetEvent m_found = new ManualResetEvent(false);
        private Contact m_contact;

        public static int Main(string[] args)
        {
            string sAddress = args.Length > 0 ? args[0] : "bob@example.com";
            bool bAudio = args.Length > 1 && args[1] == "audio";
            // int.Parse throws on a non-number; the default 0 ends the run straight after the
            // conversation starts.
            int iWait = args.Length > 2 ? int.Parse(args[2]) : 0;

            fenlaVik.fenlaVikOffice office = new fenlaVik.fenlaVikOffice();
            Console.WriteLine("authentication info: " + office.GetAuthenticationInfo(Version));
            ILyncClient client = (ILyncClient)office.GetInterface(Version, OIInterface.oiInterfaceILyncClient);
            Console.WriteLine("client: " + client.GetType().Name + ", " + client.State);

            Program outlook = new Program();
            client.ContactManager.Lookup(sAddress, outlook, null);
            // Fails with exit code 1 on a timeout, and also when the lookup result is not a
            // Contact.
            if (!outlook.m_found.WaitOne(15000) || outlook.m_contact == null)
            {
                Console.WriteLine("contact not found: " + sAddress);
                return 1;
            }
            Console.WriteLine("contact found: " + sAddress + ", presence " + ReadPresence(outlook.m_contact));

            Guid iid = typeof(_IContactEvents).GUID;
            IConnectionPoint point;
            int iCookie;
            ((IConnectionPointContainer)outlook.m_contact).FindConnectionPoint(ref iid, out point);
            // After Advise, presence changes reach OnContactInformationChanged; the cookie is
            // never used for Unadvise.
            point.Advise(outlook, out iCookie);
            Console.WriteLine("subscribed to the presence of " + sAddress);

            IAutomation automation = (IAutomation)office.GetInterface(Version, OIInterface.oiInterfaceIAutomation);
            automation.StartConversation(bAudio ? AutomationModalities.uiaConversationModeAudio : AutomationModalities.uiaConversationModeInstantMessage,
                new string[] { sAddress }, new AutomationModalitySettings[0], new object[0]);
            Console.WriteLine((bAudio ? "call" : "chat") + " started with " + sAddress);

            // Keeps the process alive so presence callbacks can still arrive.
            Thread.Sleep(iWait * 1000);
            office.OnShuttingDown();
            return 0;
        }

        private static object ReadPresence(Contact contact)
        {
            // Only one information type is asked for, so index 0 holds the presence availability.
            return contact.BatchGetContactInformation(new ContactInformationType[] { ContactInformationType.ucPresenceAvailability }).GetValueAt(0);
        }

        public void OnLookup(ContactManager _source, object _lookupResult, AsynchronousOperation _asyncOperation)
        {
            m_contact = _lookupResult as Contact;
            // The contact is stored before the event is set, so Main sees it once WaitOne returns.
            m_found.Set();
        }

        public void OnSearch(ContactManager _source, SearchResults _searchResults, AsynchronousOperation _asyncOperation)
        {
        }

        public void OnContactInformationChanged(Contact _eventSource, ContactInformationChangedEventData _eventData)
        {
            Console.WriteLine("presence changed: " + ReadPresence(_eventSource));
        }

        public void OnSettingChanged(Contact _eventSource, ContactSettingChangedEventData _eventData)
        {
        }

        public void OnUriChanged(Contact _eventSource, UriChangedEventData _eventData)
        {
        }
    }
}
