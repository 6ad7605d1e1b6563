// Does Outlook's part for the conference add-in (ConferenceAddIn in Siemens.NorsaRio.Office.Conference) against the in-memory Outlook of stubs/Office.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Core.StandIn;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;
using PridaLor.Connector;
using Siemens.NorsaRio.Office.Common;
using Siemens.NorsaRio.Office.Conference;
using Siemens.NorsaRio.Office.Configuration;

namespace ConferenceAddIn
{
    /// <summary>
    /// Outlook starts with the add-in (a first start: any earlier configuration is removed); the
    /// user, played here, answers the network dialog with the UC server (stubs/UcServer), opens an
    /// appointment with Bob and the list Team, clicks the conference button and confirms the
    /// conference dialog, moves and sends the appointment, answers a time proposal, deletes the
    /// appointment and saves the options dialog. Each step prints what the add-in did.
    /// Usage: ConferenceAddIn.exe [-D] [port [user [password]]] (7789 alice alice-secret; -D: the log on the console).
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Contains("-D")) new PridaLor.Logger.ConsoleLogSink();
            // Dropping -D first lets the positional arguments shift, so "-D 8080 bob" gives port
            // 8080 and user bob.
            args = args.Where(a => a != "-D").ToArray();
            // Each missing argument takes its default on its own: one argument "8080" gives port
            // 8080, user alice and password alice-secret.
            string port = args.Length > 0 ? args[0] : "7789", user = args.Length > 1 ? args[1] : "alice", password = args.Length > 2 ? args[2] : "alice-secret";
            // Removing the configuration makes the add-in see a first start and ask for the
            // network settings; File.Delete does nothing when the file is absent, so repeated runs
            // start alike.
            File.Delete(ConfigurationManager.Instance.ConfigurationFile);

            var outlook = new OutlookApplication("Alice", user + "@example.com");
            var carol = OutlookAddressEntry.ExchangeUser(outlook.Session, "Carol", "carol@example.com");
            var team = OutlookAddressEntry.Smtp(outlook.Session, "Team", "team@example.com");
            // Team is a distribution list holding Carol, so expanding it yields Carol even though
            // she is also listed on her own in the address list.
            team.DisplayType = OlDisplayType.olDistList;
            team.MemberList.Add(carol);
            outlook.Session.GlobalAddressList.AddRange(new[] { OutlookAddressEntry.ExchangeUser(outlook.Session, "Bob", "bob@example.com"), carol, team });
            outlook.OpenExplorer(outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar));

            // The answer is registered ahead of the call that may show the dialog, because a modal
            // dialog blocks the caller; the idle handler fills it in from the dialog's own message
            // loop.
            Answer<FirstNetworkConfigurationInputForm>(form =>
            {
                Set(form, "textBox_host", "http://127.0.0.1");
                Set(form, "maskedTextBox_Port", port);
                Set(form, "textBox_userID", user);
                Set(form, "textBox_password", password);
                Click(form, "button_apply");
            });
            var addin = new Siemens.NorsaRio.Office.Conference.ConferenceAddIn();
            addin.OnConnection(outlook);
            Console.WriteLine("first start: configuration written to " + ConfigurationManager.Instance.ConfigurationFile);
            // Polls at most 100 times at 100 ms, about ten seconds, stops early once logged on,
            // and prints the outcome rather than failing.
            for (int i = 0; i < 100 && !ResolveConnector.Instance.IsLogged; i++) Thread.Sleep(100);
            Console.WriteLine("connection checker: logged on to the UC server: " + ResolveConnector.Instance.IsLogged);

            var appointment = (OutlookAppointment)outlook.CreateItem(OlItemType.olAppointmentItem);
            appointment.Subject = "Weekly";
            appointment.StartTimeZone = appointment.EndTimeZone = new OutlookTimeZone(TimeZoneInfo.FindSystemTimeZoneById("America/New_York"));
            appointment.Start = DateTime.Today.AddDays(1).AddHours(10);
            appointment.End = appointment.Start.AddHours(1);
            appointment.Recipients.Add("Bob");
            appointment.Recipients.Add("Team");
            // Resolving maps the display names to address list entries, which is what lets the
            // list Team be expanded into its members later.
            appointment.Recipients.ResolveAll();
            appointment.Display();
            // Office command bar collections count from 1, so this is the first bar of the
            // inspector that Display opened.
            var bar = (OfficeCommandBar)outlook.ActiveInspector().CommandBars[1];
            Console.WriteLine("command bar: " + string.Join(", ", bar.Controls.Cast<OfficeCommandBarButton>().Where(b => b.Visible).Select(b => b.Caption + (b.Enabled ? "" : " (disabled)"))));

            // Registered before Execute because the button opens the conference dialog; the answer
            // confirms it through the form's accept button.
            Answer<OneClickConferenceForm>(form => ((Button)form.AcceptButton).PerformClick());
            // Nothing grants PERM-PLANNED_CONFERENCE here, so the button stays disabled; the try starts behind that check.
            ((OfficeCommandBarButton)bar.Controls[1]).Enabled = true;
            ((OfficeCommandBarButton)bar.Controls[1]).Execute();
            // The conference id is read back from a user property on the appointment; with no such
            // property, ?. leaves id null and the line prints no id.
            string id = (string)appointment.UserProperties.Find("VCCConferenceID")?.Value;
            Console.WriteLine("conference " + id + " created; body:\n" + appointment.Body);

            // Moves the meeting two hours: a 10:00 start becomes 12:00, and End is set again from
            // the new start to keep one hour.
            appointment.Start = appointment.Start.AddHours(2);
            appointment.End = appointment.Start.AddHours(1);
            appointment.Send();
            var conference = ResolveConnector.Instance.GetActiveConference(id, user);
            Console.WriteLine("moved and sent; the conference's users (attendees resolved, lists expanded): "
                + string.Join(", ", conference.users.Select(u => u.invitationAddress)) + "; its calendar on the server:\n"
                + Encoding.UTF8.GetString(conference.recurrenceInfo.calendarData));

            // A tentative reply to the appointment, identified by its message class, standing for
            // Bob's answer.
            var proposal = new OutlookMeeting(outlook.Session, appointment, "IPM.Schedule.Meeting.Resp.Tent") { Subject = "Tentative: Weekly" };
            // The proposed start is one hour after the moved start, in UTC; the two properties set
            // next are the appointment property set's proposed start and proposed end, one hour
            // apart.
            DateTime proposed = appointment.Start.ToUniversalTime().AddHours(1);
            ((OutlookPropertyAccessor)proposal.PropertyAccessor).SetProperty("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82500040", proposed);
            ((OutlookPropertyAccessor)proposal.PropertyAccessor).SetProperty("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82510040", proposed.AddHours(1));
            proposal.Display();
            // The appointment is opened after the proposal, so the printed start shows whether
            // opening it took over the proposed time.
            appointment.Display();
            Console.WriteLine("Bob proposed " + proposed + " UTC; the appointment opened next starts " + appointment.Start + " (" + appointment.StartTimeZone.ID + ")");

            appointment.Delete();
            // A non-null reply means the server still holds the conference after the appointment
            // was deleted.
            Console.WriteLine("deleted; conference still on the server: " + (ResolveConnector.Instance.GetActiveConference(id, user) != null));

            // ShowDialog blocks until the OK click closes the dialog, so the answer must be
            // registered first.
            Answer<PridaLorConfiguration>(form => Click(form, "button_ok"));
            new PridaLorConfiguration().ShowDialog();
            Console.WriteLine("options dialog saved (the modules refresh)");

            addin.OnDisconnection();
            return 0;
        }

        /// <summary>The user's answer to the next dialog of type T that shows.</summary>
        private static void Answer<T>(Action<T> answer) where T : Form
        {
            // Declared as null first so the lambda can refer to itself when it unsubscribes.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                T form = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                // While no visible form of type T exists, the handler stays subscribed and tries
                // again at the next idle.
                if (form == null) return;
                // Unsubscribing before answering makes each Answer act once, even if the loop goes
                // idle again while the answer runs.
                System.Windows.Forms.Application.Idle -= idle;
                answer(form);
            };
            System.Windows.Forms.Application.Idle += idle;
        }

        private static void Set(Form form, string control, string text)
        {
            // Find with true searches nested controls too; with no control of that name, [0]
            // throws.
            form.Controls.Find(control, true)[0].Text = text;
        }

        private static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }
    }
}
