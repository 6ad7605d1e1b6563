using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using OutlookAddIn;
using PridaLor.Logger;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OutlookAddIn.Tests
{
    /// <summary>
    /// Outlook (the example's host) with the add-in loaded and the desktop client running, once
    /// for all tests. The user's add-in configuration allows two people in an ad-hoc conference and
    /// docks the web client; the machine asks for the inspector wrappers and
    /// chats through Lync (with the e-mail address, as the refused licence leaves no chat address).
    /// The add-in's log is kept to see what it reports.
    /// </summary>
    public sealed class AddInFixture : IDisposable
    {
        public readonly OutlookHost Host = new OutlookHost();
        public readonly List<string> Log = new List<string>();
        private const string ChatConfig = @"Software\Siemens\NorsaRio\AppIntegration\Outlook\Config";

        public AddInFixture()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Siemens", "Fusion", "Outlook");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "PridaLor4Outlook.Configuration.xml"),
                "<ConfigurationData xmlns=\"http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration\">"
                + "<maxItemsForAdHocConfContextMenu>2</maxItemsForAdHocConfContextMenu><DockMode>true</DockMode></ConfigurationData>");
            using (RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey key = root.CreateSubKey(@"Software\Siemens\PridaLor\Fusion"))
            using (RegistryKey config = root.CreateSubKey(ChatConfig))
            {
                key.SetValue("oldversion", "1");
                config.SetValue("UseLyncForChat", "1");
            }
            LogDispatcher.Instance.LogInfo += (prefix, msg, va) => Record(msg, va);
            LogDispatcher.Instance.LogError += (prefix, msg, va) => Record(msg, va);
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Host.Start();
        }

        private void Record(string msg, object[] va)
        {
            lock (Log)
            {
                Log.Add(va == null || va.Length == 0 ? msg : msg + " " + string.Join(" ", va));
            }
        }

        public bool Logged(string text)
        {
            lock (Log)
            {
                return Log.Exists(l => l.Contains(text));
            }
        }

        public void Dispose()
        {
            Host.Stop();
            using (RegistryKey config = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(ChatConfig, true))
            {
                config.DeleteValue("UseLyncForChat", false);
            }
        }
    }

    [CollectionDefinition("AddIn")]
    public class AddInCollection : ICollectionFixture<AddInFixture>
    {
    }
}
