/*
 * Exercises the add-in's address resolution on Outlook interop objects. Contacts, a sent mail's
 * sender, a mail's recipients and a bare address with a session are turned into
 * ICommunicationAddress values or SMTP address lists. Every resolver comes from
 * CommunicationAddressResolverFactory, chosen by what is passed in. ExchangeUser adds a global
 * address list entry only when none of that name exists, so tests sharing the Host fixture can ask
 * for the same user without adding it twice. The last test checks lookups in the add-in's contact
 * cache directly.
 */
using System.Linq;
using Fusion4Office.Outlook.Common;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Xunit;

namespace OutlookCommon.Tests
{
    /// <summary>
    /// The address resolvers as the add-in's ribbon and context menu use them, on the stand-in
    /// Outlook and its Redemption session; the desktop client is not asked (no licence).
    /// </summary>
    [Collection("Host")]
    public class AddressResolverTests
    {
        /// <summary>
        /// Taken from the shared Host fixture, so address list entries added here stay there for
        /// later tests.
        /// </summary>
        private readonly OutlookApplication outlook;

        public AddressResolverTests(Host host)
        {
            outlook = host.Outlook;
        }

        /// <summary>
        /// Looks the user up by display name first. On a miss it creates an Exchange entry with the
        /// given SMTP address and business phone and adds it. A later call with the same name
        /// returns the first entry and ignores the phone passed in.
        /// </summary>
        private OutlookAddressEntry ExchangeUser(string name, string smtp, string phone)
        {
            OutlookAddressEntry entry = outlook.Session.GlobalAddressList.FirstOrDefault(e => e.Name == name);
            if (entry == null)
            {
                entry = OutlookAddressEntry.ExchangeUser(outlook.Session, name, smtp);
                entry.BusinessTelephoneNumber = phone;
                outlook.Session.GlobalAddressList.Add(entry);
            }
            return entry;
        }

        [Fact]
        public void ContactGivesItsNumbersAndAddress()
        {
            OutlookContact contact = new OutlookContact(outlook.Session);
            contact.FullName = "Carol Contact";
            contact.Email1Address = "carol@example.org";
            contact.BusinessTelephoneNumber = "+49 89 7001";
            contact.MobileTelephoneNumber = "+49 170 7002";
            contact.Save();

            // FindMode.All asks for all of the contact's numbers, so both the business and the
            // mobile number are expected.
            ICommunicationAddress address = CommunicationAddressResolverFactory.getCommunicationAddressResolver(contact).resolve(PhoneNumber.FindMode.All);

            Assert.Equal("Carol Contact", address.getName());
            Assert.Contains("+49 89 7001", address.getPhoneNumbers().Select(n => n.Number));
            Assert.Contains("+49 170 7002", address.getPhoneNumbers().Select(n => n.Number));
        }

        [Fact]
        public void MailSenderFromTheAddressBook()
        {
            OutlookMail mail = new OutlookMail(outlook.Session);
            // The sender is an address book entry, so the resolver can reach its name, SMTP
            // address and its one business number.
            mail.Sender = ExchangeUser("Bob Exchange", "bob@example.com", "+49 89 7003");
            mail.Sent = true;

            ICommunicationAddress address = CommunicationAddressResolverFactory.getCommunicationAddressResolver(mail).resolve(PhoneNumber.FindMode.SEARCH_EVERYTHING);

            Assert.Equal("Bob Exchange", address.getName());
            Assert.Equal("bob@example.com", address.getEmailAddress());
            Assert.Equal("+49 89 7003", address.getPhoneNumbers().Single().Number);
        }

        [Fact]
        public void RecipientsToAddressesAndNumbers()
        {
            ExchangeUser("Dave Exchange", "dave@example.com", "+49 89 7004");
            ExchangeUser("Erin Exchange", "erin@example.com", "");
            OutlookMail mail = new OutlookMail(outlook.Session);
            // Three names are given: one resolved by display name from the address book, one given
            // as an SMTP address, and one the test does not expect in the result.
            mail.To = "Dave Exchange; erin@example.com; Alice";
            mail.Recipients.ResolveAll();

            // Assert.Equal compares the arrays element by element, so the SMTP list must keep the
            // order of the To line.
            Assert.Equal(new[] { "dave@example.com", "erin@example.com" }, new SmtpFromRecipients(mail.Recipients).ToArray());

            Redemption.RDOSession session = Redemption.RedemptionLoader.new_RDOSession();
            // The new session shares the Outlook session's MAPI object, so the resolver for a bare
            // address searches the same address list.
            session.MAPIOBJECT = outlook.Session.MAPIOBJECT;
            ICommunicationAddress dave = CommunicationAddressResolverFactory.getCommunicationAddressResolver("dave@example.com", session).resolve(PhoneNumber.FindMode.All);
            Assert.Equal("+49 89 7004", dave.getPhoneNumbers().Single().Number);
        }

        [Fact]
        public void AnInternetRecipientKeepsItsSmtpAddress()
        {
            ExchangeUser("Dave Exchange", "dave@example.com", "+49 89 7004");
            OutlookMail mail = new OutlookMail(outlook.Session);
            mail.To = "Dave Exchange; frank@example.net";
            mail.Recipients.ResolveAll();

            // An address that is not in the address book comes back as given, after the resolved
            // entry.
            Assert.Equal(new[] { "dave@example.com", "frank@example.net" }, new SmtpFromRecipients(mail.Recipients).ToArray());
        }

        /// <summary>
        /// Contacts already in the add-in's contact cache are found when they are asked for one
        /// right after the other, as when all recipients of a mail are resolved.
        /// </summary>
        [Fact]
        public void CachedContactsAreFoundOneAfterTheOther()
        {
            ContactInformation grace = new ContactInformation { Name = "Grace", EmailAddress = "grace@example.com" };
            ContactInformation heidi = new ContactInformation { Name = "Heidi", EmailAddress = "heidi@example.com" };
            Cache.Instance.AddContact(grace.EmailAddress, grace);
            Cache.Instance.AddContact(heidi.EmailAddress, heidi);

            Assert.Same(grace, Cache.Instance.FindContact("grace@example.com"));
            // The second lookup differs from the stored key only in the case of its first letter.
            // Getting the same object back shows the lookup ignores case.
            Assert.Same(heidi, Cache.Instance.FindContact("Heidi@example.com"));
        }
    }
}
