// Does Outlook's part for the Outlook add-in: asks it for each ribbon and calls ribbon callbacks on a selection, printing each result.
using System;
using System.IO;
using System.Threading;
using PridaLor.Logger;

namespace OutlookAddIn
{
    public static class Program
    {
        private static readonly string[] RibbonIds =
        {
            "Microsoft.Outlook.Explorer", "Microsoft.Outlook.Mail.Read", "Microsoft.Outlook.MeetingRequest.Read",
            "Microsoft.Outlook.Contact", "Microsoft.Outlook.Appointment", "Microsoft.Mso.IMLayerUI"
        };

        /// <summary>
        /// Arguments: none, or callbacks to make, each "ribbonId controlId attribute" (e.g.
        /// "Microsoft.Outlook.Explorer ContextMenuContactCallMenu getContent"), after selecting Bob's contact.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // The install's templates and the desktop client are in the current folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // What the add-in reports from its start on, e.g. the desktop client's answers to a click.
            LogDispatcher.Instance.LogInfo += (prefix, msg, va) => Console.WriteLine("  add-in: " + msg);
            LogDispatcher.Instance.LogError += (prefix, msg, va) => Console.WriteLine("  add-in error: " + msg);
            OutlookHost host = new OutlookHost();
            host.Start();
            foreach (string ribbonId in RibbonIds)
            {
                string ui = host.OnUiThread(() => host.Ribbon.GetCustomUI(ribbonId));
                Console.WriteLine(ribbonId + ": " + (ui == null ? "none" : ui.Length + " characters"));
            }
            host.OnUiThread(() => { host.Explorer.Select(host.Bob); return 0; });
            string[] calls = args.Length > 0 ? args : new[]
            {
                "Microsoft.Outlook.Explorer ContextMenuContactCallMenu getContent",
                "Microsoft.Outlook.Explorer PresenceMenu getContent",
                "Microsoft.Outlook.Explorer TargetMenu getContent",
                "Microsoft.Outlook.Explorer StartAdhocConferenceButton getEnabled",
                "Microsoft.Outlook.Explorer TargetConfigButton onAction",
                "Microsoft.Outlook.Explorer SpeedDialButton onAction"
            };
            foreach (string call in calls)
            {
                string[] part = call.Split(' ');
                Console.WriteLine(call + " -> " + host.Call(part[0], part[1], part[2]));
            }
            Thread.Sleep(2000);
            host.Stop();
            return 0;
        }
    }
}
