/*
 * Drives the add-in's managers against the shared Host fixture and checks what they did by waiting
 * for lines they write to the add-in's log. Each test instance subscribes one recorder to the log
 * dispatcher's info, debug and error events, then polls the recorded lines with WaitForLog. The
 * list is locked on every access because log events can arrive from other threads while the test
 * reads it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Managers;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization;
using Xunit;

namespace OutlookCommon.Tests
{
    /// <summary>
    /// The managers as the add-in's start-up and ribbon commands drive them, with the desktop client
    /// running and the licence refused. What they do is read from the add-in's log.
    /// </summary>
    [Collection("Host")]
    public class ManagerTests
    {
        private readonly List<string> log = new List<string>();

        public ManagerTests()
        {
            // Each recorded line is the message plus, when arguments are given, a space and the
            // first argument. Because WaitForLog matches by substring, a text may span both the
            // message and that argument.
            LogDispatcher.LogDelegate record = (prefix, msg, va) => { lock (log) log.Add(msg + (va != null && va.Length > 0 ? " " + va[0] : "")); };
            LogDispatcher.Instance.LogInfo += record;
            LogDispatcher.Instance.LogDebug += record;
            LogDispatcher.Instance.LogError += record;
        }

        private void WaitForLog(string text)
        {
            // Polls until any recorded line contains text, and fails after Host.WaitFor's 30
            // second default.
            Host.WaitFor(() => { lock (log) return log.Any(l => l.Contains(text)); });
        }

        [Fact]
        public void ProviderManagerStartsThePresenceAndTargetProviders()
        {
            ProviderManager.getInstance().start();

            WaitForLog("Start Presence Provider");
            WaitForLog("Start Target Provider");
            // Without a licence the lifecycle manager tells them the desktop client is unavailable.
            WaitForLog("Stop Presence tasks");
            ProviderManager.getInstance().stop();
        }

        /// <summary>
        /// The first start (the host's) installed a new user's configuration from the templates, as
        /// version 1.4: a later start migrates nothing.
        /// </summary>
        [Fact]
        public void SoftwareInstallManagerMigratesNothingAfterTheFirstStart()
        {
            Assert.Equal("1.4.0.0", ConfigurationManager.readConfiguration().getVersion());

            SoftwareInstallManager.getInstance().start();
            WaitForLog("It is not necessary to migrate configuration data.");
        }

        [Fact]
        public void SoftwareUpdateManagerGetsNoUpdateInfoWithoutLicence()
        {
            SoftwareUpdateManager.getInstance().start();
            WaitForLog("Start Software Update Manager");

            Assert.Null(SoftwareUpdateManager.getInstance().getSoftwareUpdateInfo());
            // Without update info, the check answers No rather than offering an update.
            Assert.Equal(DialogResult.No, SoftwareUpdateManager.getInstance().checkForSWUpdate());
            SoftwareUpdateManager.getInstance().stop();
        }

        [Fact]
        public void AdhocConferenceManagerAsksTheDesktopClientForTheConferenceWindow()
        {
            // The same contact is passed twice, and the conference is still expected to validate.
            CommunicationAddress carol = new CommunicationAddress(new List<PhoneNumber> { new PhoneNumber(PhoneNumber.Types.Work, "+49 89 7001") }, "carol@example.org", null, null, "Carol");

            new AdhocConferenceManager(new List<ICommunicationAddress> { carol, carol }).createConference();

            WaitForLog("Show Create Ad Hoc Conference Window");
            WaitForLog("Ad-Hoc conference successfully validated");
        }

        [Fact]
        public void MaintenanceManagerTellsWhenTheHelpFileIsMissing()
        {
            // showHelpFile runs on a background thread so the test thread stays free to find and
            // close the box it shows. As a background thread it cannot keep the process alive.
            new Thread(MaintenanceManager.showHelpFile) { IsBackground = true }.Start();

            Form box = null;
            Host.WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "PridaLor Fusion for Outlook")) != null);
            WaitForLog("The help file was not found: Help");
            // Close is run through Invoke, on the thread that owns the box.
            box.Invoke((MethodInvoker)box.Close);
        }
    }
}
