// Does Outlook's part for the Outlook add-in (040): a stand-in Outlook with a few items, the add-in loaded as VSTO loads it, and its ribbon called as Office calls it.
using System;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Core.StandIn;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;
using Siemens.PridaLor.Fusion.Office2010.Outlook;

namespace OutlookAddIn
{
    /// <summary>
    /// The user Alice Adams with the contacts Bob Berg and Carol Cruz, a mail from Bob to Alice and
    /// Carol, a meeting request from Carol and an appointment; Bob and Carol are also in the names
    /// Outlook offers while typing. Start loads the add-in; Call invokes the callback the ribbon XML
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
        /// Opens the main window, loads the add-in (VSTO: ThisAddIn, its ribbon object, Startup)
        /// and hands the ribbon its IRibbonUI once the explorer ribbon is loaded.
        /// </summary>
        public void Start()
        {
            Explorer = Outlook.OpenExplorer();
            AddIn = new ThisAddIn();
            Ribbon = (Ribbon)AddIn.Connect(Outlook);
            Ribbon.GetCustomUI("Microsoft.Outlook.Explorer");
            Ribbon.Ribbon_Load(RibbonUI);
        }

        public void Stop()
        {
            AddIn.Disconnect();
        }

        /// <summary>
        /// Calls the callback that the attribute (onAction, getContent, getLabel...) of the control
        /// names, in the ribbon XML of the ribbon id or in a menu's content, with the control's context.
        /// </summary>
        public object Call(string ribbonXml, string controlId, string attribute, object context)
        {
            XElement control = XDocument.Parse(ribbonXml).Descendants().First(e => (string)e.Attribute("id") == controlId);
            string callback = (string)control.Attribute(attribute);
            return Ribbon.GetType().GetMethod(callback).Invoke(Ribbon, new object[] { new RibbonControl(controlId, context) });
        }

        public object Call(string ribbonId, string controlId, string attribute)
        {
            object context = ribbonId == "Microsoft.Mso.IMLayerUI" ? (object)ContactCard : ribbonId == "Microsoft.Outlook.Explorer" ? (object)Explorer : Outlook.ActiveInspector();
            return Call(Ribbon.GetCustomUI(ribbonId), controlId, attribute, context);
        }

        /// <summary>The contact card shown for Bob's address.</summary>
        public IMsoContactCard ContactCard
        {
            get { return new ContactCard(Entry("bob@example.com").ID, MsoContactCardAddressType.msoContactCardAddressTypeOutlook); }
        }
    }
}
