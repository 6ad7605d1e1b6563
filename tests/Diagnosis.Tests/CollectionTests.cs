/*
 * Runs the diagnosis tool's command-line collection through the MainForm constructor and checks
 * the zip archive it writes. Each test first sets up input in the folders and registry key of the
 * shared DiagnosisEnvironment fixture. It then builds MainForm with the collect switch and a
 * target path, disposes the form, and inspects the result. The second test turns the ODC tab off
 * in the shared configuration and turns it back on in a finally block, so later tests in the
 * collection see it on.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Microsoft.Win32;
using OCDIAG.Data;
using OCDIAG.Forms;
using Xunit;

namespace Diagnosis.Tests
{
    [Collection("Diagnosis")]
    public class CollectionTests
    {
        /// <summary>
        /// Injected by the "Diagnosis" collection, so the folders and the registry key written here
        /// are the same for every test in that collection.
        /// </summary>
        private readonly DiagnosisEnvironment env;

        public CollectionTests(DiagnosisEnvironment env)
        {
            this.env = env;
        }

        [Fact]
        public void CollectDiagnosisDataFromTheCommandLineZipsTheGivenFoldersRegistryAndBuiltFiles()
        {
            string norsaRio = Path.Combine(env.AppData, "Siemens", "NorsaRio");
            Directory.CreateDirectory(norsaRio);
            File.WriteAllText(Path.Combine(norsaRio, "client.xml"), "<client/>");
            string odcTraces = Path.Combine(env.Temp, "Elmerio", "odc");
            Directory.CreateDirectory(odcTraces);
            File.WriteAllText(Path.Combine(odcTraces, "odc_trace.log"), "trace line");
            File.WriteAllText(Path.Combine(env.Temp, "PridaLor_Install.log"), "install");
            // This version string comes back later in system\ODCRegistry.txt, which shows that the
            // key's values are written into the archive.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(DiagnosisEnvironment.OdcKey))
                key.SetValue("Version", "9.1.0-collect");

            string zip = Path.Combine(env.Root, "diagnosis.zip");
            // The constructor does the whole collection when given the switch and a path. The
            // using block only disposes the form; the test never shows it.
            using (MainForm form = new MainForm(new[] { "-collectDiagnosisData", zip }))
            {
                Assert.True(MainForm.SuppressGUI);
            }

            Assert.True(File.Exists(zip));
            using (ZipArchive archive = ZipFile.OpenRead(zip))
            {
                string[] names = archive.Entries.Select(e => e.FullName).ToArray();
                Assert.Contains(names, n => n.EndsWith("client.xml") && n.Contains("NorsaRio"));
                Assert.Contains(names, n => n.EndsWith("odc_trace.log"));
                // Entry names are expected with backslashes and a folder for each kind: install
                // logs under install, and the reports the tool builds under system.
                Assert.Contains("install\\PridaLor_Install.log", names);
                Assert.Contains("system\\Network.txt", names);
                Assert.Contains("system\\Environment.txt", names);

                // The registry dump entry is read in full as text, and only the version value set
                // above is looked for in it.
                using (StreamReader reader = new StreamReader(archive.GetEntry("system\\ODCRegistry.txt").Open()))
                    Assert.Contains("9.1.0-collect", reader.ReadToEnd());
            }
            // The text files built for the zip are temporary.
            Assert.False(File.Exists(Path.Combine(env.Temp, "Network.txt")));
        }

        [Fact]
        public void CollectDiagnosisDataFromTheCommandLineWithTheOdcTabHiddenStillWritesTheZip()
        {
            // The configuration object is changed in place. The finally block restores the flag so
            // that tests sharing it are not affected.
            IConfiguration config = ConfigurationFactory.getConfiguration();
            string zip = Path.Combine(env.Root, "diagnosis-without-odc.zip");
            config.UI.ODC = false;
            try
            {
                using (new MainForm(new[] { "-collectDiagnosisData", zip }))
                {
                }
            }
            finally
            {
                config.UI.ODC = true;
            }

            Assert.True(File.Exists(zip));
        }
    }
}
