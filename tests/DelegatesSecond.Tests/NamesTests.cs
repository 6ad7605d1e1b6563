/*
 * Checks name resolution and third-party presence. Each test first calls
 * CommunicatorAccount.Ensure, which writes a contacts file once per process and points
 * COMMUNICATOR_CONTACTS at it. The chain test writes Names.xml beside the test assembly and
 * resolves addresses through the factory's delegates in order, where the first contact found wins.
 * The presence tests set a status and read it back through a new MessengerClass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommunicatorAPI;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Names;
using Siemens.NorsaRio.Sdk.Osc.Delegates.ThirdPartyPresence;
using Xunit;

namespace DelegatesSecond.Tests
{
    /// <summary>
    /// The names chain of the configuration (Active Directory, config file, Communicator) and the
    /// third-party presence of Communicator, each taken from its factory.
    /// </summary>
    [Collection("Communicator")]
    public class NamesTests
    {
        [Fact]
        public void NamesChainResolvesFromTheConfigFileAndFromCommunicator()
        {
            // Ensure runs first, so the contacts variable is set before any delegate is taken from
            // a factory.
            CommunicatorAccount.Ensure();
            string namesFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Names.xml");
            // The second phone entry has an empty number; the assertion below expects only the
            // numbered phone in the resolved contact.
            File.WriteAllText(namesFile,
                "<contacts>" +
                "<contact uri=\"sip:carol@example.com\"><displayName>Carol Config</displayName><email>carol@example.com</email>" +
                "<phoneAddresses><phone><Name>Business</Name><Number>+49 89 7003</Number></phone><phone><Name>Empty</Name><Number></Number></phone></phoneAddresses>" +
                "</contact>" +
                "</contacts>");
            try
            {
                List<NamesDelegate> chain = NamesDelegateFactory.getInstances();

                // Each delegate is named by the last segment of its type's namespace; a namespace
                // ending in .ConfigFile, for example, gives ConfigFile. The expected order is also
                // the order Resolve tries them in.
                Assert.Equal(new[] { "ActiveDirectory", "ConfigFile", "Moc" },
                    chain.ConvertAll(d => d.GetType().Namespace.Substring(d.GetType().Namespace.LastIndexOf('.') + 1)));

                Contact fromFile = Resolve(chain, "sip:carol@example.com");
                Assert.Equal("Carol Config", fromFile.getPerson().getDisplayName());
                Assert.Equal("+49 89 7003", Assert.Single(fromFile.getPhoneAddressList()).getNumber());

                // This address is not in Names.xml but is in the contacts file Ensure wrote, and
                // its work and mobile numbers are expected in that order.
                Contact fromCommunicator = Resolve(chain, "dave@example.com");
                Assert.Equal("Dave Moc", fromCommunicator.getPerson().getDisplayName());
                Assert.Equal(new[] { "+49897004", "+491707004" },
                    fromCommunicator.getPhoneAddressList().ConvertAll(p => p.getNumber()));

                Assert.Null(Resolve(chain, "nobody@example.com"));
            }
            finally
            {
                // The delete sits in finally, so a failing assertion does not leave Names.xml
                // behind for later tests.
                File.Delete(namesFile);
            }
        }

        [Fact]
        public void CommunicatorFindsEveryContactForADisplayName()
        {
            CommunicatorAccount.Ensure();
            // Find returns null when no delegate's namespace ends in .Moc; findContacts below
            // would then throw NullReferenceException.
            NamesDelegate communicator = NamesDelegateFactory.getInstances().Find(d => d.GetType().Namespace.EndsWith(".Moc"));

            Contact dave = Assert.Single(communicator.findContacts("Dave Moc"));

            Assert.Equal("dave@example.com", dave.getContactId().getId());
            Assert.Empty(communicator.findContacts("Nobody"));
        }

        [Fact]
        public void ThirdPartyBusyIsLeftOnlyWhenTheUserWasNotBusyBefore()
        {
            CommunicatorAccount.Ensure();
            ThirdPartyPresenceDelegate presence = ThirdPartyPresenceDelegateFactory.getInstance();

            presence.setPresenceStatus("busy");

            Assert.Equal(MISTATUS.MISTATUS_BUSY, new MessengerClass().MyStatus);
            // IsDdnStatus is expected to be false right after this delegate set busy itself.
            Assert.False(presence.IsDdnStatus());

            presence.setPresenceStatus("available");

            Assert.Equal(MISTATUS.MISTATUS_ONLINE, new MessengerClass().MyStatus);
        }

        [Fact]
        public void ThirdPartyBusyAskedTwiceIsStillLeftOnAvailable()
        {
            CommunicatorAccount.Ensure();
            ThirdPartyPresenceDelegate presence = ThirdPartyPresenceDelegateFactory.getInstance();

            presence.setPresenceStatus("busy");
            // Busy is asked for twice in a row; the single available afterwards must still bring
            // the status back to online.
            presence.setPresenceStatus("busy");
            presence.setPresenceStatus("available");

            Assert.Equal(MISTATUS.MISTATUS_ONLINE, new MessengerClass().MyStatus);
        }

        /// <summary>
        /// As AddressResolver does: the first delegate of the chain that knows the address wins.
        /// </summary>
        private static Contact Resolve(List<NamesDelegate> chain, string uri)
        {
            foreach (NamesDelegate names in chain)
            {
                Contact contact = names.findContact(uri);
                if (contact != null)
                {
                    return contact;
                }
            }
            return null;
        }
    }

    [CollectionDefinition("Communicator")]
    public class CommunicatorCollection
    {
    }

    /// <summary>
    /// The account the Communicator stand-in is signed in with, written once per test run before
    /// the first use of Communicator.
    /// </summary>
    internal static class CommunicatorAccount
    {
        private static readonly object sync = new object();
        private static bool written;

        public static void Ensure()
        {
            // The lock together with the written flag means the file is written and the variable
            // set once per process, even when tests call this from several threads; later calls
            // return at once.
            lock (sync)
            {
                if (written)
                {
                    return;
                }
                // A new GUID in the file name keeps runs from sharing or overwriting one contacts
                // file.
                string file = Path.Combine(Path.GetTempPath(), "DelegatesSecond.Communicator." + Guid.NewGuid().ToString("N") + ".xml");
                File.WriteAllText(file,
                    "<communicator signinName=\"me@example.com\" friendlyName=\"Me\" email=\"me@example.com\" status=\"ONLINE\">" +
                    "<contact signinName=\"dave@example.com\" friendlyName=\"Dave Moc\" email=\"dave@example.com\" work=\"+49897004\" mobile=\"+491707004\" status=\"BUSY\" />" +
                    "<contact signinName=\"erin@example.com\" friendlyName=\"Erin\" email=\"erin@example.com\" status=\"AWAY\" />" +
                    "</communicator>");
                Environment.SetEnvironmentVariable("COMMUNICATOR_CONTACTS", file);
                // The flag is set last, so if writing the file throws, the next call tries again.
                written = true;
            }
        }
    }
}
