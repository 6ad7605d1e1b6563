// Does Outlook's part for the Outlook add-in: a stand-in Outlook with a few items, the add-in loaded as VSTO loads it, and its ribbon called as Office calls it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Core.StandIn;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;
using Siemens.PridaLor.Fusion.Office2010.Outlook;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using System.Reflection;
using Microsoft.Win32;
using System.Threading;
using System.Windows.Forms;

namespace OutlookAddIn
{
    /// <summary>
    /// The user Alice Adams with the contacts Bob Berg and Carol Cruz (colleagues in the address
    /// book, so mail and meetings name their Exchange entries), a mail from Bob to Alice and
    /// Carol, a meeting request from Carol and an appointment; Bob, Carol and Dave Dunn (no contact)
    /// are in the names Outlook offers while typing. Start loads the add-in; Call invokes the callback the ribbon XML
    /// names for a control, on the window or contact card given.
    /// </summary>
    public class OutlookHost
    {
        public readonly OutlookApplication Outlook = new OutlookApplication("Alice Adams", "alice@example.com");
        public readonly OutlookContact Bob, Carol;
        public readonly OutlookMail Mail;
        public readonly OutlookMeeting Meeting;
        public readonly OutlookAppointment Appointment;
        public readonly RibbonUI RibbonUI = new RibbonUI();
        public ThisAddIn AddIn;
        public Ribbon Ribbon;
        public OutlookExplorer Explorer;

        public OutlookHost()
        {
            OutlookSession session = Outlook.Session;
            Bob = Contact("Bob Berg", "bob@example.com", "+49 89 7001", "+49 170 7002");
            Carol = Contact("Carol Cruz", "carol@example.com", "+49 89 7003", "");
            foreach (OutlookContact colleague in new[] { Bob, Carol })
            {
                OutlookAddressEntry entry = OutlookAddressEntry.ExchangeUser(session, colleague.FullName, colleague.Email1Address);
                entry.BusinessTelephoneNumber = colleague.BusinessTelephoneNumber;
                session.GlobalAddressList.Add(entry);
            }
            Mail = (OutlookMail)Outlook.CreateItem(OlItemType.olMailItem);
            Mail.Subject = "Project plan";
            Mail.Sender = Entry("bob@example.com");
            ((OutlookRecipients)Mail.Recipients).Add(session.CurrentUser.AddressEntry);
            ((OutlookRecipients)Mail.Recipients).Add(Entry("carol@example.com"));
            Mail.Sent = true;
            ((OutlookFolder)session.GetDefaultFolder(OlDefaultFolders.olFolderInbox)).Add(Mail);
            Appointment = (OutlookAppointment)Outlook.CreateItem(OlItemType.olAppointmentItem);
            Appointment.Subject = "Review";
            Appointment.Start = DateTime.Today.AddDays(1).AddHours(10);
            Appointment.Duration = 60;
            Appointment.SetOrganizer(Entry("carol@example.com"));
            Appointment.Save();
            Meeting = new OutlookMeeting(session, Appointment);
            ((OutlookFolder)session.GetDefaultFolder(OlDefaultFolders.olFolderInbox)).Add(Meeting);
            session.Nicknames.Add(Entry("bob@example.com"));
            session.Nicknames.Add(Entry("carol@example.com"));
            OutlookAddressEntry dave = OutlookAddressEntry.Smtp(session, "Dave Dunn", "dave@example.com");
            dave.BusinessTelephoneNumber = "+49 89 7004";
            session.Nicknames.Add(dave);
        }

        /// <summary>The address book entry Outlook resolves the address to.</summary>
        public AddressEntry Entry(string address)
        {
            Recipient recipient = Outlook.Session.CreateRecipient(address);
            recipient.Resolve();
            return recipient.AddressEntry;
        }

        private OutlookContact Contact(string name, string mail, string business, string mobile)
        {
            OutlookContact contact = (OutlookContact)Outlook.CreateItem(OlItemType.olContactItem);
            contact.FullName = name;
            contact.Email1Address = mail;
            contact.BusinessTelephoneNumber = business;
            contact.MobileTelephoneNumber = mobile;
            contact.Save();
            return contact;
        }

