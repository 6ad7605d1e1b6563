using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using MainForm = Siemens.PridaLorFusion.Lync.Exe.MainForm;
using Xunit;

namespace LyncExe.Tests
{
    [Collection("LyncUser")]
    public class LyncExeTests
    {
        public LyncExeTests(LyncUser user)
        {
        }

        /// <summary>
        /// Started by a German user, the exe names Lync's three custom menu entries in German and
        /// sets the language of their command lines.
        /// </summary>
        [Fact]
        public void MenuEntriesAreWrittenInTheUsersLanguage()
        {
            LyncUser.RunUntil("", "de_DE.UTF-8", "setLanguage exit");

            Assert.Equal("Mit PridaLor anrufen", LyncUser.Get(LyncUser.MenuKey + "0}", "Name"));
            Assert.Equal("PridaLor-Konferenz starten", LyncUser.Get(LyncUser.MenuKey + "1}", "Name"));
            Assert.Equal("PridaLor-Konferenz planen", LyncUser.Get(LyncUser.MenuKey + "2}", "Name"));
            Assert.EndsWith("lang=de /menu0", LyncUser.Get(LyncUser.MenuKey + "0}", "Path"));
        }

        /// <summary>
        /// Tracing switched on with a DWORD 1 starts the exe with its log on.
        /// </summary>
        [Fact]
        public void TraceSwitchedOnByADwordStartsTheExeWithItsLog()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Siemens\NorsaRio\AppIntegration"))
            {
                key.SetValue("EnableTraceEx", 1, RegistryValueKind.DWord);
            }
            try
            {
                Assert.Contains("Exit: url=", LyncUser.RunUntil("", "en_US.UTF-8", "Exit: url="));
            }
            finally
            {
                LyncUser.Set(@"SOFTWARE\Siemens\NorsaRio\AppIntegration", "EnableTraceEx", "True");
            }
        }

        /// <summary>
        /// Started as the Run key starts it, the exe waits its start delay (3 s in the registry)
        /// and then starts Lync from the folder the registry names.
        /// </summary>
        [Fact]
        public void RunKeyStartWaitsTheStartDelayAndStartsLync()
        {
            string started = Path.Combine(LyncUser.LyncFolder, "started.log");
            File.Delete(started);
            DateTime launched = DateTime.Now;

            LyncUser.RunUntil("/runkey", "en_US.UTF-8", "Starting Lync from " + LyncUser.LyncFolder, () => File.Exists(started));

            string line = File.ReadAllText(started);
            Assert.True(DateTime.Parse(line.Substring(0, line.IndexOf(' '))) - launched >= TimeSpan.FromSeconds(3));
        }

        /// <summary>
        /// The window's position and size are kept in the user's file when it closes, and the next
        /// run reads them; the tab shows the install folder's page when no tab configuration is set.
        /// </summary>
        [Fact]
        public void WindowPositionAndSizeAreKeptBetweenRuns()
        {
            Thread ui = new Thread(() =>
            {
                MainForm form = new MainForm();
                form.Shown += (s, e) => { form.Location = new Point(120, 80); form.Size = new Size(500, 400); form.Close(); };
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();

            string log = LyncUser.RunUntil("", "en_US.UTF-8", "Exit: url=");
            Assert.Contains("Location={X=120,Y=80}, Size={Width=500, Height=400}", log);
            Assert.Contains("Exit: url=file:///" + LyncUser.InstallFolder + "PridaLorFusionForMocEssentialTab.html", log);
        }

        /// <summary>
        /// A tab configuration named in the registry gives the tab's address.
        /// </summary>
        [Fact]
        public void TabConfigurationGivesTheWebTabAddress()
        {
            string configuration = Path.Combine(LyncUser.Root, "tab.xml");
            File.WriteAllText(configuration, "<tabdata><tab><contenturl>https://tab.example/essential</contenturl></tab></tabdata>");
            LyncUser.Set(@"SOFTWARE\Policies\Microsoft\Communicator", "TabURL", "file://" + configuration);
            try
            {
                Assert.Contains("Exit: url=https://tab.example/essential", LyncUser.RunUntil("", "en_US.UTF-8", "Exit: url="));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Policies\Microsoft\Communicator");
            }
        }

        /// <summary>
        /// Without a tab configuration and an install folder there is no address: the user is told.
        /// </summary>
        [Fact]
        public void MissingAppletAddressIsReported()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(LyncUser.LyncKey, true))
            {
                key.DeleteValue("ApplicationPath");
            }
            try
            {
                string error = "No address of the PridaLor tab could be found";
                Assert.Contains(error, LyncUser.RunUntil("", "en_US.UTF-8", error));
            }
            finally
            {
                LyncUser.Set(LyncUser.LyncKey, "ApplicationPath", LyncUser.InstallFolder);
            }
        }
    }
}
