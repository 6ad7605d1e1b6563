/*
 * Prepares the environment the contact card class needs and then creates that class once for the
 * tests that share the fixture. The constructor starts the UC server stub with two users, writes
 * the connection values under the user's config key and the Lync flags under the machine's Outlook
 * key, and writes the extension port into remoteconfiguration.xml. The Office object is created
 * only after all of this is in place. Dispose first shuts that object down, then removes the
 * values it wrote and stops the server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.Win32;
using Tests.Shared;
using Xunit;

namespace ContactCard.Tests
{
    /// <summary>
    /// Runs stubs/UcServer (UcServer.exe --port N, users alice and bob) on a free loopback port,
    /// writes the client's connection settings that Siemens.OptiClient.RemoteControlAdapter reads and the extension server's port,
    /// and creates fenlaVik's class once, as Outlook does.
    /// </summary>
    public sealed class ContactCardFixture : IDisposable
    {
        private const string OutlookConfig = @"Software\Siemens\NorsaRio\AppIntegration\Outlook\Config";
        /// <summary>
        /// Prefix for every connection value, so each name is written and later deleted as this
        /// prefix plus "server", "port" and so on.
        /// </summary>
        private const string Connection = "siemens.opticlient.sharedservices.sharedservicesprovider/connection/";
        private readonly Process _server;

        public int ExtensionPort { get; private set; }

        public fenlaVik.fenlaVikOffice Office { get; private set; }

        public ContactCardFixture()
        {
            int port = UcServerProcess.FreePort();
            // The server is given a second user, bob, next to alice.
            _server = UcServerProcess.Run(port, "--user alice --password alice-secret --users bob:bob-secret");

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elmerio\PridaLor\Config"))
            {
                key.SetValue(Connection + "server", "127.0.0.1");
                key.SetValue(Connection + "port", port.ToString());
                key.SetValue(Connection + "usehttps", "False");
                key.SetValue(Connection + "userid", "alice");
                // The password is stored as Base64 of its UTF-8 bytes, not as plain text.
                key.SetValue(Connection + "password", Convert.ToBase64String(Encoding.UTF8.GetBytes("alice-secret")));
            }
            // Lync starts the chats and the calls to addresses (the client's own call and chat need its services)
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(OutlookConfig))
            {
                key.SetValue("UseLyncForChat", "1");
                key.SetValue("AllowLyncCallFromFusion", "1");
            }

            // A second free port, distinct from the server's, which goes only into the XML file.
            ExtensionPort = UcServerProcess.FreePort();
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Examplesoft", "contactcardapplication");
            Directory.CreateDirectory(folder);
            // The file is overwritten on each run, and its root element carries the namespace the
            // settings are read under.
            File.WriteAllText(Path.Combine(folder, "remoteconfiguration.xml"),
                "<settings xmlns=\"http://contactcard.remote\"><server>localhost</server><port>" + ExtensionPort + "</port></settings>");
            Office = new fenlaVik.fenlaVikOffice();
        }

        public void Dispose()
        {
            // Shut down before its settings and its server go away.
            Office.OnShuttingDown();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elmerio\PridaLor\Config"))
            {
                // Only the five values written above are removed, and false stops a missing value
                // from throwing.
                foreach (string name in new[] { "server", "port", "usehttps", "userid", "password" })
                    key.DeleteValue(Connection + name, false);
            }
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(OutlookConfig))
            {
                key.DeleteValue("UseLyncForChat", false);
                key.DeleteValue("AllowLyncCallFromFusion", false);
            }
            // Kill is only attempted while the process is still running.
            if (!_server.HasExited) _server.Kill();
            _server.Dispose();
        }
    }
}
