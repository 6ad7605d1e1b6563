using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;
using Microsoft.Win32;
using PridaLor.Connector;
using Siemens.NorsaRio.Office.Common;
using Siemens.NorsaRio.Office.Configuration;
using Tests.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConferenceAddIn.Tests
{
    /// <summary>
    /// Outlook (stubs/Office) with the add-in loaded once for all tests, against stubs/UcServer on a
    /// free loopback port. On the first start the user answers the network dialog with that server;
    /// the configuration lives in a folder of its own.
    /// </summary>
    public sealed class AddinHost : IDisposable
    {
        public const string User = "alice";
        public const string Password = "alice-secret";

        private Process _server;
        public int Port { get; private set; }
        public OutlookApplication Outlook { get; private set; }
        public Siemens.NorsaRio.Office.Conference.ConferenceAddIn AddIn { get; private set; }

        public AddinHost()
        {
            string home = Path.Combine(Path.GetTempPath(), "ConferenceAddIn.Tests");
            if (Directory.Exists(home)) Directory.Delete(home, true);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            Environment.SetEnvironmentVariable("APPDATA", home);
            using (RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey key = root.OpenSubKey(@"Software\Elmerio\PridaLor", true))
                key?.DeleteValue("ProductName", false); // no desktop client: the add-in talks to the server
            Port = UcServerProcess.FreePort();
            StartServer();

            Outlook = new OutlookApplication("Alice", User + "@example.com");
            Outlook.Session.GlobalAddressList.Add(OutlookAddressEntry.ExchangeUser(Outlook.Session, "Bob", "bob@example.com"));
            Outlook.OpenExplorer(Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar));
            Answer<FirstNetworkConfigurationInputForm>(form =>
            {
                Set(form, "textBox_host", "http://127.0.0.1");
                Set(form, "maskedTextBox_Port", Port.ToString());
                Set(form, "textBox_userID", User);
                Set(form, "textBox_password", Password);
                Click(form, "button_apply");
            });
            AddIn = new Siemens.NorsaRio.Office.Conference.ConferenceAddIn();
            AddIn.OnConnection(Outlook);
            Assert.True(WaitFor(() => ResolveConnector.Instance.IsLogged, 20000), "no logon");
        }

        public void StartServer()
        {
            _server = UcServerProcess.Run(Port, string.Format("--user {0} --password {1}", User, Password));
        }

        public void StopServer()
        {
            if (!_server.HasExited) _server.Kill();
            _server.WaitForExit();
            _server.Dispose();
        }

        /// <summary>An appointment of tomorrow with Bob (or the names given), opened in its window.</summary>
        public OutlookAppointment OpenAppointment(string subject, params string[] recipients)
        {
            var appointment = (OutlookAppointment)Outlook.CreateItem(OlItemType.olAppointmentItem);
            appointment.Subject = subject;
            appointment.Start = DateTime.Today.AddDays(1).AddHours(10);
            appointment.End = appointment.Start.AddHours(1);
            foreach (string recipient in recipients.DefaultIfEmpty("Bob")) appointment.Recipients.Add(recipient);
            appointment.Recipients.ResolveAll(); // as Outlook underlines the names typed
            appointment.Display();
            return appointment;
        }

        /// <summary>The user clicks the conference button and confirms the conference dialog.</summary>
        public static void CreateConference(OutlookAppointment appointment)
        {
            Answer<Siemens.NorsaRio.Office.Conference.OneClickConferenceForm>(form => ((Button)form.AcceptButton).PerformClick());
            Press(ConferenceButton(appointment));
        }

        // Nothing grants PERM-PLANNED_CONFERENCE here, so the add-in keeps the button disabled (the
        // permission check stays in force); a test starts behind that check: it enables the button and clicks it.
        public static void Press(Microsoft.Office.Core.StandIn.OfficeCommandBarButton button)
        {
            button.Enabled = true;
            button.Execute();
        }

        public static Microsoft.Office.Core.StandIn.OfficeCommandBarButton ConferenceButton(OutlookAppointment appointment)
        {
            Inspector inspector = appointment.Application.Inspectors.Cast<Inspector>().First(i => i.CurrentItem == appointment);
            return (Microsoft.Office.Core.StandIn.OfficeCommandBarButton)inspector.CommandBars[1].Controls[1];
        }

        /// <summary>The add-in's conference of the appointment as the server holds it, or null.</summary>
        public static PridaLor.Connector.Dto.ConferenceDataDTO ServerConference(OutlookAppointment appointment)
        {
            string id = (string)appointment.UserProperties.Find("VCCConferenceID")?.Value;
            return id == null ? null : ResolveConnector.Instance.GetActiveConference(id, User);
        }

        /// <summary>
        /// A conference of Bob's, with Alice taking part (not as moderator), made on the server with
        /// a web conference whose link for each of them is the one given; its id.
        /// </summary>
        public string WebConferenceOfBob(string link)
        {
            using (var server = new System.Net.WebClient { BaseAddress = "http://127.0.0.1:" + Port + "/ixdefen-servlets/" })
            {
                server.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                server.UploadString("login", "{\"userId\":\"" + User + "\",\"password\":\"" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Password)) + "\"}");
                server.Headers[System.Net.HttpRequestHeader.Cookie] = server.ResponseHeaders[System.Net.HttpResponseHeader.SetCookie].Split(';')[0];
                server.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                string participant = "{{\"email\":\"{0}@example.com\",\"isModerator\":{1},\"user\":{{\"userId\":\"{0}\"}},\"webUserLink\":\"" + link + "\"}}";
                string created = server.UploadString("callcontrol/conf", "{\"title\":\"Bob's\",\"webConferenceState\":\"CREATED\",\"recurrenceData\":{},\"participants\":["
                    + string.Format(participant, "bob", "true") + "," + string.Format(participant, User, "false") + "]}");
                return (string)Newtonsoft.Json.Linq.JObject.Parse(created)["conferenceId"];
            }
        }

        /// <summary>The user's answer to the next dialog of type T that shows (on the dialog's thread).</summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            new Thread(() =>
            {
                T form = null;
                WaitFor(() => (form = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.IsHandleCreated)) != null, 20000);
                form?.BeginInvoke((System.Action)(() => answer(form)));
            }) { IsBackground = true }.Start();
        }

        public static void Set(Form form, string control, string text)
        {
            form.Controls.Find(control, true)[0].Text = text;
        }

        public static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            for (int waited = 0; !condition() && waited < milliseconds; waited += 100) Thread.Sleep(100);
            return condition();
        }

        public void Dispose()
        {
            AddIn.OnDisconnection();
            StopServer();
        }
    }

    [CollectionDefinition("Addin")]
    public class AddinCollection : ICollectionFixture<AddinHost>
    {
    }

    /// <summary>Counts the refreshes AddinModule.RefreshAll gives the add-in's modules.</summary>
    public sealed class RefreshCounter : AddinModule
    {
        public int Refreshes;
        public override void refresh() { Interlocked.Increment(ref Refreshes); }
        public override void stop() { }
    }
}
