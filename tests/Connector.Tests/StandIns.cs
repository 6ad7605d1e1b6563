using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using Xunit;

namespace Connector.Tests
{
    /// <summary>
    /// Starts a stand-in exe of the test output folder as a process (under Mono when the tests run
    /// there) and waits for the first line it prints.
    /// </summary>
    internal sealed class StandIn : IDisposable
    {
        private readonly Process _process;

        public StandIn(string exeName, string arguments, string readyPrefix)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exeName);
            bool mono = Type.GetType("Mono.Runtime") != null;
            _process = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + arguments : arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true
            });
            string line = _process.StandardOutput.ReadLine();
            Assert.True(line != null && line.StartsWith(readyPrefix), exeName + " did not start: " + line);
        }

        public void Dispose()
        {
            if (!_process.HasExited) _process.Kill();
            _process.Dispose();
        }
    }

    /// <summary>
    /// The UC server stand-in on a free loopback port, with one user.
    /// </summary>
    internal sealed class UcServer : IDisposable
    {
        public const string User = "alice";
        public const string Password = "alice-secret";

        private readonly StandIn _server;

        public UcServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new StandIn("UcServer.exe", string.Format("--port {0} --user {1} --password {2}", Port, User, Password), "UcServer listening");
        }

        public int Port { get; private set; }

        public void Dispose()
        {
            _server.Dispose();
        }
    }

    /// <summary>
    /// The registry value ResolveConnector reads to tell whether the desktop client is installed
    /// (HKLM, 32-bit view, Software\Elmerio\PridaLor, ProductName naming the UC Connector).
    /// </summary>
    internal static class DesktopClientRegistration
    {
        private const string KeyPath = @"Software\Elmerio\PridaLor";

        public static void Register()
        {
            using (RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey key = root.CreateSubKey(KeyPath))
            {
                key.SetValue("ProductName", "PridaLor UC Connector");
            }
        }

        public static void Unregister()
        {
            using (RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                root.DeleteSubKeyTree(KeyPath, false);
            }
        }
    }
}
