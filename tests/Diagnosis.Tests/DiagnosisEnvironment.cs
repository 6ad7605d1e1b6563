using System;
using System.IO;
using Microsoft.Win32;
using OCDIAG.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Diagnosis.Tests
{
    /// <summary>
    /// The folders Windows names by %APPDATA%, %LOCALAPPDATA%, %TEMP% and %ALLUSERSPROFILE%, made
    /// fresh under the temp folder for this test run, and the tool's configuration written there
    /// as on a first start. The tool's static state lives for the whole run, so the tests share
    /// one environment and run one after the other.
    /// </summary>
    public sealed class DiagnosisEnvironment : IDisposable
    {
        public const string OdcKey = @"SOFTWARE\Siemens\PridaLor";

        public string Root { get; }
        public string AppData { get; }
        public string Temp { get; }

        public DiagnosisEnvironment()
        {
            Root = Path.Combine(Path.GetTempPath(), "ocdiag-tests-" + Guid.NewGuid().ToString("N"));
            AppData = Path.Combine(Root, "appdata");
            Temp = Path.Combine(Root, "temp");
            string localAppData = Path.Combine(Root, "localappdata");
            string allUsers = Path.Combine(Root, "allusers");
            foreach (string dir in new[] { AppData, Temp, localAppData, allUsers })
                Directory.CreateDirectory(dir);
            // Mono keeps HKEY_CURRENT_USER under $HOME/.mono/registry: a home of its own keeps the
            // run away from the user's registry.
            Environment.SetEnvironmentVariable("HOME", Root);
            Environment.SetEnvironmentVariable("APPDATA", AppData);
            Environment.SetEnvironmentVariable("LOCALAPPDATA", localAppData);
            Environment.SetEnvironmentVariable("TEMP", Temp);
            Environment.SetEnvironmentVariable("ALLUSERSPROFILE", allUsers);
            // Mono takes the special folders from the XDG variables.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", localAppData);

            Registry.CurrentUser.DeleteSubKeyTree(OdcKey, false);

            // What Program.Main does on a first start.
            if (ConfigurationFactory.getConfiguration() == null)
                ConfigurationFactory.createDefaultConfig();
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(OdcKey, false);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Siemens\NorsaRio", false);
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("Diagnosis")]
    public class DiagnosisCollection : ICollectionFixture<DiagnosisEnvironment>
    {
    }
}