        /// <summary>
        /// Runs Outlook's UI thread, where Outlook opens its main window, loads the add-in (VSTO:
        /// ThisAddIn, its ribbon object, Startup), loads the explorer ribbon and makes every ribbon
        /// call. Outlook registers itself for COM; here the running stand-in is put where the add-in
        /// looks it up, and its version under its COM class. Starts the desktop client when none runs.
        /// Returns once the add-in has connected to the desktop client.
        /// </summary>
        public void Start()
        {
            using (RegistryKey curVer = Registry.ClassesRoot.CreateSubKey(@"Outlook.Application\CurVer"))
            {
                curVer.SetValue("", "Outlook.Application." + Outlook.Version.Split('.')[0]);
            }
            desktopClientsBefore = DesktopClients();
            if (desktopClientsBefore.Count == 0)
            {
                // The desktop client runs beside Outlook, as on the user's machine: a new user's
                // configuration does not have the add-in start it.
                Process desktopClient = Process.Start(new ProcessStartInfo("mono", "Elmerio.PridaLor.exe")
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
                desktopClient.StandardOutput.ReadLine();   // "ODC stand-in ready"
            }
            typeof(ExchangeServerEx).GetField("outlook", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Outlook);
            ManualResetEventSlim started = new ManualResetEventSlim(false);
            Thread ui = new Thread(() =>
            {
                window = new Form();
                IntPtr handle = window.Handle;
                Explorer = Outlook.OpenExplorer();
                AddIn = new ThisAddIn();
                Ribbon = (Ribbon)AddIn.Connect(Outlook);
                Ribbon.GetCustomUI("Microsoft.Outlook.Explorer");
                Ribbon.Ribbon_Load(RibbonUI);
                started.Set();
                System.Windows.Forms.Application.Run();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            started.Wait();
            for (int i = 0; i < 300 && !PridaLorLifecycleManager.getInstance().IsStatusConnected(); i++)
            {
                Thread.Sleep(100);
            }
        }

        private Form window;

        /// <summary>Runs the action on Outlook's UI thread, as Outlook runs what the user does.</summary>
        public T OnUiThread<T>(Func<T> action)
        {
            return (T)window.Invoke(action);
        }

        /// <summary>
        /// Unloads the add-in and ends Outlook's UI thread; then ends the desktop clients started
        /// meanwhile (the add-in restarts the desktop client while Outlook runs).
        /// </summary>
        public void Stop()
        {
            OnUiThread(() => { AddIn.Disconnect(); System.Windows.Forms.Application.ExitThread(); return 0; });
            foreach (int id in DesktopClients().Except(desktopClientsBefore))
            {
                Process.GetProcessById(id).Kill();
            }
        }

        private List<int> desktopClientsBefore;

        /// <summary>Under Mono the process name is the runtime's; the command line tells the desktop client.</summary>
        private static List<int> DesktopClients()
        {
            return Process.GetProcesses().Where(p => File.Exists("/proc/" + p.Id + "/cmdline")
                && File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("Elmerio.PridaLor.exe")).Select(p => p.Id).ToList();
        }

        /// <summary>
        /// Calls the callback that the attribute (onAction, getContent, getLabel...) of the control
        /// names, in the ribbon XML of the ribbon id or in a menu's content, with the control's context.
        /// </summary>
        public object Call(string ribbonXml, string controlId, string attribute, object context)
        {
            XElement control = XDocument.Parse(ribbonXml).Descendants().First(e => (string)e.Attribute("id") == controlId);
            string callback = (string)control.Attribute(attribute);
            object result = OnUiThread(() => Ribbon.GetType().GetMethod(callback).Invoke(Ribbon, new object[] { new RibbonControl(controlId, context) }));
            if (attribute == "getContent")
            {
                menu = (string)result;
            }
            return result;
        }

        /// <summary>
        /// A control of the ribbon, or else of the menu content last fetched, in the window the
        /// ribbon belongs to (the explorer, the active inspector or Bob's contact card).
        /// </summary>
        public object Call(string ribbonId, string controlId, string attribute)
        {
            object context = ribbonId == "Microsoft.Mso.IMLayerUI" ? (object)ContactCard : ribbonId == "Microsoft.Outlook.Explorer" ? (object)Explorer : Outlook.ActiveInspector();
            string ui = OnUiThread(() => Ribbon.GetCustomUI(ribbonId));
            return Call(ui.Contains("\"" + controlId + "\"") ? ui : menu, controlId, attribute, context);
        }

        private string menu;

        /// <summary>The contact card shown for Bob's address.</summary>
        public IMsoContactCard ContactCard
        {
            get { return new ContactCard(Entry("bob@example.com").ID, MsoContactCardAddressType.msoContactCardAddressTypeOutlook); }
        }
    }
}
