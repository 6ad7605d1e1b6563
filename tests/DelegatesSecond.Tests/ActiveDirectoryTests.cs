/*
 * Starts a throwaway slapd directory seeded with Active Directory style user and contact entries,
 * then checks the first names delegate from the factory against it. DirectoryServer writes a
 * schema, a config and an LDIF file into a fresh temp folder and loads the entries offline with
 * slapadd. It then runs slapd on port 389 of each IPv4 address the user domain name resolves to,
 * and polls until the first one accepts connections. Each test wraps its checks in a using block,
 * so Dispose stops the server and deletes the folder even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Names;
using Xunit;

namespace DelegatesSecond.Tests
{
    /// <summary>
    /// The Active Directory source of the names chain against an OpenLDAP server (Debian's slapd,
    /// apt-get install slapd ldap-utils) that the test starts with a few entries.
    /// </summary>
    [Collection("Communicator")]
    public class ActiveDirectoryTests
    {
        [Fact]
        public void ActiveDirectoryResolvesUsersAndContactsOfTheDomain()
        {
            using (new DirectoryServer(
                User("Frank Ad", "frank", "frank@example.com", "+49 89 7005", "+49 170 7005"),
                Contact("Grant Contact", "grant@example.com", "+49 89 7006")))
            {
                // The checks rely on the directory source being the first element of the list the
                // factory returns.
                List<NamesDelegate> chain = NamesDelegateFactory.getInstances();
                NamesDelegate directory = chain[0];

                Contact frank = directory.findContact("sip:frank@example.com");
                Assert.Equal("Frank Ad", frank.getPerson().getDisplayName());
                // The expected order is telephoneNumber first, then mobile, as the entry was
                // built.
                Assert.Equal(new[] { "+49 89 7005", "+49 170 7005" }, frank.getPhoneAddressList().ConvertAll(p => p.getNumber()));
                // The contact id is expected to be the entry's mail value.
                Assert.Equal("frank@example.com", frank.getContactId().getId());

                // No user is named so: the contact objects are searched next.
                Contact grant = directory.findContact("Grant Contact");
                // The contact entry carries only a telephoneNumber, so exactly one phone address
                // must come back.
                Assert.Equal("+49 89 7006", Assert.Single(grant.getPhoneAddressList()).getNumber());

                // "ran" is a substring of both "Frank" and "Grant", so both entries match; the ids
                // are sorted because the result order is not fixed.
                Contact[] found = directory.findContacts("ran");
                Assert.Equal(new[] { "frank@example.com", "grant@example.com" }, found.Select(c => c.getContactId().getId()).OrderBy(id => id));
                // An unknown address yields null rather than an exception.
                Assert.Null(directory.findContact("nobody@example.com"));
            }
        }

        [Fact]
        public void ActiveDirectoryLookupLeavesNoConnectionOpen()
        {
            using (new DirectoryServer(
                User("Frank Ad", "frank", "frank@example.com", "+49 89 7005", "+49 170 7005"),
                Contact("Grant Contact", "grant@example.com", "+49 89 7006")))
            {
                NamesDelegate directory = NamesDelegateFactory.getInstances()[0];

                // A user hit, a contact hit and a miss each run a separate lookup before the
                // connection check.
                Assert.NotNull(directory.findContact("frank@example.com"));
                Assert.NotNull(directory.findContact("Grant Contact"));
                Assert.Null(directory.findContact("nobody@example.com"));

                // The check covers every TCP connection on the machine, so any other established
                // connection to a port 389 would also fail it.
                Assert.DoesNotContain(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections(),
                    c => c.RemoteEndPoint.Port == 389 && c.State == TcpState.Established);
            }
        }

        /// <summary>
        /// sn takes the second word of cn ("Frank Ad" gives "Ad"), so cn needs at least two words
        /// or the index throws. The entry ends with a newline, so the "\n" used to join entries
        /// leaves the blank line LDIF needs between records.
        /// </summary>
        private static string User(string cn, string account, string mail, string phone, string mobile)
        {
            return "dn: cn=" + cn + ",dc=example,dc=com\nobjectClass: user\ncn: " + cn + "\nsn: " + cn.Split(' ')[1]
                + "\ndisplayName: " + cn + "\nsAMAccountName: " + account + "\nmail: " + mail
                + "\ntelephoneNumber: " + phone + "\nmobile: " + mobile + "\n";
        }

        /// <summary>
        /// Same shape as User but with objectClass contact and without sAMAccountName or mobile.
        /// </summary>
        private static string Contact(string cn, string mail, string phone)
        {
            return "dn: cn=" + cn + ",dc=example,dc=com\nobjectClass: contact\ncn: " + cn + "\nsn: " + cn.Split(' ')[1]
                + "\ndisplayName: " + cn + "\nmail: " + mail + "\ntelephoneNumber: " + phone + "\n";
        }

        /// <summary>
        /// slapd serving dc=example,dc=com (also for searches without a base) on port 389 of the
        /// addresses the machine's domain name resolves to, which is where the names delegate looks
        /// ("LDAP://" + the user's domain). Its schema adds AD's user and contact classes with the
        /// attributes the delegate reads.
        /// </summary>
        private sealed class DirectoryServer : IDisposable
        {
            /// <summary>
            /// Both classes derive from inetOrgPerson, so they inherit cn, sn, displayName, mail,
            /// telephoneNumber and mobile, and add only the attributes named in their MAY lists.
            /// </summary>
            private const string SCHEMA =
                "attributetype ( 1.3.6.1.4.1.32473.1.1.1 NAME 'sAMAccountName' EQUALITY caseIgnoreMatch SUBSTR caseIgnoreSubstringsMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15 SINGLE-VALUE )\n"
                + "attributetype ( 1.3.6.1.4.1.32473.1.1.2 NAME 'ipPhone' EQUALITY telephoneNumberMatch SUBSTR telephoneNumberSubstringsMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.50 )\n"
                + "objectclass ( 1.3.6.1.4.1.32473.1.2.1 NAME 'user' SUP inetOrgPerson STRUCTURAL MAY ( sAMAccountName $ ipPhone ) )\n"
                + "objectclass ( 1.3.6.1.4.1.32473.1.2.2 NAME 'contact' SUP inetOrgPerson STRUCTURAL MAY ( ipPhone ) )\n";

            /// <summary>
            /// Unique per server, holding the config, schema, LDIF, pid file and database.
            /// </summary>
            private readonly string folder;
            private readonly Process slapd;

            public DirectoryServer(params string[] entries)
            {
                // Fails the test at once with an install hint instead of a later process start
                // error.
                Assert.True(File.Exists("/usr/sbin/slapd"), "slapd is not installed (apt-get install slapd ldap-utils)");
                // The "N" format gives 32 hex digits with no hyphens, so instances never share a
                // folder.
                folder = Path.Combine(Path.GetTempPath(), "slapd-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(folder, "db"));
                File.WriteAllText(Path.Combine(folder, "ad.schema"), SCHEMA);
                string config = Path.Combine(folder, "slapd.conf");
                // The standard schemas are included before ad.schema because its classes name
                // inetOrgPerson as superior. defaultsearchbase lets searches sent without a base
                // land on the suffix.
                File.WriteAllText(config,
                    "include /etc/ldap/schema/core.schema\n"
                    + "include /etc/ldap/schema/cosine.schema\n"
                    + "include /etc/ldap/schema/inetorgperson.schema\n"
                    + "include " + Path.Combine(folder, "ad.schema") + "\n"
                    + "pidfile " + Path.Combine(folder, "slapd.pid") + "\n"
                    + "defaultsearchbase \"dc=example,dc=com\"\n"
                    + "modulepath /usr/lib/ldap\nmoduleload back_mdb\n"
                    + "database mdb\nsuffix \"dc=example,dc=com\"\nrootdn \"cn=admin,dc=example,dc=com\"\n"
                    + "directory " + Path.Combine(folder, "db") + "\n");
                string ldif = Path.Combine(folder, "entries.ldif");
                // The base entry comes first and ends with a blank line, because slapadd needs a
                // parent to exist before its children.
                File.WriteAllText(ldif, "dn: dc=example,dc=com\nobjectClass: dcObject\nobjectClass: organization\no: Example\ndc: example\n\n"
                    + string.Join("\n", entries));
                // slapadd writes straight into the mdb directory, so it has to run before slapd
                // opens the database.
                Run("/usr/sbin/slapadd", "-f " + config + " -l " + ldif);

                IPAddress[] addresses = Dns.GetHostAddresses(Environment.UserDomainName)
                    .Where(a => a.AddressFamily == AddressFamily.InterNetwork).ToArray();
                string urls = string.Join(" ", addresses.Select(a => "ldap://" + a + ":389/"));
                // With -d, slapd stays in the foreground, so this Process is the server itself and
                // Kill in Dispose stops it.
                slapd = Process.Start(new ProcessStartInfo("/usr/sbin/slapd", "-f " + config + " -h \"" + urls + "\" -d 0")
                {
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true
                });

                // Polls every 100 ms for up to 10 seconds. It stops early with a failure if slapd
                // has exited, for example on a bind or config error.
                DateTime deadline = DateTime.Now.AddSeconds(10);
                while (!Listening(addresses[0]))
                {
                    Assert.True(DateTime.Now < deadline && !slapd.HasExited, "slapd did not start on " + urls);
                    Thread.Sleep(100);
                }
            }

            /// <summary>
            /// Kills only a still-running server and waits up to five seconds before removing the
            /// folder and database recursively.
            /// </summary>
            public void Dispose()
            {
                if (!slapd.HasExited)
                {
                    slapd.Kill();
                    slapd.WaitForExit(5000);
                }
                slapd.Dispose();
                Directory.Delete(folder, true);
            }

            /// <summary>
            /// A refused or failed connect throws SocketException and reads as not listening. The
            /// client is disposed either way, so the probe leaves no connection open.
            /// </summary>
            private static bool Listening(IPAddress address)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(address, 389);
                        return true;
                    }
                }
                catch (SocketException)
                {
                    return false;
                }
            }

            private static void Run(string program, string arguments)
            {
                using (Process process = Process.Start(new ProcessStartInfo(program, arguments)
                {
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true
                }))
                {
                    // Standard error is read to its end before waiting, and its text becomes the
                    // failure message when the exit code is not 0.
                    string errors = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    Assert.True(process.ExitCode == 0, program + " failed: " + errors);
                }
            }
        }
    }
}
