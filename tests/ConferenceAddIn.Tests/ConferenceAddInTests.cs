/*
 * Tests that drive the conference add-in through the shared AddinHost fixture: they open
 * appointments, press or invoke the conference command, and then read the result back from the
 * conference server, the appointment body, or the generated calendar text. Tests in the "Addin"
 * collection share one host, so one test's changes can reach the next. Tests that change shared
 * state restore it in a finally block: the loaded configuration object, a machine registry value,
 * and the add-in's connection to Outlook. Several checks poll with WaitFor, because refreshes,
 * logons and the splash form settle on other threads.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;
using PridaLor.Connector;
using Siemens.NorsaRio.Office.Common;
using Siemens.NorsaRio.Office.Configuration;
using Tests.Shared;
using Xunit;

namespace ConferenceAddIn.Tests
{
    /// <summary>The conference add-in's jobs, as Outlook and its user drive them.</summary>
    [Collection("Addin")]
    public class ConferenceAddInTests
    {
        /// <summary>
        /// Supplied by the collection fixture, so every test here sees the same Outlook, add-in and
        /// server.
        /// </summary>
        private readonly AddinHost host;

        public ConferenceAddInTests(AddinHost host)
        {
            this.host = host;
        }

        [Fact]
        public void FirstStart_TheNetworkDialogsServerIsWrittenToTheConfiguration()
        {
            // The file is read as text after the add-in's first start, so both the port the host
            // chose and the configured user name must appear in it.
            string written = File.ReadAllText(ConfigurationManager.Instance.ConfigurationFile);
            Assert.Contains("<Port>" + host.Port + "</Port>", written);
            Assert.Contains("<OscUser>alice</OscUser>", written);
        }

        [Fact]
        public void OpeningAnAppointment_AddsTheConferenceCommandBar()
        {
            OutlookAppointment appointment = host.OpenAppointment("Bar");
            var button = AddinHost.ConferenceButton(appointment);
            Assert.Equal("Create Conference.", button.Caption);
            Assert.True(button.Visible && !button.Enabled); // nothing grants PERM-PLANNED_CONFERENCE here
        }

        [Fact]
        public void TheButton_CreatesTheConferenceWithTheDialInTextAndKeepsItsId()
        {
            OutlookAppointment appointment = host.OpenAppointment("Weekly");
            // After creation, the server's conference is reached through the appointment. The body
            // must carry the PIN (the server's access code) and the dial-in line, and the same
            // button must now offer deletion.
            AddinHost.CreateConference(appointment);

            var conference = AddinHost.ServerConference(appointment);
            Assert.Equal("Weekly", conference.subject);
            Assert.Contains("PIN: " + conference.voiceData.accessCode, appointment.Body);
            Assert.Contains("Dial-in: +4989700900", appointment.Body);
            Assert.Equal("Delete Conference", AddinHost.ConferenceButton(appointment).Caption);
        }

        [Fact]
        public void AttendeesAndDistributionLists_AreResolvedIntoTheConferencesUsers()
        {
            // The distribution list holds the Exchange user as a member. Both entries go into the
            // global address list, so the add-in can expand the list when it resolves the
            // attendees.
            var carol = OutlookAddressEntry.ExchangeUser(host.Outlook.Session, "Carol", "carol@example.com");
            var team = OutlookAddressEntry.Smtp(host.Outlook.Session, "Team", "team@example.com");
            team.DisplayType = OlDisplayType.olDistList;
            team.MemberList.Add(carol);
            host.Outlook.Session.GlobalAddressList.AddRange(new[] { carol, team });
            OutlookAppointment appointment = host.OpenAppointment("Team sync", "Bob", "Team");
            ConfigurationData options = ConfigurationManager.Instance.LastLoadedConfiguration;
            options.OneClickConference = true; // the option that creates without the dialog, from the resolved attendees
            try
            {
                AddinHost.Press(AddinHost.ConferenceButton(appointment));
            }
            finally
            {
                // LastLoadedConfiguration is the shared loaded object. Without this reset, every
                // later test would create conferences without the dialog.
                options.OneClickConference = false;
            }

            // The expected users are the organizer, the direct attendee and the list's member,
            // with no entry for the list itself. Sorting both sides makes the check independent of
            // the server's order.
            Assert.Equal(new[] { "alice@example.com", "bob@example.com", "carol@example.com" },
                AddinHost.ServerConference(appointment).users.Select(u => u.invitationAddress).OrderBy(a => a));
        }

        [Fact]
        public void TheConferencesCalendar_IsTheAppointmentAsICalendar()
        {
            OutlookAppointment appointment = host.OpenAppointment("Calendar");
            AddinHost.CreateConference(appointment);

            string calendar = Encoding.UTF8.GetString(AddinHost.ServerConference(appointment).recurrenceInfo.calendarData);
            // The start is written in local time after the appointment's zone id, in basic format.
            // For example, a 9:30 start on the given day becomes the date followed by "T093000".
            Assert.Contains("DTSTART;TZID=" + appointment.StartTimeZone.ID + ":" + appointment.Start.ToString("yyyyMMdd'T'HHmmss"), calendar);
            Assert.Contains("ATTENDEE;CN=Bob;RSVP=TRUE:mailto:bob@example.com", calendar);
            Assert.Contains("BEGIN:VTIMEZONE", calendar);
        }

        [Theory]
        [InlineData("Europe/London")] // daylight saving from offset zero
        [InlineData("UTC")]
        public void TheConferencesCalendar_WritesAZeroOffsetWithAPlusSign(string zone)
        {
            OutlookAppointment appointment = host.OpenAppointment("Offset zero");
            // Both zones are set, so the calendar's VTIMEZONE describes a zone whose offset is
            // zero for all or part of the year.
            appointment.StartTimeZone = appointment.EndTimeZone = new OutlookTimeZone(TimeZoneInfo.FindSystemTimeZoneById(zone));
            AddinHost.CreateConference(appointment);

            string calendar = Encoding.UTF8.GetString(AddinHost.ServerConference(appointment).recurrenceInfo.calendarData);
            Assert.Contains("TZOFFSETTO:+0000", calendar);
            // A zero offset must carry a plus sign; "-0000" must not appear anywhere in the text.
            Assert.DoesNotContain("-0000", calendar);
        }

        [Theory]
        [InlineData(OlRecurrenceType.olRecursMonthNth, 1)]
        [InlineData(OlRecurrenceType.olRecursYearNth, 12)]
        public void ASeriesOnTheLastFridayOfTheMonth_IsTheLastFridayInTheCalendar(OlRecurrenceType type, int interval)
        {
            OutlookAppointment appointment = host.OpenAppointment("Last Friday");
            RecurrencePattern pattern = appointment.GetRecurrencePattern();
            pattern.RecurrenceType = type;
            pattern.Interval = interval;
            pattern.DayOfWeekMask = OlDaysOfWeek.olFriday;
            pattern.Instance = 5; // Outlook's "last"

            // ICal is built straight from the appointment, without creating a conference on the
            // server. BYSETPOS=-1 selects the last matching Friday in each period, for the monthly
            // type with interval 1 and the yearly type with interval 12.
            string calendar = new Siemens.NorsaRio.Office.Conference.ICal(appointment).ToString();
            Assert.Contains("BYSETPOS=-1", calendar);
        }

        [Theory]
        [InlineData(OlDaysOfWeek.olMonday | OlDaysOfWeek.olTuesday | OlDaysOfWeek.olWednesday | OlDaysOfWeek.olThursday | OlDaysOfWeek.olFriday)]
        [InlineData(OlDaysOfWeek.olSaturday | OlDaysOfWeek.olSunday)]
        public void ASeriesEveryOtherWeekOnWeekdaysOrWeekends_KeepsItsIntervalInTheCalendar(OlDaysOfWeek days)
        {
            OutlookAppointment appointment = host.OpenAppointment("Every other week");
            RecurrencePattern pattern = appointment.GetRecurrencePattern();
            pattern.RecurrenceType = OlRecurrenceType.olRecursWeekly;
            pattern.Interval = 2;
            // One mask has all five weekdays and the other has both weekend days. In both cases
            // the rule must keep INTERVAL=2 rather than losing the every-other-week spacing.
            pattern.DayOfWeekMask = days;

            string calendar = new Siemens.NorsaRio.Office.Conference.ICal(appointment).ToString();
            Assert.Contains("INTERVAL=2", calendar);
        }

        [Fact]
        public void MovingAndSending_UpdatesTheConference()
        {
            OutlookAppointment appointment = host.OpenAppointment("Moved");
            AddinHost.CreateConference(appointment);
            // The end is set from the already moved start, so the meeting stays one hour long.
            appointment.Start = appointment.Start.AddHours(3);
            appointment.End = appointment.Start.AddHours(1);
            appointment.Send();

            string calendar = Encoding.UTF8.GetString(AddinHost.ServerConference(appointment).recurrenceInfo.calendarData);
            Assert.Contains(":" + appointment.Start.ToString("yyyyMMdd'T'HHmmss"), calendar);
            // Splitting on "PIN:" gives one more piece than there are occurrences. One PIN gives
            // two pieces, so the result 1 means the update did not add the dial-in text a second
            // time.
            Assert.Equal(1, appointment.Body.Split(new[] { "PIN:" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void DeletingTheAppointment_DeletesTheConference()
        {
            OutlookAppointment appointment = host.OpenAppointment("Deleted");
            AddinHost.CreateConference(appointment);
            Assert.NotNull(AddinHost.ServerConference(appointment));
            // The id is read from the user property before Delete, while the item can still be
            // used.
            string id = (string)appointment.UserProperties.Find("VCCConferenceID").Value;
            appointment.Delete();

            // After the appointment is deleted, the server must no longer report an active
            // conference for the saved id and user.
            Assert.Null(ResolveConnector.Instance.GetActiveConference(id, AddinHost.User));
        }

        [Fact]
        public void LyncSharingOfAConferenceWithNoOtherParticipant_Starts()
        {
            OutlookAppointment appointment = host.OpenAppointment("Alone", "Alice");
            AddinHost.CreateConference(appointment);
            // The value is written under HKLM in the 32-bit registry view. Writing there needs
            // rights to the machine hive.
            using (var root = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32))
            using (var config = root.CreateSubKey(@"Software\Siemens\NorsaRio\AppIntegration\Outlook\Config"))
            {
                config.SetValue("UseLyncForChat", "1"); // sharing goes through Lync
                try
                {
                    // Record.Exception returns null when the call completes without throwing.
                    Assert.Null(Record.Exception(() => new Siemens.NorsaRio.Office.Conference.ConferenceManager().startWebConference(appointment)));
                }
                finally
                {
                    // The flag is machine-wide, so it is removed even when the assertion fails.
                    // The false argument makes a missing value no error.
                    config.DeleteValue("UseLyncForChat", false);
                }
            }
        }

        // Alice starts the web conference of Bob's invitation: the web client is fetched from the
        // invitation's link only where the conference server puts the conference's web links.
        [Fact]
        public void AnInvitationsWebConference_IsFetchedOnlyFromTheConferenceServersOrigin()
        {
            // Two different free ports are needed. The loop draws again until the second port
            // differs from the first.
            int port = UcServerProcess.FreePort(), other;
            while ((other = UcServerProcess.FreePort()) == port) { }
            var asked = new System.Collections.Concurrent.ConcurrentQueue<string>();
            using (var web = new System.Net.HttpListener())
            {
                web.Prefixes.Add("http://127.0.0.1:" + port + "/");
                web.Prefixes.Add("http://127.0.0.1:" + other + "/");
                web.Start();
                // A background thread answers every request with 404 and records its URL. It ends
                // when disposing the listener makes GetContext throw, and IsBackground keeps it
                // from holding the process open.
                new System.Threading.Thread(() =>
                {
                    try
                    {
                        for (;;)
                        {
                            System.Net.HttpListenerContext request = web.GetContext();
                            asked.Enqueue(request.Request.Url.AbsoluteUri);
                            request.Response.StatusCode = 404; // no client here: nothing is started
                            request.Response.Close();
                        }
                    }
                    catch (Exception) { } // the listener is closed
                }) { IsBackground = true }.Start();

                string link = "http://127.0.0.1:" + port + "/fastclient_i_7.exe";
                // The host sets up a conference on the server for this link and returns its id.
                // Both invitations below use that id.
                string conference = host.WebConferenceOfBob(link);
                StartWebConferenceOfInvitation(conference, link);
                // Same conference id, but the link points at the other port. The test expects no
                // request to reach that port.
                StartWebConferenceOfInvitation(conference, "http://127.0.0.1:" + other + "/fastclient_i_7.exe");
            }

            // Exactly one request may have arrived, and only for the link on the conference
            // server's port.
            Assert.Equal(new[] { "http://127.0.0.1:" + port + "/fastclient_i_7.exe" }, asked);
        }

        private void StartWebConferenceOfInvitation(string conference, string link)
        {
            // The invitation is a new item whose organizer is another user from the global address
            // list. It carries only the two user properties the add-in reads for a web conference.
            var invitation = (OutlookAppointment)host.Outlook.CreateItem(OlItemType.olAppointmentItem);
            invitation.Subject = "Bob's";
            invitation.SetOrganizer(host.Outlook.Session.GlobalAddressList.First(e => e.Name == "Bob"));
            AppointmentUserPropertyManager.SetUserProperty(invitation, "VCCConferenceID", conference);
            AppointmentUserPropertyManager.SetUserProperty(invitation, "WebConference", link);
            string cache = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Siemens\PridaLor\fastclient\");
            // Deleting the cache makes each start try the link again instead of reusing a client
            // fetched by an earlier call.
            if (Directory.Exists(cache)) Directory.Delete(cache, true); // no client kept from before
            try
            {
                new Siemens.NorsaRio.Office.Conference.ConferenceManager().startWebConference(invitation);
            }
            finally
            {
                // The splash is stopped in any case, so a failed start does not leave it open for
                // the next test.
                SplashForm.Stop();
            }
        }

        [Fact]
        public void ATimeProposalReply_MovesTheAppointmentOpenedNextInItsTimeZone()
        {
            var appointment = (OutlookAppointment)host.Outlook.CreateItem(OlItemType.olAppointmentItem);
            appointment.Subject = "Review";
            // The item is saved with a New York zone before the reply is built from it.
            appointment.StartTimeZone = appointment.EndTimeZone = new OutlookTimeZone(TimeZoneInfo.FindSystemTimeZoneById("America/New_York"));
            appointment.Save();
            var proposal = new OutlookMeeting(host.Outlook.Session, appointment, "IPM.Schedule.Meeting.Resp.Tent") { Subject = "Tentative: Review" };
            // The two properties get the proposed start in UTC and, one hour later, the proposed
            // end.
            DateTime start = new DateTime(2030, 7, 1, 14, 0, 0, DateTimeKind.Utc);
            ((OutlookPropertyAccessor)proposal.PropertyAccessor).SetProperty("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82500040", start);
            ((OutlookPropertyAccessor)proposal.PropertyAccessor).SetProperty("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82510040", start.AddHours(1));
            // The reply is displayed first, so the move is expected when the appointment is opened
            // after it.
            proposal.Display();
            appointment.Display();

            // 14:00 UTC at New York's summer offset of minus four hours gives 10:00 local time,
            // and the end gives 11:00.
            Assert.Equal(new DateTime(2030, 7, 1, 10, 0, 0), appointment.Start);
            Assert.Equal(new DateTime(2030, 7, 1, 11, 0, 0), appointment.End);
        }

        [Fact]
        public void TheOptionsDialog_SavesAndRefreshesTheModules()
        {
            var counter = new RefreshCounter();
            // The counter module counts refresh calls, so the test can see that saving the options
            // reached the registered modules.
            AddinModule.AddModule(counter);
            // Answer is given the steps to carry out on the dialog, and ShowDialog below opens it
            // modally.
            AddinHost.Answer<PridaLorConfiguration>(form =>
            {
                // without the conference permission only the server page is there: the password entered again
                form.Controls.Find("textBox_password", true)[0].Text = AddinHost.Password;
                AddinHost.Click(form, "button_ok");
            });
            new PridaLorConfiguration().ShowDialog();

            // The refresh arrives asynchronously, so the test waits up to ten seconds. The
            // password is stored encrypted and must decrypt to the one entered.
            Assert.True(AddinHost.WaitFor(() => counter.Refreshes > 0, 10000));
            Assert.Equal(AddinHost.Password, ConfigurationManager.Instance.LastLoadedConfiguration.DecryptedPassword());
        }

        [Fact]
        public void TheOptionsDialog_SavesWhenTheStoredLanguageIsNotOffered()
        {
            ConfigurationData config = ConfigurationManager.Instance.LastLoadedConfiguration;
            // The stored language and offered list are kept, so the finally block can put them
            // back.
            int storedLcid = config.DefaultLcid;
            var offered = config.AvailableLanguages;
            config.DefaultLcid = 1031; // German is stored, the server offers English only
            config.AvailableLanguages = new System.Collections.Generic.List<int> { 1033 };
            try
            {
                AddinHost.Answer<PridaLorConfiguration>(form =>
                {
                    form.Controls.Find("textBox_password", true)[0].Text = AddinHost.Password;
                    AddinHost.Click(form, "button_ok");
                    if (form.Visible) form.Close(); // OK did not go through: the user gives up
                });

                // Even with a stored language the server does not offer, pressing OK must close
                // the dialog with OK.
                Assert.Equal(System.Windows.Forms.DialogResult.OK, new PridaLorConfiguration().ShowDialog());
            }
            finally
            {
                // The configuration is read again because saving may have replaced the loaded
                // object. Writing it back restores the file on disk for later tests.
                config = ConfigurationManager.Instance.LastLoadedConfiguration;
                config.DefaultLcid = storedLcid;
                config.AvailableLanguages = offered;
                ConfigurationManager.Instance.writeConfiguration(config);
            }
        }

        [Fact]
        public void TheConnectionChecker_NoticesTheServerGoAndComeBack()
        {
            var counter = new RefreshCounter();
            AddinModule.AddModule(counter);
            // Stopping the server must make the connector report logged off within ten seconds.
            host.StopServer();
            Assert.True(AddinHost.WaitFor(() => !ResolveConnector.Instance.IsLogged, 10000));
            host.StartServer();

            // After the restart, the checker must log on again and refresh the modules. This is
            // allowed up to twenty seconds.
            Assert.True(AddinHost.WaitFor(() => counter.Refreshes > 0 && ResolveConnector.Instance.IsLogged, 20000));
        }

        [Fact]
        public void UnloadingTheAddIn_LogsOffTheServer()
        {
            // Disconnection must log off from the server within ten seconds.
            host.AddIn.OnDisconnection();
            try
            {
                Assert.True(AddinHost.WaitFor(() => !ResolveConnector.Instance.IsLogged, 10000));
            }
            finally
            {
                host.AddIn.OnConnection(host.Outlook); // Outlook loads it again for the other tests
                // The result is ignored here; the wait only gives the reconnect time to finish
                // before the next test.
                AddinHost.WaitFor(() => ResolveConnector.Instance.IsLogged, 20000);
            }
        }

        [Fact]
        public void TheMessageFilter_HasTheComSlotsOfIMessageFilter()
        {
            // The interface is looked up by its full name in the assembly that holds SplashForm.
            Type filter = typeof(SplashForm).Assembly.GetType("Siemens.NorsaRio.Office.Common.IOleMsgFilter");

            // The COM slot follows declaration order, so the declared order must match the native
            // interface's layout. Declaring two methods in swapped places would route calls to the
            // wrong method.
            Assert.Equal(new[] { "HandleInComingCall", "RetryRejectedCall", "MessagePending" }, // slots 3, 4, 5 after IUnknown's
                filter.GetMethods().OrderBy(System.Runtime.InteropServices.Marshal.GetComSlotForMethodInfo).Select(m => m.Name));
        }

        [Fact]
        public void TheSplash_ShowsItsTextUntilStopped()
        {
            // The splash is shown without blocking the caller, so the test polls OpenForms until a
            // splash shows the text.
            SplashForm.ShowSplashScreen("Creating the conference");
            Assert.True(AddinHost.WaitFor(() => System.Windows.Forms.Application.OpenForms.OfType<SplashForm>()
                .Any(f => f.Controls.Find("Message", true)[0].Text == "Creating the conference"), 5000));
            SplashForm.Stop();
            // Stop is also asynchronous, so the test waits until no splash form remains open.
            Assert.True(AddinHost.WaitFor(() => !System.Windows.Forms.Application.OpenForms.OfType<SplashForm>().Any(), 5000));
        }
    }
}
