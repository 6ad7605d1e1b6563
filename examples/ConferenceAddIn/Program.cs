// Does Outlook's part for the conference add-in (049 ConferenceAddIn) against the in-memory Outlook of stubs/Office.
using System;
using System.Linq;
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
    /// Outlook starts with the add-in; the user (played here) answers its first-run network dialog
    /// with the UC server (stubs/UcServer) and then: opens an appointment with Bob, clicks the
    /// conference button, moves and sends the appointment, and deletes it; last the options dialog
    /// is saved. Usage: ConferenceAddIn.exe [-D] [port [user [password]]] (7789 alice alice-secret; -D: the log on the console).
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Contains("-D")) new PridaLor.Logger.ConsoleLogSink();
            args = args.Where(a => a != "-D").ToArray();
            string port = args.Length > 0 ? args[0] : "7789", user = args.Length > 1 ? args[1] : "alice", password = args.Length > 2 ? args[2] : "alice-secret";
            var outlook = new OutlookApplication("Alice", user + "@example.com");
            outlook.Session.GlobalAddressList.Add(OutlookAddressEntry.ExchangeUser(outlook.Session, "Bob", "bob@example.com"));
            outlook.OpenExplorer(outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar));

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
            Console.WriteLine("add-in loaded; configuration: " + ConfigurationManager.Instance.ConfigurationFile);
            for (int i = 0; i < 100 && !ResolveConnector.Instance.IsLogged; i++) Thread.Sleep(100);
            Console.WriteLine("logged on to the UC server: " + ResolveConnector.Instance.IsLogged);

            var appointment = (OutlookAppointment)outlook.CreateItem(OlItemType.olAppointmentItem);
            appointment.Subject = "Weekly";
            appointment.Start = DateTime.Now.AddDays(1);
            appointment.End = appointment.Start.AddHours(1);
            appointment.Recipients.Add("Bob");
            appointment.Display();
            var bar = (OfficeCommandBar)outlook.ActiveInspector().CommandBars[1];
            Console.WriteLine("command bar: " + string.Join(", ", bar.Controls.Cast<OfficeCommandBarButton>().Where(b => b.Visible).Select(b => b.Caption + (b.Enabled ? "" : " (disabled)"))));

            ((OfficeCommandBarButton)bar.Controls[1]).Execute();
            string id = (string)appointment.UserProperties.Find("VCCConferenceID")?.Value;
            Console.WriteLine("conference " + id + "; body:\n" + appointment.Body);

            appointment.Start = appointment.Start.AddHours(2);
            appointment.End = appointment.Start.AddHours(1);
            appointment.Send();
            byte[] calendar = ResolveConnector.Instance.GetActiveConference(id, user)?.recurrenceInfo?.calendarData;
            Console.WriteLine("moved and sent; the conference's calendar on the server:\n" + (calendar == null ? "" : System.Text.Encoding.UTF8.GetString(calendar)));

            appointment.Display();
            appointment.Delete();
            Console.WriteLine("deleted; conference still on the server: " + (ResolveConnector.Instance.GetActiveConference(id, user) != null));

            Answer<PridaLorConfiguration>(form => Click(form, "button_ok"));
            new PridaLorConfiguration().ShowDialog();
            Console.WriteLine("options saved");

            addin.OnDisconnection();
            return 0;
        }

        /// <summary>The user's answer to the next dialog of type T that shows.</summary>
        private static void Answer<T>(Action<T> answer) where T : Form
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                T form = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                System.Windows.Forms.Application.Idle -= idle;
                answer(form);
            };
            System.Windows.Forms.Application.Idle += idle;
        }

        private static void Set(Form form, string control, string text)
        {
            form.Controls.Find(control, true)[0].Text = text;
        }

        private static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }
    }
}
